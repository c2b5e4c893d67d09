/*
 * Translates the program's enum values into the fixed code strings written into messages, and into
 * readable Dutch or English labels, through pairs of GetCode and GetString overloads chosen by the
 * argument's enum type. Every switch ends in a default branch, so a value without its own case,
 * such as an integer cast to the enum, still yields a code instead of throwing. One list,
 * COD859_VEKT, can also be parsed back from its code. The date, amount and percentage helpers at
 * the end render values as digit-only, padded strings of a set width. The class has no fields, so
 * its methods can be called in any order.
 */
using System;

namespace Dalritor.MZ301
{
    /// <summary>
    /// Holds no fields; each method depends only on its argument.
    /// </summary>
    public static class Vektis
    {
        /// <summary>
        /// The default branch gives the same "176" as DeclaratieMondzorg, so any unlisted value is
        /// treated as that message type.
        /// </summary>
        public static string GetCode(COD002_VEKT code)
        {
            switch (code)
            {
                case COD002_VEKT.DeclaratieMondzorg: return "176";
                case COD002_VEKT.RetourinformatieDeclaratieMondzorg: return "177";
                default: return "176";
            }
        }

        /// <summary>
        /// Like GetCode, unlisted values fall back to the DeclaratieMondzorg text, so code and
        /// label agree for every input.
        /// </summary>
        public static string GetString(COD002_VEKT code)
        {
            switch (code)
            {
                case COD002_VEKT.DeclaratieMondzorg: return "Declaratie mondzorg van zorgverleners mondzorg naar zorgverzekeraar";
                case COD002_VEKT.RetourinformatieDeclaratieMondzorg: return "Retourinformatie declaratie mondzorg van zorgverzekeraar naar zorgverlener mondzorg";
                default: return "Declaratie mondzorg van zorgverleners mondzorg naar zorgverzekeraar";
            }
        }

        /// <summary>
        /// Only five countries have their own case; every other COD032_NEN value, whether declared
        /// in the enum or not, comes out as "NL". A member added to the enum needs a case here or
        /// it becomes "NL".
        /// </summary>
        public static string GetCode(COD032_NEN code)
        {
            switch (code)
            {
                case COD032_NEN.Andorra: return "AD";
                case COD032_NEN.VerenigdeArabischeEmiraten: return "AE";
                case COD032_NEN.Afghanistan: return "AF";
                case COD032_NEN.AntiquaEnBarbuda: return "AG";
                case COD032_NEN.Anguila: return "AI";
                default: return "NL";
            }
        }

        /// <summary>
        /// Each result is exactly six characters, letters left-aligned and padded with spaces, so
        /// it fits a six-wide field as is; Linguaal is the only two-letter code ("LI" plus four
        /// spaces). NietVanToepassing and the default both give six spaces. A new case must keep
        /// the six-character width.
        /// </summary>
        public static string GetCode(COD041_WHO1 code)
        {
            switch (code)
            {
                case COD041_WHO1.NietVanToepassing: return "      ";
                case COD041_WHO1.Buccaal: return "B     ";
                case COD041_WHO1.Distaal: return "D     ";
                case COD041_WHO1.Incisaal: return "I     ";
                case COD041_WHO1.Labiaal: return "L     ";
                case COD041_WHO1.Linguaal: return "LI    ";
                case COD041_WHO1.Mesiaal: return "M     ";
                case COD041_WHO1.Occlusaal: return "O     ";
                case COD041_WHO1.Palatinaal: return "P     ";
                case COD041_WHO1.Vesitublair: return "V     ";
                default: return "      ";
            }
        }

        /// <summary>
        /// Codes are single digits; the default returns "0", the same as Onbekend, not "9" as for
        /// NietGespecificeerd.
        /// </summary>
        public static string GetCode(COD046_NEN code)
        {
            switch (code)
            {
                case COD046_NEN.Onbekend: return "0";
                case COD046_NEN.Mannelijk: return "1";
                case COD046_NEN.Vrouwelijk: return "2";
                case COD046_NEN.NietGespecificeerd: return "9";
                default: return "0";
            }
        }

