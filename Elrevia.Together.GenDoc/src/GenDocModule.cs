/*
 * Registers the GenDoc actions extension provider under the "Module.GenDoc" group both when the
 * plugin loads and when it is installed, so the documentation actions are available in either
 * case.
 */
using Elrevia.Together.OpenAPI3.Extensibility;

namespace Elrevia.Together.GenDoc
{
   public class GenDocModule : TogetherPlugin
   {
      private const string GROUP = "Module.GenDoc"; 

      public const string GENDOC = "Gendoc";      

      public override void OnLoad()
      {
        //register custom actions extension
        OpenAPI3.ModuleManager.ExtensionManagerAccess.Manager.Load(new Together.GenDoc.Actions.GenDocActionsExtensionProvider(GROUP));

      }
      public override void OnInstall()
      {
         OpenAPI3.ModuleManager.ExtensionManagerAccess.Manager.Load(new Together.GenDoc.Actions.GenDocActionsExtensionProvider(GROUP)); 
      }
      
   }
}
