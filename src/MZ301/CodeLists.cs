/*
 * Enumerations mirroring external code lists; most carry a VektisCodeLijst attribute with a list
 * id and title, and a few have none. No member has an explicit value, so each number is its
 * position from zero, and reordering or inserting members changes any stored or sent value.
 */
namespace Dalritor.MZ301 {
	/// <summary>
	/// The id is the enum name with its underscore written as a hyphen; the second argument is the
	/// list title.
	/// </summary>
	[VektisCodeLijst("COD002-VEKT","CODE EXTERNE - INTEGRATIEBERICHT")]
	public enum COD002_VEKT {
		DeclaratieMondzorg,
		RetourinformatieDeclaratieMondzorg
	}

	/// <summary>
	/// A partial country list; Nederland follows Bermuda at position 28, so inserting a country
	/// before it shifts its value.
	/// </summary>
	[VektisCodeLijst("COD032-NEN","CODE LAND")]
	public enum COD032_NEN {
		Andorra,
		VerenigdeArabischeEmiraten,
		Afghanistan,
		AntiquaEnBarbuda,
		Anguila,
		Albanie,
		Armenie,
		NederlandseAntillen,
		Angola,
		Antartica,
		Argentinie,
		AmerikaansSamoa,
		Oostenrijk,
		Australie,
		Aruba,
		Alandseilanden,
		Azerbeidzjan,
		BosnieEnHerzegovina,
		Barbados,
		Bangladesh,
		Belgie,
		BurkinaFaso,
		Bulgarije,
		Bahrein,
		Burundi,
		Benin,
		SaintBarthelemy,
		Bermuda,
		Nederland
	}

	/// <summary>
	/// Carries no code-list attribute; NietVanToepassing, at 0, is the default.
	/// </summary>
	public enum COD041_WHO1 {
		NietVanToepassing,
		Buccaal,
		Distaal,
		Incisaal,
		Labiaal,
		Linguaal,
		Mesiaal,
		Occlusaal,
		Palatinaal,
		Vesitublair
	}

	/// <summary>
	/// Onbekend, Mannelijk and Vrouwelijk share values 0 to 2 with PatientGender, but
	/// NietGespecificeerd is 3 where PatientGender.Unspecified is 9, so a plain cast fails for that
	/// member.
	/// </summary>
	[VektisCodeLijst("COD046-NEN","CODE GESLACHT")]
	public enum COD046_NEN {
		Onbekend,
		Mannelijk,
		Vrouwelijk,
		NietGespecificeerd
	}

	/// <summary>
	/// Same 0-to-2 layout as PatientProcedureJaw, with NietVanToepassing at 0.
	/// </summary>
	public enum COD176_VEKT {
		NietVanToepassing,
		Boven,
		Onder
	}

	/// <summary>
	/// Onbekend is last here, so the default 0 means PatientBetrokkenBijOngeval.
	/// </summary>
	public enum COD183_VEKT {
		PatientBetrokkenBijOngeval,
		PatientNietBetrokkenBijOngeval,
		Onbekend
	}

	/// <summary>
	/// Euro sits at position 4.
	/// </summary>
	[VektisCodeLijst("COD363-ISO","VALUTACODE")]
	public enum COD363_ISO {
		NetherlandsAntillianGuilder,
		ArubanGuilder,
		BelgianFranc,
		DeutscheMark,
		Euro,
		FrenchFranc,
		PoundSterling,
		IrishPound,
		ItalianLira,
		LuxembourgFranc,
		NetherlandsGuilder,
		SurinamDollar,
		SurinameGuilder,
		UsDollar,
		EuropeanCurrencyUnit
	}

	/// <summary>
	/// No attribute; PrestatiecodelijstMondzorg is 6.
	/// </summary>
	public enum COD367_VEKT {
		ZiNummer,
		VerpleegafdelingenZiekenhuis,
		CTGCodelijstNevenverrichtingen,
		NZaCodelijstTarievenMedischSpecialisten,
		PrestatiecodelijstHuisartsenhulp,
		PrestatiecodelijstThuiszorgprodukt,
		PrestatiecodelijstMondzorg,
		PrestatiecodelijstKraamzorg
	}

	[VektisCodeLijst("COD655-VEKT","FACTURATIEVORM")]
	public enum COD655_VEKT {
		Digitaal,
		Papier
	}

	/// <summary>
	/// Same six members in the same order as COD701_NEN1 and COD829_NEN1, so values carry over
	/// between the three by cast.
	/// </summary>
	[VektisCodeLijst("COD700-NEN1","NAAMCODE/NAAMGEBRUIK (01)")]
	public enum COD700_NEN1 {
		Onbekend,
		EigenNaam,
		NaamEchtgenoot,
		NaamEchtgenootEigenNaam,
		EigenNaamNaamEchtgenoot,
		Pseudoniem
	}

	[VektisCodeLijst("COD701-NEN1","NAAMCODE/NAAMGEBRUIK (02)")]
	public enum COD701_NEN1 {
		Onbekend,
		EigenNaam,
		NaamEchtgenoot,
		NaamEchtgenootEigenNaam,
		EigenNaamNaamEchtgenoot,
		Pseudoniem
	}

