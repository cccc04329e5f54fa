// Stand-in for Spine.Event and Spine.EventData (Spine runtime): a keyed event of an animation and its data.
// Headless no animation raises one.
namespace Spine
{
    public class Event
    {
        public EventData Data { get; }
    }

    public class EventData
    {
        public string Name { get; }
    }
}
