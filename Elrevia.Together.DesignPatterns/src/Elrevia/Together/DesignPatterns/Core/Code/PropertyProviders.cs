/*
 * Lets selected model properties be read and written through source-code elements instead of the
 * entity's own property store. PropertyFactory builds a table on first use that maps
 * "metaclass-property" keys to provider instances, and falls back to plain entity access when no
 * provider is registered. MethodBody maps "Body" onto the code element found by SciModelBridge,
 * splitting property text into get and set sections by language. PatternParameters appends each
 * new value to the stored one.
 */
using System;
using System.Collections;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.SCI;
using Elrevia.SCI;
using System.Text;

namespace Elrevia.Together.DesignPatterns.Core.Code
{
	/// <summary>
	/// Each subclass is registered once for every metaclass it lists, under the key metaclass + "-"
	/// + PropertyName.
	/// </summary>
	public abstract class PropertyProvider
	{
		protected PropertyProvider() {}
		public abstract string[] Metaclasses{get;}
		public abstract string PropertyName{get;}
		/// <summary>
		/// Writes through the entity only when the entity allows the value, then reads the property
		/// back. True means the stored value equals the input; a refused value or a missing
		/// property gives false.
		/// </summary>
		public virtual bool SetProperty(Entity entity, string propertyValue) {
			// custom implementers do not have to go through client checks: property-relert, readonly
			if (entity.canSetPropertyValue(PropertyName, propertyValue)) {
				entity.setPropertyValue(PropertyName, propertyValue);
				Property p = entity.getProperty(PropertyName);
				if (p != null)
					return propertyValue.Equals(p.getValue());
			}
			return false;
		}
		public virtual string GetProperty(Entity entity) {
			return entity.getPropertyValue(PropertyName);
		}
	}

	public class MethodBody : PropertyProvider
	{
		public MethodBody() : base() {
		}

		public override string[] Metaclasses {
			get {
				return new String[6]{"Operation", "Operator", "Constructor", "Destructor", "Property", "Indexer"};
			}
		}
		public override string PropertyName {
			get {
				return "Body";
			}
		}

		/// <summary>
		/// Interface members are refused before any code is touched. A method has its whole body
		/// replaced by a code block parsed from the value. A compound member has each get and set
		/// accessor body replaced by its section of the value, and returns true even when no
		/// section was found. Any other element kind, or no element, gives false.
		/// </summary>
		public override bool SetProperty(Entity entity, string propertyValue) {
			SciElement sciElement = SciModelBridge.FindSciElement(entity);
			if (entity.getParent().getUniqueName().getMetaclass() == "Interface") return false;
			if (sciElement != null) {
				if (sciElement is SciMethod) {
					SciMethod op = sciElement as SciMethod;
					SciModel model = SciModelAccess.Model;
					SciGenericFactory proxy = model.GetGenericFactory(op.Language);
					op.Body = proxy.NewCodeBlock(propertyValue);
					return true;
				} else if (sciElement is SciCompoundMember) {
					SciCompoundMember cp = sciElement as SciCompoundMember;
					SciModel model = SciModelAccess.Model;
					SciGenericFactory proxy = model.GetGenericFactory(cp.Language);
					IEnumerator accessors = cp.Accessors.GetEnumerator();
					while(accessors.MoveNext()) {
						SciAccessor a = accessors.Current as SciAccessor;
						if (a != null) {
							if (a.Kind.Equals(SciElementKind.PropertyGetAccessor)) {
								string getter = getAccessorContent(sciElement.Language, propertyValue, "get");
								if (getter != null) {
									// The section is first parsed as a whole accessor and its body
									// is taken. If that yields nothing, it is parsed as a bare
									// code block, and if both fail the old body stays.
									SciAccessor sciAccessor = proxy.NewAccessor(getter);
									if (sciAccessor != null) {
										a.Body = sciAccessor.Body;
									} else {
										SciCodeBlock codeBlock = proxy.NewCodeBlock(getter);
										if (codeBlock != null) a.Body = codeBlock;
									}
								}
							} else if (a.Kind.Equals(SciElementKind.PropertySetAccessor)) {
								string setter = getAccessorContent(sciElement.Language, propertyValue, "set");
								if (setter != null) {
									SciAccessor sciAccessor = proxy.NewAccessor(setter);
									if (sciAccessor != null) {
										a.Body = sciAccessor.Body;
									} else {
										SciCodeBlock codeBlock = proxy.NewCodeBlock(setter);
										if (codeBlock != null) a.Body = codeBlock;
									}
								}
							}
						}
					}
					return true;
				}
			}
			return false;
		}

