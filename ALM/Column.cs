using LinearProgramming;

namespace ALM
{
    /// <summary>
    /// A column of the layout: the band between two x tabs.
    /// </summary>
    public class Column
    {
        public readonly XTab Left, Right;
        Column next;
        Constraint nextLink;

        internal Column(XTab left, XTab right)
        {
            Left = left;
            Right = right;
        }

        /// <summary>
        /// Puts this column between c and the column that was to the right of c: each column's
        /// left tab is held at the right tab of the column before it.
        /// </summary>
        public void InsertAfter(Column c)
        {
            Column right = c.next;
            c.Link(this);
            Link(right);
        }

        void Link(Column c)
        {
            if (nextLink != null) nextLink.Remove();
            nextLink = null;
            next = c;
            if (next != null) nextLink = Right.IsEqual(next.Left);
        }

        public override string ToString()
        {
            return "Column " + Left + "-" + Right;
        }
    }
}
