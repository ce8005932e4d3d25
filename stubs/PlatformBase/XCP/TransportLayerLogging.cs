// Stand-in for the host framework's transport layer logging settings.
using System.ComponentModel;
using torneTec.PlatformManagement.Automation;

namespace torneTec.PlatformObjects.XCP
{
    /// <summary>Logging settings of an XCP transport layer.</summary>
    public class TransportLayerLogging : IPmCalibrationPlatformTransportLayerLogging, INotifyPropertyChanged
    {
        public TransportLayerLogging(DeviceExtensionBase platform)
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Tells the property grid that a logging setting of the device changed.</summary>
        public void OnSingleDevicePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
