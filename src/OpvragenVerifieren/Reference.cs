/*
 * XML-serialisable message types for the SBV-Z verification call in the mrt21 namespace. The
 * request message wraps a question made of person and address parts plus a local reference. The
 * answer message echoes the question and adds the answer, a result string and any messages. Every
 * leaf value in the question is a string, so dates, gender and house numbers must already be
 * formatted text when these types are filled.
 */
namespace Dalritor.OpvragenVerifieren {
	using System.Xml.Serialization;
	using Dalritor.OpvragenPersoonsgegevens;

	[XmlType(Namespace="http://CIBG.SBV.Interface.XIS.Webservice/mrt21")]
	public class OpvragenVerifierenVraagBericht {
		/// <summary>
		/// XmlSerializer requires that once one member of a class sets Order, all its serialised
		/// members set it, and it writes the elements in that sequence.
		/// </summary>
		[XmlElement(Order=0)]
		public OpvragenVerifierenVraagType Vraag { get; set; }
		[XmlElement(Order=1)]
		public string LokaalKenmerk { get; set; }
	}

	[XmlType(Namespace="http://CIBG.SBV.Interface.XIS.Webservice/mrt21")]
	public class OpvragenVerifierenVraagType {
		[XmlElement(Order=0)]
		public VraagTypePersoon Persoon { get; set; }
		[XmlElement(Order=1)]
		public VraagTypeAdres Adres { get; set; }
	}

	[XmlType(Namespace="http://CIBG.SBV.Interface.XIS.Webservice/mrt21")]
	public class VraagTypePersoon {
		[XmlElement(Order=0)]
		public string BSN { get; set; }
		[XmlElement(Order=1)]
		public string Voornamen { get; set; }
		[XmlElement(Order=2)]
		public string Voorletter { get; set; }
		[XmlElement(Order=3)]
		public string VoorvoegselGeslachtsnaam { get; set; }
		[XmlElement(Order=4)]
		public string Geslachtsnaam { get; set; }
		[XmlElement(Order=5)]
		public string Geboortedatum { get; set; }
		[XmlElement(Order=6)]
		public string Geslachtsaanduiding { get; set; }
	}

	[XmlType(Namespace="http://CIBG.SBV.Interface.XIS.Webservice/mrt21")]
	public class VraagTypeAdres {
		[XmlElement(Order=0)]
		public string Straatnaam { get; set; }
		[XmlElement(Order=1)]
		public string Huisnummer { get; set; }
		[XmlElement(Order=2)]
		public string Huisletter { get; set; }
		[XmlElement(Order=3)]
		public string Huisnummertoevoeging { get; set; }
		[XmlElement(Order=4)]
		public string Postcode { get; set; }
	}

	/// <summary>
	/// Adds no members to AntwoordType; only its XML type name and namespace differ.
	/// </summary>
	[XmlType(Namespace="http://CIBG.SBV.Interface.XIS.Webservice/mrt21")]
	public class OpvragenVerifierenAntwoordType : AntwoordType {
	}

	[XmlType(Namespace="http://CIBG.SBV.Interface.XIS.Webservice/mrt21")]
	public class OpvragenVerifierenAntwoordBericht {
		[XmlElement(Order=0)]
		public OpvragenVerifierenVraagType Vraag { get; set; }
		[XmlElement(Order=1)]
		public OpvragenVerifierenAntwoordType Antwoord { get; set; }
		[XmlElement(Order=2)]
		public string Resultaat { get; set; }
		/// <summary>
		/// The element name on an array makes each item serialise as a repeated Melding element
		/// directly under the message, with no wrapping element.
		/// </summary>
		[XmlElement("Melding",Order=3)]
		public MeldingType[] Melding { get; set; }
	}
}
