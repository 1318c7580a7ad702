/*
 * Forwards the model view service's SelectionChanged event to IdeNative.SelectionChanged, passing
 * the target window's m_Handler; the constructor subscribes.
 */
namespace Elrevia.Together.Integration.ModelView
{
	internal class ModelViewEventAdapter
	{
        unsafe private void OnSelectionChange( object Sender )
		{
			IdeNative.SelectionChanged( m_Target->m_Handler );
		}

		unsafe public void ShutDown()
		{
            m_EventSource.SelectionChanged -= new
				Elrevia.Together.InternalAPI.ModelView.ModelViewEventHandler( OnSelectionChange );
            // ShutDown can run only once, because a second call would dereference the nulled
            // m_EventSource; m_Target is cleared as well.
            m_EventSource = null;
			m_Target = null;
		}
		private unsafe ModelViewWindow* m_Target;
        private Elrevia.Together.InternalAPI.ModelView.IModelViewService m_EventSource;
		unsafe public ModelViewEventAdapter( ModelViewWindow* Target, Elrevia.Together.InternalAPI.ModelView.IModelViewService EventSource)
		{
			m_Target = Target;
            m_EventSource = EventSource;
            m_EventSource.SelectionChanged += new
				Elrevia.Together.InternalAPI.ModelView.ModelViewEventHandler( OnSelectionChange );
        }
    }
}
