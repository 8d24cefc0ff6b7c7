/*
 * Exercises LinearSpec, which builds a linear model of variables, constraints and an objective and
 * solves it through lp_solve. The tests cover plain solving, presolving, soft constraints with
 * penalties, piecewise penalty functions, saving as an LP file and error reporting. Example builds
 * one textbook maximisation that several tests start from and then edit, and each new optimum is
 * worked out by hand at its assertion.
 */
using System;
using System.Diagnostics;
using System.IO;
using LinearProgramming;
using Xunit;

namespace Tests
{
    /// <summary>LinearSpec on lp_solve.</summary>
    public class LinearProgrammingTests
    {
        // max 3x+5y with x<=4, 2y<=12, 3x+2y<=18: x=2, y=6, 36
        static LinearSpec Example(out Variable x, out Variable y, out Constraint c)
        {
            LinearSpec ls = new LinearSpec();
            x = ls.AddVariable();
            y = ls.AddVariable();
            // x's bound is a variable range rather than a constraint, so the spec holds only two
            // constraints: 2y<=12 at index 0 and c at index 1.
            x.Max = 4;
            ls.AddConstraint(new[] { 2.0 }, new[] { y }, OperatorType.LE, 12);
            c = ls.AddConstraint(new[] { 3.0, 2.0 }, new[] { x, y }, OperatorType.LE, 18);
            ls.SetObjFunction(new[] { 3.0, 5.0 }, new[] { x, y });
            ls.Optimization = OptimizationType.MAXIMIZE;
            return ls;
        }

        [Fact]
        public void BuildsAndSolvesAModel()
        {
            Variable x, y;
            Constraint c;
            LinearSpec ls = Example(out x, out y, out c);
            // Before any solve the result reads ERROR.
            Assert.Equal(ResultType.ERROR, ls.Result);
            Assert.Equal(ResultType.OPTIMAL, ls.Solve());
            Assert.Equal(36, ls.ObjectiveValue, 9);
            Assert.Equal(2, x.Value, 9);
            Assert.Equal(6, y.Value, 9);
            // Only checks that a solving time was recorded and that it is below 1000.
            Assert.True(ls.SolvingTime > 0 && ls.SolvingTime < 1000);

            // min a+2b with 1<=a<=3, b>=a (both ways of saying it) and z=b
            LinearSpec m = new LinearSpec();
            Variable a = m.AddVariable(), b = m.AddVariable(), z = m.AddVariable();
            a.SetRange(1, 3);
            // b>=a is stated twice, once from each side.
            b.IsGreaterOrEqual(a);
            a.IsSmallerOrEqual(b);
            z.IsEqual(b);
            m.AddObjFunctionSummand(1, a);
            // The summand is returned, so its Coeff can be set afterwards; the objective becomes a
            // + 2b.
            m.AddObjFunctionSummand(1, b).Coeff = 2;
            Assert.Equal(ResultType.OPTIMAL, m.Solve());
            // a = b = 1 gives 1 + 2 = 3, and z copies b.
            Assert.Equal(3, m.ObjectiveValue, 9);
            Assert.Equal(1, z.Value, 9);
            // Raising a's minimum to 2 forces b = 2 as well: 2 + 4 = 6.
            a.Min = 2;
            m.Solve();
            Assert.Equal(6, m.ObjectiveValue, 9);
        }

