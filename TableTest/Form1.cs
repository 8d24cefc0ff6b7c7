/*
 * Builds a one-column, three-row layout specification at construction, places three buttons in it
 * with different alignments, and gives the specification to an ALM engine that the form then
 * reports as its layout engine. The rows are chained through Next and InsertAfter, and the calls
 * that tie their heights come after every row and area exists.
 */
using System.ComponentModel;
using System.Windows.Forms;
using ALM;

namespace TableTest
{
    /// <summary>
    ///   Summary description for Form1.
    /// </summary>
    public class Form1 : Form
    {
        /// <summary>
        ///   Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        ///   Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose, and only if
            // InitializeComponent created the container.
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        ///   Required method for Designer support - do not modify
        ///   the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "Form1";
        }
        #endregion

        /// <summary>
        /// Created with the form, so the LayoutEngine property can return this one instance; its
        /// LayoutSpec is assigned at the end of the constructor.
        /// </summary>
        private ALM.ALMEngine le = new ALM.ALMEngine();

        public Form1()
        {

            this.InitializeComponent();

            LayoutSpec spec = new LayoutSpec();

            // The single column spans from the spec's left edge to its right edge.
            Column col1 = spec.AddColumn( spec.Left, spec.Right );

            // row1 is fixed at the top and row2 at the bottom; each leaves its other boundary
            // null, and Next links the two.
            Row row1 = spec.AddRow( spec.Top, null );
            Row row2 = spec.AddRow( null, spec.Bottom );
            row1.Next = row2;

            Row row3 = spec.AddRow();
            // row3 is added with no boundaries and placed after row1 in the chain.
            row3.InsertAfter( row1 );

            Control control;

            control = new System.Windows.Forms.Button();
            control.Text = "A1";
            // Each button becomes a child of the form before AddArea binds it to a row and column.
            this.Controls.Add( control );
            Area ar;
            ar = spec.AddArea( row1, col1, control );

            ar.HAlignment = ALM.HorizontalAlignment.LEFT;
            ar.VAlignment = ALM.VerticalAlignment.TOP;

            control = new System.Windows.Forms.Button();
            control.Text = "A2";
            this.Controls.Add( control );
            ar = spec.AddArea( row3, col1, control );
            ar.HAlignment = ALM.HorizontalAlignment.RIGHT;
            ar.VAlignment = ALM.VerticalAlignment.BOTTOM;

            control = new System.Windows.Forms.Button();
            control.Text = "A3";
            this.Controls.Add( control );
            ar = spec.AddArea( row2, col1, control );

            ar.HAlignment = ALM.HorizontalAlignment.CENTER;
            ar.VAlignment = ALM.VerticalAlignment.CENTER;

            // Tying both rows to row1 makes all three rows share one height.
            row3.HasSameHeightAs( row1 );
            row2.HasSameHeightAs( row1 );

            // Assigned only after every row, area and constraint has been added.
            le.LayoutSpec = spec;
        }

        /// <summary>
        ///   Gets the layout engine that arranges this form's controls.
        /// </summary>
        public override System.Windows.Forms.Layout.LayoutEngine LayoutEngine
        {
            // WinForms reads this property when laying out the form, so overriding it routes
            // layout through the ALM engine.
            get { return ( le ); }
        }

    }
}