        /// <summary>
        /// Labels are upper-case and line up with GetCode: an unlisted value gets "ONBEKEND" here
        /// and "0" there.
        /// </summary>
        public static string GetString(COD046_NEN code)
        {
            switch (code)
            {
                case COD046_NEN.Onbekend: return "ONBEKEND";
                case COD046_NEN.Mannelijk: return "MANNELIJK";
                case COD046_NEN.Vrouwelijk: return "VROUWELIJK";
                case COD046_NEN.NietGespecificeerd: return "NIET GESPECIFICEERD";
                default: return "ONBEKEND";
            }
        }

        /// <summary>
        /// Boven gives "1" and Onder "2"; NietVanToepassing and any unlisted value give "0".
        /// </summary>
        public static string GetCode(COD176_VEKT code)
        {
            switch (code)
            {
                case COD176_VEKT.NietVanToepassing: return "0";
                case COD176_VEKT.Boven: return "1";
                case COD176_VEKT.Onder: return "2";
                default: return "0";
            }
        }

        /// <summary>
        /// Mirrors GetCode, with unlisted values reading "Niet van toepassing".
        /// </summary>
        public static string GetString(COD176_VEKT code)
        {
            switch (code)
            {
                case COD176_VEKT.NietVanToepassing: return "Niet van toepassing";
                case COD176_VEKT.Boven: return "Boven";
                case COD176_VEKT.Onder: return "Onder";
                default: return "Niet van toepassing";
            }
        }

        /// <summary>
        /// Answers with a letter; the default is "N", the not-involved answer, rather than "O" for
        /// Onbekend, so an unlisted value is reported as no accident.
        /// </summary>
        public static string GetCode(COD183_VEKT code)
        {
            switch (code)
            {
                case COD183_VEKT.PatientBetrokkenBijOngeval: return "J";
                case COD183_VEKT.PatientNietBetrokkenBijOngeval: return "N";
                case COD183_VEKT.Onbekend: return "O";
                default: return "N";
            }
        }

        /// <summary>
        /// The fallback text matches the "N" fallback of GetCode.
        /// </summary>
        public static string GetString(COD183_VEKT code)
        {
            switch (code)
            {
                case COD183_VEKT.PatientBetrokkenBijOngeval: return "Patiënt was betrokken bij een ongeval";
                case COD183_VEKT.PatientNietBetrokkenBijOngeval: return "Patiënt was niet betrokken bij een ongeval";
                case COD183_VEKT.Onbekend: return "Onbekend";
                default: return "Patiënt was niet betrokken bij een ongeval";
            }
        }

        /// <summary>
        /// Returns a three-letter currency code per member; any unlisted value becomes "EUR", the
        /// same as Euro.
        /// </summary>
        public static string GetCode(COD363_ISO code)
        {
            switch (code)
            {
                case COD363_ISO.NetherlandsAntillianGuilder: return "ANG";
                case COD363_ISO.ArubanGuilder: return "AWG";
                case COD363_ISO.BelgianFranc: return "BEF";
                case COD363_ISO.DeutscheMark: return "DEM";
                case COD363_ISO.Euro: return "EUR";
                case COD363_ISO.FrenchFranc: return "FRF";
                case COD363_ISO.PoundSterling: return "GBP";
                case COD363_ISO.IrishPound: return "IEP";
                case COD363_ISO.ItalianLira: return "ITL";
                case COD363_ISO.LuxembourgFranc: return "LUF";
                case COD363_ISO.NetherlandsGuilder: return "NLG";
                case COD363_ISO.SurinamDollar: return "SRD";
                case COD363_ISO.SurinameGuilder: return "SRG";
                case COD363_ISO.UsDollar: return "USD";
                case COD363_ISO.EuropeanCurrencyUnit: return "XEU";
                default: return "EUR";
            }
        }

