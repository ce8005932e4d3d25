// Stand-in for the host framework's XCP platform base class.
using torneTec.PlatformManagement.Automation;

namespace torneTec.PlatformObjects.XCP
{
    /// <summary>Base of the XCP platforms: XCP identity values and the page commands.</summary>
    public abstract class XcpBasePlatform : DeviceExtensionBase
    {
        public IPmXCPSettings XCPSettings
        {
            get { return null; }
        }

        public IPmXCPSlaveIdentifications SlaveIdentification
        {
            get { return null; }
        }

        public IPmXCPSessionStates SessionStates
        {
            get { return null; }
        }

        public IPmXCPResourceProtectionStates ResourceProtectionStates
        {
            get { return null; }
        }

        public IPmXCPResources Resources
        {
            get { return null; }
        }

        public PageConcept PageConcept
        {
            get { return default(PageConcept); }
        }

        public string TransportLayerVersion
        {
            get { return null; }
        }

        public string ProtocolLayerVersion
        {
            get { return null; }
        }

        public string EPK_ECU
        {
            get { return null; }
        }

        public string EPK_Image
        {
            get { return null; }
        }

        public string EPK_A2L
        {
            get { return null; }
        }

        public void ActivateDataPageFreezing()
        {
            Device.Execute(nameof(ActivateDataPageFreezing));
        }

        public void PrepareECUForQuickStart()
        {
            Device.Execute(nameof(PrepareECUForQuickStart));
        }

        public void ClearQuickStartConfiguration()
        {
            Device.Execute(nameof(ClearQuickStartConfiguration));
        }

        public void CopyWorkingPageToReferencePage()
        {
            Device.Execute(nameof(CopyWorkingPageToReferencePage));
        }

        public void CopyReferencePageToWorkingPage()
        {
            Device.Execute(nameof(CopyReferencePageToWorkingPage));
        }
    }
}
