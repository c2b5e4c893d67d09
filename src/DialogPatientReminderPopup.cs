/*
 * Shows one patient reminder as a borderless, top-most note that does not take activation. The
 * note is sized to its text and has a colored header naming the creation date and the author.
 * ShowForPatient reads each reminder still flagged for a popup and creates one note per row,
 * stacked down the owner's right edge. Each note closes when the owner closes. When a note closes
 * with the hide box checked, the row's show_popup flag is cleared so that reminder stops
 * appearing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Dalritor.Data;
using Dalritor.Theme;

namespace Dalritor
{
	public partial class DialogPatientReminderPopup : Form
    {
        /// <summary>
        /// This backing field lets the setter resize the form whenever the text changes.
        /// </summary>
        private string reminder;
        public int PatientReminderId { get; set; }
		public DateTime Date { get; set; }
		public string UserName { get; set; }
		public string Reminder
		{
			get { return reminder; }
			set
			{
				reminder = value;
                using (Graphics g = this.CreateGraphics())
                {
                    // The text is measured wrapped at 380 px, which is the 400 px width minus the
                    // 10 px side margins used in OnPaint, and 70 px is added for the header and
                    // margins; text 50 px tall gives a client height of 120.
                    this.ClientSize = new Size(400, (int)g.MeasureString(reminder, this.Font, 380).Height + 70);
				}
			}
        }
        /// <summary>
        /// This holds an HTML color string from the database, which is parsed on every paint.
        /// </summary>
        public string Color { get; set; }

		protected override CreateParams CreateParams
        {
            get
            {
                CreateParams ret = base.CreateParams;
                ret.ExStyle |= 0x08000000; // WS_EX_NOACTIVATE
                ret.ClassStyle |= 0x20000; // CS_DROPSHADOW				

                return ret;
            }
        }

        public DialogPatientReminderPopup()
        {
            InitializeComponent();
            ThemeManager.Apply(this);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Petrol is kept when Color is blank or cannot be parsed, and the empty catch stops a
            // bad string from breaking painting.
            Color col = ThemeManager.Petrol;
            try
            {
                if (!string.IsNullOrWhiteSpace(this.Color))
                {
                    col = System.Drawing.ColorTranslator.FromHtml(this.Color);
                }
            }
            catch (Exception)
            {
            }

            // The close label and the header text both use BlackOrWhite of the header color so
            // they contrast with it.
            this.closeLabel.ForeColor = Renderer.BlackOrWhite(col);
            using (SolidBrush surfaceBrush = new SolidBrush(ThemeManager.PaperHigh))
                e.Graphics.FillRectangle(surfaceBrush, this.ClientRectangle);
            using (SolidBrush reminderBrush = new SolidBrush(col))
                e.Graphics.FillRectangle(reminderBrush, new Rectangle(0, 0, this.ClientSize.Width, 30));
            using (Pen borderPen = new Pen(ThemeManager.Line))
                e.Graphics.DrawRectangle(borderPen, new Rectangle(0, 0, this.ClientSize.Width - 1, this.ClientSize.Height - 1));

            using (SolidBrush textBrush = new SolidBrush(Renderer.BlackOrWhite(col)))
                e.Graphics.DrawString(String.Format(Strings.reminder_created_by, this.Date.ToShortDateString(), this.UserName), this.Font, textBrush, new Point(8, 8));

            using (SolidBrush reminderBrush = new SolidBrush(ThemeManager.Ink))
                e.Graphics.DrawString(this.Reminder ?? "", this.Font, reminderBrush, new Rectangle(10, 40, this.ClientSize.Width - 20, this.ClientSize.Height - 50));
        }

        private void DialogPatientReminderPopup_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a positive id is written back.
            if (this.hidePopupCheckBox.Checked && this.PatientReminderId > 0)
            {
                try
                {
                    using (MySqlConnection conn = Database.Connection)
                    using (MySqlCommand cmd = conn.CreateCommand())
                    {
                        // Clearing show_popup drops the row from ShowForPatient's query. Any
                        // database error is ignored, and the form still closes.
                        cmd.CommandText = "UPDATE `patient_reminders` SET `show_popup` = 0 WHERE `id` = ?patientReminderId";
                        cmd.Parameters.Add("?patientReminderId", MySqlDbType.Int32).Value = this.PatientReminderId;
                        cmd.ExecuteNonQuery();
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Shows, beside the patient window, every reminder of the patient still marked for a popup.
        /// </summary>
        public static void ShowForPatient(Form owner, int patientId)
        {
            // The first popup sits 60 px below the owner's top edge.
            int top = owner.Top + 60;
            using (MySqlConnection conn = Database.Connection)
            using (MySqlCommand cmd = conn.CreateCommand())
            {
                // The LEFT JOIN with COALESCE keeps reminders whose user row is missing and gives
                // an empty author instead of DBNull, so the string cast below succeeds. Ordering
                // by date stacks the oldest reminder at the top.
                cmd.CommandText = "SELECT r.`id`, r.`date`, r.`reminder`, r.`color`, COALESCE(u.`name`, '') AS `user` FROM `patient_reminders` r LEFT JOIN `users` u ON u.`id` = r.`user_id` WHERE r.`patient_id` = ?patientId AND r.`show_popup` = 1 ORDER BY r.`date`";
                cmd.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
                using (MySqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        DialogPatientReminderPopup popup = new DialogPatientReminderPopup
                        {
                            PatientReminderId = (int)reader["id"],
                            Date = (DateTime)reader["date"],
                            UserName = (string)reader["user"],
                            Color = (string)reader["color"],
                            Reminder = (string)reader["reminder"]
                        };
                        // Location is set after the initializer because the Reminder setter fixes
                        // Width and Height. The popup sits 20 px inside the owner's right edge,
                        // and each next popup goes 10 px below the previous one.
                        popup.Location = new Point(owner.Right - popup.Width - 20, top);
                        top += popup.Height + 10;
                        // Each popup subscribes to the owner's FormClosed so it closes together
                        // with the owner.
                        owner.FormClosed += (s, e) => popup.Close();
                        // Show is non-modal, so the popups stay open while the user keeps working
                        // in the owner.
                        popup.Show(owner);
                    }
                }
            }
        }

        private void closeLabel_Click(object sender, EventArgs e)
        {
            // Closing through the label still raises FormClosing, which saves the hide choice.
            this.Close();
        }
    }
}
