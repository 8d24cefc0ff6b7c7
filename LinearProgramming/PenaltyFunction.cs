using System;

namespace LinearProgramming
{
	/// <summary>
	/// A convex piecewise-linear penalty on a variable. xs are the breakpoints in ascending order,
	/// gs the slopes of the xs.Length + 1 segments they make, from left to right, each at least the
	/// one before. The penalty is the objective summand gs[0]*var plus, at each breakpoint xs[i], a
	/// soft constraint var &lt;= xs[i] whose positive penalty is the rise in slope there.
	/// </summary>
	public class PenaltyFunction
	{
		internal PenaltyFunction(LinearSpec ls, Variable var, double[] xs, double[] gs)
		{
			if (gs.Length != xs.Length + 1)
				throw new Exception("A penalty function needs one slope more than it has breakpoints.");

			ls.AddObjFunctionSummand(gs[0], var);
			for (int i = 0; i < xs.Length; i++)
				ls.AddSoftConstraint(new[] { 1.0 }, new[] { var }, OperatorType.LE, xs[i], 0, gs[i + 1] - gs[i]);
		}
	}
}
