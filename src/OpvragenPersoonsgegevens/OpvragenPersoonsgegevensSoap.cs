namespace Dalritor.OpvragenPersoonsgegevens {
	[System.CodeDom.Compiler.GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil","2.0.3")]
	[System.ServiceModel.ServiceContract(Namespace="http://CIBG.SBV.Interface.XIS.Webservice/mrt21",ConfigurationName="Dalritor.OpvragenPersoonsgegevens.OpvragenPersoonsgegevensSoap")]
	public interface OpvragenPersoonsgegevensSoap {
		[System.ServiceModel.OperationContract(Action="http://CIBG.SBV.Interface.XIS.Webservice/mrt21/OpvragenPersoonsgegevens",ReplyAction="*")]
		[System.ServiceModel.XmlSerializerFormat(SupportFaults=true)]
		[return: System.ServiceModel.MessageParameter(Name="OpvragenPersoonsgegevensAntwoordBericht")]
		System.Threading.Tasks.Task<OpvragenPersoonsgegevensAntwoordBericht> OpvragenPersoonsgegevensAsync(OpvragenPersoonsgegevensVraagBericht OpvragenPersoonsgegevensVraagBericht);
	}
}
