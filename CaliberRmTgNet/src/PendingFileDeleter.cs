/*
 * A single shared list of file paths is filled through AddFile and deleted all at once by
 * DeleteFiles.
 */
using System;
using System.Collections;

/// <summary>
/// collects files to be deleted later
/// </summary>
	class PendingFileDeleter
{
	#region singleton

	public static PendingFileDeleter GetInstance()
	{
		return instance;
	}

	private static PendingFileDeleter instance = new PendingFileDeleter();
	#endregion

	#region methods

	public void AddFile(string sPath)
	{
		files.Add(sPath);
	}

	public void DeleteFiles()
	{
		foreach (string sPath in files)
		{
			// Each failed delete is swallowed so the remaining files are still tried. The list is
			// not cleared afterwards.
			try
			{
				System.IO.File.Delete(sPath);
			}
			catch (Exception)
			{
			}
		}
	}
	#endregion

	#region construction
	private PendingFileDeleter()
	{
		files = new ArrayList();
	}
	#endregion

	#region fields
	private ArrayList files;
	#endregion
}
