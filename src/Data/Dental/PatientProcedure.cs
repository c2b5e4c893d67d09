/*
 * Maps rows of the patient_procedures table to an editable object and writes them back, so each
 * record reads, changes and saves itself. Rows are read through the internal reader constructor,
 * which expects the user_name and procedure_code aliases that every static query adds by joining
 * users and procedures. New objects come from the public constructor and keep an ID of 0 until
 * Save inserts them. Later Save calls update the row, and Delete resets the ID to 0 again. The
 * UserID and ProcedureID setters query the database at once to refresh the cached name and code.
 * Each database method gets a connection from Database.Connection and disposes it before
 * returning.
 */
using System;
using System.Collections.Generic;
using MySql.Data.MySqlClient;

namespace Dalritor.Data.Dental
{
    public class PatientProcedure
    {
        /// <summary>
        /// Zero marks an object with no row yet. Save uses it to choose INSERT over UPDATE, and
        /// Delete returns it to zero.
        /// </summary>
        private int _id;
        private int _patientId;
        /// <summary>
        /// Assigning through UserID also refreshes _userName. A value given to the reader
        /// constructor does not trigger that lookup.
        /// </summary>
        private int _userId;
        private int? _treatmentPlanId;
        private int? _procedureId;
        private int? _materialId;
        private int? _anesthesiaId;
        private int? _invoiceId;
        private int? claimId;
        /// <summary>
        /// Persisted to the element column. Nullable, so a DBNull read from the database stays
        /// null.
        /// </summary>
        private int? _element;
        /// <summary>
        /// Stored as its integer value in the jaw column and cast back on read. The cast does not
        /// check that the number matches a defined member.
        /// </summary>
        private PatientProcedureJaw _jaw;
        /// <summary>
        /// Maps to the price column. _costMaterial and _costTechnical map to price_material and
        /// price_technical.
        /// </summary>
        private decimal _cost;
        private decimal _costMaterial;
        private decimal _costTechnical;
        private bool _free;
        /// <summary>
        /// Stored as an integer. Changing it through the Status setter also moves _datePerformed.
        /// </summary>
        private PatientProcedureStatus _status;
        private DateTime? _datePerformed;
        /// <summary>
        /// Persisted in the element_flags column, not a column named after style.
        /// </summary>
        private int _chartStyle;

        /// <summary>
        /// Filled from the user_name join alias on read, or by UpdateUserData when UserID is set.
        /// </summary>
        private string _userName = "";//Denormalization for performance
        /// <summary>
        /// Filled from the procedure_code join alias on read, or by UpdateProcedureData when
        /// ProcedureID is set. It stays empty when no procedure matches.
        /// </summary>
        private string _procedureCode = "";//Denormalization for performance
        /// <summary>
        /// Persisted in the special_care column.
        /// </summary>
        private string _specialization = "";
        private string _description = "";
        private string _descriptionInvoice = "";
        private string _color = "";
        private string _authorizationNumber = "";
        private string _surfaces = "";
        /// <summary>
        /// Starts at 1 to match the lower bound that the Quantity setter enforces.
        /// </summary>
        private int _quantity = 1;
        /// <summary>
        /// New objects default to today at midnight. Rows read from the database keep their stored
        /// date_added.
        /// </summary>
        private DateTime _dateAdded = DateTime.Today;
        private string _chartColors = "";
        private string _chartOverrides = "";
        private string lineColor = "#000000";
        /// <summary>
        /// Mirrors the history column. The GetByStatus and GetByPatient filters use that column to
        /// separate archived rows.
        /// </summary>
        private bool historical;

        public bool Historical
        {
            get { return historical; }
            set { historical = value; }
        }


