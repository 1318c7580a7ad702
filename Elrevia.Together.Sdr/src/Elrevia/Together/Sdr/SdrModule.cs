/*
 * Plugin module named Module.SdRoundTrip. Loading runs Startup, which registers an
 * ActionExtensionProvider under the Action extension type, and then hands the module to the module
 * manager. Installing runs Setup, which is empty here, before the same manager load.
 */
using System;

using Elrevia.Together.OpenAPI3.ModuleManager;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
using Elrevia.Together.OpenAPI3.Extensibility;

namespace Elrevia.Together.Sdr {
    public class SdrModule : BaseModule, ITogetherPlugin 
    {
        public void OnLoad() 
		{
			Startup();
			ModuleManagerAccess.Manager.Load(this);
        }

        public void OnUnload() 
		{}

        public void Install()
        {
            Setup();
            ModuleManagerAccess.Manager.Load(this);
        }

        //------------------------------------------------------

        public SdrModule()
            : base("Module.SdRoundTrip") {
        }

        public override void Setup() {
        }

        public override void Startup() {
            IExtensionProvider extensionProvider = new ActionExtensionProvider();
            registerExtensionProvider("Module.ExtType.Action", extensionProvider);
        }
    }
}
