// Stand-in for the Spine runtime (spine-csharp) Event: a keyed event of an animation (placeholder animations have none). Not Spine itself.
namespace Spine
{
    public class Event
    {
    }
}
