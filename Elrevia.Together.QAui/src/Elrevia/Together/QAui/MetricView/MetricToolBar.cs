/*
 * Builds the flat vertical toolbar beside the metrics table and forwards each button press to that
 * table. The constructor needs the table first. It sets localized tooltips and then registers
 * EnableButton with the table, so the table can later switch Save, Refresh and Restart on or off.
 * A single click handler picks the action by matching the clicked button. The three row-type
 * toggles and the expand toggle send their pushed state to the table. cleanup disposes the toolbar
 * and drops the table reference, so no button should be handled after it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using Elrevia.Together.InternalAPI.UI.UIConstants;
using Elrevia.Together.InternalAPI.ViewActivity;
using Elrevia.Together.InternalAPI.ViewActivity.ActivityMonitor;
using Elrevia.Together.InternalAPI.ViewActivity.ActivityMonitor.Default;
using Elrevia.Together.InternalAPI.IDEInterop;
using Elrevia.Together.InternalAPI.IDEInterop.DefaultImpls;
using Elrevia.Together.QAui;
using System.Resources;

namespace Elrevia.Together.QAui.MetricView {
    internal class MetricToolBar : ToolBar
    {
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ToolBarButton btn_Save;
		private System.Windows.Forms.ToolBarButton btn_Refresh;
		private System.Windows.Forms.ToolBarButton btn_Restart;
		private System.Windows.Forms.ToolBarButton btn_fltNamespace;
		private System.Windows.Forms.ToolBarButton btn_fltClass;
		private System.Windows.Forms.ToolBarButton btn_fltMethod;
		private System.Windows.Forms.ToolBarButton btn_ExpandAll;
		private System.ComponentModel.IContainer components;

        /// <summary>
        /// Set once in the constructor and cleared by cleanup. Every button action goes through it.
        /// </summary>
        private MetricViewTable m_objTable;

        internal MetricToolBar(MetricViewTable table)
        {
            m_objTable = table;

            // Runs before InitializeComponent and the QAResources lookups below.
            IdeService.Instance.InitLocale();
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            btn_Save.ToolTipText = QAResources.GetString("metric.toolbar.tip.save");
            btn_Refresh.ToolTipText = QAResources.GetString("metric.toolbar.tip.refresh");
            btn_Restart.ToolTipText = QAResources.GetString("metric.toolbar.tip.restart");
            
            btn_fltNamespace.ToolTipText = QAResources.GetString("metric.toolbar.tip.filter.namespace");
            btn_fltClass.ToolTipText = QAResources.GetString("metric.toolbar.tip.filter.class");
            btn_fltMethod.ToolTipText = QAResources.GetString("metric.toolbar.tip.filter.method");
            btn_ExpandAll.ToolTipText = QAResources.GetString("metric.toolbar.tip.filter.child");
            
            // Hands the table a callback to this toolbar's EnableButton, so the table decides when
            // the action buttons are usable.
            m_objTable.setEnableToolBoxDelegate(new EnableButton(this.EnableButton));
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MetricToolBar));
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.btn_Save = new System.Windows.Forms.ToolBarButton();
			this.btn_Refresh = new System.Windows.Forms.ToolBarButton();
			this.btn_Restart = new System.Windows.Forms.ToolBarButton();
			this.btn_fltNamespace = new System.Windows.Forms.ToolBarButton();
			this.btn_fltClass = new System.Windows.Forms.ToolBarButton();
			this.btn_fltMethod = new System.Windows.Forms.ToolBarButton();
			this.btn_ExpandAll = new System.Windows.Forms.ToolBarButton();
			// 
			// imageList1
			// 
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth16Bit;
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// btn_Save
			// 
			this.btn_Save.ImageIndex = 0;
			// 
			// btn_Refresh
			// 
			this.btn_Refresh.ImageIndex = 2;
			// 
			// btn_Restart
			// 
			this.btn_Restart.ImageIndex = 3;
			// 
			// btn_fltNamespace
			// 
			this.btn_fltNamespace.ImageIndex = 4;
			this.btn_fltNamespace.Pushed = true;
			this.btn_fltNamespace.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			// 
			// btn_fltClass
			// 
			this.btn_fltClass.ImageIndex = 5;
			this.btn_fltClass.Pushed = true;
			this.btn_fltClass.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			// 
			// btn_fltMethod
			// 
			this.btn_fltMethod.ImageIndex = 6;
			this.btn_fltMethod.Pushed = true;
			this.btn_fltMethod.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			// 
			// btn_ExpandAll
			// 
			this.btn_ExpandAll.ImageIndex = 7;
			this.btn_ExpandAll.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			// 
			// ToolBar
			// 
			this.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																			   this.btn_Save,
																			   this.btn_Refresh,
																			   this.btn_Restart,
																			   this.btn_fltNamespace,
																			   this.btn_fltClass,
																			   this.btn_fltMethod,
																			   this.btn_ExpandAll});
			this.Divider = false;
			this.Dock = System.Windows.Forms.DockStyle.None;
			this.ImageList = this.imageList1;
			this.Size = new System.Drawing.Size(24, 158);
			this.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.MetricToolBar_ButtonClick);

		}
		#endregion

        internal void cleanup()
        {
            // Disposes the toolbar before the table reference is cleared.
            components.Dispose();
            this.Dispose(true);
            m_objTable = null;
        }

        #region ToolBar button handler
        

        /// <summary>
        /// Matches the clicked button by identity against each field. A button that matches none of
        /// them does nothing.
        /// </summary>
        private void MetricToolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            try
            {
                if (e.Button.Equals(btn_Restart))
                {
                    m_objTable.OnRestart();
                }
                else if (e.Button.Equals(btn_Refresh))
                {
                    m_objTable.OnRefresh();
                }
                else if (e.Button.Equals(btn_Save))
                {
                    m_objTable.OnSave();
                }
                else if (e.Button.Equals(btn_fltNamespace))
                {
                    // The filter buttons start pushed, so every row kind is shown at first. The
                    // current Pushed state of the toggle is sent with a fixed type name.
                    m_objTable.OnSetFilter("Namespace", btn_fltNamespace.Pushed);
                }
                else if (e.Button.Equals(btn_fltClass))
                {
                    m_objTable.OnSetFilter("Class", btn_fltClass.Pushed);
                }
                else if (e.Button.Equals(btn_fltMethod))
                {
                    m_objTable.OnSetFilter("Method", btn_fltMethod.Pushed);
                }
                else if (e.Button.Equals(btn_ExpandAll))
                {
                    // The toggle's pushed state means expand. Image 8 is shown while it is pushed
                    // and image 7 while it is not, the same as the designer default.
                    bool bExpand = btn_ExpandAll.Pushed;
                    m_objTable.OnExpandFilter(bExpand);
                    
                    if (bExpand)
                    {
                        btn_ExpandAll.ImageIndex = 8;
                    }
                    else
                    {
                        btn_ExpandAll.ImageIndex = 7;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception from the table is caught and not rethrown. It is traced only when
                // debug tracing is on and the level check passes.
                if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.ERROR)
                {
                    Tracer.Trace(Tracer.ERROR, ex);
                }
            
            }
        }

        #endregion ToolBar button handler

        /// <summary>
        /// Only the exact, case-sensitive names "Save", "Refresh" and "Restart" are handled. Any
        /// other name is ignored, so the filter and expand buttons are never changed here.
        /// </summary>
        public void EnableButton(string name, bool enabled)
        {
            if ("Save".Equals(name))
            {
                btn_Save.Enabled = enabled;
            }
            else if ("Refresh".Equals(name))
            {
                btn_Refresh.Enabled = enabled;
            }
            else if ("Restart".Equals(name))
            {
                btn_Restart.Enabled = enabled;
            }
        }



    }
}
