using System;
using Elrevia.SCI;
using Elrevia.Together.OpenAPI3.SDA;

/// <summary>
/// Variables are mostly created by their declarations. They are then put into the <see cref="ProcessingContext"/>.
/// This way the visitor can distinguish
/// between defined variables and other "text pieces".
/// </summary>
internal class ObjectDescriptor
{
	/// <summary>
	/// The name of the variable as defined in the source code.
	/// </summary>
	protected String msName;
	/// <summary>
	/// The type as a java-model object.
	/// </summary>
	protected SciClass mazType;
	/// <summary>
	/// true, if the variable type name references a static inner class.
	/// </summary>
	private bool mbIsStaticVariable;

	/// <summary>
	/// True, if the variable represents the reflective this-reference.
	/// Therefore the variablename must not be printed (e.g. this.getName()).
	/// </summary>
	private bool mbIsThis;

	/// <summary>
	/// True, if the variable is hidden.
	/// </summary>
	private bool mbIsHidden;

	/// <summary>
	/// The name that should be used while printing this variable.
	/// May be null, in this case the method <code>GetSimpleName()</code> can be used.
	/// This name only must be unique in current processing context, there is(!!) no globally identifier!
	/// </summary>
	private String msPrintableName;
	/// <summary>
	/// Cached key of a static variable.
	/// </summary>
	private String msIdentifierName;
	/// <summary>
	/// Cached key of a this-reference.
	/// </summary>
	private String msThisIdentifierName;
	/// <summary>
	/// true, if this variable is identified by its postfix.
	/// </summary>
	private bool mbHasScrideData;

	
	/// <summary>
	/// Null until SetSdaObject is called; nothing here fills it.
	/// </summary>
	private SdaObject mazObjectCache;
	

	/// <summary>
	/// Variables have some postfix, which is added to differentiate between equal-named ones.
	/// For instance stack-parameters can have the same name as static-variables.
	/// <para>
	/// never use null.
	/// </para>
	/// </summary>
	private String msPostfix;


	/// <summary>
	/// AddVariable passes the element's qualified name as postfix, so such variables display that
	/// name while their key stays the simple name.
	/// </summary>
	internal ObjectDescriptor(String name, SciClass type, String postfix)
	{
		msName = name;
		mazType = type;
		msPostfix = postfix;
	}

	internal ObjectDescriptor(String name, SciClass type)
	{
		msName = name;
		mazType = type;
		msPostfix = "";
	}

	#region package methods
	/// <summary>
	/// Returns the printable name of this variable.
	/// It may be different to its qualified name.
	/// This name is chosen to be "unique" in its local context.
	/// </summary>
	/// <returns>the printable name of this variable.</returns>
	internal String GetDisplayName()
	{
		// Order matters: static wins over this, which wins over postfix and the generated
		// anonymous name.
		if (IsStatic())
			return "static";

		else if (IsThis())
			return "this";


		else if (IsPostfixed() && msPostfix.Length > 0)
			return msPostfix;

		else if (msName == null)
		{
			// anonymous classes will be resolved to a generated name
			if (msPrintableName != null)
				return msPrintableName;
			else
			{
				// Shared cache with GetSimpleName, so both return the same generated name once
				// either has created it.
				msPrintableName = _CreateInstanceName();
				return msPrintableName;
			}
		}

		// A non-empty postfix is shown even when the postfixed flag is not set.
		if (msPostfix.Length > 0)
			return msPostfix;
		else
			return msName;
	}

	/// <summary>
	/// Returns the key identifying this variable.
	/// Static variables and this-references are qualified by the name of their class.
	/// </summary>
	/// <returns>the key of this variable.</returns>
	internal String GetKey()
	{
		// Static and this keys are built once from the current class. A later SetClass or
		// SetStatic does not change a key already returned.
		if (IsStatic())
		{
			if (msIdentifierName == null)
				msIdentifierName = "static_<" + GetClass().QualifiedName + ">";
			return msIdentifierName;
		}
		if (IsThis())
		{
			if (msThisIdentifierName == null)
				msThisIdentifierName = "this_<" + GetClass().QualifiedName + ">";
			return msThisIdentifierName;
		}
		// Stack-Parameter, Java-Instancevariablen und Dummies bekommen Identifier ohne die Namen zu aendern
		// da diese Variable bereits qualifiziert sind.
		else if (IsPostfixed() || msName == null)
			return GetDisplayName();
		// The plain key ignores the postfix, so key and display name can differ for the same
		// variable.
		return msName;
	}


