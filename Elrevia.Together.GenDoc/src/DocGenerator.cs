/*
 * Builds HTML documentation for a model in several steps: it exports the model to an XML file,
 * optionally saves diagram images and builds a navigation applet, runs an XSL transformation with
 * parameters taken from the options, and can open the result in a browser. With the one-argument
 * constructor GenerateDocumnetation runs every step itself. With the two-argument constructor it
 * is staged: images, transformation, Finish and the viewer must then be called separately, the
 * wrapped stages running through RunStage. All steps share one progress indicator, which the
 * export callbacks also advance and which throws when the user cancels; any failure sets a flag
 * that interrupted returns.
 */
namespace Elrevia.Together.GenDoc
{
	using System;
	using System.Collections;
	using System.Diagnostics;
	using System.IO;
	using System.Windows.Forms;
	using System.Text;
	using System.Xml;
	using System.Xml.XPath;
	using System.Xml.Xsl;

	using Elrevia.Together.XMLExport;

	using Elrevia.Together.GenDoc.Xml;
	using Elrevia.Together.GenDoc.Util;
	using Elrevia.Together.GenDoc.Navigation;
	using Elrevia.Together.GenDoc.DiagramDrawing;

	using Elrevia.Together.OpenAPI3.Model.Elements;
	using Elrevia.Together.OpenAPI3.Model.Enums;
	using Elrevia.Together.OpenAPI3.Config;
	using Elrevia.Together.OpenAPI3.IDECore;
	using Elrevia.Together.OpenAPI3.IDECore.Progress;
	using Elrevia.Together.OpenAPI3.ServiceProvider;

	using Elrevia.Together.InternalAPI.IDEInterop;

	
	/// <summary>
	/// Implements ExportListener and passes itself to the model export, the diagram saver, the
	/// navigation builder and the XML writer, so they can report through its callbacks and
	/// progress.
	/// </summary>
	public class DocGenerator : ExportListener
	{
		/// <summary>
		/// Null until the first progress report creates it; stopProgress sets it back to null, so
		/// the next report starts a fresh indicator.
		/// </summary>
		protected IIdeProgress progress = null;

		public const int PROGRESS_TOTAL = 100;
		
		GenDocOptioner goptioner = null;
		/// <summary>
		/// Static prefix for the progress labels shown by exportEntity and exportMessage; each
		/// phase replaces it with its own translated text, and every instance shares it.
		/// </summary>
		static String message = null;
		GenDocTracer tracer = null;
		/// <summary>
		/// True only through the two-argument constructor; it keeps GenerateDocumnetation from
		/// saving images, transforming, finishing and opening the viewer.
		/// </summary>
		bool staged;
		/// <summary>
		/// Set by every catch block and never cleared here, so it stays true once any step has
		/// failed.
		/// </summary>
		bool failed;
		Entity root;
		/// <summary>
		/// Set only in diagram-only scope, where it holds the selected diagram while root moves to
		/// the diagram's parent.
		/// </summary>
		Entity diagram;
		/// <summary>
		/// True for the ALL and PACKAGE_AND_SUBPACKAGES scopes and passed on to the image saver and
		/// the navigation builder.
		/// </summary>
		bool generateURFileArtifacts;
		/// <summary>
		/// Path of the exported model XML; Transform reads it, so GenerateDocumnetation must run
		/// before the transformation stage.
		/// </summary>
		String xmloutput;

		public DocGenerator(GenDocOptioner optioner)
		{
			goptioner = optioner;

			tracer = new GenDocTracer();
		}

		public DocGenerator(GenDocOptioner optioner, GenDocTracer tracer)
		{
			goptioner = optioner;
			this.tracer = tracer;
			staged = true;
		}

