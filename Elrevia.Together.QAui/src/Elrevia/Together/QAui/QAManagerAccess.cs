/*
 * Holds the process-wide QAManager; the setter stores a value only while none is held, so the
 * first manager assigned is kept.
 */
using Elrevia.Together.OpenAPI3.ModuleManager;
using Elrevia.Together.QAui.Actions;

namespace Elrevia.Together.QAui
{
	internal class QAManagerAccess
	{
		private static QAManager m_objInstance;

		private QAManagerAccess() { }

		public static QAManager Manager
		{
			get { return m_objInstance; }
			set
			{
				if (m_objInstance == null)
				   m_objInstance = value;
			}
		}
	}
}
