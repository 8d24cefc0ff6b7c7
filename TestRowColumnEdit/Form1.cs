/*
 * Sets up a form whose layout is computed by an ALMEngine instead of the default Windows Forms
 * engine. The constructor builds a LayoutSpec of chained columns and rows, puts five buttons into
 * areas of that grid with chosen alignments, and makes every row as tall as the top one. The spec
 * is then given to the engine, a layout pass is forced, and the engine's Edit mode is started.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using ALM;

namespace TestRowColumnEdit {
    /// <summary>
    /// Summary description for Form1.
    /// </summary>
    public class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Initialized with the field, so the LayoutEngine override never returns null, even while
        /// InitializeComponent runs.
        /// </summary>
        private ALMEngine le = new ALMEngine();
        /// <summary>
        /// Windows Forms asks this property for the engine that places child controls, so returning
        /// le sends every layout pass of the form through the ALM engine.
        /// </summary>
        public override System.Windows.Forms.Layout.LayoutEngine LayoutEngine {
            get { return le; }
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public Form1()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            ALM.LayoutSpec spec = new LayoutSpec();
            // Only the leftmost column is tied to the spec's left edge; the other columns get
            // their place from the InsertAfter chain below.
            ALM.Column colLeft = spec.AddColumn(spec.Left, null);
            ALM.Column Col1 = spec.AddColumn();
            ALM.Column Col2 = spec.AddColumn();
            ALM.Column Col3 = spec.AddColumn();
            Col1.InsertAfter(colLeft);
            Col2.InsertAfter(Col1);
            Col3.InsertAfter(Col2);
            ALM.Row rowTop = spec.AddRow(spec.Top, null);
            ALM.Row rowBot = spec.AddRow(null, spec.Bottom);
            // The calls from here chain the rows as rowTop, row1, row2, row3, rowBot, with rowTop
            // tied to the top edge and rowBot to the bottom edge.
            rowTop.Next = rowBot;
            ALM.Row row1 = spec.AddRow();
            ALM.Row row2 = spec.AddRow();
            ALM.Row row3 = spec.AddRow();
            row1.InsertAfter(rowTop);
            row2.InsertAfter(row1);
            row3.InsertAfter(row2);

            System.Windows.Forms.Button b1 = new System.Windows.Forms.Button();
            b1.Text = "A1";
            // Each button joins Controls before it gets its area, so the form owns every control
            // that the spec places.
            this.Controls.Add(b1);
            ALM.Area a1 = spec.AddArea(rowTop, colLeft, b1);
            a1.HAlignment = ALM.HorizontalAlignment.LEFT;
            a1.VAlignment = ALM.VerticalAlignment.TOP;
            System.Windows.Forms.Button b2 = new System.Windows.Forms.Button();
            b2.Text = "A2";
            this.Controls.Add(b2);
            ALM.Area a2 = spec.AddArea(row1, colLeft, b2);
            a2.HAlignment = ALM.HorizontalAlignment.RIGHT;
            a2.VAlignment = ALM.VerticalAlignment.BOTTOM;
            System.Windows.Forms.Button b3 = new System.Windows.Forms.Button();
            b3.Text = "A3";
            this.Controls.Add(b3);
            ALM.Area a3 = spec.AddArea(rowBot, Col1, b3);
            a3.HAlignment = ALM.HorizontalAlignment.CENTER;
            a3.VAlignment = ALM.VerticalAlignment.CENTER;
            System.Windows.Forms.Button b4 = new System.Windows.Forms.Button();
            b4.Text = "A4";
            this.Controls.Add(b4);
            ALM.Area a4 = spec.AddArea(row2, Col2, b4);
            a4.HAlignment = ALM.HorizontalAlignment.RIGHT;
            a4.VAlignment = ALM.VerticalAlignment.BOTTOM;
            System.Windows.Forms.Button b5 = new System.Windows.Forms.Button();
            b5.Text = "A5";
            this.Controls.Add(b5);
            ALM.Area a5 = spec.AddArea(row3, Col3, b5);
            a5.HAlignment = ALM.HorizontalAlignment.RIGHT;
            a5.VAlignment = ALM.VerticalAlignment.BOTTOM;
            // All four rows take rowTop's height, so the five rows end up equally tall.
            row1.HasSameHeightAs(rowTop);
            rowBot.HasSameHeightAs(rowTop);
            row2.HasSameHeightAs(rowTop);
            row3.HasSameHeightAs(rowTop);
            // The spec must be set before PerformLayout, or the forced pass would run without it.
            le.LayoutSpec = spec;
            this.PerformLayout();
            le.Edit();
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Disposes the designer's container only on an explicit Dispose, not from a finalizer.
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "Form1";
        }
        #endregion
    }
}
