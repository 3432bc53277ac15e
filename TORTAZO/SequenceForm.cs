/*
 * Edits the numbering settings kept in application settings: start number, step, range display and
 * its separator, zero-padded width, prefix, suffix, one-line mode and target field. It shows a
 * four-line preview and saves everything when OK is pressed. The constructor loads the settings
 * with UpdateValues(false). All six text boxes and the range checkbox go through txt_TextChanged
 * to UpdatePreview, which builds each line with GetSequenceString. GetSequenceString also greys
 * out the separator controls and can overwrite invalid text boxes with saved values. The
 * _populated flag stops those writes from setting off further preview updates while loading or
 * formatting.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace TORTAZO
{
    public partial class SequenceForm : Form
    {
        public SequenceForm()
        {
            InitializeComponent();
            // Fills the controls from the saved settings and draws the first preview.
            this.UpdateValues(false);
        }

        /// <summary>
        /// With save true, it checks the three numeric boxes, stops at the first bad one with a
        /// message and returns false, so btnOK_Click leaves the dialog open. Otherwise it writes
        /// every value and persists them. With save false, it loads the controls from settings. In
        /// all other cases it returns true.
        /// </summary>
        private bool UpdateValues(bool save)
        {
            if (save)
            {
                int i;
                // Only the success of the parse matters here. The values are parsed again below
                // with int.Parse, which reads the same text under the same current culture, so it
                // cannot fail there.
                if (!int.TryParse(this.txtStartNo.Text, out i))
                {
                    MessageBox.Show(this.lblStartNo.Text + " inneholder ikke et numerisk verdi!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                if (!int.TryParse(this.txtStep.Text, out i))
                {
                    MessageBox.Show(this.lblStep.Text + " inneholder ikke et numerisk verdi!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                if (!int.TryParse(this.txtLeader.Text, out i))
                {
                    MessageBox.Show(this.lblLeader.Text + " inneholder ikke et numerisk verdi!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }

                TORTAZO.Properties.Settings.Default.Sequence_StartNo = int.Parse(this.txtStartNo.Text);
                TORTAZO.Properties.Settings.Default.Sequence_Step = int.Parse(this.txtStep.Text);
                TORTAZO.Properties.Settings.Default.Sequence_ShowStep = this.chkStepShow.Checked;
                TORTAZO.Properties.Settings.Default.Sequence_StepSeparator = this.txtStepSeparator.Text;

                TORTAZO.Properties.Settings.Default.Sequence_Leader = int.Parse(this.txtLeader.Text);
                TORTAZO.Properties.Settings.Default.Sequence_Prefix = this.txtPrefix.Text;
                TORTAZO.Properties.Settings.Default.Sequence_Sufix = this.txtSufix.Text;
                TORTAZO.Properties.Settings.Default.Sequence_EnLinje = this.chkEnlinje.Checked;

                // The chosen field key goes to a separate setting for each mode, so one-line and
                // normal mode each remember their own field. If nothing is selected, neither
                // setting changes.
                Common.ComboItemString item = this.cmbTORTAZO.SelectedItem as Common.ComboItemString;
                if (item != null)
                    if (this.chkEnlinje.Checked)
                        TORTAZO.Properties.Settings.Default.Sequence_EnLinjeField = item.Key;
                    else
                        TORTAZO.Properties.Settings.Default.Sequence_TortazoField = item.Key;

                TORTAZO.Properties.Settings.Default.Save();
            }
            else
            {
                // Each Text or Checked assignment below raises an event that would call
                // UpdatePreview. Holding the flag false keeps the preview from reading half-loaded
                // controls.
                _populated = false;
                this.txtStartNo.Text = TORTAZO.Properties.Settings.Default.Sequence_StartNo.ToString(CultureInfo.InvariantCulture);
                this.txtStep.Text = TORTAZO.Properties.Settings.Default.Sequence_Step.ToString(CultureInfo.InvariantCulture);

                this.chkStepShow.Checked = TORTAZO.Properties.Settings.Default.Sequence_ShowStep;
                this.txtStepSeparator.Text = TORTAZO.Properties.Settings.Default.Sequence_StepSeparator;

                this.txtLeader.Text = TORTAZO.Properties.Settings.Default.Sequence_Leader.ToString(CultureInfo.InvariantCulture);
                this.txtPrefix.Text = TORTAZO.Properties.Settings.Default.Sequence_Prefix;
                this.txtSufix.Text = TORTAZO.Properties.Settings.Default.Sequence_Sufix;
                // If this changes the value, chkEnlinje_CheckedChanged already runs
                // PopulateFields. The explicit call below covers the case where the value does not
                // change.
                this.chkEnlinje.Checked = TORTAZO.Properties.Settings.Default.Sequence_EnLinje;

                this.PopulateFields();

                _populated = true;
                this.UpdatePreview();
            }
            return true;
        }

        /// <summary>
        /// Rebuilds the field list for the current mode. Each item pairs a key (first argument)
        /// with display text taken from settings, and the saved key for that mode is then selected
        /// again.
        /// </summary>
        private void PopulateFields()
        {
            List<Common.ComboItemString> list = new List<Common.ComboItemString>();

            // The data source is detached first because WinForms refuses changes to Items while
            // DataSource is set.
            this.cmbTORTAZO.DataSource = null;
            this.cmbTORTAZO.Items.Clear();
            // The items' Value property is shown in the list, and SelectedValue is matched against
            // their Key property.
            this.cmbTORTAZO.DisplayMember = "Value";
            this.cmbTORTAZO.ValueMember = "Key";

            Properties.Settings settings = TORTAZO.Properties.Settings.Default;

            if (this.chkEnlinje.Checked)
            {
                list.Add(new Common.ComboItemString("Ford", settings.LineFord));
                list.Add(new Common.ComboItemString("Kurs", settings.LineKurs));
                list.Add(new Common.ComboItemString("Sikr", settings.LineSikr));
                list.Add(new Common.ComboItemString("Typ", settings.LineTyp));
                list.Add(new Common.ComboItemString("Kabel", settings.LineKabel));
                list.Add(new Common.ComboItemString("Kabnr", settings.LineKabnr));
                list.Add(new Common.ComboItemString("Adr1", settings.LineAdr1));
                list.Add(new Common.ComboItemString("Last", settings.LineLast));
                list.Add(new Common.ComboItemString("Mrk1", settings.LineMrk1));
                list.Add(new Common.ComboItemString("Rklist", settings.LineRklist));
                list.Add(new Common.ComboItemString("Rklemme", settings.LineRklemme));
                list.Add(new Common.ComboItemString("Forlegn", settings.LineForlegn));

                this.cmbTORTAZO.DataSource = list;
                // Any exception from selecting the saved key is swallowed. The check at the end of
                // the method then falls back to the first entry when nothing ends up selected.
                try
                {
                    this.cmbTORTAZO.SelectedValue = TORTAZO.Properties.Settings.Default.Sequence_EnLinjeField;
                }
                catch { }
            }
            else
            {
                list.Add(new Common.ComboItemString("NS_Kode", settings.TortazoNS_Kode));
                list.Add(new Common.ComboItemString("Tilleggskode", settings.TortazoTilleggskode));
                list.Add(new Common.ComboItemString("Id-Nummer", settings.TortazoId_Nummer));
                list.Add(new Common.ComboItemString("Kurs-Id", settings.TortazoKurs_Id));
                list.Add(new Common.ComboItemString("Alt_Rom", settings.TortazoAlt_Rom));
                list.Add(new Common.ComboItemString("Div", settings.TortazoDiv));
                list.Add(new Common.ComboItemString("Produkt_Navn", settings.TortazoProdukt_Navn));
                list.Add(new Common.ComboItemString("Rom", settings.TortazoRom));
                list.Add(new Common.ComboItemString("El_Nummer", settings.TortazoEl_Nummer));
                list.Add(new Common.ComboItemString("Pris", settings.TortazoPris));
                list.Add(new Common.ComboItemString("Mont_Pris", settings.TortazoMont_Pris));
                list.Add(new Common.ComboItemString("Lengde", settings.TortazoLengde));

                this.cmbTORTAZO.DataSource = list;
                try
                {
                    this.cmbTORTAZO.SelectedValue = TORTAZO.Properties.Settings.Default.Sequence_TortazoField;
                }
                catch { }
            }

            if (this.cmbTORTAZO.SelectedIndex < 0)
                this.cmbTORTAZO.SelectedIndex = 0;
        }

        /// <summary>
        /// Shows start, start+step, start+2·step and start+3·step, one per line. Example: start 1,
        /// step 10, width 3, range on, separator "-", prefix "K" gives K001-010, K011-020,
        /// K021-030, K031-040.
        /// </summary>
        private void UpdatePreview()
        {
            // Returns early while loading and while GetSequenceString runs, so the text-box writes
            // made by GetSequenceString cannot call this method again.
            if (!_populated) return;

            int start;
            // Empty or non-numeric text snaps back to the saved start number. The assignment
            // raises TextChanged, which draws the preview once from inside that event before this
            // call goes on.
            if (!int.TryParse(this.txtStartNo.Text, out start))
            {
                this.txtStartNo.Text = TORTAZO.Properties.Settings.Default.Sequence_StartNo.ToString(CultureInfo.InvariantCulture);
                start = TORTAZO.Properties.Settings.Default.Sequence_StartNo;
            }

            int step;
            if (!int.TryParse(this.txtStep.Text, out step))
            {
                this.txtStep.Text = TORTAZO.Properties.Settings.Default.Sequence_Step.ToString(CultureInfo.InvariantCulture);
                step = TORTAZO.Properties.Settings.Default.Sequence_Step;
            }

            string text = String.Empty;
            // The step is applied here to pick each line's number, while GetSequenceString reads
            // the step again only to decide on and compute the range end.
            for (int i = 0; i < 4; i++)
                text += this.GetSequenceString(start + (step * i)) + "\n";

            this.lblPreviewText.Text = text;
        }

        /// <summary>
        /// Formats one entry for the given number, using the current step, width, prefix, suffix
        /// and separator. The flag is cleared for the whole call and set back to true before it
        /// returns.
        /// </summary>
        public string GetSequenceString(int start)
        {
            _populated = false;

            int step;
            if (!int.TryParse(this.txtStep.Text, out step))
            {
                this.txtStep.Text = TORTAZO.Properties.Settings.Default.Sequence_Step.ToString(CultureInfo.InvariantCulture);
                step = TORTAZO.Properties.Settings.Default.Sequence_Step;
            }

            int leader;
            if (!int.TryParse(this.txtLeader.Text, out leader))
            {
                this.txtLeader.Text = TORTAZO.Properties.Settings.Default.Sequence_Leader.ToString(CultureInfo.InvariantCulture);
                leader = TORTAZO.Properties.Settings.Default.Sequence_Leader;
            }

            // The width is the number of '0' characters in a custom format string, limited to 0–9.
            // An out-of-range value brings back the saved width, and a saved width that is also
            // out of range is reset to 0 in memory only. Width 0 gives an empty format, so 7
            // prints as "7"; width 3 prints "007".
            if (leader < 0 || leader > 9)
            {
                if (TORTAZO.Properties.Settings.Default.Sequence_Leader < 0 ||
                   TORTAZO.Properties.Settings.Default.Sequence_Leader > 9)
                {
                    TORTAZO.Properties.Settings.Default.Sequence_Leader = 0;
                }
                this.txtLeader.Text = TORTAZO.Properties.Settings.Default.Sequence_Leader.ToString(CultureInfo.InvariantCulture);
                leader = TORTAZO.Properties.Settings.Default.Sequence_Leader;
            }

            // Range display only makes sense when a step covers more than one number. The
            // separator box is greyed with the ButtonFace colour whenever it is disabled.
            if (step > 1)
            {
                this.chkStepShow.Enabled = true;
                if (this.chkStepShow.Checked)
                {
                    this.lblStepSeparator.Enabled = true;
                    this.txtStepSeparator.Enabled = true;
                    this.txtStepSeparator.BackColor = Color.FromKnownColor(KnownColor.Window);
                }
                else
                {
                    this.lblStepSeparator.Enabled = false;
                    this.txtStepSeparator.Enabled = false;
                    this.txtStepSeparator.BackColor = Color.FromKnownColor(KnownColor.ButtonFace);
                }
            }
            else
            {
                this.lblStepSeparator.Enabled = false;
                this.txtStepSeparator.Enabled = false;
                this.txtStepSeparator.BackColor = Color.FromKnownColor(KnownColor.ButtonFace);
            }

            string prefix = this.txtPrefix.Text;
            string suffix = this.txtSufix.Text;
            string leadText = new string('0', leader);
            string sequenceString;

            // The range ends at start+step-1, and both ends use the same padding. Example: start
            // 5, step 4, width 2, separator "/" gives "05/08".
            if (this.chkStepShow.Checked && step > 1)
                sequenceString = prefix + start.ToString(leadText) + this.txtStepSeparator.Text + (start + step - 1).ToString(leadText) + suffix;
            else
                sequenceString = prefix + start.ToString(leadText) + suffix;

            _populated = true;

            return sequenceString;
        }

        /// <summary>
        /// The dialog closes only after validation and saving succeed. Otherwise the message has
        /// been shown and the form stays open.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (this.UpdateValues(true))
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// Closes without calling UpdateValues(true), so no edits are persisted.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Switching mode swaps the field list and reselects the key saved for that mode. The
        /// preview does not depend on the field, so it is not redrawn.
        /// </summary>
        private void chkEnlinje_CheckedChanged(object sender, EventArgs e)
        {
            this.PopulateFields();
        }

        /// <summary>
        /// Shared by all six text boxes and by the CheckedChanged event of the range checkbox.
        /// </summary>
        private void txt_TextChanged(object sender, EventArgs e)
        {
            this.UpdatePreview();
        }
        
        /// <summary>
        /// True once the controls are loaded. It is false during UpdateValues(false) loading and
        /// during each GetSequenceString call.
        /// </summary>
        private bool _populated = false;
    }
}
