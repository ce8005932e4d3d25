/*
 * Exposes an XCP-on-USB platform object to COM automation and to a property grid, on top of
 * XcpBasePlatform. Each explicit IPmXCPonUSBPlatform member first checks
 * m_STAInvoker.InvokeRequired. If it is set, the member wraps itself in a delegate and hands it to
 * m_STAInvoker.Call. Otherwise it reads or runs the class's own or inherited member of the same
 * name inside an AutomationFlag(true) scope. Four settings objects are built once in the
 * constructor with a back-reference to this instance, and both the interface getters and the
 * public grid properties return them. Two helpers check values against the attached device, with
 * error handling that depends on base.IsAutomated, and thirteen events are raised through
 * base.FireEvent by matching On* methods.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.PlatformManagement.Automation;
using torneTec.Visualization.PropertyGrid;

namespace torneTec.PlatformObjects
{
    /// <summary>
    /// AutoDispatch gives COM clients a late-bound IDispatch class interface, and
    /// ComDefaultInterface makes IPmXCPonUSBPlatform the interface they get by default. That is why
    /// every explicit member below carries the thread-dispatch logic: those members are the entry
    /// points automation clients reach.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [ComDefaultInterface(typeof(IPmXCPonUSBPlatform))]
    [ComVisible(true)]
    public class XcpOnUsbPlatform : torneTec.PlatformObjects.XCP.XcpBasePlatform, global::torneTec.PlatformManagement.Automation.IPmXCPonUSBPlatform,
        global::torneTec.InterfaceDefinitions.PlatformManagement.IPlatformMeasurement,
        global::torneTec.InterfaceDefinitions.PlatformManagement.IPlatformCalibration,
        global::torneTec.InterfaceDefinitions.PlatformManagement.IConnectionEvents,
        global::torneTec.InterfaceDefinitions.PlatformManagement.ICalibrationEvents,
        global::torneTec.InterfaceDefinitions.PlatformManagement.IMeasurementEvents,
        global::torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib.IConnectionDeviceEvents,
        global::torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib.ICalibrationDeviceEvents,
        global::torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib.IMeasurementDeviceEvents
    {
        /// <summary>
        /// Public const values are copied into calling assemblies at compile time. The
        /// LocalizableCategoryAttribute arguments on the public properties repeat these two strings
        /// as literals, so changing a constant alone leaves those attributes as they are.
        /// </summary>
        public const string RESOURCES_NAMESPACE = "torneTec.PlatformObjects.Properties.Resources";
        public const string RESOURCES_ASSEMBLY = "torneTec.Platform.XcpOnUsbDeviceExtension";

        #region Internal Members

        /// <summary>
        /// Each settings object is created once in the constructor and never reassigned in this
        /// class. The public property and the matching interface getter return the same instance.
        /// </summary>
        private PmXCPonUSBDeviceSelection m_EcuSelection;
        private PmXCPonUSBSettings m_XcpOnUsbSettings;
        private PmXCPonUSBTransportLayerSettings m_XCPonUSBTransportLayerSettings;
        private PmXCPonUSBGeneralSettings m_XCPonUSBGeneralSettings;
        /// <summary>
        /// One invoker per platform instance, created with the object. Every explicit interface
        /// member consults its InvokeRequired before doing any other work, so it must exist before
        /// any automation call arrives.
        /// </summary>
        private global::torneTec.Common.Automation.STAInvoker m_STAInvoker = new global::torneTec.Common.Automation.STAInvoker();

        #endregion

        /// <summary>
        /// Field initializers run before this body, so m_STAInvoker already exists when the
        /// settings objects are built and receive this platform as their owner.
        /// </summary>
        public XcpOnUsbPlatform()
        {
            // The construction order of the four settings objects is the only order they are
            // created in; none of them is created lazily later.
            this.m_EcuSelection = new PmXCPonUSBDeviceSelection(this);
            this.m_XcpOnUsbSettings = new PmXCPonUSBSettings(this);
            this.m_XCPonUSBTransportLayerSettings = new PmXCPonUSBTransportLayerSettings(this);
            this.m_XCPonUSBGeneralSettings = new PmXCPonUSBGeneralSettings(this);
        }

        #region IPmXCPonUSBPlatform implementation

        /// <summary>
        /// This getter shows the pattern every explicit getter repeats. If a thread switch is
        /// required, a delegate to this very getter is passed to the invoker and its Call result is
        /// returned. Otherwise the public member is read directly under the automation flag.
        /// </summary>
        IPmXCPonUSBDeviceSelection IPmXCPonUSBPlatform.ECUSelection
        {
            get
            {
                // When InvokeRequired is false, the getter skips the delegate entirely and reads
                // the value on the current thread.
                if (m_STAInvoker.InvokeRequired)
                {
                    // A property getter cannot be written as a method group, so the delegate is
                    // bound at runtime by the explicit implementation's metadata name: the
                    // interface's full name plus get_ and the property name. Renaming the
                    // interface, its namespace or the property without updating this string makes
                    // CreateDelegate throw ArgumentException when this branch runs, not at compile
                    // time.
                    global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.IPmXCPonUSBDeviceSelection> e = (global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.IPmXCPonUSBDeviceSelection>)Delegate.CreateDelegate(typeof(global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.IPmXCPonUSBDeviceSelection>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBPlatform.get_ECUSelection");
                    // Because the delegate targets this same getter, running it evaluates the
                    // InvokeRequired check again. The direct branch below produces the value once
                    // that check is false.
                    return this.m_STAInvoker.Call(e);
                }
                else
                {

                    // The flag lives only for the read. The using block disposes it after the
                    // return value has been evaluated, whether the read returns normally or
                    // throws.
                    using (new global::torneTec.Common.Automation.AutomationFlag(true))
                    {
                        // Inside the class, this.ECUSelection binds to the public concrete
                        // property and not to this explicit implementation, so there is no
                        // recursion. The PmXCPonUSBDeviceSelection it returns converts implicitly
                        // to the interface type.
                        return this.ECUSelection;
                    }
                }
            }
        }

        /// <summary>
        /// Same dispatch as ECUSelection. The value is the m_XcpOnUsbSettings instance, reached
        /// through the public XCPonUSBSettings property.
        /// </summary>
        IPmXCPonUSBSettings IPmXCPonUSBPlatform.XCPonUSBSettings
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The name string must match this getter exactly, including the mixed casing
                    // of XCPonUSBSettings. A one-letter difference only fails at runtime.
                    global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.IPmXCPonUSBSettings> e = (global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.IPmXCPonUSBSettings>)Delegate.CreateDelegate(typeof(global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.IPmXCPonUSBSettings>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBPlatform.get_XCPonUSBSettings");
                    return this.m_STAInvoker.Call(e);
                }
                else
                {

                    using (new global::torneTec.Common.Automation.AutomationFlag(true))
                    {
                        return this.XCPonUSBSettings;
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the four settings getters around it, this one reads an XCPSettings member that
        /// this class does not declare. The value comes from the inherited class hierarchy, not
        /// from any field set in the constructor.
        /// </summary>
        IPmXCPSettings IPmXCPonUSBPlatform.XCPSettings
        {
            get 
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The wrapper's type argument must match the getter's return type,
                    // IPmXCPSettings, or CreateDelegate cannot bind to the method.
                    global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.IPmXCPSettings> e = (global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.IPmXCPSettings>)Delegate.CreateDelegate(typeof(global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.IPmXCPSettings>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBPlatform.get_XCPSettings");
                    return this.m_STAInvoker.Call(e);
                }
                else
                {
                    using (new global::torneTec.Common.Automation.AutomationFlag(true))
                    {
                        return this.XCPSettings;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the same m_XCPonUSBTransportLayerSettings object whose TransportLayerLogging
        /// receives the forwarded logging changes in OnSingleDevicePropertyChanged. Automation
        /// clients and that forwarding therefore work on one shared instance.
        /// </summary>
        IPmXCPonUSBTransportLayerSettings IPmXCPonUSBPlatform.XCPonUSBTransportLayerSettings
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.IPmXCPonUSBTransportLayerSettings> e = (global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.IPmXCPonUSBTransportLayerSettings>)Delegate.CreateDelegate(typeof(global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.IPmXCPonUSBTransportLayerSettings>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBPlatform.get_XCPonUSBTransportLayerSettings");
                    return this.m_STAInvoker.Call(e);
                }
                else
                {
                    using (new global::torneTec.Common.Automation.AutomationFlag(true))
                    {
                        // The public property read here has its own grid attributes, but those
                        // attributes play no part in this automation read.
                        return this.XCPonUSBTransportLayerSettings;
                    }
                }
            }
        }

        /// <summary>
        /// The interface property is named GeneralSettings. The public property it reads is backed
        /// by m_XCPonUSBGeneralSettings, whose grid category comes from a different resource
        /// namespace and assembly than the other three settings.
        /// </summary>
        IPmXCPonUSBGeneralSettings IPmXCPonUSBPlatform.GeneralSettings
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.IPmXCPonUSBGeneralSettings> e = (global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.IPmXCPonUSBGeneralSettings>)Delegate.CreateDelegate(typeof(global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.IPmXCPonUSBGeneralSettings>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBPlatform.get_GeneralSettings");
                    return this.m_STAInvoker.Call(e);
                }
                else
                {
                    using (new global::torneTec.Common.Automation.AutomationFlag(true))
                    {
                        return this.GeneralSettings;
                    }
                }
            }
        }

        /// <summary>
        /// Reads an inherited string member. This explicit getter adds nothing beyond the thread
        /// dispatch and the automation flag.
        /// </summary>
        string IPmXCPonUSBPlatform.ECUImageFullPath
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // Getters that return string share the STACallWrapper<string> type, so only
                    // the bound method name tells them apart. Copying this block for a new string
                    // property means changing that name.
                    global::torneTec.Common.Automation.STAInvoker.STACallWrapper<string> e = (global::torneTec.Common.Automation.STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(global::torneTec.Common.Automation.STAInvoker.STACallWrapper<string>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBPlatform.get_ECUImageFullPath");
                    return this.m_STAInvoker.Call(e);
                }
                else
                {
                    using (new global::torneTec.Common.Automation.AutomationFlag(true))
                    {
                        return this.ECUImageFullPath;
                    }
                }
            }
        }

        /// <summary>
        /// Name, DisplayName and UniqueName are three separate inherited members. Each is read
        /// under its own name, with no fallback from one to another in this class.
        /// </summary>
        string IPmXCPonUSBPlatform.Name
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    global::torneTec.Common.Automation.STAInvoker.STACallWrapper<string> e = (global::torneTec.Common.Automation.STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(global::torneTec.Common.Automation.STAInvoker.STACallWrapper<string>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBPlatform.get_Name");
                    return this.m_STAInvoker.Call(e);
                }
                else
                {
                    using (new global::torneTec.Common.Automation.AutomationFlag(true))
                    {
                        return this.Name;
                    }
                }
            }
        }

        /// <summary>
        /// DisplayName is overridden further down in this class only to add Browsable(true), and
        /// that override returns base.DisplayName, so both dispatch paths yield the base value.
        /// </summary>
        string IPmXCPonUSBPlatform.DisplayName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    global::torneTec.Common.Automation.STAInvoker.STACallWrapper<string> e = (global::torneTec.Common.Automation.STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(global::torneTec.Common.Automation.STAInvoker.STACallWrapper<string>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBPlatform.get_DisplayName");
                    return this.m_STAInvoker.Call(e);
                }
                else
                {
                    using (new global::torneTec.Common.Automation.AutomationFlag(true))
                    {
                        // this.DisplayName resolves through virtual dispatch to the override in
                        // this class, not to the base getter directly.
                        return this.DisplayName;
                    }
                }
            }
        }

        /// <summary>
        /// UniqueName is read from the inherited member as it stands; this class neither stores nor
        /// builds it.
        /// </summary>
        string IPmXCPonUSBPlatform.UniqueName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    global::torneTec.Common.Automation.STAInvoker.STACallWrapper<string> e = (global::torneTec.Common.Automation.STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(global::torneTec.Common.Automation.STAInvoker.STACallWrapper<string>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBPlatform.get_UniqueName");
                    return this.m_STAInvoker.Call(e);
                }
                else
                {
                    using (new global::torneTec.Common.Automation.AutomationFlag(true))
                    {
                        return this.UniqueName;
                    }
                }
            }
        }

        /// <summary>
        /// A bool result keeps the STACallWrapper&lt;bool&gt; type argument. The wrapper's return
        /// type must be bool exactly, or binding by name fails.
        /// </summary>
        bool IPmXCPonUSBPlatform.IsAssignable
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    global::torneTec.Common.Automation.STAInvoker.STACallWrapper<bool> e = (global::torneTec.Common.Automation.STAInvoker.STACallWrapper<bool>)Delegate.CreateDelegate(typeof(global::torneTec.Common.Automation.STAInvoker.STACallWrapper<bool>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBPlatform.get_IsAssignable");
                    return this.m_STAInvoker.Call(e);
                }
                else
                {
                    using (new global::torneTec.Common.Automation.AutomationFlag(true))
                    {
                        return this.IsAssignable;
                    }
                }
            }
        }

        /// <summary>
        /// The enum type is written fully qualified as the Automation namespace type both in the
        /// signature and in the wrapper, so the two match when the delegate binds.
        /// </summary>
        global::torneTec.PlatformManagement.Automation.ConnectionState IPmXCPonUSBPlatform.ConnectionState
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.ConnectionState> e = (global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.ConnectionState>)Delegate.CreateDelegate(typeof(global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.ConnectionState>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBPlatform.get_ConnectionState");
                    return this.m_STAInvoker.Call(e);
                }
                else
                {
                    using (new global::torneTec.Common.Automation.AutomationFlag(true))
                    {
                        // The state is returned as read at that moment. A connection change right
                        // after the read is not reflected in the value already returned.
                        return this.ConnectionState;
                    }
                }
            }
        }

        /// <summary>
        /// Capabilities is read from the inherited member. This class does not override it, so the
        /// base class alone decides the reported value.
        /// </summary>
        global::torneTec.PlatformManagement.Automation.Capabilities IPmXCPonUSBPlatform.Capabilities
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.Capabilities> e = (global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.Capabilities>)Delegate.CreateDelegate(typeof(global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.Capabilities>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBPlatform.get_Capabilities");
                    return this.m_STAInvoker.Call(e);
                }
                else
                {
                    using (new global::torneTec.Common.Automation.AutomationFlag(true))
                    {
                        return this.Capabilities;
                    }
                }
            }
        }

        /// <summary>
        /// this.Type reads the inherited Type member. It is a separate member from
        /// ProvidedPlatformType below, which this class overrides to return XcpOnUsb.
        /// </summary>
        global::torneTec.PlatformManagement.Automation.PlatformType IPmXCPonUSBPlatform.Type
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.PlatformType> e = (global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.PlatformType>)Delegate.CreateDelegate(typeof(global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.PlatformType>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBPlatform.get_Type");
                    return this.m_STAInvoker.Call(e);
                }
                else
                {
                    using (new global::torneTec.Common.Automation.AutomationFlag(true))
                    {
                        return this.Type;
                    }
                }
            }
        }

        /// <summary>
        /// The current calibration state and the proposed calibration state below are two distinct
        /// inherited values, exposed through two separate getters.
        /// </summary>
        global::torneTec.PlatformManagement.Automation.PlatformCalibrationState IPmXCPonUSBPlatform.CalibrationState
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.PlatformCalibrationState> e = (global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.PlatformCalibrationState>)Delegate.CreateDelegate(typeof(global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.PlatformCalibrationState>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBPlatform.get_CalibrationState");
                    return this.m_STAInvoker.Call(e);
                }
                else
                {
                    using (new global::torneTec.Common.Automation.AutomationFlag(true))
                    {
                        return this.CalibrationState;
                    }
                }
            }
        }

        /// <summary>
        /// Same dispatch pattern, typed as PlatformProposedCalibrationState in both the signature
        /// and the wrapper.
        /// </summary>
        global::torneTec.PlatformManagement.Automation.PlatformProposedCalibrationState IPmXCPonUSBPlatform.ProposedCalibrationState
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.PlatformProposedCalibrationState> e = (global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.PlatformProposedCalibrationState>)Delegate.CreateDelegate(typeof(global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.PlatformProposedCalibrationState>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBPlatform.get_ProposedCalibrationState");
                    return this.m_STAInvoker.Call(e);
                }
                else
                {
                    using (new global::torneTec.Common.Automation.AutomationFlag(true))
                    {
                        return this.ProposedCalibrationState;
                    }
                }
            }
        }

        /// <summary>
        /// PlugState is reported from the inherited member. The PlatformPlugged and
        /// PlatformUnplugged events declared below are raised only through their On* methods, not
        /// by this getter.
        /// </summary>
        global::torneTec.PlatformManagement.Automation.PlugState IPmXCPonUSBPlatform.PlugState
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.PlugState> e = (global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.PlugState>)Delegate.CreateDelegate(typeof(global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.PlugState>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBPlatform.get_PlugState");
                    return this.m_STAInvoker.Call(e);
                }
                else
                {
                    using (new global::torneTec.Common.Automation.AutomationFlag(true))
                    {
                        return this.PlugState;
                    }
                }
            }
        }

        /// <summary>
        /// MeasurementState reads the inherited value. This getter does not consult
        /// CanStartMeasurement or CanStopMeasurement.
        /// </summary>
        global::torneTec.PlatformManagement.Automation.MeasurementState IPmXCPonUSBPlatform.MeasurementState
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.MeasurementState> e = (global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.MeasurementState>)Delegate.CreateDelegate(typeof(global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.MeasurementState>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBPlatform.get_MeasurementState");
                    return this.m_STAInvoker.Call(e);
                }
                else
                {
                    using (new global::torneTec.Common.Automation.AutomationFlag(true))
                    {
                        return this.MeasurementState;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the inherited memory segment collection object through its automation interface
        /// type.
        /// </summary>
        global::torneTec.PlatformManagement.Automation.IPmMemorySegments IPmXCPonUSBPlatform.MemorySegments
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.IPmMemorySegments> e = (global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.IPmMemorySegments>)Delegate.CreateDelegate(typeof(global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.IPmMemorySegments>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBPlatform.get_MemorySegments");
                    return this.m_STAInvoker.Call(e);
                }
                else
                {
                    using (new global::torneTec.Common.Automation.AutomationFlag(true))
                    {
                        return this.MemorySegments;
                    }
                }
            }
        }

        /// <summary>
        /// The interface types this as object, so the wrapper uses Object. The
        /// global::System.Object and Object spellings name the same type, so the cast is valid.
        /// </summary>
        object IPmXCPonUSBPlatform.VariableDescriptions
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::System.Object> e = (global::torneTec.Common.Automation.STAInvoker.STACallWrapper<Object>)Delegate.CreateDelegate(typeof(global::torneTec.Common.Automation.STAInvoker.STACallWrapper<Object>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBPlatform.get_VariableDescriptions");
                    return this.m_STAInvoker.Call(e);
                }
                else
                {
                    using (new global::torneTec.Common.Automation.AutomationFlag(true))
                    {
                        return this.VariableDescriptions;
                    }
                }
            }
        }

        /// <summary>
        /// Reads ActiveVariableDescription. That is a different member from the
        /// ActiveVariableDescriptionInternal string that this class re-exposes to the property grid
        /// further down.
        /// </summary>
        object IPmXCPonUSBPlatform.ActiveVariableDescription
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::System.Object> e = (global::torneTec.Common.Automation.STAInvoker.STACallWrapper<Object>)Delegate.CreateDelegate(typeof(global::torneTec.Common.Automation.STAInvoker.STACallWrapper<Object>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBPlatform.get_ActiveVariableDescription");
                    return this.m_STAInvoker.Call(e);
                }
                else
                {
                    using (new global::torneTec.Common.Automation.AutomationFlag(true))
                    {
                        return this.ActiveVariableDescription;
                    }
                }
            }
        }

        /// <summary>
        /// EPK_ECU, EPK_Image and EPK_A2L are three separate inherited string members. Each
        /// explicit getter reads only its own one.
        /// </summary>
        string IPmXCPonUSBPlatform.EPK_ECU
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    global::torneTec.Common.Automation.STAInvoker.STACallWrapper<string> e = (global::torneTec.Common.Automation.STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(global::torneTec.Common.Automation.STAInvoker.STACallWrapper<string>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBPlatform.get_EPK_ECU");
                    return this.m_STAInvoker.Call(e);
                }
                else
                {
                    using (new global::torneTec.Common.Automation.AutomationFlag(true))
                    {
                        return this.EPK_ECU;
                    }
                }
            }
        }

        /// <summary>
        /// PageConcept is an inherited enum value, returned through its Automation namespace type.
        /// </summary>
        global::torneTec.PlatformManagement.Automation.PageConcept IPmXCPonUSBPlatform.PageConcept
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.PageConcept> e = (global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.PageConcept>)Delegate.CreateDelegate(typeof(global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.PageConcept>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBPlatform.get_PageConcept");
                    return this.m_STAInvoker.Call(e);
                }
                else
                {
                    using (new global::torneTec.Common.Automation.AutomationFlag(true))
                    {
                        return this.PageConcept;
                    }
                }
            }
        }

        /// <summary>
        /// The interface property is singular, SlaveIdentification, while its type is the plural
        /// IPmXCPSlaveIdentifications. The name string must use the property name, not the type
        /// name.
        /// </summary>
        IPmXCPSlaveIdentifications IPmXCPonUSBPlatform.SlaveIdentification
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.IPmXCPSlaveIdentifications> e = (global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.IPmXCPSlaveIdentifications>)Delegate.CreateDelegate(typeof(global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.IPmXCPSlaveIdentifications>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBPlatform.get_SlaveIdentification");
                    return this.m_STAInvoker.Call(e);
                }
                else
                {
                    using (new global::torneTec.Common.Automation.AutomationFlag(true))
                    {
                        return this.SlaveIdentification;
                    }
                }
            }
        }

        /// <summary>
        /// The transport layer and protocol layer versions are two independent inherited strings,
        /// each with its own getter and name string.
        /// </summary>
        string IPmXCPonUSBPlatform.TransportLayerVersion
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    global::torneTec.Common.Automation.STAInvoker.STACallWrapper<string> e = (global::torneTec.Common.Automation.STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(global::torneTec.Common.Automation.STAInvoker.STACallWrapper<string>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBPlatform.get_TransportLayerVersion");
                    return this.m_STAInvoker.Call(e);
                }
                else
                {
                    using (new global::torneTec.Common.Automation.AutomationFlag(true))
                    {
                        return this.TransportLayerVersion;
                    }
                }
            }
        }

        /// <summary>
        /// Same dispatch as TransportLayerVersion; only the bound name differs.
        /// </summary>
        string IPmXCPonUSBPlatform.ProtocolLayerVersion
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    global::torneTec.Common.Automation.STAInvoker.STACallWrapper<string> e = (global::torneTec.Common.Automation.STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(global::torneTec.Common.Automation.STAInvoker.STACallWrapper<string>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBPlatform.get_ProtocolLayerVersion");
                    return this.m_STAInvoker.Call(e);
                }
                else
                {
                    using (new global::torneTec.Common.Automation.AutomationFlag(true))
                    {
                        return this.ProtocolLayerVersion;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the inherited session state collection through its automation interface.
        /// </summary>
        IPmXCPSessionStates IPmXCPonUSBPlatform.SessionStates
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.IPmXCPSessionStates> e = (global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.IPmXCPSessionStates>)Delegate.CreateDelegate(typeof(global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.IPmXCPSessionStates>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBPlatform.get_SessionStates");
                    return this.m_STAInvoker.Call(e);
                }
                else
                {
                    using (new global::torneTec.Common.Automation.AutomationFlag(true))
                    {
                        return this.SessionStates;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the inherited resource protection state collection. It is distinct from the
        /// Resources collection read by the next getter.
        /// </summary>
        IPmXCPResourceProtectionStates IPmXCPonUSBPlatform.ResourceProtectionStates
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.IPmXCPResourceProtectionStates> e = (global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.IPmXCPResourceProtectionStates>)Delegate.CreateDelegate(typeof(global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.IPmXCPResourceProtectionStates>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBPlatform.get_ResourceProtectionStates");
                    return this.m_STAInvoker.Call(e);
                }
                else
                {
                    using (new global::torneTec.Common.Automation.AutomationFlag(true))
                    {
                        return this.ResourceProtectionStates;
                    }
                }
            }
        }

        /// <summary>
        /// Member lookup on this always finds the instance member, so this.Resources refers to the
        /// inherited Resources member. It does not refer to the Properties.Resources class named in
        /// the category attribute strings.
        /// </summary>
        IPmXCPResources IPmXCPonUSBPlatform.Resources
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.IPmXCPResources> e = (global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.IPmXCPResources>)Delegate.CreateDelegate(typeof(global::torneTec.Common.Automation.STAInvoker.STACallWrapper<global::torneTec.PlatformManagement.Automation.IPmXCPResources>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBPlatform.get_Resources");
                    return this.m_STAInvoker.Call(e);
                }
                else
                {
                    using (new global::torneTec.Common.Automation.AutomationFlag(true))
                    {
                        return this.Resources;
                    }
                }
            }
        }

         /// <summary>
         /// Same pattern as EPK_ECU, reading the inherited EPK_Image member.
         /// </summary>
         string IPmXCPonUSBPlatform.EPK_Image
         {
             get
             {
                 if (m_STAInvoker.InvokeRequired)
                 {
                     global::torneTec.Common.Automation.STAInvoker.STACallWrapper<string> e = (global::torneTec.Common.Automation.STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(global::torneTec.Common.Automation.STAInvoker.STACallWrapper<string>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBPlatform.get_EPK_Image");
                     return this.m_STAInvoker.Call(e);
                 }
                 else
                 {
                     using (new global::torneTec.Common.Automation.AutomationFlag(true))
                     {
                         return this.EPK_Image;
                     }
                 }
             }
         }

         /// <summary>
         /// Last of the explicit getters. Like all the others, it reads the inherited member of the
         /// same name under the automation flag.
         /// </summary>
         string IPmXCPonUSBPlatform.EPK_A2L
         {
             get
             {
                 if (m_STAInvoker.InvokeRequired)
                 {
                     global::torneTec.Common.Automation.STAInvoker.STACallWrapper<string> e = (global::torneTec.Common.Automation.STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(global::torneTec.Common.Automation.STAInvoker.STACallWrapper<string>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBPlatform.get_EPK_A2L");
                     return this.m_STAInvoker.Call(e);
                 }
                 else
                 {
                     using (new global::torneTec.Common.Automation.AutomationFlag(true))
                     {
                         return this.EPK_A2L;
                     }
                 }
             }
         }

         /// <summary>
         /// Void methods use a method group instead of a name string. The cast to
         /// IPmXCPonUSBPlatform makes the delegate target this explicit implementation, so the
         /// binding is checked at compile time.
         /// </summary>
         void IPmXCPonUSBPlatform.ActivateDataPageFreezing()
         {
             if (this.m_STAInvoker.InvokeRequired)
             {
                 global::torneTec.Common.Automation.STAInvoker.STACallWrapperVoid e = new global::torneTec.Common.Automation.STAInvoker.STACallWrapperVoid(((IPmXCPonUSBPlatform)this).ActivateDataPageFreezing);
                 this.m_STAInvoker.Call(e);
                 // Returning here keeps the direct call below from running a second time on the
                 // calling thread after the invoker has already run the operation.
                 return;
             }
             using (new global::torneTec.Common.Automation.AutomationFlag(true))
             {
                 // this.ActivateDataPageFreezing binds to the class's own or inherited method, not
                 // back to this explicit one, so the direct branch does not loop.
                 this.ActivateDataPageFreezing();
             }
         }

         /// <summary>
         /// Same marshalling as ActivateDataPageFreezing. Any exception from the inherited
         /// PrepareECUForQuickStart propagates to the caller, and the using block still disposes
         /// the flag.
         /// </summary>
         void IPmXCPonUSBPlatform.PrepareECUForQuickStart()
         {
             if (this.m_STAInvoker.InvokeRequired)
             {
                 global::torneTec.Common.Automation.STAInvoker.STACallWrapperVoid e = new global::torneTec.Common.Automation.STAInvoker.STACallWrapperVoid(((IPmXCPonUSBPlatform)this).PrepareECUForQuickStart);
                 this.m_STAInvoker.Call(e);
                 return;
             }
             using (new global::torneTec.Common.Automation.AutomationFlag(true))
             {
                 this.PrepareECUForQuickStart();
             }
         }

         /// <summary>
         /// Clears the quick start configuration through the inherited method. The dispatch does
         /// not check PrepareECUForQuickStart or enforce any ordering between the two.
         /// </summary>
         void IPmXCPonUSBPlatform.ClearQuickStartConfiguration()
         {
             if (this.m_STAInvoker.InvokeRequired)
             {
                 global::torneTec.Common.Automation.STAInvoker.STACallWrapperVoid e = new global::torneTec.Common.Automation.STAInvoker.STACallWrapperVoid(((IPmXCPonUSBPlatform)this).ClearQuickStartConfiguration);
                 this.m_STAInvoker.Call(e);
                 return;
             }
             using (new global::torneTec.Common.Automation.AutomationFlag(true))
             {
                 this.ClearQuickStartConfiguration();
             }
         }

         /// <summary>
         /// The two page copy operations are separate inherited methods. This class only routes
         /// them through the invoker and adds the automation flag.
         /// </summary>
         void IPmXCPonUSBPlatform.CopyWorkingPageToReferencePage()
         {
             if (this.m_STAInvoker.InvokeRequired)
             {
                 global::torneTec.Common.Automation.STAInvoker.STACallWrapperVoid e = new global::torneTec.Common.Automation.STAInvoker.STACallWrapperVoid(((IPmXCPonUSBPlatform)this).CopyWorkingPageToReferencePage);
                 this.m_STAInvoker.Call(e);
                 return;
             }
             using (new global::torneTec.Common.Automation.AutomationFlag(true))
             {
                 this.CopyWorkingPageToReferencePage();
             }
         }

         /// <summary>
         /// Mirror of CopyWorkingPageToReferencePage in the other direction, with identical
         /// dispatch.
         /// </summary>
         void IPmXCPonUSBPlatform.CopyReferencePageToWorkingPage()
         {
             if (this.m_STAInvoker.InvokeRequired)
             {
                 global::torneTec.Common.Automation.STAInvoker.STACallWrapperVoid e = new global::torneTec.Common.Automation.STAInvoker.STACallWrapperVoid(((IPmXCPonUSBPlatform)this).CopyReferencePageToWorkingPage);
                 this.m_STAInvoker.Call(e);
                 return;
             }
             using (new global::torneTec.Common.Automation.AutomationFlag(true))
             {
                 this.CopyReferencePageToWorkingPage();
             }
         }

         /// <summary>
         /// Boolean queries build STACallWrapper&lt;bool&gt; from a method group. The invoker's
         /// bool result is returned to the caller as it is.
         /// </summary>
         bool IPmXCPonUSBPlatform.CanStartMeasurement()
         {
             if (this.m_STAInvoker.InvokeRequired)
             {
                 global::torneTec.Common.Automation.STAInvoker.STACallWrapper<bool> e = new global::torneTec.Common.Automation.STAInvoker.STACallWrapper<bool>(((IPmXCPonUSBPlatform)this).CanStartMeasurement);
                 return this.m_STAInvoker.Call(e);
             }
             else
             {
                 using (new global::torneTec.Common.Automation.AutomationFlag(true))
                 {
                     // The answer reflects the inherited CanStartMeasurement at the time of the
                     // call. StartMeasurement does not consult it in this class.
                     return this.CanStartMeasurement();
                 }
             }
         }

         /// <summary>
         /// Same shape as CanStartMeasurement, asking the inherited CanStopMeasurement.
         /// </summary>
         bool IPmXCPonUSBPlatform.CanStopMeasurement()
         {
             if (this.m_STAInvoker.InvokeRequired)
             {
                 global::torneTec.Common.Automation.STAInvoker.STACallWrapper<bool> e = new global::torneTec.Common.Automation.STAInvoker.STACallWrapper<bool>(((IPmXCPonUSBPlatform)this).CanStopMeasurement);
                 return this.m_STAInvoker.Call(e);
             }
             else
             {
                 using (new global::torneTec.Common.Automation.AutomationFlag(true))
                 {
                     return this.CanStopMeasurement();
                 }
             }
         }

         /// <summary>
         /// Starting is not guarded by CanStartMeasurement here. Callers that need the check must
         /// ask first.
         /// </summary>
         void IPmXCPonUSBPlatform.StartMeasurement()
         {
             if (this.m_STAInvoker.InvokeRequired)
             {
                 global::torneTec.Common.Automation.STAInvoker.STACallWrapperVoid e = new global::torneTec.Common.Automation.STAInvoker.STACallWrapperVoid(((IPmXCPonUSBPlatform)this).StartMeasurement);
                 this.m_STAInvoker.Call(e);
                 return;
             }
             using (new global::torneTec.Common.Automation.AutomationFlag(true))
             {
                 this.StartMeasurement();
             }
         }

         /// <summary>
         /// Routes to the inherited StopMeasurement. The explicit return after the invoker call
         /// prevents a second stop on the calling thread.
         /// </summary>
         void IPmXCPonUSBPlatform.StopMeasurement()
         {
             if (this.m_STAInvoker.InvokeRequired)
             {
                 global::torneTec.Common.Automation.STAInvoker.STACallWrapperVoid e = new global::torneTec.Common.Automation.STAInvoker.STACallWrapperVoid(((IPmXCPonUSBPlatform)this).StopMeasurement);
                 this.m_STAInvoker.Call(e);
                 return;
             }
             using (new global::torneTec.Common.Automation.AutomationFlag(true))
             {
                 this.StopMeasurement();
             }
         }

         /// <summary>
         /// Routes to the inherited Connect, which resolves to the class member rather than this
         /// explicit implementation.
         /// </summary>
         void IPmXCPonUSBPlatform.Connect()
         {
             if (this.m_STAInvoker.InvokeRequired)
             {
                 global::torneTec.Common.Automation.STAInvoker.STACallWrapperVoid e = new global::torneTec.Common.Automation.STAInvoker.STACallWrapperVoid(((IPmXCPonUSBPlatform)this).Connect);
                 this.m_STAInvoker.Call(e);
                 return;
             }
             using (new global::torneTec.Common.Automation.AutomationFlag(true))
             {
                 this.Connect();
             }
         }

         /// <summary>
         /// Counterpart of Connect with identical dispatch. The flag scope covers the whole
         /// inherited Disconnect call.
         /// </summary>
         void IPmXCPonUSBPlatform.Disconnect()
         {
             if (this.m_STAInvoker.InvokeRequired)
             {
                 global::torneTec.Common.Automation.STAInvoker.STACallWrapperVoid e = new global::torneTec.Common.Automation.STAInvoker.STACallWrapperVoid(((IPmXCPonUSBPlatform)this).Disconnect);
                 this.m_STAInvoker.Call(e);
                 return;
             }
             using (new global::torneTec.Common.Automation.AutomationFlag(true))
             {
                 this.Disconnect();
             }
         }

         /// <summary>
         /// The online calibration queries and commands mirror the measurement ones: two bool
         /// queries and two void commands, each marshalled the same way.
         /// </summary>
         bool IPmXCPonUSBPlatform.CanStartOnlineCalibration()
         {
             if (this.m_STAInvoker.InvokeRequired)
             {
                 global::torneTec.Common.Automation.STAInvoker.STACallWrapper<bool> e = new global::torneTec.Common.Automation.STAInvoker.STACallWrapper<bool>(((IPmXCPonUSBPlatform)this).CanStartOnlineCalibration);
                 return this.m_STAInvoker.Call(e);
             }
             else
             {
                 using (new global::torneTec.Common.Automation.AutomationFlag(true))
                 {
                     return this.CanStartOnlineCalibration();
                 }
             }
         }

         /// <summary>
         /// Returns the inherited CanStopOnlineCalibration result, through the invoker when a
         /// thread switch is required.
         /// </summary>
         bool IPmXCPonUSBPlatform.CanStopOnlineCalibration()
         {
             if (this.m_STAInvoker.InvokeRequired)
             {
                 global::torneTec.Common.Automation.STAInvoker.STACallWrapper<bool> e = new global::torneTec.Common.Automation.STAInvoker.STACallWrapper<bool>(((IPmXCPonUSBPlatform)this).CanStopOnlineCalibration);
                 return this.m_STAInvoker.Call(e);
             }
             else
             {
                 using (new global::torneTec.Common.Automation.AutomationFlag(true))
                 {
                     return this.CanStopOnlineCalibration();
                 }
             }
         }

         /// <summary>
         /// Starting online calibration is not guarded by CanStartOnlineCalibration here.
         /// </summary>
         void IPmXCPonUSBPlatform.StartOnlineCalibration()
         {
             if (this.m_STAInvoker.InvokeRequired)
             {
                 global::torneTec.Common.Automation.STAInvoker.STACallWrapperVoid e = new global::torneTec.Common.Automation.STAInvoker.STACallWrapperVoid(((IPmXCPonUSBPlatform)this).StartOnlineCalibration);
                 this.m_STAInvoker.Call(e);
                 return;
             }
             using (new global::torneTec.Common.Automation.AutomationFlag(true))
             {
                 this.StartOnlineCalibration();
             }
         }

         /// <summary>
         /// Last of the explicit interface methods. It stops online calibration through the
         /// inherited method.
         /// </summary>
         void IPmXCPonUSBPlatform.StopOnlineCalibration()
         {
             if (this.m_STAInvoker.InvokeRequired)
             {
                 global::torneTec.Common.Automation.STAInvoker.STACallWrapperVoid e = new global::torneTec.Common.Automation.STAInvoker.STACallWrapperVoid(((IPmXCPonUSBPlatform)this).StopOnlineCalibration);
                 this.m_STAInvoker.Call(e);
                 return;
             }
             using (new global::torneTec.Common.Automation.AutomationFlag(true))
             {
                 this.StopOnlineCalibration();
             }
         }

        #endregion

        #region Internal Methods

         /// <summary>
         /// Asks the device to check a value before it is written and, outside automation, replaces
         /// the value with the device's correction. Returns false when base.Device is null or is
         /// not an IXcpPlatformBase, and when verification throws outside automation. Returns true
         /// otherwise, whether or not the value changed. Under automation, a device exception is
         /// rethrown and any correction becomes an ArgumentException, so automated writes are never
         /// silently altered.
         /// </summary>
         public bool VerifyDevicePropertyValueAndCorrect(int propertyId, ref object ValueToWrite)
         {
             global::torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib.XCP.IXcpPlatformBase xcpDevice;
             object correctedValue = null;
             bool isVerified = false;

             // The as cast yields null both for a missing device and for one of another kind. Both
             // cases fall through to return false without calling anything.
             xcpDevice = base.Device as global::torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib.XCP.IXcpPlatformBase;
             if (xcpDevice != null)
             {
                 try
                 {
                     // The device reports any replacement through correctedValue. A null left
                     // there is taken to mean the value is accepted as passed.
                     xcpDevice.VerifyPropertyValue(propertyId, ValueToWrite, ref correctedValue);
                 }
                 catch (Exception e)
                 {
                     // Outside automation, a failed verification is reported only as false, so
                     // interactive callers must check the return value rather than catch.
                     if (base.IsAutomated) throw e;
                     return false;
                 }

                 // Example: outside automation, passing 12 where the device reports 10 leaves
                 // ValueToWrite as 10 and returns true. Under automation the same call throws
                 // ArgumentException and ValueToWrite keeps 12.
                 if (correctedValue != null)
                 {
                     if (base.IsAutomated) throw new System.ArgumentException();
                     ValueToWrite = correctedValue;
                 }

                 // Reached only after a successful verification, with or without a correction
                 // applied.
                 isVerified = true;
                 
             }

             return isVerified;
         }

         /// <summary>
         /// Returns the value to write: the device's correction if there is one, or the input
         /// unchanged when there is none or when no IXcpPlatformBase device is attached. Returns
         /// null when verification throws outside automation. A null result is therefore ambiguous
         /// when the input itself was null.
         /// </summary>
         public object VerifyDevicePropertyValue(int propertyId, object ValueToWrite)
         {
             global::torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib.XCP.IXcpPlatformBase xcpDevice;
             object correctedValue = null;

             // Unlike the ref variant above, a missing or unsuitable device is not reported as a
             // failure. The input passes through unchanged.
             xcpDevice = base.Device as global::torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib.XCP.IXcpPlatformBase;
             if (xcpDevice != null)
             {
                 try
                 {
                     xcpDevice.VerifyPropertyValue(propertyId, ValueToWrite, ref correctedValue);
                 }
                 catch (Exception e)
                 {
                     // Under automation the device's exception propagates. Outside automation it
                     // is turned into a null return.
                     if (base.IsAutomated) throw e;
                     return null;
                 }

                 if (correctedValue != null)
                 {
                     // The same automation rule as in the ref variant: a correction is an error
                     // for automated callers and a silent replacement for others.
                     if (base.IsAutomated) throw new System.ArgumentException();
                     return correctedValue;
                 }
             }

             // Reached when no correction was reported or when there was no IXcpPlatformBase
             // device to ask.
             return ValueToWrite;
         }

        #endregion

        /// <summary>
        /// Supplies a fixed device identifier to the base class. The string is parsed on each call,
        /// and every call yields an equal Guid.
        /// </summary>
        protected override Guid GetDeviceGuid()
        {
            return new Guid("CC35E39F-DA9D-4D33-9FFE-16ABBDD70D80");
        }

        /// <summary>
        /// Constant platform type for this class, independent of the device's state or connection.
        /// </summary>
        public override PlatformType ProvidedPlatformType
        {
            get { return PlatformType.XcpOnUsb; }
        }

        /// <summary>
        /// Overrides the base hook with a constant, so the result never depends on instance state.
        /// </summary>
        protected override int GetSubModuleNumber()
        {
            return 170;
        }

        /// <summary>
        /// Browsable(true) on these pass-through overrides makes the property grid list the
        /// inherited values. The getters add no logic of their own.
        /// </summary>
        [Browsable(true)]
        public override string DisplayName
        {
            get 
            {
                return base.DisplayName; 
            }
        }

        /// <summary>
        /// Re-exposes the inherited TypeInternal value, unchanged, for the grid.
        /// </summary>
        [Browsable(true)]
        public override string TypeInternal
        {
            get { return base.TypeInternal; }
        }

        /// <summary>
        /// Re-exposes the inherited ActiveVariableDescriptionInternal value for the grid.
        /// Automation reads ActiveVariableDescription instead.
        /// </summary>
        [Browsable(true)]
        public override string ActiveVariableDescriptionInternal
        {
            get { return base.ActiveVariableDescriptionInternal; }
        }


        #region Public Properties
       
        /// <summary>
        /// The category attribute receives a resource key, the same namespace and assembly strings
        /// as the constants above, and a number. ExpandableObjectConverter lets the grid expand the
        /// settings object into its own properties.
        /// </summary>
        [LocalizableCategoryAttribute("IDS_CATEGORY_USB_ECU_SELECTION", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnUsbDeviceExtension", 28000)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public PmXCPonUSBDeviceSelection ECUSelection
        {
            // Always returns the instance created in the constructor; no setter exists, so grid
            // edits change that object's members, not the reference.
            get
            {
                return this.m_EcuSelection;
            }
        }

        /// <summary>
        /// Same attribute arguments pattern as ECUSelection, with its own key and number.
        /// </summary>
        [LocalizableCategoryAttribute("IDS_CATEGORY_XCP_ON_USB_SETTINGS", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnUsbDeviceExtension", 26500)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public PmXCPonUSBSettings XCPonUSBSettings
        {
            get
            {
                return this.m_XcpOnUsbSettings;
            }
        }

        /// <summary>
        /// The attribute order differs from the properties around it, which has no effect because
        /// attributes are unordered metadata.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [LocalizableCategoryAttribute("IDS_CATEGORY_TRANSPORT_LAYER_SETTINGS", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnUsbDeviceExtension", 25000)]
        public PmXCPonUSBTransportLayerSettings XCPonUSBTransportLayerSettings
        {
            get
            {
                return this.m_XCPonUSBTransportLayerSettings;
            }
        }

        /// <summary>
        /// Unlike the other three, this category names a resource namespace and assembly different
        /// from the constants above, so its key must exist there.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [LocalizableCategoryAttribute("IDS_CATEGORY_GENERAL_SETTINGS", "torneTec.PlatformObjects.Common.Resources.CommonResources", "torneTec.PlatformBase", -10000)]
        public PmXCPonUSBGeneralSettings GeneralSettings
        {
            get
            {
                return this.m_XCPonUSBGeneralSettings;
            }
        }

        #endregion
    
        #region Public Methods

        /// <summary>
        /// Forwards logging property changes to the transport layer logging settings and calls the <see cref="DeviceExtensionBase.OnSingleDevicePropertyChanged"/> method.
        /// </summary>
        /// <param name="propertyName">Specifies the name of the changed property.</param>
        /// <returns>The result of the base implementation.</returns>
        public override int OnSingleDevicePropertyChanged(string propertyName)
        {
            // string.Equals(string) is ordinal and case-sensitive, so only these exact names are
            // forwarded. propertyName must not be null, or the call throws NullReferenceException
            // before the base method runs.
            if(propertyName.Equals("LogFileDir") || propertyName.Equals("MaxFileSize"))
            {
                // Forwarding happens before the base call, so the logging settings have seen the
                // change by the time the base result is returned.
                m_XCPonUSBTransportLayerSettings.TransportLayerLogging.OnSingleDevicePropertyChanged(propertyName);
            }
            return base.OnSingleDevicePropertyChanged(propertyName);
        }

        #endregion
    
        /// <summary>
        /// Thirteen events, each raised only through its matching On* method below. A field is null
        /// while no handler is attached, and that null is what gets passed to FireEvent.
        /// </summary>
        public event EventHandler<System.EventArgs> PlatformConnected;
        public event EventHandler<System.EventArgs> PlatformDisconnected;
        public event EventHandler<System.EventArgs> PlatformPlugged;
        public event EventHandler<System.EventArgs> PlatformUnplugged;
        public event EventHandler<System.EventArgs> PlatformOnlineCalibrationStarted;
        public event EventHandler<System.EventArgs> PlatformOnlineCalibrationStarting;
        public event EventHandler<System.EventArgs> PlatformOnlineCalibrationStartingFailed;
        public event EventHandler<System.EventArgs> PlatformOnlineCalibrationStopped;
        public event EventHandler<System.EventArgs> PlatformMeasurementDataLost;
        public event EventHandler<System.EventArgs> PlatformMeasurementStarted;
        public event EventHandler<System.EventArgs> PlatformMeasurementStarting;
        public event EventHandler<System.EventArgs> PlatformMeasurementStartingFailed;
        public event EventHandler<System.EventArgs> PlatformMeasurementStopped;

        /// <summary>
        /// Each On* method returns base.FireEvent's int result unchanged, so the caller sees the
        /// base class's status for the dispatch.
        /// </summary>
        public int OnPlatformConnected()
        {
            return base.FireEvent(this.PlatformConnected);
        }

        public int OnPlatformDisconnected()
        {
            return base.FireEvent(this.PlatformDisconnected);
        }

        /// <summary>
        /// Plug and unplug are raised separately from connect and disconnect, through their own
        /// event fields.
        /// </summary>
        public int OnPlatformPlugged()
        {
            return base.FireEvent(this.PlatformPlugged);
        }

        public int OnPlatformUnplugged()
        {
            return base.FireEvent(this.PlatformUnplugged);
        }

        public int OnPlatformOnlineCalibrationStarted()
        {
            return base.FireEvent(this.PlatformOnlineCalibrationStarted);
        }

        /// <summary>
        /// Starting, StartingFailed and Started are three separate events. Raising one does not
        /// raise the others.
        /// </summary>
        public int OnPlatformOnlineCalibrationStarting()
        {
            return base.FireEvent(this.PlatformOnlineCalibrationStarting);
        }

        public int OnPlatformOnlineCalibrationStartingFailed()
        {
            return base.FireEvent(this.PlatformOnlineCalibrationStartingFailed);
        }

        public int OnPlatformOnlineCalibrationStopped()
        {
            return base.FireEvent(this.PlatformOnlineCalibrationStopped);
        }

        /// <summary>
        /// The data lost event has no starting or stopped counterpart; it is raised only when
        /// OnPlatformMeasurementDataLost is called.
        /// </summary>
        public int OnPlatformMeasurementDataLost()
        {
            return base.FireEvent(this.PlatformMeasurementDataLost);
        }

        public int OnPlatformMeasurementStarted()
        {
            return base.FireEvent(this.PlatformMeasurementStarted);
        }

        /// <summary>
        /// Measurement starting events follow the same three-event split as online calibration:
        /// starting, starting failed and started.
        /// </summary>
        public int OnPlatformMeasurementStarting()
        {
            return base.FireEvent(this.PlatformMeasurementStarting);
        }

        public int OnPlatformMeasurementStartingFailed()
        {
            return base.FireEvent(this.PlatformMeasurementStartingFailed);
        }

        /// <summary>
        /// Last of the On* methods. Like the others, it reads the event field at call time and
        /// passes it to FireEvent.
        /// </summary>
        public int OnPlatformMeasurementStopped()
        {
            return base.FireEvent(this.PlatformMeasurementStopped);
        }

    }
}