        /// <summary>
        /// Every non-nullable column is read with a direct cast, so a DBNull in any of them throws
        /// InvalidCastException. Nullable id columns use `as int?`, which yields null for DBNull
        /// and also for a value not boxed as an Int32.
        /// </summary>
        internal PatientProcedure(MySqlDataReader reader)
        {
            _id = (int)reader["ID"];
            _patientId = (int)reader["patient_id"];
            _userId = (int)reader["user_id"];
            _userName = (string)reader["user_name"];
            _treatmentPlanId = reader["patient_treatment_plan_id"] as int?;
            _procedureId = reader["procedure_id"] as int?;
            // The `?? ""` is needed because GetByTreatmentPlan uses a LEFT JOIN on procedures,
            // where procedure_code can come back as DBNull.
            _procedureCode = (reader["procedure_code"] as string ?? "");
            _materialId = reader["material_id"] as int?;
            _anesthesiaId = reader["anesthesia_id"] as int?;
            _invoiceId = reader["invoice_id"] as int?;
            claimId = reader["claim_id"] as int?;
            _element = reader["element"] as int?;
            _specialization = (string)reader["special_care"];
            _description = (string)reader["description"];
            _descriptionInvoice = (string)reader["invoice_description"];
            _color = (string)reader["color"];
            _authorizationNumber = (string)reader["authorization_number"];
            _jaw = (PatientProcedureJaw)(int)reader["jaw"];
            _surfaces = (string)reader["surfaces"];
            _cost = (decimal)reader["price"];
            _costMaterial = (decimal)reader["price_material"];
            _costTechnical = (decimal)reader["price_technical"];
            _quantity = (int)reader["quantity"];
            _free = (bool)reader["free"];
            _status = (PatientProcedureStatus)(int)reader["status"];
            _dateAdded = (DateTime)reader["date_added"];
            _datePerformed = reader["date_performed"] as DateTime?;
            _chartColors = (string)reader["element_colors"];
            _chartStyle = (int)reader["element_flags"];
            _chartOverrides = (string)reader["element_overrides"];
            lineColor = (string)reader["line_color"];
            historical = (bool)reader["history"];
        }

        /// <summary>
        /// Leaves the ID at 0, so the first Save inserts. All other fields keep their initializer
        /// defaults, such as quantity 1 and today's date added.
        /// </summary>
        public PatientProcedure()
        {
        }

        /// <summary>
        /// Read-only. It is set only by the reader constructor, by Save after an insert, and back
        /// to 0 by Delete.
        /// </summary>
        public int ID
        {
            get { return _id; }
        }

        public int PatientID
        {
            get { return _patientId; }
            set { _patientId = value; }
        }

        public int UserID
        {
            get { return _userId; }
            // Each assignment makes a database round trip through UpdateUserData, even when the
            // value does not change.
            set
            {
                _userId = value;
                UpdateUserData();
            }
        }

        /// <summary>
        /// No setter. The name follows UserID and is empty when no user row matches.
        /// </summary>
        public string UserName
        {
            get { return _userName; }
        }

        public int? TreatmentPlanID
        {
            get { return _treatmentPlanId; }
            set { _treatmentPlanId = value; }
        }

        public int? ProcedureID
        {
            get { return _procedureId; }
            // Each assignment runs UpdateProcedureData. Assigning null clears the cached code
            // without querying.
            set
            {
                _procedureId = value;
                UpdateProcedureData();
            }
        }

        public string ProcedureCode
        {
            get { return _procedureCode; }
        }

        public int? MaterialID
        {
            get { return _materialId; }
            set { _materialId = value; }
        }

        public int? AnesthesiaID
        {
            get { return _anesthesiaId; }
            set { _anesthesiaId = value; }
        }

        public int? InvoiceID
        {
            get { return _invoiceId; }
            set { _invoiceId = value; }
        }

        public int? ClaimID
        {
            get { return claimId; }
            set { claimId = value; }
        }

        public int? Element
        {
            get { return _element; }
            set { _element = value; }
        }

