/*
 * Looks up localized strings in a named resource bundle embedded in the assembly of a given
 * object's type, and can insert one argument into the text. Every lookup tries the current UI
 * culture first, then a plain lookup. When nothing is found it returns the key between exclamation
 * marks, so a missing string shows up on screen instead of failing.
 */
namespace com.elrevia.velbero.util
{
   using System;
   using System.Globalization;
   using System.Resources;

   public class PropertyLoader
   {
      private ResourceManager resourceManager;

      public PropertyLoader(Object container, String bundleName)
      {
         try
         {
            resourceManager = new ResourceManager(bundleName, container.GetType().Assembly);
         }
         catch (MissingManifestResourceException e)
         {
            // On failure resourceManager stays null, and every later getString call returns the
            // marked key.
            java.lang.System.err.println(e.ToString());
         }
      }

      public virtual String getString(String key) 
      {
         if (resourceManager != null) 
         {
            try 
            {
               String s = resourceManager.GetString(key, CultureInfo.CurrentUICulture);
               if (s == null)
                  s = resourceManager.GetString(key);
               if (s != null) 
               {
                  return s;
               }
            } 
            catch(MissingManifestResourceException missingEx) 
            {
               java.lang.System.err.println(missingEx.ToString());
            }
         }
         // Example: a missing key "title" yields "!title!".
         return "!"+key+"!";
      }

      public virtual String getString(String key, String argument) 
      {
         if (resourceManager != null) 
         {
            try 
            {
               String messageTemplate = resourceManager.GetString(key, CultureInfo.CurrentUICulture);
               if (messageTemplate == null)
                  messageTemplate = resourceManager.GetString(key);
               if (messageTemplate != null) 
               {
                  Object[] arguments = new String[1];
                  arguments[0] = argument;
                  // The template uses MessageFormat placeholders: "Cannot open {0}" with "a.xml"
                  // gives "Cannot open a.xml".
                  return java.text.MessageFormat.format(messageTemplate, arguments);
               }
            } 
            catch(MissingManifestResourceException missingEx) 
            {
               java.lang.System.err.println(missingEx.ToString());
            }
         }
         return "!"+key+"!";
      }
   }
}
