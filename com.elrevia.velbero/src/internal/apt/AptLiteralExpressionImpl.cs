/*
 * Holds a constant literal from the source: its parsed value object, its original text, and
 * whether it came from a macro. The typed getters convert the stored value on demand, widening
 * characters and booleans to numbers. They throw ClassCastException when the value is a string
 * that cannot be converted. Two literals compare equal when their values are equal, whatever else
 * differs.
 */
using com.elrevia.velbero.apt;
using CharType = System.Char;
using System;

namespace com.elrevia.velbero.@internal.apt
{
	
	
	
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptLiteralExpression;")]	public class AptLiteralExpressionImpl:AptExpressionImpl, AptLiteralExpression
	{
		/// <summary>
		/// Boxed as a Java object, either a String, Character, Boolean or Number, or null; the
		/// getters below dispatch on which one it is.
		/// </summary>
		private System.Object value;
		private System.String text;
		
		
		private bool myMacro;


		
		public virtual System.Object getValue()
		{
			return value;
		}
		
		public virtual bool getBooleanValue()
		{
			if(value is System.String)
			{
				throw new java.lang.ClassCastException("Cannot convert String '" + value + "' to boolean.");
			}
			return ((java.lang.Boolean) value).booleanValue();
		}
		
		public virtual long getLongValue()
		{
			if (value is System.String)
			{
				// In language code 16 a one-character string counts as a character, so "A" yields
				// 65; longer strings, or strings in any other language, throw.
				if(getLanguage() == 16 && ((System.String)value).Length == 1)
					return (long) ((System.String)value)[0];
				throw new java.lang.ClassCastException("Cannot convert String '" + value + "' to long.");
			}
			if (value is java.lang.Character)
				return (long)((java.lang.Character)value).charValue();
			if (value is java.lang.Boolean)
				return ((java.lang.Boolean)value).booleanValue() ? 1 : 0;
			return ((java.lang.Number)value).longValue();
		}
		
		public virtual int getIntValue()
		{
			if (value is System.String)
			{
				if(getLanguage() == 16 && ((System.String)value).Length == 1)
					return (int) ((System.String)value)[0];
				throw new java.lang.ClassCastException("Cannot convert String '" + value + "' to int.");
			}
			if (value is java.lang.Character)
				return (int)((java.lang.Character)value).charValue();
			if (value is java.lang.Boolean)
				return ((java.lang.Boolean)value).booleanValue() ? 1 : 0;
			return ((java.lang.Number)value).intValue();
		}
		
		public virtual CharType getCharValue()
		{
			// Characters are returned unchanged; any other value is narrowed from its int value,
			// so a Number holding 66 gives 'B'.
			return (value is java.lang.Character)?((java.lang.Character) value).charValue():(CharType) ((java.lang.Number) value).intValue();
		}
		
		public virtual double getDoubleValue()
		{
			return ((java.lang.Number) value).doubleValue();
		}
		
		public virtual System.String getStringValue()
		{
			return (System.String) value;
		}
		
		public override bool isConstant()
		{
			return true;
		}
		
		public override bool Equals(System.Object o)
		{
			if (o is AptLiteralExpression)
			{
				System.Object val = ((AptLiteralExpression) o).getValue();
				return (value == val || (val != null && val.Equals(value)));
			}
			else
				return false;
		}
		
		public override int GetHashCode()
		{
			// A null value hashes to the kind alone; otherwise the kind is XORed with the value's
			// hash code.
			if (value == null)
				return kind;
			else
				return kind ^ ((value is System.String)?((System.String) value).GetHashCode():value.GetHashCode());
		}
		
		public override void  visit(AptVisitor visitor)
		{
			visitor.visitLiteralExpression(this);
		}
		
		public AptLiteralExpressionImpl(AptSourceAccessor sourceAccessor, int kind, System.Object ast, AptType type, System.Object value, System.String text):base(sourceAccessor, kind, ast, type)
		{
			myMacro = false;

			this.value = value;
			this.text = text;
		}
		
		public override System.String getText()
		{
			return text;
		}


		public virtual bool isMacro()
		{
			return myMacro;
		}
		
		public virtual void setMacro(bool macro)
		{
			myMacro = macro;
		}
	}
}
