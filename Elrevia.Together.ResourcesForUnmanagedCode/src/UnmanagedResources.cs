/*
 * Looks up resource strings by key and returns them, alone or joined with version numbers into a
 * product ID string.
 */
using System;
using System.Resources;

using Elrevia.Together.OpenAPI3.Resources;

namespace Elrevia.Together.ResourcesForUnmanagedCode
{
	public abstract class UnmanagedResources
	{

		public static string GetString(string id)
		{
			string spanish = ResourcesAccess.ResManager.CallerResourceProvider().GetString(id);
			return spanish;
		}
	    public static string GetProductID(string verMajor, string verMinor, string verMicro, string buildNum)
		{
			string version = GetString("Version");;
			string build = GetString("Build");;
		
			// No spaces are added between labels and numbers, so with labels "V" and " b" and
			// inputs 1, 2, 3, 45 the result is "V1.2.3 b45".
			return version + verMajor + "." + verMinor + "." + verMicro + build + buildNum;
	    }
	
		public static string GetOfficialName()
		{
			return GetString("OfficialName");;
		}
		public static string GetProductDetails()
		{
			return GetString("ProductDetail");;
		}
	}
}
