// Stand-in for the host framework's general settings of calibration platforms.
using System;
using torneTec.PlatformManagement.Automation;

namespace torneTec.PlatformObjects.Common
{
    /// <summary>General settings every calibration platform has.</summary>
    public class CalibrationPlatformGeneralSettings
    {
        public CalibrationPlatformGeneralSettings(DeviceExtensionBase platform)
        {
        }

        public bool ConfirmAutomaticPageSwitch { get; set; }

        public bool VerifyPageConsistency { get; set; }

        public InitialPageType InitialPage { get; set; }

        public bool CrossRead { get; set; }

        public OnlineCalibrationBehavior StartOnlineCalibrationBehavior { get; set; }

        public OnlineCalibrationBehavior ResumeOnlineCalibrationBehavior { get; set; }

        public AutomaticReconnectBehavior AutomaticReconnectBehavior { get; set; }

        public bool DisplayStatusInformation { get; set; }

        public bool SupportsStartOnlineCalibrationBehavior(OnlineCalibrationBehavior behavior)
        {
            return Enum.IsDefined(typeof(OnlineCalibrationBehavior), behavior);
        }

        public bool SupportsResumeOnlineCalibrationBehavior(OnlineCalibrationBehavior behavior)
        {
            return Enum.IsDefined(typeof(OnlineCalibrationBehavior), behavior);
        }
    }
}
