// Stand-in for the Spine runtime (spine-csharp): Event, a keyed event an animation fires to AnimationState.Event handlers.
namespace Spine
{
	// Events are keyed in the skeleton data; with none, no animation fires one.
	public class Event
	{
	}
}
