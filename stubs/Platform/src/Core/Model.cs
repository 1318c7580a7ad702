// Stands in for the platform's in-memory model (Elrevia.Together.OpenAPI3.Model.*): entities, links,
// unique names, properties, and a project model kept between runs in a plain file in the project folder.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text;
using Elrevia.Together.OpenAPI3.Model.Extension.Performers;
using Elrevia.Together.OpenAPI3.Model.Enums;

namespace Elrevia.Together.OpenAPI3.Model.Elements
{
	public partial class UniqueName
	{
		private readonly string m_metaclass, m_domain, m_name;
		private readonly int m_id;

		public UniqueName(string metaclass, int id, string domain, string name)
		{
			m_metaclass = metaclass; m_id = id; m_domain = domain; m_name = name;
		}

		public string getMetaclass() { return m_metaclass; }
		public int getID() { return m_id; }
		public string getDomain() { return m_domain; }
		public string getName() { return m_name; }
		public override bool Equals(object o) { UniqueName u = o as UniqueName; return u != null && u.m_id == m_id; }
		public override int GetHashCode() { return m_id; }
		public override string ToString() { return m_metaclass + ":" + m_id; }
	}

	/// <summary>Names what a create performer makes: kind and name under a parent.</summary>
	public partial class UniqueNameDescriptor
	{
		public UniqueNameDescriptor(string metaclass, string name) { Metaclass = metaclass; Name = name; }
		public string Metaclass { get; private set; }
		public string Name { get; private set; }
	}

	internal class ListEntityEnumeration : EntityEnumeration
	{
		private readonly IList m_list;
		private int m_index;
		public ListEntityEnumeration(IList list) { m_list = list; }
		public bool hasMoreElements() { return m_index < m_list.Count; }
		public Entity next() { return (Entity)m_list[m_index++]; }
	}

	public partial class Element
	{
		internal readonly Hashtable m_properties = new Hashtable();
		internal Entity m_parent;
		internal Entity m_formerParent;
		private UniqueName m_name;

		internal Element(string metaclass, int id, string name)
		{
			m_name = new UniqueName(metaclass, id, null, name);
			m_properties["$name"] = name;
		}

		public UniqueName getUniqueName()
		{
			Entity project = Project;
			string domain = project == null ? null : project.m_properties["$name"] as string;
			if (m_name.getDomain() != domain)
				m_name = new UniqueName(m_name.getMetaclass(), m_name.getID(), domain, m_name.getName());
			return m_name;
		}

		/// <summary>The parent; a deleted element still names the one it was deleted from.</summary>
		public Entity getParent() { return m_parent ?? m_formerParent; }

		public string getName() { return getPropertyValue("$name"); }

		public bool hasProperty(string key) { return m_properties.ContainsKey(key); }

		/// <summary>
		/// A property as the PROPERTY performer registered for it reads it, else the stored value;
		/// "$registrationClass" names the element's kind ("rc:" + metaclass; a package: "rc:Namespace"), "$metaclass" the kind,
		/// "$language" (unless stored) the language of the element's project; an operation's
		/// "ReturnTypeName" is its "TypeName"; a reference on a diagram answers a property it does not hold itself
		/// as the entity it shows.
		/// </summary>
		public string getPropertyValue(string key)
		{
			key = Key(key);
			if (key == "$registrationClass")
				return "rc:" + (getUniqueName_Metaclass() == "Package" ? "Namespace" : getUniqueName_Metaclass());
			if (key == "$metaclass")
				return getUniqueName_Metaclass();
			if (key == "$language" && !m_properties.ContainsKey(key))
				return Language;
			IPropertyRules performer = Performer<IPropertyRules>(key);
			Reference r = this as Reference;
			if (performer == null && r != null && r.getEntity() != this && !m_properties.ContainsKey(key))
				return r.getEntity().getPropertyValue(key);
			if (performer == null || !PerformerRegistry.Enter(this, key))
				return m_properties[key] as string;
			try
			{
				return performer.ReadValue(this, key);
			}
			finally
			{
				PerformerRegistry.Leave();
			}
		}

