// Stand-in for DOTween's TweenExtensions (DG.Tweening): control of a running tween.
namespace DG.Tweening
{
    public static class TweenExtensions
    {
        // Stops the tween where it is; OnComplete is not called.
        public static void Kill(this Tween t)
        {
            t.active = false;
        }

        // Tweens play as soon as they are made, so there is nothing left to start.
        public static T Play<T>(this T t) where T : Tween
        {
            return t;
        }
    }
}
