/*
 * Registers regular and TRAN bitmap names for Project and Module; only the Project entries pass
 * the "vbnet" tag, the same tag the property lists use.
 */
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
using Elrevia.Together.OpenAPI3.Resources;

internal class VbNetResourceProvider : ResourceExtensionProvider
{
	public VbNetResourceProvider() : base()
	{
		registerResource("Project", BitmapType.REGULAR, "tb_vbnet_project16", "vbnet");
		registerResource("Module", BitmapType.REGULAR, "tb_module16");
		registerResource("Module", BitmapType.TRAN, "tran_module16");
		registerResource("Project", BitmapType.TRAN, "tran_vbnet_project16", "vbnet");
	}
}
