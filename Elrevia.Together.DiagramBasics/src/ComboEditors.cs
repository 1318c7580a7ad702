/*
 * Defines three combo-box property editors that each pass an editor key and a flag to the
 * ComboBoxEditor base, then fill it with a two-column table of stored value and resource key. The
 * resource keys are resolved by the provider handed to SetValues. The boolean and link-type
 * editors use the caller's resource provider and pass true. The stereotype editor uses the core
 * provider and passes false.
 */
using System;
using Elrevia.Together.OpenAPI3.Inspector;
using Elrevia.Together.OpenAPI3.Inspector.Basics;
using static Elrevia.Together.OpenAPI3.Resources.ResourcesAccess;

internal class BooleanComboEditor: ComboBoxEditor {
	/// <summary>
	/// Column 0 holds the stored value, here Boolean.TrueString and FalseString ("True" and
	/// "False"), and column 1 holds the resource key for the displayed text.
	/// </summary>
	private static readonly string[,] enumValues = { { Boolean.TrueString, "boolean.true" }, { Boolean.FalseString, "boolean.false" } };
	public BooleanComboEditor(): base("$editor.boolean", true) {
		SetValues(enumValues, ResManager.CallerResourceProvider());
	}
}

internal class LinkTypeComboEditor: ComboBoxEditor {
	/// <summary>
	/// The two columns need not share a name: the stored value aggregationByValue is paired with
	/// the link.type.composition key.
	/// </summary>
	private static readonly string[,] enumValues = { { "association", "link.type.association" }, { "aggregation", "link.type.aggregation" }, { "aggregationByValue", "link.type.composition" } };
	public LinkTypeComboEditor(): base("$editor.link_type", true) {
		SetValues(enumValues, ResManager.CallerResourceProvider());
	}
}

// This case resources are in the core
internal class LinkStereotypeComboEditor: ComboBoxEditor {
	private static readonly string[,] enumValues = { { "access", "Stereotype.access" }, { "becomes", "Stereotype.becomes" }, { "bind", "Stereotype.bind" }, 
													 { "call", "Stereotype.call" }, { "communicate", "Stereotype.communicate" }, { "compilation", "Stereotype.compilation" }, { "derive", "Stereotype.derive" },
													 { "friend", "Stereotype.friend" }, { "import", "Stereotype.import" }, { "include", "Stereotype.include" }, { "information", "Stereotype.information" }, 
													 { "instanceOf", "Stereotype.instanceOf"}, { "instantiate", "Stereotype.instantiate" }, { "powertype", "Stereotype.powertype" }, 
													 { "refine", "Stereotype.refine" }, { "runtime", "Stereotype.runTime" }, {"send", "Stereotype.send"}, { "supports", "Stereotype.supports" }, 
													 { "trace", "Stereotype.trace" }, { "use", "Stereotype.use" } 
											   };
	public LinkStereotypeComboEditor(): base("$editor.link_stereotype", false) {
		SetValues(enumValues, ResManager.CoreResourceProvider());  // resources are in core. i.e. the Stereotype.* resources
	}
}
