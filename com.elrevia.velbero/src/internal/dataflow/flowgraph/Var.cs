/*
 * Base class for every entry in a method's value table, holding a value-type code and a table
 * index that are fixed at construction. Subclasses supply the variable kind and the temp and
 * constant flags, and may override the name, the underlying AptVariable and the value kind, which
 * default to null, null and PICKLIST. defaultDomain and emptyDomain derive value ranges from the
 * value type, adding a declared source type only for parameters and locals that carry a key.
 */
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.@internal.dataflow.values;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.@internal.dataflow.flowgraph
{
	
	
	/// <summary> This class represents a variable in a method.</summary>
	public abstract class Var : IVar
	{
		
		private int valueType;
		private int varIndex;

		/// <returns> kind of variable
		/// </returns>
		public abstract int getVariableKind();
		/// <returns> if variable is temporary
		/// </returns>
		public abstract bool isTemp();
		/// <returns> if variable is not to be the target of an assignment
		/// </returns>
		public abstract bool isConstant();

		public virtual string getName()
		{
			return null;
		}

		public virtual bool isVariable()
		{
			return true;
		}
		
		public virtual int getValueType()
		{
			return valueType;
		}

		public virtual int getValueKind()
		{
			return com.elrevia.velbero.@internal.dataflow.values.ValueKind.PICKLIST;
		}

		public virtual AptVariable getVariable()
		{
			return null;
		}

		public Var(int type, int varIndexValue)
		{
			valueType = type;
			varIndex = varIndexValue;
		}

		public virtual string printBrief()
		{
			return "var";
		}

		/// <returns> index of the variable
		/// </returns>
		public int getVarIndex()
		{
			return varIndex;
		}
		
		/// <returns> true if varaible has should be tracked
		/// </returns>
		private bool isTrackable()
		{
			// Only parameter and local kinds count, and the domain methods rely on this test
			// before casting to IUserVariable.
			if (getVariableKind() == UserVariable.PARAMETER || getVariableKind() == UserVariable.LOCAL)
				return true;
			return false;
		}

		/// <summary> Get default value domain.</summary>
		public virtual com.elrevia.velbero.@internal.dataflow.values.ValueDomain defaultDomain()
		{
			// this and super get an object domain built with null types instead of one derived
			// from their value type.
			if (getVariableKind() == SpecialVariable.THIS || getVariableKind() == SpecialVariable.SUPER)
			{
				AptType type = null;
				
				
				return ObjectDomain.build(ValueDomain.NORMAL, type, type);
			}
			
			AptType typeRef = null;
			if (isTrackable())
			{
				// Assumes every parameter or local implements IUserVariable and that a non-null
				// key is an AptVariable; otherwise the cast throws InvalidCastException.
				System.Object key = ((IUserVariable) this).getKey();
				if (key != null)
				{
					typeRef = ((AptVariable) key).getType();
				}
			}
			// typeRef stays null for other kinds and for keyless variables, so then only the value
			// type shapes the domain.
			return com.elrevia.velbero.@internal.dataflow.values.ValueDomain.getDefault(getValueType(), typeRef);
		}
		
		/// <summary> Get empty value domain.</summary>
		public virtual com.elrevia.velbero.@internal.dataflow.values.ValueDomain emptyDomain()
		{
			if (getVariableKind() == SpecialVariable.THIS || getVariableKind() == SpecialVariable.SUPER)
			{
				AptType type = null;
				
				
				return com.elrevia.velbero.@internal.dataflow.values.ObjectDomain.build(com.elrevia.velbero.@internal.dataflow.values.ValueDomain.NORMAL, type, type);
			}
			AptType typeRef = null;
			if (isTrackable())
			{
				System.Object key = ((IUserVariable) this).getKey();
				if (key != null)
				{
					typeRef = ((AptVariable) key).getType();
				}
			}
			// Mirrors defaultDomain step for step and differs only in asking for the empty range.
			return com.elrevia.velbero.@internal.dataflow.values.ValueDomain.getEmpty(getValueType(), typeRef);
		}

		public override string ToString()
		{
			return base.ToString();
		}
	}
}
