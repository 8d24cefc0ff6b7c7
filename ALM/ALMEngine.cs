using System.Collections.Generic;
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
        /// The container of the last layout pass, which Edit edits.
        /// </summary>
        Control container;
        /// <summary>
        /// The container's controls before the editor's canvas took their place.
        /// </summary>
        List<Control> editedControls;
        internal EditForm editForm;

        /// <summary>
        /// Fixes Right and Bottom to the container's client size, solves, and puts each area's
        /// content in place. With no spec yet it does nothing.
        /// </summary>
        public override bool Layout(object container, LayoutEventArgs layoutEventArgs)
        {
            this.container = (Control)container;
            if (LayoutSpec == null) return false;
            Size size = this.container.ClientSize;
            LayoutSpec.Right.SetRange(size.Width, size.Width);
            LayoutSpec.Bottom.SetRange(size.Height, size.Height);
            if (LayoutSpec.Solve() == ResultType.OPTIMAL)
                foreach (Area area in LayoutSpec.Areas)
                    area.DoLayout();
            // The editor's canvas asks to fill the container.
            foreach (Control control in this.container.Controls)
                if (control.Dock == DockStyle.Fill)
                    control.Bounds = this.container.ClientRectangle;
            return false;
        }

        /// <summary>
        /// Opens the layout editor on the container of the last layout pass.
        /// </summary>
        public void Edit()
        {
            editedControls = new List<Control>();
            foreach (Control control in container.Controls)
                editedControls.Add(control);
            editForm = new EditForm(container, this);
            editForm.Show();
        }

        /// <summary>
        /// Gives the container back the controls it had before the editor, and lays it out
        /// again with the edits.
        /// </summary>
        public void QuitEdit()
        {
            container.Controls.Clear();
            container.Controls.AddRange(editedControls.ToArray());
            container.PerformLayout();
        }
    }
}
