/*
 * Checks the symmetry components, chiefly by copying a one-cell Brep through Symmetry Operations
 * and comparing the printed boxes of the copies. Because each copy prints its axis-aligned box, a
 * rotation, mirror or inversion shows as coordinates changing sign about the point it acts
 * through. The composer tests build symbol text from positions. They also check that out-of-range
 * inputs are replaced and reported as Error lines.
 */
using System.Linq;
using Xunit;

namespace TelteBex.Tests
{
    public class SymmetryTests
    {
        /// <summary>A lattice of one cell with those edges and right angles, its Unit Cell Generator centred
        /// as the symbol's first letter says and a Symmetry Operations copying the cell's Brep by the
        /// symbol; more lines may follow.</summary>
        static string[] Operations(string system, string symbol, int a, int b, int c, params string[] more)
        {
            // Lines in more are appended after the standard wiring. Assigning an input a second
            // time adds another item rather than replacing the first.
            return Canvas.Solve(new[] {
                "lattice = Parallelepiped Lattice Generator",
                "lattice.Edge A = " + a, "lattice.Edge B = " + b, "lattice.Edge C = " + c,
                "lattice.Alpha = 1.5707963267948966", "lattice.Beta = 1.5707963267948966", "lattice.Gamma = 1.5707963267948966",
                "cell = Unit Cell Generator",
                "cell.Lattice = lattice.Lattice", "cell.Nodes = lattice.Nodes",
                "cell.Lattice System = " + system, "cell.Centering Type = " + symbol[0],
                "ops = Symmetry Operations",
                "ops.Geometry = cell.CBB", "ops.Lattice System = " + system, "ops.Symbol = " + symbol,
                "ops.Points = cell.CV", "ops.Unit Cell = cell.CBB" }.Concat(more).ToArray());
        }

        /// <summary>
        /// For P centering the first cell vertex is 0,0,0, so inversion sends the box 0..1, 0..2,
        /// 0..3 to -1..0, -2..0, -3..0.
        /// </summary>
        [Fact]
        public void SymmetryOperationsInvertsTheCellThroughItsFirstPointForTheImproperOne()
        {
            string[] lines = Operations("Triclinic", "P 1- 1 1", 1, 2, 3);

            Assert.Equal("Brep 6 faces, box 0,0,0 to 1,2,3; Brep 6 faces, box -1,-2,-3 to 0,0,0", Canvas.Value(lines, "ops.Result"));
        }

        [Fact]
        public void SymmetryOperationsRotatesAboutAFourFoldAxisAndMirrors()
        {
            // The first position of a tetragonal symbol turns about C, giving four quarter-turn
            // copies in the x-y plane.
            Assert.Equal("Brep 6 faces, box 0,0,0 to 1,1,2; Brep 6 faces, box -1,0,0 to 0,1,2; "
                + "Brep 6 faces, box -1,-1,0 to 0,0,2; Brep 6 faces, box 0,-1,0 to 1,0,2",
                Canvas.Value(Operations("Tetragonal", "P 4 1 1", 1, 1, 2), "ops.Result"));
            // For orthorhombic the first position's axis is A. The mirror negates x, the half turn
            // negates y and z, and both together negate all three.
            Assert.Equal("Brep 6 faces, box 0,0,0 to 1,2,3; Brep 6 faces, box -1,0,0 to 0,2,3; "
                + "Brep 6 faces, box 0,-2,-3 to 1,0,0; Brep 6 faces, box -1,-2,-3 to 0,0,0",
                Canvas.Value(Operations("Orthorhombic", "P 2/m 1 1", 1, 2, 3), "ops.Result"));
            // the rotoinversion: the 90 and 270 degree copies inverted through the first point
            Assert.Equal("Brep 6 faces, box 0,0,0 to 1,1,2; Brep 6 faces, box 0,-1,-2 to 1,0,0; "
                + "Brep 6 faces, box -1,-1,0 to 0,0,2; Brep 6 faces, box -1,0,-2 to 0,1,0",
                Canvas.Value(Operations("Tetragonal", "P 4- 1 1", 1, 1, 2), "ops.Result"));
            // -2 is the mirror across the axis, and -3 pairs each 3-fold copy with its inversion
            Assert.Equal("Brep 6 faces, box 0,0,0 to 1,2,3; Brep 6 faces, box -1,0,0 to 0,2,3",
                Canvas.Value(Operations("Orthorhombic", "P 2- 1 1", 1, 2, 3), "ops.Result"));
            Assert.StartsWith("Brep 6 faces, box 0,0,0 to 1,1,2; Brep 6 faces, box -1,-1,-2 to 0,0,0; ",
                Canvas.Value(Operations("Trigonal", "P 3- 1 1", 1, 1, 2), "ops.Result"));
            // Monoclinic's second position turns about B and mirrors across it
            Assert.Equal("Brep 6 faces, box 0,0,0 to 1,2,3; Brep 6 faces, box 0,-2,0 to 1,0,3; "
                + "Brep 6 faces, box -1,0,-3 to 0,2,0; Brep 6 faces, box -1,-2,-3 to 0,0,0",
                Canvas.Value(Operations("Monoclinic", "P 1 2/m 1", 1, 2, 3), "ops.Result"));
        }

