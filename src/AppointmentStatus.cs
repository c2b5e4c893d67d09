namespace Dalritor
{
	/// <summary>Values of appointments.`status`; Scheduled is an appointment still to come.</summary>
	public enum AppointmentStatus
	{
		Scheduled = 0,
		Ready = 1,
		Cancelled = 2,
		InWaitingRoom = 3,
		Deleted = 4
	}
}
