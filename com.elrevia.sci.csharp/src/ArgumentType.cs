using System;
using com.tormera.openapi.sci;
using com.elrevia.sci.csharp.resolution;

namespace com.elrevia.sci.csharp
{
	/// <summary>
	/// One argument of a call with its resolved type, tested against the parameters of the
	/// candidate function members (C# 7.4.2.1 applicability, 7.4.2.3 better conversion).
	/// </summary>
	public class ArgumentType
	{
		private SciExpression argument;

		private IResolvedType type;

		public ArgumentType(SciExpression argument, IResolvedType type)
		{
			this.argument = argument;
			this.type = type;
		}

		public virtual SciExpression getArgument()
		{
			return argument;
		}

		public virtual IResolvedType getType()
		{
			return type;
		}

		/// <summary>
		/// The argument's passing mode (value, ref, out) must be the parameter's; a value argument
		/// needs an implicit conversion to the parameter type, a ref or out argument the very type.
		/// </summary>
		public virtual bool isApplicableInNormalForm(SciParameter parameter, SciSymTable symTable)
		{
			return isApplicableInNormalForm(parameter, ((SciVariable) parameter).getType(), symTable);
		}

		/// <summary>
		/// As above, with the parameter taken to have parameterType (a generic delegate's type
		/// parameter with the type argument given for it).
		/// </summary>
		public virtual bool isApplicableInNormalForm(SciParameter parameter, SciType parameterType, SciSymTable symTable)
		{
			int parameterMode = OverloadResolver.getParameterPassingMode(parameter);
			if (OverloadResolver.getArgumentPassingMode(argument) != parameterMode)
			{
				return false;
			}
			if (parameterType == null)
			{
				return false;
			}
			// A type parameter (List<T>.Add(T), Id<T>(T)) takes the type argument given or inferred for it: any argument fits.
			if (!parameterType.isArray() && parameterType.getReferencedElement() == null)
			{
				return true;
			}
			if (parameterMode != 1)
			{
				return type.isTheSame(parameterType);
			}
			return type.isImplicitConversionExist(parameterType, symTable);
		}

		/// <summary>
		/// In the expanded form an argument for the params parameter is passed by value and needs
		/// an implicit conversion to the element type of the params array.
		/// </summary>
		public virtual bool isApplicableToParams(SciParameter paramsParameter, SciSymTable symTable)
		{
			if (OverloadResolver.getArgumentPassingMode(argument) != 1)
			{
				return false;
			}
			IResolvedType elementType = ResolvedTypeArray.getElementType(((SciVariable) paramsParameter).getType());
			if (elementType == null)
			{
				return false;
			}
			return type.isImplicitConversionExist(elementType, symTable);
		}

		/// <summary>
		/// Which of the conversions from this argument's type to left and to right is better:
		/// OverloadResolver.P_IS_BETTER for left, Q_IS_BETTER for right, NEITHER_IS_BETTER otherwise.
		/// </summary>
		public virtual int getBetterConversion(SciType left, SciType right)
		{
			if (left == null || right == null || ImplicitConversions.isEquals(left, right) && left.isArray() == right.isArray())
			{
				return OverloadResolver.NEITHER_IS_BETTER;
			}
			if (type.isTheSame(left))
			{
				return OverloadResolver.P_IS_BETTER;
			}
			if (type.isTheSame(right))
			{
				return OverloadResolver.Q_IS_BETTER;
			}
			bool leftToRight = ImplicitConversions.isExists(left, right);
			bool rightToLeft = ImplicitConversions.isExists(right, left);
			if (leftToRight && !rightToLeft)
			{
				return OverloadResolver.P_IS_BETTER;
			}
			if (rightToLeft && !leftToRight)
			{
				return OverloadResolver.Q_IS_BETTER;
			}
			String l = left.getCanonicalText();
			String r = right.getCanonicalText();
			if (isSignedBetter(l, r))
			{
				return OverloadResolver.P_IS_BETTER;
			}
			if (isSignedBetter(r, l))
			{
				return OverloadResolver.Q_IS_BETTER;
			}
			return OverloadResolver.NEITHER_IS_BETTER;
		}

		/// <summary>
		/// The signed integral type is the better target against an unsigned one it does not
		/// convert to: sbyte against byte, ushort, uint, ulong; short against ushort, uint, ulong;
		/// int against uint, ulong; long against ulong.
		/// </summary>
		private static bool isSignedBetter(String signed, String unsigned)
		{
			switch (signed)
			{
				case "System.SByte":
					return unsigned == "System.Byte" || unsigned == "System.UInt16" || unsigned == "System.UInt32" || unsigned == "System.UInt64";
				case "System.Int16":
					return unsigned == "System.UInt16" || unsigned == "System.UInt32" || unsigned == "System.UInt64";
				case "System.Int32":
					return unsigned == "System.UInt32" || unsigned == "System.UInt64";
				case "System.Int64":
					return unsigned == "System.UInt64";
			}
			return false;
		}
	}
}
