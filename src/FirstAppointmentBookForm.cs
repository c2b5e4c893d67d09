/*
 * A Windows Forms appointment-book screen paints a strip of clickable book tabs and a
 * selected-patient chip above a calendar control that shows a range of days. When the calendar
 * raises LoadItems, rows for the active book are read from MySQL into Appointment objects, stored
 * in each CalendarItem.Tag and styled by type and status. Context menus and calendar events lead
 * to methods that edit, soft-delete, cut, copy, paste, change status or create appointments and
 * blocks. Each of these writes to the database first and then updates or reloads the matching
 * item. The handlers share appointmentBookId and appointmentBook for the active book, selected for
 * the right-clicked item, selectedDate for the paste target, patientId for the chip, and date and
 * days for the visible range.
 */
using MySql.Data.MySqlClient;
using Dalritor.Communication;
using Dalritor.Core.Helpers;
using Dalritor.Data;
using Dalritor.Mail;
using Dalritor.Renderers;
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
    public class FirstAppointmentBookForm : Form
    {
        /// <summary>
        /// Builds a short list of patients from the newest task items, keeping the whole sorted
        /// task list next to the patient array.
        /// </summary>
        private class PatientsList
        {
            public Patient[] Patients { get; }

            public List<TaskItem> TaskItems { get; set; }

            public PatientsList()
            {
                // Fixed capacity of ten. Slots that are never filled stay null, which is why Save
                // filters out nulls.
                Patients = new Patient[10];
                List<long> inboxUserIDs = new List<long>();
                List<long> inboxPatientIDs = new List<long>();
                // TaskItem.Search gets empty user and patient id lists, empty text and a list
                // holding only 0. Results are sorted newest first, and ties are broken by patient
                // display name.
                IEnumerable<TaskItem> result = from x in TaskItem.Search(inboxUserIDs, inboxPatientIDs, "", new List<int> { 0 })
                                               orderby x.DateAdded descending, x.PatientDisplayName
                                               select x;
                TaskItems = result.ToList();
                // num counts filled slots, and the loop stops once all ten are used. Duplicates
                // are not removed: a patient with three task items takes three slots. With fifteen
                // task items, slots 0 to 9 get the first ten in sort order.
                int num = 0;
                foreach (TaskItem taskItem in TaskItems)
                {
                    // A missing gender becomes 0 and a missing date of birth becomes the current
                    // moment. The date-of-birth text later drawn for such a patient is therefore
                    // today's date.
                    Patients[num] = new Patient(taskItem.PatientId, taskItem.PatientDisplayName, taskItem.PatientGender.HasValue ? taskItem.PatientGender.Value : 0, taskItem.PatientDateOfBirth.HasValue ? taskItem.PatientDateOfBirth.Value : DateTime.Now);
                    if (Patients[num] != null)
                    {
                        num++;
                        if (num >= Patients.Length)
                        {
                            break;
                        }
                    }
                }
            }

            /// <summary>
            /// Reads one patient row by id and returns null when no row matches. The direct (int),
            /// (string) and (DateTime) casts throw InvalidCastException if a column comes back as
            /// another type or as DBNull.
            /// </summary>
            private Patient LoadPatient(int patientId)
            {
                using (MySqlConnection connection = Database.Connection)
                {
                    using (MySqlCommand command = connection.CreateCommand())
                    {
                        command.CommandText = "SELECT `id`, `display_name`, `gender`, `date_of_birth` FROM `patients` WHERE `id` = ?patientId";
                        command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
                        using (MySqlDataReader mySqlDataReader = command.ExecuteReader())
                        {
                            if (mySqlDataReader.Read())
                            {
                                return new Patient((int)mySqlDataReader["id"], (string)mySqlDataReader["display_name"], (int)mySqlDataReader["gender"], (DateTime)mySqlDataReader["date_of_birth"]);
                            }
                        }
                    }
                }
                return null;
            }

            /// <summary>
            /// Stores the ids of the non-null patients as one comma-joined string under the user
            /// property "last_patients", in array order. Ids 12 and 7 give "12,7", and an all-null
            /// array gives an empty string.
            /// </summary>
            public void Save()
            {
                UserProperties.Write(Program.User.Id, "last_patients", string.Join(",", from p in Patients
                                                                                        where p != null
                                                                                        select p.Id));
            }
        }

        /// <summary>
        /// In-memory copy of one appointments row plus the joined category and patient fields. It
        /// lives in CalendarItem.Tag, and the edit and status methods change it in place so the
        /// drawn item keeps matching the stored row.
        /// </summary>
        private class Appointment
        {
            public int Id { get; set; }

            /// <summary>
            /// Null when the row's patient_id is NULL, because "as int?" turns DBNull into null.
            /// The block rows inserted by CreateAppointmentBlock set no patient_id.
            /// </summary>
            public int? PatientId { get; set; }

            public string PatientName { get; set; }

            public DateTime PatientDateOfBirth { get; set; }

            public int PatientGender { get; set; }

            public int? AppointmentCategoryId { get; set; }

            public string AppointmentCategory { get; set; }

            /// <summary>
            /// Parsed from the category's HTML colour string. The load query falls back to
            /// '#FFFFFF' when the appointment has no category.
            /// </summary>
            public Color Color { get; set; }

            public int UserId { get; set; }

            /// <summary>
            /// Filled from the integer type column with a plain cast and no range check, so a
            /// stored value without a member still becomes an AppointmentType value.
            /// </summary>
            public AppointmentType Type { get; set; }

            public AppointmentStatus Status { get; set; }

            public string Notes { get; set; }

            public DateTime DateStart { get; set; }

            public DateTime DateEnd { get; set; }
        }

        /// <summary>
        /// Member values are the integers kept in appointments.type, and CreateAppointmentBlock
        /// writes 1 for Block. SetCalendarItemStyle only tells Block apart from the rest, and the
        /// edit menu only acts on Patient and Block, so a NewPatient item opens no edit dialog.
        /// </summary>
        public enum AppointmentType
        {
            Patient,
            Block,
            NewPatient = 3
        }

        /// <summary>
        /// Member values are the integers kept in the status column. Deleted is 4, which
        /// TryDeleteItem writes as a soft delete and LoadAppointmentsCore leaves out with `status`
        /// != 4.
        /// </summary>
        public enum AppointmentStatus
        {
            Open,
            Ready,
            Cancelled,
            InWaitingRoom,
            Deleted
        }

        /// <summary>
        /// The pending clipboard action set by the Cut and Copy menu items. It stays None until one
        /// of them runs.
        /// </summary>
        private enum CopyPasteMethod
        {
            None,
            Cut,
            Copy
        }

        /// <summary>
        /// One tab in the header strip. OnLayout sets Bounds, the mouse handlers and
        /// ActivateAppointmentBook set State, and TimeUnitsOffset remembers the vertical scroll
        /// when another book is activated.
        /// </summary>
        private class AppointmentBook
        {
            public int Id { get; set; }

            /// <summary>
            /// Null when the book row has no user. OpenCreateAppointment fills in the dialog's user
            /// only when this has a value.
            /// </summary>
            public int? UserId { get; }

            public string Name { get; set; }

            public Rectangle Bounds { get; set; }

            public AppointmentBookState State { get; set; }

            /// <summary>
            /// Read-only after construction. The time-scale buttons write the new scale to the
            /// database only, so this object keeps the loaded value until LoadAppointmentBooks runs
            /// again.
            /// </summary>
            public int TimeScale { get; }

            /// <summary>
            /// -1 means no scroll position has been saved yet. ActivateAppointmentBook then works
            /// out an offset from the current hour.
            /// </summary>
            public int TimeUnitsOffset { get; set; } = -1;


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
        /// Immutable patient summary used by PatientsList; ToString gives the display name.
        /// </summary>
        private class Patient
        {
            public int Id { get; }

            public string Name { get; }

            public int Gender { get; }

            public DateTime DateOfBirth { get; }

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
        /// Controls the tab colours in PaintHeaderElement. Hot marks the tab under the pointer,
        /// Active marks the shown book, and Normal is every other tab.
        /// </summary>
        private enum AppointmentBookState
        {
            Normal,
            Hot,
            Active
        }

        /// <summary>
        /// Set by OnMouseMove when the pointer is inside patientBounds, and read by PaintPatient to
        /// pick the hover colours.
        /// </summary>
        private bool patientHot;

        /// <summary>
        /// Recomputed on every PaintPatient call. It stays empty until the chip is first painted,
        /// so hit tests against it fail until then.
        /// </summary>
        private Rectangle patientBounds;

        private CopyPasteMethod copyPasteMethod = CopyPasteMethod.None;

        /// <summary>
        /// Id of the appointment to paste. 0 means nothing is held, and
        /// pasteToolStripMenuItem_Click checks this before acting.
        /// </summary>
        private int copyPasteId;

        /// <summary>
        /// Book id used by the load, paste and new-appointment paths. It is 0 until a book is
        /// activated, and the Load handler first looks for a book with this id.
        /// </summary>
        private int appointmentBookId;

        /// <summary>
        /// Null until the first activation. CreateAppointmentBlock and the print and cancelled-list
        /// buttons return early while it is null.
        /// </summary>
        private AppointmentBook appointmentBook;

        private List<AppointmentBook> appointmentBooks;

        /// <summary>
        /// This initializer runs a TaskItem search before the constructor body, so building the
        /// form already queries task items.
        /// </summary>
        private PatientsList patientList = new PatientsList();

        private Font font = new Font("Segoe UI", 10f, FontStyle.Regular);

        /// <summary>
        /// First visible day. The navigation buttons move it, and SetSchedulerView stores the start
        /// it was given.
        /// </summary>
        private DateTime date = DateTime.Today;

        /// <summary>
        /// Number of visible days. SetSchedulerView shows date through date + days - 1.
        /// </summary>
        private int days = 7;

        /// <summary>
        /// Created once and reused for every edit, so values from the previous edit stay until they
        /// are overwritten.
        /// </summary>
        private DialogAppointment appointmentDialog;

        /// <summary>
        /// The appointment item last right-clicked. Every appointment context-menu action works on
        /// it.
        /// </summary>
        private CalendarItem selected;

        /// <summary>
        /// Patient shown in the header chip; 0 means none. It is also the default patient offered
        /// when creating an appointment.
        /// </summary>
        private int patientId;

        /// <summary>
        /// Start time of the last right-clicked time unit; paste uses it as the target date and
        /// start.
        /// </summary>
        private DateTime selectedDate;

        /// <summary>
        /// Length of the last right-clicked time unit, used by newAppointmentButton_Click.
        /// </summary>
        private TimeSpan selectedDuration;

        private DialogAppointmentCancel appointmentCancelDialog;

        private bool tasksUpdating;

        private DialogAppointmentTooltip appointmentTooltip = new DialogAppointmentTooltip();

        private string patientName = "";

        private TimeTooltipDialog timeTooltip = new TimeTooltipDialog();

        private Font patientNameFont;

        private List<TaskItem> latestTaskItems = new List<TaskItem>();

        private DialogDateSelection dialogDateSelected;

        private IContainer components;

        private Button todayButton;

        private Button previous7DaysButton;

        private Button previousDayButton;

        private Button next7DaysButton;

        private Button nextDayButton;

        private Button previous6MonthsButton;

        private Button next6MonthsButton;

        private Button nextMonthButton;

        private Button previousMonthButton;

        private ContextMenuStrip appointmentContextMenuStrip;

        private ToolStripMenuItem treatmentToolStripMenuItem;

        private ToolStripMenuItem smsToolStripMenuItem;

        private ToolStripMenuItem emailToolStripMenuItem;

        private ToolStripMenuItem editToolStripMenuItem;

        private ToolStripMenuItem deleteToolStripMenuItem;

        private ToolStripSeparator toolStripMenuItem3;

        private ToolStripMenuItem cutToolStripMenuItem;

        private ToolStripMenuItem copyToolStripMenuItem;

        private ToolStripMenuItem labelToolStripMenuItem;

        private ToolStripMenuItem pendingToolStripMenuItem;

        private ToolStripMenuItem arrivedToolStripMenuItem;

        private ToolStripMenuItem readyToolStripMenuItem;

        private ToolStripMenuItem cancelledToolStripMenuItem;

        private ContextMenuStrip schedulerContextMenuStrip;

        private ToolStripMenuItem newToolStripMenuItem;

        private ToolStripMenuItem pasteToolStripMenuItem;

        private Calendar calendar;

        private Button refreshButton;

        private ToolStripSeparator toolStripMenuItem7;

        private ToolStripMenuItem blockToolStripMenuItem;

        /// <summary>
        /// Tab index to activate on load when no book matches appointmentBookId. It is clamped to
        /// the list range.
        /// </summary>
        public int PreferredBookIndex { get; set; }

        /// <summary>
        /// Order matters here. Controls must exist before theming, and the book list must be loaded
        /// before the first paint because OnPaint loops over it without a null check. The renderer
        /// replaces the designer's renderer after InitializeComponent.
        /// </summary>
        public FirstAppointmentBookForm()
        {
            InitializeComponent();
            Dalritor.Theme.ThemeManager.Apply(this);
            // The header is painted by hand in OnPaint, and the mouse handlers call Invalidate on
            // every move, so double buffering avoids flicker. ResizeRedraw repaints the
            // right-aligned chip on resize.
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, value: true);
            LoadAppointmentBooks();
            calendar.Renderer = new CustomCalendarRenderer(calendar);
            // Runs only when the action gets exactly one argument that is a boxed int. Any other
            // argument shape is ignored without error.
            Plugin.RegisterAction("patient_activated", delegate (object[] args)
            {
                if (args.Length == 1 && args[0] is int patientId)
                {
                    ActivatePatient(patientId);
                }
            });
            // Rebuilds the tab list from the database and lays it out again when another part of
            // the program reports that books changed.
            Plugin.RegisterAction("appointment_books_changed", delegate
            {
                LoadAppointmentBooks();
            });
            UpdatePatientList();
            ModernizeAgenda();
            Dalritor.Theme.FitPolicy.AttachRestoreClamp(this);
        }

        /// <summary>
        /// Lays the calendar out to fill the form and hands the navigation buttons to AgendaLayout
        /// to build the toolbar. WinForms docks controls from the back of the z-order, so
        /// BringToFront leaves the filled calendar with only the space the docked siblings leave
        /// over.
        /// </summary>
        private void ModernizeAgenda()
        {
            calendar.Dock = DockStyle.Fill;
            AgendaLayout.BuildToolbar(this, calendar, previous6MonthsButton, previousMonthButton, previous7DaysButton, previousDayButton, todayButton, refreshButton, nextDayButton, next7DaysButton, nextMonthButton, next6MonthsButton);
            calendar.BringToFront();
            PerformLayout();
        }

        /// <summary>
        /// Replaces the list before querying, so a failed query leaves an empty tab strip instead
        /// of stale tabs. Exceptions are swallowed. Only rows with active = 1 and visible = 1 are
        /// read, sorted by name, so tab order follows the name.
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
                        using (MySqlDataReader mySqlDataReader = command.ExecuteReader())
                        {
                            while (mySqlDataReader.Read())
                            {
                                // user_id uses "as int?" so NULL becomes null, while the other
                                // columns are cast directly and throw if they are NULL.
                                AppointmentBook item = new AppointmentBook((int)mySqlDataReader["id"], mySqlDataReader["user_id"] as int?, (string)mySqlDataReader["name"], (int)mySqlDataReader["time_scale"]);
                                appointmentBooks.Add(item);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // Triggers OnLayout so the new tabs get bounds before they are painted.
            PerformLayout();
        }

        /// <summary>
        /// Keeps the LoadItems handler from throwing. If the query or a row conversion fails, the
        /// rows read before the failure are kept and the rest are missing.
        /// </summary>
        private void LoadAppointments(Calendar calendar, DateTime dateStart, DateTime dateEnd)
        {
            try
            {
                LoadAppointmentsCore(calendar, dateStart, dateEnd);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Start and end are built in SQL as the date plus minutes: start 540 with duration 30
        /// gives 09:00 to 09:30 on that date. The date filter includes both ends and leaves out
        /// status 4. The COALESCE fallbacks give rows without a category or patient an empty
        /// description, white colour, empty name, gender 1 and NOW() as date of birth.
        /// </summary>
        private void LoadAppointmentsCore(Calendar calendar, DateTime dateStart, DateTime dateEnd)
        {
            using (MySqlConnection connection = Database.Connection)
            {
                using (MySqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT appt.`id`, `patient_id`, appt.`user_id`, appt.`type`, appt.`appointment_category_id`, DATE_ADD(`date`, INTERVAL `start` MINUTE) AS `date_start`, DATE_ADD(`date`, INTERVAL (`start` + appt.duration) MINUTE) AS `date_end`, appt.`notes`, `status`, COALESCE(cat.`description`, '') AS `description`, COALESCE(cat.`color`, '#FFFFFF') AS `color`, COALESCE(pat.`display_name`, '') AS `patient`, COALESCE(pat.`gender`, 1) AS `gender`, COALESCE(pat.`date_of_birth`, NOW()) AS `date_of_birth` FROM `appointments` appt LEFT JOIN `appointment_categories` cat ON cat.`id` = appt.`appointment_category_id` LEFT JOIN `patients` pat ON pat.`id` = appt.`patient_id` WHERE `appointment_book_id` = ?appointmentBookId AND `date` >= ?dateStart AND `date` <= ?dateEnd AND `status` != 4";
                    command.Parameters.Add("?appointmentBookId", MySqlDbType.Int32).Value = appointmentBookId;
                    // Sent as MySqlDbType.Date, so only the date part of the calendar's range
                    // reaches the filter.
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
        /// Used by both the range load and the single-appointment reload. It always adds a new
        /// CalendarItem, so a caller reloading an id already on screen must remove the old item
        /// first, as PerformAppointmentCut does. Convert.ToInt32 accepts any integer width for
        /// gender, user, type and status, while id must be Int32.
        /// </summary>
        private void LoadAppointmentFromReader(Calendar calendar, MySqlDataReader reader)
        {
            CalendarItem calendarItem = new CalendarItem(calendar);
            Appointment appointment = new Appointment();
            appointment.Id = (int)reader["id"];
            appointment.PatientId = (reader["patient_id"] as int?);
            appointment.PatientName = (string)reader["patient"];
            appointment.PatientDateOfBirth = (DateTime)reader["date_of_birth"];
            appointment.PatientGender = Convert.ToInt32(reader["gender"]);
            appointment.UserId = Convert.ToInt32(reader["user_id"]);
            appointment.AppointmentCategoryId = (reader["appointment_category_id"] as int?);
            appointment.AppointmentCategory = (string)reader["description"];
            // FromHtml throws on a colour string it cannot parse. In the range load,
            // LoadAppointments catches that, and the row and every row after it are not shown.
            appointment.Color = ColorTranslator.FromHtml((string)reader["color"]);
            appointment.Type = (AppointmentType)Convert.ToInt32(reader["type"]);
            appointment.Status = (AppointmentStatus)Convert.ToInt32(reader["status"]);
            appointment.Notes = (string)reader["notes"];
            appointment.DateStart = (DateTime)reader["date_start"];
            appointment.DateEnd = (DateTime)reader["date_end"];
            SetCalendarItemData(calendarItem, appointment);
            calendar.Items.Add(calendarItem);
        }

        /// <summary>
        /// Only the left button acts. Clicking an inactive tab activates it, while clicking the tab
        /// already active does nothing. Clicking the chip while a patient is set shows the
        /// patient's details and opens the treatment view.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            AppointmentBook appointmentBook = AppointmentBookHitTest(e.Location);
            // Other tabs are reset first so that only the clicked tab can end up Active or Hot
            // after activation.
            if (appointmentBook != null && appointmentBook != this.appointmentBook)
            {
                foreach (AppointmentBook item in appointmentBooks)
                {
                    if (item != appointmentBook)
                    {
                        item.State = AppointmentBookState.Normal;
                    }
                }
                ActivateAppointmentBook(appointmentBook);
            }
            // patientBounds comes from the last paint, so the chip must have been drawn for this
            // test to succeed.
            if (patientId > 0 && patientBounds.Contains(e.Location))
            {
                ShowDetails(patientId);
                Program.DisplayTreatment(patientId);
            }
            Invalidate();
        }

        /// <summary>
        /// Resets every tab that is not Active and not under the pointer, then marks the hovered
        /// inactive tab Hot. The Active tab never turns Hot. The whole form is invalidated on every
        /// move.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            AppointmentBook appointmentBook = AppointmentBookHitTest(e.Location);
            foreach (AppointmentBook item in appointmentBooks)
            {
                if (item != appointmentBook && item.State != AppointmentBookState.Active)
                {
                    item.State = AppointmentBookState.Normal;
                }
            }
            if (appointmentBook != null && appointmentBook.State != AppointmentBookState.Active)
            {
                appointmentBook.State = AppointmentBookState.Hot;
            }
            patientHot = patientBounds.Contains(e.Location);
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // flag is set for every non-active tab, even one already Normal, so leaving the form
            // repaints whenever any tab is inactive.
            bool flag = false;
            foreach (AppointmentBook item in appointmentBooks)
            {
                if (item.State != AppointmentBookState.Active)
                {
                    item.State = AppointmentBookState.Normal;
                    flag = true;
                }
            }
            if (flag)
            {
                Invalidate();
            }
        }

        /// <summary>
        /// Lays tabs out left to right from x = 20, each 30 px high at y = 5 and as wide as its
        /// name plus 30. Names measuring 70 and 90 px give (20,5,100,30) and (120,5,120,30). The
        /// null check covers layout passes raised before the book list exists.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            if (appointmentBooks == null)
            {
                base.OnLayout(levent);
                return;
            }
            int num = 20;
            using (Graphics graphics = CreateGraphics())
            {
                foreach (AppointmentBook appointmentBook in appointmentBooks)
                {
                    int num2 = (int)graphics.MeasureString(appointmentBook.Name, Font).Width + 30;
                    appointmentBook.Bounds = new Rectangle(num, 5, num2, 30);
                    num += num2;
                }
            }
            base.OnLayout(levent);
        }

        /// <summary>
        /// Draws the 35 px header band, the tabs, the chip, and then a 2 px white line at y = 35
        /// that separates the header from the content below.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            using (SolidBrush solidBrush = new SolidBrush(Dalritor.Theme.ThemeManager.Petrol))
            {
                e.Graphics.FillRectangle(solidBrush, new Rectangle(0, 0, base.ClientSize.Width, 35));
            }
            foreach (AppointmentBook appointmentBook in appointmentBooks)
            {
                PaintHeaderElement(e.Graphics, appointmentBook);
            }
            PaintPatient(e.Graphics);
            e.Graphics.FillRectangle(Brushes.White, new Rectangle(0, 35, base.ClientSize.Width, 2));
        }

        private void calendar_ItemDeleting(object sender, CalendarItemCancelEventArgs e)
        {
            // Cancelling keeps the calendar from removing the item when permission is missing or
            // the user declines.
            if (!TryDeleteItem(e.Item))
            {
                e.Cancel = true;
            }
        }

        private void calendar_ItemDoubleClick(object sender, CalendarItemEventArgs e)
        {
            // Only patient appointments open a treatment view; blocks and items without a patient
            // are ignored.
            if (e.Item != null && e.Item.Tag is Appointment appointment && appointment.PatientId.HasValue)
            {
                Program.DisplayTreatment(appointment.PatientId.Value);
            }
        }

        private void calendar_ItemSelected(object sender, CalendarItemEventArgs e)
        {
            ShowDetails(e.Item);
        }

        /// <summary>
        /// Loads from the database for the calendar and date range given by the event.
        /// </summary>
        private void calendar_LoadItems(object sender, CalendarLoadEventArgs e)
        {
            LoadAppointments(e.Calendar, e.DateStart, e.DateEnd);
        }

        /// <summary>
        /// Builds the exact start from the unit's day plus its hours and minutes, so a 10:20 unit
        /// gives that day at 10:20. The duration is kept for newAppointmentButton_Click.
        /// </summary>
        private void ShowContextMenuForTime(DateTime date, int hours, int minutes, TimeSpan duration)
        {
            selectedDate = date.Date.AddHours(hours).AddMinutes(minutes);
            selectedDuration = duration;
            schedulerContextMenuStrip.Show(Cursor.Position);
        }

        /// <summary>
        /// On a right-click, an item tagged with an Appointment becomes selected and gets the
        /// appointment menu. A time unit gets the scheduler menu instead. Any other element gets no
        /// menu.
        /// </summary>
        private void calendar_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ICalendarSelectableElement calendarSelectableElement = calendar.HitTest(e.Location);
                if (calendarSelectableElement is CalendarItem calendarItem)
                {
                    if (calendarItem.Tag is Appointment appointment)
                    {
                        selected = calendarItem;
                        ShowContextMenuForAppointment(appointment);
                    }
                }
                if (calendarSelectableElement is CalendarTimeScaleUnit calendarTimeScaleUnit)
                {
                    ShowContextMenuForTime(calendarTimeScaleUnit.Date, calendarTimeScaleUnit.Hours, calendarTimeScaleUnit.Minutes, calendarTimeScaleUnit.Duration);
                }
            }
        }

        private void previous6MonthsButton_Click(object sender, EventArgs e)
        {
            // The navigation buttons move the start of the range and keep the number of days
            // shown.
            SetSchedulerView(date.AddMonths(-6), days);
        }

        private void previousMonthButton_Click(object sender, EventArgs e)
        {
            SetSchedulerView(date.AddMonths(-1), days);
        }

        private void previous7DaysButton_Click(object sender, EventArgs e)
        {
            SetSchedulerView(date.AddDays(-7.0), days);
        }

        private void previousDayButton_Click(object sender, EventArgs e)
        {
            SetSchedulerView(date.AddDays(-1.0), days);
        }

        private void todayButton_Click(object sender, EventArgs e)
        {
            // Starts the range three days before today, so with seven days shown today is the
            // fourth column.
            SetSchedulerView(DateTime.Today.AddDays(-3.0), days);
        }

        private void nextDayButton_Click(object sender, EventArgs e)
        {
            SetSchedulerView(date.AddDays(1.0), days);
        }

        private void next7DaysButton_Click(object sender, EventArgs e)
        {
            SetSchedulerView(date.AddDays(7.0), days);
        }

        private void nextMonthButton_Click(object sender, EventArgs e)
        {
            SetSchedulerView(date.AddMonths(1), days);
        }

        private void next6MonthsButton_Click(object sender, EventArgs e)
        {
            SetSchedulerView(date.AddMonths(6), days);
        }

        private void treatmentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The treatment, SMS and e-mail items need a selected appointment with a patient;
            // otherwise they do nothing.
            if (selected != null && selected.Tag is Appointment appointment && appointment.PatientId.HasValue)
            {
                Program.DisplayTreatment(appointment.PatientId.Value);
            }
        }

        private void smsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (selected != null && selected.Tag is Appointment appointment && appointment.PatientId.HasValue)
            {
                SendSms(appointment.PatientId.Value);
            }
        }

        private void emailToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (selected != null && selected.Tag is Appointment appointment && appointment.PatientId.HasValue)
            {
                SendEmail(appointment.PatientId.Value);
            }
        }

        /// <summary>
        /// Looks up the patient's mobile number and returns without any message when the column is
        /// NULL or no row exists.
        /// </summary>
        private void SendSms(int patientId)
        {
            using (MySqlConnection connection = Database.Connection)
            {
                using (MySqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT `mobile_number` FROM `patients` WHERE `id` = ?patientId";
                    command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
                    object obj = command.ExecuteScalar();
                    if (obj == null || obj == DBNull.Value)
                    {
                        return;
                    }
                    using (DialogSms dialogSms = new DialogSms())
                    {
                        dialogSms.Number = (string)obj;
                        // Blank messages are neither sent nor logged. The communication row is
                        // written after Sms.Send returned true, so a failed send leaves no row.
                        if (dialogSms.ShowDialog(this) == DialogResult.OK && !string.IsNullOrWhiteSpace(dialogSms.Message))
                        {
                            if (Sms.Send(dialogSms.Number, dialogSms.Message))
                                CreateCommunicationForPatient(patientId, "sms", dialogSms.Message, dialogSms.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the e-mail form modally for the patient and disposes it afterwards.
        /// </summary>
        private void SendEmail(int patientId)
        {
            using (FormEmail formEmail = new FormEmail())
            {
                formEmail.PatientId = patientId;
                formEmail.ShowDialog(this);
            }
        }

        /// <summary>
        /// Writes the row first and then mirrors the values into the Appointment. The TimeSpan
        /// start is stored as whole minutes, so 09:45 becomes 585. The category and patient helpers
        /// compare the new ids with the object's old ones before replacing them. The item text and
        /// style are then rebuilt, and the mail notification runs last. Status is left unchanged.
        /// </summary>
        private void UpdateAppointment(CalendarItem item, Appointment appointment, int appointmentCategoryId, int userId, int patientId, DateTime date, TimeSpan start, int duration, string notes)
        {
            using (MySqlConnection connection = Database.Connection)
            {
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
                    SetAppointmentCategory(appointment, appointmentCategoryId);
                    SetAppointmentPatient(appointment, patientId);
                    SetCalendarItemData(item, appointment, invalidate: true);
                    MailNotifications.AppointmentCreatedOrChanged(patientId, appointment.Id, userId);
                }
            }
        }

        /// <summary>
        /// Skips the lookup when the id is unchanged; the nullable comparison is equal only when
        /// PatientId has a value equal to patientId, so a null PatientId always triggers it. If no
        /// patient row exists, name, birth date and gender keep their old values while the id still
        /// changes.
        /// </summary>
        private void SetAppointmentPatient(Appointment appointment, int patientId)
        {
            int? patientId2 = appointment.PatientId;
            int valueOrDefault = patientId;
            if (!(patientId2.GetValueOrDefault() == valueOrDefault & patientId2.HasValue))
            {
                using (MySqlConnection connection = Database.Connection)
                {
                    using (MySqlCommand command = connection.CreateCommand())
                    {
                        command.CommandText = "SELECT `display_name`, `date_of_birth`, `gender` FROM `patients` WHERE `id` = ?patientId";
                        command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
                        using (MySqlDataReader mySqlDataReader = command.ExecuteReader())
                        {
                            if (mySqlDataReader.Read())
                            {
                                appointment.PatientName = (string)mySqlDataReader["display_name"];
                                appointment.PatientDateOfBirth = (DateTime)mySqlDataReader["date_of_birth"];
                                appointment.PatientGender = (int)mySqlDataReader["gender"];
                            }
                        }
                    }
                }
                appointment.PatientId = patientId;
            }
        }

        /// <summary>
        /// Same pattern as SetAppointmentPatient: the lookup runs only when the category id differs
        /// or was null. A missing category row leaves the old description and colour with the new
        /// id.
        /// </summary>
        private void SetAppointmentCategory(Appointment appointment, int appointmentCategoryId)
        {
            int? appointmentCategoryId2 = appointment.AppointmentCategoryId;
            int valueOrDefault = appointmentCategoryId;
            if (!(appointmentCategoryId2.GetValueOrDefault() == valueOrDefault & appointmentCategoryId2.HasValue))
            {
                using (MySqlConnection connection = Database.Connection)
                {
                    using (MySqlCommand command = connection.CreateCommand())
                    {
                        command.CommandText = "SELECT `description`, `color` FROM `appointment_categories` WHERE `id` = ?appointmentCategoryId";
                        command.Parameters.Add("?appointmentCategoryId", MySqlDbType.Int32).Value = appointmentCategoryId;
                        using (MySqlDataReader mySqlDataReader = command.ExecuteReader())
                        {
                            if (mySqlDataReader.Read())
                            {
                                appointment.AppointmentCategory = (string)mySqlDataReader["description"];
                                appointment.Color = ColorTranslator.FromHtml((string)mySqlDataReader["color"]);
                            }
                        }
                    }
                }
                appointment.AppointmentCategoryId = appointmentCategoryId;
            }
        }

        /// <summary>
        /// Blocks show only their notes; other appointments show "name (birth date)" with the notes
        /// on a second line. The load path passes invalidate = false, while the edit paths pass
        /// true so the changed item is redrawn.
        /// </summary>
        private void SetCalendarItemData(CalendarItem item, Appointment appointment, bool invalidate = false)
        {
            item.StartDate = appointment.DateStart;
            item.EndDate = appointment.DateEnd;
            item.Tag = appointment;
            if (appointment.Type == AppointmentType.Block)
            {
                item.Subject = appointment.Notes;
            }
            else
            {
                item.Subject = appointment.PatientName;
                item.Subject = item.Subject + " (" + appointment.PatientDateOfBirth.ToShortDateString() + ")";
                item.Subject = item.Subject + "\n" + appointment.Notes;
            }
            SetCalendarItemStyle(item, appointment, invalidate);
        }

        /// <summary>
        /// Blocks get a grey hatch regardless of status. Other appointments start from the category
        /// colour, which Ready and Cancelled replace with light grey and a status glyph.
        /// InWaitingRoom adds a dot and reloads the tooltip if it is showing this appointment. Open
        /// and any other value clear the image and pattern colour.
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
                switch (appointment.Status)
                {
                    case AppointmentStatus.Ready:
                        item.Image = AgendaCalendarTheme.RenderStatusGlyph("✓", Dalritor.Theme.ThemeManager.Petrol);
                        item.ImageAlign = ItemImageAligns.Right;
                        item.BackColor = Color.LightGray;
                        break;
                    case AppointmentStatus.Cancelled:
                        item.Image = AgendaCalendarTheme.RenderStatusGlyph("✕", Dalritor.Theme.ThemeManager.Ember);
                        item.ImageAlign = ItemImageAligns.Right;
                        item.BackColor = Color.LightGray;
                        item.Pattern = HatchStyle.DiagonalCross;
                        item.PatternColor = Color.Gray;
                        break;
                    case AppointmentStatus.InWaitingRoom:
                        item.Image = AgendaCalendarTheme.RenderStatusGlyph("●", Dalritor.Theme.ThemeManager.Petrol);
                        item.ImageAlign = ItemImageAligns.Right;
                        if (appointmentTooltip != null && appointmentTooltip.AppointmentId == appointment.Id)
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
            if (invalidate)
            {
                calendar.Invalidate(item);
            }
        }

        private void editToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Does nothing without a selected appointment.
            if (selected == null || !(selected.Tag is Appointment appointment))
            {
                return;
            }
            if (appointment.Type == AppointmentType.Patient)
            {
                if (appointmentDialog == null)
                {
                    appointmentDialog = new DialogAppointment();
                }
                // An appointment without a patient or category opens no dialog, because the dialog
                // needs both values.
                if (!appointment.PatientId.HasValue || !appointment.AppointmentCategoryId.HasValue)
                {
                    return;
                }
                appointmentDialog.PatientId = appointment.PatientId.Value;
                appointmentDialog.Date = appointment.DateStart.Date;
                // Seconds are dropped; the dialog works in whole minutes.
                appointmentDialog.Time = new TimeSpan(appointment.DateStart.Hour, appointment.DateStart.Minute, 0);
                appointmentDialog.AppointmentCategoryId = appointment.AppointmentCategoryId.Value;
                // Minutes between start and end: an appointment from 09:00 to 09:45 gives 45.
                appointmentDialog.Duration = (int)(appointment.DateEnd - appointment.DateStart).TotalMinutes;
                appointmentDialog.UserId = appointment.UserId;
                appointmentDialog.Notes = appointment.Notes;
                if (appointmentDialog.ShowDialog(this) == DialogResult.OK)
                {
                    UpdateAppointment(selected, appointment, appointmentDialog.AppointmentCategoryId, appointmentDialog.UserId, appointmentDialog.PatientId, appointmentDialog.Date, appointmentDialog.Time, appointmentDialog.Duration, appointmentDialog.Notes);
                    appointmentTooltip.Clear();
                    // Start and end may have moved, so items are laid out again before the
                    // repaint.
                    calendar.Renderer.PerformItemsLayout();
                    calendar.Invalidate();
                }
            }
            if (appointment.Type != AppointmentType.Block)
            {
                return;
            }
            // Blocks are edited in their own dialog, with the start given as minutes after
            // midnight: 14:15 becomes 855. The online-bookable flag is read and written through
            // OnlineBookingAgenda under the appointment id.
            using (DialogAppointmentBlock dialogAppointmentBlock = new DialogAppointmentBlock())
            {
                dialogAppointmentBlock.Date = appointment.DateStart;
                dialogAppointmentBlock.Start = (int)new TimeSpan(appointment.DateStart.Hour, appointment.DateStart.Minute, 0).TotalMinutes;
                dialogAppointmentBlock.Duration = (int)(appointment.DateEnd - appointment.DateStart).TotalMinutes;
                dialogAppointmentBlock.Remarks = appointment.Notes;
                dialogAppointmentBlock.OnlineBookable = Dalritor.OnlineBooking.OnlineBookingAgenda.TryGetOnlineBookable(appointment.Id);
                if (dialogAppointmentBlock.ShowDialog(this) == DialogResult.OK)
                {
                    UpdateAppointmentBlock(selected, appointment, dialogAppointmentBlock.Date, dialogAppointmentBlock.Start, dialogAppointmentBlock.Duration, dialogAppointmentBlock.Remarks);
                    Dalritor.OnlineBooking.OnlineBookingAgenda.TrySetOnlineBookable(appointment.Id, dialogAppointmentBlock.OnlineBookable);
                    appointmentTooltip.Clear();
                    calendar.Renderer.PerformItemsLayout();
                    calendar.Invalidate();
                }
            }
        }

        /// <summary>
        /// Changes only date, start, duration and notes, then rebuilds the Appointment's times from
        /// the date plus the minutes: start 855 with duration 60 gives 14:15 to 15:15.
        /// </summary>
        private void UpdateAppointmentBlock(CalendarItem item, Appointment appointment, DateTime date, int start, int duration, string remarks)
        {
            using (MySqlConnection connection = Database.Connection)
            {
                using (MySqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = "UPDATE `appointments` SET `date` = ?date, `start` = ?start, `duration` = ?duration, `notes` = ?notes WHERE `id` = ?appointmentId";
                    command.Parameters.Add("?date", MySqlDbType.Date).Value = date;
                    command.Parameters.Add("?start", MySqlDbType.Int32).Value = start;
                    command.Parameters.Add("?duration", MySqlDbType.Int32).Value = duration;
                    command.Parameters.Add("?notes", MySqlDbType.Text).Value = remarks;
                    command.Parameters.Add("?appointmentId", MySqlDbType.Int32).Value = appointment.Id;
                    command.ExecuteNonQuery();
                    appointment.DateStart = date.AddMinutes(start);
                    appointment.DateEnd = appointment.DateStart.AddMinutes(duration);
                    appointment.Notes = remarks;
                    SetCalendarItemData(item, appointment, invalidate: true);
                }
            }
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The selection is cleared only when the delete went through.
            if (TryDeleteItem(selected))
            {
                selected = null;
            }
        }

        /// <summary>
        /// Cut and copy only remember the id; the row is untouched until paste. The id stays after
        /// pasting, so one copy can be pasted many times and a cut row can be moved again.
        /// </summary>
        private void cutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (selected != null && selected.Tag is Appointment appointment)
            {
                copyPasteMethod = CopyPasteMethod.Cut;
                copyPasteId = appointment.Id;
                pasteToolStripMenuItem.Enabled = true;
            }
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (selected != null && selected.Tag is Appointment appointment)
            {
                copyPasteMethod = CopyPasteMethod.Copy;
                copyPasteId = appointment.Id;
                pasteToolStripMenuItem.Enabled = true;
            }
        }

        private void labelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (selected != null && selected.Tag is Appointment appointment)
            {
                Printer.PrintAppointmentLabel(appointment.Id);
            }
        }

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
            // Paste is offered only while a cut or copy is pending.
            pasteToolStripMenuItem.Enabled = copyPasteMethod != CopyPasteMethod.None;
        }

        /// <summary>
        /// Covers the start unit's time through the end of the end unit: at a 10-minute scale,
        /// units 09:00 to 09:20 give 09:00 plus 30 minutes. Using &lt;= lets a single unit open the
        /// dialog.
        /// </summary>
        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (calendar.SelectedElementStart != null && calendar.SelectedElementStart is CalendarTimeScaleUnit calendarTimeScaleUnit && calendar.SelectedElementEnd != null && calendar.SelectedElementEnd is CalendarTimeScaleUnit calendarTimeScaleUnit2 && calendar.SelectedElementStart.Date <= calendar.SelectedElementEnd.Date)
            {
                OpenCreateAppointment(calendarTimeScaleUnit.Date, calendarTimeScaleUnit2.Date.Add(calendarTimeScaleUnit2.Duration) - calendarTimeScaleUnit.Date);
            }
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (copyPasteId == 0 || copyPasteMethod == CopyPasteMethod.None)
            {
                return;
            }
            switch (copyPasteMethod)
            {
                case CopyPasteMethod.Copy:
                    PerformAppointmentCopy(copyPasteId);
                    break;
                case CopyPasteMethod.Cut:
                    PerformAppointmentCut(copyPasteId);
                    break;
            }
        }

        /// <summary>
        /// INSERT ... SELECT copies category, patient, user, type, duration and notes into the
        /// active book. Date and start come from selectedDate, and status is reset to 0 (Open).
        /// selectedDate at 13:30 gives start 810. The new row is loaded onto the calendar only when
        /// a positive insert id comes back.
        /// </summary>
        private void PerformAppointmentCopy(int appointmentId)
        {
            using (MySqlConnection connection = Database.Connection)
            {
                using (MySqlCommand command = connection.CreateCommand())
                {
                    int num = (int)new TimeSpan(selectedDate.Hour, selectedDate.Minute, 0).TotalMinutes;
                    command.CommandText = "INSERT INTO `appointments` (`appointment_book_id`, `appointment_category_id`, `patient_id`, `user_id`, `type`, `date`, `start`, `duration`, `notes`, `status`) (SELECT ?appointmentBookId, `appointment_category_id`, `patient_id`, `user_id`, `type`, ?date, ?start, `duration`, `notes`, 0 FROM `appointments` WHERE `id` = ?appointmentId)";
                    command.Parameters.Add("?appointmentBookId", MySqlDbType.Int32).Value = appointmentBookId;
                    command.Parameters.Add("?appointmentId", MySqlDbType.Int32).Value = appointmentId;
                    command.Parameters.Add("?date", MySqlDbType.Date).Value = selectedDate;
                    command.Parameters.Add("?start", MySqlDbType.Int32).Value = num;
                    command.ExecuteNonQuery();
                    int num2 = Convert.ToInt32(command.LastInsertedId);
                    if (num2 > 0)
                    {
                        LoadAppointment(num2);
                    }
                }
            }
        }

        /// <summary>
        /// Moves the row to the active book and the pasted date and start, keeping its duration.
        /// Any item with that id is then removed from the calendar and the row is reloaded, so the
        /// item shows up once at its new place instead of being duplicated.
        /// </summary>
        private void PerformAppointmentCut(int appointmentId)
        {
            using (MySqlConnection connection = Database.Connection)
            {
                using (MySqlCommand command = connection.CreateCommand())
                {
                    int num = (int)new TimeSpan(selectedDate.Hour, selectedDate.Minute, 0).TotalMinutes;
                    command.CommandText = "UPDATE `appointments` SET `appointment_book_id` = ?appointmentBookId, `date` = ?date, `start` = ?start WHERE `id` = ?appointmentId";
                    command.Parameters.Add("?appointmentBookId", MySqlDbType.Int32).Value = appointmentBookId;
                    command.Parameters.Add("?appointmentId", MySqlDbType.Int32).Value = appointmentId;
                    command.Parameters.Add("?date", MySqlDbType.Date).Value = selectedDate;
                    command.Parameters.Add("?start", MySqlDbType.Int32).Value = num;
                    command.ExecuteNonQuery();
                }
            }
            CalendarItem calendarItem = null;
            foreach (CalendarItem item in calendar.Items)
            {
                if (item.Tag is Appointment appointment && appointment.Id == appointmentId)
                {
                    calendarItem = item;
                    break;
                }
            }
            if (calendarItem != null)
            {
                calendar.Items.Remove(calendarItem);
            }
            LoadAppointment(appointmentId);
        }

        private void newPatientButton_Click(object sender, EventArgs e)
        {
            // Opens the new-patient dialog modally; its result is not used here.
            using (DialogPatientNew dialogPatientNew = new DialogPatientNew())
            {
                dialogPatientNew.ShowDialog(this);
            }
        }

        private void newAppointmentButton_Click(object sender, EventArgs e)
        {
            // Uses the time and length of the last right-clicked time unit.
            OpenCreateAppointment(selectedDate, selectedDuration);
        }

        /// <summary>
        /// Looks for a reservation in the same book for the appointment's patient and reads only
        /// the first match. The user is asked whether to remove it, and only Yes deletes it; No and
        /// Cancel keep it. num stays 0 when nothing matches, so no question is asked.
        /// </summary>
        private void CheckReservations(int appointmentId)
        {
            using (MySqlConnection connection = Database.Connection)
            {
                int num = 0;
                string text = "";
                using (MySqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT ar.`id`, a.`patient_id`, p.`display_name` FROM `appointments` a JOIN `appointment_reservations` ar ON ar.`appointment_book_id` = a.`appointment_book_id` AND ar.`patient_id` = a.`patient_id` LEFT JOIN `patients` p ON p.`id` = a.`patient_id` WHERE a.`id` = ?appointmentId";
                    command.Parameters.Add("?appointmentId", MySqlDbType.Int32).Value = appointmentId;
                    using (MySqlDataReader mySqlDataReader = command.ExecuteReader())
                    {
                        if (mySqlDataReader.Read())
                        {
                            num = (int)mySqlDataReader["id"];
                            _ = (int)mySqlDataReader["patient_id"];
                            text = (string)mySqlDataReader["display_name"];
                        }
                    }
                }
                if (num > 0 && MessageBox.Show(string.Format(Resources.lang_confirm_remove_appointment_reservation, text), Strings.appointment_book, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    using (MySqlCommand command2 = connection.CreateCommand())
                    {
                        command2.CommandText = "DELETE FROM `appointment_reservations` WHERE `id` = ?id";
                        command2.Parameters.Add("?id", MySqlDbType.Int32).Value = num;
                        command2.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// Owner-draw for a patient list row. Gender 1 draws the male icon and any other value the
        /// female icon. The name starts at x + 20, and the birth date follows at x + 24 + name
        /// width in a dimmer brush, unless the row is selected.
        /// </summary>
        private void DrawPatientListItem(DrawItemEventArgs e, string patient, int gender, DateTime dateOfBirth)
        {
            SizeF sizeF = e.Graphics.MeasureString(patient, Font);
            Brush brush = ((e.State & DrawItemState.Selected) == DrawItemState.Selected) ? SystemBrushes.HighlightText : SystemBrushes.ControlText;
            Brush brush2 = ((e.State & DrawItemState.Selected) == DrawItemState.Selected) ? SystemBrushes.HighlightText : SystemBrushes.ControlDark;
            e.DrawBackground();
            e.Graphics.DrawImage((gender == 1) ? Resources.gender_male : Resources.gender_female, new Point(e.Bounds.X + 2, e.Bounds.Y + 4));
            e.Graphics.DrawString(patient, Font, brush, new PointF(e.Bounds.X + 20, e.Bounds.Y + 4));
            e.Graphics.DrawString(dateOfBirth.ToShortDateString(), Font, brush2, new Point(e.Bounds.X + 24 + (int)sizeF.Width, e.Bounds.Y + 4));
        }

        private void emailLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Acts only with a patient set and a link label whose text is not empty, so an empty
            // address or number shows no dialog.
            if (patientId > 0 && sender is LinkLabel linkLabel && !string.IsNullOrEmpty(linkLabel.Text))
            {
                SendEmail(patientId);
            }
        }

        private void phoneMobileLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (patientId > 0 && sender is LinkLabel linkLabel && !string.IsNullOrEmpty(linkLabel.Text))
            {
                SendSms(patientId);
            }
        }

        /// <summary>
        /// Reloads one appointment by id with the same columns as the range query but no status
        /// filter. It adds a new item, so callers use it only for ids not already shown.
        /// </summary>
        private void LoadAppointment(int appointmentId)
        {
            using (MySqlConnection connection = Database.Connection)
            {
                using (MySqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT appt.`id`, `patient_id`, appt.`user_id`, appt.`type`, appt.`appointment_category_id`, DATE_ADD(`date`, INTERVAL `start` MINUTE) AS `date_start`, DATE_ADD(`date`, INTERVAL (`start` + appt.duration) MINUTE) AS `date_end`, appt.`notes`, `status`, COALESCE(cat.`description`, '') AS `description`, COALESCE(cat.`color`, '#FFFFFF') AS `color`, COALESCE(pat.`display_name`, '') AS `patient`, COALESCE(pat.`gender`, 1) AS `gender`, COALESCE(pat.`date_of_birth`, NOW()) AS `date_of_birth` FROM `appointments` appt LEFT JOIN `appointment_categories` cat ON cat.`id` = appt.`appointment_category_id` LEFT JOIN `patients` pat ON pat.`id` = appt.`patient_id` WHERE appt.`id` = ?appointmentId";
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
        /// The description is cut to its first 255 characters while content keeps the full text, so
        /// a 300-character SMS keeps 255 characters in description. The row is stamped with the
        /// current user, an empty meta and NOW().
        /// </summary>
        private void CreateCommunicationForPatient(int patientId, string type, string description, string content)
        {
            description = ((description.Length > 255) ? description.Substring(0, 255) : description);
            using (MySqlConnection connection = Database.Connection)
            {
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
        /// The permission check comes first and returns false with a message when it fails. The
        /// confirmation defaults to No (Button2). Deleting sets status to 4 instead of removing the
        /// row. A null item, or one without an Appointment tag, returns true without asking.
        /// </summary>
        private bool TryDeleteItem(CalendarItem item)
        {
            if (!Security.HasPermission("appointments.delete"))
            {
                MessageBox.Show(Strings.insufficient_permissions, Strings.appointment_book, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            if (item != null && item.Tag is Appointment appointment)
            {
                if (MessageBox.Show((appointment.Type == AppointmentType.Block) ? Strings.appointment_confirm_delete_block : Strings.appointment_confirm_delete, Strings.appointment_book, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                {
                    return false;
                }
                using (MySqlConnection connection = Database.Connection)
                {
                    using (MySqlCommand command = connection.CreateCommand())
                    {
                        command.CommandText = "UPDATE `appointments` SET `status` = 4 WHERE `id` = ?appointmentId";
                        command.Parameters.Add("?appointmentId", MySqlDbType.Int32).Value = appointment.Id;
                        command.ExecuteNonQuery();
                    }
                }
                calendar.Items.Remove(selected);
                selected = null;
            }
            return true;
        }

        private void ClearDetails()
        {
        }

        /// <summary>
        /// Sets the chip's patient id at once, then reads the patient row and the sum of
        /// total_price for the current calendar year over rows with free = 0, history = 0 and
        /// status = 2. SUM over no rows gives DBNull. The method is async void, so callers do not
        /// wait for it, and it resumes on the UI thread after the await.
        /// </summary>
        private async void ShowDetails(int patientId)
        {
            using (MySqlConnection connection = Database.Connection)
            {
                this.patientId = patientId;
                using (MySqlCommand command2 = connection.CreateCommand())
                {
                    command2.CommandText = "SELECT `display_name`, `date_of_birth`, `email`, `phone_number`, `mobile_number`, `gender` FROM `patients` WHERE `id` = ?patientId";
                    command2.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
                    using (MySqlDataReader mySqlDataReader = command2.ExecuteReader())
                    {
                        mySqlDataReader.Read();
                    }
                }
                // Year bounds come from DateHelper for the current date.
                DateTime money = DateHelper.FirstDayOfYear(DateTime.Now);
                DateTime debt = DateHelper.LastaDayOfYear(DateTime.Now);
                using (MySqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = "\r\n                        SELECT SUM(`total_price`)\r\n                        FROM `patient_procedures`\r\n                        WHERE `patient_id` = ?patientId AND `free` = 0 AND `history` = 0\r\n                            AND date_added >= ?fromDate AND date_added <= ?toDate AND `status` = 2\r\n                    ";
                    command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
                    command.Parameters.Add("?fromDate", MySqlDbType.DateTime).Value = money;
                    command.Parameters.Add("?toDate", MySqlDbType.DateTime).Value = debt;
                    object obj = await command.ExecuteScalarAsync();
                    if (obj != DBNull.Value)
                    {
                        Convert.ToDecimal(obj);
                    }
                }
            }
        }

        /// <summary>
        /// Clears details, then shows the patient only for appointments that have one.
        /// </summary>
        private void ShowDetails(CalendarItem calendarItem)
        {
            ClearDetails();
            if (calendarItem.Tag is Appointment appointment && appointment.PatientId.HasValue)
            {
                ShowDetails(appointment.PatientId.Value);
            }
        }

        /// <summary>
        /// Saves and restores the smoothing mode so the rest of the paint keeps its settings. State
        /// picks the fill and text colours: Normal draws white text on the dark fill, while Hot and
        /// Active switch both. The name is centred in Bounds with the same Font that OnLayout
        /// measured, so it fits the tab width.
        /// </summary>
        private void PaintHeaderElement(Graphics graphics, AppointmentBook element)
        {
            Color white = Color.White;
            GraphicsPath roundedRectangle = Renderer.GetRoundedRectangle(element.Bounds);
            SmoothingMode smoothingMode = graphics.SmoothingMode;
            graphics.SmoothingMode = SmoothingMode.HighQuality;
            Brush brush = Brushes.White;
            switch (element.State)
            {
                case AppointmentBookState.Normal:
                    brush = new SolidBrush(Dalritor.Theme.ThemeManager.PetrolDark);
                    break;
                case AppointmentBookState.Hot:
                    brush = new SolidBrush(Dalritor.Theme.ThemeManager.Petrol);
                    white = Color.FromArgb(5, 13, 26);
                    break;
                case AppointmentBookState.Active:
                    brush = new SolidBrush(Dalritor.Theme.ThemeManager.PaperHigh);
                    white = Dalritor.Theme.ThemeManager.Ink;
                    break;
            }
            graphics.FillPath(brush, roundedRectangle);
            using (SolidBrush brush2 = new SolidBrush(white))
            {
                using (StringFormat stringFormat = new StringFormat())
                {
                    stringFormat.Alignment = StringAlignment.Center;
                    stringFormat.LineAlignment = StringAlignment.Center;
                    graphics.DrawString(element.Name, Font, brush2, element.Bounds, stringFormat);
                }
            }
            graphics.SmoothingMode = smoothingMode;
        }

        private void PaintPatient(Graphics graphics)
        {
            // The chip is hidden, and patientBounds is not updated, when no patient is set or the
            // name is blank.
            if (patientId == 0 || string.IsNullOrWhiteSpace(patientName))
            {
                return;
            }
            SmoothingMode smoothingMode = graphics.SmoothingMode;
            graphics.SmoothingMode = SmoothingMode.HighQuality;
            string text = Strings.selected_patient + ": " + patientName;
            SizeF sizeF = graphics.MeasureString(text, font);
            // Right-aligned with a 10 px margin. With a client width of 1086 and text 200 px wide,
            // x = 856 and width = 220, so the chip ends at 1076.
            patientBounds = new Rectangle(base.ClientSize.Width - (int)sizeF.Width - 30, 5, (int)sizeF.Width + 20, 30);
            SolidBrush brush = new SolidBrush(Dalritor.Theme.ThemeManager.PetrolDark);
            Color textColor = Color.White;
            if (patientHot)
            {
                brush = new SolidBrush(Dalritor.Theme.ThemeManager.Petrol);
                textColor = Color.FromArgb(5, 13, 26);
            }
            graphics.FillPath(brush, Renderer.GetRoundedRectangle(patientBounds));
            TextRenderer.DrawText(graphics, text, font, patientBounds, textColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            graphics.SmoothingMode = smoothingMode;
        }

        /// <summary>
        /// The end date includes the last day: a start with days = 7 shows that day through six
        /// days later. The start is stored after the view is set.
        /// </summary>
        private void SetSchedulerView(DateTime dateStart, int days)
        {
            calendar.SetViewRange(dateStart, dateStart.AddDays(days - 1));
            date = dateStart;
        }

        /// <summary>
        /// Shows details, loads the display name for the chip, then puts the id at the front of the
        /// user's "last_patients" list. Existing "7,3" with id 12 becomes "12,7,3", and an empty
        /// value becomes "12". Earlier copies of the same id are kept.
        /// </summary>
        private void ActivatePatient(int patientId)
        {
            this.patientId = patientId;
            ShowDetails(patientId);
            using (MySqlConnection connection = Database.Connection)
            {
                using (MySqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT `display_name` FROM `patients` WHERE `id` = ?patientId";
                    command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
                    object obj = command.ExecuteScalar();
                    if (obj != null)
                    {
                        patientName = (string)obj;
                        Invalidate();
                    }
                }
            }
            string text = UserProperties.Read(Program.User.Id, "last_patients", "");
            if (string.IsNullOrWhiteSpace(text))
            {
                UserProperties.Write(Program.User.Id, "last_patients", patientId.ToString());
            }
            else
            {
                UserProperties.Write(Program.User.Id, "last_patients", $"{patientId},{text}");
            }
            Invalidate();
        }

        private void UpdatePatientList()
        {
        }

        /// <summary>
        /// Checks only the menu item that matches the current status; Deleted or an unnamed status
        /// leaves all four unchecked.
        /// </summary>
        private void ShowContextMenuForAppointment(Appointment appointment)
        {
            pendingToolStripMenuItem.Checked = false;
            arrivedToolStripMenuItem.Checked = false;
            readyToolStripMenuItem.Checked = false;
            cancelledToolStripMenuItem.Checked = false;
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
            appointmentContextMenuStrip.Show(Cursor.Position);
        }

        /// <summary>
        /// Returns without change when nothing is selected, the item is a block or already has this
        /// status, or when leaving Cancelled and the user declines to reactivate it. Cancelling
        /// first goes through the cancel dialog, and its optional fee and reservation are written
        /// before the status itself.
        /// </summary>
        private void SetAppointmentStatus(AppointmentStatus status)
        {
            if (selected == null || !(selected.Tag is Appointment appointment) || appointment.Type == AppointmentType.Block || appointment.Status == status || (appointment.Status == AppointmentStatus.Cancelled && MessageBox.Show(Strings.reactivate_cancelled_appointment, Strings.appointment_book, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No))
            {
                return;
            }
            if (status == AppointmentStatus.Cancelled)
            {
                if (appointmentCancelDialog == null)
                {
                    appointmentCancelDialog = new DialogAppointmentCancel();
                }
                // The dialog is reused, so these defaults are reset on every cancellation.
                appointmentCancelDialog.ChargeFee = false;
                appointmentCancelDialog.Date = appointment.DateStart.Date;
                appointmentCancelDialog.Color = selected.BackColor;
                appointmentCancelDialog.CancelledByClinic = true;
                appointmentCancelDialog.Description = appointment.PatientName + "\r\n[" + appointment.AppointmentCategory + "] " + appointment.DateStart.ToShortDateString() + " " + appointment.DateStart.ToShortTimeString() + " - " + appointment.DateEnd.ToShortTimeString();
                if (appointmentCancelDialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                // A fee is booked only with a chosen procedure and a positive amount. It uses the
                // procedure's description, quantity 1, the fee as every price column, the
                // appointment's date and status 1. Any exception is swallowed, so a failed fee
                // booking still lets the cancellation go on.
                if (appointmentCancelDialog.ChargeFee)
                {
                    int feeProcedureId = appointmentCancelDialog.FeeProcedureId;
                    if (feeProcedureId > 0)
                    {
                        decimal fee = appointmentCancelDialog.Fee;
                        if (fee > 0m)
                        {
                            try
                            {
                                using (MySqlConnection connection = Database.Connection)
                                {
                                    string text;
                                    using (MySqlCommand command2 = connection.CreateCommand())
                                    {
                                        command2.CommandText = "SELECT `description` FROM `procedures` WHERE `id` = ?procedureId";
                                        command2.Parameters.Add("?procedureId", MySqlDbType.Int32).Value = feeProcedureId;
                                        text = (command2.ExecuteScalar() as string);
                                    }
                                    if (text != null)
                                    {
                                        using (MySqlCommand command = connection.CreateCommand())
                                        {
                                            command.CommandText = "INSERT INTO `patient_procedures` (`patient_id`, `procedure_id`, `user_id`, `description`, `price`, `price_total`, `quantity`, `total_price`, `date_added`, `date_performed`, `status`) VALUES (?patientId, ?procedureId, ?userId, ?description, ?price, ?price, 1, ?price, ?date, ?date, 1)";
                                            command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = appointment.PatientId;
                                            command.Parameters.Add("?procedureId", MySqlDbType.Int32).Value = feeProcedureId;
                                            command.Parameters.Add("?userId", MySqlDbType.Int32).Value = appointment.UserId;
                                            command.Parameters.Add("?description", MySqlDbType.VarChar).Value = text;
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
                // A reservation needs the dialog's option plus both a patient and a category on
                // the appointment.
                if (appointmentCancelDialog.Reservation && appointment.PatientId.HasValue && appointment.AppointmentCategoryId.HasValue)
                {
                    TryCreateReservation(appointment.PatientId.Value, appointmentBookId, appointment.AppointmentCategoryId.Value, appointmentCancelDialog.Reason);
                }
            }
            pendingToolStripMenuItem.Checked = false;
            arrivedToolStripMenuItem.Checked = false;
            readyToolStripMenuItem.Checked = false;
            cancelledToolStripMenuItem.Checked = false;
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
            // The dot glyph is set here for InWaitingRoom, and any other status clears it.
            // SetCalendarItemStyle at the end restyles the item again from the new status.
            selected.Image = status == AppointmentStatus.InWaitingRoom
                ? AgendaCalendarTheme.RenderStatusGlyph("●", Dalritor.Theme.ThemeManager.Petrol)
                : null;
            using (MySqlConnection connection2 = Database.Connection)
            {
                using (MySqlCommand command3 = connection2.CreateCommand())
                {
                    command3.CommandText = "UPDATE `appointments` SET `status` = ?status WHERE `id` = ?appointmentId";
                    command3.Parameters.Add("?status", MySqlDbType.Int32).Value = (int)status;
                    command3.Parameters.Add("?appointmentId", MySqlDbType.Int32).Value = appointment.Id;
                    command3.ExecuteNonQuery();
                }
                // The in-memory status changes only after the UPDATE has run, so an exception
                // there leaves the old status in place.
                appointment.Status = status;
                if (status == AppointmentStatus.Ready)
                {
                    using (MySqlCommand command4 = connection2.CreateCommand())
                    {
                        // On Ready, each recall row for this patient and category moves its recall
                        // date to the appointment day plus recall_interval months, but only when
                        // that is later than the current recall date. The last-visit user and date
                        // change only when the appointment is newer than the recorded visit. With
                        // a 6-month interval and an earlier recall date, the recall becomes six
                        // months after the appointment.
                        command4.CommandText = "UPDATE `patient_recalls` SET `recall_date` = IF(DATE_ADD(?date, INTERVAL `recall_interval` MONTH) > `recall_date`, DATE_ADD(?date, INTERVAL `recall_interval` MONTH), `recall_date`), `last_visit_user_id` = IF(?date > `last_visit_date`, ?userId, `last_visit_user_id`), `last_visit_date` = IF(?date > `last_visit_date`, ?date, `last_visit_date`) WHERE `patient_id` = ?patientId AND `appointment_category_id` = ?appointmentCategoryId";
                        command4.Parameters.Add("?date", MySqlDbType.Date).Value = appointment.DateStart;
                        command4.Parameters.Add("?userId", MySqlDbType.Int32).Value = appointment.UserId;
                        command4.Parameters.Add("?patientId", MySqlDbType.Int32).Value = appointment.PatientId;
                        command4.Parameters.Add("?appointmentCategoryId", MySqlDbType.Int32).Value = appointment.AppointmentCategoryId;
                        command4.ExecuteNonQuery();
                    }
                }
            }
            SetCalendarItemStyle(selected, appointment, invalidate: true);
        }

        /// <summary>
        /// Saves the outgoing book's scroll offset and sets the id that later queries use. It marks
        /// this tab Active and resets any other Active tab, reapplies the view and layout, and then
        /// sets the book's time scale.
        /// </summary>
        private void ActivateAppointmentBook(AppointmentBook appointmentBook)
        {
            if (this.appointmentBook != null)
            {
                this.appointmentBook.TimeUnitsOffset = calendar.TimeUnitsOffset;
            }
            appointmentBookId = appointmentBook.Id;
            appointmentBook.State = AppointmentBookState.Active;
            foreach (AppointmentBook item in appointmentBooks)
            {
                if (item != appointmentBook && item.State == AppointmentBookState.Active)
                {
                    item.State = AppointmentBookState.Normal;
                }
            }
            SetSchedulerView(date, days);
            calendar.Renderer.PerformLayout();
            // Processes pending messages so the calendar's days have real bounds before they are
            // measured below.
            Application.DoEvents();
            calendar.TimeScale = (TimeScales)appointmentBook.TimeScale;
            // Only when no offset has been saved does this scroll so the hour before now is at the
            // top, clamped so the view does not go past the last unit. At a 10-minute scale (6
            // units per hour) at 14:xx, the target is 13 × 6 = 78 units. If 30 units fit and a day
            // has 144, the limit is 114, so the offset is -78.
            if (appointmentBook.TimeUnitsOffset == -1)
            {
                // Treats the TimeScales value as minutes per unit, so 60 divided by it gives units
                // per hour.
                int val = 60 / (int)calendar.TimeScale;
                Math.Abs(calendar.Days[0].TimeUnits.Length);
                int val2 = Math.Max(0, DateTime.Now.Hour - 1) * val;
                int num = calendar.Days[0].BodyBounds.Height / calendar.Renderer.TimeScaleUnitHeight;
                int num2 = calendar.Days[0].TimeUnits.Length - num;
                if (val2 > num2)
                {
                    val2 = num2;
                }
                calendar.TimeUnitsOffset = -val2;
            }
            this.appointmentBook = appointmentBook;
            Invalidate();
        }

        /// <summary>
        /// Returns the first tab in list order whose bounds contain the point, or null when the
        /// point is in no tab.
        /// </summary>
        private AppointmentBook AppointmentBookHitTest(Point pt)
        {
            foreach (AppointmentBook appointmentBook in appointmentBooks)
            {
                if (appointmentBook.Bounds.Contains(pt))
                {
                    return appointmentBook;
                }
            }
            return null;
        }

        /// <summary>
        /// Inserts a reservation or, when the row hits an existing unique key, only replaces its
        /// note.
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

        /// <summary>
        /// Activates the book whose id matches appointmentBookId and returns at once, skipping the
        /// Today jump. Otherwise it activates PreferredBookIndex clamped to the list (5 with three
        /// books gives index 2, and -1 gives 0) and then jumps to Today. DoEvents lets the form
        /// finish showing before the layout work.
        /// </summary>
        private void FirstAppointmentBookForm_Load(object sender, EventArgs e)
        {
            Application.DoEvents();
            foreach (AppointmentBook appointmentBook in appointmentBooks)
            {
                if (appointmentBook.Id == appointmentBookId)
                {
                    ActivateAppointmentBook(appointmentBook);
                    return;
                }
            }
            if (appointmentBooks.Count > 0)
            {
                int index = Math.Min(Math.Max(PreferredBookIndex, 0), appointmentBooks.Count - 1);
                ActivateAppointmentBook(appointmentBooks[index]);
            }
            todayButton_Click(sender, e);
        }

        /// <summary>
        /// The position is in screen coordinates; the tooltip loads the appointment's details by id
        /// before showing.
        /// </summary>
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
        /// A non-block appointment under the pointer shows the appointment tooltip and hides the
        /// time tooltip. Over a block, the hit test runs again with the extra true argument, and if
        /// that finds a time unit the time tooltip shows that unit's start.
        /// </summary>
        private void calendar_MouseMove(object sender, MouseEventArgs e)
        {
            ICalendarSelectableElement calendarSelectableElement = calendar.HitTest(e.Location);
            if (calendarSelectableElement is CalendarItem calendarItem && calendarItem.Tag is Appointment appointment)
            {
                if (appointment.Type != AppointmentType.Block)
                {
                    ShowTooltip(calendar.PointToScreen(e.Location), appointment);
                    timeTooltip.Hide();
                    return;
                }
                calendarSelectableElement = calendar.HitTest(e.Location, true);
            }
            HideTooltip();
            if (calendarSelectableElement is CalendarTimeScaleUnit calendarTimeScaleUnit)
            {
                Point point = calendar.PointToScreen(e.Location);
                timeTooltip.Time = calendarTimeScaleUnit.Date;
                timeTooltip.Show(point.X, point.Y);
            }
            else
            {
                timeTooltip.Hide();
            }
        }

        /// <summary>
        /// Both tooltips are hidden so neither stays on screen after the pointer leaves the
        /// calendar.
        /// </summary>
        private void calendar_MouseLeave(object sender, EventArgs e)
        {
            HideTooltip();
            timeTooltip.Hide();
        }

        /// <summary>
        /// Reapplies the current view range and rebuilds the patient list, which runs a new task
        /// search.
        /// </summary>
        private void refreshButton_Click(object sender, EventArgs e)
        {
            SetSchedulerView(date, days);
            patientList = new PatientsList();
            UpdatePatientList();
        }

        /// <summary>
        /// Prefills the block dialog with the start as minutes after midnight, so 11:40 gives 700,
        /// and with the length in whole minutes. Only OK creates the block.
        /// </summary>
        private void OpenCreateAppointmentBlock(DateTime date, TimeSpan duration)
        {
            using (DialogAppointmentBlock dialogAppointmentBlock = new DialogAppointmentBlock())
            {
                dialogAppointmentBlock.Date = date;
                dialogAppointmentBlock.Start = (int)new TimeSpan(date.Hour, date.Minute, 0).TotalMinutes;
                dialogAppointmentBlock.Duration = (int)duration.TotalMinutes;
                if (dialogAppointmentBlock.ShowDialog(this) == DialogResult.OK)
                {
                    CreateAppointmentBlock(dialogAppointmentBlock.Date, dialogAppointmentBlock.Start, dialogAppointmentBlock.Duration, dialogAppointmentBlock.Remarks, dialogAppointmentBlock.OnlineBookable);
                }
            }
        }

        /// <summary>
        /// Needs an active book. Type 1 is Block, the user is the signed-in user and status is left
        /// to the column default. The online-bookable flag is written only when true, and the new
        /// block is loaded onto the calendar only when a positive id comes back.
        /// </summary>
        private void CreateAppointmentBlock(DateTime date, int start, int duration, string remarks, bool onlineBookable)
        {
            if (appointmentBook == null)
            {
                return;
            }
            using (MySqlConnection connection = Database.Connection)
            {
                using (MySqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = "INSERT INTO `appointments` (`appointment_book_id`, `user_id`, `type`, `date`, `start`, `duration`, `notes`) VALUES (?appointmentBookId, ?userId, ?type, ?date, ?start, ?duration, ?notes)";
                    command.Parameters.Add("?appointmentBookId", MySqlDbType.Int32).Value = appointmentBook.Id;
                    command.Parameters.Add("?userId", MySqlDbType.Int32).Value = Program.User.Id;
                    command.Parameters.Add("?type", MySqlDbType.Int32).Value = 1;
                    command.Parameters.Add("?date", MySqlDbType.Date).Value = date;
                    command.Parameters.Add("?start", MySqlDbType.Int32).Value = start;
                    command.Parameters.Add("?duration", MySqlDbType.Int32).Value = duration;
                    command.Parameters.Add("?notes", MySqlDbType.Text).Value = remarks;
                    command.ExecuteNonQuery();
                    int num = Convert.ToInt32(command.LastInsertedId);
                    if (num > 0)
                    {
                        if (onlineBookable)
                        {
                            Dalritor.OnlineBooking.OnlineBookingAgenda.TrySetOnlineBookable(num, true);
                        }
                        LoadAppointment(num);
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing while the form is disposed or disposing. The dialog is prefilled with the
        /// active book, start, manual duration and the book's user, if it has one. The patient is
        /// the chip's patient, or else Program.Patient when positive. Each appointment the dialog
        /// created is loaded and then checked against reservations.
        /// </summary>
        private void OpenCreateAppointment(DateTime date, TimeSpan duration)
        {
            if (IsDisposed || Disposing)
            {
                return;
            }
            using (DialogAppointmentNew dialogAppointmentNew = new DialogAppointmentNew())
            {
                dialogAppointmentNew.AppointmentBookId = appointmentBookId;
                dialogAppointmentNew.Date = date;
                dialogAppointmentNew.Time = new TimeSpan(date.Hour, date.Minute, 0);
                dialogAppointmentNew.Duration = (int)duration.TotalMinutes;
                dialogAppointmentNew.ManualDuration = true;
                if (appointmentBook != null && appointmentBook.UserId.HasValue)
                {
                    dialogAppointmentNew.UserId = appointmentBook.UserId.Value;
                }
                int num = ((patientId > 0) ? patientId : Program.Patient);
                if (num > 0)
                {
                    dialogAppointmentNew.AddPatient(num);
                }
                if (dialogAppointmentNew.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                foreach (int appointmentId in dialogAppointmentNew.AppointmentIds)
                {
                    LoadAppointment(appointmentId);
                    CheckReservations(appointmentId);
                }
            }
        }

        /// <summary>
        /// Opens the dialog only when the selection ends on a later unit than it starts. A press
        /// and release inside one unit does nothing, while a drag from 09:00 to 09:30 at a
        /// 10-minute scale gives 40 minutes.
        /// </summary>
        private void calendar_MouseUp(object sender, MouseEventArgs e)
        {
            if (IsDisposed || Disposing || e.Button != MouseButtons.Left)
            {
                return;
            }
            if (calendar.SelectedElementStart != null && calendar.SelectedElementStart is CalendarTimeScaleUnit calendarTimeScaleUnit && calendar.SelectedElementEnd != null && calendar.SelectedElementEnd is CalendarTimeScaleUnit calendarTimeScaleUnit2 && calendar.SelectedElementStart.Date < calendar.SelectedElementEnd.Date)
            {
                OpenCreateAppointment(calendarTimeScaleUnit.Date, calendarTimeScaleUnit2.Date.Add(calendarTimeScaleUnit2.Duration) - calendarTimeScaleUnit.Date);
            }
        }

        /// <summary>
        /// Always cancels the calendar's own new item, because appointments are created only
        /// through the dialog. A selection from midnight lasting at least 23:59 becomes the default
        /// start time with a length of one time-scale unit: 08:30 for 10 minutes with the
        /// designer's values.
        /// </summary>
        private void calendar_ItemCreating(object sender, CalendarItemCancelEventArgs e)
        {
            e.Cancel = true;
            DateTime date = e.Item.Date;
            TimeSpan timeSpan = e.Item.Duration;
            if (date.TimeOfDay == TimeSpan.Zero && timeSpan >= new TimeSpan(23, 59, 0))
            {
                date = date.Date.Add(calendar.DefaultStartTime);
                timeSpan = new TimeSpan(0, (int)calendar.TimeScale, 0);
            }
            OpenCreateAppointment(date, timeSpan);
        }

        /// <summary>
        /// The date dialog is created once and keeps its description; printing needs an active book
        /// and OK.
        /// </summary>
        private void printButton_Click(object sender, EventArgs e)
        {
            if (appointmentBook != null)
            {
                if (dialogDateSelected == null)
                {
                    dialogDateSelected = new DialogDateSelection();
                    dialogDateSelected.Description = Resources.lang_select_day_to_print;
                }
                if (dialogDateSelected.ShowDialog(this) == DialogResult.OK)
                {
                    PrintHelper.PrintAppointmentBook(appointmentBook.Id, dialogDateSelected.Date);
                }
            }
        }

        private void blockToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (calendar.SelectedElementStart != null && calendar.SelectedElementStart is CalendarTimeScaleUnit calendarTimeScaleUnit && calendar.SelectedElementEnd != null && calendar.SelectedElementEnd is CalendarTimeScaleUnit calendarTimeScaleUnit2 && calendar.SelectedElementStart.Date <= calendar.SelectedElementEnd.Date)
            {
                OpenCreateAppointmentBlock(calendarTimeScaleUnit.Date, calendarTimeScaleUnit2.Date.Add(calendarTimeScaleUnit2.Duration) - calendarTimeScaleUnit.Date);
            }
        }

        /// <summary>
        /// Stores the chosen scale for the book so that later loads of the book list pick it up.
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
        /// Steps to the next coarser scale, from 5 through 6, 10, 15 and 30 to 60. At 60 nothing
        /// changes, and the database is written only when the scale actually changed.
        /// </summary>
        private void timeScalePlusButton_Click(object sender, EventArgs e)
        {
            TimeScales timeScales = calendar.TimeScale;
            switch (timeScales)
            {
                case TimeScales.Minutes5:
                    timeScales = TimeScales.Minutes6;
                    break;
                case TimeScales.Minutes6:
                    timeScales = TimeScales.Minutes10;
                    break;
                case TimeScales.Minutes10:
                    timeScales = TimeScales.Minutes15;
                    break;
                case TimeScales.Minutes15:
                    timeScales = TimeScales.Minutes30;
                    break;
                case TimeScales.Minutes30:
                    timeScales = TimeScales.Minutes60;
                    break;
            }
            if (timeScales != calendar.TimeScale)
            {
                calendar.TimeScale = timeScales;
                SetAppointmentBookTimeScale(appointmentBook.Id, (int)timeScales);
            }
        }

        /// <summary>
        /// Steps to the next finer scale, from 60 down to 5. At 5, or on any scale missing from the
        /// switch, nothing changes and nothing is written.
        /// </summary>
        private void timeScaleMinButton_Click(object sender, EventArgs e)
        {
            TimeScales timeScales = calendar.TimeScale;
            switch (timeScales)
            {
                case TimeScales.Minutes10:
                    timeScales = TimeScales.Minutes6;
                    break;
                case TimeScales.Minutes15:
                    timeScales = TimeScales.Minutes10;
                    break;
                case TimeScales.Minutes30:
                    timeScales = TimeScales.Minutes15;
                    break;
                case TimeScales.Minutes60:
                    timeScales = TimeScales.Minutes30;
                    break;
                case TimeScales.Minutes6:
                    timeScales = TimeScales.Minutes5;
                    break;
            }
            if (timeScales != calendar.TimeScale)
            {
                calendar.TimeScale = timeScales;
                SetAppointmentBookTimeScale(appointmentBook.Id, (int)timeScales);
            }
        }

        /// <summary>
        /// Lists cancelled appointments of the active book; OK shows the chosen patient's details.
        /// </summary>
        private void cancelledAppointmentsButton_Click(object sender, EventArgs e)
        {
            if (appointmentBook == null)
            {
                return;
            }
            using (DialogCancelledAppointments dialogCancelledAppointments = new DialogCancelledAppointments())
            {
                dialogCancelledAppointments.AppointmentBookId = appointmentBook.Id;
                if (dialogCancelledAppointments.ShowDialog(this) == DialogResult.OK)
                {
                    ShowDetails(dialogCancelledAppointments.PatientId);
                }
            }
        }

        /// <summary>
        /// Closes the form as soon as focus leaves it.
        /// </summary>
        private void FirstAppointmentBookForm_Leave(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup: the navigation buttons, two context menus and the calendar, starting at
        /// a 10-minute scale with an 08:30 default start. Weekdays from Monday to Friday are
        /// highlighted from 08:00 to 17:00, the week starts on Monday, and every calendar event is
        /// wired to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(FirstAppointmentBookForm));
            System.Windows.Forms.Calendar.CalendarHighlightRange calendarHighlightRange = new System.Windows.Forms.Calendar.CalendarHighlightRange();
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
            System.Windows.Forms.ToolStripSeparator toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            System.Windows.Forms.ToolStripSeparator toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            System.Windows.Forms.ToolStripSeparator toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            System.Windows.Forms.ToolStripSeparator toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            System.Windows.Forms.ToolStripSeparator toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            this.appointmentContextMenuStrip.SuspendLayout();
            this.schedulerContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripMenuItem1";
            toolStripSeparator1.Size = new System.Drawing.Size(146, 6);
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripMenuItem2";
            toolStripSeparator2.Size = new System.Drawing.Size(146, 6);
            // 
            // toolStripSeparator4
            // 
            toolStripSeparator4.Name = "toolStripMenuItem4";
            toolStripSeparator4.Size = new System.Drawing.Size(146, 6);
            // 
            // toolStripSeparator5
            // 
            toolStripSeparator5.Name = "toolStripMenuItem5";
            toolStripSeparator5.Size = new System.Drawing.Size(146, 6);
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
            toolStripSeparator1,
            this.smsToolStripMenuItem,
            this.emailToolStripMenuItem,
            toolStripSeparator2,
            this.editToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.toolStripMenuItem3,
            this.cutToolStripMenuItem,
            this.copyToolStripMenuItem,
            toolStripSeparator4,
            this.labelToolStripMenuItem,
            toolStripSeparator5,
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
            this.editToolStripMenuItem.Image = ((System.Drawing.Image)(componentResourceManager.GetObject("editToolStripMenuItem.Image")));
            this.editToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this.editToolStripMenuItem.Text = "Edit...";
            this.editToolStripMenuItem.Click += new System.EventHandler(this.editToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Image = ((System.Drawing.Image)(componentResourceManager.GetObject("deleteToolStripMenuItem.Image")));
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
            this.copyToolStripMenuItem.Image = ((System.Drawing.Image)(componentResourceManager.GetObject("copyToolStripMenuItem.Image")));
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
            this.newToolStripMenuItem.Image = ((System.Drawing.Image)(componentResourceManager.GetObject("newToolStripMenuItem.Image")));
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
            this.pasteToolStripMenuItem.Image = ((System.Drawing.Image)(componentResourceManager.GetObject("pasteToolStripMenuItem.Image")));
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
            this.calendar.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.calendar.DefaultStartTime = System.TimeSpan.Parse("08:30:00");
            this.calendar.FirstDayOfWeek = System.DayOfWeek.Monday;
            this.calendar.Font = new System.Drawing.Font("Segoe UI", 9F);
            calendarHighlightRange.DayOfWeek = System.DayOfWeek.Monday;
            calendarHighlightRange.EndTime = System.TimeSpan.Parse("17:00:00");
            calendarHighlightRange.StartTime = System.TimeSpan.Parse("08:00:00");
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
            calendarHighlightRange,
            calendarHighlightRange2,
            calendarHighlightRange3,
            calendarHighlightRange4,
            calendarHighlightRange5};
            this.calendar.Location = new System.Drawing.Point(12, 76);
            this.calendar.Name = "calendar";
            this.calendar.RendererMode = System.Windows.Forms.Calendar.RendererModes.Custom;
            this.calendar.Size = new System.Drawing.Size(1066, 649);
            this.calendar.TabIndex = 0;
            this.calendar.TimeScale = System.Windows.Forms.Calendar.TimeScales.Minutes10;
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
            // FirstAppointmentBookForm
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
            this.Name = "FirstAppointmentBookForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FirstAppointmentBookForm_Load);
            this.Leave += new System.EventHandler(this.FirstAppointmentBookForm_Leave);
            this.appointmentContextMenuStrip.ResumeLayout(false);
            this.schedulerContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Calendar renderer that applies the agenda theme to the colour table and the control, and
        /// draws day headers its own way.
        /// </summary>
        private class CustomCalendarRenderer : CalendarSystemRenderer
        {
            public CustomCalendarRenderer(Calendar calender) : base(calender)
            {
                AgendaCalendarTheme.Apply(base.ColorTable);
                AgendaCalendarTheme.StageControl(calender);
            }

            /// <summary>
            /// In multi-day mode the first column and the first of each month show "d MMM"; other
            /// days show only the day number. The long lower-case "ddd, dd MMM" label is drawn only
            /// in one-day mode and only when it fits in the header width minus twice the number's
            /// width. Time units, the top area and the border follow.
            /// </summary>
            public override void OnDrawDay(CalendarRendererDayEventArgs e)
            {
                CalendarDay day = e.Day;
                CalendarRendererBoxEventArgs calendarRendererBoxEventArgs = new CalendarRendererBoxEventArgs(e, day.HeaderBounds, ((CalendarSelectableElement)day).Date.Day.ToString(), TextFormatFlags.VerticalCenter);
                calendarRendererBoxEventArgs.Font = base.Calendar.Font;
                CalendarRendererBoxEventArgs calendarRendererBoxEventArgs2 = new CalendarRendererBoxEventArgs(e, day.HeaderBounds, ((CalendarSelectableElement)day).Date.ToString("ddd, dd MMM").ToLower(), TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                OnDrawDayHeaderBackground(e);
                if (base.Calendar.DaysMode == DaysModes.Multiple && (day.Index == 0 || ((CalendarSelectableElement)day).Date.Day == 1))
                {
                    calendarRendererBoxEventArgs.Text = ((CalendarSelectableElement)day).Date.ToString("d MMM");
                }
                OnDrawDayHeaderText(calendarRendererBoxEventArgs, ((CalendarSelectableElement)day).Date);
                if (calendarRendererBoxEventArgs2.TextSize.Width < day.HeaderBounds.Width - calendarRendererBoxEventArgs.TextSize.Width * 2 && ((CalendarRendererEventArgs)e).Calendar.DaysMode == DaysModes.OneDay)
                {
                    OnDrawDayHeaderText(calendarRendererBoxEventArgs2, ((CalendarSelectableElement)day).Date);
                }
                OnDrawDayTimeUnits(e);
                OnDrawDayTop(e);
                OnDrawDayBorder(e);
            }
        }
    }
}
