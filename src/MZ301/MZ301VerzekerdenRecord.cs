using System;
using System.Text;

namespace Dalritor.MZ301
{
	/// <summary>
	/// The insured-person record. It opens with record code, line number, BSN, UZOVI and insured
	/// number at the same widths as the service line.
	/// </summary>
	[MZ301Record("02", "VERZEKERDENRECORD")]
	public class MZ301VerzekerdenRecord : IMZ301Record
	{
		// Vektispecificaties en veldwaardes op basis van bestandsspecificaties 'Implementatiebestand MZ301-link bestandsspecificaties Vektis' versie 100.04, 8 januari 2024

		// volledige code(s) kunnen worden gevonden op https://vektis.nl/zorginstellingen/mz301-linkbestand

		private string mCOD001 = "02"; // "record code"                X; code                   groottebereik vast [2]  min: 02   max: 02

		/// <summary>
		/// The ID setter keeps this within 1..999999999999, so the 12-digit padding never
		/// overflows.
		/// </summary>
		private long mNUM040 = 1; // "regelnummer"                N; gekwalificeerd getal groottebereik 1:12  min: 000000000000  max: 999999999999

		private string mNUM313 = "999999999"; // "bsn"                        N; gekwalificeerd getal groottebereik 1:9   min: 000000000  max: 999999999

		private string mCOD061 = "0000"; // "uzovi-nummer"               X; code                   verwijzing [4]   min: 000        max: zzz a No

		private string mNUM003 = "               ";  // "verzekerdennummer"          N; gekwalificeerd getal groottebereik 1:15  min: 000000000000000  max: 999999999999999

		private string mNUM366 = "00000000001"; // "patientnummer"              N; gekwalificeerd getal groottebereik 1:11  min: 00000000001  max: 99999999999

		/// <summary>
		/// Defaults to the creation day until a birth date is set.
		/// </summary>
		private DateTime mDAT006 = DateTime.Today; // "geboortedatum"              D; datum                  groottebereik vast [8]  min: 00010101  max: 99991231

		private COD046_NEN mCOD134 = COD046_NEN.Mannelijk; // "geslacht"                   N; code uitklapbare lijst [1]

		private COD700_NEN1 mCOD700 = COD700_NEN1.EigenNaam; // "indicatiecode gebruik"      X; code uitklapbare lijst groottebereik vast [1]  min: 0  max: 9

		private string mNAM193 = "                         "; // "naam 1"                     X; naam verwijzing [25]

		private string mNAM194 = "          "; // "voorvoegsel(s) 1"           X; naam verwijzing [10]

		private COD701_NEN1 mCOD701; // "indicatiecode gebruik"      X; code uitklapbare lijst groottebereik vast [1]  min: 0  max: 5

		private string mNAM191 = "                         "; // "naam 2"                     X; naam verwijzing [25]

		private string mNAM192 = "          "; // "voorvoegsel(s) 2"           X; naam verwijzing [10]

		private string mNAM025 = "      "; // "voorletter(s)"              X; naam verwijzing [6]

		private COD829_NEN1 mCOD829; // "indicatiecode naamgebruik"  X; code uitklapbare lijst groottebereik vast [1]  min: 0  max: 4

		private string mCOD083 = "      "; // "postcode"                   X; code                   groottebereik vast [6]

		private string mCOD434 = "         "; // "postcode (buitenland)"      X; code                   groottebereik vast [9]

		private string mNUM030 = "00000"; // "huisnummer"                 N; gekwalificeerd getal groottebereik vast [5]  min: 00000  max: 99999

		private string mNUM079 = "      "; // "huisnummer-toevoeging"      X; code                   groottebereik vast [6]

		private string mCOD090 = "NL"; // "landcode"                   X; code                   groottebereik vast [2]

		private string mCOD316 = "           "; // "debiteurnummer"             X; code                   groottebereik vast [11]

		private COD841_VEKT mCOD841 = COD841_VEKT.ClientNietOverleden; // "overlijden"                 X; code uitklapbare lijst [1]

		public long ID
		{
			get
			{
				return mNUM040;
			}
			set
			{
				mNUM040 = value;
				// Clamped, not rejected: 0 or a negative becomes 1.
				if (mNUM040 < 1) mNUM040 = 1;
				else if (mNUM040 > 999999999999) mNUM040 = 999999999999;
			}
		}

		public string BSN
		{
			get
			{
				return mNUM313;
			}
			set
			{
				// Zero-padded on the left to nine characters, so "12345" becomes "000012345".
				// Longer input keeps its first nine characters. A null value throws on PadLeft.
				mNUM313 = value.PadLeft(9, '0');
				if (mNUM313.Length > 9) mNUM313 = mNUM313.Substring(0, 9);
			}
		}

		public string UZOVI
		{
			get
			{
				return mCOD061;
			}
			set
			{
				mCOD061 = value.PadLeft(4, '0');
				if (mCOD061.Length > 4) mCOD061 = mCOD061.Substring(0, 4);
			}
		}

		public string VerzekerdenNummer
		{
			get
			{
				return mNUM003;
			}
			set
			{
				mNUM003 = value.PadRight(15, ' ');
				if (mNUM003.Length > 15) mNUM003 = mNUM003.Substring(0, 15);
			}
		}

