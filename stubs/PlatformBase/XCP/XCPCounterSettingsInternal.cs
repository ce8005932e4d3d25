// Stand-in for the host framework's XCP counter settings.
namespace torneTec.PlatformObjects.XCP
{
    /// <summary>Counter settings of an XCP platform.</summary>
    public class XCPCounterSettingsInternal
    {
        public XCPCounterSettingsInternal(DeviceExtensionBase platform)
        {
        }

        /// <summary>Whether the packet counters of received messages are checked.</summary>
        public bool PacketCounterValidation { get; set; }
    }
}
