/*
 * Reads TortazoLines.txt from the user's Documents folder into the model's LineObjects and opens
 * the line export form, or shows a message when the file is missing or holds no data rows. The
 * first non-blank line is the header: ReadHeaders stores the position of each known column name in
 * the static index fields. ReadTextFile then maps every later line's cells to LineObject
 * properties by comparing each cell's position with those indexes. ReadHeaders must therefore run
 * before any data row is read, which the isHeader flag ensures.
 */
using TortazoExport;
using TortazoModel;
using System.Text;

namespace TortazoReport;

public static class TortazoLineReport
{
    public static void Report()
    {
        string documentRoot = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        string filePath = Path.Combine(documentRoot,"TortazoLines.txt");
        FileInfo fileInfo = new FileInfo(filePath);

        // Stops before any model is built; nothing is read or shown beyond this message.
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
        // A file holding only a header, or only blank lines, leaves the list empty, and the form
        // is never opened.
        if (!model.LineObjects.Any())
        {
            MessageBox.Show($"Ingen Enlinje blokker!", "TORTAZO", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return;
        }

        var frm = new ExportLineForm(model);
        frm.ShowDialog();
    }

    /// <summary>
    /// Column positions found in the header. A value of -1 means the column was absent, and since a
    /// cell position is never negative, that property is then never set.
    /// </summary>
    static int _blockName = -1;
    static int _ford = -1;
    static int _kurs = -1;
    static int _sikr = -1;
    static int _typ = -1;
    static int _kont = -1;
    static int _typ1 = -1;
    static int _kabel = -1;
    static int _kabnr = -1;
    static int _adr1 = -1;
    static int _last = -1;
    static int _mrk1 = -1;
    static int _rklist = -1;
    static int _rklemme = -1;
    static int _forlegn = -1;

    private static void ReadTextFile(FileInfo fileInfo, TortazoModel.TortazoModel model)
    {
        bool isHeader = true;
        // Registering the code-pages provider makes code page 1252 available to GetEncoding on
        // .NET runtimes that ship without it; the file is decoded as Windows-1252.
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        var iso = Encoding.GetEncoding(1252);
        using StreamReader sr = new StreamReader(fileInfo.FullName, iso);
        while (!sr.EndOfStream)
        {
            string? line = sr.ReadLine();
            if (string.IsNullOrWhiteSpace(line))
                continue;
            // Quoted cells may contain commas; the splitter strips the quotes and the surrounding
            // whitespace.
            var cells = line.SplitWithQualifier(',', '\'', true);

            int colIndex = 0;
            var lineObject = new LineObject();

            // The header line yields no LineObject; the one created above is discarded.
            if (isHeader)
            {
                ReadHeaders(cells);
                isHeader = false;
            }
            else
            {
                foreach (var item in cells)
                {
                    string cell = item.Trim();

                    // Each cell goes to at most one property. A row shorter than the header leaves
                    // the remaining properties unset, and extra cells past the known columns are
                    // ignored.
                    if (colIndex == _blockName)
                    {
                        lineObject.LineBlockName = cell;
                    }
                    else if (colIndex == _ford)
                    {
                        lineObject.Ford = cell;
                    }
                    else if (colIndex == _kurs)
                    {
                        lineObject.Kurs = cell;
                    }
                    else if (colIndex == _sikr)
                    {
                        lineObject.Sikr = cell;
                    }
                    else if (colIndex == _typ)
                    {
                        lineObject.Typ = cell;
                    }
                    else if (colIndex == _kont)
                    {
                        lineObject.Kont = cell;
                    }
                    else if (colIndex == _typ1)
                    {
                        lineObject.Typ1 = cell;
                    }
                    else if (colIndex == _kabel)
                    {
                        lineObject.Kabel = cell;
                    }
                    else if (colIndex == _kabnr)
                    {
                        lineObject.Kabnr = cell;
                    }
                    else if (colIndex == _adr1)
                    {
                        lineObject.Adr1 = cell;
                    }
                    else if (colIndex == _last)
                    {
                        lineObject.Last = cell;
                    }
                    else if (colIndex == _mrk1)
                    {
                        lineObject.Mrk1 = cell;
                    }
                    else if (colIndex == _rklist)
                    {
                        lineObject.Rklist = cell;
                    }
                    else if (colIndex == _rklemme)
                    {
                        lineObject.Rklemme = cell;
                    }
                    else if (colIndex == _forlegn)
                    {
                        lineObject.Forlegn = cell;
                    }
                    colIndex++;
                }
                // Every non-blank data row adds one object, even when no cell matched a known
                // column.
                model.LineObjects.Add(lineObject);
            }
        }
    }

    /// <summary>
    /// Header text must match exactly, including case. If a name appears twice, the later position
    /// wins; unknown headers are skipped but still counted.
    /// </summary>
    private static void ReadHeaders(IEnumerable<string> cells)
    {
        int colIndex = 0;
        foreach (var cell in cells)
        {
            if (cell == "BL:NAME")
            {
                _blockName = colIndex;
            }
            else if (cell == "FORD")
            {
                _ford = colIndex;
            }
            else if (cell == "KURS")
            {
                _kurs = colIndex;
            }
            else if (cell == "SIKR")
            {
                _sikr = colIndex;
            }
            else if (cell == "TYP")
            {
                _typ = colIndex;
            }
            else if (cell == "KONT")
            {
                _kont = colIndex;
            }
            else if (cell == "TYP1")
            {
                _typ1 = colIndex;
            }
            else if (cell == "KABEL")
            {
                _kabel = colIndex;
            }
            else if (cell == "KABNR")
            {
                _kabnr = colIndex;
            }
            else if (cell == "ADR1")
            {
                _adr1 = colIndex;
            }
            else if (cell == "LAST")
            {
                _last = colIndex;
            }
            else if (cell == "MRK1")
            {
                _mrk1 = colIndex;
            }
            else if (cell == "RKLIST")
            {
                _rklist = colIndex;
            }
            else if (cell == "RKLEMME")
            {
                _rklemme = colIndex;
            }
            else if (cell == "FORLEGN")
            {
                _forlegn = colIndex;
            }
            // colIndex advances for every cell, matched or not, so the stored indexes equal each
            // cell's position in the split line.
            colIndex++;
        }
    }
}
