/*
 * Seeds reference data and a medical procedure catalog, and holds the speciality registry and
 * translation overrides used with it. Bootstrap runs every seeding step on a connection the caller
 * supplies and reports progress through an optional callback; SelfHeal reruns only the procedure
 * and appointment-category steps on a connection from Database.Connection. Each table seed first
 * counts rows in its target table and does nothing when any exist, so repeated calls add no
 * duplicates, while default settings rely on INSERT IGNORE instead. MedicalSpecialities.All drives
 * both the procedure catalog and the appointment categories, so editing it changes what a later
 * seed writes.
 */
using System;
using System.Collections.Generic;
using MySql.Data.MySqlClient;
using Dalritor.Data;

namespace Dalritor.Medical
{
    /// <summary>
    /// Medical bootstrap data for a FRESH install (empty database only).
    ///
    /// Seed inserts run only when their own table is still empty; default settings
    /// never overwrite keys that already exist.
    /// </summary>
    public static class MedicalCatalogSeed
    {
        /// <summary>
        /// Loads the base reference data and the medical catalog into an empty database.
        /// </summary>
        public static void Bootstrap(MySqlConnection conn, Action<string> report)
        {
            // report may be null; each progress message is then skipped.
            if (report != null) report("Loading countries and base reference data...");
            // The steps do not read each other's rows; each checks only its own table, so a filled
            // table is skipped while the others still run.
            SeedCountries(conn);
            SeedSingleRow(conn, "patient_types",
                "INSERT INTO `patient_types` (`description`, `default`) VALUES ('Standard', 1)");
            SeedSingleRow(conn, "referrers",
                "INSERT INTO `referrers` (`name`, `active`) VALUES ('(None)', 1)");
            SeedAnesthesia(conn);

            if (report != null) report("Loading the medical catalog (all specialities)...");
            SeedMedicalProcedures(conn);
            SeedMedicalAppointmentCategories(conn);
            // Default settings come last and have no emptiness check; they only add reminder keys
            // that are missing.
            SeedDefaultSettings(conn);
        }

        /// <summary>
        /// Seeds the medical catalog and the appointment categories when their tables are still empty.
        /// </summary>
        public static void SelfHeal()
        {
            // This connection is disposed when SelfHeal returns, whereas Bootstrap leaves
            // disposing its connection to the caller.
            using (MySqlConnection conn = Database.Connection)
            {
                // With no connection available nothing is seeded and no error is raised.
                if (conn == null) return;

                // Both calls do nothing when their tables already hold rows, so repeated calls do
                // not duplicate the catalog or categories.
                SeedMedicalProcedures(conn);
                SeedMedicalAppointmentCategories(conn);
            }
        }

        // ------------------------------------------------------------------
        // Building blocks
        // ------------------------------------------------------------------
        private static long Count(MySqlConnection conn, string table)
        {
            using (MySqlCommand cmd = conn.CreateCommand())
            {
                // The table name is placed between backticks in the SQL text rather than bound;
                // every caller here passes a fixed literal.
                cmd.CommandText = "SELECT COUNT(*) FROM `" + table + "`";
                // COUNT(*) comes back as a boxed number; Convert.ToInt64 turns it into the long
                // compared against 0 by callers.
                return Convert.ToInt64(cmd.ExecuteScalar());
            }
        }

        private static void SeedSingleRow(MySqlConnection conn, string table, string insert)
        {
            // Emptiness alone decides: a table holding any row, even one unrelated to this insert,
            // receives nothing.
            if (Count(conn, table) > 0) return;
            using (MySqlCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = insert;
                cmd.ExecuteNonQuery();
            }
        }

