/*
 * Builds exception messages from resource keys. Each constructor hands the key, and up to four
 * parameters or an array, to XMIInterchangeMessages, so the text is resolved and formatted when
 * the exception is created. A key with no resource yields the key between exclamation marks, null
 * single parameters become empty text, and array elements are passed on unchanged.
 */
using System;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using java.lang;

namespace Elrevia.Together.XMIExchange.util
{
	public class XMIException : global::java.lang.Exception 
	{
		public XMIException(string keyValue) : base(XMIInterchangeMessages.getString(keyValue))
		{
		}

		public XMIException(string keyValue, string param1) : base(XMIInterchangeMessages.getFormattedString(keyValue, param1))
		{
		}

		public XMIException(string keyValue, string param1, string param2) : base(XMIInterchangeMessages.getFormattedString(keyValue, param1, param2))
		{
		}

		public XMIException(string keyValue, string param1, string param2, string param3) : base(XMIInterchangeMessages.getFormattedString(keyValue, param1, param2, param3))
		{
		}

		public XMIException(string keyValue, string param1, string param2, string param3, string param4) : base(XMIInterchangeMessages.getFormattedString(keyValue, param1, param2, param3, param4))
		{
		}

		public XMIException(string keyValue, string[] parameters) : base(XMIInterchangeMessages.getFormattedString(keyValue, parameters))
		{
		}
	}
}
