/*
 * Fills reference tables in the MySQL database reached through Database.Connection, and writes a
 * row to each table only while that table is still empty. Run covers countries, patient types,
 * referrers and local anesthetics, then hands off to the medical catalog self-heal. RunNewPractice
 * covers restoration reasons, materials, appointment categories and the NZa procedure catalog.
 * Each seeder is passed to Try, which catches its exception and records the message through Log,
 * so one failing table does not stop the rest. The seeders share no state except the two static
 * string tables, and each gets its own connection inside a using block, with Count as the
 * emptiness check it makes first.
 */
namespace Dalritor
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using MySql.Data.MySqlClient;
    using Dalritor.Data;

    /// <summary>
    /// Baseline reference data for a fresh install: countries (ISO 3166 reference list,
    /// no default), patient_types (a default 'Standard' row), referrers (a default
    /// '(None)' row) and anesthesia (a handful of common local anesthetics), followed by
    /// the medical catalog self-heal. Idempotent: a table that already holds rows is never
    /// touched again or duplicated. Every step is wrapped independently so a failure here
    /// can never block startup; failures are appended to logs/seed.log.
    /// </summary>
    public static class FreshInstallSeed
    {
        /// <summary>
        /// ISO 3166-1 short names + alpha-2 codes in "Name|CODE" form.
        /// </summary>
        internal static readonly string[] Iso3166 = new string[]
        {
            "Afghanistan|AF","Åland Islands|AX","Albania|AL","Algeria|DZ","American Samoa|AS","Andorra|AD","Angola|AO","Anguilla|AI","Antigua & Barbuda|AG","Argentina|AR","Armenia|AM","Aruba|AW","Australia|AU","Austria|AT","Azerbaijan|AZ","Bahamas|BS","Bahrain|BH","Bangladesh|BD","Barbados|BB","Belarus|BY","Belgium|BE","Belize|BZ","Benin|BJ","Bermuda|BM","Bhutan|BT","Bolivia|BO","Bonaire, Sint Eustatius and Saba|BQ","Bosnia & Herzegovina|BA","Bosnia and Herzegovina|BA",
            "Botswana|BW","Brazil|BR","British Indian Ocean Territory|IO","British Virgin Islands|VG","Brunei|BN","Bulgaria|BG","Burkina Faso|BF","Burundi|BI","Cabo Verde|CV","Cambodia|KH","Cameroon|CM","Canada|CA","Cayman Islands|KY","Central African Republic|CF","Chad|TD","Chile|CL","China|CN","Christmas Island|CX","Cocos (Keeling) Islands|CC","Colombia|CO","Comoros|KM","Congo|CG",
            "Congo (DRC)|CD","Cook Islands|CK","Costa Rica|CR","Côte d’Ivoire|CI","Croatia|HR","Cuba|CU","Curaçao|CW","Cyprus|CY","Czechia|CZ","Denmark|DK","Djibouti|DJ","Dominica|DM","Dominican Republic|DO","Ecuador|EC","Egypt|EG","El Salvador|SV","Equatorial Guinea|GQ","Eritrea|ER","Estonia|EE","Eswatini|SZ",
            "Ethiopia|ET","Falkland Islands|FK","Faroe Islands|FO","Fiji|FJ","Finland|FI","France|FR","French Guiana|GF","French Polynesia|PF","Gabon|GA","Gambia|GM","Georgia|GE","Germany|DE","Ghana|GH","Gibraltar|GI","Greece|GR","Greenland|GL","Grenada|GD","Guadeloupe|GP","Guam|GU","Guatemala|GT",
            "Guernsey|GG","Guinea|GN","Guinea-Bissau|GW","Guyana|GY","Haiti|HT","Honduras|HN","Hong Kong SAR|HK","Hungary|HU","Iceland|IS","India|IN","Indonesia|ID","Iran|IR","Iraq|IQ","Ireland|IE","Isle of Man|IM","Israel|IL","Italy|IT","Jamaica|JM","Japan|JP","Jersey|JE",
            "Jordan|JO","Kazakhstan|KZ","Kenya|KE","Kiribati|KI","Korea|KR","Kosovo|XK","Kuwait|KW","Kyrgyzstan|KG","Laos|LA","Latvia|LV","Lebanon|LB","Lesotho|LS","Liberia|LR","Libya|LY","Liechtenstein|LI","Lithuania|LT","Luxembourg|LU","Macao SAR|MO","Madagascar|MG","Malawi|MW",
            "Malaysia|MY","Maldives|MV","Mali|ML","Malta|MT","Marshall Islands|MH","Martinique|MQ","Mauritania|MR","Mauritius|MU","Mayotte|YT","Mexico|MX","Micronesia|FM","Moldova|MD","Monaco|MC","Mongolia|MN","Montenegro|ME","Montserrat|MS","Morocco|MA","Mozambique|MZ","Myanmar|MM",
            "Namibia|NA","Nauru|NR","Nepal|NP","Netherlands|NL","New Caledonia|NC","New Zealand|NZ","Nicaragua|NI","Niger|NE","Nigeria|NG","Niue|NU","Norfolk Island|NF","North Korea|KP","North Macedonia|MK","Northern Mariana Islands|MP","Norway|NO","Oman|OM","Pakistan|PK","Palau|PW",
            "Palestinian Authority|PS","Panama|PA","Papua New Guinea|PG","Paraguay|PY","Peru|PE","Philippines|PH","Pitcairn Islands|PN","Poland|PL","Portugal|PT","Puerto Rico|PR","Qatar|QA","Réunion|RE","Romania|RO","Russia|RU","Rwanda|RW","Samoa|WS","San Marino|SM",
            "São Tomé & Príncipe|ST","Saudi Arabia|SA","Senegal|SN","Serbia|RS","Seychelles|SC","Sierra Leone|SL","Singapore|SG","Sint Maarten|SX","Slovakia|SK","Slovenia|SI","Solomon Islands|SB","Somalia|SO","South Africa|ZA","South Sudan|SS","Spain|ES","Sri Lanka|LK",
            "St Helena, Ascension, Tristan da Cunha|SH","St. Barthélemy|BL","St. Kitts & Nevis|KN","St. Lucia|LC","St. Martin|MF","St. Pierre & Miquelon|PM","St. Vincent & Grenadines|VC","Sudan|SD","Suriname|SR","Svalbard & Jan Mayen|SJ","Sweden|SE","Switzerland|CH","Syria|SY","Taiwan|TW",
            "Tajikistan|TJ","Tanzania|TZ","Thailand|TH","Timor-Leste|TL","Togo|TG","Tokelau|TK","Tonga|TO","Trinidad & Tobago|TT","Tunisia|TN","Türkiye|TR","Turkmenistan|TM","Turks & Caicos Islands|TC","Tuvalu|TV","U.S. Outlying Islands|UM","U.S. Virgin Islands|VI","Uganda|UG",
            "Ukraine|UA","United Arab Emirates|AE","United Kingdom|GB","United States|US","Uruguay|UY","Uzbekistan|UZ","Vanuatu|VU","Vatican City|VA","Venezuela|VE","Vietnam|VN","Wallis & Futuna|WF","Yemen|YE","Zambia|ZM","Zimbabwe|ZW",
        };

        /// <summary>
        /// Dutch (NZa) dental care prestation codes with English descriptions.
        /// Format: "code|category|price|hasElement|description".
        /// </summary>
        private static readonly string[] NzaCatalog = new string[]
        {
            // Consultation and diagnostics
            "C001|Consultation and diagnostics|57.01|0|Intake consultation",
            "C002|Consultation and diagnostics|28.51|0|Periodic check-up",
            "C003|Consultation and diagnostics|28.51|0|Consultation, other than periodic check-up",
            "C011|Consultation and diagnostics|135.03|0|Extensive examination for a second opinion",
            "C012|Consultation and diagnostics|135.03|0|Extensive examination for an integral treatment plan",
            "C013|Consultation and diagnostics|37.51|0|Study models",
            "C014|Consultation and diagnostics|45.01|0|Pocket registration",
            "C015|Consultation and diagnostics|90.02|0|Periodontium registration",
            "C020|Consultation and diagnostics|22.51|0|Dental care at home",
            "C021|Consultation and diagnostics|31.51|0|Surcharge evening, night and weekend hours",
            // Radiographs
            "X10|Radiographs|21.00|1|Taking and assessing a small radiograph",
            "X11|Radiographs|15.75|1|Assessing a small radiograph",
            "X21|Radiographs|90.02|0|Taking and assessing a panoramic radiograph",
            "X22|Radiographs|90.02|0|Taking and assessing a panoramic radiograph for implantology",
            "X23|Radiographs|33.01|0|Assessing a panoramic radiograph",
            "X24|Radiographs|40.51|0|Taking and assessing a cephalometric radiograph",
            "X25|Radiographs|255.06|0|Taking and assessing a multidimensional (3D) jaw radiograph",
            "X26|Radiographs|75.02|0|Assessing a multidimensional (3D) jaw radiograph",
            "X34|Radiographs|30.01|0|Assessing a cephalometric radiograph",
            // Preventive care
            "M01|Preventive care|16.82|0|Preventive education and/or instruction, per five minutes",
            "M02|Preventive care|16.82|0|Consultation for evaluation of prevention, per five minutes",
            "M03|Preventive care|16.82|0|Dental cleaning, per five minutes",
            "M05|Preventive care|33.76|0|Non-restorative treatment of caries in primary teeth",
            "M30|Preventive care|7.50|0|Treatment of sensitive necks of teeth and application of medicament",
            "M40|Preventive care|18.75|0|Fluoride treatment",
            "M61|Preventive care|33.76|0|Mouthguard",
            "M80|Preventive care|65.26|1|Treatment of white spots, first element",
            "M81|Preventive care|36.01|1|Treatment of white spots, each following element",
            "M32|Preventive care|22.51|0|Simple bacteriological or enzymatic test",
            // Anesthesia and sedation
            "A10|Anesthesia|18.75|1|Block, infiltration and/or intraligamentary anesthesia",
            "A15|Anesthesia|9.75|1|Surface anesthesia",
            "A30|Anesthesia|60.01|0|Preparation for treatment under general anesthesia",
            "B10|Anesthesia|37.51|0|Introduction nitrous oxide sedation",
            "B11|Anesthesia|37.51|0|Administration nitrous oxide sedation",
            "B12|Anesthesia|45.34|0|Overhead costs nitrous oxide sedation",
            // Fillings
            "V71|Fillings|31.51|1|One-surface amalgam filling",
            "V72|Fillings|50.26|1|Two-surface amalgam filling",
            "V73|Fillings|65.26|1|Three-surface amalgam filling",
            "V74|Fillings|95.27|1|Multi-surface amalgam filling",
            "V81|Fillings|46.51|1|One-surface glass ionomer/compomer filling",
            "V82|Fillings|65.26|1|Two-surface glass ionomer/compomer filling",
            "V83|Fillings|80.27|1|Three-surface glass ionomer/compomer filling",
            "V84|Fillings|106.52|1|Multi-surface glass ionomer/compomer filling",
            "V91|Fillings|60.01|1|One-surface composite filling",
            "V92|Fillings|78.77|1|Two-surface composite filling",
            "V93|Fillings|93.77|1|Three-surface composite filling",
            "V94|Fillings|120.03|1|Multi-surface composite filling",
            "V15|Fillings|90.02|1|Applying a veneer of tooth-colored plastic material (facing)",
            "V30|Fillings|33.76|1|Fissure sealant, first element",
            "V35|Fillings|18.75|1|Fissure sealant, each following element in the same session",
            "V40|Fillings|7.50|1|Polishing, grinding and touching up old fillings",
            "V50|Fillings|15.00|1|Isolating elements with a rubber dam",
            "V80|Fillings|43.51|1|Root canal post",
            "V85|Fillings|28.51|1|Each following root canal post in the same element",
            // Endodontics
            "E02|Endodontics|52.51|1|Extensive root canal consultation (CEB II/III)",
            "E03|Endodontics|41.26|1|Consultation after dental trauma",
            "E04|Endodontics|59.25|1|Surcharge rotary nickel-titanium instruments",
            "E13|Endodontics|135.03|1|Root canal treatment per element with 1 canal",
            "E14|Endodontics|195.05|1|Root canal treatment per element with 2 canals",
            "E16|Endodontics|255.06|1|Root canal treatment per element with 3 canals",
            "E17|Endodontics|315.07|1|Root canal treatment per element with 4 or more canals",
            "E19|Endodontics|22.51|1|Temporary seal / calcium hydroxide, per session",
            "E40|Endodontics|37.51|1|Direct pulp capping",
            "E51|Endodontics|42.24|1|Removing a crown or bridge",
            "E52|Endodontics|37.51|1|Difficult root canal access",
            "E53|Endodontics|52.51|1|Removing a root canal post",
            "E54|Endodontics|37.51|1|Removing root canal filling material",
            "E55|Endodontics|37.51|1|Treatment of an obstructed / calcified canal",
            "E57|Endodontics|37.51|1|Treatment of an element with exceptional anatomy",
            "E60|Endodontics|60.01|1|Complete or partial removal of pulp tissue",
            "E61|Endodontics|105.02|1|Open root apex, first session",
            "E62|Endodontics|67.51|1|Open root apex, each following session",
            "E63|Endodontics|56.26|1|Surcharge MTA / bioceramic material",
            "E64|Endodontics|55.76|1|Closure of an open root apex",
            "E66|Endodontics|60.01|1|Root canal treatment of a primary element",
            "E77|Endodontics|75.02|1|Initial root canal treatment, first canal",
            "E78|Endodontics|37.51|1|Initial root canal treatment, each following canal",
            "E85|Endodontics|18.75|1|Electronic length determination",
            "E86|Endodontics|101.26|1|Use of surgical microscope during root canal treatment",
            "E87|Endodontics|75.02|0|Preparing the practice room for root canal treatment",
            "E88|Endodontics|75.02|1|Filling the pulp chamber and sealing the canal entrances",
            "E90|Endodontics|60.01|1|Internal bleaching, first session",
            "E95|Endodontics|22.51|1|Internal bleaching, each following session",
            "E97|Endodontics|94.02|0|External bleaching per jaw",
            "E31|Endodontics|150.02|1|Microsurgical root canal treatment, incisor/canine",
            "E32|Endodontics|210.04|1|Microsurgical root canal treatment, premolar",
            "E33|Endodontics|270.06|1|Microsurgical root canal treatment, molar",
            // Crowns and bridges
            "R08|Crowns and bridges|90.02|1|One-surface composite inlay",
            "R09|Crowns and bridges|172.54|1|Two-surface composite inlay",
            "R10|Crowns and bridges|225.05|1|Three-surface composite inlay",
            "R11|Crowns and bridges|135.03|1|One-surface inlay",
            "R12|Crowns and bridges|210.05|1|Two-surface inlay",
            "R13|Crowns and bridges|300.07|1|Three-surface inlay",
            "R14|Crowns and bridges|37.51|1|Surcharge extra retention for indirect restorations",
            "R24|Crowns and bridges|330.07|1|Crown on a natural element",
            "R29|Crowns and bridges|67.52|1|Prefabricated crown",
            "R31|Crowns and bridges|75.02|1|Core build-up, plastic material",
            "R32|Crowns and bridges|75.02|1|Cast core build-up, indirect method",
            "R33|Crowns and bridges|150.03|1|Cast core build-up, direct method",
            "R34|Crowns and bridges|300.07|1|Crown on an implant",
            "R40|Crowns and bridges|225.05|1|First bridge pontic",
            "R45|Crowns and bridges|112.53|1|Surcharge conventional bridge, each following pontic",
            "R50|Crowns and bridges|37.51|1|Metal fixation cap with impression",
            "R60|Crowns and bridges|150.03|1|Adhesive bridge without preparation",
            "R61|Crowns and bridges|225.05|1|Adhesive bridge with preparation",
            "R65|Crowns and bridges|52.51|1|Surcharge adhesive bridge, each following pontic",
            "R71|Crowns and bridges|82.52|1|Repair of porcelain veneer / crown in the mouth",
            "R74|Crowns and bridges|30.01|1|Re-cementing non-plastic restorations",
            "R75|Crowns and bridges|75.02|1|Re-cementing an adhesive bridge",
            "R77|Crowns and bridges|37.51|1|Laborious removal of crown and bridge work",
            "R78|Crowns and bridges|83.51|1|Veneer without preparation",
            "R79|Crowns and bridges|138.98|1|Veneer with preparation",
            "R80|Crowns and bridges|37.51|1|Temporary crown and bridge work, first element",
            "R85|Crowns and bridges|15.00|1|Temporary crown and bridge work, each following element",
            "R91|Crowns and bridges|187.54|1|Root cap with post",
            // Oral surgery
            "H11|Oral surgery|56.26|1|Extraction of a tooth or molar",
            "H16|Oral surgery|42.01|1|Each following extraction in the same session and quadrant",
            "H21|Oral surgery|7.50|0|Cost of suture material",
            "H26|Oral surgery|82.51|1|Suturing soft tissues",
            "H33|Oral surgery|90.02|1|Hemisection of a molar",
            "H35|Oral surgery|90.02|1|Surgical extraction with flap",
            "H40|Oral surgery|67.51|0|Jaw correction per jaw",
            "H41|Oral surgery|45.02|0|Frenectomy",
            "H42|Oral surgery|90.02|1|Apicoectomy without retrograde filling",
            "H43|Oral surgery|120.02|1|Apicoectomy with retrograde filling",
            "H44|Oral surgery|82.51|1|Primary antrum closure",
            "H50|Oral surgery|75.02|1|Replantation of an element (first)",
            "H55|Oral surgery|22.51|1|Replantation of an adjacent element",
            "H59|Oral surgery|105.02|0|Treatment of a jaw fracture, per jaw",
            "H60|Oral surgery|105.02|0|Marsupialization",
            "H65|Oral surgery|202.47|0|Primary closure",
            "H70|Oral surgery|105.02|0|Lobulated fibromas, unilateral",
            "H75|Oral surgery|202.47|0|Lobulated fibromas, bilateral",
            "H80|Oral surgery|142.47|0|Alveolotomy, unilateral",
            "H85|Oral surgery|240.00|0|Alveolotomy, bilateral",
            "H90|Oral surgery|75.02|0|Preparing the practice room for surgery",
            // Dentures
            "P001|Dentures|112.53|0|Partial acrylic denture 1-4 elements, per jaw",
            "P002|Dentures|225.05|0|Partial acrylic denture 5-13 elements, per jaw",
            "P003|Dentures|307.57|0|Frame denture 1-4 elements, per jaw",
            "P004|Dentures|420.10|0|Frame denture 5-13 elements, per jaw",
            "P020|Dentures|225.05|0|Complete denture, upper jaw",
            "P021|Dentures|300.07|0|Complete denture, lower jaw",
            "P022|Dentures|487.61|0|Complete denture, upper and lower jaw",
            "P023|Dentures|150.03|0|Temporary complete denture, per jaw",
            "P040|Dentures|81.02|0|Surcharge individual impression for complete denture",
            "P060|Dentures|52.51|0|Tissue conditioning complete denture",
            "P062|Dentures|105.77|0|Relining complete denture, indirect",
            "P063|Dentures|106.52|0|Relining complete denture, direct",
            "P068|Dentures|22.51|0|Repair complete denture without impression",
            "P069|Dentures|60.01|0|Repair complete denture with impression",
            "P070|Dentures|22.51|0|Repair partial denture without impression",
            "P071|Dentures|60.01|0|Repair or extension partial denture with impression",
            // Periodontics
            "T012|Periodontics|217.55|0|Periodontal examination",
            "T021|Periodontics|40.51|0|Deep root cleaning, complex",
            "T022|Periodontics|30.01|0|Deep root cleaning, standard",
            "T032|Periodontics|135.03|0|Evaluation / reassessment",
            "T033|Periodontics|82.52|0|Discussing the follow-up trajectory",
            "T042|Periodontics|114.03|0|Periodontal aftercare consultation",
            "T043|Periodontics|151.53|0|Extensive periodontal aftercare consultation",
            "T044|Periodontics|201.80|0|Complex periodontal aftercare consultation",
            "T070|Periodontics|243.81|0|Flap surgery between two elements",
            "T071|Periodontics|375.09|0|Flap surgery per sextant",
            "T072|Periodontics|450.10|0|Extensive flap surgery per sextant",
            "T102|Periodontics|71.27|1|Gum correction per element",
            "T103|Periodontics|187.54|0|Gum correction 2-6 elements",
            "T121|Periodontics|243.81|1|Crown lengthening per element",
            "T122|Periodontics|450.10|0|Crown lengthening per sextant",
            "T141|Periodontics|142.53|1|Gum graft",
            "T162|Periodontics|101.27|0|Treatment of a gum abscess",
            "T163|Periodontics|81.02|0|Application of local medicament",
            // Implants
            "J001|Implants|220.32|0|Overhead costs implants and peri-implantitis surgery",
            "J010|Implants|83.23|0|Examination for implantology treatment indication",
            "J040|Implants|293.22|1|Placing the first implant per jaw",
            "J041|Implants|121.00|1|Placing each following implant in the same jaw",
            "J042|Implants|96.03|1|Placing the first gingiva former",
            "J044|Implants|42.25|1|Removing an implant",
            "J048|Implants|223.44|0|Surgical treatment of peri-implantitis, per sextant",
            "J049|Implants|652.38|0|Placing two implants in an edentulous lower jaw for an overdenture",
            "J057|Implants|404.40|1|Cost of implant",
            "J059|Implants|30.09|1|Deep submucosal cleaning of an implant",
            "J081|Implants|428.95|0|Implant-retained overdenture, lower jaw",
            "J082|Implants|428.95|0|Implant-retained overdenture, upper jaw",
            "J090|Implants|70.42|0|Specific aftercare consultation implantology",
            // Jaw joint (functional disorders)
            "G21|Jaw joint|135.03|0|Functional examination of the masticatory system",
            "G41|Jaw joint|78.77|0|Consultation OPD therapy A (non-complex)",
            "G43|Jaw joint|151.53|0|Consultation OPD therapy B (complex)",
            "G47|Jaw joint|90.02|0|Evaluation / reassessment OPD A",
            "G48|Jaw joint|150.03|0|Evaluation / reassessment OPD B",
            "G62|Jaw joint|202.55|0|Stabilization occlusal splint",
            "G69|Jaw joint|82.51|0|Bite protection splint",
            "G71|Jaw joint|375.00|0|Mandibular repositioning appliance (snoring/sleep disorders)",
            "G72|Jaw joint|37.51|0|Check-up visit mandibular repositioning appliance",
            // Miscellaneous
            "Y01|Miscellaneous|17.28|0|Providing information to third parties (5 min)",
            "U05|Miscellaneous|19.93|0|Time rate guidance of difficult-to-treat patient (5 min)"
        };

        /// <summary>
        /// Runs the install-wide seeds in a fixed order. The steps do not depend on each other, so
        /// if one throws, the error is logged and the next still runs. A repeated call after
        /// success adds nothing to the four tables seeded here, because each of them then holds
        /// rows.
        /// </summary>
        public static void Run()
        {
            // The label is used only in the failure log line, e.g. "countries seed FAILED: "
            // followed by the exception message.
            Try("countries", SeedCountries);
            Try("patient_types", SeedPatientTypes);
            Try("referrers", SeedReferrers);
            Try("anesthesia", SeedAnesthesia);
            // The self-heal is passed as a method group, so it has to fit Action (no parameters,
            // no return value). Its exceptions are caught and logged in the same way as the local
            // seeders.
            Try("medical_catalog", Dalritor.Medical.MedicalCatalogSeed.SelfHeal);
        }

        /// <summary>
        /// The tariff list, materials, restoration reasons and appointment categories of a new
        /// practice, seeded once into the practice Database.ConnectionString points at.
        /// </summary>
        public static void RunNewPractice()
        {
            // Each of these four steps makes its own emptiness check. A practice that already has
            // some of these tables filled therefore gets only its empty tables seeded, and a
            // second call inserts nothing.
            Try("restoration_reasons", SeedRestorationReasons);
            // The materials rows name fill codes such as V91 as plain text. Nothing here checks
            // that those codes exist in the procedures table seeded two steps later.
            Try("materials", SeedMaterials);
            Try("appointment_categories", SeedAppointmentCategories);
            // The procedure catalog runs last. Besides the procedures table, it may also create a
            // procedure list, its categories and the procedure_list_id setting.
            Try("procedures", SeedProcedures);
        }

        /// <summary>
        /// Wraps one seeding step so that its exception never reaches Run or RunNewPractice. Only
        /// the exception message is logged, not its type or stack trace, so a log line names the
        /// table but not where the failure happened.
        /// </summary>
        private static void Try(string what, Action action)
        {
            try
            {
                // Anything the step already wrote before throwing is left in place. No transaction
                // is opened here.
                action();
            }
            catch (Exception ex)
            {
                // Log swallows its own errors, so this catch block cannot itself throw even when
                // the log file cannot be written.
                Log(what + " seed FAILED: " + ex.Message);
            }
        }

        /// <summary>Row count of a table.</summary>
        private static long Count(MySqlConnection connection, string table)
        {
            // Disposing the command releases it but leaves the caller's connection alone. The
            // caller keeps ownership of the connection and reuses it for the inserts that follow.
            using (MySqlCommand command = connection.CreateCommand())
            {
                // The table name is placed between backticks directly in the SQL text. Every
                // caller here passes one of its own fixed table names.
                command.CommandText = "SELECT COUNT(*) FROM `" + table + "`";
                // COUNT(*) always returns one non-null row, so ExecuteScalar gives a number,
                // converted to long. A result of 0 is the only value that lets a caller go on to
                // seed.
                return Convert.ToInt64(command.ExecuteScalar());
            }
        }

        /// <summary>
        /// ISO 3166 reference list (short names + alpha-2 codes) seeded once into the
        /// empty <c>countries</c> table — no row is marked default.
        /// </summary>
        private static void SeedCountries()
        {
            // The using block disposes the connection on every exit path: the early return, the
            // normal end, and an exception travelling up to Try.
            using (MySqlConnection connection = Database.Connection)
            {
                // A null connection is handled like a non-empty table: nothing is written and
                // nothing is logged. Because || short-circuits, Count is never called with null.
                if (connection == null || Count(connection, "countries") > 0)
                {
                    return;
                }

                // All countries go into one multi-row INSERT statement, so the table receives
                // either the whole list or, if the statement fails, none of it.
                StringBuilder sql = new StringBuilder(
                    "INSERT INTO `countries` (`description`, `code`, `active`, `default`) VALUES ");
                // Loops over every entry of Iso3166 in array order. Each entry becomes one row
                // tuple in the statement.
                for (int i = 0; i < Iso3166.Length; i++)
                {
                    // LastIndexOf splits at the final bar, so everything before it, commas
                    // included, becomes the name. "Bonaire, Sint Eustatius and Saba|BQ" gives the
                    // name "Bonaire, Sint Eustatius and Saba" and the code "BQ".
                    int bar = Iso3166[i].LastIndexOf('|');
                    // Doubling straight single quotes stops an apostrophe inside a name from
                    // ending the SQL string literal. For example, O'X would be written as 'O''X'.
                    string name = Iso3166[i].Substring(0, bar).Replace("'", "''");
                    // The code is everything after the final bar, a two-letter code in every entry
                    // of the list.
                    string code = Iso3166[i].Substring(bar + 1);
                    // The separator goes before every tuple except the first, so the VALUES list
                    // never ends with a trailing comma.
                    if (i > 0)
                    {
                        sql.Append(',');
                    }

                    // Each tuple is written as active 1 and default 0, e.g. ('Albania','AL',1,0),
                    // so no country is preselected after install.
                    sql.Append("('").Append(name).Append("','").Append(code).Append("',1,0)");
                }

                using (MySqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = sql.ToString();
                    // ExecuteNonQuery returns the number of affected rows, which for this plain
                    // insert equals the number of entries in Iso3166.
                    int inserted = command.ExecuteNonQuery();
                    // The success line records the row count actually inserted, not the array
                    // length.
                    Log("countries seeded: " + inserted.ToString() + " rows (ISO 3166, no default)");
                }
            }
        }

        /// <summary>
        /// One default 'Standard' patient type seeded once into the empty
        /// <c>patient_types</c> table.
        /// </summary>
        private static void SeedPatientTypes()
        {
            // Same pattern as SeedCountries: a connection scoped to the method, then a
            // null-or-non-empty check before writing.
            using (MySqlConnection connection = Database.Connection)
            {
                // If the patient_types table already has any row, including one made by hand,
                // nothing is inserted, even if none of the existing rows is marked default.
                if (connection == null || Count(connection, "patient_types") > 0)
                {
                    return;
                }

                using (MySqlCommand command = connection.CreateCommand())
                {
                    // The only row written carries default 1, so a freshly seeded table has
                    // exactly one default patient type.
                    command.CommandText = "INSERT INTO `patient_types` (`description`, `default`) VALUES ('Standard', 1)";
                    command.ExecuteNonQuery();
                    Log("patient_types seeded: 1 row ('Standard', default)");
                }
            }
        }

        /// <summary>
        /// One '(None)' row seeded once into the empty <c>referrers</c> table.
        /// </summary>
        private static void SeedReferrers()
        {
            // Same connection and emptiness pattern as the other seeders.
            using (MySqlConnection connection = Database.Connection)
            {
                if (connection == null || Count(connection, "referrers") > 0)
                {
                    return;
                }

                using (MySqlCommand command = connection.CreateCommand())
                {
                    // The placeholder referrer is inserted as active, so it is a selectable row
                    // like any other referrer.
                    command.CommandText = "INSERT INTO `referrers` (`name`, `active`) VALUES ('(None)', 1)";
                    command.ExecuteNonQuery();
                    Log("referrers seeded: 1 row ('(None)')");
                }
            }
        }

        /// <summary>
        /// A handful of common local anesthetics seeded once into the empty
        /// <c>anesthesia</c> table.
        /// </summary>
        private static void SeedAnesthesia()
        {
            // Same connection and emptiness pattern as the other seeders.
            using (MySqlConnection connection = Database.Connection)
            {
                if (connection == null || Count(connection, "anesthesia") > 0)
                {
                    return;
                }

                using (MySqlCommand command = connection.CreateCommand())
                {
                    // Five rows go in one statement. Each description holds the product name,
                    // strength and vasoconstrictor as one free-text value, and no other columns
                    // are set.
                    command.CommandText =
                        "INSERT INTO `anesthesia` (`description`) VALUES "
                        + "('Articaine 4% 1:100.000'),"
                        + "('Articaine 4% 1:200.000'),"
                        + "('Lidocaine 2% 1:80.000'),"
                        + "('Mepivacaine 3% (plain)'),"
                        + "('Prilocaine 3% + felypressin')";
                    // On success this reports 5 rows.
                    int inserted = command.ExecuteNonQuery();
                    Log("anesthesia seeded: " + inserted.ToString() + " rows");
                }
            }
        }

        /// <summary>
        /// A small generic reason list seeded once into the empty
        /// <c>restoration_reasons</c> table.
        /// </summary>
        private static void SeedRestorationReasons()
        {
            // Same connection and emptiness pattern as the other seeders.
            using (MySqlConnection connection = Database.Connection)
            {
                if (connection == null || Count(connection, "restoration_reasons") > 0)
                {
                    return;
                }

                using (MySqlCommand command = connection.CreateCommand())
                {
                    // Nine descriptions go in one statement. Only the description column is set,
                    // so any other column of the table takes its database default.
                    command.CommandText =
                        "INSERT INTO `restoration_reasons` (`description`) VALUES "
                        + "('Caries'),"
                        + "('Secondary caries'),"
                        + "('Fracture'),"
                        + "('Trauma'),"
                        + "('Replacement of old restoration'),"
                        + "('Erosion / abrasion'),"
                        + "('Esthetics'),"
                        + "('Endodontic access closure'),"
                        + "('Other')";
                    // On success this reports 9 rows.
                    int inserted = command.ExecuteNonQuery();
                    Log("restoration_reasons seeded: " + inserted.ToString() + " rows");
                }
            }
        }

        /// <summary>
        /// The four common restoration materials seeded once into the empty
        /// <c>materials</c> table, each with its NZa V-codes per surface count.
        /// </summary>
        private static void SeedMaterials()
        {
            // Same connection and emptiness pattern as the other seeders.
            using (MySqlConnection connection = Database.Connection)
            {
                if (connection == null || Count(connection, "materials") > 0)
                {
                    return;
                }

                using (MySqlCommand command = connection.CreateCommand())
                {
                    // s1 to s4 hold the fill code for a one-, two-, three- and multi-surface
                    // restoration; composite maps to V91–V94 and amalgam to V71–V74. Glass ionomer
                    // and compomer both use V81–V84 because the catalog has one combined code set
                    // for them. Only composite has has_color set, all four have has_polish set,
                    // and order runs 1 to 4 in the order listed.
                    command.CommandText =
                        "INSERT INTO `materials` (`description`, `color`, `s1`, `s2`, `s3`, `s4`, `order`, `has_color`, `has_polish`) VALUES "
                        + "('Composite', '#FFD54F', 'V91', 'V92', 'V93', 'V94', 1, 1, 1),"
                        + "('Glass ionomer', '#4FC3F7', 'V81', 'V82', 'V83', 'V84', 2, 0, 1),"
                        + "('Compomer', '#CE93D8', 'V81', 'V82', 'V83', 'V84', 3, 0, 1),"
                        + "('Amalgam', '#90A4AE', 'V71', 'V72', 'V73', 'V74', 4, 0, 1)";
                    // On success this reports 4 rows.
                    int inserted = command.ExecuteNonQuery();
                    Log("materials seeded: " + inserted.ToString() + " rows (composite/glass ionomer/compomer/amalgam, NZa V-codes)");
                }
            }
        }

        /// <summary>
        /// The 5 standard appointment categories seeded once into the empty
        /// <c>appointment_categories</c> table — Check-up is the default, with a
        /// 15-minute duration.
        /// </summary>
        private static void SeedAppointmentCategories()
        {
            // Same connection and emptiness pattern as the other seeders.
            using (MySqlConnection connection = Database.Connection)
            {
                if (connection == null || Count(connection, "appointment_categories") > 0)
                {
                    return;
                }

                using (MySqlCommand command = connection.CreateCommand())
                {
                    // Check-up is the only row with default 1. The duration values are 15, 30, 45,
                    // 30 and 30 in the order listed, and all five rows are active.
                    command.CommandText =
                        "INSERT INTO `appointment_categories` (`description`, `color`, `default`, `duration`, `active`) VALUES "
                        + "('Check-up', '#4DA3FF', 1, 15, 1),"
                        + "('Consultation', '#39D8C8', 0, 30, 1),"
                        + "('Treatment', '#8C6FF0', 0, 45, 1),"
                        + "('Hygiene', '#2E9E6B', 0, 30, 1),"
                        + "('Emergency', '#FF5C7A', 0, 30, 1)";
                    // On success this reports 5 rows.
                    int inserted = command.ExecuteNonQuery();
                    Log("appointment_categories seeded: " + inserted.ToString() + " rows (Check-up default 15min)");
                }
            }
        }

        /// <summary>
        /// The NZa catalog seeded once into the empty <c>procedures</c> table: the first
        /// existing procedure list is used (or a new one is created), one category is
        /// created per catalog category, and the <c>procedure_list_id</c> setting is set
        /// when it does not yet hold a valid id.
        /// </summary>
        private static void SeedProcedures()
        {
            // The list, category, procedure and settings writes below all share this one
            // connection, which matters for reading LastInsertedId right after each insert.
            using (MySqlConnection connection = Database.Connection)
            {
                // The gate is the procedures table only. An existing procedure list or existing
                // categories do not stop the seed.
                if (connection == null || Count(connection, "procedures") > 0)
                {
                    return;
                }

                // Zero means "no list found". The later check relies on real list ids being
                // greater than zero.
                long listId = 0;
                using (MySqlCommand existing = connection.CreateCommand())
                {
                    // Taking the lowest id reuses the oldest list, so no second list is created
                    // when a list already exists without any procedures.
                    existing.CommandText = "SELECT `id` FROM `procedure_lists` ORDER BY `id` LIMIT 1";
                    object found = existing.ExecuteScalar();
                    // ExecuteScalar returns null when the query yields no row, and DBNull when the
                    // row holds NULL. In both cases listId stays 0.
                    if (found != null && found != DBNull.Value)
                    {
                        listId = Convert.ToInt64(found);
                    }
                }

                // A new list is created only when no usable id was found above.
                if (listId == 0)
                {
                    using (MySqlCommand list = connection.CreateCommand())
                    {
                        // The new list is created as active, with a fixed description that names
                        // the tariff source.
                        list.CommandText = "INSERT INTO `procedure_lists` (`description`, `active`) VALUES ('NZa tariff list (NL)', 1)";
                        list.ExecuteNonQuery();
                        // LastInsertedId gives the auto-increment id produced by this insert on
                        // this connection. Every category and procedure below is attached to that
                        // id.
                        listId = list.LastInsertedId;
                    }
                }

                // Maps each category name to the id of the category row created for it. NzaCatalog
                // holds 13 distinct names, which get inserted in order of first appearance,
                // starting with "Consultation and diagnostics" and ending with "Miscellaneous".
                Dictionary<string, long> categoryIds = new Dictionary<string, long>();
                foreach (string entry in NzaCatalog)
                {
                    // Field 1 of every entry is the category name. Splitting without a limit is
                    // enough here because the description comes after it.
                    string categoryName = entry.Split('|')[1];
                    // Only the first entry of each category inserts a row. Later entries find the
                    // name already in the dictionary, and the key compare is case-sensitive.
                    if (!categoryIds.ContainsKey(categoryName))
                    {
                        using (MySqlCommand category = connection.CreateCommand())
                        {
                            // Each category is inserted as its own parameterized statement so that
                            // its id can be read back immediately afterwards.
                            category.CommandText = "INSERT INTO `procedure_categories` (`procedure_list_id`, `description`) VALUES (?listId, ?description)";
                            category.Parameters.Add("?listId", MySql.Data.MySqlClient.MySqlDbType.Int32).Value = listId;
                            category.Parameters.Add("?description", MySql.Data.MySqlClient.MySqlDbType.VarChar).Value = categoryName;
                            category.ExecuteNonQuery();
                            // The id is stored right after the insert, while LastInsertedId still
                            // refers to this statement.
                            categoryIds[categoryName] = category.LastInsertedId;
                        }
                    }
                }

                // All procedures go into one multi-row INSERT. Categories were already written one
                // by one above, separately from this statement.
                StringBuilder sql = new StringBuilder(
                    "INSERT INTO `procedures` (`procedure_category_id`, `procedure_list_id`, `code`, `description`, `notes`, `price`, `has_element`) VALUES ");
                bool first = true;
                // A second pass over the same catalog. Every category name it meets is already a
                // key in categoryIds, so the lookup below always finds an id.
                foreach (string entry in NzaCatalog)
                {
                    // The limit of 5 keeps any further bar inside the description instead of
                    // splitting it. "V91|Fillings|60.01|1|One-surface composite filling" gives the
                    // code V91, the category Fillings, the price 60.01, the element flag 1 and the
                    // description.
                    string[] parts = entry.Split(new char[] { '|' }, 5);
                    // The separator goes before every tuple except the first, tracked by a flag
                    // instead of an index.
                    if (!first)
                    {
                        sql.Append(',');
                    }

                    first = false;
                    // For the V91 entry, with category id c and list id L, this appends
                    // (c,L,'V91','One-surface composite filling','',60.01,1). Price and
                    // has_element are copied as catalog text, so 60.01 reaches the SQL unchanged
                    // whatever the current culture. Notes are always an empty string.
                    sql.Append('(').Append(categoryIds[parts[1]]).Append(',').Append(listId).Append(",'").Append(parts[0]).Append("','").Append(parts[4].Replace("'", "''")).Append("','',").Append(parts[2]).Append(',').Append(parts[3]).Append(')');
                }

                using (MySqlCommand items = connection.CreateCommand())
                {
                    items.CommandText = sql.ToString();
                    // On success this reports one row per catalog entry.
                    int inserted = items.ExecuteNonQuery();
                    // The log line records the list used and how many categories were created,
                    // which helps tell a reused list from a new one.
                    Log("procedures seeded: " + inserted.ToString() + " rows into list " + listId.ToString() + " (" + categoryIds.Count.ToString() + " categories, NZa codes, English descriptions)");
                }

                using (MySqlCommand setting = connection.CreateCommand())
                {
                    // Reads the current procedure_list_id setting before deciding whether to write
                    // it.
                    setting.CommandText = "SELECT `value` FROM `settings` WHERE `key` = 'procedure_list_id'";
                    object existingValue = setting.ExecuteScalar();
                    // Stays 0 when the setting row is missing, holds NULL, or holds text that does
                    // not parse as an int.
                    int existingId = 0;
                    if (existingValue != null && existingValue != DBNull.Value)
                    {
                        // TryParse sets existingId to 0 when it fails, so "abc" or an empty value
                        // counts as unset, while "12" keeps 12.
                        Int32.TryParse(Convert.ToString(existingValue), out existingId);
                    }

                    // Only zero, negative or unusable values are replaced. A positive id is kept
                    // even if it names a list other than the one just filled, so an existing
                    // choice is left alone.
                    if (existingId <= 0)
                    {
                        using (MySqlCommand save = connection.CreateCommand())
                        {
                            // Insert-or-update covers both cases that reach here: the setting row
                            // is missing, or it exists but holds an unusable value.
                            save.CommandText =
                                "INSERT INTO `settings` (`key`, `value`) VALUES ('procedure_list_id', ?value) " +
                                "ON DUPLICATE KEY UPDATE `value` = ?value";
                            // The id is stored as text, matching how it is read back with TryParse
                            // above.
                            save.Parameters.Add("?value", MySql.Data.MySqlClient.MySqlDbType.VarChar).Value = listId.ToString();
                            save.ExecuteNonQuery();
                            Log("settings: procedure_list_id set to " + listId.ToString());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Appends one timestamped line to seed.log. It is used for both successes and failures,
        /// and it never throws.
        /// </summary>
        private static void Log(string message)
        {
            // The whole body is wrapped because Log is called from Try's catch block. An exception
            // from here would escape that handler and reach Run or RunNewPractice.
            try
            {
                // The log folder is a logs directory under TelteTia in the current user's local
                // application data folder, not next to the executable.
                string directory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TelteTia", "logs");
                // CreateDirectory does nothing if the folder already exists, so it is safe to call
                // on every log write.
                Directory.CreateDirectory(directory);
                // Each line is the local time as year-month-day hour:minute:second, two spaces,
                // then the message. AppendAllText creates seed.log when it is missing.
                File.AppendAllText(Path.Combine(directory, "seed.log"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "  " + message + Environment.NewLine);
            }
            catch
            {
            }
        }
    }
}
