using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

namespace TelteBex.Tests
{
    /// <summary>Runs definitions through the canvas, as a user does.</summary>
    static class Canvas
    {
        static readonly Assembly Plugin = typeof(TelteBexInfo).Assembly;

        /// <summary>Solves the definition and returns the printed lines.</summary>
        internal static string[] Solve(params string[] lines)
        {
            var output = new StringWriter();
            Assert.Equal(0, global::Canvas.Runner.Solve(Plugin, lines, output));
            return output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>The printed value of one output line, e.g. Value(lines, "c.Range").</summary>
        internal static string Value(string[] lines, string name)
        {
            string line = lines.Single(l => l.StartsWith(name + " = ") || l == name + " =");
            return line.Substring(Math.Min(line.Length, name.Length + 3));
        }

        /// <summary>Places one component as c, gives it the inputs ("Name = value") and returns the
        /// printed value of one output.</summary>
        internal static string Output(string component, string output, params string[] inputs)
        {
            string[] lines = Solve(new[] { "c = " + component }.Concat(inputs.Select(i => "c." + i)).ToArray());
            return Value(lines, "c." + output);
        }

        internal static string[] List()
        {
            var output = new StringWriter();
            global::Canvas.Runner.List(Plugin, output);
            return output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
