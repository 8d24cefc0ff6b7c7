namespace ALM
{
    /// <summary>
    /// Where an area puts its content between its x tabs. LEFT, RIGHT and CENTER give the content
    /// its preferred width (at most the cell's) on that side or centred; FILL gives it the whole
    /// cell less the margins; NONE leaves the content's x position and width as they are.
    /// </summary>
    public enum HorizontalAlignment { LEFT, RIGHT, CENTER, FILL, NONE }

    /// <summary>
    /// Where an area puts its content between its y tabs, as HorizontalAlignment does in x; NONE
    /// leaves the content's y position and height as they are.
    /// </summary>
    public enum VerticalAlignment { TOP, BOTTOM, CENTER, FILL, NONE }
}
