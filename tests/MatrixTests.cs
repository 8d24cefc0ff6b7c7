/*
 * Exercises the vector, matrix and square-matrix types by building values from comma-separated
 * text and comparing their ToString output or the exception thrown. Parsing accepts optional
 * brackets and rows split by "\n" or "\r\n". Printing joins entries with commas and ends every
 * matrix row with "\r\n", so most assertions compare strings. Shape mismatches are expected to
 * raise MyMathException, and a bad vector index raises IndexOutOfRangeException. The culture fact
 * changes the thread culture and restores it in finally, so later facts run under the original
 * one.
 */
using System;
using Pelbevel.MyMath;
using Pelbevel.MyMath.Matrix;
using Xunit;

namespace Tests
{
    /// <summary>Vectors, matrices and square matrices.</summary>
    public class MatrixTests
    {
        [Fact]
        public void VectorsParseComputeCompareAndCheckBounds()
        {
            // a holds a NaN, which ToString writes back as "NaN" and which stays NaN through
            // addition.
            VectorD a = new VectorD("[1,2.5,NaN]"), b = new VectorD("1,2,3");
            Assert.Equal("1,2.5,NaN", a.ToString());
            Assert.Equal("2,4.5,NaN", (a + b).ToString());
            Assert.Equal("0,-0.5,3", (b - new VectorD("1,2.5,0")).ToString());
            // Vector times vector is the dot product: 1·2 + 2·3 = 8.
            Assert.Equal(8, new VectorD("1,2") * new VectorD("2,3"));
            // A comparison with a scalar holds for every element, in either operand order: 1, 2
            // and 3 all lie above 0 and below 4.
            Assert.True(b > 0 && 0 < b && b < 4 && 4 > b);
            // NaN compares false, so one NaN element makes a > 0 false.
            Assert.False(a > 0);
            // 1e-17 counts as zero here, so equality with a scalar allows a small tolerance.
            Assert.True(new VectorD(new double[] { 1e-17, 0 }) == 0.0);
            // != is not the negation of == here: it is expected to be false when any element
            // equals the scalar, as the 0 in 1,0 does.
            Assert.False(new VectorD(new double[] { 1, 0 }) != 0.0);
            Assert.True(b != 0.0);
            // b has three elements, so index 3 is one past the end.
            Assert.Throws<IndexOutOfRangeException>(() => b[3]);
            // new VectorD(2) has length 2; adding it to a length-3 vector is a shape error, not an
            // index error.
            Assert.Throws<MyMathException>(() => a + new VectorD(2));

            VectorI i = new VectorI("[1,-2,3]");
            Assert.Equal("2,-4,6", (i + i).ToString());
            // 1·1 + (-2)·(-2) + 3·3 = 14.
            Assert.Equal(14, i * i);
            Assert.Throws<IndexOutOfRangeException>(() => i[-1] = 1);

            VectorC c = new VectorC(new[] { new ComplexNumber(1, 1), new ComplexNumber(0, 2) });
            Assert.Equal("(1,1),(0,2)", c.ToString());
            // Unary minus negates both the real and imaginary part of each entry.
            Assert.Equal("(-2,-2),(0,-4)", (-(c + c)).ToString());
            // The complex dot product takes no conjugate: (1+i)² + (2i)² = 2i − 4, printed as
            // (-4,2).
            Assert.Equal("(-4,2)", (c * c).ToString());
            Assert.Throws<MyMathException>(() => c - new VectorC(3));
        }

