using System;

namespace Pelbevel.MyMath
{
	/// <summary>
	/// PointD : a point wit x,y coord.
	/// </summary>
	public class PointD
	{
		public double	x;
		public double	y;
		public PointD()
		{
			x = 0;
			y = 0;
		
		}
		public PointD( double x , double y)
		{
			this.x = x;
			this.y = y;
		
		}
		public PointD( PointD d )
		{
			x = d.x;
			y = d.y;
		}
		/// <summary>
		/// Construct a PointD with a string
		/// The string format must be ( _x_value , _y_value )
		/// The ( _x_value ) and ( _y_value ) can be various constantint value
		/// However , ( _x_value ) and ( _y_value ) must be the same type and
		/// has a char ',' beween them
		/// eg.  p = new PointD("(1.0,1.0)")
		/// eg.  p = new PointD("(1,2)")
		/// </summary>
		/// <param name="str">a string </param>
		public PointD( string str )
		{
			// An empty string fails on str[0] with IndexOutOfRangeException before this format
			// check can throw MyMathException.
			if ( ( str[0] != '(') || ( str[str.Length -1] != ')') )
			{
				throw new MyMathException("Error at PointD(string str) : format error . Correct format is as (1.0,2.3)");
			}
			// Strips the outer parentheses. The text must then hold at least one ',', or
			// strArray[1] throws. Anything after a second ',' is ignored.
			string strSubd = str.Substring(1,str.Length-2);
			string [] strArray = strSubd.Split(',');
			
			x = Convert.ToDouble(strArray[0], System.Globalization.CultureInfo.InvariantCulture);
			y = Convert.ToDouble(strArray[1], System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
