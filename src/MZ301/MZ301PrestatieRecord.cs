using System;
using System.Text;

namespace Dalritor.MZ301
{
	/// <summary>
	/// The service-line record. ToString writes its fields in one fixed order, each at its own
	/// width, so moving an Append shifts every later column.
	/// </summary>
	[MZ301Record("04", "PRESTATIERECORD")]
	public class MZ301PrestatieRecord : IMZ301Record
	{
		// Vektispecificaties en veldwaardes op basis van bestandsspecificaties 'Implementatiebestand MZ301-link bestandsspecificaties Vektis' versie 100.04, 8 januari 2024

		// volledige code(s) kunnen worden gevonden op https://vektis.nl/zorginstellingen/mz301-linkbestand

		private string mCOD001 = "04"; // "record code"                    N; waarde       groottebereik vast [2]  min: 04   max: 04

		/// <summary>
		/// Starts at 1. The ID setter keeps it within 1..999999999999, so the 12-digit zero padding
		/// in ToString never grows past 12 characters.
		/// </summary>
		private long mNUM040 = 1; // "regelnummer"                    N; gekwalificeerd getal groottebereik 1:12  min: 000000000000  max: 999999999999

		private string mNUM313 = "999999999"; // "bsn"                            N; gekwalificeerd getal groottebereik 1:9   min: 000000000  max: 999999999

		private string mCOD061 = "0000"; // "uzovi-nummer"                   X; code                   verwijzing [4]   min: 000        max: zzz a No

		private string mNUM003 = "               ";  // "verzekerdennummer"              N; gekwalificeerd getal groottebereik 1:15  min: 000000000000000  max: 999999999999999

		private string mNUM013 = "               "; // "machtigingsnummer"              N; gekwalificeerd getal groottebereik 1:15  min: 000000000000000  max: 999999999999999

		private COD820_VEKT mCOD820; // "specificatieversie"             N; code uitklapbare lijst [3]

		/// <summary>
		/// This is evaluated when the record is created, so an unset date is that day.
		/// </summary>
		private DateTime mDAT272 = DateTime.Today; // "datum"                          D; datum                  groottebereik vast [8]  min: 00010101  max: 99991231

		private COD853_VEKT mCOD853; // "soort prestatie"                X; code uitklapbare lijst [1]

		private COD854_VEKT mCOD854 = COD854_VEKT.Nee; // "extra zorg"                     X; code uitklapbare lijst [1]

		private COD859_VEKT mCOD859; // "bijzondere tandheelkunde"       X; code uitklapbare lijst [1]

		private COD367_VEKT mCOD367 = COD367_VEKT.PrestatiecodelijstMondzorg; // "code prestatielijst"            X; code uitklapbare lijst [1]

		private string mCOD388 = "      "; // "prestatiecode"                  X; code                   groottebereik vast [6]

		private COD176_VEKT mCOD176; // "indicatie boven/onder"          N; code uitklapbare lijst [2]

		private string mCOD040 = "  "; // "elementcode"                    X; code                   groottebereik vast [2]

		private string mCOD041 = "      "; // "vlakcode"                       X; code                   groottebereik vast [6]

		private string mCOD392 = "000"; // "aanduiding"                     X; code                   groottebereik vast [3]

		private string mCOD852 = "0000"; // "partieel/volledig"              X; code                   groottebereik vast [4]

		private COD183_VEKT mCOD183 = COD183_VEKT.PatientNietBetrokkenBijOngeval;  // "ongevalscode"                   X; code uitklapbare lijst [1]

		private string mCOD089 = "00000000"; // "behandelaar-/uitvoerendercode"  X; code                   groottebereik vast [8]

		private string mCOD952 = "0000"; // "specialisme"                    X; code                   groottebereik vast [4]

		private string mCOD836 = "00000000"; // "verlener code"                  X; code                   groottebereik vast [8]

		private string mCOD953 = "0000"; // "specialisme"                    X; code                   groottebereik vast [4]

		private decimal mBED160 = 0; // "tarief"                         N; gekwalificeerd getal groottebereik 1:6   min: 00000000  max: 99999999  2 decimalen!

		private int mANT054 = 1; // "aantal"                         N; gekwalificeerd getal groottebereik vast [4]  min: 0000  max: 9999

		private decimal mBED153 = 0; // "uitkomst berekening"            N; gekwalificeerd getal groottebereik 1:6   min: 00000000  max: 99999999  2 decimalen!

		private string mCOD668 = "D"; // "saldosoort detail"              X; code uitklapbare lijst [1]

