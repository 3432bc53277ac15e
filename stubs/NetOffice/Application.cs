// Stands in for NetOffice.ExcelApi.Application (Excel itself): the books live in ClosedXML,
// and showing Excel (Visible = true) saves each open book as an .xlsx file and prints its path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace NetOffice.ExcelApi
{
    public class Application
    {
        private bool m_Visible;

        public Application()
        {
            Workbooks = new Workbooks(this);
        }

        public Workbooks Workbooks { get; }

        internal Workbook ActiveWorkbook { get; set; }

        public bool DisplayAlerts { get; set; } = true;

        public Range ActiveCell => ActiveWorkbook?.ActiveCell;

        public bool Visible
        {
            get => m_Visible;
            set
            {
                m_Visible = value;
                if (!value)
                    return;
                // Only books without a FullName are saved, each to the first unused temp path
                // BaseName1.xlsx, BaseName2.xlsx and so on.
                foreach (var workbook in Workbooks.Items.Where(w => w.FullName == null))
                    workbook.SaveShown(NextFileName(workbook.BaseName));
            }
        }

        public Range Range(object cell1)
        {
            return ((Worksheet)ActiveWorkbook.ActiveSheet).Range(cell1);
        }

        public void Goto(object reference)
        {
            ActiveWorkbook.Goto(reference.ToString());
        }

        public void Quit()
        {
            // Unlike NetOffice's Quit, which closes Excel, this only drops the books without
            // saving them.
            Workbooks.Items.Clear();
            ActiveWorkbook = null;
        }

        private static string NextFileName(string baseName)
        {
            var folder = Path.GetTempPath();
            for (var i = 1; ; i++)
            {
                var path = Path.Combine(folder, $"{baseName}{i}.xlsx");
                if (!File.Exists(path))
                    return path;
            }
        }
    }

    public class Workbooks
    {
        private readonly Application m_Application;

        internal Workbooks(Application application)
        {
            m_Application = application;
        }

        internal List<Workbook> Items { get; } = new List<Workbook>();

        public Workbook Add()
        {
            return Add(null);
        }

        public Workbook Add(object template)
        {
            var workbook = new Workbook(template as string);
            Items.Add(workbook);
            m_Application.ActiveWorkbook = workbook;
            return workbook;
        }
    }
}
