/*
 * Runs one documentation export for the selected element. It shows the options dialog and, only
 * when the result is OK, takes the optioner and tracer from the dialog, closes it and executes a
 * DocCommand with them.
 */
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model;
using System.Windows.Forms;


namespace Elrevia.Together.GenDoc
{
    public class GenerateDocumentation
    {
        private Entity myContextElement;

        public GenerateDocumentation(Entity selElement)
        {
            this.myContextElement = selElement;
        }

        public void run()
        {
            GenDocDialog dc = new GenDocDialog(this.myContextElement);
            // Any other dialog result, such as Cancel, ends the call without exporting.
            if (dc.ShowDialog() == DialogResult.OK)
            {
                //get the options 
                GenDocOptioner optioner = dc.optioner();
                GenDocTracer tracer = dc.tracer();

                // The optioner and tracer are already read from the dialog at this point, and only
                // they are passed to the command.
                dc.Close();

                GenDocDialog.DocCommand cmd = new GenDocDialog.DocCommand(optioner,tracer);
                cmd.execute();
            }
        }
    }
}
