/*
 * Stores an integer matrix as an array of VectorI columns, so _m[c][r] is the entry at row r,
 * column c, and the two-index indexer swaps its arguments to give [row,col] order. Every reshaping
 * method (append, insert, remove, fetch, exchange, transpose) and every arithmetic operator builds
 * and returns a new MatrixI and leaves the receiver unchanged. Most of them allocate fresh column
 * vectors and copy entry by entry. Rows is read from the first column, so these operations expect
 * at least one column. The string constructor reads the comma-and-newline text that ToString
 * writes.
 */
using System;
using System.Text;
using Pelbevel.MyMath;

namespace Pelbevel.MyMath.Matrix
{
	public class MatrixI
	{
		/// <summary>
		/// Column-major storage: each element is one column, and its length is the row count.
		/// </summary>
		private VectorI[] _m;

		//	constructors
		public MatrixI(VectorI[] p)
		{
			// Each neighbouring pair of lengths is compared, so one mismatch anywhere throws; an
			// empty or one-element array passes.
			for(int i=0;i<p.Length-1;i++)
			{
				if(p[i].Length!=p[i+1].Length)
				{
					throw new MyMathException("Error at \"MatrixI(VectorI [] p)\" : p[i].Length is not the same");
				}
			}

			// Only the array is new. The VectorI objects are the caller's, so a later write
			// through either side is seen by the other.
			this._m = new VectorI[p.Length];

			for(int i=0;i<p.Length;i++)
			{
				this._m[i] = p[i];
			}

		}

		/// <summary>
		/// Allocates col zero-filled columns of length row, giving a row-by-col matrix of zeros.
		/// </summary>
		public MatrixI(int row,int col)
		{
			this._m = new VectorI[col];
            int i;
			for(i=0;i<col;i++)
			{
				int [] v = new int[row];
				this[i] = new VectorI(v);
			}
		}

		/// <summary>
		/// Each inner array becomes one column, so p[c][r] is entry [r,c]; for example
		/// {{1,2},{3,4}} has a first row of 1,3.
		/// </summary>
		public MatrixI(int [][] p)
		{
			this._m = new VectorI[p.Length];

			for(int i=0;i<p.Length;i++)
			{
				this[i] = new VectorI(p[i]);
			}
		}

//		assist functions
		public MatrixI AppendColumn(VectorI p)
		{
			if(p.Length!=this.Rows)
			{
				throw new MyMathException("Error at AppendColumn(VectorI p) : p.Length!=this.Rows");
			}
			else
			{
                int i, j;
				// Builds Cols+1 fresh columns. The first Cols get copies of the existing entries
				// and the last gets p, so the new column sits at index Cols.
				VectorI [] m = new VectorI[this.Cols+1];
				for(i=0;i<this.Cols+1;i++)
				{
					m[i] = new VectorI(this.Rows);
				}
				for(j=0;j<this.Cols;j++)
				{
					for(i=0;i<this.Rows;i++)
					{
						m[j][i] = this._m[j][i];
					}
				}
				for(i=0;i<p.Length;i++)
				{
					m[this.Cols][i] = p[i];
				}
				return(new MatrixI(m));

			}
		}

		public MatrixI AppendColumns(MatrixI p)
		{
			if(p.Rows!=this.Rows)
			{
				throw new MyMathException("Error at AppendColumns(Matrix p) : p.Rows!=this.Rows");
			}
			else
			{
                int i, j;
				// The receiver's columns fill indices 0..Cols-1 and p's columns follow at Cols+j;
				// joining 2 and 3 columns gives 5.
				VectorI [] m = new VectorI[this.Cols+p.Cols];
				for(i=0;i<m.Length;i++)
				{
					m[i] = new VectorI(this.Rows);
				}
				for(j=0;j<this.Cols;j++)
				{
					for(i=0;i<this.Rows;i++)
					{
						m[j][i] = this._m[j][i];
					}
				}
				for(j=0;j<p.Cols;j++)
				{
					for(i=0;i<p.Rows;i++)
					{
						m[this.Cols + j][i] = p[j][i];
					}
				}
				return(new MatrixI(m));
			}
		}