		private string getAccessorContent(string lang, string content, string accessor) {
			if ("csharp".Equals(lang)) {
				return findContentCS(content, accessor);
			} else if ("vbnet".Equals(lang)) {
				return findContentVB(content, accessor);
			}
			return "";
		}

		/// <summary>
		/// Finds the first line whose trimmed, lower-cased text starts with the accessor word, then
		/// a later line starting with "end" followed by that word. It returns the lines strictly
		/// between them, in their original case, each ended by a newline; for "Get", "x = 1", "End
		/// Get" that is "x = 1\n". Without a match it returns an empty string.
		/// </summary>
		private string findContentVB(string content, string accessor) {
			string[] lines = content.Split(new char[]{'\n'});
			for (int i=0; i<lines.Length; i++) {					
				string line = lines[i].ToLower().Trim();			
				if (line.StartsWith(accessor)) {					
					for (int j=i+1; j<lines.Length; j++) {						
						string lineEnd = lines[j].ToLower().Trim();						
						if (lineEnd.StartsWith("end")) {							
							string ending = lineEnd.Substring(3).Trim();							
							if (ending.StartsWith(accessor)) {								
								StringBuilder sb = new StringBuilder();
								for (int k=i+1; k<=(j-1); k++) {
									sb.Append(lines[k]);
									sb.Append('\n');
								}
								return sb.ToString();
							}					
						}
					}
				}
			}
			return "";
		}

