/*
 * Checks the number and text components, mostly one at a time through Canvas.Output, which feeds
 * inputs as text and returns one printed output. Tests that need several outputs or the message
 * lines solve the definition directly. Components and inputs are reached either by full name or by
 * short name.
 */
using Xunit;

namespace TelteBex.Tests
{
    public class NumberTests
    {
        [Fact]
        public void AlphabeticalCharacterGeneratorCountsFromTheStartLetter()
        {
            // Counting starts at the given letter itself, so c gives C, D, E in upper case.
            Assert.Equal("C; D; E", Canvas.Output("Alphabetical Character Generator", "Letters", "Start = c", "Count = 3", "Uppercase = true"));
        }

        [Fact]
        public void AlphabeticalCharacterGeneratorWrapsPastZIntoPairs()
        {
            // After z the sequence goes on in pairs, aa then ab, and stays lower case while
            // Uppercase is unset.
            Assert.Equal("x; y; z; aa; ab", Canvas.Output("Alpha", "Letters", "S = x", "C = 5"));
        }

        [Fact]
        public void BinaryEncoderAndDecoderConvertBothWays()
        {
            // 11 = 8 + 2 + 1, so bits 3, 1 and 0 are set.
            Assert.Equal("1011", Canvas.Output("Binary Encoder", "Binary", "N = 11"));
            Assert.Equal("11", Canvas.Output("Binary Decoder", "Integer", "B = 1011"));
        }

        [Fact]
        public void BinaryDecoderReportsADigitOtherThanZeroOrOne()
        {
            string[] lines = Canvas.Solve("c = Binary Decoder", "c.B = 102");

            // A digit of 2 leaves the output empty, and the reason is printed as a line starting
            // with the component's name and level.
            Assert.Equal("", Canvas.Value(lines, "c.Integer"));
            Assert.Contains(lines, l => l.StartsWith("c: Error: "));
        }

        [Fact]
        public void ClampNumberHoldsNumbersInAReversedDomain()
        {
            // The domain runs from 10 down to 0, yet -1 still clamps to 0 and 12 clamps to 10.
            Assert.Equal("0; 5; 10", Canvas.Output("Clamp Number", "Clamped", "D = 10 to 0", "N = -1; 5; 12"));
        }

        [Fact]
        public void DomainFromIntervalPlacesTheOriginAtTheParameter()
        {
            // t = 0.25 puts the origin a quarter of the way along a span of 10, so the range runs
            // from -2.5 to 7.5.
            Assert.Equal("-2.5 to 7.5", Canvas.Output("Domain WOP 1D", "Range", "D = 10", "t = 0.25"));
        }

        [Fact]
        public void DomainFromIntervalSubstitutesTheNearerEndForAnOutOfRangeParameter()
        {
            // t = -0.5 acts as 0, giving 0 to 10, and t = 1.5 acts as 1, giving -10 to 0. Each
            // substitution is reported as an error.
            string[] lines = Canvas.Solve("low = Domain WOP 1D", "low.D = 10", "low.t = -0.5", "high = Domain WOP 1D", "high.D = 10", "high.t = 1.5");

            Assert.Equal("0 to 10", Canvas.Value(lines, "low.Range"));
            Assert.Contains("low: Error: Parameter is Normalized, must be between 0 and 1. A value of 0 has been substituted.", lines);
            Assert.Equal("-10 to 0", Canvas.Value(lines, "high.Range"));
            Assert.Contains("high: Error: Parameter is Normalized, must be between 0 and 1. A value of 1 has been substituted.", lines);
        }

        [Fact]
        public void SpanOfDomainKeepsTheSignWhenAsked()
        {
            // With S true the span is end minus start: 2 - 5 = -3.
            Assert.Equal("-3", Canvas.Output("Span of Domain", "Span", "D = 5 to 2", "S = true"));
        }

        [Fact]
        public void ElementRangeGivesThatManyValuesIncludingBothEnds()
        {
            // Five values from 0 to 1 step by 1/(5 - 1) = 0.25. A single element gives only the
            // start.
            Assert.Equal("0; 0.25; 0.5; 0.75; 1", Canvas.Output("Element Range", "Range", "D = 0 to 1", "E = 5"));
            Assert.Equal("2", Canvas.Output("Element Range", "Range", "D = 2 to 5", "E = 1"));
        }

