/*
 * Checks that the two selectors turn a picked name, number or labelled option into the plain
 * system name or centering letter.
 */
using Xunit;

namespace TelteBex.Tests
{
    public class InputTests
    {
        [Fact]
        public void LatticeSystemSelectorNamesThePickedSystem()
        {
            Assert.Equal("Rhombohedral", Canvas.Output("Lattice System Selector", "Lattice System", "LS = Rhombohedral"));
            Assert.Equal("Cubic", Canvas.Output("Lattice System Selector", "Lattice System", "LS = 7"));
        }

        [Fact]
        public void CenteringTypeSelectorGivesThePickedLetter()
        {
            // The text in parentheses is dropped, leaving only the letter.
            Assert.Equal("F", Canvas.Output("Centering Type Selector", "Centering Type", "CT = F (Face-Based)"));
        }
    }
}