        // ------------------------------------------------------------------
        // Reference data
        // ------------------------------------------------------------------
        private static void SeedCountries(MySqlConnection conn)
        {
            // All countries go into one multi-row INSERT built as text, so the whole list is a
            // single round trip.
            if (Count(conn, "countries") > 0) return;

            var sb = new System.Text.StringBuilder(
                "INSERT INTO `countries` (`description`, `code`, `active`, `default`) VALUES ");
            for (int i = 0; i < FreshInstallSeed.Iso3166.Length; i++)
            {
                string row = FreshInstallSeed.Iso3166[i];
                // Each row is name, '|', code; the last '|' splits them, so a name may contain
                // '|': for A|B|CD the name is A|B and the code CD. A row with no '|' gives -1 and
                // Substring throws.
                int sep = row.LastIndexOf('|');
                // Single quotes in the name are doubled because the value is written into a SQL
                // string literal, not bound as a parameter.
                string name = row.Substring(0, sep).Replace("'", "''");
                string code = row.Substring(sep + 1);
                if (i > 0) sb.Append(',');
                // Every seeded country is active (1) and none is marked default (0).
                sb.Append("('").Append(name).Append("','").Append(code).Append("',1,0)");
            }
            using (MySqlCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = sb.ToString();
                cmd.ExecuteNonQuery();
            }
        }

        private static void SeedAnesthesia(MySqlConnection conn)
        {
            // The five anesthetics share one insert, so they are added all together or not at all,
            // depending only on whether anesthesia is empty.
            SeedSingleRow(conn, "anesthesia",
                "INSERT INTO `anesthesia` (`description`) VALUES " +
                "('Articaine 4% 1:100.000'),('Articaine 4% 1:200.000'),('Lidocaine 2% 1:80.000')," +
                "('Mepivacaine 3% (plain)'),('Prilocaine 3% + felypressin')");
        }

        // ------------------------------------------------------------------
        // Medical catalog
        // ------------------------------------------------------------------
        private static void SeedMedicalProcedures(MySqlConnection conn)
        {
            // Only an empty procedures table triggers seeding; procedure_lists and
            // procedure_categories are not checked, so existing rows there stay and new categories
            // are added beside them.
            if (Count(conn, "procedures") > 0) return;

            // 0 means no list has been found yet; auto-increment ids start above 0.
            long listId = 0;
            using (MySqlCommand cmd = conn.CreateCommand())
            {
                // Reuses the lowest existing list id; listId stays 0 when the table is empty or
                // the first id is NULL.
                cmd.CommandText = "SELECT `id` FROM `procedure_lists` ORDER BY `id` LIMIT 1";
                object first = cmd.ExecuteScalar();
                if (first != null && first != DBNull.Value)
                    listId = Convert.ToInt64(first);
            }
            if (listId == 0)
            {
                using (MySqlCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "INSERT INTO `procedure_lists` (`description`, `active`) VALUES ('Medical catalog — all specialities', 1)";
                    cmd.ExecuteNonQuery();
                    // LastInsertedId is the auto-increment id of the new list, shared by every
                    // category and procedure inserted below.
                    listId = cmd.LastInsertedId;
                }
            }
            // One category per speciality, named after it, inserted in the order of
            // MedicalSpecialities.All.
            foreach (MedicalSpeciality sp in MedicalSpecialities.All)
            {
                long categoryId;
                using (MySqlCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "INSERT INTO `procedure_categories` (`procedure_list_id`, `description`) VALUES (?listId, ?description)";
                    cmd.Parameters.Add("?listId", MySqlDbType.Int64).Value = listId;
                    cmd.Parameters.Add("?description", MySqlDbType.VarChar).Value = sp.Name;
                    cmd.ExecuteNonQuery();
                    // This new id ties the speciality's procedures to its category in the
                    // following insert.
                    categoryId = cmd.LastInsertedId;
                }
                // One multi-row statement per category instead of one round trip per procedure.
                System.Text.StringBuilder proceduresSql = new System.Text.StringBuilder(
                    "INSERT INTO `procedures` (`procedure_category_id`, `procedure_list_id`, `code`, `description`, `notes`, `price`, `has_element`) VALUES ");
                for (int i = 0; i < sp.SeedProcedures.Length; i++)
                {
                    if (i > 0) proceduresSql.Append(',');
                    // The code is the speciality code plus a two-digit, 1-based position: GM with
                    // index 0 gives GM01, index 11 gives GM12.
                    string pcode = sp.Code + (i + 1).ToString("00");
                    // Ids are appended as numbers and names have quotes doubled; each seeded
                    // procedure gets empty notes, price 0.00 and has_element 0.
                    proceduresSql.Append('(').Append(categoryId)
                        .Append(",").Append(listId)
                        .Append(",'").Append(pcode)
                        .Append("','").Append(sp.SeedProcedures[i].Replace("'", "''"))
                        .Append("','',0.00,0)");
                }
                // Each speciality needs at least one seed procedure, since an empty array would
                // leave nothing after VALUES.
                using (MySqlCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = proceduresSql.ToString();
                    cmd.ExecuteNonQuery();
                }
            }
            using (MySqlCommand cmd = conn.CreateCommand())
            {
                // Only point the setting at this list when no valid list id is stored yet.
                cmd.CommandText = "SELECT `value` FROM `settings` WHERE `key` = 'procedure_list_id'";
                object existing = cmd.ExecuteScalar();
                // A missing row, NULL, non-numeric or non-positive stored value leaves this at 0
                // or below, which counts as no valid list.
                int listIdForSetting = 0;
                if (existing != null && existing != DBNull.Value)
                    int.TryParse(Convert.ToString(existing), out listIdForSetting);

                // A stored positive id is kept even when it names another list, so an existing
                // choice is not moved to the seeded list.
                if (listIdForSetting <= 0)
                {
                    using (MySqlCommand set = conn.CreateCommand())
                    {
                        // The upsert covers both cases: with no row it inserts one, and an invalid
                        // stored value is replaced; ?value is bound for both places it appears.
                        set.CommandText = "INSERT INTO `settings` (`key`, `value`) VALUES ('procedure_list_id', ?value) " +
                                          "ON DUPLICATE KEY UPDATE `value` = ?value";
                        set.Parameters.Add("?value", MySqlDbType.VarChar).Value = listId.ToString();
                        set.ExecuteNonQuery();
                    }
                }
            }
        }

