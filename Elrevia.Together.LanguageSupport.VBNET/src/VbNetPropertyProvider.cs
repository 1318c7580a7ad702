/*
 * Builds the VB.NET property key lists in the constructor and hands each list to the inherited
 * AddPropertyInfo, together with an element kind name and the tag "vbnet". Eighteen arrays feed
 * nineteen calls, because the generalization and implementation link kinds reuse one array. All
 * the work happens at construction.
 */
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;

/// <summary>
/// Registered by VBNETModule.Startup under the property extension type; it declares no members
/// besides the constructor.
/// </summary>
internal class VbNetPropertyProvider : PropertyExtensionProvider
{
	/// <summary>
	/// Runs the base constructor first, then makes one AddPropertyInfo call per element kind, each
	/// with the literal tag "vbnet", so renaming that tag means editing all nineteen calls.
	/// </summary>
	public VbNetPropertyProvider() : base()
	{
		// Class
		string[] classProperties = {
				"$property.common.alias",
				"$property.class.inherits",
				"$property.class_implements",
				"$property.class_stereotype",
				"$property.file",
				"$property.mustinherit",
				"$property.common.namespace",
				"$property.notinheritable",
				"$property.persistent",
				"$property.shadows",
				"$property.visibility2",
				"$property.common.name",
				"$property.common.backgroundcolor",
				"$property.common.foregroundcolor",
				"$property.common.author",
				"$property.common.since",
				"$property.common.version"
								   };
		// Only Class has class.inherits, mustinherit and notinheritable; it shares
		// class_stereotype and persistent with Interface, while most other kinds use
		// common.stereotype.
		AddPropertyInfo(classProperties, "Class", "vbnet");

		// Struct
		string[] structProperties = {
				"$property.common.alias",
				"$property.class_implements",
				"$property.file",
				"$property.common.namespace",
				"$property.shadows",
				"$property.common.stereotype",
				"$property.visibility2",
				"$property.common.name",
				"$property.common.backgroundcolor",
				"$property.common.foregroundcolor",
				"$property.common.author",
				"$property.common.since",
				"$property.common.version",
									};
		// Compared with Class, Struct has no inherits, mustinherit, notinheritable or persistent
		// key and uses common.stereotype; the trailing comma after the last key is legal C# and
		// adds no element.
		AddPropertyInfo(structProperties, "Struct", "vbnet");

		// Enum
		string[] enumProperties = {
				"$property.common.alias",
				"$property.file",
				"$property.common.namespace",
				"$property.shadows",
				"$property.common.stereotype",
				"$property.visibility2",
				"$property.common.name",
				"$property.common.backgroundcolor",
				"$property.common.foregroundcolor",
				"$property.common.author",
				"$property.common.since",
				"$property.common.version",
								   };
		// Enum is exactly the Struct list minus class_implements, so an enum exposes no implements
		// entry.
		AddPropertyInfo(enumProperties, "Enum", "vbnet");

		// Delegate
		string[] delegateProperties = {
				"$property.common.alias",
				"$property.file",
				"$property.common.namespace",
				"$property.params_vb",
				"$property.return_type_vb",
				"$property.shadows",
				"$property.common.stereotype",
				"$property.visibility2",
				"$property.common.name",
				"$property.common.backgroundcolor",
				"$property.common.foregroundcolor",
				"$property.common.author",
				"$property.common.since",
				"$property.common.version",
								   };
		// Delegate is the Enum list plus params_vb and return_type_vb, the same signature keys
		// that Operation, Operator and Property carry.
		AddPropertyInfo(delegateProperties, "Delegate", "vbnet");

		// Interface
		string[] interfaceProperties = {
				"$property.common.alias",
				"$property.class_stereotype",
				"$property.file",
				"$property.interface.inherits",
				"$property.common.namespace",
				"$property.persistent",
				"$property.shadows",
				"$property.visibility2",
				"$property.asCircle",
				"$property.common.name",
				"$property.common.backgroundcolor",
				"$property.common.foregroundcolor",
				"$property.common.author",
				"$property.common.since",
				"$property.common.version",
									};
		// Interface adds interface.inherits and asCircle, which no other list has, and like Class
		// it uses class_stereotype and persistent instead of common.stereotype.
		AddPropertyInfo(interfaceProperties, "Interface", "vbnet");

		// Attribute
		string[] attributeProperties = {
				"$property.common.alias",
				"$property.associates",
				"$property.attribute_stereotype",
				"$property.const",
				"$property.initial_vb",
				"$property.readonly",
				"$property.shared",
				"$property.shadows",
				"$property.type",
				"$property.visibility2",
				"$property.common.name",
								   };
		// Attribute and the other member kinds through EnumValue carry no file, namespace, colour
		// or authoring keys; const, readonly, initial_vb and attribute_stereotype appear only in
		// this list.
		AddPropertyInfo(attributeProperties, "Attribute", "vbnet");

		// Operation
		string[] operationProperties = {
				"$property.common.alias",
				"$property.associates",
				"$property.declared",
				"$property.input",
				"$property.method_handles",
				"$property.mustoverride",
				"$property.notoverridable",
				"$property.operation_stereotype",
				"$property.output",
				"$property.overloads",
				"$property.overridable",
				"$property.overrides",
				"$property.params_vb",
				"$property.postcondition",
				"$property.precondition",
				"$property.return_type_vb",
				"$property.semantics",
				"$property.shadows",
				"$property.shared",
				"$property.time",
				"$property.visibility2",
				"$property.common.name",
										};
		// With 22 keys Operation is the longest list; declared, time and operation_stereotype
		// appear nowhere else, and input is shared only with Constructor.
		AddPropertyInfo(operationProperties, "Operation", "vbnet");

		// Constructor
		string[] constructorProperties = {
				"$property.common.alias",
				"$property.associates",
				"$property.input",
				"$property.common.stereotype",
				"$property.output",
				"$property.params_vb",
				"$property.postcondition",
				"$property.precondition",
				"$property.semantics",
				"$property.shared",
				"$property.visibility2",
				"$property.common.name_ro",
										  };
		// Constructor uses name_ro instead of name, as Operator and Project do, and has params_vb
		// without return_type_vb, shadows or any override modifier.
		AddPropertyInfo(constructorProperties, "Constructor", "vbnet");

		// Operator
		string[] operatorProperties = {
				"$property.common.alias",
				"$property.associates",
				"$property.extern",
				"$property.common.stereotype",
				"$property.params_vb",
				"$property.return_type_vb",
				"$property.common.name_ro",
									 };
		// extern appears in no other list, and Operator carries the same signature keys as
		// Delegate.
		AddPropertyInfo(operatorProperties, "Operator", "vbnet");

		// Property
		string[] propertyProperties = {
				"$property.common.alias",
				"$property.associates",
				"$property.default",
				"$property.method_handles",
				"$property.mustoverride",
				"$property.notoverridable",
				"$property.output",
				"$property.overloads",
				"$property.overridable",
				"$property.overrides",
				"$property.params_vb",
				"$property.postcondition",
				"$property.precondition",
				"$property.read_write_access",
				"$property.return_type_vb",
				"$property.semantics",
				"$property.shadows",
				"$property.shared",
				"$property.common.stereotype",
				"$property.visibility2",
				"$property.common.name",
									  };
		// Property mirrors Operation's modifier keys but replaces declared, input, time and
		// operation_stereotype with default, read_write_access and common.stereotype.
		AddPropertyInfo(propertyProperties, "Property", "vbnet");

		// Event
		string[] eventProperties = {
				"$property.common.alias",
				"$property.associates",
				"$property.method_handles",
				"$property.common.stereotype",
				"$property.shadows",
				"$property.shared",
				"$property.type",
				"$property.visibility2",
				"$property.common.name",
								   };
		// Event pairs method_handles with the plain type key that Attribute also uses, and has no
		// return type or parameter keys.
		AddPropertyInfo(eventProperties, "Event", "vbnet");

		// EnumValue
		string[] enumValueProperties = {
				"$property.common.alias",
				"$property.common.stereotype",
				"$property.initial_enum_value_vb",
				"$property.common.name",
									   };
		// EnumValue has only four keys, with initial_enum_value_vb in place of Attribute's
		// initial_vb.
		AddPropertyInfo(enumValueProperties, "EnumValue", "vbnet");

		// Project
		string[] projectProperties = {
				"$property.path",
				"$property.common.name_ro"
									 };
		// Project lists only path and the read-only name key.
		AddPropertyInfo(projectProperties, "Project", "vbnet");

		// Package
		string[] packageProperties = {
				"$property.common.alias",
				"$property.common.namespace",
				"$property.common.diagram_stereotype",
				"$property.common.name",
				"$property.common.backgroundcolor",
				"$property.common.foregroundcolor"
									 };
		// Package is the only list with diagram_stereotype; unlike Module it has namespace but no
		// visibility or authoring keys.
		AddPropertyInfo(packageProperties, "Package", "vbnet");

		// Module
		string[] moduleProperties = {
				"$property.common.alias",
				"$property.visibility2",
				"$property.common.stereotype",
				"$property.common.name",
				"$property.common.backgroundcolor",
				"$property.common.foregroundcolor",
				"$property.common.author",
				"$property.common.since",
				"$property.common.version"
									};
		// Module lacks file and namespace but keeps visibility2 and the author, since and version
		// keys it shares with Class.
		AddPropertyInfo(moduleProperties, "Module", "vbnet");

		// Common Links
		string[] commonLinkProperties = {
				"$property.common.name_ro",
				"$property.common.client",
				"$property.common.supplier"
										};
		// The same array is passed for both link kinds, so editing the commonLinkProperties
		// initializer changes both; the kind strings, spaces included, are passed verbatim.
		AddPropertyInfo(commonLinkProperties, "Generalization Link", "vbnet");
		AddPropertyInfo(commonLinkProperties, "Implementation Link", "vbnet");

		// Dependency Link
		string[] dependencyLinkProperties = {
				"$property.common.name_ro",
				"$property.common.client",
				"$property.common.supplier",
				"$property.common.supplier_role",
				"$property.common.client_role",
				"$property.common.label",
				"$property.common.link_stereotype"
											};
		// Dependency Link extends the common link keys with both roles, label and link_stereotype.
		AddPropertyInfo(dependencyLinkProperties, "Dependency Link", "vbnet");

		// Association Link
		string[] associationLinkProperties = {
				"$property.common.name_ro",
				"$property.common.client",
				"$property.common.supplier",
				"$property.common.label",
				"$property.common.client_cardinality",
				"$property.common.client_qualifier",
				"$property.common.client_role",
				"$property.common.supplier_cardinality",
				"$property.common.supplier_qualifier",
				"$property.common.supplier_role",
				"$property.common.link_type",
				"$property.common.directed",
				"$property.common.associated_class",
				"$property.common.link_stereotype"
											 };
		// Association Link takes every Dependency key and adds cardinality and qualifier for each
		// end, link_type, directed and associated_class.
		AddPropertyInfo(associationLinkProperties, "Association Link", "vbnet");
	}
}
