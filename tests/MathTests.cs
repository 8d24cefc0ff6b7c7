/*
 * Tests the Pelbevel.MyMath types. ComplexNumber and PointD are parsed from "(a,b)" text, and
 * Polynomial from terms such as "3x2", meaning 3 times x squared. The tests check their operators,
 * evaluation and printed forms, and the MyMathException or DivideByZeroException thrown for bad
 * input.
 */
using System;
using Pelbevel.MyMath;
using Xunit;

namespace Tests
{
    /// <summary>Complex numbers, points and polynomials.</summary>
    public class MathTests
    {
        [Fact]
        public void ComplexNumberParsesComputesAndPrints()
        {
            ComplexNumber a = new ComplexNumber("(1,2)"), b = new ComplexNumber("(3,4)");
            Assert.Equal("(4,6)", (a + b).ToString());
            Assert.Equal("(-2,-2)", (a - b).ToString());
            Assert.Equal("(-5,10)", (a * b).ToString());
            // (1+2i)(3-4i)/25 = (11+2i)/25.
            Assert.Equal("(0.44,0.08)", (a / b).ToString());
            Assert.Equal("(2,4)", (2 * a).ToString());
        }

        [Fact]
        public void ComplexNumberRejectsBadFormatAndZeroDivisor()
        {
            Assert.Throws<MyMathException>(() => new ComplexNumber("1,2"));
            // A divisor of magnitude 1e-9 already counts as zero.
            Assert.Throws<DivideByZeroException>(() => new ComplexNumber(1, 1) / new ComplexNumber(1e-9, 0));
        }

        [Fact]
        public void PointDParsesAndRejectsBadFormat()
        {
            PointD p = new PointD("(1.5,-2)");
            Assert.Equal(1.5, p.x);
            Assert.Equal(-2, p.y);
            Assert.Throws<MyMathException>(() => new PointD("(1.5,-2"));
        }

        [Fact]
        public void PolynomialParsesEvaluatesAndComputes()
        {
            Polynomial p = new Polynomial("3x2+2x1+1");
            Assert.Equal(17, p.y(2));
            // The printed form lists powers in ascending order with explicit signs and
            // coefficients, x0 included.
            Assert.Equal("+1x0+2x1+3x2", p.ToString());
            Polynomial q = new Polynomial("x1+1");
            Assert.Equal("+1x0+2x1+1x2", (q * q).ToString());
            Assert.Equal("+2x0+3x1+3x2", (p + q).ToString());
            // 3x2+2x1+1 - (x1+1) + x1 = 3x2+2x1; the zero constant is left out.
            Assert.Equal("+2x1+3x2", (p - q + new Polynomial("x1")).ToString());
            Assert.Equal("+2x0+4x1+6x2", (2 * p).ToString());
            Assert.Equal(p.ToString(), (-(-p)).ToString());
        }

        [Fact]
        public void PolynomialReadsSignsAndNegatesTheLongerRightSide()
        {
            Polynomial p = new Polynomial("-2x3+0.5");
            Assert.Equal(3, p.HighestPower);
            Assert.Equal(-15.5, p.y(2));
            Assert.Equal(25, new Polynomial("25").y(2));
            // The x0 terms cancel, and the longer right side's 2x3 is negated.
            Assert.Equal("-2x3", (new Polynomial("x0") - new Polynomial("x0+2x3")).ToString());
        }
    }
}