        public string Specialization
        {
            get { return _specialization; }
            // A null assignment is replaced by the literal "000", not by an empty string like the
            // other string setters use.
            set { _specialization = value ?? "000"; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public string InvoiceDescription
        {
            get { return _descriptionInvoice; }
            // Null becomes empty. The column is bound as LongText in Save, unlike the
            // 255-character VarChar used for most strings.
            set { _descriptionInvoice = value ?? ""; }
        }

        public string Color
        {
            get { return _color; }
            set { _color = value; }
        }

        public string AuthorizationNumber
        {
            get { return _authorizationNumber; }
            set { _authorizationNumber = value; }
        }

        public PatientProcedureJaw Jaw
        {
            get { return _jaw; }
            set { _jaw = value; }
        }

        /// <summary>
        /// Surfaces this procedure impacts (if applicate)
        /// </summary>
        public string Surfaces
        {
            get { return _surfaces; }
            set { _surfaces = value; }
        }

        public decimal Cost
        {
            get { return _cost; }
            set { _cost = value; }
        }

        public decimal CostMaterial
        {
            get { return _costMaterial; }
            set { _costMaterial = value; }
        }

        public decimal CostTechnical
        {
            get { return _costTechnical; }
            set { _costTechnical = value; }
        }

        public int Quantity
        {
            get { return _quantity; }
            set
            {
                // Any value below 1 is clamped. For example, 0 or -3 become 1, so CostTotal never
                // drops to zero or goes negative through quantity.
                _quantity = value;
                if (_quantity < 1) _quantity = 1;
            }
        }

        public decimal CostTotal
        {
            // The three unit prices are summed, then multiplied by quantity. Example: cost 100,
            // material 20, technical 5 and quantity 2 give (100 + 20 + 5) * 2 = 250. The Free flag
            // is not applied here.
            get { return (_cost + _costMaterial + _costTechnical) * _quantity; }
        }

        public bool Free
        {
            get { return _free; }
            set { _free = value; }
        }

        public PatientProcedureStatus Status
        {
            get { return _status; }
            set
            {
                // Assigning the current status does nothing, so an existing performed date is not
                // touched.
                if (value != _status)
                {
                    _status = value;
                    if (_status == PatientProcedureStatus.Planned)
                    {
                        // Returning to Planned always wipes the performed date, including one set
                        // earlier through DatePerformed.
                        _datePerformed = null;
                    }
                    else
                    {
                        // Any other status keeps an existing date and fills in only a missing one.
                        // Setting DatePerformed before Status therefore preserves a chosen date,
                        // while the reverse order leaves it at today.
                        if (_datePerformed == null) _datePerformed = DateTime.Today;
                    }
                }
            }
        }

        /// <summary>
        /// Date added/updated
        /// </summary>
        public DateTime DateAdded
        {
            // No setter. Save writes the loaded or default value back unchanged.
            get { return _dateAdded; }
        }

        /// <summary>
        /// Date performed - cleared while the procedure is planned
        /// </summary>
        public DateTime? DatePerformed
        {
            get { return _datePerformed; }
            // Writes directly, without the Status rules. It can hold a date while the status is
            // Planned until Status next changes.
            set { _datePerformed = value; }
        }

        public string ChartColors
        {
            get { return _chartColors; }
            // Null becomes empty, so the value bound in Save is never null.
            set { _chartColors = value ?? ""; }
        }

        public int ChartStyle
        {
            get { return _chartStyle; }
            set { _chartStyle = value; }
        }

        public string ChartOverrides
        {
            get { return _chartOverrides; }
            set { _chartOverrides = value ?? ""; }
        }

        public string LineColor
        {
            get { return lineColor; }
            // Null falls back to the same "#000000" default that the field starts with.
            set { lineColor = value ?? "#000000"; }
        }

        /// <summary>
        /// Update user name from db
        /// </summary>
        private void UpdateUserData()
        {
            // Cleared first, so an unmatched user ID leaves an empty name rather than the previous
            // user's name.
            _userName = "";
            using (MySqlConnection conn = Database.Connection)
            using (MySqlCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = "SELECT Name FROM users WHERE ID = ?userId";
                cmd.Parameters.Add("?userId", MySqlDbType.Int32).Value = _userId;
                using (MySqlDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        // Only the first row's Name is used, and it is cast straight to string.
                        _userName = (string)reader[0];
                    }
                }
            }
        }

        private void UpdateProcedureData()
        {
            _procedureCode = "";
            // A null ID skips the query and leaves the code empty from the previous line.
            if (!_procedureId.HasValue) return;
            using (MySqlConnection conn = Database.Connection)
            using (MySqlCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = "SELECT `code` FROM `procedures` WHERE `id` = ?id";
                cmd.Parameters.Add("?id", MySqlDbType.Int32).Value = _procedureId;
                using (MySqlDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        _procedureCode = (string)reader[0];
                    }
                }
            }
        }

