namespace Dalritor.OpvragenVerifieren
{
using System.Xml.Serialization;
using Dalritor.OpvragenPersoonsgegevens;

[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CIBG.SBV.Interface.XIS.Webservice/mrt21")]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(OpvragenVerifierenAntwoordType))]
public class AntwoordType {
    
    private AntwoordTypePersoon persoonField;
    
    private AntwoordTypeAdres adresField;
    
    private AntwoordTypeInschrijving inschrijvingField;
    
    private AntwoordTypeOverlijden overlijdenField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public AntwoordTypePersoon Persoon {
        get {
            return this.persoonField;
        }
        set {
            this.persoonField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public AntwoordTypeAdres Adres {
        get {
            return this.adresField;
        }
        set {
            this.adresField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public AntwoordTypeInschrijving Inschrijving {
        get {
            return this.inschrijvingField;
        }
        set {
            this.inschrijvingField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
    public AntwoordTypeOverlijden Overlijden {
        get {
            return this.overlijdenField;
        }
        set {
            this.overlijdenField = value;
        }
    }
}
}
