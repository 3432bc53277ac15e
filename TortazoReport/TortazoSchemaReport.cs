/*
 * Reads TortazoSkjemaListe.txt from the user's Documents folder into the model's TortazoSchemas
 * and passes the filled model to the schema export in TortazoExport. It shows a message instead
 * when the file is missing or has no data rows. As in the other readers, the first non-blank line
 * sets the static column indexes via ReadHeaders. Every later line then becomes one TortazoSchema
 * whose properties are filled by cell position.
 */
using TortazoModel;
using System.Text;

namespace TortazoReport;

public static class TortazoSchemaReport
{
    public static void Report()
    {
        string documentRoot = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        string filePath = Path.Combine(documentRoot,"TortazoSkjemaListe.txt");
        FileInfo fileInfo = new FileInfo(filePath);

        if (!fileInfo.Exists)
        {
            MessageBox.Show($"Finner ikke tekstfilen: {filePath}", "Rapport", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return;
        }
        var model = new TortazoModel.TortazoModel();

        ShowReport(fileInfo, model);
    }
    private static void ShowReport(FileInfo fileInfo, TortazoModel.TortazoModel model)
    {
        ReadTextFile(fileInfo, model);
        if (!model.TortazoSchemas.Any())
        {
            MessageBox.Show($"Ingen TORTAZO skjema blokker!", "TORTAZO", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return;
        }

        // This class shares its name with the export class, so the fully qualified name is needed
        // to call the export rather than this type.
        TortazoExport.TortazoSchemaReport.ExportToExcel(model);
    }

    /// <summary>
    /// Header positions of the five known columns; -1 means the column is absent and never matches
    /// a cell position.
    /// </summary>
    static int _produktName = -1;
    static int _komp = -1;
    static int _type = -1;
    static int _ref = -1;
    static int _keyId = -1;

    private static void ReadTextFile(FileInfo fileInfo, TortazoModel.TortazoModel model)
    {
        bool isHeader = true;
        // Code page 1252 needs the registered provider on runtimes without built-in code pages.
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        var iso = Encoding.GetEncoding(1252);
        using StreamReader sr = new StreamReader(fileInfo.FullName, iso);
        while (!sr.EndOfStream)
        {
            string? line = sr.ReadLine();
            if (string.IsNullOrWhiteSpace(line))
                continue;
            var cells = line.SplitWithQualifier(',', '\'', true);

            int colIndex = 0;
            var tortazoSchema = new TortazoSchema();

            // The header row produces no schema; the object created above goes unused.
            if (isHeader)
            {
                ReadHeaders(cells);
                isHeader = false;
            }
            else
            {
                // A short row leaves its trailing properties unset, and cells after the known
                // columns are ignored.
                foreach (var item in cells)
                {
                    string cell = item.Trim();

                    if (colIndex == _produktName)
                    {
                        tortazoSchema.ProduktNavn = cell;
                    }
                    else if (colIndex == _komp)
                    {
                        tortazoSchema.Komp = cell;
                    }
                    else if (colIndex == _type)
                    {
                        tortazoSchema.Type = cell;
                    }
                    else if (colIndex == _ref)
                    {
                        tortazoSchema.Ref = cell;
                    }
                    else if (colIndex == _keyId)
                    {
                        tortazoSchema.KeyId = cell;
                    }
                    colIndex++;
                }
                model.TortazoSchemas.Add(tortazoSchema);
            }
        }
    }

    private static void ReadHeaders(IEnumerable<string> cells)
    {
        int colIndex = 0;
        foreach (var cell in cells)
        {
            // Header names must match exactly, including case. A duplicate header keeps its last
            // position, and unmatched names still advance colIndex.
            if (cell == "PRODUKT_NAVN")
            {
                _produktName = colIndex;
            }
            else if (cell == "KOMP")
            {
                _komp = colIndex;
            }
            else if (cell == "TYPE")
            {
                _type = colIndex;
            }
            else if (cell == "REF")
            {
                _ref = colIndex;
            }
            else if (cell == "KEY_ID")
            {
                _keyId = colIndex;
            }
            colIndex++;
        }
    }
}