		/// <summary>
		/// Through the PROPERTY performer registered for the property, the element's kind, its
		/// parent's kind and language, if any; then the POST_PROPERTY performers when the value changed.
		/// An element of the sources takes the change there: a field's initial value into its declaration,
		/// a type's usings (Imports, "$usinglist") into its file.
		/// </summary>
		public void setPropertyValue(string key, string value)
		{
			key = Key(key);
			PropertyPerformer performer = Performer<PropertyPerformer>(key);
			if (performer != null && PerformerRegistry.Busy(this, key))
			{
				m_properties[key] = value;
				ModelAccess.getInstance().MarkChanged();
				return;
			}
			string old = getPropertyValue(key), virtualAgain = key == "$abstract" ? m_properties["Virtual"] as string : null;
			Elrevia.SCI.SciElement source = Array.IndexOf(new string[] { "$name", "TypeName", "Params", "Visibility", "$abstract", "Override", "Static", "Sealed", "New", "Virtual", "Const", "ReadOnlyModifier", "ExtendsText", "ImplementsText", "InitialValue", "$usinglist", "$constructorInitializer" }, key) >= 0 ? Source(this) : null;
			if (performer == null)
				m_properties[key] = value;
			else
			{
				PerformerRegistry.Enter(this, key);
				try
				{
					performer.SetValue(this, key, value);
				}
				finally
				{
					PerformerRegistry.Leave();
				}
			}
			ModelAccess.getInstance().MarkChanged();
			ModelAccess.getInstance().getModelDelta().propertySet(this);
			string now = getPropertyValue(key);
			if (source != null && now != old && key == "$name")
				Rename((Entity)this, source, now);
			else if (source != null && now != old && key == "InitialValue")
				source.Initialize(now);
			else if (source != null && now != old && key == "$usinglist")
				source.Import(now ?? "");
			else if (source != null && now != old)
			{
				// A type the performer wrote into the sources itself (a VB.NET event's) is declared again where it now stands.
				(key == "TypeName" ? Source(this) ?? source : source).Declare(key, now);
				// A member that was virtual before it was made abstract is virtual again.
				if (bool.TrueString.Equals(virtualAgain) && !bool.TrueString.Equals(now) && (source = Source(this)) != null)
					source.Declare("Virtual", virtualAgain);
			}
			if (now == old || (this is Reference && !(this is ReferenceCollection)) || !PerformerRegistry.Enter(this, "!" + key))
				return;
			try
			{
				foreach (object post in PerformerRegistry.FindAll(PerformerCategory.POST_PROPERTY, PerformerRegistry.PropertyKeys(this, key)))
					if (post is IPostPropertyStep)
						((IPostPropertyStep)post).AfterSet(this, key, now, old);
			}
			finally
			{
				PerformerRegistry.Leave();
			}
		}

		/// <summary>An operation's return type is its type: "ReturnTypeName" is kept as "TypeName".</summary>
		private string Key(string key)
		{
			return key == "ReturnTypeName" && getUniqueName_Metaclass() == "Operation" ? "TypeName" : key;
		}

		/// <summary>
		/// The PROPERTY performer for a property of this element; for a reference on a diagram the
		/// REFERENCE_PROPERTY performer for the property, the reference's kind, its parent reference's
		/// kind and the diagram's kind.
		/// </summary>
		internal T Performer<T>(string key) where T : class
		{
			Reference r = this as Reference;
			if (r == null || r is ReferenceCollection)
				return PerformerRegistry.Find<T>(PerformerCategory.PROPERTY, PerformerRegistry.PropertyKeys(this, key));
			Reference parent = r.getParentReference();
			ReferenceCollection diagram = r.getReferenceCollection();
			return diagram == null ? null : PerformerRegistry.Find<T>(PerformerCategory.REFERENCE_PROPERTY, key, getUniqueName_Metaclass(),
				parent == null ? null : parent.getUniqueName_Metaclass(), diagram.getUniqueName_Metaclass(), Language);
		}

		/// <summary>The project this element lies in; a reference lies where its diagram does.</summary>
		public Entity Project
		{
			get
			{
				Reference r = this as Reference;
				Element e = r != null && r.m_collection != null && r.m_collection != r ? r.m_collection : this;
				while (e.m_parent != null)
					e = e.m_parent;
				return e.getUniqueName_Metaclass() == "Project" ? (Entity)e : null;
			}
		}

