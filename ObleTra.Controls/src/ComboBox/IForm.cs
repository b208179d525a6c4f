/*
 * Form contract exposing an identifier and an after-row-select event passing sender and identity
 * objects.
 */
namespace ObleTra.Controls.ComboBox
{
    public delegate void AfterRowSelectEventHandler(object sender,object identity);
    public interface IForm
    {
        object Identificador { get; set; }
        event AfterRowSelectEventHandler AfterRowSelectEvent;
        void OnAfterRowSelect(object sender, object identity);
    }
}
