/*
 * Shows a week of appointments for one appointment book at a time and lets staff create, edit,
 * move, copy, cancel and delete them, all stored in MySQL tables. Each appointment row becomes a
 * CalendarItem whose Tag holds an Appointment, and every handler gets from the calendar item back
 * to its data through that Tag. Activating a book sets appointmentBookId, which the range query,
 * copy and cut use for filtering or writing, and applies that book's time scale to the calendar.
 * Mouse handlers and two context menus drive the edits; each one writes to the database first and
 * then updates the in-memory Appointment and repaints its item. The field `selected` holds the
 * item that was last right-clicked, and every appointment menu command acts on it. A side panel
 * shows the details of one chosen patient and a short list of patients built from task items.
 */
using MySql.Data.MySqlClient;
using PdfSharpCore.Drawing;
using Dalritor;
using Dalritor.Communication;
using Dalritor.Core.Helpers;
using Dalritor.Core.Printing;
using Dalritor.Data;
using Dalritor.Mail;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Calendar;

namespace Dalritor
{
    public class SecondAppointmentBookForm : Form
    {

        /// <summary>
        /// Header button states. Normal is idle, Hot means the mouse is over the button, and Active
        /// marks the book currently shown. PaintHeaderElement picks its fill and text colours from
        /// this state, and the mouse handlers only ever move a non-Active book between Normal and
        /// Hot.
        /// </summary>
        enum AppointmentBookState
        {
            Normal,
            Hot,
            Active
        }
        /// <summary>
        /// One row of appointment_books as used by the header and the picker. Bounds is filled in
        /// by OnLayout and is used for hit-testing clicks. TimeUnitsOffset keeps the calendar's
        /// scroll position while another book is shown.
        /// </summary>
        class AppointmentBook
        {

            public int Id { get; set; }
            /// <summary>
            /// Null when the user_id column is NULL, because the reader value is taken with `as
            /// int?`. When it has a value, OpenCreateAppointment preselects that user in the
            /// new-appointment dialog.
            /// </summary>
            public int? UserId { get; }
            public string Name { get; set; }
            //
            public Rectangle Bounds { get; set; }
            //
            public AppointmentBookState State { get; set; }
            /// <summary>
            /// Read once from time_scale and cast to TimeScales on activation. The -/+ buttons save
            /// a new scale to the database without changing this value, so it changes only when
            /// LoadAppointmentBooks runs again.
            /// </summary>
            public int TimeScale { get; }
            /// <summary>
            /// -1 means no scroll position has been saved yet. In that case ActivateAppointmentBook
            /// computes a start near the current hour instead.
            /// </summary>
            public int TimeUnitsOffset { get; set; } = -1;
            //
            public AppointmentBook(int id, int? userId, string name, int timeScale)
            {
                Id = id;
                UserId = userId;
                Name = name;
                State = AppointmentBookState.Normal;
                TimeScale = timeScale;
            }

            public override string ToString()
            {
                return Name;
            }
        }
        /// <summary>
        /// Compact patient entry for the side list; DrawPatientListItem draws its name, gender icon
        /// and date of birth.
        /// </summary>
        class Patient
        {

            public int Id { get; }
            public string Name { get; }
            public int Gender { get; }
            public DateTime DateOfBirth { get; }
            //
            public Patient(int id, string name, int gender, DateTime dateOfBirth)
            {
                Id = id;
                Name = name;
                Gender = gender;
                DateOfBirth = dateOfBirth;
            }

            public override string ToString()
            {
                return Name;
            }
        }
        /// <summary>
        /// Builds up to ten patients for the side list from task items, newest first.
        /// </summary>
        class PatientsList
        {
            public Patient[] Patients { get; }
            //
            public List<TaskItem> TaskItems { get; set; }

            public PatientsList()
            {
                // The capacity is fixed at ten. Unused slots stay null, and both UpdatePatientList
                // and Save skip them.
                Patients = new Patient[10];

                List<long> invoiceIds = new List<long>();
                List<long> estimateIds = new List<long>();

                var taskItems = TaskItem.Search(invoiceIds, estimateIds, "", new List<int> { 0 });
                // The newest task items come first, and items with the same DateAdded are ordered
                // by display name, so the ten slots hold the most recently added items. A patient
                // named by several task items can take several slots.
                TaskItems = taskItems.OrderByDescending(x => x.DateAdded).ThenBy(x => x.PatientDisplayName).ToList();

                int index = 0;
                foreach (var item in TaskItems)
                {
                    // A missing gender becomes 0 and a missing date of birth becomes the current
                    // time. Gender 0 draws the female icon, because only 1 selects the male one.
                    Patients[index] = new Patient(item.PatientId,
                        item.PatientDisplayName,
                        item.PatientGender.HasValue ? item.PatientGender.Value : 0,
                        item.PatientDateOfBirth.HasValue ? item.PatientDateOfBirth.Value : DateTime.Now);

                    if (Patients[index] == null)
                    {
                        continue;
                    }
                    index++;
                    // Stops once all ten slots are filled. Returning from the constructor here
                    // still leaves TaskItems holding the full sorted list.
                    if (index >= Patients.Length)
                    {
                        return;
                    }
                }
            }

            /// <summary>
            /// Reads one patient by id and returns null when no row matches. The direct casts
            /// expect all four columns to be non-null.
            /// </summary>
            private Patient LoadPatient(int patientId)
            {
                using (MySqlConnection connection = Database.Connection)
                {
                    using (MySqlCommand command = connection.CreateCommand())
                    {
                        command.CommandText = "SELECT `id`, `display_name`, `gender`, `date_of_birth` FROM `patients` WHERE `id` = ?patientId";
                        command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;

                        using (MySqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                return new Patient((int)reader["id"],
                                    (string)reader["display_name"],
                                    (int)reader["gender"],
                                    (DateTime)reader["date_of_birth"]);
                            }
                        }

                    }

                }

                return null;
            }

            public void Save()
            {
                // Stores the ids of the filled slots as one comma-separated value under
                // last_patients for the logged-in user. For example, patients 12 and 7 are written
                // as "12,7".
                UserProperties.Write(Program.User.Id, "last_patients", String.Join(",", Patients.Where(p => p != null).Select(p => p.Id)));
            }

        }
        /// <summary>
        /// These integers are what the appointments.type column stores, so they must not be
        /// renumbered. No member has the value 2.
        /// </summary>
        public enum AppointmentType
        {
            Patient = 0,
            Block = 1,
            NewPatient = 3

        }
        /// <summary>
        /// Stored as an integer in the status column. Deleted is a soft delete: TryDeleteItem sets
        /// it, and LoadAppointmentsCore's WHERE clause leaves such rows out.
        /// </summary>
        public enum AppointmentStatus
        {

            Open = 0,
            Ready = 1,
            Cancelled = 2,
            InWaitingRoom = 3,
            Deleted = 4

        }
        /// <summary>
        /// In-memory copy of one appointments row together with its joined category and patient
        /// fields. DateStart and DateEnd are absolute times that the SQL builds from the day, the
        /// start minute and the duration.
        /// </summary>
        class Appointment
        {

            public int Id { get; set; }
            public int? PatientId { get; set; }
            public string PatientName { get; set; }
            public DateTime PatientDateOfBirth { get; set; }
            public int PatientGender { get; set; }
            public int? AppointmentCategoryId { get; set; }
            public string AppointmentCategory { get; set; }
            public Color Color { get; set; }
            public int UserId { get; set; }
            public AppointmentType Type { get; set; }
            public AppointmentStatus Status { get; set; }
            public string Notes { get; set; }
            public DateTime DateStart { get; set; }
            public DateTime DateEnd { get; set; }

        }

        enum CopyPasteMethod
        {
            None,
            Cut,
            Copy
        }
        // patient header button
        bool patientHot;
        /// <summary>
        /// Set each time PaintPatient draws the pill. OnMouseDown and OnMouseMove hit-test against
        /// the rectangle from the last paint.
        /// </summary>
        Rectangle patientBounds;
        // copy and paste variables
        CopyPasteMethod copyPasteMethod = CopyPasteMethod.None;
        /// <summary>
        /// Id of the appointment that was cut or copied. 0 means nothing is held, and the paste
        /// handler checks for that.
        /// </summary>
        int copyPasteId = 0;
        // appointments
        int appointmentBookId;
        /// <summary>
        /// The active book object. It is null until the first activation, and block creation,
        /// printing, the cancelled list and the time-scale buttons read it.
        /// </summary>
        AppointmentBook appointmentBook;
        List<AppointmentBook> appointmentBooks;
        DialogAppointment appointmentDialog;
        /// <summary>
        /// The item that was last right-clicked, set only when the item carries an Appointment.
        /// Every appointment menu handler reads it, and it is cleared after a delete.
        /// </summary>
        CalendarItem selected;
        int patientId;
        /// <summary>
        /// Start of the slot picked for a new appointment or a paste. ShowContextMenuForTime and
        /// the side panel's New button set it, and together with selectedDuration it feeds
        /// newAppointmentButton_Click.
        /// </summary>
        DateTime selectedDate;
        TimeSpan selectedDuration;
        DialogAppointmentCancel appointmentCancelDialog;
        // tasks
        bool tasksUpdating;
        /// <summary>
        /// Built when the form is constructed, which runs a task search. The refresh button builds
        /// it again.
        /// </summary>
        PatientsList patientList = new PatientsList();
        // 
        Font font = new Font("Segoe UI", 10f, FontStyle.Regular);
        Font patientNameFont;
        // scheduler
        DateTime date = DateTime.Today;
        /// <summary>
        /// Length of the view in days. SetSchedulerView shows date through date + days - 1, which
        /// is seven days.
        /// </summary>
        int days = 7;
        // index of the appointment book activated on load when none is preselected
        public int PreferredBookIndex { get; set; } = 1;
        /// <summary>
        /// Created on the first print and then reused, so the dialog keeps its Description and last
        /// chosen day between prints.
        /// </summary>
        DialogDateSelection dialogDateSelected;

        /// <summary>
        /// One shared tooltip for appointments. Its AppointmentId lets SetCalendarItemStyle reload
        /// it when the appointment it shows changes status.
        /// </summary>
        DialogAppointmentTooltip appointmentTooltip = new DialogAppointmentTooltip();

        // tasks
        private string patientName = "";
        private TimeTooltipDialog timeTooltip = new TimeTooltipDialog();
        private List<TaskItem> latestTaskItems = new List<TaskItem>();

        // designer
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button todayButton;
        private System.Windows.Forms.Button previous7DaysButton;
        private System.Windows.Forms.Button previousDayButton;
        private System.Windows.Forms.Button next7DaysButton;
        private System.Windows.Forms.Button nextDayButton;
        private System.Windows.Forms.Button previous6MonthsButton;
        private System.Windows.Forms.Button next6MonthsButton;
        private System.Windows.Forms.Button nextMonthButton;
        private System.Windows.Forms.Button previousMonthButton;
        private System.Windows.Forms.ContextMenuStrip appointmentContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem treatmentToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem smsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem emailToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem cutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem labelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pendingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem arrivedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem readyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cancelledToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip schedulerContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem newToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.Calendar.Calendar calendar;
        private System.Windows.Forms.Button refreshButton;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem7;
        private System.Windows.Forms.ToolStripMenuItem blockToolStripMenuItem;
        // side panel and toolbar (AgendaLayout)
        private AgendaLayout.Toolbar toolbar;
        /// <summary>
        /// Side-panel controls created here and passed to AgendaLayout.BuildContextPanel to be
        /// placed. ShowDetails fills their text.
        /// </summary>
        private System.Windows.Forms.ListBox patientsListBox = new System.Windows.Forms.ListBox();
        private System.Windows.Forms.Label patientNameLabel = new System.Windows.Forms.Label();
        private System.Windows.Forms.Label dateOfBirthLabel = new System.Windows.Forms.Label();
        private System.Windows.Forms.LinkLabel emailLabel = new System.Windows.Forms.LinkLabel();
        private System.Windows.Forms.Label phoneNumberLabel = new System.Windows.Forms.Label();
        private System.Windows.Forms.LinkLabel mobileNumberLabel = new System.Windows.Forms.LinkLabel();
        private System.Windows.Forms.PictureBox genderPictureBox = new System.Windows.Forms.PictureBox { Size = new Size(16, 16) };
        /// <summary>
        /// Comes back through BuildContextPanel's out parameter. ShowDetails sets its NameSource
        /// and repaints it.
        /// </summary>
        private Dalritor.Theme.Controls.AvatarControl avatar;

        /// <summary>
        /// Order matters: InitializeComponent creates the calendar and buttons that every later
        /// step uses. The books are loaded here but not activated; activation, the book picker and
        /// the jump to today happen in the Load handler.
        /// </summary>
        public SecondAppointmentBookForm()
        {
            InitializeComponent();
            // apply the theme
            Dalritor.Theme.ThemeManager.Apply(this);

            // make it resizeable and less "glitchy" while clicking around
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            // OnPaint loops over appointmentBooks without a null check. LoadAppointmentBooks
            // assigns a list even when its query fails, so the list is non-null before the first
            // paint.
            LoadAppointmentBooks();
            //
            calendar.Renderer = new CustomCalendarRenderer(calendar);
            //
            // The actions stay registered after this form is closed (disposed); a closed agenda ignores them.
            Plugin.RegisterAction("patient_activated", (args) =>
            {
                if (IsDisposed) return;
                // Only a single argument that is a boxed int is acted on; any other argument shape
                // is ignored.
                if (args.Length == 1)
                {
                    object obj = args[0];
                    if (obj is int)
                    {
                        int id = (int)obj;

                        ActivatePatient(id);
                    }
                }
            });
            Plugin.RegisterAction("appointment_books_changed", (a) =>
            {
                if (IsDisposed) return;
                // Reloads the rows first, then replaces the picker so its names and ids match the
                // new list.
                LoadAppointmentBooks();
                AttachBookPicker();
            });
            //
            UpdatePatientList();

            // lay out the header buttons as a single toolbar and give the calendar its own surface
            ModernizeAgenda();
            Dalritor.Theme.FitPolicy.AttachRestoreClamp(this);
        }

