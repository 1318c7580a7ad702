/*
 * A generic type parameter declaration with its constraints. The kind of each constraint decides
 * whether the parameter counts as an object or a struct. Derivation checks follow constraint
 * references through classes and other type parameters, sharing one set of visited declarations so
 * that cycles end.
 */
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.@internal.apt
{
	[JavaInterfaces("1;com/elrevia/velbero/apt/AptTemplateParameter;")]
	public class AptTemplateParameterImpl:AptDeclarationImpl, com.elrevia.velbero.apt.AptTemplateParameter
	{
		private com.elrevia.velbero.apt.AptTemplateParameterConstraint[] constraints;
		public AptTemplateParameterImpl(AptSourceAccessor sourceAccessor, System.Object ast, com.elrevia.velbero.apt.AptTemplateParameterConstraint[] constraints) : base(sourceAccessor, com.elrevia.velbero.apt.AptObject.GENERIC_PARAMETER_DECLARATION, ast, new com.elrevia.velbero.apt.AptAttribute[0], new com.elrevia.velbero.apt.AptModifier[0])
		{
			this.constraints = constraints;
		}

		public virtual com.elrevia.velbero.apt.AptTemplateParameterConstraint[] getConstraints()
		{
			return constraints;
		}

		public virtual bool isObject()
		{
			// No constraints means object-like. Otherwise every constraint of this implementation
			// must be of kind 601 or 603, and other constraint objects are skipped. E.g. kinds
			// [601, 603] give true and [602] gives false.
			if (constraints.Length == 0)
			{
				return true;
			}
			for (int i = 0; i < constraints.Length; i++)
			{
				com.elrevia.velbero.apt.AptTemplateParameterConstraint constraint = constraints[i];
				if (constraint is AptTemplateParameterConstraintImpl)
				{
					switch (((AptTemplateParameterConstraintImpl) constraint).getKind())
					{
						case com.elrevia.velbero.apt.AptObject.CLASS_CONSTRAINT:
						case com.elrevia.velbero.apt.AptObject.NEW_CONSTRAINT:
						{
							continue;
						}

						default:
						{
							return false;
						}
					}
				}
			}
			return true;
		}

		public virtual bool isStruct()
		{
			// Unlike isObject, no constraints means not a struct. Every constraint of this
			// implementation must be of kind 602 or 603, so [603] alone makes both checks true.
			if (constraints.Length == 0)
			{
				return false;
			}
			for (int i = 0; i < constraints.Length; i++)
			{
				com.elrevia.velbero.apt.AptTemplateParameterConstraint constraint = constraints[i];
				if (constraint is AptTemplateParameterConstraintImpl)
				{
					switch (((AptTemplateParameterConstraintImpl) constraint).getKind())
					{
						case com.elrevia.velbero.apt.AptObject.STRUCT_CONSTRAINT:
						case com.elrevia.velbero.apt.AptObject.NEW_CONSTRAINT:
						{
							continue;
						}

						default:
						{
							return false;
						}
					}
				}
			}
			return true;
		}

		public virtual bool isDerivedFrom(com.elrevia.velbero.apt.AptClass cls)
		{
			return isDerivedFrom1(cls, new java.util.HashSet());
		}

		private bool isDerivedFrom1(com.elrevia.velbero.apt.AptClass cls, java.util.HashSet antiLoop)
		{
			if (cls == null)
			{
				return false;
			}
			// When the target is the object class, the parameter's own kind decides first. If it
			// is neither object nor struct, the constraints are searched.
			if (cls.isObject())
			{
				if (isObject())
				{
					return true;
				}
				if (isStruct())
				{
					return false;
				}
			}
			for (int i = 0; i < constraints.Length; i++)
			{
				com.elrevia.velbero.apt.AptTemplateParameterConstraint cons = constraints[i];
				com.elrevia.velbero.apt.AptDeclaration d = cons.getReferencedDeclaration();
				// A null referenced declaration matches neither type test and is skipped. Each
				// declaration is entered at most once per call through antiLoop, and the class
				// check receives the same set.
				if (d is AptClassImpl)
				{
					if (antiLoop.contains(d))
					{
						continue;
					}
					antiLoop.add(d);
					if (((AptClassImpl) d).isDerivedFrom1(cls, antiLoop))
					{
						return true;
					}
				}
				else
				{
					if (d is AptTemplateParameterImpl)
					{
						if (antiLoop.contains(d))
						{
							continue;
						}
						antiLoop.add(d);
						if (((AptTemplateParameterImpl) d).isDerivedFrom1(cls, antiLoop))
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		public virtual bool isDerivedFrom(com.elrevia.velbero.apt.AptTemplateParameter cls)
		{
			return isDerivedFrom1(cls, new java.util.HashSet());
		}

		private bool isDerivedFrom1(com.elrevia.velbero.apt.AptTemplateParameter cls, java.util.HashSet antiLoop)
		{
			if (cls == null)
			{
				return false;
			}
			// Identity is the only direct match; otherwise only type-parameter constraints are
			// followed. E.g. for T : U and U : V, T.isDerivedFrom(V) goes through T, U and V and
			// returns true.
			if ((object) this == (object) cls)
			{
				return true;
			}
			foreach (com.elrevia.velbero.apt.AptTemplateParameterConstraint cons in getConstraints())
			{
				com.elrevia.velbero.apt.AptDeclaration d = cons.getReferencedDeclaration();
				if (d is AptTemplateParameterImpl)
				{
					if (antiLoop.contains(d))
					{
						continue;
					}
					antiLoop.add(d);
					if (((AptTemplateParameterImpl) d).isDerivedFrom1(cls, antiLoop))
					{
						return true;
					}
				}
			}
			return false;
		}

		public override  void  analyze(com.elrevia.velbero.apt.AptAnalyzer analyzer)
		{
		}
	}
}
