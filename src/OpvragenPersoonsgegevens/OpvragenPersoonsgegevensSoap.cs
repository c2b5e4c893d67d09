namespace Dalritor.OpvragenPersoonsgegevens {
	[System.CodeDom.Compiler.GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil","2.0.3")]
	[System.ServiceModel.ServiceContract(Namespace="http://CIBG.SBV.Interface.XIS.Webservice/mrt21",ConfigurationName="Dalritor.OpvragenPersoonsgegevens.OpvragenPersoonsgegevensSoap")]
	public interface OpvragenPersoonsgegevensSoap {
		[System.ServiceModel.OperationContract(Action="http://CIBG.SBV.Interface.XIS.Webservice/mrt21/OpvragenPersoonsgegevens",ReplyAction="*")]
		[System.ServiceModel.XmlSerializerFormat(SupportFaults=true)]
		[return: System.ServiceModel.MessageParameter(Name="OpvragenPersoonsgegevensAntwoordBericht")]
		OpvragenPersoonsgegevensAntwoordBericht OpvragenPersoonsgegevens(OpvragenPersoonsgegevensVraagBericht OpvragenPersoonsgegevensVraagBericht);
	}

	/// <summary>
	/// Mono runs only synchronous WCF operations, so the awaited call runs the synchronous one on the thread pool.
	/// </summary>
	public class OpvragenPersoonsgegevensSoapClient : System.ServiceModel.ClientBase<OpvragenPersoonsgegevensSoap> {
		public OpvragenPersoonsgegevensSoapClient(System.ServiceModel.Channels.Binding binding,System.ServiceModel.EndpointAddress remoteAddress) : base(binding,remoteAddress) {
		}

		public System.Threading.Tasks.Task<OpvragenPersoonsgegevensAntwoordBericht> OpvragenPersoonsgegevensAsync(OpvragenPersoonsgegevensVraagBericht request) {
			return System.Threading.Tasks.Task.Run(() => Channel.OpvragenPersoonsgegevens(request));
		}
	}
}
