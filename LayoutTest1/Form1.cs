/*
 * A Windows Forms test window whose layout is computed by an ALMEngine instead of the default
 * engine. The constructor puts a random layout of 100 areas into the engine's LayoutSpec. Generate
 * builds that layout: it starts from one area spanning the spec's borders and repeatedly replaces
 * a random area with two halves split by a new XTab or YTab. Each area then gets a button with a
 * random preferred size, and random soft constraints can be added over the spec's variables. Main
 * can instead run testResize or testConstraints, which time random resizes for each generated
 * layout and write one CSV row per layout.
 */
using ALM;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using System.ComponentModel;
using System.Drawing;
using LinearProgramming;
using System.IO;

namespace LayoutTest1
{
  public class Form1 : Form
  {
    /// <summary>
    /// The override at the end returns this engine, so every layout pass of the form uses whichever
    /// LayoutSpec is currently assigned to it.
    /// </summary>
    private ALMEngine le = new ALMEngine();
    private IContainer components = null;
    
    public Form1()
    {
      InitializeComponent();

      le.LayoutSpec = Generate(100, 0);
    }

    private LayoutSpec Generate(int n_areas, int n_constraints)
    {
      Random r = new Random();
      LayoutSpec lSpec = new LayoutSpec();
      // The loop below only splits existing areas, so this first area bounds every later one.
      lSpec.AddArea(lSpec.Left, lSpec.Top, lSpec.Right, lSpec.Bottom, null, new System.Drawing.Size(0, 0));

      while (lSpec.Areas.Count < n_areas)
      {
        // Each pass removes one area and adds two that share the new tab.
        Area a = lSpec.Areas[r.Next(lSpec.Areas.Count)];
        a.Remove();
        // About half the splits are side by side, with an XTab between left and right; the rest
        // are stacked, with a YTab between top and bottom.
        if (r.NextDouble() < 0.5)
        {
          XTab xtab = lSpec.AddXTab();
          lSpec.AddArea(a.Left, a.Top, xtab, a.Bottom, null, new System.Drawing.Size(0, 0));
          lSpec.AddArea(xtab, a.Top, a.Right, a.Bottom, null, new System.Drawing.Size(0, 0));
        }
        else
        {
          YTab ytab = lSpec.AddYTab();
          lSpec.AddArea(a.Left, a.Top, a.Right, ytab, null, new System.Drawing.Size(0, 0));
          lSpec.AddArea(a.Left, ytab, a.Right, a.Bottom, null, new System.Drawing.Size(0, 0));
        }
      }

      foreach (Area a in lSpec.Areas)
      {
        Button button = new Button();

        // Button labels are 1-based positions in Areas.
        button.Text = (lSpec.Areas.IndexOf(a) + 1).ToString();

        this.Controls.Add(button);

        a.Content = button;

        // Each dimension falls in 16..95, since r.Next(80) yields 0..79.
        a.PrefContentSize = new System.Drawing.Size(16 + r.Next(80), 16 + r.Next(80));
      }

      for (int i = 0; i < n_constraints; i++)
      {
        // A constraint uses 1 to 4 distinct variables with coefficients in (-0.5, 0.5]. The
        // do-while loop requires at least that many variables in the spec.
        double[] coefficients = new double[1 + r.Next(4)];
        List<Variable> variables = new List<Variable>();
        for (int j = 0; j < coefficients.Length; j++)
        {
          coefficients[j] = 0.5 - r.NextDouble();
          Variable v;
          do
          {
            v = lSpec.Variables[r.Next(lSpec.Variables.Count)];
          } while (variables.Contains(v));
          variables.Add(v);
        }
        // EQ is chosen with probability 1/2, and GE and LE with 1/4 each. The right-hand side also
        // lies in (-0.5, 0.5].
        lSpec.AddSoftConstraint(
          coefficients,
          variables.ToArray(),
          r.Next(2) == 0 ? OperatorType.EQ : r.Next(2) == 0 ? OperatorType.GE : OperatorType.LE,
          0.5 - r.NextDouble(),
          r.NextDouble(), r.NextDouble());
      }

      return lSpec;
    }