		public void GenerateDocumnetation()
		{
			root = goptioner.GetRootObject();

			IncrementAndReportProgress(tracer.traceKeyAndReturn("start_documentation"));

			message = tracer.getByKey("export");
			
			generateURFileArtifacts = false;

			if (goptioner.GenerationScope == GenDocOptioner.ALL
				|| goptioner.GenerationScope == GenDocOptioner.PACKAGE_AND_SUBPACKAGES)
			{
				generateURFileArtifacts = true;
			}
		
			diagram = null;

			// In diagram-only scope the diagram is kept as a filter and generation starts from its
			// parent.
			if (goptioner.GenerationScope == GenDocOptioner.ONLY_DIAGRAM)
			{
				diagram = root;
				root = diagram.getParent();
			}
			
			try 
			{
				// CreateDirectory returns the folder even when it already exists, so normally
				// Exists is true and the old output is deleted recursively and recreated; if
				// deletion throws, the error is only traced and generation goes on with whatever
				// is left.
				DirectoryInfo outputDir = Directory.CreateDirectory(GenDocOptioner.GetOutputFolder());

				if (outputDir.Exists)
				{
					try
					{
						outputDir.Delete(true);
						outputDir.Create();									
					}
					catch (Exception e)
					{
						tracer.traceString(e.Message);
					}
				}
				else
				{
					outputDir.Create();					
				}

				// The export receives this object as listener, so its callbacks advance progress
				// with the "export" prefix set above.
				xmloutput = goptioner.GetModelXmlFile(this);
				
				// In staged mode the caller saves images later through GenerateImages.
				if (!staged && goptioner.GenerateImages)
				{
					SaveImages();
				}

				if (goptioner.Navigation)
				{
					IncrementAndReportProgress(tracer.traceKeyAndReturn("creating_navigation_applet"));
					
					CreateNavigation(tracer, generateURFileArtifacts, diagram);
				}

				if (!staged)
				{
					Transform();

					Finish();

					if (goptioner.LaunchViewer)
					{
						OpenViewer();
					}
				}
			}
			catch (XsltException e)
			{
				// Both catch blocks do the same thing: mark the run as failed, show the cancel
				// state and trace the message, so no exception leaves this method.
				failed = true;

				CancelProgress();

				tracer.traceError(e.Message);
			}
			catch(Exception e)
			{
				failed = true;

				CancelProgress();

				tracer.traceError(e.Message);
			}
		}

		public bool interrupted()
		{
			return failed;
		}

		public void GenerateImages()
		{
			RunStage(new System.Threading.ThreadStart(SaveImages));
		}

		public void doXslTransformation()
		{
			RunStage(new System.Threading.ThreadStart(Transform));
		}

		public void LaunchViewer()
		{
			RunStage(new System.Threading.ThreadStart(OpenViewer));
		}

		public void Finish()
		{
			tracer.traceKey("finish_documentation");

			stopProgress();
		}

		/// <summary>
		/// Turns any exception from a stage into the failed flag, a cancelled progress state and a
		/// traced error, so staged callers check interrupted instead of catching.
		/// </summary>
		void RunStage(System.Threading.ThreadStart stage)
		{
			try
			{
				stage();
			}
			catch(Exception e)
			{
				failed = true;

				CancelProgress();

				tracer.traceError(e.Message);
			}
		}

		void SaveImages()
		{
			message = tracer.traceKeyAndReturn("saving_diagram_images");
			
			DiagramSaver dsaver = new DiagramSaver(root, GenDocOptioner.GetOutputFolder(), goptioner, tracer, this);

			dsaver.SaveDiagramImages(generateURFileArtifacts, diagram);

			tracer.traceTabbedKey("done");
		}

