/*
 * Builds a fixed-size dialog with one labelled input per field of a BodyFinding. The lists are
 * filled from BodyMap, MedicalSpecialities and the two enums, and the finding's current values are
 * preselected. OK stays disabled until a region is chosen and the trimmed title is not empty. On
 * OK, Accept copies the inputs onto the same BodyFinding object, sets or clears ResolvedAt from
 * the old and new status, and passes the object to BodyFindingsStore.Update. The dialog closes
 * with OK only when that call does not throw.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Dalritor.Theme;

namespace Dalritor.Medical
{
    /// <summary>
    /// Edits one body finding (region, title, speciality, severity, status) and saves it through
    /// BodyFindingsStore on OK. It works on the object it is given, which Finding hands back.
    /// </summary>
    public class DialogBodyFinding : Form
    {
        /// <summary>
        /// A list entry that pairs a stored key with the text the user sees; ComboBox shows
        /// ToString, so the text is displayed and Accept reads the key.
        /// </summary>
        private sealed class Item
        {
            public readonly string Key, Text;
            public Item(string key, string text) { Key = key; Text = text; }
            public override string ToString() { return Text; }
        }

        /// <summary>
        /// The instance passed to the constructor; Accept writes the edited values into it before
        /// calling the store.
        /// </summary>
        public BodyFinding Finding { get; }

        private readonly ComboBox regionCombo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 300 };
        private readonly TextBox titleBox = new TextBox { Width = 300 };
        private readonly ComboBox specialityCombo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 300 };
        private readonly ComboBox severityCombo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 300 };
        private readonly ComboBox statusCombo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 300 };
        private readonly Button okButton = new Button { Text = "OK", Size = new Size(90, 30) };

        public DialogBodyFinding(BodyFinding finding)
        {
            Finding = finding;
            // An Id of 0 is taken to mean a finding not yet stored.
            Text = finding.Id == 0 ? "New finding" : "Edit finding";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(440, 260);
            BackColor = ThemeManager.Paper;
            Font = ThemeManager.BaseFont;

            // The general skin entry always comes first; Distinct keeps one entry per region key,
            // even when BodyMap.All holds several records with the same key.
            regionCombo.Items.Add(new Item(BodyMap.SkinGeneralKey, BodyMap.NameOf(BodyMap.SkinGeneralKey)));
            foreach (string key in BodyMap.All.Select(r => r.Key).Distinct())
                regionCombo.Items.Add(new Item(key, BodyMap.NameOf(key)));
            // The "—" entry has an empty key, so choosing it stores "" as SpecialityKey rather
            // than null.
            specialityCombo.Items.Add(new Item("", "—"));
            foreach (var sp in MedicalSpecialities.All) specialityCombo.Items.Add(new Item(sp.Key, sp.Name));
            foreach (FindingSeverity s in Enum.GetValues(typeof(FindingSeverity))) severityCombo.Items.Add(new Item(((int)s).ToString(), BodyFinding.SeverityName(s)));
            foreach (FindingStatus s in Enum.GetValues(typeof(FindingStatus))) statusCombo.Items.Add(new Item(((int)s).ToString(), BodyFinding.StatusName(s)));

            // If RegionKey matches no entry, for example on a new finding, FirstOrDefault gives
            // null, nothing is selected and OK stays disabled until a region is picked.
            regionCombo.SelectedItem = regionCombo.Items.Cast<Item>().FirstOrDefault(i => i.Key == finding.RegionKey);
            // A null SpecialityKey is compared as "", so it selects "—"; an unknown key also falls
            // back to the first entry.
            specialityCombo.SelectedItem = specialityCombo.Items.Cast<Item>().FirstOrDefault(i => i.Key == (finding.SpecialityKey ?? "")) ?? specialityCombo.Items[0];
            // Index and enum value are used interchangeably here and in Accept, so this holds only
            // while the enum values run 0, 1, 2… in order, as Enum.GetValues lists them ascending.
            severityCombo.SelectedIndex = (int)finding.Severity;
            statusCombo.SelectedIndex = (int)finding.Status;
            titleBox.Text = finding.Title;

            // Rows are 36 px apart and each label sits 4 px lower to line up with its input; after
            // the five rows y is 16 + 5 × 36 = 196, so the buttons sit at 204.
            int y = 16;
            foreach (var row in new (string, Control)[] { ("Region", regionCombo), ("Finding", titleBox), ("Speciality", specialityCombo), ("Severity", severityCombo), ("Status", statusCombo) })
            {
                Controls.Add(new Label { Text = row.Item1, AutoSize = true, Location = new Point(16, y + 4) });
                row.Item2.Location = new Point(120, y);
                Controls.Add(row.Item2);
                y += 36;
            }

            // Cancel closes the dialog through its DialogResult; OK has none, so the dialog stays
            // open until Accept sets it after a successful save.
            var cancelButton = new Button { Text = "Cancel", Size = new Size(90, 30), DialogResult = DialogResult.Cancel, Location = new Point(330, y + 8) };
            okButton.Location = new Point(232, y + 8);
            ThemeManager.PrimaryButton(okButton);
            ThemeManager.SecondaryButton(cancelButton);
            okButton.Click += (_, _) => Accept();
            // Only region and title can leave OK invalid; the other lists always keep a selection.
            regionCombo.SelectedIndexChanged += (_, _) => UpdateOk();
            titleBox.TextChanged += (_, _) => UpdateOk();
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            AcceptButton = okButton;
            CancelButton = cancelButton;
            // Sets the starting state before the user changes anything.
            UpdateOk();
        }

        private void UpdateOk()
        {
            okButton.Enabled = regionCombo.SelectedItem != null && titleBox.Text.Trim().Length > 0;
        }

        private void Accept()
        {
            // The new status is held apart because Finding.Status must still hold the old value
            // when ResolvedAt is decided below.
            var status = (FindingStatus)statusCombo.SelectedIndex;
            Finding.RegionKey = ((Item)regionCombo.SelectedItem).Key;
            Finding.Title = titleBox.Text.Trim();
            Finding.SpecialityKey = ((Item)specialityCombo.SelectedItem).Key;
            Finding.Severity = (FindingSeverity)severityCombo.SelectedIndex;
            // The resolved date follows the status: set when it first becomes resolved, cleared when reopened.
            if (status != FindingStatus.Resolved) Finding.ResolvedAt = null;
            else if (Finding.Status != FindingStatus.Resolved || Finding.ResolvedAt == null) Finding.ResolvedAt = DateTime.Now;
            // Assigned only after the comparison: Open → Resolved stamps now, Resolved → Resolved
            // keeps the earlier date, and any other status clears it.
            Finding.Status = status;
            try
            {
                BodyFindingsStore.Update(Finding);
            }
            catch (Exception ex)
            {
                // On failure the error is shown and the return leaves DialogResult unset, so the
                // dialog stays open to retry or cancel.
                MessageBox.Show(this, "Could not save the finding: " + ex.Message,
                                "TelteTia", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Setting DialogResult closes the modal dialog with OK.
            DialogResult = DialogResult.OK;
        }
    }
}
