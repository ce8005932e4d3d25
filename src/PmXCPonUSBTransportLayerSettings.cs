/*
 * Exposes the USB transport-layer settings of an XCP-on-USB platform as typed properties, both to
 * a property grid through its attributes and to COM automation through an explicit interface. Each
 * public property reads or writes one named device property on the platform object and converts
 * between the stored form (a priority string, an int flag or a plain int) and the typed value.
 * Setters first call the platform's disconnected-state check and raise PropertyChanged only after
 * the platform reports a successful write. The explicit interface members re-issue calls through
 * an STA invoker when it requires that, wrap the direct call in an AutomationFlag, and refuse
 * writes when the app domain's configuration-allowed data says so before delegating to the public
 * properties. The counter settings and logging sub-objects are created once in the constructor and
 * handed out unchanged.
 */
namespace torneTec.PlatformObjects
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using torneTec.Visualization.PropertyGrid;
    using torneTec.PlatformObjects.XCP;
    using torneTec.PlatformObjects.XCP.Resources;
    using torneTec.PlatformObjects.Common.Resources;

    /// <summary>
    /// PmXCPonUSBTransportLayerSettings.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [ComDefaultInterface(typeof(torneTec.PlatformManagement.Automation.IPmXCPonUSBTransportLayerSettings))]
    public class PmXCPonUSBTransportLayerSettings : torneTec.PlatformManagement.Automation.IPmXCPonUSBTransportLayerSettings, INotifyPropertyChanged
    {
        #region Constant Defintions

        /// <summary>
        /// Unit label applied through the Unit attribute on MaximumDriverTransferSize; it is
        /// public, so changing the text affects any code that refers to the constant.
        /// </summary>
        public const string UNIT_BYTE = "byte";

        /// <summary>
        /// Keys passed unchanged to GetDevicePropertyValue and SetDevicePropertyValue; each
        /// settable property below reads and writes exactly one of these keys, so the getter and
        /// setter of a property always address the same device value.
        /// </summary>
        private const string DEV_PROP_USB_MEASUREMENT_THREAD_PRIO = "USBMeaurementThreadPriority";
        private const string DEV_PROP_USB_TIME_STAMPS_INTERPOLATION = "USBTimeStampsInterpolation";
        private const string DEV_PROP_USB_MAX_DRIVER_TRANSFER_SIZE = "USBMaxDriverTransferSize";
        private const string DEV_PROP_USB_MESSAGE_BUFFER_SIZE = "USBMessageBufferSize";
        private const string DEV_PROP_USB_NO_OF_TRANSPORT_BUFFER = "USBNoOfTransportBuffer";

        /// <summary>
        /// Stored text forms of the thread priority; the two TranslatePriority overloads map
        /// exactly these three strings to and from the Normal, AboveNormal and Highest members and
        /// throw for anything else.
        /// </summary>
        private const string XCP_THREADPRIO_NORMAL_STR = "THREAD_PRIORITY_NORMAL";
        private const string XCP_THREADPRIO_ABOVE_STR = "THREAD_PRIORITY_ABOVE_NORMAL";
        private const string XCP_THREADPRIO_HIGH_STR = "THREAD_PRIORITY_HIGHEST";

        #endregion

        #region Member Defintions
        /// <summary>
        /// Platform that holds the device properties; every getter and setter in this class goes
        /// through it, and the constructor also passes it to both sub-objects.
        /// </summary>
        private XcpOnUsbPlatform m_Platform;
        /// <summary>
        /// Created once in the constructor and returned by CounterSettings on every call, so all
        /// callers share this one instance for the lifetime of the settings object.
        /// </summary>
        private PmXCPonUSBCounterSettings m_CounterSettings;
        /// <summary>
        /// Created once in the constructor and returned by both TransportLayerLogging properties,
        /// the public one and the interface one.
        /// </summary>
        private TransportLayerLogging m_TransportLayerLogging;

        /// <summary>
        /// Each explicit interface member asks this invoker whether the call must be re-issued
        /// through it, and uses it to make that call.
        /// </summary>
        private torneTec.Common.Automation.STAInvoker m_STAInvoker = new torneTec.Common.Automation.STAInvoker();
        #endregion

        #region Member Methods
        /// <summary>
        /// Constructs an instance of the PmXCPonUSBTransportLayerSettings class.
        /// </summary>
        /// <param name="platform">Platform object instance.</param>
        public PmXCPonUSBTransportLayerSettings (XcpOnUsbPlatform platform)
        {
            // Initialize members
            m_Platform = platform;
            // Both sub-objects receive the same platform instance this object stores, so all three
            // read and write through one platform.
            m_CounterSettings = new PmXCPonUSBCounterSettings(platform);
            m_TransportLayerLogging = new TransportLayerLogging(platform);
        }

        /// <summary>
        /// Translates XCP thread priority from XCP setup format into XCP object format.
        /// </summary>
        /// <param name="threadPriority">thread priority</param>
        /// <returns>converted thread priority</returns>
        private torneTec.PlatformManagement.Automation.XCPThreadPriority TranslatePriority(string threadPriority)
        {
            // The initial Normal is never returned as is: every case assigns p and the default
            // case throws.
            torneTec.PlatformManagement.Automation.XCPThreadPriority p = torneTec.PlatformManagement.Automation.XCPThreadPriority.Normal;

            // Matching is exact and case-sensitive; for example "THREAD_PRIORITY_HIGHEST" yields
            // Highest, while "thread_priority_highest" or a null string matches no case and
            // reaches default.
            switch (threadPriority)
            {
                case XCP_THREADPRIO_NORMAL_STR:
                    p = torneTec.PlatformManagement.Automation.XCPThreadPriority.Normal;
                    break;
                case XCP_THREADPRIO_ABOVE_STR:
                    p = torneTec.PlatformManagement.Automation.XCPThreadPriority.AboveNormal;
                    break;
                case XCP_THREADPRIO_HIGH_STR:
                    p = torneTec.PlatformManagement.Automation.XCPThreadPriority.Highest;
                    break;
                default:
                    // The exception carries no message and is not caught here, so an unrecognised
                    // stored priority surfaces from the CommunicationThreadPriority getter as this
                    // ArgumentException.
                    throw new ArgumentException();
            }

            return p;
        } 

        /// <summary>
        /// Translates XCP thread priority from XCP object format into XCP setup format.
        /// </summary>
        /// <param name="threadPriority">thread priority</param>
        /// <returns>converted thread priority</returns>
        private string TranslatePriority(torneTec.PlatformManagement.Automation.XCPThreadPriority threadPriority)
        {
            // The empty initial value is never returned: each matching case overwrites p and the
            // default case throws.
            string p = "";

            // Reverse of the string overload; an enum value that is not one of the three handled
            // members, such as an integer cast to the enum, reaches default and throws.
            switch (threadPriority)
            {
                case torneTec.PlatformManagement.Automation.XCPThreadPriority.Normal:
                    p = XCP_THREADPRIO_NORMAL_STR;
                    break;
                case torneTec.PlatformManagement.Automation.XCPThreadPriority.AboveNormal:
                    p = XCP_THREADPRIO_ABOVE_STR;
                    break;
                case torneTec.PlatformManagement.Automation.XCPThreadPriority.Highest:
                    p = XCP_THREADPRIO_HIGH_STR;
                    break;
                default:
                    throw new ArgumentException();
            }
            return p;
        } 
        #endregion

        #region PmXCPonUSBTransportLayerSettings members

        /// <summary>
        /// Gets the communication platform's connection state.
        /// <para>The property value can be any value defined by the enumeration torneTec.PlatformManagement.Automation.ConnectionState. In case an error occurs, the value is DISCONNECTED.</para>
        /// </summary>
        [Browsable(false)]
        public torneTec.PlatformManagement.Automation.ConnectionState ConnectionState
        {
            // This getter does not let exceptions from the platform escape: any failure while
            // reading leaves state at DISCONNECTED, so callers cannot tell a real disconnect from
            // a read error.
            get
            {
                torneTec.PlatformManagement.Automation.ConnectionState state = torneTec.PlatformManagement.Automation.ConnectionState.DISCONNECTED;

                try
                {
                    // Reads the platform's own ConnectionState; the same DISCONNECTED value is
                    // named in the DependencyInvokeBinding attributes of the settable properties
                    // below.
                    state = m_Platform.ConnectionState;
                }
                catch(Exception)    //PRQA S 2051
                {
                }
                return state;
            }
        }

        #region Communication Thread Priority

        /// <summary>
        /// Gets and sets the scheduling priority of the communication platform's measurement thread working. 
        /// <para>The property value can be any value defined by the enumeration torneTec.PlatformManagement.Automation.XCPThreadPriority.</para>
        /// </summary>
        [LocalizableDisplayName("IDS_DISPLAY_NAME_COMMUNICATION_THREAD_PRIORITY", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnUsbDeviceExtension")]
        [SortOrder(-3)]
        [DependencyInvokeBinding("ConnectionState", torneTec.PlatformManagement.Automation.ConnectionState.DISCONNECTED)]
        [LocalizableDescription("IDS_DESCRIPTION_COMMUNICATION_THREAD_PRIORITY", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnUsbDeviceExtension")]
        [torneTec.Visualization.HelpID(50401288)]
        public torneTec.PlatformManagement.Automation.XCPThreadPriority CommunicationThreadPriority
        {
            // Reads the stored priority string, reports a failed read as a COMException with the
            // localized read-error text, and translates the string; a stored value of a type other
            // than string fails at the cast with InvalidCastException.
            get
            {
                object o = null;
                if (m_Platform.GetDevicePropertyValue(DEV_PROP_USB_MEASUREMENT_THREAD_PRIO, out o) == false)
                {
                    throw new System.Runtime.InteropServices.COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }
                return TranslatePriority((string)o);
            }
            set
            {
                // Runs before validation and before the write, so the platform's state check
                // happens first on every set, even for a value that would later be rejected.
                m_Platform.CheckDeviceStateDisconnected();
       
                // check thread priority 
                if(Enum.IsDefined(typeof(torneTec.PlatformManagement.Automation.XCPThreadPriority), value) == false)
                {
                    throw new ArgumentException();
                }

                object o = TranslatePriority(value);
                // A write the platform reports as failed becomes a COMException with the localized
                // write-error text, and in that case no event is raised.
                if (m_Platform.SetDevicePropertyValue(DEV_PROP_USB_MEASUREMENT_THREAD_PRIO, o) == false)
                {
                    throw new System.Runtime.InteropServices.COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
                }

                // The event is raised only after the platform reports a successful write, and the
                // name passed matches the public property so bound views refresh the right row.
                if (m_PropertyChanged != null)
                {
                    m_PropertyChanged(this, new PropertyChangedEventArgs("CommunicationThreadPriority"));
                }
            }
        }
                                    
        #endregion

        #region Interpolation Timestamp Values

        /// <summary>
        /// Gets and sets whether the communication platform should interpolate timestamp values derived from the USB device.
        /// <para>If the property value is true, the arrival time of calibration data messages from the USB device is used to interpolate the timestamp values.</para>
        /// </summary>
        [DependencyInvokeBinding("ConnectionState", torneTec.PlatformManagement.Automation.ConnectionState.DISCONNECTED)]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_INTERPOLATE_TIMESTAMP_VALUES", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnUsbDeviceExtension")]
        [LocalizableDescription("IDS_DESCRIPTION_INTERPOLATE_TIMESTAMP_VALUES", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnUsbDeviceExtension")]
        [SortOrder(-5)]
        [torneTec.Visualization.HelpID(50401289)]
        public bool InterpolateTimeStampValues
        {
            get
            {
                // Filled by the platform; it must hold a boxed int, since the cast below fails
                // with InvalidCastException for any other type.
                object value;

                if (m_Platform.GetDevicePropertyValue(DEV_PROP_USB_TIME_STAMPS_INTERPOLATION, out value) == false)
                {
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }
                else
                {
                    // Any nonzero stored value reads as true; for example 2 gives true and 0 gives
                    // false.
                    return ((int)value == 0) ? false : true;
                }
            }
            set
            {
                m_Platform.CheckDeviceStateDisconnected();

                // The flag is written back as a boxed int, 1 for true and 0 for false, matching
                // the int cast in the getter.
                object val = ((value == false) ? 0 : 1);
                if (m_Platform.SetDevicePropertyValue(DEV_PROP_USB_TIME_STAMPS_INTERPOLATION, val) == false)
                {
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
                }

                if (m_PropertyChanged != null)
                {
                    m_PropertyChanged(this, new PropertyChangedEventArgs("InterpolateTimeStampValues"));
                }
            }
        }
        #endregion
       
        #region Maximum Driver Transfer Size

        /// <summary>
        /// Gets and sets the maximum size, in bytes, of the USB packets passed from the system driver to the application.
        /// </summary>
        [LocalizableDisplayName("IDS_DISPLAY_NAME_MAX_DRIVER_TRANSFER_SIZE", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnUsbDeviceExtension")]
        [SortOrder(0)]
        [DisplayFormat(DisplayFormat.HexaDecimal)]
        [Unit(UNIT_BYTE)]
        [DependencyInvokeBinding("ConnectionState", torneTec.PlatformManagement.Automation.ConnectionState.DISCONNECTED)]
        [torneTec.Visualization.HelpID(50401290)]
        [LocalizableDescription("IDS_DESCRIPTION_MAX_DRIVER_TRANSFER_SIZE", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnUsbDeviceExtension")]
        public int MaximumDriverTransferSize
        {
            get
            {
                // Filled by the platform on a successful read; the cast below requires a boxed
                // int.
                object val = null;

                if (m_Platform.GetDevicePropertyValue(DEV_PROP_USB_MAX_DRIVER_TRANSFER_SIZE, out val) == false)
                {
                    throw new System.Runtime.InteropServices.COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }
                return (int)val;
            }
            set
            {
                m_Platform.CheckDeviceStateDisconnected();

                // The platform checks the requested value against the numeric identifier passed
                // here and returns the value to store, or null; the value written is valueOut, not
                // value, so whatever the platform returns is what the device receives.
                object valueOut = m_Platform.VerifyDevicePropertyValue(67108871, value);
                // On null nothing is written, no exception is thrown and no event is raised, so
                // the setter returns with the device value unchanged.
                if (valueOut != null)
                {
                    if (m_Platform.SetDevicePropertyValue(DEV_PROP_USB_MAX_DRIVER_TRANSFER_SIZE, valueOut) == false)
                    {
                        throw new System.Runtime.InteropServices.COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
                    }
                    if (m_PropertyChanged != null)
                    {
                        m_PropertyChanged(this, new PropertyChangedEventArgs("MaximumDriverTransferSize"));
                    }
                }
            }
        }
        #endregion

        #region Message Buffer Size

        /// <summary>
        /// Gets and sets the size, in bytes, of the communication platform's internal buffer. 
        /// <para>The internal buffer is used to store received calibration data messages until they are processed.</para>
        /// Use this property only if the measurement runs without errors.
        /// </summary>
        [torneTec.Visualization.HelpID(50401291)]
        [LocalizableDescription("IDS_DESCRIPTION_MESSAGE_BUFFER_SIZE", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnUsbDeviceExtension")]
        [DependencyInvokeBinding("ConnectionState", torneTec.PlatformManagement.Automation.ConnectionState.DISCONNECTED)]
        [SortOrder(-1)]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_MESSAGE_BUFFER_SIZE", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnUsbDeviceExtension")]
        public int MessageBufferSize
        {
            get
            {
                object o = null;
                // Same read pattern as the other getters: a failed read throws COMException,
                // otherwise the stored object must be a boxed int.
                if (m_Platform.GetDevicePropertyValue(DEV_PROP_USB_MESSAGE_BUFFER_SIZE, out o) == false)
                {
                    throw new System.Runtime.InteropServices.COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }

                return (int)o;
            }
            set
            {
                m_Platform.CheckDeviceStateDisconnected();

                // Same verify-then-write sequence as MaximumDriverTransferSize, with its own
                // numeric identifier; a null result skips the write and the event.
                object valueOut = m_Platform.VerifyDevicePropertyValue(67108865, value);
                if (valueOut != null)
                {
                    if (m_Platform.SetDevicePropertyValue(DEV_PROP_USB_MESSAGE_BUFFER_SIZE, valueOut) == false)
                    {
                        throw new System.Runtime.InteropServices.COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
                    }
                    if (m_PropertyChanged != null)
                    {
                        m_PropertyChanged(this, new PropertyChangedEventArgs("MessageBufferSize"));
                    }
                }
            }
        }
        #endregion

        #region Number of Transport Buffers

        /// <summary>
        /// Gets and sets the number of XCP on USB transport buffers used internally by the communication platform. 
        /// Use this property only if the measurement runs without errors.
        /// </summary>
        [LocalizableDescription("IDS_DESCRIPTION_NUMBER_OF_TRANSPORT_BUFFERS", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnUsbDeviceExtension")]
        [torneTec.Visualization.HelpID(50401292)]
        [DependencyInvokeBinding("ConnectionState", torneTec.PlatformManagement.Automation.ConnectionState.DISCONNECTED)]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_NUMBER_OF_TRANSPORT_BUFFERS", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnUsbDeviceExtension")]
        [SortOrder(-2)]
        public int NumberOfTransportBuffers
        {
            get
            {
                object o = null;
                // A failed read throws COMException; a successful one returns the stored value,
                // which must be a boxed int.
                if (m_Platform.GetDevicePropertyValue(DEV_PROP_USB_NO_OF_TRANSPORT_BUFFER, out o) == false)
                {
                    throw new System.Runtime.InteropServices.COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }

                return (int)o;
            }
            set
            {
                m_Platform.CheckDeviceStateDisconnected();

                // Same verify-then-write sequence with its own numeric identifier; only a non-null
                // result is written and announced through PropertyChanged.
                object valueOut = m_Platform.VerifyDevicePropertyValue(67108872, value);
                if (valueOut != null)
                {
                    if (m_Platform.SetDevicePropertyValue(DEV_PROP_USB_NO_OF_TRANSPORT_BUFFER, valueOut) == false)
                    {
                        throw new System.Runtime.InteropServices.COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
                    }
                    if (m_PropertyChanged != null)
                    {
                        m_PropertyChanged(this, new PropertyChangedEventArgs("NumberOfTransportBuffers"));
                    }
                }
            }
        }       
        #endregion
        
        #region Counter Settings

        /// <summary>
        /// Gets the PmXCPonUSBCounterSettings object.
        /// </summary>
        [torneTec.Visualization.HelpID(50401293)]
        [LocalizableDescription("IDS_DESCRIPTION_COUNTER_SETTINGS", "torneTec.PlatformObjects.XCP.Resources.XcpResources", "torneTec.PlatformBase")]
        [SortOrder(-4)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_COUNTER_SETTINGS", "torneTec.PlatformObjects.XCP.Resources.XcpResources", "torneTec.PlatformBase")]
        public PmXCPonUSBCounterSettings CounterSettings
        {
            // Returns the instance created in the constructor; there is no setter, so the
            // reference never changes.
            get { return m_CounterSettings; }
        }
        #endregion

        #region TransportLayerLogging
        /// <summary>
        /// Gets the TransportLayerLogging object.
        /// </summary>
        [LocalizableDescription("IDS_DESCRIPTION_TL_LOGGING", "torneTec.PlatformObjects.XCP.Resources.XcpResources", "torneTec.PlatformBase")]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_TL_LOGGING", "torneTec.PlatformObjects.XCP.Resources.XcpResources", "torneTec.PlatformBase")]
        [torneTec.Visualization.HelpID(50401294)]
        [SortOrder(-6)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public TransportLayerLogging TransportLayerLogging
        {
            // Returns the logging instance created in the constructor; the interface property
            // below returns this same object.
            get { return m_TransportLayerLogging; }
        }
        #endregion

        #endregion

        #region PmXCPonUSBTransportLayerSettings Members

        /// <summary>
        /// Automation entry point for MaximumDriverTransferSize; like the other interface members
        /// it adds thread marshalling, the automation flag and, for writes, the configuration
        /// check, then delegates to the public property.
        /// </summary>
        int torneTec.PlatformManagement.Automation.IPmXCPonUSBTransportLayerSettings.MaximumDriverTransferSize
        {
            get
            {
                // When the invoker requires it, the lambda re-enters this same interface getter
                // through the invoker and its result is returned; otherwise the getter continues
                // directly on the current thread.
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call(new torneTec.Common.Automation.STAInvoker.STACallWrapper<int>(() => ((torneTec.PlatformManagement.Automation.IPmXCPonUSBTransportLayerSettings)this).MaximumDriverTransferSize));
                }
                // The flag object is disposed when the using block ends, whether the public getter
                // returns or throws.
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    return MaximumDriverTransferSize;
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The setter is re-issued through the invoker with the value, and the return
                    // below keeps this thread from also running the direct path and writing twice.
                    m_STAInvoker.Call(new torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<int>(v => ((torneTec.PlatformManagement.Automation.IPmXCPonUSBTransportLayerSettings)this).MaximumDriverTransferSize = v), value);
                    return;
                }
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    string errorMessage;
                    // Reads optional app-domain data; when nothing is stored under this name, or
                    // the data is not an object array, automationData is null and the write
                    // proceeds.
                    object[] automationData = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
                    // The write is refused only for a two-element array whose first element is the
                    // bool false and whose second is a string; for example {false, "locked"}
                    // throws with "locked", while {true, "locked"}, {false, 5} or a three-element
                    // array lets the write through.
                    if ((null != automationData) && (automationData.Length == 2) && ((automationData[0] is bool) && (!((bool)automationData[0]))) && ((errorMessage = automationData[1] as string) != null))
                    {
                        throw new InvalidOperationException(errorMessage);
                    }
                    // Delegates to the public setter, so the disconnected check, platform
                    // verification, write and PropertyChanged all apply to automation writes too.
                    MaximumDriverTransferSize = value;
                }
            }
        }
        /// <summary>
        /// Same wrapper pattern for MessageBufferSize: marshal if needed, wrap in the automation
        /// flag, then read or write the public property.
        /// </summary>
        int torneTec.PlatformManagement.Automation.IPmXCPonUSBTransportLayerSettings.MessageBufferSize
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call(new torneTec.Common.Automation.STAInvoker.STACallWrapper<int>(() => ((torneTec.PlatformManagement.Automation.IPmXCPonUSBTransportLayerSettings)this).MessageBufferSize));
                }
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    return MessageBufferSize;
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // Re-issued through the invoker; returning afterwards prevents a second,
                    // direct write on this thread.
                    m_STAInvoker.Call(new torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<int>(v => ((torneTec.PlatformManagement.Automation.IPmXCPonUSBTransportLayerSettings)this).MessageBufferSize = v), value);
                    return;
                }
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    string errorMessage;
                    // Same configuration check as the other interface setters; only {false,
                    // message} blocks the write, with message as the exception text.
                    object[] automationData = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
                    if ((null != automationData) && (automationData.Length == 2) && ((automationData[0] is bool) && (!((bool)automationData[0]))) && ((errorMessage = automationData[1] as string) != null))
                    {
                        throw new InvalidOperationException(errorMessage);
                    }
                    // The public setter then applies the disconnected check and platform
                    // verification before writing.
                    MessageBufferSize = value;
                }
            }
        }
        /// <summary>
        /// Same wrapper pattern for NumberOfTransportBuffers.
        /// </summary>
        int torneTec.PlatformManagement.Automation.IPmXCPonUSBTransportLayerSettings.NumberOfTransportBuffers
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call(new torneTec.Common.Automation.STAInvoker.STACallWrapper<int>(() => ((torneTec.PlatformManagement.Automation.IPmXCPonUSBTransportLayerSettings)this).NumberOfTransportBuffers));
                }
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    return NumberOfTransportBuffers;
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // Re-issued through the invoker; the return keeps this thread from running the
                    // direct write as well.
                    m_STAInvoker.Call(new torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<int>(v => ((torneTec.PlatformManagement.Automation.IPmXCPonUSBTransportLayerSettings)this).NumberOfTransportBuffers = v), value);
                    return;
                }
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    string errorMessage;
                    object[] automationData = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
                    // A refusal here throws before the public setter runs, so the platform's
                    // disconnected check is not reached for a blocked write.
                    if ((null != automationData) && (automationData.Length == 2) && ((automationData[0] is bool) && (!((bool)automationData[0]))) && ((errorMessage = automationData[1] as string) != null))
                    {
                        throw new InvalidOperationException(errorMessage);
                    }
                    // Delegates to the public setter, which may skip the write if platform
                    // verification returns null.
                    NumberOfTransportBuffers = value;
                }
            }
        }
        /// <summary>
        /// Gets and sets the priority of the communication platform's measurement thread.
        /// <para>The property value can be any value defined by the enumeration 'XCPThreadPriority'.</para>
        /// </summary>
        torneTec.PlatformManagement.Automation.XCPThreadPriority torneTec.PlatformManagement.Automation.IPmXCPonUSBTransportLayerSettings.CommunicationThreadPriority
        {
            // Reads through the invoker when required; otherwise the public getter translates the
            // stored string, and an unrecognised string surfaces here as ArgumentException.
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call(new torneTec.Common.Automation.STAInvoker.STACallWrapper<torneTec.PlatformManagement.Automation.XCPThreadPriority>(() => ((torneTec.PlatformManagement.Automation.IPmXCPonUSBTransportLayerSettings)this).CommunicationThreadPriority));
                }
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    return CommunicationThreadPriority;
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // Re-issued through the invoker with the enum value; the return prevents a
                    // second write on this thread.
                    m_STAInvoker.Call(new torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<torneTec.PlatformManagement.Automation.XCPThreadPriority>(v => ((torneTec.PlatformManagement.Automation.IPmXCPonUSBTransportLayerSettings)this).CommunicationThreadPriority = v), value);
                    return;
                }
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    string errorMessage;
                    object[] automationData = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
                    // Checked before the public setter, so a blocked write throws
                    // InvalidOperationException even for an enum value the setter would reject.
                    if ((null != automationData) && (automationData.Length == 2) && ((automationData[0] is bool) && (!((bool)automationData[0]))) && ((errorMessage = automationData[1] as string) != null))
                    {
                        throw new InvalidOperationException(errorMessage);
                    }
                    // The public setter validates the enum value with Enum.IsDefined before
                    // translating and writing it.
                    CommunicationThreadPriority = value;
                }
            }
        }
        /// <summary>
        /// The object for managing the counter settings.
        /// </summary>
        torneTec.PlatformManagement.Automation.IPmXCPonUSBCounterSettings torneTec.PlatformManagement.Automation.IPmXCPonUSBTransportLayerSettings.CounterSettings
        {
            // Read-only member, so there is no configuration check; the marshalled and direct
            // paths both return the shared counter settings instance.
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The result is typed as the counter settings interface, so the shared
                    // instance is handed out through that interface.
                    return m_STAInvoker.Call(new torneTec.Common.Automation.STAInvoker.STACallWrapper<torneTec.PlatformManagement.Automation.IPmXCPonUSBCounterSettings>(() => ((torneTec.PlatformManagement.Automation.IPmXCPonUSBTransportLayerSettings)this).CounterSettings));
                }
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    return CounterSettings;
                }
            }
        }
        /// <summary>
        /// Gets and sets whether the communication platform should interpolate timestamp values derived from the USB device.
        /// <para>If the property value is 'true', the arrival time of calibration data messages from the USB device is used to interpolate the timestamp values.</para>
        /// </summary>
        bool torneTec.PlatformManagement.Automation.IPmXCPonUSBTransportLayerSettings.InterpolateTimeStampValues
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // Re-enters this interface getter through the invoker when required; otherwise
                    // the public getter converts the stored int to bool.
                    return m_STAInvoker.Call(new torneTec.Common.Automation.STAInvoker.STACallWrapper<bool>(() => ((torneTec.PlatformManagement.Automation.IPmXCPonUSBTransportLayerSettings)this).InterpolateTimeStampValues));
                }
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    return InterpolateTimeStampValues;
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // Re-issued through the invoker; the return below stops a duplicate write on
                    // this thread.
                    m_STAInvoker.Call(new torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<bool>(v => ((torneTec.PlatformManagement.Automation.IPmXCPonUSBTransportLayerSettings)this).InterpolateTimeStampValues = v), value);
                    return;
                }
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    string errorMessage;
                    object[] automationData = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
                    // Same configuration check; a blocked write throws before the public setter
                    // and its disconnected check run.
                    if ((null != automationData) && (automationData.Length == 2) && ((automationData[0] is bool) && (!((bool)automationData[0]))) && ((errorMessage = automationData[1] as string) != null))
                    {
                        throw new InvalidOperationException(errorMessage);
                    }
                    // The public setter stores 1 or 0 and raises PropertyChanged after a
                    // successful write.
                    InterpolateTimeStampValues = value;
                }
            }
        }
        /// <summary>
        /// Gets the TransportLayerLogging object.
        /// </summary>
        torneTec.PlatformManagement.Automation.IPmCalibrationPlatformTransportLayerLogging torneTec.PlatformManagement.Automation.IPmXCPonUSBTransportLayerSettings.TransportLayerLogging
        {
            // Read-only member returning the same logging instance as the public property, typed
            // as the logging interface.
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // No configuration check applies because nothing is written; only the thread
                    // marshalling and automation flag wrap the call.
                    return m_STAInvoker.Call(new torneTec.Common.Automation.STAInvoker.STACallWrapper<torneTec.PlatformManagement.Automation.IPmCalibrationPlatformTransportLayerLogging>(() => ((torneTec.PlatformManagement.Automation.IPmXCPonUSBTransportLayerSettings)this).TransportLayerLogging));
                }
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    return TransportLayerLogging;
                }
            }
        }

        #endregion

        #region PropertyChanged Event Notifier

        /// <summary>
        /// Backing delegate list for PropertyChanged; null while nobody is subscribed, which is why
        /// every setter checks it before raising.
        /// </summary>
        PropertyChangedEventHandler m_PropertyChanged;

        /// <summary>
        /// Custom accessors replace the compiler-generated ones so subscription can update
        /// m_PropertyChanged without a lock.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // Subscribing and unsubscribing use a lock-free compare-and-swap loop on
                // m_PropertyChanged, so the setters can read it without taking a lock.
                System.ComponentModel.PropertyChangedEventHandler expected;
                // Read once before the loop; later passes take the newer list from
                // CompareExchange's return value rather than rereading the field.
                System.ComponentModel.PropertyChangedEventHandler current = m_PropertyChanged;
                do
                {
                    expected = current;
                    System.ComponentModel.PropertyChangedEventHandler updated = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Combine(expected, value);
                    // CompareExchange stores updated only if m_PropertyChanged still holds
                    // expected, the list this pass started from, and it always returns what
                    // m_PropertyChanged held. If another add or remove changed m_PropertyChanged in
                    // the meantime, current differs from expected and the loop rebuilds from that
                    // newer list. Without the loop, a subscription racing with another add or
                    // remove could be lost.
                    current = System.Threading.Interlocked.CompareExchange(ref m_PropertyChanged, updated, expected);
                }
                while (current != expected);
            }
            remove
            {
                System.ComponentModel.PropertyChangedEventHandler expected;
                System.ComponentModel.PropertyChangedEventHandler current = m_PropertyChanged;
                do
                {
                    expected = current;
                    // Delegate.Remove returns expected unchanged when value is not subscribed, so
                    // the swap stores the same list and the loop ends after one pass. Removing the
                    // last handler leaves m_PropertyChanged null, and the setters check for that
                    // before raising.
                    System.ComponentModel.PropertyChangedEventHandler updated = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Remove(expected, value);
                    // Same swap-and-retry step as in add: updated is stored only if
                    // m_PropertyChanged still holds expected, otherwise the loop repeats with the
                    // list CompareExchange returned.
                    current = System.Threading.Interlocked.CompareExchange(ref m_PropertyChanged, updated, expected);
                }
                while (current != expected);
            }
        }

        #endregion
    }
}
