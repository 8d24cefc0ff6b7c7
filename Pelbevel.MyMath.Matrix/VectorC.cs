/*
 * Wraps a fixed-length array of ComplexNumber values with bounds-checked indexing and element-wise
 * arithmetic; MatrixC uses it as column storage. Constructors copy the source into a new array,
 * and each operator returns a new vector or, for *, a ComplexNumber.
 */
using Pelbevel.MyMath;

namespace Pelbevel.MyMath.Matrix {
public class VectorC {
	private ComplexNumber[] _v;
	public int Length {
		get {
			return _v.Length;
		}
	}
	/// <summary>
	/// Copies the elements into a private array, so later edits to rhs do not reach this vector.
	/// </summary>
	public VectorC(ComplexNumber[] rhs) {
		_v = new ComplexNumber[rhs.Length];
		for (int i = 0; i < rhs.Length; i++) {
			_v[i] = rhs[i];
		}
	}
	public VectorC(int size) {
		_v = new ComplexNumber[size];
	}
	public VectorC(VectorC rhs) {
		_v = new ComplexNumber[rhs.Length];
		for (int i = 0; i < rhs.Length; i++) {
			_v[i] = rhs[i];
		}
	}
	/// <summary>
	/// Splits text at each "),(" boundary, keeping ')' at the end of one piece and '(' at the start
	/// of the next while dropping the comma. A first pass counts the pieces and a second fills
	/// them; "(1,2),(3,4)" gives "(1,2)" and "(3,4)".
	/// </summary>
	private string[] mySplit(string str) {
		int k = 1;
		for (int i = 0; i < str.Length - 3; i++) {
			if (str[i] == ')' && str[i + 1] == ',' && str[i + 2] == '(') {
				k++;
				i = i + 2;
			}
		}
		string[] pieces = new string[k];
		k = 0;
		int start = 0;
		for (int i = 0; i < str.Length - 3; i++) {
			if (str[i] == ')' && str[i + 1] == ',' && str[i + 2] == '(') {
				pieces[k] = str.Substring(start, i - start + 1);
				k++;
				start = i + 2;
			}
		}
		pieces[pieces.Length - 1] = str.Substring(start, str.Length - start);
		return pieces;
	}
	/// <summary>
	/// Comma-separated elements; the last is appended outside the loop, so an empty vector throws
	/// here.
	/// </summary>
	public override string ToString() {
		string re = "";
		for (int i = 0; i < _v.Length - 1; i++) {
			re = re + _v[i] + ",";
		}
		re = re + _v[_v.Length - 1];
		return re;
	}
	public static VectorC operator +(VectorC lhs, VectorC rhs) {
		if (lhs.Length != rhs.Length) {
			throw new MyMathException("Length of both VectorCs are not the same at \"+\" operation");
		} else {
			VectorC re = new VectorC(lhs);
			for (int i = 0; i < re.Length; i++) {
				re[i] = re[i] + rhs[i];
			}
			return re;
		}
	}
	public static VectorC operator -(VectorC rhs) {
		VectorC re = new VectorC(rhs);
		for (int i = 0; i < re.Length; i++) {
			re[i] = -rhs[i];
		}
		return re;
	}
	public static VectorC operator -(VectorC lhs, VectorC rhs) {
		if (lhs.Length != rhs.Length) {
			throw new MyMathException("Length of both VectorCs are not the same at \"+\" operation");
		} else {
			VectorC re = new VectorC(lhs);
			for (int i = 0; i < re.Length; i++) {
				re[i] = re[i] - rhs[i];
			}
			return re;
		}
	}
	public static ComplexNumber operator *(VectorC lhs, VectorC rhs) { //inner product
		if (lhs.Length != rhs.Length) {
			throw new MyMathException("Length of both VectorCs are not the same at \"+\" operation");
		} else {
			// Plain sum of lhs[i]*rhs[i], with no conjugation of either side.
			ComplexNumber re = new ComplexNumber(0.0d, 0.0d);
			for (int i = 0; i < lhs.Length; i++) {
				re = re + lhs[i] * rhs[i];
			}
			return re;
		}
	}
	/// <summary>
	/// Both accessors reject indices outside 0 to Length-1 with an IndexOutOfRangeException naming
	/// the index.
	/// </summary>
	public ComplexNumber this[int i] {
		set {
			if (i < _v.Length && i >= 0) {
				_v[i] = value;
			} else {
				throw new System.IndexOutOfRangeException("Attempt to retrieve VectorC element " + i);
			}
		}
		get {
			if (i < _v.Length && i >= 0) {
				return _v[i];
			} else {
				throw new System.IndexOutOfRangeException("Attempt to retrieve VectorC element " + i);
			}
		}
	}
}
}
