/*
 * Names the two export formats: CSV and Excel.
 */
namespace EasyDirect.Common.Enums
{
    public enum ExportType
    {
        Csv, 
        Excel
    }
}
