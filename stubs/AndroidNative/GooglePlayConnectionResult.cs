// Stand-in for the Android Native plug-in (GooglePlayConnectionResult): the outcome of a Google Play Games sign-in attempt.
namespace UnionAssets.FLE
{
	public class GooglePlayConnectionResult
	{
		public readonly bool IsSuccess;

		public GooglePlayConnectionResult(bool isSuccess)
		{
			IsSuccess = isSuccess;
		}
	}
}
