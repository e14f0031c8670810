/*
 * Works out once, in the static constructor, whether a type named by a looked-up string resolves;
 * any exception counts as unavailable.
 */
using System;
using System.Text;

internal static class TypeProbe
{
	private static readonly bool isTypeAvailable;

	static TypeProbe ()
	{
		try
		{
			isTypeAvailable = Type.GetType (StringLookup.GetString (679698638)) != null;
		}
		catch
		{
			isTypeAvailable = false;
		}
	}

	public static bool IsTypeAvailable ()
	{
		return TypeProbe.isTypeAvailable;
	}
}
