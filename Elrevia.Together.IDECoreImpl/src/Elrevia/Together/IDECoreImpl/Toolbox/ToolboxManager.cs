/*
 * Keeps the registered toolbox panes and tells which action is selected in the IDE toolbox.
 * CreatePane builds a pane from the action registry's set for a context, but only AddPane
 * registers it. AddPane stores each pane in an ordered list and in two maps, one by diagram and
 * one by caption. The diagram is the identity key, so only one pane per diagram is kept.
 * Selection, refresh and action completion go to the IDE service, which is fetched from the
 * service provider on each call.
 */
using System;
using System.Collections;
using Elrevia.Together.InternalAPI.IDEInterop;
using Elrevia.Together.OpenAPI3.ServiceProvider;
using Elrevia.Together.OpenAPI3.Actions.ToolBox;
using Elrevia.Together.OpenAPI3.Actions;

namespace Elrevia.Together.IDECoreImpl.Toolbox
{
	/// <summary>
	/// Manages the toolbox panes of the diagrams.
	/// </summary>
	public class ToolboxManager : IToolboxManager
	{
        // Attributes

		private ArrayList m_arrPanes = new ArrayList();
        /// <summary>
        /// Keyed by the pane's Diagram name. HasPane checks only this map, so it decides whether a
        /// pane counts as already added.
        /// </summary>
        private Hashtable m_mapDiagramToPane = new Hashtable();
        /// <summary>
        /// Keyed by Caption and written only when a pane is added. Two panes for different diagrams
        /// with the same caption leave the later one here.
        /// </summary>
        private Hashtable m_mapCaptionToPane = new Hashtable();

        private IToolboxPane m_objSelectedPane = null;

        // Construction

		public ToolboxManager()
		{
		}

        // Lookups

        /// Returns the selected pane

        public IToolboxPane SelectedPane
        {
            get
            {
                return m_objSelectedPane;
            }

            set
            {
                m_objSelectedPane = value;
            }
        }

        /// Returns the action selected inthe graphical editor

        public IAction SelectedAction
        {
            get
            {
                IAction objSelectedAction = null;
                // The IDE reports the selected toolbox item as an integer code. This code is the
                // one each ToolboxPane built from an action Id plus its diagram name.
                int nSelectedActionCode = GetSelectedItemCode();

                if (nSelectedActionCode != ToolboxPane.BAD_ACTION_CODE)
                {
                    int nPanes = this.Count;

                    // Walks the panes in the order they were added and stops at the first pane
                    // that knows the code. If no pane matches, the result is null.
                    for (int nPane = 0; nPane < nPanes; nPane++)
                    {
                        ToolboxPane pane = this[nPane];

                        objSelectedAction = pane.GetActionByCode(nSelectedActionCode);
                        if (objSelectedAction != null)
                        {
                            break;
                        }
                    }
                }

                return objSelectedAction;
            }
        }

        // Operations
		
        public IToolboxPane CreatePane(IActionContext objContext, string sCaption)
        {
            IActionSet objActions = ActionsAccess.ActionRegistry.GetActions(objContext);

            // The pane is returned without being registered. A caller must pass it to AddPane for
            // FindPane, HasPane or SelectedAction to see it.
            ToolboxPane pane = new  ToolboxPane(objActions, objContext, sCaption);

            return pane;
        }

        public bool AddPane(IToolboxPane objPane)
        {
            bool bPaneAdded = false;
            
            // A second pane for the same diagram is rejected with false, even if its caption
            // differs.
            if (!this.HasPane(objPane))
            {
                m_arrPanes.Add(objPane);
                m_mapDiagramToPane[objPane.Diagram] = objPane;
                m_mapCaptionToPane[objPane.Caption] = objPane;
                
                bPaneAdded = true;
            }

            return bPaneAdded;
        }

        public bool RemovePane(IToolboxPane objPane)
        {
            bool bPaneRemoved = false;
            
            if (this.HasPane(objPane))
            {
                // ArrayList.Remove matches through ToolboxPane.Equals, which compares Diagram. So
                // the first listed pane with the same diagram is dropped, even if it is another
                // instance.
                m_arrPanes.Remove(objPane);                
                m_mapDiagramToPane.Remove(objPane.Diagram);
                m_mapCaptionToPane.Remove(objPane.Caption);

                bPaneRemoved = true;
            }

            return bPaneRemoved;
        }

        public bool HasPane(IToolboxPane objPane)
        {
            return m_mapDiagramToPane.ContainsKey(objPane.Diagram);
        }

        public IToolboxPane FindPane(string sDiagram)
        {
			// Temporarily for the RoseSpecial work we reference the PackageDiagram here
			if("Class Diagram".Equals(sDiagram))
				sDiagram="Package Diagram";

			// Looks up the diagram name after the mapping above, so a "Class Diagram" request
			// returns the pane registered for "Package Diagram". An unknown name gives null.
			return m_mapDiagramToPane[sDiagram] as IToolboxPane;
        }

        public void Refresh()
        {
            IIdeService sci = ServiceProvider.Instance.GetService(typeof(IIdeService)) as IIdeService;

            sci.ToolBox_Refresh();
        }

        // Static methods

        static internal int GetSelectedItemCode()
        {
            IIdeService sci = ServiceProvider.Instance.GetService(typeof(IIdeService)) as IIdeService;

            return sci.ToolBox_GetSelectedItemCode();
        }

        // Properties

        public int Count
        {
            get
            {
                return m_arrPanes.Count;
            }
        }

        public ToolboxPane this[int nIndex]
        {
            get
            {
                // Uses the add order of m_arrPanes. The result is null for a stored pane that is
                // not a ToolboxPane.
                return m_arrPanes[nIndex] as ToolboxPane;
            }
        }

        public ToolboxPane GetPaneByCaption(string sCaption)
        {
            // Returns null when no pane with this caption was added.
            return m_mapCaptionToPane[sCaption] as ToolboxPane;
        }

        public void ActionCompleted()
        {
            IIdeService sci = ServiceProvider.Instance.GetService(typeof(IIdeService)) as IIdeService;

            sci.ToolBox_ActionCompleted();
        }

	}
}
