namespace LinearProgramming
{
	/// <summary>
	/// The relation between a constraint's left side and its right side.
	/// </summary>
	public enum OperatorType { EQ, GE, LE }

	public enum OptimizationType { MINIMIZE, MAXIMIZE }

	/// <summary>
	/// The outcome of a solve: lp_solve's own return codes, so solve()'s result casts to it.
	/// ERROR is the value before any solve.
	/// </summary>
	public enum ResultType
	{
		NOMEMORY = -2, ERROR = -1, OPTIMAL = 0, SUBOPTIMAL = 1, INFEASIBLE = 2, UNBOUNDED = 3,
		DEGENERATE = 4, NUMFAILURE = 5, USERABORT = 6, TIMEOUT = 7, PRESOLVED = 9,
		PROCFAIL = 10, PROCBREAK = 11, FEASFOUND = 12, NOFEASFOUND = 13
	}
}
