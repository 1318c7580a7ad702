/*
 * Holds the actions of one diagram as a toolbox pane and maps the integer codes that the IDE
 * toolbox reports back to those actions. On construction, each action in the set gets a code made
 * from its Id and the diagram name. It also gets an entry that pairs the code, the action and its
 * UI descriptor for the pane's context. Each entry goes into both an ordered list and a lookup
 * table by code. Current and ToolboxManager.SelectedAction resolve the selected code through
 * GetActionByCode, and panes compare equal by diagram name.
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
	/// Toolbox pane holding the actions of one diagram.
	/// </summary>
	public class ToolboxPane : IToolboxPane
	{
        /// <summary>
        /// Code used for a null action and compared against the IDE's selected item code to mean
        /// that no action is selected.
        /// </summary>
        public const int BAD_ACTION_CODE   = -1;

        private IActionContext m_objActionContext = null;

        private string         m_sDiagram = null;
        private string         m_sCaption = null;

        private IActionSet     m_objActions = null;

        private ArrayList      m_arrActionData = new ArrayList(); // of ActionData            
        /// <summary>
        /// Holds the same entries as m_arrActionData, keyed by code, for GetActionByCode. If two
        /// actions produce the same code, the later entry replaces the earlier one here, while the
        /// list keeps both.
        /// </summary>
        private Hashtable      m_mapCodeToActionData = new Hashtable();

        public class ActionData
        {
            private int                m_nCode;
            private IAction            m_objAction;
            private IActionUIDescriptor m_objDescriptor;

            public ActionData(int nCode, IAction objAction, IActionUIDescriptor objDescriptor)
            {
                m_nCode       = nCode;
                m_objAction      = objAction;
                m_objDescriptor  = objDescriptor;
            }

            public int Code
            {
                get
                {
                    return m_nCode;
                }
            }

            public IAction Action
            {
                get
                {
                    return m_objAction;
                }
            }

            public IActionUIDescriptor UIDescriptor
            {
                get
                {
                    return m_objDescriptor;
                }
            }
        }

        public ToolboxPane(IActionSet objActions, IActionContext objContext, string sCaption)
		{
            // The diagram name must be set before InitActionData runs, because every action code
            // is derived from it.
            m_sDiagram  = objContext.DiagramMetaclass; 
            m_sCaption = sCaption;
            m_objActions   = objActions;        
        
            m_objActionContext = objContext;

           // Runs last, once the action set, diagram and context fields are all assigned. It reads
           // all three.
           InitActionData();

        }

        // Properties

        public string Diagram
        {
            get
            {
                return m_sDiagram;
            }
        }

        public string Caption
        {
            get
            {
                return m_sCaption;
            }
        }

        public IActionSet Actions
        {
            get
            {
                return m_objActions;
            }
        }

        public IAction Current
        {
            get
            {
                IAction objCurrentAction = null;
                // Same lookup as ToolboxManager.SelectedAction, but limited to this pane. A code
                // from another diagram's pane gives null here.
                int nCurrentActionCode = ToolboxManager.GetSelectedItemCode();

                if (nCurrentActionCode != BAD_ACTION_CODE)
                {
                    objCurrentAction = this.GetActionByCode(nCurrentActionCode);
                }

                return objCurrentAction;
            }
        }

        // Operations
		
        public void Select(IAction objAction)
        {           
        }

        public void Reset()
        {
            IIdeService sci = ServiceProvider.Instance.GetService(typeof(IIdeService)) as IIdeService;

            // Asks the IDE to switch the toolbox selection back to the pointer. No state held by
            // this pane changes.
            sci.ToolBox_ResetToPointer();
        }

        public bool Add(IAction objAction)
        {
            // The action set is fixed at construction, so Add and Remove report false and leave
            // the pane unchanged.
            return false;
        }

        public bool Remove(IAction objAction)
        {
            return false;
        }


        // Lookups

        public int Count				
        {
            get
            {
                return m_arrActionData.Count;
            }
        }

        public ActionData this[int nIndex]
        {
            get 
            {
                return m_arrActionData[nIndex] as ActionData;
            }
        }

        public override bool Equals(object objOther)
        {
            bool bResult = false;

            ToolboxPane pane = objOther as ToolboxPane;

            if (pane != null)
            {
                // Equality rests on the diagram name alone, so two panes built for the same
                // diagram are equal whatever their caption or actions. ToolboxManager.RemovePane
                // depends on this through ArrayList.Remove.
                bResult = this.Diagram.Equals(pane.Diagram);
            }

            return bResult;
        }

        public IAction GetActionByCode(int nCode)
        {
            IAction objAction = null;

            // Hashtable returns null for a missing key, so an unknown code yields a null action
            // rather than an exception.
            ActionData data = m_mapCodeToActionData[nCode] as ActionData;

            if (data != null)
            {
                objAction = data.Action;
            }

            return objAction;
        }

        static private int ConstructActionKey(IAction objAction, string sDiagram)
        {
            int nCode = BAD_ACTION_CODE;

            if (objAction != null)
            {
                // For example, Id "Note" on diagram "Class Diagram" hashes the string "NoteClass
                // Diagram". The same action therefore gets different codes on different diagrams.
                string sCodeString = objAction.Id + sDiagram;
                nCode = sCodeString.GetHashCode();
            }

            return nCode;
        }

        private void InitActionData()
        {            
            // Entries follow the action set's index order. That order is the one the indexer and
            // Count expose.
            for (int nAction = 0; nAction < m_objActions.Count; nAction++)
            {
                IAction objAction = m_objActions[nAction];
                int nActionCode = ConstructActionKey(objAction, m_sDiagram);
                // The UI descriptor is fetched once here for the pane's context and kept with the
                // entry.
                ActionData actionData = new ActionData(nActionCode, objAction, objAction.GetUIDescriptor(m_objActionContext));

                m_arrActionData.Add(actionData);
                m_mapCodeToActionData[nActionCode] = actionData;
            }
        }
    }
}