        [Fact]
        public void MinMaxAndBoundsReadTheList()
        {
            string[] lines = Canvas.Solve("c = Min Max and Bounds", "c.L = 3; -2; 7");

            Assert.Equal("-2", Canvas.Value(lines, "c.Min"));
            Assert.Equal("-2 to 7", Canvas.Value(lines, "c.Bounds"));
            Assert.Equal("7", Canvas.Value(lines, "c.Max"));
        }

        [Fact]
        public void ModularQuotientAndRemainderFloorTheQuotient()
        {
            string[] lines = Canvas.Solve("c = Modular Quotient and Remainder", "c.Divisor = 2", "c.Dividend = -7.5");

            // -7.5 / 2 = -3.75 floors to -4, and -7.5 - (-4 × 2) = 0.5 is the remainder.
            Assert.Equal("-4", Canvas.Value(lines, "c.Quotient"));
            Assert.Equal("0.5", Canvas.Value(lines, "c.Remainder"));
        }

        [Fact]
        public void PrimeDecompositionRepeatsFactors()
        {
            // 360 = 2³ × 3² × 5, each prime repeated as often as its power.
            Assert.Equal("2; 2; 2; 3; 3; 5", Canvas.Output("Prime Decomposition", "Prime Factors", "N = 360"));
        }

        [Fact]
        public void TriangularWaveGoesUpAndDownEachRepetition()
        {
            // Each repetition climbs through E = 3 values and falls back, sharing its turning
            // points, so two repetitions give 2 × 4 + 1 = 9 values.
            Assert.Equal("0; 0.5; 1; 0.5; 0; 0.5; 1; 0.5; 0", Canvas.Output("Triangular Wave Value Generator", "Range", "D = 0 to 1", "E = 3", "R = 2"));
        }

        [Fact]
        public void MultiCounterStepsThroughFramesThenCells()
        {
            // Counter 3 with two frames per cell lands on the last frame of the second cell:
            // parameter 1 at path {1;0;0}.
            string[] lines = Canvas.Solve("c = Multi-Counter", "c.i = 3", "c.F = 2", "c.A = 2");

            Assert.Equal("1", Canvas.Value(lines, "c.Normalized Parameter"));
            Assert.Equal("{1;0;0}", Canvas.Value(lines, "c.Path"));
        }

        [Fact]
        public void SurfaceSpacerPushesOverlappingPointsApartOnTheFace()
        {
            string[] lines = Canvas.Solve(
                "box = Parallelepiped Bounding Box Generator",
                "box.Alpha = 1.5707963267948966", "box.Beta = 1.5707963267948966", "box.Gamma = 1.5707963267948966",
                "c = Surface Spacer", "c.Reset = false", "c.Base BRep = box.Bounding Parallelepiped",
                "c.Starting Positions = 0.5,0.5,0; 0.6,0.5,0", "c.Radii = 0.5; 0.5",
                "one = Surface Spacer", "one.Reset = false", "one.Base BRep = box.Bounding Parallelepiped",
                "one.Starting Positions = 0.5,0.5,0; 0.6,0.5,0; 0.7,0.5,0", "one.Radii = 0.1");

            // each moves 0.45 apart; the second is pulled back onto the box
            Assert.Equal("0.05,0.5,0; 1,0.5,0", Canvas.Value(lines, "c.Final Positions"));
            // Each frame sits at its final point, with its x and y axes along world x and y on the
            // face z = 0.
            Assert.Equal("origin 0.05,0.5,0 xaxis 1,0,0 yaxis 0,1,0; origin 1,0.5,0 xaxis 1,0,0 yaxis 0,1,0", Canvas.Value(lines, "c.Frames"));
            // one radius serves every point
            Assert.Equal("0.475,0.5,0; 0.6,0.5,0; 0.725,0.5,0", Canvas.Value(lines, "one.Final Positions"));
        }
    }
}
