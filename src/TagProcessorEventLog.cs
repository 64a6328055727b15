/*
 * Turns bit flags in a device's Modbus registers into event log records, logging an event only
 * when its bit disagrees with the state logged last. The device object holds the event table that
 * GetAllEventInfo builds. RestorePersistedStates loads each event's last logged state from storage
 * through info queries. PollLog reads every event's register, compares the masked bits with that
 * state and emits Active or Inactive records. PersistStates then writes the changed states back.
 * Restoring must come before polling, so PollLog runs it itself when InitializeLogConfiguration
 * has not.
 */
using System;
using System.Collections.Generic;
using MELSALIO.DataAcquisition.Udf.Plugins;

namespace MELSALIO.DataAcquisition.DeviceDrivers.SymmetraPX_20_160Kva
{
	/// <summary>
	/// Each instance serves one tag, and its restore flag belongs to that instance. The event table
	/// and its states live on the device object, so every processor of the same device reads and
	/// updates the same LastLoggedState values.
	/// </summary>
	public sealed class TagProcessorEventLog : TagProcessor
	{
		/// <summary>
		/// Set once RestorePersistedStates has run, whether or not each storage query succeeded;
		/// PollLog checks it so that states are loaded before the first comparison.
		/// </summary>
		private bool IsCookieRetrieved
		{
			get;
			set;
		}

		/// <summary>
		/// The tag goes only to the base class; nothing in this class reads it.
		/// </summary>
		public TagProcessorEventLog(string tag) :
			base(tag)
		{
		}

        /// <summary>
        /// Restore the last logged event states that were persisted in the uploader.
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
		public override ResultFromPlugin InitializeLogConfiguration(IDevice device)
		{
			// Loads the table and stored states up front, so the first PollLog can skip that step.
			return RestorePersistedStates(device);
		}

		/// <summary>
		/// Sends one Modbus read per table entry, even where several entries share a register, so a
		/// full poll makes as many requests as the table has entries.
		/// </summary>
		public override ResultFromPlugin PollLog(IDevice device, int maxNumberOfEntries, bool doDownload)
		{
			// Covers a processor whose InitializeLogConfiguration was not called. Without it, the
			// device's list stays as its constructor left it, empty, and no event would be
			// checked.
			if (!IsCookieRetrieved)
			{
				// The restore returns Okay whenever it returns, so polling goes on here unless it
				// throws.
				CompletionStatus restoreStatus = RestorePersistedStates(device).Status;
				if (restoreStatus != CompletionStatus.Okay)
					return new ResultFromPluginJustStatus(restoreStatus);
			}

			// Records are gathered for the whole table and returned together at the end.
			List<LogRecordEvent> events = new List<LogRecordEvent>();

			// Holds only the events whose state changed in this poll. Dictionary.Add throws on a
			// repeated key, so each Id in the table must be distinct; the built-in table keeps
			// this.
			Dictionary<int, EventState> statesToPersist = new Dictionary<int, EventState>();
            //iterate through all event and get the status from the device.
			foreach (EventInfo info in (device.Device as DeviceSymmetraPX_20_160Kva).EventInfo)
			{
				// Table registers are one-based and Modbus addresses zero-based: Register 1 reads
				// address 0 and Register 55 reads address 54. NumberRegisters is 1 or 2 in the
				// table, but only the first returned word is tested below.
				RequestFromPluginModbusRead request = new RequestFromPluginModbusRead((ushort)(info.Register - 1), info.NumberRegisters);

				ResultToPlugin result = device.Send(request);
				// A failed read or an Id of 0 skips the event and leaves its last logged state as
				// it was, so the same change can still be logged on a later poll.
				if (!result.IsOkay || info.Id == 0) continue;

				// Keeps only the event's bits: with a register value of 0x00C0, mask 0x80 gives
				// 0x80 and mask 0x20 gives 0.
				int maskedValue = (result as ResultToPluginRegisters).Value[0] & info.Mask;
				// The event counts as active only when every bit of its mask is set. It is logged
				// only on a change from None or Inactive, so a bit that stays set yields one
				// Active record, not one per poll.
				if (maskedValue == info.Mask && (info.LastLoggedState == EventState.None || info.LastLoggedState == EventState.Inactive))       //eventIsActive
				{
					events.Add(GetActiveEventInfo(info, "Active"));
					// The in-memory state changes at once, so the next poll compares against it
					// regardless of what happens to the storage write.
					info.LastLoggedState = EventState.Active;
                    //remember the state to persist
					statesToPersist.Add(info.Id, info.LastLoggedState);
				}
				else if (maskedValue == 0 && info.LastLoggedState == EventState.Active)
				{
					// Inactive is logged only after Active. A clear bit while the state is still
					// None logs nothing, so a first poll with no stored state emits no Inactive
					// records.
					events.Add(GetInactiveEventInfo(info, "Inactive"));
					info.LastLoggedState = EventState.Inactive;
                    //remember the state to persist
					statesToPersist.Add(info.Id, info.LastLoggedState);
				}                    
			}
            //saved the state of the events to the uploader.
            if (statesToPersist.Count > 0)
			{
				// All changes found in this poll go out together in one info query request.
				PersistStates(device, statesToPersist);
			}

			// Records come out in table order; the array is empty when no state changed.
			return new ResultFromPluginLogPoll(null, 0, events.ToArray());
		}

