/*
 * Builds and holds one method's table of flow-graph variables in a growable array, where each
 * entry created here gets its own array position as its index. The constructor fills the table in
 * a fixed order: the shared static pseudo entries, then a this/super pair unless bit 16 of the
 * method modifiers is set, then $result unless the return kind is 109, then one entry per
 * parameter. iFirstRegVar marks where the regular part starts, and later add* calls append user,
 * member and temporary variables after it. pseudo and translateType map the same type kinds to a
 * shared pseudo entry and to an integer value type.
 */
using System;
using com.elrevia.velbero.@internal.dataflow.values;
using com.elrevia.velbero.apt;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
namespace com.elrevia.velbero.@internal.dataflow.flowgraph
{
public  class ValueTable : com.elrevia.velbero.dataflow.flowgraph.IValueTable
{
	/// <summary> This variable points to the Java pseudo-variable denoting the 'this' object.
	/// 
	/// </summary>
	private com.elrevia.velbero.@internal.dataflow.flowgraph.Var thisVar;
	
	/// <summary> This variable points to the Java pseudo-variable denoting the 'super' object.
	/// 
	/// </summary>
	private com.elrevia.velbero.@internal.dataflow.flowgraph.Var superVar;
	
	/// <summary> This variable points to the return value of the method being analysed.
	/// 
	/// </summary>
	private com.elrevia.velbero.@internal.dataflow.flowgraph.UserVariable resultVar;
	
	private static int hFields = 0;
	
	/// <summary> Pseudo var for each class known to the analysis.
	/// 
	/// </summary>
	private static readonly com.elrevia.velbero.@internal.dataflow.flowgraph.UserVariable @bool;
	
	private static readonly com.elrevia.velbero.@internal.dataflow.flowgraph.UserVariable @byte;

    private static readonly com.elrevia.velbero.@internal.dataflow.flowgraph.UserVariable @enum;
	
	private static readonly com.elrevia.velbero.@internal.dataflow.flowgraph.UserVariable @char;
	
	private static readonly com.elrevia.velbero.@internal.dataflow.flowgraph.UserVariable @double;

    private static readonly com.elrevia.velbero.@internal.dataflow.flowgraph.UserVariable @float;
	
	private static readonly com.elrevia.velbero.@internal.dataflow.flowgraph.UserVariable @int;
	
	private static readonly com.elrevia.velbero.@internal.dataflow.flowgraph.UserVariable @long;
	
	private static readonly com.elrevia.velbero.@internal.dataflow.flowgraph.UserVariable @short;
	
	private static readonly com.elrevia.velbero.@internal.dataflow.flowgraph.UserVariable pseudoType10;
	
	private static readonly com.elrevia.velbero.@internal.dataflow.flowgraph.UserVariable pseudoType11;
	
	private static readonly com.elrevia.velbero.@internal.dataflow.flowgraph.UserVariable pseudoType13;
	
	private static readonly com.elrevia.velbero.@internal.dataflow.flowgraph.UserVariable refType;
	
	private static readonly com.elrevia.velbero.@internal.dataflow.flowgraph.UserVariable stringType;
	
	private static readonly com.elrevia.velbero.@internal.dataflow.flowgraph.UserVariable @void;
	
	private static readonly com.elrevia.velbero.@internal.dataflow.flowgraph.UserVariable unknown;
	
	/// <summary> Total number of variables known to the analysis.
	/// 
	/// </summary>
	private int nVariables;
	
	/// <summary> Indes of the first user variable (i.e. followed by pseudo variables).
	/// 
	/// </summary>
	private int iFirstRegVar;
	
	/// <summary> An array of references to variables known to the analysis.
	/// 
	/// </summary>
	private com.elrevia.velbero.@internal.dataflow.flowgraph.Var[] variables;
	