        /// <summary>Rebuilds the agenda header as one tidy toolbar and frames the calendar.</summary>
        private void ModernizeAgenda()
        {
            // Fill docking lets the calendar take whatever space the toolbar and the context panel
            // leave.
            calendar.Dock = DockStyle.Fill;
            toolbar = AgendaLayout.BuildToolbar(this, calendar,
                previous6MonthsButton, previousMonthButton, previous7DaysButton, previousDayButton,
                todayButton, refreshButton,
                nextDayButton, next7DaysButton, nextMonthButton, next6MonthsButton);
            // time scale -/+ sit left of the refresh pill
            foreach (var scale in new[] { new { Text = "−", X = 212, Click = (EventHandler)timeScaleMinButton_Click }, new { Text = "+", X = 164, Click = (EventHandler)timeScalePlusButton_Click } })
            {
                Button button = new Button { Text = scale.Text, Bounds = new Rectangle(toolbar.Bar.Width - scale.X, 15, 40, 34), Anchor = AnchorStyles.Right };
                button.Click += scale.Click;
                toolbar.Bar.Controls.Add(button);
                AgendaLayout.ReplaceWithPill(button, false);
            }
            // The argument order decides which handler each panel slot triggers: new appointment,
            // new patient, print and cancelled appointments. The null arguments leave their slots
            // without a control.
            AgendaLayout.BuildContextPanel(this, calendar,
                HiddenButton(panelNewAppointmentButton_Click), HiddenButton(newPatientButton_Click), HiddenButton(printButton_Click), HiddenButton(cancelledAppointmentsButton_Click),
                null, null, patientsListBox, patientNameLabel, dateOfBirthLabel, emailLabel, phoneNumberLabel, mobileNumberLabel, null, genderPictureBox, out avatar);
            emailLabel.LinkClicked += emailLabel_LinkClicked;
            mobileNumberLabel.LinkClicked += phoneMobileLabel_LinkClicked;
            // Owner drawing lets each row show a gender icon, the name and the date of birth
            // through DrawPatientListItem. A row height of 24 fits the 16 px icon drawn 4 px below
            // the row top.
            patientsListBox.DrawMode = DrawMode.OwnerDrawFixed;
            patientsListBox.ItemHeight = 24;
            patientsListBox.DrawItem += (s, e) =>
            {
                // DrawItem can arrive with Index -1, for example for an empty list, so the index
                // is checked before Items is read.
                if (e.Index >= 0 && patientsListBox.Items[e.Index] is Patient patient) DrawPatientListItem(e, patient.Name, patient.Gender, patient.DateOfBirth);
            };
            patientsListBox.DoubleClick += (s, e) =>
            {
                // Double-clicking a patient takes the same path as the patient_activated plugin
                // action.
                if (patientsListBox.SelectedItem is Patient patient) ActivatePatient(patient.Id);
            };
            // WinForms docks controls from the back of the z-order to the front, so the front-most
            // Fill control is docked last. Bringing the calendar to the front lets it take the
            // space the toolbar and panel leave.
            calendar.BringToFront();
            // Applies the new docking immediately instead of waiting for the next layout pass.
            PerformLayout();
        }


        /// <summary>A hidden button for a side-panel pill to forward its click to.</summary>
        private Button HiddenButton(EventHandler click)
        {
            // Added to Controls even though it is invisible, so the form owns it and disposes it
            // along with its other controls.
            Button button = new Button { Visible = false };
            button.Click += click;
            Controls.Add(button);
            return button;
        }

        /// <summary>Puts the books in the toolbar's picker, replacing the picker of a previous list.</summary>
        private void AttachBookPicker()
        {
            // Disposes the container of an earlier picker so that reloading the books does not
            // stack a second picker. The null-conditional operators cover the first call, when no
            // picker exists yet.
            toolbar.BookPicker?.Parent?.Dispose();
            // Names and ids are passed as parallel lists in the same order. The current
            // appointmentBookId is the initial selection, and choosing an id looks the book up
            // again and activates it.
            AgendaLayout.AttachBookPicker(toolbar, appointmentBooks.Select(b => b.Name).ToList(), appointmentBooks.Select(b => b.Id).ToList(), appointmentBookId,
                id => ActivateAppointmentBook(appointmentBooks.First(b => b.Id == id)));
        }

