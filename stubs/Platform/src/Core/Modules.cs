// Stands in for the platform's module manager, plug-in interface, extension providers and the
// model performers they register (Elrevia.Together.OpenAPI3.ModuleManager.*, .Extensibility,
// .Model.Extension.Performers, Elrevia.Together.ModelPerformers.*).
using System;
using System.Collections;
using System.Linq;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Extension.Performers;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
using Elrevia.Together.OpenAPI3.Resources;

namespace Elrevia.Together.OpenAPI3.Extensibility
{
	/// <summary>What the platform loads from each plug-in assembly.</summary>
	public partial interface ITogetherPlugin
	{
		void OnLoad();
		void OnUnload();
		void Install();
	}
}

namespace Elrevia.Together.OpenAPI3.ModuleManager
{
	public partial interface IModuleManager
	{
		void Load(BaseModule module);
		IList Modules { get; }
		BaseModule FindModule(string name);
		/// <summary>The providers of one extension type ("Module.ExtType.Action", ...) of every loaded module, in load order.</summary>
		IList GetExtensionProviders(string extensionType);
	}

	public partial class ModuleManagerAccess
	{
		public static IModuleManager Manager = new Elrevia.Together.Core.ModuleManagerImpl();
	}
}

namespace Elrevia.Together.Core
{
	using Elrevia.Together.OpenAPI3.ModuleManager;
	using Elrevia.Together.OpenAPI3.ModuleManager.Basics;

	public partial class ModuleManagerImpl : IModuleManager
	{
		private readonly ArrayList m_modules = new ArrayList();

		/// <summary>The platform's own model performers come first: in C#, a type's constructor, destructor, indexer and operation and the inheritance drawn between types; in VB.NET that inheritance.</summary>
		public ModuleManagerImpl()
		{
			ModelExtensionProvider provider = new ModelExtensionProvider();
			foreach (string metaclass in new string[] { "Constructor", "Destructor", "Indexer", "Operation", "Generalization Link", "Implementation Link" })
				provider.addPerformer(new object[] { PerformerCategory.CREATE, metaclass, null, null, null, "csharp", new Elrevia.Together.ModelPerformers.Create.SciCreateNodePerformer(metaclass) });
			foreach (string metaclass in new string[] { "Constructor", "Generalization Link", "Implementation Link" })
				provider.addPerformer(new object[] { PerformerCategory.CREATE, metaclass, null, null, null, "vbnet", new Elrevia.Together.ModelPerformers.Create.SciCreateNodePerformer(metaclass) });
			BaseModule module = new BaseModule("Module.ModelPerformers");
			module.registerExtensionProvider("Module.ExtType.Model", provider);
			Load(module);
		}

		public void Load(BaseModule module)
		{
			lock (m_modules)
				if (FindModule(module.Name) == null)
					m_modules.Add(module);
		}

		public IList Modules { get { lock (m_modules) return ArrayList.ReadOnly((ArrayList)m_modules.Clone()); } }

		public BaseModule FindModule(string name)
		{
			foreach (BaseModule m in Modules)
				if (m.Name == name)
					return m;
			return null;
		}

		public IList GetExtensionProviders(string extensionType)
		{
			ArrayList list = new ArrayList();
			foreach (BaseModule m in Modules)
			{
				object provider = m.GetExtensionProvider(extensionType);
				if (provider != null)
					list.Add(provider);
			}
			return list;
		}
	}
}

namespace Elrevia.Together.OpenAPI3.ModuleManager.Basics
{
	public partial class BaseModule
	{
		private readonly Hashtable m_providers = new Hashtable();

		public BaseModule(string name) { Name = name; }

		public string Name { get; private set; }

		/// <summary>Normal start: registers the module's extension providers.</summary>
		public virtual void Startup() { }

		/// <summary>Install time.</summary>
		public virtual void Setup() { }

		public void registerExtensionProvider(string extensionType, object provider)
		{
			m_providers[extensionType] = provider;
		}

		public object GetExtensionProvider(string extensionType) { return m_providers[extensionType]; }
	}

	public partial class ExtensionProvider
	{
		/// <summary>Resources of the assembly the provider comes from.</summary>
		public IResourceProvider ResProvider
		{
			get { return ResourcesAccess.ResManager.AssemblyResourceProvider(GetType().Assembly); }
		}
	}

	public partial class ActionExtensionProvider : ExtensionProvider
	{
		private readonly ArrayList m_actions = new ArrayList();
		private readonly ArrayList m_infos = new ArrayList();

		public void AddAction(IAction action) { m_actions.Add(action); }
		public void AddActionInfo(ActionInfo info) { m_infos.Add(info); }
		public IList Actions { get { return m_actions; } }
		public IList ActionInfos { get { return m_infos; } }
	}

	public partial class PropertyExtensionProvider : ExtensionProvider
	{
		private readonly Hashtable m_keys = new Hashtable();

		public void AddPropertyInfo(string[] keys, string metaclass) { AddPropertyInfo(keys, metaclass, null); }

		public void AddPropertyInfo(string[] keys, string metaclass, string language)
		{
			m_keys[metaclass + "|" + language] = keys;
		}

		/// <summary>The property keys shown for an element kind in a language (or for every language).</summary>
		public string[] GetPropertyKeys(string metaclass, string language)
		{
			return (m_keys[metaclass + "|" + language] ?? m_keys[metaclass + "|"]) as string[];
		}
	}

	public partial class ResourceExtensionProvider : ExtensionProvider
	{
		private readonly Hashtable m_resources = new Hashtable();

		public void registerResource(string name, BitmapType type, string resourceName, string language)
		{
			m_resources[name + "|" + type + "|" + language] = resourceName;
		}

		public string GetResourceName(string name, BitmapType type, string language)
		{
			return m_resources[name + "|" + type + "|" + language] as string;
		}
	}

	/// <summary>Holds model performers, each under its category and keys (a null key stands for any value).</summary>
	public partial class ModelExtensionProvider : ExtensionProvider
	{
		internal readonly ArrayList m_entries = new ArrayList();

		/// <summary>args: the category, then the keys, then the performer.</summary>
		public void addPerformer(object[] args)
		{
			object[] keys = new object[args.Length - 2];
			Array.Copy(args, 1, keys, 0, keys.Length);
			m_entries.Add(new object[] { args[0], keys, args[args.Length - 1] });
		}

		/// <summary>A property performer registered for a kind alone serves every property of the kind.</summary>
		public void addPerformer(PerformerCategory category, string metaclass, object performer)
		{
			if (category == PerformerCategory.PROPERTY || category == PerformerCategory.POST_PROPERTY)
				addPerformer(new object[] { category, null, metaclass, performer });
			else
				addPerformer(new object[] { category, metaclass, performer });
		}
	}
}

