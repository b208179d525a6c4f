/*
 * Three advance choices, numbered implicitly 0 to 2: NextColumn, NextRow, NextRowColumn.
 */
namespace ObleTra.Controls.Types
{
    public enum ColumnAdvanceType
    {
        NextColumn,
        NextRow,
        NextRowColumn
    }
}