        /// <summary>
        /// English names for the same currencies, with "Euro" as fallback to match GetCode.
        /// </summary>
        public static string GetString(COD363_ISO code)
        {
            switch (code)
            {
                case COD363_ISO.NetherlandsAntillianGuilder: return "Netherlands antillian guilder";
                case COD363_ISO.ArubanGuilder: return "Aruban guilder";
                case COD363_ISO.BelgianFranc: return "Belgian franc";
                case COD363_ISO.DeutscheMark: return "Deutsche mark";
                case COD363_ISO.Euro: return "Euro";
                case COD363_ISO.FrenchFranc: return "French franc";
                case COD363_ISO.PoundSterling: return "Pound sterling";
                case COD363_ISO.IrishPound: return "Irish pound";
                case COD363_ISO.ItalianLira: return "Italian lira";
                case COD363_ISO.LuxembourgFranc: return "Luxembourg franc";
                case COD363_ISO.NetherlandsGuilder: return "Netherlands guilder";
                case COD363_ISO.SurinamDollar: return "Surinam dollar";
                case COD363_ISO.SurinameGuilder: return "Suriname guilder";
                case COD363_ISO.UsDollar: return "Us dollar";
                case COD363_ISO.EuropeanCurrencyUnit: return "European currency unit";
                default: return "Euro";
            }
        }

        /// <summary>
        /// Codes are three-digit, zero-padded strings and are not contiguous ("001", then "005" to
        /// "011"). The default "010" equals PrestatiecodelijstMondzorg, so unlisted values point at
        /// that list.
        /// </summary>
        public static string GetCode(COD367_VEKT code)
        {
            switch (code)
            {
                case COD367_VEKT.ZiNummer: return "001";
                case COD367_VEKT.VerpleegafdelingenZiekenhuis: return "005";
                case COD367_VEKT.CTGCodelijstNevenverrichtingen: return "006";
                case COD367_VEKT.NZaCodelijstTarievenMedischSpecialisten: return "007";
                case COD367_VEKT.PrestatiecodelijstHuisartsenhulp: return "008";
                case COD367_VEKT.PrestatiecodelijstThuiszorgprodukt: return "009";
                case COD367_VEKT.PrestatiecodelijstMondzorg: return "010";
                case COD367_VEKT.PrestatiecodelijstKraamzorg: return "011";
                default: return "010";
            }
        }

        /// <summary>
        /// The fallback text is the PrestatiecodelijstMondzorg description, matching the GetCode
        /// fallback.
        /// </summary>
        public static string GetString(COD367_VEKT code)
        {
            switch (code)
            {
                case COD367_VEKT.ZiNummer: return "Zi-nummer (artikelnummer van G-standaard)(Zi = Z-index)";
                case COD367_VEKT.VerpleegafdelingenZiekenhuis: return "Verpleegafdelingen ziekenhuizen (tariefklasse)";
                case COD367_VEKT.CTGCodelijstNevenverrichtingen: return "CTG-codelijst nevenverrichtingen";
                case COD367_VEKT.NZaCodelijstTarievenMedischSpecialisten: return "NZa-codelijst tarieven voor medisch specialisten (exclusief psychiaters)";
                case COD367_VEKT.PrestatiecodelijstHuisartsenhulp: return "Prestatiecodelijst huisartsenhulp (COD322-NZA)";
                case COD367_VEKT.PrestatiecodelijstThuiszorgprodukt: return "Prestatiecodelijst thuiszorgprodukt (exclusief kraamzorg) (COD148-VEKT)";
                case COD367_VEKT.PrestatiecodelijstMondzorg: return "Prestatiecodelijst mondzorg (COD981-VEKT)";
                case COD367_VEKT.PrestatiecodelijstKraamzorg: return "Prestatiecodelijst kraamzorg (COD267-NZA)";
                default: return "Prestatiecodelijst mondzorg (COD981-VEKT)";
            }
        }

        /// <summary>
        /// Digitaal gives "D"; Papier and every unlisted value give "P".
        /// </summary>
        public static string GetCode(COD655_VEKT code)
        {
            switch (code)
            {
                case COD655_VEKT.Digitaal: return "D";
                case COD655_VEKT.Papier: return "P";
                default: return "P";
            }
        }

