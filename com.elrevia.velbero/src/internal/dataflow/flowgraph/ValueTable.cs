/*
 * Builds, for one analysed method, an indexed table of Var objects in a fixed order: seventeen
 * shared pseudo-value variables, one per value type, then this and super for instance methods
 * only, then the result for non-void methods, then the parameters, after which callers append
 * locals, members and temporaries. Each variable created here is given the current count as its
 * index, and addVariable appends it at that same slot, so its index equals its array position.
 * translateType maps a source type to a value-type code, and pseudo maps it to the matching shared
 * pseudo-value variable.
 */
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.@internal.dataflow.values;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.@internal.dataflow.tuples;

namespace com.elrevia.velbero.@internal.dataflow.flowgraph
{
	
	
	
	/// <summary> This class represents a value table, which contains a description of all the 
	/// variables allocated to store a value in a method. 
	/// </summary>
	public class ValueTable : IValueTable
	{
		
		
		
		/// <summary>
		/// Set only for instance methods; for static methods it stays null, as does superVar.
		/// </summary>
		private Var thisVar;
		private Var superVar;
		/// <summary>
		/// Null when the method returns void.
		/// </summary>
		private UserVariable resultVar;
		
		private static int numberOfExternalVars = 0;
		
		// Values that are always loaded in a method.
		// Try to avoid TBD's with there ....
		private static readonly UserVariable externalI1Variable = new UserVariable(ValueType.I1, "\u00ee\u00ee\u00eeI1\u00ee\u00ee\u00ee", UserVariable.DOMAIN_PSEUDO_VALUE);
		/// <summary>
		/// Each of these is a single static instance, so every ValueTable holds the same objects in
		/// its first seventeen slots.
		/// </summary>
		private static readonly UserVariable externalU1Variable = new UserVariable(ValueType.U1, "\u00ee\u00ee\u00eeU1\u00ee\u00ee\u00ee", UserVariable.DOMAIN_PSEUDO_VALUE);
		private static readonly UserVariable externalCharVariable = new UserVariable(ValueType.CHAR, "\u00ee\u00ee\u00eeChar\u00ee\u00ee\u00ee", UserVariable.DOMAIN_PSEUDO_VALUE);
		private static readonly UserVariable externalI2Variable = new UserVariable(ValueType.I2, "\u00ee\u00ee\u00eeI2\u00ee\u00ee\u00ee", UserVariable.DOMAIN_PSEUDO_VALUE);
		private static readonly UserVariable externalU2Variable = new UserVariable(ValueType.U2, "\u00ee\u00ee\u00eeU2\u00ee\u00ee\u00ee", UserVariable.DOMAIN_PSEUDO_VALUE);
		private static readonly UserVariable externalI4Variable = new UserVariable(ValueType.I4, "\u00ee\u00ee\u00eeI4\u00ee\u00ee\u00ee", UserVariable.DOMAIN_PSEUDO_VALUE);
		private static readonly UserVariable externalU4Variable = new UserVariable(ValueType.U4, "\u00ee\u00ee\u00eeU4\u00ee\u00ee\u00ee", UserVariable.DOMAIN_PSEUDO_VALUE);
		private static readonly UserVariable externalI8Variable = new UserVariable(ValueType.I8, "\u00ee\u00ee\u00eeI8\u00ee\u00ee\u00ee", UserVariable.DOMAIN_PSEUDO_VALUE);
		private static readonly UserVariable externalU8Variable = new UserVariable(ValueType.U8, "\u00ee\u00ee\u00eeU8\u00ee\u00ee\u00ee", UserVariable.DOMAIN_PSEUDO_VALUE);
		private static readonly UserVariable externalFloatVariable = new UserVariable(ValueType.FLOAT_, "\u00ee\u00ee\u00eeFloat\u00ee\u00ee\u00ee", UserVariable.DOMAIN_PSEUDO_VALUE);
		private static readonly UserVariable externalDoubleVariable = new UserVariable(ValueType.DOUBLE, "\u00ee\u00ee\u00eeDouble\u00ee\u00ee\u00ee", UserVariable.DOMAIN_PSEUDO_VALUE);
		private static readonly UserVariable externalBooleanVariable = new UserVariable(ValueType.BOOLEAN, "\u00ee\u00ee\u00eeBoolean\u00ee\u00ee\u00ee", UserVariable.DOMAIN_PSEUDO_VALUE);
		private static readonly UserVariable externalObjectVariable = new UserVariable(ValueType.OBJECT, "\u00ee\u00ee\u00eeObject\u00ee\u00ee\u00ee", UserVariable.DOMAIN_PSEUDO_VALUE);
		private static readonly UserVariable externalStringVariable = new UserVariable(ValueType.STRING, "\u00ee\u00ee\u00eeString\u00ee\u00ee\u00ee", UserVariable.DOMAIN_PSEUDO_VALUE);
		/// <summary>
		/// Unlike its neighbours, the void variable is built with DOMAIN_NORMAL rather than
		/// DOMAIN_PSEUDO_VALUE.
		/// </summary>
		private static readonly UserVariable externalVoidVariable = new UserVariable(ValueType.VOID, "\u00ee\u00ee\u00eeVoid\u00ee\u00ee\u00ee", UserVariable.DOMAIN_NORMAL);
		private static readonly UserVariable externalNullableVariable = new UserVariable(ValueType.NULLABLE, "\u00ee\u00ee\u00eeNullable\u00ee\u00ee\u00ee", UserVariable.DOMAIN_PSEUDO_VALUE);
		private static readonly UserVariable externalBadVariable = new UserVariable(ValueType.BAD, "\u00ee\u00ee\u00eeBad\u00ee\u00ee\u00ee", UserVariable.DOMAIN_PSEUDO_VALUE);
		
