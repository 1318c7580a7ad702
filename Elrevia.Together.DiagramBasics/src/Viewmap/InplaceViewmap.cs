/*
 * Maps class-diagram member elements to shapes that can be edited in place, and turns the edited
 * display text back into model property changes. The constructor builds regular expressions from
 * the static pattern fragments and files them by language, member format and detail level.
 * parseDisplayString picks one of them from the diagram options. Convert then matches the text and
 * collects property values through GetPropertiesToSet and AddPropertySet. Those values are checked
 * against the entity before PropertySetCommand applies them as one undoable command. ShapeInplace,
 * attached to each inner shape in createInnerShape, calls parseDisplayString when an edit ends,
 * while getDisplayString builds the shown text from Alias or $name.
 */
using System;
using Elrevia.Together.InternalAPI.Util;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Commands;
using Elrevia.Together.OpenAPI3.Config;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using static Elrevia.Together.OpenAPI3.Resources.ResourcesAccess;
using Elrevia.Together.DiagramBasics.Viewmap;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.DiagramBasics.Shapes.Node;
using Elrevia.Together.DiagramBasics.InplaceEditor;
using System.Collections;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.InternalAPI.Util.Undo;
using Elrevia.Together.OpenAPI3.Undo;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Elrevia.Together.DiagramBasics.Viewmap
{
    public class InplaceViewmap : MutableNodeViewmap
    {

        /// <summary>
        /// Wraps the shared C# type pattern in an optional group, so a match may leave out the
        /// return type.
        /// </summary>
        public static string CS_RETURN_TYPE
            = "("
            + ParameterParserUtil.CS_TYPE
            + ")?";

        public static string CS_TYPE
            = ParameterParserUtil.CS_TYPE;

        public static string VB_TYPE
            = ParameterParserUtil.VB_TYPE;

        /// <summary>
        /// Whitespace fragment shared with ParameterParserUtil and placed between the parts of the
        /// composite patterns below.
        /// </summary>
        public static string SPACES
            = ParameterParserUtil.SPACES;

        /// <summary>
        /// VB function return type: an optional as clause with whitespace around it. VB_FIELD_TYPE
        /// below makes the same clause mandatory.
        /// </summary>
        public static string VB_FUNC_TYPE
            = "(\\s+as\\s+"
            + VB_TYPE
            + ")?";

        public static string VB_FIELD_TYPE
            = "\\s+as\\s+"
            + VB_TYPE;

        /// <summary>
        /// Captures into the name group a run that starts with a lowercase, uppercase, titlecase or
        /// other letter and goes on with word characters.
        /// </summary>
        public static string SIMPLE_NAME
            = "(?<name>([\\p{Ll}\\p{Lu}\\p{Lt}\\p{Lo}]+\\w*))";

        /// <summary>
        /// Optional initial-value capture: a non-space character followed by word characters,
        /// whitespace, slashes, asterisks, plus and minus signs and dots.
        /// </summary>
        public static string CS_INITIAL_VALUE
            = "(?<initial>(\\s*\\S+[\\w\\s\\/\\*\\+\\-\\.]*)?)";

        /// <summary>
        /// Each visibility fragment is an optional named group matching either the keyword with one
        /// trailing whitespace or its UML sign, so getVisibility can tell which one was written by
        /// testing group lengths.
        /// </summary>
        public static string CS_VISIBILITY_PUBLIC
            = "(?<visibility_public>(public\\s|\\+)?)";

        public static string CS_VISIBILITY_PROTECTED
            = "(?<visibility_protected>(protected\\s|\\#)?)";

        public static string CS_VISIBILITY_PRIVATE
            = "(?<visibility_private>(private\\s|\\-)?)";

        /// <summary>
        /// Allows any whitespace between protected and internal, while the single-keyword fragments
        /// take exactly one whitespace after the keyword.
        /// </summary>
        public static string CS_VISIBILITY_PROTECTED_INTERNAL
            = "(?<visibility_protected_internal>(protected\\s+internal\\s)?)";

        public static string CS_VISIBILITY_INTERNAL
            = "(?<visibility_internal>(internal\\s)?)";

        /// <summary>
        /// Each modifier fragment is an optional named group. existsProperty reads these group
        /// names through groupNames to decide whether a flag property is set.
        /// </summary>
        public static string CS_ABSTRACT
            = "(?<abstract>(abstract\\s)?)";

        public static string CS_STATIC
            = "(?<static>(static\\s)?)";

        public static string CS_CONST
            = "(?<const>(const\\s)?)";

        public static string CS_READONLY
            = "(?<readonly>(readonly\\s)?)";

        public static string CS_OVERRIDE
            = "(?<override>(override\\s)?)";

        public static string CS_NEW
            = "(?<new>(new\\s)?)";

        public static string CS_EXTERN
            = "(?<extern>(extern\\s)?)";

        public static string CS_VIRTUAL
            = "(?<virtual>(virtual\\s)?)";

        public static string CS_SEALED
            = "(?<sealed>(sealed\\s)?)";

        /// <summary>
        /// Accepts an operator declaration (anything after operator and whitespace), or a
        /// letter-started identifier with an optional leading ~ and further dot-separated
        /// identifiers, such as Outer.Inner or ~Node.
        /// </summary>
        public static string CS_NAME
            = "(?<name>((operator\\s+.*)|(~?[\\p{Ll}\\p{Lu}\\p{Lt}\\p{Lo}]+\\w*(\\.[\\p{Ll}\\p{Lu}\\p{Lt}\\p{Lo}]+\\w*)*)))";

        /// <summary>
        /// Parameter text without parentheses, optionally interleaved with parenthesized runs that
        /// themselves hold no parentheses, so only one level of nesting can match.
        /// </summary>
        public static string PARAMS
            = "(?<params>(([^\\(\\)]*(\\([^\\(\\)]*\\))*[^\\(\\)]*)*))";

        /// <summary>
        /// The VB fragments reuse the C# group names with VB keywords (friend, shared,
        /// mustoverride, shadows, overridable, notoverridable and so on). This lets getVisibility,
        /// existsProperty and AddPropertySet read matches of either language the same way.
        /// </summary>
        public static string VB_VISIBILITY_PUBLIC
            = "(?<visibility_public>(public\\s|\\+)?)";

        public static string VB_VISIBILITY_PROTECTED
            = "(?<visibility_protected>(protected\\s|\\#)?)";

        public static string VB_VISIBILITY_PRIVATE
            = "(?<visibility_private>(private\\s|\\-)?)";

        public static string VB_VISIBILITY_PROTECTED_INTERNAL
            = "(?<visibility_protected_internal>(protected\\s+friend\\s)?)";

        public static string VB_VISIBILITY_INTERNAL
            = "(?<visibility_internal>(friend\\s)?)";

        public static string VB_ABSTRACT
            = "(?<abstract>(mustoverride\\s|mustinherit\\s)?)";

        public static string VB_STATIC
            = "(?<static>(shared\\s)?)";

        public static string VB_CONST
            = "(?<const>(const\\s)?)";

        public static string VB_READONLY
            = "(?<readonly>(readonly\\s)?)";

        public static string VB_OVERRIDE
            = "(?<override>(overrides\\s)?)";

        public static string VB_NEW
            = "(?<new>(shadows\\s)?)";

        public static string VB_VIRTUAL
            = "(?<virtual>(overridable\\s)?)";

        public static string VB_OVERLOADS
            = "(?<overloads>(overloads\\s)?)";

        public static string VB_SEALED
            = "(?<sealed>(notoverridable\\s|notinheritable\\s)?)";

        /// <summary>
        /// Unlike CS_NAME, the first segment may start with any word character, so a leading digit
        /// or underscore is accepted, and there is no operator or ~ form.
        /// </summary>
        public static string VB_NAME
            = "(?<name>([\\w]+\\w*(\\.[\\p{Ll}\\p{Lu}\\p{Lt}\\p{Lo}]+\\w*)*))";

        /// <summary>
        /// Unlike the C# version, this group is not optional, but it can match an empty run.
        /// </summary>
        public static string VB_INITIAL_VALUE
            = "(?<initial>[\\w\\s\\/\\*\\+\\-\\.]*)";

        /// <summary>
        /// Matches only a whole-input name followed by SPACES. It is used for the Name detail and,
        /// through csNameRegex and vbNameRegex, as the fallback in parseDisplayString.
        /// </summary>
        protected static string PATTERN_CS_A
            = "^" + CS_NAME + SPACES + "$";

        protected static string PATTERN_VB_A
            = "^" + VB_NAME + SPACES + "$";

        #region C#
        /// <summary>
        /// Full-detail pattern: an optional visibility alternative, then an optional one of
        /// abstract, new or sealed, then the name. It is anchored at both ends, so the whole text
        /// must match.
        /// </summary>
        private static string csModifiersPattern
            = "^("
            + CS_VISIBILITY_PUBLIC + "|"
            + CS_VISIBILITY_PROTECTED + "|"
            + CS_VISIBILITY_PRIVATE + "|"
            + CS_VISIBILITY_PROTECTED_INTERNAL + "|"
            + CS_VISIBILITY_INTERNAL + ")?"
            + SPACES
            + "("
            + CS_ABSTRACT + "|"
            + CS_NEW + "|"
            + CS_SEALED + ")?"
            + SPACES
            + CS_NAME
            + "$";
        #endregion

        #region Visual Basic
        /// <summary>
        /// VB counterpart of csModifiersPattern, with mustoverride/mustinherit, shadows and
        /// notoverridable/notinheritable in the modifier slot.
        /// </summary>
        private static string vbModifiersPattern
            = "^("
            + VB_VISIBILITY_PUBLIC + "|"
            + VB_VISIBILITY_PROTECTED + "|"
            + VB_VISIBILITY_PRIVATE + "|"
            + VB_VISIBILITY_PROTECTED_INTERNAL + "|"
            + VB_VISIBILITY_INTERNAL + ")?"
            + SPACES
            + "("
            + VB_ABSTRACT + "|"
            + VB_NEW + "|"
            + VB_SEALED + ")?"
            + SPACES
            + VB_NAME
            + "$";
        #endregion

        /// <summary>
        /// Used for the TypeName detail: visibility and name only, so text that carries a modifier
        /// keyword has no place to match it.
        /// </summary>
        private static string csVisibilityPattern
            = "^("
            + CS_VISIBILITY_PUBLIC + "|"
            + CS_VISIBILITY_PROTECTED + "|"
            + CS_VISIBILITY_PRIVATE + "|"
            + CS_VISIBILITY_PROTECTED_INTERNAL + "|"
            + CS_VISIBILITY_INTERNAL + ")?"
            + SPACES
            + CS_NAME
            + "$";

        private static string vbVisibilityPattern
            = "^("
            + VB_VISIBILITY_PUBLIC + "|"
            + VB_VISIBILITY_PROTECTED + "|"
            + VB_VISIBILITY_PRIVATE + "|"
            + VB_VISIBILITY_PROTECTED_INTERNAL + "|"
            + VB_VISIBILITY_INTERNAL + ")?"
            + SPACES
            + VB_NAME
            + "$";

        /// <summary>
        /// Built once and shared by all instances. parseDisplayString falls back to it when the
        /// regex for the detail level yields no properties.
        /// </summary>
        private static Regex csNameRegex
            = new Regex(PATTERN_CS_A, RegexOptions.IgnoreCase);

        #region Member fields
        /// <summary>
        /// Maps model property names to the regex group that signals them. existsProperty returns
        /// false for any property not listed here, and ReturnTypeName and TypeName both read the
        /// type group.
        /// </summary>
        private Hashtable groupNames = new Hashtable();

        private static Regex vbNameRegex
            = new Regex(PATTERN_VB_A, RegexOptions.IgnoreCase);
        #endregion

        /// <summary>
        /// The property names Convert reads for the VisibilityTypeName, TypeName and Name detail
        /// levels in turn, filled in the constructor.
        /// </summary>
        private Hashset fullDetailProperties = new Hashset();
        private Hashset typeDetailProperties = new Hashset();
        private Hashset nameDetailProperties = new Hashset();
        /// <summary>
        /// Body and title of the dialog that checkDisplayString shows for empty input. This class
        /// assigns them only through the protected ErrorMessage and ErrorTitle setters.
        /// </summary>
        private string errorMessage;
        private string errorTitle;
        /// <summary>
        /// Nested tables keyed by language, then ClassDgrMemberFormat, then DiagramDetail, ending
        /// in a Regex. AddRegex fills it and GetRegEx reads it.
        /// </summary>
        private Hashtable regexStorage = new Hashtable();

        #region Constructor
        public InplaceViewmap()
            : base()
        {
            // Keys must match exactly the property-name strings placed in the detail sets below,
            // including the leading $ on some. Hashtable.Add throws if a key is added twice.
            groupNames.Add("$abstract", "abstract");
            groupNames.Add("Static", "static");
            groupNames.Add("Override", "override");
            groupNames.Add("New", "new");
            groupNames.Add("Extern", "extern");
            groupNames.Add("Virtual", "virtual");
            groupNames.Add("Sealed", "sealed");
            groupNames.Add("$overloads", "overloads");
            groupNames.Add("$name", "name");
            groupNames.Add("Const", "const");
            groupNames.Add("ReadOnlyModifier", "readonly");
            groupNames.Add("InitialValue", "initial");
            groupNames.Add("ReturnTypeName", "type");
            groupNames.Add("TypeName", "type");

            // CS REGEX
            AddRegex("csharp", ClassDgrMemberFormat.UML, DiagramDetail.VisibilityTypeName, new Regex(csModifiersPattern, RegexOptions.IgnoreCase));
            AddRegex("csharp", ClassDgrMemberFormat.UML, DiagramDetail.TypeName, new Regex(csVisibilityPattern, RegexOptions.IgnoreCase));
            AddRegex("csharp", ClassDgrMemberFormat.UML, DiagramDetail.Name, new Regex(PATTERN_CS_A, RegexOptions.IgnoreCase));

            // UML and Java formats register the same patterns, so for these languages the member
            // format only matters later, when Convert decides whether to convert UML parameters.
            AddRegex("csharp", ClassDgrMemberFormat.Java, DiagramDetail.VisibilityTypeName, new Regex(csModifiersPattern, RegexOptions.IgnoreCase));
            AddRegex("csharp", ClassDgrMemberFormat.Java, DiagramDetail.TypeName, new Regex(csVisibilityPattern, RegexOptions.IgnoreCase));
            AddRegex("csharp", ClassDgrMemberFormat.Java, DiagramDetail.Name, new Regex(PATTERN_CS_A, RegexOptions.IgnoreCase));

            // VB REGEX
            AddRegex("vbnet", ClassDgrMemberFormat.UML, DiagramDetail.VisibilityTypeName, new Regex(vbModifiersPattern, RegexOptions.IgnoreCase));
            AddRegex("vbnet", ClassDgrMemberFormat.UML, DiagramDetail.TypeName, new Regex(vbVisibilityPattern, RegexOptions.IgnoreCase));
            AddRegex("vbnet", ClassDgrMemberFormat.UML, DiagramDetail.Name, new Regex(PATTERN_VB_A, RegexOptions.IgnoreCase));

            AddRegex("vbnet", ClassDgrMemberFormat.Java, DiagramDetail.VisibilityTypeName, new Regex(vbModifiersPattern, RegexOptions.IgnoreCase));
            AddRegex("vbnet", ClassDgrMemberFormat.Java, DiagramDetail.TypeName, new Regex(vbVisibilityPattern, RegexOptions.IgnoreCase));
            AddRegex("vbnet", ClassDgrMemberFormat.Java, DiagramDetail.Name, new Regex(PATTERN_VB_A, RegexOptions.IgnoreCase));

            // Properties read from a full-detail match: visibility, the abstract, new and sealed
            // flags, and the name. Each entry needs a case in AddPropertySet or an entry in
            // groupNames, or it adds nothing.
            fullDetailProperties.Add("Visibility");
            fullDetailProperties.Add("$abstract");
            fullDetailProperties.Add("New");
            fullDetailProperties.Add("Sealed");
            fullDetailProperties.Add("$name");

            typeDetailProperties.Add("Visibility");
            typeDetailProperties.Add("$name");

            nameDetailProperties.Add("$name");
        }
        #endregion

        // gets/sets error dialog title for DisplayString is not compliant
        protected string ErrorTitle
        {
            get { return errorTitle; }
            set { errorTitle = value; }
        }

        /// <summary>
        /// Exposes the nested regex table. AddRegex is the path that creates the intermediate
        /// levels when adding entries.
        /// </summary>
        protected Hashtable RegexStorage
        {
            get { return regexStorage; }
        }

        /// <summary>
        /// Adds RE to this viewmap
        /// </summary>
        /// <param name="language">Code language identifier</param>
        /// <param name="format">Code format</param>
        /// <param name="detail">Detail</param>
        /// <param name="regex">RE</param>
        protected void AddRegex(string language, ClassDgrMemberFormat format, DiagramDetail detail, Regex regex)
        {
            // Creates the language and format levels on first use. A second call with the same
            // three keys replaces the earlier regex.
            Hashtable buff = Mapper(RegexStorage, language);
            Hashtable buff2 = Mapper(buff, format);

            buff2[detail] = regex;
        }

        // puts the value to the map or returns the existing one
        private Hashtable Mapper(Hashtable map, object value)
        {
            // The as cast also treats a non-table value under the key as missing and replaces it
            // with a new table.
            Hashtable buff = map[value] as Hashtable;
            if (buff == null)
            {
                buff = new Hashtable();
                map[value] = buff;
            }

            return buff;
        }

        // gets/sets error dialog body for DisplayString is not compliant
        protected string ErrorMessage
        {
            get { return errorMessage; }
            set { errorMessage = value; }
        }

        protected override IElementShape createInnerShape(IDiagramElement diagel)
        {
            // Builds the shape through the base overload, then attaches a ShapeInplace, so the
            // in-place editor sends finished edits back to this viewmap's parseDisplayString.
            InnerMemberShape shape = createInnerShape(diagel, false) as InnerMemberShape;

            IShapeInplace shapeInplace = new ShapeInplace(shape, this);
            shape.addShapeInplace(shapeInplace);

            return shape;
        }

        protected override void updateTopProperties(IElementShape shape, IDiagramElement diagel)
        {
            IDiagramOptions diagopt = diagel.Diagram.Options;
            // Top-level shapes get no visibility sign, since isInner is false here.
            string dispStr = getDisplayString(diagel.ElementEntity, diagopt, false);

            //set the display as the shape's property
            shape.setPropertyValue("$name", dispStr);

            // The stereotype is copied unchanged from the entity property.
            string stereoStr = diagel.getEntityProperty("@stereotype");

            shape.setPropertyValue("@stereotype", stereoStr);
        }


        protected override void updateInnerProperties(IElementNodeShape shape, IDiagramElement diagel)
        {
            IDiagramOptions diagopt = diagel.Diagram.Options;
            // Inner shapes pass isInner true, so the visibility sign is put in front of the name
            // unless the detail level is Name.
            string dispStr = getDisplayString(diagel.ElementEntity, diagopt, true);

            //set the display as the shape's property
            shape.setPropertyValue("$name", dispStr);
        }


        public virtual string getDisplayString(Entity entity, IDiagramOptions options, bool isInner)
        {
            // Defaults to TypeName detail when the diagram has no Diagram.DetailLevel option.
            int levelOfDetail = (int)DiagramDetail.TypeName;
            object optionsValue = options.getOption("Diagram.DetailLevel");

            if (optionsValue != null)
            {
                levelOfDetail = (int)optionsValue;
            }

            // A missing or empty Alias falls back to $name, so the display shows the alias
            // whenever one exists.
            string alias = entity.getPropertyValue("Alias");
            if (alias == null || alias.Length == 0)
            {
                alias = entity.getPropertyValue("$name");
            }

            if (isInner && levelOfDetail != (int)DiagramDetail.Name)
            {
                // The sign from ViewmapUtil.getVisibilitySign goes in at position 0, directly in
                // front of the name with no separator.
                string visisign
                    = ViewmapUtil.getVisibilitySign(entity.getPropertyValue("Visibility"));
                alias = alias.Insert(0, visisign);
            }

            return alias;
        }

        /// <summary>
        /// Performs the DoubleClick event parsing/showing dialog
        /// </summary>
        /// <param name="str">string value to parse</param>
        /// <param name="reference">reference contents of the shape</param>
        /// <param name="options">diagram properties</param>
        public virtual void parseDisplayString(string str, Reference reference, IDiagramOptions options)
        {
            // Empty or whitespace-only input shows the dialog in checkDisplayString and leaves the
            // model untouched.
            Entity entity = reference.getEntity();

            if (!checkDisplayString(str))
            {
                return;
            }

            // Detail and format default to TypeName and UML. TypeName is also getDisplayString's
            // default, so text is parsed at the level it was shown.
            DiagramDetail detail = DiagramDetail.TypeName;
            ClassDgrMemberFormat format = ClassDgrMemberFormat.UML;

            object value = options.getOption("Diagram.DetailLevel");
            if (value != null)
            {
                detail = (DiagramDetail)value;
            }

            value = options.getOption("Diagram.MemberFormat");
            if (value != null)
            {
                format = (ClassDgrMemberFormat)value;
            }

            // The entity's $language selects the regex table. A language with no registered regex
            // gives a null regex, which Convert turns into an empty map.
            string language = entity.getPropertyValue("$language");

            Regex regex = GetRegEx(language, format, detail);

            Hashtable map = Convert(regex, str, language, format, detail);

            #region No mappers
            // An empty map means no regex, unbalanced brackets or no match. For csharp and vbnet
            // the text is then tried again as a bare name. Any other language, or a failed retry,
            // shows the generic editor error.
            if (map.Keys.Count == 0)
            {
                Regex buff = null;
                if (language == "csharp")
                {
                    buff = csNameRegex;
                }
                else if (language == "vbnet")
                {
                    buff = vbNameRegex;
                }

                if (buff != null && buff.Match(str).Success)
                {
                    // The trimmed input becomes the name. The command still redirects it to
                    // Alias when an Alias is set.
                    map["$name"] = str.Trim();
                    // The map here holds only $name.
                    CommandProcessorAccess.CommandProcessor.ExecuteUndoableCommand(new PropertySetCommand(reference, map));
                }
                else
                {
                    // This generic error uses the core resources, not errorMessage and errorTitle.
                    MessageBox.Show(
                        ResManager.CoreResourceProvider().GetString("InplaceEditor.Error.Text"),
                        ResManager.CoreResourceProvider().GetString("InplaceEditor.Error.Caption"));
                }

                return;
            }
            #endregion

            #region Mappers are Ok
            // Every changed value is checked before anything is applied, so the command runs only
            // when each of them can be set.
            bool good = true;

            string key = "";
            string val = "";
            IDictionaryEnumerator propsEnum = map.GetEnumerator();
            while (propsEnum.MoveNext())
            {
                key = propsEnum.Key as string;
                val = propsEnum.Value as string;

                // The Alias redirect here only picks which property to check. The map keeps $name,
                // and PropertySetCommand repeats the same redirect when it runs.
                if ("$name" == key)
                {
                    // if Alias is set then the name is shown in Alias property
                    string tmp = entity.getPropertyValue("Alias");
                    if (tmp != null && tmp.Length > 0)
                    {
                        key = "Alias";
                    }
                }
                else if ("Visibility" == key)
                {
                    // in interface visibility cannot be set
                    Element parent = entity.getParent();
                    // Visibility entries for members of an interface are left out of the checks,
                    // and the command leaves them out again.
                    if ("Interface" == parent.getUniqueName().getMetaclass())
                    {
                        continue;
                    }
                }

                // current model value
                string currentValue = entity.getPropertyValue(key);
                // Unchanged values are not checked. Params get an extra parameter-syntax check,
                // always with the Java format, before canSetPropertyValue.
                if (currentValue == null || !currentValue.Equals(val))
                {
                    // verification for Params
                    if ("Params" == key)
                    {
                        good = ParameterParserUtil.VerifyParameters(val, language,
                            ClassDgrMemberFormat.Java, false);
                    }

                    good = good && entity.canSetPropertyValue(key, val);
                }

                // Stops at the first failing entry. Hashtable order is unspecified, so when
                // several entries fail, which one is reported is not fixed.
                if (!good)
                {
                    break;
                }
            }

            if (good)
            {
                CommandProcessorAccess.CommandProcessor.ExecuteUndoableCommand(new PropertySetCommand(reference, map));
            }
            else
            {
                // key and val still hold the failing entry, so the dialog names the property and
                // value that were rejected.
                InplaceUtils.showErrorSettingPropValueBox(entity, key, val);
            }
            #endregion
        }

        /// <summary>
        /// Returns false and shows the dialog for null, empty or whitespace-only text. The text
        /// itself is not trimmed for later parsing.
        /// </summary>
        protected bool checkDisplayString(string display)
        {
            bool retVal = true;

            //check whether or not the display string is null or empty
            if (display == null || display.Trim().Length == 0)
            {
                retVal = false;
                // show error dialog box
                MessageBox.Show(errorMessage, errorTitle);
            }

            return retVal;
        }

        /// <summary>
        /// Returns null when any level of the nested table has no entry for the given key.
        /// </summary>
        protected virtual Regex GetRegEx(string language, ClassDgrMemberFormat format, DiagramDetail detail)
        {
            Regex regex = null;

            Hashtable buff = RegexStorage[language] as Hashtable;
            if (buff != null)
            {
                Hashtable buff2 = buff[format] as Hashtable;
                if (buff2 != null)
                {
                    regex = buff2[detail] as Regex;
                }
            }

            return regex;
        }

        protected virtual Hashset GetPropertiesToSet(string language, ClassDgrMemberFormat format, DiagramDetail detail)
        {
            Hashset buff = null;

            // Any detail value other than these three yields null.
            switch (detail)
            {
                case DiagramDetail.Name:
                    buff = nameDetailProperties;
                    break;

                case DiagramDetail.TypeName:
                    buff = typeDetailProperties;
                    break;

                case DiagramDetail.VisibilityTypeName:
                    buff = fullDetailProperties;
                    break;

            }

            return buff;
        }

        protected Hashtable Convert(Regex regex, string text, string language,
                ClassDgrMemberFormat format, DiagramDetail detail)
        {
            #region Find
            Hashtable buff = new Hashtable();
            // IsBalanced runs first, so text with mismatched brackets never reaches the regex and
            // yields an empty map.
            if (regex != null && IsBalanced(text))
            {
                Match m = regex.Match(text);
                if (m.Success)
                {
                    // Only the properties listed for the detail level are taken from the match,
                    // even if the pattern captured more groups.
                    ICollection coll = GetPropertiesToSet(language, format, detail);

                    #region For each collection item
                    foreach (string key in coll)
                    {
                        // The captured parameter list is converted to language syntax only when it
                        // verifies and the format is UML; otherwise it is stored as typed.
                        if ("Params" == key)
                        {
                            #region "Params" is Hashset
                            string ps = m.Groups["params"].Value;
                            if (ParameterParserUtil.VerifyParameters(ps, language, format, false)
                                    && (ClassDgrMemberFormat.UML == format))
                            {
                                ps = ParameterParserUtil.ConvertFromUmlToLanguage(ps, language);
                            }

                            buff.Add("Params", ps);
                            #endregion
                        }
                        else
                        {
                            // All other properties go through AddPropertySet, which adds nothing
                            // for a flag or visibility whose group captured no text.
                            AddPropertySet(buff, m, key);
                        }
                    }
                    #endregion
                }
            }
            #endregion

            return buff;
        }

        /// <summary>
        /// Checks with a stack that parentheses and square brackets nest correctly, ignoring all
        /// other characters; null gives false and empty gives true. f(a[b]) is true, f(a]) fails
        /// when ']' pops '(', and a) fails because the empty stack yields a space instead of '('.
        /// </summary>
        private bool IsBalanced(string str)
        {
            bool result = false;

            if (str != null)
            {
                result = true;
                char[] arr = str.ToCharArray();
                System.Collections.Stack stack = new System.Collections.Stack();
                for (int i = 0; i < arr.Length; ++i)
                {
                    char ch = arr[i];
                    if (ch == '(' || ch == '[')
                    {
                        stack.Push(ch);
                        continue;
                    }

                    if (ch == ')')
                    {
                        char pch = (stack.Count > 0 ? (char)stack.Pop() : ' ');
                        if (pch != '(')
                        {
                            result = false;
                            break;
                        }
                        continue;
                    }

                    if (ch == ']')
                    {
                        char pch = (stack.Count > 0 ? (char)stack.Pop() : ' ');
                        if (pch != '[')
                        {
                            result = false;
                            break;
                        }
                    }
                }

                // Openers left on the stack, as in f(a, make the result false.
                result = result && stack.Count == 0;
            }

            return result;
        }

        // gets a visility value from the match
        private string getVisibility(Match match)
        {
            // Maps the visibility group that captured text to its C# keyword, for VB input too, so
            // friend becomes internal. protected_internal is tested before protected so the
            // combined group wins. Returns null when no visibility was written.
            string retVal = null;

            // verify a visibility
            if (match.Groups["visibility_public"].Value.Length > 0)
            {
                retVal = "public";
            }
            else if (match.Groups["visibility_protected_internal"].Value.Length > 0)
            {
                retVal = "protected internal";
            }
            else if (match.Groups["visibility_protected"].Value.Length > 0)
            {
                retVal = "protected";
            }
            else if (match.Groups["visibility_internal"].Value.Length > 0)
            {
                retVal = "internal";
            }
            else if (match.Groups["visibility_private"].Value.Length > 0)
            {
                retVal = "private";
            }

            return retVal;
        }

        private bool existsProperty(Match match, string propName)
        {
            bool retVal = false;

            // Looks up the group for the property. A property missing from groupNames, or a group
            // that captured nothing, gives false.
            string matchName = groupNames[propName] as string;

            if (matchName != null)
            {
                retVal = match.Groups[matchName].Value.Length > 0;
            }

            return retVal;
        }

        // maps property names in regExp with real properties and adds a pair to map
        protected void AddPropertySet(Hashtable map, Match match, string propertyName)
        {
            // Visibility and flag properties are added only when present in the text, so leaving
            // them out never clears an existing value, and flags are stored as bool.TrueString.
            // Name, type and initial value are always added, as an empty string when their group
            // captured nothing.
            if ("Visibility" == propertyName)
            {
                string vis = getVisibility(match);
                if (vis != null)
                {
                    map.Add(propertyName, vis);
                }
            }
            else if ("$name" == propertyName)
            {
                map.Add(propertyName, match.Groups["name"].Value);
            }
            else if ("ReturnTypeName" == propertyName)
            {
                map.Add(propertyName, match.Groups["type"].Value);
            }
            else if ("TypeName" == propertyName)
            {
                map.Add(propertyName, match.Groups["type"].Value);
            }
            else if ("InitialValue" == propertyName)
            {
                map.Add(propertyName, match.Groups["initial"].Value);
            }
            else if (existsProperty(match, propertyName))
            {
                map.Add(propertyName, bool.TrueString);
            }
        }

        /// <summary>
        /// Editor adapter that ties an InnerMemberShape to its viewmap. The base receives null as
        /// its second argument.
        /// </summary>
        protected class ShapeInplace : PropertyShapeInplace
        {
            private InplaceViewmap viewmap;

            public ShapeInplace(InnerMemberShape shape, InplaceViewmap inplaceViewMap)
                : base(shape, null)
            {
                viewmap = inplaceViewMap;
            }

            public override void OnEditFinished(string newValue)
            {
                // Skips parsing when the new text equals the current non-empty shape text, so an
                // edit left unchanged creates no command.
                string oldval = Text;
                if (oldval == null || oldval.Length == 0 || !oldval.Equals(newValue))
                {
                    viewmap.parseDisplayString(newValue, Reference, getOptions());
                }
            }

            /// <summary>
            /// Reads the text from the InnerMemberShape, so Shape must be one; the cast throws
            /// otherwise.
            /// </summary>
            public override string Text
            {
                get
                {
                    return ((InnerMemberShape)Shape).Text;
                }
            }
        }

        /// <summary>
        /// Applies a property map to the referenced entity as one undoable command in the diagram's
        /// undo context. The map is kept by reference.
        /// </summary>
        private class PropertySetCommand : IUndoableCommand
        {
            private Entity entity;
            private Hashtable parameters;
            private IUndoContext[] undoContexts;
            private string description;

            public PropertySetCommand(Reference reference, Hashtable parameters)
            {
                entity = reference.getEntity();
                this.parameters = parameters;
                // The description comes from the caller's resources, while the error texts in
                // parseDisplayString use the core resources.
                description = ResManager.CallerResourceProvider().GetString("InplaceEdit.Command.Description");
                undoContexts = new IUndoContext[] {UndoContext.CreateContextForDiagram(
                    reference.getReferenceCollection())};
            }

            /// <summary>
            /// Gets an undo/redo description of the command
            /// </summary>
            public string Description
            {
                get { return description; }
            }

            /// <summary>
            /// Gets the object that keeps a list of commands and allows for undo/redo
            /// </summary>
            public IUndoContext[] GetUndoContexts()
            {
                return undoContexts;
            }

            /// <summary>
            /// Applies each entry in Hashtable order, with the same Alias redirect and interface
            /// visibility rule as the checks in parseDisplayString.
            /// </summary>
            public void Execute()
            {
                string key;
                string val;

                IDictionaryEnumerator propsEnum = parameters.GetEnumerator();
                while (propsEnum.MoveNext())
                {
                    key = propsEnum.Key as string;
                    val = propsEnum.Value as string;

                    if ("$name" == key)
                    {
                        // if Alias is set then the name is shown in Alias property
                        string tmp = entity.getPropertyValue("Alias");
                        if (tmp != null && tmp.Length > 0)
                        {
                            setPropValue("Alias", val);
                        }
                        else
                        {
                            setPropValue("$name", val);
                        }
                    }
                    else if ("Visibility" == key)
                    {
                        // in interface visibility cannot be set
                        Element parent = entity.getParent();
                        if ("Interface" != parent.getUniqueName().getMetaclass())
                        {
                            setPropValue(key, val);
                        }
                    }
                    else
                    {
                        setPropValue(key, val);
                    }
                }
            }

            /// <summary>
            /// When the entity refuses a value, an error is shown only if that value differs from
            /// the current one, and only this entry is skipped, since Execute's loop goes on.
            /// Allowed values are written only when they change.
            /// </summary>
            private void setPropValue(string key, string value)
            {
                string propscurvalue = entity.getPropertyValue(key);
                if (!entity.canSetPropertyValue(key, value))
                {
                    if (propscurvalue == null || (propscurvalue != null && !propscurvalue.Equals(value)))
                    {
                        InplaceUtils.showErrorSettingPropValueBox(entity, key, value);
                        return;
                    }
                }
                else
                {
                    if (propscurvalue == null || !propscurvalue.Equals(value))
                    {
                        entity.setPropertyValue(key, value);
                    }
                }
            }
        }
    }
}
