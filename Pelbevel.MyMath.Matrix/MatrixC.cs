/*
 * Holds a complex matrix as an array of column vectors and offers reshaping, row and column
 * exchange, transpose, arithmetic and matrix–vector products. Element (row i, column j) lives at
 * _m[j][i], so loops reach columns through _m and rows through the second index. Most operations
 * build fresh VectorC columns and return a new MatrixC, leaving the receiver unchanged; the
 * indexer setters write in place, and the VectorC[] constructor keeps the caller's vectors as
 * given. Size checks throw MyMathException before any work, while FetchRows and FetchColumns leave
 * out-of-range positions to the indexers.
 */
using Pelbevel.MyMath;

namespace Pelbevel.MyMath.Matrix {
public class MatrixC {
	/// <summary>
	/// One VectorC per column; all must share one length, which Rows reads from the first.
	/// </summary>
	private VectorC[] _m;
	/// <summary>
	/// Compares neighbouring lengths pairwise, so all columns end up equal; the vectors are stored
	/// by reference, so later changes through the caller's VectorC objects show in this matrix. An
	/// empty array passes the check and gives zero columns.
	/// </summary>
	public MatrixC(VectorC[] p) {
		for (int i = 0; i < p.Length - 1; i++) {
			if (p[i].Length != p[i + 1].Length) {
				throw new MyMathException("Error at \"MatrixC(VectorC [] p)\" : p[i].Length is not the same");
			}
		}
		_m = new VectorC[p.Length];
		for (int i = 0; i < p.Length; i++) {
			_m[i] = p[i];
		}
	}
	/// <summary>
	/// Note the argument order: row is each column's length and col is the number of columns;
	/// elements start at the ComplexNumber default.
	/// </summary>
	public MatrixC(int row, int col) {
		_m = new VectorC[col];
		for (int i = 0; i < col; i++) {
			ComplexNumber[] a = new ComplexNumber[row];
			_m[i] = new VectorC(a);
		}
	}
	
