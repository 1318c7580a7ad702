using System;
using vjally.posix;
using System.Security;
using com.ms.vjcor;
using com.ms.vjsharp;
using com.ms.vjsharp.cor;
using java.lang;
namespace com.elrevia.velbero.core
{
	using AutoBoxing = System.Object;
	using AutoUnboxing = System.Object;
	/**
	*  Parameter registry interface
	*/
	
	public interface IParameterRegistry
	{
		/// Returns the parameters of this registry
		IParameter[] getParameters();
		/// returns the paramete for this id and type
		IParameter getParameter( System.String id,  int type);
		/// Registers a parameter with this registry
		bool addParameter( IParameter parameter);
		/// Removes a parameter. Use with caution.
		bool removeParameter( System.String id);
		/// Clears all parameters from this registry.
		void  clear();
		/// Gets a boolean parameter value.
		/// RETURN default value if the value is invalid or the parameter does not exist.
		bool getBooleanValue( System.String id,  bool defaultValue);
		/// Gets a int parameter value.
		/// RETURN default value if the value is invalid or the parameter does not exist.
		long getIntegerValue( System.String id,  long defaultValue);
		/// Gets a string parameter value.
		/// RETURN default value if the value is invalid or the parameter does not exist.
		System.String getStringValue( System.String id,  System.String defaultValue);
		/// <summary>
		/// Copy of the registry, exposed because System.Object's MemberwiseClone is protected. A
		/// shallow copy would share the parameter objects themselves, so a setValue on one registry
		/// would then show in the other.
		/// </summary>
		System.Object MemberwiseClone();
	}

}