        [Fact]
        public void MatrixDReshapesAndMultiplies()
        {
            // Brackets, a space after a comma and "\r\n" row breaks are all accepted.
            MatrixD m = new MatrixD("[1, 2\r\n3, 4]");
            Assert.Equal("1,2\r\n3,4\r\n", m.ToString());
            Assert.Equal("1,3\r\n2,4\r\n", m.Transfer().ToString());
            // Each reshaping call returns a new matrix and leaves m as it was, as the check that m
            // still prints 1,2 / 3,4 confirms.
            Assert.Equal("1,2\r\n3,4\r\n5,6\r\n", m.AppendRow(new VectorD("5,6")).ToString());
            Assert.Equal("1,2,5\r\n3,4,6\r\n", m.AppendColumn(new VectorD("5,6")).ToString());
            // The row lands at index 1, and the rows from there on move down.
            Assert.Equal("1,2\r\n9,9\r\n3,4\r\n", m.InsertRow(new VectorD("9,9"), 1).ToString());
            Assert.Equal("9,1,2\r\n9,3,4\r\n", m.InsertColumn(new VectorD("9,9"), 0).ToString());
            Assert.Equal("3,4\r\n", m.RemoveRow(0).ToString());
            Assert.Equal("1\r\n3\r\n", m.RemoveColumn(1).ToString());
            Assert.Equal("3,4\r\n1,2\r\n", m.ExchangeRows(0, 1).ToString());
            Assert.Equal("2,1\r\n4,3\r\n", m.ExchangeCols(0, 1).ToString());
            // AppendColumns(m) gives 1,2,1,2 / 3,4,3,4, and FetchColumns(1, 1) takes one column
            // starting at index 1, giving 2 / 4.
            Assert.Equal("2\r\n4\r\n", m.AppendColumns(m).FetchColumns(1, 1).ToString());
            Assert.Equal("3,4\r\n", m.AppendRows(m).FetchRows(1, 1).ToString());
            Assert.Equal("1,2\r\n3,4\r\n", m.ToString());
            Assert.Equal("0,0\r\n0,0\r\n", (m + m - 2 * m).ToString());
            Assert.Equal("-1,-2\r\n-3,-4\r\n", (-m).ToString());
            // RightMultiplyByColumn computes m·v, giving 1+2 = 3 and 3+4 = 7. LeftMultiplyByRow
            // computes v·m, giving 1+3 = 4 and 2+4 = 6.
            Assert.Equal("3,7", m.RightMultiplyByColumn(new VectorD("1,1")).ToString());
            Assert.Equal("4,6", m.LeftMultiplyByRow(new VectorD("1,1")).ToString());
            // Row by column: 1·5+2·7 = 19, 1·6+2·8 = 22, 3·5+4·7 = 43, 3·6+4·8 = 50.
            Assert.Equal("19,22\r\n43,50\r\n", (m * new MatrixD("5,6\n7,8")).ToString());
            // A 1×2 matrix times a 2×3 matrix gives 1×3: 1+4, 3+8, 5+12.
            Assert.Equal("5,11,17\r\n", (new MatrixD("1,2") * new MatrixD("1,3,5\n2,4,6")).ToString());
        }

        [Fact]
        public void MatrixDRejectsMismatchedShapes()
        {
            MatrixD m = new MatrixD("1,2\n3,4");
            Assert.Throws<MyMathException>(() => m.AppendColumn(new VectorD("1,2,3")));
            // Index 3 lies beyond the two rows of m.
            Assert.Throws<MyMathException>(() => m.InsertRow(new VectorD("1,2"), 3));
            Assert.Throws<MyMathException>(() => m.ExchangeCols(0, 2));
            Assert.Throws<MyMathException>(() => m + new MatrixD("1,2"));
            // The inner sizes differ: 2 columns against 1 row.
            Assert.Throws<MyMathException>(() => m * new MatrixD("1,2"));
            Assert.Throws<MyMathException>(() => m.RightMultiplyByColumn(new VectorD("1")));
            // Rows of unequal length are rejected when the matrix is built.
            Assert.Throws<MyMathException>(() => new MatrixD(new[] { new VectorD(2), new VectorD(3) }));
        }

        [Fact]
        public void MatrixIAndMatrixCReshapeAndMultiply()
        {
            MatrixI i = new MatrixI("1,2,3\n4,5,6");
            Assert.Equal("1,4\r\n2,5\r\n3,6\r\n", i.Transfer().ToString());
            Assert.Equal("1,2,3\r\n7,8,9\r\n4,5,6\r\n", i.InsertRow(new VectorI("7,8,9"), 1).ToString());
            Assert.Equal("2,4,6\r\n8,10,12\r\n", (i * 2).ToString());
            Assert.Equal("6,15", i.RightMultiplyByColumn(new VectorI("1,1,1")).ToString());
            // Index 3 on three columns is reported as MyMathException, not as an index error.
            Assert.Throws<MyMathException>(() => i.RemoveColumn(3));

            ComplexNumber one = new ComplexNumber(1), j = new ComplexNumber(0, 1);
            // Each inner array becomes a column, so a prints as 2 rows by 3 columns and b is 3×2.
            MatrixC a = new MatrixC(new[] { new[] { one, j }, new[] { j, one }, new[] { one, one } });
            MatrixC b = a.Transfer();
            Assert.Equal("(1,0),(0,1),(1,0)\r\n(0,1),(1,0),(1,0)\r\n", a.ToString());
            // An odd inner size (3) and an even one (2) take both branches of the product.
            Assert.Equal("(1,0),(1,2)\r\n(1,2),(1,0)\r\n", (a * b).ToString());
            // With inner size 2, entry [0,0] is 1·1 + i·i = 0 and entry [2,2] is 1+1 = 2.
            Assert.Equal("(0,0),(0,2),(1,1)\r\n(0,2),(0,0),(1,1)\r\n(1,1),(1,1),(2,0)\r\n", (b * a).ToString());
            Assert.Equal("(0,1),(1,0),(1,0)\r\n", a.RemoveRow(0).ToString());
            // A 2×3 matrix times a 2×3 matrix has inner sizes 3 and 2.
            Assert.Throws<MyMathException>(() => a * a);
        }

