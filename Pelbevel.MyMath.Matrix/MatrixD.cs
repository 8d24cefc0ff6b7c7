/*
 * Dense matrix of doubles stored column by column: the private array holds one VectorD per column.
 * The single-index indexer therefore yields a column, while the two-index indexer maps (row,
 * column) onto that layout. Every reshaping method (appending, inserting, removing, fetching,
 * exchanging, transposing) builds new column vectors, copies entries into them and returns a new
 * matrix, leaving the receiver unchanged. The arithmetic operators likewise start from a copy or
 * from a zero-filled result. Text conversion pairs ToString with the string constructor, which
 * reads comma-separated rows separated by newlines, and size mismatches are reported with
 * MyMathException.
 */
namespace Pelbevel.MyMath.Matrix
{
    public class MatrixD
    {
        /// <summary>
        /// One VectorD per column. Rows is read from element 0, so an instance needs at least one
        /// column for Rows to work.
        /// </summary>
        private VectorD[] _m;
        
        /// <summary>
        /// Checks that each pair of neighbouring vectors has equal length, which makes all lengths
        /// equal. It then stores the caller's VectorD objects themselves as columns, so later
        /// writes through those vectors show up in this matrix.
        /// </summary>
        public MatrixD(VectorD [] p)
        {
            for(int i=0; i<p.Length-1; i++)
            {
                if(p[i].Length != p[i+1].Length)
                {
                    throw new MyMathException("Error at \"MatrixD(VectorD [] p)\" : p[i].Length is not the same");
                }
            }

            _m=new VectorD[p.Length];
            for(int i=0; i<p.Length; i++)
            {
                _m[i] = p[i];
            }
        }

        /// <summary>
        /// Arguments are (rows, columns) but storage is by column: (2, 3) makes three columns of
        /// two entries each, all zero because new double arrays start at 0.
        /// </summary>
        public MatrixD(int row, int col)
        {
            _m=new VectorD[col];
            for(int i=0; i<col; i++)
            {
                double [] p=new double[row];
                _m[i]=new VectorD(p);
            }
        }

        /// <summary>
        /// Each inner array becomes one column, copied through the VectorD array constructor.
        /// Lengths are not compared here, unlike the VectorD[] constructor. This is the opposite
        /// reading from the string constructor, where each line is a row.
        /// </summary>
        public MatrixD(double [][] p)
        {
            _m=new VectorD[p.Length];
            for(int i=0; i<p.Length; i++)
            {
                _m[i]=new VectorD(p[i]);
            }
        }

        /// <summary>
        /// Copies every existing column into new vectors and adds p as column index Cols, so a 3x2
        /// matrix becomes 3x3 while the receiver keeps its old columns.
        /// </summary>
        public MatrixD AppendColumn(VectorD p)
        {
            if(p.Length != Rows)
            {
                throw new MyMathException("Error at AppendColumn(VectorD p) : p.Length!=this.Rows");
            }

            VectorD [] v=new VectorD[Cols+1];
            for(int i=0; i<Cols+1; i++)
            {
                v[i]=new VectorD(Rows);
            }

            for(int j=0; j<Cols; j++)
            {
                for(int i=0; i<Rows; i++)
                {
                    // this[j] is column j here, so this[j][i] is the entry at row i, column j.
                    v[j][i]=this[j][i];
                }
            }
            for(int i=0; i<p.Length; i++)
            {
                v[Cols][i]=p[i];
            }

            return new MatrixD(v);
        }

