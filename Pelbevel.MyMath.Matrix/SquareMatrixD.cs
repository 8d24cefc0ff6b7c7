/*
 * Adds square-only algorithms to MatrixD, and each constructor that takes existing data checks
 * Cols == Rows after the base constructor runs. Div inverts the matrix by Gauss-Jordan elimination
 * with full pivoting. Hessenberg reduces it by elimination-based similarity transforms. EQR finds
 * the eigenvalues by double-shift QR iteration on that Hessenberg form, and QRParse factors the
 * matrix with Householder reflections. Each algorithm works on a copy, and Div, EQR and QRParse
 * return false on failure.
 */
using System;
using Pelbevel.MyMath;

namespace Pelbevel.MyMath.Matrix
{
	public class SquareMatrixD : MatrixD
	{
		public SquareMatrixD(VectorD [] p) : base (p)
		{
			CheckSquareMatrix();
		}

		private void CheckSquareMatrix()
		{
			if(this.Cols!=this.Rows)
			{
				throw new MyMathException("Error at SquareMatrixD(VectorD [] p) : it is not a square matrix");
			}
		}

		public SquareMatrixD(Double [][] p) : base (p)
		{
			CheckSquareMatrix();
		}

		public SquareMatrixD(String m) : base(m)
		{
			CheckSquareMatrix();
		}

		public SquareMatrixD(MatrixD p) : base(p)
		{
			CheckSquareMatrix();
		}

		/// <summary>
		/// With UnitMatrix true the diagonal is set to 1.0, giving the identity; otherwise the
		/// entries stay as base(size,size) created them.
		/// </summary>
		public SquareMatrixD(int size, bool UnitMatrix) : base(size,size)
		{
			if(UnitMatrix)
			{
                int i;
				for(i=0;i<this.Cols;i++)
				{
					this[i,i] = 1.0;
				}
			}
		}

		/// <summary>
		/// Defaults to the identity matrix.
		/// </summary>
		public SquareMatrixD(int size) : this(size,true)
		{
		}

			

		/// <summary>
		/// On success A holds the inverse; on false it is left partly eliminated.
		/// </summary>
		public bool Div(out SquareMatrixD A)
		{
			int k,i,j;
			int n=this.Cols;
			A = new SquareMatrixD(this);
			int[] MC = new Int32[n];
			int[] MR = new Int32[n];
			Double L=0.0,w=0.0;

			// Step k searches the whole lower-right block for the largest magnitude, records its
			// first index in MC[k] and its second in MR[k], and swaps that entry to [k,k]. A pivot
			// so small that 1.0+w equals 1.0 returns false.
			for(k=0;k<n;k++)
			{
				w=0;
				for(i=k;i<n;i++)
				{
					for(j=k;j<n;j++)
					{
						if(Math.Abs(A[i,j])>w)
						{
							w=Math.Abs(A[i,j]);
							MC[k] = i;
							MR[k] = j;
						}
					}
				}

				if(1.0+w==1.0)
				{
					return false;
				}

				if(MC[k]!=k)
				{
					for(j=0;j<n;j++)
					{
						L=A[k,j];
						A[k,j]=A[MC[k],j];
						A[MC[k],j]=L;
					}
				}		

				if(MR[k]!=k)
				{
					for(i=0;i<n;i++)
					{
						L=A[i,k];
						A[i,k]=A[i,MR[k]];
						A[i,MR[k]]=L;
					}
				}
			
				// The pivot is replaced by its reciprocal, the pivot line is scaled, the other
				// entries are updated, and the pivot column is negated and scaled. All of this
				// happens in place, so no separate identity matrix is needed.
				A[k,k] = 1/A[k,k];
				
				for(j=0;j<n;j++)
				{
					if(j!=k)
					{
						A[k,j] = A[k,j]*A[k,k];
					}
				}

				for(i=0;i<n;i++)
				{
					if(i!=k)
					{
						for(j=0;j<n;j++)
						{
							if(j!=k)
							{
								A[i,j] = A[i,j]-A[i,k]*A[k,j];
							}
						}
					}
				}                  
              
				for(i=0;i<n;i++)
				{
					if(i!=k)
					{
						A[i,k]= -A[i,k]*A[k,k];
					}
				}
			}

			// Undoes the swaps in reverse order with the roles crossed: a swap recorded in MR is
			// undone on the first index, and one recorded in MC on the second.
			for(k=n-1;k>=0;k--)
			{
				for(j=0;j<n;j++)
				{
					if(MR[k]!=k)
					{
						L=A[k,j];
						A[k,j]=A[MR[k],j];
						A[MR[k],j]=L;
					}
				}

				for(i=0;i<n;i++)
				{
					if(MC[k]!=k)
					{
						L=A[i,k];
						A[i,k]=A[i,MC[k]];
						A[i,MC[k]]=L;
					}
				}
			}

			return true;
		}

		

