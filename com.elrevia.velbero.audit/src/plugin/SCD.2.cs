/*
 * Reports two cases among serializable classes: classes whose fields all carry the modifier bits
 * tested, and classes whose superclass is neither serializable nor offers an accessible
 * no-argument constructor. isSerializable decides whether a class is checked and is reused for the
 * superclass test.
 */
using com.ms.vjsharp;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.@internal.core.plugin.audit;


namespace com.elrevia.velbero.audit.plugin
{
	public class SCD : AuditRule
	{
		public SCD() : base(4)
		{
		}

		public override void visitClass(AptClass type)
		{
			bool serializable = isSerializable(type);
			if (serializable)
			{
				AptVariable[] decls = type.getFields();
				if (decls.Length > 0)
				{
					// Only tested when fields exist, since containsAllDeclaration returns true for
					// an empty array.
					if (containsAllDeclaration(decls, ((int)'\u0110')))
					{
						message(type, "AuditSCD.1", new object[]
						{
							type
						});
					}
				}
				AptClass sup_ = type.getSuperClass();
				if (sup_ != null)
				{
					if (!hasConstructorThatCallsSuperNoArg(sup_, type))
					{
						message(type, "AuditSCD.2", new object[]
						{
							type
						});
					}
				}
			}
		}

		public override bool containsAllDeclaration(AptVariable[] decls, int flag)
		{
			for (int i = 0; i < decls.Length; i++)
			{
				if ((decls[i].getModifiers() & flag) == 0)
				{
					return false;
				}
			}
			return true;
		}

		private bool hasConstructorThatCallsSuperNoArg(AptClass sup_, AptClass child)
		{
			// A serializable superclass passes regardless of its constructors.
			if (isSerializable(sup_))
			{
				return true;
			}
			AptMethod[] constructors = sup_.getConstructors();
			for (int i = 0; i < constructors.Length; i++)
			{
				if (constructors[i].getParameters().Length == 0)
				{
					if (child.isSuperclassMemberAccessible(constructors[i]))
					{
						return true;
					}
				}
			}
			return false;
		}

		private bool isSerializable(AptClass type)
		{
			// Inherited types are checked, including those inherited further up.
			AptClass[] supers = type.getInherited();
			for (int i = 0; i < supers.Length; i++)
			{
				string qname = supers[i].getQualifiedName();
				if (qname.Equals("java.io.Serializable") || qname.Equals("java.io.Externalizable"))
				{
					return true;
				}
				if (isSerializable(supers[i]))
				{
					return true;
				}
			}
			// After the inherited types, the superclass chain is followed. For example, C
			// extending B, where B's inherited list names java.io.Serializable, makes C
			// serializable.
			AptClass parent = type.getSuperClass();
			return parent != null && isSerializable(parent);
		}
	}
}