        /// <summary>
        /// Places all of p's columns after the receiver's: a 2x3 matrix with a 2x1 one gives 2x4,
        /// and p's column 0 lands at index Cols.
        /// </summary>
        public MatrixD AppendColumns(MatrixD p)
        {
            if(p.Rows != Rows)
            {
                throw new MyMathException("Error at AppendColumns(Matrix p) : p.Rows!=this.Rows");
            }

            VectorD [] v=new VectorD[Cols+p.Cols];
            for(int i=0; i<v.Length; i++)
            {
                v[i]=new VectorD(Rows);
            }
            
            for(int j=0; j<Cols; j++)
            {
                for(int i=0; i<Rows; i++)
                {
                    v[j][i]=this[j][i];
                }
            }
            for(int j=0; j<p.Cols; j++)
            {
                for(int i=0; i<p.Rows; i++)
                {
                    v[Cols+j][i]=p[j][i];
                }
            }

            return new MatrixD(v);
        }

        /// <summary>
        /// Copies columns start through start+length-1 into a Rows x length matrix. Start and
        /// length are not range-checked, so a window past Cols surfaces as an
        /// IndexOutOfRangeException from the column array.
        /// </summary>
        public MatrixD FetchColumns(int start, int length)
        {
            MatrixD m=new MatrixD(this.Rows, length);
            for(int i=0; i<this.Rows; i++)
            {
                for(int j=0; j<length; j++)
                {
                    m[i,j]=this[i, j+start];
                }
            }
            return m;
        }
        
        /// <summary>
        /// Copies rows start through start+length-1 across all columns. A row index past Rows
        /// surfaces as the IndexOutOfRangeException thrown by the VectorD indexer.
        /// </summary>
        public MatrixD FetchRows(int start, int length)
        {
            MatrixD m=new MatrixD(length, Cols);
            for(int i=0; i<length; i++)
            {
                for(int j=0; j<Cols; j++)
                {
                    m[i,j]=this[i+start, j];
                }
            }
            return m;
        }

        /// <summary>
        /// Rows are spread across columns, so appending a row means lengthening each column by one
        /// and writing p[j] at index Rows of column j.
        /// </summary>
        public MatrixD AppendRow(VectorD p)
        {
            if(p.Length != Cols)
            {
                throw new MyMathException("Error at AppendRow(VectorD p) : p.Length!=this.Cols");
            }

            VectorD [] v=new VectorD[Cols];
            for(int i=0; i<Cols; i++)
            {
                v[i]=new VectorD(Rows+1);
            }

            for(int i=0; i<Rows; i++)
            {
                for(int j=0; j<Cols; j++)
                {
                    v[j][i]=this[j][i];
                }
            }
            for(int j=0; j<p.Length; j++)
            {
                v[j][Rows]=p[j];
            }

            return new MatrixD(v);
        }

        /// <summary>
        /// Each new column has Rows+p.Rows entries: the receiver's rows fill indices 0..Rows-1 and
        /// p's rows follow from index Rows.
        /// </summary>
        public MatrixD AppendRows(MatrixD p)
        {
            if(p.Cols != Cols)
            {
                throw new MyMathException("Error at AppendRows(MatrixD p) : p.Cols!=this.Cols");
            }

            VectorD [] v=new VectorD[Cols];
            for(int i=0; i<Cols; i++)
            {
                v[i]=new VectorD(Rows+p.Rows);
            }
            
            for(int i=0; i<Rows; i++)
            {
                for(int j=0; j<Cols; j++)
                {
                    v[j][i]=this[j][i];
                }
            }
            for(int i=0; i<p.Rows; i++)
            {
                for(int j=0; j<p.Cols; j++)
                {
                    v[j][Rows+i]=p[j][i];
                }
            }

            return new MatrixD(v);
        }

