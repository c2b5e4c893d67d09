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
}