	/// <summary>
	/// Each inner array becomes one column, copied into a new VectorC; inner lengths are not
	/// compared here.
	/// </summary>
	public MatrixC(ComplexNumber[][] p) {
		_m = new VectorC[p.Length];
			for (int i = 0; i < p.Length; i++) {
			_m[i] = new VectorC(p[i]);
		}
	}
	public MatrixC AppendColumn(VectorC p) {
		if (p.Length != Rows) {
			throw new MyMathException("Error at AppendColumn(VectorC p) : p.Length!=this.Rows");
		}
		int i, j;
		// The result has one extra column; old columns are copied element by element and p goes
		// last, at index Cols.
		VectorC[] a = new VectorC[Cols + 1];
		for (i = 0; i < Cols + 1; i++) {
			a[i] = new VectorC(Rows);
		}
		for (j = 0; j < Cols; j++) {
			for (i = 0; i < Rows; i++) {
				a[j][i] = _m[j][i];
			}
		}
		for (i = 0; i < p.Length; i++) {
			a[Cols][i] = p[i];
		}
		return new MatrixC(a);
	}
	public MatrixC AppendColumns(MatrixC p) {
		if (p.Rows != Rows) {
			throw new MyMathException("Error at AppendColumns(Matrix p) : p.Rows!=this.Rows");
		}
		int i, j;
		// Columns of this come first, then p's columns shifted by Cols; with 3 + 2 columns, p's
		// column 0 lands at index 3.
		VectorC[] a = new VectorC[Cols + p.Cols];
		for (i = 0; i < a.Length; i++) {
			a[i] = new VectorC(Rows);
		}
		for (j = 0; j < Cols; j++) {
			for (i = 0; i < Rows; i++) {
				a[j][i] = _m[j][i];
			}
		}	
		for(j = 0; j < p.Cols; j++){
			for(i = 0; i < p.Rows; i++){
				a[Cols+j][i]=p[j][i];
			}
		}
		return new MatrixC(a);
	}
	public MatrixC FetchColumns(int start, int length) {
		// No range check: a start + length beyond Cols fails inside the indexer. The row count
		// stays Rows.
		MatrixC temp = new MatrixC(Rows, length);
		for (int i = 0; i < Rows; i++) {
			for (int j = 0; j < length; j++) {
				temp[i, j] = this[i, j + start];
			}
		}
		return temp;
	}
	public MatrixC FetchRows(int start, int length) {
		// Copies rows start to start+length-1; an out-of-range row fails in the VectorC indexer.
		MatrixC temp = new MatrixC(length, Cols);
		for (int i = 0; i < length; i++) {
			for (int j = 0; j < Cols; j++) {
				temp[i, j] = this[i + start, j];
			}
		}
		return temp;
	}
	public MatrixC AppendRow(VectorC p) {
		if (p.Length != Cols) {
			throw new MyMathException("Error at AppendRow(VectorC p) : p.Length!=this.Cols");
		}
		int i, j;
		// Every column grows by one slot, and the last slot, index Rows, takes p[j].
		VectorC[] a = new VectorC[Cols];
		for (i = 0; i < Cols; i++) {
			a[i] = new VectorC(Rows + 1);
		}
		for (i = 0; i < Rows; i++) {
			for (j = 0; j < Cols; j++) {
				a[j][i] = _m[j][i];
			}
		}
		for (j = 0; j < p.Length; j++) {
			a[j][Rows] = p[j];
		}
		return new MatrixC(a);
	}
	public MatrixC AppendRows(MatrixC p) {
		if (p.Cols != Cols) {
			throw new MyMathException("Error at AppendRows(MatrixC p) : p.Cols!=this.Cols");
		}
		int i, j;
		VectorC[] a = new VectorC[Cols];
		for (i = 0; i < Cols; i++) {
			// Each column is lengthened by p.Rows, and p's row i lands at Rows + i.
			a[i] = new VectorC(Rows + p.Rows);
		}
		for (i = 0; i < Rows; i++) {
			for (j = 0; j < Cols; j++) {
				a[j][i] = _m[j][i];
			}
		}
		for(i = 0; i < p.Rows; i++){
			for (j = 0; j < p.Cols; j++) {
				a[j][Rows+i] = p[j][i];
			}
		}
		return new MatrixC(a);
	}
	public MatrixC InsertRow(VectorC p, int pos) {
		// pos may equal Rows, which appends the row at the bottom.
		if (p.Length != Cols || pos < 0 || pos > Rows) {
			throw new MyMathException("Error at InsertRow(VectorC p, int pos) : p.Length!=this.Cols || pos<0 || pos>this.Rows");
		}
		int i, j;
		VectorC[] a = new VectorC[Cols];
		for (i = 0; i < Cols; i++) {
			a[i] = new VectorC(Rows + 1);
		}
		for (i = 0; i < pos; i++) {
			for (j = 0; j < Cols; j++) {
				a[j][i] = _m[j][i];
			}
		}
		for(j=0;j<p.Length;j++){
			a[j][pos]=p[j];
		}
		// Rows from pos on shift down by one; with 2 rows and pos 1, old row 1 moves to index 2
		// and p sits at index 1.
		for (i = pos + 1; i < Rows + 1; i++) {
			for (j = 0; j < Cols; j++) {
				a[j][i] = _m[j][i-1];
			}
		}
		return new MatrixC(a);
	}
	public MatrixC RemoveRow(int pos) {
		if (pos < 0 || pos >= Rows) {
			throw new MyMathException("Error at RemoveRow(int pos) : pos<0 || pos>=this.Rows");
		}
		int i, j;
		VectorC[] m = new VectorC[Cols];
		for (i = 0; i < Cols; i++) {
			m[i] = new VectorC(Rows - 1);
		}	
		for (i = 0; i < pos; i++) {
			for (j = 0; j < Cols; j++) {
				m[j][i] = _m[j][i];
			}
		}
		// Later rows shift up by one to close the gap; removing the only row leaves columns of
		// length zero.
		for (i = pos; i < Rows - 1; i++) {
			for (j = 0; j < Cols; j++) {
				m[j][i] = _m[j][i+1];
			}
		}
		return new MatrixC(m);
	}
	public MatrixC ExchangeRows(int r1, int r2) {
		if (r1 < 0 || r1 >= Rows || r2 < 0 || r2 >= Rows) {
			throw new MyMathException("Error at ExchangeRows(int r1, int r2) : out of bound range");
		}
		// Works on a copy, so equal indices just return an unchanged copy.
		MatrixC temp = new MatrixC(this);
		if (r1 != r2) {
			for (int i = 0; i < Cols; i++) {
				ComplexNumber temp1 = temp._m[i][r1];
				temp._m[i][r1] = temp._m[i][r2];
				temp._m[i][r2] = temp1;
			}
		}
		return temp;
	}
	public MatrixC ExchangeCols(int c1, int c2) {
		if (c1 < 0 || c1 >= Cols || c2 < 0 || c2 >= Cols) {
			throw new MyMathException("Error at RemoveCols(int c1, int c2) : out of bound range");
		}
		// Same copy-then-swap as ExchangeRows, applied to the elements of two whole columns.
		MatrixC temp = new MatrixC(this);
		if (c1 != c2) {
			for (int i = 0; i < Rows; i++) {
				ComplexNumber temp1 = temp._m[c1][i];
				temp._m[c1][i] = temp._m[c2][i];
				temp._m[c2][i] = temp1;
			}
		}
		return temp;
	}
	public MatrixC Transfer() {
		// Returns the transpose with no conjugation: old row i becomes column i, so a 2x3 matrix
		// yields 3x2.
		VectorC[] a = new VectorC[Rows];
		for (int i = 0; i < Rows; i++) {
			a[i] = new VectorC(Cols);
		}
		for (int i = 0; i < Rows; i++) {
			for (int j = 0; j < Cols; j++) {
				a[i][j] = _m[j][i];
			}
		}
		return new MatrixC(a);
	}
	public MatrixC InsertColumn(VectorC p, int pos) {
		if (p.Length != Rows || pos < 0 || pos > Cols) {
			throw new MyMathException("Error at AppendColumn(VectorC p, int pos) : p.Length!=this.Rows || pos<0 || pos>this.Cols");
		}
		int i, j;
		VectorC[] a = new VectorC[Cols + 1];
		for (i = 0; i < Cols + 1; i++) {
			a[i] = new VectorC(Rows);
		}
		for (j = 0; j < pos; j++) {
			for (i = 0; i < Rows; i++) {
				a[j][i] = _m[j][i];
			}
		}
		for(i=0;i<Rows;i++){
			a[pos][i]=p[i];
		}
		for (j = pos + 1; j < Cols + 1; j++) {
			for (i = 0; i < Rows; i++) {
				a[j][i] = _m[j-1][i];
			}
		}
		return new MatrixC(a);
	}
	public MatrixC RemoveColumn(int pos) {
		if (pos < 0 || pos >= Cols) {
			throw new MyMathException("Error at RemoveColumn(int pos) : pos<0 || pos>=this.Cols");
		}
		// Columns before pos are copied straight; later ones come from index i+1.
		VectorC[] a = new VectorC[Cols - 1];
		int j = 0;
		for (; j < Cols - 1; j++) {
			a[j] = new VectorC(Rows);
		}
		int i = 0;
		for (; i < pos; i++) {
			for (j = 0; j < Rows; j++) {
				a[i][j] = _m[i][j];
			}
		}
		for (i = pos; i < Cols - 1; i++) {
			for (j = 0; j < Rows; j++) {
				a[i][j] = _m[i+1][j];
			}
		}
		return new MatrixC(a);
	}
	/// <summary>
	/// Allocates new column vectors and copies each element, so swaps and writes on the copy leave
	/// p's column arrays untouched.
	/// </summary>
	public MatrixC(MatrixC p) {
		_m = new VectorC[p.Cols];
		for (int i = 0; i < p.Cols; i++) {
			_m[i] = new VectorC(p.Rows);
		}
		for (int i = 0; i < p.Cols; i++) {
			for (int j = 0; j < p.Rows; j++) {
				_m[i][j] = p._m[i][j];
			}
		}
	}
	/// <summary>
	/// Gets or replaces a whole column by reference; the setter does not check the new column's
	/// length against Rows.
	/// </summary>
	public VectorC this[int i] {
		set {
			_m[i] = value;
		}
		get {
			return _m[i];
		}
	}
	
