/*
 * Holds two matched statement runs and orders runs by where their first statement starts in the
 * source.
 */
using System.Collections;

namespace com.elrevia.velbero.audit.dc
{
	using AptStatement = com.elrevia.velbero.apt.AptStatement;
	
	public partial class AptMatcher
	{
		public class LinkInfo
		{
			public AptStatement[] s1;
			public AptStatement[] s2;

			public LinkInfo(AptStatement[] s1, AptStatement[] s2)
			{
				this.s1 = s1;
				this.s2 = s2;
			}

			public class PositionComparator : IComparer
			{
				private LinkInfo enclosingInstance;

				public PositionComparator(LinkInfo enclosingInstance)
				{
					this.enclosingInstance = enclosingInstance;
				}

				public virtual int compare(object o1, object o2)
				{
					AptStatement[] arr1=(AptStatement[]) o1;
					AptStatement[] arr2=(AptStatement[]) o2;
					com.elrevia.velbero.apt.AptPosition p1=arr1[0].getPosition();
					com.elrevia.velbero.apt.AptPosition p2=arr2[0].getPosition();
					// Sorts ascending by the start offset of the first statement, so each array
					// must be non-empty. Offsets 40 and 12 give 28, which places the second run
					// first.
					return p1.getStartOffset()-p2.getStartOffset();
				}

				int IComparer.Compare(object o1, object o2)
				{
					return compare(o1, o2);
				}
			}
		}
	}
}
