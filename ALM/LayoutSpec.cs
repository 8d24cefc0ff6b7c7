using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LinearProgramming;

namespace ALM
{
    /// <summary>
    /// A layout: a linear program over x and y tabs, with the areas, rows and columns that stand
    /// on them. Left and Top are 0; ALMEngine fixes Right and Bottom to the container's size.
    /// </summary>
    public class LayoutSpec : LinearSpec
    {
        public readonly XTab Left, Right;
        public readonly YTab Top, Bottom;

        public List<Area> Areas = new List<Area>();
        public List<Row> Rows = new List<Row>();
        public List<Column> Columns = new List<Column>();

        public LayoutSpec()
        {
            Left = AddXTab();
            Top = AddYTab();
            Right = AddXTab();
            Bottom = AddYTab();
            Left.SetRange(0, 0);
            Top.SetRange(0, 0);
        }

        public XTab AddXTab()
        {
            return new XTab(this);
        }

        public YTab AddYTab()
        {
            return new YTab(this);
        }

        public Row AddRow()
        {
            return AddRow(null, null);
        }

        /// <summary>
        /// A null tab is a new one.
        /// </summary>
        public Row AddRow(YTab top, YTab bottom)
        {
            Row row = new Row(this, top ?? AddYTab(), bottom ?? AddYTab());
            Rows.Add(row);
            return row;
        }

        public Column AddColumn()
        {
            return AddColumn(null, null);
        }

        public Column AddColumn(XTab left, XTab right)
        {
            Column column = new Column(left ?? AddXTab(), right ?? AddXTab());
            Columns.Add(column);
            return column;
        }

        public Area AddArea(Row row, Column column, Control content)
        {
            return AddArea(column.Left, row.Top, column.Right, row.Bottom, content, new Size(0, 0));
        }

        public Area AddArea(XTab left, YTab top, XTab right, YTab bottom)
        {
            return AddArea(left, top, right, bottom, null, new Size(0, 0));
        }

        public Area AddArea(XTab left, YTab top, XTab right, YTab bottom, Control content, Size minContentSize)
        {
            Area area = new Area(this, left, top, right, bottom, content, minContentSize);
            Areas.Add(area);
            return area;
        }

        /// <summary>
        /// The smallest Right and Bottom that the hard constraints allow.
        /// </summary>
        public Size MinSize { get { return FindSize(OptimizationType.MINIMIZE); } }

        /// <summary>
        /// The largest Right and Bottom that the hard constraints allow; int.MaxValue where there
        /// is no bound.
        /// </summary>
        public Size MaxSize { get { return FindSize(OptimizationType.MAXIMIZE); } }

        /// <summary>
        /// The Right and Bottom where the soft constraints cost least.
        /// </summary>
        public Size PreferredSize { get { return FindSize(null); } }

        /// <summary>
        /// Solves with Right and Bottom free: for their extremes in the given direction, with
        /// each as the whole objective in turn, or with no direction for the spec's own objective.
        /// Bounds, objective, results and values are put back afterwards.
        /// </summary>
        Size FindSize(OptimizationType? extreme)
        {
            double rightMin = Right.Min, rightMax = Right.Max, bottomMin = Bottom.Min, bottomMax = Bottom.Max;
            List<ObjFunctionSummand> summands = ObjFunctionSummands;
            OptimizationType optimization = Optimization;
            ResultType result = Result;
            double objectiveValue = ObjectiveValue, solvingTime = SolvingTime;
            double[] values = Variables.ConvertAll(v => v.Value).ToArray();

            Right.SetRange(0, Double.MaxValue);
            Bottom.SetRange(0, Double.MaxValue);
            Size size;
            if (extreme == null)
            {
                Solve();
                size = new Size(Position(Right), Position(Bottom));
            }
            else
            {
                Optimization = extreme.Value;
                size = new Size(Extreme(Right), Extreme(Bottom));
                Optimization = optimization;
                ObjFunctionSummands = summands;
                UpdateObjFunction();
            }

            Right.SetRange(rightMin, rightMax);
            Bottom.SetRange(bottomMin, bottomMax);
            Result = result;
            ObjectiveValue = objectiveValue;
            SolvingTime = solvingTime;
            for (int i = 0; i < values.Length; i++)
                Variables[i].Value = values[i];
            return size;
        }

        int Extreme(Variable tab)
        {
            SetObjFunction(new[] { 1.0 }, new Variable[] { tab });
            if (Solve() != ResultType.OPTIMAL) return int.MaxValue;
            return Position(tab);
        }

        /// <summary>
        /// A tab's solved value as a whole pixel.
        /// </summary>
        internal static int Position(Variable tab)
        {
            return (int)Math.Round(tab.Value);
        }
    }
}