        /// <summary>
        /// Replaces the book list with the active, visible books sorted by name. If the query
        /// throws, the exception is swallowed and the list keeps whatever rows were read before the
        /// error, possibly none.
        /// </summary>
        private void LoadAppointmentBooks()
        {
            appointmentBooks = new List<AppointmentBook>();

            try
            {
                using (MySqlConnection connection = Database.Connection)
                {
                    using (MySqlCommand command = connection.CreateCommand())
                    {
                        command.CommandText = "SELECT `id`, `user_id`, `name`, `time_scale` FROM `appointment_books` WHERE `active` = 1 AND `visible` = 1 ORDER BY `name`";

                        using (MySqlDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                int id = (int)reader["id"];
                                // `as int?` yields null for DBNull, so books without a user get a
                                // null UserId.
                                int? userId = reader["user_id"] as int?;
                                string name = (string)reader["name"];
                                int timeScale = (int)reader["time_scale"];
                                AppointmentBook appointmentBook = new AppointmentBook(id, userId, name, timeScale);
                                appointmentBooks.Add(appointmentBook);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // ignored.
            }
            // Forces OnLayout so every newly loaded book gets header Bounds before the next paint.
            PerformLayout();
        }

        /// <summary>
        /// Wraps the load so that a database error leaves the calendar with the items it already
        /// has instead of throwing out of the LoadItems event.
        /// </summary>
        private void LoadAppointments(Calendar calendar, DateTime dateStart, DateTime dateEnd)
        {
            try
            {
                LoadAppointmentsCore(calendar, dateStart, dateEnd);
            }
            catch (Exception)
            {
                // ignored.
            }
        }
        /// <summary>
        /// Adds one item for each non-deleted appointment of the active book whose day lies between
        /// dateStart and dateEnd, both ends included. Both parameters are typed Date, so only the
        /// day part of the bounds is compared.
        /// </summary>
        private void LoadAppointmentsCore(Calendar calendar, DateTime dateStart, DateTime dateEnd)
        {

            using (MySqlConnection connection = Database.Connection)
            {
                using (MySqlCommand command = connection.CreateCommand())
                {
                    // The start and end are computed in SQL from the day plus minutes: start 540
                    // with duration 30 gives 09:00 to 09:30 on that day. LEFT JOINs keep
                    // appointments that have no category or no patient, such as blocks, and
                    // COALESCE fills in white, empty text, gender 1 and NOW() so the reader's
                    // casts do not meet DBNull in those columns.
                    command.CommandText = @"SELECT appt.`id`, `patient_id`, appt.`user_id`, appt.`type`, appt.`appointment_category_id`, DATE_ADD(`date`, INTERVAL `start` MINUTE) AS `date_start`, 
                                            DATE_ADD(`date`, INTERVAL (`start` + appt.duration) MINUTE) AS `date_end`, appt.`notes`, `status`, COALESCE(cat.`description`, '') AS `description`,
                                            COALESCE(cat.`color`, '#FFFFFF') AS `color`, COALESCE(pat.`display_name`, '') AS `patient`, COALESCE(pat.`gender`, 1) AS `gender`,
                                            COALESCE(pat.`date_of_birth`, NOW()) AS `date_of_birth`
                                            FROM `appointments` appt LEFT JOIN `appointment_categories` cat
                                            ON cat.`id` = appt.`appointment_category_id` LEFT JOIN `patients` pat ON pat.`id` = appt.`patient_id`
                                            WHERE `appointment_book_id` = ?appointmentBookId AND `date` >= ?dateStart AND `date` <= ?dateEnd AND `status` != " +
                        (int)AppointmentStatus.Deleted;

                    command.Parameters.Add("?appointmentBookId", MySqlDbType.Int32).Value = appointmentBookId;
                    command.Parameters.Add("?dateStart", MySqlDbType.Date).Value = dateStart;
                    command.Parameters.Add("?dateEnd", MySqlDbType.Date).Value = dateEnd;

                    using (MySqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            LoadAppointmentFromReader(calendar, reader);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Shared by the range load and by LoadAppointment; both queries select the same column
        /// aliases, so either reader fits. Convert.ToInt32 accepts whatever numeric type the driver
        /// returns, while a direct (int) cast needs exactly Int32. ColorTranslator.FromHtml parses
        /// the "#RRGGBB" category colour.
        /// </summary>
        private void LoadAppointmentFromReader(Calendar calendar, MySqlDataReader reader)
        {
            CalendarItem calendarItem = new CalendarItem(calendar);
            //
            Appointment appointment = new Appointment
            {
                Id = (int)reader["id"],
                PatientId = reader["patient_id"] as int?,
                PatientName = (string)reader["patient"],
                PatientDateOfBirth = (DateTime) reader["date_of_birth"],
                PatientGender = Convert.ToInt32(reader["gender"]),
                UserId = Convert.ToInt32(reader["user_id"]),
                AppointmentCategoryId = reader["appointment_category_id"] as int?,
                AppointmentCategory = (string)reader["description"],
                Color = ColorTranslator.FromHtml((string)reader["color"]),
                Type = (AppointmentType)Convert.ToInt32(reader["type"]),
                Status = (AppointmentStatus)Convert.ToInt32(reader["status"]),
                Notes = (string)reader["notes"],
                DateStart = (DateTime)reader["date_start"],
                DateEnd = (DateTime)reader["date_end"]
            };
            // set appointment data in calendar item
            SetCalendarItemData(calendarItem, appointment);
            // 
            calendar.Items.Add(calendarItem);
        }

        /// <summary>
        /// A left click either activates a header book or opens the selected patient.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {

            // mouse left button
            if (e.Button == MouseButtons.Left)
            {

                // appointment books button click
                AppointmentBook appointmentBook = AppointmentBookHitTest(e.Location);
                // Clicking the book that is already active does nothing.
                if (appointmentBook != null && appointmentBook != this.appointmentBook)
                {
                    // Resets every other book, including one that is Hot or Active, to Normal
                    // before the new book is marked Active.
                    foreach (var ab in appointmentBooks)
                    {
                        if (ab != appointmentBook)
                        {
                            ab.State = AppointmentBookState.Normal;
                        }
                    }
                    ActivateAppointmentBook(appointmentBook);
                }

                // patient button click
                if (patientId > 0 && patientBounds.Contains(e.Location))
                {

                    ShowDetails(patientId);
                    Program.DisplayTreatment(patientId);
                }

                Invalidate();
            }
        }

        /// <summary>
        /// Keeps the header hover state in step with the mouse. Every non-active book outside the
        /// cursor returns to Normal, and the one under it becomes Hot unless it is already Active.
        /// The whole form is invalidated on each move, whether or not anything changed.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {

            AppointmentBook appointmentBook = AppointmentBookHitTest(e.Location);

            foreach (var ab in appointmentBooks)
            {
                if (ab != appointmentBook && ab.State != AppointmentBookState.Active)
                {
                    ab.State = AppointmentBookState.Normal;
                }
            }

            if (appointmentBook != null && appointmentBook.State != AppointmentBookState.Active)
            {
                appointmentBook.State = AppointmentBookState.Hot;
            }

            // patient
            patientHot = patientBounds.Contains(e.Location);
            //
            Invalidate();

        }

        /// <summary>
        /// Clears any hover when the mouse leaves the form. changed becomes true as soon as any
        /// non-active book exists, even one that was already Normal.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            bool changed = false;
            foreach (var ab in appointmentBooks)
            {
                if (ab.State != AppointmentBookState.Active)
                {
                    ab.State = AppointmentBookState.Normal;
                    changed = true;
                }
            }
            if (changed)
            {
                Invalidate();
            }
        }

        /// <summary>
        /// Lays the book buttons out left to right from x = 20, each 30 px high at y = 5 and as
        /// wide as its measured name plus 30. For example, names measuring 70 and 50 give
        /// rectangles at x 20 width 100 and x 120 width 80.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            // Layout can run before the constructor has loaded the books; in that case only the
            // base layout runs.
            if (appointmentBooks == null)
            {
                base.OnLayout(levent);
                return;
            }

            int offsetX = 20;
            // CreateGraphics supplies a Graphics for measuring text, because layout runs outside a
            // paint event.
            using (var graphics = this.CreateGraphics())
            {
                foreach (var element in appointmentBooks)
                {
                    int elementWidth = (int)graphics.MeasureString(element.Name, Font).Width + 30;
                    element.Bounds = new Rectangle(offsetX, 5, elementWidth, 30);
                    offsetX += elementWidth;
                }
            }

            base.OnLayout(levent);
        }

        /// <summary>
        /// Paints the 35 px header band, each book button, the patient pill and a 2 px white line
        /// just below the band. The buttons sit at y 5 with height 30, so they end exactly at the
        /// band's lower edge.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {

            // header rectangle
            {
                using (SolidBrush headerFill = new SolidBrush(Theme.ThemeManager.Petrol))
                {
                    e.Graphics.FillRectangle(headerFill, new Rectangle(0, 0, ClientSize.Width, 35));
                }
            }
            // 
            foreach (var element in appointmentBooks)
            {
                PaintHeaderElement(e.Graphics, element);
            }
            //
            PaintPatient(e.Graphics);
            // divisory line
            e.Graphics.FillRectangle(Brushes.White, new Rectangle(0, 35, ClientSize.Width, 2));
        }
        /// <summary>
        /// TryDeleteItem asks for permission and confirmation. Returning false cancels the
        /// calendar's own removal; when it returns true it has already removed the item and
        /// soft-deleted the row.
        /// </summary>
        private void calendar_ItemDeleting(object sender, CalendarItemCancelEventArgs e)
        {
            if (!TryDeleteItem(e.Item))
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Opens the treatment chart for appointments that have a patient. Blocks and other
        /// appointments without a patient are ignored.
        /// </summary>
        private void calendar_ItemDoubleClick(object sender, CalendarItemEventArgs e)
        {
            if (e.Item != null)
            {
                Appointment appointment = e.Item.Tag as Appointment;
                if (appointment != null)
                {
                    if (appointment.PatientId != null)
                    {
                        Program.DisplayTreatment(appointment.PatientId.Value);
                    }
                }
            }
        }

        private void calendar_ItemSelected(object sender, CalendarItemEventArgs e)
        {
            ShowDetails(e.Item);
        }

        /// <summary>
        /// The calendar raises LoadItems for the range it is about to show, and the items are
        /// loaded into that calendar.
        /// </summary>
        private void calendar_LoadItems(object sender, CalendarLoadEventArgs e)
        {
            LoadAppointments(e.Calendar, e.DateStart, e.DateEnd);
        }

        /// <summary>
        /// Stores the start of the clicked slot and its length for the scheduler menu. For example,
        /// the unit at 14:20 on a ten-minute scale gives selectedDate at 14:20 and a duration of 10
        /// minutes, and paste later uses that time.
        /// </summary>
        private void ShowContextMenuForTime(DateTime date, int hours, int minutes, TimeSpan duration)
        {

            selectedDate = date.Date.AddHours(hours).AddMinutes(minutes);
            selectedDuration = duration;

            schedulerContextMenuStrip.Show(Cursor.Position);
        }
        /// <summary>
        /// A right click on an appointment opens the appointment menu and makes that item
        /// `selected`. A right click on an empty time unit opens the scheduler menu and leaves
        /// `selected` as it was.
        /// </summary>
        private void calendar_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ICalendarSelectableElement element = calendar.HitTest(e.Location);
                CalendarItem calendarItem = element as CalendarItem;
                if (calendarItem != null)
                {
                    if (calendarItem.Tag is Appointment appointment)
                    {
                        selected = calendarItem;
                        ShowContextMenuForAppointment(appointment);
                    }
                }
                else
                {
                    CalendarTimeScaleUnit timeScaleUnit = element as CalendarTimeScaleUnit;
                    if (timeScaleUnit != null)
                    {
                        ShowContextMenuForTime(timeScaleUnit.Date, timeScaleUnit.Hours, timeScaleUnit.Minutes, timeScaleUnit.Duration);
                    }
                }
            }
        }

        /// <summary>
        /// Each navigation button moves the start date and keeps the seven-day length.
        /// </summary>
        private void previous6MonthsButton_Click(object sender, EventArgs e)
        {
            SetSchedulerView(date.AddMonths(-6), days);
        }

        private void previousMonthButton_Click(object sender, EventArgs e)
        {
            SetSchedulerView(date.AddMonths(-1), days);
        }

        private void previous7DaysButton_Click(object sender, EventArgs e)
        {
            SetSchedulerView(date.AddDays(-7), days);

        }

        private void previousDayButton_Click(object sender, EventArgs e)
        {

            SetSchedulerView(date.AddDays(-1), days);
        }


        private void todayButton_Click(object sender, EventArgs e)
        {
            // Starts the range three days before today, so today is the fourth of the seven
            // visible days.
            SetSchedulerView(DateTime.Today.AddDays(-3), days);
        }

        private void nextDayButton_Click(object sender, EventArgs e)
        {
            SetSchedulerView(date.AddDays(1), days);
        }

        private void next7DaysButton_Click(object sender, EventArgs e)
        {
            SetSchedulerView(date.AddDays(7), days);
        }

        private void nextMonthButton_Click(object sender, EventArgs e)
        {
            SetSchedulerView(date.AddMonths(1), days);
        }

        private void next6MonthsButton_Click(object sender, EventArgs e)
        {
            SetSchedulerView(date.AddMonths(6), days);
        }


        /// <summary>
        /// Opens the treatment chart only for a selected appointment that has a patient.
        /// </summary>
        private void treatmentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (selected != null)
            {
                if (selected.Tag is Appointment appointment)
                {
                    if (appointment.PatientId != null)
                    {
                        Program.DisplayTreatment(appointment.PatientId.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Sends an SMS only for a selected appointment that has a patient.
        /// </summary>
        private void smsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (selected != null)
            {
                if (selected.Tag is Appointment appointment)
                {
                    if (appointment.PatientId != null)
                    {
                        SendSms(appointment.PatientId.Value);
                    }
                }
            }
        }

        private void emailToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (selected != null)
            {
                if (selected.Tag is Appointment appointment)
                {
                    if (appointment.PatientId != null)
                    {
                        SendEmail(appointment.PatientId.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the patient's mobile number and returns silently when it is NULL. The message is
        /// sent only if the dialog ends with OK and a non-blank text. A communication record is
        /// written only when Sms.Send returns true, with the message used as both description and
        /// content. The connection stays open while the dialog is modal.
        /// </summary>
        private void SendSms(int patientId)
        {
            using (MySqlConnection connection = Database.Connection)
            {
                // get mobile number
                using (MySqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT `mobile_number` FROM `patients` WHERE `id` = ?patientId";
                    command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;

                    object result = command.ExecuteScalar();
                    if (result == null || result == DBNull.Value)
                    {
                        return;
                    }

                    using (DialogSms dialog = new DialogSms())
                    {
                        dialog.Number = (string)result;
                        if (dialog.ShowDialog(this) == DialogResult.OK && !String.IsNullOrWhiteSpace(dialog.Message))
                        {
                            if (Sms.Send(dialog.Number, dialog.Message))
                                CreateCommunicationForPatient(patientId, "sms", dialog.Message, dialog.Message);
                            //
                        }
                    }
                }
            }

        }

        /// <summary>
        /// FormEmail gets only the patient id and does the rest while it is shown modally.
        /// </summary>
        private void SendEmail(int patientId)
        {
            using (FormEmail form = new FormEmail())
            {
                form.PatientId = patientId;
                form.ShowDialog(this);
            }
        }

        /// <summary>
        /// Writes every editable column of a patient appointment, then mirrors the same values into
        /// the in-memory Appointment. The start TimeSpan is stored as whole minutes, so 09:15
        /// becomes 555, and DateEnd is DateStart plus the duration. The category and patient
        /// lookups must run while the object still holds the old ids, because they compare against
        /// them before replacing them.
        /// </summary>
        private void UpdateAppointment(CalendarItem item, Appointment appointment, int appointmentCategoryId, int userId, int patientId, DateTime date, TimeSpan start, int duration, string notes)
        {

            using (MySqlConnection connection = Database.Connection)
            {

                // set last editor and appointment
                using (MySqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = "UPDATE `appointments` SET `appointment_category_id` = ?appointmentCategoryId, `patient_id` = ?patientId, `user_id` = ?userId, `date` = ?date, `start` = ?start, `duration` = ?duration, `notes` = ?notes WHERE `id` = ?appointmentId";

                    command.Parameters.Add("?appointmentCategoryId", MySqlDbType.Int32).Value = appointmentCategoryId;
                    command.Parameters.Add("?userId", MySqlDbType.Int32).Value = userId;
                    command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
                    command.Parameters.Add("?date", MySqlDbType.Date).Value = date;
                    command.Parameters.Add("?start", MySqlDbType.Int32).Value = (int)start.TotalMinutes;
                    command.Parameters.Add("?duration", MySqlDbType.Int32).Value = duration;
                    command.Parameters.Add("?notes", MySqlDbType.Text).Value = notes;
                    command.Parameters.Add("?appointmentId", MySqlDbType.Int32).Value = appointment.Id;

                    command.ExecuteNonQuery();

                    appointment.UserId = userId;
                    appointment.DateStart = date.Add(start);
                    appointment.DateEnd = appointment.DateStart.AddMinutes(duration);
                    appointment.Notes = notes;

                    // Looks up the category name and colour only when the category id changed.
                    SetAppointmentCategory(appointment, appointmentCategoryId);
                    //
                    SetAppointmentPatient(appointment, patientId);

                }
                // Passing true repaints the item with its new subject, times and colours.
                SetCalendarItemData(item, appointment, true);
                //
                MailNotifications.AppointmentCreatedOrChanged(patientId, appointment.Id, userId);
            }
        }

        /// <summary>
        /// Copies the patient's name, date of birth and gender into the appointment, skipping the
        /// query when the id is unchanged. If no patient row is found, the old name fields stay but
        /// the id is still replaced.
        /// </summary>
        private void SetAppointmentPatient(Appointment appointment, int patientId)
        {
            // same? return.
            if (appointment.PatientId == patientId) return;

            using (MySqlConnection connection = Database.Connection)
            {
                // get patient
                using (MySqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT `display_name`, `date_of_birth`, `gender` FROM `patients` WHERE `id` = ?patientId";
                    command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
                    //
                    using (MySqlDataReader reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            appointment.PatientName = (string)reader["display_name"];
                            appointment.PatientDateOfBirth = (DateTime)reader["date_of_birth"];
                            appointment.PatientGender = (int)reader["gender"];
                        }
                    }
                }
            }

            // set patient id
            appointment.PatientId = patientId;
        }

        /// <summary>
        /// Copies the category's description and colour into the appointment, skipping the query
        /// when the id is unchanged. If no row is found, the old text and colour stay but the id is
        /// replaced.
        /// </summary>
        private void SetAppointmentCategory(Appointment appointment, int appointmentCategoryId)
        {
            // same? return.
            if (appointment.AppointmentCategoryId == appointmentCategoryId) return;

            using (MySqlConnection connection = Database.Connection)
            {
                // get category
                using (MySqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT `description`, `color` FROM `appointment_categories` WHERE `id` = ?appointmentCategoryId";
                    command.Parameters.Add("?appointmentCategoryId", MySqlDbType.Int32).Value = appointmentCategoryId;
                    //
                    using (MySqlDataReader reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            appointment.AppointmentCategory = (string)reader["description"];
                            appointment.Color = ColorTranslator.FromHtml((string)reader["color"]);
                        }
                    }
                }
            }
            // set cat id
            appointment.AppointmentCategoryId = appointmentCategoryId;
        }

        /// <summary>
        /// Copies the times into the item and puts the Appointment in Tag, which the handlers rely
        /// on. A block's subject is its notes; any other appointment shows "Name (date of birth)"
        /// with the notes on the next line. The item is repainted only when invalidate is true.
        /// </summary>
        private void SetCalendarItemData(CalendarItem item, Appointment appointment, bool invalidate = false)
        {
            // dates
            item.StartDate = appointment.DateStart;
            item.EndDate = appointment.DateEnd;
            item.Tag = appointment;
            // get name, date of birth, etc
            if (appointment.Type == AppointmentType.Block)
            {
                item.Subject = appointment.Notes;
            }
            else
            {
                item.Subject = appointment.PatientName;
                item.Subject += " (" + appointment.PatientDateOfBirth.ToShortDateString() + ")";
                item.Subject += "\n" + appointment.Notes;
            }
            // colors and things
            SetCalendarItemStyle(item, appointment, invalidate);
        }

        /// <summary>
        /// Blocks get a grey hatched look. Other appointments start with the category colour, which
        /// some statuses then override: Ready and Cancelled gray it out and add a glyph, Cancelled
        /// also adds a cross hatch, and InWaitingRoom adds a dot glyph. Open and any other status
        /// clear the image and the pattern colour.
        /// </summary>
        private void SetCalendarItemStyle(CalendarItem item, Appointment appointment, bool invalidate = true)
        {

            if (appointment.Type == AppointmentType.Block)
            {
                item.BackColor = Color.DarkGray;
                item.Pattern = HatchStyle.LightDownwardDiagonal;
                item.PatternColor = Color.LightGray;
            }
            else
            {
                item.BackColor = appointment.Color;
                // ugly stuff, but fine.
                switch (appointment.Status)
                {
                    case AppointmentStatus.Ready:
                        item.Image = AgendaCalendarTheme.RenderStatusGlyph("✓", Theme.ThemeManager.Petrol);
                        item.ImageAlign = ItemImageAligns.Right;
                        item.BackColor = Color.LightGray;
                        break;
                    case AppointmentStatus.Cancelled:
                        item.Image = AgendaCalendarTheme.RenderStatusGlyph("✕", Theme.ThemeManager.Ember);
                        item.ImageAlign = ItemImageAligns.Right;
                        item.BackColor = Color.LightGray;
                        item.Pattern = HatchStyle.DiagonalCross;
                        item.PatternColor = Color.Gray;
                        break;
                    case AppointmentStatus.InWaitingRoom:
                        item.Image = AgendaCalendarTheme.RenderStatusGlyph("●", Theme.ThemeManager.Petrol);
                        item.ImageAlign = ItemImageAligns.Right;

                        // If the tooltip is showing this appointment, it is reloaded so its
                        // contents match the new status.
                        if (appointmentTooltip != null && (appointmentTooltip.AppointmentId == appointment.Id))
                        {
                            appointmentTooltip.Clear();
                            appointmentTooltip.LoadAppointment(appointment.Id);
                        }
                        break;
                    default:
                        item.PatternColor = Color.Empty;
                        item.Image = null;
                        break;
                }

            }
            // invalidate? 
            if (invalidate)
            {
                // Invalidates only this item's area instead of the whole calendar.
                calendar.Invalidate(item);
            }
        }

        /// <summary>
        /// Patient appointments are edited in a DialogAppointment that is created once and kept in
        /// a field; blocks get a new DialogAppointmentBlock each time. The NewPatient type matches
        /// neither case, so nothing happens for it.
        /// </summary>
        private void editToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (selected == null || !(selected.Tag is Appointment appointment)) return;

            switch (appointment.Type)
            {
                case AppointmentType.Patient:
                    {

                        if (appointmentDialog == null)
                        {
                            appointmentDialog = new DialogAppointment();
                        }

                        // We dont have these values in UI
                        if (appointment.PatientId == null || appointment.AppointmentCategoryId == null) return;

                        appointmentDialog.PatientId = appointment.PatientId.Value;
                        appointmentDialog.Date = appointment.DateStart.Date;
                        // The dialog takes the time to the minute; seconds are dropped.
                        appointmentDialog.Time = new TimeSpan(appointment.DateStart.Hour, appointment.DateStart.Minute, 0);
                        appointmentDialog.AppointmentCategoryId = appointment.AppointmentCategoryId.Value;
                        // Duration in whole minutes: 09:00 to 09:45 gives 45.
                        appointmentDialog.Duration = (int)((appointment.DateEnd - appointment.DateStart).TotalMinutes);
                        appointmentDialog.UserId = appointment.UserId;
                        appointmentDialog.Notes = appointment.Notes;
                        // 
                        if (appointmentDialog.ShowDialog(this) == DialogResult.OK)
                        {
                            UpdateAppointment(selected, appointment, appointmentDialog.AppointmentCategoryId, appointmentDialog.UserId, appointmentDialog.PatientId, appointmentDialog.Date, appointmentDialog.Time, appointmentDialog.Duration, appointmentDialog.Notes);
                            // re-render calendar with changes
                            // UpdateAppointment triggers the mail notifications
                            appointmentTooltip.Clear();
                            // The new time or length can move the item, so item layout is redone
                            // before repainting.
                            this.calendar.Renderer.PerformItemsLayout();
                            this.calendar.Invalidate();

                        }
                        break;
                    }
                case AppointmentType.Block:
                    {
                        using (DialogAppointmentBlock dialog = new DialogAppointmentBlock())
                        {
                            dialog.Date = appointment.DateStart;
                            dialog.Start = (int)(new TimeSpan(appointment.DateStart.Hour, appointment.DateStart.Minute, 0)).TotalMinutes;
                            dialog.Duration = (int)((appointment.DateEnd - appointment.DateStart).TotalMinutes);
                            dialog.Remarks = appointment.Notes;
                            // The online-bookable flag is kept apart from the appointments row and
                            // is read and written through OnlineBookingAgenda by appointment id.
                            // It is written after the row update.
                            dialog.OnlineBookable = Dalritor.OnlineBooking.OnlineBookingAgenda.TryGetOnlineBookable(appointment.Id);
                            // 
                            if (dialog.ShowDialog(this) == DialogResult.OK)
                            {
                                UpdateAppointmentBlock(selected, appointment, dialog.Date, dialog.Start, dialog.Duration, dialog.Remarks);
                                Dalritor.OnlineBooking.OnlineBookingAgenda.TrySetOnlineBookable(appointment.Id, dialog.OnlineBookable);
                                //
                                appointmentTooltip.Clear();
                                this.calendar.Renderer.PerformItemsLayout();
                                this.calendar.Invalidate();
                            }
                        }
                        break;
                    }
            }

        }

        /// <summary>
        /// Writes a block's day, start minute, length and notes, then mirrors them into the
        /// appointment and repaints its item. DateStart is the date plus start minutes; on a
        /// midnight date, start 600 gives 10:00.
        /// </summary>
        private void UpdateAppointmentBlock(CalendarItem item, Appointment appointment, DateTime date, int start, int duration, string remarks)
        {

            using (MySqlConnection connection = Database.Connection)
            {

                // set last editor and appointment
                using (MySqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = "UPDATE `appointments` SET `date` = ?date, `start` = ?start, `duration` = ?duration, `notes` = ?notes WHERE `id` = ?appointmentId";

                    command.Parameters.Add("?date", MySqlDbType.Date).Value = date;
                    command.Parameters.Add("?start", MySqlDbType.Int32).Value = start;
                    command.Parameters.Add("?duration", MySqlDbType.Int32).Value = duration;
                    command.Parameters.Add("?notes", MySqlDbType.Text).Value = remarks;
                    command.Parameters.Add("?appointmentId", MySqlDbType.Int32).Value = appointment.Id;

                    command.ExecuteNonQuery();
                    //
                    appointment.DateStart = date.AddMinutes(start);
                    appointment.DateEnd = appointment.DateStart.AddMinutes(duration);
                    appointment.Notes = remarks;
                    //
                    SetCalendarItemData(item, appointment, true);
                }
            }
        }


        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // `selected` is cleared only when the delete went through.
            if (TryDeleteItem(selected))
            {
                selected = null;
            }
        }

        /// <summary>
        /// Cut only remembers the id and the method; nothing moves until Paste. A later cut or copy
        /// replaces what is remembered.
        /// </summary>
        private void cutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (selected != null)
            {
                if (selected.Tag is Appointment appointment)
                {
                    this.copyPasteMethod = CopyPasteMethod.Cut;
                    this.copyPasteId = appointment.Id;
                    this.pasteToolStripMenuItem.Enabled = true;
                }
            }
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (selected != null)
            {
                if (selected.Tag is Appointment appointment)
                {
                    this.copyPasteMethod = CopyPasteMethod.Copy;
                    this.copyPasteId = appointment.Id;
                    this.pasteToolStripMenuItem.Enabled = true;
                }
            }
        }

        private void labelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (selected != null && selected.Tag is Appointment appointment)
            {
                Printer.PrintAppointmentLabel(appointment.Id);
            }
        }

        /// <summary>
        /// The four status items map to enum values; the "Arrived" item sets InWaitingRoom.
        /// </summary>
        private void pendingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetAppointmentStatus(AppointmentStatus.Open);
        }

        private void arrivedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetAppointmentStatus(AppointmentStatus.InWaitingRoom);
        }

