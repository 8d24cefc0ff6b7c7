using System;

namespace Pelbevel.MyMath
{
	/// <summary>
	/// A class serves for Polynomial
	/// </summary>
	public class Polynomial
	{
		/// <summary>
		/// _data[i] is the coefficient of x^i. The length is always HighestPower+1, and the default
		/// constructor gives the zero polynomial of degree 0.
		/// </summary>
		private double [] _data;
		public Polynomial()
		{
			_data = new double[1];	// constractor 
		
		}
		public Polynomial( double [] d)	// copy constractor
		{
			_data = new double[d.Length];
			for ( int i = 0; i < d.Length; i++ )
			{
				_data[i] = d[i];
			}

		}
		public Polynomial ( Polynomial d )	// copy construactor
		{
			_data = new double[ d._data.Length ];
			for ( int i = 0; i < d._data.Length ; i++ )
			{
				_data[i] = d._data[i];
			}
		}

		public override string ToString()
		{
			string strRetVal="";
			for ( int i = 0 ; i < _data.Length; i++ )
			{
				if ( _data[i] > 0 )
				{
					strRetVal += "+";
				}
				// Terms are written lowest power first. A term is left out when its coefficient is
				// too small to change 1.0. Negative values carry their own '-'. For example,
				// [1,0,3] gives "+1x0+3x2".
				if ( _data[i] + 1 != 1 )
				{
					strRetVal += _data[i].ToString() + "x" + i.ToString();
				}
			}
			return strRetVal;
		}
		/// <summary>
		/// Construct a Polynomial with string
		/// The string format form a polynomial as ax2+bx+c just like a normal polynomial
		/// </summary>
		/// <param name="str">a string</param>
		public Polynomial(string str)
		{
			System.Text.StringBuilder strb = new System.Text.StringBuilder();

			int		startID = 0;
			int		endID = 0;

			int		coeffID;
			// The parse starts at the first digit, '-', 'x' or 'X'. A leading '+' or space is
			// skipped.
			for(coeffID = 0; coeffID < str.Length ; coeffID++ )
			{
				if(  str[coeffID] >= '0' && str[coeffID] <= '9' ||
					str[coeffID] == '-' || str[coeffID] == 'x' ||
					str[coeffID] == 'X' ){
					startID = coeffID;
					break;
				}
			}
			// The parse ends at the last digit, so every term, including x terms, must end with
			// digits. Index 0 is never tested here.
			for ( coeffID = str.Length -1; coeffID > 0; coeffID-- )
			{
				if ( str[coeffID] >= '0' && str[coeffID] <= '9' )
				{
					endID = coeffID ;
					break;
				}
			}
			// Keeps only characters that can appear in a number or an x term. Spaces and other
			// characters are dropped.
			for ( coeffID = startID; coeffID < endID +1; coeffID++ )
			{
				if(  str[coeffID] >= '0' && str[coeffID] <= '9' ||
					str[coeffID] == '.' || str[coeffID] == 'E' ||
					str[coeffID] == 'e' || str[coeffID] == '+' ||
					str[coeffID] == '-' || str[coeffID] == ',' ||
					str[coeffID]== 'x' || str[coeffID] == 'X')
				{
					strb.Append(str[coeffID]);
				} 
			}
			string tmpstr = strb.ToString();
			int HighestPower = 0;
			int tempVal = 0;

			endID = tmpstr.Length -1;
			startID = endID;
			// First pass, right to left. Each x takes the digits after it, up to the previous
			// sign, as its power. The largest power sets the array size. An x with no digits after
			// it makes Convert.ToInt32 throw.
			for (  coeffID = tmpstr.Length -1; coeffID >=0 ; --coeffID )
			{
				if ( tmpstr[coeffID] == 'x' || tmpstr[coeffID] == 'X')
				{
					tempVal = System.Convert.ToInt32(tmpstr.Substring(coeffID+1,endID - coeffID));
					if ( tempVal > HighestPower )
					{
						HighestPower = tempVal;
					}

				}
				else if ( tmpstr[coeffID] == '+' || tmpstr[coeffID] == '-' )
				{
					endID = coeffID - 1;
				}
			}
			_data = new double[ HighestPower + 1 ];
			endID = tmpstr.Length - 1;
			startID = endID;
			bool hasEncounterX = false;
			int powerVal = 0;	// power val
			// Second pass, right to left. Each sign closes one term, covering the text from the
			// sign to endID. For example, "3x2+2x1+1" gives _data = [1,2,3]. When two terms share
			// a power, the leftmost one is written last and wins.
			for ( coeffID = tmpstr.Length -1 ; coeffID >=0;  --coeffID ) 
			{
				if ( tmpstr[coeffID] == 'x' || tmpstr[coeffID] == 'X' ) 
				{
					powerVal = System.Convert.ToInt32(tmpstr.Substring(coeffID + 1,endID - coeffID));
					endID = coeffID - 1;
					hasEncounterX = true;
				}
				if ( tmpstr[coeffID] == '+' || tmpstr[coeffID] == '-' )
				{
					// A sign right after 'e' or 'E' belongs to a number's exponent, not to a term
					// boundary.
					if( coeffID > 0 && ( tmpstr[coeffID -1] == 'e' ||
						tmpstr[coeffID -1] == 'E' ) ){
						continue;
					}
					startID = coeffID;
					if ( ! hasEncounterX )
					{
						powerVal = 0;
					}
					// The coefficient text includes its sign, so "-2" parses as negative.
					if ( startID < endID )
					{
						
						_data[powerVal] = System.Convert.ToDouble(tmpstr.Substring(startID,endID - startID+1));
					}
					else if ( startID == endID ) 
					{
						if ( tmpstr[coeffID] == '-' )
						{
							_data[powerVal] = -1.0;
						}
						else
						{
							_data[powerVal] = 1.0;
						}
					}
					endID = startID -1;
					hasEncounterX = false;
					
				}
				else if( coeffID == 0 )
				{
					if ( ! hasEncounterX )
					{
						powerVal = 0;
					}
					// endID < 0 means the term began directly with x, so its coefficient is 1.
					if ( endID < 0 )
					{
						_data[powerVal] = 1.0;
					}
					else if ( startID >= endID )
					{
						_data[powerVal] = System.Convert.ToDouble(tmpstr.Substring(0,endID +1));
					}
				}
			}
		}
	
