/*
 * Declares an attribute that takes a type argument and keeps nothing from it.
 */
using System;

using AOT;

public sealed class MonoPInvokeCallbackAttribute : Attribute
{
	public MonoPInvokeCallbackAttribute(Type type)
	{
	}
}
