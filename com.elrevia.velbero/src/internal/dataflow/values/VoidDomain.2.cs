/*
 * Void value domain with type code 17 whose answers are fixed. It reports itself both empty and
 * full, equals only itself, and intersects or joins only with itself, giving BadDomain for any
 * other domain. Its constructor is private, so outside code reaches it only through get, which
 * returns the static instance field.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.@internal.apt;
using com.elrevia.velbero.dataflow.values;

namespace com.elrevia.velbero.@internal.dataflow.values
{
    public class VoidDomain : ValueDomain
    {
        private static VoidDomain instance;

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
            return instance;
        }

        public override bool equals(AptValueDomain domain)
        {
            return (this == domain ? 1 : 0) != 0;
        }

        /// <summary>
        /// Unlike the base intersect, which returns an empty this unchanged, this gives BadDomain
        /// for any other domain, even an empty one; void.intersect on an I4 domain is BadDomain.
        /// </summary>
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

        public override void printBrief(java.io.PrintStream @out)
        {
            @out.print("<void domain>");
        }

        private VoidDomain()
        {
        }
    }
}
