/*
 * Holds two static hashtables for shared use; both start null.
 */
using System.Collections;

internal class PatternCaches
{
	internal static Hashtable patternCache;
	internal static Hashtable patternHandlerCache;
}
