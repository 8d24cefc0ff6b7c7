/*
 * Drives the TestRowColumnEdit sample form and the EditForm editor it opens, as a user would.
 * Raise calls a control's protected On handler through reflection. Enter activates an editor tab
 * page, which sets the mode of the ALMEditor canvas that now fills the form. Click sends a left
 * click to that canvas, and Choose sets a combo box item and commits it. xUnit builds a new
 * instance, with a new form and editor, for each test and calls Dispose after it, and the
 * assertions read the canvas's selection fields, the editor's boxes and the layout spec behind the
 * form.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ALM;
using LinearProgramming;
using Xunit;
using HorizontalAlignment = ALM.HorizontalAlignment;

namespace Tests
{
    /// <summary>TestRowColumnEdit with the layout editor it opens.</summary>
    public class EditorTests : IDisposable
    {
        /// <summary>
        /// Creating the form is expected to open its editor and put the canvas on it; the
        /// constructor relies on both.
        /// </summary>
        readonly Form form = new TestRowColumnEdit.Form1();
        readonly Button[] buttons;
        readonly EditForm editor;

        public EditorTests()
        {
            // The editor's canvas has taken the buttons' place already; their areas still hold them.
            buttons = ((ALMEngine)form.LayoutEngine).LayoutSpec.Areas.Select(a => a.Content).Cast<Button>().ToArray();
            // Takes the most recently opened EditForm, which is the one this instance's form
            // opened.
            editor = Application.OpenForms.OfType<EditForm>().Last();
        }

        public void Dispose()
        {
            editor.Dispose();
            form.Dispose();
        }

        /// <summary>Raises what a user's action raises, through the control's protected On method.</summary>
        static void Raise(Control control, string on, EventArgs e)
        {
            // Looks up the non-public instance method of that name that takes e's type and invokes
            // it on the control, so handlers run as they do for real input.
            control.GetType().GetMethod(on, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }

        T Find<T>(string name) where T : Control
        {
            // Searches the editor's nested controls; Single throws unless exactly one control
            // carries the name.
            return (T)editor.Controls.Find(name, true).Single();
        }

        ALMEditor Enter(string page)
        {
            // Entering a page is what switches the canvas's mode; the canvas is then the form's
            // only ALMEditor.
            Raise(Find<TabPage>(page), "OnEnter", EventArgs.Empty);
            return form.Controls.OfType<ALMEditor>().Single();
        }

        static void Click(ALMEditor canvas, Point p)
        {
            // Left button, one click, wheel delta 0.
            Raise(canvas, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
        }

        void Choose(string box, object item)
        {
            ComboBox combo = Find<ComboBox>(box);
            combo.SelectedItem = item;
            // Setting SelectedItem in code does not raise SelectionChangeCommitted, so the test
            // raises it itself, as a user's choice would.
            Raise(combo, "OnSelectionChangeCommitted", EventArgs.Empty);
        }

        ALMEditor ClickInAreas(Point p)
        {
            ALMEditor canvas = Enter("areaPage");
            Click(canvas, p);
            return canvas;
        }

        static Point Centre(Control c)
        {
            // Integer centre of the control's bounds, which lies inside the area that holds it.
            return new Point(c.Left + c.Width / 2, c.Top + c.Height / 2);
        }

        Button Named(string text)
        {
            return buttons.Single(b => b.Text == text);
        }

        static int Middle(Variable a, Variable b)
        {
            // Rounded midpoint of two solved tab positions, a pixel that lies between them.
            return (int)Math.Round((a.Value + b.Value) / 2);
        }

        [Fact]
        public void FourColumnsOfFiveEqualRowsAndTheEditorOpen()
        {
            Assert.True(editor.Visible);
            // The canvas is the form's only control while the editor is open.
            Assert.IsType<ALMEditor>(form.Controls.Cast<Control>().Single());
            Assert.Equal(new[] { "A1", "A2", "A3", "A4", "A5" }, buttons.Select(b => b.Text));
            Assert.Equal(new Point(0, 0), Named("A1").Location);
            // A1, A3, A4 and A5 sit left to right without overlapping.
            Assert.True(Named("A1").Right <= Named("A3").Left && Named("A3").Right <= Named("A4").Left && Named("A4").Right <= Named("A5").Left);
            // With five equal rows, row k ends near k times a fifth of the client height, within
            // one pixel of rounding.
            double row = form.ClientSize.Height / 5.0;
            Assert.InRange(Named("A2").Bottom, 2 * row - 1, 2 * row + 1);
            Assert.InRange(Named("A4").Bottom, 3 * row - 1, 3 * row + 1);
            Assert.InRange(Named("A5").Bottom, 4 * row - 1, 4 * row + 1);
            // A3's top plus bottom near nine rows puts its centre at 4.5 rows; the tolerance is
            // two because both edges are rounded.
            Assert.InRange(Named("A3").Top + Named("A3").Bottom, 9 * row - 2, 9 * row + 2);
        }

        [Fact]
        public void AreasTabSelectsAnAreaByClickAndEditsIt()
        {
            Point a4 = Centre(Named("A4"));
            ALMEditor canvas = ClickInAreas(a4);
            Area area = canvas.selectedArea;
            // Selecting A4 fills the boxes from its area: its name, its right tab, a preferred
            // width matching the button's own preferred width, RIGHT alignment and a zero left
            // margin.
            Assert.Equal("A4", area.Content.Text);
            Assert.Equal("A4", Find<ComboBox>("nameBox").Text.Trim());
            Assert.Equal(area.Right, Find<ComboBox>("rightBox").SelectedItem);
            Assert.Equal(Named("A4").PreferredSize.Width.ToString(), Find<TextBox>("prefWidthBox").Text);
            Assert.Equal(HorizontalAlignment.RIGHT, Find<ComboBox>("hAlignBox").SelectedItem);
            Assert.Equal("0", Find<TextBox>("leftMarBox").Text);

            XTab oldRight = area.Right;
            double width = area.Right.Value - area.Left.Value;
            // Typing a margin applies it at once and re-solves, so the area's width grows by the
            // 10.
            Find<TextBox>("leftMarBox").Text = "10";
            Assert.Equal(10, area.LeftMargin);
            Assert.Equal(width + 10, area.Right.Value - area.Left.Value, 6);
            // Empty text is not a number, so the margin stays at 10.
            Find<TextBox>("leftMarBox").Text = "";
            Assert.Equal(10, area.LeftMargin);
            Choose("hAlignBox", HorizontalAlignment.LEFT);
            Assert.Equal(HorizontalAlignment.LEFT, area.HAlignment);
            // "New Tab" makes a new tab the area's right edge and adds that tab to the box's
            // items.
            Choose("rightBox", "New Tab");
            Assert.NotEqual(oldRight, area.Right);
            Assert.Contains(area.Right, Find<ComboBox>("rightBox").Items.Cast<object>());
        }

        [Fact]
        public void AreaBoxesWaitForAnAreaTakeWholeNumbersAndKeepEachAreasSize()
        {
            // These edits come while no area is selected, and the test needs them to pass without
            // throwing.
            Enter("areaPage");
            Choose("hAlignBox", HorizontalAlignment.LEFT);
            Choose("leftBox", "New Tab");
            Find<TextBox>("topMarBox").Text = "5";

            Area a4 = ((ALMEngine)form.LayoutEngine).LayoutSpec.Areas.Single(a => a.Content == Named("A4"));
            Area a3 = ((ALMEngine)form.LayoutEngine).LayoutSpec.Areas.Single(a => a.Content == Named("A3"));
            // Its maximum keeps the button narrower than the area prefers.
            a4.MaxContentSize = new Size(40, 40);
            a4.PrefContentSize = new Size(50, 30);
            a3.PrefContentSize = new Size(40, 20);
            // Re-entering the page and clicking A4 and then A3 must not write the displayed sizes
            // back: A4 keeps its preferred 50x30 although its maximum makes the button smaller.
            ALMEditor canvas = Enter("areaPage");
            Click(canvas, Centre(Named("A4")));
            Assert.Same(a4, canvas.selectedArea);
            Click(canvas, Centre(Named("A3")));
            Assert.Same(a3, canvas.selectedArea);
            Assert.Equal(new Size(50, 30), a4.PrefContentSize);
            Assert.Equal(new Size(40, 20), a3.PrefContentSize);
            // The box shows A3's preferred height.
            Assert.Equal("20", Find<TextBox>("prefHeightBox").Text);
            Find<TextBox>("prefHeightBox").Text = "";
            // The empty height is ignored, so only the width changes, giving (60, 20).
            Find<TextBox>("prefWidthBox").Text = "60";
            Assert.Equal(new Size(60, 20), a3.PrefContentSize);

            // Neither "-" nor "x" is a whole number, so A3's margin stays 0.
            Find<TextBox>("leftMarBox").Text = "-";
            Find<TextBox>("leftMarBox").Text = "x";
            Assert.Equal(0, a3.LeftMargin);
        }

        [Fact]
        public void ConstraintsTabShowsTheEquationPenaltiesAndTabs()
        {
            ALMEditor canvas = Enter("constraintPage");
            // The constraint page puts the canvas in ConstraintEdit mode.
            Assert.Equal(ALMEditor.Mode.ConstraintEdit, canvas.mode);
            SoftConstraint soft = Find<ComboBox>("constraintBox").Items.OfType<SoftConstraint>().First();
            Choose("constraintBox", soft);
            string text = soft.ToString();
            // The equation box shows the constraint's text up to its first ';' and ends with its
            // right side.
            Assert.Equal(text.Substring(0, text.IndexOf(';')), Find<TextBox>("constEquationBox").Text);
            Assert.EndsWith(" = " + soft.RightSide, Find<TextBox>("constEquationBox").Text);
            Assert.Equal(soft.PenaltyPos.ToString(), Find<TextBox>("posPenaltyTextBox").Text);
            Assert.Equal(soft.PenaltyNeg.ToString(), Find<TextBox>("negPenaltyTextBox").Text);
            // The canvas marks the constraint's variables as its selected tabs.
            Assert.Equal(soft.Vars, canvas.selectedTabs);
        }

        [Fact]
        public void RowsAndColumnsTabsMarkTheChosenOneFromTheBoxOrTheCanvas()
        {
            ALMEditor canvas = Enter("rowPage");
            Row[] rows = Find<ComboBox>("rowBox").Items.OfType<Row>().ToArray();
            Choose("rowBox", rows[2]);
            Assert.Equal(rows[2], canvas.selectedRow);
            // "New" appends a row to the spec, selects it and lists it in the box.
            Choose("rowBox", "New");
            Assert.Same(((ALMEngine)form.LayoutEngine).LayoutSpec.Rows.Last(), canvas.selectedRow);
            Assert.Contains(canvas.selectedRow, Find<ComboBox>("rowBox").Items.Cast<object>());
            // A click near the left edge, at the middle height of rows[4], selects that row and
            // moves the box to it.
            Click(canvas, new Point(5, Middle(rows[4].Top, rows[4].Bottom)));
            Assert.Equal(rows[4], canvas.selectedRow);
            Assert.Equal(rows[4], Find<ComboBox>("rowBox").SelectedItem);

            canvas = Enter("columnPage");
            Column[] columns = Find<ComboBox>("columnBox").Items.OfType<Column>().ToArray();
            Choose("columnBox", columns[1]);
            Assert.Equal(columns[1], canvas.selectedColumn);
            // For columns the click goes near the top, at the middle x of columns[3].
            Click(canvas, new Point(Middle(columns[3].Left, columns[3].Right), 5));
            Assert.Equal(columns[3], canvas.selectedColumn);
            Assert.Equal(columns[3], Find<ComboBox>("columnBox").SelectedItem);
        }

        [Fact]
        public void ShowTabsDrawsEveryTabOnTheCanvas()
        {
            ALMEditor canvas = Enter("areaPage");
            // Sized to the client area so that the tab lines fall inside the bitmap that Pixel
            // renders.
            canvas.Size = form.ClientSize;
            Row top = Find<ComboBox>("rowBox").Items.OfType<Row>().First();
            Column last = Find<ComboBox>("columnBox").Items.OfType<Column>().Last();
            // Points on a tab line where no area has an edge.
            Point onY = new Point(Middle(last.Left, last.Right), (int)Math.Round(top.Bottom.Value));
            Point onX = new Point((int)Math.Round(last.Left.Value), Middle(top.Top, top.Bottom));
            // Tab lines are not drawn until their box is checked.
            Assert.Equal(Color.White.ToArgb(), Pixel(canvas, onY));
            Find<CheckBox>("showYTabBox").Checked = true;
            Assert.True(canvas.showYTab);
            Assert.Equal(Color.Blue.ToArgb(), Pixel(canvas, onY));
            Assert.Equal(Color.White.ToArgb(), Pixel(canvas, onX));
            // X tabs have their own box: the vertical line stays white until showXTabBox is
            // checked.
            Find<CheckBox>("showXTabBox").Checked = true;
            Assert.True(canvas.showXTab);
            Assert.Equal(Color.Blue.ToArgb(), Pixel(canvas, onX));
        }

        static int Pixel(Control c, Point p)
        {
            // Renders the control into a bitmap of its own size and reads one pixel as ARGB; the
            // using block disposes the bitmap.
            using (Bitmap bitmap = new Bitmap(c.Width, c.Height))
            {
                c.DrawToBitmap(bitmap, new Rectangle(Point.Empty, c.Size));
                return bitmap.GetPixel(p.X, p.Y).ToArgb();
            }
        }

        [Fact]
        public void ClickSelectsOnlyWhatItsModeEdits()
        {
            Point a4 = Centre(Named("A4"));
            ALMEditor canvas = ClickInAreas(a4);
            Area area = canvas.selectedArea;
            Enter("rowPage");
            // In row mode a click selects the row under it and keeps the selected area, and no
            // column is chosen yet.
            Click(canvas, a4);
            Assert.Same(area, canvas.selectedArea);
            Assert.True(canvas.selectedRow.Top.Value <= a4.Y && a4.Y < canvas.selectedRow.Bottom.Value);
            Assert.Null(canvas.selectedColumn);
            Enter("columnPage");
            Click(canvas, a4);
            // In column mode the click selects the column that starts at the left tab of A4's
            // area.
            Assert.Equal(area.Left, canvas.selectedColumn.Left);
            Row row = canvas.selectedRow;
            Enter("constraintPage");
            // In constraint mode a click changes neither the selected area nor the selected row.
            Click(canvas, new Point(1, 1));
            Assert.Same(area, canvas.selectedArea);
            Assert.Same(row, canvas.selectedRow);
            Enter("areaPage");
            // Back in area mode, a click at the top right corner, where no area lies, clears the
            // selection.
            Click(canvas, new Point(form.ClientSize.Width - 1, 1));
            Assert.Null(canvas.selectedArea);
        }

        [Fact]
        public void ClosingTheEditorGivesTheButtonsBackLaidOutWithTheEdits()
        {
            Point a4 = Centre(Named("A4"));
            ALMEditor canvas = ClickInAreas(a4);
            Area area = canvas.selectedArea;
            Find<TextBox>("leftMarBox").Text = "10";
            Choose("hAlignBox", HorizontalAlignment.LEFT);
            // Closing the editor puts the buttons back on the form in their order and lays them
            // out with the edits: the margin of 10 after the area's left tab, and a width equal to
            // the preferred width because of LEFT alignment.
            editor.Close();
            Assert.Equal(buttons, form.Controls.Cast<Control>());
            Assert.Equal((int)Math.Round(area.Left.Value) + 10, Named("A4").Left);
            Assert.Equal(area.PrefContentSize.Width, Named("A4").Width);
        }
    }
}
