/*
 * Collects metric results from the analyser's log and turns them into a MetricTreeItem tree. As a
 * log listener, receive keeps the first survey seen for each subject qualified name and the first
 * metric seen for each metric id; other messages are traced as errors. createTree must run after
 * collection. It sorts the metric ids to fix the column order and hands them to the model. It then
 * builds the tree either from the survey stored under "<project>" downward through survey
 * children, or, when there is none, under a synthetic root. In that case every recorded survey
 * becomes a child in name order, each expanded through its own children.
 */
namespace Elrevia.Together.QAui.Core.TreeModel {

	using System;
	using System.Collections;
	using System.Windows.Forms;
	
	using com.elrevia.velbero.core;
	using com.elrevia.velbero.core.misc;
	using com.elrevia.velbero.core.misc.template;
	using com.elrevia.velbero.core.metric;
	using com.elrevia.velbero.core.audit;
	using com.elrevia.velbero.apt;
		
	internal class MetricTreeItems : ILogListener {
		private MetricTreeModel m_objModel;
		private ArrayList m_arrHeaders;
		private Hashtable m_Survey	= new Hashtable();
		private Hashtable m_Metrics	= new Hashtable();
		private com.elrevia.velbero.core.ITemplateFormatter templateManager = new SimpleTemplateFormatter();

		internal MetricTreeItems ( MetricTreeModel model ) {
			m_objModel	= model;
		}
		
		public MetricTreeModel Model {
			get {
				return m_objModel;
			}
		}

		public TreeNode createTree() {
			// Sorting fixes the column order: e.g. ids "LOC" and "CC" become column 1 CC and
			// column 2 LOC. This must happen before any MetricTreeItem is built, because items
			// size their result arrays from the model.
			m_arrHeaders	= new ArrayList(m_Metrics.Keys);
			m_arrHeaders.Sort();

			Model.setupHeader(m_arrHeaders, m_Metrics);
			TreeNode			root	= null;
			string				projectKey	= "<project>";
			string				projectFQN	= QAResources.GetString("metric.table.root.name");

			if (m_Survey[projectKey] != null) {
				// we have metric for host project, use it as root
				com.elrevia.velbero.core.metric.IMetricSurvey		rootSurvey	= (com.elrevia.velbero.core.metric.IMetricSurvey)m_Survey[projectKey];
				root								= createMetricLine(projectFQN, rootSurvey);
				createSubMetric(root, rootSurvey);
			} else {
				// we don't have metric for host project, add the others
				root	= new MetricTreeItem(projectFQN, null, Model);
				ArrayList		surveyList	= new ArrayList(m_Survey.Keys);
				surveyList.Sort();
				for (int i = 0; i < surveyList.Count; i ++ ) {
					string			fqn		= (string)surveyList[i];
					com.elrevia.velbero.core.metric.IMetricSurvey		survey	=
						(com.elrevia.velbero.core.metric.IMetricSurvey)m_Survey[fqn];
					createResult(root, fqn, survey);
				}
			}
			return root;
		}
		
		private MetricTreeItem createMetricLine ( string fqn, com.elrevia.velbero.core.metric.IMetricSurvey survey ) {
			MetricTreeItem item = new MetricTreeItem(fqn, survey, Model);
			for ( int i = 0; i < m_arrHeaders.Count; i ++ ) {
				string		metricId	= (string)m_arrHeaders[i];
				com.elrevia.velbero.core.metric.IMetricResult		res	= survey.getResult(metricId);
				// AddResult ignores a null result, so a metric the survey lacks leaves an empty
				// cell.
				item.AddResult(res);
			}
			return item;
		}

		private void createSubMetric (TreeNode parent, com.elrevia.velbero.core.metric.IMetricSurvey survey) {
			com.elrevia.velbero.core.metric.IMetricSurvey[] res = survey.getChildren();
			for (int i = 0; i < res.Length; i++) {
				com.elrevia.velbero.apt.AptDeclaration decl = res[i].getSubject();
				// Subjects without a qualified name are labelled "null", matching the key receive
				// uses for them.
				string fqn = "null";
				if (decl != null && decl.getQualifiedName() != null) {
					fqn = decl.getQualifiedName();
				}
				createResult(parent, fqn, res[i]);
			}
		}
		
		private void createResult(TreeNode parent, string fqn, com.elrevia.velbero.core.metric.IMetricSurvey survey ) {
			MetricTreeItem item = createMetricLine(fqn, survey);
			parent.Nodes.Add(item);
			createSubMetric(item, survey);
		}
		
		public  void receive ( IMessage message ) {
			if (message is com.elrevia.velbero.core.metric.IMetricMessage) {
				com.elrevia.velbero.core.metric.IMetricMessage		name	= message as com.elrevia.velbero.core.metric.IMetricMessage;
				com.elrevia.velbero.core.metric.IMetricSurvey		survey	= name.getResult().getSurvey();
				com.elrevia.velbero.apt.AptDeclaration				decl	= survey.getSubject();
				string				fqn		= "null";	//This can occur if the corroct java sources set not used for metric
				if (decl != null && decl.getQualifiedName() != null) {
					fqn	= decl.getQualifiedName();
				}
				// The first survey for a name is kept. Later messages with the same name, such as
				// several nameless subjects under "null", do not replace it.
				if (!m_Survey.ContainsKey(fqn)) {
					m_Survey[fqn]	= survey;
				}
				com.elrevia.velbero.core.metric.IMetric			metric	= name.getResult().getMetric();
				string				id		= metric.getDescriptor().getId();
				if (!m_Metrics.ContainsKey(id)) {
					m_Metrics[id]	= metric;
				}
			}  else if (Tracer.Debug && (message != null) && (Tracer.MIN_LEVEL >= Tracer.ERROR)) {
				Tracer.Trace(Tracer.ERROR, message.getMessage(templateManager));
				if (message.getException() != null) {
					Tracer.Trace(Tracer.ERROR, message.getException().StackTrace);	
				}
			}
		}
	}
}
