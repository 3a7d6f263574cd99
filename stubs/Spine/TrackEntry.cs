// Stand-in for Spine's TrackEntry: one animation playing or queued on a track of an AnimationState.
namespace Spine
{
	public class TrackEntry
	{
		internal TrackEntry next;

		public Animation Animation { get; internal set; }
		public int TrackIndex { get; internal set; }
		public bool Loop { get; set; }
		// Queued: the previous entry's track time at which this one starts. Current: time still to wait.
		public float Delay { get; set; }
		public float TrackTime { get; set; }
		// The track time at which the entry is removed from its track (End fires).
		public float TrackEnd { get; set; } = float.MaxValue;

		public event AnimationState.TrackEntryDelegate Start, End, Complete;
		public event AnimationState.TrackEntryEventDelegate Event;

		internal void OnStart () { Start?.Invoke (this); }
		internal void OnEnd () { End?.Invoke (this); }
		internal void OnComplete () { Complete?.Invoke (this); }
		internal void OnEvent (Event e) { Event?.Invoke (this, e); }

		public override string ToString () { return Animation.Name; }
	}
}
