namespace Dalritor.OpvragenPersoonsgegevens {
    using Dalritor.OpvragenVerifieren;
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CIBG.SBV.Interface.XIS.Webservice/mrt21")]
    public partial class AntwoordTypeAdres {
        
        private AfwijkendType gemeenteVanInschrijvingField;
        
        private string functieAdresField;
        
        private string gemeentedeelField;
        
        private AfwijkendType straatnaamField;
        
        private AfwijkendType huisnummerField;
        
        private AfwijkendType huisletterField;
        
        private AfwijkendType huisnummertoevoegingField;
        
        private AfwijkendType aanduidingBijHuisnummerField;
        
        private AfwijkendType postcodeField;
        
        private string locatiebeschrijvingField;
        
        private string landVanwaarIngeschrevenField;
        
        private string aanduidingGegevensInOnderzoekAdresField;
        
        private string datumIngangOnderzoekAdresField;
        
        private string woonplaatsnaamField;
        
        private string regel1AdresBuitenlandField;
        
        private string regel2AdresBuitenlandField;
        
        private string regel3AdresBuitenlandField;
        
        private string landAdresBuitenlandField;
        
        private string datumAanvangAdresBuitenlandField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AfwijkendType GemeenteVanInschrijving {
            get {
                return this.gemeenteVanInschrijvingField;
            }
            set {
                this.gemeenteVanInschrijvingField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string FunctieAdres {
            get {
                return this.functieAdresField;
            }
            set {
                this.functieAdresField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Gemeentedeel {
            get {
                return this.gemeentedeelField;
            }
            set {
                this.gemeentedeelField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public AfwijkendType Straatnaam {
            get {
                return this.straatnaamField;
            }
            set {
                this.straatnaamField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public AfwijkendType Huisnummer {
            get {
                return this.huisnummerField;
            }
            set {
                this.huisnummerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public AfwijkendType Huisletter {
            get {
                return this.huisletterField;
            }
            set {
                this.huisletterField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public AfwijkendType Huisnummertoevoeging {
            get {
                return this.huisnummertoevoegingField;
            }
            set {
                this.huisnummertoevoegingField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public AfwijkendType AanduidingBijHuisnummer {
            get {
                return this.aanduidingBijHuisnummerField;
            }
            set {
                this.aanduidingBijHuisnummerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public AfwijkendType Postcode {
            get {
                return this.postcodeField;
            }
            set {
                this.postcodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string Locatiebeschrijving {
            get {
                return this.locatiebeschrijvingField;
            }
            set {
                this.locatiebeschrijvingField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string LandVanwaarIngeschreven {
            get {
                return this.landVanwaarIngeschrevenField;
            }
            set {
                this.landVanwaarIngeschrevenField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string AanduidingGegevensInOnderzoekAdres {
            get {
                return this.aanduidingGegevensInOnderzoekAdresField;
            }
            set {
                this.aanduidingGegevensInOnderzoekAdresField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public string DatumIngangOnderzoekAdres {
            get {
                return this.datumIngangOnderzoekAdresField;
            }
            set {
                this.datumIngangOnderzoekAdresField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public string Woonplaatsnaam {
            get {
                return this.woonplaatsnaamField;
            }
            set {
                this.woonplaatsnaamField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public string Regel1AdresBuitenland {
            get {
                return this.regel1AdresBuitenlandField;
            }
            set {
                this.regel1AdresBuitenlandField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public string Regel2AdresBuitenland {
            get {
                return this.regel2AdresBuitenlandField;
            }
            set {
                this.regel2AdresBuitenlandField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public string Regel3AdresBuitenland {
            get {
                return this.regel3AdresBuitenlandField;
            }
            set {
                this.regel3AdresBuitenlandField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public string LandAdresBuitenland {
            get {
                return this.landAdresBuitenlandField;
            }
            set {
                this.landAdresBuitenlandField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public string DatumAanvangAdresBuitenland {
            get {
                return this.datumAanvangAdresBuitenlandField;
            }
            set {
                this.datumAanvangAdresBuitenlandField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CIBG.SBV.Interface.XIS.Webservice/mrt21")]
    public partial class AntwoordTypeInschrijving {
        
        private string omschrijvingRedenOpschortingField;
        
        private string indicatieGeheimField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string OmschrijvingRedenOpschorting {
            get {
                return this.omschrijvingRedenOpschortingField;
            }
            set {
                this.omschrijvingRedenOpschortingField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string IndicatieGeheim {
            get {
                return this.indicatieGeheimField;
            }
            set {
                this.indicatieGeheimField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CIBG.SBV.Interface.XIS.Webservice/mrt21")]
    public partial class AntwoordTypeOverlijden {
        
        private string datumOverlijdenField;
        
        private string aanduidingGegevensInOnderzoekOverlijdenField;
        
        private string datumIngangOnderzoekOverlijdenField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string DatumOverlijden {
            get {
                return this.datumOverlijdenField;
            }
            set {
                this.datumOverlijdenField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string AanduidingGegevensInOnderzoekOverlijden {
            get {
                return this.aanduidingGegevensInOnderzoekOverlijdenField;
            }
            set {
                this.aanduidingGegevensInOnderzoekOverlijdenField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string DatumIngangOnderzoekOverlijden {
            get {
                return this.datumIngangOnderzoekOverlijdenField;
            }
            set {
                this.datumIngangOnderzoekOverlijdenField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CIBG.SBV.Interface.XIS.Webservice/mrt21")]
    public partial class AntwoordTypePersoon {
        
        private string bSNField;
        
        private AfwijkendType voornamenField;
        
        private AfwijkendType voorletterField;
        
        private string adellijkeTitelPredikaatField;
        
        private AfwijkendType voorvoegselGeslachtsnaamField;
        
        private AfwijkendType geslachtsnaamField;
        
        private AfwijkendType geboortedatumField;
        
        private AfwijkendType geboorteplaatsField;
        
        private AfwijkendType geboortelandField;
        
        private AfwijkendType geslachtsaanduidingField;
        
        private string aanduidingGegevensInOnderzoekPersoonField;
        
        private string datumIngangOnderzoekPersoonField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string BSN {
            get {
                return this.bSNField;
            }
            set {
                this.bSNField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public AfwijkendType Voornamen {
            get {
                return this.voornamenField;
            }
            set {
                this.voornamenField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public AfwijkendType Voorletter {
            get {
                return this.voorletterField;
            }
            set {
                this.voorletterField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string AdellijkeTitelPredikaat {
            get {
                return this.adellijkeTitelPredikaatField;
            }
            set {
                this.adellijkeTitelPredikaatField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public AfwijkendType VoorvoegselGeslachtsnaam {
            get {
                return this.voorvoegselGeslachtsnaamField;
            }
            set {
                this.voorvoegselGeslachtsnaamField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public AfwijkendType Geslachtsnaam {
            get {
                return this.geslachtsnaamField;
            }
            set {
                this.geslachtsnaamField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public AfwijkendType Geboortedatum {
            get {
                return this.geboortedatumField;
            }
            set {
                this.geboortedatumField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public AfwijkendType Geboorteplaats {
            get {
                return this.geboorteplaatsField;
            }
            set {
                this.geboorteplaatsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public AfwijkendType Geboorteland {
            get {
                return this.geboortelandField;
            }
            set {
                this.geboortelandField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public AfwijkendType Geslachtsaanduiding {
            get {
                return this.geslachtsaanduidingField;
            }
            set {
                this.geslachtsaanduidingField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string AanduidingGegevensInOnderzoekPersoon {
            get {
                return this.aanduidingGegevensInOnderzoekPersoonField;
            }
            set {
                this.aanduidingGegevensInOnderzoekPersoonField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string DatumIngangOnderzoekPersoon {
            get {
                return this.datumIngangOnderzoekPersoonField;
            }
            set {
                this.datumIngangOnderzoekPersoonField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CIBG.SBV.Interface.XIS.Webservice/mrt21")]
    public partial class MeldingType {
        
        private string soortField;
        
        private string codeField;
        
        private string valueField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Soort {
            get {
                return this.soortField;
            }
            set {
                this.soortField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CIBG.SBV.Interface.XIS.Webservice/mrt21")]
    public partial class OpvragenPersoonsgegevensAntwoordBericht {
        
        private OpvragenPersoonsgegevensVraagType vraagField;
        
        private AntwoordType antwoordField;
        
        private string resultaatField;
        
        private MeldingType[] meldingField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public OpvragenPersoonsgegevensVraagType Vraag {
            get {
                return this.vraagField;
            }
            set {
                this.vraagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public AntwoordType Antwoord {
            get {
                return this.antwoordField;
            }
            set {
                this.antwoordField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Resultaat {
            get {
                return this.resultaatField;
            }
            set {
                this.resultaatField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Melding", Order=3)]
        public MeldingType[] Melding {
            get {
                return this.meldingField;
            }
            set {
                this.meldingField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CIBG.SBV.Interface.XIS.Webservice/mrt21")]
    public partial class OpvragenPersoonsgegevensVraagBericht {
        
        private OpvragenPersoonsgegevensVraagType vraagField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public OpvragenPersoonsgegevensVraagType Vraag {
            get {
                return this.vraagField;
            }
            set {
                this.vraagField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CIBG.SBV.Interface.XIS.Webservice/mrt21")]
    public partial class OpvragenPersoonsgegevensVraagType {
        
        private string bSNField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string BSN {
            get {
                return this.bSNField;
            }
            set {
                this.bSNField = value;
            }
        }
    }
}
