/*
 * Writes progress and error messages to a dedicated output pane, looking up message text by key in
 * the resource provider obtained for the caller. The constructor shows the output window,
 * activates the pane and clears it, so each new tracer starts with an empty pane. The keyed
 * methods fill the resource text through String.Format before writing it. traceException turns a
 * resource message into a thrown exception instead of writing it.
 */
using System;
using Elrevia.Together.OpenAPI3.IDECore.Output;
using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.OpenAPI3.IDECore;

namespace Elrevia.Together.GenDoc
{
    public class GenDocTracer
    {
  
        // The resource manager object.
        private IResourceProvider myResourceManager;

        private IIdeOutputPane myPane;
        public GenDocTracer()
        {
            myResourceManager = ResourcesAccess.ResManager.CallerResourceProvider();

            // Launch the Together output pane.
            string sPaneName = myResourceManager.GetString("pane_title");
            // The pane is activated both before and after Clear, so it is left empty and active.
            myPane = IdeCoreAccess.IdeOutput.Add(sPaneName);
            IdeCoreAccess.IdeOutput.Visible = true;
            myPane.Activate();
            myPane.Clear();
            myPane.Activate();

        }

        public void traceKey(string key)
        {
            string str = myResourceManager.GetString(key);
            
            myPane.OutputText(str, true);
        }

        /// <summary>
        /// The resource text for the key supplies the {0}, {1} and {2} placeholders; String.Format
        /// throws a FormatException if the text refers to more arguments than are passed.
        /// </summary>
        public void traceKey(string key, string p)
        {
            string s = myResourceManager.GetString(key);
            s = String.Format(s, p);
            myPane.OutputText(s, true);
        }

        public void traceKey(string key, string p, string p1)
        {
            string s = myResourceManager.GetString(key);
            s = String.Format(s, p, p1);
            myPane.OutputText(s, true);
        }
        
        public void traceKey(string key, string p, string p1, string p2)
        {
            string s = myResourceManager.GetString(key);
            s = String.Format(s, p, p1, p2);
            myPane.OutputText(s, true);
        }
        public string traceKeyAndReturn(string key)
        {
            string str = myResourceManager.GetString(key);
           
            myPane.OutputText(str, true);

            return str;
        }

        public string getByKey(string key)
        {
            return myResourceManager.GetString(key);
        }

        public void traceError(string text)
        {
            string str = myResourceManager.GetString("error");

            // The "error" resource text is prepended with no separator, so any spacing has to be
            // part of that resource.
            myPane.OutputText(str + text, true);

        }
       
        public void traceTabbedKey(string key)
        {
            myPane.OutputText("\t", true);
            string str = myResourceManager.GetString(key);

            myPane.OutputText(str, true);
        }

        public void traceString(string text)
        {
			myPane.OutputText(text, true);
        }


        /// <summary>
        /// Never returns normally: it always throws an Exception that carries the resource text for
        /// the key.
        /// </summary>
        public void traceException(string key)
        {
            string errorMessage = myResourceManager.GetString(key);

            throw (new Exception(errorMessage));
        }
    }
}