        /// <summary>
        /// All shared parameters are bound once before the branch. The same set then serves both
        /// the INSERT and the UPDATE text, and only the UPDATE adds ?id.
        /// </summary>
        public void Save()
        {
            using (MySqlConnection connection = Database.Connection)
            using (MySqlCommand command = connection.CreateCommand())
            {
                command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = _patientId;
                command.Parameters.Add("?userId", MySqlDbType.Int32).Value = _userId;
                // Nullable ids are converted to DBNull.Value when null, so the column receives SQL
                // NULL.
                command.Parameters.Add("?treatmentPlanId", MySqlDbType.Int32).Value = (_treatmentPlanId != null ? (int)_treatmentPlanId : (object)DBNull.Value);
                command.Parameters.Add("?procedureId", MySqlDbType.Int32).Value = _procedureId;
                command.Parameters.Add("?materialId", MySqlDbType.Int32).Value = (_materialId != null ? (int)_materialId : (object)DBNull.Value);
                command.Parameters.Add("?anesthesiaId", MySqlDbType.Int32).Value = (_anesthesiaId != null ? (int)_anesthesiaId : (object)DBNull.Value);
                command.Parameters.Add("?invoiceId", MySqlDbType.Int32).Value = (_invoiceId != null ? (int)_invoiceId : (object)DBNull.Value);
                command.Parameters.Add("?claim_id", MySqlDbType.Int32).Value = (claimId != null ? (int)claimId : (object)DBNull.Value);
                command.Parameters.Add("?element", MySqlDbType.VarChar, 255).Value = _element;
                command.Parameters.Add("?specialization", MySqlDbType.VarChar, 255).Value = _specialization;
                command.Parameters.Add("?description", MySqlDbType.VarChar, 255).Value = _description;
                command.Parameters.Add("?descriptionInvoice", MySqlDbType.LongText).Value = _descriptionInvoice;
                command.Parameters.Add("?color", MySqlDbType.VarChar, 255).Value = _color;
                command.Parameters.Add("?authorizationNumber", MySqlDbType.VarChar, 255).Value = _authorizationNumber;
                command.Parameters.Add("?jaw", MySqlDbType.Int32).Value = (int)_jaw;
                command.Parameters.Add("?surfaces", MySqlDbType.VarChar, 255).Value = _surfaces;
                command.Parameters.Add("?cost", MySqlDbType.Decimal).Value = _cost;
                command.Parameters.Add("?costMaterial", MySqlDbType.Decimal).Value = _costMaterial;
                command.Parameters.Add("?costTechnical", MySqlDbType.Decimal).Value = _costTechnical;
                command.Parameters.Add("?quantity", MySqlDbType.Int32).Value = _quantity;
                command.Parameters.Add("?free", MySqlDbType.Bit).Value = _free;
                command.Parameters.Add("?status", MySqlDbType.Int32).Value = (int)_status;
                command.Parameters.Add("?dateAdded", MySqlDbType.Datetime).Value = _dateAdded;
                // A null performed date, such as one cleared by switching to Planned, is stored as
                // SQL NULL.
                command.Parameters.Add("?datePerformed", MySqlDbType.Datetime).Value = (_datePerformed != null ? (DateTime)_datePerformed : (object)DBNull.Value);
                command.Parameters.Add("?chartColors", MySqlDbType.VarChar, 255).Value = _chartColors;
                command.Parameters.Add("?chartStyle", MySqlDbType.Int32).Value = _chartStyle;
                command.Parameters.Add("?chartOverrides", MySqlDbType.VarChar, 255).Value = _chartOverrides;
                command.Parameters.Add("?lineColor", MySqlDbType.VarChar, 255).Value = lineColor;
                command.Parameters.Add("?history", MySqlDbType.Bit).Value = historical;
                // Zero identifies an unsaved object from the public constructor or one reset by
                // Delete.
                if (_id == 0)
                {
                    command.CommandText = "INSERT INTO patient_procedures (patient_id, user_id, patient_treatment_plan_id, procedure_id, material_id, anesthesia_id, invoice_id, claim_id, element, special_care, description, invoice_description, color, authorization_number, jaw, surfaces, price, price_material, price_technical, quantity, free, status, date_added, date_performed, element_colors, element_flags, element_overrides, line_color, history) VALUES (?patientId, ?userId, ?treatmentPlanId, ?procedureId, ?materialId, ?anesthesiaId, ?invoiceId, ?claim_id, ?element, ?specialization, ?description, ?descriptionInvoice, ?color, ?authorizationNumber, ?jaw, ?surfaces, ?cost, ?costMaterial, ?costTechnical, ?quantity, ?free, ?status, ?dateAdded, ?datePerformed, ?chartColors, ?chartStyle, ?chartOverrides, ?lineColor, ?history)";
                    command.ExecuteNonQuery();
                    // LastInsertedId is a long and is narrowed to int. From here on, later Save
                    // calls on this object update the same row.
                    _id = (int)command.LastInsertedId;
                }
                else
                {
                    command.CommandText = "UPDATE patient_procedures SET patient_id = ?patientId, user_id = ?userId, patient_treatment_plan_id = ?treatmentPlanId, procedure_id = ?procedureId, material_id = ?materialId, anesthesia_id = ?anesthesiaId, invoice_id = ?invoiceId, claim_id = ?claim_id, element = ?element, special_care = ?specialization, description = ?description, invoice_description = ?descriptionInvoice, color = ?color, authorization_number = ?authorizationNumber, jaw = ?jaw, surfaces = ?surfaces, price = ?cost, price_material = ?costMaterial, price_technical = ?costTechnical, quantity = ?quantity, free = ?free, status = ?status, date_added = ?dateAdded, date_performed = ?datePerformed, element_colors = ?chartColors, element_flags = ?chartStyle, element_overrides = ?chartOverrides, line_color = ?lineColor, history = ?history WHERE id = ?id";
                    // Added only in this branch because the INSERT text has no ?id placeholder.
                    command.Parameters.Add("?id", MySqlDbType.Int32).Value = _id;
                    command.ExecuteNonQuery();
                }
            }
        }