	public ValueTable(com.elrevia.velbero.apt.AptMethod method)
	{
        
        // Read once; only bit 16 is tested, to decide whether this and super get slots.
        int modifiers = method.getModifiers();
        
        ValueTable table = this;
        // nVariables is still zero here, so the array starts with 15 slots; the 16 pseudo adds
        // fill them, and the last of those grows the array to 25.
        int size = nVariables + 15;
        if (size < 0)
        {
            throw new java.lang.NegativeArraySizeException();
        }
        table.variables = new com.elrevia.velbero.@internal.dataflow.flowgraph.Var[size];
        
        // Hook pseudo users
        this.add(@bool);
        this.add(@byte);
        this.add(@enum);
        this.add(@char);
        this.add(@double);
        this.add(@float);
        this.add(@int);
        this.add(@long);
        this.add(@short);
        this.add(pseudoType10);
        this.add(pseudoType11);
        this.add(pseudoType13);
        this.add(refType);
        this.add(stringType);
        this.add(@void);
        this.add(unknown);
        
        // Create ths
        if ((modifiers & 16) == 0)
        {
            // Each variable gets nVariables as its index just before add stores it at that same
            // position, so super takes the slot after this.
            thisVar = new com.elrevia.velbero.@internal.dataflow.flowgraph.SpecialVariable(14, 4, nVariables);
            this.add(thisVar);
            superVar = new com.elrevia.velbero.@internal.dataflow.flowgraph.SpecialVariable(14, 5, nVariables);
            this.add(superVar);
        }
        else
        {
            // Without these slots, getThisVar and getSuperVar return null and iFirstRegVar is two
            // lower.
            thisVar = null;
            superVar = null;
        }
        // Points at the first regular slot, so numberOfSpecialVars counts every special and pseudo
        // slot and findUserVariable scans none of them.
        iFirstRegVar = nVariables;

        AptType returnType;
        returnType = method.getReturnType();
        // pseudo maps kind 109 to the void entry and translateType maps it to 17; for that kind no
        // $result slot exists and getResultVar returns null.
        if (((com.elrevia.velbero.apt.AptObject) returnType).getKind() != 109)
        {
            // $result is a plain UserVariable of kind 2 with no declared variable, so its key is
            // null; it sits at iFirstRegVar, the first slot findUserVariable scans.
            resultVar = new com.elrevia.velbero.@internal.dataflow.flowgraph.UserVariable(com.elrevia.velbero.@internal.dataflow.flowgraph.ValueTable.translateType(returnType), "$result", 2, null, nVariables);
            this.add(resultVar);
        }
        else
        {
            resultVar = null;
        }
        
        // Create user variables
        AptVariable[] parameters;
        parameters = method.getParameters();
        // Parameters follow in declaration order, and each constructor also receives the
        // parameter's position i in that list.
        for (int i = 0; i < parameters.Length; i++)
        {
            com.elrevia.velbero.@internal.dataflow.flowgraph.UserVariable uservar;
            uservar = new com.elrevia.velbero.@internal.dataflow.flowgraph.ParameterVariable(com.elrevia.velbero.@internal.dataflow.flowgraph.ValueTable.translateType(parameters[i].getType()), ((com.elrevia.velbero.apt.AptDeclaration) parameters[i]).getName(), parameters[i], nVariables, i);
            this.add(uservar);
        }
	}

    /// <summary>
    /// Null and array types give refType, kinds 123 and 125 give stringType only when isString
    /// holds, and any kind outside the switch also gives refType. Example: kind 114 returns the
    /// enum entry, and translateType gives 9 for the same kind.
    /// </summary>
    public virtual com.elrevia.velbero.@internal.dataflow.flowgraph.UserVariable
    pseudo ( AptType typeRef ) 
    {
        if (typeRef == null)
            return refType;
        if (typeRef.getNumberOfArrayDimensions() != 0)
            return refType;

        switch (((com.elrevia.velbero.apt.AptObject) typeRef).getKind())
        {
          // Kinds 116 and 117 give the int and long pseudo variables, matching value types 6 and 7
          // from translateType, and kind 113 maps to the double entry, whose value type is 4.
          case 108 : return unknown;
          case 109 : return @void;
          case 110 : return @bool;
          case 111 : return @byte;
          case 112 : return @char;
          case 113 : return @double;
          case 114 : return @enum;
          case 115 : return @float;
          case 116 : return @int;
          case 117 : return @long;
          case 118 : return @short;
          case 119 : return pseudoType10;
          case 120 : return pseudoType11;
          case 121 : return pseudoType13;
          case 122 : return refType;
          case 123 :
          case 125 : return
                  (typeRef.isString ())?stringType:refType;
        }
        return refType;
    }

