/*
 * Asks the Windows Installer API whether a CaliberRM SDK component is installed locally, picking
 * the product and component codes by version string.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace CaliberRmTgNet
{
	public class MsiUtils
	{
		[DllImport("msi.dll", CharSet=CharSet.Auto)]
		static extern int MsiGetComponentPath(string szProduct, string szComponent, System.Text.StringBuilder lpPathBuf, ref int pcchBuf);
			
		public const string CALIBERRMSDK51_PRODUCT_CODE = "{CAFE2003-4858-41BD-B6B9-C6E809A38E37}";
		public const string CALIBERRMSDK51_DLL_COMPONENT_CODE = "{5DAF42DC-3CE3-46FE-86A3-BDCE0F71FD01}";
				
		public const string CALIBERRMSDK60_PRODUCT_CODE = "{CAFE2004-01D0-4F6A-A6A3-FA71ECB3B762}";
		public const string CALIBERRMSDK60NET_DLL_COMPONENT_CODE = "{F4DE6E2C-CD17-48E7-8D30-4FF1FC4D1080}";
		public const int INSTALLSTATE_LOCAL = 3;

		public static bool IsCaliberRmSdkInstalled(string version)
		{
			StringBuilder lpPathBuf = new StringBuilder();
			// Buffer length in characters, passed by reference so the API can update it.
			int pcchBuf = 1024;
			lpPathBuf.Capacity = pcchBuf;
			
			int returnCode;
			switch (version)
			{
				case "51":
					returnCode = MsiGetComponentPath(CALIBERRMSDK51_PRODUCT_CODE, CALIBERRMSDK51_DLL_COMPONENT_CODE,
					                                 lpPathBuf, ref pcchBuf);
					break;
				case "60":
					returnCode = MsiGetComponentPath(CALIBERRMSDK60_PRODUCT_CODE, CALIBERRMSDK60NET_DLL_COMPONENT_CODE,
					                                 lpPathBuf, ref pcchBuf);
					break;
				// Any version other than 51 or 60 gets -1, which never matches INSTALLSTATE_LOCAL,
				// so the result is false.
				default:
					returnCode = -1;
					break;
			}
			Logger.GetInstance().Debug(null, "MsiGetComponentPath: state=" + returnCode);
			// The API returns an install state; only the local state counts as installed, so every
			// other state gives false.
			return INSTALLSTATE_LOCAL == returnCode;			
		}
	}
}
