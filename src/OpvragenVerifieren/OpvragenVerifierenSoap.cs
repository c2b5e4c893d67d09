namespace Dalritor.OpvragenVerifieren {
	[System.CodeDom.Compiler.GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil","2.0.3")]
	[System.ServiceModel.ServiceContract(Namespace="http://CIBG.SBV.Interface.XIS.Webservice/mrt21",ConfigurationName="Dalritor.OpvragenVerifieren.OpvragenVerifierenSoap")]
	public interface OpvragenVerifierenSoap {
		[System.ServiceModel.OperationContract(Action="http://CIBG.SBV.Interface.XIS.Webservice/mrt21/OpvragenVerifieren",ReplyAction="*")]
		[System.ServiceModel.XmlSerializerFormat(SupportFaults=true)]
		[System.ServiceModel.ServiceKnownType(typeof(AntwoordType))]
		[return: System.ServiceModel.MessageParameter(Name="OpvragenVerifierenAntwoordBericht")]
		OpvragenVerifierenAntwoordBericht OpvragenVerifieren(OpvragenVerifierenVraagBericht OpvragenVerifierenVraagBericht);
	}

	/// <summary>
	/// Mono runs only synchronous WCF operations, so the awaited call runs the synchronous one on the thread pool.
	/// </summary>
	public class OpvragenVerifierenSoapClient : System.ServiceModel.ClientBase<OpvragenVerifierenSoap> {
		public OpvragenVerifierenSoapClient(System.ServiceModel.Channels.Binding binding,System.ServiceModel.EndpointAddress remoteAddress) : base(binding,remoteAddress) {
		}

		public System.Threading.Tasks.Task<OpvragenVerifierenAntwoordBericht> OpvragenVerifierenAsync(OpvragenVerifierenVraagBericht request) {
			return System.Threading.Tasks.Task.Run(() => Channel.OpvragenVerifieren(request));
		}
	}
}
