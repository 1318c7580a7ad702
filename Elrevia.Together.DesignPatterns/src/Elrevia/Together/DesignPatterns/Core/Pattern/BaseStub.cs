/*
 * Adds members to the current container entity that implement an abstract class or interface. Each
 * member either forwards to a delegate member (a proxy) or returns a default value (a stub).
 * ProcessInterface walks the abstract type's operations, properties, indexers and events and
 * compares each one with the container's existing members. For each member that is still missing
 * it fills a property table, creates the member through the container, verifies it and sets its
 * body. It then recurses into generalization parents. The body builders emit C# or VB.NET text
 * chosen by the container's $language property, and every failure is reported through AddError.
 */
using Elrevia.Together.DesignPatterns.Core;
using Elrevia.Together.DesignPatterns.Core.Code;
using Elrevia.Together.DesignPatterns.Model.Utils;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Elements;
using System;
using System.Collections;


namespace Elrevia.Together.DesignPatterns.Core.Pattern
{

	/// <summary>
	/// Base for proxy and stub patterns: a derived handler validates its inputs and then calls
	/// ProcessInterface with either a delegate name or a comment.
	/// </summary>
	public abstract class BaseStub : PatternImpl
	{
		protected BaseStub()
		{
		}

		/// <summary>
		/// PUBLIC is the visibility given to interface members, which carry none of their own;
		/// abstract class members copy their own Visibility value instead.
		/// </summary>
		public const String PUBLIC = "public";
		public const String INTERNAL = "internal";
		public const String PROTECTED = "protected";
		public const String PROTECTED_INTERNAL = "protected internal";
		public const String PRIVATE = "private";

