/*
 * Reads the plug-in manifests (velbero.xml) into code inspector, category, analyzer and extension
 * descriptors. A manifest looks like:
 *
 *   <plugin library="assembly name">
 *     <inspector id=".." name=".." category="audit" class="run class">
 *       <parameter .../>
 *       <category id=".." name="..">
 *         <category ...>...</category>
 *         <analyzer id=".." name=".." class="implementation class" library="..">
 *           <parameter id="severity" type="enum" values="Low,Normal,High" value="Normal"/>
 *           <parameter id="enabled" type="boolean" value="true"/>
 *           <parameter id="language" type="string" value="java csharp"/>
 *           <parameter id=".." type="integer|real|string|boolean|enum|list" value=".."
 *                      min=".." max=".." language=".."> (list: nested parameters) </parameter>
 *         </analyzer>
 *       </category>
 *     </inspector>
 *     <extension id="..Report" name=".." category=".." class=".."/>
 *   </plugin>
 *
 * Names starting with % are keys into the manifest's properties file.
 */
using com.elrevia.velbero.core;
using com.elrevia.velbero.util;
using java.lang;
using java.net;

namespace com.elrevia.velbero.@internal.core
{
	public class PluginManager
	{
		/// <summary>
		/// These three arrays are matched by index. The properties and loader arrays may be null or
		/// shorter than the path array; a missing entry counts as null.
		/// </summary>
		private readonly string[] pluginPath;
		private readonly URL[] pluginPropPath;
		private readonly ClassLoader[] loaders;
		private readonly java.util.ArrayList inspectors = new java.util.ArrayList();
		private readonly java.util.ArrayList extensions = new java.util.ArrayList();

		public PluginManager(string[] pluginPath, URL[] pluginPropPath, ClassLoader[] loaders)
		{
			this.pluginPath = pluginPath;
			this.pluginPropPath = pluginPropPath;
			this.loaders = loaders;
		}

		/// <summary> Reads every manifest; false when one of them could not be read. </summary>
		public virtual bool init()
		{
			// The &= operator does not short-circuit, so every manifest is still loaded after one
			// of them fails. The result is false if any load returned false.
			bool ok = true;
			for (int i = 0; i < pluginPath.Length; i++)
			{
				// A null properties URL lets load fall back to a velbero.properties file in the
				// manifest's directory.
				URL props = pluginPropPath != null && i < pluginPropPath.Length ? pluginPropPath[i] : null;
				ClassLoader parent = loaders != null && i < loaders.Length ? loaders[i] : null;
				ok &= load(new java.io.File(pluginPath[i]), props, parent);
			}
			return ok;
		}

		public virtual void shutdown()
		{
			// Only this manager's lists are cleared; descriptor arrays handed out earlier keep
			// their entries.
			inspectors.clear();
			extensions.clear();
		}

		private bool load(java.io.File manifest, URL props, ClassLoader parent)
		{
			XMLParser parser = new XMLParser();
			// A path that is not a file, or a parse that fails, is logged and counts as a failed
			// load.
			if (!manifest.isFile() || !parser.parse(manifest))
			{
				ErrorLog.log(ErrorLog.ERRLEVEL_ERROR, "Cannot read plug-in manifest " + manifest.getPath());
				return false;
			}
			XMLParser.Element root = parser.getElement("/plugin");
			// A manifest without a plugin root element fails without a log entry.
			if (root == null)
			{
				return false;
			}
			// The manifest's directory becomes the plug-in location that Plugin uses to resolve
			// files and to look for the library's dll.
			URL location = manifest.getAbsoluteFile().getParentFile().toURL();
			// Without a properties URL the manifest's names come from velbero.properties beside it.
			java.io.File beside = new java.io.File(manifest.getAbsoluteFile().getParentFile(), "velbero.properties");
			if (props == null && beside.isFile())
				props = beside.toURL();
			// One Plugin is shared by every inspector and extension of this manifest. A missing
			// library attribute gives null here.
			Plugin plugin = new Plugin(location, props, attribute(root, "library"), parent);
			for (XMLParser.Element e = root.getFirstElement("inspector"); e != null; e = e.getNextElement("inspector"))
			{
				// Only the name goes through the %key lookup; id, category and class are kept as
				// written.
				CodeInspector inspector = new CodeInspector(attribute(e, "id"), plugin.getString(attribute(e, "name")),
					attribute(e, "category"), attribute(e, "class"), readParameters(e, plugin), plugin);
				for (XMLParser.Element c = e.getFirstElement("category"); c != null; c = c.getNextElement("category"))
				{
					inspector.addCategory(readCategory(c, null, inspector, plugin));
				}
				inspectors.add(inspector);
				// Each inspector is added to both lists, so getExtension finds inspectors as well
				// as plain extensions.
				extensions.add(inspector);
			}
			for (XMLParser.Element e = root.getFirstElement("extension"); e != null; e = e.getNextElement("extension"))
			{
				// Plain extensions get parameters but no categories, so their registry stays
				// empty.
				extensions.add(new CodeInspector(attribute(e, "id"), plugin.getString(attribute(e, "name")),
					attribute(e, "category"), attribute(e, "class"), readParameters(e, plugin), plugin));
			}
			return true;
		}