        /// <summary>
        /// COD700_NEN1, COD701_NEN1 and COD829_NEN1 map same-named members to the same digits "0"
        /// to "5"; the enums are distinct types, so each needs its own overload. Unlisted values
        /// give "0", like Onbekend.
        /// </summary>
        public static string GetCode(COD700_NEN1 code)
        {
            switch (code)
            {
                case COD700_NEN1.Onbekend: return "0";
                case COD700_NEN1.EigenNaam: return "1";
                case COD700_NEN1.NaamEchtgenoot: return "2";
                case COD700_NEN1.NaamEchtgenootEigenNaam: return "3";
                case COD700_NEN1.EigenNaamNaamEchtgenoot: return "4";
                case COD700_NEN1.Pseudoniem: return "5";
                default: return "0";
            }
        }

        /// <summary>
        /// The same wording is repeated in the COD701_NEN1 and COD829_NEN1 overloads, so a text
        /// change made here is not picked up there.
        /// </summary>
        public static string GetString(COD700_NEN1 code)
        {
            switch (code)
            {
                case COD700_NEN1.Onbekend: return "Onbekend";
                case COD700_NEN1.EigenNaam: return "Eigen naam";
                case COD700_NEN1.NaamEchtgenoot: return "Naam echtgenoot of geregistreerd partner of alternatieve naam";
                case COD700_NEN1.NaamEchtgenootEigenNaam: return "Naam echtgenoot of geregistreerd partner gevolgd door eigen naam";
                case COD700_NEN1.EigenNaamNaamEchtgenoot: return "Eigen naam gevolgd door naam echtgenoot of geregistreerd partner";
                case COD700_NEN1.Pseudoniem: return "Pseudoniem";
                default: return "Onbekend";
            }
        }

        /// <summary>
        /// Same digits as the COD700_NEN1 overload, kept separate because the argument type
        /// differs.
        /// </summary>
        public static string GetCode(COD701_NEN1 code)
        {
            switch (code)
            {
                case COD701_NEN1.Onbekend: return "0";
                case COD701_NEN1.EigenNaam: return "1";
                case COD701_NEN1.NaamEchtgenoot: return "2";
                case COD701_NEN1.NaamEchtgenootEigenNaam: return "3";
                case COD701_NEN1.EigenNaamNaamEchtgenoot: return "4";
                case COD701_NEN1.Pseudoniem: return "5";
                default: return "0";
            }
        }

        public static string GetString(COD701_NEN1 code)
        {
            switch (code)
            {
                case COD701_NEN1.Onbekend: return "Onbekend";
                case COD701_NEN1.EigenNaam: return "Eigen naam";
                case COD701_NEN1.NaamEchtgenoot: return "Naam echtgenoot of geregistreerd partner of alternatieve naam";
                case COD701_NEN1.NaamEchtgenootEigenNaam: return "Naam echtgenoot of geregistreerd partner gevolgd door eigen naam";
                case COD701_NEN1.EigenNaamNaamEchtgenoot: return "Eigen naam gevolgd door naam echtgenoot of geregistreerd partner";
                case COD701_NEN1.Pseudoniem: return "Pseudoniem";
                default: return "Onbekend";
            }
        }

        /// <summary>
        /// Ja is "1" and Nee "2"; unlisted values fall back to "2", so the default answer is no.
        /// </summary>
        public static string GetCode(COD820_VEKT code)
        {
            switch (code)
            {
                case COD820_VEKT.Ja: return "1";
                case COD820_VEKT.Nee: return "2";
                default: return "2";
            }
        }

        /// <summary>
        /// Mirrors GetCode: unlisted values read "Nee".
        /// </summary>
        public static string GetString(COD820_VEKT code)
        {
            switch (code)
            {
                case COD820_VEKT.Ja: return "Ja";
                case COD820_VEKT.Nee: return "Nee";
                default: return "Nee";
            }
        }

