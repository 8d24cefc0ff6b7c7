using System;
using Pelbevel.MyMath.Matrix;
namespace Pelbevel.MyMath.Plan
{
	/// <summary>
	/// Summary description for LinearPlan.
	/// </summary>
	public delegate void InStep(object sender,LinearPlanEventArgs e);

	public class LinearPlan
	{
		public event InStep OnStep;

		/// <summary>
		/// Gets the result
		/// </summary>
		/// <param name="res">the result type</param>
		/// <returns>The exit code</returns>
		public LinearPlanResultType GetResult(out PlanResult res)
		{
			res=new PlanResult();
			LinearPlanResultType exitCode = LinearPlanResultType.Normal;
			if(!_isDone)
				exitCode=Calculate();
			res.ResultType=exitCode;
			if(exitCode==LinearPlanResultType.Normal)
			{
				res.X=new VectorD(this._x);
				res.MaxOrMin=this._maxZ;
				res.B=new VectorD(this._resB);
				res.V=new VectorD(verify);
			}
			return exitCode;
		}
		MatrixD _A;
		VectorD _b;
		VectorD _c;
		EquationType[] _greater;
		bool _isDone=false;
		/// <summary>
		/// X - is a result- or a vector of the opitmal plan
		/// </summary>
		VectorD _x;
		VectorD _resB;
		double _maxZ;
		bool _max;
		VectorD verify;

		const double cnt_e=0.000001;
		double e=cnt_e;
		/// <summary>
		/// Constructs new linearplan
		/// </summary>
		/// <param name="A">the yarrow model</param>
		/// <param name="greater">a vector of equation types</param>
		/// <param name="b">the restrictions' vector</param>
		/// <param name="c">the maximum/minimum function' coeficents vector</param>
		/// <param name="Max">if it is maximum or minimum(max==true => maximum)</param>
		public LinearPlan(MatrixD A,EquationType[] greater,VectorD b,
			VectorD c,bool Max)
		{
			// Sizes must match: one b entry and one equation type per row of A, one c entry per
			// column.
			if(A.Rows!=b.Length || A.Cols!=c.Length || greater.Length!=A.Rows)
				throw new LinearPlanException("Error at LinearPlan(MatrixD A, VectorD b, VectorD c) : A.Rows!=b.Length || A.Cols!=c.Length || greater.Length!=A.Rows");
			
			_A=new MatrixD(A);
			_b=new VectorD(b);
			_resB=new VectorD(b.Length);
			_c=new VectorD(c);
			_greater=new EquationType[greater.Length];
			for(int i=0;i<greater.Length;i++)
				_greater[i]=greater[i];
			_x=new VectorD(A.Rows+A.Cols);
			_maxZ=0;
			_max=Max;

			// converting A,b,and greater such that all restrictions: b[i] >= 0
			for(int i=0;i<_b.Length;i++)
				if(_b[i]+1<1)
				{
					for(int j=0;j<_A.Cols;j++)
						_A[i,j]=-_A[i,j];
					_b[i]=-_b[i];
					if(_greater[i]==EquationType.LessOrEqual)
						_greater[i]=EquationType.MoreOrEqual;
					else
						if(_greater[i]==EquationType.MoreOrEqual)
						_greater[i]=EquationType.LessOrEqual;
				}
		}

		/// <summary>
		/// Gets the maxium of |1/A[i,j]| and/or |c[i]|
		/// </summary>
		/// <returns>the maxium of absolut values of the inverted elements of matrix A and of vector c</returns>
		public double GetMaxiumNumber()
		{
			double mx=0;
			for(int j=0;j<_c.Length;j++)
				if(Math.Abs(_c[j])>mx)
					mx=Math.Abs(_c[j]);

			for(int i=0;i<_A.Rows;i++)
				for(int j=0;j<_A.Cols;j++)
					if(_A[i,j]+1!=1 && Math.Abs(1.0/_A[i,j])>mx)
						mx=Math.Abs(1.0/_A[i,j]);

			// Tightens the tolerance e to the reciprocal of the largest magnitude, so e never
			// exceeds 1/mx.
			if(1.0/mx<e)
				e=1.0/mx;

			return mx;
		}

