namespace Dalritor.Vecozo {
	[System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization","4.0.0.0")]
	[System.Runtime.Serialization.DataContract(Name="Geslacht",Namespace="http://schemas.vecozo.nl/VZ801802/v1/types")]
	public enum Geslacht {
		[System.Runtime.Serialization.EnumMember]
		Man,
		[System.Runtime.Serialization.EnumMember]
		Vrouw,
		[System.Runtime.Serialization.EnumMember]
		Onbekend,
		[System.Runtime.Serialization.EnumMember]
		NietGespecificeerd
	}

	[System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization","4.0.0.0")]
	[System.Runtime.Serialization.DataContract(Name="RetourberichtresultaatType",Namespace="http://schemas.vecozo.nl/VZ801802/v1/types")]
	public enum RetourberichtresultaatType {
		[System.Runtime.Serialization.EnumMember]
		GeenZoekopdrachten,
		[System.Runtime.Serialization.EnumMember]
		MeerDan20Zoekopdrachten,
		[System.Runtime.Serialization.EnumMember]
		VerzoekAkkoord
	}

	[System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization","4.0.0.0")]
	[System.Runtime.Serialization.DataContract(Name="SoortVerzekering",Namespace="http://schemas.vecozo.nl/VZ801802/v1/types")]
	public enum SoortVerzekering {
		[System.Runtime.Serialization.EnumMember]
		Aanvullend,
		[System.Runtime.Serialization.EnumMember]
		AanvullendPlusTand,
		[System.Runtime.Serialization.EnumMember]
		AWBZ,
		[System.Runtime.Serialization.EnumMember]
		Basis,
		[System.Runtime.Serialization.EnumMember]
		Hoofdverzekering,
		[System.Runtime.Serialization.EnumMember]
		Tand
	}

	[System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization","4.0.0.0")]
	[System.Runtime.Serialization.DataContract(Name="VerzekerderesultaatType",Namespace="http://schemas.vecozo.nl/VZ801802/v1/types")]
	public enum VerzekerderesultaatType {
		[System.Runtime.Serialization.EnumMember]
		ActieveVerzekeringen,
		[System.Runtime.Serialization.EnumMember]
		DubbeleActieveVerzekeringenGevonden,
		[System.Runtime.Serialization.EnumMember]
		InactieveVerzekeringen
	}

	[System.Runtime.Serialization.DataContract(Name="ControleerRequestType",Namespace="http://schemas.vecozo.nl/VZ801802/v1/types")]
	public class ControleerRequestType {
		[System.Runtime.Serialization.DataMember]
		public Zoekopdrachten Zoekopdrachten { get; set; }
	}

	[System.Runtime.Serialization.DataContract(Name="ControleerResponseType",Namespace="http://schemas.vecozo.nl/VZ801802/v1/types")]
	public class ControleerResponseType {
		[System.Runtime.Serialization.DataMember]
		public RetourberichtresultaatType Resultaat { get; set; }
		[System.Runtime.Serialization.DataMember]
		public Zoekresultaat[] Zoekresultaten { get; set; }
	}

	[System.Runtime.Serialization.CollectionDataContract(Name="Zoekopdrachten",Namespace="http://schemas.vecozo.nl/VZ801802/v1/types",ItemName="Zoekopdracht")]
	public class Zoekopdrachten : System.Collections.Generic.List<Zoekopdracht> {
	}

	[System.Runtime.Serialization.DataContract(Name="Zoekopdracht",Namespace="http://schemas.vecozo.nl/VZ801802/v1/types")]
	public class Zoekopdracht {
		[System.Runtime.Serialization.DataMember]
		public short Volgnummer { get; set; }
		[System.Runtime.Serialization.DataMember]
		public string Geboortedatum { get; set; }
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public string Peildatum { get; set; }
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public int? Bsn { get; set; }
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public string Verzekerdenummer { get; set; }
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public string Postcode { get; set; }
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public int? Huisnummer { get; set; }
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public string Huisnummertoevoeging { get; set; }
	}

	[System.Runtime.Serialization.DataContract(Name="ZoekresultaatType",Namespace="http://schemas.vecozo.nl/VZ801802/v1/types")]
	public enum ZoekresultaatType {
		[System.Runtime.Serialization.EnumMember]
		Gevonden,
		[System.Runtime.Serialization.EnumMember]
		BsnOnbekend,
		[System.Runtime.Serialization.EnumMember]
		BsnVoldoetNietAanElfProef,
		[System.Runtime.Serialization.EnumMember]
		CombinatieBsnGeboortedatumOnbekend,
		[System.Runtime.Serialization.EnumMember]
		GeenGeldigZoekpad,
		[System.Runtime.Serialization.EnumMember]
		MeerdereZoekpadenOpgegeven,
		[System.Runtime.Serialization.EnumMember]
		NietGevonden
	}

	[System.Runtime.Serialization.DataContract(Name="Zoekresultaat",Namespace="http://schemas.vecozo.nl/VZ801802/v1/types")]
	public class Zoekresultaat {
		[System.Runtime.Serialization.DataMember]
		public short Volgnummer { get; set; }
		[System.Runtime.Serialization.DataMember]
		public ZoekresultaatType Resultaat { get; set; }
		[System.Runtime.Serialization.DataMember]
		public Verzekerde Verzekerde { get; set; }
	}

	[System.Runtime.Serialization.DataContract(Name="Verzekerde",Namespace="http://schemas.vecozo.nl/VZ801802/v1/types")]
	public class Verzekerde {
		[System.Runtime.Serialization.DataMember]
		public int? Bsn { get; set; }
		[System.Runtime.Serialization.DataMember]
		public string Voorletters { get; set; }
		[System.Runtime.Serialization.DataMember]
		public string Voorvoegsel1 { get; set; }
		[System.Runtime.Serialization.DataMember]
		public string Achternaam1 { get; set; }
		[System.Runtime.Serialization.DataMember]
		public string Geboortedatum { get; set; }
		[System.Runtime.Serialization.DataMember]
		public int CodeGeslacht { get; set; }
		[System.Runtime.Serialization.DataMember]
		public bool Overleden { get; set; }
		[System.Runtime.Serialization.DataMember]
		public Verzekering[] Verzekeringen { get; set; }
	}

	[System.Runtime.Serialization.DataContract(Name="Verzekering",Namespace="http://schemas.vecozo.nl/VZ801802/v1/types")]
	public class Verzekering {
		[System.Runtime.Serialization.DataMember]
		public int UZOVI { get; set; }
		[System.Runtime.Serialization.DataMember]
		public string Verzekerdenummer { get; set; }
		[System.Runtime.Serialization.DataMember]
		public SoortVerzekering? SoortVerzekering { get; set; }
		[System.Runtime.Serialization.DataMember]
		public string Pakketcode { get; set; }
		[System.Runtime.Serialization.DataMember]
		public string Pakketnaam { get; set; }
		[System.Runtime.Serialization.DataMember]
		public string Ingangsdatum { get; set; }
		[System.Runtime.Serialization.DataMember]
		public string Einddatum { get; set; }
	}

	[System.ServiceModel.ServiceContract(Namespace="http://schemas.vecozo.nl/VZ801802/v1")]
	public interface vz801802Service {
		[System.ServiceModel.OperationContract(Action="http://schemas.vecozo.nl/VZ801802/v1/Controleer")]
		ControleerResponseType Controleer(ControleerRequestType request);
	}

	/// <summary>
	/// Mono runs only synchronous WCF operations, so the awaited call runs the synchronous one on the thread pool.
	/// </summary>
	public class vz801802ServiceClient : System.ServiceModel.ClientBase<vz801802Service> {
		public vz801802ServiceClient(System.ServiceModel.Channels.Binding binding,System.ServiceModel.EndpointAddress remoteAddress) : base(binding,remoteAddress) {
		}

		public System.Threading.Tasks.Task<ControleerResponseType> ControleerAsync(ControleerRequestType request) {
			return System.Threading.Tasks.Task.Run(() => Channel.Controleer(request));
		}
	}
}
