/*
 * Fixed-length vector of doubles, used as the column type of MatrixD. The array, size and copy
 * constructors each allocate a new backing array, and the vector-valued arithmetic operators
 * return a new vector, so operands are not modified. Comparison operators against a scalar test
 * every element, and equality with zero is judged by whether adding the element to 1.0 changes it.
 * Text goes through ToString and a string constructor that trims and filters input like the matrix
 * parser. The indexer bounds-checks each access.
 */
using System;

namespace Pelbevel.MyMath.Matrix
{
    public class VectorD
    {
        /// <summary>
        /// Backing store; its length is fixed at construction.
        /// </summary>
        private double[] _v;
        
        public int Length
        {
            get
            {
                return this._v.Length;
            }
        }

        /// <summary>
        /// Copies rhs element by element, so later changes to the array do not reach the vector.
        /// </summary>
        public VectorD(double [] rhs)
        {
            _v=new double[rhs.Length];
            
            for(int i=0; i<rhs.Length; i++)
            {
                _v[i]=rhs[i];
            }
        }

        /// <summary>
        /// All entries start at 0.0, which MatrixD relies on when accumulating products.
        /// </summary>
        public VectorD(int size)
        {
            _v=new double[size];
        }

        /// <summary>
        /// Copies through rhs's bounds-checked indexer into a new array.
        /// </summary>
        public VectorD(VectorD rhs)
        {
            _v=new double[rhs.Length];
            
            for(int i=0; i<rhs.Length; i++)
            {
                _v[i]=rhs[i];
            }
        }

