/*
 * Forwards the diagram document's SelectionChanged event to IdeNative.SelectionChanged, passing
 * the target document's m_UserData; the constructor subscribes and Destroy unsubscribes.
 */
namespace Elrevia.Together.Integration.Diagram
{
	internal class DocumentEventAdapter
	{
		unsafe private Document*  m_Target;
		private Elrevia.Together.InternalAPI.Diagram.IDiagramDocument m_EventSource;
		
		unsafe public DocumentEventAdapter( Document* Target, Elrevia.Together.InternalAPI.Diagram.IDiagramDocument EventSource )
		{
			m_Target = Target;
			m_EventSource = EventSource;
			m_EventSource.SelectionChanged += new
				Elrevia.Together.InternalAPI.Diagram.DiagramDocumentEventHandler( OnSelectionChanged );
		}

		public void Destroy()
		{
			// A new delegate for the same instance and method compares equal, so this removes the
			// one added in the constructor.
			m_EventSource.SelectionChanged -= new
				Elrevia.Together.InternalAPI.Diagram.DiagramDocumentEventHandler( OnSelectionChanged );
			m_EventSource = null;
		}
		
		unsafe private void OnSelectionChanged( Elrevia.Together.InternalAPI.Diagram.IDiagramDocument Sender )
		{
			IdeNative.SelectionChanged( m_Target->m_UserData );
		}
	}
}
