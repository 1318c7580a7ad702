// Stands in for J#'s mapping of java.lang.Object.clone() onto MemberwiseClone() for the library types.
namespace java.util
{
	public partial class ArrayList { public new virtual object MemberwiseClone() { return clone(); } }
	public partial class HashMap { public new virtual object MemberwiseClone() { return clone(); } }
	public partial class HashSet { public new virtual object MemberwiseClone() { return clone(); } }
	public partial class TreeMap { public new virtual object MemberwiseClone() { return clone(); } }
	public partial class TreeSet { public new virtual object MemberwiseClone() { return clone(); } }
	public partial class Hashtable { public new virtual object MemberwiseClone() { return clone(); } }
	public partial class BitSet { public new virtual object MemberwiseClone() { return clone(); } }
}

namespace java.awt
{
	public partial class Point { public new virtual object MemberwiseClone() { return clone(); } }
	public partial class Dimension { public new virtual object MemberwiseClone() { return clone(); } }
	public partial class Rectangle { public new virtual object MemberwiseClone() { return clone(); } }
	public partial class Insets { public new virtual object MemberwiseClone() { return clone(); } }
}
