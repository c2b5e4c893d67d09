/*
 * Collects fixed-width records in call order and joins them into one text with CRLF after each
 * line. The caller writes the header first, then each patient followed by that patient's service
 * records and their comments, and the footer last, because Content emits the list in the order it
 * was filled. A single counter numbers the insured, debtor and service records, and the closing
 * record gathers the counts and the summed amount until WriterFooter appends it.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Dalritor.MZ301
{
	/// <summary>
	/// Builds an MZ301 file: the header (01), per patient the insured (02) and debtor (03)
	/// records, the service records (04) each followed by their comments (98), and the closing
	/// record (99) with the counts and the total. Lines are joined with CRLF.
	/// </summary>
	public class MZ301FileWriter
	{
		private readonly List<IMZ301Record> records = new List<IMZ301Record>();
		/// <summary>
		/// Made up front so each Write call can raise its counts; it enters the list only in
		/// WriterFooter.
		/// </summary>
		private readonly MZ301SluitRecord sluitRecord = new MZ301SluitRecord();
		/// <summary>
		/// One ID sequence shared by insured, debtor and service records; it is pre-incremented, so
		/// the first ID is 1.
		/// </summary>
		private long lastId = 0;
		/// <summary>
		/// ID of the last main service record, which comment records carry; it is 0 until
		/// WritePrestatie runs.
		/// </summary>
		private long lastPrestatieId = 0;
		private int commentLine = 0;
		private decimal total = 0;

		public string Content
		{
			get
			{
				// Rebuilt on each read; before WriterFooter runs, the text has no closing record.
				StringBuilder sb = new StringBuilder();
				foreach (IMZ301Record record in records)
					sb.Append(record.ToString()).Append("\r\n");
				return sb.ToString();
			}
		}

		public void WriterHeader(int procedurecode, string ontvangerAGB, SoortAgbCode soortAGBcode, string AGBCodeDigibeteel, string AGBCodeBehandelaar, string controleNummer, COD833_VEKT vekt)
		{
			MZ301VoorloopRecord record = new MZ301VoorloopRecord();
			record.SoortBericht = (COD856_VEKT)procedurecode;
			record.Servicebureau = ontvangerAGB;
			record.Zorgverlener = AGBCodeBehandelaar;
			// The code goes into exactly one of the two fields, chosen by the kind of AGB code.
			if (soortAGBcode == SoortAgbCode.Instelling)
				record.Instelling = AGBCodeDigibeteel;
			else
				record.Praktijk = AGBCodeDigibeteel;
			record.FactuurNummer = controleNummer;
			record.BetalingAan = vekt;
			records.Add(record);
		}

		public void WritePatient(string clientKenmerk, string volgnummer, string BSN, DateTime geboortedatum, int geslacht, int UZOVI, string landCode, string verzekerdenKnummer, string achternaam, string tussenvoegsel, string voorletter, string adres, string adresnummer, string adresnummerToevoeging, string postcode, string woonplaats, string emailadres, bool overleden, bool prive)
		{
			// Only the exact string "NL" counts as domestic; any other value, "nl" included, puts
			// the postcode in the foreign field.
			bool nl = landCode == "NL";
			// Spaces are removed, so "1234 AB" becomes "1234AB"; postcode must not be null.
			postcode = postcode.Replace(" ", "");

			MZ301VerzekerdenRecord verzekerde = new MZ301VerzekerdenRecord();
			verzekerde.ID = ++lastId;
			verzekerde.BSN = BSN;
			verzekerde.UZOVI = UZOVI.ToString();
			verzekerde.VerzekerdenNummer = verzekerdenKnummer;
			verzekerde.PatientNummer = volgnummer;
			verzekerde.GeboorteDatum = geboortedatum;
			verzekerde.Geslacht = (COD046_NEN)geslacht;
			verzekerde.Naam01 = achternaam;
			verzekerde.Voorvoegsel01 = tussenvoegsel;
			verzekerde.Voorletters = voorletter;
			if (nl) verzekerde.Postcode = postcode; else verzekerde.PostcodeBuitenland = postcode;
			verzekerde.Huisnummer = adresnummer;
			verzekerde.HuisnummerToevoeging = adresnummerToevoeging;
			verzekerde.Land = landCode;
			verzekerde.Overleden = overleden ? COD841_VEKT.ClientOverleden : COD841_VEKT.ClientNietOverleden;
			records.Add(verzekerde);
			sluitRecord.AantalVerzekerden++;

			// An insured-only patient stops here with one record; a private patient also gets a
			// debtor record and raises the debtor count.
			if (!prive)
				return;

			// A private patient pays the bill: the debtor record carries the postal address.
			verzekerde.DebiteurNummer = clientKenmerk;
			MZ301DebiteurRecord debiteur = new MZ301DebiteurRecord();
			debiteur.ID = ++lastId;
			debiteur.DebiteurNummer = clientKenmerk;
			debiteur.GeboorteDatum = geboortedatum;
			debiteur.Geslacht = (COD046_NEN)geslacht;
			debiteur.Naam01 = achternaam;
			debiteur.Voorvoegsel01 = tussenvoegsel;
			debiteur.Voorletters = voorletter;
			debiteur.Straatnaam = adres;
			debiteur.Huisnummer = adresnummer;
			debiteur.HuisnummerToevoeging = adresnummerToevoeging;
			if (nl) debiteur.Postcode = postcode; else debiteur.PostcodeBuitenland = postcode;
			debiteur.Woonplaats = woonplaats;
			debiteur.Land = landCode;
			debiteur.Email = emailadres;
			records.Add(debiteur);
			sluitRecord.AantalDebiteuren++;
		}

		public void WritePrestatie(string BSN, int UZOVI, string verzekerdenKnummer, string autorisatieNummer, DateTime datumUitvoering, string bijzondereZorg, string verrichtingscode, int gebit, string element, string tandvlakken, string agbCodeUitvoerder, string agbCodeAanvrager, decimal bedrag, int aantal, string controlenummer, decimal bedragExtra)
		{
			MZ301PrestatieRecord prestatie = NewPrestatie(BSN, UZOVI, verzekerdenKnummer, autorisatieNummer, datumUitvoering, bijzondereZorg, verrichtingscode, gebit, element, tandvlakken, agbCodeUitvoerder, bedrag, aantal);
			prestatie.ReferentieNummer = controlenummer;
			// Comments written next attach to this main record, even when an extra record follows
			// it in the list.
			lastPrestatieId = prestatie.ID;
			commentLine = 0;

			// Material and technical costs go in a second service record that refers to the first.
			if (bedragExtra > 0)
			{
				// Same fields, but the amount is bedragExtra times aantal: with bedrag 12.50,
				// bedragExtra 5 and aantal 3 this adds 37.50 and 15.00, so the total grows by
				// 52.50 and the service count by 2.
				MZ301PrestatieRecord extra = NewPrestatie(BSN, UZOVI, verzekerdenKnummer, autorisatieNummer, datumUitvoering, bijzondereZorg, verrichtingscode, gebit, element, tandvlakken, agbCodeUitvoerder, bedragExtra, aantal);
				extra.Soort = COD853_VEKT.MateriaalkostenEnTechniekkosten;
				// The extra record's own reference is the control number plus "M", and it points
				// back to the main record through the unchanged control number.
				extra.ReferentieNummer = controlenummer + "M";
				extra.ReferentieGerelateerdePrestatie = controlenummer;
			}
		}

		/// <summary>
		/// Every service record passes through here, which keeps the ID sequence, the service count
		/// and the total in step.
		/// </summary>
		private MZ301PrestatieRecord NewPrestatie(string BSN, int UZOVI, string verzekerdenKnummer, string autorisatieNummer, DateTime datumUitvoering, string bijzondereZorg, string verrichtingscode, int gebit, string element, string tandvlakken, string agbCodeUitvoerder, decimal bedrag, int aantal)
		{
			MZ301PrestatieRecord prestatie = new MZ301PrestatieRecord();
			prestatie.ID = ++lastId;
			prestatie.BSN = BSN;
			prestatie.UZOVI = UZOVI.ToString();
			prestatie.VerzekerdenNummer = verzekerdenKnummer;
			prestatie.MachtigingsNummer = autorisatieNummer;
			prestatie.Datum = datumUitvoering;
			prestatie.BijzondereTandheelkunde = Vektis.ParseCOD859_VEKT(bijzondereZorg);
			prestatie.PrestatieCode = verrichtingscode;
			prestatie.IndicatieBovenOnder = (COD176_VEKT)gebit;
			prestatie.ElementCode = element;
			prestatie.VlakCode = tandvlakken;
			prestatie.BehandelaarCode = agbCodeUitvoerder;
			prestatie.Tarief = bedrag;
			prestatie.Aantal = aantal;
			prestatie.BedragBerekend = bedrag * aantal;
			prestatie.BedragDeclaratie = bedrag * aantal;
			records.Add(prestatie);
			sluitRecord.AantalPrestaties++;
			total += prestatie.BedragDeclaratie;
			return prestatie;
		}

		/// <summary>
		/// Comments belong to the last service record written by WritePrestatie; a text longer than 140 characters takes
		/// several lines.
		/// </summary>
		public void WriteComment(string comment)
		{
			// Splits the text into 140-character pieces: a 300-character text yields lines of 140,
			// 140 and 20 characters, an empty text adds nothing, and a null text throws.
			for (int i = 0; i < comment.Length; i += 140)
			{
				MZ301CommentaarRecord record = new MZ301CommentaarRecord();
				record.ID = lastPrestatieId;
				// Continues the numbering of earlier comments on the same service record;
				// WritePrestatie restarts it at 1.
				record.Regel = ++commentLine;
				record.Tekst = comment.Substring(i, Math.Min(140, comment.Length - i));
				records.Add(record);
				sluitRecord.AantalCommentaar++;
			}
		}

		public void WriterFooter()
		{
			// The total is copied only here, so service records written after the footer are
			// missing from the closing record.
			sluitRecord.TotaalBedrag = total;
			records.Add(sluitRecord);
		}
	}
}
