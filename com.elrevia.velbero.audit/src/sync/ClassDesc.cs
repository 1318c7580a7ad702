/*
 * Lock-analysis data attached to a class. It holds a monitor vertex for instances and one for the
 * metaclass, both created by the LockAnalyzer, and linked lists of method and field descriptors.
 * addMethod and addField prepend a new node and return it.
 */
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.audit.sync
{
public class ClassDesc : AptAuditData
{
	public MethodDesc methods;
	public FieldDesc fields;
	public AptClass cls;
	public GraphVertex classMonitor;
	public GraphVertex metaclassMonitor;
	public ClassDesc(LockAnalyzer la, AptClass cls)
	{
		this.cls = cls;
		classMonitor = la.createVertex();
		metaclassMonitor = la.createVertex();
	}
	public virtual MethodDesc addMethod(AptMethod mth)
	{
		return methods = new MethodDesc(methods, this, mth);
	}
	public virtual FieldDesc addField(AptVariable key)
	{
		return fields = new FieldDesc(fields, this, key);
	}
}
}