	/// <summary>
	/// Ja is 0 and Nee is 1, so turning true into 1 and casting yields Nee.
	/// </summary>
	public enum COD820_VEKT {
		Ja,
		Nee
	}

	/// <summary>
	/// Onbekend is 0 and NietVanToepassing is last, at 25.
	/// </summary>
	[VektisCodeLijst("COD821-VEKT","SOORT RELATIE")]
	public enum COD821_VEKT {
		Onbekend,
		EersteRelatieContactPersoon,
		TweedeRelatieContactPersoon,
		Curator,
		FinancieelGemachtigd,
		FinancieelToetsing,
		Leefeenheid,
		Hulpverlener,
		Specialist,
		Anders,
		OuderVerzorger,
		Voogd,
		PartnerEchtgenoot,
		Pleegouder,
		Bewindvoerder,
		Mentor,
		ZoonDochter,
		Familielid,
		Gezinslid,
		Buur,
		VriendKennis,
		Clientondersteuner,
		Huisarts,
		ErvenVan,
		Werkgever,
		NietVanToepassing
	}

	[VektisCodeLijst("COD829-NEN1","NAAMCODE/NAAMGEBRUIK (03)")]
	public enum COD829_NEN1 {
		Onbekend,
		EigenNaam,
		NaamEchtgenoot,
		NaamEchtgenootEigenNaam,
		EigenNaamNaamEchtgenoot,
		Pseudoniem
	}

	/// <summary>
	/// Onbekend is last, at 4; the default 0 is Servicebureau.
	/// </summary>
	[VektisCodeLijst("COD833-VEKT","IDENTIFICATIECODE BETALING AAN")]
	public enum COD833_VEKT {
		Servicebureau,
		Zorgverlener,
		Praktijk,
		Instelling,
		Onbekend
	}

	/// <summary>
	/// ClientOverleden is 0, so an unset value reads as deceased.
	/// </summary>
	[VektisCodeLijst("COD841-VEKT","INDICATIE CLIENT OVERLEDEN")]
	public enum COD841_VEKT {
		ClientOverleden,
		ClientNietOverleden
	}

	/// <summary>
	/// Geen is 0, so an unset value means no title.
	/// </summary>
	[VektisCodeLijst("COD843-VEKT","TITULATUUR")]
	public enum COD843_VEKT {
		Geen,
		Edelachtbare,
		Edelgrootachtbare,
		Edelgrootachtbare2,
		EerwaardeBroeder,
		EerwaardeZuster,
		HoogedelgestrengeAmbtelijk,
		HoogedelgestrengeMilitair,
		Hoogeerwaarde,
		Hooggeboren,
		Hooggeleerde,
		HoogwaardigeHeerMonseigneur,
		HoogwaardigePater,
		Hoogwelgeboren,
		RA,
		Weledelgeleerde,
		WeledelgeleerdeMBA,
		WeledelgestrengeAcademisch,
		WeledelgestrengeAmbtelijk,
		WeledelgestrengeMilitair,
		Weledelzeergeleerde,
		Weleerwaarde,
		WeleerwaardePater,
		WeleerwaardeZeergeleerde,
		Zeereerwaarde,
		ZeereerwaardeHooggeleerde,
		ZeereerwaardeMoeder,
		ZeereerwaardeZeergeleerde,
		ZijneEminentie,
		ZijneExcellentieAmbtelijk,
		ZijneExcellentieMilitair,
		ZijneHeiligheid,
		ZijneHoogwaardigeExcellentie,
		ZijneHoogwaardigeExcellentieMonseigneur,
		ZijneHareExcellentieAmbtelijk,
		ZijneHareExcellentieMilitair,
		ZijneHareHoogheid,
		ZijneHareKoninklijkeHoogheid,
		ZijneHareMajesteit
	}

	public enum COD853_VEKT {
		HonorariumEnAllOverigeKosten,
		MateriaalkostenEnTechniekkosten,
		UitgevoerdeUPTPrestatiesTerInformatie
	}

	/// <summary>
	/// Laid out like COD820_VEKT: Ja 0, Nee 1.
	/// </summary>
	public enum COD854_VEKT {
		Ja,
		Nee
	}

	/// <summary>
	/// Productiebericht is 0, so an unset value marks a production message rather than a test.
	/// </summary>
	[VektisCodeLijst("COD856-VEKT","SOORT BERICHT")]
	public enum COD856_VEKT {
		Productiebericht,
		Testbericht
	}

	/// <summary>
	/// No attribute; Geen, at 0, is the default.
	/// </summary>
	public enum COD859_VEKT {
		Geen,
		Implantologie,
		BijzondereTandheelkundeTandheelkundigeAfwijkingen,
		HandicapOfAndersMedischGecompromitteerd,
		BijzondereTandheelkundeJeugdigen,
		BijzondereTandheelkundeWlz,
		FrontTandVervanging
	}

	[VektisCodeLijst("COD908-VEKT","CODE INCASSO")]
	public enum COD908_VEKT {
		IncassoDoorServicebureau,
		ServicebureauAllenNotaVerzenden
	}
}