		/// <summary>
		/// Copies columns start..start+length-1 into a Rows-by-length matrix. A column index past
		/// Cols-1 raises IndexOutOfRangeException from the column array.
		/// </summary>
		public MatrixI FetchColumns(int start,int length)
		{
			MatrixI M = new MatrixI(this.Rows,length);
			for(int i=0;i<this.Rows;i++)
			{
				for(int j=0;j<length;j++)
				{
					M[i,j] = this[i,j+start];
				}
			}

			return M;
		}

		/// <summary>
		/// Copies rows start..start+length-1 and keeps all columns. A row past the end raises
		/// IndexOutOfRangeException from the VectorI indexer.
		/// </summary>
		public MatrixI FetchRows(int start,int length)
		{
			MatrixI M = new MatrixI(length,this.Cols);
			for(int i=0;i<length;i++)
			{
				for(int j=0;j<this.Cols;j++)
					M[i,j] = this[i+start,j];
			}
			return M;
		}

		public MatrixI AppendRow(VectorI p)
		{
			if(p.Length!=this.Cols)
			{
				throw new MyMathException("Error at AppendRow(VectorI p) : p.Length!=this.Cols");
			}
			else
			{
				int i,j;
                // The column count is unchanged. Each column grows by one slot, and the slot at
                // index Rows receives p[j], so p becomes the new bottom row.
                VectorI [] m = new VectorI[this.Cols];
				for(i=0;i<this.Cols;i++)
				{
					m[i] = new VectorI(this.Rows+1);				
				}

				for(i=0;i<this.Rows;i++)
				{
					for(j=0;j<this.Cols;j++)
						m[j][i]=this._m[j][i];
				}
				for(j=0;j<p.Length;j++)
				{
					m[j][this.Rows] = p[j];
				}
				return(new MatrixI(m));
			}
		}

		public MatrixI AppendRows(MatrixI p)
		{
			if(p.Cols!=this.Cols)
			{
				throw new MyMathException("Error at AppendRows(MatrixI p) : p.Cols!=this.Cols");
			}
			else
			{
                int i, j;
				// Each column is lengthened to Rows+p.Rows, and row i of p lands at row Rows+i.
				VectorI [] m = new VectorI[this.Cols];
				for(i=0;i<this.Cols;i++)
				{
					m[i] = new VectorI(this.Rows+p.Rows);
				}

				for(i=0;i<this.Rows;i++)
				{
					for(j=0;j<this.Cols;j++)
					{
						m[j][i] = this._m[j][i];
					}
				}

				for(i=0;i<p.Rows;i++)
				{
					for(j=0;j<p.Cols;j++)
					{
						m[j][this.Rows+i] = p[j][i];
					}
				}
				return (new MatrixI(m));
			}
		}

		public MatrixI InsertRow(VectorI p,int pos)
		{
			// pos may equal Rows, which appends p at the bottom.
			if(p.Length!=this.Cols || pos<0 || pos>this.Rows)
			{
				throw new MyMathException("Error at InsertRow(VectorI p, int pos) : p.Length!=this.Cols || pos<0 || pos>this.Rows");
			}
			else
			{
                int i, j;
				VectorI [] m = new VectorI[this.Cols];
				for(i=0;i<this.Cols;i++)
				{
					m[i] = new VectorI(this.Rows+1);
				}

				// Works in three phases: rows before pos are copied straight across, p fills row
				// pos, and rows from pos on shift down by one. With Rows=3 and pos=1, row 0 is
				// kept, p goes to row 1, and old rows 1 and 2 move to rows 2 and 3.
				for(i=0;i<pos;i++)
				{
					for(j=0;j<this.Cols;j++)
						m[j][i] = this._m[j][i];
				}

				for(j=0;j<p.Length;j++)
					m[j][pos] = p[j];

				for(i=pos+1;i<this.Rows+1;i++)
				{
					for(j=0;j<this.Cols;j++)
					{
						m[j][i] = this._m[j][i-1];
					}
				}
				return (new MatrixI(m));
			}
		}

