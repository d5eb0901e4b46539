// Stand-in for DG.Tweening's enums and callback delegate.
namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType { Restart, Yoyo }

    public enum RotateMode { Fast, LocalAxisAdd }

    // Linear, InOutSine, OutQuad, OutQuart and OutBack have their curves; others act as OutQuad.
    public enum Ease { Linear, InOutSine, OutQuad, OutQuart, OutBack }
}