		/// <summary>
		/// Count of slots in use and also the index handed to the next variable created;
		/// printBrief, findUserVariable and getVariables stop here rather than at vars.Length.
		/// </summary>
		private int numberOfVars = 0;
		// Stores number of special vars
		private int numberOfSpecial;
		/// <summary>
		/// May have spare null slots past numberOfVars; the slots below it are filled in insertion
		/// order.
		/// </summary>
		private Var[] vars;
		
		public ValueTable(AptMethod method)
		{
			int modifiers = method.getModifiers();
			// numberOfVars is still 0 here, so the array starts with 15 slots; the seventeen
			// pseudo-values below overflow it, and addVariable grows it to 25 when the sixteenth
			// is added.
			int size = numberOfVars + 15; // Give some more space for future additions
			if (size < 0)
				throw new System.ArgumentException();
			vars = new Var[size];
			
			// First we add the ExternalVariables which we always need and should always be the first ones
			
			addVariable(externalI1Variable);
			addVariable(externalU1Variable);
			addVariable(externalCharVariable);
			addVariable(externalI2Variable);
			addVariable(externalU2Variable);
			addVariable(externalI4Variable);
			addVariable(externalU4Variable);
			addVariable(externalI8Variable);
			addVariable(externalU8Variable);
			addVariable(externalFloatVariable);
			addVariable(externalDoubleVariable);
			addVariable(externalBooleanVariable);
			addVariable(externalObjectVariable);
			addVariable(externalStringVariable);
			addVariable(externalVoidVariable);
			addVariable(externalNullableVariable);
			addVariable(externalBadVariable);
			
			// Add variables
			if ((modifiers & AptModifiers.STATIC) == 0)
			{
				// The index is read from numberOfVars before the add, so this lands at 17 and
				// super at 18, matching their array slots.
				thisVar = new SpecialVariable(SpecialVariable.THIS_TYPE, SpecialVariable.THIS, numberOfVars);
				addVariable(thisVar);
				superVar = new SpecialVariable(SpecialVariable.SUPER_TYPE, SpecialVariable.SUPER, numberOfVars);
				addVariable(superVar);
			}
			else
			{
				// No slots are added for static methods, so numberOfSpecial below becomes 16, the
				// index of the last pseudo-value, instead of 18.
				thisVar = null;
				superVar = null;
			}
			
			// Record number of last special variable
			numberOfSpecial = numberOfVars - 1;
			
			// Add result
			AptType typeRef = method.getReturnType();
			// When present, the result sits directly after the special variables, at index
			// numberOfSpecial + 1.
			if (typeRef.getKind() != AptType.VOID_TYPE)
			{
				resultVar = new UserVariable(translateType(typeRef), UserVariable.RESULT_NAME, UserVariable.PARAMETER, null, numberOfVars);
				addVariable(resultVar);
			}
			else
			{
				resultVar = null;
			}
			
			// Add parameters
			AptVariable[] par = method.getParameters();
			for (int i = 0; i < par.Length; i++)
			{
				// Parameters follow in declaration order, with the loop position i passed
				// separately from the table index; for an instance method returning int with two
				// parameters they get indices 20 and 21.
				UserVariable parVar = new ParameterVariable(translateType(par[i].getType()), par[i].getName(), par[i], numberOfVars, i);
				addVariable(parVar);
			}
		}

