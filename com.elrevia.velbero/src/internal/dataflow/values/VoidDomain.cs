/*
 * Provides the single shared domain for the void type, created once through a private constructor
 * and handed out by get. It reports code 17 and counts as both empty and full. Its equality,
 * intersect and join accept only the instance itself and give BadDomain for any other argument,
 * which bypasses the code and emptiness checks in ValueDomain.
 */
using System;
using com.ms.vjsharp.lang;
using java.io;
using java.lang;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.@internal.apt;

namespace com.elrevia.velbero.@internal.dataflow.values
{
	public class VoidDomain : ValueDomain
	{
		private static VoidDomain theInstance = new VoidDomain();

		public override bool isVoid()
		{
			return true;
		}
	
		public override AptType frontEndType()
		{
			return AptTypeImpl.Void;
		}

		public override int getValueType()
		{
			return 17;
		}

		public override bool isEmpty()
		{
			return true;
		}

		public override bool isFullDomain()
		{
			return true;
		}
	
		public static VoidDomain get()
		{
			return theInstance;
		}

		public override bool equalsValue(AptValueDomain domain)
		{
			return ((object) this == domain);
		}
	
		public override AptValueDomain intersect(AptValueDomain domain)
		{
			if (domain == this)
			{
				return this;
			}
			return BadDomain.get();
		}
	
		public override AptValueDomain join(AptValueDomain domain)
		{
			if (domain == this)
			{
				return this;
			}
			return BadDomain.get();
		}
	
		public override string printBrief(int language)
		{
			return "<void domain>";
		}

		/// <summary>
		/// Does nothing, so the shared instance never carries an expression.
		/// </summary>
		public override void setSymbolicValue(AptExpression value)
		{}

		private VoidDomain()
		{
		}
	}
}
