// Stand-in for UnityEngine's Collider2D and BoxCollider2D: the clickable area of a sprite (WorldButton); the host hit-tests it.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
    }
}
