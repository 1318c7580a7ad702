/*
 * Checks documentation comments on a class, its fields and its non-initializer methods, each kind
 * only for declarations whose visibility falls within a scope chosen by an enum parameter.
 * setParameters fills those scopes and the boolean switches; before it runs they hold 0 and false.
 * visitClass reports missing documentation comments and missing @author or @version tags. It then
 * passes each documented method's tags to comply, which checks the @return, @param and @throws
 * tags and the order of the last two.
 */
namespace com.elrevia.velbero.audit.plugin
{
    using System;
    using java.util;
    using com.elrevia.velbero.apt;
    using com.elrevia.velbero.core;
    using com.ms.vjsharp.lang;

    /// <summary>
    /// AuditPJDC: Javadoc comments should have a specific format.
    /// 
    /// Make sure all non-trivial classes, methods and attributes have
    /// good javadoc comments.  The parameters are used to configure the
    /// relative amount of javadoc comments required for each javadoc
    /// field.
    /// </summary>
    public class PJDC : AuditRule
    {
        /// <summary>
        /// These numbers are compared with AptCommentTag.getKind values, so they must agree with
        /// the kinds that comment tags report.
        /// </summary>
        private const int TAG_RETURN = 1;
        private const int TAG_THROWS = 2;
        private const int TAG_PARAM = 3;
        private const int TAG_AUTHOR = 4;
        private const int TAG_VERSION = 5;

        #region Fields

        private int m_typeparam;
        private int m_dupaparam;
        private int m_vercparam;
        private int m_fldparam;
        private int m_meparam;
        private bool m_paramparam;
        private bool m_orderparam;
        private bool m_throwsparam;
        private bool m_orderthrparam;
        private bool m_returnparam;

        #endregion Fields

        /// <summary>
        /// Initializes an instance of this class.
        /// </summary>
        public PJDC() : base(AuditRule.METHOD_UNIT)
        {
        }
        
        /// <summary>
        /// @see com.elrevia.velbero.core.Registerable#setParameters
        /// </summary>
        public override void setParameters(IParameterRegistry registry)
        {
            m_typeparam   = getEnumOrdinal(registry, "Class");
            m_dupaparam   = getEnumOrdinal(registry, "@author");
            m_vercparam   = getEnumOrdinal(registry, "@version");
            m_fldparam    = getEnumOrdinal(registry, "Attribute");
            m_meparam     = getEnumOrdinal(registry, "Operation");

            // Each switch defaults to true when the registry has no value for it.
            m_paramparam  = registry.getBooleanValue("@param", true);
            m_orderparam  = registry.getBooleanValue("ordered_param", true);
            m_throwsparam = registry.getBooleanValue("@throws", true);
            m_orderthrparam = registry.getBooleanValue("ordered_throws", true);
            m_returnparam = registry.getBooleanValue("@return", true);
        }

        private int getEnumOrdinal(IParameterRegistry registry, string name)
        {
            IEnumParameter par = (IEnumParameter) registry.getParameter(name, AuditRule.ENUM_TYPE);
            // An absent parameter yields 0, which comply maps to checking every declaration
            // regardless of visibility.
            return (par != null) ? par.getOrdinalValue() : 0;
        }
        
        /// <summary>
        /// @see AptVisitor#visitClass
        /// </summary>
        public override void visitClass(AptClass decl)
        {
            // A class outside the class scope is skipped entirely, so its fields and methods are
            // not checked either.
            if (! comply(decl, m_typeparam))
                return;
            
            AptComment c = decl.getComment(true);

            if (c == null || !c.isDocumentation())
                message(decl, "AuditPJDC.1", null);
            else
            {
                AptCommentTag[] tags = c.getTags();
                
                // @author and @version each have their own scope, so a class can need a doc
                // comment yet no @author tag.
                comply(decl, tags, "author", TAG_AUTHOR, m_dupaparam);
                comply(decl, tags, "version", TAG_VERSION, m_vercparam);
            }
            
            AptVariable[] fields = decl.getFields();
            
            // Fields need only a documentation comment; their tags are not examined.
            for (int i = 0; i < fields.Length; ++i)
                if (comply(fields[i], m_fldparam))
                {
                    c = fields[i].getComment(true);
                    if (c == null || !c.isDocumentation())
                        message(fields[i], "AuditPJDC.1", null);
                }
            
            AptMethod[] methods = decl.getExecutableFragments();

            for (int i = 0; i < methods.Length; ++i)
            {
                // Initializer fragments are excluded from every method check.
                if (methods[i].isInitializer())
                    continue;
                
                if (comply(methods[i], m_meparam))
                {
                    c = methods[i].getComment(true);
                    if (c == null || !c.isDocumentation())
                        message(methods[i], "AuditPJDC.1", null);
                    else
                        comply(methods[i], c.getTags());
                }
            }
        }