	/// <summary>
	/// First index is the row, second the column, mapped onto _m[j][i].
	/// </summary>
	public ComplexNumber this[int i,int j] {
		set {
			_m[j][i] = value;
		}
		get {
			return _m[j][i];
		}
	}	  
    	
	public int Cols {
		get {
			return _m.Length;
		}
	}
	/// <summary>
	/// Taken from the first column, so a matrix with no columns throws here.
	/// </summary>
	public int Rows {
		get {
			return _m[0].Length;
		}
	}
	/// <summary>
	/// One text line per row, with commas between entries and CRLF line ends; the last column is
	/// written outside the inner loop so no trailing comma appears.
	/// </summary>
	public override string ToString() {
		string re = "";
		for (int j = 0; j < Rows; j++) {
			for (int i = 0; i < Cols - 1; i++) {
				re = re + _m[i][j] + ",";
			}
			re = re + _m[Cols - 1][j] + "\r\n";
		}
		return re;
	}
	
	/// <summary>
	/// Scales every element of a copy by the real factor k; the reversed operator below forwards
	/// here.
	/// </summary>
	public static MatrixC operator *(double k, MatrixC m) {
		MatrixC temp = new MatrixC(m);
		for (int i = 0; i < temp.Cols; i++) {
			for (int j = 0; j < temp.Rows; j++) {
				temp._m[i][j] = k * temp._m[i][j];
			}
		}
		return temp;
	}
	public static MatrixC operator *(MatrixC m, double k) {
		return k * m;
	}
	
