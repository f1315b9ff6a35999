/*
 * Lists the plugin's components and checks the header line, the component count, the Velbelio
 * category and which components have an icon.
 */
using System.Linq;
using Xunit;

namespace TelteBex.Tests
{
    public class LoadTests
    {
        [Fact]
        public void EveryComponentLoadsWithItsIconAsTheHostShowsIt()
        {
            string[] lines = Canvas.List();

            // Each line after the header reads category/subcategory: name (nickname), then its
            // icon state.
            Assert.Equal("TelteBex dd138664-ae21-4e7a-80f9-5b6174effc23", lines[0]);
            string[] components = lines.Skip(1).ToArray();
            Assert.Equal(24, components.Length);
            Assert.All(components, l => Assert.StartsWith("Velbelio/", l));
            Assert.Equal(20, components.Count(l => l.EndsWith(" icon 24x24")));
            Assert.Equal(4, components.Count(l => l.EndsWith(" no icon")));
            Assert.Contains("Velbelio/Generators: Parallelepiped Lattice Generator (Parallelepiped Lattice Generator) icon 24x24", components);
        }
    }
}
