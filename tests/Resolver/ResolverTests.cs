/*
 * Checks the C# resolver on one Shop source: what names and expressions refer to and their types,
 * overload choice, numeric promotion, namespace-or-type names, and the refusal of bad positions
 * and missing files. The source is written on the first call to file() in a test. Dispose deletes
 * it and clears path, so the next test writes it afresh. Most cases go through at, which turns a
 * statement, a text inside it and an optional shift into a row and column for the example's
 * report. Two cases build a model and call NamespaceOrTypeNameResolver directly with the scope of
 * Missing.Call.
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
    public class ResolverTests : System.IDisposable
    {
        private const string Source = @"using System;
using System.Text;
namespace Shop
{
    public class Item
    {
        protected string name;
        public int Count { get; set; }
        public Item(string name) { this.name = name; }
        public virtual double Price() { return 1; }
        public void Put(int a) { }
        public void Put(uint a) { }
        public void Put(object a) { }
    }
    public class Book : Item
    {
        public event EventHandler Changed;
        private double cost;
        public Book(double cost) : base(""book"") { this.cost = cost; }
        public override double Price() { return base.Price() + cost; }
        public void Run(byte b, short s, uint u, int i, int[][] jag, long l)
        {
            Book bk = new Book(2.5);
            int n = bk.Count;
            bk.Put(b);
            var w = b + s;
            var x = u + i;
            var y = -u;
            var nb = -b;
            var pu = +u;
            var z = i++;
            var t = typeof(Book);
            var e = jag[0];
            var sb = new System.Text.StringBuilder(name);
            var c = sb[0];
            Missing.Call(l);
            Changed(this, EventArgs.Empty);
            int h = Shop.Tools.Helper.Twice(n);
        }
    }
}
namespace Shop.Tools
{
    public static class Helper { public static int Twice(int x) { return x * 2; } }
}";

        /// <summary>
        /// Static, so the static helpers reach it; null means the file has not been written since
        /// the last Dispose.
        /// </summary>
        private static string path;

        private static string file()
        {
            // Written once on first use, and later calls return the same path.
            if (path == null)
            {
                path = Path.Combine(Path.GetTempPath(), "ResolverTests_Shop.cs");
                File.WriteAllText(path, Source);
            }
            return path;
        }

        public void Dispose()
        {
            // A test that never called file(), such as the missing-file case, leaves path null, so
            // there is nothing to delete.
            if (path != null)
            {
                File.Delete(path);
                path = null;
            }
        }

        /// <summary>The example's report for the expression at the start of the given text (plus delta) in its line.</summary>
        private static string at(string line, string text, int delta = 0)
        {
            // The statement is found first, then the text after it, then shifted by delta. For
            // "new Book" with delta 4 the position is the B of Book, so the constructor is
            // reported and not the new keyword.
            int offset = Source.IndexOf(line);
            offset = Source.IndexOf(text, offset) + delta;
            string before = Source.Substring(0, offset);
            int row = before.Split('\n').Length;
            int column = offset - before.LastIndexOf('\n');
            return Resolve.describe(new[] { file() }, row, column);
        }

        /// <summary>
        /// After "this.cost = cost" the first "cost;" is the right-hand side, the parameter, while
        /// "this.cost" shifted by 5 lands on the field. Tools is a namespace and has type unknown,
        /// Helper is typed as itself, and invoking the event Changed is Void.
        /// </summary>
        [Theory]
        [InlineData("Book bk = new", "new Book", 4, "constructor Shop.Book.Book(System.Double)", "Shop.Book")]
        [InlineData("int n = bk.Count", "bk", 0, "local bk", "Shop.Book")]
        [InlineData("int n = bk.Count", "Count", 0, "property Shop.Item.Count", "System.Int32")]
        [InlineData("this.cost = cost", "cost;", 0, "parameter cost", "System.Double")]
        [InlineData("this.cost = cost", "this.cost", 5, "field Shop.Book.cost", "System.Double")]
        [InlineData("var sb = new", "(name)", 1, "field Shop.Item.name", "System.String")]
        [InlineData("return base.Price", "Price", 0, "method Shop.Item.Price()", "System.Double")]
        [InlineData("Changed(this", "Changed", 0, "event Shop.Book.Changed", "System.Void")]
        [InlineData("int h = Shop", "Tools", 0, "namespace Shop.Tools", "unknown")]
        [InlineData("int h = Shop", "Helper", 0, "class Shop.Tools.Helper", "Shop.Tools.Helper")]
        public void ResolvesElementAndType(string line, string text, int delta, string element, string type)
        {
            string report = at(line, text, delta);
            Assert.Contains("refers to: " + element + "\n", report);
            Assert.Contains("type: " + type + "\n", report);
        }

        [Fact]
        public void OverloadResolutionPrefersBetterConversion()
        {
            // byte converts to int, uint and object; int is better than object (int converts to
            // object) and than uint (signed beats unsigned).
            Assert.Contains("refers to: method Shop.Item.Put(System.Int32)\n", at("bk.Put(b)", "Put"));
        }

        /// <summary>
        /// Byte + short and -byte promote to int, while uint + int and -uint need long to hold both
        /// signs. Unary + keeps uint and i++ keeps int. Indexing int[][] once gives int[], and
        /// StringBuilder's indexer gives char.
        /// </summary>
        [Theory]
        [InlineData("var w = b + s", "+", "System.Int32")]
        [InlineData("var x = u + i", "+", "System.Int64")]
        [InlineData("var y = -u", "-", "System.Int64")]
        [InlineData("var nb = -b", "-", "System.Int32")]
        [InlineData("var pu = +u", "+", "System.UInt32")]
        [InlineData("var z = i++", "++", "System.Int32")]
        [InlineData("var t = typeof", "typeof", "System.Type")]
        [InlineData("var e = jag[0]", "[", "System.Int32[]")]
        [InlineData("var c = sb[0]", "[", "System.Char")]
        public void ExpressionTypesFollowPromotionAndOperators(string line, string text, string type)
        {
            Assert.Contains("type: " + type + "\n", at(line, text));
        }

        [Fact]
        public void ResolvesNamespaceOrTypeName()
        {
            SciModel model = SciModelAccess.openFiles("test", file());
            SciProjectImpl project = (SciProjectImpl)model.projects().nextSciProject();
            // The scope of the Missing.Call statement inside Run, where the System names below are
            // looked up.
            SciScope scope = project.findExpression(project.findFile(file()), Source.IndexOf("Missing")).getContainingScope();
            // A full dotted name resolves to a type, and its element's qualified name shows which
            // one.
            Resolution type = NamespaceOrTypeNameResolver.resolve("System.Text.StringBuilder", scope, new CSharpSymTable());
            Assert.Equal(Resolution.TYPE, type.getClassification());
            Assert.Equal("System.Text.StringBuilder", ((ResolutionType)type).getType().getReferencedElement().getQualifiedName());
            // A name ending at a namespace is classified NAMESPACE, and an unknown last part makes
            // the whole name an ERROR.
            Assert.Equal(ResolutionClassification_Fields.NAMESPACE, NamespaceOrTypeNameResolver.resolve("System.Text", scope, new CSharpSymTable()).getClassification());
            Assert.Equal(Resolution.ERROR, NamespaceOrTypeNameResolver.resolve("System.Nowhere", scope, new CSharpSymTable()).getClassification());
        }

        [Fact]
        public void AnEmptyNamespaceOrTypeNameIsAnError()
        {
            SciModel model = SciModelAccess.openFiles("test", file());
            SciProjectImpl project = (SciProjectImpl)model.projects().nextSciProject();
            SciScope scope = project.findExpression(project.findFile(file()), Source.IndexOf("Missing")).getContainingScope();
            Assert.Equal(Resolution.ERROR, NamespaceOrTypeNameResolver.resolve("", scope, new CSharpSymTable()).getClassification());
            // A leading dot leaves an empty first part, which resolves no more than the empty name
            // does.
            Assert.Equal(Resolution.ERROR, NamespaceOrTypeNameResolver.resolve(".Text", scope, new CSharpSymTable()).getClassification());
        }

        [Fact]
        public void APositionOutsideTheFileOrTheLineIsRefused()
        {
            // The row of the Missing.Call line; its length drops a trailing carriage return, which
            // a verbatim literal holds when the source has CRLF line endings.
            int row = Source.Substring(0, Source.IndexOf("Missing.Call")).Split('\n').Length;
            int length = Source.Split('\n')[row - 1].TrimEnd('\r').Length;
            // Column equal to the line's length, its last character, is accepted, so columns count
            // from 1. One more, or row and column 0, throws ArgumentOutOfRangeException.
            Assert.NotNull(Resolve.describe(new[] { file() }, row, length));
            Assert.Throws<System.ArgumentOutOfRangeException>(() => Resolve.describe(new[] { file() }, row, length + 1));
            Assert.Throws<System.ArgumentOutOfRangeException>(() => Resolve.describe(new[] { file() }, 0, 0));
        }

        [Fact]
        public void AFileThatDoesNotExistIsRefused()
        {
            // No code here writes this path.
            string missing = Path.Combine(Path.GetTempPath(), "ResolverTests_Missing.cs");
            TextWriter error = System.Console.Error;
            StringWriter said = new StringWriter();
            // Standard error is captured, and restored in finally even when the assertion fails,
            // so later output goes to the real stream.
            System.Console.SetError(said);
            try
            {
                // Main receives the missing file and the argument "1:1" and returns 2.
                Assert.Equal(2, Resolve.Main(new[] { missing, "1:1" }));
            }
            finally
            {
                System.Console.SetError(error);
            }
            // The captured message must name the missing file.
            Assert.Contains(missing, said.ToString());
        }

        [Fact]
        public void UnresolvableNameRefersToNothing()
        {
            // Missing is declared nowhere in the source, so nothing is found for Call and its type
            // stays unknown.
            string report = at("Missing.Call", "Call");
            Assert.Contains("refers to: nothing\n", report);
            Assert.Contains("type: unknown\n", report);
        }
    }
}