        private void readyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetAppointmentStatus(AppointmentStatus.Ready);
        }

        private void cancelledToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetAppointmentStatus(AppointmentStatus.Cancelled);
        }

        private void schedulerContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            // Paste is enabled only once something has been cut or copied. The method is not reset
            // after a paste, so the same appointment can be pasted again.
            pasteToolStripMenuItem.Enabled = copyPasteMethod != CopyPasteMethod.None;
        }

        /// <summary>
        /// Needs both ends of the selection to be time units, with the start no later than the end.
        /// The duration runs to the end of the last unit: a 09:00 start and a ten-minute unit at
        /// 09:20 give 30 minutes.
        /// </summary>
        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (calendar.SelectedElementStart != null)
            {
                if (calendar.SelectedElementStart is CalendarTimeScaleUnit start)
                {
                    if (calendar.SelectedElementEnd != null)
                    {
                        if (calendar.SelectedElementEnd is CalendarTimeScaleUnit end)
                        {
                            if (calendar.SelectedElementStart.Date <= calendar.SelectedElementEnd.Date)
                            {
                                OpenCreateAppointment(start.Date, end.Date.Add(end.Duration) - start.Date);
                            }
                        }
                    }
                }
            }
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Does nothing until a cut or copy has recorded an id.
            if (copyPasteId != 0 && copyPasteMethod != CopyPasteMethod.None)
            {
                switch (copyPasteMethod)
                {
                    case CopyPasteMethod.Cut:
                        PerformAppointmentCut(copyPasteId);
                        break;

                    case CopyPasteMethod.Copy:
                        PerformAppointmentCopy(copyPasteId);
                        break;
                }
            }
        }

        /// <summary>
        /// A single INSERT … SELECT copies category, patient, user, type, duration and notes from
        /// the source row into the active book at selectedDate, and resets the status to Open. The
        /// start is the slot's time of day in minutes, so 14:20 gives 860, and the Date-typed
        /// parameter keeps only the day.
        /// </summary>
        private void PerformAppointmentCopy(int appointmentId)
        {
            using (MySqlConnection connection = Database.Connection)
            {
                using (MySqlCommand command = connection.CreateCommand())
                {
                    int start = (int)new TimeSpan(selectedDate.Hour, selectedDate.Minute, 0).TotalMinutes;

                    command.CommandText = @"INSERT INTO `appointments` 
                        (`appointment_book_id`, `appointment_category_id`, `patient_id`, `user_id`, `type`, `date`, `start`, `duration`, `notes`, `status`)
                        (SELECT ?appointmentBookId, `appointment_category_id`, `patient_id`, `user_id`, `type`, ?date, ?start, `duration`, `notes`, " + (int)AppointmentStatus.Open +
                        " FROM `appointments`" +
                        " WHERE `id` = ?appointmentId)";

                    command.Parameters.Add("?appointmentBookId", MySqlDbType.Int32).Value = this.appointmentBookId;
                    command.Parameters.Add("?appointmentId", MySqlDbType.Int32).Value = appointmentId;
                    command.Parameters.Add("?date", MySqlDbType.Date).Value = this.selectedDate;
                    command.Parameters.Add("?start", MySqlDbType.Int32).Value = start;

                    command.ExecuteNonQuery();

                    int id = Convert.ToInt32(command.LastInsertedId);
                    // The new row is loaded into the calendar only when a positive id comes back.
                    if (id > 0)
                    {
                        LoadAppointment(id);
                    }
                }
            }
        }

        /// <summary>
        /// Moves the row to the active book at the chosen day and time; its duration, status and
        /// other fields stay as they were.
        /// </summary>
        private void PerformAppointmentCut(int appointmentId)
        {
            using (MySqlConnection connection = Database.Connection)
            {
                using (MySqlCommand command = connection.CreateCommand())
                {
                    int start = (int)new TimeSpan(selectedDate.Hour, selectedDate.Minute, 0).TotalMinutes;

                    command.CommandText = "UPDATE `appointments` SET `appointment_book_id` = ?appointmentBookId, `date` = ?date, `start` = ?start WHERE `id` = ?appointmentId";

                    command.Parameters.Add("?appointmentBookId", MySqlDbType.Int32).Value = this.appointmentBookId;
                    command.Parameters.Add("?appointmentId", MySqlDbType.Int32).Value = appointmentId;
                    command.Parameters.Add("?date", MySqlDbType.Date).Value = this.selectedDate;
                    command.Parameters.Add("?start", MySqlDbType.Int32).Value = start;

                    command.ExecuteNonQuery();
                }
            }

            // remove
            CalendarItem calendarItem = null;
            // Removes the existing item, if the moved appointment is on screen, so that reloading
            // does not show it twice.
            foreach (CalendarItem item in this.calendar.Items)
            {
                Appointment appointment = item.Tag as Appointment;
                if (appointment != null && appointment.Id == appointmentId)
                {
                    calendarItem = item;
                    break;
                }
            }
            if (calendarItem != null)
            {
                this.calendar.Items.Remove(calendarItem);
            }

            // maybe it's a new time, so load it
            LoadAppointment(appointmentId);
        }

        /// <summary>
        /// Opens the new-patient dialog; its result is not used here.
        /// </summary>
        private void newPatientButton_Click(object sender, EventArgs e)
        {
            using (DialogPatientNew dialog = new DialogPatientNew())
            {
                dialog.ShowDialog(this);
            }
        }

        /// <summary>
        /// The side panel's New appointment: the selected cells, as the New menu item takes them;
        /// with none selected, the current hour of today.
        /// </summary>
        private void panelNewAppointmentButton_Click(object sender, EventArgs e)
        {
            // Accepts a selection dragged in either direction. The earlier unit gives the start,
            // and the end is the later unit's time plus one unit length. For example, dragging
            // from 10:00 up to 09:30 on a ten-minute scale gives 09:30 and 40 minutes.
            if (calendar.SelectedElementStart is CalendarTimeScaleUnit start && calendar.SelectedElementEnd is CalendarTimeScaleUnit end)
            {
                selectedDate = start.Date < end.Date ? start.Date : end.Date;
                selectedDuration = (start.Date < end.Date ? end : start).Date.Add(end.Duration) - selectedDate;
            }
            else
            {
                // With nothing selected, the slot is today at the current whole hour and one
                // time-scale unit long. At 14:37 on a 15-minute scale that is 14:00 for 15
                // minutes; the TimeScales value is used as a number of minutes.
                selectedDate = DateTime.Today.AddHours(DateTime.Now.Hour);
                selectedDuration = TimeSpan.FromMinutes((int)calendar.TimeScale);
            }
            newAppointmentButton_Click(sender, e);
        }

        private void newAppointmentButton_Click(object sender, EventArgs e)
        {
            OpenCreateAppointment(selectedDate, selectedDuration);
        }

        /// <summary>
        /// After an appointment is created, looks for a reservation on the same book and patient.
        /// If one exists, the user is asked whether to remove it; only Yes deletes it. Only the
        /// first matching row is considered. An appointment without a patient cannot satisfy the
        /// join on patient_id, so no reservation is found for it.
        /// </summary>
        private void CheckReservations(int appointmentId)
        {
            using (MySqlConnection connection = Database.Connection)
            {
                int reservationId = 0;
                int patientId = 0;
                string patientName = "";

                // try to locate a reservation based on patient and appointment book.
                using (MySqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT ar.`id`, a.`patient_id`, p.`display_name` FROM `appointments` a JOIN `appointment_reservations` ar ON ar.`appointment_book_id` = a.`appointment_book_id` AND ar.`patient_id` = a.`patient_id` LEFT JOIN `patients` p ON p.`id` = a.`patient_id` WHERE a.`id` = ?appointmentId";
                    command.Parameters.Add("?appointmentId", MySqlDbType.Int32).Value = appointmentId;
                    //
                    using (MySqlDataReader reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            reservationId = (int)reader["id"];
                            patientId = (int)reader["patient_id"];
                            patientName = (string)reader["display_name"];
                        }
                    }

                }

                if (reservationId > 0)
                {
                    if (MessageBox.Show(String.Format(Resources.lang_confirm_remove_appointment_reservation, patientName), Strings.appointment_book, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                    {
                        // remove it.
                        using (MySqlCommand command = connection.CreateCommand())
                        {
                            command.CommandText = "DELETE FROM `appointment_reservations` WHERE `id` = ?id";
                            command.Parameters.Add("?id", MySqlDbType.Int32).Value = reservationId;
                            command.ExecuteNonQuery();
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Draws a patient row: a 16 px gender icon, the name at x + 20 and the date of birth after
        /// it. genderSize actually measures the name, so the date starts at x + 24 plus the name's
        /// width, 4 px after the name ends. Selected rows draw both texts in the highlight colour.
        /// </summary>
        private void DrawPatientListItem(DrawItemEventArgs e, string patient, int gender, DateTime dateOfBirth)
        {
            SizeF genderSize = e.Graphics.MeasureString(patient, this.Font);
            Brush forecolor = (e.State & DrawItemState.Selected) == DrawItemState.Selected ? SystemBrushes.HighlightText : SystemBrushes.ControlText;
            Brush forecolor2 = (e.State & DrawItemState.Selected) == DrawItemState.Selected ? SystemBrushes.HighlightText : SystemBrushes.ControlDark;

            e.DrawBackground();
            // Gender 1 draws the male icon; every other value draws the female icon.
            e.Graphics.DrawImage(gender == 1 ? Resources.gender_male : Resources.gender_female, new Point(e.Bounds.X + 2, e.Bounds.Y + 4));
            e.Graphics.DrawString(patient,
                this.Font,
                forecolor,
                new PointF(e.Bounds.X + 20, e.Bounds.Y + 4));
            e.Graphics.DrawString(dateOfBirth.ToShortDateString(),
                this.Font, forecolor2,
                new Point(e.Bounds.X + 24 + (int)genderSize.Width, e.Bounds.Y + 4));
        }

        private void emailLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Acts only while a patient is shown and the link has text. The email link opens
            // FormEmail for that patient.
            if (patientId > 0)
            {
                if (sender is LinkLabel label && !String.IsNullOrEmpty(label.Text))
                {
                    SendEmail(patientId);
                }
            }
        }

        private void phoneMobileLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The SMS path reads the mobile number from the database again instead of using the
            // label text.
            if (patientId > 0)
            {
                if (sender is LinkLabel label && !String.IsNullOrEmpty(label.Text))
                {
                    SendSms(patientId);
                }
            }
        }

        /// <summary>
        /// Same columns as the range query but selected by id, with no book, date or status filter.
        /// It adds any appointment, and is used after create, copy, cut and block creation.
        /// </summary>
        private void LoadAppointment(int appointmentId)
        {
            using (MySqlConnection connection = Database.Connection)
            {
                using (MySqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = @"SELECT appt.`id`, `patient_id`, appt.`user_id`, appt.`type`, appt.`appointment_category_id`, DATE_ADD(`date`, INTERVAL `start` MINUTE) AS `date_start`, 
                                            DATE_ADD(`date`, INTERVAL (`start` + appt.duration) MINUTE) AS `date_end`, appt.`notes`, `status`, COALESCE(cat.`description`, '') AS `description`,
                                            COALESCE(cat.`color`, '#FFFFFF') AS `color`, COALESCE(pat.`display_name`, '') AS `patient`, COALESCE(pat.`gender`, 1) AS `gender`,
                                            COALESCE(pat.`date_of_birth`, NOW()) AS `date_of_birth`
                                            FROM `appointments` appt LEFT JOIN `appointment_categories` cat
                                            ON cat.`id` = appt.`appointment_category_id` LEFT JOIN `patients` pat ON pat.`id` = appt.`patient_id`
                                            WHERE appt.`id` = ?appointmentId";
                    command.Parameters.Add("?appointmentId", MySqlDbType.Int32).Value = appointmentId;

                    using (MySqlDataReader reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            LoadAppointmentFromReader(calendar, reader);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Logs a message sent to a patient under the logged-in user. The description is cut to its
        /// first 255 characters, meta is left empty and the time comes from the server's NOW().
        /// </summary>
        private void CreateCommunicationForPatient(int patientId, string type, string description, string content)
        {
            description = description.Length > 255 ? description.Substring(0, 255) : description;

            using (MySqlConnection connection = Database.Connection)
            {
                // create it, that must be saved
                using (MySqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = "INSERT INTO communication (user_id, patient_id, type, description, content, meta, date_added) VALUES (?userId, ?patientId, ?type, ?description, ?content, '', NOW())";
                    command.Parameters.Add("?userId", MySqlDbType.Int32).Value = Program.User.Id;
                    command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
                    command.Parameters.Add("?type", MySqlDbType.VarChar).Value = type;
                    command.Parameters.Add("?description", MySqlDbType.VarChar).Value = description;
                    command.Parameters.Add("?content", MySqlDbType.Text).Value = content;
                    command.ExecuteNonQuery();
                }

            }
        }

        /// <summary>
        /// Checks permission before anything else; without it the user is told and false is
        /// returned before any prompt. Confirmation defaults to No (Button2). A confirmed delete
        /// marks the row Deleted and removes the item. A null item, or one without an Appointment,
        /// returns true with nothing done.
        /// </summary>
        private bool TryDeleteItem(CalendarItem item)
        {

            if (!Security.HasPermission("appointments.delete"))
            {
                MessageBox.Show(Strings.insufficient_permissions, Strings.appointment_book, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }

            if (item != null)
            {
                if (item.Tag is Appointment appointment)
                {
                    if (MessageBox.Show(appointment.Type == AppointmentType.Block ? Strings.appointment_confirm_delete_block : Strings.appointment_confirm_delete, Strings.appointment_book, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                    {
                        return false;
                    }

                    using (MySqlConnection connection = Database.Connection)
                    {
                        using (MySqlCommand command = connection.CreateCommand())
                        {
                            command.CommandText = "UPDATE `appointments` SET `status` = " + (int)AppointmentStatus.Deleted + " WHERE `id` = ?appointmentId";
                            command.Parameters.Add("?appointmentId", MySqlDbType.Int32).Value = appointment.Id;

                            command.ExecuteNonQuery();
                        }
                    }

                    this.calendar.Items.Remove(item);
                    selected = null;
                }
            }
            return true;
        }

        private void ClearDetails()
        {
        }

        /// <summary>
        /// Makes the given patient current and fills the side panel from their patients row. The
        /// labels are set before the first await, so they are already filled when this async void
        /// call returns to its caller. this.patientId is set even when no row matches.
        /// </summary>
        private async void ShowDetails(int patientId)
        {
            using (MySqlConnection connection = Database.Connection)
            {
                this.patientId = patientId;

                // load patient
                using (MySqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT `display_name`, `date_of_birth`, `email`, `phone_number`, `mobile_number`, `gender` FROM `patients` WHERE `id` = ?patientId";
                    command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;

                    using (MySqlDataReader reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            patientNameLabel.Text = avatar.NameSource = (string)reader["display_name"];
                            dateOfBirthLabel.Text = ((DateTime)reader["date_of_birth"]).ToShortDateString();
                            emailLabel.Text = (string)reader["email"];
                            phoneNumberLabel.Text = (string)reader["phone_number"];
                            mobileNumberLabel.Text = (string)reader["mobile_number"];
                            genderPictureBox.Image = Convert.ToInt32(reader["gender"]) == 1 ? Resources.gender_male : Resources.gender_female;
                            avatar.Invalidate();
                        }
                    }
                }


                DateTime dateStart = DateHelper.FirstDayOfYear(DateTime.Now);
                DateTime dateEnd = DateHelper.LastaDayOfYear(DateTime.Now);
                using (MySqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = @"
                        SELECT SUM(`total_price`)
                        FROM `patient_procedures`
                        WHERE `patient_id` = ?patientId AND `free` = 0 AND `history` = 0
                            AND date_added >= ?fromDate AND date_added <= ?toDate AND `status` = 2
                    ";

                    command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
                    command.Parameters.Add("?fromDate", MySqlDbType.DateTime).Value = dateStart;
                    command.Parameters.Add("?toDate", MySqlDbType.DateTime).Value = dateEnd;

                    var result = await command.ExecuteScalarAsync();
                    if (result != DBNull.Value)
                    {
                        decimal total = Convert.ToDecimal(result);
                    }
                }

            }
        }

        /// <summary>
        /// Shows details only for appointments that have a patient.
        /// </summary>
        private void ShowDetails(CalendarItem calendarItem)
        {
            ClearDetails();

            if (calendarItem.Tag is Appointment appointment)
            {
                if (appointment.PatientId != null)
                {
                    ShowDetails(appointment.PatientId.Value);
                }
            }

        }

        /// <summary>
        /// Fills the book's rounded rectangle according to its state and centres the name in it.
        /// The smoothing mode is saved and restored so painting after this call is not affected.
        /// </summary>
        private void PaintHeaderElement(Graphics graphics, AppointmentBook element)
        {
            // default element color
            Color elementColor = Color.White;
            // rounded rect
            GraphicsPath roundedRect = Renderer.GetRoundedRectangle(element.Bounds);
            // smoothing mode
            SmoothingMode previousSmoothingMode = graphics.SmoothingMode;
            graphics.SmoothingMode = SmoothingMode.HighQuality;

            // set color
            Brush background = Brushes.White;
            switch (element.State)
            {
                case AppointmentBookState.Normal:
                    background = new SolidBrush(Theme.ThemeManager.PetrolDark);
                    break;
                case AppointmentBookState.Hot:
                    background = new SolidBrush(Theme.ThemeManager.Petrol);
                    elementColor = Color.FromArgb(5, 13, 26);
                    break;
                case AppointmentBookState.Active:
                    background = new SolidBrush(Theme.ThemeManager.PaperHigh);
                    elementColor = Theme.ThemeManager.Ink;
                    break;
            }
            graphics.FillPath(background, roundedRect);
            // text
            using (Brush foreground = new SolidBrush(elementColor))
            {
                using (StringFormat centered = new StringFormat())
                {
                    centered.Alignment = StringAlignment.Center;
                    centered.LineAlignment = StringAlignment.Center;
                    graphics.DrawString(element.Name, Font, foreground, element.Bounds, centered);
                }
            }
            // restore state
            graphics.SmoothingMode = previousSmoothingMode;
        }

        /// <summary>
        /// Draws the active patient's name as a pill at the right end of the header. It is text
        /// width + 20 wide and starts text width + 30 from the right edge, leaving 10 px. With a
        /// client width of 1086 and text 200 wide it spans 856 to 1076. patientHot switches it to
        /// the hover colours.
        /// </summary>
        private void PaintPatient(Graphics graphics)
        {
            // patient?
            if (patientId != 0)
            {
                if (String.IsNullOrWhiteSpace(patientName)) return;
                SmoothingMode previous = graphics.SmoothingMode;
                graphics.SmoothingMode = SmoothingMode.HighQuality;

                string text = Strings.selected_patient + ": " + patientName;
                SizeF textSize = graphics.MeasureString(text, font);

                patientBounds = new Rectangle(ClientSize.Width - (int)textSize.Width - 30, 5, (int)textSize.Width + 20, 30);
                SolidBrush background = new SolidBrush(Theme.ThemeManager.PetrolDark);
                Color foreground = Color.White;


                if (patientHot)
                {
                    background = new SolidBrush(Theme.ThemeManager.Petrol);
                    foreground = Color.FromArgb(5, 13, 26);
                }

                graphics.FillPath(background, Renderer.GetRoundedRectangle(patientBounds));
                TextRenderer.DrawText(graphics, text, font, patientBounds, foreground, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                graphics.SmoothingMode = previous;
            }

        }

        private void SetSchedulerView(DateTime dateStart, int days)
        {
            // The end date is inclusive, so days = 7 shows dateStart through dateStart + 6. date
            // is stored afterwards for the navigation buttons to use.
            calendar.SetViewRange(dateStart, dateStart.AddDays(days - 1));
            date = dateStart;
        }

        /// <summary>
        /// Makes a patient current: it shows their details, reads their name for the header pill
        /// and records them in the user's last_patients list. The side list box is not rebuilt.
        /// </summary>
        private void ActivatePatient(int patientId)
        {
            // save now
            this.patientId = patientId;

            // show details
            ShowDetails(patientId);

            using (MySqlConnection connection = Database.Connection)
            {
                using (MySqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT `display_name` FROM `patients` WHERE `id` = ?patientId";
                    command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
                    //
                    object result = command.ExecuteScalar();
                    if (result != null)
                    {
                        this.patientName = (string)result;
                        Invalidate();
                    }
                }
            }
            //

            string last = UserProperties.Read(Program.User.Id, "last_patients", "");
            if (String.IsNullOrWhiteSpace(last))
            {
                UserProperties.Write(Program.User.Id, "last_patients", patientId.ToString());
            }
            else
            {
                // New ids go in front, so "12,7" becomes "5,12,7". Repeated activations add the id
                // again.
                UserProperties.Write(Program.User.Id, "last_patients", String.Format("{0},{1}", patientId, last));
            }

            Invalidate();
        }

        private void UpdatePatientList()
        {
            patientsListBox.Items.Clear();
            // Only filled slots are added, in the order PatientsList sorted them.
            patientsListBox.Items.AddRange(patientList.Patients.Where(p => p != null).ToArray());
        }

        /// <summary>
        /// Ticks the status item that matches the appointment; Deleted matches none. Then it opens
        /// the appointment menu at the cursor.
        /// </summary>
        private void ShowContextMenuForAppointment(Appointment appointment)
        {
            //
            pendingToolStripMenuItem.Checked = false;
            arrivedToolStripMenuItem.Checked = false;
            readyToolStripMenuItem.Checked = false;
            cancelledToolStripMenuItem.Checked = false;
            // mark checkbox
            switch (appointment.Status)
            {
                case AppointmentStatus.Open:
                    pendingToolStripMenuItem.Checked = true;
                    break;
                case AppointmentStatus.InWaitingRoom:
                    arrivedToolStripMenuItem.Checked = true;
                    break;
                case AppointmentStatus.Ready:
                    readyToolStripMenuItem.Checked = true;
                    break;
                case AppointmentStatus.Cancelled:
                    cancelledToolStripMenuItem.Checked = true;
                    break;
            }
            // show it
            appointmentContextMenuStrip.Show(Cursor.Position);
        }

        private void SetAppointmentStatus(AppointmentStatus status)
        {
            // Returns without changes when: there is no appointment, it is a block, it already has
            // this status, or it is cancelled and the user declines to reactivate it. Because ||
            // short-circuits, the reactivation prompt appears only after all earlier checks have
            // passed.
            if (selected == null || !(selected.Tag is Appointment appointment) || appointment.Type == AppointmentType.Block || appointment.Status == status
                || (appointment.Status == AppointmentStatus.Cancelled &&
                    MessageBox.Show(Strings.reactivate_cancelled_appointment, Strings.appointment_book, MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question) == DialogResult.No)
            )
            {
                return;
            }

            if (status == AppointmentStatus.Cancelled)
            {
                if (this.appointmentCancelDialog == null)
                {
                    this.appointmentCancelDialog = new DialogAppointmentCancel();
                }

                // The dialog is reused and reset each time: no fee, cancelled by the clinic, and a
                // description such as "Name\r\n[Category] day start - end". Closing it without OK
                // aborts the whole status change.
                this.appointmentCancelDialog.ChargeFee = false;
                this.appointmentCancelDialog.Date = appointment.DateStart.Date;
                this.appointmentCancelDialog.Color = this.selected.BackColor;
                this.appointmentCancelDialog.CancelledByClinic = true;
                this.appointmentCancelDialog.Description = appointment.PatientName + "\r\n[" + appointment.AppointmentCategory + "] " + appointment.DateStart.ToShortDateString() + " " + appointment.DateStart.ToShortTimeString() + " - " + appointment.DateEnd.ToShortTimeString();

                if (this.appointmentCancelDialog.ShowDialog(this) != DialogResult.OK) return;


                // A fee becomes a patient_procedures row only if a fee procedure is chosen, the
                // fee is positive and the procedure's description is found. Price, price_total and
                // total_price all equal the fee, the quantity is 1 and both dates are the
                // appointment day. Errors are swallowed, so a failed insert does not stop the
                // cancellation.
                if (this.appointmentCancelDialog.ChargeFee)
                {
                    int feeProcedureId = this.appointmentCancelDialog.FeeProcedureId;
                    if (feeProcedureId > 0)
                    {
                        decimal fee = this.appointmentCancelDialog.Fee;
                        if (fee > 0)
                        {
                            try
                            {
                                using (MySqlConnection connection = Database.Connection)
                                {
                                    // get procedure description
                                    string description = null;
                                    using (MySqlCommand command = connection.CreateCommand())
                                    {
                                        command.CommandText = "SELECT `description` FROM `procedures` WHERE `id` = ?procedureId";
                                        command.Parameters.Add("?procedureId", MySqlDbType.Int32).Value = feeProcedureId;

                                        description = command.ExecuteScalar() as string;
                                    }

                                    if (description != null)
                                    {
                                        using (MySqlCommand command = connection.CreateCommand())
                                        {

                                            command.CommandText = "INSERT INTO `patient_procedures` (`patient_id`, `procedure_id`, `user_id`, `description`, `price`, `price_total`, `quantity`, `total_price`, `date_added`, `date_performed`, `status`) " +
                                                                  "VALUES (?patientId, ?procedureId, ?userId, ?description, ?price, ?price, 1, ?price, ?date, ?date, 1)";

                                            command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = appointment.PatientId;
                                            command.Parameters.Add("?procedureId", MySqlDbType.Int32).Value = feeProcedureId;
                                            command.Parameters.Add("?userId", MySqlDbType.Int32).Value = appointment.UserId;
                                            command.Parameters.Add("?description", MySqlDbType.VarChar).Value = description;
                                            command.Parameters.Add("?price", MySqlDbType.Decimal).Value = fee;
                                            command.Parameters.Add("?date", MySqlDbType.Date).Value = appointment.DateStart.Date;
                                            command.ExecuteNonQuery();
                                        }
                                    }


                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }

                // Creates a reservation only when the dialog asks for one and the appointment has
                // both a patient and a category. It is recorded on the active book.
                if (this.appointmentCancelDialog.Reservation)
                {
                    if (appointment.PatientId != null)
                    {
                        if (appointment.AppointmentCategoryId != null)
                        {
                            TryCreateReservation(appointment.PatientId.Value, appointmentBookId, appointment.AppointmentCategoryId.Value, this.appointmentCancelDialog.Reason);
                        }
                    }
                }
            }

            //
            pendingToolStripMenuItem.Checked = false;
            arrivedToolStripMenuItem.Checked = false;
            readyToolStripMenuItem.Checked = false;
            cancelledToolStripMenuItem.Checked = false;
            //
            switch (status)
            {
                case AppointmentStatus.Open:
                    pendingToolStripMenuItem.Checked = true;
                    break;
                case AppointmentStatus.InWaitingRoom:
                    arrivedToolStripMenuItem.Checked = true;
                    break;
                case AppointmentStatus.Ready:
                    readyToolStripMenuItem.Checked = true;
                    break;
                case AppointmentStatus.Cancelled:
                    cancelledToolStripMenuItem.Checked = true;
                    break;
            }
            selected.Image = status == AppointmentStatus.InWaitingRoom ? AgendaCalendarTheme.RenderStatusGlyph("●", Theme.ThemeManager.Petrol) : null;

            // The row is updated first, then the in-memory status, so SetCalendarItemStyle at the
            // end draws the saved state.
            using (MySqlConnection connection = Database.Connection)
            {

                // set status
                using (MySqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = "UPDATE `appointments` SET `status` = ?status WHERE `id` = ?appointmentId";
                    command.Parameters.Add("?status", MySqlDbType.Int32).Value = (int)status;
                    command.Parameters.Add("?appointmentId", MySqlDbType.Int32).Value = appointment.Id;

                    command.ExecuteNonQuery();
                }
                //
                appointment.Status = status;

                // update recall dates when appointment is ready
                if (status == AppointmentStatus.Ready)
                {
                    // For the patient's recalls in this category, recall_date moves to the
                    // appointment day plus recall_interval months when that is later. The last
                    // visit moves to this appointment when it is later. MySQL applies single-table
                    // SET clauses left to right, which is why the user is assigned before
                    // last_visit_date changes. A NULL last_visit_date makes the comparison NULL,
                    // so those columns keep their values.
                    using (MySqlCommand command = connection.CreateCommand())
                    {
                        command.CommandText = "UPDATE `patient_recalls` SET `recall_date` = IF(DATE_ADD(?date, INTERVAL `recall_interval` MONTH) > `recall_date`, DATE_ADD(?date, INTERVAL `recall_interval` MONTH), `recall_date`), `last_visit_user_id` = IF(?date > `last_visit_date`, ?userId, `last_visit_user_id`), `last_visit_date` = IF(?date > `last_visit_date`, ?date, `last_visit_date`) WHERE `patient_id` = ?patientId AND `appointment_category_id` = ?appointmentCategoryId";
                        command.Parameters.Add("?date", MySqlDbType.Date).Value = appointment.DateStart;
                        command.Parameters.Add("?userId", MySqlDbType.Int32).Value = appointment.UserId;
                        command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = appointment.PatientId;
                        command.Parameters.Add("?appointmentCategoryId", MySqlDbType.Int32).Value = appointment.AppointmentCategoryId;

                        command.ExecuteNonQuery();
                    }
                }

            }
            // style
            SetCalendarItemStyle(selected, appointment);

        }

        /// <summary>
        /// Switches the calendar to another book. It saves the old book's scroll position, marks
        /// the new one Active and every other Active book Normal, shows the current week again and
        /// applies the book's time scale. A scroll start is computed only when the book has no
        /// saved offset.
        /// </summary>
        private void ActivateAppointmentBook(AppointmentBook appointmentBook)
        {

            if (this.appointmentBook != null)
            {
                this.appointmentBook.TimeUnitsOffset = this.calendar.TimeUnitsOffset;
            }

            appointmentBookId = appointmentBook.Id;
            appointmentBook.State = AppointmentBookState.Active;

            foreach (var ab in this.appointmentBooks)
            {
                if (ab != appointmentBook)
                {
                    if (ab.State == AppointmentBookState.Active)
                    {
                        ab.State = AppointmentBookState.Normal;
                    }
                }
            }

            // force days view
            SetSchedulerView(date, days);
            this.calendar.Renderer.PerformLayout();
            // Processes pending window messages so the new view's Days and BodyBounds are current
            // before they are measured.
            Application.DoEvents();

            // change time scale
            calendar.TimeScale = (TimeScales)appointmentBook.TimeScale;

            if (appointmentBook.TimeUnitsOffset == -1)
            {
                // Units per hour: a ten-minute scale gives 6. At 14:xx the start is 13 × 6 = 78
                // units, one hour before now. With 144 units per day, a 600 px body and 20 px
                // units, 30 units are visible and the maximum offset is 114, so the offset becomes
                // -78.
                int minutes = 60 / (int)this.calendar.TimeScale;
                int timeUnitsTotal = Math.Abs(this.calendar.Days[0].TimeUnits.Length);

                int organizeStart = Math.Max(0, DateTime.Now.Hour - 1) * minutes;
                int visibleUnits = this.calendar.Days[0].BodyBounds.Height / this.calendar.Renderer.TimeScaleUnitHeight;
                int maxOffset = this.calendar.Days[0].TimeUnits.Length - visibleUnits;
                if (organizeStart > maxOffset)
                {
                    organizeStart = maxOffset;
                }
                this.calendar.TimeUnitsOffset = -organizeStart;
            }

            // save now
            this.appointmentBook = appointmentBook;
            // paint header
            Invalidate();
        }

        /// <summary>
        /// Returns the first book whose header rectangle contains the point, or null.
        /// </summary>
        private AppointmentBook AppointmentBookHitTest(Point pt)
        {
            foreach (var element in appointmentBooks)
            {
                if (element.Bounds.Contains(pt))
                {
                    return element;
                }
            }
            return null;
        }

        /// <summary>
        /// Upserts a reservation; when a row with a duplicate key exists, only its note is
        /// replaced.
        /// </summary>
        private void TryCreateReservation(int patientId, int appointmentBookId, int appointmentCategoryId, string note)
        {
            using (MySqlConnection connection = Database.Connection)
            {
                using (MySqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = "INSERT INTO `appointment_reservations` (`appointment_book_id`, `patient_id`, `appointment_category_id`, `note`) VALUES (?appointmentBookId, ?patientId, ?appointmentCategoryId, ?note) ON DUPLICATE KEY UPDATE `note` = ?note";

                    command.Parameters.Add("?appointmentBookId", MySqlDbType.Int32).Value = appointmentBookId;
                    command.Parameters.Add("?appointmentCategoryId", MySqlDbType.Int32).Value = appointmentCategoryId;
                    command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
                    command.Parameters.Add("?note", MySqlDbType.Text).Value = note;

                    command.ExecuteNonQuery();
                }
            }
        }

        private void ShowTooltip(Point location, Appointment appointment)
        {
            appointmentTooltip.LoadAppointment(appointment.Id);
            appointmentTooltip.Show(location.X, location.Y);
        }

        private void HideTooltip()
        {
            appointmentTooltip.Hide();
        }

        /// <summary>
        /// Over a patient appointment it shows the appointment tooltip and hides the time tooltip.
        /// Over a block it hit-tests again with the second argument set and lets that result go
        /// through the time-unit path. Anything that is not a time unit hides both tooltips.
        /// </summary>
        private void calendar_MouseMove(object sender, MouseEventArgs e)
        {
            ICalendarSelectableElement element = calendar.HitTest(e.Location);
            if (element is CalendarItem calendarItem && calendarItem.Tag is Appointment appointment)
            {
                if (appointment.Type != AppointmentType.Block)
                {
                    ShowTooltip(calendar.PointToScreen(e.Location), appointment);
                    timeTooltip.Hide();
                    return;
                }
                else
                {
                    element = calendar.HitTest(e.Location, true);
                }
            }

            // no tooltip? maybe a time unit?
            HideTooltip();
            if (element is CalendarTimeScaleUnit timeScaleUnit)
            {
                Point location = calendar.PointToScreen(e.Location);
                this.timeTooltip.Time = timeScaleUnit.Date;
                this.timeTooltip.Show(location.X, location.Y);
            }
            else
            {
                timeTooltip.Hide();
            }
        }

        private void calendar_MouseLeave(object sender, EventArgs e)
        {
            HideTooltip();
            timeTooltip.Hide();
        }

        /// <summary>
        /// Re-applies the current view range, which makes the calendar request its items again, and
        /// rebuilds the patient list from a fresh search.
        /// </summary>
        private void refreshButton_Click(object sender, EventArgs e)
        {
            // re-draw everything?
            SetSchedulerView(date, days);
            patientList = new PatientsList();
            UpdatePatientList();
        }

        /// <summary>
        /// Prefills the block dialog from the slot; the start is the time of day in minutes, so
        /// 08:30 gives 510.
        /// </summary>
        private void OpenCreateAppointmentBlock(DateTime date, TimeSpan duration)
        {
            using (DialogAppointmentBlock dialog = new DialogAppointmentBlock())
            {
                dialog.Date = date;
                dialog.Start = (int)(new TimeSpan(date.Hour, date.Minute, 0).TotalMinutes);
                dialog.Duration = (int)duration.TotalMinutes;
                //
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    CreateAppointmentBlock(dialog.Date, dialog.Start, dialog.Duration, dialog.Remarks, dialog.OnlineBookable);
                }
            }
        }

        /// <summary>
        /// Does nothing without an active book. Inserts a Block row owned by the logged-in user,
        /// sets the online flag only when it is true, then loads the new item.
        /// </summary>
        private void CreateAppointmentBlock(DateTime date, int start, int duration, string remarks, bool onlineBookable)
        {
            if (this.appointmentBook == null)
            {
                return;
            }

            using (MySqlConnection connection = Database.Connection)
            {
                using (MySqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = "INSERT INTO `appointments` (`appointment_book_id`, `user_id`, `type`, `date`, `start`, `duration`, `notes`) VALUES (?appointmentBookId, ?userId, ?type, ?date, ?start, ?duration, ?notes)";
                    command.Parameters.Add("?appointmentBookId", MySqlDbType.Int32).Value = this.appointmentBook.Id;
                    command.Parameters.Add("?userId", MySqlDbType.Int32).Value = Program.User.Id;
                    command.Parameters.Add("?type", MySqlDbType.Int32).Value = (int)AppointmentType.Block;
                    command.Parameters.Add("?date", MySqlDbType.Date).Value = date;
                    command.Parameters.Add("?start", MySqlDbType.Int32).Value = start;
                    command.Parameters.Add("?duration", MySqlDbType.Int32).Value = duration;
                    command.Parameters.Add("?notes", MySqlDbType.Text).Value = remarks;

                    command.ExecuteNonQuery();
                    //
                    int id = Convert.ToInt32(command.LastInsertedId);
                    if (id > 0)
                    {
                        if (onlineBookable)
                        {
                            Dalritor.OnlineBooking.OnlineBookingAgenda.TrySetOnlineBookable(id, true);
                        }
                        LoadAppointment(id);
                    }
                }
            }
        }

        /// <summary>
        /// Prefills the new-appointment dialog with the active book, the slot and its length, and
        /// the book's user if it has one. The patient is the active one, or else Program.Patient
        /// when that is positive. The dialog can return several appointment ids; each is loaded and
        /// then checked against reservations.
        /// </summary>
        private void OpenCreateAppointment(DateTime date, TimeSpan duration)
        {
            if (IsDisposed || Disposing) return;

            using (DialogAppointmentNew dialog = new DialogAppointmentNew())
            {
                dialog.AppointmentBookId = this.appointmentBookId;
                dialog.Date = date;
                dialog.Time = new TimeSpan(date.Hour, date.Minute, 0);
                dialog.Duration = (int)duration.TotalMinutes;
                dialog.ManualDuration = true;
                if (appointmentBook != null && appointmentBook.UserId.HasValue)
                {
                    dialog.UserId = appointmentBook.UserId.Value;
                }

                int patientId = this.patientId > 0 ? this.patientId : Program.Patient;
                if (patientId > 0)
                {
                    dialog.AddPatient(patientId);
                }

                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                foreach (int id in dialog.AppointmentIds)
                {
                    LoadAppointment(id);
                    CheckReservations(id);
                }
            }

        }

        private void calendar_MouseUp(object sender, MouseEventArgs e)
        {

            if (IsDisposed || Disposing) return;

            // Opens the creation dialog right away only for a drag over more than one unit, where
            // the start is strictly earlier than the end. A single-unit click does not open it.
            if (e.Button == MouseButtons.Left && calendar.SelectedElementStart != null)
            {
                if (calendar.SelectedElementStart is CalendarTimeScaleUnit start)
                {
                    if (calendar.SelectedElementEnd is CalendarTimeScaleUnit end)
                    {
                        if (calendar.SelectedElementStart.Date < calendar.SelectedElementEnd.Date)
                        {
                            OpenCreateAppointment(start.Date, end.Date.Add(end.Duration) - start.Date);
                        }
                    }

                }

            }

        }

        private void calendar_ItemCreating(object sender, CalendarItemCancelEventArgs e)
        {
            // The calendar's own item creation is always cancelled, so items only ever come from
            // database rows.
            e.Cancel = true;

            DateTime date = e.Item.Date;
            TimeSpan duration = e.Item.Duration;

            // if the selected cell covers an entire day, start at the default start time with a single time unit
            if (date.TimeOfDay == TimeSpan.Zero && duration >= new TimeSpan(23, 59, 0))
            {
                date = date.Date.Add(calendar.DefaultStartTime);
                duration = new TimeSpan(0, (int)this.calendar.TimeScale, 0); // use the same time scale as in calendar
            }

            OpenCreateAppointment(date, duration);
        }

        /// <summary>
        /// Printing needs an active book; the chosen day and the book id go to PrintHelper.
        /// </summary>
        private void printButton_Click(object sender, EventArgs e)
        {
            if (this.appointmentBook != null)
            {
                if (dialogDateSelected == null)
                {
                    dialogDateSelected = new DialogDateSelection();
                    dialogDateSelected.Description = Resources.lang_select_day_to_print;
                }

                if (dialogDateSelected.ShowDialog(this) == DialogResult.OK)
                {
                    PrintHelper.PrintAppointmentBook(this.appointmentBook.Id, dialogDateSelected.Date);
                }
            }
        }

        /// <summary>
        /// Uses the same selection rules as the New menu item, but opens the block dialog.
        /// </summary>
        private void blockToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (calendar.SelectedElementStart != null)
            {
                if (calendar.SelectedElementStart is CalendarTimeScaleUnit start)
                {
                    if (calendar.SelectedElementEnd != null)
                    {
                        if (calendar.SelectedElementEnd is CalendarTimeScaleUnit end)
                        {
                            if (calendar.SelectedElementStart.Date <= calendar.SelectedElementEnd.Date)
                            {
                                OpenCreateAppointmentBlock(start.Date, end.Date.Add(end.Duration) - start.Date);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Saves a book's time scale so it is used the next time the books are loaded.
        /// </summary>
        private void SetAppointmentBookTimeScale(int appointmentBookId, int timeScale)
        {
            using (MySqlConnection connection = Database.Connection)
            {
                using (MySqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = "UPDATE `appointment_books` SET `time_scale` = ?timeScale WHERE `id` = ?appointmentBookId";
                    command.Parameters.Add("?appointmentBookId", MySqlDbType.Int32).Value = appointmentBookId;
                    command.Parameters.Add("?timeScale", MySqlDbType.Int32).Value = timeScale;
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Steps to the next coarser scale: 5, 6, 10, 15, 30, 60 minutes. At 60, or on any scale
        /// outside that chain, nothing changes and nothing is written.
        /// </summary>
        private void timeScalePlusButton_Click(object sender, EventArgs e)
        {
            TimeScales timeScale = calendar.TimeScale;
            switch (timeScale)
            {
                case TimeScales.FiveMinutes:
                    timeScale = TimeScales.SixMinutes;
                    break;
                case TimeScales.SixMinutes:
                    timeScale = TimeScales.TenMinutes;
                    break;
                case TimeScales.TenMinutes:
                    timeScale = TimeScales.FifteenMinutes;
                    break;
                case TimeScales.FifteenMinutes:
                    timeScale = TimeScales.ThirtyMinutes;
                    break;
                case TimeScales.ThirtyMinutes:
                    timeScale = TimeScales.SixtyMinutes;
                    break;
            }

            if (timeScale != calendar.TimeScale)
            {
                calendar.TimeScale = timeScale;
                this.SetAppointmentBookTimeScale(this.appointmentBook.Id, (int)timeScale);
            }
        }

        /// <summary>
        /// Steps to the next finer scale down to 5 minutes. At 5, or on any scale outside that
        /// chain, nothing changes and nothing is written.
        /// </summary>
        private void timeScaleMinButton_Click(object sender, EventArgs e)
        {
            TimeScales timeScale = calendar.TimeScale;
            switch (timeScale)
            {
                case TimeScales.SixMinutes:
                    timeScale = TimeScales.FiveMinutes;
                    break;
                case TimeScales.TenMinutes:
                    timeScale = TimeScales.SixMinutes;
                    break;
                case TimeScales.FifteenMinutes:
                    timeScale = TimeScales.TenMinutes;
                    break;
                case TimeScales.ThirtyMinutes:
                    timeScale = TimeScales.FifteenMinutes;
                    break;
                case TimeScales.SixtyMinutes:
                    timeScale = TimeScales.ThirtyMinutes;
                    break;
            }

            if (timeScale != calendar.TimeScale)
            {
                calendar.TimeScale = timeScale;
                this.SetAppointmentBookTimeScale(this.appointmentBook.Id, (int)timeScale);
            }
        }

        /// <summary>
        /// Opens the book's cancelled appointments; OK shows the patient the user picked there.
        /// </summary>
        private void cancelledAppointmentsButton_Click(object sender, EventArgs e)
        {
            if (this.appointmentBook == null) return;

            using (DialogCancelledAppointments dialog = new DialogCancelledAppointments())
            {
                dialog.AppointmentBookId = this.appointmentBook.Id;
                //
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    ShowDetails(dialog.PatientId);
                }
            }
        }

        /// <summary>
        /// components owns the two context menus created in InitializeComponent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The form closes itself whenever its Leave event fires.
        /// </summary>
        private void SecondAppointmentBookForm_Leave(object sender, EventArgs e)
        {
            // close it
            this.Close();
        }

        /// <summary>
        /// Activates the book whose id matches appointmentBookId and returns early, which skips the
        /// picker and the jump to today. Otherwise it activates the preferred book, attaches the
        /// picker and moves the view to today.
        /// </summary>
        private void SecondAppointmentBookForm_Load(object sender, EventArgs e)
        {
            Application.DoEvents();

            // see cref OnlineBookingAgenda.cs
            foreach (AppointmentBook appointmentBook in this.appointmentBooks)
            {
                if (appointmentBook.Id == appointmentBookId)
                {
                    ActivateAppointmentBook(appointmentBook);
                    return;
                }
            }

            if (appointmentBooks.Count > 0)
            {
                // The index is clamped into range: PreferredBookIndex 1 with a single book gives
                // 0, and a negative index gives 0.
                int idx = Math.Min(Math.Max(this.PreferredBookIndex, 0), appointmentBooks.Count - 1);
                ActivateAppointmentBook(appointmentBooks[idx]);
            }
            AttachBookPicker();
            todayButton_Click(sender, e);
        }

        /// <summary>
        /// Creates the buttons, both context menus and the calendar, and wires their events. The
        /// calendar starts on a ten-minute scale with Monday as the first day, highlights Monday to
        /// Friday from 08:00 to 17:00, and has in-place item editing turned off. The button
        /// positions set here are rearranged later by AgendaLayout.BuildToolbar.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SecondAppointmentBookForm));
            System.Windows.Forms.Calendar.CalendarHighlightRange calendarHighlightRange1 = new System.Windows.Forms.Calendar.CalendarHighlightRange();
            System.Windows.Forms.Calendar.CalendarHighlightRange calendarHighlightRange2 = new System.Windows.Forms.Calendar.CalendarHighlightRange();
            System.Windows.Forms.Calendar.CalendarHighlightRange calendarHighlightRange3 = new System.Windows.Forms.Calendar.CalendarHighlightRange();
            System.Windows.Forms.Calendar.CalendarHighlightRange calendarHighlightRange4 = new System.Windows.Forms.Calendar.CalendarHighlightRange();
            System.Windows.Forms.Calendar.CalendarHighlightRange calendarHighlightRange5 = new System.Windows.Forms.Calendar.CalendarHighlightRange();
            this.todayButton = new System.Windows.Forms.Button();
            this.previous7DaysButton = new System.Windows.Forms.Button();
            this.previousDayButton = new System.Windows.Forms.Button();
            this.next7DaysButton = new System.Windows.Forms.Button();
            this.nextDayButton = new System.Windows.Forms.Button();
            this.previous6MonthsButton = new System.Windows.Forms.Button();
            this.next6MonthsButton = new System.Windows.Forms.Button();
            this.nextMonthButton = new System.Windows.Forms.Button();
            this.previousMonthButton = new System.Windows.Forms.Button();
            this.appointmentContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.treatmentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.smsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.emailToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.labelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pendingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.arrivedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.readyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cancelledToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.schedulerContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
            this.blockToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshButton = new System.Windows.Forms.Button();
            this.calendar = new System.Windows.Forms.Calendar.Calendar();
            System.Windows.Forms.ToolStripSeparator toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            System.Windows.Forms.ToolStripSeparator toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            System.Windows.Forms.ToolStripSeparator toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            System.Windows.Forms.ToolStripSeparator toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            System.Windows.Forms.ToolStripSeparator toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            this.appointmentContextMenuStrip.SuspendLayout();
            this.schedulerContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripMenuItem1
            // 
            toolStripMenuItem1.Name = "toolStripMenuItem1";
            toolStripMenuItem1.Size = new System.Drawing.Size(146, 6);
            // 
            // toolStripMenuItem2
            // 
            toolStripMenuItem2.Name = "toolStripMenuItem2";
            toolStripMenuItem2.Size = new System.Drawing.Size(146, 6);
            // 
            // toolStripMenuItem4
            // 
            toolStripMenuItem4.Name = "toolStripMenuItem4";
            toolStripMenuItem4.Size = new System.Drawing.Size(146, 6);
            // 
            // toolStripMenuItem5
            // 
            toolStripMenuItem5.Name = "toolStripMenuItem5";
            toolStripMenuItem5.Size = new System.Drawing.Size(146, 6);
            // 
            // toolStripMenuItem6
            // 
            toolStripMenuItem6.Name = "toolStripMenuItem6";
            toolStripMenuItem6.Size = new System.Drawing.Size(112, 6);
            // 
            // todayButton
            // 
            this.todayButton.Location = new System.Drawing.Point(254, 40);
            this.todayButton.Name = "todayButton";
            this.todayButton.Size = new System.Drawing.Size(80, 30);
            this.todayButton.TabIndex = 12;
            this.todayButton.TabStop = false;
            this.todayButton.Text = "Today";
            this.todayButton.UseVisualStyleBackColor = true;
            this.todayButton.Click += new System.EventHandler(this.todayButton_Click);
            // 
            // previous7DaysButton
            // 
            this.previous7DaysButton.Location = new System.Drawing.Point(154, 40);
            this.previous7DaysButton.Name = "previous7DaysButton";
            this.previous7DaysButton.Size = new System.Drawing.Size(44, 30);
            this.previous7DaysButton.TabIndex = 10;
            this.previous7DaysButton.TabStop = false;
            this.previous7DaysButton.Text = "-7d";
            this.previous7DaysButton.UseVisualStyleBackColor = true;
            this.previous7DaysButton.Click += new System.EventHandler(this.previous7DaysButton_Click);
            // 
            // previousDayButton
            // 
            this.previousDayButton.Location = new System.Drawing.Point(204, 40);
            this.previousDayButton.Name = "previousDayButton";
            this.previousDayButton.Size = new System.Drawing.Size(44, 30);
            this.previousDayButton.TabIndex = 11;
            this.previousDayButton.TabStop = false;
            this.previousDayButton.Text = "-1d";
            this.previousDayButton.UseVisualStyleBackColor = true;
            this.previousDayButton.Click += new System.EventHandler(this.previousDayButton_Click);
            // 
            // next7DaysButton
            // 
            this.next7DaysButton.Location = new System.Drawing.Point(390, 40);
            this.next7DaysButton.Name = "next7DaysButton";
            this.next7DaysButton.Size = new System.Drawing.Size(44, 30);
            this.next7DaysButton.TabIndex = 14;
            this.next7DaysButton.TabStop = false;
            this.next7DaysButton.Text = "+7d";
            this.next7DaysButton.UseVisualStyleBackColor = true;
            this.next7DaysButton.Click += new System.EventHandler(this.next7DaysButton_Click);
            // 
            // nextDayButton
            // 
            this.nextDayButton.Location = new System.Drawing.Point(340, 40);
            this.nextDayButton.Name = "nextDayButton";
            this.nextDayButton.Size = new System.Drawing.Size(44, 30);
            this.nextDayButton.TabIndex = 13;
            this.nextDayButton.TabStop = false;
            this.nextDayButton.Text = "+1d";
            this.nextDayButton.UseVisualStyleBackColor = true;
            this.nextDayButton.Click += new System.EventHandler(this.nextDayButton_Click);
            // 
            // previous6MonthsButton
            // 
            this.previous6MonthsButton.Location = new System.Drawing.Point(12, 40);
            this.previous6MonthsButton.Name = "previous6MonthsButton";
            this.previous6MonthsButton.Size = new System.Drawing.Size(44, 30);
            this.previous6MonthsButton.TabIndex = 7;
            this.previous6MonthsButton.TabStop = false;
            this.previous6MonthsButton.Text = "-6m";
            this.previous6MonthsButton.UseVisualStyleBackColor = true;
            this.previous6MonthsButton.Click += new System.EventHandler(this.previous6MonthsButton_Click);
            // 
            // next6MonthsButton
            // 
            this.next6MonthsButton.Location = new System.Drawing.Point(494, 40);
            this.next6MonthsButton.Name = "next6MonthsButton";
            this.next6MonthsButton.Size = new System.Drawing.Size(48, 30);
            this.next6MonthsButton.TabIndex = 16;
            this.next6MonthsButton.TabStop = false;
            this.next6MonthsButton.Text = "+6m";
            this.next6MonthsButton.UseVisualStyleBackColor = true;
            this.next6MonthsButton.Click += new System.EventHandler(this.next6MonthsButton_Click);
            // 
            // nextMonthButton
            // 
            this.nextMonthButton.Location = new System.Drawing.Point(440, 40);
            this.nextMonthButton.Name = "nextMonthButton";
            this.nextMonthButton.Size = new System.Drawing.Size(48, 30);
            this.nextMonthButton.TabIndex = 15;
            this.nextMonthButton.TabStop = false;
            this.nextMonthButton.Text = "+1m";
            this.nextMonthButton.UseVisualStyleBackColor = true;
            this.nextMonthButton.Click += new System.EventHandler(this.nextMonthButton_Click);
            // 
            // previousMonthButton
            // 
            this.previousMonthButton.Location = new System.Drawing.Point(62, 40);
            this.previousMonthButton.Name = "previousMonthButton";
            this.previousMonthButton.Size = new System.Drawing.Size(44, 30);
            this.previousMonthButton.TabIndex = 8;
            this.previousMonthButton.TabStop = false;
            this.previousMonthButton.Text = "-1m";
            this.previousMonthButton.UseVisualStyleBackColor = true;
            this.previousMonthButton.Click += new System.EventHandler(this.previousMonthButton_Click);
            // 
            // appointmentContextMenuStrip
            // 
            this.appointmentContextMenuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.appointmentContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.treatmentToolStripMenuItem,
            toolStripMenuItem1,
            this.smsToolStripMenuItem,
            this.emailToolStripMenuItem,
            toolStripMenuItem2,
            this.editToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.toolStripMenuItem3,
            this.cutToolStripMenuItem,
            this.copyToolStripMenuItem,
            toolStripMenuItem4,
            this.labelToolStripMenuItem,
            toolStripMenuItem5,
            this.pendingToolStripMenuItem,
            this.arrivedToolStripMenuItem,
            this.readyToolStripMenuItem,
            this.cancelledToolStripMenuItem});
            this.appointmentContextMenuStrip.Name = "appointmentContextMenuStrip";
            this.appointmentContextMenuStrip.Size = new System.Drawing.Size(150, 298);
            // 
            // treatmentToolStripMenuItem
            // 
            this.treatmentToolStripMenuItem.Name = "treatmentToolStripMenuItem";
            this.treatmentToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this.treatmentToolStripMenuItem.Text = "Treatment chart";
            this.treatmentToolStripMenuItem.Click += new System.EventHandler(this.treatmentToolStripMenuItem_Click);
            // 
            // smsToolStripMenuItem
            // 
            this.smsToolStripMenuItem.Name = "smsToolStripMenuItem";
            this.smsToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this.smsToolStripMenuItem.Text = "SMS...";
            this.smsToolStripMenuItem.Click += new System.EventHandler(this.smsToolStripMenuItem_Click);
            // 
            // emailToolStripMenuItem
            // 
            this.emailToolStripMenuItem.Name = "emailToolStripMenuItem";
            this.emailToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this.emailToolStripMenuItem.Text = "E-mail...";
            this.emailToolStripMenuItem.Click += new System.EventHandler(this.emailToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("editToolStripMenuItem.Image")));
            this.editToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this.editToolStripMenuItem.Text = "Edit...";
            this.editToolStripMenuItem.Click += new System.EventHandler(this.editToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("deleteToolStripMenuItem.Image")));
            this.deleteToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(146, 6);
            // 
            // cutToolStripMenuItem
            // 
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            this.cutToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this.cutToolStripMenuItem.Text = "Cut";
            this.cutToolStripMenuItem.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("copyToolStripMenuItem.Image")));
            this.copyToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // labelToolStripMenuItem
            // 
            this.labelToolStripMenuItem.Name = "labelToolStripMenuItem";
            this.labelToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this.labelToolStripMenuItem.Text = "Label";
            this.labelToolStripMenuItem.Click += new System.EventHandler(this.labelToolStripMenuItem_Click);
            // 
            // pendingToolStripMenuItem
            // 
            this.pendingToolStripMenuItem.Checked = true;
            this.pendingToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.pendingToolStripMenuItem.Name = "pendingToolStripMenuItem";
            this.pendingToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this.pendingToolStripMenuItem.Text = "Open";
            this.pendingToolStripMenuItem.Click += new System.EventHandler(this.pendingToolStripMenuItem_Click);
            // 
            // arrivedToolStripMenuItem
            // 
            this.arrivedToolStripMenuItem.Name = "arrivedToolStripMenuItem";
            this.arrivedToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this.arrivedToolStripMenuItem.Text = "Arrived";
            this.arrivedToolStripMenuItem.Click += new System.EventHandler(this.arrivedToolStripMenuItem_Click);
            // 
            // readyToolStripMenuItem
            // 
            this.readyToolStripMenuItem.Name = "readyToolStripMenuItem";
            this.readyToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this.readyToolStripMenuItem.Text = "Ready";
            this.readyToolStripMenuItem.Click += new System.EventHandler(this.readyToolStripMenuItem_Click);
            // 
            // cancelledToolStripMenuItem
            // 
            this.cancelledToolStripMenuItem.Name = "cancelledToolStripMenuItem";
            this.cancelledToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this.cancelledToolStripMenuItem.Text = "Cancelled";
            this.cancelledToolStripMenuItem.Click += new System.EventHandler(this.cancelledToolStripMenuItem_Click);
            // 
            // schedulerContextMenuStrip
            // 
            this.schedulerContextMenuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.schedulerContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.toolStripMenuItem7,
            this.blockToolStripMenuItem,
            toolStripMenuItem6,
            this.pasteToolStripMenuItem});
            this.schedulerContextMenuStrip.Name = "schedulerContextMenuStrip";
            this.schedulerContextMenuStrip.Size = new System.Drawing.Size(116, 82);
            this.schedulerContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.schedulerContextMenuStrip_Opening);
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("newToolStripMenuItem.Image")));
            this.newToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.Size = new System.Drawing.Size(115, 22);
            this.newToolStripMenuItem.Text = "New";
            this.newToolStripMenuItem.Click += new System.EventHandler(this.newToolStripMenuItem_Click);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(112, 6);
            // 
            // blockToolStripMenuItem
            // 
            this.blockToolStripMenuItem.Name = "blockToolStripMenuItem";
            this.blockToolStripMenuItem.Size = new System.Drawing.Size(115, 22);
            this.blockToolStripMenuItem.Text = "Block";
            this.blockToolStripMenuItem.Click += new System.EventHandler(this.blockToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("pasteToolStripMenuItem.Image")));
            this.pasteToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(115, 22);
            this.pasteToolStripMenuItem.Text = "Paste";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // refreshButton
            // 
            this.refreshButton.Location = new System.Drawing.Point(112, 40);
            this.refreshButton.Margin = new System.Windows.Forms.Padding(30, 3, 3, 3);
            this.refreshButton.Name = "refreshButton";
            this.refreshButton.Size = new System.Drawing.Size(36, 30);
            this.refreshButton.TabIndex = 9;
            this.refreshButton.TabStop = false;
            this.refreshButton.Text = "⟳";
            this.refreshButton.UseVisualStyleBackColor = true;
            this.refreshButton.Click += new System.EventHandler(this.refreshButton_Click);
            // 
            // calendar
            // 
            this.calendar.AllowItemEdit = false;
            this.calendar.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.calendar.DefaultStartTime = System.TimeSpan.Parse("08:30:00");
            this.calendar.FirstDayOfWeek = System.DayOfWeek.Monday;
            this.calendar.Font = new System.Drawing.Font("Segoe UI", 9F);
            calendarHighlightRange1.DayOfWeek = System.DayOfWeek.Monday;
            calendarHighlightRange1.EndTime = System.TimeSpan.Parse("17:00:00");
            calendarHighlightRange1.StartTime = System.TimeSpan.Parse("08:00:00");
            calendarHighlightRange2.DayOfWeek = System.DayOfWeek.Tuesday;
            calendarHighlightRange2.EndTime = System.TimeSpan.Parse("17:00:00");
            calendarHighlightRange2.StartTime = System.TimeSpan.Parse("08:00:00");
            calendarHighlightRange3.DayOfWeek = System.DayOfWeek.Wednesday;
            calendarHighlightRange3.EndTime = System.TimeSpan.Parse("17:00:00");
            calendarHighlightRange3.StartTime = System.TimeSpan.Parse("08:00:00");
            calendarHighlightRange4.DayOfWeek = System.DayOfWeek.Thursday;
            calendarHighlightRange4.EndTime = System.TimeSpan.Parse("17:00:00");
            calendarHighlightRange4.StartTime = System.TimeSpan.Parse("08:00:00");
            calendarHighlightRange5.DayOfWeek = System.DayOfWeek.Friday;
            calendarHighlightRange5.EndTime = System.TimeSpan.Parse("17:00:00");
            calendarHighlightRange5.StartTime = System.TimeSpan.Parse("08:00:00");
            this.calendar.HighlightRanges = new System.Windows.Forms.Calendar.CalendarHighlightRange[] {
            calendarHighlightRange1,
            calendarHighlightRange2,
            calendarHighlightRange3,
            calendarHighlightRange4,
            calendarHighlightRange5};
            this.calendar.Location = new System.Drawing.Point(12, 76);
            this.calendar.Name = "calendar";
            this.calendar.RendererMode = System.Windows.Forms.Calendar.RendererModes.System;
            this.calendar.Size = new System.Drawing.Size(1066, 649);
            this.calendar.TabIndex = 0;
            this.calendar.TimeScale = System.Windows.Forms.Calendar.TimeScales.TenMinutes;
            this.calendar.LoadItems += new System.EventHandler<System.Windows.Forms.Calendar.CalendarLoadEventArgs>(this.calendar_LoadItems);
            this.calendar.ItemCreating += new System.EventHandler<System.Windows.Forms.Calendar.CalendarItemCancelEventArgs>(this.calendar_ItemCreating);
            this.calendar.ItemDeleting += new System.EventHandler<System.Windows.Forms.Calendar.CalendarItemCancelEventArgs>(this.calendar_ItemDeleting);
            this.calendar.ItemDoubleClick += new System.EventHandler<System.Windows.Forms.Calendar.CalendarItemEventArgs>(this.calendar_ItemDoubleClick);
            this.calendar.ItemSelected += new System.EventHandler<System.Windows.Forms.Calendar.CalendarItemEventArgs>(this.calendar_ItemSelected);
            this.calendar.MouseClick += new System.Windows.Forms.MouseEventHandler(this.calendar_MouseClick);
            this.calendar.MouseLeave += new System.EventHandler(this.calendar_MouseLeave);
            this.calendar.MouseMove += new System.Windows.Forms.MouseEventHandler(this.calendar_MouseMove);
            this.calendar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.calendar_MouseUp);
            // 
            // SecondAppointmentBookForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1086, 737);
            this.Controls.Add(this.refreshButton);
            this.Controls.Add(this.calendar);
            this.Controls.Add(this.todayButton);
            this.Controls.Add(this.previous7DaysButton);
            this.Controls.Add(this.previousDayButton);
            this.Controls.Add(this.next7DaysButton);
            this.Controls.Add(this.nextDayButton);
            this.Controls.Add(this.previous6MonthsButton);
            this.Controls.Add(this.next6MonthsButton);
            this.Controls.Add(this.nextMonthButton);
            this.Controls.Add(this.previousMonthButton);
            this.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "SecondAppointmentBookForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.SecondAppointmentBookForm_Load);
            this.Leave += new System.EventHandler(this.SecondAppointmentBookForm_Leave);
            this.appointmentContextMenuStrip.ResumeLayout(false);
            this.schedulerContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Custom renderer used to have fancier headers when rendering dates (ex, days of week).
        /// </summary>
        private class CustomCalendarRenderer : CalendarSystemRenderer
        {
            /// <summary>
            /// Copies the agenda theme into the renderer's colour table and styles the calendar's
            /// selection panels to match.
            /// </summary>
            public CustomCalendarRenderer(Calendar calender) : base(calender)
            {
                // lets use the calendar color scheme
                AgendaCalendarTheme.Apply(this.ColorTable);
                // and match the selection panels to it
                AgendaCalendarTheme.StageControl(calender);
            }

            /// <summary>
            /// Draws a day: header background, day number, an optional weekday label, then time
            /// units, top and border. The background goes first so the text lands on top of it.
            /// </summary>
            public override void OnDrawDay(CalendarRendererDayEventArgs e)
            {
                CalendarDay day = e.Day;

                CalendarRendererBoxEventArgs textHeaderDayOfMonth = new CalendarRendererBoxEventArgs(
                    e, day.HeaderBounds, day.Date.Day.ToString(), TextFormatFlags.VerticalCenter);
                textHeaderDayOfMonth.Font = Calendar.Font;

                CalendarRendererBoxEventArgs textHeaderDayOfWeek = new CalendarRendererBoxEventArgs(
                    e, day.HeaderBounds, day.Date.ToString("ddd, dd MMM").ToLower(), TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);

                // lets try to draw the background
                OnDrawDayHeaderBackground(e);

                // lets try to draw the day for day mode
                if (Calendar.DaysMode == DaysModes.DayForDay)
                {
                    // In day-for-day mode, the first visible day and the first day of each month
                    // show the day and short month instead of the bare number.
                    if (day.Index == 0 || day.Date.Day == 1)
                    {
                        textHeaderDayOfMonth.Text = day.Date.ToString("d MMM");
                    }
                }

                // lets try to draw the day header 
                OnDrawDayHeaderText(textHeaderDayOfMonth, day.Date);

                // The lower-case weekday label is drawn only in week mode, and only when it is
                // narrower than the header minus twice the number's width. For example, a 200 px
                // header with a 20 px number needs a label under 160 px.
                if (textHeaderDayOfWeek.TextSize.Width < day.HeaderBounds.Width - textHeaderDayOfMonth.TextSize.Width * 2 && e.Calendar.DaysMode == DaysModes.Week)
                {
                    OnDrawDayHeaderText(textHeaderDayOfWeek, day.Date);
                }

                // lets try to draw the time units
                OnDrawDayTimeUnits(e);

                // lets try to draw the top
                OnDrawDayTop(e);

                // lets try to draw the border
                OnDrawDayBorder(e);
            }
        }
    }
}
