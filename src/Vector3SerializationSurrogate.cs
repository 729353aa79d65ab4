using System.Runtime.Serialization;
using UnityEngine;

/// <summary>
/// This (surrogate) class can be used by the BinaryFormatter object to
/// Serialize/Deserialize an object of the type it is associated with.
/// </summary>
internal sealed class Vector3SerializationSurrogate : ISerializationSurrogate
{
	/// <summary>
	/// Serializes the Vector3 obj.
	/// </summary>
	public void GetObjectData(System.Object obj, SerializationInfo info,
									  StreamingContext context)
	{
		// Vector3 itself is not marked serializable, so BinaryFormatter uses this class to write
		// the three components as named floats.
		Vector3 v = (Vector3)obj;
		info.AddValue("x", v.x);
		info.AddValue("y", v.y);
		info.AddValue("z", v.z);
	}

	public System.Object SetObjectData(System.Object obj, SerializationInfo info,
												StreamingContext context, ISurrogateSelector selector)
	{
		// Vector3 is a struct, so the modified copy has to be returned. Changing obj alone would
		// not reach the caller.
		Vector3 v = (Vector3)obj;
		v.x = (float)info.GetValue("x", typeof(float));
		v.y = (float)info.GetValue("y", typeof(float));
		v.z = (float)info.GetValue("z", typeof(float));
		obj = v;
		return obj;
	}
}
