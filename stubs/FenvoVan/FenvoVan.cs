// Stand-in for the FenvoVan library: its namespace, which a script imports but takes nothing from.
namespace FenvoVan
{
}