namespace Elrevia.Together.OpenAPI3.Model.Extension.Performers
{
	public enum PerformerCategory
	{
		CREATE, CREATE_REFERENCE, POST_CREATE_REFERENCE, DELETE, DELETE_REFERENCE, POST_DELETE, LINK, PASTE,
		PASTE_ELEMENT, PASTE_TO_CLIPBOARD, POST_MOVE, PROPERTY, POST_PROPERTY, REFERENCE_PROPERTY, REF_COLLECTION,
		POST_SET_PARTICIPANTS, CHILD_ENTITIES, RELOAD_ELEMENT
	}

	/// <summary>Sets a property of an element.</summary>
	public partial class PropertyPerformer
	{
		public virtual void SetValue(Element element, string key, string value)
		{
			element.m_properties[key] = value;
		}
	}

	/// <summary>Reloads an element from its source.</summary>
	public partial class ReloadPerformer
	{
		public virtual void Reload(Element element) { }
	}
}

namespace Elrevia.Together.ModelPerformers.Create
{
	/// <summary>Creates a node of one kind under a parent.</summary>
	public partial class SciCreateNodePerformer
	{
		private readonly string m_metaclass;

		public SciCreateNodePerformer(string metaclass) { m_metaclass = metaclass; }

		public string Metaclass { get { return m_metaclass; } }

		protected bool CanCreate(Entity parent) { return parent != null && !parent.isDeleted(); }

		/// <summary>Of the kind the performer makes, under the rules of the sources (SourceAllows).</summary>
		protected virtual bool CanCreate(Entity parent, string childMetaclass, Entity template)
		{
			return CanCreate(parent) && (m_metaclass == null || childMetaclass == m_metaclass) && SourceAllows(parent, childMetaclass, template);
		}

		/// <summary>A constructor is named after its class, a destructor after its class with '~', an indexer "this" (as the sources name it), anything else by the name its template gives, when free, else by its kind numbered.</summary>
		protected virtual UniqueNameDescriptor Create(Entity parent, string childMetaclass, Entity template, Entity source, Entity destination)
		{
			if (childMetaclass == "Indexer")
				return new UniqueNameDescriptor(childMetaclass, "this");
			if (childMetaclass == "Constructor" || childMetaclass == "Destructor")
				return new UniqueNameDescriptor(childMetaclass, (childMetaclass == "Destructor" ? "~" : "") + parent.getName());
			string given = TemplateValue(template, "$name");
			if (!string.IsNullOrEmpty(given) && !HasChild(parent, given))
				return new UniqueNameDescriptor(childMetaclass, given);
			int n = 1;
			string name;
			do name = childMetaclass + n++; while (HasChild(parent, name));
			return new UniqueNameDescriptor(childMetaclass, name);
		}

		public bool IsCreatable(Entity parent, string childMetaclass, Entity template) { return CanCreate(parent, childMetaclass, template); }

		/// <summary>Makes the element; it has the parameters its template gives (an indexer "int index" unless given) before it is written, as they tell it from its overloads.</summary>
		public Entity PerformCreate(Entity parent, string childMetaclass, Entity template)
		{
			UniqueNameDescriptor d = Create(parent, childMetaclass, template, null, null);
			Entity child = ModelAccess.getInstance().CreateEntity(parent, d.Metaclass, d.Name);
			string parameters = TemplateValue(template, "Params");
			if (!string.IsNullOrEmpty(parameters) || d.Metaclass == "Indexer")
				child.m_properties["Params"] = string.IsNullOrEmpty(parameters) ? "int index" : parameters;
			ModelAccess.getInstance().AfterCreate(parent, child);
			return child;
		}

		private static readonly string[] s_types = { "Class", "Interface", "Struct", "Enum", "Delegate" };

		/// <summary>
		/// As C# has it: one destructor and one parameterless constructor (of each, static or not; a module's is static) in
		/// a class, no constructor, operation or indexer with the name and parameter types of one
		/// there, no indexer beside a member or nested type named Item (its name), and in a static class no destructor, indexer or constructor with parameters (its one constructor is static); between types of the sources a generalization from a class to a class that is not sealed (one base
		/// class) or from an interface to an interface, an implementation (or a generalization, which
		/// is made as one) from a class or struct to an interface, none to a generic type (or one nested in one: its type arguments are not the drawing type's to give), and no inheritance that is there
		/// already or that closes a circle (a base class nested in the class too). A link with an end that is no type is left to the rules
		/// of the kind's metadata.
		/// </summary>
		private static bool SourceAllows(Entity parent, string childMetaclass, Entity template)
		{
			bool statics = StaticClass(parent);
			if (childMetaclass == "Destructor")
				return !statics && !HasKind(parent, "Destructor", null);
			string parameters = TemplateValue(template, "Params");
			if (childMetaclass == "Constructor")
				return string.IsNullOrEmpty(parameters) ? !HasParameterless(parent, statics || parent.getUniqueName().getMetaclass() == "Module" ? bool.TrueString : TemplateValue(template, "Static")) : !statics && !Entity.Taken(parent, null, childMetaclass, parent.getName(), parameters);
			if (childMetaclass == "Operation" || childMetaclass == "Indexer")
				return !(statics && childMetaclass == "Indexer") && !Entity.Taken(parent, null, childMetaclass, childMetaclass == "Indexer" ? "this" : TemplateValue(template, "$name"), childMetaclass == "Indexer" && string.IsNullOrEmpty(parameters) ? "int index" : parameters) && !(childMetaclass == "Indexer" && Entity.Taken(parent, null, "Property", "Item", null));
			Entity source = template == null ? null : ModelSearchHelperAccess.EntityOf(template.getObjectPropertyValue("Source"));
			Entity destination = template == null ? null : ModelSearchHelperAccess.EntityOf(template.getObjectPropertyValue("Destination"));
			bool generalization = childMetaclass == "Generalization Link";
			if (!generalization && childMetaclass != "Implementation Link")
				return true;
			string from = source == null ? null : source.getUniqueName().getMetaclass(), to = destination == null ? null : destination.getUniqueName().getMetaclass();
			if (Array.IndexOf(s_types, from) < 0 || Array.IndexOf(s_types, to) < 0)
				return Elrevia.Together.OpenAPI3.ModuleManager.Basics.MetaDataRegistry.Allows(parent, childMetaclass, template);
			bool implements = (from == "Class" || from == "Struct") && to == "Interface";
			bool kinds = implements || (generalization && from == to && (from == "Interface" || (from == "Class" && !HasKind(source, childMetaclass, "Class"))));
			com.tormera.openapi.sci.SciClass type = Element.Source(destination) as com.tormera.openapi.sci.SciClass;
			return kinds && !bool.TrueString.Equals(destination.getPropertyValue("Sealed")) && (type == null || type.getProject().newTypeReference(type).getCanonicalText() == type.getQualifiedName()) && !Inherits(destination, source, new ArrayList()) && !Inherits(source, destination, new ArrayList()) && (implements || !Elrevia.Together.ModelPerformers.CopyPaste.SciPasteNodePerformer.IsAncestor(source, destination));
		}

		/// <summary>A property the template gives the new element (its "ElementProperties" first).</summary>
		internal static string TemplateValue(Entity template, string key)
		{
			Hashtable table = template == null ? null : template.getObjectPropertyValue("ElementProperties") as Hashtable;
			object value = table == null ? null : table[key];
			return value != null ? value.ToString() : template == null ? null : template.getPropertyValue(key);
		}