        /// <summary>
        /// comply
        /// </summary>
        private void comply(AptMethod meth, AptCommentTag[] tags)
        {
            // @return is required only for non-void methods, and scope 0 applies it to every such
            // method.
            if (m_returnparam)
                if (meth.getReturnType().getKind() != (int) AptKind.kVOID)
                    comply(meth, tags, "return", TAG_RETURN, 0);
            
            if (m_paramparam)
            {
                // index holds the tag position matched by the previous parameter; bordered turns
                // off after the first ordering report, so each method gets at most one
                // AuditPJDC.2.
                int index = -1;
                bool bordered = m_orderparam;

                AptVariable[] pars = meth.getParameters();
                
                for (int i = 0; i < pars.Length; ++i)
                {
                    int j = 0;
                    // A tag matches by prefix and the first match wins, so parameter id is also
                    // satisfied by a tag whose value begins with idx.
                    for (; j < tags.Length; ++j)
                        if (tags[j].getKind() == TAG_PARAM &&
                            StringImpl.startsWith(tags[j].getValue(), pars[i].getName()))
                        {
                            // Example: parameters (x, y) with tags [@param y, @param x] match x at
                            // 1, then y at 0; since 1 > 0, the report goes on the y tag.
                            if (bordered && index > j)
                            {
                                bordered = false;
                                message(tags[j].getPosition(), "AuditPJDC.2", null);
                            }

                            index = j;
                            break;
                        }
                    
                    // A parameter with no tag is reported and ends the parameter check, so later
                    // parameters of that method are not reported.
                    if (j == tags.Length)
                    {
                        message(meth, "AuditPJDC.3", new object[] { pars[i] } );
                        break;
                    }
                }
            }
            
            if (m_throwsparam)
            {
                int index = -1;
                bool bordered = m_orderthrparam;

                AptClass[] exceps = meth.getExceptions();
                
                // The walk is over the tags rather than the declared exceptions, so a tag naming
                // no declared exception draws no report.
                for (int i = 0; i < tags.Length; ++i)
                {
                    if (tags[i].getKind() == TAG_THROWS)
                    {
                        // The order test compares whole tag values, descriptions included, with
                        // the previous @throws tag; for example java.io.IOException after
                        // java.lang.Error triggers AuditPJDC.4, once per method.
                        if (bordered && index >= 0 &&
                            StringImpl.compareTo(tags[index].getValue(), tags[i].getValue()) > 0)
                        {
                            bordered = false;
                            message(tags[i].getPosition(), "AuditPJDC.4", null);
                        }

                        index = i;
                        // The first whitespace-separated token is the exception name; an empty tag
                        // value has already updated index but matches nothing.
                        StringTokenizer st = new StringTokenizer(tags[i].getValue());
                        String name;
                        if (st.hasMoreTokens())
                            name = st.nextToken();
                        else
                            continue;
                        
                        for (int k = 0; k < exceps.Length; ++k)
                        {
                            if (exceps[k] == null)
                                continue;
                            
                            // A matched exception is set to null, so each tag consumes at most one
                            // declared exception and a duplicate tag cannot match it again.
                            if (StringImpl.equals(exceps[k].getQualifiedName(), name))
                            {
                                exceps[k] = null;
                                break;
                            }

                            AptClass cls = exceps[k];

                            if (cls != null)
                            {
                                AptPackage pack = cls.getPackage();
                            
                                // For exceptions from the method's own package or java.lang, the
                                // tag name may also be the simple class name.
                                if (pack == meth.getPackage() ||
                                    StringImpl.equals(pack.getQualifiedName(), "java.lang"))
                                    if (StringImpl.equals(cls.getName(), name))
                                    {
                                        exceps[k] = null;
                                        break;
                                    }
                            }
                        }
                    }
                }
                
                // Declared exceptions still non-null had no matching tag, and each gets its own
                // AuditPJDC.5 report.
                for (int i = 0; i < exceps.Length; ++i)
                    if (exceps[i] != null)
                        message(meth, "AuditPJDC.5", new object[] { exceps[i] });
            }
        }

        private void comply(AptDeclaration decl, AptCommentTag[] tags, String tagname, int javatag, int param)
        {
            // Scope is checked first, so a required tag is demanded only from declarations within
            // its scope.
            if (!comply(decl, param))
                return;
            
            // Any tag of the requested kind satisfies the check; its text is not examined.
            for (int i = 0; i < tags.Length; ++i)
                if (tags[i].getKind() == javatag)
                    return;
            
            message(decl, "AuditPJDC.6", new object[] { tagname });
        }

        private bool comply(AptDeclaration decl, int param)
        {
            // Ordinals map to scopes: 0 checks everything, 1 non-private, 2 public or protected, 3
            // public only, and any other value nothing.
            switch (param)
            {
                case 0: 
                    return true;
                case 1:
                    return (decl.isPrivate()) ? false : true;
                case 2:
                    return decl.isPublic() || decl.isProtected();
                case 3:
                    return decl.isPublic();
                default:
                    return false;
            }
        }

        /// <summary>
        /// The JavadocTag class is a data structure that represents
        /// one of the javadoc comment headers.
        /// </summary>
        public class JavadocTag
        {
            /// <summary>
            /// Returns the name of this Javadoc Tag.
            /// </summary>
            public virtual String getTag()
            {
                return m_name;
            }
            
            /// <summary>
            /// Returns the text of this Javadoc Tag.
            /// </summary>
            public virtual String getArgument()
            {
                return m_text;
            }
            
            /// <summary>
            /// Constructs a JavaDoc tag object.
            /// <param name="tag">the textual name of the tag</param>
            /// </summary>
            public JavadocTag(String tag)
            {
                m_name = tag;
            }
            
            /// <summary>
            /// Set the text of the Javadoc tag.
            /// </summary>
            public virtual void setArgument(String value)
            {
                m_text = value;
            }
            
            private String m_name;
            /// <summary>
            /// m_text stays null until setArgument is called.
            /// </summary>
            private String m_text;
        }
    }
}