        /// <summary>
        /// Two-digit, zero-padded relation codes: "00" is Onbekend, "01" to "24" follow the order
        /// of the cases, and "99" serves both NietVanToepassing and the default. An unlisted value
        /// therefore gives "99", not "00".
        /// </summary>
        public static string GetCode(COD821_VEKT code)
        {
            switch (code)
            {
                case COD821_VEKT.Onbekend: return "00";
                case COD821_VEKT.EersteRelatieContactPersoon: return "01";
                case COD821_VEKT.TweedeRelatieContactPersoon: return "02";
                case COD821_VEKT.Curator: return "03";
                case COD821_VEKT.FinancieelGemachtigd: return "04";
                case COD821_VEKT.FinancieelToetsing: return "05";
                case COD821_VEKT.Leefeenheid: return "06";
                case COD821_VEKT.Hulpverlener: return "07";
                case COD821_VEKT.Specialist: return "08";
                case COD821_VEKT.Anders: return "09";
                case COD821_VEKT.OuderVerzorger: return "10";
                case COD821_VEKT.Voogd: return "11";
                case COD821_VEKT.PartnerEchtgenoot: return "12";
                case COD821_VEKT.Pleegouder: return "13";
                case COD821_VEKT.Bewindvoerder: return "14";
                case COD821_VEKT.Mentor: return "15";
                case COD821_VEKT.ZoonDochter: return "16";
                case COD821_VEKT.Familielid: return "17";
                case COD821_VEKT.Gezinslid: return "18";
                case COD821_VEKT.Buur: return "19";
                case COD821_VEKT.VriendKennis: return "20";
                case COD821_VEKT.Clientondersteuner: return "21";
                case COD821_VEKT.Huisarts: return "22";
                case COD821_VEKT.ErvenVan: return "23";
                case COD821_VEKT.Werkgever: return "24";
                case COD821_VEKT.NietVanToepassing: return "99";
                default: return "99";
            }
        }

        /// <summary>
        /// Same "0" to "5" digits as the COD700_NEN1 and COD701_NEN1 overloads, for a third enum
        /// type.
        /// </summary>
        public static string GetCode(COD829_NEN1 code)
        {
            switch (code)
            {
                case COD829_NEN1.Onbekend: return "0";
                case COD829_NEN1.EigenNaam: return "1";
                case COD829_NEN1.NaamEchtgenoot: return "2";
                case COD829_NEN1.NaamEchtgenootEigenNaam: return "3";
                case COD829_NEN1.EigenNaamNaamEchtgenoot: return "4";
                case COD829_NEN1.Pseudoniem: return "5";
                default: return "0";
            }
        }

        public static string GetString(COD829_NEN1 code)
        {
            switch (code)
            {
                case COD829_NEN1.Onbekend: return "Onbekend";
                case COD829_NEN1.EigenNaam: return "Eigen naam";
                case COD829_NEN1.NaamEchtgenoot: return "Naam echtgenoot of geregistreerd partner of alternatieve naam";
                case COD829_NEN1.NaamEchtgenootEigenNaam: return "Naam echtgenoot of geregistreerd partner gevolgd door eigen naam";
                case COD829_NEN1.EigenNaamNaamEchtgenoot: return "Eigen naam gevolgd door naam echtgenoot of geregistreerd partner";
                case COD829_NEN1.Pseudoniem: return "Pseudoniem";
                default: return "Onbekend";
            }
        }

        /// <summary>
        /// The four listed sender kinds get "01" to "04"; Onbekend and any unlisted value both give
        /// "99".
        /// </summary>
        public static string GetCode(COD833_VEKT code)
        {
            switch (code)
            {
                case COD833_VEKT.Servicebureau: return "01";
                case COD833_VEKT.Zorgverlener: return "02";
                case COD833_VEKT.Praktijk: return "03";
                case COD833_VEKT.Instelling: return "04";
                case COD833_VEKT.Onbekend: return "99";
                default: return "99";
            }
        }

