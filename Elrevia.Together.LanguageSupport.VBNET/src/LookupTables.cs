/*
 * Holds nine static Hashtable fields; nothing here creates them, so each stays null until other
 * code assigns it.
 */
using System.Collections;

internal class LookupTables
{
	internal static Hashtable LookupTable1;
	internal static Hashtable LookupTable2;
	internal static Hashtable LookupTable3;
	internal static Hashtable LookupTable4;
	internal static Hashtable LookupTable5;
	internal static Hashtable LookupTable6;
	internal static Hashtable LookupTable7;
	internal static Hashtable LookupTable8;
	internal static Hashtable LookupTable9;
}