		public MatrixI RemoveRow(int pos)
		{
			// Removing the only row leaves columns of length zero.
			if(pos<0 || pos>=this.Rows)
			{
				throw new MyMathException("Error at RemoveRow(int pos) : pos<0 || pos>=this.Rows");
			}
			else
			{
				int i,j;
                VectorI[] m = new VectorI[this.Cols];
				for(i=0;i<this.Cols;i++)
				{
					m[i] = new VectorI(this.Rows-1);
				}

				for(i=0;i<pos;i++)
				{
					for(j=0;j<this.Cols;j++)
						m[j][i] = this._m[j][i];
				}

				// Rows after pos are read from i+1, which closes the gap; with Rows=4 and pos=1,
				// old rows 2 and 3 become rows 1 and 2.
				for(i=pos;i<this.Rows-1;i++)
				{
					for(j=0;j<this.Cols;j++)
					{
						m[j][i] = this._m[j][i+1];
					}
				}
				return (new MatrixI(m));
			}
		}

		public MatrixI ExchangeRows(int r1,int r2)
		{
			if(r1<0 || r1>=this.Rows || r2<0 || r2>=this.Rows)
			{
				throw new MyMathException("Error at ExchangeRows(int r1, int r2) : out of bound range");
			}
			else
			{
                // Works on a deep copy, and equal indices return that copy unswapped. The swap
                // walks every column and exchanges the two row slots.
                MatrixI T = new MatrixI(this);
				if(r1==r2) return T;

                int i, temp;
				for(i=0;i<this.Cols;i++)
				{
					temp = T._m[i][r1];
					T._m[i][r1] = T._m[i][r2];
					T._m[i][r2] = temp;
				}
				return T;
			}
		}

		public MatrixI ExchangeCols(int c1,int c2)
		{
			if(c1<0 || c1>=this.Cols || c2<0 || c2>=this.Cols)
			{
				throw new MyMathException("Error at RemoveCols(int c1, int c2) : out of bound range");
			}
			else
			{
                // Exchanges entries between the two column vectors of the copy, one row at a time.
                MatrixI T = new MatrixI(this);
				if(c1==c2) return T;

                int i, temp;
				for(i=0;i<this.Rows;i++)
				{
					temp = T._m[c1][i];
					T._m[c1][i] = T._m[c2][i];
					T._m[c2][i] = temp;
				}

				return T;
			}
		}

		/// <summary>
		/// Builds one inner array per original row. The int[][] constructor turns each inner array
		/// into a column, so the result is the transpose; a 2x3 matrix yields a 3x2 one.
		/// </summary>
		public MatrixI Transfer()
		{
			Int32[][] m = new Int32[this.Rows][];

            int i, j;
			for(i=0;i<this.Rows;i++)
			{
				m[i] = new Int32[this.Cols];
			}

			for(i=0;i<this.Rows;i++)
			{
				for(j=0;j<this.Cols;j++)
				{
					m[i][j] = this._m[j][i];
				}
			}

			return(new MatrixI(m));
		}

		public MatrixI InsertColumn(VectorI p,int pos)
		{
			if(p.Length!=this.Rows || pos<0 || pos>this.Cols)
			{
				throw new MyMathException("Error at AppendColumn(VectorI p, int pos) : p.Length!=this.Rows || pos<0 || pos>this.Cols");
			}
			else
			{
                int i, j;
				// pos may equal Cols, which places p last. Columns from pos onward shift right by
				// one and are read from j-1.
				VectorI [] m = new VectorI[this.Cols+1];

				for(i=0;i<this.Cols+1;i++)
				{
					m[i] = new VectorI(this.Rows);
               	}
				for(j=0;j<pos;j++)
				{
					for(i=0;i<this.Rows;i++)
						m[j][i] = this._m[j][i];
				}

				for(i=0;i<this.Rows;i++)
					m[pos][i] = p[i];

				for(j=pos+1;j<this.Cols+1;j++)
				{
					for(i=0;i<this.Rows;i++)
					{
						m[j][i] = this._m[j-1][i];
					}

				}

				return(new MatrixI(m));
			}
		}

