using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LinearProgramming;

namespace ALM
{
    /// <summary>
    /// The layout editor's canvas, which EditForm puts into the edited container in place of its
    /// controls. It draws the layout from the solved tabs, marks what is selected, and on a click
    /// selects what lies under the mouse for its mode and has the editor show it.
    /// </summary>
    public class ALMEditor : Control
    {
        public enum Mode { AreaEdit, ConstraintEdit, RowEdit, ColumnEdit }

        public Mode mode;
        public Area selectedArea;
        /// <summary>
        /// The variables of the chosen constraint; its tabs are drawn in ConstraintEdit.
        /// </summary>
        public List<Variable> selectedTabs = new List<Variable>();
        public Row selectedRow;
        public Column selectedColumn;
        public bool showXTab, showYTab;

        ALMEngine engine;
        static readonly Pen marker = new Pen(Color.Red, 3), tabPen = Pens.Blue;

        public ALMEditor(Mode mode, ALMEngine engine)
        {
            this.mode = mode;
            this.engine = engine;
            BackColor = Color.White;
            DoubleBuffered = true;
        }

        static Rectangle Rect(Variable left, Variable top, Variable right, Variable bottom)
        {
            return Rectangle.FromLTRB(LayoutSpec.Position(left), LayoutSpec.Position(top), LayoutSpec.Position(right), LayoutSpec.Position(bottom));
        }

        static Rectangle Rect(Area area)
        {
            return Rect(area.Left, area.Top, area.Right, area.Bottom);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            LayoutSpec spec = engine.LayoutSpec;
            Graphics g = e.Graphics;
            foreach (Area area in spec.Areas)
            {
                Rectangle r = Rect(area);
                g.DrawRectangle(Pens.Black, r);
                if (area.content != null) g.DrawString(area.content.Text, Font, Brushes.Black, r.X + 2, r.Y + 2);
            }
            foreach (Variable tab in spec.Variables)
                if (showXTab && tab is XTab || showYTab && tab is YTab)
                    DrawTab(g, tabPen, tab);
            if (mode == Mode.AreaEdit && selectedArea != null)
                g.DrawRectangle(marker, Rect(selectedArea));
            else if (mode == Mode.RowEdit && selectedRow != null)
                g.DrawRectangle(marker, Rect(spec.Left, selectedRow.Top, spec.Right, selectedRow.Bottom));
            else if (mode == Mode.ColumnEdit && selectedColumn != null)
                g.DrawRectangle(marker, Rect(selectedColumn.Left, spec.Top, selectedColumn.Right, spec.Bottom));
            else if (mode == Mode.ConstraintEdit)
                foreach (Variable tab in selectedTabs)
                    DrawTab(g, marker, tab);
        }

        /// <summary>
        /// An x tab is a vertical line, a y tab a horizontal one; other variables are not drawn.
        /// </summary>
        void DrawTab(Graphics g, Pen pen, Variable tab)
        {
            if (tab is XTab)
                g.DrawLine(pen, LayoutSpec.Position(tab), 0, LayoutSpec.Position(tab), Height);
            else if (tab is YTab)
                g.DrawLine(pen, 0, LayoutSpec.Position(tab), Width, LayoutSpec.Position(tab));
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            LayoutSpec spec = engine.LayoutSpec;
            if (mode == Mode.AreaEdit)
                selectedArea = spec.Areas.Find(a => Rect(a).Contains(e.Location));
            else if (mode == Mode.RowEdit)
                selectedRow = spec.Rows.Find(r => LayoutSpec.Position(r.Top) <= e.Y && e.Y < LayoutSpec.Position(r.Bottom));
            else if (mode == Mode.ColumnEdit)
                selectedColumn = spec.Columns.Find(c => LayoutSpec.Position(c.Left) <= e.X && e.X < LayoutSpec.Position(c.Right));
            Invalidate();
            engine.editForm.UpdateEditForm();
        }
    }
}
