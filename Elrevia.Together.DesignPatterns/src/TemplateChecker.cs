/*
 * Checks every statement of the context's templet in index order with a StatementChecker, stopping
 * at the first failure and returning false.
 */
using Elrevia.Together.DesignPatterns.Core.Templet.Compiler;

internal class TemplateChecker {
    private CompileContext context;
    private Template2 template;

    public TemplateChecker(CompileContext objContext) {
        context = objContext;
        // The as cast leaves template null for a templet that is not a Template2.
        template = objContext.Templet as Template2;
    }

    public bool CheckStatements() {

        bool bSuccess = true;

        for (int i = 0; i < template.StatementCount; i++) {

            Statement objStatement = template.getStatement(i) as Statement;
            if (!CheckStatement(objStatement)) {
                bSuccess = false;
                break;
            }
        }

        return (bSuccess);
    }

    private bool CheckStatement(Statement objStatement) {

        bool bSuccess = true;

        StatementChecker objParser = new StatementChecker(objStatement);
        bSuccess = objParser.Check();

        return (bSuccess);
    }

    internal void ReportError(string sMessage, string sLocation, string sDetail) {
        // Passes the fixed level 1, and the location and detail unchanged, to the compile context.
        context.AddMessage(1, sMessage, sLocation, sDetail);
    }

}
