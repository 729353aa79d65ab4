// Stand-in for Unity's MonoPInvokeCallbackAttribute (marks static methods called back from native code).
using System;

[AttributeUsage(AttributeTargets.Method)]
public class MonoPInvokeCallbackAttribute : Attribute {
	public MonoPInvokeCallbackAttribute(Type type) { }
}
