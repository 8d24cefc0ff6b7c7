/*
 * Builds a layout with two top areas split by one x tab and one full-width bottom area below one y
 * tab, then prints the minimum, preferred and maximum sizes after each content size change.
 */
using System;
using ALM;
using LinearProgramming;
namespace LayoutSpecTest
{
    class Program
    {
        static void Main(string[] args)
        {
            LayoutSpec spec = new LayoutSpec();
            XTab tab1 = spec.AddXTab();
            YTab tab2 = spec.AddYTab();
            Area area1 = spec.AddArea(spec.Left, spec.Top, tab1, tab2);
            Area area2 = spec.AddArea(tab1, spec.Top, spec.Right, tab2);
            Area area3 = spec.AddArea(spec.Left, tab2, spec.Right, spec.Bottom);
            // Encodes 2*tab1 - Right = 0, so tab1 sits at half the right edge; with Right at 200,
            // tab1 is 100.
            spec.AddConstraint(new double[2] { 2, -1 }, new Variable[2] { tab1, spec.Right }, OperatorType.EQ, 0);
            // Same rule vertically: tab2 is half of Bottom.
            spec.AddConstraint(new double[2] { 2, -1 }, new Variable[2] { tab2, spec.Bottom }, OperatorType.EQ, 0);
            Console.WriteLine(spec.MinSize + ", " + spec.PreferredSize + ", " + spec.MaxSize);

            // Sizes are reprinted after each content limit.
            area3.MaxContentSize = new System.Drawing.Size(100, 80);
            Console.WriteLine(spec.MinSize + ", " + spec.PreferredSize + ", " + spec.MaxSize);

            area3.MinContentSize = new System.Drawing.Size(50, 20);
            Console.WriteLine(spec.MinSize + ", " + spec.PreferredSize + ", " + spec.MaxSize);
            Console.ReadKey();
        }
    }
}