		/// <summary>Whether the element is a static class.</summary>
		internal static bool StaticClass(Element element)
		{
			return element.getUniqueName().getMetaclass() == "Class" && bool.TrueString.Equals(element.getPropertyValue("Static"));
		}

		/// <summary>Whether the class holds a constructor without parameters, static as asked ("True") or not.</summary>
		private static bool HasParameterless(Entity parent, string isStatic)
		{
			foreach (Element child in parent.m_children)
				if (child.getUniqueName().getMetaclass() == "Constructor" && string.IsNullOrEmpty(child.getPropertyValue("Params")) && bool.TrueString.Equals(child.getPropertyValue("Static")) == bool.TrueString.Equals(isStatic))
					return true;
			return false;
		}

		/// <summary>Whether a type reaches another through its generalization and implementation links.</summary>
		private static bool Inherits(Entity type, Entity other, ArrayList seen)
		{
			if (type == other)
				return true;
			seen.Add(type);
			foreach (Element child in type.m_children)
			{
				Elrevia.Together.OpenAPI3.Model.Elements.Link link = child as Elrevia.Together.OpenAPI3.Model.Elements.Link;
				string metaclass = child.getUniqueName().getMetaclass();
				if (link != null && !seen.Contains(link.Destination) && (metaclass == "Generalization Link" || metaclass == "Implementation Link") && Inherits(link.Destination, other, seen))
					return true;
			}
			return false;
		}

		/// <summary>Whether the parent holds a child of the kind (a link: one leading to an element of the other kind).</summary>
		private static bool HasKind(Entity parent, string metaclass, string destination)
		{
			foreach (Element child in parent.m_children)
				if (child.getUniqueName().getMetaclass() == metaclass && (destination == null || ((Elrevia.Together.OpenAPI3.Model.Elements.Link)child).Destination.getUniqueName().getMetaclass() == destination))
					return true;
			return false;
		}

		/// <summary>
		/// What is made in the model where the sources have a place for it and do not spell it out yet
		/// (a default constructor they do not) is written into them:
		/// a class, interface, struct, enum or delegate into a project's root namespace, a namespace or
		/// a class, a member into its class, a namespace into its namespace (a file of its own; these
		/// three in a language with a code factory), and a generalization or
		/// implementation between types of the sources into the base list of its source (the link is
		/// then one of the sources).
		/// </summary>
		internal static void WriteSource(Entity parent, Entity child)
		{
			Elrevia.Together.OpenAPI3.SCI.SciHelper helper = Elrevia.Together.OpenAPI3.SCI.SciHelperAccess.SciHelper;
			string metaclass = child.getUniqueName().getMetaclass();
			Elrevia.Together.OpenAPI3.Model.Elements.Link link = child as Elrevia.Together.OpenAPI3.Model.Elements.Link;
			if (link != null)
			{
				Elrevia.SCI.SciClass source = helper.FindSciElement(link.Source) as Elrevia.SCI.SciClass, target = helper.FindSciElement(link.Destination) as Elrevia.SCI.SciClass;
				if (source == null || target == null || (metaclass != "Generalization Link" && metaclass != "Implementation Link"))
					return;
				link.m_properties["$isSourceCode"] = bool.TrueString;
				source.Inherit(target, true);
				return;
			}
			Elrevia.SCI.SciElement written = helper.FindSciElement(child);
			Elrevia.SCI.SciContainer container = written == null || written.Positions == null ? helper.FindSciContainer(parent) : null;
			Elrevia.SCI.SciGenericFactory factory = container == null ? null : Elrevia.SCI.SciModelAccess.Model.GetGenericFactory(child.Language);
			if (factory != null && container is Elrevia.SCI.SciNamespace && metaclass == "Package")
			{
				((Elrevia.SCI.SciNamespace)container).AddNamespace(child.getName());
				return;
			}
			bool inInterface = parent.getUniqueName().getMetaclass() == "Interface";
			string text = factory == null ? null : child.Language == "vbnet" ? VisualBasicDeclaration(child, inInterface) : Declaration(child, inInterface);
			Elrevia.SCI.SciObject declaration = text == null ? null : Array.IndexOf(s_types, metaclass) >= 0 || metaclass == "Module" ? (Elrevia.SCI.SciObject)factory.NewClass(text) : factory.NewMember(text, container as Elrevia.SCI.SciClass);
			if (declaration != null && container.CanPaste(declaration, null, false))
				container.Paste(declaration, null, false);
		}

		/// <summary>
		/// The declaration of a type or member: its visibility (public unless set; none in an interface,
		/// for a destructor or for an explicit implementation, named after its interface), "static" in a static class (a constructor without visibility), "abstract" when it is ("$abstract"), "override" when it overrides, its
		/// type ("TypeName": void for an operation, System.EventHandler for an event, else int), its
		/// name and its parameters ("Params"; an indexer's "int index" unless set; a struct's constructor with them calls this()); a type with the
		/// bases it extends and implements ("ExtendsText", "ImplementsText"); bodies empty, but one
		/// that must return a value throws, and an abstract operation has none; a property or indexer
		/// with the accessors it asks for ("Getter", "Setter"; both unless one is "False"); a name that is a keyword escaped ("@lock"). Null for other kinds.
		/// </summary>
		private static string Declaration(Entity child, bool inInterface)
		{
			string nl = Environment.NewLine, metaclass = child.getUniqueName().getMetaclass(), name = child.getName();
			if (Microsoft.CodeAnalysis.CSharp.SyntaxFacts.GetKeywordKind(name) != Microsoft.CodeAnalysis.CSharp.SyntaxKind.None)
				name = "@" + name;
			bool statics = Array.IndexOf(s_types, metaclass) < 0 && StaticClass(child.getParent());
			string visibility = inInterface || metaclass == "Destructor" || name.Contains(".") || statics && metaclass == "Constructor" ? "" : (child.getPropertyValue("Visibility") ?? "public") + " ";
			if (statics)
				visibility += "static ";
			if (!inInterface && metaclass != "Interface" && bool.TrueString.Equals(child.getPropertyValue("$abstract")))
				visibility += "abstract ";
			if (bool.TrueString.Equals(child.getPropertyValue("Override")))
				visibility += "override ";
			string type = string.IsNullOrEmpty(child.getPropertyValue("TypeName")) ? (metaclass == "Operation" ? "void" : metaclass == "Event" ? "System.EventHandler" : "int") : child.getPropertyValue("TypeName");
			bool bare = inInterface || visibility.Contains("abstract ");
			string throws = "throw new System.NotImplementedException();", body = bare ? ";" : nl + "{" + nl + (type == "void" || metaclass != "Operation" ? "" : "\t" + throws + nl) + "}";
			string accessors = " { " + (bool.FalseString.Equals(child.getPropertyValue("Getter")) ? "" : bare || metaclass == "Property" ? "get; " : "get { " + throws + " } ")
				+ (bool.FalseString.Equals(child.getPropertyValue("Setter")) ? "" : bare || metaclass == "Property" ? "set; " : "set { } ") + "}";
			string bases = string.Join(", ", new string[] { child.getPropertyValue("ExtendsText"), child.getPropertyValue("ImplementsText") }.Where(b => !string.IsNullOrEmpty(b)));
			switch (metaclass)
			{
				case "Delegate": return visibility + "delegate void " + name + "();";
				case "Attribute": return visibility + type + " " + name + ";";
				case "Operation": return visibility + type + " " + name + "(" + child.getPropertyValue("Params") + ")" + body;
				case "Constructor":
				case "Destructor": return visibility + name + "(" + child.getPropertyValue("Params") + ")" + (child.getParent().getUniqueName().getMetaclass() == "Struct" && !string.IsNullOrEmpty(child.getPropertyValue("Params")) ? " : this()" : "") + body;
				case "Property": return visibility + type + " " + name + accessors;
				case "Indexer": return visibility + type + " this[" + (string.IsNullOrEmpty(child.getPropertyValue("Params")) ? "int index" : child.getPropertyValue("Params")) + "]" + accessors;
				case "Event": return visibility + "event " + type + " " + name + ";";
				case "EnumValue": return name;
			}
			return Array.IndexOf(s_types, metaclass) < 0 ? null : visibility + metaclass.ToLowerInvariant() + " " + name + (bases.Length == 0 ? "" : " : " + bases) + nl + "{" + nl + "}";
		}

