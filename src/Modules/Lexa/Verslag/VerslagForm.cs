/*
 * Lets the user dictate or type raw notes into the upper box, sends them through
 * VerslagBuilder.BuildMessages to LexaClient.AskAsync, and puts the returned draft into the
 * editable lower box. Confirmation is gated: the confirm button is enabled only while the reviewed
 * box is ticked and the draft is not blank, and each new draft clears the tick. Confirming trims
 * the draft, stores it in ConfirmedVerslag, copies it to the clipboard and raises Confirmed
 * without closing the form. The dictation engine is created on the first start, its handlers hand
 * UI work to the UI thread, and it is stopped and disposed when the form closes.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Dalritor.Theme;

namespace Dalritor.Modules.Lexa.Verslag
{
    /// <summary>
    /// "Verslag structureren": the actor dictates (or types) the notes, then asks Lexa to turn
    /// them into a structured verslag. The actor always reads the result, corrects it, and must
    /// explicitly confirm before it is copied for insertion into the patient's notes.
    /// </summary>
    public sealed class VerslagForm : Form
    {
        /// <summary>
        /// One client per form, reused for every structuring request.
        /// </summary>
        private readonly LexaClient lexa = new LexaClient();
        /// <summary>
        /// Stays null until the first start click, then is kept across stop and start so its
        /// handlers are subscribed only once.
        /// </summary>
        private DictationEngine dictation;
        /// <summary>
        /// Drives the toggle in ToggleListening; OnUnavailable also resets it so the button does
        /// not stay in the stop state.
        /// </summary>
        private bool listening;

        private TextBox rawBox;
        private TextBox verslagBox;
        private Button listenButton;
        private Button structureButton;
        private CheckBox reviewedCheck;
        private Button confirmButton;
        private Label statusLabel;

        /// <summary>The confirmed, corrected verslag text — set only after the actor confirms.</summary>
        public string ConfirmedVerslag { get; private set; }

        /// <summary>Fires when the actor confirms the verslag (the dialog also stays open).</summary>
        public event EventHandler Confirmed;

        public VerslagForm()
        {
            BuildUi();
        }

        private void BuildUi()
        {
            Text = "Verslag — dictate & structure";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(740, 660);
            MinimumSize = new Size(520, 460);
            BackColor = ThemeManager.Paper;
            Font = ThemeManager.BaseFont;

            // Only row 3 is percent-sized, so the verslag preview takes all extra height when the
            // form is resized while the other rows keep fixed heights.
            var root = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 5,
                                              Padding = new Padding(12), BackColor = ThemeManager.Paper };
            root.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            root.RowStyles.Add(new RowStyle(SizeType.Absolute, 44f));    // toolbar + status
            root.RowStyles.Add(new RowStyle(SizeType.Absolute, 130f));   // raw notes
            root.RowStyles.Add(new RowStyle(SizeType.Absolute, 40f));    // structure button
            root.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));    // verslag preview
            root.RowStyles.Add(new RowStyle(SizeType.Absolute, 52f));    // reviewed + confirm

            // ---- toolbar: listen toggle + status ----
            var toolbar = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false };
            listenButton = new Button { Text = "● Start listening", AutoSize = true, Height = 30,
                                        Tag = "theme:primary" };
            listenButton.Click += delegate { ToggleListening(); };
            statusLabel = new Label { Text = "Dictate, or type the notes, then let Lexa structure them.",
                                      AutoSize = true, ForeColor = ThemeManager.InkSoft, Padding = new Padding(12, 8, 0, 0) };
            toolbar.Controls.Add(listenButton);
            toolbar.Controls.Add(statusLabel);
            root.Controls.Add(toolbar, 0, 0);

            // ---- the spoken / typed notes ----
            rawBox = new TextBox { Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Vertical,
                                   BorderStyle = BorderStyle.FixedSingle, Font = new Font("Segoe UI", 10f) };
            root.Controls.Add(rawBox, 0, 1);

            // ---- structure action ----
            structureButton = new Button { Text = "Structure into verslag (Lexa)", AutoSize = true, Height = 30,
                                           Tag = "theme:primary", Anchor = AnchorStyles.Left };
            // The handler is async void, so StructureAsync catches its own failures rather than
            // letting them escape the event.
            structureButton.Click += async delegate { await StructureAsync(); };
            root.Controls.Add(structureButton, 0, 2);

            // ---- the verslag preview / editor ----
            verslagBox = new TextBox { Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Vertical,
                                       BorderStyle = BorderStyle.FixedSingle, Font = new Font("Segoe UI", 10.5f),
                                       AcceptsReturn = true };
            // Editing the draft re-checks the gate, so clearing the text disables confirm even
            // while the box is ticked.
            verslagBox.TextChanged += delegate { UpdateConfirmEnabled(); };
            root.Controls.Add(verslagBox, 0, 3);

            // ---- reviewed + confirm ----
            var footer = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false };
            reviewedCheck = new CheckBox { Text = "I have read and corrected this verslag", AutoSize = true,
                                           Padding = new Padding(0, 8, 0, 0) };
            reviewedCheck.CheckedChanged += delegate { UpdateConfirmEnabled(); };
            // The doubled ampersand shows one literal "&" instead of marking a mnemonic key; the
            // button starts disabled until the gate opens.
            confirmButton = new Button { Text = "Confirm && copy", AutoSize = true, Height = 30, Enabled = false,
                                         Tag = "theme:primary", Margin = new Padding(16, 3, 0, 3) };
            confirmButton.Click += delegate { Confirm(); };
            footer.Controls.Add(reviewedCheck);
            footer.Controls.Add(confirmButton);
            root.Controls.Add(footer, 0, 4);

            Controls.Add(root);
            ThemeManager.Apply(this);
        }

        #region dictation

        private void ToggleListening()
        {
            if (!listening)
            {
                if (dictation == null)
                {
                    dictation = new DictationEngine(CultureInfo.CurrentUICulture.Name);
                    dictation.Recognized += OnRecognized;
                    dictation.Unavailable += OnUnavailable;
                }
                // When the engine is unavailable, listening stays false and the button text is
                // unchanged.
                if (!dictation.Available) return;   // OnUnavailable already explained why
                dictation.Start();
                listening = true;
                listenButton.Text = "■ Stop listening";
                statusLabel.Text = "Listening… speak now.";
            }
            else
            {
                if (dictation != null) dictation.Stop();
                listening = false;
                listenButton.Text = "● Start listening";
                statusLabel.Text = "Stopped.";
            }
        }

        private void OnRecognized(string text)
        {
            // BeginInvoke needs a live window handle, so text recognized before the handle exists
            // or after disposal is dropped.
            if (IsDisposed || !IsHandleCreated) return;
            try
            {
                BeginInvoke(new Action(delegate
                {
                    // A space is added only between pieces, e.g. "pain in" followed by "left knee"
                    // gives "pain in left knee".
                    rawBox.AppendText((rawBox.TextLength > 0 ? " " : "") + text);
                }));
            }
            catch { } // form may be gone
        }

        private void OnUnavailable(string reason)
        {
            // Called off the UI thread, it re-queues itself onto the UI thread; when no handle
            // exists yet it updates the controls directly.
            if (IsHandleCreated && InvokeRequired)
            {
                try { BeginInvoke(new Action(delegate { OnUnavailable(reason); })); } catch { }
                return;
            }
            listening = false;
            listenButton.Text = "● Start listening";
            statusLabel.Text = reason;
        }

        #endregion

        private async System.Threading.Tasks.Task StructureAsync()
        {
            // Whitespace-only notes count as empty and never reach Lexa.
            string raw = (rawBox.Text ?? "").Trim();
            if (raw.Length == 0)
            {
                statusLabel.Text = "Dictate or type something first.";
                return;
            }
            // Disabled while awaiting so a second click cannot start an overlapping request; the
            // finally block always re-enables it.
            structureButton.Enabled = false;
            statusLabel.Text = "Asking Lexa to structure the verslag…";
            try
            {
                string structured = await lexa.AskAsync(
                    VerslagBuilder.BuildMessages(raw, CultureInfo.CurrentUICulture.EnglishName));
                // Overwrites the previous draft, including any corrections the user made to it.
                verslagBox.Text = structured;
                reviewedCheck.Checked = false;   // a fresh draft must be re-reviewed
                statusLabel.Text = "Draft ready — review and correct it, then tick the box to confirm.";
            }
            catch (Exception ex)
            {
                statusLabel.Text = "Lexa could not structure the verslag: " + ex.Message;
            }
            finally
            {
                structureButton.Enabled = true;
                // After a successful request the tick was just cleared, so confirm stays disabled
                // until the user ticks the box again.
                UpdateConfirmEnabled();
            }
        }

        private void UpdateConfirmEnabled()
        {
            // For example, ticked with "   " in the preview gives false; ticked with "Anamnese:
            // ..." gives true.
            confirmButton.Enabled = reviewedCheck.Checked && (verslagBox.Text ?? "").Trim().Length > 0;
        }

        private void Confirm()
        {
            // Set before the clipboard attempt, so the text is kept and Confirmed still fires even
            // if copying fails.
            ConfirmedVerslag = (verslagBox.Text ?? "").Trim();
            // Normally unreachable because the gate requires non-blank text; it stops an empty
            // verslag from being copied or announced.
            if (ConfirmedVerslag.Length == 0) return;
            try
            {
                Clipboard.SetText(ConfirmedVerslag);
                statusLabel.Text = "Verslag copied — paste it into the patient's notes.";
            }
            catch (Exception ex)
            {
                statusLabel.Text = "Could not copy to clipboard: " + ex.Message;
            }
            // Raised whether or not the clipboard copy succeeded; listeners should read
            // ConfirmedVerslag rather than the clipboard.
            if (Confirmed != null) Confirmed(this, EventArgs.Empty);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Errors from stopping or disposing the engine are swallowed so they cannot block the
            // form from closing.
            try { if (dictation != null) { dictation.Stop(); dictation.Dispose(); } } catch { }
            base.OnFormClosing(e);
        }
    }
}
