/*
 * Represents an invalid value as a single shared instance obtained through get(); the private
 * constructor blocks any other instance. It absorbs every operation: intersect and join with
 * anything return it unchanged, and it equals only itself. It reports itself as bad, empty and
 * full at once.
 */
using com.ms.vjsharp.lang;
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.values;

namespace com.elrevia.velbero.@internal.dataflow.values
{
	public class BadDomain:ValueDomain
	{
        private static BadDomain theInstance = new BadDomain();
		
		public override bool isBad()
		{
			return true;
		}
		
		
		public override bool isEmpty()
		{
			return true;
		}
		
		
		public override bool isVariable()
		{
			return false;
		}
		
		public override int getValueKind()
		{
			return 2;
		}
		
		public override AptType frontEndType()
		{
			return com.elrevia.velbero.@internal.apt.AptTypeImpl.Bad;
		}
		
		public override int getValueType()
		{
			return 0;
		}
		
		public override bool equalsValue(AptValueDomain domain)
		{
			// Reference comparison is enough because only the singleton exists.
			return domain == this;
		}
		
		public override AptValueDomain intersect(AptValueDomain domain)
		{
			return this;
		}
		
		public override AptValueDomain join(AptValueDomain domain)
		{
			return this;
		}

        public override String printBrief(int language)
		{
			return "<bad domain>";
		}
		
		public static BadDomain get()
		{
			return theInstance;
		}

        public override bool isFullDomain()
        {
            return true;
        }

        private BadDomain()
        {
        }
	}
}
