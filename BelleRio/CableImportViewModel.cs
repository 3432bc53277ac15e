/*
 * Loads the rows of a three-column CSV (product name, electrical number, NS code) into a list and
 * can write that list back to a file. Reading and writing both use the system default encoding and
 * the current culture, so the field separator follows the machine's regional settings.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using CommunityToolkit.Mvvm.ComponentModel;
using CsvHelper;
using CsvHelper.Configuration.Attributes;

namespace BelleRio
{
    public class CableImportViewModel : ObservableValidator
    {
        public string FileName { get; set; }
        public bool ClearList { get; set; }
        public List<CsvRow> CsvRows { get; set; } = new();
        
        public CableImportViewModel(string filename)
        {
            var info = new FileInfo(filename);
            // A missing file returns early, leaving FileName null and CsvRows empty.
            if (!info.Exists) return;
            FileName = info.FullName;

            // The true argument lets a byte-order mark in the file override the default encoding.
            using var streamReader = new StreamReader(info.FullName, Encoding.Default, true);
            using var reader = new CsvReader(streamReader, CultureInfo.CurrentCulture, leaveOpen: false);
            // ToList reads every row before both readers are disposed at the end of the
            // constructor.
            CsvRows = reader.GetRecords<CsvRow>().ToList();
        }

        public CableImportViewModel()
        {
            
        }

        public void Save(string filename)
        {
            var info = new FileInfo(filename);
            // false overwrites any existing file instead of appending to it.
            using var writer = new StreamWriter(info.FullName, false, Encoding.Default);
            using var csv = new CsvWriter(writer, CultureInfo.CurrentCulture, leaveOpen: false);
            csv.WriteRecords(CsvRows);
            writer.Flush();
        }

        public class CsvRow
        {
            /// <summary>
            /// Header names and column positions used for both reading and writing.
            /// </summary>
            [Index(0), Name("Produktnavn")] public string ProductName { get; set; }
            [Index(1), Name("ElNummer")] public string ElNo { get; set; }
            [Index(2), Name("NS-Kode")] public string NsCode { get; set; }
        }
    }
    
}
