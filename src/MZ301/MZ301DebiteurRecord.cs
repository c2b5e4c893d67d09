/*
 * Holds one debtor record and writes it as a fixed-width 310-character line. Each string setter
 * pads and then truncates its value to the field's column width, and the numeric setters clamp to
 * the digits available, so ToString can concatenate fields without further length checks. Dates
 * and enum codes are converted by Vektis.GetDatum and Vektis.GetCode only when ToString runs. The
 * order of the Append calls in ToString fixes each field's column position, so reordering them
 * shifts every later field.
 */
using System;
using System.Text;

namespace Dalritor.MZ301
{
	[MZ301RecordAttribute("03", "DEBITEURRECORD")]
	public class MZ301DebiteurRecord : IMZ301Record
	{
		private string mCOD001 = "03";
		private long mNUM040 = 1;
		/// <summary>
		/// String fields start as spaces of their exact column width, here 11, so a field that is
		/// never set still fills its columns.
		/// </summary>
		private string mCOD316 = "           ";
		private DateTime mDAT264 = DateTime.Today;
		private COD046_NEN mCOD446 = COD046_NEN.Mannelijk;
		private COD700_NEN1 mCOD700 = COD700_NEN1.EigenNaam;
		private string mNAM214 = "                         ";
		private string mNAM216 = "          ";
		/// <summary>
		/// mCOD700 and mCOD701 have no property, so ToString writes their initial values; mCOD701
		/// holds its enum type's default.
		/// </summary>
		private COD701_NEN1 mCOD701;
		private string mNAM215 = "                         ";
		private string mNAM217 = "          ";
		private string mNAM089 = "      ";
		private COD829_NEN1 mCOD829 = COD829_NEN1.EigenNaam;
		private COD843_VEKT mCOD843;
		private string mNAM141 = "                        ";
		/// <summary>
		/// The house number starts zero-filled instead of blank, matching the zero-padding its
		/// setter applies.
		/// </summary>
		private string mNUM098 = "00000";
		private string mNUM099 = "      ";
		private string mCOD312 = "      ";
		private string mCOD434 = "         ";
		private string mNAM142 = "                        ";
		private string mCOD313 = "NL";
		private string mNUM364 = "               ";
		private string mNUM092 = "   ";
		private string mNAM221 = "                                                  ";
		private string mNUM406 = "                                  ";
		private COD821_VEKT mCOD819;
		private COD908_VEKT mCOD908;
		private int mNUM413 = 1;
		/// <summary>
		/// Nullable: the authorisation date may be absent and is then passed to Vektis.GetDatum as
		/// null.
		/// </summary>
		private DateTime? mDAT320 = null;
		private COD655_VEKT mCOD655;

		public long ID
		{
			get { return mNUM040; }
			set
			{
				// Clamps to 1 through 999999999999, the largest value the 12-digit zero-padded
				// column holds.
				mNUM040 = value;
				if (mNUM040 < 1)
					mNUM040 = 1;
				else if (mNUM040 > 999999999999)
					mNUM040 = 999999999999;
			}
		}

		public string DebiteurNummer
		{
			get { return mCOD316; }
			set
			{
				// Padding before cutting yields exactly 11 characters: "123" gets 8 trailing
				// spaces, and a 14-character value keeps its first 11; a null value throws.
				mCOD316 = value.PadRight(11, ' ');
				if (mCOD316.Length > 11)
					mCOD316 = mCOD316.Substring(0, 11);
			}
		}

		public DateTime GeboorteDatum
		{
			get { return mDAT264; }
			set { mDAT264 = value; }
		}

		public COD046_NEN Geslacht
		{
			get { return mCOD446; }
			set { mCOD446 = value; }
		}

		public string Naam01
		{
			get { return mNAM214; }
			set
			{
				mNAM214 = value.PadRight(25, ' ');
				if (mNAM214.Length > 25)
					mNAM214 = mNAM214.Substring(0, 25);
			}
		}

		public string Voorvoegsel01
		{
			get { return mNAM216; }
			set
			{
				mNAM216 = value.PadRight(10, ' ');
				if (mNAM216.Length > 10)
					mNAM216 = mNAM216.Substring(0, 10);
			}
		}

		public string Naam02
		{
			get { return mNAM215; }
			set
			{
				mNAM215 = value.PadRight(25, ' ');
				if (mNAM215.Length > 25)
					mNAM215 = mNAM215.Substring(0, 25);
			}
		}

		public string Voorvoegsel02
		{
			get { return mNAM217; }
			set
			{
				mNAM217 = value.PadRight(10, ' ');
				if (mNAM217.Length > 10)
					mNAM217 = mNAM217.Substring(0, 10);
			}
		}

		public string Voorletters
		{
			get { return mNAM089; }
			set
			{
				mNAM089 = value.PadRight(6);
				if (mNAM089.Length > 6)
					mNAM089 = mNAM089.Substring(0, 6);
			}
		}

		public COD843_VEKT Titulatuur
		{
			get { return mCOD843; }
			set { mCOD843 = value; }
		}

		public string Straatnaam
		{
			get { return mNAM141; }
			set
			{
				mNAM141 = value.PadRight(24);
				if (mNAM141.Length > 24)
					mNAM141 = mNAM141.Substring(0, 24);
			}
		}

