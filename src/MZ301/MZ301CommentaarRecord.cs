/*
 * Holds one comment record and writes it as a fixed-width line: ToString joins the type code, a
 * 12-digit ID, a 4-digit line number and 140 characters of text, then pads to 310.
 */
using System.Text;

namespace Dalritor.MZ301
{
	[MZ301RecordAttribute("98", "COMMENTAARRECORD")]
	public class MZ301CommentaarRecord : IMZ301Record
	{
		private string mCOD001 = "98";
		private long mNUM040 = 1;
		private int mNUM109 = 1;
		private string mOMS016 = "".PadRight(140, ' ');

		public long ID
		{
			get { return mNUM040; }
			// Clamps to 1 through 999999999999, the largest 12-digit number, so the zero-padded ID
			// never outgrows its column.
			set
			{
				mNUM040 = value;
				if (mNUM040 < 1)
					mNUM040 = 1;
				else if (mNUM040 > 999999999999)
					mNUM040 = 999999999999;
			}
		}

		public int Regel
		{
			get { return mNUM109; }
			set
			{
				mNUM109 = value;
				if(mNUM109 < 1)
					mNUM109 = 1;
				else if(mNUM109 > 9999)
					mNUM109 = 9999;
			}
		}

		public string Tekst
		{
			get { return mOMS016; }
			set
			{
				// Padding before cutting leaves exactly 140 characters, e.g. "abc" plus 137
				// spaces; a null value throws.
				mOMS016 = value.PadRight(140, ' ');
				if(mOMS016.Length > 140)
					mOMS016 = mOMS016.Substring(0, 140);
			}
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();

			sb.Append(mCOD001);
			sb.Append(mNUM040.ToString().PadLeft(12, '0'));
			sb.Append(mNUM109.ToString().PadLeft(4, '0'));
			sb.Append(mOMS016);
			
			return sb.ToString().PadRight(310, ' ');
		}
	}
}
