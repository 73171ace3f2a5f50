// Stand-in for DOTween's plugin option types (DG.Tweening.Plugins.Options): type tags of
// TweenerCore, no settings of their own here.
namespace DG.Tweening.Plugins.Options
{
    public struct FloatOptions { }

    public struct VectorOptions { }

    public struct ColorOptions { }

    public struct QuaternionOptions { }

    public struct PathOptions { }
}
