/*
 * Checks how LayoutSpec turns areas, rows, columns and tabs into a linear model, and how ALMEngine
 * applies its solution to controls. Some tests pin spec.Right and spec.Bottom with SetRange, call
 * Solve directly and read tab values. Others go through LaidOut, where the engine lays out a Panel
 * of a given size and the tests read each control's Bounds. Expected rectangles follow from tab
 * positions plus margins and alignment, as traced at each assertion.
 */
using System.Drawing;
using System.Windows.Forms;
using ALM;
using LinearProgramming;
using Xunit;
using HorizontalAlignment = ALM.HorizontalAlignment;

namespace Tests
{
    /// <summary>LayoutSpec's rules and ALMEngine's layout passes.</summary>
    public class AlmTests
    {
        /// <summary>
        /// Builds a panel of the given size holding the controls and runs one layout pass on it
        /// with a fresh engine that uses the spec. The null argument is the LayoutEventArgs, which
        /// these passes do not use.
        /// </summary>
        static Panel LaidOut(LayoutSpec spec, Size size, params Control[] controls)
        {
            Panel panel = new Panel { Size = size };
            panel.Controls.AddRange(controls);
            new ALMEngine { LayoutSpec = spec }.Layout(panel, null);
            return panel;
        }

        [Fact]
        public void EngineLaysOutItsContainerOnEveryPassAndWaitsForASpec()
        {
            Button button = new Button { Location = new Point(7, 7) };
            ALMEngine engine = new ALMEngine();
            Panel panel = new Panel { Size = new Size(200, 100) };
            panel.Controls.Add(button);
            // Without a LayoutSpec the pass reports false and leaves the button at the (7, 7) it
            // had.
            Assert.False(engine.Layout(panel, null));
            Assert.Equal(new Point(7, 7), button.Location);

            LayoutSpec spec = new LayoutSpec();
            Area area = spec.AddArea(spec.Left, spec.Top, spec.Right, spec.Bottom, button, new Size(0, 0));
            area.LeftMargin = 10;
            area.BottomMargin = 5;
            engine.LayoutSpec = spec;
            engine.Layout(panel, null);
            // Left margin 10 puts the button at x 10 with width 200 - 10 = 190, and bottom margin
            // 5 leaves height 100 - 5 = 95.
            Assert.Equal(new Rectangle(10, 0, 190, 95), button.Bounds);
            panel.Size = new Size(300, 50);
            // A second pass after resizing to 300x50 gives 290x45, so each pass reads the
            // container's current size.
            engine.Layout(panel, null);
            Assert.Equal(new Rectangle(10, 0, 290, 45), button.Bounds);
        }

        [Fact]
        public void ContentSizesBoundTheLayoutAndSizesLeaveTheSpecAsItWas()
        {
            LayoutSpec spec = new LayoutSpec();
            Area area = spec.AddArea(spec.Left, spec.Top, spec.Right, spec.Bottom);
            area.LeftMargin = area.RightMargin = area.TopMargin = area.BottomMargin = 5;
            area.MinContentSize = new Size(50, 20);
            area.MaxContentSize = new Size(100, 80);
            area.PrefContentSize = new Size(70, 200);
            Assert.False(area.AutoPrefContentSize);
            int summands = spec.ObjFunctionSummands.Count;

            // Min and max sizes add the margins to the content bounds: 50 + 5 + 5 = 60 wide and 20
            // + 10 = 30 high, and 100 + 10 by 80 + 10 for the maximum.
            Assert.Equal(new Size(60, 30), spec.MinSize);
            Assert.Equal(new Size(110, 90), spec.MaxSize);
            // Preferred width is 70 + 10 = 80, but the preferred height of 200 is above the
            // maximum 80, so it becomes 80 + 10 = 90.
            Assert.Equal(new Size(80, 90), spec.PreferredSize);
            // Computing the three sizes leaves the objective, the direction, the unsolved ERROR
            // result and Right's open maximum as they were.
            Assert.Equal(summands, spec.ObjFunctionSummands.Count);
            Assert.Equal(OptimizationType.MINIMIZE, spec.Optimization);
            Assert.Equal(ResultType.ERROR, spec.Result);
            Assert.Equal(double.MaxValue, spec.Right.Max);

            // The hard maximum holds against a bigger container: no solution.
            spec.Right.SetRange(200, 200);
            // A width of 200 exceeds the area's maximum of 110, so the model cannot be met.
            spec.Bottom.SetRange(50, 50);
            Assert.Equal(ResultType.INFEASIBLE, spec.Solve());
            // With the maximum at int.MaxValue the same 200x50 can be reached, since the minimum
            // 60x30 fits.
            area.MaxContentSize = new Size(int.MaxValue, int.MaxValue);
            Assert.Equal(ResultType.OPTIMAL, spec.Solve());
        }