        /// <summary>
        /// C centering makes the first point the bottom face centre 0.5,1,0. The half turn about A
        /// keeps y within 0..2 and sends z to -3..0, while about the top centre 0.5,1,3 it sends z
        /// to 3..6.
        /// </summary>
        [Fact]
        public void SymmetryOperationsCopiesTheInputAboutEachOriginOfACentredCell()
        {
            // about the first point, then about the C-face centre at the top, each from the input alone
            Assert.Equal("Brep 6 faces, box 0,0,0 to 1,2,3; Brep 6 faces, box 0,0,-3 to 1,2,0; "
                + "Brep 6 faces, box 0,0,0 to 1,2,3; Brep 6 faces, box 0,0,3 to 1,2,6",
                Canvas.Value(Operations("Orthorhombic", "C 2 1 1", 1, 2, 3), "ops.Result"));
        }

        [Fact]
        public void SymmetryOperationsMovesEveryItemsScrewCopiesByTheirRotation()
        {
            // The two Geometry items come first. Each item's screw copies then follow, a quarter
            // turn plus 1/4 of C = 0.5 per step, reaching z offsets of 0.5, 1 and 1.5.
            string[] lines = Operations("Tetragonal", "P 4^1 1 1", 1, 1, 2, "ops.Geometry = cell.CBB");

            Assert.Equal("Brep 6 faces, box 0,0,0 to 1,1,2; Brep 6 faces, box 0,0,0 to 1,1,2; "
                + "Brep 6 faces, box -1,0,0.5 to 0,1,2.5; Brep 6 faces, box -1,-1,1 to 0,0,3; Brep 6 faces, box 0,-1,1.5 to 1,0,3.5; "
                + "Brep 6 faces, box -1,0,0.5 to 0,1,2.5; Brep 6 faces, box -1,-1,1 to 0,0,3; Brep 6 faces, box 0,-1,1.5 to 1,0,3.5",
                Canvas.Value(lines, "ops.Result"));
        }

        /// <summary>
        /// Half of edge A = 1 is the 0.5 shift in x. The mirror in the A-B plane negates z.
        /// </summary>
        [Fact]
        public void SymmetryOperationsGlidesInThePlaneTheSlashSets()
        {
            // the 2-fold copy, then each mirrored in the A-B plane and moved by half of A
            Assert.Equal("Brep 6 faces, box 0,0,0 to 1,2,3; Brep 6 faces, box 0.5,0,-3 to 1.5,2,0; "
                + "Brep 6 faces, box 0,-2,-3 to 1,0,0; Brep 6 faces, box 0.5,-2,0 to 1.5,0,3",
                Canvas.Value(Operations("Orthorhombic", "P 2/b 1 1", 1, 2, 3), "ops.Result"));
        }

        [Fact]
        public void SymbolComposerJoinsThePositionsAndLooksUpTheNumber()
        {
            string[] lines = Canvas.Solve(
                "bar = Position Composer", "bar.N = 1", "bar.Rotation Modifier = -1", "bar.Slash = false",
                "inverted = Symbol Composer", "inverted.CT = P", "inverted.LS = Triclinic", "inverted.P1 = bar.Position",
                "plain = Symbol Composer", "plain.CT = P", "plain.P1 = 1");

            // P1 takes the composed text "1-", and the remaining positions read 1. P 1- 1 1 and P
            // 1 1 1 are space groups 2 and 1.
            Assert.Equal("P 1- 1 1", Canvas.Value(lines, "inverted.Symbol"));
            Assert.Equal("2", Canvas.Value(lines, "inverted.Number"));
            Assert.Equal("P 1 1 1", Canvas.Value(lines, "plain.Symbol"));
            Assert.Equal("1", Canvas.Value(lines, "plain.Number"));
            Assert.DoesNotContain(lines, l => l.Contains("Warning"));
        }

        [Fact]
        public void PositionComposerWritesAxisScrewSlashAndPlane()
        {
            // N, the screw modifier after ^, the slash and then the plane, written in that order.
            Assert.Equal("4^2/m", Canvas.Output("Position Composer", "Position", "N = 4", "Rotation Modifier = 2", "Slash = true", "Mirror Plane = m"));
            // the slash left unconnected is false
            Assert.Equal("2m", Canvas.Output("Position Composer", "Position", "N = 2", "Mirror Plane = m"));
        }

        /// <summary>
        /// Here the slash and mirror plane are reached by their short names, / and m.
        /// </summary>
        [Fact]
        public void PositionComposerSubstitutesValuesOutsideTheSpaceGroups()
        {
            string[] lines = Canvas.Solve(
                "axis = Position Composer", "axis.N = 5", "axis./ = false",
                "modifier = Position Composer", "modifier.N = 2", "modifier.Rotation Modifier = 7", "modifier./ = false",
                "screw = Position Composer", "screw.N = 4", "screw.Rotation Modifier = 5", "screw./ = false",
                "plane = Position Composer", "plane.N = 2", "plane./ = false", "plane.m = x");

            Assert.Equal("1", Canvas.Value(lines, "axis.Position"));
            Assert.Contains("axis: Error: The only allowable values in Space Groups are 1,2,3,4, and 6. A value of 1 has been supplied.", lines);
            Assert.Equal("2", Canvas.Value(lines, "modifier.Position"));
            Assert.Contains(lines, l => l.StartsWith("modifier: Error: The only allowable values in Space Groups are -1 to 5."));
            // A screw subscript of 5 on a 4-fold axis becomes 3, one less than the axis.
            Assert.Equal("4^3", Canvas.Value(lines, "screw.Position"));
            Assert.Contains(lines, l => l.StartsWith("screw: Error: Screw Axis Subscript must be less than"));
            Assert.Equal("2", Canvas.Value(lines, "plane.Position"));
            Assert.Contains(lines, l => l.StartsWith("plane: Error: The only allowable mirror planes"));
        }
    }
}
