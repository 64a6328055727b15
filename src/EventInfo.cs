/*
 * Holds one monitored event: the one-based register and bit mask to test, how many registers to
 * read, the last logged state, and the text used in its log records.
 */
namespace MELSALIO.DataAcquisition.DeviceDrivers.SymmetraPX_20_160Kva
{
	public class EventInfo
	{
		public int Id
		{
			get;
			set;
		}

		public int Register
		{
			get;
			set;
		}

		public int Mask
		{
			get;
			set;
		}

		public EventState LastLoggedState
		{
			get;
			set;
		}

		public string CauseH
		{
			get;
			set;
		}

		public string CauseValue
		{
			get;
			set;
		}

		public string EffectH
		{
			get;
			set;
		}

		public ushort NumberRegisters
		{
			get;
			set;
		}
	}
}
