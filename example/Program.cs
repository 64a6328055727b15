using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using MELSALIO.DataAcquisition.DeviceDrivers.SymmetraPX_20_160Kva;
using MELSALIO.DataAcquisition.Udf.Plugins;

/// <summary>
/// Does the uploader's part for one tag of one UPS: loads the driver, asks for the tag's processor
/// and makes the calls the uploader makes, against the stand-in connection of stubs/.
/// Usage: &lt;storage-file&gt; &lt;device-name&gt; &lt;tag&gt; [register=value ...]
/// </summary>
static class Program
{
    static int Main(string[] args)
    {
        if (args.Length < 3)
        {
            Console.Error.WriteLine("usage: <storage-file> <device-name> <tag> [register=value ...]");
            // Exit code 2 marks a usage error; exit code 1 marks a driver that cannot serve the
            // request.
            return 2;
        }
        string storageFile = args[0], deviceName = args[1], tag = args[2];

        DeviceFactory factory = new FactorySymmetraPX_20_160Kva();
        // The driver's SupportedFrameworkVersion must equal FrameworkVersion, which is 2; on a
        // mismatch the run stops before any device is made.
        if (!factory.IsFrameworkVersionSupported)
        {
            Console.Error.WriteLine("The driver does not support framework version " + DeviceFactory.FrameworkVersion + ".");
            return 1;
        }
        Device device = factory.GetNewDeviceObject(1);
        device.InitializeBatch();
        TagProcessor processor = device.GetTagProcessor(tag);
        if (processor == null)
        {
            Console.Error.WriteLine("No tag processor for tag \"" + tag + "\".");
            return 1;
        }

        // Register numbers start at 1, as in the alarm table; values are decimal or 0x hex.
        ushort[] registers = new ushort[64];
        // Example: "1=0x80" sets registers[0] to 128, and "2=17" sets registers[1] to 17. A
        // register number outside 1 to 64, an argument without '=' or a value that does not parse
        // throws and ends the run.
        foreach (string arg in args.Skip(3))
        {
            string[] pair = arg.Split('=', 2);
            registers[int.Parse(pair[0]) - 1] = pair[1].StartsWith("0x", StringComparison.OrdinalIgnoreCase)
                ? ushort.Parse(pair[1].Substring(2), NumberStyles.HexNumber)
                : ushort.Parse(pair[1]);
        }

        Dictionary<string, string> storage = new Dictionary<string, string>();
        // A missing file starts with empty storage. Lines without '=' are skipped, and a later
        // line with the same key overwrites an earlier one.
        if (File.Exists(storageFile))
            foreach (string[] pair in File.ReadAllLines(storageFile).Select(l => l.Split('=', 2)).Where(p => p.Length == 2))
                storage[pair[0]] = pair[1];

        // The connection writes PUT queries into this same dictionary, so whatever the processor
        // stores ends up in the file written at the end.
        IDevice connection = new UpsConnection(device, registers, storage);
        Print("ReadLabel", processor.ReadLabel(connection, tag, deviceName));
        Print("ReadValue", processor.ReadValue(connection));
        Print("InitializeLogConfiguration", processor.InitializeLogConfiguration(connection));
        // Asks for at most 100 entries, with download on.
        Print("PollLog", processor.PollLog(connection, 100, true));

        // Rewrites the whole file, creating it if it does not exist.
        File.WriteAllLines(storageFile, storage.Select(entry => entry.Key + "=" + entry.Value));
        return 0;
    }

    static void Print(string call, ResultFromPlugin result)
    {
        // Only string results show a quoted value; a log poll result also lists each of its
        // records below the status line.
        Console.WriteLine(call + ": " + result.Status + (result is ResultFromPluginString text ? " \"" + text.Value + "\"" : ""));
        if (result is ResultFromPluginLogPoll poll)
            foreach (LogRecordEvent record in poll.Records)
                Console.WriteLine("  event " + record.EventId + " state " + record.StateCode + " app " + record.AppCode
                    + " cause " + record.CauseH + " \"" + record.CauseValue + "\" effect " + record.EffectH
                    + " \"" + record.EffectValue + "\" at " + record.Timestamp.Utc.ToString("o"));
    }
}
