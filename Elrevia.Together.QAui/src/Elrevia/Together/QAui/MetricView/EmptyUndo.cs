/*
 * An IUndoManager with nothing to undo or redo: its queries return false or empty arrays and every
 * action does nothing, so read-only charts can hold one.
 */
namespace Elrevia.Together.QAui.MetricView
{
	using Elrevia.Together.InternalAPI.Undo;
	
	internal class EmptyUndo : IUndoManager
	{
		public bool CanUndo()
		{
			return false;
		}
			
		public bool CanRedo()
		{
			return false;
		}
			
		public void Undo()
		{}
			
		public void Undo(int count)
		{}
			
		public void Redo()
		{}
			
		public void Redo(int count)
		{}
		
		public IUndoUnit[] GetUndoUnits()
		{
			return new IUndoUnit[]{};
		}
			
		public IUndoUnit[] GetRedoUnits()
		{
			return new IUndoUnit[]{};
		}
			
		public void Dispose()
		{}
	}
}
