/*
 * Reports fields that are not final, protected or private, and skips anonymous classes and
 * structs.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.misc.audit;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.util;

namespace com.elrevia.velbero.audit.plugin
{
	/// <summary> PPA: All public class attributes defined in Java have read and write access functions<p>
	/// 
	/// <p> 
	/// For all public class attributes, public (non static, value of return type must be of attribute type) read - and public (non static, void, parameter type must be of attribute type) write - methods must exist. 
	/// Additional to participate in formal analysis, the attributes must be declared public and final. 
	/// Non compliance with the last item is reported, if parameter 'formally' is set to true. Default is false. 
	/// </p> 
	/// 
	/// </summary>
	public class PPA:com.elrevia.velbero.audit.impl.AuditRuleImpl
	{
		private bool formally;
		private bool allowPackage;

		public PPA() : base(4)
		{
		}
		
		public override void setParameters(IParameterRegistry registry)
		{
			formally = registry.getBooleanValue("Formally", false);
			allowPackage = registry.getBooleanValue("Allow package attributes", false);
		}
		
		public override void visitClass(AptClass type)
		{
			if (type.isAnonymous() || type.isStruct())
				return ;
			AptVariable[] fields = type.getFields();
			for (int i = 0; i < fields.Length; i++)
			{
				if (fields[i].isFinal() || fields[i].isProtected() || fields[i].isPrivate())
					continue ;
				// With Allow package attributes set, fields that are not public pass and only
				// public fields are reported.
				if (allowPackage && !fields[i].isPublic())
					continue ;
				// Unless Formally is set, a class with no executable fragments reports nothing.
				// The first reportable field ends the visit of the whole class.
				if (!formally && type.getExecutableFragments().Length == 0)
					return ;
				message(fields[i], "AuditPPA.1", new AptObject[]{fields[i]});
			}
			return ;
		}
	}
}
