// Stand-in for the host framework's platform and device interface definitions.
using System;

namespace torneTec.InterfaceDefinitions.PlatformManagement
{
    /// <summary>Connection events a platform raises to the host.</summary>
    public interface IConnectionEvents
    {
        event EventHandler<EventArgs> PlatformConnected;
        event EventHandler<EventArgs> PlatformDisconnected;
        event EventHandler<EventArgs> PlatformPlugged;
        event EventHandler<EventArgs> PlatformUnplugged;
    }

    /// <summary>Online calibration events a platform raises to the host.</summary>
    public interface ICalibrationEvents
    {
        event EventHandler<EventArgs> PlatformOnlineCalibrationStarted;
        event EventHandler<EventArgs> PlatformOnlineCalibrationStarting;
        event EventHandler<EventArgs> PlatformOnlineCalibrationStartingFailed;
        event EventHandler<EventArgs> PlatformOnlineCalibrationStopped;
    }

    /// <summary>Measurement events a platform raises to the host.</summary>
    public interface IMeasurementEvents
    {
        event EventHandler<EventArgs> PlatformMeasurementDataLost;
        event EventHandler<EventArgs> PlatformMeasurementStarted;
        event EventHandler<EventArgs> PlatformMeasurementStarting;
        event EventHandler<EventArgs> PlatformMeasurementStartingFailed;
        event EventHandler<EventArgs> PlatformMeasurementStopped;
    }

    public interface IPlatformMeasurement { }

    public interface IPlatformCalibration { }
}

namespace torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib
{
    /// <summary>Connection callbacks a device makes on its platform.</summary>
    public interface IConnectionDeviceEvents
    {
        int OnPlatformConnected();
        int OnPlatformDisconnected();
        int OnPlatformPlugged();
        int OnPlatformUnplugged();
    }

    /// <summary>Online calibration callbacks a device makes on its platform.</summary>
    public interface ICalibrationDeviceEvents
    {
        int OnPlatformOnlineCalibrationStarted();
        int OnPlatformOnlineCalibrationStarting();
        int OnPlatformOnlineCalibrationStartingFailed();
        int OnPlatformOnlineCalibrationStopped();
    }

    /// <summary>Measurement callbacks a device makes on its platform.</summary>
    public interface IMeasurementDeviceEvents
    {
        int OnPlatformMeasurementDataLost();
        int OnPlatformMeasurementStarted();
        int OnPlatformMeasurementStarting();
        int OnPlatformMeasurementStartingFailed();
        int OnPlatformMeasurementStopped();
    }
}

namespace torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib.XCP
{
    /// <summary>Value verification an XCP device offers its platform.</summary>
    public interface IXcpPlatformBase
    {
        /// <summary>Leaves correctedValue null when the value is accepted, else sets the value to use.</summary>
        void VerifyPropertyValue(int propertyId, object value, ref object correctedValue);
    }
}