        public void Delete()
        {
            // An unsaved object returns at once, with no query.
            if (_id == 0 || _status == PatientProcedureStatus.Closed) return; // Don't enable deleting a procedure that's been closed - use invoice items
            using (MySqlConnection connection = Database.Connection)
            using (MySqlCommand command = connection.CreateCommand())
            {
                command.CommandText = "DELETE FROM patient_procedures WHERE ID = ?id";
                command.Parameters.Add("?id", MySqlDbType.Int32).Value = _id;
                command.ExecuteNonQuery();
            }

            // Resetting to 0 detaches the object from the deleted row. A later Save inserts it as
            // a new row with a new ID.
            _id = 0;
        }

        /// <summary>
        /// This is the only query that LEFT JOINs procedures, so rows with no matching procedure
        /// are still returned, with an empty code. The inner join on users drops rows whose user_id
        /// has no user.
        /// </summary>
        public static List<PatientProcedure> GetByTreatmentPlan(int treatmentPlanId)
        {
            List<PatientProcedure> procedures = new List<PatientProcedure>();
            using (MySqlConnection connection = Database.Connection)
            using (MySqlCommand command = connection.CreateCommand())
            {
                command.CommandText = "SELECT ph.*, u.Name AS user_name, proc.`code` AS procedure_code FROM patient_procedures ph JOIN users u ON u.id = ph.user_id LEFT JOIN `procedures` proc ON proc.`id` = ph.procedure_id WHERE ph.patient_treatment_plan_id = ?treatmentPlanId";
                command.Parameters.Add("?treatmentPlanId", MySqlDbType.Int32).Value = treatmentPlanId;
                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        procedures.Add(new PatientProcedure(reader));
                    }
                }
            }
            return procedures;
        }


        /// <summary>
        /// A null treatmentPlanId matches only rows with no plan, not rows across all plans.
        /// includeHistory true adds no history filter, so archived and current rows are both
        /// returned.
        /// </summary>
        public static List<PatientProcedure> GetByPatient(int patientId, int? treatmentPlanId, bool includeHistory)
        {
            List<PatientProcedure> procedures = new List<PatientProcedure>();
            using (MySqlConnection connection = Database.Connection)
            using (MySqlCommand command = connection.CreateCommand())
            {
                // The trailing space keeps the appended AND clause separate from the placeholder.
                // Inner joins drop rows with no matching user or procedure.
                command.CommandText = "SELECT ph.*, u.Name AS user_name, proc.`code` AS procedure_code FROM patient_procedures ph JOIN users u ON u.id = ph.user_id JOIN `procedures` proc ON proc.`id` = ph.procedure_id WHERE ph.patient_id = ?patientId ";
                if (treatmentPlanId != null)
                {
                    command.CommandText += "AND ph.patient_treatment_plan_id = ?treatmentPlanId";
                    command.Parameters.Add("?treatmentPlanId", MySqlDbType.Int32).Value = (int)treatmentPlanId;
                }
                else
                {
                    command.CommandText += "AND ph.patient_treatment_plan_id IS NULL";
                }
                if (!includeHistory)
                {
                    // The leading space is needed because the plan clause before it ends without
                    // one.
                    command.CommandText += " AND ph.history = 0";
                }
                command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        procedures.Add(new PatientProcedure(reader));
                    }
                }
            }
            return procedures;
        }
        
        
        
        /// <summary>
        /// Rows match only when date_added equals the given date, along with the patient and
        /// procedure. The result is a list because several rows can share all three values.
        /// </summary>
        public static List<PatientProcedure> GetByPatientAndProcedure(int patientId, int procedureId, DateTime date)
        {
            List<PatientProcedure> procedures = new List<PatientProcedure>();
            using (MySqlConnection connection = Database.Connection)
            using (MySqlCommand command = connection.CreateCommand())
            {
                command.CommandText = "SELECT ph.*, u.Name AS user_name, proc.`code` AS procedure_code FROM patient_procedures ph JOIN users u ON u.id = ph.user_id JOIN `procedures` proc ON proc.`id` = ph.procedure_id WHERE ph.patient_id = ?patientId AND ph.procedure_id = ?procedureId AND date_added = ?date";
                command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
                command.Parameters.Add("?procedureId", MySqlDbType.Int32).Value = procedureId;
                command.Parameters.Add("?date", MySqlDbType.Date).Value = date;
                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        procedures.Add(new PatientProcedure(reader));
                    }
                }
            }
            return procedures;
        }
        
        
        public static List<PatientProcedure> GetByClaim(int claimId)
        {
            List<PatientProcedure> procedures = new List<PatientProcedure>();
            using (MySqlConnection connection = Database.Connection)
            using (MySqlCommand command = connection.CreateCommand())
            {
            	// Procedures are found through claim_lines rather than the claim_id column. A
            	// procedure linked by several lines of the same claim appears once per line,
            	// sorted by patient and then by performed date.
            	command.CommandText = "SELECT ph.*, u.Name AS user_name, proc.`code` AS procedure_code FROM claim_lines cl JOIN patient_procedures ph ON cl.patient_procedure_id = ph.id JOIN users u ON u.id = ph.user_id JOIN `procedures` proc ON proc.`id` = ph.procedure_id WHERE cl.claim_id = ?claimId ORDER BY ph.patient_id, ph.date_performed";
                command.Parameters.Add("?claimId", MySqlDbType.Int32).Value = claimId;
                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        procedures.Add(new PatientProcedure(reader));
                    }
                }
            }
            return procedures;
        }

        /// <summary>
        /// Uses the same plan rule as the other GetByPatient overload: null means rows without a
        /// plan. It filters by status and applies no history filter.
        /// </summary>
        public static List<PatientProcedure> GetByPatient(int patientId, int? treatmentPlanId, PatientProcedureStatus status)
        {
            List<PatientProcedure> procedures = new List<PatientProcedure>();
            using (MySqlConnection connection = Database.Connection)
            using (MySqlCommand command = connection.CreateCommand())
            {
                // The trailing space separates the appended plan clause.
                command.CommandText = "SELECT ph.*, u.Name AS user_name, proc.`code` AS procedure_code FROM patient_procedures ph JOIN users u ON u.id = ph.user_id JOIN `procedures` proc ON proc.id = ph.procedure_id WHERE ph.patient_id = ?patientId AND ph.status = ?status ";
                if (treatmentPlanId != null)
                {
                    command.CommandText += "AND ph.patient_treatment_plan_id = ?treatmentPlanId";
                    command.Parameters.Add("?treatmentPlanId", MySqlDbType.Int32).Value = (int)treatmentPlanId;
                }
                else
                {
                    command.CommandText += "AND ph.patient_treatment_plan_id IS NULL";
                }
                command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
                command.Parameters.Add("?status", MySqlDbType.Int32).Value = (int)status;
                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        procedures.Add(new PatientProcedure(reader));
                    }
                }
            }
            return procedures;
        }

        /// <summary>
        /// Selects by the invoice_id column. Rows whose procedure or user does not join are left
        /// out.
        /// </summary>
        public static List<PatientProcedure> GetByInvoice(int invoiceId)
        {
            List<PatientProcedure> procedures = new List<PatientProcedure>();
            using (MySqlConnection connection = Database.Connection)
            using (MySqlCommand command = connection.CreateCommand())
            {
                command.CommandText = "SELECT ph.*, u.Name AS user_name, proc.`code` AS procedure_code FROM patient_procedures ph JOIN users u ON u.id = ph.user_id JOIN `procedures` proc ON proc.`id` = ph.procedure_id WHERE ph.invoice_id = ?invoiceId";
                command.Parameters.Add("?invoiceId", MySqlDbType.Int32).Value = invoiceId;
                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        procedures.Add(new PatientProcedure(reader));
                    }
                }
            }
            return procedures;
        }
        


        /// <summary>
        /// Unlike the other GetByStatus overload, this one applies no history filter, so archived
        /// rows are included.
        /// </summary>
        public static List<PatientProcedure> GetByStatus(PatientProcedureStatus status, int patientId)
        {
            List<PatientProcedure> procedures = new List<PatientProcedure>();
            using (MySqlConnection connection = Database.Connection)
            using (MySqlCommand command = connection.CreateCommand())
            {
                command.CommandText = "SELECT ph.*, u.Name AS user_name, proc.`code` AS procedure_code FROM patient_procedures ph JOIN users u ON u.id = ph.user_id JOIN `procedures` proc ON proc.`id` = ph.procedure_id WHERE ph.patient_id = ?patientId AND ph.status = ?status";
                command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
                command.Parameters.Add("?status", MySqlDbType.Int32).Value = (int)status;
                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        procedures.Add(new PatientProcedure(reader));
                    }
                }
            }
            return procedures;
        }

        /// <summary>
        /// Gets Patient Procedure by identifier
        /// </summary>
        /// <param name="patientProcedureId">Patient procedure identifier</param>
        /// <returns>Patient procedure or null if not found</returns>
        public static PatientProcedure GetByID(int patientProcedureId)
        {
            using (MySqlConnection connection = Database.Connection)
            using (MySqlCommand command = connection.CreateCommand())
            {
                // A row whose procedure_id or user_id has no match is not found either, so the
                // method also returns null for an existing but unjoinable record.
                command.CommandText = "SELECT ph.*, u.Name AS user_name, `proc`.code AS procedure_code FROM patient_procedures ph JOIN users u ON u.ID = ph.user_id JOIN `procedures` proc ON proc.`id` = ph.procedure_id WHERE ph.ID = ?patientProcedureId";
                command.Parameters.Add("?patientProcedureId", MySqlDbType.Int32).Value = patientProcedureId;
                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        // Returning inside the using blocks still disposes the reader, command and
                        // connection.
                        return new PatientProcedure(reader); // Only one here
                    }
                }
            }
            return null; // Not found
        }


        /// <summary>
        /// Gets patient procedures by status
        /// </summary>
        /// <param name="status">Status</param>
        /// <param name="history">If true returns only records marked history (which are archived), otherwise only those not marked</param>
        /// <returns>List of procedures</returns>
        public static List<PatientProcedure> GetByStatus(PatientProcedureStatus status, bool history = false)
        {
            List<PatientProcedure> procedures = new List<PatientProcedure>();
            using (MySqlConnection connection = Database.Connection)
            using (MySqlCommand command = connection.CreateCommand())
            {
                command.CommandText = "SELECT ph.*, u.Name AS user_name, proc.`code` AS procedure_code FROM patient_procedures ph JOIN users u ON u.ID = ph.user_id JOIN `procedures` proc ON proc.`id` = ph.procedure_id WHERE ph.status = ?status";
                if (history)
                {
                    command.CommandText += " AND history = 1";
                }
                else
                {
                    command.CommandText += " AND history = 0";
                }
                command.Parameters.Add("?status", MySqlDbType.Int32).Value = (int)status;
                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        procedures.Add(new PatientProcedure(reader));
                    }
                }
            }
            return procedures;
        }
    }
}
