namespace Dalritor.OpvragenVerifieren
{
using System.Xml.Serialization;

[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CIBG.SBV.Interface.XIS.Webservice/mrt21")]
public class AfwijkendType {
    
    private bool afwijkendField;
    
    private string valueField;
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool Afwijkend {
        get {
            return this.afwijkendField;
        }
        set {
            this.afwijkendField = value;
        }
    }
    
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
}
