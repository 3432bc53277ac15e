/*
 * Lets the user pick an Excel template for the line-object export, remembers the choice in
 * application settings and then runs LineObjectsReport.ExportToExcel with the form's progress bar.
 * The constructor fills the template list from the remembered folder. The browse button switches
 * that folder and refills the list. OK checks the chosen path, stores folder and file, locks the
 * inputs and exports. The stored LineSchemaFile setting is the only way the template path reaches
 * the report, so it must be written before the export starts.
 */
using System;
using System.IO;
using System.Windows.Forms;
using TortazoExport.Properties;
using TortazoModel;

namespace TortazoExport
{
    public partial class ExportLineForm : Form
    {
        private readonly TortazoModel.TortazoModel m_TortazoModel;

        public ExportLineForm(TortazoModel.TortazoModel tortazoModel)
        {
            InitializeComponent();
            m_TortazoModel = tortazoModel;
            // Runs after InitializeComponent because it fills the combo box, which must already
            // exist.
            PopulateExcelFiles();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Reads the combo Text rather than the selected item, so a path typed by hand is
                // accepted too; a malformed path throws here and is reported by the catch below.
                var fileInfo = new FileInfo(cmbExcelTemplates.Text);
                if (!fileInfo.Exists)
                {
                    MessageBox.Show("Angi et gyldig filnavn!", "Excel mal", MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                    return;
                }

                var settings = Settings.Default;
                settings.LineSchemaFolder = fileInfo.DirectoryName;
                // LineObjectsReport.ExportToExcel opens the template named by this setting, so it
                // has to be assigned before the export call below.
                settings.LineSchemaFile = fileInfo.FullName;
                settings.Save();

                cmbExcelTemplates.Enabled = false;
                btnBrowse.Enabled = false;
                btnOK.Enabled = false;
                progressBar.Style = ProgressBarStyle.Continuous;
                progressBar.Minimum = 0;
                // The maximum equals the number of line objects because ExportRows advances the
                // bar by one for each of them.
                progressBar.Maximum = m_TortazoModel.LineObjects.Count;
                progressBar.Value = 0;
                progressBar.Visible = true;

                LineObjectsReport.ExportToExcel(m_TortazoModel, progressBar);
            }
            catch (Exception oEx)
            {
                MessageBox.Show("Det oppstod en feil under TORTAZO export til Excel!\n" + oEx,
                    "Feil", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                // Unlocks the inputs after a failure so the user can pick another template and
                // retry without reopening the form.
                cmbExcelTemplates.Enabled = true;
                btnBrowse.Enabled = true;
                btnOK.Enabled = true;
                return;
            }

            MessageBox.Show("Eksporten er fullført!", "Eksport", MessageBoxButtons.OK, MessageBoxIcon.Information);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            var settings = Settings.Default;
            openFileDialog.InitialDirectory = settings.LineSchemaFolder;

            if (openFileDialog.ShowDialog(this) != DialogResult.OK)
                return;

            var fi = new FileInfo(openFileDialog.FileName);
            if (fi.Directory == null)
                return;

            // Only the in-memory setting changes here; Settings.Save is called only from the OK
            // handler.
            settings.LineSchemaFolder = fi.Directory.FullName;
            PopulateExcelFiles();
            // Set after repopulating, because assigning a new DataSource replaces the current
            // selection and text.
            cmbExcelTemplates.Text = openFileDialog.FileName;
        }

        private void PopulateExcelFiles()
        {
            var settings = Settings.Default;
            // With no stored folder, falls back to the plugin's Template folder under Program
            // Files.
            if (string.IsNullOrWhiteSpace(settings.LineSchemaFolder))
            {
                var dirPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles),
                    @"Autodesk\ApplicationPlugins\TORTAZO2027.bundle\Template");
                settings.LineSchemaFolder = dirPath;
            }

            // If the folder is missing, the combo keeps its current contents.
            if (!Directory.Exists(settings.LineSchemaFolder))
                return;

            var fileentries = Directory.GetFiles(settings.LineSchemaFolder, "*.xl*");
            cmbExcelTemplates.DataSource = fileentries;
            if (string.IsNullOrWhiteSpace(settings.LineSchemaFile))
                return;
            var fileInfo = new FileInfo(settings.LineSchemaFile);
            // The remembered file is shown even when it lies outside the listed folder, since only
            // its existence is checked.
            if (fileInfo.Exists)
                cmbExcelTemplates.Text = fileInfo.FullName;
        }
    }
}
