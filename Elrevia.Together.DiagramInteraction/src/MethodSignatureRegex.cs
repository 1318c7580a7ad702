/*
 * Parses method signature text such as "Name(Type,Type):Return" with a regular expression chosen
 * by language, then uses the parsed name, parameter types and return type to find, create, compare
 * or update operation entities in the model. The language comes from an entity's "$language"
 * property and is looked up in a static table that the static constructor fills. Display
 * signatures are rebuilt from the SCI method (name, parameter types, optional return type).
 * Lookups compare a normalized input against each child's qualified signature, follow
 * generalization links, and then try a system base type. Message helpers follow dependency links
 * from diagram objects to their classes and rewrite each message's "Operation" text: they quote it
 * when no method matches, or clear or quote it after a dialog.
 */
using System.Text;
using System.Text.RegularExpressions;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Utils;
using System;
using System.Collections; 
using static Elrevia.Together.OpenAPI3.SCI.SciHelperAccess; 
using Elrevia.Together.DiagramInteraction.Actions;
using Elrevia.Together.InternalAPI.Util;
using Elrevia.Together.DiagramInteraction.Util;
using Elrevia.Together.DiagramBasics;
using Elrevia.SCI;

internal sealed class MethodSignatureRegex
	{
	/// <summary>
	/// A symbol must begin with a Unicode letter, followed by any word characters. The method
	/// regexes are not anchored, so a leading underscore or digit is simply skipped by the search,
	/// not rejected.
	/// </summary>
	private static string LanguageSymbolName = "[\\p{Ll}\\p{Lu}\\p{Lt}\\p{Lo}]+\\w*";
		private static string LanguageFqName = "[\\p{Ll}\\p{Lu}\\p{Lt}\\p{Lo}]+\\w*";
	
	/// <summary>
	/// A dotted type name with any number of array rank suffixes, e.g. "System.Int32[,]" or
	/// "string[][]". The VB variant below writes ranks with parentheses, as in "Integer()".
	/// </summary>
	public static string CSharpTypePattern = "((" + MethodSignatureRegex.LanguageFqName + ")(\\.[\\p{Ll}\\p{Lu}\\p{Lt}\\p{Lo}]+\\w*)*" + "(\\[[\\s\\,]*\\])*)";
	public static string VbTypePattern = "((" + MethodSignatureRegex.LanguageFqName + ")(\\.[\\p{Ll}\\p{Lu}\\p{Lt}\\p{Lo}]+\\w*)*" + "(\\([\\s\\,]*\\))*)";
		
	/// <summary>
	/// Parameter lists hold types only, never parameter names, and the whole group is optional, so
	/// "Foo()" still matches with an empty params group.
	/// </summary>
	private static string CsharpParams = "(\\s*" + MethodSignatureRegex.CSharpTypePattern + "(\\s*\\," + MethodSignatureRegex.CSharpTypePattern + ")*\\s*)?";
    /// <summary>
    /// The name group is either a single "~"-prefixed symbol (destructor) or a dotted name. For
    /// "Foo(int,string[]):bool" the groups are name "Foo", params "int,string[]" and type "bool".
    /// Callers require exactly one match, so text holding two signatures is rejected.
    /// </summary>
    private static Regex CsharpMethodRegex = new Regex("(?<name>((~" + MethodSignatureRegex.LanguageSymbolName + ")|(" + MethodSignatureRegex.LanguageSymbolName + "(\\." + MethodSignatureRegex.LanguageSymbolName + ")*)))" +
			"\\((?<params>(" + MethodSignatureRegex.CsharpParams + "))\\)" +
			"(:(?<type>" + MethodSignatureRegex.CSharpTypePattern + "))?"); // result name type
 
	
	private static string VBNetParams = "(\\s*" + MethodSignatureRegex.VbTypePattern + "(\\s*\\," + MethodSignatureRegex.VbTypePattern + ")*\\s*)?";
    /// <summary>
    /// Same shape as the C# regex but with no "~" alternative, so a VB signature never yields a
    /// destructor name.
    /// </summary>
    private static Regex VBNetMethodRegex = new Regex("(?<name>(" + MethodSignatureRegex.LanguageFqName + "(\\." + MethodSignatureRegex.LanguageFqName + ")*))" +
			"\\((?<params>(" + MethodSignatureRegex.VBNetParams + "))\\)" +
			"(:(?<type>" + MethodSignatureRegex.VbTypePattern + "))?"); // result name type

	/// <summary>
	/// Keys are "$language" property values; "msil" reuses the C# regex.
	/// </summary>
	private static Hashtable SIGNATURE_PATTERNS;

	static MethodSignatureRegex()
    {
      SIGNATURE_PATTERNS = new Hashtable();
      SIGNATURE_PATTERNS["csharp"] = MethodSignatureRegex.CsharpMethodRegex;
      SIGNATURE_PATTERNS["msil"] = MethodSignatureRegex.CsharpMethodRegex;
      SIGNATURE_PATTERNS["vbnet"] = MethodSignatureRegex.VBNetMethodRegex;
    }

		private MethodSignatureRegex()
		{
		}

		/// <summary>
		/// A language with no entry yields null through the "as" cast, and every caller treats that
		/// as an unsupported language.
		/// </summary>
		private static Regex GetRegexp(string aLanguage)
		{
			return MethodSignatureRegex.SIGNATURE_PATTERNS[aLanguage] as Regex;
		}

	
	/// <summary>
	/// Reads "$language" from the entity that ModelSearchHelper resolves for the context, not from
	/// the context itself.
	/// </summary>
	private static Regex GetRegexp(Element aContext)
		{
			Entity entity = ModelSearchHelper.GetEntity(aContext);
			String language = (entity as PropertyMap).getPropertyValue("$language");
			return MethodSignatureRegex.GetRegexp(language);
		}


		/// <summary>
		/// Returns "" when the language has no regex or the text does not match exactly once.
		/// Otherwise it returns "name(T1,T2)", with each type passed through GetClsType and the
		/// return type left out. For example, "Foo(int, string):bool" becomes "Foo(" +
		/// GetClsType("int") + "," + GetClsType("string") + ")". This is the form FindMethod
		/// compares with GetQualifiedMethodSignature, which also maps types through GetClsType and
		/// omits the return type.
		/// </summary>
		public static string NormalizeSignature(string aSignature, string aLanguage, Element aContext)
		{
			string res = "";
			Regex regexp = MethodSignatureRegex.GetRegexp(aLanguage);
			if (regexp == null)
			{
				return res;
			}
			MatchCollection matches = regexp.Matches(aSignature);
			if (matches.Count == 1)
			{
				string name = matches[0].Groups["name"].ToString();
				string retType = matches[0].Groups["type"].ToString();
				string param = matches[0].Groups["params"].ToString().Trim();
				ModelAccess.getInstance().createEntityTemplate();
				StringBuilder strBuilder = new StringBuilder();
				// With no parameters the result is just "name()".
				if (param.Length > 0)
				{
					// Splitting on ',' skips commas nested inside array brackets, so "int[,]" stays
					// one parameter.
					string[] parArray = Elrevia.Together.DiagramBasics.InplaceEditor.ParameterParserUtil.SplitParameters(param);
					for (int i = 0; i < parArray.Length; i++)
					{						
                       // Types are joined with a bare comma and no spaces, the same as
                       // GetParamListString, so the two strings can be compared for equality.
                       strBuilder.Append(Elrevia.Together.ModelPerformers.Basics.SciUtils.GetClsType(parArray[i], aContext)); 
                       if (i < parArray.Length - 1)
						{
							strBuilder.Append(",");
						}
					}
					param = strBuilder.ToString();
				}
				res = name + "(" + param + ")";
				if (retType.Length > 0)
				{
                    name = name + ":" + Elrevia.Together.ModelPerformers.Basics.SciUtils.GetClsType(retType);
				}
			}
			return res;
		}

		/// <summary>
		/// Returns the SCI method's own Signature text, or "" when the context has no SCI method.
		/// </summary>
		public static string GetSignatureText(Element aContext)
		{
			string res = "";
            SciMethod sciMethod = SciHelper.FindSciElement(aContext) as SciMethod;
			if (sciMethod != null)
			{
				res = sciMethod.Signature;
			}
			return res;
		}

		public static string GetMethodDisplayName(Element aContext, bool showType, bool showReturnType)
		{
			return GetSignatureString(aContext, showType, showReturnType, false);
		}
		public static string GetQualifiedMethodSignature(Element aContext) {
			return GetSignatureString(aContext, false, false, true);
		}

		/// <summary>
		/// Returns "" when the context has no SCI method. dontDuplicateType maps each type through
		/// GetClsType, and showType drops the namespace prefix when it equals the containing
		/// class's namespace. A ":Type" suffix is added only for metaclass "Operation" that is not
		/// flagged as a subroutine, so constructors, destructors and VB Subs never show one.
		/// </summary>
		private static string GetSignatureString(Element aContext, bool showType, bool showReturnType, bool dontDuplicateType)
		{
			SciMethod sciMethod = SciHelper.FindSciElement(aContext) as SciMethod;
		    StringBuilder builder = new StringBuilder();
			if (sciMethod != null)
			{
				builder.Append(sciMethod.Name);
				builder.Append("(");
				builder.Append(GetParamListString(sciMethod.ParameterList, sciMethod.ContainingClass.Namespace, showType, dontDuplicateType));
				builder.Append(")");
				string mcl = aContext.getUniqueName().getMetaclass();
				// "$issubroutine" is stored as Boolean.TrueString, and C# string == compares by
				// value.
				bool issb = (aContext as PropertyMap).getPropertyValue("$issubroutine") == Boolean.TrueString;
				if (showReturnType && "Operation" == mcl && !issb)
				{
					builder.Append(":");
					builder.Append(GetTypeString(sciMethod.ContainingClass.Namespace, sciMethod.ReturnType, showType, dontDuplicateType));
				}
			}
			return builder.ToString();
		}

		/// <summary>
		/// Produces comma-joined type strings without parameter names. Entries that are not
		/// SciParameter are skipped. The trailing comma is removed only if something was appended,
		/// so an empty list gives "".
		/// </summary>
		private static string GetParamListString(SciParameterList paramList, string nameSpace, bool showType, bool dontDuplicateType)
		{
			bool isFirst = true;
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			IEnumerator enumerator = paramList.Parameters.GetEnumerator();
			while (enumerator.MoveNext())
			{
				SciParameter param = enumerator.Current as SciParameter;
				if (param != null)
				{
					string part = GetTypeString(nameSpace, param.Type, showType, dontDuplicateType);
					builder.Append(part);
					builder.Append(",");
					isFirst = false;
				}
			}
			if (!isFirst)
			{
				builder.Remove(builder.Length - 1, 1);
			}
			return builder.ToString();
		}

		/// <summary>
		/// Example: with nameSpace "Acme.Util", "Acme.Util.Node" becomes "Node" while
		/// "System.String" stays whole. Only an exact namespace match is stripped, and a type with
		/// no dot, or whose only dot is first, is kept as is. A null type gives "".
		/// </summary>
		private static string GetTypeString(string nameSpace, SciType type, bool showType, bool dontDuplicateType)
		{
			string res = "";

			if (type == null)
			{
				// no type!
				return res;
			}


			res = type.GetText();

		    if (dontDuplicateType)
			{
				// The CLS mapping runs before namespace stripping, so stripping sees the mapped
				// name.
				res = Elrevia.Together.ModelPerformers.Basics.SciUtils.GetClsType(res);
 			}

			if (showType && nameSpace != null)
			{
				string qualifiers = null;
				if (res != null)
				{
					int indx = res.LastIndexOf('.');
					if (indx > 0)
					{
						qualifiers = res.Substring(0, indx);
						if (nameSpace.Equals(qualifiers))
						{
							res = res.Substring(indx + 1, res.Length - (indx + 1));
						}
					}
				}
			}
 
			return res;
		}

		/// <summary>
		/// A null link yields false; otherwise only the destination's metaclass decides.
		/// </summary>
		public static bool IsOperationLinkTarget(Link aLink)
		{
			bool pointsToMethod = false;
			if (aLink != null)
			{
				pointsToMethod = IsOperationElement(aLink.Destination);
			}
			return pointsToMethod;
		}

		/// <summary>
		/// Constructors and destructors count as operations here, as do plain "Operation" elements.
		/// </summary>
		public static bool IsOperationElement(Element aElement)
		{
			bool pointsToMethod = false;

			if (aElement != null)
			{
				string metaclass = aElement.getUniqueName().getMetaclass();
				switch (metaclass)
				{
					case "Operation": 
                    case "Constructor":
                    case "Destructor":
                        pointsToMethod = true;
						break;
				}
			}

			return pointsToMethod;
		}

		/// <summary>
		/// Returns the element found by searching for metaclass "Object" from the message's
		/// destination, or null when the message is not an Entity or its destination is not an
		/// Entity.
		/// </summary>
		public static Entity FindLinkedObject(Element aMessage)
		{
			Entity entity = null;

			Entity message = aMessage as Entity; 
			if (message != null)
			{
				Entity entity2 = (message as Link).Destination as Entity; 
				if (entity2 != null)
				{
					Entity entityObj = ModelSearchHelper.FindParentByMetaclass(entity2, "Object");
					entity = entityObj;
				}			
			} 
			return entity;
		}

		/// <summary>
		/// Chains the object lookup with that object's first dependency link to a type element;
		/// null at either step gives null.
		/// </summary>
		public static Entity FindClassOfLinkedObject(Entity aMessage)
		{
			Entity sourceClass = null;
			Entity entityObj = FindLinkedObject(aMessage);
			if (entityObj != null)
			{
				sourceClass = FindDependencyTarget(entityObj);
			}
			return sourceClass;
		}

		/// <summary>
		/// Parses opName in the class's language and creates a child entity under aClass from a
		/// template whose "ElementProperties" table carries the settings. Parameter types are
		/// turned into declarations by ComposeParameters. Only "csharp" and "vbnet" create
		/// anything. Any other language, including "msil", and any input without exactly one match
		/// return null.
		/// </summary>
		public static Entity CreateMethodFromSignature(string opName, Entity aClass)
		{
			Entity found = null;

			String language = (aClass as PropertyMap).getPropertyValue("$language");

			Regex regexp = MethodSignatureRegex.GetRegexp(language);
			if (regexp == null)
			{
				return found;
			}
			MatchCollection matches = regexp.Matches(opName);
			if (matches.Count == 1)
			{
				string name = matches[0].Groups["name"].ToString();
				string retType = matches[0].Groups["type"].ToString();
				string param = matches[0].Groups["params"].ToString().Trim();

				Entity opTemplate = ModelAccess.getInstance().createEntityTemplate();
				Hashtable props = new Hashtable();
				(opTemplate as Element).setObjectPropertyValue("ElementProperties", props);
				// Example for C#: "int,string" becomes "int p0,string p1". For VB,
				// "Integer,String" becomes " p0 As Integer, p1 As String".
				param = ComposeParameters(param, language);
				string metaclass;
				if ("csharp" == language)
				{
					// A C# destructor gets no properties at all. A signature without a return type
					// is taken as a constructor and gets no "$name".
					if (opName.StartsWith("~"))
					{
						metaclass = "Destructor";
					}
					else if (retType == "") //constructor
					{
						metaclass = "Constructor";
						props["Params"] = param;
						props["Visibility"] = "public";
					} 
					else 
					{
						metaclass = "Operation";
						props["$name"] = name;
						props["TypeName"] = retType;
						props["Params"] = param;
						props["Visibility"] = "public";
					}
					found = aClass.createChildEntity(metaclass, opTemplate);
				}
				else if ("vbnet" == language)
				{
					// The test is on the raw text, so any ":" makes it a VB function; without one,
					// "New" is a constructor and any other name is a subroutine Operation.
					if (opName.IndexOf(":") < 0)
					{
						if (name == "New")
						{
							metaclass = "Constructor";
						} 
						else 
						{
							metaclass = "Operation";
							props["$issubroutine"] = true.ToString();
							props["$name"] = name;
						}
						props["Params"] = param;
						props["Visibility"] = "public";
					} 
					else 
					{
						metaclass = "Operation";
						props["$name"] = name;
						props["TypeName"] = retType;
						props["Params"] = param;
						props["Visibility"] = "public";
					}
					found = aClass.createChildEntity(metaclass, opTemplate);
				}
			}
			return found;
		}


        /// <summary>
        /// Checks whether the input signature has the right shape for the kind of element anOp is,
        /// not whether parameters agree. Both the input and the model's display signature must
        /// match exactly once. Constructors and destructors need no ":" and an equal name. A C#
        /// Operation needs a return type and a name different from the parent class's "$name". A VB
        /// Operation must not be named "New"; a subroutine needs no ":" and a function needs a
        /// return type. Every other case gives false.
        /// </summary>
        public static bool IsMatchingMethodSignature(Entity anOp, String aSignature)
		{
		  bool res = false;

		  Regex regexp = MethodSignatureRegex.GetRegexp(anOp);
		  if (regexp == null)
		  {
		     // language not supported!
		     return false;
		  }
					
					// The model side is rebuilt as display text and parsed by the same regex, so
					// its name can be compared with the input's on equal terms.
					String modelSignature = GetMethodDisplayName(anOp, true, true);

					MatchCollection matchesOfInput = regexp.Matches(aSignature); 
					MatchCollection matchesOfModel = regexp.Matches(modelSignature); 
					if (matchesOfInput.Count == 1 && matchesOfModel.Count == 1)
						{
							Match matchOfInput = matchesOfInput[0];
							Match matchOfModel = matchesOfModel[0];

							string inName = matchOfInput.Groups["name"].ToString();
							string inRetType = matchOfInput.Groups["type"].ToString();
							string inParam = matchOfInput.Groups["params"].ToString().Trim();

							string opName = matchOfModel.Groups["name"].ToString();
							string opRetType = matchOfModel.Groups["type"].ToString();
							string opParam = matchOfModel.Groups["params"].ToString().Trim();

							string mcl = anOp.getUniqueName().getMetaclass();
							string language = (anOp as PropertyMap).getPropertyValue("$language");

							if ("csharp" == language)
							{
								if (mcl == "Constructor")
								{
									res = aSignature.IndexOf(":") < 0 && inName == opName;
								} else if (mcl == "Destructor") {
									res = aSignature.IndexOf(":") < 0 && inName == opName;
								} else if (mcl == "Operation") {
									res = inName != (((anOp as Element).getParent() as PropertyMap).getPropertyValue("$name"))
										&& inRetType.Length > 0;
								}
							} else if ("vbnet" == language) {
								if (mcl == "Constructor") 
								{
									res = aSignature.IndexOf(":") < 0 && inName == opName;
								} 
								else if (mcl == "Operation") 
								{
									bool isSubroutine = Boolean.TrueString.Equals((anOp as PropertyMap).getPropertyValue("$issubroutine"));
									res = inName != "New" 
										&& ((isSubroutine && aSignature.IndexOf(":") < 0) || (!isSubroutine && inRetType.Length > 0));
								}
							}							
						}
			return res;
		}

		/// <summary>
		/// Compares the parsed input with the parsed display signature and writes only what
		/// differs. The entity is returned unchanged when the language is unsupported or either
		/// side does not match exactly once.
		/// </summary>
		public static Entity UpdateMethodFromSignature(Entity entity, string aSignature)
		{
			string language = (entity as PropertyMap).getPropertyValue("$language");

			Regex regexp = MethodSignatureRegex.GetRegexp(entity);
			if (regexp == null)
			{
				// language not supported!
				return entity;
			}
			
			String modelSignature = GetMethodDisplayName(entity, true, true);
      
			MatchCollection matchesOfInput = regexp.Matches(aSignature); 
			MatchCollection matchesOfModel = regexp.Matches(modelSignature); 
			if (matchesOfInput.Count == 1 && matchesOfModel.Count == 1)
			{
				Match matchOfInput = matchesOfInput[0];
				Match matchOfModel = matchesOfModel[0];

				string name = matchOfInput.Groups["name"].ToString();
				string type = matchOfInput.Groups["type"].ToString();
				string param = matchOfInput.Groups["params"].ToString().Trim();

				string opName = matchOfModel.Groups["name"].ToString();
				string opType = matchOfModel.Groups["type"].ToString();
				string opParam = matchOfModel.Groups["params"].ToString().Trim();

				// If the input omits ":Type", type is "" and "ReturnTypeName" is set to "".
				if (opType != type)
				{
                    (entity as PropertyMap).setPropertyValue("ReturnTypeName", type);
				}

				// The comparison is textual. Input "int, string" differs from the model's
				// "int,string" only by a space, yet it still triggers a rewrite with generated
				// names "int p0,string p1". "$name" is written together with the parameters.
				if (opParam != param)
				{
					param = ComposeParameters(param, language);
                    (entity as PropertyMap).setPropertyValue("Params", param);
                    (entity as PropertyMap).setPropertyValue("$name", name);
				} 
				else if (name != opName)
				{
                    (entity as PropertyMap).setPropertyValue("$name", name);
				}
			}
			return entity;
		}
		/// <summary>
		/// Parameter names are generated from position (p0, p1, ...). For a language other than
		/// "csharp" or "vbnet", only the separating commas are appended.
		/// </summary>
		private static string ComposeParameters(string aSign, string aLanguage)
		{
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			if (aSign.Length > 0)
			{
				string[] parArray = Elrevia.Together.DiagramBasics.InplaceEditor.ParameterParserUtil.SplitParameters(aSign);
				for (int i = 0; i < parArray.Length; i++)
				{						
					if (aLanguage == "csharp") 
					{
						builder.Append(parArray[i]);
						builder.Append(" p" + i);
					}
					else if (aLanguage == "vbnet")
					{
						builder.Append(" p" + i);
						builder.Append(" As ");
						builder.Append(parArray[i]);
					}
					if (i < parArray.Length - 1)
					{
						builder.Append(",");
					}
				}
			} 
			return builder.ToString();
		}

		/// <summary>
		/// Quoted means the trimmed text is longer than two characters and starts and ends with a
		/// single quote. So "'a'" counts as quoted, while "''" does not.
		/// </summary>
		public static bool IsQuotedName(string aName)
		{
			bool quoted = false;
			if (aName != null)
			{
				aName = aName.Trim();
				if (aName.Length > 2 && aName.StartsWith("'") && aName.EndsWith("'"))
				{
					quoted = true;
				}
			}
			return quoted;
		}

		/// <summary>
		/// Wraps the text as is, with no escaping of quotes it already contains.
		/// </summary>
		public static string QuoteName(string aName)
		{
			return "'" + aName + "'";
		}

		public static string GetQuotedSignature(Entity anOp)
		{
			return QuoteName(GetMethodDisplayName(anOp, true, true));
		}

		/// <summary>
		/// Unquoted input yields "", not the input. For example, "  'Run()' " becomes "Run()".
		/// </summary>
		public static string UnquoteName(string aName)
		{
			string res = "";
			if (IsQuotedName(aName))
			{
				res = aName.Trim();
				res = res.Substring(1, res.Length - 2);
			}
			return res;
		}

		/// <summary>
		/// Checks whether the signature is plausible for the class behind the message's target
		/// object. C#/msil: with no return type, the name must be the class name (constructor) or
		/// "~"+class name with empty parameters; with a return type, any signature passes. VB:
		/// "New" passes only without a return type, and other names pass unless they start with
		/// "~". A missing class, unsupported language or non-unique match gives false.
		/// </summary>
		public static bool MatchesMethodName(string aSignature, Entity aMessage)
		{
			bool res = false;
			Entity aClass = FindClassOfLinkedObject(aMessage);
			if (aClass != null)
			{
				Regex regexp = MethodSignatureRegex.GetRegexp(aClass);
				if (regexp == null)
				{
					return false;
				}
				MatchCollection matches = regexp.Matches(aSignature);
				if (matches.Count == 1)
				{
					string name = matches[0].Groups["name"].ToString();
					string retType = matches[0].Groups["type"].ToString();
					string param = matches[0].Groups["params"].ToString().Trim();
					string language = (aClass as PropertyMap).getPropertyValue("$language");
					if ("csharp" == language || "msil" == language)
					{
						if (retType == "")
						{
							string className = (aClass as PropertyMap).getPropertyValue("$name");
							if (name == className)
							{
								res = true;
							}
							else if (name == "~" + className)
							{
								res = param.Trim().Length == 0;
							}
						}
						else
						{
							res = true;
						}
					}
					else if ("vbnet" == language)
					{
						if (name == "New")
						{
							res = retType == "";
						}
						else
						{
							res = !name.StartsWith("~");
						}
					}
				}
			}
			return res;
		}

		/// <summary>
		/// Returns null for a null class. VB signatures are lowercased on both sides, so VB lookups
		/// ignore case. The class and its generalization chain are searched first, then the
		/// metaclass's system base type.
		/// </summary>
		public static Entity FindMethodBySignature(string aSignature, Entity aClass)
		{
			Entity found = null;
			bool ignoreCase = false;
			if (aClass == null)
			{
				return null;
			}
			string language = (aClass as PropertyMap).getPropertyValue("$language");
			string signature = NormalizeSignature(aSignature, language, aClass);
			if (language == "vbnet")
			{
				signature = signature.ToLower();
				ignoreCase = true;
			}
			found = FindMethod(signature, aClass, ignoreCase);
			if (found == null)
			{
				Entity baseType = GetSystemBaseType(aClass);
				if (baseType != null)
				{
					found = FindMethod(signature, baseType, ignoreCase);
				}
			}
			return found;
		}

		/// <summary>
		/// Class maps to System.Object, Struct and Enum to System.ValueType, and Delegate to
		/// System.MulticastDelegate. Every other metaclass, such as Interface or Module, gives
		/// null.
		/// </summary>
		public static Entity GetSystemBaseType(Entity aClass)
		{
			string metaclass = aClass.getUniqueName().getMetaclass();
			Entity baseType = null;
			if ("Class" == metaclass)
			{
				baseType = SciHelper.FindClassByFQName("System.Object", aClass) as Entity;
			}
			else if ("Struct" == metaclass || "Enum" == metaclass)
			{
				baseType = SciHelper.FindClassByFQName("System.ValueType", aClass) as Entity;
			}
			else if ("Delegate" == metaclass)
			{
				baseType = SciHelper.FindClassByFQName("System.MulticastDelegate", aClass) as Entity;
			}
			return baseType;
		}

		/// <summary>
		/// Direct operation, constructor and destructor children are checked first, comparing
		/// qualified signatures by string equality. Only if none match are generalization
		/// destinations searched recursively, depth first, in child order.
		/// </summary>
		private static Entity FindMethod(string aSignature, Entity aClass, bool ignoreCase)
		{
			Entity found = null;
			EntityEnumeration children = aClass.childEntities();
			while (children.hasMoreElements())
			{
				Entity child = children.next();
				string metaclass = child.getUniqueName().getMetaclass();
				if (metaclass == "Operation" || metaclass == "Constructor" || metaclass == "Destructor")
				{
					string signature = GetQualifiedMethodSignature(child);
					if (ignoreCase)
					{
						signature = signature.ToLower();
					}
					if (aSignature == signature)
					{
						found = child;
						break;
					}
				}
			}
			if (found == null)
			{
				// Generalization links are followed recursively, and the loop stops at the first
				// link whose base type yields a match.
				EntityEnumeration links = aClass.childEntities();
				while (links.hasMoreElements() && found == null)
				{
					Entity link = links.next();
					string metaclass = link.getUniqueName().getMetaclass();
					if (metaclass == "Generalization Link")
					{
						found = FindMethod(aSignature, (link as Link).Destination as Entity, ignoreCase);
					}
				}
			}
			return found;
		}

		/// <summary>
		/// Returns the destination of the first non-deleted "Dependency Link" child whose
		/// destination is a non-deleted operation element, or null.
		/// </summary>
		public static Entity GetDependencyTarget(Element aElement)
		{
			Entity target = null;
			Entity entity = aElement as Entity;
			if (entity != null)
			{
				EntityEnumeration children = entity.children();
				while (children.hasMoreElements() && target == null)
				{
					Entity child = children.next();
					if (!child.isDeleted() && "Dependency Link".Equals(child.getUniqueName().getMetaclass()))
					{
						Element destination = (child as Link).Destination;
						if (destination != null && IsOperationElement(destination) && !destination.isDeleted())
						{
							target = destination as Entity;
						}
					}
				}
			}
			return target;
		}

		/// <summary>
		/// Only a message whose destination is an "Activation" is followed. The enclosing Object is
		/// found from there, and its first dependency to a type is returned, so the result is a
		/// type entity, not a method.
		/// </summary>
		public static Entity GetActivationObject(Entity aMessage)
		{
			Entity res = null;
			if (aMessage != null)
			{
				Entity entityObj = null;
				Entity destination = (aMessage as Link).Destination as Entity;
				if (destination != null)
				{
					string metaclass = destination.getUniqueName().getMetaclass();
					if ("Activation".Equals(metaclass))
					{
						entityObj = ModelSearchHelper.FindParentByMetaclass(destination, "Object");
					}
				}
				if (entityObj != null)
				{
					res = FindDependencyTarget(entityObj);
				}
			}
			return res;
		}

		/// <summary>
		/// For each live message with a non-blank Operation, quotes are stripped before the lookup.
		/// A match stores the unquoted text. No match quotes text that was not quoted, and leaves
		/// text that was already quoted unchanged. If aClass is null, the lookup returns null, so
		/// every unquoted operation is quoted.
		/// </summary>
		public static void UpdateMessageOperations(Entity anObject, Entity aClass)
		{
			string operation;
			bool quoted;
			Entity method;
			foreach (Entity message in InteractionModelUtil.CollectMessagesToObject(anObject))
			{
				if (message != null && !message.isDeleted())
				{
					operation = (message as PropertyMap).getPropertyValue("Operation");
					if (operation != null && operation.Trim().Length != 0)
					{
						quoted = false;
						if (IsQuotedName(operation))
						{
							operation = UnquoteName(operation);
							quoted = true;
						}
						method = FindMethodBySignature(operation, aClass);
						if (method != null)
						{
							(message as PropertyMap).setPropertyValue("Operation", operation);
						}
						else if (!quoted)
						{
							(message as PropertyMap).setPropertyValue("Operation", QuoteName(operation));
						}
					}
				}
			}
		}

		/// <summary>
		/// The class comes from the object's first dependency to a type; with none, every unquoted
		/// message operation gets quoted.
		/// </summary>
		public static void UpdateMessagesForObject(Entity anObject)
		{
			Entity aClass = FindDependencyTarget(anObject);
			UpdateMessageOperations(anObject, aClass);
		}

		/// <summary>
		/// Only messages whose dependency points to an operation are handled. A dialog is shown for
		/// each such message until one sets "apply for all"; after that, the last saveText choice
		/// applies to the rest. The writes are collected first and applied after the loop, so
		/// cancelling any dialog leaves every message, and Instantiates, unchanged.
		/// </summary>
		public static void ResetMessageOperations(Entity anObject, bool clearInstantiates, bool aDialogOption)
		{
			if (anObject == null)
			{
				return;
			}
			Hashset messagesToClear = new Hashset();
			Hashset messagesToKeep = new Hashset();
			bool applyForAll = false;
			bool saveText = false;
			bool cancelled = false;
			Entity target;
			UnlinkClassDialog dialog;
			foreach (Entity message in InteractionModelUtil.CollectMessagesToObject(anObject))
			{
				if (message != null && !message.isDeleted())
				{
					target = GetDependencyTarget(message);
					if (target != null)
					{
						if (!applyForAll)
						{
							dialog = new UnlinkClassDialog(message, aDialogOption);
							// Any result other than OK counts as a cancel and stops the loop.
							if (System.Windows.Forms.DialogResult.OK == dialog.ShowDialog())
							{
								saveText = dialog.SaveTextRequested;
								applyForAll = dialog.ApplyForAllMessages;
							}
							else
							{
								cancelled = true;
								break;
							}
						}
						if (saveText)
						{
							messagesToKeep.Add(message);
						}
						else
						{
							messagesToClear.Add(message);
						}
					}
				}
			}
			if (!cancelled)
			{
				// Kept messages keep their text but quoted, which marks them as no longer bound to
				// a method.
				IEnumerator keepEnumerator = messagesToKeep.GetEnumerator();
				while (keepEnumerator.MoveNext())
				{
					Entity message = keepEnumerator.Current as Entity;
					string operation = QuoteName((message as PropertyMap).getPropertyValue("Operation"));
					(message as PropertyMap).setPropertyValue("Operation", operation);
				}
				IEnumerator clearEnumerator = messagesToClear.GetEnumerator();
				while (clearEnumerator.MoveNext())
				{
					Entity message = clearEnumerator.Current as Entity;
					(message as PropertyMap).setPropertyValue("Operation", "");
				}
				// Instantiates is cleared only when requested and only after a run that was not
				// cancelled.
				if (clearInstantiates)
				{
					(anObject as PropertyMap).setPropertyValue("Instantiates", "");
				}
			}
		}

		/// <summary>
		/// Only these six metaclasses count as type elements for dependency lookups.
		/// </summary>
		public static bool IsTypeElement(Element aElement)
		{
			bool isType = false;

			if (aElement != null)
			{
				string metaclass = aElement.getUniqueName().getMetaclass();
				switch (metaclass)
				{
					case "Class":
					case "Interface":
					case "Struct":
					case "Delegate":
					case "Module":
					case "Enum":
						isType = true;
						break;
				}
			}

			return isType;
		}

		/// <summary>
		/// Each id is written only when its endpoint exists, so the caller's value for a missing
		/// end is left unchanged through the ref parameter.
		/// </summary>
		internal static void GetLinkEndpointIds(Entity aLink, ref int aSourceId, ref int aDestinationId)
		{
			Element source = (aLink as Link).Source;
			if (source != null)
			{
				aSourceId = (aLink as Link).Source.getUniqueName().getID();
			}
			Element destination = (aLink as Link).Destination;
			if (destination != null)
			{
				aDestinationId = (aLink as Link).Destination.getUniqueName().getID();
			}
		}

		/// <summary>
		/// Returns the destination of the first non-deleted child that IsDependencyToType accepts,
		/// or null when the element resolves to no entity or has no such link.
		/// </summary>
		public static Entity FindDependencyTarget(Element aElement)
		{
			Entity target = null;
			Entity entity = ModelSearchHelper.GetEntity(aElement);
			if (entity != null)
			{
				EntityEnumeration children = entity.children();
				while (children.hasMoreElements())
				{
					Entity child = children.next();
					if (!child.isDeleted() && IsDependencyToType(child))
					{
						target = (child as Link).Destination as Entity;
						break;
					}
				}
			}
			return target;
		}

		/// <summary>
		/// True only for a "Dependency Link" whose destination is non-null and one of the type
		/// metaclasses; a null link gives false.
		/// </summary>
		public static bool IsDependencyToType(Entity aLink)
		{
			bool res = false;
			if (aLink != null && "Dependency Link".Equals(aLink.getUniqueName().getMetaclass()))
			{
				Element destination = (aLink as Link).Destination;
				if (destination != null)
				{
					res = IsTypeElement(destination);
				}
			}
			return res;
		}
}
