namespace ObleTra.Controls.Themes
{
    /// <summary>
    /// Specifies the different rendering modes.
    /// </summary>
    public enum RenderingMode
    {
        /// <summary>
        /// Custom uses this library's own drawing instead of the system or professional renderer.
        /// </summary>
        System,
        Professional,
        Custom
    }
}
