/*
 * A tree node for one analysed element (the project, a package, a class or a method) that holds
 * its metric results in the column order set by MetricTreeModel. The result array is sized from
 * the model's MetricCount when the node is created, so setupHeader must run first. AddResult
 * stores each result at the column the model gives for its metric id. The subject's declaration
 * kind sets the node type, which picks the icon and which per-level limits apply. getListViewItem
 * turns the node into a table row and colours out-of-limit values.
 */
namespace Elrevia.Together.QAui.Core.TreeModel {
	
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	
	using com.elrevia.velbero.core;
	using com.elrevia.velbero.core.metric;
	using com.elrevia.velbero.core.audit;
	using com.elrevia.velbero.apt;
		
	internal class MetricTreeItem : TreeNode {
		private string m_sName;
		private string m_sFQN;
		private MetricTreeModel m_objModel;
		private IMetricResult[] m_arrList;
		private NodeType m_Type = NodeType.UNKNOWN;
		private IMetricSurvey m_objSurvey;
		
		internal MetricTreeItem ( string text, IMetricSurvey survey, MetricTreeModel model ) : base(text) {
			m_sName		= text;
			m_objModel	= model;
			m_objSurvey	= survey;
			m_arrList	= new IMetricResult[m_objModel.MetricCount];
			initElementType();
		}

		internal int MetricCount {
			get {
				return m_arrList.Length;
			}
		}

		internal IMetricResult getMetricResult ( int i ) {
			return m_arrList[i];
		}
		
		/// <summary>
		/// Limits come from the metric for the node's level. Project and unknown nodes, and columns
		/// with no result, get 0. The lower check then only flags negative values, and the upper
		/// check is skipped because getListViewItem requires hi &gt; 0.
		/// </summary>
		internal int getLowerLimit ( int i ) {
			IMetricResult		res	= m_arrList[i];
			if (res != null)
				if (NodeType.PROJECT.Equals(m_Type)) return 0;	
				else if (NodeType.NAMESPACE.Equals(m_Type)) return res.getMetric().getLowerPackageLimit();
				else if (NodeType.CLASS.Equals(m_Type)) return res.getMetric().getLowerClassLimit();
				else if (NodeType.METHOD.Equals(m_Type)) return res.getMetric().getLowerMethodLimit();
			return 0;
		}
		
		internal int getUpperLimit ( int i ) {
			IMetricResult		res	= m_arrList[i];
			if (res != null)
				if (NodeType.PROJECT.Equals(m_Type)) return 0;	
				else if (NodeType.NAMESPACE.Equals(m_Type)) return res.getMetric().getUpperPackageLimit();
				else if (NodeType.CLASS.Equals(m_Type)) return res.getMetric().getUpperClassLimit();
				else if (NodeType.METHOD.Equals(m_Type)) return res.getMetric().getUpperMethodLimit();
			return 0;
		}
		
		internal AptDeclaration Subject {
			get {
				if (m_objSurvey != null) return m_objSurvey.getSubject();
				return null;	
			}
		}
		
		/// <summary>
		/// Cached after the first successful lookup. While there is no subject it stays null and is
		/// asked for again on each call.
		/// </summary>
		internal string SubjectFQN {
			get {
				if (m_sFQN == null) {
					if (Subject != null) {
						m_sFQN = Subject.getQualifiedName();
					}
				}
				return m_sFQN;
			}
		}
		
		/// <summary>
		/// Runs once from the constructor. A node with no survey, or with a subject of another
		/// kind, stays UNKNOWN with the default icon.
		/// </summary>
		private void initElementType () {
			if ((NodeType.UNKNOWN.Equals(m_Type)) && (Subject != null)) {
				if (Subject is AptModel) {
                    ImageIndex = 3;
					SelectedImageIndex = ImageIndex;
					m_Type = NodeType.PROJECT;
				} else if (Subject is AptPackage) {
                    ImageIndex = 0;
					SelectedImageIndex = ImageIndex;
					m_Type = NodeType.NAMESPACE;
				} else if (Subject is AptClass) {
                    ImageIndex = 1;
					SelectedImageIndex = ImageIndex;
					m_Type = NodeType.CLASS;
				} else if (Subject is AptMethod) {
                    ImageIndex = 2;
					SelectedImageIndex = ImageIndex;
					m_Type = NodeType.METHOD;
				}
			}
		}

		internal void AddResult (IMetricResult res) {
			if (res != null) {
				String metricId = res.getMetric().getDescriptor().getId();
				// getMetricPosition unboxes a Hashtable entry, so a metric id that setupHeader did
				// not register throws instead of being skipped.
				int pos = m_objModel.getMetricPosition(metricId);
				m_arrList[pos] = res;
			}
		}

		public NodeType ElementType {
			get {
				return m_Type;
			}
		}

		internal ListViewItem getListViewItem() {
			// Column 0 holds the node text, and column i+1 holds metric i's value or an empty
			// string.
			string[] elements = new string[m_objModel.MetricCount + 1];
			
			elements[0] = this.m_sName;
			for (int i = 0; i < m_arrList.Length; i++) {
				IMetricResult res = m_arrList[i];
				if (res != null) {
					elements[i + 1] = res.getValue().ToString();
				} else {
					elements[i + 1] = "";
				}
			}

			ListViewItem item = new ListViewItem(elements);
			item.Tag = this;
			if (!(NodeType.UNKNOWN.Equals(m_Type))) {
                item.ImageIndex = (int)m_Type;
			}

			for (int i = 0; i < m_arrList.Length; i++) {
				IMetricResult res = m_arrList[i];
				if (res != null) {
					int valu = res.getValue();
					int lo = getLowerLimit(i);
					int hi = getUpperLimit(i);
					if (valu < lo) {
						// Sub-item colours only take effect when UseItemStyleForSubItems is false.
						// E.g. with limits 1..10, a value of 0 turns blue and 12 turns red; an
						// upper limit of 0 disables the red check.
						item.UseItemStyleForSubItems = false;
						item.SubItems[i + 1].ForeColor = Color.Blue;
					}
					if (valu > hi && hi > 0) {
						item.UseItemStyleForSubItems = false;
						item.SubItems[i + 1].ForeColor = Color.Red;
					}
				}
			}
			
			return item;
		}
	}
}
