/*
 * Reads TortazoObjects.txt from the user's Documents folder into the model's TortazoObjects and
 * opens the object export form, or shows a message when the file is missing or has no data rows.
 * The header line fixes where each known column sits, and those positions are kept in static index
 * fields. Each later line is split into cells, and every cell is routed by its position to one
 * TortazoObject property. Text columns are copied as trimmed strings, while position, rotation and
 * scale columns are parsed as invariant-culture numbers and skipped when parsing fails.
 */
using TortazoExport;
using TortazoModel;
using System.Text;

namespace TortazoReport;

public static class TortazoObjectReport
{
    public static void Report()
    {
        string documentRoot = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        string filePath = Path.Combine(documentRoot,"TortazoObjects.txt");
        FileInfo fileInfo = new FileInfo(filePath);

        // When the file is missing, only the message is shown and no model is read.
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
        // Only data rows create objects, so a header-only file ends here.
        if (!model.TortazoObjects.Any())
        {
            MessageBox.Show($"Ingen TORTAZO blokker!", "TORTAZO", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return;
        }

        var frm = new ExportTortazoForm(model);
        frm.ShowDialog();
    }

    /// <summary>
    /// Header positions of each column. A value of -1 marks a column the header lacked; no cell
    /// position can match it, so that property is left as constructed.
    /// </summary>
    static int _blockName = -1;
    static int _positionX = -1;
    static int _positionY = -1;
    static int _positionZ = -1;
    static int _rotation = -1;
    static int _scaleX = -1;
    static int _scaleY = -1;
    static int _scaleZ = -1;
    static int _nsKode = -1;
    static int _produktNavn = -1;
    static int _tilleggskode = -1;
    static int _idNummer = -1;
    static int _rom = -1;
    static int _altRom = -1;
    static int _kursId = -1;
    static int _div = -1;
    static int _elNummer = -1;
    static int _pris = -1;
    static int _montPris = -1;
    static int _lengde = -1;
    static int _blockLayer = -1;
    static int _url = -1;
    static int _urlDesc = -1;

    private static void ReadTextFile(FileInfo fileInfo, TortazoModel.TortazoModel model)
    {
        bool isHeader = true;
        // The provider registration makes code page 1252 resolvable on runtimes without built-in
        // code pages; input is decoded as Windows-1252.
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        var iso = Encoding.GetEncoding(1252);
        using StreamReader sr = new StreamReader(fileInfo.FullName, iso);
        while (!sr.EndOfStream)
        {
            string? line = sr.ReadLine();
            if (string.IsNullOrWhiteSpace(line))
                continue;
            // Commas inside single-quoted cells stay in the cell; quotes and outer whitespace are
            // removed.
            var cells = line.SplitWithQualifier(',', '\'', true);

            // The first non-blank line is always treated as the header, whatever it contains.
            if (isHeader)
            {
                // The flag is cleared before the headers are parsed, so only the first line ever
                // reaches ReadHeaders.
                isHeader = false;
                ReadHeaders(cells);
            }
            else
            {
                int colIndex = 0;
                var tortazoObj = new TortazoObject();
                foreach (var item in cells)
                {
                    // Cells are routed by position through the chain below, so each cell sets at
                    // most one property. Cells beyond the last known column fall through every
                    // branch.
                    string cell = item.Trim();

                    if (colIndex == _blockName)
                    {
                        tortazoObj.TortazoBlockName = cell;
                    }
                    else if (colIndex == _positionX || colIndex == _positionY || colIndex == _positionZ)
                    {
                        if (GetDoubleValue(cell, out double dblValue))
                        {
                            // Position is assigned only when it is still null and a coordinate has
                            // parsed, so a row whose coordinates all fail leaves Position as
                            // constructed. If only some coordinates parse, the other axes keep
                            // whatever a new Point3D starts with.
                            tortazoObj.Position ??= new Point3D();
                            if (colIndex == _positionX)
                            {
                                tortazoObj.Position.X = dblValue;
                            }
                            else
                            {
                                if (colIndex == _positionY)
                                {
                                    tortazoObj.Position.Y = dblValue;
                                }
                                else
                                {
                                    tortazoObj.Position.Z = dblValue;
                                }
                            }
                        }
                    }
                    else if (colIndex == _rotation)
                    {
                        // An unparsable rotation leaves Rotation at its initial value rather than
                        // failing the row.
                        if (GetDoubleValue(cell, out double dblValue))
                        {
                            tortazoObj.Rotation = dblValue;
                        }

                    }
                    else if (colIndex == _scaleX || colIndex == _scaleY || colIndex == _scaleZ)
                    {
                        // Scale follows the same pattern as Position: the point is created on the
                        // first parsed value, and the axis is chosen by which scale column
                        // matched.
                        if (GetDoubleValue(cell, out double dblValue))
                        {
                            tortazoObj.Scale ??= new Point3D();
                            if (colIndex == _scaleX)
                            {
                                tortazoObj.Scale.X = dblValue;
                            }
                            else
                            {
                                if (colIndex == _scaleY)
                                {
                                    tortazoObj.Scale.Y = dblValue;
                                }
                                else
                                {
                                    tortazoObj.Scale.Z = dblValue;
                                }
                            }
                        }

                    }
                    else if (colIndex == _blockLayer)
                    {
                        // The BL:LAYER column fills Kapittel.
                        tortazoObj.Kapittel = cell;
                    }
                    else if (colIndex == _nsKode)
                    {
                        tortazoObj.NsKode = cell;
                    }
                    else if (colIndex == _produktNavn)
                    {
                        tortazoObj.ProduktNavn = cell;
                    }
                    else if (colIndex == _tilleggskode)
                    {
                        tortazoObj.Tilleggskode = cell;
                    }
                    else if (colIndex == _idNummer)
                    {
                        tortazoObj.IdNummer = cell;
                    }
                    else if (colIndex == _rom)
                    {
                        tortazoObj.Rom = cell;
                    }
                    else if (colIndex == _altRom)
                    {
                        tortazoObj.AltRom = cell;
                    }
                    else if (colIndex == _kursId)
                    {
                        tortazoObj.KursId = cell;
                    }
                    else if (colIndex == _div)
                    {
                        tortazoObj.Div = cell;
                    }
                    else if (colIndex == _elNummer)
                    {
                        tortazoObj.ElNummer = cell;
                    }
                    else if (colIndex == _pris)
                    {
                        tortazoObj.Pris = cell;
                    }
                    else if (colIndex == _montPris)
                    {
                        tortazoObj.MontPris = cell;
                    }
                    else if (colIndex == _lengde)
                    {
                        tortazoObj.Lengde = cell;
                    }
                    else if (colIndex == _url)
                    {
                        tortazoObj.HyperlinkAddress = cell;
                    }
                    else if (colIndex == _urlDesc)
                    {
                        tortazoObj.HyperlinkDescription = cell;
                    }
                    colIndex++;
                }
                // One object is added per non-blank data row, even if none of its cells matched a
                // known column.
                model.TortazoObjects.Add(tortazoObj);
            }
        }
    }

    /// <summary>
    /// Invariant culture with NumberStyles.Float accepts a dot decimal point, a leading sign and an
    /// exponent, such as -1.5 or 2E3, but rejects thousands separators. So 1,5 would fail, though
    /// an unquoted comma never reaches here because it splits the cell.
    /// </summary>
    private static bool GetDoubleValue(string value, out double doubleValue)
    {
        return Double.TryParse(value, System.Globalization.NumberStyles.Float,
                System.Globalization.CultureInfo.InvariantCulture, out doubleValue);
    }

    /// <summary>
    /// Header names must match exactly, including case. An unknown name is ignored but still
    /// advances the position, and a repeated name keeps its last position.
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
            else if (cell == "BL:X")
            {
                _positionX = colIndex;
            }
            else if (cell == "BL:Y")
            {
                _positionY = colIndex;
            }
            else if (cell == "BL:Z")
            {
                _positionZ = colIndex;
            }
            else if (cell == "BL:ORIENT")
            {
                _rotation = colIndex;
            }
            else if (cell == "BL:XSCALE")
            {
                _scaleX = colIndex;
            }
            else if (cell == "BL:YSCALE")
            {
                _scaleY = colIndex;
            }
            else if (cell == "BL:ZSCALE")
            {
                _scaleZ = colIndex;
            }
            else if (cell == "BL:LAYER")
            {
                _blockLayer = colIndex;
            }
            else if (cell == "NS_KODE")
            {
                _nsKode = colIndex;
            }
            else if (cell == "PRODUKT_NAVN")
            {
                _produktNavn = colIndex;
            }
            else if (cell == "TILLEGGSKODE")
            {
                _tilleggskode = colIndex;
            }
            else if (cell == "ID-NUMMER")
            {
                _idNummer = colIndex;
            }
            else if (cell == "ROM")
            {
                _rom = colIndex;
            }
            else if (cell == "ALT_ROM")
            {
                _altRom = colIndex;
            }
            else if (cell == "KURS-ID")
            {
                _kursId = colIndex;
            }
            else if (cell == "DIV")
            {
                _div = colIndex;
            }
            else if (cell == "EL_NUMMER")
            {
                _elNummer = colIndex;
            }
            else if (cell == "PRIS")
            {
                _pris = colIndex;
            }
            else if (cell == "MONT_PRIS")
            {
                _montPris = colIndex;
            }
            else if (cell == "LENGDE")
            {
                _lengde = colIndex;
            }
            else if (cell == "URL")
            {
                _url = colIndex;
            }
            else if (cell == "URLDesc")
            {
                _urlDesc = colIndex;
            }
            // colIndex is incremented for every header cell, so the stored indexes line up with
            // data cell positions from the same splitter.
            colIndex++;
        }
    }
}