		public MatrixI RemoveColumn(int pos)
		{
			if(pos<0 || pos>=this.Cols)
			{
				throw new MyMathException("Error at RemoveColumn(int pos) : pos<0 || pos>=this.Cols");
			}
			else
			{
                int i, j;
				// Builds Cols-1 new columns, and those after pos are read from i+1. Removing the
				// only column leaves an empty array, on which Rows can no longer be read.
				VectorI [] m = new VectorI[this.Cols-1];
				
				for(i=0;i<this.Cols-1;i++)
				{
					m[i] = new VectorI(this.Rows);
				}

				for(i=0;i<pos;i++)
				{
					for(j=0;j<this.Rows;j++)
						m[i][j] = this._m[i][j];
				}
				for(i=pos;i<this.Cols-1;i++)
				{
					for(j=0;j<this.Rows;j++)
					m[i][j] = this._m[i+1][j];
				}

				return(new MatrixI(m));
			}
		}

		/// <summary>
		/// Rows are separated by '\n' and entries by ','. Text before the first digit or '-' and
		/// after the last digit is skipped. Between them only digits, '.', '-', '\n' and ',' are
		/// kept, so spaces, brackets and '\r' vanish.
		/// </summary>
		public MatrixI(String m)
		{
			StringBuilder sb = new StringBuilder();

			int begin=0,end=0;
            int i;
			for(i=0;i<m.Length;i++)
			{
				if((m[i]>='0' && m[i]<='9') || m[i]=='-')
				{
					begin=i;break;
				}
			}
			for(i=m.Length-1;i>0;i--)
			{
				if(m[i]>='0' && m[i]<='9')
				{
					end=i;break;
				}
			}
			
			for(i=begin;i<end+1;i++)
			{
				if((m[i]>='0' && m[i]<='9') || m[i]=='.' || m[i]=='-' || m[i]=='\n' || m[i]==',')
				{
					sb.Append(m[i]);
				}
			}

			// Each line becomes one row, and each field goes through Convert.ToInt32, which throws
			// FormatException on a field that is not an integer, including an empty one.
			String [] s = sb.ToString().Split(new char[]{'\n'});
			Int32[][] I = new Int32[s.Length][];
			for(int j=0;j<s.Length;j++)
			{
				String [] s3 = s[j].Split(new char[]{','});
				I[j] = new Int32[s3.Length];
				for(i=0;i<s3.Length;i++)
				{
					
					I[j][i] = Convert.ToInt32(s3[i]);

				}
			}
			
			// The width of the first row sets Cols, and the values are regrouped into columns, so
			// "1,2\n3,4" gives column 0 = {1,3}.
			this._m = new VectorI [I[0].Length];
			for(i=0;i<I[0].Length;i++)
			{
				Int32[] v = new Int32[s.Length];
				for(int j=0;j<v.Length;j++)
					v[j]=I[j][i];
				this[i] = new VectorI(v);
			}
			
		}

		/// <summary>
		/// Deep copy: new column vectors with every entry copied, so the copy and p share no
		/// storage. Most operators below start from this copy.
		/// </summary>
		public MatrixI(MatrixI p)
		{
			this._m = new VectorI[p.Cols];
            int i;
			for(i=0;i<p.Cols;i++)
			{
				this._m[i] = new VectorI(p.Rows);
			}
			for(i=0;i<p.Cols;i++)
			{
                for (int j = 0; j < p.Rows; j++)
                {
                    this._m[i][j] = p._m[i][j];
                }
			}
		}


		// Properties
		public VectorI this [int i]
		{
			get
			{
				return(_m[i]);
			}

			set
			{
				_m[i] = value;
			}
		}

		/// <summary>
		/// Gives [row, col] order: j picks the column vector and i picks the entry inside it.
		/// </summary>
		public int this [int i,int j]
		{
			get
			{
				return(_m[j][i]);
			}

			set
			{
				_m[j][i] = value;
			}
		}

		public int Cols
		{
			get
			{
				return(_m.Length);
			}
		}

		/// <summary>
		/// Taken from column 0, so it throws on a matrix with no columns.
		/// </summary>
		public int Rows
		{
			get
			{
				return(_m[0].Length);
			}
		}

