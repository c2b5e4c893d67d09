using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Dalritor.Forms;

namespace Dalritor
{
    /// <summary>
    /// The main window: asks for a log in, then shows the module buttons and hosts the open module.
    /// </summary>
    public class FormMain : Form
    {
        private readonly ToolStrip moduleStrip;
        private readonly Panel modulePanel;
        private readonly Dictionary<string, Form> modules = new Dictionary<string, Form>();

        /// <summary>
        /// The UI thread's context, for posting work from other threads.
        /// </summary>
        public SynchronizationContext Context { get; private set; }

        public FormMain()
        {
            Text = Edition.ProductName;
            Font = new Font("Segoe UI", 9F);
            ClientSize = new Size(1280, 800);
            StartPosition = FormStartPosition.CenterScreen;

            modulePanel = new Panel { Dock = DockStyle.Fill };
            moduleStrip = new ToolStrip
            {
                Dock = DockStyle.Top,
                GripStyle = ToolStripGripStyle.Hidden,
                ImageScalingSize = new Size(32, 32)
            };
            Controls.Add(modulePanel);
            Controls.Add(moduleStrip);

            Context = WindowsFormsSynchronizationContext.Current ?? new WindowsFormsSynchronizationContext();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (FullScreen.IsPersisted())
                SetFullScreen(true);

            using (FormLogin login = new FormLogin())
            {
                if (login.ShowDialog(this) != DialogResult.OK)
                {
                    Close();
                    return;
                }
            }

            ShowModuleButtons();
            ShowAgenda();
            OnlineBooking.OnlineBookingSync.StartIfConfigured();
            UpdateChecker.CheckOnStartup();
        }

        /// <summary>
        /// F11 switches full screen on and off, and the choice is kept for the next start.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F11)
            {
                bool on = FormBorderStyle != FormBorderStyle.None;
                SetFullScreen(on);
                FullScreen.Persist(on);
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void SetFullScreen(bool on)
        {
            WindowState = FormWindowState.Normal;
            FormBorderStyle = on ? FormBorderStyle.None : FormBorderStyle.Sizable;
            WindowState = FormWindowState.Maximized;
        }

        /// <summary>
        /// Shows the buttons of the modules the signed-in user may open.
        /// </summary>
        internal void ShowModuleButtons()
        {
            moduleStrip.Items.Clear();
            var buttons = new List<ModuleButton>
            {
                new MainModuleButton("Agenda", null, b => ShowAgenda())
            };
            // With several agendas on, a second agenda opens on the next appointment book.
            if (Preferences.GetBool("clinic.multiple.agenda", false))
                buttons.Add(new MainModuleButton("Agenda 2", null, b => ShowModule("agenda2", () => new SecondAppointmentBookForm { PreferredBookIndex = 1 })));
            buttons.Add(new MainModuleButton(Strings.patients, Resources.group, b => ShowPatients()));
            if (Security.HasPermission("modules.financial"))
                buttons.Add(new MainModuleButton(Strings.financial, Resources.table_money, b => ShowModule("financial", () => new FinancialForm())));
            if (Security.HasPermission("modules.management"))
                buttons.Add(new MainModuleButton(Strings.management, Resources.chart_bar, b => ShowModule("management", () => new ManagementForm())));
            buttons.Add(new MainModuleButton("Tasks", Resources.text_list_bullets, b => ShowModule("tasks", () => new FormTaskList())));
            buttons.Add(new MainModuleButton("Switch user", Resources.user, b => SwitchUser(), ModuleButtonAlignment.Right));
            buttons.Add(new MainModuleButton(Strings.settings, null, b => ShowSettings(), ModuleButtonAlignment.Right));

            foreach (ModuleButton button in buttons)
                moduleStrip.Items.Add(button.CreateToolStripButton());
        }

        private void ShowAgenda()
        {
            ShowModule("agenda", () => new SecondAppointmentBookForm { PreferredBookIndex = 0 });
        }

        private void ShowPatients()
        {
            using (DialogPatientSearch dialog = new DialogPatientSearch())
            {
                dialog.ShowDialog(this);
                if (dialog.PatientId != 0)
                    Program.Patient = dialog.PatientId;
            }
        }

        private void ShowSettings()
        {
            using (DialogSettings dialog = new DialogSettings())
                dialog.ShowDialog(this);
        }

        private void SwitchUser()
        {
            using (DialogSelectUser dialog = new DialogSelectUser())
            {
                if (dialog.ShowDialog(this) != DialogResult.OK) return;
            }
            // The modules of the previous user are closed, and the buttons follow the new user's
            // permissions.
            foreach (Form module in modules.Values)
                module.Dispose();
            modules.Clear();
            ShowModuleButtons();
            ShowAgenda();
        }

        /// <summary>
        /// Hosts the module in the window, making it the first time it is opened (and again after it
        /// closed itself).
        /// </summary>
        private void ShowModule(string key, Func<Form> create)
        {
            if (!modules.TryGetValue(key, out Form module) || module.IsDisposed)
            {
                module = create();
                module.TopLevel = false;
                module.FormBorderStyle = FormBorderStyle.None;
                module.WindowState = FormWindowState.Normal;
                module.Dock = DockStyle.Fill;
                modules[key] = module;
                modulePanel.Controls.Add(module);
            }
            module.Show();
            module.BringToFront();
            module.Focus();
        }

        /// <summary>
        /// Makes the patient the active one and opens the patient's treatment view.
        /// </summary>
        public void DisplayTreatment(int patientId)
        {
            Program.Patient = patientId;
            if (modules.TryGetValue("treatment", out Form open) && ((FormTreatment)open).PatientId != patientId)
                open.Dispose();
            ShowModule("treatment", () => new FormTreatment(patientId));
        }

        private class MainModuleButton : ModuleButton
        {
            public MainModuleButton(string text, Image image, ModuleButtonAction action,
                ModuleButtonAlignment alignment = ModuleButtonAlignment.Left)
            {
                Text = text;
                Image = image;
                Action = action;
                Alignment = alignment;
            }
        }
    }
}