		public SquareMatrixD Hessenberg()
		{
			SquareMatrixD B = new SquareMatrixD(this);

			int n=this.Rows;
              

			int j,p,k;
			// For each column k-1, the largest entry at or below index k is pivoted to position k.
			// Swapping both the lines and the matching columns keeps the eigenvalues unchanged.
			// Entries below are then eliminated with multiplier u, and the inverse step adds u
			// times column p to column k.
			for(k=1;k<n-1;k++)
			{
				Double d=0;
				p=k;
				for(j=k;j<n;j++)
				{
					if(Math.Abs(B[j,k-1])>Math.Abs(d))
					{
						d=B[j,k-1];
						p=j;
					}
				}

				if(p!=k)
				{
					for(j=k-1;j<n;j++)
					{
						Double u= B[p,j];
						B[p,j]=B[k,j];
						B[k,j]=u;
					}

					for(j=0;j<n;j++)
					{
						Double u= B[j,p];
						B[j,p]=B[j,k];
						B[j,k]=u;
					}
				}

				// When the pivot d is negligible against 1.0, elimination for this column is
				// skipped and the column is left as is.
				if(d+1.0!=1)
				{
					for(p=k+1;p<n;p++)
					{
						Double u=B[p,k-1]/d;
						B[p,k-1]=0;

						for(j=k;j<n;j++)
						{
							B[p,j]=B[p,j]-u*B[k,j];
						}

						for(j=0;j<n;j++)
						{
							B[j,k]=B[j,k]+u*B[j,p];
						}
					}
				}
			}		

			return B;
		}

		public bool EQR(Double erange,int steps,out ComplexNumber [] res)
		{
			res = new ComplexNumber[this.Rows];
            int i;
			for(i=0; i<res.Length;i++)
				res[i] = new ComplexNumber();

			SquareMatrixD H = this.Hessenberg();
			Double L,C,d1,d2,b;
			
			int n,p,r,k,m,jt;
			Double e1,e2,e3,z,c,a,v,w;
			m=H.Rows;
				
			r = m-1;
			L=0;

			while(r>=0)
			{
				p=r;

				// Moves p up until a subdiagonal entry is small relative to its two diagonal
				// neighbours, using erange as the relative tolerance; this splits off the active
				// block p..r.
				while(p>0 && Math.Abs(H[p,p-1])>erange*(Math.Abs(H[p-1,p-1])+Math.Abs(H[p,p])))
				{
					p=p-1;
				}

				// A 1x1 block gives a real eigenvalue. A 2x2 block gives the roots of x^2 + c x +
				// C, where c is minus the trace and C the determinant. L resets at each split.
				if(p==r)
				{
					res[r].r = H[r,r];
					res[r].i = 0;
					r=r-1;
					L=0;
				}
				else if(p==r-1)
				{
					c = -(H[r,r]+H[r-1,r-1]);
					C = H[r,r]*H[r-1,r-1]-H[r,r-1]*H[r-1,r];
					w = c*c-4*C;
					d1 = Math.Sqrt(Math.Abs(w));
					// For real roots, the one of larger magnitude is computed first to avoid
					// cancellation, and the other follows from the product C. With trace 5 and
					// determinant 6: c=-5, C=6, w=1, giving 3 and 6/3=2. A zero or negative w
					// gives -c/2 plus or minus i*d1/2.
					if(w>0)
					{
						res[r].r = (-c-(c<0 ? -1 : 1)*d1)/2;
						res[r-1].r = C/res[r].r;
						res[r].i = 0;
						res[r-1].i = 0;
					}
					else
					{
						res[r].r = -c/2;
						res[r-1].r = res[r].r;
						res[r-1].i = -d1/2;
						res[r].i = d1/2;
					}
                    r -= 2;
					L=0;
				}
				else
				{
					// Otherwise one double-shift sweep runs. L counts sweeps since the last split,
					// and reaching steps returns false with res only partly filled.
					if(L>=steps)
					{
						return false;
					}
					L=L+1;
					// Clears entries two and three below the diagonal that earlier sweeps filled
					// in.
					for(k=p+2;k<=r;k++)
					{
						H[k,k-2]=0;
					}
					for(k=p+3;k<=r;k++)
					{
						H[k,k-3]=0;
					}
					for(n=p;n<=r-1;n++)
					{
						if(n!=p)
						{
							e1=H[n,n-1];
							e2=H[n+1,n-1];
							e3=0;
							if(n!=(r-1))
							{
								e3=H[n+2,n-1];
							}
						}
						else
						{
							// In the first step, e1..e3 form the first column of the shifted
							// product, built from the trailing 2x2 block's trace a and determinant
							// d1. Later steps take them from the bulge in column n-1.
							a=H[r,r]+H[r-1,r-1];
							d1=H[r-1,r-1]*H[r,r]-H[r-1,r]*H[r,r-1];
							e1=H[p,p]*(H[p,p]-a)+H[p,p+1]*H[p+1,p]+d1;
							e2=H[p+1,p]*(H[p,p]+H[p+1,p+1]-a);
							e3=H[p+1,p]*H[p+2,p+1];
						}
						// d1 takes the sign of e1, so e1+d1 cannot cancel. The reflector is
						// applied to lines n..n+2 across columns n..r, and to columns n..n+2
						// across lines p..min(n+3,r). At n == r-1 only two components are used.
						d1=(e1<0 ? -1 : 1)*Math.Sqrt(e1*e1+e2*e2+e3*e3);
						if(Math.Abs(d1)>0)
						{
							if(n!=p)
							{
								H[n,n-1]=-d1;
							}
							c=-e2/d1;
							z=-e3/d1;
							a=-e1/d1;
							d2=-a-z*e3/(e1+d1);
							b=c*e3/(e1+d1);
							v=-a-c*e2/(e1+d1);
							k=n;
							while(k<=r)
							{
								e1=a*H[n,k]+c*H[n+1,k];
								e2=c*H[n,k]+d2*H[n+1,k];
								e3=z*H[n,k]+b*H[n+1,k];
								if(n!=(r-1))
								{
									e1=e1+z*H[n+2,k];
									e2=e2+b*H[n+2,k];
									H[n+2,k]=e3+v*H[n+2,k];
								}
								H[n+1,k]=e2;
								H[n,k]=e1;
								k=k+1;
							}
							w=n+3;

							if(w>=r)
							{
								w=r;
							}
							for(jt=p;jt<=w;jt++)
							{
								e1=a*H[jt,n]+c*H[jt,n+1];
								e2=c*H[jt,n]+d2*H[jt,n+1];
								e3=z*H[jt,n]+b*H[jt,n+1];
								if(n!=(r-1))
								{
									e1=e1+z*H[jt,n+2];
									e2=e2+b*H[jt,n+2];
									H[jt,n+2]=e3+v*H[jt,n+2];
								}
								H[jt,n+1]=e2;
								H[jt,n]=e1;
							}
						}
					}
				}
			}

			return true;
		}

