// Stand-in for the DOTween asset (DG.Tweening.Plugins.Options): the option types that name a TweenerCore. Not DOTween itself.
namespace DG.Tweening.Plugins.Options
{
    public struct VectorOptions { }
    public struct FloatOptions { }
    public struct ColorOptions { }
    public struct QuaternionOptions { }
    public struct PathOptions { }
}