        /// <summary>
        /// build the log record for an event that became active
        /// </summary>
        /// <param name="eventInfo"></param>
        /// <param name="effectValue"></param>
        /// <returns></returns>
		public static LogRecordEvent GetActiveEventInfo(EventInfo eventInfo, string effectValue)
		{
			// Each record is stamped with the UTC time of the poll that saw the change, not the
			// moment the bit changed, together with a newly constructed TimesyncInfo.
			Timestamp timestamp = new Timestamp(new TimesyncInfo(), DateTime.UtcNow);
			// The enum's numeric value, 22 for Active, goes into two arguments, as ulong and as
			// uint. The Id is passed twice as a number and once as text, such as "10080" for Id
			// 10080.
			uint appCode = (uint)EventState.Active;
			return new LogRecordEvent(timestamp, eventInfo.Id, eventInfo.Id, (ulong)EventState.Active, appCode, 0, eventInfo.Id.ToString(), eventInfo.CauseH, eventInfo.CauseValue, eventInfo.EffectH, effectValue);
		}

        /// <summary>
        /// build the log record for an event that became inactive
        /// </summary>
        /// <param name="eventInfo"></param>
        /// <param name="effectValue"></param>
        /// <returns></returns>
		public static LogRecordEvent GetInactiveEventInfo(EventInfo eventInfo, string effectValue)
		{
			// Same layout as GetActiveEventInfo, except that 38, the value of EventState.Inactive,
			// fills both numeric positions.
			Timestamp timestamp = new Timestamp(new TimesyncInfo(), DateTime.UtcNow);
			uint appCode = (uint)EventState.Inactive;

			return new LogRecordEvent(timestamp, eventInfo.Id, eventInfo.Id, (ulong)EventState.Inactive, appCode, 0, eventInfo.Id.ToString(), eventInfo.CauseH, eventInfo.CauseValue, eventInfo.EffectH, effectValue);
		}

