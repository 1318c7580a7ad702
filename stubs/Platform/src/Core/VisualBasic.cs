// Stands in for the platform's writing of what the model makes into a VB.NET project's sources
// (Elrevia.Together.ModelPerformers.*): the VB.NET declaration of a new type or member, and a
// VB.NET operation made a Sub or a Function.
namespace Elrevia.Together.ModelPerformers.Create
{
	using Elrevia.Together.OpenAPI3.Model.Elements;

	public partial class SciCreateNodePerformer
	{
		/// <summary>
		/// The VB.NET declaration of a type or member, of what Declaration reads for C#: its visibility
		/// (Public unless set, in VB.NET's words; none in an interface, nor for a module's constructor,
		/// which is Shared), "Overrides" when it overrides, its type ("TypeName": Integer unless set, an
		/// event's System.EventHandler),
		/// its name and its parameters ("Params"); an operation is a Sub when it is a subroutine
		/// ("$issubroutine") or its type is void, else a Function; blocks empty (an enum holds one
		/// value, as VB.NET asks), a property with the Get and Set blocks it asks for ("Getter", "Setter";
		/// both unless one is "False"; none in an interface). Null for other kinds.
		/// </summary>
		private static string VisualBasicDeclaration(Entity child, bool inInterface)
		{
			string nl = System.Environment.NewLine, metaclass = child.getUniqueName().getMetaclass(), name = child.getName(), visibility = child.getPropertyValue("Visibility") ?? "public";
			string[] words = { "public", "Public", "private", "Private", "protected", "Protected", "internal", "Friend", "protected internal", "Protected Friend" };
			int known = System.Array.IndexOf(words, visibility);
			bool inModule = child.getParent() != null && child.getParent().getUniqueName().getMetaclass() == "Module";
			visibility = inInterface || (inModule && metaclass == "Constructor") ? "" : (known < 0 ? visibility : words[known | 1]) + " ";
			if (bool.TrueString.Equals(child.getPropertyValue("Override")))
				visibility += "Overrides ";
			string type = child.getPropertyValue("TypeName"), parameters = "(" + child.getPropertyValue("Params") + ")";
			bool sub = bool.TrueString.Equals(child.getPropertyValue("$issubroutine")) || "void".Equals(type, System.StringComparison.OrdinalIgnoreCase);
			string asType = " As " + (string.IsNullOrEmpty(type) ? "Integer" : type);
			bool getter = !bool.FalseString.Equals(child.getPropertyValue("Getter")), setter = !bool.FalseString.Equals(child.getPropertyValue("Setter"));
			switch (metaclass)
			{
				case "Delegate": return visibility + "Delegate Sub " + name + "()";
				case "Attribute": return visibility + name + asType;
				case "Event": return visibility + "Event " + name + " As " + (string.IsNullOrEmpty(type) ? "System.EventHandler" : type);
				case "Operation": return visibility + (sub ? "Sub " : "Function ") + name + parameters + (sub ? "" : asType) + (inInterface ? "" : nl + "End " + (sub ? "Sub" : "Function"));
				case "Constructor": return visibility + "Sub New" + parameters + nl + "End Sub";
				case "Property":
					string declaration = visibility + (getter ? setter ? "" : "ReadOnly " : "WriteOnly ") + "Property " + name + asType;
					if (inInterface)
						return declaration;
					string get = "    Get" + nl + "    End Get", set = "    Set(value" + asType + ")" + nl + "    End Set";
					return declaration + nl + (getter ? setter ? get + nl + set : get : set) + nl + "End Property";
			}
			string keyword = metaclass == "Struct" ? "Structure" : metaclass;
			if (metaclass != "Class" && metaclass != "Interface" && metaclass != "Struct" && metaclass != "Enum" && metaclass != "Module")
				return null;
			return visibility + keyword + " " + name + nl + (metaclass == "Enum" ? "    EnumValue1" + nl : "") + "End " + keyword;
		}
	}
}

namespace Elrevia.Together.ModelPerformers.Properties
{
	using Elrevia.Together.OpenAPI3.Model.Elements;
	using Elrevia.Together.OpenAPI3.Model.Utils.Properties;

	public partial class OperationPropertyPerformer
	{
		/// <summary>A VB.NET operation of the sources made a subroutine or not ("$issubroutine") becomes a Sub or a Function in its declaration.</summary>
		protected override Property SetValue(Element element, string propName, string propValue)
		{
			return DeclareSubroutine(element, propName, propValue, base.SetValue(element, propName, propValue));
		}

		/// <summary>A VB.NET operation's Implements clause ("MethodImplementsText") is read from its declaration.</summary>
		protected override string GetValue(Element element, string propName)
		{
			Elrevia.SCI.SciMember source = propName == "MethodImplementsText" && element.Language == "vbnet" ? Elrevia.Together.OpenAPI3.SCI.SciHelperAccess.SciHelper.FindSciElement(element) as Elrevia.SCI.SciMember : null;
			return source == null ? base.GetValue(element, propName) : ((Elrevia.SCI.SciVBNetHelper)Elrevia.SCI.SciModelAccess.Model.GetLanguageHelper("vbnet")).GetInterfaceMemberList(source).GetText();
		}

		internal static Property DeclareSubroutine(Element element, string propName, string propValue, Property set)
		{
			Elrevia.SCI.SciElement source = propName == "$issubroutine" && element.Language == "vbnet" ? Elrevia.Together.OpenAPI3.SCI.SciHelperAccess.SciHelper.FindSciElement(element) : null;
			if (source != null)
				source.Declare(propName, propValue);
			return set;
		}
	}

	public partial class DelegatePropertyPerformer
	{
		/// <summary>A VB.NET delegate of the sources, as an operation: a Delegate Sub or a Delegate Function.</summary>
		protected override Property SetValue(Element element, string propName, string propValue)
		{
			return OperationPropertyPerformer.DeclareSubroutine(element, propName, propValue, base.SetValue(element, propName, propValue));
		}
	}
}
