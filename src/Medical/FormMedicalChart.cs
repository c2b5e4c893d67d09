/*
 * Shows one patient's medical chart: a clickable body figure on the left and a list of clinical
 * findings on the right, narrowed by a speciality chip band. Data is loaded on a thread pool
 * thread, and the results are handed back to the UI thread through BeginInvoke. All later changes
 * work on the in-memory findings list and then call ApplyFilter. ApplyFilter rebuilds the list
 * rows and the body badges from the current speciality lens, then re-syncs the action buttons and
 * the chart selection through OnFindingSelected. View, zoom and overlay changes all end in
 * StyleViewButtons, so the toggle buttons show the chart's state in bold.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Dalritor.Data;
using Dalritor.Theme;

namespace Dalritor.Medical
{
    /// <summary>
    /// The medical chart: the patient's body on the left, and the clinical findings
    /// across every speciality on the right, optionally filtered to one speciality.
    /// </summary>
    public class FormMedicalChart : Form
    {
        // ------------------------------------------------------------------ //
        //  State

        public int PatientId { get; }

        /// <summary>
        /// Every control field is assigned in BuildUi, which the constructor runs before anything
        /// else. The null! initialisers only satisfy nullable analysis.
        /// </summary>
        private BodyChartControl chart         = null!;
        private ListView findingsList          = null!;
        private FlowLayoutPanel specialityBand = null!;
        private Label patientNameLabel         = null!;
        private Label patientMetaLabel         = null!;
        private Label sectionLabel             = null!;
        private Button anteriorButton          = null!;
        private Button posteriorButton         = null!;
        private Button headZoomButton          = null!;
        private Button visceraButton           = null!;
        private Button skeletonButton          = null!;
        private Button generalFindingButton    = null!;
        private Button newFindingButton        = null!;
        private Button editFindingButton       = null!;
        private Button resolveFindingButton    = null!;
        private Button deleteFindingButton     = null!;
        private Button patientDetailsButton    = null!;

        /// <summary>
        /// In-memory copy of the patient's findings. LoadEverything replaces it as a whole, while
        /// add and delete change it in place. Every redraw reads from this list, not from the
        /// store.
        /// </summary>
        private List<BodyFinding> findings = new List<BodyFinding>();

        /// <summary>The speciality lens currently applied. null = all.</summary>
        private string? specialityFilter;

        /// <summary>
        /// BuildUi must run first, because the Load handler and LoadEverything's UI callback touch
        /// the controls it creates.
        /// </summary>
        public FormMedicalChart(int patientId)
        {
            PatientId = patientId;
            BuildUi();
            // The database work runs on a thread pool thread so the form can paint while it loads.
            // LoadEverything then posts its results back with BeginInvoke.
            Load += async (_, _) => await System.Threading.Tasks.Task.Run(LoadEverything);
        }

        // ------------------------------------------------------------------ //
        //  The screen

        private void BuildUi()
        {
            Text            = "TelteTia";
            ClientSize      = new Size(1300, 780);
            StartPosition   = FormStartPosition.CenterScreen;
            BackColor       = ThemeManager.Paper;
            Font            = ThemeManager.BaseFont;

            // ---- Header: who we're looking at ---- //
            var header = new Panel { Dock = DockStyle.Top, Height = 92, BackColor = ThemeManager.Paper,
                                     Padding = new Padding(20, 10, 20, 6) };
            // The "…" placeholder stays until LoadEverything fills in the name or a "Patient #id"
            // fallback.
            patientNameLabel = new Label { Text = "…", Font = new Font("Segoe UI", 16f, FontStyle.Bold),
                                           ForeColor = ThemeManager.Ink, AutoSize = true, Location = new Point(20, 12) };
            patientMetaLabel = new Label { Text = "", ForeColor = ThemeManager.InkSoft, AutoSize = true,
                                           Location = new Point(22, 48) };

            patientDetailsButton = new Button { Text = "Patient details…", Size = new Size(140, 32),
                                                Anchor = AnchorStyles.Top | AnchorStyles.Right };
            newFindingButton = new Button { Text = "+ New finding", Size = new Size(130, 32),
                                            Anchor = AnchorStyles.Top | AnchorStyles.Right };
            ThemeManager.PrimaryButton(newFindingButton);
            ThemeManager.SecondaryButton(patientDetailsButton);
            patientDetailsButton.Click += (_, _) => OpenPatientDetails();
            newFindingButton.Click     += (_, _) => AddFindingFor(null);
            header.Controls.Add(patientNameLabel);
            header.Controls.Add(patientMetaLabel);
            header.Controls.Add(patientDetailsButton);
            header.Controls.Add(newFindingButton);
            // The header buttons are placed by hand on each resize. For a 1300 px header, New
            // finding sits at x 1150 with a 20 px right margin. Patient details sits at x 1004,
            // which leaves a 6 px gap before the 140 px button ends at 1144.
            header.Resize += (_, _) =>
            {
                newFindingButton.Location    = new Point(header.Width - 150, 16);
                patientDetailsButton.Location = new Point(header.Width - 296, 16);
            };

            // ---- Speciality lens band ---- //
            specialityBand = new FlowLayoutPanel
            {
                Dock = DockStyle.Top, Height = 66, Padding = new Padding(14, 4, 14, 4),
                BackColor = ThemeManager.Paper, AutoScroll = true, WrapContents = true,
            };
            // A null key stands for "no filter". The All chip is added first, so it leads the band
            // and starts out bold.
            AddSpecialityChip(null, "All specialities", ThemeManager.Ink);

            foreach (var sp in MedicalSpecialities.All)
            {
                AddSpecialityChip(sp.Key, sp.Name, sp.Accent);
            }

            // ---- Findings panel (right) ---- //
            var right = new Panel { Dock = DockStyle.Right, Width = 524,
                                    Padding = new Padding(8, 8, 12, 8), BackColor = ThemeManager.Paper };
            // This text is replaced by ApplyFilter whenever the lens changes. The initial value
            // matches its null-lens case.
            sectionLabel = new Label
            {
                Dock = DockStyle.Top, Height = 30, Text = "Clinical findings — all specialities",
                Font = new Font("Segoe UI", 11f, FontStyle.Bold), ForeColor = ThemeManager.Ink,
            };
            findingsList = new ListView
            {
                Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true,
                HideSelection = false, MultiSelect = false,
            };
            findingsList.Columns.Add("Region",   112);
            findingsList.Columns.Add("Finding",  158);
            findingsList.Columns.Add("Spec",      44);
            findingsList.Columns.Add("Severity",  66);
            findingsList.Columns.Add("Status",    74);
            findingsList.Columns.Add("Date",      74);
            // Both selection changes and double-clicks go through Selected. A double-click on an
            // empty area does nothing, because EditSelected returns when nothing is selected.
            findingsList.SelectedIndexChanged += (_, _) => OnFindingSelected();
            findingsList.DoubleClick          += (_, _) => EditSelected();

            var findingActions = new FlowLayoutPanel
            {
                Dock = DockStyle.Bottom, Height = 44, FlowDirection = FlowDirection.LeftToRight,
                Padding = new Padding(0, 6, 0, 0),
            };
            editFindingButton    = new Button { Text = "Edit…",          Size = new Size(78, 30), Enabled = false };
            resolveFindingButton = new Button { Text = "Mark resolved",  Size = new Size(112, 30), Enabled = false };
            deleteFindingButton  = new Button { Text = "Delete",         Size = new Size(78, 30), Enabled = false };
            ThemeManager.SecondaryButton(editFindingButton);
            ThemeManager.SecondaryButton(resolveFindingButton);
            ThemeManager.SecondaryButton(deleteFindingButton);
            editFindingButton.Click    += (_, _) => EditSelected();
            resolveFindingButton.Click += (_, _) => ResolveSelected();
            deleteFindingButton.Click  += (_, _) => DeleteSelected();
            findingActions.Controls.Add(editFindingButton);
            findingActions.Controls.Add(resolveFindingButton);
            findingActions.Controls.Add(deleteFindingButton);

            // The Fill list is added before the bottom and top docked controls. WinForms docks
            // later-added controls first, so the edge controls claim their space and the list
            // fills what is left.
            right.Controls.Add(findingsList);
            right.Controls.Add(findingActions);
            right.Controls.Add(sectionLabel);

            // ---- The body (left, fills) ---- //
            var left = new Panel { Dock = DockStyle.Fill, Padding = new Padding(12, 4, 4, 8) };
            chart = new BodyChartControl { Dock = DockStyle.Fill };
            // A click on a region opens a new-finding dialog with that region prefilled. The
            // finding's speciality comes from the current lens.
            chart.RegionClicked    += (_, region) => AddFindingFor(region.Key);
            chart.HoverRegionChanged += (_, region) => { };

            var viewActions = new FlowLayoutPanel
            {
                Dock = DockStyle.Bottom, Height = 44, Padding = new Padding(2, 6, 0, 0),
            };
            anteriorButton    = new Button { Text = "Anterior",    Size = new Size(88, 30) };
            posteriorButton   = new Button { Text = "Posterior",   Size = new Size(88, 30) };
            // In button text, "&&" shows as a literal ampersand instead of marking a mnemonic key.
            headZoomButton    = new Button { Text = "🔎 Head && neck", Size = new Size(126, 30) };
            visceraButton     = new Button { Text = "Viscera overlay",  Size = new Size(122, 30) };
            skeletonButton    = new Button { Text = "Skeleton overlay", Size = new Size(126, 30) };
            generalFindingButton = new Button { Text = "Skin / general finding…", Size = new Size(164, 30) };

            anteriorButton.Click  += (_, _) => SetView(BodyView.Front);
            posteriorButton.Click += (_, _) => SetView(BodyView.Back);
            headZoomButton.Click  += (_, _) => ToggleHeadZoom();
            // The two overlays exclude each other: turning one on forces the other off. Turning
            // one off leaves both off.
            visceraButton.Click  += (_, _) =>
            {
                chart.OrgansLayer = !chart.OrgansLayer;
                if (chart.OrgansLayer) chart.SkeletonLayer = false;
                StyleViewButtons();
            };
            skeletonButton.Click += (_, _) =>
            {
                chart.SkeletonLayer = !chart.SkeletonLayer;
                if (chart.SkeletonLayer) chart.OrgansLayer = false;
                StyleViewButtons();
            };
            // "skin_general" is a region key with no place on the figure. ApplyFilter leaves it
            // out of the badges, and OnFindingSelected does not move the view for it.
            generalFindingButton.Click += (_, _) => AddFindingFor("skin_general");

            ThemeManager.SecondaryButton(anteriorButton);
            ThemeManager.SecondaryButton(posteriorButton);
            ThemeManager.SecondaryButton(headZoomButton);
            ThemeManager.SecondaryButton(visceraButton);
            ThemeManager.SecondaryButton(skeletonButton);
            ThemeManager.SecondaryButton(generalFindingButton);
            viewActions.Controls.Add(anteriorButton);
            viewActions.Controls.Add(posteriorButton);
            viewActions.Controls.Add(headZoomButton);
            viewActions.Controls.Add(visceraButton);
            viewActions.Controls.Add(skeletonButton);
            viewActions.Controls.Add(generalFindingButton);

            left.Controls.Add(chart);
            left.Controls.Add(viewActions);

            // The Fill panel is added first, for the same docking reason as in the right panel.
            // Header, band and right panel are laid out first, and the body gets the rest.
            Controls.Add(left);
            Controls.Add(right);
            Controls.Add(specialityBand);
            Controls.Add(header);

            // Bolds the buttons that match the chart's starting view and layers.
            StyleViewButtons();
        }

        /// <summary>
        /// Adds one filter button to the band. Its Tag holds the speciality key, or null for All,
        /// and the click handler reads it back as the new lens.
        /// </summary>
        private void AddSpecialityChip(string? key, string name, Color accent)
        {
            var chip = new Button
            {
                Text      = name.Replace("&", "&&"),
                AutoSize  = true,
                Tag       = key,
                Margin    = new Padding(3, 3, 3, 3),
                FlatStyle = FlatStyle.Flat,
                ForeColor = accent,
                BackColor = ThemeManager.Paper,
            };
            chip.FlatAppearance.BorderColor = accent;
            chip.FlatAppearance.BorderSize  = 1;
            chip.Click += (_, _) =>
            {
                specialityFilter = (string?)chip.Tag;
                // Every button in the band is reset to the base font before the clicked one is
                // bolded, so only one chip is ever bold.
                foreach (var c in specialityBand.Controls.OfType<Button>())
                {
                    c.Font = ThemeManager.BaseFont;
                }
                chip.Font = new Font(ThemeManager.BaseFont, FontStyle.Bold);
                ApplyFilter();
            };
            specialityBand.Controls.Add(chip);
            // Only the All chip starts bold, matching the initial null lens.
            if (key == null)
            {
                chip.Font = new Font(ThemeManager.BaseFont, FontStyle.Bold);
            }
        }

        /// <summary>
        /// Switches between front and back. If the chart was zoomed to the head, the zoom is
        /// applied again after the view changes.
        /// </summary>
        private void SetView(BodyView view)
        {
            var wasZoomed = chart.IsZoomed;
            chart.View = view;
            if (wasZoomed) chart.ZoomToHead();
            StyleViewButtons();
        }

        private void ToggleHeadZoom()
        {
            if (chart.IsZoomed) chart.ZoomToWholeBody();
            else                chart.ZoomToHead();
            StyleViewButtons();
        }

        /// <summary>
        /// Recomputes every toggle's look from the chart, not from stored flags, so it is correct
        /// after any mix of changes. The zoom button's label names the state that a click will
        /// switch to.
        /// </summary>
        private void StyleViewButtons()
        {
            anteriorButton.Font    = chart.View == BodyView.Front ? new Font(ThemeManager.BaseFont, FontStyle.Bold) : ThemeManager.BaseFont;
            posteriorButton.Font   = chart.View == BodyView.Back  ? new Font(ThemeManager.BaseFont, FontStyle.Bold) : ThemeManager.BaseFont;
            visceraButton.Font    = chart.OrgansLayer   ? new Font(ThemeManager.BaseFont, FontStyle.Bold) : ThemeManager.BaseFont;
            skeletonButton.Font   = chart.SkeletonLayer ? new Font(ThemeManager.BaseFont, FontStyle.Bold) : ThemeManager.BaseFont;
            headZoomButton.Font   = chart.IsZoomed      ? new Font(ThemeManager.BaseFont, FontStyle.Bold) : ThemeManager.BaseFont;
            headZoomButton.Text   = chart.IsZoomed ? "🔎 Whole body" : "🔎 Head && neck";
        }

        // ------------------------------------------------------------------ //
        //  Data

        private bool schemaReady;
        /// <summary>
        /// Runs off the UI thread, so it must not touch controls directly. All control updates are
        /// gathered into one BeginInvoke at the end. Any failure, including in the schema check,
        /// shows one error box.
        /// </summary>
        private void LoadEverything()
        {
            try
            {
                // The schema check runs only until it first succeeds, so reloads after editing
                // patient details skip it.
                if (!schemaReady)
                {
                    BodyFindingsStore.EnsureSchema();
                    schemaReady = true;
                }

                // Patient banner
                string? name = null;
                string? meta = null;
                // Default figure when there is no patient row, or when the gender is not 2 and the
                // patient is not a child.
                BodyMap.BodyFigure figure = BodyMap.BodyFigure.Male;
                using (var con = Database.Connection)
                using (var cmd = con.CreateCommand())
                {
                    cmd.CommandText = "SELECT `display_name`, `date_of_birth`, `gender` FROM `patients` WHERE `id` = ?patientId";
                    cmd.Parameters.Add("?patientId", MySqlDbType.Int32).Value = PatientId;
                    using (var dr = cmd.ExecuteReader())
                    {
                        // With no matching row, name and meta stay null, and the banner falls back
                        // to "Patient #id" and an empty meta line.
                        if (dr.Read())
                        {
                            // A NULL in any of these columns makes the cast throw, and the catch
                            // below reports the error.
                            name = (string)dr["display_name"];
                            var dob = (DateTime)dr["date_of_birth"];
                            var gender = Convert.ToInt32(dr["gender"]);
                            // Age is whole years, counted as elapsed days divided by the mean
                            // Gregorian year and then truncated. For example, 5800 days divided by
                            // 365.2425 is about 15.88, which gives 15, so the Child figure is
                            // chosen.
                            var age = (int)((DateTime.Now - dob).TotalDays / 365.2425);
                            // A birth year of 1900 or earlier counts as unknown. The age is then
                            // neither shown nor used to choose the figure.
                            meta = (dob.Year > 1900 ? dob.ToShortDateString() + "  ·  " + age + " years" : "date of birth unknown");
                            // Child takes priority over gender. Only adults or patients with an
                            // unknown birth date get the Female figure, and only when gender is 2.
                            if (dob.Year > 1900 && age < 16) figure = BodyMap.BodyFigure.Child;
                            else if (gender == 2)            figure = BodyMap.BodyFigure.Female;
                        }
                    }
                }

                // Loaded on the same background thread before switching to the UI, so the UI
                // callback only assigns results.
                var loaded = BodyFindingsStore.ForPatient(PatientId);
                BeginInvoke(new Action(() =>
                {
                    patientNameLabel.Text = name ?? "Patient #" + PatientId;
                    patientMetaLabel.Text = meta ?? "";
                    Text                  = "TelteTia — " + (name ?? "Patient #" + PatientId);

                    chart.Figure = figure;
                    // The whole list is replaced, not merged, so a reload drops in-memory changes
                    // that are not in the store.
                    findings     = loaded;
                    ApplyFilter();
                }));
            }
            catch (Exception ex)
            {
                try
                {
                    // Posting the error needs a live window handle. If the form has already gone,
                    // BeginInvoke throws InvalidOperationException, which is caught below.
                    BeginInvoke(new Action(() =>
                        MessageBox.Show(this, "Could not load the medical chart: " + ex.Message,
                                        "TelteTia", MessageBoxButtons.OK, MessageBoxIcon.Error)));
                }
                catch (InvalidOperationException)
                {
                    // The form was closed before the load finished; there is nothing left to show.
                }
            }
        }

        /// <summary>The current lens over the whole chart.</summary>
        private IEnumerable<BodyFinding> Filtered()
        {
            // Uses an exact key match. Findings saved with an empty speciality key appear only
            // under All.
            return specialityFilter == null
                ? findings
                : findings.Where(f => f.SpecialityKey == specialityFilter);
        }

        /// <summary>
        /// The single redraw point for the findings list, the body badges and the
        /// selection-dependent buttons. It is called after every load, lens change, add, edit,
        /// resolve and delete.
        /// </summary>
        private void ApplyFilter()
        {
            var sp = specialityFilter != null ? MedicalSpecialities.Get(specialityFilter) : null;
            sectionLabel.Text = sp == null
                ? "Clinical findings — all specialities"
                : "Clinical findings — " + sp.Name.Replace("&", "&&");

            // BeginUpdate and EndUpdate stop the list from repainting once per added row.
            findingsList.BeginUpdate();
            findingsList.Items.Clear();
            foreach (var f in Filtered())
            {
                var item = new ListViewItem(BodyMap.NameOf(f.RegionKey))
                {
                    Tag       = f,
                    ForeColor = f.Status == FindingStatus.Resolved ? ThemeManager.InkSoft : ThemeManager.Ink,
                };
                item.SubItems.Add(f.Title);
                // Shows an em dash when the key has no known speciality, for example the empty
                // key.
                item.SubItems.Add(MedicalSpecialities.Get(f.SpecialityKey)?.Code ?? "—");
                item.SubItems.Add(BodyFinding.SeverityName(f.Severity));
                item.SubItems.Add(BodyFinding.StatusName(f.Status));
                item.SubItems.Add(f.CreatedAt.ToString("dd-MM-yyyy"));
                findingsList.Items.Add(item);
            }
            findingsList.EndUpdate();

            // Badge the body map with the current lens.
            var badges = Filtered()
                .Where(f => f.Status != FindingStatus.Resolved && f.RegionKey != "skin_general")
                .GroupBy(f => f.RegionKey)
                .Select(g => new BodyRenderer.RegionBadge(
                    g.Key, g.Count(),
                    BodyFinding.SeverityColor(g.Max(f => f.Severity))))
                .ToList();
            chart.SetBadges(badges);

            // The list was just rebuilt, so no row is selected. This disables the row actions and
            // clears the chart's highlighted region.
            OnFindingSelected();
        }

        /// <summary>
        /// The list is single-select, and each row's Tag holds its BodyFinding. So this is the one
        /// selected finding, or null.
        /// </summary>
        private BodyFinding? Selected =>
            findingsList.SelectedItems.Count > 0 ? findingsList.SelectedItems[0].Tag as BodyFinding : null;

        private void OnFindingSelected()
        {
            var f = Selected;
            editFindingButton.Enabled    = f != null;
            deleteFindingButton.Enabled  = f != null;
            // A finding that is already resolved cannot be resolved again, but it can still be
            // edited or deleted.
            resolveFindingButton.Enabled = f != null && f.Status != FindingStatus.Resolved;
            chart.SelectedRegionKey      = f?.RegionKey;

            // Bring the region into view: switch layer where needed.
            if (f != null && f.RegionKey != "skin_general")
            {
                var r = BodyMap.Get(f.RegionKey);
                if (r != null)
                {
                    // Selecting a row can change the chart: it flips to the region's side and
                    // turns on the organ or skeleton overlay it needs. These are the same state
                    // changes the view buttons make.
                    if (r.View != chart.View) SetView(r.View);
                    if (r.IsOrgan && !chart.OrgansLayer)
                    {
                        chart.OrgansLayer   = true;
                        chart.SkeletonLayer = false;
                        StyleViewButtons();
                    }
                    else if (r.IsBone && !chart.SkeletonLayer)
                    {
                        chart.SkeletonLayer = true;
                        chart.OrgansLayer   = false;
                        StyleViewButtons();
                    }
                }
            }
        }

        // ------------------------------------------------------------------ //
        //  Add, view, edit

        private void AddFindingFor(string? regionKey)
        {
            // Prefills a draft for the dialog. A null region from the header button becomes the
            // empty key. The lens speciality becomes the default, and the provider is 0 when no
            // user is signed in.
            var f = new BodyFinding
            {
                PatientId    = PatientId,
                RegionKey    = regionKey ?? "",
                SpecialityKey= specialityFilter ?? "",
                Status       = FindingStatus.Open,
                Severity     = FindingSeverity.Info,
                ProviderId   = Program.User != null ? Program.User.Id : 0,
                CreatedAt    = DateTime.Now,
            };
            using var dialog = new DialogBodyFinding(f);
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                // The finding the dialog returns is added to the in-memory list, so it shows at
                // once without a reload.
                findings.Add(dialog.Finding!);
                ApplyFilter();
            }
        }

        private void EditSelected()
        {
            var f = Selected;
            if (f == null) return;
            // The dialog gets the same object that the list row holds, and on OK the list is only
            // redrawn. No store call is made here.
            using var dialog = new DialogBodyFinding(f);
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                ApplyFilter();
            }
        }

        private void ResolveSelected()
        {
            var f = Selected;
            // The guard repeats the button's enabled rule, because a double-click or a stale state
            // could still reach this method.
            if (f == null || f.Status == FindingStatus.Resolved) return;
            // The status is changed on the in-memory object before the store update. If Update
            // throws, the previous status and resolution time are put back.
            var previousStatus     = f.Status;
            var previousResolvedAt = f.ResolvedAt;
            f.Status     = FindingStatus.Resolved;
            f.ResolvedAt = DateTime.Now;
            try { BodyFindingsStore.Update(f); }
            catch (Exception ex)
            {
                f.Status     = previousStatus;
                f.ResolvedAt = previousResolvedAt;
                MessageBox.Show(this, "Could not update the finding: " + ex.Message,
                                "TelteTia", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // On failure the list is not redrawn, because the rollback has already restored
                // what it shows.
                return;
            }
            ApplyFilter();
        }

        private void DeleteSelected()
        {
            var f = Selected;
            if (f == null) return;
            // The delete needs an explicit Yes. Any other answer leaves the store and the list
            // unchanged.
            if (MessageBox.Show(this, "Delete this finding permanently?\n\n" + f.Title,
                                "TelteTia", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
            {
                return;
            }
            try { BodyFindingsStore.Delete(f.Id); }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Could not delete the finding: " + ex.Message,
                                "TelteTia", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The in-memory list changes only after the store delete has succeeded. A failed
            // delete leaves the row in place.
            findings.Remove(f);
            ApplyFilter();
        }

        private void OpenPatientDetails()
        {
            // The dialog opens for this form's patient. Only an OK result triggers a reload.
            using var dialog = new DialogPatient { PatientId = PatientId };
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                // The banner shows name, date of birth and gender. Reload it.
                System.Threading.Tasks.Task.Run(LoadEverything);
            }
        }
    }
}
