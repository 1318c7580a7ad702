/*
 * Shared holder for the Visual Studio automation object, used to set status bar text and to list
 * the solution's project file names. Dte(_DTE) has to be called first: until then dte is null, so
 * both other methods throw inside their try blocks, log the error and fail quietly.
 */
using System;
using System.Collections;
using System.IO;
using EnvDTE;

class DteService
{
    private static DteService instance = new DteService();

    private _DTE dte;

    public static DteService Instance()
    {
        return instance;
    }

    private DteService()
    {
        dte = null;	
    }

    public _DTE Dte()
    {
        return dte;
    }

    public void SetStatusBarText(string T)
    {
        try
        {
            dte.StatusBar.Text = T;
        }
        catch(Exception e)
        {
            ErrorLogger.Error(this, "failed to set status bar text", e);
        }
    }

    public void Dte(_DTE d)
    {
        // Only the first non-null object is stored; later calls are ignored.
        if(dte == null)
        {
            dte = d;
        }
    }

    public string[] GetProjectFileNames()
    {
        try
        {
            string[] result;
            System.Collections.ArrayList projectNames = new 
                System.Collections.ArrayList();
		
            foreach(EnvDTE.Project proj in dte.Solution.Projects)
            {
                // The directory is dropped, so a project at src\App\App.csproj yields
                // "App.csproj".
                projectNames.Add(Path.GetFileName(proj.FileName));
            }
		
            result = (string[]) projectNames.ToArray(typeof(string));

            return result;
        }
        catch(Exception e)
        {
            ErrorLogger.Error(this, "failed to get dte projects", e);
            // Any failure returns an empty array, not partial results or null.
            return new string[0];
        }
    }
}
