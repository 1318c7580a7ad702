/*
 * Holds everything one analysis run needs: the analyzer, the log listener that collects results,
 * the selection with its language and platform, and the converted model. init must be called
 * first. It finds the SCI project matching the selected project, converts it through SciToApt into
 * an APT model and wraps that in an analyzer project. Start then attaches the listener to both
 * logs and runs the chosen analyzers. Whatever happens, Start then detaches the listener and
 * releases the model and converter. Subclasses supply the run type used for progress and tracing,
 * and whether standard functions are translated.
 */
using System;
using System.Collections;
using Elrevia.SCI;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.QAui.AuditView
{

	internal abstract partial class CommonRunModel
	{
		/// <summary>
		/// Non-null only between a successful init and the end of Start. Start uses it, together
		/// with m_Project and m_Analizer, as the sign that init succeeded.
		/// </summary>
		private com.elrevia.velbero.converter.SciToApt bridge = null;
		private com.elrevia.velbero.core.IStaticAnalyzer m_Analizer = null;
		private com.elrevia.velbero.core.ILogListener m_Items = null;
		private Core.Registry.AuditItem m_Root = null;
		private com.elrevia.velbero.apt.AptModel m_Model = null;
		private com.elrevia.velbero.core.misc.Project m_Project = null;
		private string m_sSelection = null;
		private string  m_sLanguage = null;
		private string  m_sPlatform = null;
		private ArrayList m_arrSelection = null;
		protected Progress m_Progress = null;
  	    protected SciProject m_sciProject = null;


		/// <summary>
		/// Only stores the arguments; no model is built until init runs.
		/// </summary>
		internal CommonRunModel(	com.elrevia.velbero.core.IStaticAnalyzer analizer, 
									com.elrevia.velbero.core.ILogListener items, 
									Core.Registry.AuditItem root, 
                                    ArrayList modelSelection,
									string selection, string language, string platform)
		{
			m_Analizer = analizer;
			m_Items = items;
			m_Root = root;
			m_arrSelection = modelSelection;
			m_sSelection = selection;
			m_sLanguage = language;
			m_sPlatform = platform;
		}

		protected internal abstract string Type {get;}
		protected internal abstract bool TranslateStdFunction {get;}

		public bool init()
		{
			if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.INFO) Tracer.Trace(Tracer.INFO, "Start of " + Type + "'s init."); 

			// The progress object is created here. It is stopped on each failure path below, and
			// otherwise by Start's finally block.
			m_Progress=new Progress(Type);
			try {
  				// getProject picks the project of the first live selected entity, and
  				// getSciProject matches it by $name. A null from either step ends init with false.
  				com.tormera.openapi.sci.SciProject sciproject = (com.tormera.openapi.sci.SciProject)(m_sciProject = getSciProject(getProject()));
				if (sciproject != null) {
					int aptLanguage = 
						com.elrevia.velbero.core.misc.LanguageConverter.getAptLanguage(sciproject.getLanguage());
					bridge =
						new com.elrevia.velbero.converter.SciToApt(
							(com.tormera.openapi.sci.SciModel) Elrevia.SCI.SciModelAccess.Model);
 					m_Model = bridge.convertModel();
					m_Project = new com.elrevia.velbero.core.misc.Project(sciproject.getName(), m_Model, true, aptLanguage);
					PrepareContext(m_Project, bridge);
					if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.INFO) 
						Tracer.Trace(Tracer.INFO, "End of " + Type + "'s init."); 
					return true;
				}
				else {
					m_Progress.stop();
					return false;
				}
			} catch(Exception e)	{
				if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.ERROR)
					Tracer.Trace(Tracer.ERROR, "Not catched exception:", e);
				m_Progress.stop();
				if (m_Project != null) {
					m_Project.forgetModel();
					m_Project = null;
				}
				m_Model = null;
				bridge = null;
				return false;
			}
		}

		/// <summary>
		/// Deleted entities and deleted SCI elements both yield null. A Project entity with no SCI
		/// element of its own falls back to the root namespace of the SCI project with the same
		/// $name.
		/// </summary>
		private static SciElement FindSciElement(Entity entity)
		{
			if	(entity == null || entity.isDeleted())
				return null;
			Elrevia.Together.OpenAPI3.SCI.SciHelper helper = Elrevia.Together.OpenAPI3.SCI.SciHelperAccess.SciHelper;
			if	(helper != null) {
				SciElement sci = helper.FindSciElement(entity);
				if	(sci != null) {
					if	(sci.Deleted)
						return null;
					return sci;
				}
				else if	("Project".Equals(entity.getUniqueName().getMetaclass())) {
					SciModel m = SciModelAccess.Model;
					if	(m != null) {
						foreach(SciProject sciProject in m.Projects) {
							if (entity.getPropertyValue("$name").Equals(sciProject.Name))
								return sciProject.RootNamespace;
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// get dotnet project platform
		/// </summary>
		/// <param name="project">project</param>
		/// <returns></returns>
		internal static String getPlatform(Entity project)
		{
			// Returns DelphiWin32 only for a Delphi project that is not Delphi for .NET. Every
			// other case returns null, including a missing helper or a missing SCI project.
			if (project != null) {
				Elrevia.Together.OpenAPI3.SCI.SciHelper helper = Elrevia.Together.OpenAPI3.SCI.SciHelperAccess.SciHelper;
				if	(helper != null) {
					SciProject sciProject = helper.FindSciProject(project);
					if	(sciProject != null) {
						SciDelphiHelper delphiHelper = sciProject.GetLanguageHelper() as SciDelphiHelper;
						if (delphiHelper != null && !delphiHelper.IsDelphiDotNet(sciProject))
							return "DelphiWin32";
					}
				}
			}
			return null;
 		}


		public com.elrevia.velbero.core.IStaticAnalyzer Analyzer
		{
			get{return m_Analizer;}
		}

		public com.elrevia.velbero.core.ILogListener Listener
		{
			get{return m_Items;}
			// Start registers, and later removes, whichever listener this field holds at that
			// moment.
			set{m_Items=value;}
		}

		public Core.Registry.AuditItem Root
		{
			get{return m_Root;}
		}

		public com.elrevia.velbero.apt.AptModel Model
		{
			get{return m_Model;}
		}

		public com.elrevia.velbero.core.misc.Project Project
		{
			get{return m_Project;}
		}

		public string SelectionName
		{
			get{return m_sSelection;}
		}
		
		public System.Collections.ArrayList ModelSelection
		{
			get{return m_arrSelection;}
		}


		public string Language
		{
			get{return m_sLanguage;}
		}

		public string Platform
		{
			get{return m_sPlatform;}
		}
		

 		/// <summary>
 		/// Matches purely by name: the first SCI project whose Name equals the entity's $name wins.
 		/// Entities that are not projects return null.
 		/// </summary>
 		private SciProject getSciProject(Entity entity)
		{
			if (entity != null && "Project".Equals(entity.getUniqueName().getMetaclass())) {
				SciModel model = Elrevia.SCI.SciModelAccess.Model;
				if (model != null) {
					foreach(SciProject p in model.Projects) {
						if (entity.getPropertyValue("$name").Equals(p.Name))
							return p;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// return first project entity which is in selection list
		/// </summary>
		/// <returns></returns>
		public Entity getProject()
		{
			// Items that are not entities, or are deleted, are skipped. The first live entity then
			// decides the result: it is returned if it is itself a project, otherwise its
			// enclosing project (possibly null) is returned. Later items are never examined.
			if((m_arrSelection != null) && (m_arrSelection.Count > 0)){
				for(int i = 0; i < m_arrSelection.Count; i++)
				{
					Entity entity = m_arrSelection[i] as Entity;
					if(entity != null && !entity.isDeleted())
					{
						if("Project".Equals(entity.getUniqueName().getMetaclass())){
							return entity;
						}
						return Elrevia.Together.OpenAPI3.Model.Utils.ModelSearchHelper.FindParentByMetaclass(entity,"Project",true);
					}
				}
			}
			return null;
		}

		public void Start(com.elrevia.velbero.core.IAnalyzerDescriptor[] list)
		{
			// Does nothing unless init succeeded and no earlier Start has released the converter,
			// so each Start needs a fresh init.
			if (m_Project == null || m_Analizer == null || bridge == null)
				return;

			if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.INFO) Tracer.Trace(Tracer.INFO, "Start of " + Type + "'s running."); 
			// The listener is attached to both the project log and the analyzer log, so it
			// receives messages from either during the run.
			m_Project.getLog().addLogListener(m_Items);
			m_Analizer.getLog().addLogListener(m_Items);

			try	{
				// Recreated if missing so that the finally block always has a progress object to
				// stop.
				if (m_Progress == null)
					m_Progress = new Progress(Type);
				// Exceptions from the analyzers are traced and passed on, so the caller does not
				// show a failed run as a completed one.
				m_Analizer.run(m_Project, list, m_Progress, m_sPlatform);
			} catch(Exception e)	{
				if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.ERROR)
					Tracer.Trace(Tracer.ERROR, "Not catched exception:", e);
				throw;
			} finally {
				m_Progress.stop();
				if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.INFO) 
			  		Tracer.Trace(Tracer.INFO, "End of " + Type + "'s running.");
				// After this cleanup the listener gets no further messages, Model returns null,
				// and the converter is dropped.
				m_Project.getLog().removeLogListener(m_Items);
				m_Analizer.getLog().removeLogListener(m_Items);
				m_Project.forgetModel();
				m_Model = null;
				m_Progress = null; 
				bridge = null;
			}
		}
	}
}