		/// <summary>
		/// On true, Q is orthogonal, A is upper triangular, and Q times A reproduces the matrix.
		/// </summary>
		public bool QRParse(out SquareMatrixD Q,out SquareMatrixD A)
		{
			A = new SquareMatrixD(this);
			Q = new SquareMatrixD(Rows);

			int i,k,j,l,n;
			Double c,d,h,w;
			n=this.Rows;


			for(j=0;j<n-1;j++)
			{
				// Column j is scaled by its largest magnitude d before squaring, so the norm
				// cannot overflow. c then becomes that norm with the sign opposite to A[j,j],
				// which keeps A[j,j]-c free of cancellation. An all-zero column returns false.
				d=0;
				for(i=j;i<n;i++)
				{
					if(Math.Abs(A[i,j])>d)
					{
						d=Math.Abs(A[i,j]);
					}
				}

				c=0;
				for(i=j;i<n;i++)
				{
					w=A[i,j]/d;
					c=c+w*w;
				}

				if(A[j,j]>0)
				{
					d=-d;
				}

				c=d*Math.Sqrt(c);
				if(d==0 || c+1.0==1.0)
				{
					return false;
				}

				// The reflector vector is stored in column j of A and divided by d =
				// sqrt(2c(c-A[j,j])) to unit length. It is then applied as I - 2vv^T to Q and to
				// the columns right of j.
				d=Math.Sqrt(2*c*(c-A[j,j]));

				if(d+1.0!=1.0)
				{	
					A[j,j]=(A[j,j]-c)/d;

					for(i=j+1;i<n;i++)
					{
						A[i,j]=A[i,j]/d;
					}

					for(l=0;l<n;l++)
					{
						w=0;
						for(k=j;k<n;k++)
						{
							w=w+A[k,j]*Q[k,l];
						}

						for(i=j;i<n;i++)
						{
							Q[i,l]=Q[i,l]-2*w*A[i,j];
						}
					}

					for(l=j+1;l<n;l++)
					{
						w=0;
						for(k=j;k<n;k++)
						{
							w=w+A[k,j]*A[k,l];
						}
						for(i=j;i<n;i++)
						{
							A[i,l]=A[i,l]-2*w*A[i,j];
						}
					}

					// Column j then becomes c above zeros.
					A[j,j]=c;
					for(i=j+1;i<n;i++)
					{
						A[i,j]=0;
					}
				}
			}		

			// Q collected the reflections applied from the left, which is the transpose of the
			// factor, so transposing yields Q.
			for(j=0;j<n-1;j++)
			{
				for(k=j+1;k<n;k++)
				{
					h=Q[j,k];
					Q[j,k]=Q[k,j];
					Q[k,j]=h;
				}
			}

			return true;
		}

	}
}
