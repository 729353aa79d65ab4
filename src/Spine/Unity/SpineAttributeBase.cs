using UnityEngine;

namespace Spine.Unity {
	
	/// <summary>
	/// This is the base for Spine Custom Property Attributes.
	/// </summary>
	public abstract class SpineAttributeBase : PropertyAttribute {
		/// <summary>
		/// Both fields start as string.Empty rather than null.
		/// </summary>
		public string dataField = string.Empty;
		public string startsWith = string.Empty;
	}
}
