/*
 * Flags selecting which column groups the spreadsheet export writes, one flag per group.
 */
namespace TortazoExport
{
    public class CustomOptions
    {
        public bool Tortazo { get; set; }
        public bool Url { get; set; }
        public bool Symbol { get; set; }
        public bool Pos { get; set; }
        public bool Rotation { get; set; }
        public bool Scale { get; set; }
    }
}
