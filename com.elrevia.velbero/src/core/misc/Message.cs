/*
 * Holds a severity, a message template with its values and an optional exception for messages not
 * tied to a source position, and produces text only when a template formatter is supplied. Extra
 * data can be attached through string-keyed properties.
 */
using System.Collections.Generic;
using com.elrevia.velbero.util;

namespace com.elrevia.velbero.core.misc
{
	/// <summary>
	/// General message which is not related to any AST node.
	/// </summary>
	public class Message : IMessage
	{
		private int severity;
		public readonly string message;
		private System.Collections.IDictionary properties;
		public readonly object[] values;
		private java.lang.Throwable exception;

		public Message(int severity, string message, object[] values, java.lang.Throwable exception)
		{
			this.severity = severity;
			this.message = message;
			this.values = values;
			// The exception is stored through Util.wrapException; a null exception leaves the
			// field null.
			if (exception != null)
			{
				this.exception = Util.wrapException(exception);
			}
		}

		public Message(int severity, string message, object[] values)
			: this(severity, message, values, null)
		{
		}

		public Message(int severity, string message)
			: this(severity, message, null, null)
		{
		}

		public virtual int getStatus()
		{
			return severity;
		}

		public virtual string getMessage(ITemplateFormatter m)
		{
			// Formatting is left to the formatter, with values that are null when either shorter
			// constructor was used.
			return m.format(message, values);
		}

        public virtual string getMessage(ITemplateFormatter m, bool isXML)
        {
            // The XML flag does not change the result.
            return getMessage(m);
        }

		public virtual java.lang.Throwable getException()
		{
			return exception;
		}

        public virtual object getProperty(string id)
		{
			// The table is created only on the first setProperty, so earlier reads return null.
			if (properties != null)
			{
				return properties[id];
			}
			return null;
		}

		public virtual void setProperty(string id, object value)
		{
			if (properties == null)
			{
				properties = new System.Collections.Hashtable();
			}
			properties[id] = value;
		}

		public override string ToString()
		{
			// Returns the raw template, not the formatted text.
			return message;
		}
	}
}