		private IAnalyzerCategory readCategory(XMLParser.Element element, IAnalyzerCategory parent, CodeInspector inspector, Plugin plugin)
		{
			// Nested categories are built first, by recursion with this category as their parent,
			// and its analyzers after them.
			AnalyzerCategory category = new AnalyzerCategory(attribute(element, "id"), plugin.getString(attribute(element, "name")), parent);
			for (XMLParser.Element c = element.getFirstElement("category"); c != null; c = c.getNextElement("category"))
			{
				category.addCategory(readCategory(c, category, inspector, plugin));
			}
			for (XMLParser.Element a = element.getFirstElement("analyzer"); a != null; a = a.getNextElement("analyzer"))
			{
				// An analyzer's own library attribute overrides the plug-in's. For example,
				// library="x" on the analyzer and "y" on the plugin element give x; with no
				// attribute on the analyzer, y is used.
				string library = attribute(a, "library");
				AnalyzerDescriptor descriptor = new AnalyzerDescriptor(attribute(a, "id"), plugin.getString(attribute(a, "name")),
					attribute(a, "class"), library != null ? library : plugin.getLibrary(), readParameters(a, plugin),
					category, inspector, plugin);
				category.addDescriptor(descriptor);
				// Each descriptor goes into its own category and also into the inspector's flat
				// list, which is what lets the registry's getDescriptor find it at any depth.
				inspector.addDescriptor(descriptor);
			}
			return category;
		}

		private static ParameterRegistry readParameters(XMLParser.Element element, Plugin plugin)
		{
			ParameterRegistry registry = new ParameterRegistry();
			for (XMLParser.Element p = element.getFirstElement("parameter"); p != null; p = p.getNextElement("parameter"))
			{
				IParameter parameter = readParameter(p, plugin);
				if (parameter != null)
				{
					// A null result from an unknown type is skipped. A repeated id replaces the
					// earlier parameter in place, so the last one written wins.
					registry.addParameter(parameter);
				}
			}
			return registry;
		}

		private static IParameter readParameter(XMLParser.Element p, Plugin plugin)
		{
			string id = attribute(p, "id");
			string name = plugin.getString(attribute(p, "name"));
			// A parameter without a name attribute shows its id as its name.
			if (name == null)
			{
				name = id;
			}
			string value = attribute(p, "value");
			string languages = attribute(p, "language");
			if (languages == null)
			{
				languages = "";
			}
			string type = attribute(p, "type");
			// A missing type attribute means string.
			switch (type == null ? "string" : type)
			{
				case "boolean":
					return new BooleanParameter(id, name, value == null ? "false" : value, languages);
				case "integer":
					return new IntegerParameter(id, name, value == null ? "0" : value, attribute(p, "min"), attribute(p, "max"), languages);
				case "real":
					return new RealParameter(id, name, value == null ? "0" : value, attribute(p, "min"), attribute(p, "max"), languages);
				case "enum":
					string values = attribute(p, "values");
					// The values are split on commas with no trimming, so "Low, High" yields "
					// High" with a leading space. A value that matches none of them leaves the
					// choice unchanged, because setValue then returns false.
					EnumParameter choice = new EnumParameter(id, name, values == null ? new string[0] : values.Split(','), languages);
					if (value != null)
					{
						choice.setValue(value);
					}
					return choice;
				case "list":
					java.util.ArrayList members = new java.util.ArrayList();
					// List members go through this same reader, so lists may nest, and members of
					// unknown type are dropped.
					for (XMLParser.Element m = p.getFirstElement("parameter"); m != null; m = m.getNextElement("parameter"))
					{
						IParameter member = readParameter(m, plugin);
						if (member != null)
						{
							members.add(member);
						}
					}
					return new ListParameter(id, name, (IParameter[]) members.toArray(new IParameter[members.size()]), languages);
				case "string":
					return new StringParameter(id, name, value == null ? "" : value, languages, null);
				default:
					// The warning is the only trace of an unknown type; readParameters skips the
					// null.
					ErrorLog.log(ErrorLog.ERRLEVEL_WARNING, "Unknown parameter type " + type + " of " + id);
					return null;
			}
		}

		/// <summary> The attribute's text, or null when the element does not carry it. </summary>
		private static string attribute(XMLParser.Element element, string name)
		{
			string value = element.getAttribute(name);
			// An empty attribute counts as absent. So value="" on a boolean gives "false", and
			// library="" on an analyzer falls back to the plug-in's library.
			return value == null || value.Length == 0 ? null : value;
		}

		public virtual IExtensionDescriptor[] getExtensions()
		{
			// For each manifest in path order, its inspectors come first and then its plain
			// extensions.
			return (IExtensionDescriptor[]) extensions.toArray(new IExtensionDescriptor[extensions.size()]);
		}

		public virtual IExtensionDescriptor getExtension(string name)
		{
			for (int i = 0; i < extensions.size(); i++)
			{
				IExtensionDescriptor extension = (IExtensionDescriptor) extensions.get(i);
				// The first match wins, so when two manifests use the same id, the one loaded
				// earlier is returned.
				if (extension.getId().Equals(name))
				{
					return extension;
				}
			}
			return null;
		}

		public virtual ICodeInspectorDescriptor[] getCodeInspectors()
		{
			return (ICodeInspectorDescriptor[]) inspectors.toArray(new ICodeInspectorDescriptor[inspectors.size()]);
		}

		public virtual ICodeInspectorDescriptor getCodeInspector(string id)
		{
			for (int i = 0; i < inspectors.size(); i++)
			{
				ICodeInspectorDescriptor inspector = (ICodeInspectorDescriptor) inspectors.get(i);
				// As with extensions, the earliest loaded inspector with a given id shadows any
				// later one with the same id.
				if (inspector.getId().Equals(id))
				{
					return inspector;
				}
			}
			return null;
		}
	}
}
