/*
 * For each method name in a class, checks the first method with that name. It walks up the
 * superclass chain and collects each superclass's accessible methods of that name. It drops those
 * whose signatures the declaring class also declares, and reports the method with the signatures
 * left over from the nearest superclass that has any.
 */
using System;
using System.Text;
using com.elrevia.velbero;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.plugin;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.util;
using com.elrevia.velbero.@internal.core.plugin.audit;
using com.ms.vjsharp;

namespace com.elrevia.velbero.audit.plugin
{
	public class OWS:com.elrevia.velbero.audit.plugin.AuditRule
	{
		public OWS():base(4)
		{
		}
		
		/// <summary>
		/// Checks each distinctly named method of the class.
		/// </summary>
		/// <param name="type">The class to visit.</param>
		public override void  visitClass(AptClass type)
		{
			java.util.HashSet map = new java.util.HashSet();
			AptMethod[] methods = type.getMethods();
			for (int i = 0; i < methods.Length; i++)
			{
				// The HashSet of names means that overloads after the first method with a given
				// name are not processed on their own.
				if (!map.contains(methods[i].getName()))
				{
					processMethod(methods[i]);
					map.add(methods[i].getName());
				}
			}
		} //visitClass
		
		private void  processMethod(AptMethod method)
		{
			if (method.isPrivate() || method.isStatic() || method.isFinal() || method.isAbstract())
				return ;
			
			AptClass sup = method.getDeclaringClass().getSuperClass();
			while (sup != null)
			{
				// Example: if the class declares foo(int) and the superclass has public foo(int)
				// and foo(long), foo(int) is removed and the message lists the foo(long)
				// signature.
				java.util.List methods = checkMethod(method, sup);
				if (methods != null && methods.size() > 0)
				{
					java.util.Iterator it = methods.iterator();
					SafeArrayList methodSignList = new SafeArrayList();
					while (it.hasNext())
					{
						System.Text.StringBuilder s = new System.Text.StringBuilder();
						AptMethod tmpMethod = (AptMethod) it.next();
						s.Append(tmpMethod.getName()).Append('(');
						AptVariable[] paramList = tmpMethod.getParameters();
						for (int i = 0; i < paramList.Length; i++)
						{
							if (i > 0)
								s.Append(", ");
							s.Append(paramList[i].getType().getTypeName());
						}
						s.Append(')');
						methodSignList.add(s.ToString());
					}
					message(method, "AuditOWS.1", new System.Object[]{(System.Object[]) methodSignList.toArray(new System.String[methodSignList.size()])});
					// Only the nearest superclass with leftover methods is reported; the return
					// skips the classes above it.
					return ;
				}
				sup = sup.getSuperClass();
			}
		} //processMethod
		
		
		private java.util.List checkMethod(AptMethod method, AptClass superClass)
		{
			java.util.List list = getAccessibleMethodsInSuper(superClass, method);
			if (list != null)
			{
				java.util.Iterator it = list.iterator();
				while (it.hasNext())
				{
					AptMethod m = (AptMethod) it.next();
					if (method.getDeclaringClass().findMethod(m.getSignature(), false) != null)
						it.remove();
				}
			}
			return list;
		} //checkMethod
		
		
		private java.util.List getAccessibleMethodsInSuper(AptClass clazz, AptMethod method)
		{
			java.util.List superMethodList = null;
			System.String methodName = method.getName();
			AptMethod[] methodList = clazz.getMethods();
			for (int i = 0; i < methodList.Length; i++)
			{
				if (methodName.Equals(methodList[i].getName()))
				{
					// Accessible means public, protected, or internal in the same package as the
					// method. The method returns null rather than an empty list when none match,
					// and checkMethod passes that null on.
					if (methodList[i].isPublic() || methodList[i].isProtected() || (methodList[i].isInternal() && methodList[i].getPackage() == method.getPackage()))
					{
						if (superMethodList == null)
							superMethodList = new SafeArrayList();
						superMethodList.add(methodList[i]);
					}
				}
			}
			return superMethodList;
		} //getAccessibleMethodsInSuper
	} //class OWS
	
} //namespace