    private void testResize(int areas_min, int areas_max, int n_layouts, int n_resizes)
    {
      StreamWriter sw = new StreamWriter("performance-resize.csv");
      sw.WriteLine("areas,vars,constraints,time,result,value");
      // areas_max is exclusive.
      for (int n_areas = areas_min; n_areas < areas_max; n_areas++)
        for (int l = 0; l < n_layouts; l++)
        {
          // Suspending layout avoids a layout pass for each button Generate adds.
          // ResumeLayout(false) does not lay out either, so setting Size triggers the first solve.
          SuspendLayout();
          le.LayoutSpec = Generate(n_areas, 0);
          ResumeLayout(false);
          Size = new Size(800, 600);

          Random r = new Random();

          // Offsets lie in -99..100 and are applied to both axes. They are drawn before the timer
          // starts, so random generation is not timed.
          int[] sizes = new int[n_resizes];
          for (int i = 0; i < n_resizes; i++)
            sizes[i] = 100 - r.Next(200);

          DateTime start = DateTime.Now;

          for (int i = 0; i < n_resizes; i++)
            Size = new Size(800 + sizes[i], 600 + sizes[i]);

          DateTime end = DateTime.Now;

          TimeSpan t = end - start;
          // One tick is 100 ns, so this gives the mean milliseconds per resize. For example,
          // 2,000,000 ticks over 20 resizes gives 10.
          double millis = 100.0 * t.Ticks / (n_resizes * 1e6);

          sw.WriteLine(
            le.LayoutSpec.Areas.Count + "," +
            le.LayoutSpec.Variables.Count + "," +
            le.LayoutSpec.Constraints.Count + "," +
            millis + "," +
            le.LayoutSpec.Result + "," +
            le.LayoutSpec.ObjectiveValue
            );
          sw.Flush();

          le.LayoutSpec.Remove();
        }
      sw.Close();
    }

    private void testConstraints(int n_constraints, int n_areas, int n_layouts, int n_resizes)
    {
      StreamWriter sw = new StreamWriter("performance-constraints.csv");
      sw.WriteLine("areas,vars,constraints,time,result,value");
      // The constraint count starts at 100 whatever the arguments are, and n_constraints is
      // exclusive. Otherwise the steps match testResize.
      for (int n = 100; n < n_constraints; n++)
        for (int l = 0; l < n_layouts; l++)
        {
          SuspendLayout();
          le.LayoutSpec = Generate(n_areas, n);
          ResumeLayout(false);
          Size = new Size(800, 600);

          Random r = new Random();

          int[] sizes = new int[n_resizes];
          for (int i = 0; i < n_resizes; i++)
            sizes[i] = 100 - r.Next(200);

          DateTime start = DateTime.Now;

          for (int i = 0; i < n_resizes; i++)
            Size = new Size(800 + sizes[i], 600 + sizes[i]);

          DateTime end = DateTime.Now;

          TimeSpan t = end - start;
          double millis = 100.0 * t.Ticks / (n_resizes * 1e6);

          sw.WriteLine(
            le.LayoutSpec.Areas.Count + "," +
            le.LayoutSpec.Variables.Count + "," +
            le.LayoutSpec.Constraints.Count + "," +
            millis + "," +
            le.LayoutSpec.Result + "," +
            le.LayoutSpec.ObjectiveValue
            );
          sw.Flush();

          le.LayoutSpec.Remove();
        }
      sw.Close();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    void InitializeComponent()
    {
      this.SuspendLayout();
      // 
      // Form1
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(292, 266);
      this.Name = "Form1";
      this.Text = "Test";
      this.ResumeLayout(false);

    }

    /// <summary>
    /// Shows the form; "resize areas_min areas_max n_layouts n_resizes" or "constraints
    /// n_constraints n_areas n_layouts n_resizes" runs that measurement instead, with no window.
    /// </summary>
    [STAThread]
    static void Main(string[] args)
    {
      // The form and its 100-area layout are built even when a measurement is run.
      Form1 form = new Form1();
      if (args.Length == 0)
        Application.Run(form);
      else if (args[0] == "resize")
        form.testResize(int.Parse(args[1]), int.Parse(args[2]), int.Parse(args[3]), int.Parse(args[4]));
      else if (args[0] == "constraints")
        form.testConstraints(int.Parse(args[1]), int.Parse(args[2]), int.Parse(args[3]), int.Parse(args[4]));
    }

    #region LayoutEngine

    public override LayoutEngine LayoutEngine { get { return le; } }
    
    #endregion
  }
}
