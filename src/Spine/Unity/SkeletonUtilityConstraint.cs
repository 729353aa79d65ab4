using UnityEngine;

namespace Spine.Unity {
	/// <summary>
	/// This script can be used in parallel with SkeletonUtilityBone.cs to apply constraints to bone transforms after the animation has been applied. 
	/// </summary>
	[RequireComponent(typeof(SkeletonUtilityBone))]
	[ExecuteInEditMode]
	public abstract class SkeletonUtilityConstraint : MonoBehaviour {
		protected SkeletonUtilityBone utilBone;
		protected SkeletonUtility skeletonUtility;

		#region Initialization
		/// <summary>
		/// Needs a SkeletonUtility on this object or a parent; if none exists, RegisterConstraint
		/// is called on null and throws.
		/// </summary>
		protected virtual void OnEnable () {
			utilBone = GetComponent<SkeletonUtilityBone>();
			skeletonUtility = transform.GetComponentInParent<SkeletonUtility>();
			skeletonUtility.RegisterConstraint(this);
		}

		/// <summary>
		/// Unregisters from the same instance found in OnEnable.
		/// </summary>
		protected virtual void OnDisable () {
			skeletonUtility.UnregisterConstraint(this);
		}

		/// <summary>
		/// Callback for update to be used by the SkeletonUtility
		/// </summary>
		public abstract void DoUpdate ();
		#endregion
	}
}