		private decimal mBED151 = 0; // "vermindering"                   N; gekwalificeerd getal groottebereik 1:6   min: 00000000  max: 99999999  2 decimalen!

		private double mNUM352 = 0; // "btw-percentage"                 N; gekwalificeerd getal groottebereik vast [4]  min: 0000  max: 9999  2 decimalen!

		private decimal mBED161 = 0; // "nettobedrag"                    N; gekwalificeerd getal groottebereik 1:6   min: 00000000  max: 99999999  2 decimalen!

		private string mCOD665 = "D"; // "saldosoort declaratie"          X; code uitklapbare lijst [1]

		private string mNUM362 = "                    "; // "jouw referentienummer"          X; vrije tekst            groottebereik 1:20

		private string mNUM363 = "                    "; // "referentienummer gerelateerde"  X; vrije tekst            groottebereik 1:20

		public long ID
		{
			get
			{
				return mNUM040;
			}
			set
			{
				mNUM040 = value;
				// Out-of-range values are clamped, not rejected: 0 or a negative becomes 1, and
				// 1000000000000 becomes 999999999999.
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
				// Left-padded with zeros to nine characters, so "12345" becomes "000012345". A
				// longer value keeps only its first nine characters. A null value throws on
				// PadLeft.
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
				// The same pad-then-cut rule applies at four characters.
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
				// Text fields are padded with spaces on the right instead of zeros on the left.
				// Anything past 15 characters is dropped.
				mNUM003 = value.PadRight(15, ' ');
				if (mNUM003.Length > 15) mNUM003 = mNUM003.Substring(0, 15);
			}
		}

		public string MachtigingsNummer
		{
			get
			{
				return mNUM013;
			}
			set
			{
				mNUM013 = value.PadRight(15, ' ');
				if (mNUM013.Length > 15) mNUM013 = mNUM013.Substring(0, 15);
			}
		}

		public DateTime Datum
		{
			get
			{
				return mDAT272;
			}
			set
			{
				mDAT272 = value;
			}
		}

		public COD853_VEKT Soort
		{
			get
			{
				return mCOD853;
			}
			set
			{
				mCOD853 = value;
			}
		}

		public COD859_VEKT BijzondereTandheelkunde
		{
			get
			{
				return mCOD859;
			}
			set
			{
				mCOD859 = value;
				// Extra zorg has no setter of its own and follows this value. It is Nee only for
				// Geen and Ja for every other value, so the two codes cannot disagree.
				if (mCOD859 == COD859_VEKT.Geen)
					mCOD854 = COD854_VEKT.Nee;
				else
					mCOD854 = COD854_VEKT.Ja;
			}
		}

		public string PrestatieCode
		{
			get
			{
				return mCOD388;
			}
			set
			{
				mCOD388 = value.PadRight(6, ' ');
				if (mCOD388.Length > 6) mCOD388 = mCOD388.Substring(0, 6);
			}
		}

		public COD176_VEKT IndicatieBovenOnder
		{
			get
			{
				return mCOD176;
			}
			set
			{
				mCOD176 = value;
			}
		}

		public string ElementCode
		{
			get
			{
				return mCOD040;
			}
			set
			{
				mCOD040 = value.PadLeft(2, '0');
				if (mCOD040.Length > 2) mCOD040 = mCOD040.Substring(0, 2);
			}
		}

		public string VlakCode
		{
			get
			{
				return mCOD041;
			}
			set
			{
				mCOD041 = value.PadRight(6, ' ');
				if (mCOD041.Length > 6) mCOD041 = mCOD041.Substring(0, 6);
			}
		}

		public COD183_VEKT Ongeval
		{
			get
			{
				return mCOD183;
			}
			set
			{
				mCOD183 = value;
			}
		}

		public string BehandelaarCode
		{
			get
			{
				return mCOD089;
			}
			set
			{
				mCOD089 = value.PadLeft(8, '0');
				if (mCOD089.Length > 8) mCOD089 = mCOD089.Substring(0, 8);
			}
		}

		public string BehandelaarSpecialisme
		{
			get
			{
				return mCOD952;
			}
			set
			{
				mCOD952 = value.PadLeft(4, '0');
				if (mCOD952.Length > 4) mCOD952 = mCOD952.Substring(0, 4);
			}
		}

		public decimal Tarief
		{
			get
			{
				return mBED160;
			}
			set
			{
				// Only positive amounts are kept; zero and negatives store 0. ToString appends no
				// sign character after this field.
				if (value > 0)
					mBED160 = value;
				else
					mBED160 = 0;
			}
		}

