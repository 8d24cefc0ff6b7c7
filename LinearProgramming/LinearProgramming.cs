/*
 * Wraps an lp_solve model handle in object types. A LinearSpec owns the native model and keeps
 * lists of variables, constraints and objective summands. Each Variable or Constraint finds its
 * 1-based native column or row from its position in those lists. Most changes go to the native
 * model at once and then drop any cached presolved copy, so the next Presolve builds a fresh one.
 * Soft constraints add two slack variables whose penalties enter the objective. Solve and Presolve
 * store the status, objective value, variable values and elapsed milliseconds.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using lpsolve55;

/// <summary>
/// A simple interface for defining linear programming models.
/// </summary>
namespace LinearProgramming
{
	/// <summary>
	/// A variable in a linear program.
	/// </summary>
	public class Variable
	{
        /// <summary>
        /// Owning spec; Index and every native call go through it.
        /// </summary>
        public LinearSpec ls;

		/// <summary>
		/// Column number comes from list position plus one, because lp_solve numbers columns from
		/// 1. For example, the third variable in the list has IndexOf 2 and column 3. The index is
		/// recomputed on every access, so it follows the list order after removals.
		/// </summary>
		public int Index { get { int i = ls.Variables.IndexOf(this); if (i == -1) throw new Exception("Variable not part of ls.Variables."); return i + 1; } }

        /// <summary>
        /// Both bounds are cached because set_bounds always takes the pair; changing one bound
        /// resends the other.
        /// </summary>
        double min = 0;
        double max = Double.MaxValue;

        /// <summary>
        /// Sends both cached bounds, then drops the presolved copy because the model changed.
        /// </summary>
        public double Min { get { return min; } set { min = value; lpsolve.set_bounds(ls.lp, Index, min, max); ls.RemovePresolved(); } }
        public double Max { get { return max; } set { max = value; lpsolve.set_bounds(ls.lp, Index, min, max); ls.RemovePresolved(); } }
 
		/// <summary>
		/// The value of the variable found by <see cref="LinearSpec.Presolve"/> or <see cref="LinearSpec.Solve"/>.
		/// </summary>
		public double Value = Double.NaN;
		
		/// <summary>
		/// The variable adds itself to Variables before the column check, so Count already includes
		/// it.
		/// </summary>
		protected internal Variable(LinearSpec ls) {
			this.ls = ls;
			this.ls.Variables.Add(this);

            // A native column is appended only when the list has grown past columns. For example,
            // with columns at 0 the first variable makes Count 1 and appends a column.
            if (ls.Variables.Count > ls.columns) {
                double coeff = 0;
                int index = 0;
                // Zero entries give an empty column. The dummy coeff and index only satisfy the
                // by-ref parameters.
                bool b = lpsolve.add_columnex(ls.lp, 0, ref coeff, ref index);
                if (!b) throw new Exception("Error in add_columnex.");
            }
		}

		/// <summary>
		/// Sets both bounds with a single native call instead of two property sets.
		/// </summary>
		public void SetRange(double min, double max)
		{
			this.min = min;
			this.max = max;
			lpsolve.set_bounds(ls.lp, Index, min, max);
			ls.RemovePresolved();
		}

		public override string ToString()
		{
			return "Var" + Index;
		}
		
		/// <summary>
		/// Adds the row this - v = 0.
		/// </summary>
		public Constraint IsEqual(Variable v) {
			return ls.AddConstraint(new[] {1.0, -1.0}, new[] {this, v}, OperatorType.EQ, 0);
		}

		/// <summary>
		/// Adds the row this - v &lt;= 0.
		/// </summary>
		public Constraint IsSmallerOrEqual(Variable v) {
			return ls.AddConstraint(new[] {1.0, -1.0}, new[] {this, v}, OperatorType.LE, 0);
		}
		
		/// <summary>
		/// Adds -v + this &gt;= 0, i.e. this &gt;= v, listing v first.
		/// </summary>
		public Constraint IsGreaterOrEqual(Variable v) {
			return ls.AddConstraint(new[] {-1.0, 1.0}, new[] {v, this}, OperatorType.GE, 0);
		}
        /// <summary>
        /// The native column is deleted while the variable is still in the list; Index throws once
        /// it has been removed.
        /// </summary>
        public void Remove() {
            lpsolve.del_column(ls.lp, Index);
            ls.Variables.Remove(this);
            ls.RemovePresolved();
        }
	}
	
    /// <summary>
    /// One term coeff * var of the objective. Changing either part rebuilds the whole native
    /// objective.
    /// </summary>
    public class ObjFunctionSummand
    {
        LinearSpec ls;

        /// <summary>
        /// Each setter resends the complete objective through UpdateObjFunction.
        /// </summary>
        double coeff; public double Coeff { get { return coeff; } set { coeff = value; ls.UpdateObjFunction(); } }
        Variable var; public Variable Var { get { return var; } set { var = value; ls.UpdateObjFunction(); } }
    
        /// <summary>
        /// Does not add itself to ObjFunctionSummands; the caller does.
        /// </summary>
        internal ObjFunctionSummand(LinearSpec ls, double coeff, Variable var)
        {
            this.ls = ls;
            this.coeff = coeff;
            this.var = var;
        }

        /// <summary>
        /// After removal the objective is rebuilt from the remaining summands only.
        /// </summary>
        public void Remove() {
            ls.ObjFunctionSummands.Remove(this);
            ls.UpdateObjFunction();
        }
        
    }

	/// <summary>
	/// A linear program.
	/// </summary>
	public class LinearSpec
    {
        /// <summary>
        /// Native model handle; make_lp returns 0 on failure, which the constructor rejects.
        /// </summary>
        public int lp = 0;
        /// <summary>
        /// Handle of the cached presolved copy; -1 means no copy exists.
        /// </summary>
        int lp_presolved = -1;

        /// <summary>
        /// Compared with Variables.Count in the Variable constructor to decide whether a new native
        /// column is needed.
        /// </summary>
        internal int columns = 0;

        /// <summary>
        /// Mirrors the direction last sent through set_minim or set_maxim.
        /// </summary>
        OptimizationType optimization = OptimizationType.MINIMIZE;

        /// <summary>
        /// Edits to this list reach the native model only through UpdateObjFunction.
        /// </summary>
        public List<ObjFunctionSummand> ObjFunctionSummands = new List<ObjFunctionSummand>();

		/// <summary>
		/// The variables of this program.
		/// </summary>
		public List<Variable> Variables = new List<Variable>();

		/// <summary>
		/// The constraints of this program.
		/// </summary>
		public List<Constraint> Constraints = new List<Constraint>();

		/// <summary>
		/// The result of the last call to <see cref="Presolve"/> or <see cref="Solve"/>.
		/// </summary>
		public ResultType Result = ResultType.ERROR;

		/// <summary>
		/// The objective value after the last call to <see cref="Presolve"/> or <see cref="Solve"/>.
		/// </summary>
		public double ObjectiveValue = Double.NaN;

		/// <summary>
		/// The time the last call to <see cref="Presolve"/> or <see cref="Solve"/> took in milliseconds.
		/// </summary>
		public double SolvingTime = Double.NaN;

        /// <summary>
        /// Starts with no rows and no columns; variables and constraints add them one by one.
        /// </summary>
        public LinearSpec()
        {
            lp = lpsolve.make_lp(0, 0);

            if (lp == 0) throw new Exception("Couldn't construct a new model.");

            // Limits lp_solve output to critical messages.
            lpsolve.set_verbose(lp, (int)lpsolve.lpsolve_verbose.CRITICAL);
        }

        public void UpdateObjFunction()
        {
            // One slot more than the summands, so that an empty objective still has a first
            // element to pass; only Count entries are sent.
            double[] coeffs = new double[ObjFunctionSummands.Count + 1];
            int[] vars = new int[ObjFunctionSummands.Count + 1];
            int i = 0;

            foreach (ObjFunctionSummand s in ObjFunctionSummands)
            {
                coeffs[i] = s.Coeff;
                // Index is looked up per summand, so it reflects the current list positions.
                vars[i] = s.Var.Index;
                i++;
            }

            // Passing the first elements by ref hands the arrays to native code. For example,
            // summands 3*Var1 and 2*Var4 send count 2, coeffs {3,2,0} and vars {1,4,0}.
            bool b = lpsolve.set_obj_fnex(lp, ObjFunctionSummands.Count, ref coeffs[0], ref vars[0]);
            if (!b) throw new Exception("Error in set_obj_fnex.");
            RemovePresolved();
        }

        /// <summary>
        /// Replaces the whole list. Earlier summand objects stay detached and no longer affect the
        /// model.
        /// </summary>
        public void SetObjFunction(double[] coeffs, Variable[] vars)
        {
            if (coeffs.Length != vars.Length)
                throw new Exception("Number of coefficients and number of variables in objective function must be equal.");

            ObjFunctionSummands = new List<ObjFunctionSummand>();

            for (int i = 0; i < coeffs.Length; i++)
                ObjFunctionSummands.Add(new ObjFunctionSummand(this, coeffs[i], vars[i]));

            // A single native update after all summands are built.
            UpdateObjFunction();
        }

        public ObjFunctionSummand AddObjFunctionSummand(double coeff, Variable var)
        {
            ObjFunctionSummand s = new ObjFunctionSummand(this, coeff, var);
            ObjFunctionSummands.Add(s);
            UpdateObjFunction();
            return s;
        }

        public OptimizationType Optimization
        {
            get
            {
                return optimization;
            }
            set
            {
                // Any value other than MINIMIZE makes the model maximize.
                optimization = value;
                if (optimization == OptimizationType.MINIMIZE)
                    lpsolve.set_minim(lp);
                else
                    lpsolve.set_maxim(lp);

                RemovePresolved();
            }
        }

		/// <summary>
		/// Add a new variable to the linear program.
		/// </summary>
		public Variable AddVariable() {
			// The Variable constructor registers the variable and adds its column.
			return new Variable(this);
		}

		/// <summary>
		/// Add a new constraint to the linear program.
		/// </summary>
		public Constraint AddConstraint(double[] coeffs, Variable[] vars, OperatorType op, double rightSide) {
			// The Constraint constructor appends the native row and registers it. The presolved
			// copy is dropped afterwards.
			Constraint c = new Constraint(this, coeffs, vars, op, rightSide);
			RemovePresolved();
			return c;
		}

		/// <summary>
		/// Add a new soft constraint to the linear program.
		/// </summary>
		public SoftConstraint AddSoftConstraint(double[] coeffs, Variable[] vars, OperatorType op, double rightSide, double penaltyNeg, double penaltyPos) {
			// The slack variables and penalty summands are created inside the SoftConstraint
			// constructor.
			SoftConstraint c = new SoftConstraint(this, coeffs, vars, op, rightSide, penaltyNeg, penaltyPos);
			RemovePresolved();
			return c;
		}

        public PenaltyFunction AddPenaltyFunction(Variable var, double[] xs, double[] gs)
        {
            // Unlike the other Add methods, this one does not call RemovePresolved itself.
            return new PenaltyFunction(this, var, xs, gs);
        }

        /// <summary>
        /// Frees the cached copy. Safe to call repeatedly because the handle is reset to -1.
        /// </summary>
        public void RemovePresolved()
        {
            if (lp_presolved == -1) return;
            lpsolve.delete_lp(lp_presolved);
            lp_presolved = -1;
        }

		/// <summary>
		/// Preproces and then solve the linear program.
		/// </summary>
		/// <return>
		/// The result of the presolved and solved linear program.
		/// </return>
		public ResultType Presolve() {
            long count;
            PrecisionTimer.QueryPerformanceCounter(out count);

            // A copy is made only when none is cached, so repeated presolves of an unchanged model
            // reuse it.
            if (lp_presolved == -1)
            {
                lp_presolved = lpsolve.copy_lp(lp);
                // Enables row, column and linear-dependency presolve on the copy only, leaving the
                // main model intact.
                lpsolve.set_presolve(lp_presolved, lpsolve.lpsolve_presolve.PRESOLVE_ROWS | lpsolve.lpsolve_presolve.PRESOLVE_COLS | lpsolve.lpsolve_presolve.PRESOLVE_LINDEP, lpsolve.get_presolveloops(lp_presolved));
            }

			Result = (ResultType)lpsolve.solve(lp_presolved);
			ObjectiveValue = lpsolve.get_objective(lp_presolved);
			
			if (Result == ResultType.OPTIMAL) {
				foreach (Variable v in Variables) {
                    // In lp_solve's primal result vector, index 0 is the objective, then the
                    // original rows, then the columns. For example, with 5 original rows, Var2 is
                    // read at 7.
                    v.Value = lpsolve.get_var_primalresult(lp_presolved, lpsolve.get_Norig_rows(lp_presolved) + v.Index);
				}
			}
					
            long count2, freq;
            PrecisionTimer.QueryPerformanceCounter(out count2);
            PrecisionTimer.QueryPerformanceFrequency(out freq);
            // Tick difference divided by ticks per second, times 1000. For example, 3,000,000
            // ticks at 10,000,000 Hz give 300 ms. The time includes creating the copy.
            SolvingTime = (count2 - count) / (double)freq * 1000.0;

			return Result;
		}
		
		/// <summary>
		/// Solve the linear program.
		/// </summary>
		/// <return>
		/// The result of the solved linear program.
		/// </return>		
		public ResultType Solve() {

            // Once a presolved copy exists, solving goes through it instead.
            if (lp_presolved != -1) return this.Presolve();

            long count;
            PrecisionTimer.QueryPerformanceCounter(out count);
			
			Result = (ResultType)lpsolve.solve(lp);
			ObjectiveValue = lpsolve.get_objective(lp);
			
			if (Result == ResultType.OPTIMAL) {
				// Values are assigned by position: the i-th entry goes to the i-th Variable,
				// matching Index order.
				double[] vars = new double[Variables.Count];
				if (!lpsolve.get_variables(lp, ref vars[0])) throw new Exception("Error in get_variables.");
				int i = 0;
				foreach (Variable v in Variables)
					v.Value = vars[i++];
			}
					
            long count2, freq;
            PrecisionTimer.QueryPerformanceCounter(out count2);
            PrecisionTimer.QueryPerformanceFrequency(out freq);
            SolvingTime = (count2 - count) / (double)freq * 1000.0;

			return Result;
		}

		/// <summary>
		/// Save the linear program in human-readable form to the file with filename <paramref name="fname"/>.
		/// </summary>
		public void Save(String fname) {
			// Writes the main model in lp_solve's LP text format, not the presolved copy.
			lpsolve.write_lp(lp, fname);
		}

		/// <summary>
		/// Frees both native models; the spec must not be used afterwards.
		/// </summary>
		public void Remove() {
            RemovePresolved();
            lpsolve.delete_lp(lp);
        }
	}

    /// <summary>
    /// One native row, whose number comes from its position in Constraints.
    /// </summary>
    public class Constraint
    {
        internal LinearSpec ls;

        internal double[] coeffs;
        internal Variable[] vars;

        internal OperatorType op;
        internal double rightSide;

        /// <summary>
        /// Row number from list position plus one, like Variable.Index.
        /// </summary>
        public int Index { get { int i = ls.Constraints.IndexOf(this); if (i == -1) throw new Exception("Constraint not part of ls.Constraints."); return i + 1; } }

        public double[] Coeffs { get { return coeffs; } }
        public Variable[] Vars { get { return vars; } }


        /// <summary>
        /// Replaces all coefficients of the row. The caller's arrays are stored as they are, not
        /// cloned as in the constructor.
        /// </summary>
        public virtual void ChangeLeftSide(double[] coeffs, Variable[] vars)
        {
            if (coeffs.Length != vars.Length)
                throw new Exception("Number of coefficients and number of variables in a constraint must be equal.");
            this.coeffs = coeffs;
            this.vars = vars;

            int[] intVars = new int[coeffs.Length];
            int i = 0;
            foreach (Variable v in vars)
                intVars[i++] = v.Index;

            // set_rowex rewrites the whole row, so variables left out get coefficient zero.
            bool b = lpsolve.set_rowex(ls.lp, this.Index, coeffs.Length, ref coeffs[0], ref intVars[0]);
            if (b == false) throw new Exception("Error in set_rowex.");
            ls.RemovePresolved();
        }
        
        /// <summary>
        /// EQ and GE map directly; any other operator is sent as LE.
        /// </summary>
        public virtual OperatorType Op { get { return op; } set { op = value; if (!lpsolve.set_constr_type(ls.lp, this.Index, op == OperatorType.EQ ? lpsolve.lpsolve_constr_types.EQ : (op == OperatorType.GE ? lpsolve.lpsolve_constr_types.GE : lpsolve.lpsolve_constr_types.LE))) throw new Exception("Error in set_constr_type."); ls.RemovePresolved(); } }
        public double RightSide { get { return rightSide; } set { rightSide = value; if (!lpsolve.set_rh(ls.lp, this.Index, rightSide)) throw new Exception("Error in set_rh."); ls.RemovePresolved(); } }
        
        /// <summary>
        /// Builds text such as "1*Var1 -2*Var3 &lt;= 5": positive later terms get a "+", negative
        /// ones carry their own sign.
        /// </summary>
        public override string ToString()
        {
            string cs = "";

            if (vars.Length > 0)
                cs += coeffs[0] + "*" + vars[0];

            for (int i = 1; i < vars.Length; i++)
                cs += " " + (coeffs[i] >= 0 ? "+" : "") + coeffs[i] + "*" + vars[i];

            // Reads the virtual Op property, so subclasses print their own operator.
            if (Op == OperatorType.EQ)
                cs += " = ";
            else if (Op == OperatorType.GE)
                cs += " >= ";
            else
                cs += " <= ";

            cs += rightSide;

            return cs;
        }



        /// <summary>
        /// Used by SoftConstraint, which fills the fields and adds its own row.
        /// </summary>
        protected Constraint() { }

        internal Constraint(LinearSpec ls, double[] coeffs, Variable[] vars, OperatorType op, double rightSide)
        {
            if (coeffs.Length != vars.Length)
                throw new Exception("Number of coefficients and number of variables in a constraint must be equal.");

            this.ls = ls;

            // Coefficients are cloned so later edits by the caller do not change the stored row;
            // vars is kept by reference.
            this.coeffs = (double[])coeffs.Clone();
            this.vars = vars;

            this.op = op;
            this.rightSide = rightSide;

            int[] intVars = new int[coeffs.Length];
            int i = 0;
            foreach (Variable v in vars)
                intVars[i++] = v.Index;


            // The row is appended first and then added to the list, so Index points to the new
            // last row.
            bool b = lpsolve.add_constraintex(ls.lp, coeffs.Length, ref coeffs[0], ref intVars[0], op == OperatorType.EQ ? lpsolve.lpsolve_constr_types.EQ : (op == OperatorType.GE ? lpsolve.lpsolve_constr_types.GE : lpsolve.lpsolve_constr_types.LE), rightSide);
            if (b == false) throw new Exception("Error in add_constraintex.");

            ls.Constraints.Add(this);
        }

        /// <summary>
        /// The native row is deleted before list removal because Index needs list membership.
        /// </summary>
        public virtual void Remove()
        {
            lpsolve.del_constraint(ls.lp, Index);
            ls.Constraints.Remove(this);
            ls.RemovePresolved();
        }
    }

	/// <summary>
	/// A soft constraint with penalty to violating the constraint.
	/// </summary>
    public class SoftConstraint : Constraint
    {
        /// <summary>
        /// Slack variables with the default bounds of 0 to Double.MaxValue.
        /// </summary>
        public readonly Variable Dpos, Dneg;
        ObjFunctionSummand dnegSummand, dposSummand;

        /// <summary>
        /// Rebuilds the row with the caller's terms plus the slacks that suit the current operator.
        /// </summary>
        public override void ChangeLeftSide(double[] coeffs, Variable[] vars)
        {
            if (coeffs.Length != vars.Length)
                throw new Exception("Number of coefficients and number of variables in a constraint must be equal.");
            this.coeffs = coeffs;
            this.vars = vars;

            int[] intVars = new int[coeffs.Length+2];
            double[] vcoeffs = new double[coeffs.Length+2];
            int i = 0;
            foreach (Variable v in vars) {
                intVars[i] = v.Index;
                vcoeffs[i] = coeffs[i];
                i++;
            }

            // GE and EQ get +Dneg and LE and EQ get -Dpos. For example, x >= 5 becomes x + Dneg >=
            // 5, so Dneg covers any shortfall at PenaltyNeg per unit.
            if (this.op != OperatorType.LE) {
                intVars[i] = dnegSummand.Var.Index;
                vcoeffs[i] = 1.0;
                i++;
            }
            if (this.op != OperatorType.GE) {
                intVars[i] = dposSummand.Var.Index;
                vcoeffs[i] = -1.0;
                i++;
            }

            // Only the i filled entries are sent: the terms plus one or two slacks.
            bool b = lpsolve.set_rowex(ls.lp, this.Index, i, ref vcoeffs[0], ref intVars[0]);
            if (b == false) throw new Exception("Error in set_rowex.");
            ls.RemovePresolved();
        }

        /// <summary>
        /// Changes the native row type, then rewrites the row so the slack set matches the new
        /// operator.
        /// </summary>
        public override OperatorType Op { get { return op; } set { base.Op = value; ChangeLeftSide(coeffs, vars); } }


        /// <summary>
        /// Returns early if the value is unchanged, avoiding native updates.
        /// </summary>
        public double PenaltyNeg { get { return dnegSummand.Coeff; } set { if (value == dnegSummand.Coeff) return; dnegSummand.Coeff = value; ls.UpdateObjFunction(); } }
        public double PenaltyPos { get { return dposSummand.Coeff; } set { if (value == dposSummand.Coeff) return; dposSummand.Coeff = value; ls.UpdateObjFunction(); } }
        
        public override string ToString()
        {
            return base.ToString() + "; PenaltyNeg=" + PenaltyNeg + "; PenaltyPos=" + PenaltyPos;
        }


        /// <summary>
        /// Builds the row itself instead of calling the base constructor, because the row needs
        /// slack terms.
        /// </summary>
        internal SoftConstraint(LinearSpec ls, double[] coeffs, Variable[] vars, OperatorType op, double rightSide, double penaltyNeg, double penaltyPos)
        {
            if (coeffs.Length != vars.Length)
                throw new Exception("Number of coefficients and number of variables in a constraint must be equal.");

            this.ls = ls;

            this.coeffs = (double[])coeffs.Clone();
            this.vars = vars;

            this.op = op;
            this.rightSide = rightSide;


            // Add penalty variables and objective function.
            dnegSummand = ls.AddObjFunctionSummand(penaltyNeg, Dneg = new Variable(ls));
            // Slack columns are created before the row so their Index values already exist. Each
            // slack's penalty becomes an objective coefficient.
            dposSummand = ls.AddObjFunctionSummand(penaltyPos, Dpos = new Variable(ls));


            // Two extra slots leave room for both slacks.
            int[] intVars = new int[coeffs.Length+2];
            double[] vcoeffs = new double[coeffs.Length+2];
            int i = 0;
            foreach (Variable v in vars) {
                intVars[i] = v.Index;
                vcoeffs[i] = coeffs[i];
                i++;
            }

            if (this.op != OperatorType.LE) {
                intVars[i] = dnegSummand.Var.Index;
                vcoeffs[i] = 1.0;
                i++;
            }
            if (this.op != OperatorType.GE) {
                intVars[i] = dposSummand.Var.Index;
                vcoeffs[i] = -1.0;
                i++;
            }
            

            // Appends the row with i entries; the list registration after it makes Index point to
            // that row.
            bool b = lpsolve.add_constraintex(ls.lp, i, ref vcoeffs[0], ref intVars[0], op == OperatorType.EQ ? lpsolve.lpsolve_constr_types.EQ : (op == OperatorType.GE ? lpsolve.lpsolve_constr_types.GE : lpsolve.lpsolve_constr_types.LE), rightSide);
            if (b == false) throw new Exception("Error in add_constraintex.");

            ls.Constraints.Add(this);
        }

        /// <summary>
        /// The summands go first so the objective no longer refers to the slack columns before they
        /// are deleted. The row is removed last.
        /// </summary>
        public override void Remove()
        {
            dnegSummand.Remove();
            dposSummand.Remove();
            dnegSummand.Var.Remove();
            dposSummand.Var.Remove();
            base.Remove();
        }

    }
    
}

/// <summary>
/// Windows high-resolution counter, called through P/Invoke to time solves.
/// </summary>
public class PrecisionTimer
{
    [DllImport("Kernel32.dll")]
    public static extern bool QueryPerformanceCounter(out long value);
    [DllImport("Kernel32.dll")]
    public static extern bool QueryPerformanceFrequency(out long value);
}
