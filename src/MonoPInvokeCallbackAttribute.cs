/*
 * Declares an attribute that carries no data; its constructor discards the type it is given.
 */
using System;

public sealed class MonoPInvokeCallbackAttribute : Attribute
{
	public MonoPInvokeCallbackAttribute (Type type)
	{
	}
}