        /// <summary>
        /// Parses one comma-separated line, trimming in the same way as the matrix parser. A newline
        /// counts as a comma, so multi-line input is read as a single row.
        /// </summary>
        public VectorD(string str)
        {
            System.Text.StringBuilder sb=new System.Text.StringBuilder();
            int start=0, end=0;
            for(int i=0; i<str.Length; i++)
            {
                if((str[i]>='0' && str[i]<='9') || str[i]=='-' || str[i]=='N')
                {
                    start=i; 
                    break;
                }
            }
            for(int i=str.Length-1; i>0; i--)
            {
                if((str[i]>='0' && str[i]<='9') || str[i]=='N')
                {
                    end=i;
                    break;
                }            
            }
            for(int i=start; i<end+1; i++)
            {
                if((str[i]>='0' && str[i]<='9') || str[i]=='.' || str[i]=='E' || str[i]=='-' ||  str[i]==',' || str[i]=='N' || str[i]=='a')
                {
                    sb.Append(str[i]);
                }
                else if(str[i]=='\n' && sb.Length>0 && sb[sb.Length-1]!=',')
                {
                    sb.Append(',');
                }
            }

            string s=sb.ToString();
            string [] v=s.Split(',');
            _v=new double[v.Length];
            for(int i=0; i<_v.Length; i++)
            {
                // "NaN" is recognised by text; everything else is parsed with the invariant
                // culture.
                if(v[i]=="NaN")
                {
                    _v[i]=double.NaN;
                }
                else
                {
                    _v[i]=System.Convert.ToDouble(v[i], System.Globalization.CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Elements are joined by commas with no line ending. The last element is written outside
        /// the loop to avoid a trailing comma, so a vector needs at least one element.
        /// </summary>
        public override string ToString()
        {
            string str="";
            for(int i=0; i<this._v.Length-1; i++)
            {
                if(double.IsNaN(this._v[i]))
                {
                    str+="NaN,";
                }
                else
                {
                    str+=this._v[i].ToString(System.Globalization.CultureInfo.InvariantCulture)+",";
                }
            }
            if(double.IsNaN(this._v[this._v.Length-1]))
            {
                str+="NaN";
            }
            else
            {
                str+=this._v[this._v.Length-1].ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            return str;
        }

        public static VectorD operator + (VectorD lhs, VectorD rhs)
        {
            if(lhs.Length != rhs.Length)
            {
                throw new MyMathException("Length of both VectorDs are not the same at \"+\" operation");
            }
            VectorD v=new VectorD(lhs);
            for(int i=0; i<v.Length; i++)
            {
                v[i] += rhs[i];
            }
            return v;
        }

        /// <summary>
        /// True only when every element is greater than k. NaN elements fail the test, and an empty
        /// vector gives true.
        /// </summary>
        public static bool operator > (VectorD lhs, double k)
        {
            
            for(int i=0; i<lhs.Length; i++)
            {
                if(!(lhs[i]>k))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// k &lt; v is the same test as v &gt; k: every element must exceed k.
        /// </summary>
        public static bool operator < (double k, VectorD rhs)
        {
            
            for(int i=0; i<rhs.Length; i++)
            {
                if(!(rhs[i]>k))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// True only when every element is less than k.
        /// </summary>
        public static bool operator < (VectorD lhs, double k)
        {
            
            for(int i=0; i<lhs.Length; i++)
            {
                if(!(lhs[i]<k))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// k &gt; v matches v &lt; k: every element must be below k.
        /// </summary>
        public static bool operator > (double k, VectorD rhs)
        {
            
            for(int i=0; i<rhs.Length; i++)
            {
                if(!(rhs[i]<k))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// With k = 0, an element counts as zero when adding it to 1.0 leaves exactly 1.0, so 1e-17
        /// passes while 1e-15 does not. Any other k needs exact equality.
        /// </summary>
        public static bool operator == (double k, VectorD rhs)
        {
            
            for(int i=0; i<rhs.Length; i++)
            {
                if(!((k==0.0 && rhs[i]+1.0==1.0) || (k!=0.0 && rhs[i]==k)))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Same test with the operands reversed.
        /// </summary>
        public static bool operator == (VectorD lhs, double k)
        {
            
            for(int i=0; i<lhs.Length; i++)
            {
                if(!((k==0.0 && lhs[i]+1.0==1.0) || (k!=0.0 && lhs[i]==k)))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// True only when no element matches k under the == rule, so it is not the negation of ==:
        /// [0, 5] != 0 and [0, 5] == 0 are both false.
        /// </summary>
        public static bool operator != (double k, VectorD rhs)
        {
            
            for(int i=0; i<rhs.Length; i++)
            {
                if( (k==0.0 && rhs[i]+1.0==1.0) || (k!=0.0 && rhs[i]==k))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Mirror of the previous operator with the operands reversed.
        /// </summary>
        public static bool operator != (VectorD lhs, double k)
        {
            
            for(int i=0; i<lhs.Length; i++)
            {
                if( (k==0.0 && lhs[i]+1.0==1.0) || (k!=0.0 && lhs[i]==k))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Negates into a copy, leaving rhs unchanged.
        /// </summary>
        public static VectorD operator - (VectorD rhs)
        {
            VectorD v=new VectorD(rhs);
            for(int i=0; i<v.Length; i++)
            {
                v[i] = -rhs[i];
            }
            return v;
        }

        /// <summary>
        /// Element-wise difference on a copy of lhs; the lengths must match.
        /// </summary>
        public static VectorD operator - (VectorD lhs, VectorD rhs)
        {
            if(lhs.Length != rhs.Length)
            {
                throw new MyMathException("Length of both VectorDs are not the same at \"+\" operation");
            }
            VectorD v=new VectorD(lhs);
            for(int i=0; i<v.Length; i++)
            {
                v[i] -= rhs[i];
            }
            return v;
        }

        /// <summary>
        /// Dot product; for example, [1,2]·[3,4] = 11.
        /// </summary>
        public static double operator * (VectorD lhs, VectorD rhs)
        {
            if(lhs.Length != rhs.Length)
            {
                throw new MyMathException("Length of both VectorDs are not the same at \"+\" operation");
            }
            double k=0;
            for(int i=0; i<lhs.Length; i++)
            {
                k += lhs[i] * rhs[i];
            }
            return k;
        }

        /// <summary>
        /// Both accessors check 0 &lt;= i &lt; Length and throw IndexOutOfRangeException with the
        /// index in the message.
        /// </summary>
        public double this[int i]
        {
            get
            {
                if(i<this._v.Length && i>=0)
                {
                    return this._v[i];
                }
                throw new IndexOutOfRangeException("Attempt to retrieve VectorD element "+i);
            }
            set
            {
                if(i<this._v.Length && i>=0)
                {
                    this._v[i]=value;
                    return;
                }
                throw new IndexOutOfRangeException("Attempt to retrieve VectorD element "+i);
            }
        }
    }
}
