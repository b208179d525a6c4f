namespace ObleTra.Controls.Themes
{
    /// <summary>
    /// Defines the styles for the gripper.
    /// </summary>
    public enum GripType
    {
        /// <summary>
        /// Dotted or lined grip marks, or None for no gripper.
        /// </summary>
        Dotted,
        Lines,
        None
    }
}
