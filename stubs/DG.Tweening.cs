// Stand-in for the DOTween tween library (DG.Tweening): CarSelection only names the namespace.
namespace DG.Tweening
{
}
