// Stands in for the J# runtime's metadata attributes (com.ms.vjsharp.cor) and the namespaces
// that converted files import (com.ms.vjcor, com.ms.com, vjally.posix, ...). Metadata only.
using System;

namespace com.ms.vjsharp.cor
{
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = false)]
	public partial class JavaFlags : Attribute
	{
		public readonly int flags;
		public JavaFlags(int flags) { this.flags = flags; }
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = false)]
	public partial class JavaInterfaces : Attribute
	{
		public readonly string interfaces;
		public JavaInterfaces(string interfaces) { this.interfaces = interfaces; }
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = false)]
	public partial class JavaInterface : Attribute { }

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = false)]
	public partial class JavaThrownExceptions : Attribute
	{
		public readonly string exceptions;
		public JavaThrownExceptions(string exceptions) { this.exceptions = exceptions; }
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = false)]
	public partial class InnerAttribute : Attribute { }

	public static partial class JavaModifiers
	{
		public const int PUBLIC = 1, PRIVATE = 2, PROTECTED = 4, STATIC = 8, FINAL = 16, SYNCHRONIZED = 32,
			VOLATILE = 64, TRANSIENT = 128, NATIVE = 256, INTERFACE = 512, ABSTRACT = 1024, STRICT = 2048;
	}
}

namespace com.ms.vjsharp.cor.condop { public static partial class CondOp { } }
namespace com.ms.vjsharp.cor.cast { public static partial class Cast { } }
namespace com.ms.vjcor { public static partial class VjCor { } }
namespace com.ms.com { public static partial class ComLib { } }
namespace vjally.posix { public static partial class Posix { } }
namespace com.ms.vjsharp.util.zip { public static partial class Zip { } }
namespace com.ms.vjsharp.io { public static partial class Io { } }
