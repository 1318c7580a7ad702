/*
 * Lazily creates one shared Tracer and appends trace lines to its file, with a single static lock
 * guarding both creation and writes so concurrent calls neither race on creation nor interleave
 * lines.
 */
using System;

namespace com.elrevia.velbero.util
{
   public partial class ErrorLog
   {
      public partial class Tracer
      {
         private static readonly object instanceLock = new object();

         private static Tracer getInstance()
         {
            lock (instanceLock)
            {
               if (instance == null)
                  instance = new Tracer();
               return instance;
            }
         }

         private void DoTrace(String text)
         {
            lock (instanceLock)
            {
               // Each line ends in "\r\n" whatever the platform.
               System.IO.File.AppendAllText(this.getFileName(), text + "\r\n");
            }
         }
      }
   }
}
