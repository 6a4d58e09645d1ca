// Stand-in for the developer's shared library BlackJack.BJBase.CommonData (FatigabilityForm): the energy cap, 5 as the battery shop compares.
namespace BlackJack.BJBase.CommonData
{
	public static class FatigabilityForm
	{
		public const int MAX_COUNT = 5;
	}
}
