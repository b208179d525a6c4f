namespace ObleTra.Controls.Themes
{
    /// <summary>
    /// Specifies the different states of a MenuItem.
    /// </summary>
    public enum BlendRender
    {
        /// <summary>
        /// Item is enabled and unselected.
        /// </summary>
        Normal,

        /// <summary>
        /// Item is hovered, but not selected.
        /// </summary>
        Hover,

        /// <summary>
        /// Item is clicked and thus selected.
        /// </summary>
        Click,

        /// <summary>
        /// Item is checked but not subject to any other state.
        /// </summary>
        Check,

        /// <summary>
        /// Shortcut for all checked states.
        /// </summary>
        All = Check,
    } // enum BlendRender
} // namespace