        private static void SeedMedicalAppointmentCategories(MySqlConnection conn)
        {
            // Seeded only when appointment_categories is empty, in one statement: one row per
            // speciality, 20 in all, plus Emergency, giving 21 rows.
            if (Count(conn, "appointment_categories") > 0) return;

            var sb = new System.Text.StringBuilder(
                "INSERT INTO `appointment_categories` (`description`, `color`, `default`, `duration`, `active`) VALUES ");
            bool first = true;
            foreach (MedicalSpeciality s in MedicalSpecialities.All)
            {
                if (!first) sb.Append(',');
                first = false;
                // Only the speciality keyed general becomes the default category; every row gets
                // duration 30 and is active.
                bool isDefault = s.Key == "general";
                // The accent colour is stored as a #RRGGBB string produced by Hex.
                sb.Append("('").Append(s.Name.Replace("'", "''"))
                  .Append("','").Append(Hex(s.Accent)).Append("',")
                  .Append(isDefault ? 1 : 0).Append(",30,1)");
            }
            // Plus one generic category for acute slots.
            sb.Append(",('Emergency','#FF5C7A',0,30,1)");
            using (MySqlCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = sb.ToString();
                cmd.ExecuteNonQuery();
            }
        }

        private static void SeedDefaultSettings(MySqlConnection conn)
        {
            using (MySqlCommand cmd = conn.CreateCommand())
            {
                // INSERT IGNORE skips rows whose key already exists, so reminder settings already
                // set are kept and only missing keys are added.
                cmd.CommandText =
                    "INSERT IGNORE INTO `settings` (`key`, `value`) VALUES " +
                    "('reminders.email','True'),('reminders.email.template','0')," +
                    "('reminders.period','1'),('reminders.sms','False')," +
                    "('reminders.sms.template','0')";
                cmd.ExecuteNonQuery();
            }
        }

        internal static string Hex(System.Drawing.Color c)
        {
            // Alpha is dropped and each channel becomes two uppercase hex digits: FromArgb(46,
            // 139, 139) gives #2E8B8B.
            return "#" + c.R.ToString("X2") + c.G.ToString("X2") + c.B.ToString("X2");
        }
    }

    // =====================================================================
    // Speciality registry.
    // =====================================================================
    public sealed class MedicalSpeciality
    {
        /// <summary>Stable machine key ("general").</summary>
        public string Key { get; }
        /// <summary>Display name.</summary>
        public string Name { get; }
        /// <summary>Short code prefix used in seeded procedure codes ("GM01").</summary>
        public string Code { get; }
        /// <summary>Colour used for the speciality's appointment category.</summary>
        public System.Drawing.Color Accent { get; }
        /// <summary>Body-diagram regions associated with this speciality.</summary>
        public string[] FocusRegions { get; }
        /// <summary>Seed procedures, name only. Codes are derived from Code and position.</summary>
        public string[] SeedProcedures { get; }

