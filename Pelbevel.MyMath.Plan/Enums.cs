/*
 * Relation kinds for constraint rows, signed -1/0/1, and the solver's outcome codes.
 */
namespace Pelbevel.MyMath.Plan
{
	public enum EquationType{LessOrEqual=-1,Equal=0,MoreOrEqual=1};

	public enum LinearPlanResultType{ Normal=0,Unlimited=1,None=2,Error=3 };
}
