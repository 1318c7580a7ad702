/*
 * Returns the text before the last directory separator, e.g. "a\b\c.cs" gives "a\b" on Windows, or
 * "" when none appears.
 */
using System;
using System.IO;

class DirectoryPathHelper {
  public static String GetParentDirectory(String fullPath) {
    String currentFilePath = "";
    int ind = fullPath.LastIndexOf(Path.DirectorySeparatorChar);
    if (ind >= 0) {
      currentFilePath = fullPath.Substring(0, ind);
    }
    return currentFilePath;
  }
}
