using System;
using Pelbevel.MyMath;
using Pelbevel.MyMath.Matrix;
using Pelbevel.MyMath.Plan;

namespace MathExample
{
    /// <summary>
    /// Solves a small plan, inverts a matrix, finds eigenvalues and works with polynomials and
    /// complex numbers.
    /// </summary>
    class Program
    {
        static void Main()
        {
            // max 3x+5y with x<=4, 2y<=12, 3x+2y<=18; A's inner arrays are its columns.
            MatrixD a = new MatrixD(new double[][] { new double[] { 1, 0, 3 }, new double[] { 0, 2, 2 } });
            EquationType[] le = { EquationType.LessOrEqual, EquationType.LessOrEqual, EquationType.LessOrEqual };
            LinearPlan plan = new LinearPlan(a, le, new VectorD(new double[] { 4, 12, 18 }), new VectorD(new double[] { 3, 5 }), true);
            plan.OnStep += (sender, e) => Console.WriteLine("step " + e.Step);
            PlanResult r;
            Console.WriteLine("plan: " + plan.GetResult(out r));
            Console.WriteLine("x=" + r.X[0] + ", y=" + r.X[1] + ", max=" + r.MaxOrMin);

            SquareMatrixD inverse;
            new SquareMatrixD("4,7\n2,6").Div(out inverse);
            Console.Write("inverse of [[4,7],[2,6]]:\n" + inverse);

            ComplexNumber[] eigen;
            new SquareMatrixD("0,-1\n1,0").EQR(1e-10, 60, out eigen);
            Console.WriteLine("eigenvalues of [[0,-1],[1,0]]: " + eigen[0] + " " + eigen[1]);

            Console.WriteLine("3x2+2x1+1 at 2: " + new Polynomial("3x2+2x1+1").y(2));
            Console.WriteLine("(1,2)/(3,4) = " + new ComplexNumber("(1,2)") / new ComplexNumber("(3,4)"));
        }
    }
}
