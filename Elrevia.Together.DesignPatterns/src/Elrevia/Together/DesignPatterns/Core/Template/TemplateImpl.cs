///business/core/pattern/template
using System;
using System.IO;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.DesignPatterns.Core.Templet;
using Elrevia.Together.DesignPatterns.Core.Pattern;
using Elrevia.Together.DesignPatterns.Core.Templet.Compiler;
using System.Text;
using System.Collections;
using Elrevia.Together.DesignPatterns.Core.Code;
using Elrevia.Together.DesignPatterns.Model.Utils;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.DesignPatterns.Core.Registry;
using Elrevia.Together.DesignPatterns.Core.Registry.IO;
using Elrevia.Together.DesignPatterns.InternalAPI;
using Elrevia.Together.OpenAPI3.Model;

namespace Elrevia.Together.DesignPatterns.Core.Template
{

	/// <summary>
	/// Base for file-based templates. The constructor loads the header, and the template text is
	/// read on first use. Prepare turns the text's macros into input parameters. CanApply checks
	/// those values and may rename %Name%. ElementText expands the macros for subclasses to paste.
	/// Prepare must run first, because later steps look up the input parameters it registers.
	/// </summary>
	public abstract class TemplateImpl : PatternImpl
	{
		public const string NL = "\n";  //$NON-NLS-1$
		public const string NAME_MACRO = "%Name%";  //$NON-NLS-1$
		public const string TYPE_MACRO = "%Type%";  //$NON-NLS-1$
		public const string CLASS_NAME_MACRO = "%Class_Name%"; //$NON-NLS-1$
		public const string LINK_DESTINATION_MACRO = "%Dst%";  //$NON-NLS-1$
		public const string LINK_SHORT_DESTINATION_MACRO = "%Short_Dst%";  //$NON-NLS-1$
		public const string DO_NOT_KEEP_TAG = "doNotKeepTag";  //$NON-NLS-1$
		public const string LINK_PREFIX = "lnk";  //$NON-NLS-1$

		// header element
		private TemplateHeader m_header;

		// this is the UPID
		private string m_sName;
		private string m_sLanguage;

		// text
		private string m_sFile;
		private string m_Prop;

		// buffer fot template text
		private string m_sTempText = null;

		/// <summary>
		/// The name becomes the UPID, the template path sets the header's extension, and the
		/// property path feeds the header's stored properties. Because init rethrows, a header that
		/// fails to load makes construction fail.
		/// </summary>
		public TemplateImpl(string name, string template, string property, string language)
		{
			m_sName = name;
			m_sLanguage = language;
			this.m_sFile = template;
			this.m_Prop = property;
			init();
		}

		/// <summary>
		/// The header returns the name given to the constructor, so the UPID is the same string.
		/// </summary>
		public override string UPID
		{
			get
			{
				return this.m_header.GetProperty("upid");
			}
		}
		
		/// <summary>
		/// The factory is looked up for the language on every access, for example "csharp" or
		/// "vbnet".
		/// </summary>
		protected Elrevia.SCI.SciGenericFactory GenericFactory
		{
			get
			{
				return Elrevia.SCI.SciModelAccess.Model.GetGenericFactory(m_sLanguage);
			}
		}

		internal override IPatternConfig Header
		{
			get{ return m_header;}
		}

		/// <summary>
		/// Header load failures are passed on to the caller of the constructor.
		/// </summary>
		private void init()
		{
			try
			{			
				m_header = new TemplateHeader(m_sName, m_sFile, m_sLanguage);
				m_header.Load(m_Prop);
			}
			catch (Exception)
			{
				throw;
			}
		}

		protected string Text
		{
			get
			{
				// The file is read once and cached; if reading fails the error is added, the text
				// stays null and is tried again on the next access.
				if (null == m_sTempText)
				{
					try
					{
						StreamReader osr = File.OpenText(m_sFile);
						m_sTempText = osr.ReadToEnd();
						osr.Close();
					}
					catch (Exception e)
					{
						AddError(1, e.Message, "");
					}
				}
				return m_sTempText;
			}
		}