        /// <summary>
        /// The arrays are stored as given, not copied, so changing a passed array later also
        /// changes this speciality.
        /// </summary>
        internal MedicalSpeciality(string key, string name, string code,
            System.Drawing.Color accent, string[] focusRegions, string[] seedProcedures)
        {
            Key = key; Name = name; Code = code; Accent = accent;
            FocusRegions = focusRegions; SeedProcedures = seedProcedures;
        }

        /// <summary>
        /// String conversion yields the display name, so showing a speciality as text shows its
        /// Name.
        /// </summary>
        public override string ToString() { return Name; }
    }

    public static class MedicalSpecialities
    {
        /// <summary>Find a speciality by its stable key; null when unknown.</summary>
        public static MedicalSpeciality Get(string key)
        {
            // Array.Find scans All in order and returns the first match, or null when nothing
            // matches.
            return Array.Find(All, delegate(MedicalSpeciality s)
            {
                // Matching ignores case, so General and GENERAL both find general; a null key
                // matches no entry because every Key here is non-null.
                return string.Equals(s.Key, key, StringComparison.OrdinalIgnoreCase);
            });
        }

        /// <summary>
        /// Display name for a key; the key itself when unknown, "" for a null key.
        /// </summary>
        public static string NameOf(string key)
        {
            MedicalSpeciality sp = Get(key);
            // NameOf("cardiology") gives Cardiology, NameOf("xyz") gives xyz, and NameOf(null)
            // gives an empty string.
            return sp != null ? sp.Name : (key ?? "");
        }

