using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Dalritor;
using Dalritor.Medical;
using Dalritor.Modules.Lexa;
using Dalritor.Modules.Lexa.Verslag;
using Xunit;

namespace TelteTia.Tests
{
    public class MedicalTests
    {
        /// <summary>
        /// Public and non-public instance members alike, so the helpers reach private fields and
        /// handlers.
        /// </summary>
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        /// <summary>
        /// A name that matches no field makes GetField return null, and GetValue on it then throws
        /// NullReferenceException.
        /// </summary>
        static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, Any).GetValue(o);
        /// <summary>
        /// GetMethod by name alone throws AmbiguousMatchException when the name is overloaded, so
        /// only methods with a single overload can be called this way.
        /// </summary>
        static object Call(object o, string name, params object[] args) => o.GetType().GetMethod(name, Any).Invoke(o, args);

        /// <summary>Clicks the chart where the region's centre is drawn and returns the region it reports.</summary>
        static BodyRegion ClickRegion(BodyChartControl chart, string key)
        {
            BodyRegion clicked = null;
            // The handler is kept in a variable so it can be removed again at the end; otherwise
            // repeated calls would pile up handlers on the same chart. The result stays null if no
            // region is reported.
            EventHandler<BodyRegion> handler = (s, r) => clicked = r;
            chart.RegionClicked += handler;
            // The point comes from the same layout computation used for drawing, for the chart's
            // current client rectangle and view, so the click lands on the region's centroid.
            PointF at = BodyRenderer.Compute(chart.ClientRectangle, BodyRenderer.WholeBodySource).Map(BodyMap.Get(key, chart.View).Centroid);
            // OnMouseClick is protected, so it is invoked directly by reflection instead of
            // sending real mouse input.
            Call(chart, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, (int)at.X, (int)at.Y, 0));
            chart.RegionClicked -= handler;
            return clicked;
        }

        /// <summary>Fills the finding dialog and presses OK.</summary>
        static BodyFinding SaveInDialog(BodyFinding finding, string title, FindingSeverity severity)
        {
            using (var dialog = new DialogBodyFinding(finding))
            {
                Field<TextBox>(dialog, "titleBox").Text = title;
                // The combo index is set from the enum's numeric value, so this relies on the
                // combo listing severities in enum order.
                Field<ComboBox>(dialog, "severityCombo").SelectedIndex = (int)severity;
                Call(dialog, "Accept");
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
                return dialog.Finding;
            }
        }

        static List<BodyFinding> ShownInChart(int patientId)
        {
            using (var form = new FormMedicalChart(patientId))
            {
                // Reading Handle forces the window handle to be created, so the form's controls
                // exist before LoadEverything runs and messages are pumped.
                var handle = form.Handle;
                Call(form, "LoadEverything");
                Application.DoEvents();
                // Each list item's Tag carries the BodyFinding it shows.
                return Field<ListView>(form, "findingsList").Items.Cast<ListViewItem>().Select(i => (BodyFinding)i.Tag).ToList();
            }
        }

        [Fact]
        public void FindingsMarkedFrontAndBackAreEditedRemovedAndShownOnReopen()
        {
            using (var db = new TestDb())
            {
                Practice.SignIn(db);
                int patientId = Practice.AddPatient(db, "Anna", "Berg");
                Assert.Empty(ShownInChart(patientId));   // the first load makes the table

                // The chart is never shown; its size alone defines the client rectangle that
                // ClickRegion maps into.
                var chart = new BodyChartControl { Size = new Size(600, 900) };
                BodyRegion front = ClickRegion(chart, "chest_left");
                // With View set to Back, BodyMap.Get looks the key up among the back regions.
                chart.View = BodyView.Back;
                BodyRegion back = ClickRegion(chart, "spine_lumbar");
                Assert.Equal(new[] { "chest_left", "spine_lumbar" }, new[] { front.Key, back.Key });

                foreach (var region in new[] { front, back })
                    SaveInDialog(new BodyFinding { PatientId = patientId, RegionKey = region.Key, CreatedAt = DateTime.Now }, "Pain", FindingSeverity.Mild);

                var shown = ShownInChart(patientId);
                Assert.Equal(new[] { "chest_left", "spine_lumbar" }, shown.Select(f => f.RegionKey));
                // The first shown finding keeps its Id, so saving it again changes that row rather
                // than adding one. After the second is deleted, Single on reopen proves exactly
                // one finding remains.
                SaveInDialog(shown[0], "Chest pain", FindingSeverity.Severe);
                BodyFindingsStore.Delete(shown[1].Id);

                var again = ShownInChart(patientId).Single();
                Assert.Equal("Chest pain", again.Title);
                Assert.Equal(FindingSeverity.Severe, again.Severity);
            }
        }

        [Fact]
        public void VerslagIsBuiltThroughLexaReviewedAndCopied()
        {
            using (var db = new TestDb())
            using (var lexa = new StandIn("lexa/bin/Debug/net48/LexaServer.exe", port => port.ToString()))
            using (var form = new VerslagForm())
            {
                Preferences.Set(LexaClient.UrlSetting, "http://127.0.0.1:" + lexa.Port + "/");
                Preferences.Save();
                var status = Field<Label>(form, "statusLabel");

                Call(form, "ToggleListening");   // Mono has no speech recogniser
                Assert.StartsWith("Dictation is unavailable", status.Text);

                Field<TextBox>(form, "rawBox").Text = "Patient complains of pain in the lower left jaw. Prescribed ibuprofen, follow-up in one week.";
                var asking = (Task)Call(form, "StructureAsync");
                while (!asking.IsCompleted) Application.DoEvents();   // the reply comes back through the form's message loop
                // GetResult rethrows any exception from the task, so a failed request fails the
                // test here and not only as status text.
                asking.GetAwaiter().GetResult();
                var verslag = Field<TextBox>(form, "verslagBox");
                Assert.StartsWith("Draft ready", status.Text);
                Assert.Contains("pain in the lower left jaw.", verslag.Text);
                Assert.False(Field<Button>(form, "confirmButton").Enabled);   // not yet reviewed

                verslag.Text += " Patient agreed.";
                Field<CheckBox>(form, "reviewedCheck").Checked = true;
                // Ticking the reviewed box is what enables the confirm button.
                Assert.True(Field<Button>(form, "confirmButton").Enabled);
                Call(form, "Confirm");
                // The confirmed text is the edited draft, so the sentence appended above must come
                // last.
                Assert.EndsWith("Patient agreed.", form.ConfirmedVerslag);
                Assert.StartsWith("Verslag copied", status.Text);
            }
        }

        [Fact]
        public void FindingStorageRoundTripKeepsEveryFieldPerPatient()
        {
            using (var db = new TestDb())
            {
                Practice.SignIn(db);
                int patientId = Practice.AddPatient(db, "Anna", "Berg"), otherId = Practice.AddPatient(db, "Bram", "Dijk");
                // No chart has been loaded in this test, so the table is created directly.
                BodyFindingsStore.EnsureSchema();
                var created = new DateTime(2026, 3, 4, 10, 20, 30);
                var f = new BodyFinding { PatientId = patientId, RegionKey = "organ_heart", SpecialityKey = "cardiology", Title = "Murmur",
                    Status = FindingStatus.Monitoring, Severity = FindingSeverity.Moderate, ProviderId = 7, CreatedAt = created };
                // Update on a finding not yet stored adds it; the comparison below expects f.Id to
                // equal the stored row's id afterwards.
                BodyFindingsStore.Update(f);
                // Single throws if this second patient's finding also came back, so ForPatient is
                // shown to filter by patient.
                BodyFindingsStore.Update(new BodyFinding { PatientId = otherId, RegionKey = "knee_left", Title = "Other", CreatedAt = created });

                var read = BodyFindingsStore.ForPatient(patientId).Single();
                // Comparing tuples checks every field in one assertion; ResolvedAt must still be
                // null while the finding is unresolved.
                Assert.Equal((f.Id, "organ_heart", "cardiology", "Murmur", FindingStatus.Monitoring, FindingSeverity.Moderate, 7, created, (DateTime?)null),
                    (read.Id, read.RegionKey, read.SpecialityKey, read.Title, read.Status, read.Severity, read.ProviderId, read.CreatedAt, read.ResolvedAt));

                read.Status = FindingStatus.Resolved;
                read.ResolvedAt = created.AddDays(2);
                BodyFindingsStore.Update(read);
                var resolved = BodyFindingsStore.ForPatient(patientId).Single();
                // The same Id after Update, and still a single row, shows the finding was changed
                // in place and not duplicated.
                Assert.Equal((read.Id, FindingStatus.Resolved, created.AddDays(2)), (resolved.Id, resolved.Status, resolved.ResolvedAt.Value));
            }
        }
    }
}
