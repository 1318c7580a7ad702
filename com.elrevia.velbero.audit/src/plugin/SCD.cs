/*
 * Checks classes that have java.io.Serializable or java.io.Externalizable among their ancestors.
 * Such a class is reported when it has fields and every field carries a bit from the modifier mask
 * 272. It is also reported when its first superclass is not serializable, is not Object, and has
 * no parameterless constructor that the subclass can access.
 */
using System;



using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.util;

namespace com.elrevia.velbero.audit.plugin
{
	
/// <summary> Rule for Serializable and Externalizable classes
/// 
/// </summary>

	public class SCD:AuditRuleImpl
	{
		public SCD():base(DECLARATION_GRP)
		{
		}
		
		public override void  visitClass(AptClass type)
		{
			if (isSerializable(type))
			{
				AptVariable[] fields = type.getFields();
				// containsAllDeclaration returns true for an empty array, so without the length
				// test a class with no fields would be reported.
				if (fields.Length > 0 && containsAllDeclaration(fields, 272))
				{
					message(type, "AuditSCD.1", new System.Object[]{type});
				}
				
				AptClass[] superClass = type.getSuperClass();
				
				// Only the first entry of the superclass array is checked.
				AptClass sc = superClass.Length > 0?superClass[0]:null;
				if (sc != null && (!validSuperClass(sc, type)))
				{
					message(type, "AuditSCD.2", new System.Object[]{type});
				}
			}
		}
		
		public virtual bool containsAllDeclaration(AptVariable[] decls, int flag)
		{
			for (int i = 0; i < decls.Length; i++)
			{
				if ((decls[i].getModifiers() & flag) == 0)
					return false;
			}
			return true;
		}
		
		private bool validSuperClass(AptClass superClass, AptClass subClass)
		{
			if (isSerializable(superClass))
				return true;
			else if (superClass.isObject())
				return true;

			AptMethod[] constructors = superClass.getConstructors();
			
			for (int i = 0; i < constructors.Length; i++)
			{
				AptVariable[] parameters = constructors[i].getParameters();
				// The first parameterless constructor the subclass may access ends the search with
				// true.
				if (parameters.Length == 0)
				{
					// Check visibility
					if (subClass.isSuperclassMemberAccessible(constructors[i]))
						return true;
				}
			}
			return false;
		}
		
		private bool isSerializable(AptClass type)
		{
			AptClass[] ancestors = type.getAncestors();
			for (int i = 0; i < ancestors.Length; i++)
			{
				System.String qName = ancestors[i].getQualifiedName();
				if (qName.Equals("java.io.Serializable") || qName.Equals("java.io.Externalizable"))
				{
					return true;
				}
			}
			return false;
		}
	}
}
