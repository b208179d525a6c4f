/*
 * Eight control kinds, with None last, so its implicit underlying value is 7.
 */
namespace ObleTra.Controls.Types
{
    public enum CustomControlType
    {
        TextBox,
        DropDownList,
        FindDropDownList,
        CheckBox,
        MaskedTextBox,
        DateTimePicker,
        MultiColumnComboBox,
        None
    }
}