        [Fact]
        public void SquareMatrixInvertsReducesAndFindsEigenvalues()
        {
            // The determinant is 4·6 − 7·2 = 10, so the inverse is (1/10)·[6,−7; −2,4].
            SquareMatrixD m = new SquareMatrixD("4,7\n2,6"), inverse;
            Assert.True(m.Div(out inverse));
            Assert.Equal("0.6,-0.7\r\n-0.2,0.4\r\n", inverse.ToString());
            // The determinant 1·4 − 2·2 = 0 makes Div return false.
            Assert.False(new SquareMatrixD("1,2\n2,4").Div(out inverse));

            ComplexNumber[] e;
            // The rotation has eigenvalues ±i. The order of the pair is not fixed, so only the
            // zero real part, unit modulus and opposite imaginary parts are checked.
            Assert.True(new SquareMatrixD("0,-1\n1,0").EQR(1e-10, 60, out e));
            Assert.Equal(0, e[0].r, 9);
            Assert.Equal(1, Math.Abs(e[0].i), 9);
            Assert.Equal(-e[0].i, e[1].i, 9);

            // Real eigenvalues of a 2x2 block with zero trace, and a first shift column starting with 0.
            Assert.True(new SquareMatrixD("0,1\n1,0").EQR(1e-10, 60, out e));
            // The results are sorted first, because their order is not fixed.
            Assert.Equal(new[] { -1.0, 1 }, new[] { Math.Min(e[0].r, e[1].r), Math.Max(e[0].r, e[1].r) });
            Assert.True(new SquareMatrixD("0,1,0\n1,1,2\n0,1,1").EQR(1e-12, 60, out e));
            Assert.Equal(2, e[0].r + e[1].r + e[2].r, 9);
            Assert.Equal(-1, Math.Min(e[0].r, Math.Min(e[1].r, e[2].r)), 9);

            SquareMatrixD s = new SquareMatrixD("2,1,1\n1,3,1\n1,1,4");
            // For a 3×3 matrix in Hessenberg form, the only entry that must vanish below the
            // subdiagonal is [2,0].
            SquareMatrixD h = s.Hessenberg();
            Assert.Equal(0, h[2, 0], 12);
            Assert.True(h.EQR(1e-12, 60, out e));
            // The reduction keeps the eigenvalues, so they still sum to the trace of s, 2+3+4 = 9.
            // Because s is symmetric, every imaginary part is exactly 0.
            Assert.Equal(9, e[0].r + e[1].r + e[2].r, 9);
            foreach (ComplexNumber x in e)
                Assert.Equal(0, x.i);

            SquareMatrixD q, r;
            Assert.True(s.QRParse(out q, out r));
            // The three entries below the diagonal of r are exactly zero.
            Assert.Equal(0, r[1, 0] + r[2, 0] + r[2, 1]);
            MatrixD back = q * r - s;
            for (int row = 0; row < 3; row++)
                for (int col = 0; col < 3; col++)
                    Assert.Equal(0, back[row, col], 12);
            // An all-zero first column makes QRParse return false.
            Assert.False(new SquareMatrixD("0,1\n0,2").QRParse(out q, out r));
            Assert.Throws<MyMathException>(() => new SquareMatrixD("1,2,3\n4,5,6"));
        }

        [Fact]
        public void NumbersAreWrittenAndReadWithAPointInAnyCulture()
        {
            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
            // de-DE writes a comma as the decimal mark, which would collide with the element
            // separator. Points must still be written and read.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                MatrixD m = new MatrixD("1.5,2\n3,-4.25");
                Assert.Equal("1.5,2\r\n3,-4.25\r\n", m.ToString());
                Assert.Equal(m.ToString(), new MatrixD(m.ToString()).ToString());
                Assert.Equal("0.5,2", new VectorD(new VectorD("0.5,2").ToString()).ToString());
                Assert.Equal("(0.5,-1.5)", new ComplexNumber(new ComplexNumber(0.5, -1.5).ToString()).ToString());
                // PointD reads the bracketed pair form, like ComplexNumber.
                Assert.Equal(1.5, new PointD("(1.5,-2)").x);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
