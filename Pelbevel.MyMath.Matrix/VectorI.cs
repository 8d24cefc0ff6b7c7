/*
 * Wraps an int array as a vector with bounds-checked element access, comma-separated text parsing
 * and printing, element-wise + and -, and a dot-product *. Each operator builds its result on a
 * copy and returns a new vector, leaving both inputs unchanged.
 */
using System;
using System.Text;
using Pelbevel.MyMath;
namespace Pelbevel.MyMath.Matrix
{
	public class VectorI
	{
		private Int32[] _v;

		public int Length
		{
			get
			{
				return(this._v.Length);
			}
		}

		/// <summary>
		/// Copies rhs element by element, so later changes to rhs do not reach this vector.
		/// </summary>
		public VectorI(int [] rhs)
		{
			_v = new Int32[rhs.Length];
			for(int i=0;i<rhs.Length;i++)
			{
				_v[i] = rhs[i];
			}
		}

		/// <summary>
		/// Every element starts at 0.
		/// </summary>
		public VectorI(int size)
		{
			_v = new Int32[size];
		}

		public VectorI(VectorI rhs)
		{
			_v = new int[rhs.Length];
			for(int i=0;i<rhs.Length;i++)
			{
				_v[i] = rhs[i];
			}
		}

		/// <summary>
		/// Reads from the first digit or '-' to the last digit and keeps only digits, '-' and ','.
		/// For example, "[1, -2, 3]" becomes "1,-2,3" and then {1,-2,3}. Convert.ToInt32 throws
		/// FormatException on an empty field.
		/// </summary>
		public VectorI(String str)
		{
			StringBuilder sb = new StringBuilder();

			int begin =0,end=0;
            int i;
			for(i=0;i<str.Length;i++)
			{
				if((str[i]>='0' && str[i]<='9') || str[i]=='-')
				{
					begin=i;break;
				}
			}
			for(i=str.Length-1;i>0;i--)
			{
				if(str[i]>='0' && str[i]<='9')
				{
					end=i;break;
				}
			}
			
			for(i=begin;i<end+1;i++)
			{
				if((str[i]>='0' && str[i]<='9') || str[i]=='-' || str[i]==',')
				{
					sb.Append(str[i]);
				}
			}

			String [] s = sb.ToString().Split(new char[]{','});
			this._v = new int[s.Length];
			for(i=0;i<this._v.Length;i++)
			{
				this._v[i] = Convert.ToInt32(s[i]);
			}
		}

		/// <summary>
		/// Writes comma-separated values with no spaces, the form the string constructor reads
		/// back.
		/// </summary>
		public override string ToString()
		{
			String all = "";
            int i;
			for(i=0;i<this._v.Length-1;i++)
			{
				all = all+this._v[i].ToString()+",";
			}
			all = all + this._v[this._v.Length-1];
			return all;
		}

		public static VectorI operator + (VectorI lhs, VectorI rhs)
		{
			if(lhs.Length!=rhs.Length)
			{
				throw new MyMathException("Length of both VectorDs are not the same at \"+\" operation");
			}
			else
			{
				VectorI v = new VectorI(lhs);
                for (int i = 0; i < v.Length; i++)
                {
                    v[i] = v[i] + rhs[i];
                }
                return(v);
			}
		}

		public static VectorI operator - (VectorI rhs)
		{
			VectorI v = new VectorI(rhs);
			for(int i=0;i<v.Length;i++)
			{
				v[i] = -rhs[i];
			}
			return(v);
		}

		public static VectorI operator - (VectorI lhs, VectorI rhs)
		{
			if(lhs.Length!=rhs.Length)
			{
				throw new MyMathException("Length of both VectorDs are not the same at \"+\" operation");
			}
			else
			{
				VectorI v = new VectorI(lhs);
                for (int i = 0; i < v.Length; i++)
                {
                    v[i] = v[i] - rhs[i];
                }
                return(v);
			}
		}

		/// <summary>
		/// Returns the sum of pairwise products; (1,2)·(3,4) = 11.
		/// </summary>
		public static int operator * (VectorI lhs, VectorI rhs)
		{
			if(lhs.Length!=rhs.Length)
			{
				throw new MyMathException("Length of both VectorDs are not the same at \"+\" operation");
			}
			else
			{
				int sum=0;
				for(int i=0;i<lhs.Length;i++)
				{
					sum = sum + lhs[i]*rhs[i];
				}
				return(sum);
			}
		}

		/// <summary>
		/// Indices outside 0..Length-1 throw IndexOutOfRangeException on both get and set.
		/// </summary>
		public int this[int i]
		{
			get { if(i<this._v.Length && i>=0)
				{
					return(_v[i]);
				}
				else
				{
					throw new System.IndexOutOfRangeException("Attempt to retrieve VectorI element " + i);
				}
			}
			set { if(i<this._v.Length && i>=0)
				{
					_v[i] = value;
				}
				else
				{
					throw new System.IndexOutOfRangeException("Attempt to retrieve VectorI element " + i);
				} 
			}
		}  
	}
}
