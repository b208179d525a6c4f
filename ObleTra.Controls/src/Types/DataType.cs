/*
 * Five data-type choices; Default comes last with implicit value 4.
 */
namespace ObleTra.Controls.Types
{
    public enum DataType
    {
        Alfanumerico,
        Enteros,
        Decimales,
        SoloTexto,
        Default
    }
}
