using LinearProgramming;

namespace ALM
{
    /// <summary>
    /// A vertical tab stop: an x position in the layout, a variable of its spec.
    /// </summary>
    public class XTab : Variable
    {
        internal XTab(LayoutSpec ls) : base(ls) { }
    }

    /// <summary>
    /// A horizontal tab stop: a y position in the layout, a variable of its spec.
    /// </summary>
    public class YTab : Variable
    {
        internal YTab(LayoutSpec ls) : base(ls) { }
    }
}
