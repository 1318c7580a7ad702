using System.Collections;

namespace Elrevia.Together.Sdr.Gsc
{
	/// <summary> This enumeration puts all elements of the results first, and then
	/// adds all classes.</summary>
	public class SequenceEnumeration:IEnumerable {

		private ArrayList items;

		/// <summary>
		/// Copies both sequences at construction, so later changes to them do not show up in the
		/// enumeration.
		/// </summary>
		public SequenceEnumeration( IEnumerable result, IEnumerable classes) {
			items = new ArrayList();
			// Result items come first, then classes, with duplicates kept.
			foreach(object o in result) {
				items.Add(o);
			}
			foreach(object o in classes) {
				items.Add(o);
			}
		}

		public IEnumerator GetEnumerator() {
			return items.GetEnumerator();
		}
	}
}
