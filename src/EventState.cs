/*
 * Event states: names are persisted to storage, and numeric values go into log records.
 */
namespace MELSALIO.DataAcquisition.DeviceDrivers.SymmetraPX_20_160Kva
{
	public enum EventState
	{
		None = 0,
		Active = 22,
		Inactive = 38
	}
}
