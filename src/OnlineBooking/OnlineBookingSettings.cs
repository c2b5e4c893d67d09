using System.Collections.Generic;
using System.Linq;

namespace Dalritor.OnlineBooking
{
    /// <summary>
    /// Instellingen voor online boeken, opgeslagen onder de sleutels 'onlinebooking.*'.
    /// </summary>
    public static class OnlineBookingSettings
    {
        /// <summary>
        /// Read via Preferences; the Preferences scope is not set here.
        /// </summary>
        public const string KeyEnabled = "onlinebooking.enabled";
        public const string KeyServerUrl = "onlinebooking.url";
        public const string KeyPracticeKey = "onlinebooking.key";
        public const string KeySecret = "onlinebooking.secret";
        /// <summary>Komma-gescheiden book_id's.</summary>
        public const string KeyBooks = "onlinebooking.books";

        public static bool Enabled => Preferences.GetBool(KeyEnabled, false);

        /// <summary>
        /// Values are trimmed on read, so stray whitespace in settings is harmless.
        /// </summary>
        public static string ServerUrl => Preferences.GetString(KeyServerUrl, "").Trim();

        public static string PracticeKey => Preferences.GetString(KeyPracticeKey, "").Trim();

        public static string Secret => Preferences.GetString(KeySecret, "").Trim();

        /// <summary>
        /// Invalid, negative and duplicate entries are dropped, keeping first-seen order: "
        /// 3,x,3,-1,5" gives [3, 5]. A lone 0, saved when no agenda is chosen, matches no agenda.
        /// </summary>
        public static List<int> BookIds
        {
            get
            {
                List<int> ids = new List<int>();
                foreach (string part in Preferences.GetString(KeyBooks, "").Split(','))
                {
                    if (int.TryParse(part.Trim(), out int id) && id >= 0 && !ids.Contains(id))
                        ids.Add(id);
                }
                return ids;
            }
        }

        /// <summary>Server-URL + praktijksleutel ingevuld — het "gekoppeld"-criterium.</summary>
        public static bool IsPaired => ServerUrl.Length > 0 && PracticeKey.Length > 0;
    }
}
