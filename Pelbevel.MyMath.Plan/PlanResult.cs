using Pelbevel.MyMath.Matrix;
namespace Pelbevel.MyMath.Plan
{
	/// <summary>
	/// Summary description for PlanResult.
	/// </summary>
	public class PlanResult
	{
		/// <summary>
		/// ResultType is the code GetResult returns; X, B, V stay null unless the result is Normal.
		/// </summary>
		public LinearPlanResultType ResultType;
		public VectorD X,B,V;
		public double MaxOrMin;
	}
}