        /// <summary>
        /// pos may equal Rows, which appends. With Rows=3 and pos=1, row 0 is copied, p fills row
        /// 1, and old rows 1 and 2 move to rows 2 and 3.
        /// </summary>
        public MatrixD InsertRow(VectorD p, int pos)
        {
            if(p.Length != Cols || pos<0 || pos>Rows)
            {
                throw new MyMathException("Error at InsertRow(VectorD p, int pos) : p.Length!=this.Cols || pos<0 || pos>this.Rows");
            }

            VectorD [] v=new VectorD[Cols];
            for(int i=0; i<Cols; i++)
            {
                v[i]=new VectorD(Rows+1);
            }

            for(int i=0; i<pos; i++)
            {
                for(int j=0; j<Cols; j++)
                {
                    v[j][i]=this[j][i];
                }
            }
            for(int j=0; j<p.Length; j++)
            {
                v[j][pos]=p[j];
            }
            for(int i=pos+1; i<Rows+1; i++)
            {
                for(int j=0; j<Cols; j++)
                {
                    // Rows after the insertion point read from one row earlier in the source,
                    // hence i-1.
                    v[j][i]=this[j][i-1];
                }
            }

            return new MatrixD(v);
        }

        /// <summary>
        /// Rows after pos shift up by one. Removing the only row leaves columns of length zero.
        /// </summary>
        public MatrixD RemoveRow(int pos)
        {
            if(pos<0 || pos>=Rows)
            {
                throw new MyMathException("Error at RemoveRow(int pos) : pos<0 || pos>=this.Rows");
            }

            VectorD [] v=new VectorD[Cols];
            for(int i=0; i<Cols; i++)
            {
                v[i]=new VectorD(Rows-1);
            }

            for(int i=0; i<pos; i++)
            {
                for(int j=0; j<Cols; j++)
                {
                    v[j][i]=this[j][i];
                }
            }
            for(int i=pos; i<Rows-1; i++)
            {
                for(int j=0; j<Cols; j++)
                {
                    v[j][i]=this[j][i+1];
                }
            }

            return new MatrixD(v);
        }

        /// <summary>
        /// Works on a deep copy, and when r1 equals r2 that copy is returned unchanged. Rows are
        /// swapped entry by entry in each column because a row has no vector of its own.
        /// </summary>
        public MatrixD ExchangeRows(int r1, int r2)
        {
            if(r1<0 || r1>=Rows || r2<0 || r2>=Rows)
            {
                throw new MyMathException("Error at ExchangeRows(int r1, int r2) : out of bound range");
            }

            MatrixD m=new MatrixD(this);

            if(r1!=r2)
            {
                for(int i=0; i<Cols; i++)
                {
                    double tmp=m._m[i][r1];
                    m._m[i][r1]=m._m[i][r2];
                    m._m[i][r2]=tmp;
                }
            }

            return m;
        }
        
        /// <summary>
        /// Same pattern as ExchangeRows, but here each column is one VectorD, so the swap walks the
        /// Rows entries of columns c1 and c2.
        /// </summary>
        public MatrixD ExchangeCols(int c1, int c2)
        {
            if(c1<0 || c1>=Cols || c2<0 || c2>=Cols)
            {
                throw new MyMathException("Error at RemoveCols(int c1, int c2) : out of bound range");
            }

            MatrixD m=new MatrixD(this);

            if(c1!=c2)
            {
                for(int i=0; i<Rows; i++)
                {
                    double tmp=m._m[c1][i];
                    m._m[c1][i]=m._m[c2][i];
                    m._m[c2][i]=tmp;
                }
            }

            return m;
        }

        /// <summary>
        /// Returns the transpose: new column i receives row i of this matrix. A 2x3 matrix
        /// therefore yields a 3x2 one whose entry (r, c) equals this matrix's entry (c, r).
        /// </summary>
        public MatrixD Transfer()
        {
            VectorD [] v = new VectorD[Rows];
            for(int i=0; i<Rows; i++)
            {
                v[i]=new VectorD(Cols);
            }
            for(int i=0; i<Rows; i++)
            {
                for(int j=0; j<Cols; j++)
                {
                    v[i][j]=this._m[j][i];
                }
            }

            return new MatrixD(v);
        }
        
