// Stands in for NetOffice.ExcelApi.Enums.XlInsertShiftDirection (Excel's XlInsertShiftDirection).
namespace NetOffice.ExcelApi.Enums
{
    public enum XlInsertShiftDirection
    {
        xlShiftDown = -4121
    }
}
