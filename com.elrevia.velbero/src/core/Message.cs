namespace com.elrevia.velbero.core
{
	using System;
	
	using com.elrevia.velbero.util;
	
	using java.util;
	
	/// <summary>
	/// This interface is the encapsulation of the user message and the result of analysis.
	///
	/// </summary>
	
	public class Message : IMessage
	{
		/// <summary>
		/// Status of message.
		/// </summary>
		
		private int status;
		
		/// <summary>
		/// Actual message.
		/// </summary>
		
		public System.String message;
		
		/// <summary>
		/// Additional values.
		/// </summary>
		
		private HashMap additionalValues;
		
		/// <summary>
		/// Array of values which are to be inserted into the message template.
		/// </summary>
		
		public System.Object[] values;
		
		/// <summary>
		/// Exception may encapsulated in the message.
		/// </summary>
		
		private java.lang.Throwable exception;
		
		/// <summary>
		/// Create a new message instance.
		/// </summary>
		
		public Message(int severity, System.String message, System.Object[] values, java.lang.Throwable exception)
		{
			this.status = severity;
			this.message = message;
			this.values = values;
			
			// A null exception leaves the field null; otherwise the stored throwable is the
			// wrapped one, not the argument.
			if (exception != null)
				this.exception = Util.wrapException(exception);
		}
		
		public Message(int severity, System.String message, System.Object[] values) : this(severity, message, values, null)
		{
		}
		
		public Message(int severity, System.String message) : this(severity, message, null, null)
		{
		}
		
		/// <summary>
		/// Return the status/severity of the message.
		/// </summary>
		
		public virtual int getStatus()
		{
			return status;
		}
		
		/// <summary>Return the message. </summary>
		/// <returns> the string with all placeholders replaced </returns>
		public virtual System.String getMessage()
		{
			// Placeholders are filled when read, so later setValues or setMessage calls change the
			// result.
			return com.elrevia.velbero.core.plugin.TemplateManager.getTemplateManager().format(message, values);
		}
		
		/// <summary>Return the message. </summary>
		/// <returns> the string with all placeholders replaced </returns>
		public virtual System.String getMessage(bool isXML)
		{
			// The flag is ignored; XML and plain callers get the same text.
			return getMessage();
		}
		
		/// <summary>
		/// Return the exception of the message.
		/// </summary>
		
		public virtual java.lang.Throwable getException()
		{
			return exception;
		}
		
		public virtual System.Object getProperty(System.String id)
		{
			// The map is created lazily by setProperty, so a message with no properties answers
			// null for every id.
			if (additionalValues != null)
			{
				return additionalValues.get(id);
			}
			
			return null;
		}
		
		public virtual void  setProperty(System.String id, System.Object value)
		{
			if (additionalValues == null)
			{
				additionalValues = new HashMap();
			}
			
			additionalValues.put(id, value);
		}
		
		public virtual void setValues(System.Object[] values)
		{
			this.values = values;
		}
		
		public virtual void setMessage(System.String message)
		{
			this.message = message;
		}
		
		/// <summary>
		/// Returns a string representation of the message.
		/// </summary>
		
		public override System.String ToString()
		{
			// Returns the raw template, placeholders unfilled, unlike getMessage().
			return message;
		}
	}
}
