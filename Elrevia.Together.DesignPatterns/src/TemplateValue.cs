/*
 * Holds a property's value as its source text plus parsed arguments, and works the value out each
 * time it is read. In template mode, each named argument's value is substituted into the source
 * text. Otherwise several arguments are joined as strings, one argument passes its value through
 * unchanged, and no arguments give null. A write goes to the single argument, and only when the
 * value is not a template, has exactly one argument and that argument accepts the new value.
 * Errors go to the owning property's log, which comes from its statement.
 */
using System;
using System.Collections;
using Elrevia.Together.DesignPatterns.Core.Templet.Compiler;
using Elrevia.Together.DesignPatterns.Core.Code;
using Elrevia.Together.OpenAPI3.Model.Elements;

	[System.Reflection.DefaultMemberAttribute("Item")]
	internal partial class TemplateValue : IPatternValue {
		public TemplateValue(PropertyItem objOwner, String sSourceText) {
			owner = objOwner;
			sourceText = sSourceText;
		}
		public ValueKind ValueType {
			get {
				// A template always reads as a constant string, and with no arguments the kind
				// stays Undefined.
				ValueKind enType = ValueKind.Undefined;
				if (isTemplate == true) {
					enType = ValueKind.ConstString;
				} else if (GetFirstArgument() != null) {
					enType = GetFirstArgument().GetValueType();
				}
				return enType;
			}
		}
		public object Value {
			get {
				object objValue = null;
				if (isTemplate == true) {
					String sText = (String)sourceText;
					IDictionaryEnumerator enumCollection = namedArguments.GetEnumerator();
					while (enumCollection.MoveNext()) {
						String sKey = (String)enumCollection.Key;
						ParameterValue objMacro = (ParameterValue)enumCollection.Value;
						String sValue = null;
						// Model elements substitute by their "$name", and any other value must be
						// a string.
						if (objMacro.GetValue() is Elrevia.Together.OpenAPI3.Model.Elements.Entity) {
							Elrevia.Together.OpenAPI3.Model.Elements.Entity objElement = objMacro.GetValue() as Elrevia.Together.OpenAPI3.Model.Elements.Entity;
							sValue = objElement.getPropertyValue("$name");
							// A source type is named in the macro's plain form (a type) by its
							// enclosing types and, outside the root element's namespace, its namespace,
							// so with namespace "A.B" and name "Foo" nested in "Bar" "$#X$" becomes
							// "A.B.Bar.Foo" ("Bar.Foo" within "A.B"); the other forms are names and
							// take "Foo" below ("$~#X$" gives "foo").
							if (Elrevia.Together.DesignPatterns.Core.Code.SourceMetaclasses.IsSourceTopNode(objElement.getUniqueName().getMetaclass())
				&& GetLog().GetRootElement() != null
				&& Elrevia.Together.DesignPatterns.Core.Code.SourceMetaclasses.IsSourceAndNamespace(objElement.getUniqueName().getMetaclass())) {
								String sRootNamespace = GetLog().GetRootElement().getPropertyValue("Namespace");
								String sNamespace = objElement.getPropertyValue("Namespace");
								String sType = sValue;
								for (Entity objOuter = objElement.getParent(); Elrevia.Together.DesignPatterns.Core.Code.SourceMetaclasses.IsSourceTopNode(objOuter); objOuter = objOuter.getParent()) {
									sType = objOuter.getPropertyValue("$name") + "." + sType;
								}
								// A null or empty namespace adds no prefix.
								if (sNamespace != null && sNamespace.Length > 0 && !sNamespace.Equals(sRootNamespace)) {
									sType = sNamespace + "." + sType;
								}
								sText = StringUtil.replace(sText, sKey, sType, true);
							}
						} else {
							sValue = objMacro.GetValue() as String;
						}
						// A null value, including an entity without a name, logs an error citing
						// the macro's source and the whole text. The result then becomes null and
						// substitution stops.
						if (sValue == null) {
							GetLog().AddError(ErrorSeverity.Error,
								PatternResources.GetString("$error_null_concat"),
								objMacro.GetSource(), GetSourceText());
							sText = null;
							break;
						}
						sText = StringUtil.replaceMacro(sText, sKey, sValue);
					}
					objValue = sText;
				} else if (GetArgumentCount() > 1) {
					// Each argument must yield a string, so arguments "get" and "Name" give
					// "getName". A value that is not a string logs an error and turns the whole
					// result into null.
					String sText = "";
					for (int index = 0; index < GetArgumentCount(); index ++) {
						ParameterValue objMacro = GetArgument(index);
						String sValue = objMacro.GetValue() as String;
						if (sValue == null) {
							GetLog().AddError(ErrorSeverity.Error,
								PatternResources.GetString("$error_null_concat"),
								objMacro.GetSource(), GetSourceText());
							sText = null;
							break;
						}
						sText = sText + sValue;
					}
					objValue = sText;
				} else if (GetArgumentCount() == 1) {
					// A single argument is returned as it is, of any type; with no arguments the
					// value stays null.
					objValue = GetFirstArgument().GetValue();
				}
				return objValue;
			}
			set {
				if (CanSetValue(value)) {
					GetFirstArgument().SetValue(value);
				} else {
					// A refused write is logged with the value's text, and the argument is left
					// unchanged.
					GetLog().AddError(ErrorSeverity.Error,
						PatternResources.GetString("$error_bad_set_value"),
						""+value, GetSourceText());
				}
			}
		}
		public object[] Values {
			get {
				// Only a lone non-template argument exposes its own values. Every other case wraps
				// the computed Value, which may be null, in a one-element array.
				if (isTemplate == false && GetArgumentCount() == 1) {
					return GetFirstArgument().GetValues();
				} else {
					object[] objValues = new object[1];
					objValues[0] = Value;
					return objValues;
				}
			}
		}
		public bool CanSetValue(object objValue) {
			bool blnResult = false;
			// Together, the two count checks require exactly one argument.
			if (isTemplate == false
	&& GetArgumentCount() != 0
	&& GetArgumentCount() <= 1
	&& GetFirstArgument().IsReadOnly() == false) {
				blnResult = GetFirstArgument().CanSetValue(objValue);
			}
			return blnResult;
		}
		internal CompileContext GetLog() {
			return owner.GetLog();
		}
		internal PropertyItem GetOwner() {
			return owner;
		}
		internal void SetOwner(PropertyItem objOwner) {
			owner = objOwner;
		}
		public String GetSourceText() {
			return sourceText;
		}
		public int GetArgumentCount() {
			return arguments.Count;
		}
		public ParameterValue GetArgument(int index) {
			return arguments[index] as ParameterValue;
		}
		internal void AddArgument(ParameterValue objMacro) {
			arguments.Add(objMacro);
		}
		internal void AddNamedArgument(ParameterValue objMacro, String sKey) {
			// Named arguments also go into the positional list, so they count in GetArgumentCount
			// and GetFirstArgument. Hashtable.Add throws on a repeated key.
			arguments.Add(objMacro);
			namedArguments.Add(sKey, objMacro);
		}
		internal void SetIsTemplate(bool blnValue) {
			isTemplate = blnValue;
		}
		internal bool IsTemplate() {
			return isTemplate;
		}
		internal ParameterValue GetFirstArgument() {
			ParameterValue objMacro = null;
			// Returns null when there are no arguments; the members above either check for null or
			// count the arguments first.
			if (arguments.Count > 0) {
				objMacro = arguments[0] as ParameterValue;
			}
			return objMacro;
		}
		private PropertyItem owner;
		private String sourceText;
		private ArrayList arguments = new ArrayList();
		private bool isTemplate = false;
		private Hashtable namedArguments = new Hashtable();
	}
