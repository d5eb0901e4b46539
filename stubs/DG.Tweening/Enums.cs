// Stand-in for DG.Tweening's enums and callback delegate.
namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType { Restart, Yoyo }

    public enum RotateMode { LocalAxisAdd }

    public enum Ease { OutQuad, OutQuart }
}