    /// <summary>
    /// Translate a type as given by JavaAPI types to a type expressed on value types.
    /// </summary>

    public static int translateType(AptType typeRef)
	{
        if (typeRef == null)
            return 0;
        if (typeRef.getNumberOfArrayDimensions() != 0)
            return 15;

        switch (((com.elrevia.velbero.apt.AptObject) typeRef).getKind())
        {
          case 109 : return 17;
          case 110 : return 1;
          case 111 : return 2;
          case 112 : return 3;
          case 113 : return 4;
          case 114 : return 9;
          case 115 : return 5;
          case 116 : return 6;
          case 117 : return 7;
          case 118 : return 8;
          case 119 : return 10;
          case 120 : return 11;
          case 121 : return 13;
          case 122 : return 14;
          case 123 :
          case 125 : return
                  (typeRef.isString ())?16:14;
        }
        return 0;
	}

    /// <summary>
    /// Scans only the regular slots and returns the first UserVariable whose key is the very same
    /// object, compared by reference rather than Equals. A declared variable added twice leaves its
    /// later entry unreachable, a null key matches $result when that slot exists, and no match
    /// gives null.
    /// </summary>
    public virtual com.elrevia.velbero.dataflow.flowgraph.IUserVariable findUserVariable(System.Object key)
	{
		for (int i = iFirstRegVar; i < nVariables; i++)
		{
			com.elrevia.velbero.@internal.dataflow.flowgraph.Var v = variables[i];
            
			if (v is UserVariable)
            {
                UserVariable userVar = (UserVariable)v;
				if (userVar.getKey() == key)
					return userVar;
            }
		}
		return null;
	}
	
	/// <summary>
	/// Appends without checking for an existing entry; the value type comes from translateType of
	/// the declared type, and the index is the slot add is about to fill.
	/// </summary>
	public virtual com.elrevia.velbero.dataflow.flowgraph.IUserVariable addUserVariable(com.elrevia.velbero.apt.AptVariable var, int varKind)
	{
        
        ValueTable table = this;
        com.elrevia.velbero.@internal.dataflow.flowgraph.UserVariable uservar;
        uservar = new com.elrevia.velbero.@internal.dataflow.flowgraph.UserVariable(com.elrevia.velbero.@internal.dataflow.flowgraph.ValueTable.translateType(var.getType()), ((com.elrevia.velbero.apt.AptDeclaration) var).getName(), varKind, var, nVariables);
        table.add(uservar);
        return uservar;
	}
	/// <summary>
	/// Same path as addUserVariable, but builds a MemberVariable, whose constructor takes no kind.
	/// </summary>
	virtual public com.elrevia.velbero.dataflow.flowgraph.IUserVariable addMemberVariable(com.elrevia.velbero.apt.AptVariable var)
	{
        
        ValueTable table = this;
        com.elrevia.velbero.@internal.dataflow.flowgraph.UserVariable uservar;
        uservar = new com.elrevia.velbero.@internal.dataflow.flowgraph.MemberVariable(com.elrevia.velbero.@internal.dataflow.flowgraph.ValueTable.translateType(var.getType()), ((com.elrevia.velbero.apt.AptDeclaration) var).getName(), var, nVariables);
        table.add(uservar);
        return uservar;
	}
	
	
	/// <summary>
	/// source is cast to Tuple, so any other ITuple implementation throws InvalidCastException;
	/// type is used as given, not translated.
	/// </summary>
	public virtual com.elrevia.velbero.dataflow.flowgraph.ITempVariable addTempVariable(int type, com.elrevia.velbero.dataflow.flowgraph.ITuple source)
	{
        
        ValueTable table = this;
        com.elrevia.velbero.@internal.dataflow.flowgraph.TempVariable tempVar;
        tempVar = new com.elrevia.velbero.@internal.dataflow.flowgraph.TempVariable(type, (com.elrevia.velbero.@internal.dataflow.tuples.Tuple) source, nVariables);
        table.add(tempVar);
        return tempVar;
	}
	/// <summary>
	/// Trims the backing array to exactly nVariables entries and keeps the trimmed copy as the
	/// backing store, so the caller receives the live array. The next add finds it full and
	/// reallocates, and after that the array returned earlier no longer sees new entries.
	/// </summary>
	public virtual com.elrevia.velbero.@internal.dataflow.flowgraph.Var[] getVariables()
	{
		if (variables.Length != nVariables)
		{
			com.elrevia.velbero.@internal.dataflow.flowgraph.Var[] nArray;
            {
                int size = nVariables;
                if (size < 0)
                {
                    throw new java.lang.NegativeArraySizeException();
                }
                nArray = new com.elrevia.velbero.@internal.dataflow.flowgraph.Var[size];
            }
			System.Array.Copy((System.Array) variables, 0, (System.Array) nArray, 0, nVariables);
			variables = nArray;
		}
		return variables;
	}
	/// <summary>
	/// Indexes the backing array directly: positions from nVariables up to its length return null,
	/// and positions past the length throw IndexOutOfRangeException.
	/// </summary>
	public virtual com.elrevia.velbero.@internal.dataflow.flowgraph.Var getVar(int i)
	{
		return variables[i];
	}
	