		/// <summary>
		/// A non-null delegateName produces forwarding bodies and a null one produces stub bodies
		/// that carry the comment. Name clashes, return-type conflicts and creation failures stop
		/// processing with false. Failures to set or verify properties are only recorded, and the
		/// member is kept.
		/// </summary>
		protected bool ProcessInterface(Elrevia.Together.OpenAPI3.Model.Elements.Entity iface, String delegateName, String comment)
		{
			bool _return = true;
			// Read once, this value drives every branch; a language other than "csharp" or "vbnet"
			// leaves the generated bodies null.
			String language = Container.getPropertyValue("$language");

			try
			{
				// Repeated here because the recursion below passes generalization parents that no
				// caller has checked.
				if(!IsAbstract(iface))
				{
					AddError(ErrorSeverity.Error, PatternResources.GetFormattedString("$error_proxy_abstract",iface.getPropertyValue("$name")), "");
					return false;
				}

				EntityEnumeration en = iface.childEntities();
				while(en.hasMoreElements())
				{
					Entity e = en.next();
					String mc = e.getUniqueName().getMetaclass();
					// Only these four member kinds need implementing; links are handled in the
					// second pass at the end.
					if(!"Operation".Equals(mc) && !"Property".Equals(mc) && !"Indexer".Equals(mc) && !"Event".Equals(mc))
						continue;
					
					String vis = PUBLIC;
					
					// For an abstract class, only members flagged $abstract need an
					// implementation; concrete members are skipped.
					if(!"Interface".Equals(iface.getUniqueName().getMetaclass()))
					{
						if(!bool.TrueString.Equals(e.getPropertyValue("$abstract")))
							continue;
						vis = e.getPropertyValue("Visibility");
					}

					bool isoper = "Operation".Equals(mc);
					String ename = e.getPropertyValue("$name");
					String eparam = e.getPropertyValue("Params");
					// The parameters are normalized the same way as the container members'
					// parameters below, so that the signature comparisons match like with like.
					eparam = Elrevia.Together.DesignPatterns.Model.Utils.ParametersUtil.correctParametersList(eparam, language, true);
					String etype = e.getPropertyValue("TypeName");
					// The type falls back from TypeName to $shortType. The identical chain, plus
					// the namespace rule below, is applied to each matching container member, so
					// both types are derived the same way before they are compared.
					if(etype == null || etype.Length == 0)
					{
						String shorttype = e.getPropertyValue("$shortType");
						if(shorttype != null && shorttype.Length > 0)
							etype = shorttype;
					}

					if(isoper)
					{
						if(!iface.getPropertyValue("Namespace").Equals(Container.getPropertyValue("Namespace")))
						{
							String returntype = e.getPropertyValue("ReturnTypeName");
							if(returntype != null && returntype.Length > 0)
								etype = returntype;
						}
					}

					etype = Elrevia.Together.DesignPatterns.Model.Utils.ParametersUtil.correctTypeName(etype, language);
					// Once set, this flag makes the new member take the qualified name lname
					// instead of the plain name in C#, and drops its visibility.
					bool hasdifreturn = false; //有同名异参方法标志
					bool isvbsub = false;
					bool isvbdefault = false;
					if ("vbnet".Equals(language))
					{
						// In VB, an operation counts as a Sub if it is flagged $issubroutine or
						// returns void. A C#-style "this" indexer becomes a default property named
						// Item, so that it matches VB property members.
						isvbsub = isoper && (bool.TrueString.Equals(e.getPropertyValue("$issubroutine")) || "void".Equals(etype));
						isvbdefault = bool.TrueString.Equals(e.getPropertyValue("$default"));
						if(("Indexer".Equals(mc))  && "this".Equals(ename))
						{
							ename = "Item";
							isvbdefault = true;
							mc = "Property";
						}
					}
					String lname = null;

					// lname is the interface's name (the SCI qualified name when found, otherwise
					// $name) plus the member name, for example "IFoo.Bar". It stays null for
					// abstract classes.
					if("Interface".Equals(iface.getUniqueName().getMetaclass()))
					{
						Elrevia.SCI.SciElement sci = SciModelBridge.FindSciElement(iface);
						lname = iface.getPropertyValue("$name");
						if(sci != null)
							lname = sci.QualifiedName;
						lname += "." + ename;
					}

					// dname keeps the original name for the delegate call, because ename may gain
					// a numeric suffix below.
					String dname = ename;
					bool alocal = false;
					EntityEnumeration enm = Container.childEntities();
					ArrayList vbnames = new ArrayList();
					ArrayList allnames = new ArrayList();
					while (enm.hasMoreElements())
					{
						Entity child = enm.next();
						// Members of another kind are not signature candidates, but their names
						// are collected so that a clash with a property or field can be detected.
						if(!mc.Equals(child.getUniqueName().getMetaclass()))
						{
							String chname = child.getPropertyValue("$name");
							if(chname != null)
								allnames.Add(chname);
							continue;
						}
						String cname = child.getPropertyValue("$name");
						String cparam = child.getPropertyValue("Params");

						if(cname == null)
						{
							continue;
						}
						cparam = Elrevia.Together.DesignPatterns.Model.Utils.ParametersUtil.correctParametersList(cparam, language, true);
						
						if("vbnet".Equals(language))
						{
							// vbnames collects members whose names start with ename and whose
							// parameter types match; it is used to pick a free numbered name.
							if(cname.StartsWith(ename))
							{
								string cparam2 = Elrevia.Together.DesignPatterns.Model.Utils.ParametersUtil.ParametersTypeList(eparam, language, true);
								string cparam3 = Elrevia.Together.DesignPatterns.Model.Utils.ParametersUtil.ParametersTypeList(cparam, language, true);
								if(cparam2.Equals(cparam3))
									vbnames.Add(cname);
							}
							// An existing Implements clause replaces the name, so that qualified
							// matching against lname also works for VB members.
							String con = child.getPropertyValue("MethodImplementsText");
							if(con != null && con.Trim().Length > 0)
							{
								cname = con.Trim();
							}
						}

						// A member matches if its dotted name equals lname or ends lname, as
						// "IFoo.Bar" ends "N.IFoo.Bar", or if its plain name equals ename. Equal
						// type lists built with true mean the member already exists. If only the
						// lists built with false agree, the member counts as a same-named clash.
						if((cname.IndexOf('.') > 0 && (cname.Equals(lname)  || (lname != null && lname.EndsWith("." + cname)))) 
							|| cname.Equals(ename))
						{
							String cparam1 = Elrevia.Together.DesignPatterns.Model.Utils.ParametersUtil.ParametersTypeList(eparam, language, true);
							String cparam2 = Elrevia.Together.DesignPatterns.Model.Utils.ParametersUtil.ParametersTypeList(cparam, language, true);
							if(cparam1.Equals(cparam2))
								alocal = true;
							else
							{
								cparam1 = Elrevia.Together.DesignPatterns.Model.Utils.ParametersUtil.ParametersTypeList(eparam, language, false);
								cparam2 = Elrevia.Together.DesignPatterns.Model.Utils.ParametersUtil.ParametersTypeList(cparam, language, false);
								if (cparam1.Equals(cparam2))
									hasdifreturn = true;
							}
						}
						
						// alocal survives this point only through the break when the return types
						// agree. An interface conflict falls back to an explicit implementation,
						// and an abstract class conflict is fatal.
						if (alocal)
						{
							String creturn = child.getPropertyValue("TypeName");
							if(creturn == null || creturn.Length == 0)
							{
								String shorttype = child.getPropertyValue("$shortType");
								if(shorttype != null && shorttype.Length > 0)
									creturn = shorttype;
							}
							if(isoper)
							{
								if(!iface.getPropertyValue("Namespace").Equals(Container.getPropertyValue("Namespace")))
								{
									String returntype = child.getPropertyValue("ReturnTypeName");
									if(returntype != null && returntype.Length > 0)
										creturn = returntype;
								}
							}
							creturn = Elrevia.Together.DesignPatterns.Model.Utils.ParametersUtil.correctTypeName(creturn, language);

							if (etype.Equals(creturn))
								break;
							else if ("Interface".Equals(iface.getUniqueName().getMetaclass()))
							{
								alocal = false;
								hasdifreturn = true;
							}
							else
							{
								AddError(ErrorSeverity.Error, PatternResources.GetFormattedString("$error_proxy_return_conflict", ename, mc, etype, creturn), "");
								return false;
							}
						}
					}
					// A member is created only when no existing member matched both its signature
					// and its return type. Its properties travel to the model inside the
					// ElementProperties table of a template entity.
					if(!alocal)
					{
						Entity et = Container.getModel().createEntityTemplate();
						Hashtable eprop = new Hashtable();
						et.setObjectPropertyValue("ElementProperties", eprop);
						if(!hasdifreturn && allnames.Contains(ename))
						{
							if("Interface".Equals(iface.getUniqueName().getMetaclass()))
								//名字一样但不是方法(例如 Property)的时候，类为显示实现，即为代理
								hasdifreturn = true;
							else
							{
								AddError(ErrorSeverity.Error, PatternResources.GetFormattedString("$error_proxy_name_conflict", ename, mc), "");
								return false;
							}
						}
						// VB always keeps the plain name and binds through MethodImplementsText.
						// For example, with "Run" and "Run1" already taken, the loop tries Run1
						// and then settles on Run2.
						if(!hasdifreturn || "vbnet".Equals(language))
						{
							//方法名存在 先改方法名
							if("vbnet".Equals(language) && vbnames.Contains(ename))
							{
								int i = 1;
								while(true)
								{
									if(!vbnames.Contains(ename + i))
									{
										ename =ename + i;
										break;
									}
									i++;
								}
							}
							eprop["$name"] = ename;
						}
						else
							eprop["$name"] = lname;

						// A VB Sub gets $issubroutine in place of a TypeName.
						if(isvbsub)
							eprop["$issubroutine"] = bool.TrueString;
						else
							eprop["TypeName"] = etype;
						if(eparam != null && eparam.Length > 0)
						{
							eprop["Params"] = eparam;
						}
						// Properties and indexers copy the source's Setter and Getter flags;
						// operations and events do not.
						if(!isoper && !"Event".Equals(mc))
						{
							eprop["Setter"] = e.getPropertyValue("Setter");
							eprop["Getter"] = e.getPropertyValue("Getter");
							if("vbnet".Equals(language))
							{
								if(isvbdefault)
									eprop["$default"] = bool.TrueString;
							}
						}

						if("Event".Equals(mc))
						{
							// An explicit C# event implementation must declare add and remove
							// accessors, so empty ones are supplied.
							if(hasdifreturn && "csharp".Equals(language))
							{
								String body = "add{}\nremove{}\n";
								eprop["Body"] = body;
							}
						}
						// C# allows no access modifier on an explicit interface implementation, so
						// visibility is set only for plain-named members or in VB.
						if(!hasdifreturn || "vbnet".Equals(language)) //vb里头重写抽象方法得重写访问范围..
							eprop["Visibility"] = vis;
						// A member of an abstract base class must be marked as overriding it.
						if("Class".Equals(iface.getUniqueName().getMetaclass()))
						{
							eprop["Override"] = bool.TrueString;
						}
						if("Interface".Equals(iface.getUniqueName().getMetaclass()) && "vbnet".Equals(language)) //VB.NET接口实现
						{
							eprop["MethodImplementsText"] = lname;
						}
						//生成时先用带“_hacked_vb_name”后缀的临时名字，之后换回正常名字
						String hackedName = null;
						if ("Class".Equals(iface.getUniqueName().getMetaclass()) && "vbnet".Equals(language) )
						{	
							hackedName = (eprop["$name"] as String);
							eprop["$name"] = hackedName + "_hacked_vb_name";
						}

						// The table's $name is restored right after creation, so that
						// VerifyProperties compares it with the real name written by setProperty.
						Entity t = Container.createChildEntity(mc, et);
						if(hackedName != null) eprop["$name"] = hackedName; //还原的方法名

						// A member that could not be created is fatal for the whole call.
						if(t == null)
						{
							AddError(ErrorSeverity.Error, PatternResources.GetFormattedString("$error_proxy_create_member", eprop["$name"] as string, mc), "");
							return false;
						}

						if (hackedName!=null && !setProperty(t, "$name", hackedName ))
						{
							AddError(ErrorSeverity.Error, PatternResources.GetFormattedString("$error_proxy_set_property", "$name", hackedName, "Operation"), "");
							_return = false;
						}

						// Only a $name mismatch turns the result false, and processing still
						// continues.
						if(!VerifyProperties(t, eprop))
							_return = false;

						// Events get no body here; only the C# add/remove accessors set above.
						if (!"Event".Equals(mc))
						{
							if(eparam != null && eparam.Length > 0)
							{
								setProperty(t, "Params", eparam);
							}

							String body = null;
							// Proxy bodies call dname, the unsuffixed name, on the delegate; stub
							// bodies embed the comment.
							if( delegateName != null)
							{
								if(isoper)
									body = CreateProxyOperationBody(language, delegateName, dname, eparam, etype, isvbsub);
								else
									body = CreateProxyPropertyBody(language, delegateName, dname, eparam, etype, isvbsub, isvbdefault);
							}
							else
							{
								if (isoper)
									body = CreateStubOperationBody(language, comment, etype, isvbsub);
								else
									body = CreateStubPropertyBody(language, comment, etype);
							}

							if (!setProperty(t, "Body", body))
							{
								AddError(ErrorSeverity.Error, PatternResources.GetFormattedString("$error_proxy_set_property", "Body", body, "Operation"), "");
								_return = false;
							}
						}
					}
				}

				//处理继承（父类）过来的抽象方法
				en = iface.childEntities();
				// Parents reached by generalization links are processed recursively. Their results
				// are combined with AND, so one failing parent makes the result false while the
				// other parents are still processed.
				while(en.hasMoreElements())
				{
					Entity e = en.next();
					String mc = e.getUniqueName().getMetaclass();
					if (!"Generalization Link".Equals(mc))
						continue;

					Entity sf = (e as Link).Destination as Entity;
					if (sf!=null)
						_return &= ProcessInterface(sf, delegateName, comment);
				}
			}
			catch (Exception ee)
			{
				AddError(ErrorSeverity.Error, PatternResources.GetFormattedString("$error_proxy_exception", ee.Message + "\n" + ee.StackTrace), "");
				return false;
			}

			return _return;
		}

