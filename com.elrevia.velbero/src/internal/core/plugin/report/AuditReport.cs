/*
 * Defines the audit report, an XSL-based report that needs the Audit and DetectAudit analyzers,
 * applies no message filters and has no parameters of its own.
 */
namespace com.elrevia.velbero.@internal.core.plugin.report {
    public class AuditReport : com.elrevia.velbero.@internal.core.plugin.report.XSLReport {
        public override string name() {
            return "Audit report";
        }

        public override string description() {
            return "Performs audit reports";
        }

        public override string[] analyzersRequired() {
            // A new array is built on every call, so a caller that changes it does not affect
            // later calls.
            string[] analyzers = new string[2];
            analyzers[0] = "Audit";
            analyzers[1] = "DetectAudit";
            return analyzers;
        }

        public override com.elrevia.velbero.core.misc.report.IMessageFilter[] filtersRequired() {
            return new com.elrevia.velbero.core.misc.report.IMessageFilter[0];
        }

        public override com.elrevia.velbero.core.IParameterRegistry getParameterRegistry() {
            return null;
        }

        /// <summary>
        /// Sets the output and template file names inherited from XSLReport.
        /// </summary>
        public AuditReport() {
            this.outFileName = "out2.html";
            this.xslFileName = "audit.xsl";
        }
    }
}
