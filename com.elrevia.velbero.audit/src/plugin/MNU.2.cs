/*
 * Reports methods and, when enabled, object fields that are never referenced. Each visited access
 * expression puts a Used marker on the declaration it refers to. analyzeMethod and analyzeVariable
 * report any declaration still without that marker, so their results hold only after every access
 * has been visited. The methods and fields parameters turn the two checks on or off; methods
 * defaults to on and fields to off.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.plugin.audit;
using com.ms.vjsharp;

namespace com.elrevia.velbero.audit.plugin
{

	public class MNU : AuditRule
	{
		private bool methods;
		private bool fields;
		
		public MNU()
			: base(6)
		{
		}
		
		private class Used : AptAuditData
		{
			public Used()
			{
			}
			
			public override System.Object MemberwiseClone()
			{
				com.ms.vjsharp.lang.ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
			
			public override System.String ToString()
			{
				return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			}
		}
		
		public override void  setParameters(IParameterRegistry registry)
		{
			methods = registry.getBooleanValue("methods", true);
			fields = registry.getBooleanValue("fields", false);
		}
		
		public override void  visitAccessExpression(AptAccessExpression expr)
		{
			// Skipping this access keeps a variable that is referenced only inside its own
			// initializer looking unused.
			if (isVariableInitialization(expr))
				return ;
			AptDeclaration decl = expr.getReferencedDeclaration();
			if ((System.Object) decl != null)
			{
				//Look for existing auditData
				Used flag = (Used) decl.getAuditData(java.lang.Class.FromType(typeof(Used)));
				// Marker Used means the declaration was referenced somewhere.
				if (flag == null)
					decl.setAuditData(new Used());
			}
		}
		// visitAccessExpression
		
		public override bool isVariableInitialization(AptAccessExpression acc)
		{
			AptVariable var = acc.getReferencedVariable();
			// True when the access refers to a variable and its direct parent is that variable's
			// initializer.
			return (var != null && ((System.Object) ((AptObject) acc).getParent() == (System.Object) var.getInitializer())) ? true : false;
		}
		
		public override void  analyzeMethod(AptMethod method)
		{
			// Destructors, constructors, methods without full info, methods Util treats as
			// read/write, main methods and delegates are never reported.
			if (!methods || method.isDestructor() || method.isConstructor() || !Util.hasFullInfo(method) || Util.isReadWriteMethod(method) || Util.isMainMethod(method) || method.isDelegate())
				return ;
			//if no AuditData, this method was not used - report this!
			if (method.getAuditData(java.lang.Class.FromType(typeof(Used))) == null)
			{
				message(method, "AuditMNU.1", new System.Object[]{method});
			}
		}
		
		public override void  analyzeVariable(AptVariable field)
		{
			if (!fields || !Util.hasFullInfo(field) || !field.isObjectField())
				return ;
			//if no AuditData, this field was not used - report this!
			if (field.getAuditData(java.lang.Class.FromType(typeof(Used))) == null && !field.getName().Equals("serialVersionUID") && !field.getName().Equals("serialPersistentFields"))
			{
				message(field, "AuditMNU.2", new System.Object[]{field});
			}
		}
	}
}
