/*
 * Test helpers shared by the report tests. DocumentsFile plants or removes a text file in the
 * documents folder for one using block, then restores whatever was there before. Dialogs.Run
 * drives code that shows modal forms. A timer polls the open forms, records and closes message
 * boxes, and hands every other form to a callback, while console output is captured to collect the
 * workbook paths the code prints. Book.Rows reads such a workbook back as text and deletes it.
 * Parallel tests are turned off because these helpers share the documents folder, Console.Out and
 * the open forms.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ClosedXML.Excel;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TortazoReport.Tests
{
    /// <summary>A text file in the user's documents folder, as LT/BricsCAD leave it; the user's own file is put back afterwards.</summary>
    sealed class DocumentsFile : IDisposable
    {
        private readonly string m_Path;
        /// <summary>
        /// Holds the bytes of the file found before the test, or null when there was none; Dispose
        /// uses null to choose between deleting and restoring.
        /// </summary>
        private readonly byte[] m_Original;

        public DocumentsFile(string name, params string[] lines)
        {
            m_Path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), name);
            m_Original = File.Exists(m_Path) ? File.ReadAllBytes(m_Path) : null;
            // No lines means the test wants the file missing; otherwise the lines are joined by
            // CRLF, with a trailing CRLF, and written in code page 1252.
            if (lines.Length == 0)
                File.Delete(m_Path);
            else
                File.WriteAllText(m_Path, string.Join("\r\n", lines) + "\r\n", Encoding.GetEncoding(1252));
        }

        public void Dispose()
        {
            if (m_Original != null)
                File.WriteAllBytes(m_Path, m_Original);
            else
                File.Delete(m_Path);
        }
    }

    /// <summary>Runs what opens dialogs, answering each form as a user would and closing message boxes.</summary>
    static class Dialogs
    {
        /// <returns>The captions of the message boxes shown, and the books the Excel exports saved.</returns>
        public static (List<string> Messages, List<string> Books) Run(Action show, Action<Form> answer = null)
        {
            var messages = new List<string>();
            // Add returns false for a form already seen, so each form is handled once even though
            // the timer fires every 100 ms while it stays open.
            var handled = new HashSet<Form>();
            var output = new StringWriter();
            var stdout = Console.Out;
            // A Windows Forms timer ticks on the UI thread, and a shown dialog keeps pumping
            // messages, so ticks still arrive while show() blocks.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // ToList takes a snapshot, because closing forms changes Application.OpenForms.
                foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && handled.Add(f)).ToList())
                {
                    if (form.GetType().Name == "MessageBoxForm")
                    {
                        messages.Add(form.Text);
                        // BeginInvoke runs the close, or the answer for other forms, after this
                        // tick returns rather than inside the loop.
                        form.BeginInvoke((Action)form.Close);
                    }
                    else
                        form.BeginInvoke((Action)(() => answer(form)));
                }
            };
            Console.SetOut(output);
            timer.Start();
            try
            {
                show();
            }
            finally
            {
                // Restoring in finally keeps later tests from writing into this StringWriter if
                // show throws.
                timer.Stop();
                Console.SetOut(stdout);
            }
            // A printed line counts as a book only when it ends in .xlsx; the whole line is kept,
            // and Book.Rows opens it as a path.
            var books = output.ToString().Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries)
                .Where(l => l.EndsWith(".xlsx")).ToList();
            return (messages, books);
        }

        /// <summary>
        /// Searches nested controls too; Single throws unless exactly one control has the name, and
        /// the cast throws if that control is not a T.
        /// </summary>
        public static T Find<T>(this Form form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

        public static void Press(this Form form, string button) => form.Find<Button>(button).PerformClick();

        public static void Check(this Form form, string name, bool value = true)
        {
            var control = form.Controls.Find(name, true).Single();
            if (control is RadioButton radio)
                radio.Checked = value;
            else
                ((CheckBox)control).Checked = value;
        }
    }

    static class Book
    {
        /// <summary>The used rows of the first sheet as text (formulas evaluated); the file is removed.</summary>
        public static List<string[]> Rows(string path)
        {
            try
            {
                using (var book = new XLWorkbook(path))
                {
                    var sheet = book.Worksheet(1);
                    // The sheet's last used column is applied to every row, so all arrays have the
                    // same length. Rows count from row 1, so rows[0] is always the sheet's first
                    // row; a template with headers in row 3 gives them at rows[2].
                    var lastColumn = sheet.LastColumnUsed().ColumnNumber();
                    return Enumerable.Range(1, sheet.LastRowUsed().RowNumber())
                        .Select(r => Enumerable.Range(1, lastColumn)
                            .Select(c => sheet.Cell(r, c).Value.ToString()).ToArray())
                        .ToList();
                }
            }
            finally
            {
                // The workbook is deleted even when reading it throws.
                File.Delete(path);
            }
        }
    }
}
