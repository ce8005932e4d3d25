// Stand-in for the host framework's device extension base class: it creates the platform's
// device, passes settings and commands to it and reports its state.
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using DEVICELib;
using torneTec.Common.Automation;
using torneTec.PlatformManagement.Automation;

namespace torneTec.PlatformObjects
{
    /// <summary>
    /// Base of every platform. The device is created on first use from the type whose GUID is
    /// GetDeviceGuid().
    /// </summary>
    public abstract class DeviceExtensionBase : INotifyPropertyChanged
    {
        private IDevice m_Device;

        /// <summary>Raised with the name of each device property the device reports as changed.</summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>The platform's device.</summary>
        [Browsable(false)]
        public IDevice Device
        {
            get
            {
                if (m_Device == null)
                {
                    Guid guid = GetDeviceGuid();
                    Type type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(LoadableTypes)
                        .First(t => typeof(IDevice).IsAssignableFrom(t) && t.IsClass && t.GUID == guid);
                    m_Device = (IDevice)Activator.CreateInstance(type, GetSubModuleNumber(), this);
                }
                return m_Device;
            }
        }

        private static Type[] LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null).ToArray();
            }
        }

        protected abstract Guid GetDeviceGuid();

        protected abstract int GetSubModuleNumber();

        public abstract PlatformType ProvidedPlatformType { get; }

        /// <summary>True while the current thread runs an automation call.</summary>
        protected bool IsAutomated
        {
            get { return AutomationFlag.IsSet; }
        }

        public string Name
        {
            get { return ProvidedPlatformType.ToString(); }
        }

        [Browsable(false)]
        public virtual string DisplayName
        {
            get { return ProvidedPlatformType.ToString(); }
        }

        [Browsable(false)]
        public virtual string TypeInternal
        {
            get { return ProvidedPlatformType.ToString(); }
        }

        [Browsable(false)]
        public virtual string ActiveVariableDescriptionInternal
        {
            get { return null; }
        }

        public PlatformType Type
        {
            get { return ProvidedPlatformType; }
        }

        public string UniqueName
        {
            get { return null; }
        }

        public bool IsAssignable
        {
            get { return false; }
        }

        public string ECUImageFullPath
        {
            get { return null; }
        }

        public Capabilities Capabilities
        {
            get { return default(Capabilities); }
        }

        public PlatformProposedCalibrationState ProposedCalibrationState
        {
            get { return default(PlatformProposedCalibrationState); }
        }

        public PlugState PlugState
        {
            get { return default(PlugState); }
        }

        public IPmMemorySegments MemorySegments
        {
            get { return null; }
        }

        public object VariableDescriptions
        {
            get { return null; }
        }

        public object ActiveVariableDescription
        {
            get { return null; }
        }

        public ConnectionState ConnectionState
        {
            get { return Device.IsConnected ? ConnectionState.Connected : ConnectionState.Disconnected; }
        }

        public MeasurementState MeasurementState
        {
            get { return Device.IsMeasuring ? MeasurementState.Running : MeasurementState.Stopped; }
        }

        public PlatformCalibrationState CalibrationState
        {
            get { return Device.IsCalibrating ? PlatformCalibrationState.Online : PlatformCalibrationState.Offline; }
        }

        public void Connect()
        {
            Device.Connect();
        }

        public void Disconnect()
        {
            Device.Disconnect();
        }

        public bool CanStartMeasurement()
        {
            return Device.IsConnected && !Device.IsMeasuring;
        }

        public bool CanStopMeasurement()
        {
            return Device.IsMeasuring;
        }

        public void StartMeasurement()
        {
            Device.StartMeasurement();
        }

        public void StopMeasurement()
        {
            Device.StopMeasurement();
        }

        public bool CanStartOnlineCalibration()
        {
            return Device.IsConnected && !Device.IsCalibrating;
        }

        public bool CanStopOnlineCalibration()
        {
            return Device.IsCalibrating;
        }

        public void StartOnlineCalibration()
        {
            Device.StartOnlineCalibration();
        }

        public void StopOnlineCalibration()
        {
            Device.StopOnlineCalibration();
        }

        /// <summary>Refuses a settings change while the platform is connected.</summary>
        public void CheckDeviceStateDisconnected()
        {
            if (Device.IsConnected)
            {
                throw new InvalidOperationException("The setting cannot be changed while the platform is connected.");
            }
        }

        /// <summary>False when the device holds no such property.</summary>
        public bool GetDevicePropertyValue(string name, out object value)
        {
            return Device.GetPropertyValue(name, out value);
        }

        public bool SetDevicePropertyValue(string name, object value)
        {
            return Device.SetPropertyValue(name, value);
        }

        /// <summary>Called by the device after one of its properties changed.</summary>
        public virtual int OnSingleDevicePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            return 0;
        }

        /// <summary>Runs the handlers; 0, or the error code of a handler's exception.</summary>
        protected int FireEvent(EventHandler<EventArgs> handler)
        {
            try
            {
                handler?.Invoke(this, EventArgs.Empty);
                return 0;
            }
            catch (Exception e)
            {
                return e.HResult;
            }
        }
    }
}
