// Stand-in for the Android Native plug-in (CEvent): the event handed to a listener, with its name and data.
namespace UnionAssets.FLE
{
	public class CEvent
	{
		public readonly string name;
		public readonly object data;

		public CEvent(string name, object data)
		{
			this.name = name;
			this.data = data;
		}
	}
}
