/*
 * Holds one shared EnvDTE Window for the whole process; the setter stores a value only while the
 * held window is still null, so the first non-null assignment is kept.
 */
using EnvDTE;

class ActiveWindowHolder
{
	private Window activeWindow;

	public static ActiveWindowHolder Instance()
	{
		return _instance;
	}
	
	private ActiveWindowHolder()
	{
		activeWindow = null;
	}

	private static ActiveWindowHolder _instance = new ActiveWindowHolder();

	public Window ActiveWindow
	{
		get { return activeWindow; }

		set
		{
			if(activeWindow == null)
				activeWindow = value;
		}
	}
}