		/// <summary>
		/// Gets the text of element.
		/// </summary>
		protected string ElementText
		{
			// Expands the macros in a fixed order: user-defined macros, then %Name%, then
			// %Class_Name% from the container's "$name", then the category-specific %Type% or
			// %Dst%/%Short_Dst%. The result is rebuilt on every read.
			get
			{
 				string sText = Text;
				// %Text%
				string sInput, sValue;
				ArrayList macros = StringUtil.getAllUserDefinedMacros(sText);
				int i;
				for (i = 0; i < macros.Count; i++)
				{
					sInput = macros[i] as string;
					// Each user-defined macro must already have an input parameter, added in
					// Prepare by loadParametersFromTemplateText.
					sValue = (base.InputParameters().getInputParameter(sInput).Value) as string;
					sText = StringUtil.replaceMacro(sText, sInput, sValue);
				}
				// %Name%
				sInput = NAME_MACRO;
				if (sText.IndexOf(sInput) >= 0)
				{
					sValue = base.InputParameters().getInputParameter(sInput).Value as string;
					sText = StringUtil.replaceMacro(sText, sInput, sValue);
				}
				// %ClassName%
				sInput = CLASS_NAME_MACRO;
				if (sText.IndexOf(sInput) >= 0)
				{
                    sValue = ((Container as Element).getPropertyValue("$name"));
					sText = StringUtil.replaceMacro(sText, sInput, sValue);
				}

				// for member
				switch (Header.GetProperty("category"))
				{
					case "Member":  //$NON-NLS-1$
						sInput = TYPE_MACRO;
						if (sText.IndexOf(sInput) >= 0)
						{
							sValue = (((base.InputParameters().getInputParameter(sInput).Value) as string));
							sText = StringUtil.replaceMacro(sText, sInput, sValue);
						}
						break;
					case "Link":  //$NON-NLS-1$

						sInput = LINK_DESTINATION_MACRO;
						// With a supplier, the destination is the supplier's FQN, or its "$name"
						// if there is no FQN. Without one, it is the %Dst% input parameter.
						if(sText.IndexOf(sInput) >= 0 || sText.IndexOf(LINK_SHORT_DESTINATION_MACRO) >= 0)	
						{
							if (null != Supplier)
							{
								sValue = SourceMetaclasses.getFQN(Supplier);
								if (null == sValue)
								{
                                    sValue = (Supplier as Element).getPropertyValue("$name");
								}
							}
							else
							{
								sValue =(((base.InputParameters().getInputParameter(sInput).Value) as string));
							}
							sText = StringUtil.replaceMacro(sText, sInput, sValue);

							// The short destination is the part after the last dot, so
							// "Sys.Coll.List" gives "List". A value with no dot, or whose only dot
							// is at index 0, is used unchanged.
							if(sValue.IndexOf('.') > 0)
							{
								sValue = sValue.Substring(sValue.LastIndexOf('.') + 1);  //$NON-NLS-1$
							}
							sText = StringUtil.replaceMacro(sText, LINK_SHORT_DESTINATION_MACRO, sValue);
						}
						break;
				}
				return sText;
			}
		}

		/// <summary>
		/// Each user-defined macro gets an input parameter whose default, display name, description
		/// and validation come from the stored properties "default.", "display.", "description."
		/// and "valid." followed by the macro. Without a stored display name, the first and last
		/// characters are stripped and underscores become spaces, so "%Max_Size%" gives "Max Size".
		/// The description then defaults to the display name.
		/// </summary>
		private void loadParametersFromTemplateText()
		{
			ArrayList macros = StringUtil.getAllUserDefinedMacros(Text);
			for(int i = 0; i < macros.Count; i++)
			{
				string sInputName = macros[i] as string;
				string key = "default." + sInputName;  //$NON-NLS-1$
				string sValue = ""; //$NON-NLS-1$
				if (null != m_header.GetStoredProperty(key))
				{
					sValue = m_header.GetStoredProperty(key);
				}
				key = "display." + sInputName;
				string sDispName = sInputName.Substring(1, sInputName.Length - 2).Replace("_", " ");
				if (null != m_header.GetStoredProperty(key))
				{
					sDispName = m_header.GetStoredProperty(key);
				}
				key = "description."+ sInputName; //$NON-NLS-1$
				string sDesc = sDispName;
				if(null != m_header.GetStoredProperty(key))
				{
					sDesc = m_header.GetStoredProperty(key); //$NON-NLS-1$
				}
				key = "valid." + sInputName; //$NON-NLS-1$
				string valid = null;
				if(null != m_header.GetStoredProperty(key))
				{
					valid =  m_header.GetStoredProperty(key); //$NON-NLS-1$
				}
				InputParameterInfo input = new InputParameterInfo(sInputName, 1, sDispName, sDesc, sValue, valid);
				base.InputParameters().AddInputParameter(input);
			}
		}