		private static bool HasChild(Entity parent, string name)
		{
			foreach (Element child in parent.m_children)
				if (child.getName() == name)
					return true;
			return false;
		}
	}

	public partial class CreateNamespacePerformer : SciCreateNodePerformer { public CreateNamespacePerformer() : base("Package") { } }
	public partial class CreateClassPerformer : SciCreateNodePerformer { public CreateClassPerformer() : base("Class") { } }
	public partial class CreateInterfacePerformer : SciCreateNodePerformer { public CreateInterfacePerformer() : base("Interface") { } }
	public partial class CreateStructPerformer : SciCreateNodePerformer { public CreateStructPerformer() : base("Struct") { } }
	public partial class CreateEnumPerformer : SciCreateNodePerformer { public CreateEnumPerformer() : base("Enum") { } }
	public partial class CreateDelegatePerformer : SciCreateNodePerformer { public CreateDelegatePerformer() : base("Delegate") { } }
}

namespace Elrevia.Together.ModelPerformers.Properties
{
	using Elrevia.Together.OpenAPI3.Model.Extension.Performers;

	public partial class OperationPropertyPerformer : SciPropertyPerformer { }
	public partial class ConstructorPropertyPerformer : SciPropertyPerformer { }
	public partial class PropertyPropertyPerformer : SciPropertyPerformer { }
	public partial class AccessorPropertyPerformer : SciPropertyPerformer { }
}

namespace Elrevia.Together.ModelPerformers.Children
{
	/// <summary>Lists the children of an element as the model tree shows them.</summary>
	public partial class ChildEntitiesPerformer
	{
		public virtual IList GetChildren(Entity parent) { return parent.m_children.ToArray(); }
	}

	public partial class ProjectChildNodesPerformer : ChildEntitiesPerformer { }
	public partial class NamespaceChildEntitiesPerformer : ChildEntitiesPerformer { }

	/// <summary>Only the accessors of a property or event.</summary>
	public partial class ChildAccessorsPerformer : ChildEntitiesPerformer
	{
		public override IList GetChildren(Entity parent)
		{
			ArrayList list = new ArrayList();
			foreach (Element child in parent.m_children)
				if (child.getUniqueName().getMetaclass() == "Accessor")
					list.Add(child);
			return list;
		}
	}
}

namespace Elrevia.Together.ModelPerformers.CopyPaste
{
	/// <summary>Decides whether an element may be moved (cut and pasted) or copied into a container, and copies it.</summary>
	public partial class SciPasteNodePerformer
	{
		/// <summary>Into another container than its own or one it holds; an element of the sources only where the sources of the container may hold it (a constructor or destructor in its own type alone, into a static class a type or a static or const member alone, into a type what may be copied there) and the container has no other element that takes its name (Entity.Taken).</summary>
		protected virtual bool CanMove(Element element, Entity container, Entity template)
		{
			if (element == null || container == null || element == container || IsAncestor(element, container))
				return false;
			Elrevia.SCI.SciElement source = Element.Source(element);
			Elrevia.SCI.SciContainer target = source == null ? null : Elrevia.Together.OpenAPI3.SCI.SciHelperAccess.SciHelper.FindSciContainer(container);
			string metaclass = element.getUniqueName().getMetaclass();
			bool instance = !(source is Elrevia.SCI.SciClass) && !bool.TrueString.Equals(element.getPropertyValue("Static")) && !bool.TrueString.Equals(element.getPropertyValue("Const"));
			string usings;
			return target == null || target.CanPaste(source, null, false) && (element.getParent() == container || metaclass != "Constructor" && metaclass != "Destructor")
				&& !(instance && Elrevia.Together.ModelPerformers.Create.SciCreateNodePerformer.StaticClass(container))
				&& (!(target is Elrevia.SCI.SciClass) || Declaration((Entity)element, source, element.getName(), container, out usings) != null)
				&& !Entity.Taken(container, element, metaclass, element.getName(), element.getPropertyValue("Params"));
		}

		public bool IsMovable(Element element, Entity container, Entity template) { return CanMove(element, container, template); }

		public bool IsCopyable(Element element, Entity container, Entity template) { return CanCopy(element, container, null, template); }

		/// <summary>Whether the copy PerformCopy writes of an element of the sources may stand in the container's sources (Pasted); any other element may be copied.</summary>
		internal static bool Copies(Element element, Entity container)
		{
			string name, usings;
			Elrevia.SCI.SciElement source = element is Entity ? Element.Source(element) : null;
			Elrevia.SCI.SciContainer target = source == null ? null : Elrevia.Together.OpenAPI3.SCI.SciHelperAccess.SciHelper.FindSciContainer(container);
			return target == null || Pasted((Entity)element, source, target, container, out name, out usings) != null;
		}

		/// <summary>
		/// Copies the element into the container under a name the container does not use yet (its own
		/// where free, else numbered; a constructor or destructor takes the container's name, an indexer stays
		/// "this"): an element of the C# or VB.NET sources as a new declaration of its text (a type with
		/// its members), named anew wherever it names itself, which the model then reads from the
		/// sources (one pasted into a class: its file gains the usings or Imports of the original's
		/// it lacks); any other as a new element of its kind with its properties and the elements it
		/// holds. The copy; null where the sources cannot take it.
		/// </summary>
		public virtual Entity PerformCopy(Entity element, Entity container)
		{
			string name, usings;
			Elrevia.SCI.SciElement source = Element.Source(element);
			Elrevia.SCI.SciContainer target = source == null ? null : Elrevia.Together.OpenAPI3.SCI.SciHelperAccess.SciHelper.FindSciContainer(container);
			Elrevia.SCI.SciObject declaration = Pasted(element, source, target, container, out name, out usings);
			if (source == null)
				return Copy(element, container, name);
			if (declaration == null)
				return null;
			Elrevia.SCI.SciElement pasted = target.Paste(declaration, null, false) as Elrevia.SCI.SciElement;
			if (pasted != null && target is Elrevia.SCI.SciClass)
				pasted.Import(usings);
			foreach (Element child in container.m_children)
				if (child is Entity && child.getName() == name && child.getUniqueName().getMetaclass() == element.getUniqueName().getMetaclass() && Signature(child, false) == Signature(element, false))
					return (Entity)child;
			return null;
		}