        /// <summary>
        /// pos may equal Cols, which appends. Columns from pos onward move one place right, reading
        /// from index j-1 of the source.
        /// </summary>
        public MatrixD InsertColumn(VectorD p, int pos)
        {
            if(p.Length != Rows || pos<0 || pos>Cols)
            {
                throw new MyMathException("Error at AppendColumn(VectorD p, int pos) : p.Length!=this.Rows || pos<0 || pos>this.Cols");
            }

            VectorD [] v=new VectorD[Cols+1];
            for(int i=0; i<Cols+1; i++)
            {
                v[i]=new VectorD(Rows);
            }

            for(int j=0; j<pos; j++)
            {
                for(int i=0; i<Rows; i++)
                {
                    v[j][i]=this[j][i];
                }
            }
            for(int i=0; i<Rows; i++)
            {
                v[pos][i]=p[i];
            }
            for(int j=pos+1; j<Cols+1; j++)
            {
                for(int i=0; i<Rows; i++)
                {
                    v[j][i]=this[j-1][i];
                }
            }

            return new MatrixD(v);
        }

        /// <summary>
        /// Columns after pos shift left by one, and the result has Cols-1 columns.
        /// </summary>
        public MatrixD RemoveColumn(int pos)
        {
            if(pos<0 || pos>=Cols)
            {
                throw new MyMathException("Error at RemoveColumn(int pos) : pos<0 || pos>=this.Cols");
            }

            VectorD [] v=new VectorD[Cols-1];
            for(int i=0; i<Cols-1; i++)
            {
                v[i]=new VectorD(Rows);
            }

            for(int j=0; j<pos; j++)
            {
                for(int i=0; i<Rows; i++)
                {
                    v[j][i]=this._m[j][i];
                }
            }
            for(int j=pos; j<Cols-1; j++)
            {
                for(int i=0; i<Rows; i++)
                {
                    v[j][i]=this._m[j+1][i];
                }
            }

            return new MatrixD(v);
        }

        /// <summary>
        /// The first two scans trim everything before the first digit, '-' or 'N' and after the
        /// last digit or 'N', so a leading or trailing "NaN" is kept. The third scan then drops any
        /// character other than digits, '.', 'E', '-', '\n', ',', 'N' and 'a', which removes
        /// spaces, '\r', brackets and '+'. As a result, "1E+20" becomes "1E20", which still parses.
        /// </summary>
        public MatrixD(string m)
        {
            System.Text.StringBuilder sb=new System.Text.StringBuilder();
            int start=0, end=0;
            for(int i=0; i<m.Length; i++)
            {
                if((m[i]>='0' && m[i]<='9') || m[i]=='-' || m[i]=='N')
                {
                    start=i; 
                    break;
                }
            }
            for(int i=m.Length-1; i>0; i--)
            {
                if((m[i]>='0' && m[i]<='9') || m[i]=='N')
                {
                    end=i;
                    break;
                }            
            }
            for(int i=start; i<end+1; i++)
            {
                if((m[i]>='0' && m[i]<='9') || m[i]=='.' || m[i]=='E' || m[i]=='-' || m[i]=='\n' || m[i]==','  || m[i]=='N' || m[i]=='a')
                {
                    sb.Append(m[i]);
                }
            }
            
            // For ToString output "1,2\r\n3,4\r\n" this yields "1,2\n3,4": the final "\r\n" lies
            // past end and the inner '\r' is filtered out, giving two rows.
            string s=sb.ToString();

            string [] r=s.Split('\n');

            double [][] v=new double[r.Length][];

            for(int i=0; i<r.Length; i++)
            {
                string ss=r[i];
                string [] vv=ss.Split(',');
                v[i]=new double[vv.Length];
                for(int j=0; j<vv.Length; j++)
                {
                    // "NaN" is matched as text before numeric parsing. Other values are read with
                    // the invariant culture, so '.' is the decimal mark.
                    if(vv[j]=="NaN")
                    {
                        v[i][j]=double.NaN;
                    }
                    else
                    {
                        v[i][j]=System.Convert.ToDouble(vv[j], System.Globalization.CultureInfo.InvariantCulture);
                    }
                }
            }
            
            // The first line fixes the column count, and rows are transposed into column storage.
            // A later row with fewer values throws IndexOutOfRangeException, while extra values
            // are ignored.
            this._m=new VectorD[v[0].Length];

            for(int j=0; j<v[0].Length; j++)
            {
                double [] vv=new double[r.Length];
                for(int i=0; i<vv.Length; i++)
                {
                    vv[i]=v[i][j];
                }
                this._m[j]=new VectorD(vv);
            }
        }

