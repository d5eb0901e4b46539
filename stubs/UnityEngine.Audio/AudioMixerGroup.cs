// Stand-in for UnityEngine.Audio's AudioMixerGroup: the namespace exists because a script imports it; no script mixes.
namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object
    {
    }
}
