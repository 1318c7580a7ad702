/*
 * Checks the resolver on generic, inherited, abstract, defaulted and operator cases, using one
 * Pets source written to a temporary file. Each case names a statement by its opening text and a
 * piece of text within it. The at helper turns the first match of that piece after the statement
 * into a row and column and returns the example's report. Assertions look for that report's
 * "refers to:" and "type:" lines.
 */
using System.IO;
using com.elrevia.sci.csharp.example;
using Xunit;

namespace Elrevia.Together.Tests.Resolver
{
    public class PlainResolverTests : System.IDisposable
    {
        private const string Source = @"using System;
using System.Collections.Generic;
namespace Pets
{
    public class Animal { public string Name { get; set; } public static T Id<T>(T x) { return x; } }
    public class Box<T> { public T Value; }
    public enum Kind { Cat, Dog }
    public interface IPet { string Sound(); }
    public abstract class Pet : IPet { public abstract string Sound(); public abstract int Legs { get; } }
    public class Owner
    {
        int Add(int a, int b = 2) { return a + b; }
        public void Run(Box<string> box, IPet ip, Pet p, int[] arr)
        {
            List<int> numbers = new List<int>();
            List<Animal> pets = new List<Animal>();
            Dictionary<string, int> ages = new Dictionary<string, int>();
            Func<int, string> g = null;
            int age;
            numbers.Add(1);
            var has = ages.TryGetValue(""a"", out age);
            var same = Animal.Id(3);
            var a = g(3).Length;
            var b = pets[0].Name;
            var c = ages[""a""].ToString();
            var d = box.Value.Length;
            var e = numbers.ToArray();
            var f = ip.Sound();
            var h = p.Sound();
            var i = p.Legs;
            var j = Add(1);
            var k = age + "" years"";
            var m = new List<int>(arr);
            var n = Kind.Cat.HasFlag(Kind.Dog);
        }
    }
}";

        /// <summary>
        /// Rewritten by every call to at and deleted after each test.
        /// </summary>
        private readonly string path = Path.Combine(Path.GetTempPath(), "PlainResolverTests_Pets.cs");

        public void Dispose()
        {
            File.Delete(path);
        }

        /// <summary>The example's report for the expression at the start of text (after the line's start) in the line holding line.</summary>
        private string at(string line, string text)
        {
            File.WriteAllText(path, Source);
            // The search starts at the line, so an earlier match is skipped; the Length of g(3) is
            // passed over when looking inside box.Value.Length.
            int offset = Source.IndexOf(text, Source.IndexOf(line));
            string before = Source.Substring(0, offset);
            // Row counts the lines before the text plus one, and the column counts from 1 at the
            // line's start. On the first line LastIndexOf gives -1, so the column is the offset
            // plus 1.
            return Resolve.describe(new[] { path }, before.Split('\n').Length, offset - before.LastIndexOf('\n'));
        }

        /// <summary>
        /// Element names keep the declared type parameters, as in List.Add(T), while the type line
        /// gives the call's result. TryGetValue yields Boolean, and Animal.Id(3) infers T as int,
        /// so the argument list already yields Int32.
        /// </summary>
        [Theory]
        [InlineData("numbers.Add(1)", "Add", "method System.Collections.Generic.List.Add(T)", "System.Void")]
        [InlineData("ages.TryGetValue", "TryGetValue", "method System.Collections.Generic.Dictionary.TryGetValue(TKey,TValue)", "System.Boolean")]
        [InlineData("Animal.Id(3)", "(3)", "method Pets.Animal.Id(T)", "System.Int32")]
        public void AnArgumentFitsAParameterTypedWithATypeParameter(string line, string text, string element, string type)
        {
            string report = at(line, text);
            Assert.Contains("refers to: " + element + "\n", report);
            Assert.Contains("type: " + type + "\n", report);
        }

        /// <summary>
        /// Each member takes the type argument of its object. pets is List&lt;Animal&gt;, so
        /// pets[0].Name is Animal's; ages is Dictionary&lt;string, int&gt;, so ages["a"].ToString
        /// is Int32's. box is Box&lt;string&gt;, so Value.Length is String's, and ToArray on
        /// List&lt;int&gt; gives Int32[].
        /// </summary>
        [Theory]
        [InlineData("var a = g(3).Length", "Length", "property System.String.Length", "System.Int32")]
        [InlineData("var b = pets[0].Name", "Name", "property Pets.Animal.Name", "System.String")]
        [InlineData("var c = ages", "ToString", "method System.Int32.ToString()", "System.String")]
        [InlineData("var d = box.Value.Length", "Length", "property System.String.Length", "System.Int32")]
        [InlineData("var e = numbers.ToArray()", "ToArray", "method System.Collections.Generic.List.ToArray()", "System.Int32[]")]
        public void AMemberTypedWithATypeParameterHasTheTypeArgumentOfItsObject(string line, string text, string element, string type)
        {
            string report = at(line, text);
            Assert.Contains("refers to: " + element + "\n", report);
            Assert.Contains("type: " + type + "\n", report);
        }

        /// <summary>
        /// ip is typed IPet and p the abstract Pet, so the members found are declarations without
        /// bodies.
        /// </summary>
        [Theory]
        [InlineData("var f = ip.Sound()", "Sound", "method Pets.IPet.Sound()", "System.String")]
        [InlineData("var h = p.Sound()", "Sound", "method Pets.Pet.Sound()", "System.String")]
        [InlineData("var i = p.Legs", "Legs", "property Pets.Pet.Legs", "System.Int32")]
        public void AnInterfacesOrAbstractMemberIsFound(string line, string text, string element, string type)
        {
            string report = at(line, text);
            Assert.Contains("refers to: " + element + "\n", report);
            Assert.Contains("type: " + type + "\n", report);
        }

        [Fact]
        public void AGenericMethodsNameAfterADotHasTheCallsType()
        {
            // The name Id alone, before its argument list, already carries the inferred Int32.
            Assert.Contains("type: System.Int32\n", at("var same = Animal.Id(3)", "Id"));
        }

        [Fact]
        public void AParameterWithADefaultValueMayBeLeftOut()
        {
            // Add(1) passes one argument, yet the two-int Add is chosen because b has the default
            // 2.
            Assert.Contains("refers to: method Pets.Owner.Add(System.Int32,System.Int32)\n", at("var j = Add(1)", "Add"));
        }

        [Fact]
        public void ANumberPlusAStringIsAString()
        {
            // age is int and " years" is a string, so + is string concatenation.
            Assert.Contains("type: System.String\n", at("var k = age", "+"));
        }

        [Fact]
        public void AnArrayConvertsToTheInterfacesItImplementsAndNotToItsElementType()
        {
            // arr is int[], which implements IEnumerable<int> but is no int. The constructor
            // taking a collection is therefore chosen over the one taking an int capacity.
            Assert.Contains("refers to: constructor System.Collections.Generic.List.List(System.Collections.Generic.IEnumerable<T>)\n", at("var m = new", "List"));
        }

        [Fact]
        public void AnEnumValuesMembersIncludeSystemEnums()
        {
            // Kind declares no HasFlag, so the member is found on System.Enum, the base of every
            // enum.
            Assert.Contains("refers to: method System.Enum.HasFlag(System.Enum)\n", at("var n = Kind", "HasFlag"));
        }

        [Fact]
        public void AGenericClassCreatedHasItsTypeArguments()
        {
            // The position is on the new of the numbers statement; the created type keeps its
            // argument and is List<System.Int32>.
            Assert.Contains("type: System.Collections.Generic.List<System.Int32>\n", at("numbers = new", "new"));
        }
    }
}