	public static MatrixC operator +(MatrixC m1, MatrixC m2) {
		// Element-wise sum on a copy of m1 after an exact size check.
		if (m1.Rows != m2.Rows || m1.Cols != m2.Cols) {
			throw new MyMathException("Error at \"operator + (MatrixC m1, MatrixC m2)\" : sizes of two MatrixCes are not the same");
		}
		MatrixC temp = new MatrixC(m1);
		for (int i = 0; i < m1.Rows; i++) {
			for (int j = 0; j < m1.Cols; j++) {
				temp[i, j] = temp[i, j] + m2[i, j];
			}
		}
		return temp;
	}
	public VectorC RightMultiplyByColumn(VectorC b) {
		// B=(*this)*b
		if (Cols != b.Length) {
			throw new MyMathException("Error at \"RightMultiplyByColumn(VectorC b)\" : this.Cols!=b.Length");
		}
		// Accumulates re[i] as the sum over j of element (i,j) times b[j], starting from each
		// slot's default value.
		VectorC re = new VectorC(Rows);
		for (int i = 0; i < Rows; i++) {
			for (int j = 0; j < Cols; j++) {
				re[i] = re[i] + this[i, j] * b[j];
			}
		}
		return re;
	}
	public VectorC LeftMultiplyByRow(VectorC r) {
		// B=r*(*this)
		if (Rows != r.Length) {
			throw new MyMathException("Error at \"LeftMultiplyByRow(VectorC r)\" : this.Rows!=r.Length");
		}
		// Entry j is the sum over rows of r[i] times element (i,j), that is the row vector r times
		// this matrix.
		VectorC re = new VectorC(Cols);
		for (int j = 0; j < Cols; j++) {
			for (int i = 0; i < Rows; i++) {
				re[j] = re[j] + r[i] * this[i, j];
			}
		}
		return re;
	}
	public static MatrixC operator *(MatrixC A, MatrixC B) {
		if (A.Cols != B.Rows) {
			throw new MyMathException("Error at \"operator * (MatrixC A, MatrixC B)\" : A.Cols!=B.Rows");
		}
		// Uses Winograd's pairing of the inner dimension: for each index pair (2j, 2j+1),
		// (a0+b1)(a1+b0) expands to a0b0+a1b1 plus a0a1 and b0b1, and those extra row and column
		// terms, computed once in yi and ej, are subtracted afterwards. For m=3, s=1 pairs indices
		// 0 and 1 and the odd step adds A[i,2]*B[2,k].
		MatrixC re = new MatrixC(A.Rows, B.Cols);
		int m = A.Cols;
		int s = m / 2;
		ComplexNumber[] yi = new ComplexNumber[A.Rows];
		ComplexNumber[] ej = new ComplexNumber[B.Cols];
		for (int i = 0; i < A.Rows; i++) {
			for (int j = 0; j < s; j++) {
				// yi[i] sums the products of paired neighbours in row i of A and is reused for
				// every column of B.
				yi[i] = yi[i] + A[i, 2 * j] * A[i, 2 * j + 1];
			}
		}
		for (int i = 0; i < B.Cols; i++) {
			for (int j = 0; j < s; j++) {
				ej[i] = ej[i] + B[2 * j, i] * B[2 * j + 1, i];
			}
		}
		for (int i = 0; i < A.Rows; i++) {
			for (int k = 0; k < B.Cols; k++) {
				for (int j = 0; j < s; j++) {
					re[i, k] = re[i, k] + (A[i, 2 * j] + B[2 * j + 1, k]) * (A[i, 2 * j + 1] + B[2 * j, k]);
				}
				// Removes the a0a1 and b0b1 parts that the paired products added, leaving only the
				// true products.
				re[i, k] = re[i, k] - (yi[i] + ej[k]);
			}
		}
		// An odd inner dimension leaves its last index unpaired, so that term is added directly.
		if (m % 2 == 1) {
			for (int i = 0; i < A.Rows; i++) {
				for (int k = 0; k < B.Cols; k++) {
					re[i, k] = re[i, k] + A[i, m - 1] * B[m - 1, k];
				}
			}
		}
		return re;
	}
	public static MatrixC operator -(MatrixC m) {
		// Negates each element of a copy.
		MatrixC re = new MatrixC(m);
		for (int i = 0; i < m.Rows; i++) {
			for (int j = 0; j < m.Cols; j++) {
				re[i, j] = -re[i, j];
			}
		}
		return re;
	}
	public static MatrixC operator -(MatrixC m1, MatrixC m2) {
		if (m1.Rows != m2.Rows || m1.Cols != m2.Cols) {
			throw new MyMathException("Error at \"operator - (MatrixC m1, MatrixC m2)\" : sizes of two MatrixCes are not the same");
		}
		// Element-wise difference on a copy of m1; sizes must match exactly.
		MatrixC re = new MatrixC(m1);
		for (int i = 0; i < m1.Rows; i++) {
			for (int j = 0; j < m1.Cols; j++) {
				re[i, j] = re[i, j] - m2[i, j];
			}
		}
		return re;
	}
}
}