        /// <summary>
        /// get the last event state of each event.
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
		private ResultFromPlugin RestorePersistedStates(IDevice device)
		{
			// The cast uses as, so a device of any other type gives null here and the next line
			// throws a NullReferenceException; the factory in this plugin creates this type.
			DeviceSymmetraPX_20_160Kva upsDevice = device.Device as DeviceSymmetraPX_20_160Kva;

			// The table is built only when missing or empty. A later call, from PollLog or another
			// processor of the same device, keeps the existing entries and only reloads their
			// states from storage.
			if (upsDevice.EventInfo == null || upsDevice.EventInfo.Count == 0)
			{
				upsDevice.EventInfo = GetAllEventInfo();
			}

			foreach (EventInfo info in upsDevice.EventInfo)
			{
				// One query per event, such as "GET Storage.10080"; the key matches the one
				// PersistStates writes.
				RequestFromPluginInfoQuery request = new RequestFromPluginInfoQuery(new string[] { "GET Storage." + info.Id });
				ResultToPlugin result = device.Send(request);
                //yes, there is a value in storage.eventid
				if (result.IsOkay)
				{
                    //check if this is an valid event status.
					EventState eventState;
					// Enum.TryParse accepts the names PersistStates writes, such as "Active", and
					// is case-sensitive in this overload. On a failed query or parse the entry
					// keeps its current state, which is None for a newly built table.
					if (Enum.TryParse((result as ResultToPluginStrings).Value[0], out eventState))
						info.LastLoggedState = eventState;
				}
			}
			// Set even when some queries failed, so PollLog does not run the restore again on
			// later polls.
			IsCookieRetrieved = true;

			return new ResultFromPluginJustStatus(CompletionStatus.Okay);
		}

        /// <summary>
        /// Send a PUT request to store the latest log event states of the events.
        /// </summary>
        /// <param name="device">The device information</param>
        /// <param name="statesToPersist">Latest event states.</param>
		private static void PersistStates(IDevice device, Dictionary<int, EventState> statesToPersist)
		{
			// Returns early on an empty dictionary when called directly; PollLog checks the count
			// itself before calling.
			if (statesToPersist.Count < 1) return;
			List<string> queries = new List<string>();

			foreach (KeyValuePair<int, EventState> state in statesToPersist)
			{
				// String.Format writes the enum by name, giving for example "PUT
				// Storage.10080=Active", which RestorePersistedStates parses back on the next
				// restore.
				queries.Add(string.Format("PUT Storage.{0}={1}", state.Key, state.Value));
			}

			// All PUT queries share one request.
			RequestFromPluginInfoQuery request = new RequestFromPluginInfoQuery(queries.ToArray());
			device.Send(request);
		}

