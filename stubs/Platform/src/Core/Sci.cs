// Stands in for the platform's bridge between the source-code model (Elrevia.SCI, stubs/Sci) and the
// UML model (Elrevia.Together.OpenAPI3.SCI.SciHelperAccess), and for its reading of a project's C#
// sources into the model.
using System.Collections;
using System.Linq;
using Elrevia.SCI;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.OpenAPI3.SCI
{
	public partial class SciHelper
	{
		/// <summary>The source project of that name in the open source model.</summary>
		public SciProject FindSciProject(string projectName)
		{
			SciModel model = SciModelAccess.Model;
			if (model == null || projectName == null)
				return null;
			foreach (SciProject p in model.Projects)
				if (p.Name == projectName)
					return p;
			return null;
		}

		/// <summary>The source element code made in a model element goes into: a project's root namespace, else the namespace or class the element stands for.</summary>
		public SciContainer FindSciContainer(Entity entity)
		{
			SciProject project = FindSciProject(entity);
			if (project != null && entity.getUniqueName().getMetaclass() == "Project")
				return project.RootNamespace;
			return FindSciElement(entity) as SciContainer;
		}

		/// <summary>The source element of the element's name declared at its offset in its file, where the sources last put it (as the reader kept them, whatever the element's property performer answers).</summary>
		public SciElement FindSciElementAt(Entity entity)
		{
			SciProject project = FindSciProject(entity);
			SciFile file = project == null || entity.m_properties["$file"] == null ? null : project.FindFile((string)entity.m_properties["$file"]);
			int offset;
			SciElement found = file == null || !int.TryParse(entity.m_properties["$offset"] as string, out offset) || offset > ((com.tormera.openapi.sci.SciFile)file).getText().Length ? null : file.ObjectAtPosition(SciObjectAtPositionLevel.SCI_POSITION_LEVEL_ELEMENT, offset) as SciElement;
			return found != null && found.Name == entity.getName() ? found : null;
		}

		/// <summary>The model element standing for a source element: same project, same dotted name below the project, and of overloads the one with its parameters; an accessor's, its property's, indexer's or event's; a parameter's, its owner's; a local's, a lambda's or a local function's (an operation whose scope is not its class; one with none, as a VB.NET lambda in a field's initializer: one of no member's name), the member declaring it (the first of its scopes its class declares; where they lead to none, the last of its class's members to start before it in its file).</summary>
		public Element FindModelNode(SciObject sciObject)
		{
			com.tormera.openapi.sci.SciElement variable = sciObject as com.tormera.openapi.sci.SciElement;
			if (variable is com.tormera.openapi.sci.SciParameter)
				sciObject = (SciObject)(variable = ((com.tormera.openapi.sci.SciParameter)variable).getOwner());
			SciClass owner = variable == null ? null : (SciClass)variable.getContainingClass();
			com.tormera.openapi.sci.SciScope scope = owner == null ? null : variable.getContainingScope();
			if (owner != null && (variable.getKind() == com.tormera.openapi.sci.SciElement_Kind.LOCAL_VARIABLE
				|| variable is com.tormera.openapi.sci.SciOperation && (scope == null ? !owner.Members.Cast<SciElement>().Any(m => m.Name == variable.getName()) : scope != owner)))
			{
				while (scope != null && !(scope is com.tormera.openapi.sci.SciElement && ((com.tormera.openapi.sci.SciElement)scope).getContainingClass() == owner))
					scope = scope.getContainingScope();
				sciObject = scope as SciObject ?? owner.Members.Cast<com.tormera.openapi.sci.SciElement>().Where(m => m.getContainingFile() == variable.getContainingFile() && m.getPositions().getStartOffset() <= variable.getPositions().getStartOffset()).OrderBy(m => m.getPositions().getStartOffset()).LastOrDefault() as SciObject;
			}
			SciElement element = sciObject is com.tormera.openapi.sci.SciAccessor ? (SciElement)((com.tormera.openapi.sci.SciAccessor)sciObject).getContainingMember() : sciObject as SciElement;
			if (element == null || element.Project == null)
				return null;
			foreach (Entity project in ModelAccess.getInstance().Projects)
			{
				if (project.getName() != element.Project.Name)
					continue;
				Element found = ModelAccess.getInstance().FindByName(project.getName() + "." + element.QualifiedName);
				if (found is Entity && !(found is Reference) && found.getParent() != null)
					foreach (Element overload in found.getParent().m_children)
						if (overload.getName() == found.getName() && overload.getUniqueName().getMetaclass() == found.getUniqueName().getMetaclass() && Declares((Entity)overload, element as com.tormera.openapi.sci.SciElement))
							return overload;
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>
		/// Whether the declaration is the one the element stands for among the overloads of its name:
		/// a type, a field, property or event, or a method, constructor or indexer whose parameters
		/// have the element's ("Params") modifiers and types (a constructor static as the element is: a new one in a static class or module is),
		/// as DesignPatterns, Sdr and DiagramInteraction tell overloads apart (names, default values and spacing aside).
		/// </summary>
		internal static bool Declares(Entity entity, com.tormera.openapi.sci.SciElement source)
		{
			string written = source is com.tormera.openapi.sci.SciClass ? null : Parameters(source);
			bool visualBasic = entity.Language == "vbnet";
			return (written == null || ParameterTypes(entity.m_properties["Params"] as string, visualBasic) == ParameterTypes(written, visualBasic))
				&& (source.getKind() != com.tormera.openapi.sci.SciElement_Kind.CONSTRUCTOR || (bool.TrueString.Equals(entity.m_properties["Static"]) || !bool.TrueString.Equals(entity.m_properties["$isSourceCode"]) && entity.getParent() != null && (entity.getParent().getUniqueName().getMetaclass() == "Module" || Elrevia.Together.ModelPerformers.Create.SciCreateNodePerformer.StaticClass(entity.getParent()))) == source.hasProperty(com.tormera.openapi.sci.SciElement_Property.STATIC));
		}

		/// <summary>Whether two elements' parameters ("Params") have the same modifiers and types.</summary>
		internal static bool SameParameters(Entity entity, Entity other)
		{
			bool visualBasic = entity.Language == "vbnet";
			return ParameterTypes(entity.m_properties["Params"] as string, visualBasic) == ParameterTypes(other.m_properties["Params"] as string, visualBasic);
		}

		/// <summary>The parameters of a method, constructor, indexer or delegate as written ("double factor, int n"); null for another element.</summary>
		internal static string Parameters(com.tormera.openapi.sci.SciElement source)
		{
			com.tormera.openapi.sci.SciFunction function = source as com.tormera.openapi.sci.SciFunction;
			if (function == null)
				return null;
			ArrayList parameters = new ArrayList();
			for (java.util.Enumeration e = function.getParameterList().parameters(); e.hasMoreElements(); )
			{
				com.tormera.openapi.sci.SciTextPositions at = ((com.tormera.openapi.sci.SciParameter)e.nextElement()).getPositions();
				parameters.Add(source.getContainingFile().getText().Substring(at.getStartOffset(), at.getEndOffset() - at.getStartOffset()));
			}
			return string.Join(", ", (string[])parameters.ToArray(typeof(string)));
		}

		/// <summary>The modifiers and types of parameters as written, spacing aside: "ref int,string" (VB.NET, in lower case: "byref integer,string()").</summary>
		internal static string ParameterTypes(string parameters, bool visualBasic)
		{
			ArrayList types = new ArrayList();
			if (visualBasic)
				foreach (Microsoft.CodeAnalysis.VisualBasic.Syntax.ParameterSyntax p in Microsoft.CodeAnalysis.VisualBasic.SyntaxFactory.ParseParameterList("(" + parameters + ")").Parameters)
					types.Add((string.Join(" ", p.Modifiers.Select(m => m.Text).Where(m => m.ToLowerInvariant() == "byref" || m.ToLowerInvariant() == "paramarray"))
						+ " " + (p.AsClause == null ? "" : p.AsClause.Type.ToString()) + p.Identifier.ArrayRankSpecifiers + p.Identifier.ArrayBounds).ToLowerInvariant());
			else
				foreach (Microsoft.CodeAnalysis.CSharp.Syntax.ParameterSyntax p in Microsoft.CodeAnalysis.CSharp.SyntaxFactory.ParseParameterList("(" + parameters + ")").Parameters)
					types.Add(p.Modifiers + " " + p.Type);
			return string.Join(",", types.Cast<string>().Select(t => System.Text.RegularExpressions.Regex.Replace(System.Text.RegularExpressions.Regex.Replace(t.Trim(), @"\s+", " "), @" ?([^\w ]) ?", "$1")));
		}
	}

	public partial class SciHelperAccess
	{
		public static SciHelper SciHelper = new SciHelper();
	}

	/// <summary>
	/// Fills a C# project's model from its sources (the source model the project's folder opened):
	/// namespaces as nested packages with their qualified names, classes, interfaces, structs, enums
	/// and delegates with their qualified names, their fields, methods, properties, indexers and
	/// events, each with its file, offset, visibility, doc comment and what the project's code reads
	/// of a declaration (see Details); a class's base class and the interfaces it implements as links
	/// to them. Elements already in the model are kept and updated (one renamed where it is declared
	/// keeps its place in the model); what the sources no longer give goes.
	/// </summary>
	internal static class SciModelReader
	{
		internal static void Read(Entity project, string folder)
		{
			SciProject source = project.Language == "csharp" ? SciHelperAccess.SciHelper.FindSciProject(project.getName()) : null;
			if (source == null)
				return;
			Hashtable classes = new Hashtable();
			ArrayList read = new ArrayList();
			Hashtable kept = new Hashtable();
			java.util.Enumeration files = ((com.tormera.openapi.sci.SciProject)source).files();
			while (files.hasMoreElements())
			{
				com.tormera.openapi.sci.SciFile file = (com.tormera.openapi.sci.SciFile)files.nextElement();
				ReadPackages(project, file, kept);
				java.util.Enumeration e = file.classes();
				while (e.hasMoreElements())
				{
					com.tormera.openapi.sci.SciClass c = (com.tormera.openapi.sci.SciClass)e.nextElement();
					ReadClass(Package(project, c.getContainingNamespace(), kept), c, classes, read, kept);
				}
			}
			foreach (com.tormera.openapi.sci.SciClass c in read)
				ReadLinks((Entity)classes[c], c, classes);
			Prune(project, kept);
		}

		/// <summary>A package for each namespace that the file or namespace declaration declares, an empty one too.</summary>
		internal static void ReadPackages(Entity project, com.tormera.openapi.sci.SciScope scope, Hashtable kept)
		{
			for (java.util.Enumeration e = scope.objects(); e.hasMoreElements(); )
			{
				com.tormera.openapi.sci.SciNamespaceDeclaration declaration = e.nextElement() as com.tormera.openapi.sci.SciNamespaceDeclaration;
				if (declaration != null)
				{
					Package(project, declaration.getNamespace(), kept);
					ReadPackages(project, declaration, kept);
				}
			}
		}

		/// <summary>The package of the namespace, in those of the namespaces around it.</summary>
		internal static Entity Package(Entity project, com.tormera.openapi.sci.SciNamespace ns, Hashtable kept)
		{
			Entity package = project;
			string qualified = "";
			foreach (string name in ns.getQualifiedName().Split(new char[] { '.' }, System.StringSplitOptions.RemoveEmptyEntries))
			{
				package = Child(package, "Package", name, kept, null, null, null);
				qualified += (qualified.Length == 0 ? "" : ".") + name;
				package.m_properties["$qualified_name"] = qualified;
			}
			return package;
		}

		private static void ReadClass(Entity parent, com.tormera.openapi.sci.SciClass c, Hashtable classes, ArrayList read, Hashtable kept)
		{
			string[] kinds = { "Class", "Struct", "Interface", "Enum", "Delegate" };
			Entity entity = Element(parent, kinds[c.getKind() - com.tormera.openapi.sci.SciElement_Kind.CLASS], c, kept);
			entity.m_properties["$qualified_name"] = c.getQualifiedName();
			classes[c] = entity;
			read.Add(c);
			if (c.getKind() == com.tormera.openapi.sci.SciElement_Kind.DELEGATE)
				return;
			java.util.Enumeration e = c.classes();
			while (e.hasMoreElements())
				ReadClass(entity, (com.tormera.openapi.sci.SciClass)e.nextElement(), classes, read, kept);
			e = c.members();
			while (e.hasMoreElements())
			{
				com.tormera.openapi.sci.SciElement member = (com.tormera.openapi.sci.SciElement)e.nextElement();
				string metaclass = MemberKind(member.getKind(), c.getKind(), false);
				if (metaclass != null)
					Element(entity, metaclass, member, kept);
			}
		}

		/// <summary>The model kind of a member of the source kind, in a type of the source kind; null for one the model leaves out (VB.NET: a finalizer, and an indexer is a property).</summary>
		internal static string MemberKind(int kind, int typeKind, bool visualBasic)
		{
			switch (kind)
			{
				case com.tormera.openapi.sci.SciElement_Kind.ATTRIBUTE: return typeKind == com.tormera.openapi.sci.SciElement_Kind.ENUM ? "EnumValue" : "Attribute";
				case com.tormera.openapi.sci.SciElement_Kind.OPERATION: return "Operation";
				case com.tormera.openapi.sci.SciElement_Kind.CONSTRUCTOR: return "Constructor";
				case com.tormera.openapi.sci.SciElement_Kind.DESTRUCTOR: return visualBasic ? null : "Destructor";
				case com.tormera.openapi.sci.SciElement_Kind.COMPOUND_MEMBER: return "Property";
				case com.tormera.openapi.sci.SciElement_Kind.INDEXER: return visualBasic ? "Property" : "Indexer";
				case com.tormera.openapi.sci.SciElement_Kind.EVENT: return "Event";
			}
			return null;
		}

		/// <summary>The element for a declaration in the sources; one the sources do not spell out (a default constructor) is left out.</summary>
		internal static Entity Element(Entity parent, string metaclass, com.tormera.openapi.sci.SciElement source, Hashtable kept)
		{
			com.tormera.openapi.sci.SciTextPositions positions = source.getPositions();
			if (positions == null)
				return parent;
			string file = source.getContainingFile().getQualifiedName(), offset = positions.getStartOffset().ToString();
			Entity entity = Child(parent, metaclass, source.getName(), kept, file, offset, source);
			entity.m_properties["$isSourceCode"] = bool.TrueString;
			entity.m_properties["$file"] = file;
			entity.m_properties["$offset"] = offset;
			entity.m_properties["$language"] = entity.Language;
			Put(entity, "Visibility", Visibility(source));
			Put(entity, "$documentation", Documentation(source));
			Details(entity, metaclass, source);
			return entity;
		}

		/// <summary>
		/// What the project's code (DesignPatterns, XMIExchange, DiagramInteraction, GenDoc) reads of a declaration: "True" for each modifier
		/// flag it has (none where it has not; an abstract member keeps the Virtual it had, to be virtual
		/// again once it is no longer abstract); of a type, its namespace ("" for the global one) and the
		/// bases it extends and the interfaces it implements as written ("A, B"; none where it names
		/// none) and the usings (Imports) of its file, one a line ($usinglist); of a member, its type (an operation's return type, a delegate's too) as written, of a property or indexer
		/// whether it has a getter and a setter ("True"/"False"), of a method, indexer or delegate its
		/// parameters as written ("double factor, int n") and each one's name and type
		/// (Parameters[N].$name, Parameters[N].TypeName, $Parameters[N].$shortType), of a VB.NET Sub
		/// or Delegate Sub that it is one ($issubroutine), of a field its initial value.
		/// </summary>
		private static void Details(Entity entity, string metaclass, com.tormera.openapi.sci.SciElement source)
		{
			string[] flags = { "$abstract", "Static", "Sealed", "Override", "Extern", "Const", "ReadOnlyModifier", "$volatile", "Virtual", "New" };
			int[] modifiers = { com.tormera.openapi.sci.SciElement_Property.ABSTRACT, com.tormera.openapi.sci.SciElement_Property.STATIC, com.tormera.openapi.sci.SciElement_Property.SEALED,
				com.tormera.openapi.sci.SciElement_Property.OVERRIDE, com.tormera.openapi.sci.SciElement_Property.EXTERN, com.tormera.openapi.sci.SciElement_Property.CONST,
				com.tormera.openapi.sci.SciElement_Property.READONLY, com.tormera.openapi.sci.SciElement_Property.VOLATILE, com.tormera.openapi.sci.SciElement_Property.VIRTUAL,
				com.tormera.openapi.sci.SciElement_Property.NEW };
			for (int i = 0; i < flags.Length; i++)
				if (flags[i] != "Virtual" || !source.hasProperty(com.tormera.openapi.sci.SciElement_Property.ABSTRACT))
					Put(entity, flags[i], source.hasProperty(modifiers[i]) ? bool.TrueString : null);
			com.tormera.openapi.sci.SciClass type = source as com.tormera.openapi.sci.SciClass;
			if (type != null)
			{
				Put(entity, "Namespace", type.getContainingNamespace().getQualifiedName());
				Put(entity, "ExtendsText", Written(type.getExtendsList()));
				Put(entity, "ImplementsText", Written(type.getImplementsList()));
				Put(entity, "$usinglist", ((Elrevia.SCI.SciElement)type).Usings);
			}
			com.tormera.openapi.sci.SciType typeName = source is com.tormera.openapi.sci.SciVariable ? ((com.tormera.openapi.sci.SciVariable)source).getType()
				: source is com.tormera.openapi.sci.SciCompoundMember ? ((com.tormera.openapi.sci.SciCompoundMember)source).getType()
				: metaclass == "Operation" || metaclass == "Delegate" ? ((com.tormera.openapi.sci.SciFunction)source).getReturnType() : null;
			Put(entity, "TypeName", metaclass == "EnumValue" || typeName == null ? null : typeName.getText());
			com.tormera.openapi.sci.SciExpression initial = source is com.tormera.openapi.sci.SciVariable ? ((com.tormera.openapi.sci.SciVariable)source).getInitialValue() : null;
			Put(entity, "InitialValue", metaclass == "Attribute" && initial != null ? initial.getText() : null);
			bool property = metaclass == "Property" || metaclass == "Indexer";
			ArrayList accessors = new ArrayList();
			for (java.util.Enumeration e = property ? ((com.tormera.openapi.sci.SciCompoundMember)source).accessors() : null; e != null && e.hasMoreElements(); )
				accessors.Add(((com.tormera.openapi.sci.SciElement)e.nextElement()).getKind());
			Put(entity, "Getter", property ? accessors.Contains(com.tormera.openapi.sci.SciElement_Kind.GETTER).ToString() : null);
			Put(entity, "Setter", property ? accessors.Contains(com.tormera.openapi.sci.SciElement_Kind.SETTER).ToString() : null);
			foreach (string key in new ArrayList(entity.m_properties.Keys))
				if (key.StartsWith("Parameters[") || key.StartsWith("$Parameters["))
					entity.m_properties.Remove(key);
			com.tormera.openapi.sci.SciFunction function = source as com.tormera.openapi.sci.SciFunction;
			int n = 0;
			for (java.util.Enumeration e = function == null ? null : function.getParameterList().parameters(); e != null && e.hasMoreElements(); n++)
			{
				com.tormera.openapi.sci.SciParameter parameter = (com.tormera.openapi.sci.SciParameter)e.nextElement();
				entity.m_properties["Parameters[" + n + "].$name"] = parameter.getName();
				entity.m_properties["Parameters[" + n + "].TypeName"] = entity.m_properties["$Parameters[" + n + "].$shortType"] = parameter.getType().getText();
			}
			Put(entity, "Params", SciHelper.Parameters(source));
			com.tormera.openapi.sci.SciCSharpHelper csharp = metaclass == "Constructor" ? source.getProject().getLanguageHelper() as com.tormera.openapi.sci.SciCSharpHelper : null;
			com.tormera.openapi.sci.SciExpression initializer = csharp == null ? null : csharp.getConstructorInitializer((com.tormera.openapi.sci.SciOperation)source);
			Put(entity, "$constructorInitializer", initializer == null ? null : initializer.getText().TrimStart(':').Trim());
			Put(entity, "$issubroutine", (metaclass == "Operation" || metaclass == "Delegate") && entity.Language == "vbnet" && ((com.tormera.openapi.sci.SciFunction)source).getReturnType().isVoid() ? bool.TrueString : null);
		}

		/// <summary>The bases of the list that the declaration names, as written, joined by ", "; null for none.</summary>
		private static string Written(com.tormera.openapi.sci.SciInheritanceList list)
		{
			ArrayList written = new ArrayList();
			for (java.util.Enumeration e = list.inheritances(); e.hasMoreElements(); )
			{
				com.tormera.openapi.sci.SciReference reference = (com.tormera.openapi.sci.SciReference)e.nextElement();
				if (reference.getPositions() != null)
					written.Add(reference.getReferenceText());
			}
			return written.Count == 0 ? null : string.Join(", ", (string[])written.ToArray(typeof(string)));
		}

		private static void Put(Entity entity, string key, string value)
		{
			if (value == null)
				entity.m_properties.Remove(key);
			else
				entity.m_properties[key] = value;
		}

		/// <summary>"public", "private", "protected", "internal" or "protected internal", as declared or by default; null where none applies.</summary>
		private static string Visibility(com.tormera.openapi.sci.SciElement source)
		{
			if (source.hasProperty(com.tormera.openapi.sci.SciElement_Property.PROTECTED_INTERNAL))
				return "protected internal";
			if (source.hasProperty(com.tormera.openapi.sci.SciElement_Property.PUBLIC))
				return "public";
			if (source.hasProperty(com.tormera.openapi.sci.SciElement_Property.PRIVATE))
				return "private";
			if (source.hasProperty(com.tormera.openapi.sci.SciElement_Property.PROTECTED))
				return "protected";
			return source.hasProperty(com.tormera.openapi.sci.SciElement_Property.INTERNAL) ? "internal" : null;
		}

		/// <summary>The doc comment (/// or /**, in VB.NET ''') before the declaration: the text of its summary, else all its text, a cref or paramref read as the name it gives; null without one.</summary>
		private static string Documentation(com.tormera.openapi.sci.SciElement source)
		{
			com.tormera.openapi.sci.SciComment comment = source.getProject().getLanguageHelper().getComment(source, true);
			string text = comment == null ? "" : comment.getText().TrimStart();
			if (!text.StartsWith("///") && !text.StartsWith("/**") && !text.StartsWith("'''"))
				return null;
			string content = comment.getContent();
			try
			{
				System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
				doc.LoadXml("<doc>" + content + "</doc>");
				foreach (System.Xml.XmlAttribute name in doc.SelectNodes("//*[not(node())]/@cref | //paramref/@name | //typeparamref/@name"))
					name.OwnerElement.InnerText = name.Value;
				content = (doc.DocumentElement.SelectSingleNode("summary") ?? doc.DocumentElement).InnerText;
			}
			catch (System.Xml.XmlException)
			{
			}
			return content.Trim();
		}

		/// <summary>
		/// Generalization links to the classes (or interfaces) the class extends and implementation
		/// links to the interfaces it implements, where those are in the model; links read from the
		/// sources before that the sources no longer give go (one to a type named as a base the
		/// sources name but do not declare, as while that type moves into another namespace, stays).
		/// </summary>
		internal static void ReadLinks(Entity entity, com.tormera.openapi.sci.SciClass c, Hashtable classes)
		{
			ArrayList wanted = new ArrayList(), unresolved = new ArrayList();
			com.tormera.openapi.sci.SciInheritanceList[] lists = { c.getExtendsList(), c.getImplementsList() };
			for (int i = 0; i < lists.Length; i++)
				for (java.util.Enumeration e = lists[i].inheritances(); e.hasMoreElements(); )
				{
					com.tormera.openapi.sci.SciReference reference = (com.tormera.openapi.sci.SciReference)e.nextElement();
					Entity target = classes[reference.getReferencedElement()] as Entity;
					if (target != null)
						wanted.Add((i == 0 ? "Generalization Link" : "Implementation Link") + "|" + target.getUniqueName().getID());
					else
						unresolved.Add(System.Text.RegularExpressions.Regex.Match(reference.getReferenceText(), @"(\w+)\s*(<.*|\(\s*Of\b.*)?$").Groups[1].Value);
				}
			foreach (Element child in entity.m_children.ToArray())
			{
				Link link = child as Link;
				if (link == null || !bool.TrueString.Equals(link.m_properties["$isSourceCode"]))
					continue;
				string key = link.getUniqueName().getMetaclass() + "|" + link.Destination.getUniqueName().getID();
				if (wanted.Contains(key))
					wanted.Remove(key);
				else if (!unresolved.Contains(link.Destination.getName()))
					ModelAccess.getInstance().deleteEntity(link);
			}
			foreach (string key in wanted)
			{
				string[] parts = key.Split('|');
				Link link = ModelAccess.getInstance().CreateLink(parts[0], entity, (Entity)ModelAccess.getInstance().findElement(int.Parse(parts[1])));
				link.m_properties["$isSourceCode"] = bool.TrueString;
			}
		}

		/// <summary>
		/// The child of that kind and name that stands for the declaration (of overloads, the one with
		/// its parameters, see SciHelper.Declares); else one of that kind this reading has not given yet
		/// that stood in the same file under the same name (its parameters changed there) or at the same
		/// place (renamed there) and whose declaration the sources no longer hold, under the new name;
		/// else a new one.
		/// </summary>
		internal static Entity Child(Entity parent, string metaclass, string name, Hashtable kept, string file, string offset, com.tormera.openapi.sci.SciElement source)
		{
			Entity found = null;
			foreach (Element child in parent.m_children)
				if (child is Entity && child.getUniqueName().getMetaclass() == metaclass)
				{
					if (child.getName() == name && (source == null || SciHelper.Declares((Entity)child, source) && (!kept.ContainsKey(child) || source.Equals(kept[child]))))
					{
						found = (Entity)child;
						break;
					}
					if (found == null && file != null && !kept.ContainsKey(child) && file.Equals(child.m_properties["$file"]) && (child.getName() == name || offset.Equals(child.m_properties["$offset"]))
						&& SciHelperAccess.SciHelper.FindSciElement((Entity)child) == null)
						found = (Entity)child;
				}
			found = found ?? ModelAccess.getInstance().CreateEntity(parent, metaclass, name);
			found.m_properties["$name"] = name;
			kept[found] = (object)source ?? true;
			return found;
		}

		/// <summary>
		/// Drops what the sources gave and give no more: each element read from them that this reading
		/// did not give (with what it holds, its links and its references), then each namespace's
		/// package left empty.
		/// </summary>
		internal static void Prune(Entity parent, Hashtable kept)
		{
			foreach (Element child in parent.m_children.ToArray())
			{
				Entity entity = child as Entity;
				if (entity == null || entity is Link || entity is Reference)
					continue;
				if (!kept.ContainsKey(entity) && bool.TrueString.Equals(entity.m_properties["$isSourceCode"]))
				{
					ModelAccess.getInstance().deleteEntity(entity);
					continue;
				}
				Prune(entity, kept);
				if (!kept.ContainsKey(entity) && entity.m_properties.ContainsKey("$qualified_name") && entity.HoldsOnlyDefaultDiagram)
					ModelAccess.getInstance().deleteEntity(entity);
			}
		}
	}
}
