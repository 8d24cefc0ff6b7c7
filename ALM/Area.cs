using System;
using System.Drawing;
using System.Windows.Forms;
using LinearProgramming;

namespace ALM
{
    /// <summary>
    /// A rectangle of the layout between two x tabs and two y tabs, holding one control. Its rules
    /// are constraints of the spec: the content, the space between the tabs less the margins, is at
    /// least its minimum and at most its maximum content size (hard), and as near its preferred
    /// size as the rest allows (soft).
    /// </summary>
    public class Area
    {
        /// <summary>
        /// What each pixel of content costs the layout below and above its preferred size.
        /// </summary>
        const double ShrinkPenalty = 2, GrowPenalty = 1;

        LayoutSpec ls;
        XTab left, right;
        YTab top, bottom;
        internal Control content;
        int leftMargin, topMargin, rightMargin, bottomMargin;
        Size minContentSize, maxContentSize = new Size(int.MaxValue, int.MaxValue), prefContentSize;
        bool autoPrefContentSize = true;
        Constraint minWidth, maxWidth, minHeight, maxHeight;
        SoftConstraint prefWidth, prefHeight;

        public HorizontalAlignment HAlignment = HorizontalAlignment.FILL;
        public VerticalAlignment VAlignment = VerticalAlignment.FILL;

        internal Area(LayoutSpec ls, XTab left, YTab top, XTab right, YTab bottom, Control content, Size minContentSize)
        {
            this.ls = ls;
            this.left = left;
            this.top = top;
            this.right = right;
            this.bottom = bottom;
            this.minContentSize = minContentSize;
            minWidth = ls.AddConstraint(Coeffs(), XTabs(), OperatorType.GE, 0);
            maxWidth = ls.AddConstraint(Coeffs(), XTabs(), OperatorType.LE, 0);
            prefWidth = ls.AddSoftConstraint(Coeffs(), XTabs(), OperatorType.EQ, 0, ShrinkPenalty, GrowPenalty);
            minHeight = ls.AddConstraint(Coeffs(), YTabs(), OperatorType.GE, 0);
            maxHeight = ls.AddConstraint(Coeffs(), YTabs(), OperatorType.LE, 0);
            prefHeight = ls.AddSoftConstraint(Coeffs(), YTabs(), OperatorType.EQ, 0, ShrinkPenalty, GrowPenalty);
            Content = content;
        }

        // Every rule is on right - left (or bottom - top).
        static double[] Coeffs() { return new[] { 1.0, -1.0 }; }
        Variable[] XTabs() { return new Variable[] { right, left }; }
        Variable[] YTabs() { return new Variable[] { bottom, top }; }

        void UpdateX()
        {
            minWidth.ChangeLeftSide(Coeffs(), XTabs());
            maxWidth.ChangeLeftSide(Coeffs(), XTabs());
            prefWidth.ChangeLeftSide(Coeffs(), XTabs());
        }

        void UpdateY()
        {
            minHeight.ChangeLeftSide(Coeffs(), YTabs());
            maxHeight.ChangeLeftSide(Coeffs(), YTabs());
            prefHeight.ChangeLeftSide(Coeffs(), YTabs());
        }

        /// <summary>
        /// Sets the right sides from the content sizes and margins; a maximum of int.MaxValue is
        /// no bound.
        /// </summary>
        void UpdateSizes()
        {
            int width = leftMargin + rightMargin, height = topMargin + bottomMargin;
            minWidth.RightSide = minContentSize.Width + width;
            maxWidth.RightSide = maxContentSize.Width == int.MaxValue ? double.MaxValue : maxContentSize.Width + width;
            prefWidth.RightSide = prefContentSize.Width + width;
            minHeight.RightSide = minContentSize.Height + height;
            maxHeight.RightSide = maxContentSize.Height == int.MaxValue ? double.MaxValue : maxContentSize.Height + height;
            prefHeight.RightSide = prefContentSize.Height + height;
        }

        public XTab Left { get { return left; } set { left = value; UpdateX(); } }
        public YTab Top { get { return top; } set { top = value; UpdateY(); } }
        public XTab Right { get { return right; } set { right = value; UpdateX(); } }
        public YTab Bottom { get { return bottom; } set { bottom = value; UpdateY(); } }

        /// <summary>
        /// The control the area lays out. While AutoPrefContentSize holds, its preferred size is
        /// the area's preferred content size.
        /// </summary>
        public Control Content
        {
            get { return content; }
            set
            {
                content = value;
                if (autoPrefContentSize && content != null) prefContentSize = content.PreferredSize;
                UpdateSizes();
            }
        }

        public int LeftMargin { get { return leftMargin; } set { leftMargin = value; UpdateSizes(); } }
        public int TopMargin { get { return topMargin; } set { topMargin = value; UpdateSizes(); } }
        public int RightMargin { get { return rightMargin; } set { rightMargin = value; UpdateSizes(); } }
        public int BottomMargin { get { return bottomMargin; } set { bottomMargin = value; UpdateSizes(); } }

        public Size MinContentSize { get { return minContentSize; } set { minContentSize = value; UpdateSizes(); } }
        public Size MaxContentSize { get { return maxContentSize; } set { maxContentSize = value; UpdateSizes(); } }

        /// <summary>
        /// Setting a preferred content size ends AutoPrefContentSize.
        /// </summary>
        public Size PrefContentSize
        {
            get { return prefContentSize; }
            set { prefContentSize = value; autoPrefContentSize = false; UpdateSizes(); }
        }

        public bool AutoPrefContentSize { get { return autoPrefContentSize; } }

        public void Remove()
        {
            minWidth.Remove();
            maxWidth.Remove();
            prefWidth.Remove();
            minHeight.Remove();
            maxHeight.Remove();
            prefHeight.Remove();
            ls.Areas.Remove(this);
        }

        /// <summary>
        /// Puts the content into the cell between the solved tabs less the margins, as the
        /// alignments say.
        /// </summary>
        internal void DoLayout()
        {
            if (content == null) return;
            Rectangle cell = Rectangle.FromLTRB(LayoutSpec.Position(left) + leftMargin, LayoutSpec.Position(top) + topMargin, LayoutSpec.Position(right) - rightMargin, LayoutSpec.Position(bottom) - bottomMargin);
            Rectangle b = content.Bounds;
            int width = Math.Min(prefContentSize.Width, cell.Width), height = Math.Min(prefContentSize.Height, cell.Height);
            switch (HAlignment)
            {
                case HorizontalAlignment.LEFT: b.X = cell.X; b.Width = width; break;
                case HorizontalAlignment.RIGHT: b.X = cell.Right - width; b.Width = width; break;
                case HorizontalAlignment.CENTER: b.X = cell.X + (cell.Width - width) / 2; b.Width = width; break;
                case HorizontalAlignment.FILL: b.X = cell.X; b.Width = cell.Width; break;
            }
            switch (VAlignment)
            {
                case VerticalAlignment.TOP: b.Y = cell.Y; b.Height = height; break;
                case VerticalAlignment.BOTTOM: b.Y = cell.Bottom - height; b.Height = height; break;
                case VerticalAlignment.CENTER: b.Y = cell.Y + (cell.Height - height) / 2; b.Height = height; break;
                case VerticalAlignment.FILL: b.Y = cell.Y; b.Height = cell.Height; break;
            }
            content.Bounds = b;
        }
    }
}
