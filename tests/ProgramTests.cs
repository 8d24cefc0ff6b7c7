/*
 * Runs the sample programs that use ALM, both by creating their forms and by invoking their entry
 * points, and checks the layouts, console output and CSV files they produce. The form facts set
 * ClientSize and then read the children's bounds, so each resize must lay the form out again. The
 * entry-point facts change process-wide state, Console.Out and the current directory, and put it
 * back in finally blocks.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    /// <summary>The programs that use ALM, through their own Form1 and Main.</summary>
    public class ProgramTests
    {
        static Control Button(Control form, string text)
        {
            // Single throws unless exactly one direct child has this text, so labels must be
            // unique on the form.
            return form.Controls.Cast<Control>().Single(c => c.Text == text);
        }

        /// <summary>Centred in the cell, to the pixel that an odd size leaves over.</summary>
        static void AssertCentred(Rectangle cell, Rectangle r)
        {
            // Compares the left gap with the right gap. For example, a 75-pixel control in a
            // 300-pixel cell leaves gaps of 112 and 113, a difference of −1.
            Assert.InRange(r.Left - cell.Left - (cell.Right - r.Right), -1, 1);
            Assert.InRange(r.Top - cell.Top - (cell.Bottom - r.Bottom), -1, 1);
        }

        [Fact]
        public void TableTestLaysOutThreeEqualRowsAndAgainOnResize()
        {
            using (Form form = new TableTest.Form1())
            {
                Control a1 = Button(form, "A1"), a2 = Button(form, "A2"), a3 = Button(form, "A3");
                // A 300-pixel height splits into three 100-pixel rows. A1 keeps its preferred size
                // at the top left, and A2 reaches the right edge and the end of the second row.
                form.ClientSize = new Size(300, 300);
                Assert.Equal(new Rectangle(new Point(0, 0), a1.PreferredSize), a1.Bounds);
                Assert.Equal(new Point(300, 200), new Point(a2.Right, a2.Bottom));
                AssertCentred(new Rectangle(0, 200, 300, 100), a3.Bounds);
                // At 600 pixels high, each row is 200 tall.
                form.ClientSize = new Size(400, 600);
                Assert.Equal(new Point(400, 400), new Point(a2.Right, a2.Bottom));
                AssertCentred(new Rectangle(0, 400, 400, 200), a3.Bounds);
            }
        }

        [Fact]
        public void LayoutSpecTestPrintsItsThreeSizes()
        {
            TextWriter output = Console.Out;
            StringWriter written = new StringWriter();
            Console.SetOut(written);
            try
            {
                // Loads the program by assembly name and calls its Main with no arguments, while
                // its output goes to the StringWriter.
                System.Reflection.Assembly.Load("LayoutSpecTest").EntryPoint.Invoke(null, new object[] { new string[0] });
            }
            finally
            {
                Console.SetOut(output);
            }
            // Splitting on '\n' leaves a trailing '\r', which Trim removes.
            string[] lines = written.ToString().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            // Each line lists three sizes; 2147483647 is int.MaxValue.
            Assert.Equal("{Width=0, Height=0}, {Width=0, Height=0}, {Width=2147483647, Height=2147483647}", lines[0].Trim());
            Assert.Equal("{Width=0, Height=0}, {Width=0, Height=0}, {Width=100, Height=160}", lines[1].Trim());
            Assert.Equal("{Width=50, Height=40}, {Width=50, Height=40}, {Width=100, Height=160}", lines[2].Trim());
        }

        [Fact]
        public void LayoutTest1TilesTheClientAreaWithAHundredButtons()
        {
            using (Form form = new LayoutTest1.Form1())
            {
                Assert.Equal("Test", form.Text);
                foreach (Size size in new[] { new Size(292, 266), new Size(500, 400) })
                {
                    form.ClientSize = size;
                    Rectangle client = new Rectangle(Point.Empty, size);
                    Control[] buttons = form.Controls.Cast<Control>().ToArray();
                    // Exactly the labels 1 to 100, compared after sorting them as numbers.
                    Assert.Equal(Enumerable.Range(1, 100).Select(i => i.ToString()), buttons.Select(b => b.Text).OrderBy(t => int.Parse(t)));
                    // Inside the client area and with areas that add up to it, so none overlap.
                    Assert.All(buttons, b => Assert.True(client.Contains(b.Bounds)));
                    Assert.Equal(size.Width * size.Height, buttons.Sum(b => b.Width * b.Height));
                }
            }
        }

        [Fact]
        public void LayoutTest1WritesItsMeasurementsFromTheCommandLine()
        {
            // A new temporary folder becomes the working directory, because Main writes its CSV
            // files there.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()), current = Directory.GetCurrentDirectory();
            Directory.CreateDirectory(folder);
            Directory.SetCurrentDirectory(folder);
            try
            {
                var main = typeof(LayoutTest1.Form1).Assembly.EntryPoint;
                main.Invoke(null, new object[] { new[] { "resize", "2", "4", "2", "5" } });
                main.Invoke(null, new object[] { new[] { "constraints", "102", "10", "1", "3" } });
                string[] resize = File.ReadAllLines("performance-resize.csv"), constraints = File.ReadAllLines("performance-constraints.csv");
                Assert.Equal("areas,vars,constraints,time,result,value", resize[0]);
                // Below the header, the first field of each row holds the area count; the
                // arguments given are expected to yield 2, 2, 3, 3.
                Assert.Equal(new[] { "2", "2", "3", "3" }, resize.Skip(1).Select(l => l.Split(',')[0]));
                Assert.Equal("areas,vars,constraints,time,result,value", constraints[0]);
                Assert.Equal(new[] { "10", "10" }, constraints.Skip(1).Select(l => l.Split(',')[0]));
                // Field 4, result, must be OPTIMAL in every data row of both files.
                Assert.All(resize.Skip(1).Concat(constraints.Skip(1)), l => Assert.Equal("OPTIMAL", l.Split(',')[4]));
            }
            finally
            {
                // The old directory is restored first, so the folder is no longer the working
                // directory when it is deleted.
                Directory.SetCurrentDirectory(current);
                Directory.Delete(folder, true);
            }
        }
    }
}