		/// <summary>
		/// Registers %Name% only when the text uses it. Its default comes from "defaultName", but
		/// an existing "%Name%" entry in the pattern properties overrides it.
		/// </summary>
		private void loadNameParameter()
		{
			// name
			if (Text.IndexOf(NAME_MACRO) >= 0)
			{
				string sName = NAME_MACRO;
				string sValue = "";  //$NON-NLS-1$
				string sKeyDefaultName = "defaultName";  //$NON-NLS-1$
				if (null != m_header.GetStoredProperty(sKeyDefaultName))
				{
					sValue = m_header.GetStoredProperty(sKeyDefaultName);
				}
				if (GetProperties().ContainsKey(sName))
				{
					sValue = GetProperties()[sName] as string;
				}

				string sPresentationName = PatternResources.GetString("$template_ui_name"); //$NON-NLS-1$
				string sDescrption = PatternResources.GetString("$template_ui_name_description"); //$NON-NLS-1$

				base.InputParameters().AddInputParameter(new InputParameterInfo(sName, 1, sPresentationName, sDescrption, sValue, null));
			}
		}
		/// <summary>
		/// Registers %Type% only when the text uses it. The default comes from "defaultType", and
		/// "ClassifierName" is passed as the validation value.
		/// </summary>
		private void loadTypeParameter()
		{
			// type
			if (Text.IndexOf(TYPE_MACRO) >= 0)
			{
				string sType = TYPE_MACRO;
				string sValue = ""; //$NON-NLS-1$
				string sKeyDefaultType = "defaultType"; //$NON-NLS-1$
				if (null != m_header.GetStoredProperty(sKeyDefaultType))
				{
					sValue = m_header.GetStoredProperty(sKeyDefaultType);
				}
				string sPresentationName = PatternResources.GetString("$template_ui_type"); //$NON-NLS-1$
				string sDescrption = PatternResources.GetString("$template_ui_type_description"); //$NON-NLS-1$

				InputParameterInfo type = new InputParameterInfo(sType, 1, sPresentationName, sDescrption, sValue, "ClassifierName");
				base.InputParameters().AddInputParameter(type);
			}
		}
		/// <summary>
		/// The parameter is needed only without a supplier, because ElementText otherwise takes the
		/// destination from the supplier.
		/// </summary>
		private void loadDestinationParameter()
		{
			if (null == Supplier)
			{
				// destination
				if (Text.IndexOf(LINK_DESTINATION_MACRO) >= 0 || Text.IndexOf(LINK_SHORT_DESTINATION_MACRO) >= 0)
				{
					string sDst = LINK_DESTINATION_MACRO;
					string sValue = ""; //$NON-NLS-1$
					string sKeyDefaultDst = "defaultDst"; //$NON-NLS-1$
					if (null != m_header.GetStoredProperty(sKeyDefaultDst))
					{
						sValue = m_header.GetStoredProperty(sKeyDefaultDst);
					}
					string sPresentationName = PatternResources.GetString("$template_ui_supplier"); //$NON-NLS-1$
					string sDescrption = PatternResources.GetString("$template_ui_supplier_description"); //$NON-NLS-1$
					InputParameterInfo supplier = new InputParameterInfo(sDst, 1, sPresentationName, sDescrption, sValue, "ClassifierName");
					base.InputParameters().AddInputParameter(supplier);
				}
			}
		}


        internal string GetTemplatePath()
		{
			// m_sFile is filename of template include folder.
			return m_sFile;
		}

		/// <summary>
		/// Succeeds only if the base prepares and the template text could be read. It registers the
		/// name parameter, then the category parameter, then the user-defined macros, and finally
		/// builds the UI from all of them into "$ui".
		/// </summary>
		public override bool Prepare()
		{
			if (base.Prepare() && null != Text)
			{
				// name
				this.loadNameParameter();
				switch (Header.GetProperty("category"))
				{
					case "Member":  //$NON-NLS-1$
						// type
						this.loadTypeParameter();
						break;
					case "Link":  //$NON-NLS-1$
						if(null == Supplier)
						{
							// destination
							this.loadDestinationParameter();
						}
						break;
				}						
				// other
				this.loadParametersFromTemplateText();
				ElementGroupBuilder ui = new ElementGroupBuilder(base.InputParameters());
				GetProperties()["$ui"] = ui.Build();  //$NON-NLS-1$
				return true;
			}
			return false;
		}
	
