// Stand-in for Spine's AnimationState: tracks of TrackEntries advanced by Update, firing Start, Event, Complete and End.
using System;
using System.Collections.Generic;
using Spine.Unity;

namespace Spine
{
	/// <summary>
	/// Unlike Spine's AnimationState, there is no Apply and no mixing: a queued entry replaces the
	/// current one at once, with no crossfade, and no Interrupt or Dispose events are raised.
	/// </summary>
	public class AnimationState
	{
		public delegate void TrackEntryDelegate (TrackEntry trackEntry);
		public delegate void TrackEntryEventDelegate (TrackEntry trackEntry, Event e);

		public event TrackEntryDelegate Start, End, Complete;
		public event TrackEntryEventDelegate Event;

		readonly SkeletonDataAsset data;
		readonly List<TrackEntry> tracks = new List<TrackEntry> ();

		/// <summary>
		/// Takes the SkeletonDataAsset itself, where Spine's takes an AnimationStateData.
		/// </summary>
		public AnimationState (SkeletonDataAsset data)
		{
			this.data = data;
		}

		public TrackEntry GetCurrent (int trackIndex)
		{
			return trackIndex < tracks.Count ? tracks[trackIndex] : null;
		}

		// Replaces the track's entry and drops its queue.
		public TrackEntry SetAnimation (int trackIndex, string animationName, bool loop)
		{
			TrackEntry entry = NewEntry (trackIndex, animationName, loop);
			SetCurrent (trackIndex, entry);
			return entry;
		}

		// Queues after the track's last entry; delay <= 0 means when that entry ends (its current loop for a looping one).
		public TrackEntry AddAnimation (int trackIndex, string animationName, bool loop, float delay)
		{
			TrackEntry last = GetCurrent (trackIndex);
			while (last != null && last.next != null) last = last.next;
			TrackEntry entry = NewEntry (trackIndex, animationName, loop);
			if (last == null) {
				entry.Delay = delay;
				SetCurrent (trackIndex, entry);
				return entry;
			}
			if (delay <= 0f) {
				float duration = last.Animation.Duration;
				if (last.Loop && duration > 0f) delay += duration * (1 + (int)(last.TrackTime / duration));
				else delay += Math.Max (duration, last.TrackTime);
			}
			entry.Delay = delay;
			last.next = entry;
			return entry;
		}

		public void ClearTrack (int trackIndex)
		{
			TrackEntry current = GetCurrent (trackIndex);
			if (current == null) return;
			tracks[trackIndex] = null;
			FireEnd (current);
		}

		public void ClearTracks ()
		{
			for (int i = 0; i < tracks.Count; i++) ClearTrack (i);
			tracks.Clear ();
		}

		/// <summary>
		/// Timed events and Complete fire here from Update, where Spine raises them while the state
		/// is applied to a skeleton.
		/// </summary>
		public void Update (float delta)
		{
			for (int i = 0; i < tracks.Count; i++) {
				TrackEntry entry = tracks[i];
				if (entry == null) continue;
				float d = delta;
				if (entry.Delay > 0f) {
					entry.Delay -= d;
					if (entry.Delay > 0f) continue;
					d = -entry.Delay;
					entry.Delay = 0f;
				}
				while (true) {
					float from = entry.TrackTime, to = from + d;
					float stop = Math.Min (to, Math.Max (from, entry.TrackEnd));
					if (entry.next != null) stop = Math.Min (stop, Math.Max (from, entry.next.Delay));
					entry.TrackTime = stop;
					Advance (entry, from, stop);
					if (!IsCurrent (entry)) break;
					TrackEntry next = entry.next;
					if (next != null && stop >= next.Delay) {
						next.Delay = 0f;
						tracks[i] = next;
						FireEnd (entry);
						FireStart (next);
						if (!IsCurrent (next)) break;
						entry = next;
						d = to - stop;
						continue;
					}
					if (stop >= entry.TrackEnd) {
						tracks[i] = null;
						FireEnd (entry);
					}
					break;
				}
			}
		}

		// Fires the events whose time lies in [from, to) and Complete at each end of the animation passed.
		void Advance (TrackEntry entry, float from, float to)
		{
			float duration = entry.Animation.Duration;
			if (duration <= 0f) {
				if (to > from && (entry.Loop || from == 0f)) FireComplete (entry);
				return;
			}
			int first = entry.Loop ? (int)(from / duration) : 0;
			int last = entry.Loop ? (int)(to / duration) : 0;
			for (int cycle = first; cycle <= last; cycle++) {
				float start = cycle * duration;
				foreach (var (time, name) in entry.Animation.events) {
					float t = start + time;
					if (t < from || t >= to) continue;
					FireEvent (entry, new Event (time, new EventData (name)));
					if (!IsCurrent (entry)) return;
				}
				float end = start + duration;
				if (from < end && end <= to) {
					FireComplete (entry);
					if (!IsCurrent (entry)) return;
				}
			}
		}

		TrackEntry NewEntry (int trackIndex, string animationName, bool loop)
		{
			return new TrackEntry { Animation = data.FindAnimation (animationName), TrackIndex = trackIndex, Loop = loop };
		}

		void SetCurrent (int trackIndex, TrackEntry entry)
		{
			while (tracks.Count <= trackIndex) tracks.Add (null);
			TrackEntry old = tracks[trackIndex];
			tracks[trackIndex] = entry;
			if (old != null) FireEnd (old);
			FireStart (entry);
		}

		bool IsCurrent (TrackEntry entry)
		{
			return GetCurrent (entry.TrackIndex) == entry;
		}

		void FireStart (TrackEntry entry) { entry.OnStart (); Start?.Invoke (entry); }
		void FireEnd (TrackEntry entry) { entry.OnEnd (); End?.Invoke (entry); }
		void FireComplete (TrackEntry entry) { entry.OnComplete (); Complete?.Invoke (entry); }
		void FireEvent (TrackEntry entry, Event e) { entry.OnEvent (e); Event?.Invoke (entry, e); }
	}
}
