/*
 * Sends the first command-line argument to one of three report readers. Also supplies the
 * quote-aware comma splitter that those readers use to break each text line into cells.
 */
using System.Text.RegularExpressions;

namespace TortazoReport;

static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        if (!args.Any())
            return;

        // "1" reads objects, "2" reads lines and "3" reads schemas; any other value, like having
        // no argument, ends without output.
        switch (args[0])
        {
            // Tortazo objekter
            case "1":
                TortazoObjectReport.Report();
                break;
            case "2":
                TortazoLineReport.Report();
                break;
            case "3":
                TortazoSchemaReport.Report();
                break;
            default:
                break;
        }
    }
}
// https://stackoverflow.com/questions/24370324/splitting-a-string-into-parts-while-respecting-qualified-content
public static class CsvSplitter
{
    public static IEnumerable<string> SplitWithQualifier(this string text, char delimiter, 
        char qualifier, bool stripQualifierFromResult)
    {
        // A delimiter matches only when an even number of qualifiers follows it, which means it
        // sits outside quotes. For example, a,'b,c',d splits into a, 'b,c' and d, and stripping
        // then gives b,c.
        var pattern = string.Format("{0}(?=(?:[^{1}]*{1}[^{1}]*{1})*(?![^{1}]*{1}))",
                           Regex.Escape(delimiter.ToString(System.Globalization.CultureInfo.InvariantCulture)),
                           Regex.Escape(qualifier.ToString(System.Globalization.CultureInfo.InvariantCulture)));
        var items = Regex.Split(text, pattern);
        if (stripQualifierFromResult == false)
            return items;


        return items.Select(s => s.Trim().Trim(qualifier)).ToArray();
    }
}
