/*
 * Checks that calling a local of a generic delegate type resolves to that local, with the
 * delegate's type arguments substituted into the call's type. Each call's position in the written
 * file is passed to the example's report.
 */
using System.IO;
using com.elrevia.sci.csharp.example;
using Xunit;

namespace Elrevia.Together.Tests.Resolver
{
    public class GenericDelegateTests : System.IDisposable
    {
        private const string Source = @"using System;
class Calls
{
    void Run()
    {
        Func<int, string> g = null;
        Func<int, int> h = null;
        Action<int> a = null;
        var s = g(3);
        var n = h(3);
        a(3);
    }
}";

        private readonly string path = Path.Combine(Path.GetTempPath(), "GenericDelegateTests_Calls.cs");

        public void Dispose()
        {
            File.Delete(path);
        }

        /// <summary>
        /// Func&lt;int, string&gt; returns its last type argument, so g(3) is String and h(3) is
        /// Int32; Action&lt;int&gt; returns nothing, so a(3) is Void.
        /// </summary>
        [Theory]
        [InlineData("g(3)", "local g", "System.String")]
        [InlineData("h(3)", "local h", "System.Int32")]
        [InlineData("a(3)", "local a", "System.Void")]
        public void ACallThroughAGenericDelegateTakesItsTypeArguments(string call, string element, string type)
        {
            File.WriteAllText(path, Source);
            string before = Source.Substring(0, Source.IndexOf(call) + 1);
            int row = before.Split('\n').Length;
            string report = Resolve.describe(new[] { path }, row, before.Length - before.LastIndexOf('\n'));
            Assert.Contains("expression: " + call + "\n", report);
            Assert.Contains("refers to: " + element + "\n", report);
            Assert.Contains("type: " + type + "\n", report);
        }
    }
}
