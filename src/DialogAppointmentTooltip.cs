/*
 * Shows a borderless, non-activating, topmost card with one appointment's details. LoadAppointment
 * fetches the appointment's joined patient, provider and category row through LoadAppointmentCore,
 * and DrawBackground paints it into a bitmap that becomes the form's BackgroundImage. Show(x, y)
 * then places the window using the size recorded by the last drawing. AppointmentId and the size
 * field carry state between these calls, so loading has to come before showing for the window to
 * fit the card.
 */
using MySql.Data.MySqlClient;
using Dalritor.Data;
using Dalritor.Theme;
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Dalritor
{
    public class DialogAppointmentTooltip : Form
    {
        private const int WS_BORDER = 0x00800000;
        private const int WS_CAPTION = 0x00C00000;
        private const int WS_EX_NOACTIVATE = 0x08000000;
        private const int WS_EX_TOOLWINDOW = 0x00000080;
        private const int WS_EX_TOPMOST = 0x00000008;
        private const int WS_EX_LAYERED = 0x00080000;
        private const int CS_DROPSHADOW = 0x00020000;
        private const int SW_SHOWNOACTIVATE = 4;

        private const int HWND_TOPMOST = -1;
        private const uint SWP_NOACTIVATE = 0x0010;

        /// <summary>
        /// Holds the id of the last appointment loaded without an exception. Clear sets it to 0, so
        /// the next LoadAppointment queries again even for the same id.
        /// </summary>
        public int AppointmentId { get; private set; }

        [DllImport("user32.dll")]
        private static extern bool SetWindowPos(int hWnd, int hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        /// <summary>
        /// WinForms reads this whenever the window handle is created. The caption and border bits
        /// are removed after the base class has added them for FixedToolWindow, so the card has no
        /// frame. WS_EX_NOACTIVATE keeps clicks on the card from activating it.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams Result = base.CreateParams;
                Result.ExStyle |= WS_EX_NOACTIVATE;
                Result.Style &= ~(WS_CAPTION | WS_BORDER);
                Result.ClassStyle |= CS_DROPSHADOW;
                return Result;
            }
        }

        /// <summary>
        /// Starts at the constructor's 100x100 size and is replaced only by DrawBackground. After a
        /// failed load it still holds the last card's size, which Show then uses.
        /// </summary>
        private Size size = new Size(100, 100);
        private readonly Font fontPatient = new Font("Segoe UI", 9.0f, FontStyle.Bold);
        private readonly Font font = new Font("Segoe UI", 9.0f, FontStyle.Regular);
        private readonly Font fontCancelled = new Font("Segoe UI", 9.0f, FontStyle.Strikeout);
        /// <summary>
        /// Kept as a field so that the failure and no-row paths can drop the card image.
        /// </summary>
        private Bitmap background;

        /// <summary>
        /// Until the first successful draw the window stays at 100x100 with no background image.
        /// </summary>
        public DialogAppointmentTooltip()
        {
            Size = new Size(100, 100);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            TopMost = true;
        }

        public void Clear()
        {
            AppointmentId = 0;
        }

        /// <summary>
        /// Lays out fixed rows 20 pixels apart from y 25 to y 105, then the notes block at y 125.
        /// The height grows with the measured notes, so the bitmap always fits the text.
        /// </summary>
        private void DrawBackground(string patient, DateTime dateOfBirth, int gender, DateTime appointmentDate, int status, string category, string color, string notes, string user, int? duration)
        {
            Size size_2 = TextRenderer.MeasureText(notes, this.font, new Size(285, 100));
            // For example, notes measuring 45 pixels tall give a 300x175 bitmap: 125 pixels of
            // header rows, the notes, and 5 pixels below them.
            this.size = new Size(300, (size_2.Height + 100 + 30));
            if (this.size.Width != 0 && this.size.Height != 0)
            {
                this.background = new Bitmap(this.size.Width, this.size.Height);
                using (Graphics graphics = Graphics.FromImage(this.background))
                {
                    using (SolidBrush inkBrush = new SolidBrush(ThemeManager.Ink))
                    {
                        using (SolidBrush inkMutedBrush = new SolidBrush(ThemeManager.InkSoft))
                        {
                            using (SolidBrush accentBrush = new SolidBrush(ThemeManager.Petrol))
                            {
                                using (SolidBrush backgroundBrush = new SolidBrush(ThemeManager.PaperHigh))
                                {
                                    graphics.FillRectangle(backgroundBrush, new Rectangle(0, 0, this.size.Width, this.size.Height));
                                }
                                graphics.DrawString(patient, this.fontPatient, inkBrush, new PointF(10, 5));
                                // Only the values 1 and 2 draw a symbol; any other gender leaves
                                // the corner empty.
                                switch (gender)
                                {
                                    case 1:
                                        graphics.DrawString("♂", this.fontPatient, accentBrush, new PointF(272, 4));
                                        break;

                                    case 2:
                                        graphics.DrawString("♀", this.fontPatient, accentBrush, new PointF(272, 4));
                                        break;
                                }
                                if (status == (int)AppointmentStatus.InWaitingRoom)
                                {
                                    graphics.DrawString("●", this.font, accentBrush, new PointF(272, 21));
                                }
                                graphics.DrawString(Strings.date_of_birth, this.font, inkMutedBrush, new RectangleF(10f, 25f, 100f, 20f));
                                graphics.DrawString(dateOfBirth.ToShortDateString(), this.font, inkBrush, new RectangleF(110f, 25f, 190f, 20f));
                                graphics.DrawString(Strings.provider, this.font, inkMutedBrush, new RectangleF(10f, 45f, 100f, 20f));
                                graphics.DrawString(user, this.font, inkBrush, new RectangleF(110f, 45f, 190f, 20f));
                                // Only the appointment date line changes for a cancelled
                                // appointment, which is struck through. The labels keep the
                                // regular font.
                                Font font = ((status == (int)AppointmentStatus.Cancelled) ? this.fontCancelled : this.font);
                                graphics.DrawString(Strings.date, this.font, inkMutedBrush, new RectangleF(10f, 65f, 100f, 20f));
                                graphics.DrawString(appointmentDate.ToShortDateString() + " at " + appointmentDate.ToShortTimeString(), font, inkBrush, new RectangleF(110f, 65f, 190f, 20f));
                                graphics.DrawString(Strings.duration, this.font, inkMutedBrush, new RectangleF(10f, 85f, 100f, 20f));
                                // A NULL duration from the database arrives as null and is shown
                                // as 15.
                                graphics.DrawString((duration != null) ? duration.Value.ToString() : "15", this.font, inkBrush, new RectangleF(110f, 85f, 190f, 20f));
                                graphics.DrawString(Strings.category, this.font, inkMutedBrush, new RectangleF(10f, 105f, 100f, 20f));
                                graphics.DrawString(category, this.font, inkBrush, new RectangleF(110f, 105f, 190f, 20f));
                                // The category colour comes as an HTML colour string such as
                                // "#FF0000". It paints a 5-pixel strip on the left edge and a
                                // one-pixel frame. The frame is drawn at Width-1 and Height-1 so
                                // its right and bottom edges stay inside the bitmap.
                                using (SolidBrush accentBrush2 = new SolidBrush(ColorTranslator.FromHtml(color)))
                                {
                                    graphics.FillRectangle(accentBrush2, new Rectangle(0, 0, 5, this.size.Height));
                                    using (Pen accentPen = new Pen(accentBrush2))
                                    {
                                        graphics.DrawRectangle(accentPen, new Rectangle(0, 0, this.size.Width - 1, this.size.Height - 1));
                                    }
                                }
                                // The notes are drawn last, into a box as tall as the measured
                                // height, so that long notes wrap within the area DrawBackground
                                // reserved for them.
                                graphics.DrawString(notes, this.font, inkBrush, new RectangleF(10f, 125f, 290f, (float)size_2.Height));
                            }
                        }
                    }
                }
                // Setting the image and invalidating repaints the card right away, even while it
                // is already visible.
                BackgroundImage = this.background;
                Invalidate();
            }
        }

        /// <summary>
        /// Repeated calls with the current id do nothing, which avoids re-querying on every mouse
        /// move over the same appointment.
        /// </summary>
        public void LoadAppointment(int appointmentId)
        {
            if (AppointmentId != appointmentId)
            {
                try
                {
                    LoadAppointmentCore(appointmentId);
                }
                catch (Exception)
                {
                    // Any error clears the card, including a database failure or a NULL text
                    // column that makes a cast throw. The window can still be shown, but empty.
                    this.background = null;
                    BackgroundImage = null;
                    Invalidate();
                    return;
                }
                // The id is recorded only when loading did not throw, so a failed id is queried
                // again on the next call.
                AppointmentId = appointmentId;
            }
        }

        private void LoadAppointmentCore(int appointmentId)
        {
            using (MySqlConnection connection = Database.Connection)
            {
                using (MySqlCommand command = connection.CreateCommand())
                {
                    // The displayed time is the day plus the start offset in minutes. For example,
                    // a date at midnight with start 540 becomes 09:00. Because every join is an
                    // inner join, an appointment missing its patient, user or category returns no
                    // row.
                    command.CommandText = @"
SELECT
    `p`.`display_name`,
    `p`.`date_of_birth`,
    `p`.`gender`,
    DATE_ADD(`a`.`date`, INTERVAL `a`.`start` MINUTE) AS `date`,
    `a`.`status`,
    `c`.`description` AS `category`,
    `c`.`color`,
    `a`.`notes`,
    `u`.`name` AS `user`,
    `a`.`duration`
FROM `appointments` `a`
JOIN `patients` `p` ON `p`.`id` = `a`.`patient_id`
JOIN `users` `u` ON `u`.`id` = `a`.`user_id`
JOIN `appointment_categories` `c` ON `c`.`id` = `a`.`appointment_category_id`
WHERE `a`.`id` = ?appointmentId";
                    // The id is bound as a parameter rather than placed into the SQL text.
                    command.Parameters.Add("?appointmentId", MySqlDbType.Int32).Value = appointmentId;

                    using (MySqlDataReader reader = command.ExecuteReader())
                    {
                        // No matching row clears the previous background.
                        if (!reader.Read())
                        {
                            this.background = null;
                            BackgroundImage = null;
                            Invalidate();
                        }
                        else
                        {
                            DrawBackground(
                                (string)reader["display_name"],
                                (DateTime)reader["date_of_birth"],
                                (int)reader["gender"],
                                (DateTime)reader["date"],
                                (int)reader["status"],
                                (string)reader["category"],
                                (string)reader["color"],
                                (string)reader["notes"],
                                (string)reader["user"],
                                reader["duration"] as int?);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Works with WS_EX_NOACTIVATE so that the form's own Show does not take focus.
        /// </summary>
        protected override bool ShowWithoutActivation => true;

        /// <summary>
        /// Calling this again while the card is visible only moves and resizes it.
        /// </summary>
        public void Show(int x, int y)
        {
            // Showing without activation keeps keyboard focus in the calendar while the card is
            // visible.
            // The user32 calls ShowWindow/SetWindowPos are missing under Mono; the managed calls do the
            // same: shown without activation (ShowWithoutActivation), topmost, placed and sized.
            if (!Visible) Show();
            // Size is taken from the last drawn background, so the window matches the bitmap; it
            // sits 10 pixels right of the given point.
            Bounds = new Rectangle(x + 10, y, size.Width, size.Height);
        }
    }
}
