// Stand-in for Spine.Unity.SkeletonAnimation: plays a SkeletonDataAsset's animations on an AnimationState advanced each Update; draws nothing.
using UnityEngine;

namespace Spine.Unity
{
	public class SkeletonAnimation : MonoBehaviour, ISkeletonComponent, IAnimationStateComponent, ISkeletonAnimation
	{
		public SkeletonDataAsset skeletonDataAsset;
		public bool loop;
		[System.NonSerialized] public AnimationState state;

		[SerializeField] string _animationName;
		Skeleton skeleton;
		bool valid;

		public event UpdateBonesDelegate UpdateLocal, UpdateWorld, UpdateComplete;

		public SkeletonDataAsset SkeletonDataAsset { get { return skeletonDataAsset; } }
		public Skeleton Skeleton { get { Initialize (false); return skeleton; } }
		public AnimationState AnimationState { get { Initialize (false); return state; } }

		// Track 0's animation; setting it plays it on track 0 with the current loop flag (empty clears the track).
		public string AnimationName {
			get {
				if (!valid) return _animationName;
				TrackEntry entry = state.GetCurrent (0);
				return entry == null ? null : entry.Animation.Name;
			}
			set {
				_animationName = value;
				if (!valid) {
					Initialize (false);
					return;
				}
				if (string.IsNullOrEmpty (value)) state.ClearTrack (0);
				else state.SetAnimation (0, value, loop);
			}
		}

		void Awake ()
		{
			Initialize (false);
		}

		// Builds a fresh skeleton and state from skeletonDataAsset (old state's listeners are dropped), then plays AnimationName.
		public void Initialize (bool overwrite)
		{
			if (valid && !overwrite) return;
			valid = false;
			skeleton = null;
			state = null;
			if (skeletonDataAsset == null) return;
			skeleton = new Skeleton ();
			state = new AnimationState (skeletonDataAsset);
			valid = true;
			if (!string.IsNullOrEmpty (_animationName)) state.SetAnimation (0, _animationName, loop);
		}

		public void Update ()
		{
			if (!valid) return;
			state.Update (Time.deltaTime);
			UpdateLocal?.Invoke (this);
			UpdateWorld?.Invoke (this);
			UpdateComplete?.Invoke (this);
		}

		public void LateUpdate ()
		{
		}
	}
}