		internal string getUniqueName_Metaclass() { return m_name.getMetaclass(); }

		internal void SetID(int id) { m_name = new UniqueName(m_name.getMetaclass(), id, m_name.getDomain(), m_name.getName()); }

		/// <summary>The language of the project the element lies in ("csharp", "vbnet", ...).</summary>
		public string Language
		{
			get { Entity p = Project; return p == null ? null : p.m_properties["$language"] as string; }
		}

		public virtual bool isDeleted() { return m_parent == null && getUniqueName_Metaclass() != "Project"; }

		public override string ToString() { return getName(); }

		/// <summary>The source element a model element of a C# or VB.NET project stands for (not a diagram's, not a link).</summary>
		internal static Elrevia.SCI.SciElement Source(Element e)
		{
			return e is Entity && !(e is Reference) && !(e is Link) && (e.Language == "csharp" || e.Language == "vbnet") ? Elrevia.Together.OpenAPI3.SCI.SciHelperAccess.SciHelper.FindSciElement((Entity)e) : null;
		}

		/// <summary>A renamed element of the sources is renamed in them; a class's constructors and destructor take its new name, as do the members renamed with it (its overrides and implementations, an explicit one after its interface's name).</summary>
		private static void Rename(Entity entity, Elrevia.SCI.SciElement source, string name)
		{
			foreach (Element child in entity.m_children)
				if (child.getUniqueName_Metaclass() == "Constructor" || child.getUniqueName_Metaclass() == "Destructor")
					child.m_properties["$name"] = (child.getUniqueName_Metaclass() == "Destructor" ? "~" : "") + name;
			foreach (Element member in source.Implementers().Select(m => Elrevia.Together.OpenAPI3.SCI.SciHelperAccess.SciHelper.FindModelNode(m)))
				if (member != null)
					member.m_properties["$name"] = member.getName().Substring(0, member.getName().LastIndexOf('.') + 1) + name;
			source.Rename(name);
		}
	}

	public partial class Entity : Element, IComparable
	{
		internal readonly ArrayList m_children = new ArrayList();

		internal Entity(string metaclass, int id, string name) : base(metaclass, id, name) { }

		/// <summary>Entities compare in their natural order: by name.</summary>
		public int CompareTo(object other) { return string.CompareOrdinal(getName(), ((Entity)other).getName()); }

		/// <summary>An element of the sources deleted in the model leaves them: its declaration (a type first the base lists of the sources' types inheriting it), or, for an inheritance link of the sources, the base it names.</summary>
		public override void delete()
		{
			Link link = this as Link;
			foreach (Link into in link == null && Source(this) is Elrevia.SCI.SciClass ? ModelAccess.getInstance().LinksTo(this) : new ArrayList())
				if (bool.TrueString.Equals(into.m_properties["$isSourceCode"]) && Source(into.Source) is Elrevia.SCI.SciClass && Source(this) is Elrevia.SCI.SciClass)
					((Elrevia.SCI.SciClass)Source(into.Source)).Inherit((Elrevia.SCI.SciClass)Source(this), false);
			bool inherits = link != null && bool.TrueString.Equals(m_properties["$isSourceCode"]);
			Elrevia.SCI.SciElement source = inherits ? Source(link.Source) : Source(this);
			Elrevia.SCI.SciClass target = inherits ? Source(link.Destination) as Elrevia.SCI.SciClass : null;
			base.delete();
			if (!isDeleted() || source == null)
				return;
			if (!inherits)
				source.Remove();
			else if (source is Elrevia.SCI.SciClass && target != null)
				((Elrevia.SCI.SciClass)source).Inherit(target, false);
		}