        [Fact]
        public void InsertAfterPutsRowsAndColumnsBetweenTheirNeighbours()
        {
            LayoutSpec spec = new LayoutSpec();
            // top hangs from spec.Top with an open bottom, bottom ends at spec.Bottom, and middle
            // has no tabs until InsertAfter gives it some.
            Row top = spec.AddRow(spec.Top, null), bottom = spec.AddRow(null, spec.Bottom), middle = spec.AddRow();
            top.Next = bottom;
            middle.InsertAfter(top);
            middle.HasSameHeightAs(top);
            bottom.HasSameHeightAs(top);
            Column left = spec.AddColumn(spec.Left, null), second = spec.AddColumn(), third = spec.AddColumn(spec.AddXTab(), spec.Right);
            // Inserting third and then second after left yields the order left, second, third.
            third.InsertAfter(left);
            second.InsertAfter(left);
            // Pinning left's right tab at 10 and second's at 30 makes second start at 10 and third
            // at 30.
            spec.AddConstraint(new[] { 1.0 }, new Variable[] { left.Right }, OperatorType.EQ, 10);
            spec.AddConstraint(new[] { 1.0 }, new Variable[] { second.Right }, OperatorType.EQ, 30);
            Assert.Equal(middle, top.Next);
            Assert.Equal(bottom, middle.Next);
            // Four links (those that InsertAfter split are gone), two heights and two positions.
            Assert.Equal(8, spec.Constraints.Count);

            spec.Right.SetRange(100, 100);
            spec.Bottom.SetRange(300, 300);
            Assert.Equal(ResultType.OPTIMAL, spec.Solve());
            // Bottom at 300 split into three equal heights puts the boundaries at 100 and 200,
            // each shared by neighbouring rows.
            Assert.Equal(new[] { 100.0, 100, 200, 200 }, new[] { top.Bottom.Value, middle.Top.Value, middle.Bottom.Value, bottom.Top.Value });
            Assert.Equal(new[] { 10.0, 30 }, new[] { second.Left.Value, third.Left.Value });
        }

        [Fact]
        public void AlignmentsAndMarginsPlaceTheContentInItsCell()
        {
            LayoutSpec spec = new LayoutSpec();
            Button[] buttons = new Button[5];
            HorizontalAlignment[] h = { HorizontalAlignment.LEFT, HorizontalAlignment.RIGHT, HorizontalAlignment.CENTER, HorizontalAlignment.FILL, HorizontalAlignment.NONE };
            VerticalAlignment[] v = { VerticalAlignment.TOP, VerticalAlignment.BOTTOM, VerticalAlignment.CENTER, VerticalAlignment.FILL, VerticalAlignment.NONE };
            Row row = spec.AddRow(spec.Top, spec.Bottom);
            XTab x = spec.Left;
            for (int i = 0; i < 5; i++)
            {
                XTab next = i == 4 ? spec.Right : spec.AddXTab();
                // Pins the i-th tab at 100 * (i + 1), so every column is 100 wide and the last
                // tab, spec.Right, sits at 500 to match the panel.
                spec.AddConstraint(new[] { 1.0 }, new Variable[] { next }, OperatorType.EQ, 100 * (i + 1));
                buttons[i] = new Button { Bounds = new Rectangle(1, 2, 3, 4) };
                Area area = spec.AddArea(row, spec.AddColumn(x, next), buttons[i]);
                area.PrefContentSize = new Size(40, 20);
                area.LeftMargin = area.TopMargin = area.RightMargin = area.BottomMargin = 10;
                area.HAlignment = h[i];
                area.VAlignment = v[i];
                x = next;
            }
            LaidOut(spec, new Size(500, 100), buttons);
            // LEFT/TOP: the content starts at the cell corner plus the margins, (0 + 10, 0 + 10),
            // at its preferred 40x20.
            Assert.Equal(new Rectangle(10, 10, 40, 20), buttons[0].Bounds);
            // RIGHT/BOTTOM in the cell 100..200: x = 200 - 10 - 40 = 150 and y = 100 - 10 - 20 =
            // 70.
            Assert.Equal(new Rectangle(150, 70, 40, 20), buttons[1].Bounds);
            // CENTER: the inner span 210..290 centres a width of 40 at 230, and 10..90 centres a
            // height of 20 at 40.
            Assert.Equal(new Rectangle(230, 40, 40, 20), buttons[2].Bounds);
            // FILL takes the whole inner span, 80x80 from (310, 10).
            Assert.Equal(new Rectangle(310, 10, 80, 80), buttons[3].Bounds);
            // NONE leaves the bounds that were set before the pass.
            Assert.Equal(new Rectangle(1, 2, 3, 4), buttons[4].Bounds);

            // The cell caps the preferred size.
            LaidOut(spec, new Size(500, 30), buttons);
            // At height 30 the inner height is 30 - 10 - 10 = 10, below the preferred 20.
            Assert.Equal(new Rectangle(10, 10, 40, 10), buttons[0].Bounds);
        }

        [Fact]
        public void RemovedAreaTakesItsRulesAlong()
        {
            LayoutSpec spec = new LayoutSpec();
            // Counts taken before the area exists, to compare against after its removal.
            int variables = spec.Variables.Count, constraints = spec.Constraints.Count;
            Area area = spec.AddArea(spec.Left, spec.Top, spec.Right, spec.Bottom);
            area.MinContentSize = new Size(500, 500);
            spec.Right.SetRange(100, 100);
            // A minimum width of 500 cannot fit in a width of 100.
            Assert.Equal(ResultType.INFEASIBLE, spec.Solve());
            // Removal must take the area's variables, constraints and objective summands with it,
            // so the spec returns to its starting state and the infeasible minimum is gone.
            area.Remove();
            Assert.Empty(spec.Areas);
            Assert.Equal(variables, spec.Variables.Count);
            Assert.Equal(constraints, spec.Constraints.Count);
            Assert.Empty(spec.ObjFunctionSummands);
            Assert.Equal(ResultType.OPTIMAL, spec.Solve());
        }
    }
}
