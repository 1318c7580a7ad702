/*
 * Integer codes that name the type of value a domain models, running from BAD at 0 to STRUCT at
 * 19.
 */
namespace com.elrevia.velbero.dataflow.values
{
   using com.elrevia.velbero.apt;
   [com.ms.vjsharp.cor.JavaInterface()]
   public interface AptDomainType
   {
      public const int BAD = 0;
      public const int I1 = 1;
      public const int U1 = 2;
      public const int I2 = 3;
      public const int U2 = 4;
      public const int I4 = 5;
      public const int U4 = 6;
      public const int I8 = 7;
      public const int U8 = 8;
      public const int CHAR = 9;
      public const int F4 = 10;
      public const int F8 = 11;
      public const int D16 = 12;
      public const int BOOLEAN = 13;
      public const int OBJECT = 14;
      public const int ARRAY_OBJECT = 15;
      public const int STRING = 16;
      public const int VOID = 17;
      public const int METHOD = 18;
      public const int STRUCT = 19;
      /// <summary>
      /// FLOAT and DOUBLE are aliases that share codes 10 and 11 with F4 and F8. A C# switch on
      /// these codes therefore cannot list both names of a pair as case labels.
      /// </summary>
      public const int FLOAT = 10;
      public const int DOUBLE = 11;
   }

}
