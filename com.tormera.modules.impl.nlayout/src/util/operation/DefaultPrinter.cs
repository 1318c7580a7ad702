/*
 * Turns any object into text by appending it to a new StringBuffer after an empty string.
 * CollectionUtil's print methods use it whenever no printer is passed.
 */
namespace com.tormera.modules.impl.nlayout.util.operation
{
	using ObjectImpl		= com.ms.vjsharp.lang.ObjectImpl;
	using StringBuffer	= java.lang.StringBuffer;
	
	public class DefaultPrinter:ObjectPrinter
	{
		public virtual string print(object obj)
		{
			// A null object is appended as the text null, so this never fails on null.
			return new StringBuffer().append("").append(obj).ToString();
		}
		
		public DefaultPrinter()
		{
			{
			}
		}
		
		public new virtual object MemberwiseClone()
		{
			object _jlo_clone_this = this;
			ObjectImpl.clone(_jlo_clone_this);
			return base.MemberwiseClone();
		}
		
		public override string ToString()
		{
			return ObjectImpl.jloToString(this);
		}
	}
}
