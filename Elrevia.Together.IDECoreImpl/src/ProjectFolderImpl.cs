using System;
using EnvDTE;
using Elrevia.Together.OpenAPI3.IDECore.Project;
using Elrevia.Together.IDECoreImpl.Project;

/// <summary>
/// Wraps a folder of an IDE project.
/// </summary>
internal class ProjectFolderImpl : IIdeProjectFolder
{
  private ProjectItem m_dteItem;
  private string m_sParentFolder;

  /// <summary>
  /// Ctor
  /// </summary>
  /// <param name="dtePrjItem">The project item of the folder</param>
  /// <param name="sParentFolder">The parent folder path</param>
  public ProjectFolderImpl(ProjectItem dtePrjItem, string sParentFolder)
  {
    m_dteItem = dtePrjItem;
    m_sParentFolder = sParentFolder == null ? "" : sParentFolder;
  }

  public string Name
  {
    get { return m_dteItem.Name; }
  }

  public string FullName
  {
    get
    {
      // Folder names always end with a separator, so they match the form Contains uses for
      // directory paths.
      string sFullName = System.IO.Path.Combine(m_sParentFolder, Name) + System.IO.Path.DirectorySeparatorChar;
      return sFullName;
    }
  }

  public int SubFolderCount
  {
    get
    {
      int nCount = 0;
      for (int i = 1; i <= m_dteItem.ProjectItems.Count; i++)
      {
        if (IdeProjectUtil.IsFolder(m_dteItem.ProjectItems.Item(i)))
        {
          nCount++;
        }
      }
      return nCount;
    }
  }

  public IIdeProjectFolder this[int nIndex]
  {
    get
    {
      IIdeProjectFolder objFolder = null;
      int nFolderIndex = 0;
      for (int i = 1; i <= m_dteItem.ProjectItems.Count; i++)
      {
        ProjectItem objItem = m_dteItem.ProjectItems.Item(i);
        if (IdeProjectUtil.IsFolder(objItem))
        {
          if (nFolderIndex == nIndex)
          {
            // Subfolders take this folder's FullName as parent, so their paths are built up level
            // by level.
            objFolder = new ProjectFolderImpl(objItem, FullName);
            break;
          }
          nFolderIndex++;
        }
      }
      return objFolder;
    }
  }

  public bool Contains(string fileName)
  {
    IIdeProjectFolder objFolder;
    bool blnFound = FindFolderRecursive(fileName, out objFolder);
    return blnFound;
  }

  /// <summary>
  /// Searches this folder and its sub folders for a file or folder with the given name
  /// </summary>
  /// <param name="sName">full name to look for</param>
  /// <param name="objFound">the folder found, if the name is a folder</param>
  /// <returns>true if found</returns>
  internal bool FindFolderRecursive(string sName, out IIdeProjectFolder objFound)
  {
    bool blnFound = false;
    objFound = null;
    for (int i = 1; i <= m_dteItem.ProjectItems.Count; i++)
    {
      ProjectItem objItem = m_dteItem.ProjectItems.Item(i);
      if (!IdeProjectUtil.IsFolder(objItem))
      {
        // Only plain items are compared by file name; folder items are matched on FullName below.
        if (sName.Equals(objItem.get_FileNames(1)))
        {
          blnFound = true;
          break;
        }
      }
      else
      {
        ProjectFolderImpl objSubFolder = new ProjectFolderImpl(objItem, FullName);
        if (objSubFolder.FullName == sName)
        {
          blnFound = true;
          objFound = objSubFolder;
          break;
        }
        // A deeper match sets objFound only if the match is a folder; a matching file leaves it
        // null.
        if (objSubFolder.FindFolderRecursive(sName, out objFound))
        {
          blnFound = true;
          break;
        }
      }
    }
    return blnFound;
  }
}
