/*
 * Reports each property of a visited class that has a setter but no getter, raising AuditWOP.1
 * with the property as its argument.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;

namespace com.elrevia.velbero.audit.plugin
{
public class WOP : AuditRuleImpl
{
	public WOP()
		: base(DECLARATION_GRP)
	{
	}

	public override void visitClass(AptClass type)
	{
		AptProperty[] properties = type.getProperties();
		for (int i = 0; i < properties.Length; i++)
			if (properties[i].getGetter() == null
				&& properties[i].getSetter() != null)
				message(properties[i], "AuditWOP.1", new object[] {properties[i]});
	}
} 
}