		public string Huisnummer
		{
			get { return mNUM098; }
			set
			{
				// Trims, then left-pads with zeros: " 12 " becomes "00012"; a longer value such as
				// "123456" keeps its leftmost five, "12345".
				mNUM098 = value.Trim().PadLeft(5, '0');
				if (mNUM098.Length > 5)
					mNUM098 = mNUM098.Substring(0, 5);
			}
		}

		public string HuisnummerToevoeging
		{
			get { return mNUM099; }
			set
			{
				// Trimming first drops leading spaces, so the suffix starts at the field's first
				// column.
				mNUM099 = value.Trim().PadRight(6);
				if (mNUM099.Length > 6)
					mNUM099 = mNUM099.Substring(0, 6);
			}
		}

		public string Postcode
		{
			get { return mCOD312; }
			set
			{
				mCOD312 = value.PadRight(6);
				if (mCOD312.Length > 6)
					mCOD312 = mCOD312.Substring(0, 6);
			}
		}

		public string PostcodeBuitenland
		{
			get { return mCOD434; }
			set
			{
				mCOD434 = value.PadRight(9);
				if (mCOD434.Length > 9)
					mCOD434 = mCOD434.Substring(0, 9);
			}
		}

		public string Woonplaats
		{
			get { return mNAM142; }
			set
			{
				mNAM142 = value.PadRight(24);
				if (mNAM142.Length > 24)
					mNAM142 = mNAM142.Substring(0, 24);
			}
		}

		public string Land
		{
			get { return mCOD313; }
			set
			{
				mCOD313 = value.PadRight(2);
				if (mCOD313.Length > 2)
					mCOD313 = mCOD313.Substring(0, 2).ToUpper();
			}
		}

		public string Telefoon
		{
			get { return mNUM364; }
			set
			{
				mNUM364 = value.PadRight(15);
				if (mNUM364.Length > 15)
					mNUM364 = mNUM364.Substring(0, 15);
			}
		}

		public string TelefoonLandCode
		{
			get { return mNUM092; }
			set
			{
				// Left-pads with zeros, so "31" becomes "031"; a longer value keeps its first
				// three characters.
				mNUM092 = value.PadLeft(3, '0');
				if (mNUM092.Length > 3)
					mNUM092 = mNUM092.Substring(0, 3);
			}
		}

		public string Email
		{
			get { return mNAM221; }
			set
			{
				mNAM221 = value.PadRight(50);
				if (mNAM221.Length > 50)
					mNAM221 = mNAM221.Substring(0, 50);
			}
		}

		public string IBAN
		{
			get { return mNUM406; }
			set
			{
				mNUM406 = value.PadRight(34);
				if (mNUM406.Length > 34)
					mNUM406 = mNUM406.Substring(0, 34);
			}
		}

		public COD821_VEKT Soort
		{
			get { return mCOD819; }
			set { mCOD819 = value; }
		}

        public COD908_VEKT Incasso
        {
            get { return mCOD908; }
            set { mCOD908 = value; }
        }

        public int VersieNummer
		{
            get { return mNUM413; }
            set
            {
                mNUM413 = value;
                if (mNUM413 < 0)
                    mNUM413 = 1;
                else if (mNUM413 > 99)
                    mNUM413 = 99;
            }
        }

		public DateTime? DatumMachtiging
		{
			get { return mDAT320; }
			set { mDAT320 = value; }
		}

		public COD655_VEKT FacturatieVorm
		{
			get { return mCOD655; }
			set { mCOD655 = value; }
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			

			sb.Append(mCOD001);
			sb.Append(mNUM040.ToString().PadLeft(12, '0'));
			sb.Append(mCOD316);
			// Dates and enum values go through the Vektis helpers, whose output widths decide
			// where the following fields begin.
			sb.Append(Vektis.GetDatum(mDAT264));
			sb.Append(Vektis.GetCode(mCOD446));
			sb.Append(Vektis.GetCode(mCOD700));
			sb.Append(mNAM214);
			sb.Append(mNAM216);
			sb.Append(Vektis.GetCode(mCOD701));
			sb.Append(mNAM215);
			sb.Append(mNAM217);
			sb.Append(mNAM089);
			sb.Append(Vektis.GetCode(mCOD829));
			sb.Append(Vektis.GetCode(mCOD843));
			sb.Append(mNAM141);
			sb.Append(mNUM098);
			sb.Append(mNUM099);
			sb.Append(mCOD312);
			sb.Append(mCOD434);
			sb.Append(mNAM142);
			sb.Append(mCOD313);
			sb.Append(mNUM364);
			sb.Append(mNUM092);
			sb.Append(mNAM221);
			sb.Append(mNUM406);
			sb.Append(Vektis.GetCode(mCOD819));
			sb.Append(Vektis.GetCode(mCOD908));
			// Two digits, so 7 is written as "07"; values above 99 were already capped by the
			// setter.
			sb.Append(mNUM413.ToString().PadLeft(2, '0'));
			sb.Append(Vektis.GetDatum(mDAT320));
			sb.Append(Vektis.GetCode(mCOD655));
			
			// Pads the finished line to 310 characters; a line that already exceeds 310 is left as
			// it is, because PadRight never truncates.
			return sb.ToString().PadRight(310, ' ');
		}
	}
}
