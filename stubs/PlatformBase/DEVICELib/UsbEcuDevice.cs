// Stand-in for the USB ECU device that the host's device library provides. It keeps its
// properties in memory, checks values against the ranges USB allows and reports its state
// changes to the platform through the platform's device-event interfaces.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib;
using torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib.XCP;
using torneTec.PlatformObjects;

namespace DEVICELib
{
    /// <summary>What a platform asks of its device.</summary>
    public interface IDevice
    {
        bool IsConnected { get; }
        bool IsMeasuring { get; }
        bool IsCalibrating { get; }
        bool GetPropertyValue(string name, out object value);
        bool SetPropertyValue(string name, object value);
        void Connect();
        void Disconnect();
        void StartMeasurement();
        void StopMeasurement();
        void StartOnlineCalibration();
        void StopOnlineCalibration();
        void Execute(string command);
    }

    /// <summary>The USB ECU.</summary>
    [Guid("CC35E39F-DA9D-4D33-9FFE-16ABBDD70D80")]
    public class UsbEcuDevice : IDevice, IXcpPlatformBase
    {
        private const int VPDID_INTERFACE_STRING_DESCRIPTOR = 0x0400000B;

        /// <summary>Lowest and highest value USB allows, by verify id.</summary>
        private static readonly Dictionary<int, int[]> s_Ranges = new Dictionary<int, int[]>
        {
            { 0x04000001, new[] { 1, int.MaxValue } },  // message buffer size
            { 0x04000002, new[] { 1, 15 } },            // CMD/STIM endpoint
            { 0x04000003, new[] { 1, 15 } },            // RES/ERR/DAQ endpoint
            { 0x04000004, new[] { 0, 255 } },           // alternate setting
            { 0x04000005, new[] { 0, 255 } },           // interface number
            { 0x04000006, new[] { 0, 255 } },           // configuration number
            { 0x04000007, new[] { 1, int.MaxValue } },  // driver transfer size
            { 0x04000008, new[] { 1, int.MaxValue } },  // number of transport buffers
            { 0x04000009, new[] { 0, 0xFFFF } },        // vendor ID
            { 0x0400000A, new[] { 0, 0xFFFF } },        // product ID
        };

        private readonly Dictionary<string, object> m_Properties = new Dictionary<string, object>();
        private readonly DeviceExtensionBase m_Platform;

        public UsbEcuDevice(int subModuleNumber, DeviceExtensionBase platform)
        {
            SubModuleNumber = subModuleNumber;
            m_Platform = platform;
        }

        public int SubModuleNumber { get; }

        public bool IsConnected { get; private set; }

        public bool IsMeasuring { get; private set; }

        public bool IsCalibrating { get; private set; }

        /// <summary>The last page or quick-start command carried out.</summary>
        public string LastCommand { get; private set; }

        public bool GetPropertyValue(string name, out object value)
        {
            return m_Properties.TryGetValue(name, out value);
        }

        public bool SetPropertyValue(string name, object value)
        {
            m_Properties[name] = value;
            m_Platform.OnSingleDevicePropertyChanged(name);
            return true;
        }

        public void VerifyPropertyValue(int propertyId, object value, ref object correctedValue)
        {
            if (propertyId == VPDID_INTERFACE_STRING_DESCRIPTOR && value is string) return;
            int[] range;
            if (!(value is int) || !s_Ranges.TryGetValue(propertyId, out range))
            {
                throw new ArgumentException("The value does not suit device property " + propertyId + ".");
            }
            int number = (int)value;
            if (number < range[0]) correctedValue = range[0];
            else if (number > range[1]) correctedValue = range[1];
        }

        public void Connect()
        {
            if (IsConnected) return;
            IsConnected = true;
            ((IConnectionDeviceEvents)m_Platform).OnPlatformConnected();
        }

        public void Disconnect()
        {
            if (!IsConnected) return;
            StopMeasurement();
            StopOnlineCalibration();
            IsConnected = false;
            ((IConnectionDeviceEvents)m_Platform).OnPlatformDisconnected();
        }

        public void StartMeasurement()
        {
            IMeasurementDeviceEvents events = (IMeasurementDeviceEvents)m_Platform;
            events.OnPlatformMeasurementStarting();
            if (!IsConnected)
            {
                events.OnPlatformMeasurementStartingFailed();
                return;
            }
            IsMeasuring = true;
            events.OnPlatformMeasurementStarted();
        }

        public void StopMeasurement()
        {
            if (!IsMeasuring) return;
            IsMeasuring = false;
            ((IMeasurementDeviceEvents)m_Platform).OnPlatformMeasurementStopped();
        }

        public void StartOnlineCalibration()
        {
            ICalibrationDeviceEvents events = (ICalibrationDeviceEvents)m_Platform;
            events.OnPlatformOnlineCalibrationStarting();
            if (!IsConnected)
            {
                events.OnPlatformOnlineCalibrationStartingFailed();
                return;
            }
            IsCalibrating = true;
            events.OnPlatformOnlineCalibrationStarted();
        }

        public void StopOnlineCalibration()
        {
            if (!IsCalibrating) return;
            IsCalibrating = false;
            ((ICalibrationDeviceEvents)m_Platform).OnPlatformOnlineCalibrationStopped();
        }

        /// <summary>Carries out a page or quick-start command; the ECU answers only while connected.</summary>
        public void Execute(string command)
        {
            if (!IsConnected) throw new InvalidOperationException("The ECU is not connected.");
            LastCommand = command;
        }
    }
}
