/*
 * Two modes; ReadOnly is value 0 and thus the default.
 */
namespace ObleTra.Controls.Types
{
    public enum Mode
    {
        ReadOnly,
        Edit
    }
}