		/// <summary>Children as the CHILD_ENTITIES performer of the kind lists them, else all of them.</summary>
		public EntityEnumeration children()
		{
			Elrevia.Together.ModelPerformers.Children.ChildEntitiesPerformer performer =
				PerformerRegistry.Find<Elrevia.Together.ModelPerformers.Children.ChildEntitiesPerformer>(PerformerCategory.CHILD_ENTITIES, getUniqueName().getMetaclass(), Language);
			if (performer == null)
				performer = PerformerRegistry.Find<Elrevia.Together.ModelPerformers.Children.ChildEntitiesPerformer>(PerformerCategory.CHILD_ENTITIES, getUniqueName().getMetaclass());
			return new ListEntityEnumeration(performer != null ? performer.GetChildren(this) : (IList)m_children.ToArray());
		}

		internal void AddChild(Element child)
		{
			if (child.m_parent != null)
				child.m_parent.m_children.Remove(child);
			child.m_parent = this;
			m_children.Add(child);
		}

		internal void RemoveChild(Element child)
		{
			m_children.Remove(child);
			child.m_formerParent = this;
			child.m_parent = null;
		}
	}

	/// <summary>An element holding children (as the performers of its kind list them).</summary>
	public partial interface Container
	{
		EntityEnumeration children();
	}

	public partial class ModelAccess
	{
		/// <summary>The model's children: the open projects.</summary>
		public EntityEnumeration children() { return new ListEntityEnumeration(m_projects); }
	}

	public partial class Link : Entity
	{
		internal Link(string metaclass, int id, string name, Entity source, Entity destination) : base(metaclass, id, name)
		{
			Source = source;
			Destination = destination;
		}

		public Entity Source { get; internal set; }
		public Entity Destination { get; internal set; }
	}

	/// <summary>An element of a diagram standing for a model entity.</summary>
	public partial class Reference : Entity
	{
		private readonly Entity m_entity;

		internal Reference(string metaclass, int id, string name, Entity entity) : base(metaclass, id, name) { m_entity = entity; }

		public Entity getEntity() { return m_entity ?? this; }
	}

	/// <summary>A diagram: the references it shows.</summary>
	public partial class ReferenceCollection : Reference
	{
		internal ReferenceCollection(string metaclass, int id, string name, Entity entity) : base(metaclass, id, name, entity) { }
	}

	/// <summary>
	/// The model of the open projects. A project opened from a folder keeps its model in the file
	/// <see cref="ModelFileName"/> in that folder; its sources come in through the readers in
	/// <see cref="SourceReaders"/>.
	/// </summary>
	public partial class ModelAccess
	{
		public const string ModelFileName = "together.model";
		private static ModelAccess s_instance = new ModelAccess();
		private readonly ArrayList m_projects = new ArrayList();
		private readonly Hashtable m_byId = new Hashtable();
		/// <summary>The elements deleted since the project opened: the model keeps them (for undo), so an id still finds one, marked deleted.</summary>
		private readonly Hashtable m_deleted = new Hashtable();
		private int m_nextId = 1;

		/// <summary>Fill a freshly opened project from its folder (C# sources come in through stubs/Sci).</summary>
		public static readonly ArrayList SourceReaders = new ArrayList(new SourceReader[] { Elrevia.Together.OpenAPI3.SCI.SciModelReader.Read });

		public delegate void SourceReader(Entity project, string folder);

		public static ModelAccess getInstance() { return s_instance; }

		public IList Projects { get { return ArrayList.ReadOnly(m_projects); } }

		public Element findElement(int id) { return (m_byId[id] ?? m_deleted[id]) as Element; }

		public Element findElement(string id)
		{
			int n;
			int colon = id == null ? -1 : id.LastIndexOf(':');
			if (colon > 0 && int.TryParse(id.Substring(colon + 1), out n))
			{
				Element e = findElement(n);
				return e != null && e.getUniqueName().getUin() == id ? e : null;
			}
			return int.TryParse(id, out n) ? findElement(n) : null;
		}

