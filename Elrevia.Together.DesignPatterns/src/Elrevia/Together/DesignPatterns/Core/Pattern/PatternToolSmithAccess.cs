/*
 * Lazily builds one static table that maps each pattern implementation's UPID to a single shared
 * instance, here one CreateProxy and one CreateStub. Every public accessor calls EnsureLoaded
 * first, so the table is filled on first use, and getToolSmith() with no argument returns that
 * same table object.
 */
using System.Collections;

namespace Elrevia.Together.DesignPatterns.Core.Pattern
{
	public class PatternToolSmithAccess
	{
		private static Hashtable objCache__;
		
		private PatternToolSmithAccess()
		{
		}

		public static bool isToolSmith(string sUPID )
		{
			EnsureLoaded();
			return objCache__.ContainsKey( sUPID );
		}

		public static Elrevia.Together.DesignPatterns.Core.Pattern.PatternImpl getToolSmith(
			string sUPID )
		{
			EnsureLoaded();
			// An unknown UPID gives null, since the Hashtable indexer yields null and the as cast
			// passes it through.
			return objCache__[ sUPID ]
				as Elrevia.Together.DesignPatterns.Core.Pattern.PatternImpl;
		}

		public static Hashtable getToolSmith()
		{
			EnsureLoaded();
			return objCache__;
		}

		private static void EnsureLoaded()
		{
			if( objCache__ == null )
			{
				objCache__ = new Hashtable();
				Elrevia.Together.DesignPatterns.Core.Pattern.PatternImpl objSmith;

				objSmith = new Elrevia.Together.DesignPatterns.Core.Pattern.CreateProxy();
				objCache__.Add( objSmith.UPID, objSmith );

				objSmith = new Elrevia.Together.DesignPatterns.Core.Pattern.CreateStub();
				objCache__.Add( objSmith.UPID, objSmith );
			}
		}
	}
}
