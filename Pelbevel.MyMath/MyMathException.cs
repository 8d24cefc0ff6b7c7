namespace Pelbevel.MyMath
{
	/// <summary>
	/// MyMathException uses to catch exception
	/// </summary>
	public class MyMathException : System.ApplicationException 
	{ 
		public MyMathException( string message ) : 
			base( message ) { } 
	} // end class MyMathException
}