		/// <summary>
		/// The name of the copy and the declaration of the copy of an element of the sources, made from its
		/// text (Declaration) in the target's language; null where the target does not take it (nor, for
		/// a member, its original, which the text of the target's kind may not show: a body), where
		/// a constructor, destructor or indexer has the parameter types of one the container holds, or a value is
		/// pasted elsewhere than into an enum; and the usings (Imports) its text needs (Declaration).
		/// </summary>
		private static Elrevia.SCI.SciObject Pasted(Entity element, Elrevia.SCI.SciElement source, Elrevia.SCI.SciContainer target, Entity container, out string name, out string usings)
		{
			string metaclass = element.getUniqueName().getMetaclass();
			bool named = metaclass == "Constructor" || metaclass == "Destructor" || metaclass == "Indexer";
			name = metaclass == "Constructor" ? container.getName() : metaclass == "Destructor" ? "~" + container.getName() : element.getName();
			for (int n = 1; !named && Child(container, name) != null; n++)
				name = element.getName() + n;
			usings = null;
			foreach (Element child in container.m_children)
				if (named && child.getUniqueName().getMetaclass() == metaclass && Signature(child, true) == Signature(element, true))
					return null;
			if (metaclass == "EnumValue" && container.getUniqueName().getMetaclass() != "Enum")
				return null;
			Elrevia.SCI.SciGenericFactory factory = Elrevia.SCI.SciModelAccess.Model.GetGenericFactory(element.Language);
			string text = target == null || factory == null ? null : Declaration(element, source, name, container, out usings);
			Elrevia.SCI.SciObject declaration = text == null ? null : source is Elrevia.SCI.SciClass ? (Elrevia.SCI.SciObject)factory.NewClass(text) : factory.NewMember(text, target as Elrevia.SCI.SciClass);
			return declaration != null && target.CanPaste(declaration, null, false) && (source is Elrevia.SCI.SciClass || target.CanPaste(source, null, false)) ? declaration : null;
		}

		/// <summary>The static modifier (where asked: a module's member has it, its copy in a class not) and parameter types of a member, as the model reads them.</summary>
		private static string Signature(Element member, bool statics)
		{
			string signature = statics ? member.getPropertyValue("Static") : "";
			for (int i = 0; member.getPropertyValue("Parameters[" + i + "].TypeName") != null; i++)
				signature += "," + member.getPropertyValue("Parameters[" + i + "].TypeName");
			return signature;
		}

		/// <summary>A new element of the element's kind in the container under the name, with its properties.</summary>
		protected static Entity Like(Entity element, Entity container, string name)
		{
			Entity copy = ModelAccess.getInstance().CreateEntity(container, element.getUniqueName().getMetaclass(), name);
			foreach (DictionaryEntry p in element.m_properties)
				if ((string)p.Key != "$name")
					copy.m_properties[p.Key] = p.Value;
			return copy;
		}

		/// <summary>The container's child of that name.</summary>
		private static Entity Child(Entity container, string name)
		{
			foreach (Element child in container.m_children)
				if (child is Entity && child.getName() == name)
					return (Entity)child;
			return null;
		}

		/// <summary>A new element of the element's kind in the container, with its properties and a copy of each element it holds (no diagram or link).</summary>
		private static Entity Copy(Entity element, Entity container, string name)
		{
			Entity copy = Like(element, container, name);
			foreach (Element child in element.m_children.ToArray())
				if (child is Entity && !(child is Reference) && !(child is Elrevia.Together.OpenAPI3.Model.Elements.Link))
					Copy((Entity)child, copy, child.getName());
			return copy;
		}