        public static string GetString(COD833_VEKT code)
        {
            switch (code)
            {
                case COD833_VEKT.Servicebureau: return "Servicebureau";
                case COD833_VEKT.Zorgverlener: return "Zorgverlener";
                case COD833_VEKT.Praktijk: return "Praktijk";
                case COD833_VEKT.Instelling: return "Instelling";
                case COD833_VEKT.Onbekend: return "Onbekend";
                default: return "Onbekend";
            }
        }

        /// <summary>
        /// ClientOverleden gives "1"; the default "2" means an unlisted value is reported as not
        /// deceased.
        /// </summary>
        public static string GetCode(COD841_VEKT code)
        {
            switch (code)
            {
                case COD841_VEKT.ClientOverleden: return "1";
                case COD841_VEKT.ClientNietOverleden: return "2";
                default: return "2";
            }
        }

        public static string GetString(COD841_VEKT code)
        {
            switch (code)
            {
                case COD841_VEKT.ClientOverleden: return "Cliënt is overleden";
                case COD841_VEKT.ClientNietOverleden: return "Cliënt is niet overleden";
                default: return "Cliënt is niet overleden";
            }
        }

        /// <summary>
        /// Title codes "00" to "38", two digits each, numbered in the order of the cases; Geen and
        /// every unlisted value give "00". Each code is a literal, so inserting a case in the
        /// middle does not renumber the others.
        /// </summary>
        public static string GetCode(COD843_VEKT code)
        {
            switch (code)
            {
                case COD843_VEKT.Geen: return "00";
                case COD843_VEKT.Edelachtbare: return "01";
                case COD843_VEKT.Edelgrootachtbare: return "02";
                case COD843_VEKT.Edelgrootachtbare2: return "03";
                case COD843_VEKT.EerwaardeBroeder: return "04";
                case COD843_VEKT.EerwaardeZuster: return "05";
                case COD843_VEKT.HoogedelgestrengeAmbtelijk: return "06";
                case COD843_VEKT.HoogedelgestrengeMilitair: return "07";
                case COD843_VEKT.Hoogeerwaarde: return "08";
                case COD843_VEKT.Hooggeboren: return "09";
                case COD843_VEKT.Hooggeleerde: return "10";
                case COD843_VEKT.HoogwaardigeHeerMonseigneur: return "11";
                case COD843_VEKT.HoogwaardigePater: return "12";
                case COD843_VEKT.Hoogwelgeboren: return "13";
                case COD843_VEKT.RA: return "14";
                case COD843_VEKT.Weledelgeleerde: return "15";
                case COD843_VEKT.WeledelgeleerdeMBA: return "16";
                case COD843_VEKT.WeledelgestrengeAcademisch: return "17";
                case COD843_VEKT.WeledelgestrengeAmbtelijk: return "18";
                case COD843_VEKT.WeledelgestrengeMilitair: return "19";
                case COD843_VEKT.Weledelzeergeleerde: return "20";
                case COD843_VEKT.Weleerwaarde: return "21";
                case COD843_VEKT.WeleerwaardePater: return "22";
                case COD843_VEKT.WeleerwaardeZeergeleerde: return "23";
                case COD843_VEKT.Zeereerwaarde: return "24";
                case COD843_VEKT.ZeereerwaardeHooggeleerde: return "25";
                case COD843_VEKT.ZeereerwaardeMoeder: return "26";
                case COD843_VEKT.ZeereerwaardeZeergeleerde: return "27";
                case COD843_VEKT.ZijneEminentie: return "28";
                case COD843_VEKT.ZijneExcellentieAmbtelijk: return "29";
                case COD843_VEKT.ZijneExcellentieMilitair: return "30";
                case COD843_VEKT.ZijneHeiligheid: return "31";
                case COD843_VEKT.ZijneHoogwaardigeExcellentie: return "32";
                case COD843_VEKT.ZijneHoogwaardigeExcellentieMonseigneur: return "33";
                case COD843_VEKT.ZijneHareExcellentieAmbtelijk: return "34";
                case COD843_VEKT.ZijneHareExcellentieMilitair: return "35";
                case COD843_VEKT.ZijneHareHoogheid: return "36";
                case COD843_VEKT.ZijneHareKoninklijkeHoogheid: return "37";
                case COD843_VEKT.ZijneHareMajesteit: return "38";
                default: return "00";
            }
        }

