/*
 * Wraps an IDE automation project and answers questions about its files and folders by walking its
 * ProjectItems collection. That collection is one-based, so the zero-based indices taken by
 * GetFileName and GetFolder are converted or counted inside the methods. Folders are represented
 * by ProjectFolderImpl objects whose FullName ends in a directory separator, and path searches
 * compare against that form. Include, exclude, rename and folder operations change the project
 * through the same automation objects.
 */
using System;
using EnvDTE;
using Elrevia.Together.OpenAPI3.IDECore.Project;
using Elrevia.Together.InternalAPI.Util.Persistence;
using Elrevia.Together.IDECoreImpl.Project;

/// <summary>
/// Wraps an IDE project.
/// </summary>
internal class ProjectImpl : IIdeProject
{
  /// <summary>
  /// Cached language name; it stays null until a known code model language GUID has been read.
  /// </summary>
  private string m_sLanguage;
  private EnvDTE.Project m_dteProject;

  /// <summary>
  /// Ctor
  /// </summary>
  /// <param name="dteProject">The IDE project</param>
  public ProjectImpl(EnvDTE.Project dteProject)
  {
    m_dteProject = dteProject;
  }

  public object NativeProject
  {
    get { return m_dteProject; }
  }

  public string FileName
  {
    get { return m_dteProject.FullName; }
  }

  public string Name
  {
    get
    {
      string sName = null;
      // Returns null when reading the project name raises a COMException.
      try
      {
        sName = m_dteProject.Name;
      }
      catch (System.Runtime.InteropServices.COMException)
      {
      }
      return sName;
    }
  }

  public string Path
  {
    // Directory that holds the project file; FindFolder uses it as the parent path of top-level
    // folders.
    get { return System.IO.Path.GetDirectoryName(m_dteProject.FullName); }
  }

  public int FileCount
  {
    get { return m_dteProject.ProjectItems.Count; }
  }

  /// <summary>
  /// Returns the file name of the project item at the given zero based index
  /// </summary>
  /// <param name="nIndex">index</param>
  /// <returns>file name or null</returns>
  public string GetFileName(int nIndex)
  {
    string sFileName = null;
    try
    {
      // The automation collection is one-based, hence the +1: index 0 reads Item(1). Any failure,
      // such as an out-of-range index, yields null.
      sFileName = m_dteProject.ProjectItems.Item(nIndex + 1).get_FileNames(1);
    }
    catch (Exception)
    {
    }
    return sFileName;
  }

  public bool Contains(string sFileName)
  {
    bool blnFound = false;
    int nCount = FileCount;
    // An existing directory gets a trailing backslash so it can equal a folder FullName; for
    // example C:\p\src becomes C:\p\src\, which is the FullName of the top-level folder src in a
    // project stored in C:\p.
    try
    {
      // folders are compared with a trailing separator
      if (System.IO.Directory.Exists(sFileName) && !sFileName.EndsWith("\\"))
      {
        sFileName += "\\";
      }
    }
    catch (System.IO.IOException)
    {
    }

    // Top-level items are compared first, by exact case-sensitive string equality; nested files
    // and folders are found only through the folder search.
    for (int i = 0; i < nCount; i++)
    {
      blnFound = sFileName.Equals(GetFileName(i));
      if (blnFound)
      {
        break;
      }
    }

    if (!blnFound)
    {
      IIdeProjectFolder objFolder;
      blnFound = FindFolder(sFileName, out objFolder);
    }
    return blnFound;
  }

  public IIdeProjectFolder FindProjectFolder(string folderFileName)
  {
    IIdeProjectFolder objFolder = null;
    // Returns null when nothing matches, and also when the name matches a file rather than a
    // folder, because only folder matches set the out value.
    FindFolder(folderFileName, out objFolder);
    return objFolder;
  }

  /// <summary>
  /// Searches the project folders for a folder or file with the given name
  /// </summary>
  /// <param name="sName">full name to look for</param>
  /// <param name="objFound">the folder found, if any</param>
  /// <returns>true if found</returns>
  private bool FindFolder(string sName, out IIdeProjectFolder objFound)
  {
    ProjectFolderImpl objFolder = null;
    objFound = null;
    // Each top-level folder is checked itself and then searched recursively; the first match in
    // collection order wins.
    for (int i = 1; i <= FileCount; i++)
    {
      ProjectItem objItem = m_dteProject.ProjectItems.Item(i);
      if (IdeProjectUtil.IsFolder(objItem))
      {
        // With the project directory as parent, folder full names built here are absolute paths.
        objFolder = new ProjectFolderImpl(objItem, Path);
        if (sName == objFolder.FullName)
        {
          objFound = objFolder;
          return true;
        }
        if (objFolder.FindFolderRecursive(sName, out objFound))
        {
          return true;
        }
      }
    }
    return false;
  }

  public int FolderCount
  {
    get
    {
      int nCount = 0;
      for (int i = 1; i <= FileCount; i++)
      {
        if (IdeProjectUtil.IsFolder(m_dteProject.ProjectItems.Item(i)))
        {
          nCount++;
        }
      }
      return nCount;
    }
  }