        /// <summary>
        /// Deep copy: new column vectors with each entry copied, so the copy and p can be changed
        /// independently; the operators below rely on this.
        /// </summary>
        public MatrixD(MatrixD p)
        {
            this._m=new VectorD[p.Cols];
            for(int i=0; i<p.Cols; i++)
            {
                this._m[i]=new VectorD(p.Rows);
            }

            for(int j=0; j<p.Cols; j++)
            {
                for(int i=0; i<p.Rows; i++)
                {
                    this._m[j][i]=p._m[j][i];
                }
            }
        }

        /// <summary>
        /// The getter returns the stored column object itself, so writing into it changes this
        /// matrix. The setter replaces column i with the given vector.
        /// </summary>
        public VectorD this[int i]
        {
            get
            {
                return this._m[i];
            }
            set
            {
                this._m[i]=value;
            }
        }

        /// <summary>
        /// Entry at row i, column j, mapped onto column-first storage as _m[j][i].
        /// </summary>
        public double this[int i, int j]
        {
            get
            {
                return this._m[j][i];
            }
            set
            {
                this._m[j][i]=value;
            }
        }
        
        public int Cols
        {
            get
            {
                return this._m.Length;
            }
        }

        /// <summary>
        /// Taken from column 0, so it assumes every column has the same length.
        /// </summary>
        public int Rows
        {
            get
            {
                return this._m[0].Length;
            }
        }

        /// <summary>
        /// Each row is written as comma-separated values ending in "\r\n". Values are written with
        /// '.' decimals in every culture, as the constructor that takes a string reads them.
        /// </summary>
        public override string ToString()
        {
            string str="";
            for(int i=0; i<this.Rows; i++)
            {
                for(int j=0; j<this.Cols-1; j++)
                {
                    if(double.IsNaN(this._m[j][i]))
                    {

                        str+="NaN,";
                    }
                    else
                    {
                        str+=this._m[j][i].ToString(System.Globalization.CultureInfo.InvariantCulture)+",";
                    }
                }
                // The last column is written after the inner loop so each line ends with "\r\n"
                // instead of a comma.
                if(double.IsNaN(this._m[this.Cols-1][i]))
                {
                    str+="NaN\r\n";
                }
                else
                {
                    str+=this._m[this.Cols-1][i].ToString(System.Globalization.CultureInfo.InvariantCulture)+"\r\n";
                }
            }

            return str;
        }

        /// <summary>
        /// Scales a deep copy, leaving m unchanged. m*k forwards here, so both orders give the same
        /// result.
        /// </summary>
        public static MatrixD operator *(double k, MatrixD m)
        {
            MatrixD mm=new MatrixD(m);
            for(int i=0; i<mm.Cols; i++)
            {
                for(int j=0; j<mm.Rows; j++)
                {
                    mm._m[i][j]=k*mm._m[i][j];
                }
            }
            return mm;
        }

        public static MatrixD operator *(MatrixD m, double k)
        {
            return k*m;
        }