		void Transform()
		{
			FileStream fs = null;
			try
			{
				IncrementAndReportProgress(tracer.traceKeyAndReturn("starting_xsl_transformations"));

				tracer.traceTabbedKey("export_model");

				tracer.traceTabbedKey("time_consuming");

				// The whole model file is loaded into memory before transforming.
				XmlDocument xmldoc = new XmlDocument();
				xmldoc.Load(xmloutput);
				tracer.traceTabbedKey("done");

				
				XmlElement docelem  = xmldoc.DocumentElement;
				XPathNavigator xmlnavigator = docelem.CreateNavigator();

				XslTransform transform = new XslTransform();

				// new Uri throws for a relative path, so the stylesheet location must be absolute;
				// the resolver built from it is passed to both Load and Transform.
				Uri baseUri	= new Uri(goptioner.XSLTransformation);
				CustomXmlResolver xresolver = new CustomXmlResolver(baseUri);

				string xslurl = goptioner.XSLTransformation;

				XmlTextReader xsltextreader = new XmlTextReader(xslurl);
				XmlValidatingReader xslvalidator = new XmlValidatingReader(xsltextreader);

				// The stylesheet is read without DTD or schema validation.
				xslvalidator.ValidationType = ValidationType.None;
			
				transform.Load(xslvalidator, xresolver, this.GetType().Assembly.Evidence);

				// This changes the current directory of the whole process, so relative paths used
				// during the transformation resolve inside the output folder.
				Directory.SetCurrentDirectory(GenDocOptioner.GetOutputFolder());

				// A custom stylesheet, if one is configured and exists, is copied into the output
				// as stylesheet.css, overwriting any earlier copy.
				if (goptioner.CSSPath != null && File.Exists(goptioner.CSSPath))
				{
					File.Copy(goptioner.CSSPath, GenDocOptioner.GetOutputFolder() + "\\stylesheet.css", true);
				}
				
				// Receives the main output of the transformation; the finally block closes it even
				// when the transformation throws.
				fs = new FileStream(GenDocOptioner.GetOutputFolder() +  @"\gendoc.gdc",
					FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);

				message = tracer.getByKey("starting_xsl_transformations");

				MultiXmlTextWriter mxwriter = new MultiXmlTextWriter(fs, System.Text.Encoding.Default, this);

				mxwriter.Formatting = Formatting.Indented;
				
				String outdir = GenDocOptioner.GetOutputFolder();

				outdir = StringUtility.processBackSlashes(outdir);
				
				IncrementAndReportProgress(tracer.traceKeyAndReturn("setting_params"));

				XsltArgumentList arguments = new XsltArgumentList();

				arguments.AddParam("outdir", "", outdir);

				// Each added parameter is followed by IncrementProgress, which advances the bar
				// and checks for cancellation.
				IncrementProgress();
				
				if (goptioner.GenerateIndex)
				{
					// The options' root object is used here, which in diagram-only scope is the
					// diagram itself rather than the field root.
					string literalIndex = GetLiteralIndex(goptioner.GetRootObject());
					arguments.AddParam("literals", "", literalIndex);
					IncrementProgress();
				}

				// For example, culture "es" looks for messages.es.xml in the translations
				// directory; if that file is missing, no lang parameter is passed.
				string language = System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
				String literalsPath = PluginConfigAccess.getInstance().getDirectory(PluginConfigDirectory.TRANSLATIONS) ;
				String fileName = literalsPath + "\\" + "messages" + "." + language + ".xml";

				if (File.Exists(fileName))
				{
					arguments.AddParam("lang", "", language);
					IncrementProgress();
				}
				
				arguments.AddParam("root_element_name_param", "", ((PropertyMap)goptioner.GetRootObject()).getPropertyValue("$name"));

				// ONLY_DIAGRAM maps to "diagram", the two package scopes map to "package", and any
				// other scope maps to "all".
				switch (goptioner.GenerationScope)
				{
					case GenDocOptioner.ONLY_DIAGRAM:
					{
						arguments.AddParam("scope_param", "", "diagram");
						break;
					}
					case GenDocOptioner.PACKAGE_AND_SUBPACKAGES:
					case GenDocOptioner.FIRST_LEVEL_PACKAGES:
					{
						arguments.AddParam("scope_param", "", "package");
						break;
					}
					default:
					{
						arguments.AddParam("scope_param", "", "all");
						break;
					}
				}

				IncrementProgress();
				arguments.AddParam("navigation", "", goptioner.Navigation);
				IncrementProgress();
				arguments.AddParam("images", "", goptioner.GenerateImages);
				IncrementProgress();
                arguments.AddParam("help_param", "", goptioner.GenerateHelp);
                IncrementProgress();
                arguments.AddParam("index_param", "", goptioner.GenerateIndex);
                IncrementProgress();

                arguments.AddParam("navbar_param", "", goptioner.GenerateNavbar);
                IncrementProgress();
                arguments.AddParam("tree_param", "", goptioner.GenerateTree);
                IncrementProgress();
                arguments.AddParam("use_param", "", goptioner.GenerateUse);
                IncrementProgress();
                arguments.AddParam("split_param", "", goptioner.SplitIndex);
                IncrementProgress();

                arguments.AddParam("bottom_param", "", goptioner.Bottom);
                IncrementProgress();
                arguments.AddParam("doctitle_param", "", goptioner.DocTitle);
                IncrementProgress();
                arguments.AddParam("footer_param", "", goptioner.Footer);
                IncrementProgress();
                arguments.AddParam("header_param", "", goptioner.Header);
                IncrementProgress();
                arguments.AddParam("title_param", "", goptioner.WindowTitle);
                IncrementProgress();

                tracer.traceTabbedKey("transform");

                tracer.traceTabbedKey("time_consuming");

                transform.Transform(xmlnavigator, arguments, mxwriter, xresolver);
 
				tracer.traceTabbedKey("done");
			}
			finally
			{
				if(fs != null)
					fs.Close();
			}
		}

