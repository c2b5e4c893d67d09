/*
 * Shows and edits the online booking settings. Initialize fills the controls from the stored
 * settings and from the active agendas in the database. OnSave writes the values back as
 * preferences, then restarts the background sync so they take effect. The agenda checklist and
 * bookIds are filled in the same loop, so checklist index i always belongs to bookIds[i].
 * booksLoaded records whether that loop finished, and OnSave replaces the stored agenda selection
 * only when it did.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Dalritor.Data;
using Dalritor.Theme;

namespace Dalritor.OnlineBooking
{
    public class SettingsPageOnlineBooking : SettingsPage
    {
        private readonly CheckBox enabledCheckBox;
        private readonly TextBox urlTextBox;
        private readonly TextBox keyTextBox;
        private readonly TextBox secretTextBox;
        private readonly CheckedListBox booksCheckedListBox;
        private readonly Label statusLabel;
        /// <summary>
        /// Agenda ids in the same order as the checklist items, used by OnSave to turn checked
        /// indexes back into ids.
        /// </summary>
        private readonly List<int> bookIds = new List<int>();
        /// <summary>
        /// Stays false when the agenda query throws, so a later save keeps the stored selection
        /// instead of writing one built from an empty list.
        /// </summary>
        private bool booksLoaded;

        public SettingsPageOnlineBooking()
        {
            SetIcon(Resources.bank);
            SetTitle("Online boeken");

            enabledCheckBox = new CheckBox { Text = "Online boeken actief", AutoSize = true };
            urlTextBox = new TextBox();
            keyTextBox = new TextBox();
            secretTextBox = new TextBox { UseSystemPasswordChar = true };
            booksCheckedListBox = new CheckedListBox { CheckOnClick = true, IntegralHeight = false };
            statusLabel = new Label { AutoSize = false, TextAlign = ContentAlignment.MiddleLeft, ForeColor = ThemeManager.InkSoft };
            StyleInput(urlTextBox, keyTextBox, secretTextBox);

            SettingsLayout layout = new SettingsLayout(this);
            layout.Section("Koppeling");
            layout.AddFull(enabledCheckBox, true, 28);
            layout.AddRow("Server URL", urlTextBox, 32);
            layout.AddRow("Praktijksleutel", keyTextBox, 32);
            layout.AddRow("Geheim (verificatie)", secretTextBox, 32);
            layout.Section("Agenda's die online boekbaar zijn");
            layout.AddFull(booksCheckedListBox, true, 120);
            layout.Section("Status");
            layout.AddFull(statusLabel, true, 28);
        }

        private static void StyleInput(params TextBox[] boxes)
        {
            foreach (TextBox b in boxes)
            {
                b.BorderStyle = BorderStyle.FixedSingle;
                b.BackColor = ThemeManager.PaperHigh;
                b.ForeColor = ThemeManager.Ink;
                b.Font = new Font("Segoe UI", 10f);
            }
        }

        /// <summary>
        /// Reloads every control from the stored settings, so edits that were never saved are
        /// discarded each time this runs.
        /// </summary>
        public override void Initialize()
        {
            enabledCheckBox.Checked = OnlineBookingSettings.Enabled;
            urlTextBox.Text = OnlineBookingSettings.ServerUrl;
            keyTextBox.Text = OnlineBookingSettings.PracticeKey;
            secretTextBox.Text = OnlineBookingSettings.Secret;
            LoadBooks(OnlineBookingSettings.BookIds);
            // While the sync runs this shows its last status text, or a placeholder until the
            // first tick has set one.
            statusLabel.Text = OnlineBookingSync.IsRunning
                ? (OnlineBookingSync.StatusText.Length > 0 ? OnlineBookingSync.StatusText : "Actief — eerste synchronisatie loopt…")
                : "Niet actief. Vul server URL + praktijksleutel in, vink 'actief' aan en sla op; de koppeling start bij de volgende start van het programma.";
        }

        private void LoadBooks(List<int> selected)
        {
            // Both lists and the flag are reset before querying, so a failed reload leaves an
            // empty list marked as not loaded rather than stale entries.
            booksCheckedListBox.Items.Clear();
            bookIds.Clear();
            booksLoaded = false;
            try
            {
                using (MySqlConnection conn = Database.Connection)
                using (MySqlCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "SELECT `id`, `name` FROM `appointment_books` WHERE `active` = 1 ORDER BY `name`";
                    using (MySqlDataReader reader = cmd.ExecuteReader())
                        while (reader.Read())
                        {
                            int id = Convert.ToInt32(reader["id"]);
                            bookIds.Add(id);
                            // An empty selection starts with every agenda checked; with a
                            // selection of [2, 5], only agendas 2 and 5 start checked.
                            booksCheckedListBox.Items.Add((string)reader["name"], selected.Count == 0 || selected.Contains(id));
                        }
                }
                booksLoaded = true;
            }
            catch { }
        }

        protected override void OnSave()
        {
            Preferences.Set("onlinebooking.enabled", enabledCheckBox.Checked);
            Preferences.Set("onlinebooking.url", urlTextBox.Text.Trim());
            Preferences.Set("onlinebooking.key", keyTextBox.Text.Trim());
            Preferences.Set("onlinebooking.secret", secretTextBox.Text.Trim());
            List<string> chosen = new List<string>();
            // Maps checked indexes back to ids. With agendas 1, 2 and 3 loaded and only 1 and 3
            // checked, the stored value is "1,3"; with all three checked, it is the empty string.
            for (int i = 0; i < bookIds.Count; i++)
                if (booksCheckedListBox.GetItemChecked(i))
                    chosen.Add(bookIds[i].ToString());
            // An empty string is stored when every agenda is checked, which the sync reads as "all
            // agendas", so agendas added later are included automatically. "0" stands for none.
            if (booksLoaded)
                Preferences.Set("onlinebooking.books", chosen.Count == bookIds.Count ? "" : chosen.Count == 0 ? "0" : string.Join(",", chosen));
            // apply without a program restart
            try { OnlineBookingSync.StartIfConfigured(); } catch { }
        }
    }
}
