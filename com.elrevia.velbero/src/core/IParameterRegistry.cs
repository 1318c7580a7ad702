/*
 * Collection of parameters keyed by string id. getParameter also takes one of the
 * IParameter_Fields type codes, and each typed getter takes a caller-supplied default value.
 */
namespace com.elrevia.velbero.core
{
	[com.ms.vjsharp.cor.JavaInterface]
	public interface IParameterRegistry
	{
		IParameter[] getParameters(bool includeHidden);
		IParameter getParameter(string id, int type);
		bool addParameter(IParameter parameter);
		bool removeParameter(string id);
		void clear();
		bool getBooleanValue(string id, bool defaultValue);
		long getIntegerValue(string id, long defaultValue);
		string getStringValue(string id, string defaultValue);
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		object MemberwiseClone();
		void assign(IParameterRegistry parameterRegistry);
	}
}