		void OpenViewer()
		{
			// Internally the browser is asked for index.html; otherwise the file path is started
			// as a process, which the .NET Framework opens through the shell with the program
			// associated with .html files.
			String outdir = StringUtility.processBackSlashes(GenDocOptioner.GetOutputFolder());
			if (goptioner.InternalBrowser) 
			{
				// lanzar el navegador interno
				IIdeService ideService = ServiceProvider.Instance.GetService(typeof(IIdeService)) as IIdeService;
				ideService.OpenURLInInternalBrowser(outdir + "\\index.html");                        
			} 
			else 
			{                      
				// lanzar el navegador externo
				Process process = new Process();
				process.StartInfo.FileName = outdir + "\\index.html";
				process.StartInfo.WindowStyle = ProcessWindowStyle.Maximized;
				process.Start();
			}
		}

		/// <summary>
		/// Public so collaborators can stop a long export: when the user has asked to cancel, it
		/// shows the cancel state and throws.
		/// </summary>
		public void checkCanceled()
		{
			if (progress != null && progress.CancelRequested)
			{
				CancelProgress();
				throw new Exception("Export canceled.");
			}
		}


		/// <summary>
		/// Returns the distinct first characters of all names in the tree, sorted by code, each
		/// written twice: a letter as lowercase then uppercase, any other character doubled. For
		/// example, names "Order", "account" and "_x" give '_', 'a', 'o', hence "__aAoO". A null
		/// root gives an empty string.
		/// </summary>
		String GetLiteralIndex(Entity root)
		{
			if (root == null)
			{
				return "";
			}
			
			ArrayList literals = new ArrayList();
						
			AddSubIndex(root, literals);
			
			StringBuilder indexLiteral = new StringBuilder(literals.Count);
			
			literals.Sort();

			foreach (char i in literals)
			{
				indexLiteral.Append(i);

				if (Char.IsLetter(i))
				{
					indexLiteral.Append(Char.ToUpper(i));
				}
				else
				{
					indexLiteral.Append(i);
				}
			}

			return indexLiteral.ToString();
		}

		/// <summary>
		/// Records the lowercased first character of this entity's name if it is new, then recurses
		/// into the child entities and the reference collections; the other two overloads do the
		/// same for collections and references.
		/// </summary>
		void AddSubIndex(Entity root, ArrayList literals)
		{
			if (root == null)
			{
				return;
			}
			
			String name = ((PropertyMap)root).getPropertyValue("$name");

			if (!String.IsNullOrEmpty(name))
			{
				char letterOfName = name[0];
								
				if (Char.IsLetter(letterOfName))
				{
					letterOfName = Char.ToLower(letterOfName);
				}
				
				if (!literals.Contains(letterOfName))
				{
					literals.Add(letterOfName);
				}
			}
					
			EntityEnumeration entities = root.childEntities();

			while (entities.hasMoreElements())
			{
				AddSubIndex(entities.next(), literals);
			}
			
			ReferenceCollectionEnumeration refcollenum = root.childReferenceCollections();

			while (refcollenum.hasMoreElements())
			{
				AddSubIndex(refcollenum.next(), literals);
			}
		}

		void AddSubIndex(ReferenceCollection refcoll, ArrayList literals)
		{
			if (refcoll == null)
			{
				return;
			}
			
			String name = ((PropertyMap)refcoll).getPropertyValue("$name");

			if (!String.IsNullOrEmpty(name))
			{
				char letterOfName = name[0];
								
				if (Char.IsLetter(letterOfName))
				{
					letterOfName = Char.ToLower(letterOfName);
				}
				
				if (!literals.Contains(letterOfName))
				{
					literals.Add(letterOfName);
				}
			}
					
			
			ReferenceEnumeration refenum = refcoll.references();

			while (refenum.hasMoreElements())
			{
				AddSubIndex(refenum.next(), literals);
			}
		}

