/*
 * Base for audit rules. A rule is built with its group bits and then, before any other use,
 * receives its model, descriptor, severity, report manager, language mask and code inspector
 * through setContext. Reports go through the message overloads, which turn a tree node into a
 * position and forward everything to the report manager with this rule as sender; the message that
 * comes back can then carry automatic fixes. Message and fix names come from the subclass's
 * messages bundle, and getFSA lets a rule ask for automata, none by default.
 */
using System;
namespace com.elrevia.velbero.core.audit
{
    /// <summary> 
    /// Code audit rule. This object must be overriden by any code audit rule.
    /// </summary>
    public abstract class AuditRule : com.elrevia.velbero.apt.AptAnalyzer
    {
        /// <summary>
        /// Group values are single bits, so one rule can be given several groups at once.
        /// </summary>
        public const int STATEMENT_GRP = 1;
        public const int EXPRESSION_GRP = 2;
        public const int DECLARATION_GRP = 4;
        /// <summary>
        /// ALL_GRP is 1 | 2 | 4 = 7, covering all three groups; DATAFLOW_REQ, 4096 = 2^12, sits far
        /// above these bits and can be or-ed with a group without clashing.
        /// </summary>
        public const int ALL_GRP = 7;
        /// <summary> 
        /// Indicates that rule can work only on correct expressions. Expression is correct, when
        /// it compiles correctly, has compile time constant and it has no <code>null</code> deref.
        /// </summary>
        public const int DATAFLOW_REQ = 4096;

        /// <summary> 
        /// Empty list of FSAs.
        /// </summary>
        public static readonly com.elrevia.velbero.dataflow.fsa.FSA[] EMPTY_FSA_LIST = new com.elrevia.velbero.dataflow.fsa.FSA[]{};

        /// <summary> 
        /// Analyzer descriptor.
        /// </summary>
        private IAnalyzerDescriptor analyzer;
        /// <summary> 
        /// Default severity.
        /// </summary>
        private int severity;
        /// <summary> 
        /// Rule group.
        /// </summary>
        private int group;
        /// <summary> 
        /// Report manager.
        /// </summary>
        private IReportManager logger;

        /// <summary> 
        /// Model visited by this audit rule.
        /// </summary>
        private com.elrevia.velbero.apt.AptModel model;
        /// <summary> 
        /// Languages in which this analyzer will visit files.
        /// </summary>
        private int languages;
        /// <summary> 
        /// Code inspector.
        /// </summary>
        private ICodeInspector inspector;

        /// <summary> 
        /// Return messages bundle.
        /// </summary>
        /// <returns>Messages bundle used by actual analyzer.</returns>
        public abstract IMessagesBundle getMessagesBundle();

        /// <summary> 
        /// Push new context.
        /// </summary>
        /// <param name="context"></param>
        public virtual void pushContext(com.elrevia.velbero.apt.AptVisitorContext context)
        {
            // inspector is set only by setContext, so calling this earlier dereferences null and
            // throws NullReferenceException.
            inspector.pushContext(context);
        }

        /// <summary> 
        ///  @see #setContext().
        /// </summary>
        /// <returns></returns>
        public override int getSupportedLanguages()
        {
            // Returns the mask stored by setContext instead of the base visitor's fixed 55; before
            // setContext it is 0, which matches no language.
            return this.languages;
        }

        /// <summary> 
        /// Return message associated with given key.
        /// </summary>
        /// <param name="id">Message key.</param>
        /// <returns>Message string.</returns>
        public virtual string getMessageString(string id)
        {
            // getMessagesBundle is called on every lookup, so the subclass decides whether the
            // bundle is cached.
            return this.getMessagesBundle().getString(id);
        }

        public virtual string getAutoFixName(IAuditMessage m)
        {
            // The key uses the analyzer of the message, not this rule's descriptor: an id of ABC
            // gives the key AuditABC.Autofix.
            return this.getMessagesBundle().getString(new System.Text.StringBuilder().Append("Audit").Append(m.getAnalyzer().getId()).Append(".Autofix").ToString());
        }

        public virtual string getAutoFixName(IAuditMessage m, int fixNo)
        {
            // Numbered variant for messages with several fixes: id ABC and fixNo 2 give
            // AuditABC.Autofix.2, with a dot before the number.
            return this.getMessagesBundle().getString(new System.Text.StringBuilder().Append("Audit").Append(m.getAnalyzer().getId()).Append(".Autofix.").Append(fixNo).ToString());
        }

        /// <summary> 
        /// Create a new rule for given rule group.
        /// </summary>
        /// <param name="group">Group for which this rule will be applicable.</param>
        public AuditRule(int group)
        {
            // Only the group is set here; model, descriptor, logger, inspector and languages stay
            // null or 0 until setContext runs.
            this.group = group;
        }

