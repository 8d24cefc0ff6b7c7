/*
 * Drives the simplex solver LinearPlan on small linear programs and checks the outcome, the
 * optimum and the solution it reports. The Plan helper builds A from text, transposes it, and
 * passes the constraint types, right sides, objective coefficients and a max or min flag.
 * Calculate and GetResult both return a LinearPlanResultType. GetResult also fills a PlanResult,
 * whose X is null when the plan is unbounded.
 */
using System.Collections.Generic;
using Pelbevel.MyMath.Matrix;
using Pelbevel.MyMath.Plan;
using Xunit;

namespace Tests
{
    /// <summary>The simplex solver LinearPlan.</summary>
    public class PlanTests
    {
        /// <summary>
        /// "1,0,3\n0,2,2" becomes the 3×2 matrix with rows 1,0 / 0,2 / 3,2: three constraints on
        /// two variables.
        /// </summary>
        static LinearPlan Plan(string columns, EquationType[] types, string b, string c, bool max)
        {
            // Each line of columns is one column of A.
            return new LinearPlan(new MatrixD(columns).Transfer(), types, new VectorD(b), new VectorD(c), max);
        }

        static readonly EquationType LE = EquationType.LessOrEqual, GE = EquationType.MoreOrEqual, EQ = EquationType.Equal;

        [Fact]
        public void MaximumWithStepsAndAResultAfterCalculate()
        {
            // Maximise 3x+5y with x ≤ 4, 2y ≤ 12 and 3x+2y ≤ 18. The optimum is x=2, y=6, giving
            // 6+30 = 36.
            LinearPlan plan = Plan("1,0,3\n0,2,2", new[] { LE, LE, LE }, "4,12,18", "3,5", true);
            List<int> steps = new List<int>();
            // OnStep fires during Calculate; this plan is expected to report steps 1 to 4 in
            // order.
            plan.OnStep += (s, e) => steps.Add(e.Step);
            Assert.Equal(LinearPlanResultType.Normal, plan.Calculate());
            PlanResult r;
            Assert.Equal(LinearPlanResultType.Normal, plan.GetResult(out r));
            Assert.Equal(LinearPlanResultType.Normal, r.ResultType);
            Assert.Equal(2, r.X[0], 9);
            Assert.Equal(6, r.X[1], 9);
            Assert.Equal(36, r.MaxOrMin, 9);
            // B holds A·x at the optimum: 2, then 2·6 = 12, then 3·2+2·6 = 18.
            Assert.Equal(new[] { 2.0, 12, 18 }, new[] { r.B[0], r.B[1], r.B[2] });
            Assert.True(r.V < 1e-9);
            Assert.Equal(new[] { 1, 2, 3, 4 }, steps);
        }

        [Fact]
        public void MinimumWithAtLeastEqualAndNegativeRightSides()
        {
            PlanResult r;
            // min 2x+3y with x+y>=4, x+3y>=6
            Assert.Equal(LinearPlanResultType.Normal, Plan("1,1\n1,3", new[] { GE, GE }, "4,6", "2,3", false).GetResult(out r));
            Assert.Equal(9, r.MaxOrMin, 9);
            Assert.Equal(3, r.X[0], 9);
            // min x+2y with x+y=4 and -x>=-3 (x<=3 after the sign flip)
            Assert.Equal(LinearPlanResultType.Normal, Plan("1,-1\n1,0", new[] { EQ, GE }, "4,-3", "1,2", false).GetResult(out r));
            // With x=3 forced by x ≤ 3 and x+y=4, y=1 and the objective is 3+2 = 5.
            Assert.Equal(5, r.MaxOrMin, 9);
            Assert.Equal(1, r.X[1], 9);
        }

        [Fact]
        public void UnboundedAndInfeasiblePlansSayWhy()
        {
            PlanResult r;
            // The only constraint is x − y ≤ 1, so x+y grows without bound along x=y.
            Assert.Equal(LinearPlanResultType.Unlimited, Plan("1\n-1", new[] { LE }, "1", "1,1", true).GetResult(out r));
            Assert.Equal(LinearPlanResultType.Unlimited, r.ResultType);
            Assert.Null(r.X);
            // x ≤ 1 and x ≥ 2 together leave no feasible point.
            Assert.Equal(LinearPlanResultType.None, Plan("1,1", new[] { LE, GE }, "1,2", "1", true).GetResult(out r));
            Assert.Equal(LinearPlanResultType.None, r.ResultType);
            // Two right sides against one constraint type is rejected in the constructor.
            Assert.Throws<LinearPlanException>(() => Plan("1,1", new[] { LE }, "1,2", "1", true));
        }
    }
}
