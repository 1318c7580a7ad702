/*
 * A parameter that holds a string value and reports type code 2. When setValue gets null, it
 * stores the empty string instead. Cloning makes a shallow copy of all fields and then assigns the
 * string field again.
 */
namespace com.elrevia.velbero.@internal.core
{
   using com.elrevia.velbero.core;
   using com.elrevia.velbero.@internal.util;

   [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/core/IStringParameter;")]
   public class StringParameter : Parameter, com.elrevia.velbero.core.IStringParameter
   {
      public StringParameter(string name, string desc, string value) : base(name, desc)
      {
         // Passing the initial value through setValue applies the same null-to-empty rule as later
         // updates.
         setValue(value);
      }

      public override int getType()
      {
         return 2;
      }

      public override string getValue()
      {
         return value;
      }

      public override bool setValue(string newValue)
      {
         value = (newValue == null)?"":newValue;
         return true;
      }

      public override string ToString()
      {
         // Builds the id, a colon, a space and then the value; for example, id "title" with value
         // "hello" gives "title: hello".
         return new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(((Parameter)this).getId()).append(": ").ToString()).append(value).ToString();
      }

      [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
      public override object MemberwiseClone()
      {
         // The base call copies every field shallowly, and the next line replaces value
         // separately.
         StringParameter clone = (StringParameter)base.MemberwiseClone();
         clone.value = com.ms.vjsharp.lang.StringImpl.createString(value);
         return clone;
      }
   }

}