		/// <summary>
		/// Logs a mismatch for each listed property, but only the $name outcome decides the result.
		/// </summary>
		private bool VerifyProperties(Entity entity, Hashtable properties)
		{
			bool nameMatches = VerifyProperty("$name", entity, properties);
			VerifyProperty("$issubroutine", entity, properties);
			VerifyProperty("TypeName", entity, properties);
			VerifyProperty("Params", entity, properties);
			VerifyProperty("Setter", entity, properties);
			VerifyProperty("Getter", entity, properties);
			VerifyProperty("$default", entity, properties);
			VerifyProperty("Body", entity, properties);
			return nameMatches;
		}

		/// <summary>
		/// A property that is absent from the table, or is not a string, counts as matching.
		/// </summary>
		private bool VerifyProperty(string propName, Entity entity, Hashtable properties)
		{
			string expected = properties[propName] as string;
			if(expected != null)
			{
				string actual = entity.getPropertyValue(propName);
				if(!expected.Equals(actual))
				{
					string metaclass = entity.getUniqueName().getMetaclass();
					AddError(ErrorSeverity.Error, PatternResources.GetFormattedString("$error_proxy_notequal_property",propName,expected,metaclass,actual), "");
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// The default value comes from a space-padded list lookup. Index 0 is the first entry
		/// (bool or boolean) and gives false, a later index gives a numeric zero (or '\0' for
		/// char), and no match gives null or Nothing. For example, VB "Integer" becomes " integer
		/// ", which is found after index 0, so the default is "0".
		/// </summary>
		private string CreateStubPropertyBody(string language, string comment, string typeName)
		{
			string body = null;
			if("vbnet".Equals(language))
			{
				string defaultValue = "Nothing";
				int index = vbValueTypes.IndexOf(" " + typeName.ToLower() + " ");
				if(index == 0)
				{ 
					defaultValue = "False";
				}
				else if(index > 0)
				{ 
					defaultValue = "0";
				}

				body = "Set\nEnd Set\n";
				body += "Get\n Return " + defaultValue + "\nEnd Get\n";
			}
			if("csharp".Equals(language))
			{
				string defaultValue = "null";
				int index = csValueTypes.IndexOf(" " + typeName.ToLower() + " ");
				if(index == 0)
				{ 
					defaultValue = "false";
				}
				else if(index > 0)
				{ 
					defaultValue = "char".Equals(typeName.ToLower()) ? "'\\0'" : "0";
				}

				body = "set{}\n";
				body += "get{ return " + defaultValue + ";}\n";
			}
			return body;
		}
		
		/// <summary>
		/// Works like the property stub, but a void C# method or a VB Sub gets an empty body. The
		/// comment, if any, is prepended as commented lines.
		/// </summary>
		private string CreateStubOperationBody(string language, string comment, string typeName, bool isSubroutine)
		{
			string body = null;
			if("vbnet".Equals(language))
			{
				string defaultValue = "Nothing";
				int index = vbValueTypes.IndexOf(" " + typeName.ToLower() + " ");
				if(index == 0)
				{ 
					defaultValue = "False";
				}
				else if(index > 0)
				{ 
					defaultValue = "0";
				}
				if(!isSubroutine)
				{
					body = "Return " + defaultValue + "\n";
				} 
				else
					body = "";
				if(comment != null)
				{
					body = CommentLines(comment, "'")+body;
				}
			}
			if("csharp".Equals(language))
			{
				string defaultValue = "null";
				int index = csValueTypes.IndexOf(" " + typeName + " ");
				if(index == 0)
				{ 
					defaultValue = "false";
				}
				else if(index > 0)
				{ 
					defaultValue = "char".Equals(typeName) ? "'\\0'" : "0";
				}
				if(!"void".Equals(typeName.ToLower()))
				{
					body = "return " + defaultValue + ";";
				} 
				else
					body = "";
				if(comment != null)
				{
					body = CommentLines(comment, "//")+body;
				}
			}
			return body;
		}

		/// <summary>
		/// Each line split on '\n' gets the prefix, a space and a newline; for example, "a\nb" with
		/// "//" becomes "// a\n// b\n". Text ending in '\n' produces an extra line holding only the
		/// prefix.
		/// </summary>
		private string CommentLines(string text, string prefix)
		{
			string source = text;
			string[] lines = source.Split('\n');
			System.Text.StringBuilder result = new System.Text.StringBuilder();
			for (int index = 0; index < lines.Length; index++)
			{
				result.Append(prefix);
				result.Append(' ');
				result.Append(lines[index]);
				result.Append('\n');
			}
			return result.ToString();
		}

		/// <summary>
		/// With parameters, a C# indexer forwards to the delegate's indexer, as in inner[names]. A
		/// VB default property forwards to inner(names), and any other parameterized VB property
		/// forwards to inner.Member(names). Without parameters, for delegate "inner" and member
		/// "Count", C# yields "set{ inner.Count=value;}\nget{ return inner.Count;}\n".
		/// </summary>
		private string CreateProxyPropertyBody(string language, string delegateName, string memberName, string parameters, string typeName, bool isSubroutine, bool isDefault)
		{
			string body = null;
			if(parameters != null && parameters.Length > 0)
			{
				if("vbnet".Equals(language))
				{
					if(isDefault)
					{
						body = "Set\n " + delegateName + "(" + Elrevia.Together.DesignPatterns.Model.Utils.ParametersUtil.ParametersNameList(parameters, language) + ")=Value\nEnd Set\n";
						String get = body;
						body = get + "Get\n Return " + delegateName + "(" + Elrevia.Together.DesignPatterns.Model.Utils.ParametersUtil.ParametersNameList(parameters, language) + ")\nEnd Get\n";
					}
					else
					{
						body = "Set\n " + delegateName + "." + memberName + "(" + Elrevia.Together.DesignPatterns.Model.Utils.ParametersUtil.ParametersNameList(parameters, language) + ")=Value\nEnd Set\n";
						String get = body;
						body = get + "Get\n Return " + delegateName + "." + memberName + "(" + Elrevia.Together.DesignPatterns.Model.Utils.ParametersUtil.ParametersNameList(parameters, language) + ")\nEnd Get\n";
					}
				}
				if("csharp".Equals(language))
				{
					body = "set{ " + delegateName + "[" + Elrevia.Together.DesignPatterns.Model.Utils.ParametersUtil.ParametersNameList(parameters, language) + "]=value;}\n";
					String get = body;
					body = get + "get{ return " + delegateName + "[" + Elrevia.Together.DesignPatterns.Model.Utils.ParametersUtil.ParametersNameList(parameters, language) + "];}\n";
				}
			}
			else
			{			
				if("vbnet".Equals(language))
				{
					body = "Set\n " + delegateName + "." + memberName + "=value\nEnd Set\n";
					String get = body;
					body = get + "Get\n Return " + delegateName + "." + memberName + "\nEnd Get\n";
				}
				if("csharp".Equals(language))
				{
					body = "set{ " + delegateName + "." + memberName + "=value;}\n";
					String get = body;
					body = get + "get{ return " + delegateName + "." + memberName + ";}\n";
				}
			}
			return body;
		}
		
		/// <summary>
		/// Forwards the call with the argument names from ParametersNameList, and prefixes "return"
		/// unless the method is a VB Sub or a C# void.
		/// </summary>
		private string CreateProxyOperationBody(string language, string delegateName, string memberName, string parameters, string typeName, bool isSubroutine)
		{
			string body = null;
			if("vbnet".Equals(language))
			{
				body = delegateName + "." + memberName + "(" + Elrevia.Together.DesignPatterns.Model.Utils.ParametersUtil.ParametersNameList(parameters, language) + ")\n";
				if(!isSubroutine)
				{
					body = "Return " + body;
				}
			}
			if("csharp".Equals(language))
			{
				body = delegateName + "." + memberName + "(" + Elrevia.Together.DesignPatterns.Model.Utils.ParametersUtil.ParametersNameList(parameters, language) + ");\n";
				if(!"void".Equals(typeName.ToLower()))
				{
					body = "return " + body;
				}
			}
			return body;
		}
		
		/// <summary>
		/// A negative result from PropertyFactory becomes an exception that is caught at once, so
		/// callers only ever see false; the cause is not reported.
		/// </summary>
		protected bool setProperty(Entity entity, String propName, String propValue)
		{
			bool _return = false;
			try
			{
				int ei = Elrevia.Together.DesignPatterns.Core.Code.PropertyFactory.SetPropertyValue(entity, propName, propValue);
				if(ei < 0)
					throw new Exception("Cannot set property "+propName+"="+propValue);
				_return = true;
				return _return;
			}
			catch(Exception)
			{
				return _return;
			}
		}
		
		/// <summary>
		/// Interfaces always count as abstract, and classes count only when $abstract equals
		/// "True"; every other kind counts as not abstract.
		/// </summary>
		protected bool IsAbstract(Entity iface)
		{
			if("Interface".Equals(iface.getUniqueName().getMetaclass()))
			{
				return true;
			}
			else
			if("Class".Equals(iface.getUniqueName().getMetaclass()))
			{
				String propValue = iface.getPropertyValue("$abstract");
				if(bool.TrueString.Equals(propValue))
					return true;
			}
			return false;
		}
		
		/// <summary>
		/// Collects the abstract targets of generalization links first and then those of
		/// implementation links. A null entity gives an empty list, and duplicates are not removed.
		/// </summary>
		protected ArrayList getImplementList(Entity entity)
		{
			ArrayList _return = new ArrayList();
			if(entity == null)
				return _return;
			EntityEnumeration ee = entity.childEntities();
			while(ee.hasMoreElements())
			{
				Entity e = ee.next();
				String mc = e.getUniqueName().getMetaclass();
				if("Generalization Link".Equals(mc))
				{
					Entity dest = (e as Link).Destination as Entity;
					if(dest != null && IsAbstract(dest)) _return.Add(dest);
				}
			}
			ee  = entity.childEntities();
			while(ee.hasMoreElements())
			{
				Entity e = ee.next();
				String mc = e.getUniqueName().getMetaclass();
				if("Implementation Link".Equals(mc))
				{
					Entity dest = (e as Link).Destination as Entity;
					if(dest != null && IsAbstract(dest)) _return.Add(dest);
				}
			}
			return _return;
		}
		/// <summary>
		/// bool comes first so that index 0 means false. The padding spaces force whole-word
		/// matches, so " int " does not match inside "uint".
		/// </summary>
		private static String csValueTypes = " bool byte float uint char ulong ushort decimal int sbyte short double long "; //用来获取Default值的CS数据类型
		/// <summary>
		/// The list is lowercased once so that lookups with lowercased type names match; "boolean"
		/// comes first, giving False at index 0.
		/// </summary>
		private static String vbValueTypes = " Boolean Byte Double Integer Long Short Single ".ToLower();//VB.NET 数据类型
	}
}