        /// <summary>
        /// Cost-kind codes "01" to "03"; unlisted values fall back to "01", the
        /// HonorariumEnAllOverigeKosten code.
        /// </summary>
        public static string GetCode(COD853_VEKT code)
        {
            switch (code)
            {
                case COD853_VEKT.HonorariumEnAllOverigeKosten: return "01";
                case COD853_VEKT.MateriaalkostenEnTechniekkosten: return "02";
                case COD853_VEKT.UitgevoerdeUPTPrestatiesTerInformatie: return "03";
                default: return "01";
            }
        }

        public static string GetString(COD853_VEKT code)
        {
            switch (code)
            {
                case COD853_VEKT.HonorariumEnAllOverigeKosten: return "Honorarium en alle overige kosten buiten materiaalkosten en techniekkosten";
                case COD853_VEKT.MateriaalkostenEnTechniekkosten: return "Materiaalkosten en techniekkosten";
                case COD853_VEKT.UitgevoerdeUPTPrestatiesTerInformatie: return "Uitgevoerde UPT-prestaties ter informatie";
                default: return "Honorarium en alle overige kosten buiten materiaalkosten en techniekkosten";
            }
        }

        /// <summary>
        /// Answers with "J" or "N", whereas COD820_VEKT uses "1" and "2" for its Ja/Nee pair;
        /// unlisted values give "N".
        /// </summary>
        public static string GetCode(COD854_VEKT code)
        {
            switch (code)
            {
                case COD854_VEKT.Ja: return "J";
                case COD854_VEKT.Nee: return "N";
                default: return "N";
            }
        }

        public static string GetString(COD854_VEKT code)
        {
            switch (code)
            {
                case COD854_VEKT.Ja: return "Ja";
                case COD854_VEKT.Nee: return "Nee";
                default: return "Nee";
            }
        }

        /// <summary>
        /// Productiebericht is "P" and Testbericht "T"; the default "P" means an unlisted value
        /// marks the message as production.
        /// </summary>
        public static string GetCode(COD856_VEKT code)
        {
            switch (code)
            {
                case COD856_VEKT.Productiebericht: return "P";
                case COD856_VEKT.Testbericht: return "T";
                default: return "P";
            }
        }

        public static string GetString(COD856_VEKT code)
        {
            switch (code)
            {
                case COD856_VEKT.Productiebericht: return "Productiebericht";
                case COD856_VEKT.Testbericht: return "Testbericht";
                default: return "Productiebericht";
            }
        }

        /// <summary>
        /// Inverse of GetCode(COD859_VEKT): an exact, case- and whitespace-sensitive match on the
        /// three-digit string. Any other input, including null, an empty string or "2" without
        /// leading zeros, yields Geen, so an unknown code cannot be told apart from a real "000".
        /// </summary>
        public static COD859_VEKT ParseCOD859_VEKT(string code)
        {
            switch (code)
            {
                case "000": return COD859_VEKT.Geen;
                case "002": return COD859_VEKT.Implantologie;
                case "003": return COD859_VEKT.BijzondereTandheelkundeTandheelkundigeAfwijkingen;
                case "004": return COD859_VEKT.HandicapOfAndersMedischGecompromitteerd;
                case "014": return COD859_VEKT.BijzondereTandheelkundeJeugdigen;
                case "020": return COD859_VEKT.BijzondereTandheelkundeWlz;
                case "090": return COD859_VEKT.FrontTandVervanging;
                default: return COD859_VEKT.Geen;
            }
        }

