/*
 * Four states; Normal is first, so a default-initialized value is Normal.
 */
namespace ObleTra.Controls.Types
{
    public enum EstadoActual
    {
        Normal,
        Nuevo,
        Editar,
        Eliminar
    }
}