		/// <summary> Determine external type of general AptType type.</summary>
		/// <param name="typeRef">a type ref
		/// </param>
		/// <returns> a Var
		/// </returns>
		public virtual UserVariable pseudo(AptType typeRef)
		{
			// A missing type and any array, whatever its element type, fall back to the shared
			// object pseudo-value.
			if (typeRef == null)
				return externalObjectVariable;
			// If its an array give it an object type
			if (typeRef.getNumberOfArrayDimensions() != 0)
				return externalObjectVariable;
			int kind = typeRef.getKind();
			switch(kind)
			{
				
				case AptType.BOOLEAN_TYPE: 
					return externalBooleanVariable;
				
				case AptType.BYTE_TYPE: 
					return externalI1Variable;
				
				case AptType.SHORT_TYPE: 
					return externalI2Variable;
				
				case AptType.CHAR_TYPE: 
					return externalCharVariable;
				
				case AptType.INT_TYPE: 
					return externalI4Variable;
				
				case AptType.LONG_TYPE: 
					return externalI8Variable;
				
				case AptType.U2_TYPE: 
					return externalU2Variable;
				
				case AptType.U4_TYPE: 
					return externalU4Variable;
				
				case AptType.U8_TYPE: 
					return externalU8Variable;
				
				case AptType.FLOAT_TYPE: 
					return externalFloatVariable;
				
				case AptType.DOUBLE_TYPE: 
					return externalDoubleVariable;
				
				case AptType.U1_TYPE: 
					return externalU1Variable;
				
				case AptType.VOID_TYPE: 
					return externalVoidVariable;
				
				case AptType.BAD_TYPE: 
					return externalBadVariable;
				
				case AptType.ENUM_CONSTANT_TYPE: 
					return externalObjectVariable;
				
				case AptType.ENUM_TYPE: 
				case AptType.INTERFACE_TYPE: 
				case AptType.CLASS_TYPE: 
				case AptType.CS_ENUM_TYPE: 
					// The string and nullable checks run before the object fallback, so a string
					// class type yields the string pseudo-value.
					if (typeRef.isString())
						return externalStringVariable;
					else if (typeRef.isNullable())
						return externalNullableVariable;
					return externalObjectVariable;
				
				// Unlike translateType, kinds with no case here, such as NULL_TYPE or STRUCT_TYPE,
				// get the object pseudo-value rather than an unknown code.
				default: 
					return externalObjectVariable;
				
			}
		}
		
		
		/// <summary>
		/// Maps a source type to a ValueType code: null gives UNKNOWN, any array gives ARRAY,
		/// primitive kinds map one to one, string and nullable class types get their own codes, and
		/// unlisted kinds give UNKNOWN; it reads no table state.
		/// </summary>
		public static int translateType(AptType typeRef)
		{
			if (typeRef == null)
				return com.elrevia.velbero.@internal.dataflow.values.ValueType.UNKNOWN;
			// If its an array give it an array type
			if (typeRef.getNumberOfArrayDimensions() != 0)
				return com.elrevia.velbero.@internal.dataflow.values.ValueType.ARRAY;
			
			// Try to get a type from its kind
			int kind = typeRef.getKind();
			switch(kind)
			{
				
				case AptType.BOOLEAN_TYPE: 
					return com.elrevia.velbero.@internal.dataflow.values.ValueType.BOOLEAN;
				
				case AptType.BYTE_TYPE: 
					return com.elrevia.velbero.@internal.dataflow.values.ValueType.I1;
				
				case AptType.SHORT_TYPE: 
					return com.elrevia.velbero.@internal.dataflow.values.ValueType.I2;
				
				case AptType.CHAR_TYPE: 
					return com.elrevia.velbero.@internal.dataflow.values.ValueType.CHAR;
				
				case AptType.INT_TYPE: 
					return com.elrevia.velbero.@internal.dataflow.values.ValueType.I4;
				
				case AptType.LONG_TYPE: 
					return com.elrevia.velbero.@internal.dataflow.values.ValueType.I8;
				
				case AptType.U2_TYPE: 
					return com.elrevia.velbero.@internal.dataflow.values.ValueType.U2;
				
				case AptType.U4_TYPE: 
					return com.elrevia.velbero.@internal.dataflow.values.ValueType.U4;
				
				case AptType.U8_TYPE: 
					return com.elrevia.velbero.@internal.dataflow.values.ValueType.U8;
				
				case AptType.FLOAT_TYPE: 
					return com.elrevia.velbero.@internal.dataflow.values.ValueType.FLOAT_;
				
				case AptType.DOUBLE_TYPE: 
					return com.elrevia.velbero.@internal.dataflow.values.ValueType.DOUBLE;
				
				case AptType.U1_TYPE: 
					return com.elrevia.velbero.@internal.dataflow.values.ValueType.U1;
				
				case AptType.NULL_TYPE: 
				case AptType.NAMESPACE_TYPE: 
				case AptType.ENUM_CONSTANT_TYPE: 
				case AptType.ANNOTATION_TYPE: 
				case AptType.STRUCT_TYPE: 
				case AptType.DELEGATE_TYPE: 
				// CS_ENUM_TYPE goes straight to OBJECT here, while pseudo runs it through the
				// string and nullable checks first.
				case AptType.CS_ENUM_TYPE: 
					return com.elrevia.velbero.@internal.dataflow.values.ValueType.OBJECT;
				
				case AptType.VOID_TYPE: 
					return com.elrevia.velbero.@internal.dataflow.values.ValueType.VOID;
				
				case AptType.ENUM_TYPE: 
				case AptType.INTERFACE_TYPE: 
				case AptType.CLASS_TYPE: 
					if (typeRef.isString())
					{
						return com.elrevia.velbero.@internal.dataflow.values.ValueType.STRING;
					}
					else if (typeRef.isNullable())
					{
						return com.elrevia.velbero.@internal.dataflow.values.ValueType.NULLABLE;
					}
					else
					{
						return com.elrevia.velbero.@internal.dataflow.values.ValueType.OBJECT;
					}
				
				default: 
					return com.elrevia.velbero.@internal.dataflow.values.ValueType.UNKNOWN;
				
			}
		}
		
		
		/// <summary> Find a given UserVariable by its key. Note' that this only searches the
		/// user variables, i.e. parameters, locals AND members, not the temp. variable nor the
		/// special variables, since they are not user defined.
		/// </summary>
		public virtual IUserVariable findUserVariable(object key)
		{
			// The scan starts at numberOfSpecial, the index of the last special slot, so that slot
			// is examined too, and runs to numberOfVars; entries that are not UserVariable
			// instances are passed over by the type test.
			for (int i = numberOfSpecial; i < numberOfVars; i++)
			{
				
				Var v = vars[i];
				if (v is UserVariable)
				{
					UserVariable varValue = (UserVariable) v;
					// For object operands == is reference identity, so the caller must pass the
					// same key instance the variable was created with; the first match in index
					// order wins.
					if (varValue.getKey() == key)
					{
						return varValue;
					}
				}
			}
			// Null when no variable in the scanned range carries that key.
			return null;
		}


