/*
 * Exercises the lattice generators, the lattice cell constructor and the unit cell generator by
 * solving small canvas definitions and reading the printed outputs. Components are wired output to
 * input by name, and values are read back through Canvas.Value. A path such as {i;j;k} picks a
 * node by its index along A, B and C. Points print as x,y,z, lists are joined by "; " and a Brep
 * prints its face count and box corners. Inputs left unset keep the components' defaults, and
 * several expectations depend on them.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace TelteBex.Tests
{
    public class GeneratorTests
    {
        /// <summary>
        /// A right angle in radians (pi/2), written as the text that the angle inputs parse.
        /// </summary>
        const string Right = "1.5707963267948966";

        /// <summary>The printed corners of a box output, as an array.</summary>
        static string[] Corners(string[] lines, string name)
        {
            return Canvas.Value(lines, name).Split(new[] { "; " }, System.StringSplitOptions.None);
        }

        /// <summary>
        /// The angles keep their defaults, which are not right angles, so the far corner has
        /// non-integer coordinates. The check holds only if the box generator, given the same
        /// counts and edges, lands exactly on the lattice's outer nodes.
        /// </summary>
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
            // With counts of 2 the outer nodes sit at indices 0 and 2. Listing them with A varying
            // fastest, then B, then C, matches the order in which both box outputs print their
            // eight corners.
            string[] outermost = { "{0;0;0}", "{2;0;0}", "{0;2;0}", "{2;2;0}", "{0;0;2}", "{2;0;2}", "{0;2;2}", "{2;2;2}" };
            Assert.Equal(outermost.Select(p => Canvas.Value(lines, "cells.Node Position Tree " + p)), corners);
            Assert.Equal("5.241814,3.501537,2.832294", corners[7]);
        }

        /// <summary>
        /// Only the base plane and T are set, so each count stays 1 and the lattice is one cell.
        /// Its first node lands on the plane's origin, and the bounding box has to follow it there.
        /// </summary>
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

        [Fact]
        public void ParallelepipedLatticeGeneratorPlacesEveryNodeAndClassifiesTheLattice()
        {
            string[] lines = Canvas.Solve(
                "lattice = Parallelepiped Lattice Generator", "lattice.A = 2", "lattice.Edge A = 0.5",
                "lattice.Alpha = " + Right, "lattice.Beta = " + Right, "lattice.Gamma = " + Right,
                "cells = Lattice Cell Constructor", "cells.L = lattice.L", "cells.N = lattice.N",
                "cells.LS = Cubic", "cells.C = P", "cells.P = true");

            // A = 2 with B and C left at 1 gives (2+1)·(1+1)·(1+1) = 12 nodes, one printed line
            // each.
            Assert.Equal(12, lines.Count(l => l.StartsWith("cells.Node Position Tree {")));
            // Node {2;1;1} is two steps of edge A = 0.5 plus one unit step along B and along C,
            // giving 1,1,1.
            Assert.Equal("1,1,1", Canvas.Value(lines, "cells.Node Position Tree {2;1;1}"));
            Assert.Equal("0.5,0,1", Canvas.Value(lines, "cells.Node Position Tree {1;0;1}"));
            // Cubic was asked for, but edges 0.5, 1 and 1 at right angles make only a tetragonal
            // lattice, so the constructor reports the system it used. BC is the plane of the two
            // equal edges.
            Assert.Equal("Tetragonal", Canvas.Value(lines, "cells.Lattice System"));
            Assert.Equal("BC", Canvas.Value(lines, "cells.Basis Plane"));
        }

        /// <summary>
        /// Systems are listed from most to least specific. For a monoclinic lattice the basis plane
        /// holds the one oblique angle: Alpha gives BC, Beta gives CA, Gamma gives AB. The
        /// tetragonal row, with edges 1, 2, 1, gives CA, the plane of its equal edges. Every other
        /// row gives AB.
        /// </summary>
        [Theory]
        [InlineData("1", "2", "3", "1", "1.2", "1.4", "Triclinic", "AB")]
        [InlineData("1", "2", "3", "1", Right, Right, "Monoclinic; Triclinic", "BC")]
        [InlineData("1", "2", "3", Right, "1", Right, "Monoclinic; Triclinic", "CA")]
        [InlineData("1", "2", "3", Right, Right, "1", "Monoclinic; Triclinic", "AB")]
        [InlineData("1", "2", "3", Right, Right, Right, "Orthorhombic; Monoclinic; Triclinic", "AB")]
        [InlineData("1", "2", "1", Right, Right, Right, "Tetragonal; Orthorhombic; Monoclinic; Triclinic", "CA")]
        [InlineData("1", "1", "1", "1", "1", "1", "Rhombohedral; Triclinic", "AB")]
        [InlineData("1", "1", "1", Right, Right, Right, "Cubic; Rhombohedral; Tetragonal; Orthorhombic; Monoclinic; Triclinic", "AB")]
        public void LatticeSystemsFollowTheEdgesAndAngles(string a, string b, string c, string alpha, string beta, string gamma, string systems, string basis)
        {
            string[] lines = Canvas.Solve(
                "lattice = Parallelepiped Lattice Generator",
                "lattice.Edge A = " + a, "lattice.Edge B = " + b, "lattice.Edge C = " + c,
                "lattice.Alpha = " + alpha, "lattice.Beta = " + beta, "lattice.Gamma = " + gamma,
                "bounds = Lattice-Bounding Box Generator", "bounds.L = lattice.L", "bounds.N = lattice.N");

            Assert.Equal(systems, Canvas.Value(lines, "bounds.Lattice System"));
            Assert.Equal(basis, Canvas.Value(lines, "bounds.Basis Plane"));
        }

        [Fact]
        public void LatticeCellConstructorBuildsTheExampleCells()
        {
            // The definition is read from cubic-cell.txt in the test output directory, so these
            // expectations follow that file's contents.
            string[] lines = Canvas.Solve(File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "cubic-cell.txt")));

            Assert.Equal(8, lines.Count(l => l.StartsWith("cells.Root Nodes {")));
            Assert.Equal("1,0,1", Canvas.Value(lines, "cells.Root Nodes {1;0;1}"));
            Assert.Equal("0,0,0", Canvas.Value(lines, "cells.Unique Nodes {0;0;0}"));
            // Cell {1;1;1} lists its corners around the bottom face, then around the top, from
            // 1,1,1 to 2,2,2.
            Assert.Equal("1,1,1; 2,1,1; 2,2,1; 1,2,1; 1,1,2; 2,1,2; 2,2,2; 1,2,2", Canvas.Value(lines, "cells.Unique Nodes {1;1;1}"));
            // Gathering the points from every Unique Nodes line, 2×2×2 cells have 3³ = 27 distinct
            // lattice points, so shared corners must not raise the count.
            Assert.Equal(27, lines.Where(l => l.StartsWith("cells.Unique Nodes {")).SelectMany(l => l.Split('=')[1].Split(';')).Select(p => p.Trim()).Distinct().Count());
            Assert.Equal("Brep 6 faces, box 1,0,1 to 2,1,2", Canvas.Value(lines, "cells.Cell Bounding BRep {1;0;1}"));
        }

        /// <summary>
        /// Edges A and B are 1 and edge C is as given, all at right angles. The root is the first
        /// unique node, and the centering's extra points follow the eight corners: C adds the top
        /// face centre at height 3, and F adds the top face centre and the four side face centres.
        /// </summary>
        [Theory]
        [InlineData("P", "Cubic", "1", "0,0,0", "0,0,0; 1,0,0; 1,1,0; 0,1,0; 0,0,1; 1,0,1; 1,1,1; 0,1,1")]
        [InlineData("I", "Cubic", "1", "0.5,0.5,0.5", "0.5,0.5,0.5; 0,0,0; 1,0,0; 1,1,0; 0,1,0; 0,0,1; 1,0,1; 1,1,1; 0,1,1")]
        [InlineData("C", "Orthorhombic", "3", "0.5,0.5,0", "0.5,0.5,0; 0,0,0; 1,0,0; 1,1,0; 0,1,0; 0,0,3; 1,0,3; 1,1,3; 0,1,3; 0.5,0.5,3")]
        [InlineData("F", "Cubic", "1", "0.5,0.5,0", "0.5,0.5,0; 0,0,0; 1,0,0; 1,1,0; 0,1,0; 0,0,1; 1,0,1; 1,1,1; 0,1,1; 0.5,0.5,1; 0.5,0,0.5; 0.5,1,0.5; 1,0.5,0.5; 0,0.5,0.5")]
        public void EachCenteringAddsItsRootAndFaceNodes(string centering, string system, string edgeC, string root, string unique)
        {
            string[] lines = Canvas.Solve(
                "lattice = Parallelepiped Lattice Generator", "lattice.Edge B = 1", "lattice.Edge C = " + edgeC,
                "lattice.Alpha = " + Right, "lattice.Beta = " + Right, "lattice.Gamma = " + Right,
                "cells = Lattice Cell Constructor", "cells.L = lattice.L", "cells.N = lattice.N",
                "cells.LS = " + system, "cells.C = " + centering, "cells.P = true");

            Assert.Equal(centering, Canvas.Value(lines, "cells.Centering Type"));
            Assert.Equal(root, Canvas.Value(lines, "cells.Root Nodes {0;0;0}"));
            Assert.Equal(unique, Canvas.Value(lines, "cells.Unique Nodes {0;0;0}"));
        }

        [Fact]
        public void CellConstructorFallsBackToTheFirstListedSystemAndRefusesItsCentering()
        {
            // edges 1 and angles 1 make a rhombohedral lattice, which lists no cubic system
            string[] lines = Canvas.Solve(
                "lattice = Parallelepiped Lattice Generator",
                "cells = Lattice Cell Constructor", "cells.L = lattice.L", "cells.N = lattice.N",
                "cells.LS = Cubic", "cells.C = I", "cells.P = true");

            // Rhombohedral is the first system listed for this lattice, so it replaces Cubic. The
            // refused body centering falls back to P, which leaves the plain corner as root and
            // only the eight corners as nodes.
            Assert.Equal("Rhombohedral", Canvas.Value(lines, "cells.Lattice System"));
            Assert.Equal("Body Centering is not possible within the Rhombohedral Lattice System. It is possible within the Cubic, "
                + "Tetragonal, and Orthorhombic Systems. P Centering has been provided instead.", Canvas.Value(lines, "cells.Centering Type"));
            Assert.Equal("0,0,0", Canvas.Value(lines, "cells.Root Nodes {0;0;0}"));
            Assert.Equal(8, Canvas.Value(lines, "cells.Unique Nodes {0;0;0}").Split(';').Length);
        }

        [Fact]
        public void UnitCellGeneratorGivesTheCellsVerticesAndBrep()
        {
            string[] lines = Canvas.Solve(
                "lattice = Parallelepiped Lattice Generator", "lattice.Edge B = 2", "lattice.Edge C = 3",
                "lattice.Alpha = " + Right, "lattice.Beta = " + Right, "lattice.Gamma = " + Right,
                "cell = Unit Cell Generator", "cell.L = lattice.L", "cell.N = lattice.N", "cell.S = Orthorhombic", "cell.C = I");

            Assert.Equal("Orthorhombic", Canvas.Value(lines, "cell.Lattice System"));
            Assert.Equal("0.5,1,1.5; 0,0,0; 1,0,0; 1,2,0; 0,2,0; 0,0,3; 1,0,3; 1,2,3; 0,2,3", Canvas.Value(lines, "cell.Cell Vertices {0;0;0}"));
            Assert.Equal("Brep 6 faces, box 0,0,0 to 1,2,3", Canvas.Value(lines, "cell.Cell Bounding BRep {0;0;0}"));
        }
    }
}
