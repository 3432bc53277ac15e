/*
 * Shows a dialog for exporting the model's objects in one of three ways: an Excel list, an Excel
 * summary with grouping and price options, or a delimited text file. The radio buttons decide
 * which option groups are enabled, through UpdateControls, which runs at construction and on each
 * radio change. OK locks the inputs, sizes the progress bar to the object count and passes the bar
 * to the chosen exporter. On success the dialog closes with OK; on an exception it shows the error
 * and unlocks the inputs.
 */
using System;
using System.Windows.Forms;
using TortazoModel;

namespace TortazoExport
{
    public partial class ExportTortazoForm : Form
    {
        private readonly TortazoModel.TortazoModel m_TortazoModel;

        public ExportTortazoForm(TortazoModel.TortazoModel tortazoModel)
        {
            InitializeComponent();
            m_TortazoModel = tortazoModel;
            // Preselecting ";" keeps Separator from starting as an empty string.
            cmbSeparator.SelectedIndex = 0;
            UpdateControls();
        }

        /// <summary>
        /// "Tab" is listed as a word and mapped to a tab character here; any other text, including
        /// text typed into the box, is used as it stands.
        /// </summary>
        private string Separator => cmbSeparator.Text == "Tab" ? "\t" : cmbSeparator.Text;

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // A text export with no file name opens the save dialog first; cancelling it
                // returns before any control is disabled.
                if (rbTextFile.Checked && string.IsNullOrWhiteSpace(txtFileName.Text) && !ChooseTextFile())
                    return;

                var customOptions = new CustomOptions
                {
                    Tortazo = chkTortazo.Checked,
                    Url = chkUrl.Checked,
                    Symbol = chkSymbol.Checked,
                    Pos = chkPos.Checked,
                    Rotation = chkRotation.Checked,
                    Scale = chkScale.Checked
                };

                grpExport.Enabled = false;
                grpColumns.Enabled = false;
                grpTotal.Enabled = false;
                grpTextFile.Enabled = false;
                btnOK.Enabled = false;
                progressBar.Style = ProgressBarStyle.Continuous;
                progressBar.Minimum = 0;
                progressBar.Maximum = m_TortazoModel.TortazoObjects.Count;
                progressBar.Value = 0;
                progressBar.Visible = true;
                lblProgress.Visible = true;

                if (rbExcelList.Checked)
                    ExcelReport.ExportToExcel(m_TortazoModel, progressBar, customOptions);
                else if (rbExcelTotal.Checked)
                    TotalExcelReport.ExcelReport(m_TortazoModel, progressBar, chkGroupNsKode.Checked,
                        chkGroupRom.Checked, chkGroupDiv.Checked, chkShowPrice.Checked);
                else
                    TextFileReport.ExportToTextFile(m_TortazoModel, txtFileName.Text, progressBar, customOptions,
                        chkHeader.Checked, Separator);
            }
            catch (Exception oEx)
            {
                MessageBox.Show("Det oppstod en feil under TORTAZO eksport!\n" + oEx,
                    "Feil", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                // Only these two are re-enabled directly; UpdateControls restores the three option
                // groups to match the selected radio.
                grpExport.Enabled = true;
                btnOK.Enabled = true;
                UpdateControls();
                return;
            }

            MessageBox.Show("Eksporten er fullført!", "Eksport", MessageBoxButtons.OK, MessageBoxIcon.Information);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            ChooseTextFile();
        }

        private bool ChooseTextFile()
        {
            saveFileDialog.FileName = txtFileName.Text;
            // On cancel this returns false and leaves the file name unchanged.
            if (saveFileDialog.ShowDialog(this) != DialogResult.OK)
                return false;

            txtFileName.Text = saveFileDialog.FileName;
            return true;
        }

        private void rbExport_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        private void UpdateControls()
        {
            // Column choices apply to the list and text exports; grouping and price apply only to
            // the summary.
            grpColumns.Enabled = !rbExcelTotal.Checked;
            grpTotal.Enabled = rbExcelTotal.Checked;
            grpTextFile.Enabled = rbTextFile.Checked;
        }
    }
}
