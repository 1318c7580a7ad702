/*
 * Abstract base of every flow-graph variable: it stores the value type and table index given to
 * its constructor, and subclasses report the kind and the temp and constant flags. defaultDomain
 * and emptyDomain choose a starting value domain from the kind. Kinds 4 and 5 get
 * ObjectDomain.build(8, null, null). Kinds 2 and 3 pass the declared variable's type, when there
 * is one, to ValueDomain together with the value type.
 */
using System;
using com.elrevia.velbero.apt;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.elrevia.velbero.@internal.dataflow.values;
namespace com.elrevia.velbero.@internal.dataflow.flowgraph
{
public  abstract class Var : com.elrevia.velbero.dataflow.flowgraph.IVar
{
    public abstract int getVariableKind();
	private int valueType;

    public abstract bool isTemp();
	
    public abstract bool isConstant();
	
	public virtual System.String getName()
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
		return 1;
	}
	
	public virtual com.elrevia.velbero.apt.AptVariable getVariable()
	{
		return null;
	}
	
	[com.ms.vjsharp.cor.JavaFlags(0)]
	public Var(int type, int varIndexValue)
	{
		valueType = type;
		varIndex = varIndexValue;
	}
	
	public virtual void  printBrief(java.io.PrintStream out_Renamed)
	
	{
		out_Renamed.print("var");
	}
	
	[com.ms.vjsharp.cor.JavaFlags(17)]
	public int getVarIndex()
	
	{
		return varIndex;
	}
	
	private int varIndex;

    /// <summary>
    /// True only for kinds 2 and 3; callers rely on this to cast to UserVariable, so any other
    /// subclass reporting either kind makes that cast throw.
    /// </summary>
    [com.ms.vjsharp.cor.JavaFlags(18)]
    private bool isUser ()
    {
        int flag;
        if ((this.getVariableKind() != 2
                &&
                this.getVariableKind() != 3)
            )
        {
            flag = 0;
        }
        else
        {
            flag = 1;
        }

        return flag != 0;
    }

    /// <summary>
    /// Kinds 4 and 5 return before the value type is read. For a user kind whose key is null, such
    /// as $result, typeRef stays null and only the value type drives getDefault; every other kind
    /// also passes a null typeRef.
    /// </summary>
    public virtual ValueDomain defaultDomain()
    {
        AptType typeRef;
        typeRef = null;
        if (this.getVariableKind() == 4
            ||
            this.getVariableKind() == 5)
        {
            typeRef = null;
            return
                com.elrevia.velbero.@internal.dataflow.values.ObjectDomain
                .build(8, typeRef, typeRef);
        }
        if (this.isUser())
        {
            AptVariable var;
            object obj;
            obj = ((com.elrevia.velbero.@internal.dataflow.flowgraph.UserVariable) this).getKey();
            if (obj != null)
            {
                var = ((com.elrevia.velbero.apt.AptVariable) obj);
                typeRef = var.getType();
            }
        }
        return
            com.elrevia.velbero.@internal.dataflow.values.ValueDomain.getDefault(this.getValueType(), typeRef);
    }

    /// <summary>
    /// Follows defaultDomain step for step but ends in ValueDomain.getEmpty instead of getDefault.
    /// </summary>
    public virtual ValueDomain emptyDomain()
    {
        AptType typeRef;
        typeRef = null;
        if (this.getVariableKind() == 4
            || this.getVariableKind() == 5)
        {
            typeRef = null;
            return
                com.elrevia.velbero.@internal.dataflow.values.ObjectDomain
                .build(8, typeRef, typeRef);
        }
        if (this.isUser())
        {
            AptVariable var;
            object obj;
            obj = ((com.elrevia.velbero.@internal.dataflow.flowgraph.UserVariable) this).getKey();
            if (obj != null)
            {
                var = (AptVariable) obj;
                typeRef = var.getType();
            }
        }
        return com.elrevia.velbero.@internal.dataflow.values.ValueDomain.getEmpty(this.getValueType(), typeRef);
    }

    [com.ms.vjsharp.cor.JavaFlags(4227076)]
	[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupported" +
	"Exception;")]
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