		/// <summary> Add a user defined variable. The variable can be of type Parameter or Local, 
		/// indicated by by <b>varKind</b>.
		/// </summary>
		public virtual IUserVariable addUserVariable(AptVariable var, int varKind)
		{
			UserVariable newVar = new UserVariable(translateType(var.getType()), var.getName(), varKind, var, numberOfVars);
			addVariable(newVar);
			return newVar;
		}
		
		/// <summary> Add a user defined member variable.</summary>
		/// <param name="var">variable to add
		/// </param>
		public virtual IUserVariable addMemberVariable(AptVariable var)
		{
			UserVariable newVar = new MemberVariable(translateType(var.getType()), var.getName(), var, numberOfVars);
			addVariable(newVar);
			return newVar;
		}

		/// <summary> Add a temp. variable by reference. The actual variable will be allocated already.
		/// </summary>
		public virtual ITempVariable addTempVariable(int type, ITuple source)
		{
			// The cast requires source to be the concrete Tuple type; any other ITuple
			// implementation throws InvalidCastException.
			TempVariable newVar = new TempVariable(type, (Tuple) source, numberOfVars);
			addVariable(newVar);
			return newVar;
		}

		/// <summary> Return an array of all the variables.</summary>
		public virtual Var[] getVariables()
		{
			// Make sure that vectors are of equal size
			if (vars.Length != numberOfVars)
			{
				// Trims the backing array to exactly numberOfVars so callers can treat Length as
				// the count; the next addVariable then finds the array full and grows it again.
				Var[] newVars = new Var[numberOfVars];
				System.Array.Copy(vars, 0, newVars, 0, numberOfVars);
				vars = newVars;
			}
			// The internal array itself is returned, so writes through it change the table.
			return vars;
		}

