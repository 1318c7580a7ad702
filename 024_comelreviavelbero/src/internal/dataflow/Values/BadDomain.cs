/*
 * Represents an invalid value as a single shared instance obtained through get(); the private
 * constructor blocks any other instance. It absorbs every operation: intersect and join with
 * anything return it unchanged, and it equals only itself. It reports itself as bad, empty and
 * full at once.
 */
using BSSupport;
using System;
using Com.Elrevia.Velbero.Apt;
using Com.Elrevia.Velbero.Dataflow.Values;

namespace Com.Elrevia.Velbero.Internal.Dataflow.Values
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
			return Com.Elrevia.Velbero.Internal.Apt.AptTypeImpl.Bad;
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
