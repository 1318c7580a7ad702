/*
 * Checks how the C# resolver treats array arguments, both in choosing an overload and in asking
 * whether an implicit conversion exists. Most methods of Keeper have an overload taking object. A
 * call that lands on the object overload therefore shows that the array fits none of the typed
 * parameters, and Run makes one such call per method. The theory locates each call in the written
 * file and reads the chosen method from the example's report. The two facts build resolved array
 * types against the scope inside Run and query conversion directly.
 */
using System.IO;
using com.elrevia.sci.csharp;
using com.elrevia.sci.csharp.example;
using com.elrevia.sci.csharp.resolution;
using com.elrevia.sci.jcparser;
using com.tormera.openapi.sci;
using com.tormera.openapi.sci.model;
using Xunit;

namespace Elrevia.Together.Tests.Resolver
{
    public class ArrayConversionTests : System.IDisposable
    {
        private const string Source = @"using System;
namespace Zoo
{
    public class Animal { }
    public class Cat : Animal { }
    public class Keeper
    {
        void Take(string[] s) { }
        void Take(object o) { }
        void Flat(int[] a) { }
        void Flat(object o) { }
        void Grid(Animal[] a) { }
        void Grid(object o) { }
        void Log(Animal a) { }
        void Log(object o) { }
        void Keep(Animal[] a) { }
        void Keep(object o) { }
        void Sort(IComparable c) { }
        void Sort(object o) { }
        void Widen(long[] a) { }
        void Widen(object o) { }
        void Count(System.Collections.IList l) { }
        void Tally(params System.Collections.IList[] l) { }
        void Run(int[] ia, int[,] ib, Cat[,] cats, Cat[] row, Cat cat)
        {
            Take(ia);
            Flat(ib);
            Grid(cats);
            Log(row);
            Keep(cat);
            Sort(ia);
            Widen(new int[3]);
            Count(new int[3]);
            Tally(new int[3]);
        }
    }
}";

        /// <summary>
        /// A fixed name in the temp folder; each test rewrites the file, and Dispose deletes it
        /// after each test.
        /// </summary>
        private readonly string path = Path.Combine(Path.GetTempPath(), "ArrayConversionTests_Zoo.cs");

        public void Dispose()
        {
            File.Delete(path);
        }

        /// <summary>
        /// int[] fits neither string[] (Take) nor long[] (Widen), and a rank-2 array fits no rank-1
        /// array (Flat, Grid). Cat[] is no Animal (Log), Cat is no Animal[] (Keep), and int[]
        /// implements no IComparable (Sort), so all of these fall to object. int[] does implement
        /// IList, so Count takes IList, and Tally in expanded params form takes the array as one
        /// IList element.
        /// </summary>
        [Theory]
        [InlineData("Take(ia)", "method Zoo.Keeper.Take(System.Object)")]
        [InlineData("Flat(ib)", "method Zoo.Keeper.Flat(System.Object)")]
        [InlineData("Grid(cats)", "method Zoo.Keeper.Grid(System.Object)")]
        [InlineData("Log(row)", "method Zoo.Keeper.Log(System.Object)")]
        [InlineData("Keep(cat)", "method Zoo.Keeper.Keep(System.Object)")]
        [InlineData("Sort(ia)", "method Zoo.Keeper.Sort(System.Object)")]
        [InlineData("Widen(new int[3])", "method Zoo.Keeper.Widen(System.Object)")]
        [InlineData("Count(new int[3])", "method Zoo.Keeper.Count(System.Collections.IList)")]
        [InlineData("Tally(new int[3])", "method Zoo.Keeper.Tally(System.Collections.IList[])")]
        public void AnArrayConvertsOnlyToAnArrayOfTheSameRankWithConvertibleElementsAndNotAsItsElementType(string call, string element)
        {
            File.WriteAllText(path, Source);
            // The text up to and including the call's first character, with the semicolon tying
            // the match to the statement in Run. The column, the offset from the preceding
            // newline, then lands on the call's second character, counting from 1.
            string before = Source.Substring(0, Source.IndexOf(call + ";") + 1);
            string report = Resolve.describe(new[] { path }, before.Split('\n').Length, before.Length - before.LastIndexOf('\n'));
            Assert.Contains("refers to: " + element + "\n", report);
        }

        [Fact]
        public void AnArrayWrittenAsElementTextAndRankConvertsToTheModelsArrayOfTheSameType()
        {
            File.WriteAllText(path, Source);
            // A one-file model, and the scope around the Take(ia) call inside Run, in which the
            // element types below are looked up.
            SciProjectImpl project = (SciProjectImpl)SciModelAccess.openFiles("test", path).projects().nextSciProject();
            SciScope scope = project.findExpression(project.findFile(path), Source.IndexOf("Take(ia)")).getContainingScope();
            // The model's own System.Int32[] reference, built from the known class and the rank
            // text [].
            SciType ints = project.newArrayTypeReference(project.newTypeReference(project.findKnownClass("System.Int32")), "[]");

            // The array built from the text int must convert to it, so the keyword and the model's
            // Int32 have to yield the same element type.
            Assert.True(FactoryResolvedType.newArrayType("int", "[]", scope).isImplicitConversionExist(FactoryResolvedType.newResolvedType(ints), new CSharpSymTable()));
        }

        [Fact]
        public void AnArrayConvertsToNoArrayWhoseElementsItsOwnConvertToOnlyByWidening()
        {
            File.WriteAllText(path, Source);
            SciProjectImpl project = (SciProjectImpl)SciModelAccess.openFiles("test", path).projects().nextSciProject();
            SciScope scope = project.findExpression(project.findFile(path), Source.IndexOf("Take(ia)")).getContainingScope();
            SciType ints = project.newArrayTypeReference(project.newTypeReference(project.findKnownClass("System.Int32")), "[]");
            // The element type of a params long[][] parameter, long[], as an argument is checked against.
            IResolvedType longs = ResolvedTypeArray.getElementType(project.newArrayTypeReference(project.newTypeReference(project.findKnownClass("System.Int64")), "[][]"));

            // Although int widens to long, an array conversion needs an identity or reference
            // conversion between elements, and int to long is neither; both forms of int[] are
            // refused.
            Assert.False(FactoryResolvedType.newArrayType("int", "[]", scope).isImplicitConversionExist(longs, new CSharpSymTable()));
            Assert.False(FactoryResolvedType.newResolvedType(ints).isImplicitConversionExist(longs, new CSharpSymTable()));
        }
    }
}
