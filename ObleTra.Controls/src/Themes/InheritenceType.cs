namespace ObleTra.Controls.Themes
{
    /// <summary>
    /// Defines styles for inherited properties.
    /// </summary>
    public enum InheritenceType
    {
        /// <summary>
        /// FromContentPanel takes the value from the content panel; None keeps it local.
        /// </summary>
        FromContentPanel,
        None
    }
}
