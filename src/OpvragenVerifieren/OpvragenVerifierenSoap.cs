namespace Dalritor.OpvragenVerifieren {
	[System.CodeDom.Compiler.GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil","2.0.3")]
	[System.ServiceModel.ServiceContract(Namespace="http://CIBG.SBV.Interface.XIS.Webservice/mrt21",ConfigurationName="Dalritor.OpvragenVerifieren.OpvragenVerifierenSoap")]
	public interface OpvragenVerifierenSoap {
		[System.ServiceModel.OperationContract(Action="http://CIBG.SBV.Interface.XIS.Webservice/mrt21/OpvragenVerifieren",ReplyAction="*")]
		[System.ServiceModel.XmlSerializerFormat(SupportFaults=true)]
		[System.ServiceModel.ServiceKnownType(typeof(AntwoordType))]
		[return: System.ServiceModel.MessageParameter(Name="OpvragenVerifierenAntwoordBericht")]
		System.Threading.Tasks.Task<OpvragenVerifierenAntwoordBericht> OpvragenVerifierenAsync(OpvragenVerifierenVraagBericht OpvragenVerifierenVraagBericht);
	}
}
