// Stand-in for the DOTween asset: its namespace, which scripts import but take nothing from.
namespace DG.Tweening
{
}