		public virtual Var getVar(int i)
		{
			// Only the array bounds are checked: an index at or past numberOfVars but below
			// capacity returns null, and one past capacity throws IndexOutOfRangeException.
			return vars[i];
		}

		public virtual string printBrief()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append("Dump of variables table\n");
			for (int i = 0; i < numberOfVars; i++)
			{
				Var v = vars[i];
				sb.Append(" . ");
				sb.Append(v.printBrief());
				sb.Append(" [idx = " + v.getVarIndex() + "]\n");
			}
			return sb.ToString();
		}
		
		/// <returns> number of special variables
		/// </returns>
		public int numberOfSpecialVars()
		{
			// This is an index, not a count: 18 for instance methods and 16 for static ones.
			return numberOfSpecial;
		}
		
		public Var getThisVar()
		{
			return thisVar;
		}
		
		public Var getSuperVar()
		{
			return superVar;
		}
		
		public UserVariable getResultVar()
		{
			return resultVar;
		}
 
		public int getNumberOfVars()
		{
			return numberOfVars;
		}

		private void  addVariable(Var v)
		{
			if (numberOfVars == vars.Length)
			{
				// Growth is 10 slots while the array holds at most 100, then a tenth of its
				// length; for example 25 grows to 35 and 200 to 220.
				int increaseNumberOfVars = vars.Length <= 100?10:vars.Length / 10;
				// The increment passes 10000 once the array reaches 100010 slots, and from then on
				// a full array throws instead of growing.
				if (increaseNumberOfVars > 10000)
				{
					throw new System.OutOfMemoryException("Number of vars is too large: " + numberOfVars);
				}
				
				if ((vars.Length + increaseNumberOfVars) < 0)
				{
					throw new System.ArgumentException();
				}
				Var[] oldVars = new Var[vars.Length + increaseNumberOfVars];
				System.Array.Copy(vars, 0, oldVars, 0, vars.Length);
				vars = oldVars;
			}
			// Appends at numberOfVars, the same value each variable created in this class received
			// as its index.
			vars[numberOfVars++] = v;
		}

		public override string ToString()
		{
			return base.ToString();
		}
	}
}