        [Fact]
        public void PresolveGivesTheSameOptimumAndAModelChangeDropsIt()
        {
            Variable x, y;
            Constraint c;
            LinearSpec ls = Example(out x, out y, out c);
            // Presolve also solves the model and gives the same 36 at x=2, y=6.
            Assert.Equal(ResultType.OPTIMAL, ls.Presolve());
            Assert.Equal(36, ls.ObjectiveValue, 9);
            Assert.Equal(2, x.Value, 9);
            Assert.Equal(6, y.Value, 9);
            // 3x+2y<=24 with x<=4 and y<=6 gives x=4, y=6 and 12 + 30 = 42.
            c.RightSide = 24;
            Assert.Equal(ResultType.OPTIMAL, ls.Solve());
            Assert.Equal(42, ls.ObjectiveValue, 9);
            Assert.Equal(4, x.Value, 9);

            // Bounds, removed constraints and removed variables drop the presolved copy too.
            ls.Presolve();
            // A new bound set after presolving still takes effect: y stops at 5.
            y.Max = 5;
            ls.Solve();
            Assert.Equal(5, y.Value, 9);
            ls.Presolve();
            // With the range 0..9, 2y<=12 binds again: y=6, x=4, and 42 once more.
            y.SetRange(0, 9);
            ls.Solve();
            Assert.Equal(4 * 3 + 6 * 5, ls.ObjectiveValue, 9);
            // Without 2y<=12, c (3x+2y<=24) gives x=2, y=9.
            ls.Presolve();
            ls.Constraints[0].Remove();
            ls.Solve();
            Assert.Equal(2 * 3 + 9 * 5, ls.ObjectiveValue, 9);
            ls.Presolve();
            // Without x, c reads 2y<=24, so y reaches its maximum of 9 and the objective 45.
            x.Remove();
            ls.Solve();
            Assert.Equal(9, y.Value, 9);
            Assert.Equal(9 * 5, ls.ObjectiveValue, 9);
        }

        [Fact]
        public void SoftConstraintsPayTheirPenaltiesAndCanChangeOrGo()
        {
            // min a with a>=3 and the soft a<=1: the violation 2 costs 2*10
            LinearSpec ls = new LinearSpec();
            Variable a = ls.AddVariable();
            ls.AddObjFunctionSummand(1, a);
            ls.AddConstraint(new[] { 1.0 }, new[] { a }, OperatorType.GE, 3);
            // The trailing 5 is PenaltyNeg and 10 is PenaltyPos, as the results below show: a ends
            // 2 above 1, and 3 + 2 * 10 = 23.
            SoftConstraint s = ls.AddSoftConstraint(new[] { 1.0 }, new[] { a }, OperatorType.LE, 1, 5, 10);
            Assert.Equal(ResultType.OPTIMAL, ls.Solve());
            Assert.Equal(2, s.Dpos.Value, 9);
            Assert.Equal(23, ls.ObjectiveValue, 9);
            s.PenaltyPos = 1;
            ls.Solve();
            // At PenaltyPos 1 the same violation costs 2: 3 + 2 = 5.
            Assert.Equal(5, ls.ObjectiveValue, 9);
            // As a soft GE, a>=5 can be broken from below only, at PenaltyNeg per unit.
            s.Op = OperatorType.GE;
            s.RightSide = 5;
            ls.Solve();
            // PenaltyNeg is still 5, more than the 1 per unit that lowering a would save, so a
            // stays at 5.
            Assert.Equal(5, a.Value, 9);
            s.PenaltyNeg = 0.5;
            ls.Solve();
            // At 0.5 per unit, breaking the constraint pays: a falls to the hard bound 3, which is
            // 2 units short.
            Assert.Equal(2, s.Dneg.Value, 9);
            Assert.Equal(3 + 2 * 0.5, ls.ObjectiveValue, 9);
            // Through the Constraints list, as the editor holds it, the change and the removal
            // still take the penalty columns along: 0.5a>=5 stays soft.
            Constraint held = ls.Constraints[1];
            held.ChangeLeftSide(new[] { 0.5 }, new[] { a });
            ls.Solve();
            Assert.Equal(3, a.Value, 9);
            // 0.5a>=5 at a=3 is 3.5 short, costing 3.5 * 0.5 = 1.75.
            Assert.Equal(3 + 3.5 * 0.5, ls.ObjectiveValue, 9);
            held.Remove();
            // Only a is left, so the penalty variables went with the constraint.
            Assert.Single(ls.Variables);
            Assert.Equal(ResultType.OPTIMAL, ls.Solve());
            Assert.Equal(3, ls.ObjectiveValue, 9);
        }

        [Fact]
        public void RemovingTheLastSoftConstraintEmptiesTheObjective()
        {
            LinearSpec ls = new LinearSpec();
            Variable a = ls.AddVariable();
            SoftConstraint s = ls.AddSoftConstraint(new[] { 1.0 }, new[] { a }, OperatorType.EQ, 4, 1, 1);
            Assert.Equal(ResultType.OPTIMAL, ls.Solve());
            // The soft equality is the objective's only term and is met at no cost, so a = 4.
            Assert.Equal(4, a.Value, 9);
            s.Remove();
            Assert.Empty(ls.ObjFunctionSummands);
            Assert.Equal(ResultType.OPTIMAL, ls.Solve());
            // With no summands the objective is 0.
            Assert.Equal(0, ls.ObjectiveValue);
        }