		public int Aantal
		{
			get
			{
				return mANT054;
			}
			set
			{
				mANT054 = value;
				// The quantity stays within 1..9999 so it fits the four zero-padded digits. 0
				// becomes 1 and 12000 becomes 9999.
				if (mANT054 < 1) mANT054 = 1;
				else if (mANT054 > 9999) mANT054 = 9999;
			}
		}

		public decimal BedragBerekend
		{
			get
			{
				// The magnitude and its sign are stored apart. "C" makes the stored amount
				// negative on read.
				if (mCOD668 == "C")
					return (0 - mBED153);
				else
					return mBED153;
			}
			set
			{
				// Setting -12.50 stores 12.50 with "C", and reading gives -12.50 again. Zero
				// counts as "D".
				mBED153 = Math.Abs(value);
				if (value < 0)
					mCOD668 = "C";
				else
					mCOD668 = "D";
			}
		}

		public decimal BedragVermindering
		{
			get
			{
				return mBED151;
			}
			set
			{
				// As with Tarief, this amount has no sign character, so negatives store 0.
				if (value > 0)
					mBED151 = value;
				else
					mBED151 = 0;
			}
		}

		public double BtwPercentage
		{
			get
			{
				return mNUM352;
			}
			set
			{
				// Kept between 0 and 100.
				mNUM352 = value;
				if (mNUM352 < 0.0) mNUM352 = 0.0;
				else if (mNUM352 > 100.00) mNUM352 = 100.00;
			}
		}

		public decimal BedragDeclaratie
		{
			get
			{
				if (mCOD665 == "C")
					return (0 - mBED161);
				else
					return mBED161;
			}
			set
			{
				// Same split as BedragBerekend: the magnitude goes here and "D" or "C" is appended
				// right after it.
				mBED161 = Math.Abs(value);
				if (value < 0)
					mCOD665 = "C";
				else
					mCOD665 = "D";
			}
		}

		public string ReferentieNummer
		{
			get
			{
				return mNUM362;
			}
			set
			{
				mNUM362 = value.PadRight(20, ' ');
				if (mNUM362.Length > 20) mNUM362 = mNUM362.Substring(0, 20);
			}
		}

		public string ReferentieGerelateerdePrestatie
		{
			get
			{
				return mNUM363;
			}
			set
			{
				mNUM363 = value.PadRight(20, ' ');
				if (mNUM363.Length > 20) mNUM363 = mNUM363.Substring(0, 20);
			}
		}

		public override string ToString()
		{
			StringBuilder vSB = new StringBuilder();

			// Every string field is already at its width from its setter or default, so the
			// columns line up only while this order matches the spec.
			vSB.Append(mCOD001);
			vSB.Append(mNUM040.ToString().PadLeft(12, '0'));
			vSB.Append(mNUM313);
			vSB.Append(mCOD061);
			vSB.Append(mNUM003);
			vSB.Append(mNUM013);
			vSB.Append(Vektis.GetCode(mCOD820));
			vSB.Append(Vektis.GetDatum(mDAT272));
			vSB.Append(Vektis.GetCode(mCOD853));
			vSB.Append(Vektis.GetCode(mCOD854));
			vSB.Append(Vektis.GetCode(mCOD859));
			vSB.Append(Vektis.GetCode(mCOD367));
			vSB.Append(mCOD388);
			vSB.Append(Vektis.GetCode(mCOD176));
			vSB.Append(mCOD040);
			vSB.Append(mCOD041);
			vSB.Append(mCOD392);
			vSB.Append(mCOD852);
			vSB.Append(Vektis.GetCode(mCOD183));
			vSB.Append(mCOD089);
			vSB.Append(mCOD952);
			vSB.Append(mCOD836);
			vSB.Append(mCOD953);
			vSB.Append(Vektis.GetBedrag(mBED160, 8));
			vSB.Append(mANT054.ToString().PadLeft(4, '0'));
			vSB.Append(Vektis.GetBedrag(mBED153, 8));
			vSB.Append(mCOD668);
			vSB.Append(Vektis.GetBedrag(mBED151, 8));
			vSB.Append(Vektis.GetPercentage(mNUM352, 4));
			vSB.Append(Vektis.GetBedrag(mBED161, 8));
			vSB.Append(mCOD665);
			vSB.Append(mNUM362);
			vSB.Append(mNUM363);

			// Pads the line to the 310-character record length. A line already longer is not cut.
			return vSB.ToString().PadRight(310, ' ');
		}
	}
}
