/*
 * Decides once, in the static constructor, whether the assembly holding AssemblyAnchor accepts
 * partially trusted callers on runtime version 4 or later, and caches the answer for
 * IsPartialTrust. Any exception during the check yields false, as does an older runtime.
 */
using System;
using System.Reflection;
using System.Security;

internal static class PartialTrustChecker {
	private static readonly bool isPartialTrust;

	static PartialTrustChecker() {
		isPartialTrust = CheckPartialTrust();
	}

	private static bool CheckPartialTrust() {
	    try {
	        if (Environment.Version.Major >= 4) {
	            Assembly assembly = typeof(AssemblyAnchor).Assembly;
	            Assembly coreAssembly = typeof(SecurityCriticalAttribute).Assembly;
	            bool allowsPartialTrust = false;
	            foreach (object attribute in assembly.GetCustomAttributes(false)) {
	                if (attribute is AllowPartiallyTrustedCallersAttribute) {
	                    allowsPartialTrust = true;
	                    continue;
	                }
	                Type attributeType = attribute.GetType();
	                // A core-library attribute whose full name matches the looked-up string and
	                // whose looked-up property does not read as 2 ends the scan with false, even
	                // if AllowPartiallyTrustedCallersAttribute was seen.
	                if (attributeType.Assembly != coreAssembly || StringLookup.GetString(679698659) != attributeType.FullName || (byte)attributeType.GetProperty(StringLookup.GetString(679698702)).GetValue(attribute, null) == 2) continue;
	                return false;
	            }
	            return allowsPartialTrust;
	        }
	    } catch {
	    }
	    return false;
	}

	public static bool IsPartialTrust() {
		return isPartialTrust;
	}
}
