namespace Pelbevel.MyMath
{

	/// <summary>
	/// ComplexNumber is a structure consiste of a  real and a imaginary number
	/// </summary>
	public struct ComplexNumber
	{
		public double	r;
		public double	i;
		public ComplexNumber( double r , double i)
		{
			this.r = r;
			this.i = i;
		}
		public ComplexNumber( ComplexNumber c )
		{
			r = c.r;
			i = c.i;
		}
		/// <summary>
		/// Construct a ComplexNumber with a string
		/// The string format must be ( _real_value , _imag_value )
		/// The ( _real_value ) and ( _imag_value ) can be various constantint value
		/// However , ( _real_value ) and ( _imag_value ) must be the same type and
		/// has a char ',' beween them
		/// eg.  c = new ComplexNumber("(1.0,1.0)")
		/// eg.  c = new ComplexNumber("(1,2)")
		/// </summary>
		/// <param name="str">a string </param>
		public ComplexNumber( string str )
		{
			// As with PointD, an empty string throws IndexOutOfRangeException here instead of
			// MyMathException.
			if ( ( str[0] != '(') || ( str[str.Length -1] != ')') )
			{
				throw new MyMathException("Error at ComplexNumber(string str) : format error . Correct format is as (1.0,2.3)");
			}
			string strsub = str.Substring(1,str.Length-2);
			string [] strArray = strsub.Split(',');
			r = System.Convert.ToDouble(strArray[0], System.Globalization.CultureInfo.InvariantCulture);
			i = System.Convert.ToDouble(strArray[1], System.Globalization.CultureInfo.InvariantCulture);
		}
		/// <summary>
		/// construct a ComplexNumber with  a double as real number value
		/// and assign 0 to  imaginary value
		/// </summary>
		/// <param name="r">real number value</param>
		public ComplexNumber( double r)
		{
			this.r = r;
			i = 0;
		}
		public static ComplexNumber operator *( double lhs, ComplexNumber rhs )
		{
			// Every field is assigned before the return, so the struct can be used without calling
			// a constructor.
			ComplexNumber retVal;
			retVal.r = lhs * rhs.r;
			retVal.i = lhs * rhs.i;
			return retVal;
		
		}
		public static ComplexNumber operator *( ComplexNumber lhs, double rhs )
		{
			ComplexNumber retVal;
			retVal.r = lhs.r * rhs;
			retVal.i = lhs.i * rhs;
			return retVal;
		}
		public static ComplexNumber operator + ( ComplexNumber lhs, ComplexNumber rhs )
		{
			ComplexNumber retVal;
			retVal.r = lhs.r + rhs.r;
			retVal.i = lhs.i + rhs.i;
			return retVal;
		}
		public static ComplexNumber operator - ( ComplexNumber lhs, ComplexNumber rhs )
		{
			ComplexNumber retVal;
			retVal.r = lhs.r - rhs.r;
			retVal.i = lhs.i - rhs.i;
			return retVal;
		
		}
		public static ComplexNumber operator -( ComplexNumber rhs )
		{
			ComplexNumber retVal;
			retVal.r = -rhs.r;
			retVal.i = -rhs.i;
			return retVal;
		
		}
		/// <summary>
		/// Product of ComplexNumber lhs and ComplexNumber rhs
		/// </summary>
		/// <param name="lhs">A ComplexNumber serves as multiplier</param>
		/// <param name="rhs">A ComplexNumber serves as multiplicand</param>
		/// <returns>Product : ComplexNumber of lhs and rhs</returns>
		public static ComplexNumber operator *( ComplexNumber lhs, ComplexNumber rhs )
		{
			ComplexNumber retVal;
			
			// (a+bi)(c+di) = (ac-bd) + (ad+bc)i. For example, (1,2)*(3,4) gives (-5,10).
			retVal.r = lhs.r * rhs.r - lhs.i * rhs.i;
			retVal.i = lhs.r * rhs.i + lhs.i * rhs.r;
			return retVal;
		
		}
		/// <summary>
		/// divide lhs by rhs
		/// </summary>
		/// <param name="lhs">multiplier</param>
		/// <param name="rhs">multiplicand</param>
		/// <returns>lhs/rhs</returns>
		public static ComplexNumber operator /( ComplexNumber lhs , ComplexNumber rhs )
		{
			ComplexNumber retVal;
			// The squared modulus of the divisor is the shared denominator after multiplying by
			// its conjugate.
			double real = rhs.r * rhs.r + rhs.i * rhs.i;
			// Treats the divisor as zero when its squared modulus is too small to change 1.0. For
			// example, (1e-9,0) gives real = 1e-18, which throws.
			if((real +  1 == 1))
			{
				throw new System.DivideByZeroException();
			}
			// Numerator of lhs times conj(rhs): real part ac+bd, imaginary part bc-ad. For
			// example, (1,2)/(3,4) gives 11/25 and 2/25, which is (0.44,0.08).
			retVal.r 	= lhs.r * rhs.r + lhs.i * rhs.i;
			retVal.i 	= rhs.r * lhs.i - lhs.r * rhs.i;
			retVal.r /= real;
			retVal.i /= real;
			return retVal;
		}
		public override string ToString()
		{
			
			// Produces the same "(r,i)" shape that the string constructor reads.
			return "(" + r.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + i.ToString(System.Globalization.CultureInfo.InvariantCulture) + ")";
		}
	}
}
