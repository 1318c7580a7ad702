/*
 * Represents a literal, keeping both the boxed value and its source text; each typed getter casts
 * that value and fails if the value holds another type.
 */
using System;
using com.elrevia.velbero.apt;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
namespace com.elrevia.velbero.@internal.apt
{
	[JavaInterfaces("1;com/elrevia/velbero/apt/AptLiteralExpression;")]
	public class AptLiteralExpressionImpl : AptExpressionImpl, AptLiteralExpression
	{
		private object value;
		private string text;

		public virtual object getValue()
		{
			return value;
		}

		public virtual bool getBooleanValue()
		{
			return ((java.lang.Boolean)value).booleanValue();
		}

		public virtual long getLongValue()
		{
			return ((java.lang.Number)value).longValue();
		}

		public virtual int getIntValue()
		{
			return ((java.lang.Number)value).intValue();
		}

		public virtual char getCharValue()
		{
			// Accepts a Character directly or narrows any Number through intValue, so an Integer
			// of 65 yields 'A'.
			return !(value is java.lang.Character) ? (char)((java.lang.Number)value).intValue() : ((java.lang.Character)value).charValue();
		}

		public virtual double getDoubleValue()
		{
			return ((java.lang.Number)value).doubleValue();
		}

		public virtual string getStringValue()
		{
			return (string)value;
		}

		public override bool isConstant()
		{
			return true;
		}

		public override bool Equals(object o)
		{
			// Compares values only, ignoring kind and type: the literals are equal if both values
			// are the same reference, including both null, or if the other value equals this one.
			return o is AptLiteralExpression ? ((AptLiteralExpression)o).getValue() == value || ((AptLiteralExpression)o).getValue() != null && ((AptLiteralExpression)o).getValue().Equals(value) : false;
		}

		public override int GetHashCode()
		{
			// A null value hashes to the kind alone; a string goes through StringImpl.hashCode and
			// any other value through its own GetHashCode, each XORed with the kind.
			return value != null ? kind ^ (!(value is string) ? value.GetHashCode() : StringImpl.hashCode((string)value)) : kind;
		}

		public override void visit(AptVisitor visitor)
		{
			visitor.visitLiteralExpression(this);
		}

		public AptLiteralExpressionImpl(int kind, object ast, AptType type, object value, string text)
			:base(kind, ast, type)
		{
			this.value = value;
			this.text = text;
		}

		public virtual string getText()
		{
			return text;
		}
	}
}
