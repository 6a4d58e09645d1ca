// Stand-in for the Facebook SDK for Unity: its namespace, which a script imports but takes nothing from.
namespace Facebook.Unity
{
}