		void AddSubIndex(Reference reference, ArrayList literals)
		{
			if (reference == null)
			{
				return;
			}
			
			String name = ((PropertyMap)reference).getPropertyValue("$name");

			if (!String.IsNullOrEmpty(name))
			{
				char letterOfName = name[0];
								
				if (Char.IsLetter(letterOfName))
				{
					letterOfName = Char.ToLower(letterOfName);
				}
				
				if (!literals.Contains(letterOfName))
				{
					literals.Add(letterOfName);
				}
			}
					
			ReferenceEnumeration refenum = reference.references();

			while (refenum.hasMoreElements())
			{
				AddSubIndex(refenum.next(), literals);
			}
		}


		/// <summary>
		/// Builds the applet from the options' root object; the diagram argument is null except in
		/// diagram-only scope.
		/// </summary>
		void CreateNavigation(GenDocTracer theTracer, bool generateURFileArtifacts, Entity diagram)
		{
				NavigationBuilder navigationBuilder = new NavigationBuilder(goptioner.GetRootObject(),
					theTracer, this);

				navigationBuilder.createNavigationApplet(goptioner, generateURFileArtifacts, diagram);
		}

		#region Progress methods
		
		//Inicia la barra de progreso
		void StartProgress()
		{
			// Stops any earlier indicator first so only one is active.
			stopProgress();

			progress = IdeCoreAccess.IdeProgressIndicator.Start(true, PROGRESS_TOTAL, "{2} ...");
		}

		//Envía estado para cancelar el progreso;
		void CancelProgress()
		{			
			// Shows the cancel label at count 0 but does not stop the indicator; stopProgress does
			// that.
			if (progress == null)
			{
				return;
			}

			string s = tracer.getByKey("export_canceled");
			progress.SetProgress(0, s);
		}

		/// <summary>
		/// The first call starts the indicator at 1 without checking for cancellation. Later calls
		/// throw if cancel was requested, else add one and wrap from 100 back to 1. Every twentieth
		/// step, Application.DoEvents processes pending window messages so the bar repaints and
		/// cancel clicks are seen.
		/// </summary>
		void IncrementAndReportProgress(string label)
		{
			if (progress == null)
			{
				StartProgress();

				progress.SetProgress(1, label);
			}
			else
			{
				if (progress.CancelRequested)
				{
					CancelProgress();
					throw new Exception("Export canceled."); //throw exception
				}

				// Como va a ser mentira truncar el progreso ante operaciones largas, paramos en 100, y volvemos a 1.
				progress.SetProgress((progress.Count < PROGRESS_TOTAL) ? progress.Count + 1 : 1, label);
								
				if (progress.Count % 20 == 0)
				{
					Application.DoEvents();
				}
			}
		}
		
		void IncrementProgress()
		{
			// Keeps the current label; with no indicator yet, the empty label starts one.
			string currentLabel = "";

			if (progress != null)
			{
				currentLabel = progress.Label;
			}

			IncrementAndReportProgress(currentLabel);
		}
		
		public void stopProgress()
		{
			if (progress != null)
			{
				progress.Stop();
			}
			progress = null;
		}

		#endregion

		#region ExportListener implementation

		/// <summary>
		/// Nothing is needed when the export starts or stops; progress is driven by the per-element
		/// callbacks.
		/// </summary>
		public void startExport()
		{

		}

		public void stopExport()
		{

		}

		//message emmited when export an old style element...
		public void exportEntity(Entity entity)
		{
			// The label is the current phase prefix followed by the entity's name.
			IncrementAndReportProgress(message + " " + ((PropertyMap)entity).getPropertyValue("$name") );
		}

		//message emmited when export an URFile Element...
		public void exportMessage(String message)
		{
			// The parameter hides the static field, so the prefix is read through the class name.
			IncrementAndReportProgress(DocGenerator.message + " " + message);
		}
		
		#endregion
	}
}
