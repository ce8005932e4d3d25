// Stand-in for the host framework's automation interfaces and enums
// (torneTec.PlatformManagement.Automation). Each interface declares the members the extension
// implements explicitly; the interfaces nothing implements stay empty.
namespace torneTec.PlatformManagement.Automation
{
    /// <summary>Automation interface of the XCP on USB platform.</summary>
    public interface IPmXCPonUSBPlatform
    {
        IPmXCPonUSBDeviceSelection ECUSelection { get; }
        IPmXCPonUSBSettings XCPonUSBSettings { get; }
        IPmXCPSettings XCPSettings { get; }
        IPmXCPonUSBTransportLayerSettings XCPonUSBTransportLayerSettings { get; }
        IPmXCPonUSBGeneralSettings GeneralSettings { get; }
        string ECUImageFullPath { get; }
        string Name { get; }
        string DisplayName { get; }
        string UniqueName { get; }
        bool IsAssignable { get; }
        ConnectionState ConnectionState { get; }
        Capabilities Capabilities { get; }
        PlatformType Type { get; }
        PlatformCalibrationState CalibrationState { get; }
        PlatformProposedCalibrationState ProposedCalibrationState { get; }
        PlugState PlugState { get; }
        MeasurementState MeasurementState { get; }
        IPmMemorySegments MemorySegments { get; }
        object VariableDescriptions { get; }
        object ActiveVariableDescription { get; }
        string EPK_ECU { get; }
        PageConcept PageConcept { get; }
        IPmXCPSlaveIdentifications SlaveIdentification { get; }
        string TransportLayerVersion { get; }
        string ProtocolLayerVersion { get; }
        IPmXCPSessionStates SessionStates { get; }
        IPmXCPResourceProtectionStates ResourceProtectionStates { get; }
        IPmXCPResources Resources { get; }
        string EPK_Image { get; }
        string EPK_A2L { get; }
        void ActivateDataPageFreezing();
        void PrepareECUForQuickStart();
        void ClearQuickStartConfiguration();
        void CopyWorkingPageToReferencePage();
        void CopyReferencePageToWorkingPage();
        bool CanStartMeasurement();
        bool CanStopMeasurement();
        void StartMeasurement();
        void StopMeasurement();
        void Connect();
        void Disconnect();
        bool CanStartOnlineCalibration();
        bool CanStopOnlineCalibration();
        void StartOnlineCalibration();
        void StopOnlineCalibration();
    }

    /// <summary>Automation interface of the USB ECU selection.</summary>
    public interface IPmXCPonUSBDeviceSelection
    {
        int VendorIdentifier { get; set; }
        int ProductIdentifier { get; set; }
        string InterfaceStringDescriptor { get; set; }
    }

    /// <summary>Automation interface of the USB settings.</summary>
    public interface IPmXCPonUSBSettings
    {
        int CMD_STIMEndpointNumber { get; set; }
        int RES_ERR_DAQEndpointNumber { get; set; }
        int AlternateSettingNumber { get; set; }
        int InterfaceNumber { get; set; }
        int ConfigurationNumber { get; set; }
    }

    /// <summary>Automation interface of the transport layer settings.</summary>
    public interface IPmXCPonUSBTransportLayerSettings
    {
        int MaximumDriverTransferSize { get; set; }
        int MessageBufferSize { get; set; }
        int NumberOfTransportBuffers { get; set; }
        XCPThreadPriority CommunicationThreadPriority { get; set; }
        IPmXCPonUSBCounterSettings CounterSettings { get; }
        bool InterpolateTimeStampValues { get; set; }
        IPmCalibrationPlatformTransportLayerLogging TransportLayerLogging { get; }
    }

    /// <summary>Automation interface of the counter settings.</summary>
    public interface IPmXCPonUSBCounterSettings
    {
        bool PacketCounterValidation { get; set; }
    }

    /// <summary>Automation interface of the general settings.</summary>
    public interface IPmXCPonUSBGeneralSettings
    {
        bool ConfirmAutomaticPageSwitch { get; set; }
        bool VerifyPageConsistency { get; set; }
        InitialPageType InitialPage { get; set; }
        bool CrossRead { get; set; }
        OnlineCalibrationBehavior StartOnlineCalibrationBehavior { get; set; }
        OnlineCalibrationBehavior ResumeOnlineCalibrationBehavior { get; set; }
        AutomaticReconnectBehavior AutomaticReconnectBehavior { get; set; }
        bool DisplayStatusInformation { get; set; }
        bool SupportsStartOnlineCalibrationBehavior(OnlineCalibrationBehavior behavior);
        bool SupportsResumeOnlineCalibrationBehavior(OnlineCalibrationBehavior behavior);
    }

    public interface IPmXCPSettings { }
    public interface IPmMemorySegments { }
    public interface IPmXCPSlaveIdentifications { }
    public interface IPmXCPSessionStates { }
    public interface IPmXCPResourceProtectionStates { }
    public interface IPmXCPResources { }
    public interface IPmCalibrationPlatformTransportLayerLogging { }

    /// <summary>Connection state of a platform; DISCONNECTED is the second spelling of Disconnected.</summary>
    public enum ConnectionState { Uninit, Disconnected, Connected, DISCONNECTED = Disconnected }

    public enum PlatformType { Unknown, XcpOnUsb }

    public enum MeasurementState { Stopped, Running }

    public enum PlatformCalibrationState { Offline, Online }

    public enum PlatformProposedCalibrationState { None }

    public enum PlugState { Unknown }

    public enum PageConcept { None }

    [System.Flags]
    public enum Capabilities { None = 0 }

    public enum XCPThreadPriority { Normal, AboveNormal, Highest }

    public enum InitialPageType { WorkingPage, ReferencePage }

    public enum OnlineCalibrationBehavior { Ask, KeepEcuData, DownloadData }

    public enum AutomaticReconnectBehavior { Never, Always }
}