		/// <summary>
		/// Tracks brace depth and collects the non-blank characters found at depth zero as the key
		/// of the next block. When a top-level block closes, its inner text is returned if the key
		/// equals the accessor; otherwise the key is reset. For "get { return x; } set { x = value;
		/// }" with "set", "get" is dropped and " x = value; " is returned. Null means no block
		/// matched.
		/// </summary>
		private string findContentCS(string content, string accessor) {
			int count=0;
			char[] chars = content.ToCharArray();
			string key = "";
			int startIndex = 0;
			for (int i=0; i<chars.Length; i++) {
				char ch = chars[i];
				if (ch == '{') {
					if (count == 0) startIndex = i;
					count++;
				} else if (ch == '}') {
					count--;
					if (count == 0) {
						if (key.Equals(accessor)) {
							return content.Substring(startIndex+1, i - startIndex - 1);
						} else {
							key = "";
						}
					}
				} else if (count == 0 && !Char.IsWhiteSpace(ch)) {
					key = key + ch;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Interface members, and entities whose $abstract value is "True", give null. So do a
		/// missing element and any exception thrown by the code model, which is swallowed.
		/// </summary>
		public override string GetProperty(Entity entity) {
			SciElement sciElement = SciModelBridge.FindSciElement(entity);
			if ("Interface".Equals(entity.getParent().getUniqueName().getMetaclass()) || entity.getPropertyValue("$abstract") == bool.TrueString) return null;
			if (sciElement != null) {
				if (sciElement is SciMethod) {					
					SciMethod op = sciElement as SciMethod;
					try {
						return op.Body.GetText();
					} catch (Exception) {}
				} else if (sciElement is SciCompoundMember) {
					try {
						SciCompoundMember cp = sciElement as SciCompoundMember;
						IEnumerator accessors = cp.Accessors.GetEnumerator();
						string text = "";
						while(accessors.MoveNext()) {
							SciAccessor a = accessors.Current as SciAccessor;
							if(a != null) {								
								// Each accessor adds its header or its body plus a newline. If
								// only one of them is non-blank, that one is used; otherwise the
								// one with more trimmed characters wins.
								string head = a.GetText();
								string body = a.Body.GetText();
								if (head == null || head.Trim().Length == 0) {
									text = text + body+"\n";
								} else if (body == null || body.Trim().Length == 0) {
									text = text + head+"\n";
								} else {
									text += head.Trim().Length > body.Trim().Length ? head : body;
									text += "\n";
								}
							}
						}
						return text;
					} catch (Exception) {}
				}
			}
			return null;
		}
	}

	public class PatternParameters: PropertyProvider
	{
		public PatternParameters() : base() {
		}

		public override string[] Metaclasses {
			get {
				return new String[1]{"Pattern"};
			}
		}
		public override string PropertyName {
			get {
				return "PatternParameters";
			}
		}

		/// <summary>
		/// Joins the new value to any existing one with a semicolon, so "a" then "b" stores "a;b".
		/// It always reports success.
		/// </summary>
		public override bool SetProperty(Entity entity, string propertyValue) {
			string oldValue = GetProperty(entity);
			if (oldValue != null && oldValue.Length>0) {
				entity.setPropertyValue(PropertyName, oldValue+";"+propertyValue);
			} else {
				entity.setPropertyValue(PropertyName, propertyValue);
			}
			return true;
		}
	}

	public abstract class PropertyFactory
	{
		/// <summary>
		/// Filled by CheckMaps on the first call of any public method and never rebuilt; a key with
		/// no provider reads as null.
		/// </summary>
		private static Hashtable propertyProvidersMap;
		private PropertyFactory() {
		}

		public static PropertyProvider getPropertyProvider(string metaclass, string property) {
			CheckMaps();
			return propertyProvidersMap[metaclass+"-"+property] as PropertyProvider;
		}

		public static string GetPropertyValue(Entity entity, string property) {
			CheckMaps();
			PropertyProvider provider = propertyProvidersMap[
				entity.getUniqueName().getMetaclass()+"-"+property
			] as PropertyProvider;
			if (provider != null) {
				return provider.GetProperty(entity);
			} else {
				return entity.getPropertyValue(property);
			}
		}
		
		// Return values
		//  0  no action required
		//  1  SetPropertyValue success
		// -1  SetPropertyValue failure
		public static int SetPropertyValue(Entity entity, string property, string val) {
			CheckMaps();
			PropertyProvider provider = propertyProvidersMap[
				entity.getUniqueName().getMetaclass()+"-"+property
			] as PropertyProvider;
			if (provider != null) {
				string oldVal = provider.GetProperty(entity);
				if (val != null && val.Equals(oldVal)) return 0;
				else {
					if (provider.SetProperty(entity, val)) return 1;
					else return -1;
				}
			} else {
				string oldVal = entity.getPropertyValue(property);
				if (val != null && val.Equals(oldVal)) return 0;
				else {
					// Without a provider, a value the entity refuses throws an exception with a
					// formatted message instead of returning -1. A property that is missing after
					// the write gives -1.
					if (entity.canSetPropertyValue(property, val)) {
						entity.setPropertyValue(property, val);
						Property p = entity.getProperty(property);
						if (p != null) {
							return val.Equals(p.getValue()) ?
								1 : -1;
						}
					} else {
						throw new Exception(PatternResources.GetFormattedString(
							"$error_entity_set_property",
							entity.getUniqueName().getMetaclass(), 
							property,
							val
						));
					}
				}
			}
			return -1;
		}

		private static void CheckMaps() {
			if (propertyProvidersMap == null) {
				propertyProvidersMap = new Hashtable();
				addProvider(new MethodBody());
				addProvider(new PatternParameters());
			}
		}

		private static void addProvider (PropertyProvider provider) {
			string[] metaclasses = provider.Metaclasses;
			for(int i=0; i < metaclasses.Length; i++) {
				propertyProvidersMap[
					metaclasses[i]+"-"+provider.PropertyName
				] = provider;
			}
		}
	}
}