		/// <summary>
		/// Finds an element by id, or by its name or dotted path ("Project.Package.Class"); where a
		/// diagram shares the name or path of another element (a diagram generated from a method),
		/// the other element; a diagram before a node that shows it; one whose dotted path it is before one
		/// that only has the name (a project before the namespace of its name), a node's name being no path;
		/// a class before its constructor.
		/// </summary>
		public Element FindByName(string nameOrPath)
		{
			Element byId = findElement(nameOrPath);
			if (byId != null && !byId.isDeleted())
				return byId;
			Element found = null;
			foreach (Element e in m_byId.Values)
				if ((found == null || (found is Reference && (!(e is Reference) || e is ReferenceCollection && !(found is ReferenceCollection))) || (nameOrPath == QualifiedName(e) && nameOrPath != QualifiedName(found) && (!(e is Reference) || e is ReferenceCollection))
					|| (found.getUniqueName_Metaclass() == "Constructor" && !(e is Reference) && e.getUniqueName_Metaclass() != "Constructor" && (nameOrPath == QualifiedName(e) || nameOrPath != QualifiedName(found)))) && (nameOrPath == e.getName() || nameOrPath == QualifiedName(e)))
					found = e;
			return found;
		}

		/// <summary>The links that lead to the element.</summary>
		internal ArrayList LinksTo(Entity destination)
		{
			ArrayList links = new ArrayList();
			foreach (Element e in m_byId.Values)
				if (e is Link && ((Link)e).Destination == destination && !e.isDeleted())
					links.Add(e);
			return links;
		}

		public static string QualifiedName(Element e)
		{
			return e.getParent() == null ? e.getName() : QualifiedName(e.getParent()) + "." + e.getName();
		}

		/// <summary>Merges changes made outside the model; the in-memory model has none pending.</summary>
		public void synchronizeExternalChanges()
		{
		}

		public Entity CreateProject(string name, string language, string folder)
		{
			Entity project = new Entity("Project", NewId(), name);
			project.m_properties["$language"] = language;
			project.m_properties["$path"] = folder;
			Register(project);
			m_projects.Add(project);
			return project;
		}

		public Entity CreateEntity(Entity parent, string metaclass, string name)
		{
			Entity e = new Entity(metaclass, NewId(), name);
			Register(e);
			parent.AddChild(e);
			if (metaclass == "Package")
				createDefaultDiagram(e);
			MarkChanged();
			return e;
		}

		/// <summary>In C# and VB.NET, a generalization from a class or struct to an interface is made as the implementation it is.</summary>
		public Link CreateLink(string metaclass, Entity source, Entity destination)
		{
			if (metaclass == "Generalization Link" && (source.Language == "csharp" || source.Language == "vbnet") && (source.getUniqueName_Metaclass() == "Class" || source.getUniqueName_Metaclass() == "Struct") && destination.getUniqueName_Metaclass() == "Interface")
				metaclass = "Implementation Link";
			Link link = new Link(metaclass, NewId(), metaclass, source, destination);
			Register(link);
			source.AddChild(link);
			MarkChanged();
			return link;
		}

		public void Move(Entity element, Entity container)
		{
			Entity former = element.getParent();
			container.AddChild(element);
			leavePackage(element, former);
			MarkChanged();
			AfterMove(element, container);
		}

		public void Delete(Element element)
		{
			if (element.getParent() != null)
				element.getParent().RemoveChild(element);
			m_byId.Remove(element.getUniqueName().getID());
			m_deleted[element.getUniqueName().getID()] = element;
			MarkChanged();
		}

		/// <summary>Opens the project kept in a folder: its model file if present, then its sources.</summary>
		public Entity OpenProject(string folder, string language)
		{
			folder = Path.GetFullPath(folder);
			Entity project = CreateProject(Path.GetFileName(folder.TrimEnd(Path.DirectorySeparatorChar)), language, folder);
			createDefaultDiagram(project);
			string file = Path.Combine(folder, ModelFileName);
			if (File.Exists(file))
				Load(project, file);
			if (language == "csharp")
				com.tormera.openapi.sci.SciModelAccess.openFolder(folder);
			else if (language == "vbnet")
				com.tormera.openapi.sci.SciModelAccess.openVisualBasicFolder(folder);
			foreach (SourceReader reader in SourceReaders)
				reader(project, folder);
			m_changed = false;
			return project;
		}

