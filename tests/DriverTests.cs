using System.Collections.Generic;
using System.Linq;
using MELSALIO.DataAcquisition.DeviceDrivers.SymmetraPX_20_160Kva;
using MELSALIO.DataAcquisition.Udf.Plugins;
using Xunit;

/// <summary>
/// Each test joins the driver as the uploader does: factory, device, the tag's processor, and the
/// stand-in connection of stubs/ with registers and storage made here.
/// </summary>
public class DriverTests
{
    /// <summary>
    /// The registers of a 64-register UPS, all 0 but those given; register numbers start at 1.
    /// </summary>
    static ushort[] Registers(params (int register, ushort value)[] values)
    {
        // 64 registers are enough for the reads the tests expect to succeed, including register
        // 55.
        ushort[] registers = new ushort[64];
        // Example: Registers((1, 0x80)) sets index 0 to 0x80. If a register number is given twice,
        // the last value wins.
        foreach ((int register, ushort value) in values)
            registers[register - 1] = value;
        return registers;
    }

    static Device NewDevice()
    {
        return new FactorySymmetraPX_20_160Kva().GetNewDeviceObject(1);
    }

    static LogRecordEvent[] Poll(TagProcessor processor, IDevice connection)
    {
        // Checking the status before the cast makes a failed poll show up as a status mismatch
        // rather than a cast error.
        ResultFromPlugin result = processor.PollLog(connection, 100, true);
        Assert.Equal(CompletionStatus.Okay, result.Status);
        return ((ResultFromPluginLogPoll)result).Records;
    }

    static int[] PolledIds(TagProcessor processor, IDevice connection)
    {
        return Poll(processor, connection).Select(record => record.EventId).ToArray();
    }

    [Fact]
    public void FactoryMakesIndependentDevicesForFrameworkVersion2()
    {
        FactorySymmetraPX_20_160Kva factory = new FactorySymmetraPX_20_160Kva();
        Assert.True(factory.IsFrameworkVersionSupported);

        ushort[] registers = Registers((1, 0x80));
        // Each device id gets fresh storage, and both report 10080, so one device's poll does not
        // depend on the other's.
        foreach (int deviceId in new[] { 1, 2 })
        {
            Device device = factory.GetNewDeviceObject(deviceId);
            UpsConnection connection = new UpsConnection(device, registers, new Dictionary<string, string>());
            Assert.Equal(new[] { 10080 }, PolledIds(device.GetTagProcessor("Event Log"), connection));
        }
    }

