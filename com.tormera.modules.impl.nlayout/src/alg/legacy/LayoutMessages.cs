/*
 * Holds only constants: message types error 0, warning 1 and information 2, and the text for an
 * inheritance cycle in a diagram. Instances carry no state.
 */
namespace com.tormera.modules.impl.nlayout.alg.legacy
{
	public class LayoutMessages
	{
		public const int typeError = 0;
		public const int typeWarning = 1;
		public const int typeInformation = 2;
		public const string inheritanceCycle = "Inheritance cycle in diagram";
		public LayoutMessages()
		{
		}
		[global::com.ms.vjsharp.cor.JavaFlags(4227076)]
		public virtual object MemberwiseClone()
		{
			global::com.ms.vjsharp.lang.ObjectImpl.clone(this);
			object @object = base.MemberwiseClone();
			return @object;
		}
		[global::com.ms.vjsharp.cor.JavaFlags(4227073)]
		public override string ToString()
		{
			string @string = com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			return @string;
		}
	}
}
