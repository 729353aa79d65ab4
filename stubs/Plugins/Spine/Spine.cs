// Stand-in for the Spine runtime: SkeletonAnimation with its AnimationState (tracks keep the animation set on them;
// nothing is drawn), SkeletonUtility (keeps its constraints) and SkeletonUtilityBone.
using System.Collections.Generic;
using UnityEngine;

namespace Spine {
	public class Animation {
		public string Name;
	}

	public class TrackEntry {
		public int TrackIndex;
		public Animation Animation;
		public bool Loop;
	}

	public class AnimationState {
		readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

		public void ClearTracks() { tracks.Clear(); }

		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop) {
			return tracks[trackIndex] = new TrackEntry { TrackIndex = trackIndex, Animation = new Animation { Name = animationName }, Loop = loop };
		}

		/// <summary>The entry playing on the track, or null.</summary>
		public TrackEntry GetCurrent(int trackIndex) { return tracks.TryGetValue(trackIndex, out TrackEntry e) ? e : null; }
	}
}

namespace Spine.Unity {
	public class SkeletonAnimation : MonoBehaviour {
		public Spine.AnimationState state = new Spine.AnimationState();
	}

	public class SkeletonUtility : MonoBehaviour {
		public List<SkeletonUtilityConstraint> constraints = new List<SkeletonUtilityConstraint>();

		public void RegisterConstraint(SkeletonUtilityConstraint constraint) { constraints.Add(constraint); }
		public void UnregisterConstraint(SkeletonUtilityConstraint constraint) { constraints.Remove(constraint); }
	}

	public class SkeletonUtilityBone : MonoBehaviour { }
}