		/// <summary>
		/// Gets the number of not basis vectors
		/// </summary>
		/// <returns>the number of loose variables</returns>
		private int LooseVariablesNumber()
		{
			// Counts rows needing a surplus or artificial handling: at-least and equal rows.
			int cnt=0;
			for(int i=0;i<_A.Rows;i++)
				if(_greater[i]==EquationType.MoreOrEqual || _greater[i]==EquationType.Equal)
					cnt++;
			return cnt;
		}
		public LinearPlanResultType Calculate()
		{
			int i,j,k;
			//basis matrix
			SquareMatrixD A_H=new SquareMatrixD(_A.Rows,true);
			SquareMatrixD A_Hperm=new SquareMatrixD(A_H);
			//the (expanded with basis vectors) yarrow model 
			MatrixD ExpA;
			int looseVariablesNum=LooseVariablesNumber();
			// A*x={b|+-n(-1,1,0)}
			ExpA=new MatrixD(_A.Rows,_A.Cols+looseVariablesNum);
			// Columns are laid out as original variables, then one surplus per at-least row, then
			// an identity basis of one column per row.
			ExpA=ExpA.AppendColumns(A_H);
			//Setting c[i] to -+M, where M is a very big number
			double M=100*ExpA.Rows*ExpA.Cols*this.GetMaxiumNumber();
			
			// b={CurB|+-M(1,-1,0)} CurB=current value of b
			VectorD CurB=new VectorD(_b);
			VectorD CurC=new VectorD(ExpA.Cols);
			for(k=0;k<_c.Length;k++)
				CurC[k]=_c[k];

			//accomdating matrix's A amd vector's b appropriate rows
			for(i=0;i<_A.Rows;i++)
			{
				for(k=0;k<_A.Cols;k++)
					ExpA[i,k]=_A[i,k];
			}
			k=_A.Cols;
			for(i=0;i<ExpA.Rows;i++)
			{
				if(_greater[i]==EquationType.MoreOrEqual)
				{
					ExpA[i,k]=-1;
					if(this._max)
						CurC[_A.Cols+looseVariablesNum+i]=-M;
					else
						CurC[_A.Cols+looseVariablesNum+i]=M;
					k++;
				}
				else 
					if(_greater[i]==EquationType.Equal)
					if(this._max)
						CurC[_A.Cols+looseVariablesNum+i]=-M;
					else
						CurC[_A.Cols+looseVariablesNum+i]=M;
			}

			//basic vectors?
			int[] curBase=new int[A_H.Rows];
			// The starting basis is the appended identity, so its inverse is the identity.
			for(k=0;k<ExpA.Rows;k++)
				curBase[k]=k+_A.Cols+looseVariablesNum;

			bool isDone=true;

			SquareMatrixD invA;
			//A_H^-1
			if(!A_H.Div(out invA))
				return LinearPlanResultType.Error;
			
			verify=new VectorD(ExpA.Cols);
			VectorD y;		//multiplier
			VectorD Cb=new VectorD(A_H.Rows);
			VectorD CbInvA;
			double ratio=0;	//deviation ratio: b[i]/A[j]

			int  step=0;
			int j2;
			for(;;)
			{
				step++;
				if(this.OnStep!=null)
					this.OnStep(this,new LinearPlanEventArgs(step));
				// Caps iterations at the column count and reports Error past it.
				if(step>ExpA.Cols)	// like Cols*Rows 
					return LinearPlanResultType.Error;
				y=invA.RightMultiplyByColumn(CurB);
			
				for(j2=0;j2<Cb.Length;j2++)
					Cb[j2]=CurC[curBase[j2]];
				CbInvA=invA.LeftMultiplyByRow(Cb);

				for(k=0;k<ExpA.Cols;k++)
					verify[k]=CurC[k]-CbInvA*ExpA[k];

				isDone=true;
				// checking for verify[j]>0 or to one side(if max or min)
				for(k=0;k<ExpA.Cols;k++)
					if(this._max && verify[k]>e || !this._max && verify[k]<-e)
						if(!IsBaseVector(curBase,k))
					{
						isDone=false;
						break;
					}
				if(!isDone)
				{
					VectorD DecA=invA.RightMultiplyByColumn(ExpA[k]);
					int indForMinRatio=-1;

					ratio=double.MaxValue;
					for(j=0;j<ExpA.Rows;j++)
					{
						// Ratio test over rows with a positive pivot entry only; none means the
						// goal can grow without bound.
						if(DecA[j]+1!=1 && DecA[j]+1>1 && ratio>y[j]/DecA[j])
						{
							ratio=y[j]/DecA[j];
							indForMinRatio=j;
						}
					}
					if(indForMinRatio==-1)
						return LinearPlanResultType.Unlimited;
					curBase[indForMinRatio]=k;
					
					// Builds the elementary column that pivots the inverse in place; it is reset
					// to identity right after the update so A_Hperm can be reused.
					VectorD InvECol=invA.RightMultiplyByColumn(ExpA[k]);
					for(i=0;i<A_Hperm.Rows;i++)
						if(i!=indForMinRatio)
							A_Hperm[i,indForMinRatio]=-InvECol[i]/InvECol[indForMinRatio];
						else
							A_Hperm[i,indForMinRatio]=1/InvECol[indForMinRatio];
					invA=new SquareMatrixD(A_Hperm*invA);
					for(i=0;i<A_Hperm.Rows;i++)
						if(i!=indForMinRatio)
							A_Hperm[i,indForMinRatio]=0;
						else
							A_Hperm[i,indForMinRatio]=1;
				}else
					break;
			}
			
			//if there exists vectors at basis vectors, which in C they are -+M, then there isn't anything to find
			if(looseVariablesNum>0)
				for(k=0;k<curBase.Length;k++)
					if(curBase[k]>=_A.Cols+looseVariablesNum)	
						if(CurC[curBase[k]]+1!=1)
							return LinearPlanResultType.None;

			//setting x values
			for(k=0;k<y.Length;k++)
				if(curBase[k]<_A.Cols)
					this._x[curBase[k]]=y[k];


			// veryfying answer
			this._resB=new VectorD(ExpA.Rows);
			for(i=0;i<ExpA.Rows;i++)
				for(j=0;j<_A.Cols;j++)
					this._resB[i]+=ExpA[i,j]*_x[j];
			if(!IsValid())
				return LinearPlanResultType.None;

			// calculating Maximum / Minimum
			_maxZ=0;
			// Only original variables contribute to the goal value.
			for(k=0;k<y.Length;k++)
				if(curBase[k]<_A.Cols)
					_maxZ+=CurC[curBase[k]]*y[k];
			
			// Marks the plan solved so GetResult does not solve again.
			_isDone=true;
			return LinearPlanResultType.Normal;
		}


		private bool IsValid()
		{
			// Uses the b after sign flips, matching the rows stored in _A.
			for(int i=0;i<_b.Length;i++)
				if(		(_greater[i]==EquationType.MoreOrEqual  &&  _resB[i]<_b[i]-e)
					||  (_greater[i]==EquationType.Equal		&& (_resB[i]>_b[i]+e || _resB[i]<_b[i]-e))
				    ||  (_greater[i]==EquationType.LessOrEqual  &&  _resB[i]>_b[i]+e)		)
					return false;
			return true;
		}
		private bool IsBaseVector(int[] CurBase,int j)
		{
			for(int i=0;i<CurBase.Length;i++)
				if(CurBase[i]==j)
					return true;
			return false;
		}
	}
}
