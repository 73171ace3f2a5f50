// Stand-in for DOTween's enums (DG.Tweening): only the values the game names.
namespace DG.Tweening
{
    // OutQuad is DOTween's default ease, used by tweens that never call SetEase.
    public enum Ease { Linear, InSine, OutSine, InOutSine, InBack, OutBack, OutQuad }

    public enum LoopType { Restart, Yoyo }

    public enum PathType { CatmullRom }

    public enum PathMode { Full3D }

    public enum RotateMode { FastBeyond360 }

    public delegate void TweenCallback();
}
