/*
 * Runs one full generation pass: the model traversal executes as a command inside an optimizer
 * session opened under GENDOC_PROCESS_ID, images follow if requested, and the session closes in
 * finally. The XSL transformation, the viewer launch and the final step each run only while the
 * generator reports no interruption.
 */
using System;
using Elrevia.Together.OpenAPI3.Commands;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.InternalAPI.Diagnostics;


namespace Elrevia.Together.GenDoc
{
	public partial class GenDocDialog
	{
		internal class DocCommand
		{
			DocGenerator generator;
			GenDocOptioner myOptioner;

			public DocCommand( GenDocOptioner optioner, GenDocTracer tracer)
			{
				generator = new DocGenerator( optioner, tracer);
				myOptioner = optioner;
			}
			public void execute()
			{
				IModelResourceOptimizer optimizer = ModelAccess.getInstance().getOptimizer();
				optimizer.Start( GenDocDialog.GENDOC_PROCESS_ID);

				try
				{
					CommandProcessorAccess.CommandProcessor.ExecuteCommand( new Command( 
						new CommandHandler( TraverseModel)));
					 
					if (!generator.interrupted() && myOptioner.GenerateImages)
					{
						generator.GenerateImages();
					}
				}
				finally
				{
					// Always runs, even when traversal throws, so every Start is paired with a
					// Finish.
					optimizer.Finish( GenDocDialog.GENDOC_PROCESS_ID);
				}
				if ( ! generator.interrupted() )
				{
					generator.doXslTransformation();

				}
				if ( ! generator.interrupted() && myOptioner.LaunchViewer)
				{
					generator.LaunchViewer();
				}

				if ( ! generator.interrupted() )
				{
					generator.Finish();
				}
			}
				
			public void TraverseModel(Object[] data)
			{
				generator.GenerateDocumnetation();
			}
		}
	}
}