        /// <summary>
        /// This order sets the insert order of seeded categories and procedures; keys must stay
        /// unique for Get, and codes distinct so seeded procedure codes do not repeat.
        /// </summary>
        public static readonly MedicalSpeciality[] All = new MedicalSpeciality[]
        {
            new MedicalSpeciality("general", "General & Family Medicine", "GM",
                System.Drawing.Color.FromArgb(46, 139, 139),
                new string[] { "sternum", "abdomen_umbilical", "head_scalp" },
                new string[] {
                    "New patient intake & full examination",
                    "Follow-up consultation",
                    "Preventive health check (adult)",
                    "Vaccination / immunization",
                    "Blood pressure profile",
                    "ECG (resting, 12-lead)",
                    "Spirometry (basic)",
                    "Wound care / dressing change",
                    "Home visit",
                    "Telephone / video consultation",
                    "Medical certificate / fitness statement",
                    "Chronic disease review (diabetes / COPD / CVD)" }),

            new MedicalSpeciality("cardiology", "Cardiology", "CA",
                System.Drawing.Color.FromArgb(192, 57, 43),
                new string[] { "organ_heart", "sternum", "neck_front" },
                new string[] {
                    "Cardiology consultation",
                    "ECG (resting, 12-lead)",
                    "Exercise stress test (ergometry)",
                    "24h Holter monitoring",
                    "24h ambulatory blood pressure monitoring",
                    "Transthoracic echocardiography",
                    "Pacemaker / ICD follow-up check",
                    "Cardiovascular risk assessment",
                    "Anticoagulation management review",
                    "Pre-operative cardiac clearance" }),

            new MedicalSpeciality("pulmonology", "Pulmonology", "PU",
                System.Drawing.Color.FromArgb(43, 125, 192),
                new string[] { "organ_lung_left", "organ_lung_right", "chest_left", "chest_right" },
                new string[] {
                    "Pulmonology consultation",
                    "Full spirometry with bronchodilator test",
                    "Body plethysmography",
                    "Pulse oximetry / capnography",
                    "Asthma control review",
                    "COPD management review",
                    "Allergy screening (inhalant panel)",
                    "Smoking cessation program visit",
                    "Sleep apnea screening (home polygraphy)",
                    "Oxygen therapy assessment" }),

            new MedicalSpeciality("gastroenterology", "Gastroenterology", "GE",
                System.Drawing.Color.FromArgb(200, 138, 43),
                new string[] { "abdomen_epigastric", "abdomen_ruq", "abdomen_luq", "organ_stomach", "organ_liver" },
                new string[] {
                    "Gastroenterology consultation",
                    "Abdominal ultrasound",
                    "Gastroscopy (diagnostic)",
                    "Colonoscopy (diagnostic)",
                    "Helicobacter pylori breath test",
                    "Liver panel review & fibroscan referral",
                    "IBD monitoring visit",
                    "Dietary / reflux management plan",
                    "Hemorrhoid treatment (rubber band ligation)",
                    "Stool diagnostics review" }),

            new MedicalSpeciality("neurology", "Neurology", "NE",
                System.Drawing.Color.FromArgb(108, 63, 153),
                new string[] { "head_scalp", "organ_brain", "spine_cervical", "spine_lumbar" },
                new string[] {
                    "Neurology consultation",
                    "EEG (electroencephalography)",
                    "EMG / nerve conduction study",
                    "Headache / migraine management visit",
                    "Vertigo & balance assessment",
                    "Cognitive assessment (MMSE / MoCA)",
                    "Epilepsy follow-up",
                    "Parkinson follow-up",
                    "Polyneuropathy work-up",
                    "Botulinum toxin therapy (neurological)" }),

            new MedicalSpeciality("orthopedics", "Orthopedics & Traumatology", "OR",
                System.Drawing.Color.FromArgb(93, 109, 126),
                new string[] { "knee_left", "knee_right", "shoulder_left", "shoulder_right", "spine_lumbar", "hip_left", "hip_right" },
                new string[] {
                    "Orthopedic consultation",
                    "Joint injection (corticosteroid)",
                    "Intra-articular hyaluronic acid injection",
                    "Fracture follow-up & cast change",
                    "Musculoskeletal ultrasound",
                    "Gait & posture analysis",
                    "Sports injury assessment",
                    "Osteoporosis assessment (DEXA referral)",
                    "Shoulder impingement work-up",
                    "Knee arthroscopy (day surgery)" }),

            new MedicalSpeciality("dermatology", "Dermatology & Venereology", "DE",
                System.Drawing.Color.FromArgb(196, 91, 124),
                new string[] { "skin_general", "forearm_left", "forearm_right", "head_scalp" },
                new string[] {
                    "Dermatology consultation",
                    "Full-body skin cancer screening (dermatoscopy)",
                    "Lesion excision (minor surgery)",
                    "Cryotherapy (warts / actinic keratosis)",
                    "Skin biopsy (punch)",
                    "Acne management visit",
                    "Eczema / psoriasis management visit",
                    "Patch testing (contact allergy)",
                    "Laser therapy session (vascular / pigment)",
                    "Phototherapy session (UVB)" }),

            new MedicalSpeciality("ophthalmology", "Ophthalmology", "OP",
                System.Drawing.Color.FromArgb(63, 81, 181),
                new string[] { "eye_left", "eye_right" },
                new string[] {
                    "Ophthalmology consultation",
                    "Visual acuity & refraction",
                    "Tonometry (intraocular pressure)",
                    "Slit-lamp examination",
                    "Fundoscopy (dilated)",
                    "OCT (retinal imaging)",
                    "Visual field test (perimetry)",
                    "Glaucoma follow-up",
                    "Diabetic retinopathy screening",
                    "Intravitreal injection",
                    "Cataract surgery work-up" }),

            new MedicalSpeciality("ent", "Ear, Nose & Throat", "NT",
                System.Drawing.Color.FromArgb(20, 143, 168),
                new string[] { "ear_left", "ear_right", "nose", "throat", "neck_front" },
                new string[] {
                    "ENT consultation",
                    "Audiometry (pure tone)",
                    "Tympanometry",
                    "Nasal endoscopy",
                    "Laryngoscopy (flexible)",
                    "Ear microsuction / cerumen removal",
                    "Vertigo assessment (vestibular testing)",
                    "Sinusitis management visit",
                    "Snoring / OSA assessment",
                    "Hearing aid evaluation & fitting referral" }),

            new MedicalSpeciality("gynecology", "Gynecology & Obstetrics", "GY",
                System.Drawing.Color.FromArgb(209, 78, 142),
                new string[] { "pelvis_groin", "abdomen_rlq", "abdomen_llq" },
                new string[] {
                    "Gynecology consultation",
                    "Cervical smear (PAP test)",
                    "Transvaginal ultrasound",
                    "Prenatal check-up (per trimester)",
                    "Obstetric ultrasound (growth scan)",
                    "Contraception consultation / IUD placement",
                    "Colposcopy",
                    "Menopause management visit",
                    "Fertility work-up (initial)",
                    "HPV vaccination" }),

            new MedicalSpeciality("pediatrics", "Pediatrics", "PD",
                System.Drawing.Color.FromArgb(230, 126, 34),
                new string[] { "sternum", "abdomen_umbilical", "ear_left", "ear_right" },
                new string[] {
                    "Pediatric consultation",
                    "Well-child check & growth monitoring",
                    "Childhood vaccination (schedule)",
                    "Developmental screening",
                    "Newborn examination",
                    "School / sports fitness examination",
                    "Asthma review (child)",
                    "Allergy testing (child)",
                    "Acute infection visit (child)",
                    "Adolescent health consultation" }),

            new MedicalSpeciality("urology", "Urology", "UR",
                System.Drawing.Color.FromArgb(46, 109, 164),
                new string[] { "pelvis_groin", "organ_bladder", "flank_left", "flank_right" },
                new string[] {
                    "Urology consultation",
                    "Urinalysis & flow measurement (uroflowmetry)",
                    "Bladder / renal ultrasound",
                    "PSA screening & prostate assessment",
                    "Cystoscopy (diagnostic)",
                    "Vasectomy (day procedure)",
                    "Kidney stone follow-up (ESWL referral)",
                    "Incontinence assessment",
                    "Erectile dysfunction consultation",
                    "Catheter change / bladder instillation" }),

            new MedicalSpeciality("endocrinology", "Endocrinology & Diabetology", "EN",
                System.Drawing.Color.FromArgb(124, 168, 43),
                new string[] { "organ_thyroid", "neck_front", "abdomen_umbilical" },
                new string[] {
                    "Endocrinology consultation",
                    "Diabetes annual review (incl. foot check)",
                    "Continuous glucose monitoring setup",
                    "Insulin therapy adjustment visit",
                    "Thyroid ultrasound",
                    "Thyroid function work-up",
                    "Osteoporosis / bone metabolism work-up",
                    "Obesity / metabolic syndrome program visit",
                    "PCOS work-up",
                    "Adrenal / pituitary function assessment" }),

            new MedicalSpeciality("rheumatology", "Rheumatology", "RH",
                System.Drawing.Color.FromArgb(141, 110, 99),
                new string[] { "wrist_hand_left", "wrist_hand_right", "knee_left", "knee_right", "spine_lumbar" },
                new string[] {
                    "Rheumatology consultation",
                    "Joint ultrasound (synovitis screening)",
                    "Rheumatoid arthritis monitoring (DAS28)",
                    "Biologic therapy administration & monitoring",
                    "Gout management visit",
                    "Osteoarthritis management plan",
                    "Fibromyalgia assessment",
                    "Autoimmune serology review",
                    "Capillaroscopy",
                    "Joint aspiration (arthrocentesis)" }),

            new MedicalSpeciality("psychiatry", "Psychiatry & Psychology", "PS",
                System.Drawing.Color.FromArgb(155, 89, 182),
                new string[] { "head_scalp", "organ_brain" },
                new string[] {
                    "Psychiatric intake assessment",
                    "Psychiatric follow-up (medication review)",
                    "Psychotherapy session (individual)",
                    "Psychotherapy session (group)",
                    "Depression / anxiety screening (PHQ-9 / GAD-7)",
                    "ADHD assessment",
                    "Crisis intervention session",
                    "Addiction medicine consultation",
                    "Sleep disorder consultation",
                    "Psychological testing (battery)" }),

            new MedicalSpeciality("oncology", "Oncology", "ON",
                System.Drawing.Color.FromArgb(74, 74, 74),
                new string[] { "sternum", "abdomen_umbilical", "skin_general" },
                new string[] {
                    "Oncology consultation",
                    "Chemotherapy administration (day unit)",
                    "Immunotherapy administration",
                    "Treatment response evaluation visit",
                    "Survivorship / follow-up visit",
                    "Palliative care consultation",
                    "Port-a-cath flush & care",
                    "Tumor board case review",
                    "Genetic counseling referral visit",
                    "Supportive care (anemia / nausea management)" }),

            new MedicalSpeciality("nephrology", "Nephrology", "NF",
                System.Drawing.Color.FromArgb(31, 78, 121),
                new string[] { "organ_kidney_left", "organ_kidney_right", "flank_left", "flank_right" },
                new string[] {
                    "Nephrology consultation",
                    "Chronic kidney disease staging review",
                    "Renal ultrasound",
                    "24h urine collection analysis",
                    "Dialysis adequacy review",
                    "AV fistula assessment",
                    "Hypertension (renal) work-up",
                    "Electrolyte disorder management",
                    "Kidney transplant follow-up",
                    "Renal biopsy (referral & follow-up)" }),

            new MedicalSpeciality("infectious", "Infectious Diseases", "ID",
                System.Drawing.Color.FromArgb(39, 138, 76),
                new string[] { "skin_general", "sternum", "abdomen_umbilical" },
                new string[] {
                    "Infectious diseases consultation",
                    "Travel medicine consultation & vaccinations",
                    "HIV monitoring visit",
                    "Hepatitis B/C monitoring visit",
                    "Tuberculosis screening (IGRA / Mantoux)",
                    "Antibiotic stewardship review",
                    "Post-exposure prophylaxis consultation",
                    "Fever of unknown origin work-up",
                    "Wound / soft-tissue infection management",
                    "COVID / respiratory infection assessment" }),

            new MedicalSpeciality("physiotherapy", "Physiotherapy & Rehabilitation", "PT",
                System.Drawing.Color.FromArgb(67, 160, 71),
                new string[] { "spine_lumbar", "shoulder_left", "shoulder_right", "knee_left", "knee_right" },
                new string[] {
                    "Physiotherapy intake & movement assessment",
                    "Physiotherapy treatment session",
                    "Manual therapy session",
                    "Post-operative rehabilitation session",
                    "Dry needling session",
                    "Ultrasound / electrotherapy session",
                    "Back school / core stability program",
                    "Lymphedema drainage therapy",
                    "Vestibular rehabilitation session",
                    "Work reintegration assessment" }),

            new MedicalSpeciality("surgery", "General Surgery", "SU",
                System.Drawing.Color.FromArgb(169, 50, 38),
                new string[] { "abdomen_umbilical", "abdomen_rlq", "skin_general" },
                new string[] {
                    "Surgical consultation",
                    "Pre-operative assessment",
                    "Minor surgery (lipoma / cyst excision)",
                    "Abscess incision & drainage",
                    "Ingrown toenail correction",
                    "Hernia assessment (repair referral)",
                    "Post-operative wound check",
                    "Suture / staple removal",
                    "Skin lesion excision with histology",
                    "Proctological examination" })
        };
    }

    /// <summary>
    /// Static translation overrides for the medical wording, keyed by "language|key".
    /// Returns null when no override exists.
    /// </summary>
    public static class MedicalStringOverrides
    {
        public static string Lookup(string key, string lang)
        {
            // A null or empty key or language returns null before the map is consulted.
            if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(lang)) return null;
            string v;
            // The lookup key is the language, '|', then the key: Lookup("settings", "el") searches
            // el|settings; matching is case-sensitive because the dictionary uses the default
            // string comparer.
            return Map.TryGetValue(lang + "|" + key, out v) ? v : null;
        }

        /// <summary>
        /// Only the four entries below exist; any other language and key pair returns null.
        /// </summary>
        private static readonly Dictionary<string, string> Map = new Dictionary<string, string>
        {
            { "el|settings", "Ιατρείο" },
            { "el|procedure_codes_report", "Αναφορά (Ιατρείο)" },
            // Next-visit banner, positional: {0}=date {1}=patient {2}=provider.
            { "da|welcome_message_next_visit", "Den næste aftale er planlagt den {0} for {1} hos læge {2}." },
            { "sv|welcome_message_next_visit", "Nästa bokning har schemalagts den {0} för {1} med läkare {2}." }
        };
    }
}
