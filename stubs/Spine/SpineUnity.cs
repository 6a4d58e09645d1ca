// Stand-in for the Spine runtime (spine-unity): the Spine.Unity namespace that scripts import; the components themselves are global here.
namespace Spine.Unity
{
}
