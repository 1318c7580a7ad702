/*
 * Models a declared variable, with kind codes tested by the is* predicates, along with its type,
 * initializer, init value, parameter index and the access expressions that refer to it.
 * addReference collects references in a growable list, and the first getReferences call freezes
 * that list into a cached array. reset clears both the list and the cache so references can be
 * gathered again. The use and assignment states are read from bits in the inherited mask.
 */
using com.ms.vjsharp.lang;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.util;

namespace com.elrevia.velbero.@internal.apt
{
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptVariable;")]
	public class AptVariableImpl : AptDeclarationImpl, AptVariable
	{
		private AptType type;

		private AptExpression initializer;

		private AptExpression initValue;

		private bool markIsInterface = true;

		private int parameterIndex;

		/// <summary>
		/// Lazily built snapshot of referenceList; null means getReferences has not built it since
		/// the last reset.
		/// </summary>
		private AptVariableAccessExpression[] references;

		private SafeArrayList referenceList;

		/// <summary>
		/// Shared empty result, so getReferences never returns null.
		/// </summary>
		private static readonly AptVariableAccessExpression[] NO_REFERENCES = new AptVariableAccessExpression[]{};

		public virtual bool isLocalVariable()
		{
			return kind == 98;
		}

		public virtual bool isFormalParameter()
		{
			return kind == 99;
		}

		public virtual bool isObjectField()
		{
			return kind == 100;
		}

		public virtual bool isEvent()
		{
			return kind == 102;
		}

		public virtual bool isProperty()
		{
			return kind == 104;
		}

		public virtual AptExpression getInitializer()
		{
			return initializer;
		}

		public virtual AptExpression getInitValue()
		{
			return initValue;
		}

		/// <summary>
		/// Both values are replaced together, and passing null clears either one.
		/// </summary>
		public virtual void setInitializer(AptExpression initValue, AptExpression initializer)
		{
			this.initializer = initializer;
			this.initValue = initValue;
		}

		public virtual int getParameterIndex()
		{
			return parameterIndex;
		}

		public virtual AptType getType()
		{
			return type;
		}

		public virtual void setParameterIndex(int parameterIndex)
		{
			this.parameterIndex = parameterIndex;
		}

		public override void visit(AptVisitor visitor)
		{
			visitor.visitVariable((AptVariable)this);
		}

		public override void analyze(AptAnalyzer analyzer)
		{
			analyzer.analyzeVariable((AptVariable)this);
		}

		public override void reset()
		{
			base.reset();
			referenceList = null;
			// Dropping the cache as well as the list is needed; otherwise getReferences would keep
			// returning the old array.
			references = null;
		}

		public override void visitChildren(AptVisitor visitor)
		{
			base.visitChildren(visitor);
			// Only the initializer is visited; initValue is not traversed.
			visitor.visitExpression(initializer);
		}

		public AptVariableImpl(int kind, object ast, AptAttribute[] attributes, AptModifier[] modifiers, AptType type, AptExpression initValue, AptExpression initializer):base(kind, ast, attributes, modifiers)
		{
			this.type = type;
			this.initValue = initValue;
			this.initializer = initializer;
		}

		public virtual void addReference(AptVariableAccessExpression expr)
		{
			// References to object fields are ignored, so a field's referenceList stays null and
			// getReferences returns the empty array.
			if (!isObjectField())
			{
				if (referenceList == null)
					referenceList = new SafeArrayList();
				// Adds made after getReferences has built its cache do not show in the result
				// until reset clears it.
				referenceList.add((object)expr);
			}
		}

		public virtual bool hasDisjointLiveArea()
		{
			return (mask & 32) != 0;
		}

		public virtual AptVariableAccessExpression[] getReferences()
		{
			if (references == null)
			{
				// For a parameter with no recorded references, the parent method's getBody is
				// called and its result discarded, so only any side effect matters; referenceList
				// is checked again right after.
				if (referenceList == null && isFormalParameter())
				{
					AptObject parent = getParent();
					if (parent is AptMethod)
						((AptMethod)parent).getBody();
				}
				if (referenceList == null)
					references = NO_REFERENCES;
				else
				{
					int size = referenceList.size();
					// The array is sized to the list's count at this moment.
					this.references = (AptVariableAccessExpression[])referenceList.toArray((object[])new AptVariableAccessExpression[size]);
				}
			}
			return references;
		}

		public virtual bool isValueUsed()
		{
			return (mask & 16) != 0;
		}

		public virtual bool isValueSet()
		{
			// Unlike the literal bits tested above, this uses the inherited ASSIGNED constant.
			return (mask & this.ASSIGNED) != 0;
		}
	}
}
