/*
 * Enumerations for body views, finding severity and status, and anatomical region layers.
 */
namespace Dalritor.Medical {
	public enum BodyView {
		Front,
		Back
	}

	public enum FindingSeverity {
		Info,
		Mild,
		Moderate,
		Severe
	}

	public enum FindingStatus {
		Open,
		Monitoring,
		Resolved
	}

	public enum RegionLayer {
		Surface,
		Organ,
		Bone
	}
}
