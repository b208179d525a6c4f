namespace ObleTra.Controls.Themes
{
    /// <summary>
    /// Specifies the display status of the drop down arrow.
    /// </summary>
    public enum ArrowDisplay
    {
        /// <summary>
        /// Shows the arrow all the time, only on hover, or never.
        /// </summary>
        Always,
        Hover,
        Never
    }
}