        /// <summary>
        /// For each of the seven listed members, ParseCOD859_VEKT(GetCode(x)) returns x again; a
        /// new member needs a case in both methods to keep that round trip.
        /// </summary>
        public static string GetCode(COD859_VEKT code)
        {
            switch (code)
            {
                case COD859_VEKT.Geen: return "000";
                case COD859_VEKT.Implantologie: return "002";
                case COD859_VEKT.BijzondereTandheelkundeTandheelkundigeAfwijkingen: return "003";
                case COD859_VEKT.HandicapOfAndersMedischGecompromitteerd: return "004";
                case COD859_VEKT.BijzondereTandheelkundeJeugdigen: return "014";
                case COD859_VEKT.BijzondereTandheelkundeWlz: return "020";
                case COD859_VEKT.FrontTandVervanging: return "090";
                default: return "000";
            }
        }

        public static string GetString(COD859_VEKT code)
        {
            switch (code)
            {
                case COD859_VEKT.Geen: return "Geen";
                case COD859_VEKT.Implantologie: return "Implantologie";
                case COD859_VEKT.BijzondereTandheelkundeTandheelkundigeAfwijkingen: return "Bijzondere tandheelkunde, tandheelkundige afwijkingen";
                case COD859_VEKT.HandicapOfAndersMedischGecompromitteerd: return "Handicap of anders medisch gecompromitteerd";
                case COD859_VEKT.BijzondereTandheelkundeJeugdigen: return "Bijzondere tandheelkunde jeugdigen";
                case COD859_VEKT.BijzondereTandheelkundeWlz: return "Bijzondere tandheelkunde Wlz";
                case COD859_VEKT.FrontTandVervanging: return "Fronttandvervanging";
                default: return "Geen";
            }
        }

        /// <summary>
        /// The two listed options give "01" and "02"; unlisted values give "01".
        /// </summary>
        public static string GetCode(COD908_VEKT code)
        {
            switch (code)
            {
                case COD908_VEKT.IncassoDoorServicebureau: return "01";
                case COD908_VEKT.ServicebureauAllenNotaVerzenden: return "02";
                default: return "01";
            }
        }

        /// <summary>
        /// A null date is written as eight zeros, while DateTime.MinValue in the overload below
        /// becomes eight spaces, so the two kinds of empty date give different output of the same
        /// width.
        /// </summary>
        public static string GetDatum(DateTime? datum)
        {
            if (datum.HasValue) return GetDatum(datum.Value);
            return "00000000";
        }

        /// <summary>
        /// MinValue becomes eight spaces; any other value is formatted as a four-digit year,
        /// two-digit month and two-digit day, eight characters with no separators, and the time
        /// part is dropped.
        /// </summary>
        public static string GetDatum(DateTime datum)
        {
            if (datum == DateTime.MinValue) return "        ";
            return datum.ToString("yyyyMMdd");
        }

        /// <summary>
        /// Writes an amount as whole cents with no sign or decimal point. The sign is dropped
        /// first, then the value times 100 is cast to int, which truncates: 12.345 with lengte 8
        /// gives 1234.5, then 1234, then "00001234"; -5 gives "00000500". PadLeft only adds zeros,
        /// so a result longer than lengte is returned in full, and an amount whose cents exceed
        /// int.MaxValue makes the decimal-to-int cast throw OverflowException.
        /// </summary>
        public static string GetBedrag(decimal bedrag, int lengte)
        {
            bedrag = Math.Abs(bedrag);
            return ((int)(bedrag * 100)).ToString().PadLeft(lengte, '0');
        }

        /// <summary>
        /// Writes a percentage as hundredths with no sign or point: 12.5 with lengte 5 gives 1250,
        /// then "01250". The product is rounded to six decimals before the int cast, so
        /// floating-point noise such as 28.999999999999996 from 0.29 * 100 becomes 29 rather than
        /// 28; digits past the second decimal are still cut off by the cast. As in GetBedrag,
        /// PadLeft never shortens the result.
        /// </summary>
        public static string GetPercentage(double percentage, int lengte)
        {
            percentage = Math.Abs(percentage);
            return ((int)Math.Round(percentage * 100, 6)).ToString().PadLeft(lengte, '0');
        }
    }
}
