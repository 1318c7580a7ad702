/*
 * Modifier codes are distinct powers of two, so several can share one int as a bit mask. For
 * example, PUBLIC | STATIC is 1 + 16 = 17, and (17 & STATIC) != 0 tests for static. getModifier
 * returns one such int.
 */
using com.ms.vjsharp.cor;

namespace com.elrevia.velbero.apt
{
    [JavaInterfaces("1;com/elrevia/velbero/apt/AptObject;")]
    [JavaInterface]
    public interface AptModifier : AptObject
    {
        public const int PUBLIC = 1;

        public const int PRIVATE = 2;

        public const int PROTECTED = 4;

        public const int INTERNAL = 8;

        public const int STATIC = 16;

        public const int FINAL = 32;

        public const int SYNCHRONIZED = 64;

        public const int VOLATILE = 128;

        public const int TRANSIENT = 256;

        public const int NATIVE = 512;

        /// <summary>
        /// 2048 follows 512 directly, so no constant in this list takes the 1024 bit.
        /// </summary>
        public const int ABSTRACT = 2048;

        public const int CONST = 65536;

        public const int OVERRIDE = 524288;

        public const int READONLY = 1048576;

        public const int UNSAFE = 2097152;

        public const int VIRTUAL = 4194304;

        public const int IMPLICIT = 8388608;

        public const int EXPLICIT = 16777216;

        public const int OUT = 33554432;

        public const int REF = 67108864;

        public const int PARAMS = 134217728;

        int getModifier();
    }
}