		/// <summary>
		/// Writes one text line per row, with entries joined by ',' and every line ending in
		/// "\r\n", the last one included. The string constructor reads this back because it stops
		/// at the last digit.
		/// </summary>
		public override string  ToString()
		{
			String all = "";
            int i;
			for(i=0;i<this.Rows;i++)
			{
                for (int j = 0; j < this.Cols-1; j++)
                {
                    all = all + this._m[j][i].ToString()+",";
                }

                all = all + this._m[this.Cols-1][i] + "\r\n";
			}
			return(all);
		}

		// Operator Overload
		public static MatrixI operator * (int k,MatrixI m)
		{
			// Scales a copy and leaves the argument unchanged; the (MatrixI, int) overload
			// forwards here.
			MatrixI M = new MatrixI(m);
            for (int i = 0; i < M.Cols; i++)
			{
				for(int j=0;j<M.Rows;j++)
				{
					M._m[i][j] = k*M._m[i][j];
				}
			}
			return M;
		}

		public static MatrixI operator * (MatrixI m,int k)
		{
			return k*m;
		}

		public static MatrixI operator + (MatrixI m1,MatrixI m2)
		{
			// Sizes must match exactly, and the sum is built on a copy of m1.
			if(m1.Rows!=m2.Rows || m1.Cols!=m2.Cols)
			{
				throw new MyMathException("Error at \"operator + (MatrixI m1, MatrixI m2)\" : sizes of two MatrixDes are not the same");
			}

			MatrixI M = new MatrixI(m1);
            for (int i = 0; i < m1.Rows; i++)
			{
				for(int j=0;j<m1.Cols;j++)
					M[i,j] = M[i,j] + m2[i,j];
			}
			return M;
		}

		/// <summary>
		/// Computes A·b: c[i] is the dot product of row i with b, summed into a zero-initialised
		/// vector of length Rows. For example, [[1,2],[3,4]]·(1,1) = (3,7).
		/// </summary>
		public VectorI RightMultiplyByColumn(VectorI b)
		{
			if(this.Cols!=b.Length)
				throw new MyMathException("Error at \"RightMultiplyByColumn(VectorI b)\" : this.Cols!=b.Length");

			VectorI c = new VectorI(this.Rows);

            for (int i = 0; i < this.Rows; i++)
			{
				for(int j=0;j<this.Cols;j++)
				{
					c[i] = c[i]+this[i,j]*b[j];
				}
			}
			return c;
		}

		/// <summary>
		/// Computes r·A: c[i] sums r[j]*A[j,i] down column i. For example, (1,1)·[[1,2],[3,4]] =
		/// (4,6).
		/// </summary>
		public VectorI LeftMultiplyByRow(VectorI r)
		{
			if(this.Rows!=r.Length)
				throw new MyMathException("Error at \"LeftMultiplyByRow(VectorI r)\" : this.Rows!=r.Length");

			VectorI c = new VectorI(this.Cols);

			for(int i=0;i<this.Cols;i++)
			{
				for(int j=0;j<this.Rows;j++)
				{
					c[i] = c[i]+r[j]*this[j,i];
				}
			}
			return c;
		}

		public static MatrixI operator - (MatrixI m)
		{
			// Negation, like subtraction below, works on a copy and leaves its operands unchanged.
			MatrixI M = new MatrixI(m);
			for(int i=0;i<m.Rows;i++)
			{
				for(int j=0;j<m.Cols;j++)
				{
					M[i,j]=-M[i,j];
				}
			}
			return M;
		}

		public static MatrixI operator - (MatrixI m1,MatrixI m2)
		{
			if(m1.Rows!=m2.Rows || m1.Cols!=m2.Cols)
			{
				throw new MyMathException("Error at \"operator - (MatrixI m1, MatrixI m2)\" : sizes of two MatrixDes are not the same");
			}
			MatrixI M = new MatrixI(m1);

			for(int i=0;i<m1.Rows;i++)
			{
				for(int j=0;j<m1.Cols;j++)
					M[i,j] = M[i,j] - m2[i,j];
			}
			return M;
		}
	}
}
