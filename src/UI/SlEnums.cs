using System;

namespace Dalritor.UI {
	public enum SlButtonStatusColor {
		Red,
		Green
	}

	public enum SlButtonStyle {
		Default,
		Primary,
		Error,
		Success
	}

	public enum SlDentalChartElementEndoState {
		None,
		Extracted,
		Filed,
		Filled
	}

	/// <summary>
	/// Combine with |: Crown with Implant is 36. Endo canal bits run 256 to 4096, together 7936.
	/// </summary>
	[Flags]
	public enum SlDentalChartElementFlags {
		None=0,
		Extracted=1,
		Hidden=2,
		Crown=4,
		Sealing=8,
		Prosthetic=16,
		Implant=32,
		Bridge=64,
		EndoCanal1=256,
		EndoCanal2=512,
		EndoCanal3=1024,
		EndoCanal4=2048,
		EndoCanal5=4096
	}

	public enum SlDentalChartElementLayer {
		Bottom,
		Top
	}

	public enum SlDentalChartMode {
		Permanent,
		Primary
	}

	/// <summary>
	/// HasFlag(Undefined) is always true, since it tests zero bits.
	/// </summary>
	[Flags]
	public enum SlDentalChartSurfaceType {
		Undefined=0,
		Distal=1,
		Mesial=2,
		Buccal=4,
		Palatinal=8,
		Lingual=16,
		Oclusal=32,
		// The chart names each surface by where it lies on the drawn tooth; these carry the
		// letter that SlDentalElement prints on that side.
		VestibularJawUpper=Buccal,
		VestibularJawLower=Lingual,
		LinguealPalatinalUpper=Palatinal,
		LinguealPalatinalLower=Buccal,
		MesialLeft=Distal,
		MesialRight=Mesial,
		DistalLeft=Mesial,
		DistalRight=Distal
	}

	public enum SlElementSelectionMode {
		Permanent,
		Primary
	}
}
