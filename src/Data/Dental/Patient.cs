/*
 * Holds one patient row in memory and moves it between the object and the MySQL patients table.
 * The static query methods that return patients join the users table to get a user name, then
 * build one object per result row through the reader constructor. Lookups of a single patient by
 * id are passed to a shared static cache. Property setters turn null strings into empty ones, and
 * rebuild the display name and address whenever one of their parts changes. Save inserts the row
 * when the id is zero and keeps the generated key, otherwise it updates; it then saves the lazily
 * created property collection. Delete removes the row and sets the id back to zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MySql.Data.MySqlClient;

namespace Dalritor.Data.Dental
{
    /// <summary>
    /// This is the class that represents a primary (master) patient record
    /// </summary>
    public class Patient : DBRecord, IPatient
    {
        /// <summary>
        /// Primary key; zero marks a record that has not been inserted yet, which is how Save
        /// chooses between INSERT and UPDATE and how Delete knows there is nothing to remove.
        /// </summary>
        private int id;
        private int patientTypeId;
        /// <summary>
        /// Starts empty and is not filled from the database row, so it stays empty on loaded
        /// records.
        /// </summary>
        private string patientTypeDescription = "";
        private int userId;
        private string userName = "";
        private int countryId;
        private string countryName = "";
        private string countryLocale = "";
        /// <summary>
        /// Stored and saved as a plain integer in the uzovi column alongside the insurance policy
        /// text.
        /// </summary>
        private int uzovi;
        private string insurancePolicy = "";
        private int referrerId;
        private string ssn = "";
        private PatientGender gender = PatientGender.Unspecified;
        private string firstName = "";
        private string lastName = "";
        private string lastNamePrefix = "";
        private string initials = "";
        /// <summary>
        /// Derived from the name parts by GenerateDisplayName each time one of them is set, but
        /// kept as its own column so a value loaded or assigned directly survives until the next
        /// name change.
        /// </summary>
        private string displayName = "";
        /// <summary>
        /// Defaults to today for new records, so an unset birth date is saved as the creation day
        /// rather than as DateTime.MinValue.
        /// </summary>
        private DateTime birthDate = DateTime.Today;
        private string postalCode = "";
        private string city = "";
        private string streetName = "";
        private string _houseNumber = "";
        private string _houseNumberExtra = "";
        /// <summary>
        /// Combined street, house number and extension built by GenerateAddress; it has no public
        /// setter and changes only through the three address-part setters or a database load.
        /// </summary>
        private string address = "";
        private string phone = "";
        private string phoneMobile = "";
        private string phoneWork = "";
        private string faxNr = "";
        private string email = "";
        private string emailWork = "";
        private string emailCC = "";
        private string remarks = "";
        private bool deceased;
        private bool active = true;
        private DateTime dateAdded;
        private DateTime dateModified;
        /// <summary>
        /// Nullable so that a missing check date can be written as SQL NULL in cov_check and read
        /// back as null.
        /// </summary>
        private DateTime? cov;
        /// <summary>
        /// Created on first access of Properties; Save writes it only when it exists, so records
        /// whose properties were never touched skip that work.
        /// </summary>
        private PatientPropertyCollection properties;
        /// <summary>
        /// Null means the patient carries no family link; GetFamilyMembers then uses the patient's
        /// own id as the family key.
        /// </summary>
        private int? familyId;

        /// <summary>
        /// Initializes a new instance of the <see cref="Patient"/> class.
        /// </summary>
        public Patient()
            : base()
        {
            // New records get today as their added date, which INSERT writes; UPDATE never touches
            // date_added, so it keeps this first value.
            this.dateAdded = DateTime.Today;
            this.dateModified = DateTime.Today;
        }

        /// <summary>
        /// Internal constructor for creating an object from the database.
        /// </summary>
        /// <param name="reader">The reader.</param>
        internal Patient(MySqlDataReader reader)
            : base()
        {
            // Fields are assigned directly, not through the properties, so loading does not
            // rebuild the stored display name and address. Each direct cast needs a non-NULL
            // column value of the matching type, since casting DBNull fails; only cov_check and
            // family_id allow NULL, through the as operator.
            id = (int)reader["id"];
            patientTypeId = (int)reader["patient_type_id"];
            patientTypeDescription = "";
            userId = (int)reader["user_id"];
            // user_name is not a patients column; every query that feeds this constructor aliases
            // the joined users name to it.
            userName = (string)reader["user_name"];
            countryId = (int)reader["country_id"];
            countryName = "";
            countryLocale = "";
            uzovi = (int)reader["uzovi"];
            insurancePolicy = (string)reader["insurance_policy"];
            referrerId = (int)reader["referrer_id"];
            ssn = (string)reader["ssn"];
            // The stored integer is cast straight to the enum, so a value with no named member
            // still loads as that raw number.
            gender = (PatientGender)(int)reader["gender"];
            firstName = (string)reader["first_name"];
            lastName = (string)reader["last_name"];
            lastNamePrefix = (string)reader["last_name_prefix"];
            initials = (string)reader["initials"];
            displayName = (string)reader["display_name"];
            birthDate = (DateTime)reader["date_of_birth"];
            postalCode = (string)reader["postal_code"];
            city = (string)reader["city"];
            streetName = (string)reader["street"];
            _houseNumber = (string)reader["house_number"];
            _houseNumberExtra = (string)reader["house_number_extra"];
            address = (string)reader["address_line1"];
            phone = (string)reader["phone_number"];
            phoneMobile = (string)reader["mobile_number"];
            phoneWork = (string)reader["work_number"];
            email = (string)reader["email"];
            emailCC = (string)reader["email_cc"];
            remarks = (string)reader["remarks"];
            deceased = (bool)reader["deceased"];
            active = (bool)reader["active"];
            dateAdded = (DateTime)reader["date_added"];
            // as yields null both for DBNull and for any non-DateTime value, leaving the check
            // date unset.
            cov = reader["cov_check"] as DateTime?;
            familyId = reader["family_id"] as int?;
        }

        /// <summary>
        /// Gets the ID, or the primary key, of the entity.
        /// </summary>
        public int ID
        {
            get
            {
                return id;
            }
        }

        /// <summary>
        /// Gets the public patient number of this patient.
        /// </summary>
        public string Number
        {
            // Formats the id as a fixed prefix plus at least six digits: id 42 gives "SL000042",
            // while id 1234567 gives "SL1234567" because PadLeft never truncates. An unsaved
            // record (id 0) yields "SL000000".
            get
            {
                // generate the patientnumber based on ID
                return "SL" + id.ToString().PadLeft(6, '0');
            }
        }

        public int PatientTypeID
        {
            get
            {
                return patientTypeId;
            }
            set
            {
                if (patientTypeId != value)
                {
                    patientTypeId = value;
                }
            }
        }

        public string PatientTypeDescription
        {
            get
            {
                return patientTypeDescription;
            }
        }

        public int UserID
        {
            get
            {
                return userId;
            }
            set
            {
                // The change check keeps UpdateUserData from running when the same user id is
                // assigned again.
                if (userId != value)
                {
                    userId = value;
                    UpdateUserData();
                }
            }
        }

        public string UserName
        {
            get
            {
                return userName;
            }
        }

        public int CountryID
        {
            get { return countryId; }
            set
            {
                // As with UserID, the follow-up refresh only runs when the id actually changes.
                if (countryId != value)
                {
                    countryId = value;
                    UpdateCountryData();
                }
            }
        }

        public string CountryName
        {
            get
            {
                return countryName;
            }
        }

        public string CountryLocale
        {
            get
            {
                return countryLocale;
            }
        }

        public int UZOVI
        {
            get { return uzovi; }
            set { uzovi = value; }
        }

        public string InsurancePolicy
        {
            get
            {
                return insurancePolicy;
            }
            set
            {
                // Null is stored as an empty string, so Save and callers never see a null here;
                // the other text setters using ?? follow the same rule.
                insurancePolicy = value ?? "";
            }
        }

        public int ReferrerID
        {
            get { return referrerId; }
            set { referrerId = value; }
        }

        /// <summary>
        /// Gets or sets the social security number for patient.
        /// </summary>
        public string SSN
        {
            get
            {
                return ssn;
            }
            set
            {
                ssn = value ?? "";
            }
        }

        public PatientGender Gender
        {
            get { return gender; }
            set { gender = value; }
        }

        /// <summary>
        /// Gets or sets the first name of the patient.
        /// </summary>
        public string FirstName
        {
            get
            {
                return firstName;
            }
            set
            {
                // Every name-part setter regenerates the display name, which overwrites any custom
                // DisplayName set earlier; set DisplayName last when overriding it.
                firstName = value ?? "";
                GenerateDisplayName();
            }
        }

        /// <summary>
        /// Gets or sets the last name of the patient.
        /// </summary>
        public string LastName
        {
            get
            {
                return lastName;
            }
            set
            {
                lastName = value ?? "";
                GenerateDisplayName();
            }
        }

        public string LastNamePrefix
        {
            get
            {
                return lastNamePrefix;
            }
            set
            {
                lastNamePrefix = value ?? "";
                GenerateDisplayName();
            }
        }

        /// <summary>
        /// Gets or sets the initials of the patient.
        /// </summary>
        public string Initials
        {
            get
            {
                return initials;
            }
            set
            {
                initials = value ?? "";
                GenerateDisplayName();
            }
        }

        /// <summary>
        /// Gets or sets the display name of the patient. This is autogenerated according to system rules, but may be overridden by the user if desired.
        /// </summary>
        public string DisplayName
        {
            get
            {
                return displayName;
            }
            set
            {
                // Stores the value as given, so the override holds until FirstName, LastName,
                // LastNamePrefix or Initials is set again.
                displayName = value;
            }
        }

        /// <summary>
        /// Gets or sets the birth date.
        /// </summary>
        public DateTime BirthDate
        {
            get
            {
                return birthDate;
            }
            set
            {
                birthDate = value;
            }
        }

        public string PostalCode
        {
            get
            {
                return postalCode;
            }
            set
            {
                postalCode = value;
            }
        }

        public string City
        {
            get
            {
                return city;
            }
            set
            {
                city = value;
            }
        }

        public string StreetName
        {
            get
            {
                return streetName;
            }
            set
            {
                // Each address-part setter rebuilds Address at once, so Address always reflects
                // the latest street and number set through these properties.
                streetName = value;
                GenerateAddress();
            }
        }

        public string HouseNumber
        {
            get
            {
                return _houseNumber;
            }
            set
            {
                _houseNumber = value;
                GenerateAddress();
            }
        }

        public string HouseNumberExtra
        {
            get
            {
                return _houseNumberExtra;
            }
            set
            {
                _houseNumberExtra = value;
                GenerateAddress();
            }
        }

        public string Address
        {
            get
            {
                return address;
            }
        }

        public string Phone
        {
            get
            {
                return phone;
            }
            set
            {
                phone = value ?? "";
            }
        }

        public string PhoneMobile
        {
            get
            {
                return phoneMobile;
            }
            set
            {
                phoneMobile = value ?? "";
            }
        }

        public string PhoneWork
        {
            get
            {
                return phoneWork;
            }
            set
            {
                phoneWork = value ?? "";
            }
        }

        public string Fax
        {
            get
            {
                return faxNr;
            }
            set
            {
                faxNr = value ?? "";
            }
        }

        public string Email
        {
            get
            {
                return email;
            }
            set
            {
                email = value ?? "";
            }
        }

        public string EmailWork
        {
            get
            {
                return emailWork;
            }
            set
            {
                emailWork = value ?? "";
            }
        }

        public string EmailCC
        {
            get
            {
                return emailCC;
            }
            set
            {
                emailCC = value ?? "";
            }
        }

        public string Remarks
        {
            get
            {
                return remarks;
            }
            set
            {
                remarks = value ?? "";
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the patient is deceased.
        /// </summary>
        /// <value>
        /// <c>true</c> if deceased; otherwise, <c>false</c>.
        /// </value>
        public bool Deceased
        {
            get
            {
                return deceased;
            }
            set
            {
                deceased = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Patient"/> is active.
        /// </summary>
        /// <value><c>true</c> if active; otherwise, <c>false</c>.</value>
        public bool Active
        {
            get
            {
                return active;
            }
            set
            {
                active = value;
            }
        }

        /// <summary>
        /// Gets the date that record was added.
        /// </summary>
        public DateTime DateAdded
        {
            get
            {
                return dateAdded;
            }
        }

        /// <summary>
        /// Gets the date that record was modified last time.
        /// </summary>
        /// <value>The date modified.</value>
        public DateTime DateModified
        {
            get
            {
                return dateModified;
            }
        }

        public DateTime? COV
        {
            get
            {
                return cov;
            }
            set
            {
                cov = value;
            }
        }

        public PatientPropertyCollection Properties
        {
            // Lazy creation ties the collection to this instance; Save later writes it after the
            // patient row so a new record already has its generated id.
            get
            {
                if (properties == null)
                    properties = new PatientPropertyCollection(this);
                return properties;
            }
        }

        public int? FamilyID
        {
            get
            {
                return familyId;
            }
            set
            {
                familyId = value;
            }
        }

        /// <summary>
        /// Gets all patients on a specific invoice.
        /// </summary>
        /// <param name="invoiceId">The invoice id.</param>
        /// <returns></returns>
        public static List<Patient> GetByInvoice(int invoiceId)
        {
            // Returns an empty list when the invoice has no linked procedures.
            List<Patient> patients = new List<Patient>();

            using (var connection = Database.Connection)
            using (var command = connection.CreateCommand())
            {
                // The subquery with DISTINCT lists each patient once even when several procedures
                // on the invoice belong to them; the inner join drops patients whose user row is
                // missing.
                command.CommandText = "SELECT p.*, u.name AS user_name FROM patients p JOIN users u ON u.id = p.user_id WHERE p.id IN (SELECT DISTINCT patient_id FROM patient_procedures WHERE invoice_id = ?invoiceId)";
                command.Parameters.Add("?invoiceId", MySqlDbType.Int32).Value = invoiceId;
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        patients.Add(new Patient(reader));
                    }
                    // Returning inside the using blocks still disposes the reader, command and
                    // connection.
                    return patients;
                }
            }
        }

        /// <summary>
        /// Generates the full address (street, housenumber, housenumber extension).
        /// </summary>
        private void GenerateAddress()
        {
            // Only the number and extension are trimmed together: street "Main", number "12",
            // extension "" gives "12 " trimmed to "12", so "Main 12"; with extension "b" it is
            // "Main 12 b". An empty number still leaves the space after the street.
            this.address = this.StreetName + " " + (this.HouseNumber + " " + this.HouseNumberExtra).Trim();
        }

        /// <summary>
        /// Generates a default display name, which later may be overridden by the user.
        /// </summary>
        private void GenerateDisplayName()
        {
            // Falls back to initials when the first name is blank, then appends prefix and last
            // name. First name "", initials "J.", prefix "van", last name "Berg" gives "J. van
            // Berg"; with no prefix the inner Trim removes the leading space, giving "J. Berg".
            displayName = firstName.Trim();
            if (displayName.Length == 0)
                displayName = initials;
            displayName = (displayName + " " + (lastNamePrefix + " " + lastName).Trim()).Trim();
        }

        /// <summary>
        /// Gets the total patients registered in the system.
        /// </summary>
        public static int GetTotalPatients()
        {
            using (var connection = Database.Connection)
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT COUNT(*) FROM patients";
                // ExecuteScalar returns a boxed object; COUNT(*) comes back from MySQL as a 64-bit
                // value, which Convert.ToInt32 narrows to int.
                return Convert.ToInt32(command.ExecuteScalar());
            }
        }

        private void UpdatePatientTypeData()
        {
        }

        private void UpdateUserData()
        {
        }

        private void UpdateTitleData()
        {
        }

        private void UpdateCountryData()
        {
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Uses the stored display name, so a record with no name parts prints as an empty
            // string.
            return DisplayName;
        }

        /// <summary>
        /// Saves this record in database.
        /// </summary>
        public void Save()
        {
            using (var connection = Database.Connection)
            using (var command = connection.CreateCommand())
            {
                // All shared parameters are added before the branch, so INSERT and UPDATE use the
                // same values; only UPDATE adds ?id.
                command.Parameters.Add("?patientTypeId", MySqlDbType.Int32).Value = patientTypeId;
                command.Parameters.Add("?userId", MySqlDbType.Int32).Value = userId;
                command.Parameters.Add("?countryId", MySqlDbType.Int32).Value = countryId;
                command.Parameters.Add("?referrerId", MySqlDbType.Int32).Value = referrerId;
                command.Parameters.Add("?ssn", MySqlDbType.VarChar, 255).Value = ssn;
                command.Parameters.Add("?gender", MySqlDbType.Int32).Value = (int)gender;
                command.Parameters.Add("?firstName", MySqlDbType.VarChar, 255).Value = firstName;
                command.Parameters.Add("?lastName", MySqlDbType.VarChar, 255).Value = lastName;
                command.Parameters.Add("?lastNamePrefix", MySqlDbType.VarChar, 255).Value = lastNamePrefix;
                command.Parameters.Add("?initials", MySqlDbType.VarChar, 255).Value = initials;
                command.Parameters.Add("?displayName", MySqlDbType.VarChar, 255).Value = displayName;
                command.Parameters.Add("?birthDate", MySqlDbType.DateTime).Value = birthDate;
                command.Parameters.Add("?postalCode", MySqlDbType.VarChar, 255).Value = postalCode;
                command.Parameters.Add("?city", MySqlDbType.VarChar, 255).Value = city;
                command.Parameters.Add("?streetName", MySqlDbType.VarChar, 255).Value = streetName;
                command.Parameters.Add("?streetHouseNr", MySqlDbType.VarChar, 255).Value = _houseNumber;
                command.Parameters.Add("?streetHouseNrExt", MySqlDbType.VarChar, 255).Value = _houseNumberExtra;
                command.Parameters.Add("?address", MySqlDbType.VarChar, 255).Value = address;
                command.Parameters.Add("?phone", MySqlDbType.VarChar, 255).Value = phone;
                command.Parameters.Add("?phoneMobile", MySqlDbType.VarChar, 255).Value = phoneMobile;
                command.Parameters.Add("?phoneWork", MySqlDbType.VarChar, 255).Value = phoneWork;
                command.Parameters.Add("?faxNr", MySqlDbType.VarChar, 255).Value = faxNr;
                command.Parameters.Add("?email", MySqlDbType.VarChar, 255).Value = email;
                command.Parameters.Add("?emailCC", MySqlDbType.VarChar, 255).Value = emailCC;
                command.Parameters.Add("?remarks", MySqlDbType.Text).Value = remarks;
                command.Parameters.Add("?deceased", MySqlDbType.Bit).Value = deceased;
                command.Parameters.Add("?active", MySqlDbType.Bit).Value = active;
                command.Parameters.Add("?dateAdded", MySqlDbType.DateTime).Value = dateAdded;
                // Null values are sent as DBNull so the column gets SQL NULL instead of a default
                // date.
                command.Parameters.Add("?cov", MySqlDbType.Date).Value = cov.HasValue ? (object)cov.Value : DBNull.Value;
                command.Parameters.Add("?uzovi", MySqlDbType.Int32).Value = uzovi;
                command.Parameters.Add("?insurancePolicy", MySqlDbType.VarChar, 255).Value = insurancePolicy;
                command.Parameters.Add("?familyId", MySqlDbType.Int32).Value = familyId.HasValue ? (object)familyId.Value : DBNull.Value;
                // A zero id takes the insert path; any other id is treated as an existing row to
                // update.
                if (id == 0)
                {
                    command.CommandText = "INSERT INTO patients (patient_type_id, user_id, country_id, referrer_id, ssn, gender, first_name, last_name, last_name_prefix, initials, display_name, date_of_birth, postal_code, city, street, house_number, house_number_extra, address_line1, phone_number, mobile_number, work_number, email, email_cc, remarks, deceased, active, date_added, cov_check, uzovi, insurance_policy, family_id) VALUES (?patientTypeId, ?userId, ?countryId, ?referrerId, ?ssn, ?gender, ?firstName, ?lastName, ?lastNamePrefix, ?initials, ?displayName, ?birthDate, ?postalCode, ?city, ?streetName, ?streetHouseNr, ?streetHouseNrExt, ?address, ?phone, ?phoneMobile, ?phoneWork, ?email, ?emailCC, ?remarks, ?deceased, ?active, ?dateAdded, ?cov, ?uzovi, ?insurancePolicy, ?familyId)";
                    command.ExecuteNonQuery();
                    // Stores the auto-increment key so later Save calls update this row and the
                    // property collection can refer to it.
                    this.id = (int)command.LastInsertedId;
                }
                else
                {
                    // date_added is left out of the SET list, so the original creation date is
                    // kept on every update.
                    command.CommandText = "UPDATE patients SET patient_type_id = ?patientTypeId, user_id = ?userId, country_id = ?countryId, referrer_id = ?referrerId, ssn = ?ssn, gender = ?gender, first_name = ?firstName, last_name = ?lastName, last_name_prefix = ?lastNamePrefix, initials = ?initials, display_name = ?displayName, date_of_birth = ?birthDate, postal_code = ?postalCode, city = ?city, street = ?streetName, house_number = ?streetHouseNr, house_number_extra = ?streetHouseNrExt, address_line1 = ?address, phone_number = ?phone, mobile_number = ?phoneMobile, work_number = ?phoneWork, email = ?email, email_cc = ?emailCC, remarks = ?remarks, deceased = ?deceased, active = ?active, cov_check = ?cov, uzovi = ?uzovi, insurance_policy = ?insurancePolicy, family_id = ?familyId WHERE id = ?id";
                    command.Parameters.Add("?id", MySqlDbType.Int32).Value = this.id;
                    command.ExecuteNonQuery();
                }
            }
            // Runs after the patient row is written, and only if Properties was read at some
            // point.
            if (properties != null)
                properties.Save();
        }

        /// <summary>
        /// Deletes this record in database.
        /// </summary>
        public void Delete()
        {
            // An unsaved record has no row, so there is nothing to delete.
            if (id == 0)
            {
                return;
            }

            using (var connection = Database.Connection)
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "DELETE FROM patients WHERE ID = ?id";
                command.Parameters.Add("?id", MySqlDbType.Int32).Value = id;
                command.ExecuteNonQuery();
            }
            // Resetting the id makes a later Save insert the object as a new row.
            this.id = 0;
        }

        /// <summary>
        /// Retrieves a patient object by patient ID.
        /// </summary>
        /// <param name="id">The patient ID.</param>
        /// <returns></returns>
        public static Patient GetByID(int id)
        {
            // The loader is handed to the shared cache by method group; whether it runs depends on
            // what the cache already holds for this id.
            return cache.GetOrAdd(id, GetByIDInternal);
        }

        private static Patient GetByIDInternal(int id)
        {
            using (var connection = Database.Connection)
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT p.*, u.name AS user_name FROM patients p JOIN users u ON u.id = p.user_id WHERE p.id = ?id";
                command.Parameters.Add("?id", MySqlDbType.Int32).Value = id;
                using (var reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        return new Patient(reader);
                    }
                }
            }

            // Reached when no row matches, including a patient whose user_id has no row in users
            // because of the inner join.
            return null;
        }

        /// <summary>
        /// Gets patients by family id.
        /// </summary>
        /// <param name="patientId">The patient id.</param>
        /// <returns></returns>
        public static List<Patient> GetByFamily(int patientId)
        {
            List<Patient> patients = new List<Patient>();

            using (var connection = Database.Connection)
            using (var command = connection.CreateCommand())
            {
                // Matches both the patients pointing to the given id through family_id and the
                // patient whose own id is that value, ordered by id.
                command.CommandText = "SELECT p.*, u.Name AS user_name FROM patients p JOIN users u ON u.ID = p.user_id WHERE (p.family_id = ?patientId OR p.ID = ?patientId) ORDER BY ID";
                command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        patients.Add(new Patient(reader));
                    }
                    return patients;
                }
            }
        }

        /// <summary>
        /// Gets all family members this patient is in.
        /// </summary>
        /// <returns></returns>
        public List<Patient> GetFamilyMembers()
        {
            // A linked patient uses its family id, an unlinked one its own id. Patient 7 with
            // family id 3 gets every row with family_id 3 plus patient 3; patient 3 with no family
            // id gets the same set.
            if (this.familyId.HasValue)
                return GetByFamily(this.familyId.Value);
            else
                return GetByFamily(this.ID);
        }

        /// <summary>
        /// Gets all patients.
        /// </summary>
        public static List<Patient> GetList()
        {
            List<Patient> patients = new List<Patient>();

            using (var connection = Database.Connection)
            using (var command = connection.CreateCommand())
            {
                // Loads every patient with a matching user row in a single query; the whole table
                // ends up in memory.
                command.CommandText = "SELECT p.*, u.name AS user_name FROM patients p JOIN users u ON u.id = p.user_id ORDER BY id";
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        patients.Add(new Patient(reader));
                    }
                    return patients;
                }
            }
        }

        /// <summary>
        /// Searches for a patient that suits the specified search criteria.
        /// </summary>
        /// <param name="name">(Part of) the patient name.</param>
        /// <param name="ssn">(Part of) the patient's social security number.</param>
        /// <param name="birthDate">The date of birth.</param>
        /// <param name="address">(Part of) the address.</param>
        /// <param name="active">if set to <c>true</c> [active].</param>
        public static List<Patient> Search(string name, string ssn, DateTime? birthDate, string address, bool active)
        {
            List<Patient> patients = new List<Patient>();

            using (var connection = Database.Connection)
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT p.*, u.name AS user_name FROM patients p JOIN users u ON u.id = p.user_id";

                List<string> filters = new List<string>();

                // name, ssn and address must be non-null, since their Length is read; an empty
                // string leaves that filter out.
                if (name.Length > 0)
                {
                    filters.Add("p.display_name LIKE ?name");
                    // The search text is wrapped in % on both sides so it matches anywhere in the
                    // column.
                    command.Parameters.Add("?name", MySqlDbType.VarChar, 255).Value = "%" + name + "%";
                }
                if (ssn.Length > 0)
                {
                    filters.Add("p.ssn LIKE ?ssn");
                    command.Parameters.Add("?ssn", MySqlDbType.VarChar, 255).Value = "%" + ssn + "%";
                }
                if (birthDate.HasValue)
                {
                    filters.Add("p.date_of_birth = ?birthDate");
                    command.Parameters.Add("?birthDate", MySqlDbType.DateTime).Value = birthDate.Value;
                }
                if (address.Length > 0)
                {
                    // One parameter is reused for all three columns, so a hit in any of address,
                    // postal code or city satisfies this filter.
                    filters.Add("(p.address_line1 LIKE ?address OR p.postal_code LIKE ?address OR p.city LIKE ?address)");
                    command.Parameters.Add("?address", MySqlDbType.VarChar, 255).Value = "%" + address + "%";
                }
                // Passing false adds no filter, so both active and inactive patients are returned.
                if (active)
                    filters.Add("p.active = 1");

                if (filters.Count > 0)
                {
                    // Filters are joined with AND: name "jan" and active true give "... WHERE
                    // p.display_name LIKE ?name AND p.active = 1 ORDER BY ID" with ?name set to
                    // "%jan%". With no filters the query returns every patient.
                    command.CommandText += " WHERE " + string.Join(" AND ", filters);
                }
                command.CommandText += " ORDER BY ID";
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        patients.Add(new Patient(reader));
                    }
                    return patients;
                }
            }
        }

        /// <summary>
        /// Shared by all instances and used only by GetByID in this class.
        /// </summary>
        internal static DBCache<Patient> cache = new DBCache<Patient>();
    }
}