		/// <summary>Closes the project with the diagrams open on it; the model keeps none of its diagrams, deleted elements or elements on the clipboard, and the IDE's undo context of the solution is closed with it.</summary>
		public void CloseProject(Entity project)
		{
			Elrevia.Together.InternalAPI.Diagram.DiagramManager.Instance.closeAll();
			m_projects.Remove(project);
			Unregister(project);
			m_deleted.Clear();
			foreach (ReferenceCollection d in new ArrayList(m_diagrams))
				if (m_byId[d.getUniqueName().getID()] != d)
					m_diagrams.Remove(d);
			m_clipboard.Clear();
			Elrevia.Together.Actions.CutAction.Clipboard = null;
			Elrevia.Together.Core.Undo.UndoService undo = Elrevia.Together.OpenAPI3.ServiceProvider.ServiceProvider.Instance.GetService(typeof(Elrevia.Together.InternalAPI.Undo.IUndoService)) as Elrevia.Together.Core.Undo.UndoService;
			if (undo != null)
				undo.Clear();
		}

		private bool m_changed;
		internal void MarkChanged() { m_changed = true; }
		public bool IsChanged { get { return m_changed; } }

		/// <summary>
		/// Writes the project's model to its folder: one line per element, parents first, then the
		/// references each diagram shows ("D" marks a diagram, "R" and the entity's id a reference,
		/// "source:destination" a link); a property set to null is written as its key alone.
		/// </summary>
		public void SaveProject(Entity project)
		{
			StringBuilder text = new StringBuilder();
			ArrayList diagrams = new ArrayList();
			Write(project, project, text, diagrams);
			foreach (ReferenceCollection diagram in diagrams)
				WriteReferences(diagram, diagram, text);
			File.WriteAllText(Path.Combine(project.m_properties["$path"] as string, ModelFileName), text.ToString());
			m_changed = false;
		}

		private void Write(Entity project, Entity parent, StringBuilder text, ArrayList diagrams)
		{
			foreach (Element child in parent.m_children)
			{
				Link link = child as Link;
				if (child is ReferenceCollection)
					diagrams.Add(child);
				WriteLine(child, parent == project ? 0 : parent.getUniqueName().getID(),
					link != null ? link.Source.getUniqueName().getID() + ":" + link.Destination.getUniqueName().getID() : child is ReferenceCollection ? "D" : "", text);
				if (child is Entity)
					Write(project, (Entity)child, text, diagrams);
			}
		}

		private void WriteReferences(Reference parent, ReferenceCollection diagram, StringBuilder text)
		{
			foreach (Reference r in parent.m_childRefs)
			{
				if (r.isDeleted())
					continue;
				WriteLine(r, parent.getUniqueName().getID(), "R" + r.getEntity().getUniqueName().getID(), text);
				WriteReferences(r, diagram, text);
			}
		}

		private static void WriteLine(Element e, int parentId, string kind, StringBuilder text)
		{
			text.Append(e.getUniqueName().getID()).Append('\t').Append(parentId).Append('\t')
				.Append(e.getUniqueName().getMetaclass()).Append('\t').Append(kind);
			foreach (DictionaryEntry p in e.m_properties)
			{
				text.Append('\t').Append(Escape((string)p.Key));
				if (p.Value != null)
					text.Append('=').Append(Escape((string)p.Value));
			}
			text.Append('\n');
		}

