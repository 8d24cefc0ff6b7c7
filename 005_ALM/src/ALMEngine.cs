using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using LinearProgramming;

namespace ALM
{
    /// <summary>
    /// Lays out a container from its LayoutSpec on every layout pass.
    /// </summary>
    public class ALMEngine : LayoutEngine
    {
        public LayoutSpec LayoutSpec { get; set; }

        /// <summary>
        /// Fixes Right and Bottom to the container's client size, solves, and puts each area's
        /// content in place. With no spec yet it does nothing.
        /// </summary>
        public override bool Layout(object container, LayoutEventArgs layoutEventArgs)
        {
            if (LayoutSpec == null) return false;
            Size size = ((Control)container).ClientSize;
            LayoutSpec.Right.SetRange(size.Width, size.Width);
            LayoutSpec.Bottom.SetRange(size.Height, size.Height);
            if (LayoutSpec.Solve() == ResultType.OPTIMAL)
                foreach (Area area in LayoutSpec.Areas)
                    area.DoLayout();
            return false;
        }
    }
}