		public string PatientNummer
		{
			get
			{
				return mNUM366;
			}
			set
			{
				// Space-padded on the right to 11 characters. Longer input is cut to its first 11.
				mNUM366 = value.PadRight(11, ' ');
				if (mNUM366.Length > 11) mNUM366 = mNUM366.Substring(0, 11);
			}
		}

		public DateTime GeboorteDatum
		{
			get
			{
				return mDAT006;
			}
			set
			{
				mDAT006 = value;
			}
		}

		public COD046_NEN Geslacht
		{
			get
			{
				return mCOD134;
			}
			set
			{
				mCOD134 = value;
			}
		}

		public string Naam01
		{
			get
			{
				return mNAM193;
			}
			set
			{
				// Name parts are space-padded on the right and cut to their widths: 25 for names,
				// 10 for prefixes, 6 for initials.
				mNAM193 = value.PadRight(25, ' ');
				if (mNAM193.Length > 25) mNAM193 = mNAM193.Substring(0, 25);
			}
		}

		public string Voorvoegsel01
		{
			get
			{
				return mNAM194;
			}
			set
			{
				mNAM194 = value.PadRight(10, ' ');
				if (mNAM194.Length > 10) mNAM194 = mNAM194.Substring(0, 10);
			}
		}

		public string Naam02
		{
			get
			{
				return mNAM191;
			}
			set
			{
				mNAM191 = value.PadRight(25, ' ');
				if (mNAM191.Length > 25) mNAM191 = mNAM191.Substring(0, 25);
			}
		}

		public string Voorvoegsel02
		{
			get
			{
				return mNAM192;
			}
			set
			{
				mNAM192 = value.PadRight(10, ' ');
				if (mNAM192.Length > 10) mNAM192 = mNAM192.Substring(0, 10);
			}
		}

		public string Voorletters
		{
			get
			{
				return mNAM025;
			}
			set
			{
				mNAM025 = value.PadRight(6, ' ');
				if (mNAM025.Length > 6) mNAM025 = mNAM025.Substring(0, 6);
			}
		}

		public string Postcode
		{
			get
			{
				return mCOD083;
			}
			set
			{
				// Padded and cut to six characters. The foreign postcode is a separate
				// nine-character field, and both are always written.
				mCOD083 = value.PadRight(6, ' ');
				if (mCOD083.Length > 6) mCOD083 = mCOD083.Substring(0, 6);
			}
		}

		public string PostcodeBuitenland
		{
			get
			{
				return mCOD434;
			}
			set
			{
				mCOD434 = value.PadRight(9, ' ');
				if (mCOD434.Length > 9) mCOD434 = mCOD434.Substring(0, 9);
			}
		}

		public string Huisnummer
		{
			get
			{
				return mNUM030;
			}
			set
			{
				// Zero-padded on the left, so "12" becomes "00012". Characters past the fifth are
				// dropped.
				mNUM030 = value.PadLeft(5, '0');
				if (mNUM030.Length > 5) mNUM030 = mNUM030.Substring(0, 5);
			}
		}

		public string HuisnummerToevoeging
		{
			get
			{
				return mNUM079;
			}
			set
			{
				mNUM079 = value.PadRight(6, ' ');
				if (mNUM079.Length > 6) mNUM079 = mNUM079.Substring(0, 6);
			}
		}

		public string Land
		{
			get
			{
				return mCOD090;
			}
			set
			{
				// Pads to two characters with spaces, so "N" becomes "N ". Only input longer than
				// two is cut and upper-cased, so a two-character value is kept as given.
				mCOD090 = value.PadRight(2);
				if (mCOD090.Length > 2) mCOD090 = mCOD090.Substring(0, 2).ToUpper();
			}
		}

		public string DebiteurNummer
		{
			get
			{
				return mCOD316;
			}
			set
			{
				mCOD316 = value.PadRight(11, ' ');
				if (mCOD316.Length > 11) mCOD316 = mCOD316.Substring(0, 11);
			}
		}

		public COD841_VEKT Overleden
		{
			get
			{
				return mCOD841;
			}
			set
			{
				mCOD841 = value;
			}
		}

		public override string ToString()
		{
			StringBuilder vSB = new StringBuilder();

			// The fields must be appended in this order at these widths, because the receiver
			// reads them by position.
			vSB.Append(mCOD001);
			vSB.Append(mNUM040.ToString().PadLeft(12, '0'));
			vSB.Append(mNUM313);
			vSB.Append(mCOD061);
			vSB.Append(mNUM003);
			vSB.Append(mNUM366);
			vSB.Append(Vektis.GetDatum(mDAT006));
			vSB.Append(Vektis.GetCode(mCOD134));
			vSB.Append(Vektis.GetCode(mCOD700));
			vSB.Append(mNAM193);
			vSB.Append(mNAM194);
			vSB.Append(Vektis.GetCode(mCOD701));
			vSB.Append(mNAM191);
			vSB.Append(mNAM192);
			vSB.Append(mNAM025);
			vSB.Append(Vektis.GetCode(mCOD829));
			vSB.Append(mCOD083);
			vSB.Append(mCOD434);
			vSB.Append(mNUM030);
			vSB.Append(mNUM079);
			vSB.Append(mCOD090);
			vSB.Append(mCOD316);
			vSB.Append(Vektis.GetCode(mCOD841));

			// Pads the line to 310 characters. Nothing here cuts a longer line.
			return vSB.ToString().PadRight(310, ' ');
		}
	}
}