        /// <summary> 
        /// Obtain a model of analyzed source code. This methods can not be called
        /// before <see cref="setContext"/> was called and returns non-<code>null</code>
        /// value after all executions of <see cref="setContext"/>. Otherwise return value
        /// can be <code>null</code>.
        /// </summary>
        /// <returns>Model for analyzed source code.</returns>
        public virtual com.elrevia.velbero.apt.AptModel getModel()
        {
            return this.model;
        }

        /// <summary> 
        /// Initialize this object by given parameters. This method should be called
        /// before use of this object. It initialize class members. As <code>model</code>
        /// different instances from AST tree can be supplied.
        /// </summary>
        /// <param name="model">A model for analyzed source code. There can be no one model,
        /// only one specific file, type declaration or all files in color analyzed.</param>
        /// <param name="analyzer">Analyzer descriptor.</param>
        /// <param name="severity">Message severity.</param>
        /// <param name="logger">Message logger.</param>
        /// <param name="languages">Languages in which this analyzer will visit files.</param>
        /// <param name="inspector">Code inspector.</param>
        public virtual void setContext(com.elrevia.velbero.apt.AptModel model, IAnalyzerDescriptor analyzer, int severity, IReportManager logger, int languages, ICodeInspector inspector)
        {
            // Every field is overwritten on each call, so one rule instance can be pointed at
            // another model; the group from the constructor is left as it is.
            this.model = model;
            this.analyzer = analyzer;
            this.severity = severity;
            this.logger = logger;
            this.languages = languages;
            this.inspector = inspector;
        }

        /// <summary>
        /// Empty hook; a rule that reads parameters overrides it.
        /// </summary>
        public virtual void setParameters(IParameterRegistry registry)
        {
        }

        public virtual IAnalyzerDescriptor getAnalyzer()
        {
            return this.analyzer;
        }

        /// <summary> 
        /// Return message severity.
        /// </summary>
        /// <returns>Message severity.</returns>
        public virtual int getSeverity()
        {
            return this.severity;
        }

        /// <summary> 
        /// Return rule group.
        /// </summary>
        /// <returns>Rule group.</returns>
        public virtual int getGroup()
        {
            return this.group;
        }

        /// <summary> 
        /// Return description of execution point.
        /// </summary>
        /// <returns>Object execution point.</returns>
        private com.elrevia.velbero.apt.AptPosition convertPosition(com.elrevia.velbero.apt.AptObject element)
        {
            // Classes and methods are pinned to sub-position (0, 0) of their position rather than
            // the full position; every other node uses its own position. element must not be null,
            // since the fallback calls getPosition on it.
            if ((element is com.elrevia.velbero.apt.AptClass) || (element is com.elrevia.velbero.apt.AptMethod))
            {
                return element.getPosition().getSubposition(0, 0);
            }
            return element.getPosition();
        }

        public virtual IAuditMessage message(com.elrevia.velbero.apt.AptObject element, string msg, object[] values)
        {
            // Converts the node first, then uses the top-level position overload.
            return message(this.convertPosition(element), msg, values);
        }

        public virtual IAuditMessage message(com.elrevia.velbero.apt.AptObject element, string msg, object value)
        {
            // Wraps the single value in a one-element array, matching the array overloads.
            return message(this.convertPosition(element), msg, new object[]{value});
        }

        public virtual IAuditMessage message(IAuditMessage parentMessage, com.elrevia.velbero.apt.AptObject element, string msg, object[] values)
        {
            return message(parentMessage, this.convertPosition(element), msg, values);
        }

        public virtual IAuditMessage message(com.elrevia.velbero.apt.AptPosition pos, string msg, object[] values)
        {
            // Top-level report: no parent and false as the final flag. The message returned by the
            // report manager is passed back, for example to RefactoringAutofixFactory, which adds
            // fixes to it.
            return this.logger.message(this, null, pos, msg, values, false);
        }

        public virtual IAuditMessage message(IAuditMessage parentMessage, com.elrevia.velbero.apt.AptPosition pos, string msg, object[] values)
        {
            // Child report: the parent message is passed along and the final flag is true, the
            // only difference from the top-level overload.
            return this.logger.message(this, parentMessage, pos, msg, values, true);
        }

        /// <summary> 
        /// Returns Fsa to use for AuditRule.
        /// </summary>
        /// <returns>FSA required by this rule.</returns>
        public virtual com.elrevia.velbero.dataflow.fsa.FSA[] getFSA()
        {
            // Shares one empty static array across all rules instead of allocating on each call; a
            // rule that needs automata overrides this.
            return EMPTY_FSA_LIST;
        }
    }
}
