// The user's hand on the host's windows, typed as commands: list, click, type into, tick, choose, edit grid cells, sort a grid by a column (its header clicked),
// switch tab and close the open forms, and picture the screen (palette sets and dialogs). A line typed while a dialog is open runs in it.
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Hosting
{
    public static partial class CommandLine
    {
        public static void RegisterFormCommands()
        {
            Register("UIFORMS", ListForms);
            Register("UICLICK", () => WithControl<Control>(2, (c, a) => Click(c)));
            Register("UITEXT", () => WithControl<Control>(3, (c, a) => c.Text = a[2]));
            Register("UICHECK", () => WithControl<CheckBox>(3, (c, a) => c.Checked = a[2] == "1" || a[2].Equals("ja", StringComparison.OrdinalIgnoreCase)));
            Register("UICOMBO", () => WithControl<ComboBox>(3, (c, a) => c.SelectedIndex = c.FindStringExact(a[2])));
            Register("UITAB", () => WithControl<TabPage>(2, (c, a) => ((TabControl)c.Parent).SelectedTab = (TabPage)c));
            Register("UICELL", () => WithControl<DataGridView>(5, (g, a) => EditCell(g, a[2], a[3], a[4]), 4));
            Register("UICELLCLICK", () => WithControl<DataGridView>(4, (g, a) => ClickCell(g, a[2], a[3])));
            Register("UISORT", () => WithControl<DataGridView>(3, (g, a) => g.Sort(g.Columns[a[2]], System.ComponentModel.ListSortDirection.Ascending)));
            Register("UIGRID", () => WithControl<DataGridView>(2, (g, a) => WriteGrid(g)));
            Register("UICLOSE", () => WithForm(1, (f, a) => f.Close()));
            Register("UISNAP", () => Snap((ReadLine() ?? string.Empty).Trim()));
        }

        private static Form FindForm(string name)
        {
            return System.Windows.Forms.Application.OpenForms.Cast<Form>().Reverse()
                .FirstOrDefault(f => f.Visible && (f.Name == name || f.Text == name || f.GetType().Name == name));
        }

        private static string[] Arguments(int count, int minimum)
        {
            var line = ReadLine() ?? string.Empty;
            var parts = line.Trim().Split(new[] { ' ' }, count, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length < minimum)
            {
                Output.WriteLine("\nFor få argumenter: " + line);
                return null;
            }

            return parts.Concat(Enumerable.Repeat(string.Empty, count - parts.Length)).ToArray();
        }

        private static void WithForm(int count, Action<Form, string[]> action)
        {
            var args = Arguments(count, count);
            if (args == null)
            {
                return;
            }

            var form = FindForm(args[0]);
            if (form == null)
            {
                Output.WriteLine("\nFant ikke vinduet " + args[0] + ".");
                return;
            }

            action(form, args);
        }

        private static void WithControl<T>(int count, Action<T, string[]> action, int minimum = -1) where T : Control
        {
            WithFormControl(count, minimum < 0 ? count : minimum, action);
        }

        private static void WithFormControl<T>(int count, int minimum, Action<T, string[]> action) where T : Control
        {
            var args = Arguments(count, minimum);
            if (args == null)
            {
                return;
            }

            var form = FindForm(args[0]);
            var found = form?.Controls.Find(args[1], true).OfType<T>().ToList();
            var control = found?.FirstOrDefault(c => c.Visible) ?? found?.FirstOrDefault();
            if (control == null)
            {
                Output.WriteLine("\nFant ikke " + args[1] + " i vinduet " + args[0] + ".");
                return;
            }

            action(control, args);
        }

        private static void ListForms()
        {
            foreach (Form form in System.Windows.Forms.Application.OpenForms)
            {
                if (!form.Visible)
                {
                    continue;
                }

                Output.Write("\n" + form.Name + " \"" + form.Text + "\" (" + form.GetType().Name + ")" + (form.Modal ? " modal" : string.Empty));
            }

            Output.WriteLine();
        }

        private static void Click(Control control)
        {
            if (control is Button button)
            {
                button.PerformClick();
                return;
            }

            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(control, new object[] { EventArgs.Empty });
        }

        private static DataGridViewCell Cell(DataGridView grid, string row, string column)
        {
            var col = grid.Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => c.Name == column || c.HeaderText == column || c.DataPropertyName == column);
            var columnIndex = col?.Index ?? int.Parse(column);
            var cell = grid.Rows[int.Parse(row)].Cells[columnIndex];
            grid.CurrentCell = cell;
            return cell;
        }

        private static void EditCell(DataGridView grid, string row, string column, string value)
        {
            var cell = Cell(grid, row, column);
            if (value.Length == 0)
            {
                return;
            }

            if (cell is DataGridViewCheckBoxCell)
            {
                cell.Value = value == "1" || value.Equals("true", StringComparison.OrdinalIgnoreCase) || value.Equals("ja", StringComparison.OrdinalIgnoreCase);
                grid.EndEdit();
            }
            else if ((grid.IsCurrentCellInEditMode || grid.BeginEdit(true)) && grid.EditingControl != null)
            {
                grid.EditingControl.Text = value;
                grid.NotifyCurrentCellDirty(true);
                grid.EndEdit();
            }
            else
            {
                cell.Value = cell.ParseFormattedValue(value, cell.InheritedStyle, null, null);
            }

            Output.WriteLine("\n" + grid.Name + "[" + row + ", " + grid.Columns[cell.ColumnIndex].Name + "] = " + cell.FormattedValue);
        }

        private static void ClickCell(DataGridView grid, string row, string column)
        {
            var cell = Cell(grid, row, column);
            var args = new object[] { new DataGridViewCellEventArgs(cell.ColumnIndex, cell.RowIndex) };
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
            typeof(DataGridView).GetMethod("OnCellClick", flags)?.Invoke(grid, args);
            typeof(DataGridView).GetMethod("OnCellContentClick", flags)?.Invoke(grid, args);
        }

        private static void WriteGrid(DataGridView grid)
        {
            var columns = grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).ToList();
            Output.Write("\n" + string.Join(" | ", columns.Select(c => c.HeaderText)));
            foreach (DataGridViewRow row in grid.Rows)
            {
                Output.Write("\n" + string.Join(" | ", columns.Select(c => Convert.ToString(row.Cells[c.Index].FormattedValue))));
            }

            Output.WriteLine("\n(" + grid.Rows.Count + " rader)");
        }

        private static void Snap(string file)
        {
            System.Windows.Forms.Application.DoEvents();
            using (var process = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("import", "-window root \"" + file + "\"") { UseShellExecute = false }))
            {
                process?.WaitForExit();
            }

            Output.WriteLine("\nBilde av skjermen lagret i " + file + ".");
        }
    }
}