        [Fact]
        public void PenaltyFunctionFindsItsLowestSegment()
        {
            // Slopes -3, -1, 2 at breakpoints 2 and 5: the lowest point is 5.
            LinearSpec ls = new LinearSpec();
            Variable v = ls.AddVariable();
            v.Max = 10;
            // Three slopes for two breakpoints, one slope per segment; Max 10 bounds the last
            // segment.
            ls.AddPenaltyFunction(v, new[] { 2.0, 5.0 }, new[] { -3.0, -1.0, 2.0 });
            Assert.Equal(ResultType.OPTIMAL, ls.Solve());
            Assert.Equal(5, v.Value, 9);
            // At 5 the cost is -3*2 + -1*3 = -9, the same as the test's -15 + 6.
            Assert.Equal(-3 * 5 + 2 * (5 - 2), ls.ObjectiveValue, 9);
            v.Max = 4;
            ls.Solve();
            // With v at most 4 the minimum moves to the bound: -6 - 2 = -8.
            Assert.Equal(4, v.Value, 9);
            Assert.Equal(-3 * 4 + 2 * (4 - 2), ls.ObjectiveValue, 9);
            // Adding a second penalty function on v, with one breakpoint and one slope, throws.
            Assert.Throws<Exception>(() => ls.AddPenaltyFunction(v, new[] { 1.0 }, new[] { 1.0 }));
        }

        [Fact]
        public void EditedModelIsSavedAsAnLpFileThatLpSolveReads()
        {
            Variable x, y;
            Constraint c;
            LinearSpec ls = Example(out x, out y, out c);
            Variable w = ls.AddVariable();
            Constraint extra = ls.AddConstraint(new[] { 1.0 }, new[] { w }, OperatorType.GE, 1);
            // Edits every part of c and then removes the constraint and the variable it used, so
            // the file is written from an edited model.
            c.ChangeLeftSide(new[] { 3.0, 2.0, 1.0 }, new[] { x, y, w });
            c.Op = OperatorType.EQ;
            c.RightSide = 19;
            extra.Remove();
            w.Remove();
            // The removed variable has no index, and y, the second variable, keeps 2.
            Assert.Throws<Exception>(() => w.Index);
            Assert.Equal(2, y.Index);
            Assert.Equal(ResultType.OPTIMAL, ls.Solve());
            double optimum = ls.ObjectiveValue;

            string file = Path.GetTempFileName();
            ls.Save(file);
            // Runs the lp_solve command-line program on the file; -S3 makes it print the objective
            // value, which must match this spec's optimum as text.
            ProcessStartInfo start = new ProcessStartInfo("lp_solve", "-S3 " + file) { RedirectStandardOutput = true, UseShellExecute = false };
            using (Process p = Process.Start(start))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                Assert.Contains("Value of objective function: " + optimum, output);
            }
            File.Delete(file);
        }

        [Fact]
        public void MismatchedCountsAndInfeasibleModelsAreReported()
        {
            LinearSpec ls = new LinearSpec();
            Variable a = ls.AddVariable();
            // The coefficient and variable counts must match in constraints, soft constraints, the
            // objective and ChangeLeftSide; each mismatch throws.
            Assert.Throws<Exception>(() => ls.AddConstraint(new[] { 1.0, 2.0 }, new[] { a }, OperatorType.LE, 1));
            Assert.Throws<Exception>(() => ls.AddSoftConstraint(new[] { 1.0, 2.0 }, new[] { a }, OperatorType.LE, 1, 1, 1));
            Assert.Throws<Exception>(() => ls.SetObjFunction(new double[0], new[] { a }));
            Constraint c = ls.AddConstraint(new[] { 1.0 }, new[] { a }, OperatorType.GE, 2);
            Assert.Throws<Exception>(() => c.ChangeLeftSide(new[] { 1.0 }, new Variable[0]));
            a.Max = 1;
            Assert.Equal(ResultType.INFEASIBLE, ls.Solve());
            // a>=2 with a<=1 has no solution, and a's value then reads NaN.
            Assert.True(double.IsNaN(a.Value));
        }
    }
}