		/// <summary>Reads a project's model file; each element keeps the id it was saved with, unless another element holds it.</summary>
		private void Load(Entity project, string file)
		{
			Hashtable ids = new Hashtable();
			ids["0"] = project;
			string[] lines = File.ReadAllLines(file);
			foreach (string line in lines)
			{
				int id;
				if (int.TryParse(line.Split('\t')[0], out id) && id >= m_nextId)
					m_nextId = id + 1;
			}
			foreach (string line in lines)
			{
				string[] f = line.Split('\t');
				if (f.Length < 4 || (f[3].Length > 0 && f[3] != "D"))
					continue;
				Entity parent = (Entity)ids[f[1]] ?? project;
				Entity e = f[3] == "D" ? createDiagram(parent, f[2]) : CreateEntity(parent, f[2], null);
				KeepID(e, f[0]);
				ReadProperties(e, f);
				ids[f[0]] = e;
			}
			foreach (string line in lines)
			{
				string[] f = line.Split('\t');
				if (f.Length < 4 || f[3].Length == 0 || f[3] == "D" || f[3][0] == 'R')
					continue;
				string[] ends = f[3].Split(':');
				Entity source = (Entity)ids[ends.Length > 1 ? ends[0] : f[1]], destination = (Entity)ids[ends[ends.Length - 1]];
				if (source == null || destination == null || ids[f[1]] == null)
					continue;
				Link l = CreateLink(f[2], source, destination);
				if (l.getParent() != ids[f[1]])
					((Entity)ids[f[1]]).AddChild(l);
				KeepID(l, f[0]);
				ReadProperties(l, f);
				ids[f[0]] = l;
			}
			foreach (string line in lines)
			{
				string[] f = line.Split('\t');
				Reference parent = f.Length < 4 || f[3].Length < 2 || f[3][0] != 'R' ? null : ids[f[1]] as Reference;
				Entity entity = parent == null ? null : ids[f[3].Substring(1)] as Entity;
				if (entity == null)
					continue;
				ReferenceCollection diagram = parent.getReferenceCollection();
				Reference r = diagram.add(parent == diagram ? null : parent, entity, null);
				if (r == null)
					continue;
				KeepID(r, f[0]);
				ReadProperties(r, f);
				ids[f[0]] = r;
			}
		}

		private void KeepID(Element e, string saved)
		{
			int id;
			if (!int.TryParse(saved, out id) || m_byId.ContainsKey(id))
				return;
			m_byId.Remove(e.getUniqueName().getID());
			e.SetID(id);
			Register(e);
		}

		private static void ReadProperties(Element e, string[] f)
		{
			for (int i = 4; i < f.Length; i++)
			{
				int eq = f[i].IndexOf('=');
				if (eq > 0)
					e.m_properties[Unescape(f[i].Substring(0, eq))] = Unescape(f[i].Substring(eq + 1));
				else if (f[i].Length > 0)
					e.m_properties[Unescape(f[i])] = null;
			}
		}

		private static string Escape(string s)
		{
			return s == null ? "" : s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("=", "\\e");
		}

		private static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					char c = s[++i];
					b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'e' ? '=' : c);
				}
				else
					b.Append(s[i]);
			}
			return b.ToString();
		}

		internal int NewId() { return m_nextId++; }

		internal void Register(Element e) { m_byId[e.getUniqueName().getID()] = e; }

		private void Unregister(Entity e)
		{
			m_byId.Remove(e.getUniqueName().getID());
			if (e is ReferenceCollection)
				foreach (Reference r in ((ReferenceCollection)e).m_allRefs)
					m_byId.Remove(r.getUniqueName().getID());
			foreach (Element child in e.m_children)
				if (child is Entity) Unregister((Entity)child); else m_byId.Remove(child.getUniqueName().getID());
		}
	}
}

namespace Elrevia.Together.OpenAPI3.Model.Utils
{
	using Elrevia.Together.OpenAPI3.Model.Elements;

	public partial class ModelSearchHelper
	{
		/// <summary>The entity an element stands for: the element itself when it is one.</summary>
		public static Entity GetEntity(Element element)
		{
			Reference reference = element as Reference;
			return reference != null ? reference.getEntity() : element as Entity;
		}
	}

	public partial class LinkHelper
	{
		public static bool IsLink(Element element) { return ModelSearchHelper.GetEntity(element) is Link; }
	}
}

namespace Elrevia.Together.OpenAPI3.Model.Enums
{
	using Elrevia.Together.OpenAPI3.Model.Elements;

	public partial interface EntityEnumeration
	{
		bool hasMoreElements();
		Entity next();
	}

	public partial interface IElementEnumerator : IEnumerator
	{
		Element CurrentElement { get; }
	}

	internal class ListElementEnumerator : IElementEnumerator
	{
		private readonly IList m_list;
		private int m_index = -1;
		public ListElementEnumerator(IList list) { m_list = list; }
		public bool MoveNext() { return ++m_index < m_list.Count; }
		public void Reset() { m_index = -1; }
		public object Current { get { return m_list[m_index]; } }
		public Element CurrentElement { get { return (Element)m_list[m_index]; } }
	}
}
