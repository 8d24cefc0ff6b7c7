using LinearProgramming;

namespace ALM
{
    /// <summary>
    /// A row of the layout: the band between two y tabs.
    /// </summary>
    public class Row
    {
        LayoutSpec ls;
        public readonly YTab Top, Bottom;
        Row next;
        Constraint nextLink;

        internal Row(LayoutSpec ls, YTab top, YTab bottom)
        {
            this.ls = ls;
            Top = top;
            Bottom = bottom;
        }

        /// <summary>
        /// The row below this one: its top is held at this row's bottom. Setting it drops the
        /// link to the row that was below before.
        /// </summary>
        public Row Next
        {
            get { return next; }
            set
            {
                if (nextLink != null) nextLink.Remove();
                nextLink = null;
                next = value;
                if (next != null) nextLink = Bottom.IsEqual(next.Top);
            }
        }

        /// <summary>
        /// Puts this row between r and the row that was below r.
        /// </summary>
        public void InsertAfter(Row r)
        {
            Row below = r.Next;
            r.Next = this;
            Next = below;
        }

        public Constraint HasSameHeightAs(Row r)
        {
            return ls.AddConstraint(new[] { 1.0, -1.0, -1.0, 1.0 }, new Variable[] { Bottom, Top, r.Bottom, r.Top }, OperatorType.EQ, 0);
        }

        public override string ToString()
        {
            return "Row " + Top + "-" + Bottom;
        }
    }
}