        /// <summary>
        /// Retrieve all event information.
        /// </summary>
        /// <returns></returns>
		public static IList<EventInfo> GetAllEventInfo()
		{
			// Builds a new list on each call, with every entry starting at None. It has 72
			// entries, and their EffectH values run from H:20001 to H:20072 in list order.
			List<EventInfo> eventInfo = new List<EventInfo>();
			// Each Id is the register number followed by the mask as four hex digits: Register 1
			// with mask 0x80 gives 10080, and Register 6 with mask 0x1000 gives 61000.
			eventInfo.Add(new EventInfo
			{
				Id = 10080,
				Register = 1,
				Mask = 0x80,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = " ",
				EffectH = "H:20001",
				NumberRegisters = 1
			});
			// This entry and the next request two registers, but PollLog tests only the first
			// returned word against the mask.
			eventInfo.Add(new EventInfo
			{
				Id = 10040,
				Register = 1,
				Mask = 0x40,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = " ",
				EffectH = "H:20002",
				NumberRegisters = 2
			});
			eventInfo.Add(new EventInfo
			{
				Id = 10020,
				Register = 1,
				Mask = 0x20,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = " ",
				EffectH = "H:20003",
				NumberRegisters = 2
			});
			eventInfo.Add(new EventInfo {
				Id = 10008,
				Register = 1,
				Mask = 8,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = " ",
				EffectH = "H:20004",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 20010,
				Register = 2,
				Mask = 16,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = " ",
				EffectH = "H:20005",
				NumberRegisters = 2
			});
			eventInfo.Add(new EventInfo
			{
				Id = 20008,
				Register = 2,
				Mask = 8,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = " ",
				EffectH = "H:20006",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 40010,
				Register = 4,
				Mask = 16,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = " ",
				EffectH = "H:20007",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 40008,
				Register = 4,
				Mask = 8,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = " ",
				EffectH = "H:20008",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 40004,
				Register = 4,
				Mask = 4,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = " ",
				EffectH = "H:20009",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 40002,
				Register = 4,
				Mask = 2,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = " ",
				EffectH = "H:20010",
				NumberRegisters = 1
			});
			// A register 6 entry sits among the register 1 to 4 entries. List order sets only the
			// order of records within one poll, not which bits are tested.
			eventInfo.Add(new EventInfo
			{
				Id = 61000,
				Register = 6,
				Mask = 0x1000,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = " ",
				EffectH = "H:20011",
				NumberRegisters = 1
			});
			// Register 1 with mask 2 gives Id 10002; the same bit pattern as 10080 and 10040, read
			// again at address 0.
			eventInfo.Add(new EventInfo
			{
				Id = 10002,
				Register = 1,
				Mask = 2,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = " ",
				EffectH = "H:20012",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 20080,
				Register = 2,
				Mask = 128,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = " ",
				EffectH = "H:20013",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 20040,
				Register = 2,
				Mask = 64,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = " ",
				EffectH = "H:20014",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 20020,
				Register = 2,
				Mask = 32,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = " ",
				EffectH = "H:20015",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 20004,
				Register = 2,
				Mask = 4,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = " ",
				EffectH = "H:20016",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 20002,
				Register = 2,
				Mask = 2,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = " ",
				EffectH = "H:20017",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 20001,
				Register = 2,
				Mask = 1,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = " ",
				EffectH = "H:20018",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 30020,
				Register = 3,
				Mask = 32,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = "",
				EffectH = "H:20019",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 30010,
				Register = 3,
				Mask = 16,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = "",
				EffectH = "H:20020",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 30008,
				Register = 3,
				Mask = 8,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = "",
				EffectH = "H:20021",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 30002,
				Register = 3,
				Mask = 2,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = "",
				EffectH = "H:20022",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 30001,
				Register = 3,
				Mask = 1,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = "",
				EffectH = "H:20023",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 40080,
				Register = 4,
				Mask = 128,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = "",
				EffectH = "H:20024",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 40040,
				Register = 4,
				Mask = 64,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = "",
				EffectH = "H:20025",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 40020,
				Register = 4,
				Mask = 32,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = "",
				EffectH = "H:20026",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 40001,
				Register = 4,
				Mask = 1,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = "",
				EffectH = "H:20027",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 50800,
				Register = 5,
				Mask = 0x800,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = "",
				EffectH = "H:20028",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 50400,
				Register = 5,
				Mask = 0x400,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = "",
				EffectH = "H:20029",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 50200,
				Register = 5,
				Mask = 0x200,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = "",
				EffectH = "H:20030",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 50100,
				Register = 5,
				Mask = 0x100,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = "",
				EffectH = "H:20031",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 50080,
				Register = 5,
				Mask = 128,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = "",
				EffectH = "H:20032",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 50040,
				Register = 5,
				Mask = 64,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = "",
				EffectH = "H:20033",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 50020,
				Register = 5,
				Mask = 32,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = "",
				EffectH = "H:20034",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 50010,
				Register = 5,
				Mask = 16,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = " ",
				EffectH = "H:20035",
				NumberRegisters = 1
			});
			// Entries 50008 to 50001 each request two registers starting at address 4, but only
			// the first word is masked.
			eventInfo.Add(new EventInfo
			{
				Id = 50008,
				Register = 5,
				Mask = 8,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = " ",
				EffectH = "H:20036",
				NumberRegisters = 2
			});
			eventInfo.Add(new EventInfo
			{
				Id = 50004,
				Register = 5,
				Mask = 4,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = " ",
				EffectH = "H:20037",
				NumberRegisters = 2
			});
			eventInfo.Add(new EventInfo
			{
				Id = 50002,
				Register = 5,
				Mask = 2,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = " ",
				EffectH = "H:20038",
				NumberRegisters = 2
			});
			eventInfo.Add(new EventInfo
			{
				Id = 50001,
				Register = 5,
				Mask = 1,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = " ",
				EffectH = "H:20039",
				NumberRegisters = 2
			});
			eventInfo.Add(new EventInfo
			{
				Id = 68000,
				Register = 6,
				Mask = 0x8000,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = " ",
				EffectH = "H:20040",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 64000,
				Register = 6,
				Mask = 0x4000,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = " ",
				EffectH = "H:20041",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 62000,
				Register = 6,
				Mask = 0x2000,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = " ",
				EffectH = "H:20042",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 60800,
				Register = 6,
				Mask = 0x800,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = " ",
				EffectH = "H:20043",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 60400,
				Register = 6,
				Mask = 0x400,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = " ",
				EffectH = "H:20044",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 60200,
				Register = 6,
				Mask = 0x200,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = " ",
				EffectH = "H:20045",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 60100,
				Register = 6,
				Mask = 0x100,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = " ",
				EffectH = "H:20046",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 60080,
				Register = 6,
				Mask = 128,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = " ",
				EffectH = "H:20047",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 60040,
				Register = 6,
				Mask = 64,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = " ",
				EffectH = "H:20048",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 60020,
				Register = 6,
				Mask = 32,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = " ",
				EffectH = "H:20049",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 60010,
				Register = 6,
				Mask = 16,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = " ",
				EffectH = "H:20050",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 60008,
				Register = 6,
				Mask = 8,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = " ",
				EffectH = "H:20051",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 60004,
				Register = 6,
				Mask = 4,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = "",
				EffectH = "H:20052",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 60002,
				Register = 6,
				Mask = 2,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = "",
				EffectH = "H:20053",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 60001,
				Register = 6,
				Mask = 1,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = "",
				EffectH = "H:20054",
				NumberRegisters = 1
			});
			// Register 54 is read at address 53. From here to the end, the entries cover registers
			// 54 and 55.
			eventInfo.Add(new EventInfo
			{
				Id = 540002,
				Register = 54,
				Mask = 2,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = "",
				EffectH = "H:20055",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 540001,
				Register = 54,
				Mask = 1,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = "",
				EffectH = "H:20056",
				NumberRegisters = 1
			});
			// Mask 0x8000 is the top bit of a 16-bit word, so this event is active only when that
			// bit of the word read at address 54 is set.
			eventInfo.Add(new EventInfo
			{
				Id = 558000,
				Register = 55,
				Mask = 0x8000,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = "",
				EffectH = "H:20057",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 554000,
				Register = 55,
				Mask = 0x4000,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = "",
				EffectH = "H:20058",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 552000,
				Register = 55,
				Mask = 0x2000,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = "",
				EffectH = "H:20059",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 551000,
				Register = 55,
				Mask = 0x1000,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = "",
				EffectH = "H:20060",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 550800,
				Register = 55,
				Mask = 0x800,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = "",
				EffectH = "H:20061",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 550400,
				Register = 55,
				Mask = 0x400,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = "",
				EffectH = "H:20062",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 550200,
				Register = 55,
				Mask = 0x200,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = "",
				EffectH = "H:20063",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 550100,
				Register = 55,
				Mask = 0x100,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = "",
				EffectH = "H:20064",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 550080,
				Register = 55,
				Mask = 128,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = "",
				EffectH = "H:20065",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 550040,
				Register = 55,
				Mask = 64,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = "",
				EffectH = "H:20066",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 550020,
				Register = 55,
				Mask = 32,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = "",
				EffectH = "H:20067",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 550010,
				Register = 55,
				Mask = 16,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = "",
				EffectH = "H:20068",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 550008,
				Register = 55,
				Mask = 8,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = "",
				EffectH = "H:20069",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 550004,
				Register = 55,
				Mask = 4,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = "",
				EffectH = "H:20070",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 550002,
				Register = 55,
				Mask = 2,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = "",
				EffectH = "H:20071",
				NumberRegisters = 1
			});
			eventInfo.Add(new EventInfo
			{
				Id = 550001,
				Register = 55,
				Mask = 1,
				LastLoggedState = EventState.None,
				CauseH = "H:10001",
				CauseValue = "",
				EffectH = "H:20072",
				NumberRegisters = 1
			});

			// RestorePersistedStates stores this list on the device as its EventInfo, and PollLog
			// then updates each entry's LastLoggedState in place.
			return eventInfo;
		}
	}
}
