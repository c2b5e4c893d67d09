using System;
using System.Text;

namespace Dalritor.MZ301
{
	/// <summary>
	/// The closing record, holding the counts and the total amount of the file.
	/// </summary>
	[MZ301Record("99", "SLUITRECORD")]
	public class MZ301SluitRecord : IMZ301Record
	{
		// Vektispecificaties en veldwaardes op basis van bestandsspecificaties 'Implementatiebestand MZ301-link bestandsspecificaties Vektis' versie 100.04, 8 januari 2024

		// volledige code(s) kunnen worden gevonden op https://vektis.nl/zorginstellingen/mz301-linkbestand

		private string mCOD001 = "99"; // "recordcode"          N; waarde groottebereik vast [2]  min: 99  max: 99

		private int mANT085; // "aantal_verzekerden"  N; aantal groottebereik vast [6]  min: 000000  max: 999999

		private int mANT086; // "aantal_debiteuren"   N; aantal groottebereik vast [6]  min: 000000  max: 999999

		private int mANT087; // "aantal_prestaties"   N; aantal groottebereik vast [6]  min: 000000  max: 999999

		private int mANT089; // "aantal_commentaar"   N; aantal groottebereik vast [6]  min: 000000  max: 999999

		private int mANT265; // "totaal records"      N; aantal groottebereik vast [7]  min: 0000000  max: 9999999

		private decimal mBED025; // "totaal bedrag"       N; gekwalificeerd getal groottebereik 1:11   min: 00000000000  max: 99999999999  2 decimalen!

		private string mCOD043 = "D"; // "saldosoort"          X; code   uitklapbare lijst [1]

		public int AantalVerzekerden
		{
			get
			{
				return mANT085;
			}
			set
			{
				mANT085 = value;
				if (mANT085 < 0)
					mANT085 = 0;
				else if (mANT085 > 999999)
					mANT085 = 999999;
				// The record total is recomputed from the four counts on every set and has no
				// setter. Each count is clamped to 0..999999, so the sum is at most 3999996 and
				// fits seven digits. For example, 1 + 1 + 3 + 0 gives 5.
				mANT265 = mANT085 + mANT086 + mANT087 + mANT089;
			}
		}

		public int AantalDebiteuren
		{
			get
			{
				return mANT086;
			}
			set
			{
				mANT086 = value;
				if (mANT086 < 0)
					mANT086 = 0;
				else if (mANT086 > 999999)
					mANT086 = 999999;
				mANT265 = mANT085 + mANT086 + mANT087 + mANT089;
			}
		}

		public int AantalPrestaties
		{
			get
			{
				return mANT087;
			}
			set
			{
				mANT087 = value;
				if (mANT087 < 0)
					mANT087 = 0;
				else if (mANT087 > 999999)
					mANT087 = 999999;
				mANT265 = mANT085 + mANT086 + mANT087 + mANT089;
			}
		}

		public int AantalCommentaar
		{
			get
			{
				return mANT089;
			}
			set
			{
				mANT089 = value;
				if (mANT089 < 0)
					mANT089 = 0;
				else if (mANT089 > 999999)
					mANT089 = 999999;
				mANT265 = mANT085 + mANT086 + mANT087 + mANT089;
			}
		}

		/// <summary>
		/// Read-only. After parsing, it holds the value read from the line rather than the sum of
		/// the counts.
		/// </summary>
		public int TotaalRecords
		{
			get
			{
				return mANT265;
			}
		}

		public decimal TotaalBedrag
		{
			get
			{
				if (mCOD043 == "C")
					return (0 - mBED025);
				else
					return mBED025;
			}
			set
			{
				// Magnitude and sign are stored apart, as in the service-line record. Zero counts
				// as "D".
				mBED025 = Math.Abs(value);
				if (value < 0)
					mCOD043 = "C";
				else
					mCOD043 = "D";
			}
		}

		public MZ301SluitRecord()
		{
		}

		/// <summary>
		/// Parses a stored closing record. A line shorter than 310 characters is not read at all,
		/// and every field keeps its default.
		/// </summary>
		public MZ301SluitRecord(string record)
		{
			if (record.Length < 310)
				return;

			// Offsets: code 0-1, four six-digit counts at 2, 8, 14 and 20, seven-digit record
			// total at 26, eleven-digit amount at 33, and the sign at 44.
			mCOD001 = record.Substring(0, 2);
			string vANT085 = record.Substring(2, 6);
			string vANT086 = record.Substring(8, 6);
			string vANT087 = record.Substring(14, 6);
			string vANT089 = record.Substring(20, 6);
			string vANT265 = record.Substring(26, 7);
			string vBED025 = record.Substring(33, 11);
			mCOD043 = record[44].ToString();

			// On another record code, the counts and amount stay 0, but the code and sign read
			// above remain set.
			if (mCOD001 != "99")
				return;

			// Parsing stops at the first field that fails. That field is left at 0 and the later
			// ones at their defaults. The amount carries two implied decimals, so "00000012345"
			// becomes 12345 and then 123.45. Its sign comes only from position 44.
			if (!Int32.TryParse(vANT085, out mANT085))
				return;
			if (!Int32.TryParse(vANT086, out mANT086))
				return;
			if (!Int32.TryParse(vANT087, out mANT087))
				return;
			if (!Int32.TryParse(vANT089, out mANT089))
				return;
			if (!Int32.TryParse(vANT265, out mANT265))
				return;

			// Omzetten/Converteren van string naar decimal met decimalen
			if (!decimal.TryParse(vBED025, out mBED025))
				return;
			else
				mBED025 /= 100;
		}

		public override string ToString()
		{
			StringBuilder vSB = new StringBuilder();

			vSB.Append(mCOD001);
			vSB.Append(mANT085.ToString().PadLeft(6, '0'));
			vSB.Append(mANT086.ToString().PadLeft(6, '0'));
			vSB.Append(mANT087.ToString().PadLeft(6, '0'));
			vSB.Append(mANT089.ToString().PadLeft(6, '0'));
			vSB.Append(mANT265.ToString().PadLeft(7, '0'));
			// The amount is written in eleven positions, followed by its sign character.
			vSB.Append(Vektis.GetBedrag(mBED025, 11));
			vSB.Append(mCOD043);

			return vSB.ToString().PadRight(310);
		}
	}
}