		/// <summary>
		/// Returns true when there is no container or the header lists no created metaclasses. It
		/// returns false when a child of the container with a listed metaclass has the same name,
		/// compared case-insensitively for "vbnet" and exactly otherwise.
		/// </summary>
		private bool UniqueName(string sName)
		{
			if(null == Container)
				return true;
			string createdMetaClasses = Header.GetProperty("createdMetaclasses"); //$NON-NLS-1$
			if(null == createdMetaClasses || createdMetaClasses.Length == 0)
			{
				return true;
			}
			EntityEnumeration childElements = Container.childEntities();
			while (childElements.hasMoreElements())
			{
				Entity element = childElements.next();
				string metaclass = element.getUniqueName().getMetaclass();
				// The check is a substring match on the comma-separated list, not an exact
				// comparison of items.
				if(createdMetaClasses.IndexOf(metaclass) >= 0)
				{					
					string elementName = element.getPropertyValue("$name");
					if (m_sLanguage.Equals("vbnet")) //$NON-NLS-1$
					{
						if (sName.ToLower().Equals(elementName.ToLower()))
						{
							return false;
						}
					}
					else
					{
						if (sName.Equals(elementName))
						{
							return false;
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Runs every check before returning, so several errors can be reported in one call.
		/// </summary>
		public override bool CanApply()
		{
			if(!base.CanApply() || null == Text)
				return false;

			bool result = true;

			// validate content
			if (Text.IndexOf(TYPE_MACRO) >= 0)
			{
				string sType = base.InputParameters().getInputParameter(TYPE_MACRO).Value as string;
				if (null == sType || sType.Length == 0)
				{
					AddError(2, PatternResources.GetString("$error_pattern_type_is_null"), "");  //$NON-NLS-1$
					result = false;
				}
				else if (!NameUtil.checkType(sType, m_sLanguage))
				{
					AddError(2, PatternResources.GetFormattedString("$error_pattern_type_bad_id", sType), "");  //$NON-NLS-1$
					result = false;
				}
			}
			if (Text.IndexOf(NAME_MACRO) >= 0)
			{
				string sName = base.InputParameters().getInputParameter(NAME_MACRO).Value as string;
				if (null == sName || sName.Length == 0)
				{
					AddError(2, PatternResources.GetString("$error_pattern_name_is_null"), "");  //$NON-NLS-1$
					result = false;
				}
				else if (!NameUtil.checkName(sName, m_sLanguage))
				{
					AddError(2, PatternResources.GetFormattedString("$error_pattern_name_bad_id", sName), "");  //$NON-NLS-1$
					result = false;
				}
			}
			if (Text.IndexOf(LINK_DESTINATION_MACRO) >= 0 || Text.IndexOf(LINK_SHORT_DESTINATION_MACRO) >= 0)
			{
				if (null == Supplier)
				{
					string sDst = base.InputParameters().getInputParameter(LINK_DESTINATION_MACRO).Value as string;
					if (null == sDst || sDst.Length == 0)
					{
						AddError(2, PatternResources.GetString("$error_pattern_destination_is_null"), "");  //$NON-NLS-1$
						result = false;
					}
					else if (!NameUtil.checkType(sDst, m_sLanguage))
					{
						AddError(2, PatternResources.GetFormattedString("$error_pattern_destination_bad_id", sDst), "");  //$NON-NLS-1$
						result = false;
					}
				}
			}
			// Renaming happens only after all values pass. A taken name gets a counter starting at
			// 1, after dropping one trailing '1': "Foo" tries "Foo1", then "Foo2"; "Foo1" tries
			// "Foo1", then "Foo2". The loop runs until a free name is found and writes it back to
			// %Name%, so ElementText uses it.
			if (result)
			{
				if (Text.IndexOf(NAME_MACRO) >= 0)
				{
					string sName = base.InputParameters().getInputParameter(NAME_MACRO).Value as string;
					if (!this.UniqueName(sName))
					{
						string sID = sName;
						if (sName.EndsWith("1"))  //$NON-NLS-1$
						{
							sID = sName.Substring(0, sName.Length - 1);
						}
						int index = 1;
						for(;; index++)
						{	
							sName = sID + index;
							if (this.UniqueName(sName))
							{
								base.InputParameters().getInputParameter(NAME_MACRO).Value = sName;
								break;
							}
						}
					}
				}
			}
			return result;
		}
	}
}
