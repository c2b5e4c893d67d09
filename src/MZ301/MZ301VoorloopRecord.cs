/*
 * Builds the "01" header record of an MZ301 message as one fixed-width text line. Each field is a
 * private member with a default that already has its final width, so a record with nothing set
 * still lines up. The string setters fit input to that width: code fields are zero-padded on the
 * left and text fields space-padded on the right, and both keep only the leading characters when
 * input is too long. Enum and date fields are stored as values and only formatted by the Vektis
 * helpers when ToString joins all fields into the 310-character line.
 */
using System.Text;
using System;

namespace Dalritor.MZ301
{
    [MZ301Record("01", "VOORLOOPRECORD")]
    public class MZ301VoorloopRecord : IMZ301Record
    {
        private COD002_VEKT                     mCOD002;
        private COD856_VEKT                     mCOD856;
        /// <summary>
        /// Each code default is all zeros at the same width its setter enforces, so
        /// InformatieSysteem, UZOVI and the four eight-digit codes are written at full width even
        /// when never set.
        /// </summary>
        private string                          mCOD805 = "000000";
        /// <summary>
        /// Text defaults are blanks at the width their setters pad to, ten characters here.
        /// </summary>
        private string                          mNUM284 = "          ";
        private string                          mCOD061 = "0000";
        private string                          mCOD377 = "00000000";
        private string                          mCOD009 = "00000000";
        private string                          mCOD181 = "00000000";
        private string                          mCOD031 = "00000000";
        private COD833_VEKT                     mCOD833 = COD833_VEKT.Praktijk;
        private DateTime                        mDAT043;
        private DateTime                        mDAT044;
        private string                          mNUM029 = "            ";
        /// <summary>
        /// Evaluated when the object is created, so an unset invoice date is the day of
        /// construction.
        /// </summary>
        private DateTime                        mDAT031 = DateTime.Today;
        private string                          mNUM351 = "              ";
        private string                          mCOD001 = "01";             // 01 = Sectie B – Algemene gegevens
        private string                          mNUM001 = "01";             // 01 = AZ301B01  – De standaard lengte is 310, revisie B01
        private string                          mNUM309 = "03";
        /// <summary>
        /// No property sets this field, so the record always ends with the Euro currency code.
        /// </summary>
        private COD363_ISO                      mCOD363 = COD363_ISO.Euro;
        public MZ301VoorloopRecord()
        {
            mDAT043 = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);   // Eerste dag van huidige maand
            // With construction on 14 March, mDAT043 is 1 March, adding a month gives 1 April, and
            // subtracting a day gives 31 March, which holds for months of 28 to 31 days.
            mDAT044 = mDAT043.AddMonths(1).AddDays(-1);                             // mDAT043 + 1 maand - 1 dag = Laatste dag van huidige maand
        }
        /// <summary>
        /// Berichtsoort
        /// </summary>
        public COD856_VEKT SoortBericht
        {
            get { return mCOD856; }
            set { mCOD856 = value; }
        }
        /// <summary>
        /// Code Informatie Systeem
        /// </summary>
        public string InformatieSysteem
        {
            get { return mCOD805; }
            set
            {
                // Like the other codes, this one is right-aligned with leading zeros: "12" becomes
                // "000012". Longer input keeps its first six characters. A null value throws
                // NullReferenceException here, as in every string setter.
                mCOD805 = value.PadLeft(6, '0');
                if (mCOD805.Length > 6) mCOD805 = mCOD805.Substring(0, 6);
            }
        }
        /// <summary>
        /// Tekst Versienummer informatie systeem
        /// </summary>
        public string InformatieSysteemVersie
        {
            get { return mNUM284; }
            set
            {
                // Text fields are left-aligned: "V1.2" becomes "V1.2" followed by six spaces. An
                // input of twelve characters keeps only its first ten.
                mNUM284 = value.PadRight(10, ' ');
                if (mNUM284.Length > 10) mNUM284 = mNUM284.Substring(0, 10);
            }
        }
        /// <summary>
        /// Code UZOVI-Nummer van de collectief
        /// </summary>
        public string UZOVI
        {
            get { return mCOD061; }
            set
            {
                mCOD061 = value.PadLeft(4, '0');
                if (mCOD061.Length > 4) mCOD061 = mCOD061.Substring(0, 4);
            }
        }
        /// <summary>
        /// Code Servicebureau
        /// </summary>
        public string Servicebureau
        {
            get { return mCOD377; }
            set
            {
                mCOD377 = value.PadLeft(8, '0');
                if (mCOD377.Length > 8) mCOD377 = mCOD377.Substring(0, 8);
            }
        }
        /// <summary>
        /// Code NZa-Zorgverlenerscode
        /// </summary>
        public string Zorgverlener
        {
            get { return mCOD009; }
            set
            {
                mCOD009 = value.PadLeft(8, '0');
                if (mCOD009.Length > 8) mCOD009 = mCOD009.Substring(0, 8);
            }
        }
        /// <summary>
        /// Code NZa-Praktijkcode
        /// </summary>
        public string Praktijk
        {
            get { return mCOD181; }
            set
            {
                mCOD181 = value.PadLeft(8, '0');
                if (mCOD181.Length > 8) mCOD181 = mCOD181.Substring(0, 8);
            }
        }
        /// <summary>
        /// Code Instelling
        /// </summary>
        public string Instelling
        {
            get { return mCOD031; }
            set
            {
                mCOD031 = value.PadLeft(8, '0');
                if (mCOD031.Length > 8) mCOD031 = mCOD031.Substring(0, 8);
            }
        }
        /// <summary>
        /// Code proactief betalingsverkeer
        /// </summary>
        public COD833_VEKT BetalingAan
        {
            get { return mCOD833; }
            set { mCOD833 = value; }
        }
        /// <summary>
        /// Datum Start declaratieperiode
        /// </summary>
        public DateTime DeclaratiePeriodeStart
        {
            get { return mDAT043; }
            // The period dates are stored as given. Neither setter checks that the start falls on
            // or before the end.
            set { mDAT043 = value; }
        }
        /// <summary>
        /// Datum Einde declaratieperiode
        /// </summary>
        public DateTime DeclaratiePeriodeEind
        {
            get { return mDAT044; }
            set { mDAT044 = value; }
        }
        /// <summary>
        /// Tekst Factuurnummer declarant
        /// </summary>
        public string FactuurNummer
        {
            get { return mNUM029; }
            set
            {
                // Invoice numbers are left-aligned in twelve positions, unlike the zero-filled
                // code fields.
                mNUM029 = value.PadRight(12, ' ');
                if (mNUM029.Length > 12) mNUM029 = mNUM029.Substring(0, 12);
            }
        }
        /// <summary>
        /// Datum Factuurdatum
        /// </summary>
        public DateTime FactuurDatum
        {
            get { return mDAT031; }
            set { mDAT031 = value; }
        }
        /// <summary>
        /// Tekst BTW-nummer declarant
        /// </summary>
        public string BtwNummer
        {
            get { return mNUM351; }
            set
            {
                // BTW numbers get fourteen positions and follow the same pad-then-cut rule as the
                // other text fields.
                mNUM351 = value.PadRight(14, ' ');
                if (mNUM351.Length > 14) mNUM351 = mNUM351.Substring(0, 14);
            }
        }

