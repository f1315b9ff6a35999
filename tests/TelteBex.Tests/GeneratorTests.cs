using System.Linq;
using Xunit;

namespace TelteBex.Tests
{
    public class GeneratorTests
    {
        const string Right = "1.5707963267948966";

        /// <summary>The printed corners of a box output, as an array.</summary>
        static string[] Corners(string[] lines, string name)
        {
            return Canvas.Value(lines, name).Split(new[] { "; " }, System.StringSplitOptions.None);
        }

        [Fact]
        public void ParallelepipedBoundingBoxBoundsTheLatticeOfTheSameValues()
        {
            string[] lines = Canvas.Solve(
                "box = Parallelepiped Bounding Box Generator",
                "box.A = 2", "box.B = 2", "box.C = 2", "box.Edge A = 1", "box.Edge B = 1", "box.Edge C = 2",
                "lattice = Parallelepiped Lattice Generator",
                "lattice.A = 2", "lattice.B = 2", "lattice.C = 2", "lattice.Edge A = 1", "lattice.Edge B = 1", "lattice.Edge C = 2",
                "bounds = Lattice-Bounding Box Generator", "bounds.L = lattice.L", "bounds.N = lattice.N",
                "cells = Lattice Cell Constructor", "cells.L = lattice.L", "cells.N = lattice.N",
                "cells.LS = Triclinic", "cells.C = P", "cells.P = true");

            string[] corners = Corners(lines, "box.Bounding Parallelepiped Vertices");
            Assert.Equal(Corners(lines, "bounds.Bounding Parallelepiped Vertices"), corners);
            string[] outermost = { "{0;0;0}", "{2;0;0}", "{0;2;0}", "{2;2;0}", "{0;0;2}", "{2;0;2}", "{0;2;2}", "{2;2;2}" };
            Assert.Equal(outermost.Select(p => Canvas.Value(lines, "cells.Node Position Tree " + p)), corners);
            Assert.Equal("5.241814,3.501537,2.832294", corners[7]);
        }

        [Fact]
        public void TransformedLatticeSitsOnABasePlaneOffTheWorldOrigin()
        {
            string[] lines = Canvas.Solve(
                "lattice = Parallelepiped Lattice Generator", "lattice.BP = 5,0,0", "lattice.T = true",
                "bounds = Lattice-Bounding Box Generator", "bounds.L = lattice.L", "bounds.N = lattice.N",
                "cells = Lattice Cell Constructor", "cells.L = lattice.L", "cells.N = lattice.N",
                "cells.LS = Triclinic", "cells.C = P", "cells.P = true");

            Assert.Equal("5,0,0", Canvas.Value(lines, "cells.Node Position Tree {0;0;0}"));
            string[] nodes = { "{0;0;0}", "{1;0;0}", "{0;1;0}", "{1;1;0}", "{0;0;1}", "{1;0;1}", "{0;1;1}", "{1;1;1}" };
            Assert.Equal(nodes.Select(p => Canvas.Value(lines, "cells.Node Position Tree " + p)), Corners(lines, "bounds.Bounding Parallelepiped Vertices"));
        }
    }
}