		/// <summary>
		/// The element's declaration as its file holds it, with the comments before it (a VB.NET type,
		/// member or property with its block; a partial type with the members of its other parts at its end), each name of the element in it made the new name (in
		/// VB.NET whatever its case; a destructor's after its '~'), a type in the namespace it stands in, after the usings (Imports)
		/// of its parts' files (usings: those, and one of its namespace where the container stands in another); written as the container's kind takes it: into an interface without the
		/// modifiers its members take none of (access, abstract, virtual, override, sealed), into a struct
		/// a member without abstract, virtual or sealed, and a member of an interface or an abstract one
		/// into a class (one not abstract where the member is) or struct with a body, as the member
		/// commands write one (empty, but one that must return a value throws; an indexer's accessors
		/// too, a property's with set alone, and a VB.NET property's with parameters or WriteOnly), a C# interface's member there public as an interface's member is, a VB.NET member without its Implements clause (into a module
		/// without the modifiers a module's members take none of), a C# member into a static class static (without abstract, virtual, override or sealed), a C# constructor into a struct calling this() (in the place of its base call or another this(...) call), a VB.NET one without its MyBase.New (Me.New, MyClass.New) call, a field declared beside others alone. Null where no file holds it, or the container cannot hold it: a static member in an
		/// interface, a protected one in a struct, static class or module.
		/// </summary>
		private static string Declaration(Entity element, Elrevia.SCI.SciElement source, string name, Entity container, out string usings)
		{
			string file = element.m_properties["$file"] as string, old = element.getName().TrimStart('~');
			name = name.TrimStart('~');
			usings = null;
			if (file == null || !System.IO.File.Exists(file) || source.Positions == null)
				return null;
			bool vb = element.Language == "vbnet";
			string text = System.IO.File.ReadAllText(file);
			Microsoft.CodeAnalysis.SyntaxNode root = vb ? Microsoft.CodeAnalysis.VisualBasic.VisualBasicSyntaxTree.ParseText(text).GetRoot() : Microsoft.CodeAnalysis.CSharp.CSharpSyntaxTree.ParseText(text).GetRoot();
			Microsoft.CodeAnalysis.SyntaxNode node = root.FindToken(source.Positions.StartOffset).Parent.AncestorsAndSelf().FirstOrDefault(n => vb ? n is Microsoft.CodeAnalysis.VisualBasic.Syntax.DeclarationStatementSyntax : n is Microsoft.CodeAnalysis.CSharp.Syntax.MemberDeclarationSyntax);
			if (node != null && vb && node.Parent is Microsoft.CodeAnalysis.VisualBasic.Syntax.DeclarationStatementSyntax && node.Parent.SpanStart == node.SpanStart)
				node = node.Parent;
			if (node == null)
				return null;
			int identifier = vb ? (int)Microsoft.CodeAnalysis.VisualBasic.SyntaxKind.IdentifierToken : (int)Microsoft.CodeAnalysis.CSharp.SyntaxKind.IdentifierToken;
			Func<Microsoft.CodeAnalysis.SyntaxToken, bool> named = t => t.RawKind == identifier && string.Equals(t.ValueText, old, vb ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
			System.Collections.Generic.IEnumerable<Microsoft.CodeAnalysis.SyntaxToken> names = node.DescendantTokens().Where(named);
			System.Collections.Generic.Dictionary<Microsoft.CodeAnalysis.SyntaxToken, string> edits = names.ToDictionary(t => t, t => name);
			string into = container.getUniqueName().getMetaclass(), nl = Environment.NewLine, throws = "throw new System.NotImplementedException();";
			Microsoft.CodeAnalysis.SyntaxNode head = vb && node.ChildNodes().FirstOrDefault() is Microsoft.CodeAnalysis.VisualBasic.Syntax.DeclarationStatementSyntax ? node.ChildNodes().First() : node;
			Microsoft.CodeAnalysis.SyntaxToken[] keywords = head.ChildTokens().Where(t => t.RawKind != identifier).ToArray();
			string[] modifiers = keywords.Select(t => t.Text.ToLowerInvariant()).ToArray();
			bool statics = Elrevia.Together.ModelPerformers.Create.SciCreateNodePerformer.StaticClass(container);
			if (into == "Interface" && modifiers.Intersect(new[] { "static", "shared", "extern" }).Any() || (into == "Struct" || into == "Module" || statics) && modifiers.Contains("protected"))
				return null;
			bool member = !(source is Elrevia.SCI.SciClass), abstracts = modifiers.Contains("abstract") || modifiers.Contains("mustoverride");
			bool bare = member && into != "Interface" && (abstracts || node.Parent is Microsoft.CodeAnalysis.CSharp.Syntax.InterfaceDeclarationSyntax || node.Parent is Microsoft.CodeAnalysis.VisualBasic.Syntax.InterfaceBlockSyntax)
				&& !(abstracts && bool.TrueString.Equals(container.getPropertyValue("$abstract")));
			string dropped = into == "Interface" ? " public private protected internal friend abstract virtual override sealed mustoverride overridable overrides notoverridable " : into == "Struct" && member ? " abstract virtual sealed mustoverride overridable notoverridable " : statics && member ? " abstract virtual override sealed " : into == "Module" && member ? " mustoverride overridable overrides notoverridable shadows overloads shared " : bare ? " abstract mustoverride " : "";
			foreach (Microsoft.CodeAnalysis.SyntaxToken modifier in keywords.Where(t => dropped.Contains(" " + t.Text.ToLowerInvariant() + " ")))
				edits[modifier] = "";
			Microsoft.CodeAnalysis.CSharp.Syntax.BaseFieldDeclarationSyntax field = node as Microsoft.CodeAnalysis.CSharp.Syntax.BaseFieldDeclarationSyntax;
			Microsoft.CodeAnalysis.VisualBasic.Syntax.FieldDeclarationSyntax fields = node as Microsoft.CodeAnalysis.VisualBasic.Syntax.FieldDeclarationSyntax;
			Microsoft.CodeAnalysis.VisualBasic.Syntax.VariableDeclaratorSyntax declarator = fields == null ? null : fields.Declarators.FirstOrDefault(d => d.Names.Any(n => named(n.Identifier)));
			foreach (Microsoft.CodeAnalysis.SyntaxNodeOrToken other in field != null ? field.Declaration.Variables.GetWithSeparators().Where(v => v.IsToken || !named(((Microsoft.CodeAnalysis.CSharp.Syntax.VariableDeclaratorSyntax)v.AsNode()).Identifier))
				: declarator == null ? new Microsoft.CodeAnalysis.SyntaxNodeOrToken[0] : fields.Declarators.GetWithSeparators().Where(v => v.IsToken || v.AsNode() != declarator).Concat(declarator.Names.GetWithSeparators().Where(v => v.IsToken || !named(((Microsoft.CodeAnalysis.VisualBasic.Syntax.ModifiedIdentifierSyntax)v.AsNode()).Identifier))))
				foreach (Microsoft.CodeAnalysis.SyntaxToken token in other.IsToken ? new[] { other.AsToken() } : other.AsNode().DescendantTokens())
					edits[token] = "";
			Microsoft.CodeAnalysis.SyntaxToken kept = declarator == null || named(declarator.Names.Last().Identifier) ? default(Microsoft.CodeAnalysis.SyntaxToken) : declarator.Names.First(n => named(n.Identifier)).GetLastToken();
			if (kept.RawKind != 0)
				edits[kept] = (edits.ContainsKey(kept) ? edits[kept] : kept.Text) + declarator.Names.Last().GetTrailingTrivia().ToFullString();
			foreach (Microsoft.CodeAnalysis.SyntaxToken implemented in member ? head.DescendantNodes().OfType<Microsoft.CodeAnalysis.VisualBasic.Syntax.ImplementsClauseSyntax>().SelectMany(c => c.DescendantTokens()) : new Microsoft.CodeAnalysis.SyntaxToken[0])
				edits[implemented] = "";
			Microsoft.CodeAnalysis.CSharp.Syntax.MemberDeclarationSyntax declared = into != "Interface" && node.Parent is Microsoft.CodeAnalysis.CSharp.Syntax.InterfaceDeclarationSyntax ? (Microsoft.CodeAnalysis.CSharp.Syntax.MemberDeclarationSyntax)node : null;
			Microsoft.CodeAnalysis.SyntaxToken first = declared == null ? default(Microsoft.CodeAnalysis.SyntaxToken) : declared.AttributeLists.Count > 0 ? declared.AttributeLists.Last().GetLastToken().GetNextToken() : declared.GetFirstToken();
			if (declared != null && !modifiers.Intersect(new[] { "public", "private", "protected", "internal" }).Any())
				edits[first] = "public " + (edits.ContainsKey(first) ? edits[first] : first.Text);
			Microsoft.CodeAnalysis.CSharp.Syntax.MemberDeclarationSyntax modified = member && statics && !modifiers.Intersect(new[] { "static", "const" }).Any() ? node as Microsoft.CodeAnalysis.CSharp.Syntax.MemberDeclarationSyntax : null;
			Microsoft.CodeAnalysis.SyntaxToken after = modified == null ? default(Microsoft.CodeAnalysis.SyntaxToken) : modified.Modifiers.Count > 0 ? modified.Modifiers.Last().GetNextToken() : modified.AttributeLists.Count > 0 ? modified.AttributeLists.Last().GetLastToken().GetNextToken() : modified.GetFirstToken();
			if (modified != null)
				edits[after] = "static " + (edits.ContainsKey(after) ? edits[after] : after.Text);
			Microsoft.CodeAnalysis.CSharp.Syntax.ConstructorDeclarationSyntax constructor = into == "Struct" && !modifiers.Contains("static") ? node as Microsoft.CodeAnalysis.CSharp.Syntax.ConstructorDeclarationSyntax : null;
			if (constructor != null && constructor.Initializer == null)
				edits[constructor.ParameterList.CloseParenToken] = ") : this()";
			else if (constructor != null)
				foreach (Microsoft.CodeAnalysis.SyntaxToken token in constructor.Initializer.DescendantTokens().Where(t => t.Parent != constructor.Initializer.ArgumentList || t.Text == ",").Skip(1))
					edits[token] = token == constructor.Initializer.ThisOrBaseKeyword ? "this" : "";
			Microsoft.CodeAnalysis.VisualBasic.Syntax.ConstructorBlockSyntax structure = into == "Struct" && !modifiers.Contains("shared") ? node as Microsoft.CodeAnalysis.VisualBasic.Syntax.ConstructorBlockSyntax : null;
			Microsoft.CodeAnalysis.VisualBasic.Syntax.ExpressionStatementSyntax call = structure == null ? null : structure.Statements.FirstOrDefault() as Microsoft.CodeAnalysis.VisualBasic.Syntax.ExpressionStatementSyntax;
			Microsoft.CodeAnalysis.VisualBasic.Syntax.MemberAccessExpressionSyntax called = call != null && call.Expression is Microsoft.CodeAnalysis.VisualBasic.Syntax.InvocationExpressionSyntax ? ((Microsoft.CodeAnalysis.VisualBasic.Syntax.InvocationExpressionSyntax)call.Expression).Expression as Microsoft.CodeAnalysis.VisualBasic.Syntax.MemberAccessExpressionSyntax : null;
			if (called != null && called.Expression is Microsoft.CodeAnalysis.VisualBasic.Syntax.InstanceExpressionSyntax && called.Name.Identifier.ValueText.ToLowerInvariant() == "new")
				foreach (Microsoft.CodeAnalysis.SyntaxToken token in call.DescendantTokens())
					edits[token] = "";
			int line = text.LastIndexOf('\n', Math.Max(node.SpanStart - 1, 0)) + 1;
			string indentation = text.Substring(line, node.SpanStart - line);
			Microsoft.CodeAnalysis.CSharp.Syntax.MethodDeclarationSyntax method = node as Microsoft.CodeAnalysis.CSharp.Syntax.MethodDeclarationSyntax;
			Microsoft.CodeAnalysis.VisualBasic.Syntax.MethodStatementSyntax statement = node as Microsoft.CodeAnalysis.VisualBasic.Syntax.MethodStatementSyntax;
			if (bare && method != null && method.Body == null && method.ExpressionBody == null)
				edits[method.SemicolonToken] = nl + indentation + "{" + nl + (method.ReturnType.ToString() == "void" ? "" : indentation + "\t" + throws + nl) + indentation + "}";
			Microsoft.CodeAnalysis.VisualBasic.Syntax.PropertyStatementSyntax property = node as Microsoft.CodeAnalysis.VisualBasic.Syntax.PropertyStatementSyntax;
			string last = edits.ContainsKey(node.GetLastToken()) ? edits[node.GetLastToken()] : node.GetLastToken().Text, inner = nl + indentation + "    ";
			if (bare && statement != null)
				edits[node.GetLastToken()] = last + nl + indentation + "End " + statement.SubOrFunctionKeyword.Text;
			if (bare && property != null)
				edits[node.GetLastToken()] = last + (modifiers.Contains("writeonly") ? "" : inner + "Get" + inner + "End Get") + (modifiers.Contains("readonly") ? "" : inner + "Set(value" + (property.AsClause == null ? "" : " " + property.AsClause) + ")" + inner + "End Set") + nl + indentation + "End Property";
			Microsoft.CodeAnalysis.CSharp.Syntax.BasePropertyDeclarationSyntax accessed = node as Microsoft.CodeAnalysis.CSharp.Syntax.BasePropertyDeclarationSyntax;
			if (bare && (node is Microsoft.CodeAnalysis.CSharp.Syntax.IndexerDeclarationSyntax || node is Microsoft.CodeAnalysis.CSharp.Syntax.PropertyDeclarationSyntax && accessed.AccessorList != null && !accessed.AccessorList.Accessors.Any(a => a.Keyword.Text == "get")))
				foreach (Microsoft.CodeAnalysis.CSharp.Syntax.AccessorDeclarationSyntax accessor in accessed.AccessorList.Accessors.Where(a => a.Body == null && a.ExpressionBody == null))
					edits[accessor.SemicolonToken] = " { " + (accessor.Keyword.Text == "get" ? throws + " " : "") + "}";
			Microsoft.CodeAnalysis.SyntaxToken end = node is Microsoft.CodeAnalysis.CSharp.Syntax.TypeDeclarationSyntax ? ((Microsoft.CodeAnalysis.CSharp.Syntax.TypeDeclarationSyntax)node).CloseBraceToken.GetPreviousToken() : node is Microsoft.CodeAnalysis.VisualBasic.Syntax.TypeBlockSyntax ? ((Microsoft.CodeAnalysis.VisualBasic.Syntax.TypeBlockSyntax)node).EndBlockStatement.GetFirstToken().GetPreviousToken() : default(Microsoft.CodeAnalysis.SyntaxToken);
			System.Collections.Generic.List<Microsoft.CodeAnalysis.SyntaxNode> declarations = new System.Collections.Generic.List<Microsoft.CodeAnalysis.SyntaxNode> { node };
			foreach (Elrevia.SCI.SciClassPart part in source is Elrevia.SCI.SciClass && end.RawKind != 0 ? ((Elrevia.SCI.SciClass)source).Parts : new object[0])
				if (part.Positions.StartOffset != node.SpanStart || part.ContainingFile.GetText() != text)
					foreach (Microsoft.CodeAnalysis.SyntaxNode other in (vb ? Microsoft.CodeAnalysis.VisualBasic.VisualBasicSyntaxTree.ParseText(part.ContainingFile.GetText()) : Microsoft.CodeAnalysis.CSharp.CSharpSyntaxTree.ParseText(part.ContainingFile.GetText())).GetRoot().FindToken(part.Positions.StartOffset).Parent.AncestorsAndSelf().Select(n => n is Microsoft.CodeAnalysis.VisualBasic.Syntax.TypeBlockSyntax ? ((Microsoft.CodeAnalysis.VisualBasic.Syntax.TypeBlockSyntax)n).Members.Cast<Microsoft.CodeAnalysis.SyntaxNode>() : n is Microsoft.CodeAnalysis.CSharp.Syntax.TypeDeclarationSyntax ? ((Microsoft.CodeAnalysis.CSharp.Syntax.TypeDeclarationSyntax)n).Members : null).First(m => m != null))
					{
						declarations.Add(other);
						edits[end] = (edits.ContainsKey(end) ? edits[end] : end.Text) + nl + Microsoft.CodeAnalysis.SyntaxNodeExtensions.ReplaceTokens(other, other.DescendantTokens().Where(named), (t, u) => vb ? Microsoft.CodeAnalysis.VisualBasic.SyntaxFactory.Identifier(name).WithTriviaFrom(t) : Microsoft.CodeAnalysis.CSharp.SyntaxFactory.Identifier(name).WithTriviaFrom(t)).ToFullString().TrimEnd();
					}
			string copy = node.ToFullString();
			foreach (System.Collections.Generic.KeyValuePair<Microsoft.CodeAnalysis.SyntaxToken, string> edit in edits.OrderByDescending(e => e.Key.SpanStart))
				copy = copy.Remove(edit.Key.SpanStart - node.FullSpan.Start, (edit.Value.Length == 0 && !edit.Key.TrailingTrivia.ToFullString().Contains("\n") ? edit.Key.FullSpan.End : edit.Key.Span.End) - edit.Key.SpanStart).Insert(edit.Key.SpanStart - node.FullSpan.Start, edit.Value);
			copy = copy.Trim();
			string imports = string.Concat(declarations.SelectMany(d => d.Ancestors().Reverse().SelectMany(a => a.ChildNodes())).Where(u => u is Microsoft.CodeAnalysis.CSharp.Syntax.UsingDirectiveSyntax || u is Microsoft.CodeAnalysis.VisualBasic.Syntax.ImportsStatementSyntax).Select(u => u.ToString()).Distinct().Select(u => u + nl));
			string ns = string.Join(".", node.Ancestors().Reverse().Select(a => a is Microsoft.CodeAnalysis.CSharp.Syntax.BaseNamespaceDeclarationSyntax ? ((Microsoft.CodeAnalysis.CSharp.Syntax.BaseNamespaceDeclarationSyntax)a).Name.ToString()
				: a is Microsoft.CodeAnalysis.VisualBasic.Syntax.NamespaceBlockSyntax ? ((Microsoft.CodeAnalysis.VisualBasic.Syntax.NamespaceBlockSyntax)a).NamespaceStatement.Name.ToString() : null).Where(n => n != null));
			usings = imports + (ns.Length == 0 || ns == container.getPropertyValue("Namespace") ? "" : (vb ? "Imports " + ns : "using " + ns + ";") + nl);
			if (!(source is Elrevia.SCI.SciClass))
				return copy;
			return imports + (ns.Length == 0 ? copy : vb ? "Namespace " + ns + nl + copy + nl + "End Namespace" : "namespace " + ns + nl + "{" + nl + copy + nl + "}");
		}

		/// <summary>
		/// Once the model has moved an element of the sources, its declaration moves into the source
		/// container of its new parent, a partial class's every part; the files that name a type moved
		/// into another namespace get a using (Imports) of that namespace, its names qualified by its old namespace or containing type are qualified by its new one (a type moved into a type by that type, whose name also goes before its own where they name it alone, Requalify), and the file of a class an element
		/// moves into the usings (Imports) of its old file it lacks, as a copy's does; a member moved into another type
		/// is written there as its copy is (Declaration) and, once there, leaves its old place.
		/// </summary>
		public void AfterMove(Entity entity, Entity container)
		{
			Elrevia.SCI.SciElement source = Elrevia.Together.OpenAPI3.SCI.SciHelperAccess.SciHelper.FindSciElementAt(entity);
			Elrevia.SCI.SciContainer target = source == null ? null : Elrevia.Together.OpenAPI3.SCI.SciHelperAccess.SciHelper.FindSciContainer(container);
			string moved = source == null ? null : source.QualifiedName, into = target == null ? "" : target.QualifiedName;
			bool elsewhere = source != null && moved != (into.Length == 0 ? "" : into + ".") + source.Name;
			string usings = null, text = target is Elrevia.SCI.SciClass ? Declaration(entity, source, entity.getName(), container, out usings) : null;
			Elrevia.SCI.SciElement written = text == null || !elsewhere || source is Elrevia.SCI.SciClass ? null : Elrevia.SCI.SciModelAccess.Model.GetGenericFactory(entity.Language).NewMember(text, (Elrevia.SCI.SciClass)target);
			for (Elrevia.SCI.SciElement part = written ?? source; part != null && target != null && target.CanPaste(part, null, false) && target.Paste(part, null, false) != null; target = Elrevia.Together.OpenAPI3.SCI.SciHelperAccess.SciHelper.FindSciContainer(container))
				part = elsewhere ? Elrevia.Together.OpenAPI3.SCI.SciHelperAccess.SciHelper.FindSciProject(container).FindClass(moved) : null;
			Elrevia.SCI.SciElement requalified = source is Elrevia.SCI.SciClass && (target is Elrevia.SCI.SciNamespace || target is Elrevia.SCI.SciClass) && elsewhere ? Elrevia.Together.OpenAPI3.SCI.SciHelperAccess.SciHelper.FindSciProject(container).FindClass((into.Length == 0 ? "" : into + ".") + source.Name) : null;
			if (requalified != null)
				requalified.Requalify(moved.Substring(0, Math.Max(moved.Length - source.Name.Length - 1, 0)));
			if (source is Elrevia.SCI.SciClass && target is Elrevia.SCI.SciNamespace && into.Length > 0 && elsewhere)
				source.Import(entity.Language == "vbnet" ? "Imports " + into : "using " + into + ";");
			Entity left = written == null || Elrevia.Together.OpenAPI3.SCI.SciHelperAccess.SciHelper.FindSciElement(entity) == null ? null : Elrevia.Together.OpenAPI3.SCI.SciHelperAccess.SciHelper.FindModelNode(source) as Entity;
			if (left != null)
				Elrevia.Together.OpenAPI3.SCI.SciHelperAccess.SciHelper.FindSciElementAt(left).Remove();
			Elrevia.SCI.SciElement pasted = usings == null ? null : Elrevia.Together.OpenAPI3.SCI.SciHelperAccess.SciHelper.FindSciElement(entity);
			if (pasted != null)
				pasted.Import(usings);
		}

		internal static bool IsAncestor(Element element, Entity container)
		{
			for (Entity e = container; e != null; e = e.getParent())
				if (e == element)
					return true;
			return false;
		}
	}

	public partial class SciCopyCutPerformer
	{
		public bool IsCopyable(Element element) { return CanCopy(element); }
	}
}

namespace Elrevia.Together.OpenAPI3.Model.Elements
{
	using Elrevia.Together.OpenAPI3.Model.Extension.Performers;

	public partial class ModelAccess
	{
		/// <summary>Once an entity is moved, the PASTE_ELEMENT performer for its kind, its new container's kind and language (else the plain one) moves its sources.</summary>
		internal void AfterMove(Entity element, Entity container)
		{
			Elrevia.Together.ModelPerformers.CopyPaste.SciPasteNodePerformer performer = PerformerRegistry.Find<Elrevia.Together.ModelPerformers.CopyPaste.SciPasteNodePerformer>(
				PerformerCategory.PASTE_ELEMENT, element.getUniqueName_Metaclass(), container.getUniqueName_Metaclass(), container.Language);
			(performer ?? new Elrevia.Together.ModelPerformers.CopyPaste.SciPasteNodePerformer()).AfterMove(element, container);
		}
	}
}