        /// <summary>
        /// Element-wise sum on a copy of m1; both operands must have identical shape.
        /// </summary>
        public static MatrixD operator +(MatrixD m1, MatrixD m2)
        {
            if(m1.Rows!=m2.Rows || m1.Cols!=m2.Cols)
            {
                throw new MyMathException("Error at \"operator + (MatrixD m1, MatrixD m2)\" : sizes of two MatrixDes are not the same");
            }

            MatrixD mm=new MatrixD(m1);
            for(int i=0; i<m1.Rows; i++)
            {
                for(int j=0; j<m1.Cols; j++)
                {
                    mm[i,j]+=m2[i,j];
                }
            }
            return mm;
        }

        /// <summary>
        /// Computes A·b: p starts at zero and p[i] accumulates row i of this matrix times b. For
        /// example, [[1,2],[3,4]]·[5,6] = [17,39].
        /// </summary>
        public VectorD RightMultiplyByColumn(VectorD b)
        {
            if(Cols!=b.Length)
            {
                throw new MyMathException("Error at \"RightMultiplyByColumn(VectorD b)\" : this.Cols!=b.Length");
            }
            VectorD p=new VectorD(Rows);
            for(int i=0; i<Rows; i++)
            {
                for(int j=0; j<Cols; j++)
                {
                    p[i]+=this[i,j]*b[j];
                }
            }

            return p;
        }

        /// <summary>
        /// Computes r·A, where entry i is r dotted with column i. For example, [5,6]·[[1,2],[3,4]]
        /// = [23,34].
        /// </summary>
        public VectorD LeftMultiplyByRow(VectorD r)
        {
            if(Rows!=r.Length)
            {
                throw new MyMathException("Error at \"LeftMultiplyByRow(VectorD r)\" : this.Rows!=r.Length");
            }
            VectorD p=new VectorD(Cols);
            for(int i=0; i<Cols; i++)
            {
                for(int j=0; j<Rows; j++)
                {
                    p[i]+=r[j]*this[j,i];
                }
            }

            return p;
        }

        /// <summary>
        /// Matrix product A·B. Example: [[1,2],[3,4]]·[[5,6],[7,8]] = [[19,22],[43,50]].
        /// </summary>
        public static MatrixD operator *(MatrixD A, MatrixD B)
        {
            if(A.Cols!=B.Rows)
            {
                throw new MyMathException("Error at \"operator * (MatrixD A, MatrixD B)\" : A.Cols!=B.Rows");
            }
            // The result is A.Rows x B.Cols and starts at zero, so the innermost loop can
            // accumulate with +=. Entry (i,k) sums A[i,j]*B[j,k] over j.
            MatrixD m=new MatrixD(A.Rows, B.Cols);
            for(int i=0; i<A.Rows; i++)
            {
                for(int k=0; k<B.Cols; k++)
                {
                    for(int j=0; j<A.Cols; j++)
                    {
                        m[i,k]+=A[i,j]*B[j,k];
                    }
                }
            }
            return m;
        }

        /// <summary>
        /// Negates each entry of a copy, leaving m unchanged.
        /// </summary>
        public static MatrixD operator -(MatrixD m)
        {
            MatrixD mm=new MatrixD(m);
            for(int i=0; i<m.Rows; i++)
            {
                for(int j=0; j<m.Cols; j++)
                {
                    mm[i,j]=-mm[i,j];
                }
            }
            return mm;
        }

        /// <summary>
        /// Element-wise m1 minus m2 on a copy of m1; the shapes must match.
        /// </summary>
        public static MatrixD operator -(MatrixD m1, MatrixD m2)
        {
            if(m1.Rows!=m2.Rows || m1.Cols!=m2.Cols)
            {
                throw new MyMathException("Error at \"operator - (MatrixD m1, MatrixD m2)\" : sizes of two MatrixDes are not the same");
            }

            MatrixD mm=new MatrixD(m1);
            for(int i=0; i<m1.Rows; i++)
            {
                for(int j=0; j<m1.Cols; j++)
                {
                    mm[i,j]-=m2[i,j];
                }
            }
            return mm;
        }
    }
}