	/// <summary>
	/// Returns the name of the variable without its postfix.
	/// </summary>
	/// <returns></returns>
	internal String GetSimpleName()
	{
		if (IsStatic())
			return "static";

		else if (IsThis())
			return "this";

		else if (IsPostfixed() || msName == null)
		{
			// anonymous classes will be resolved to a generated name
			if (msPrintableName != null)
				return msPrintableName;
			else
			{
				msPrintableName = _CreateInstanceName();
				return msPrintableName;
			}
		}

		return msName;
	}

	/// <summary>
	/// True, if the variable is static, a this-reference, postfixed or anonymous.
	/// </summary>
	/// <returns></returns>
	internal bool IsSpecial()
	{
		if (IsStatic() || IsThis() || IsPostfixed() || msName == null)
			return true;
		return false;
	}




	/// <summary>
	/// True, if the variable type name references a static inner class.
	/// </summary>
	/// <returns>true, if the variable type name references a static inner class.</returns>
	internal bool IsStatic()
	{
		return mbIsStaticVariable;
	}


	/// <summary>
	/// Returns the type of the variable.
	/// </summary>
	/// <returns></returns>
	internal SciClass GetClass()
	{
		return mazType;
	}

	/// <summary>
	/// Overwrite the variables name.
	/// </summary>
	/// <param name="name"></param>
	internal void SetName(String name)
	{
		msName = name;
	}

	/// <summary>
	/// The variable has a type.
	/// </summary>
	/// <param name="type">type of variable</param>
	internal void SetClass(SciClass type)
	{
		mazType = type;
	}

	internal void SetStatic(bool isStaticVariable)
	{
		mbIsStaticVariable = isStaticVariable;
	}

	/// <summary>
	/// True, if the variable represents the reflective this-reference.
	/// Therefore the variablename must not be printed.
	/// </summary>
	/// <returns></returns>
	internal bool IsThis()
	{
		return mbIsThis;
	}

	internal void SetThis(bool isThis)
	{
		mbIsThis = isThis;
	}

	internal bool IsHidden()
	{
		return mbIsHidden;
	}

	internal void SetHidden(bool isHidden)
	{
		mbIsHidden = isHidden;
	}

	internal bool IsPostfixed()
	{
		return mbHasScrideData;
	}

	internal void SetPostfixed(bool hasScrideData)
	{
		mbHasScrideData = hasScrideData;
	}
	/// <summary>
	/// Returns an SdaObject uniquely corresponding to this 
	/// variable, if cached and available.
	/// </summary>
	/// <returns></returns>
	internal SdaObject GetSdaObject()
	{
		return mazObjectCache;
	}

	internal void SetSdaObject(SdaObject o)
	{
		this.mazObjectCache = o;
	}

	public override string ToString()
	{
		return "Variable " + GetKey() + ":" + GetClass().QualifiedName;
	}

	/// <summary>
	/// Equality uses class and key only, so descriptors with different display names can still be
	/// equal.
	/// </summary>
	public override bool Equals(object obj)
	{
		if (this == obj)
			return true;

		if (obj is ObjectDescriptor)
		{
			ObjectDescriptor var = (ObjectDescriptor)obj;
			if (!(var.GetClass().Equals(this.GetClass())))
				return false;
			if (!(var.GetKey().Equals(this.GetKey())))
				return false;

			return true; // identities match
		}
		else
			return false;
	}

	public override int GetHashCode()
	{
		SciClass type = GetClass();
		int classHash = type == null ? 0 : type.GetHashCode();
		return unchecked(classHash * 31 + GetKey().GetHashCode());
	}
	#endregion package methods

	#region private methods
	/// <summary>
	/// Requires a non-null type with a non-empty name. Text up to the last '.' is dropped, then the
	/// first letter is lower-cased, or "a" is prepended if it is already lower case. For example,
	/// "x.Order" gives "order" and "x.item" gives "aItem".
	/// </summary>
	private String _CreateInstanceName()
	{
		String qualifiedName = mazType.Name;
		if (qualifiedName.LastIndexOf('.') > -1)
			qualifiedName = qualifiedName.Substring(qualifiedName.LastIndexOf('.') + 1);
		System.Text.StringBuilder buff = new System.Text.StringBuilder();
		if (char.IsUpper(qualifiedName[0]))
			buff.Append(char.ToLower(qualifiedName[0]));
		else
		{
			buff.Append('a');
			buff.Append(char.ToUpper(qualifiedName[0]));
		}

		for (int i = 1; i < qualifiedName.Length; i++)
			buff.Append(qualifiedName[i]);

		return buff.ToString();
	}
	#endregion private methods
}