    [Fact]
    public void DeviceHandsOutAProcessorByTag()
    {
        Device device = NewDevice();
        // Both tag names give the event log processor, and the unknown tag "Temperature" gives
        // null.
        Assert.IsType<TagProcessorEventLog>(device.GetTagProcessor("Event Log"));
        Assert.IsType<TagProcessorEventLog>(device.GetTagProcessor("event log 2"));
        // The Hello World processor is checked by its type name only.
        Assert.Equal("TagProcessorHelloWorld", device.GetTagProcessor("Hello World").GetType().Name);
        Assert.Null(device.GetTagProcessor("Temperature"));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void SavedStatesRestoreByNameAndNumber(bool initializeFirst)
    {
        Device device = NewDevice();
        // 10020 holds no state name and 10008 has no key: both count as never logged.
        Dictionary<string, string> storage = new Dictionary<string, string>
        {
            { "10080", "Active" }, { "10040", "22" }, { "10020", "on" }
        };
        UpsConnection connection = new UpsConnection(device, Registers((1, 0x80 | 0x40 | 0x20 | 0x08)), storage);
        TagProcessor processor = device.GetTagProcessor("Event Log");
        // true runs InitializeLogConfiguration first and then empties storage; false leaves the
        // poll to read the stored states itself.
        if (initializeFirst)
        {
            Assert.Equal(CompletionStatus.Okay, processor.InitializeLogConfiguration(connection).Status);
            // The poll must rely on what InitializeLogConfiguration restored.
            storage.Clear();
        }

        // 10080 (saved as the name "Active") and 10040 (saved as the number "22") are not reported
        // again, so both forms of saved state count as already logged.
        Assert.Equal(new[] { 10020, 10008 }, PolledIds(processor, connection));
    }

    [Fact]
    public void PollLogsEachChangeOnceAndSavesIt()
    {
        Device device = NewDevice();
        ushort[] registers = Registers();
        Dictionary<string, string> storage = new Dictionary<string, string>();
        UpsConnection connection = new UpsConnection(device, registers, storage);
        TagProcessor processor = device.GetTagProcessor("Event Log");
        // All-zero registers with empty storage give no records.
        Assert.Empty(Poll(processor, connection));

        registers[0] = 0x80;
        // Setting register 1 to 0x80 gives one record for 10080, with state and app code 22 and
        // effect "Active", and saves "Active" under key "10080".
        LogRecordEvent active = Assert.Single(Poll(processor, connection));
        Assert.Equal((10080, 22UL, 22U, "H:10001", " ", "H:20001", "Active"),
            (active.EventId, active.StateCode, active.AppCode, active.CauseH, active.CauseValue, active.EffectH, active.EffectValue));
        Assert.Equal("Active", storage["10080"]);
        // An unchanged register gives no new record.
        Assert.Empty(Poll(processor, connection));

        registers[0] = 0;
        // Clearing the bit gives code 38 and "Inactive", which replaces the saved state.
        LogRecordEvent inactive = Assert.Single(Poll(processor, connection));
        Assert.Equal((10080, 38UL, 38U, "Inactive"), (inactive.EventId, inactive.StateCode, inactive.AppCode, inactive.EffectValue));
        Assert.Equal("Inactive", storage["10080"]);
    }

    [Fact]
    public void HelloWorldValueIsRegisterTextWithExclamationOrTheReadFailure()
    {
        Device device = NewDevice();
        TagProcessor processor = device.GetTagProcessor("Hello World");
        Dictionary<string, string> storage = new Dictionary<string, string>();

        // The expected "HELLO!" shows the register text ending at the zero low byte of register 3,
        // with "!" added after it.
        ResultFromPlugin value = processor.ReadValue(new UpsConnection(device, Registers((1, 0x4845), (2, 0x4C4C), (3, 0x4F00)), storage));
        Assert.Equal(CompletionStatus.Okay, value.Status);
        Assert.Equal("HELLO!", ((ResultFromPluginString)value).Value);

        // Five registers are too few for this read, so the connection answers DeviceNoResponse and
        // the processor passes that status on.
        ResultFromPlugin failed = processor.ReadValue(new UpsConnection(device, new ushort[5], storage));
        Assert.Equal(CompletionStatus.DeviceNoResponse, failed.Status);
    }

    [Fact]
    public void HelloWorldLabelGreetsTheDeviceByName()
    {
        Device device = NewDevice();
        UpsConnection connection = new UpsConnection(device, Registers(), new Dictionary<string, string>());
        ResultFromPlugin label = device.GetTagProcessor("Hello World").ReadLabel(connection, "Hello World", "UPS A");
        Assert.Equal("Greeting from device UPS A", ((ResultFromPluginString)label).Value);
    }

    [Fact]
    public void FailedReadLeavesTheAlarmForALaterPoll()
    {
        Device device = NewDevice();
        Dictionary<string, string> storage = new Dictionary<string, string>();
        TagProcessor processor = device.GetTagProcessor("Event Log");

        // Register 55 is past the last register of a 54-register UPS.
        ushort[] small = new ushort[54];
        small[0] = 0x80;
        // With 54 registers the read of register 55 fails, yet 10080 from register 1 is still
        // reported.
        Assert.Equal(new[] { 10080 }, PolledIds(processor, new UpsConnection(device, small, storage)));

        UpsConnection full = new UpsConnection(device, Registers((1, 0x80), (55, 0x8000)), storage);
        // With the same processor and storage, register 55 is now readable and only 558000
        // appears; 10080 is not repeated because its state is already saved.
        Assert.Equal(new[] { 558000 }, PolledIds(processor, full));
    }

    [Fact]
    public void OnlyTheFirstRegisterReadIsTestedAgainstTheMask()
    {
        // Alarm 10040 reads registers 1 and 2; bit 0x40 of register 2 is alarm 20040 alone.
        Device device = NewDevice();
        UpsConnection connection = new UpsConnection(device, Registers((2, 0x40)), new Dictionary<string, string>());
        // Register 1 is zero here, so nothing is reported for 10040.
        Assert.Equal(new[] { 20040 }, PolledIds(device.GetTagProcessor("Event Log"), connection));
    }
}
