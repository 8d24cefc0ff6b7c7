using System;
using System.IO;
using LinearProgramming;

namespace LpExample
{
    /// <summary>
    /// Builds and solves linear programs on lp_solve: a plain maximum, a soft constraint that
    /// cannot hold, and a model saved as an LP file.
    /// </summary>
    class Program
    {
        static void Main()
        {
            // max 3x+5y with x<=4, 2y<=12, 3x+2y<=18
            LinearSpec ls = new LinearSpec();
            Variable x = ls.AddVariable(), y = ls.AddVariable();
            x.Max = 4;
            ls.AddConstraint(new[] { 2.0 }, new[] { y }, OperatorType.LE, 12);
            ls.AddConstraint(new[] { 3.0, 2.0 }, new[] { x, y }, OperatorType.LE, 18);
            ls.SetObjFunction(new[] { 3.0, 5.0 }, new[] { x, y });
            ls.Optimization = OptimizationType.MAXIMIZE;
            Console.WriteLine("Solve: " + ls.Solve() + " x=" + x.Value + " y=" + y.Value + " max=" + ls.ObjectiveValue + " (" + ls.SolvingTime + " ms)");
            Console.WriteLine("Presolve: " + ls.Presolve() + " x=" + x.Value + " y=" + y.Value + " max=" + ls.ObjectiveValue);

            // min a with a>=3 and the soft constraint a<=1 (each unit above 1 costs 10)
            LinearSpec soft = new LinearSpec();
            Variable a = soft.AddVariable();
            soft.AddObjFunctionSummand(1, a);
            soft.AddConstraint(new[] { 1.0 }, new[] { a }, OperatorType.GE, 3);
            SoftConstraint c = soft.AddSoftConstraint(new[] { 1.0 }, new[] { a }, OperatorType.LE, 1, 10, 10);
            Console.WriteLine("Soft: " + soft.Solve() + " a=" + a.Value + " violation=" + c.Dpos.Value + " objective=" + soft.ObjectiveValue + " (" + c + ")");

            string file = Path.Combine(Path.GetTempPath(), "example.lp");
            ls.Save(file);
            Console.WriteLine("Saved " + file + ":");
            Console.Write(File.ReadAllText(file));
        }
    }
}