	public virtual void  print(java.io.PrintStream out_Renamed)
	
	{
		out_Renamed.println("Dump of variables table");
		for (int i = 0; i < nVariables; i++)
		{
			com.elrevia.velbero.@internal.dataflow.flowgraph.Var @var = variables[i];
			out_Renamed.print(" . ");
			@var.printBrief(out_Renamed);
			out_Renamed.println(" [idx = " + @var.getVarIndex() + "]");
		}
	}
	
	/// <summary>
	/// Counts the 16 pseudo entries plus this and super when they exist, giving 18 or 16.
	/// </summary>
	[com.ms.vjsharp.cor.JavaFlags(17)]
	public int numberOfSpecialVars()
	
	{
		return iFirstRegVar;
	}
	
	[com.ms.vjsharp.cor.JavaFlags(17)]
	public com.elrevia.velbero.@internal.dataflow.flowgraph.Var getThisVar()
	
	{
		return thisVar;
	}
	
	[com.ms.vjsharp.cor.JavaFlags(17)]
	public com.elrevia.velbero.@internal.dataflow.flowgraph.Var getSuperVar()
	
	{
		return superVar;
	}
	
	[com.ms.vjsharp.cor.JavaFlags(17)]
	public com.elrevia.velbero.@internal.dataflow.flowgraph.UserVariable getResultVar()
	
	{
		return resultVar;
	}
	
	[com.ms.vjsharp.cor.JavaFlags(17)]
	public int getNumberOfVars()
	
	{
		return nVariables;
	}

    /// <summary>
    /// Grows by 10 slots whenever full, copying the old entries, then stores var at position
    /// nVariables and increments the count; the negative-length check trips only if length plus 10
    /// overflows int.
    /// </summary>
    [com.ms.vjsharp.cor.JavaFlags(18)]
    private void add ( Var var ) 
    {
        Var[] grown;
        int newLength;
        if (nVariables == variables.Length) 
        {
            newLength = variables.Length + 10;
            if (newLength < 0)
            {
                throw new java.lang.NegativeArraySizeException();
            }
            grown = new Var[newLength];
            System.Array.Copy((System.Array) variables, 0, (System.Array) grown, 0, variables.Length);
            variables = grown;
        }
        Var[] vars;
        int index;
        vars = variables;
        index = nVariables;
        nVariables = index + 1;
        vars[index] = var;
    }

    /// <summary>
    /// base.MemberwiseClone makes a shallow copy, so the clone shares the variables array and every
    /// entry with this table.
    /// </summary>
    [com.ms.vjsharp.cor.JavaFlags(4227076)]
	[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
    public virtual System.Object MemberwiseClone() 
    {
        ObjectImpl.clone((System.Object)this);
        return base.MemberwiseClone();
    }
	
    [com.ms.vjsharp.cor.JavaFlags(4227073)]
	public override System.String ToString() 
    {
        return ObjectImpl.jloToString((System.Object)this);
    }
}
}
