using System;

namespace Pelbevel.MyMath.Plan
{
	/// <summary>
	/// Summary description for LinearPlanException.
	/// </summary>
	public class LinearPlanException: System.ApplicationException
	{
		/// <summary>
		/// Thrown when input dimensions do not agree.
		/// </summary>
		public LinearPlanException(string message):base(message){}
	}
}