        /// <summary>
        /// The order of Append calls fixes each field's position in the line. Moving or dropping
        /// one shifts every later field.
        /// </summary>
        public override string ToString()
        {
            StringBuilder buf = new StringBuilder();
            //---------------------------------------------------------
            buf.Append(mCOD001);
            // Written through Vektis.GetCode like the other enum fields, with the value it had at
            // construction, since no property assigns it.
            buf.Append(Vektis.GetCode(mCOD002));
            buf.Append(mNUM001);
            buf.Append(mNUM309);
            buf.Append(Vektis.GetCode(mCOD856));
            buf.Append(mCOD805);
            buf.Append(mNUM284);
            buf.Append(mCOD061);
            buf.Append(mCOD377);
            buf.Append(mCOD009);
            buf.Append(mCOD181);
            buf.Append(mCOD031);
            buf.Append(Vektis.GetCode(mCOD833));
            // Dates go through Vektis.GetDatum, which sets their width in the line.
            buf.Append(Vektis.GetDatum(mDAT043));
            buf.Append(Vektis.GetDatum(mDAT044));
            buf.Append(mNUM029);
            buf.Append(Vektis.GetDatum(mDAT031));
            buf.Append(mNUM351);
            // PadRight only fills a short line with spaces up to 310. A longer line is returned
            // unchanged, not cut.
            buf.Append(Vektis.GetCode(mCOD363));
            //---------------------------------------------------------
            return buf.ToString().PadRight(310, ' ');
        }
    }
}
