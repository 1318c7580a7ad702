/*
 * Writes the navigation applet files into the output folder. The applet jar and the tree's plus
 * and minus images come from resources embedded in this assembly, and a ModelTreeWriter then
 * generates model-tree/model.tree. A progress line goes to the tracer before each step.
 */
using System.Resources;
using System.Reflection;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;

using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMLExport;

namespace Elrevia.Together.GenDoc.Navigation
{
	public class NavigationBuilder
	{
      private ResourceManager myImageResourceManager;
      
      private ResourceManager myAppletResourceManager;

      private Entity myRootObject;

      private GenDocTracer myTracer;

			private ExportListener myListener;

      
      
      public NavigationBuilder(Entity root, GenDocTracer tracer, ExportListener listener)
	   {
         this.myRootObject = root;
         this.myTracer = tracer;
				this.myListener = listener;

				this.myImageResourceManager = new ResourceManager("Elrevia.Together.GenDoc.Navigation.Images",Assembly.GetExecutingAssembly());
         this.myAppletResourceManager = new ResourceManager("Elrevia.Together.GenDoc.Navigation.Navigation",Assembly.GetExecutingAssembly());
		}
      

		
			//naigation builder
		public void createNavigationApplet(GenDocOptioner optioner,bool recurseSubpackages, Entity diagramEntity)
		{
         
			Image plusImage = (Image)myImageResourceManager.GetObject("plus");
			Image minusImage = (Image)myImageResourceManager.GetObject("minus");
						          			
			// The jar is stored as a byte-array resource and copied verbatim; FileMode.Create
			// overwrites an existing navigation.jar.
			byte[] appletJar = (byte[])myAppletResourceManager.GetObject("navigation");
			
			string outputFolder = GenDocOptioner.GetOutputFolder();

			//generate the jar
            this.myTracer.traceTabbedKey("create_navigation_jar");
			this.myTracer.traceString("\t"+outputFolder + "\\navigation.jar\n");
			FileStream jarfile = new FileStream(outputFolder + "\\navigation.jar", FileMode.Create,FileAccess.Write,FileShare.Read);
			try
			{
				jarfile.Write(appletJar,0,appletJar.GetLength(0));
			}
			finally
			{
				jarfile.Close();
			}

			//the tree images are still in css and images directories
			//generate model tree
			outputFolder+="\\model-tree";

			// The model-tree folder has to exist before the images are saved and before
			// ModelTreeWriter opens model.tree inside it; CreateDirectory does nothing if the
			// folder is already there.
			DirectoryInfo dir = Directory.CreateDirectory(outputFolder);
			if(!dir.Exists)
			{
				dir.Create();
			}
			// The expand and collapse images are saved as true.gif and false.gif.
			using (FileStream plusFile = new FileStream(outputFolder + "\\true.gif", FileMode.Create))
				plusImage.Save(plusFile,ImageFormat.Gif);
			using (FileStream minusFile = new FileStream(outputFolder + "\\false.gif", FileMode.Create))
				minusImage.Save(minusFile,ImageFormat.Gif);

			this.myTracer.traceTabbedKey("generating_model_tree");
			ModelTreeWriter treewriter = new ModelTreeWriter(optioner, this.myRootObject, this.myListener);
			treewriter.generateContents(recurseSubpackages, diagramEntity);
			this.myTracer.traceTabbedKey("done");
		}
	}
}
