/*
 * Carries the 1-based iteration counter that LinearPlan.Calculate raises through OnStep at the
 * start of each simplex pass.
 */
using System;

namespace Pelbevel.MyMath.Plan
{
	/// <summary>
	/// Summary description for LinearPlanEventArgs.
	/// </summary>
	public class LinearPlanEventArgs : EventArgs
	{
		private int _step;

		public LinearPlanEventArgs(int step)
		{
			this._step=step;

		}

		public int Step
		{
			get
			{
				return _step;
			}
		}
	}
}