		/// <summary>
		/// HighestPower : get the hightest Power of x
		/// </summary>
		public int HighestPower
		{
			get
			{
				return _data.Length-1;
			}
		}
		/// <summary>
		/// get the value of y at a given x
		/// </summary>
		/// <param name="x">The x value</param>
		/// <returns>The corresponding y value</returns>
		public double y(double x)
		{
			// Horner's rule. For example, [1,2,3] at x=2 gives 3, then 3*2+2=8, then 8*2+1=17.
			double temp = _data[HighestPower];
			for ( int i = HighestPower -1; i >= 0 ; i-- )
			{
				temp =  temp * x + _data[i];
			}
			return temp;
		}
		/// <summary>
		/// Product of two polynomial . The Method is not very fast
		/// if a good algorithm to do this will be extremely apperciated
		/// </summary>
		/// <param name="lhs">multiplicand</param>
		/// <param name="rhs">multiplier</param>
		/// <returns>The product of two polynomial</returns>
		public static Polynomial operator * (Polynomial lhs, Polynomial rhs )
		{
			
			// The product's degree is the sum of the two degrees. Each res[i] is the sum of
			// lhs[j]*rhs[i-j] over every valid j. For example, (1+x)(1+x) gives [1,2,1].
			double [] res = new double[lhs.HighestPower + rhs.HighestPower + 1];
			for ( int i = 0; i < res.Length ; i++ )
			{
				double temp = 0;
				for ( int j = 0; j <= lhs.HighestPower; j++ )
				{
					int k = i - j ;
					if ( ( k >= 0 ) && ( k < rhs._data.Length ) )
					{
						temp += lhs._data[j] * rhs._data[k];
					}
				}
				res[i] = temp;
			}
			return new Polynomial(res);
		}
		/// <summary>
		/// Add method of two polynomial
		/// </summary>
		/// <param name="lhs">a summand</param>
		/// <param name="rhs">a summaradn</param>
		/// <returns>sum of these two polynomials</returns>
		public static Polynomial operator + (Polynomial lhs, Polynomial rhs )
		{
			bool longIsLhs = true;
			int		lhshp = lhs.HighestPower;
			int		rhshp = rhs.HighestPower;
			int tempVal;
			// Only the degrees are swapped. longIsLhs records which operand supplies the
			// coefficients above the shorter one.
			if ( lhshp < rhshp )
			{

				longIsLhs = false;
				tempVal = lhshp;
				lhshp = rhshp;
				rhshp = tempVal;
			}
			double [] res = new double[lhshp + 1 ];
			for ( int i = 0; i <= rhshp; i++ ) 
			{
				res[i] = lhs._data[i] + rhs._data[i];
			}
			for ( int i = rhshp + 1; i <= lhshp ; i++ )
			{
				if ( longIsLhs )
				{
					res[i] = lhs._data[i];
				}
				else 
				{
					res[i] = rhs._data[i];
				}
			}
			return new Polynomial(res);
		}
		/// <summary>
		/// subtract two polynomial
		/// </summary>
		/// <param name="lhs">subtracter</param>
		/// <param name="rhs">subtractor</param>
		/// <returns>difference of these two polynomials</returns>
		public static Polynomial operator - (Polynomial lhs, Polynomial rhs )
		{
			bool longIsLhs = true;
			int		lhshp = lhs.HighestPower;
			int		rhshp = rhs.HighestPower;
			int tempVal;
			if ( lhshp < rhshp )
			{

				longIsLhs = false;
				tempVal = lhshp;
				lhshp = rhshp;
				rhshp = tempVal;
			}
			double [] res = new double[lhshp + 1 ];
			for ( int i = 0; i <= rhshp; i++ ) 
			{
				res[i] = lhs._data[i] - rhs._data[i];
			}
			for ( int i = rhshp + 1; i <= lhshp ; i++ )
			{
				if ( longIsLhs )
				{
					res[i] = lhs._data[i];
				}
				else 
				{
					// The upper terms come only from rhs, so they are negated.
					res[i] = - rhs._data[i];
				}
			}
			return new Polynomial(res);
		}
		/// <summary>
		/// Imply a '-' operator on a Polynomial
		/// </summary>
		/// <param name="rhs">a Polynomial</param>
		/// <returns>a Polynomial</returns>
		public static Polynomial operator - ( Polynomial rhs )
		{
			double [] res = new double[rhs._data.Length];
			for ( int i = 0; i < rhs._data.Length; i++ )
			{
				res[i] = -rhs._data[i];
			}
			return new Polynomial(res);
		}
		
		/// <summary>
		/// times a double
		/// </summary>
		/// <param name="k">double value normally a real number</param>
		/// <param name="rhs">rhs</param>
		/// <returns>product of the double value and rhs</returns>
		public static Polynomial operator *( double k, Polynomial rhs)
		{
			double [] res = new double[rhs._data.Length];
			for ( int i = 0 ; i < rhs._data.Length; i++ )
			{
				res[i] = k * rhs._data[i];
			}
			return new Polynomial(res);
		}
		/// <summary>
		/// times a double
		/// </summary>
		/// <param name="lhs">lhs</param>
		/// <param name="k">double</param>
		/// <returns>product of lhs and the double value</returns>
		public static Polynomial operator *( Polynomial lhs , double k )
		{
			// Delegates to the double-first operator, so both operand orders give the same result.
			return k * lhs;
		}
	}
}
