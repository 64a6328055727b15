// Stand-in for the uploader's plug-in framework: the base classes a plug-in derives from, and the
// connection the uploader hands to its tag processors.
namespace MELSALIO.DataAcquisition.Udf.Plugins
{
    /// <summary>
    /// The uploader's connection to one device, handed to each tag processor call.
    /// </summary>
    public interface IDevice
    {
        Device Device { get; }

        ResultToPlugin Send(RequestFromPlugin request);
    }

    /// <summary>
    /// The plug-in's entry point: the uploader asks it for one device object per device id.
    /// </summary>
    public abstract class DeviceFactory
    {
        /// <summary>
        /// The version of this framework.
        /// </summary>
        public const int FrameworkVersion = 2;

        protected abstract int SupportedFrameworkVersion { get; }

        public abstract Device GetNewDeviceObject(int deviceId);

        /// <summary>
        /// True when the plug-in was written for this framework's version.
        /// </summary>
        public bool IsFrameworkVersionSupported
        {
            get { return SupportedFrameworkVersion == FrameworkVersion; }
        }
    }

    public abstract class Device
    {
        protected Device(int deviceId)
        {
            DeviceId = deviceId;
        }

        public int DeviceId { get; }

        public abstract void InitializeBatch();

        protected abstract TagProcessor GetNewTagProcessor(string tag);

        /// <summary>
        /// The uploader's call for a tag's processor; null when the plug-in has none for the tag.
        /// </summary>
        public TagProcessor GetTagProcessor(string tag)
        {
            return GetNewTagProcessor(tag);
        }
    }

    /// <summary>
    /// Handles one tag. Each call the processor does not override answers NotSupported.
    /// </summary>
    public abstract class TagProcessor
    {
        protected TagProcessor(string tag)
        {
            Tag = tag;
        }

        public string Tag { get; }

        public virtual ResultFromPlugin ReadValue(IDevice device)
        {
            return new ResultFromPluginJustStatus(CompletionStatus.NotSupported);
        }

        public virtual ResultFromPlugin ReadLabel(IDevice device, string tag, string deviceName)
        {
            return new ResultFromPluginJustStatus(CompletionStatus.NotSupported);
        }

        public virtual ResultFromPlugin InitializeLogConfiguration(IDevice device)
        {
            return new ResultFromPluginJustStatus(CompletionStatus.NotSupported);
        }

        public virtual ResultFromPlugin PollLog(IDevice device, int maxNumberOfEntries, bool doDownload)
        {
            return new ResultFromPluginJustStatus(CompletionStatus.NotSupported);
        }
    }
}