  public IIdeProjectFolder GetFolder(int nIndex)
  {
    IIdeProjectFolder objFolder = null;
    int nFolderIndex = 0;
    for (int i = 1; i <= FileCount; i++)
    {
      ProjectItem objItem = m_dteProject.ProjectItems.Item(i);
      if (IdeProjectUtil.IsFolder(objItem))
      {
        if (nFolderIndex == nIndex)
        {
          // A null parent makes this folder's FullName relative, for example src\, unlike the
          // absolute names built by FindFolder.
          objFolder = new ProjectFolderImpl(objItem, null);
          break;
        }
        nFolderIndex++;
      }
    }
    return objFolder;
  }

  public string Language
  {
    get
    {
      // An unrecognized GUID leaves the cache null, so the code model is queried again on the next
      // call and null is returned.
      if (m_sLanguage == null)
      {
        string sLanguageGuid = m_dteProject.CodeModel.Language;
        if (sLanguageGuid != null)
        {
          switch (sLanguageGuid)
          {
            case "{B5E9BD34-6D3E-4B5D-925E-8A43B79820B4}":
              m_sLanguage = "csharp";
              break;
            case "{B5E9BD33-6D3E-4B5D-925E-8A43B79820B4}":
              m_sLanguage = "vbnet";
              break;
            case "{B5E9BD35-6D3E-4B5D-925E-8A43B79820B4}":
              m_sLanguage = "comidl";
              break;
          }
        }
      }
      return m_sLanguage;
    }
  }

  public string RootNamespace
  {
    get
    {
      string sRootNamespace = "";
      foreach (EnvDTE.Property objProperty in m_dteProject.Properties)
      {
        if (objProperty.Name == "RootNamespace")
        {
          sRootNamespace = objProperty.Value.ToString();
          break;
        }
      }
      return sRootNamespace;
    }
  }

  public void IncludeFile(string file)
  {
    // Null, empty or already contained files are skipped, so adding the same file twice does
    // nothing.
    if (file != null && !string.Empty.Equals(file) && !Contains(file))
    {
      m_dteProject.ProjectItems.AddFromFile(file);
    }
  }

  public void ExcludeFile(string file)
  {
    if (file != null && !string.Empty.Equals(file))
    {
      ProjectItem objItem = IdeProjectUtil.FindProjectItem(file);
      if (objItem != null)
      {
        // Remove takes the item out of the project only and leaves the file on disk, unlike Delete
        // below.
        objItem.Remove();
      }
    }
  }

  public void ExcludeAndDeleteFile(string file)
  {
    if (file != null && !string.Empty.Equals(file))
    {
      ProjectItem objItem = IdeProjectUtil.FindProjectItem(file);
      if (objItem != null)
      {
        // Delete takes the item out of the project and removes the file on disk as well.
        objItem.Delete();
      }
    }
  }

  public void RenameFile(string oldPath, string newName)
  {
    ProjectItem objItem = IdeProjectUtil.FindProjectItem(oldPath);
    objItem.Name = newName;
  }

  /// <summary>
  /// Includes the model support files of a folder and its sub folders
  /// </summary>
  /// <param name="folder">folder path</param>
  public void IncludeFolder(string folder)
  {
    // A folder already in the project is skipped entirely. Otherwise its model support files are
    // included and each subdirectory goes through the same call, so nested folders that are
    // already present are skipped too.
    if (folder != null && Contains(folder))
    {
      return;
    }
    if (folder != null && !string.Empty.Equals(folder))
    {
      System.IO.DirectoryInfo objDirectory = new System.IO.DirectoryInfo(folder);
      foreach (System.IO.FileInfo objFile in objDirectory.GetFiles())
      {
        string sFileName = objFile.FullName;
        if (ModelSupportFiles.Instance.isModelSupportFile(sFileName))
        {
          IncludeFile(sFileName);
        }
      }

      foreach (System.IO.DirectoryInfo objSubDirectory in objDirectory.GetDirectories())
      {
        IncludeFolder(objSubDirectory.FullName);
      }
    }
  }

  public bool ExcludeFolder(string folder)
  {
    // Also true when the path is empty or no matching folder item exists.
    bool blnResult = true;
    if (folder != null && !string.Empty.Equals(folder))
    {
      ProjectItem objItem = IdeProjectUtil.FindFolder(folder, GetDteProject().ProjectItems);
      if (objItem != null)
      {
        try
        {
          objItem.Remove();
        }
        catch (System.Runtime.InteropServices.COMException ex)
        {
          // This COM error code reports that the folder cannot be removed and is turned into a
          // false result; any other COM error is rethrown.
          long nNotRemovable = -2147221492L;
          if (ex.ErrorCode == nNotRemovable)
          {
            blnResult = false;
          }
          else
          {
            throw ex;
          }
        }
      }
    }
    return blnResult;
  }

  internal EnvDTE.Project GetDteProject()
  {
    return m_dteProject;
  }
}
