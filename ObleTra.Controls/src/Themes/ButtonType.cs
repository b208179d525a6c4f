/*
 * Enumerates four button kinds: normal, split, menu item and drop-down.
 */
namespace ObleTra.Controls.Themes
{
    public enum ButtonType
    {
        NormalButton,
        SplitButton,
        MenuItem,
        DropDownButton
    }
}
