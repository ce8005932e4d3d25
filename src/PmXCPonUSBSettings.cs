/*
 * Exposes five USB settings of an XcpOnUsbPlatform as int properties: alternate setting, CMD/STIM
 * endpoint, configuration, RES/ERR/DAQ endpoint and interface number. Each public property reads
 * or writes a named device property on the wrapped platform. Writes pass through
 * CheckDeviceStateDisconnected, then VerifyDevicePropertyValue, then SetDevicePropertyValue, and
 * raise PropertyChanged after a successful write. The explicit IPmXCPonUSBSettings members are the
 * automation entry points. They hand the call to the STA thread through STAInvoker when
 * InvokeRequired is set, run it inside an AutomationFlag scope, check an AppDomain
 * configuration-allowed slot before writes, and then forward to the matching public property.
 */
namespace torneTec.PlatformObjects
{
    using System;
    using System.Runtime.InteropServices;

    using torneTec.PlatformObjects.Common.Resources;

    using torneTec.PlatformManagement;
    using torneTec.PlatformManagement.Automation;

    using torneTec.Visualization;
    using torneTec.Visualization.PropertyGrid;

    using torneTec.Common.Automation;

    /// <summary>
    /// This class contains the settings for XCPonUSB devices / platforms.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IPmXCPonUSBSettings))]
    public class PmXCPonUSBSettings : IPmXCPonUSBSettings, System.ComponentModel.INotifyPropertyChanged
    {
        #region DEVICE_PROPERTIES
        /// <summary>
        /// Device property "USBAlternateSettings".
        /// </summary>
        private const string DEV_PROP_USB_ALTERNATE_SETTINGS = "USBAlternateSettings";
        /// <summary>
        /// Device property "USBCMDEndpoint".
        /// </summary>
        private const string DEV_PROP_USB_CMD_ENDPOINT = "USBCMDEndpoint";
        /// <summary>
        /// Device property "USBConfigurationIndex".
        /// </summary>
        private const string DEV_PROP_USB_CONFIGURATION_INDEX = "USBConfigurationIndex";
        /// <summary>
        /// Device property "USBRESEndpoint".
        /// </summary>
        private const string DEV_PROP_USB_RES_ENDPOINT = "USBRESEndpoint";
        /// <summary>
        /// Device property "USBInterfaceNumber".
        /// </summary>
        private const string DEV_PROP_USB_INTERFACE_NUMBER = "USBInterfaceNumber";
        #endregion
        
        /// <summary>
        /// PropertyChanged event
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Platform of this device.
        /// </summary>
        private XcpOnUsbPlatform m_Platform;

        /// <summary>
        /// Invoker used to marshal automation calls to the STA thread.
        /// </summary>
        STAInvoker m_STAInvoker = new STAInvoker();
        
        /// <summary>
        /// Initializes an instance of the PmXCPonUSBSettings class.
        /// </summary>
        /// <param name="platform">Platform containing the settings.</param>
        public PmXCPonUSBSettings(XcpOnUsbPlatform platform)
          
        {
            // Stores the platform without a null check; every device property below dereferences
            // it directly, so a null platform only shows up on first use, as a
            // NullReferenceException.
            m_Platform = platform;
        }

        #region Automation

        /// <summary>
        /// The connection state of the platform.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public ConnectionState ConnectionState
        {
            // Never throws: any exception from the platform query is caught, including one from a
            // null m_Platform, and the fallback value is returned instead.
            get
            {
                // Uninit is the result reported whenever the platform query below fails.
                ConnectionState state = ConnectionState.Uninit;
                try
                {
                    state = m_Platform.ConnectionState;
                }
                catch (Exception)
                {

                }

                // Returns either the platform's own state or Uninit; callers cannot tell a real
                // Uninit from a failed query.
                return state;
            }
        }

        /// <summary>
        /// The COMMAND + STIM endpoint number (automation access).
        /// </summary>
        int IPmXCPonUSBSettings.CMD_STIMEndpointNumber
        {
            // Automation read path: off the STA thread the call goes through the invoker;
            // otherwise the public property is read inside an AutomationFlag scope.
            get 
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // Binds a delegate to this very accessor by its explicit-interface method
                    // name, so the invoker re-enters it and the else branch runs there when
                    // InvokeRequired is false; the string must match the interface's full name and
                    // accessor exactly, or CreateDelegate throws ArgumentException.
                    STAInvoker.STACallWrapper<int> staFunc = (STAInvoker.STACallWrapper<int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<int>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBSettings.get_CMD_STIMEndpointNumber");
                    // The value returned here is the one produced by the re-entered getter under
                    // the invoker.
                    return this.m_STAInvoker.Call<int>(staFunc);
                }
                else
                {
                    // The using block disposes the flag on both the normal return and when the
                    // device read throws.
                    using (new AutomationFlag(true))
                    {
                        // Reads through the public property, so its read-error and unboxing rules
                        // apply to automation callers too.
                        return this.CMD_STIMEndpointNumber;
                    }
                }
            }
            // Automation write path; mirrors the getter, sending the call through the invoker
            // first when needed.
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // Same self-binding as the getter, using the void wrapper so the invoker can
                    // pass value on to the re-entered setter.
                    STAInvoker.STACallWrapperVoid<int> staFunc = (STAInvoker.STACallWrapperVoid<int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<int>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBSettings.set_CMD_STIMEndpointNumber");
                    this.m_STAInvoker.Call(staFunc, value);
                }
                else
                {
                    // The configuration gate runs only on this branch, so it is evaluated once,
                    // after any handoff to the STA thread, and within the flag scope.
                    using (new AutomationFlag(true))
                    {
                        // Check whether configuration changes are allowed
                        object[] paramData = (System.AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[]);
                        // The gate only applies when the AppDomain slot holds an object[] of
                        // exactly two items with a bool first; a missing slot, another type,
                        // another length or a non-bool first item lets the write go ahead.
                        if ((paramData != null) && (paramData.Length == 2) && (paramData[0] is bool))
                        {
                            // A true first item means changes are allowed and the write proceeds.
                            if (!((bool)paramData[0]))
                            {
                                // The reason must be a string; slot values such as {false, null}
                                // or {false, 5} raise nothing and the write still happens.
                                string reason = paramData[1] as string;
                                if (reason != null)
                                {
                                    // Example: with the slot set to {false, "busy"} this throws
                                    // InvalidOperationException("busy") and the device property is
                                    // left unchanged.
                                    throw new System.InvalidOperationException(reason);
                                }
                            }
                        }
                        // Writes through the public setter, which still applies its own
                        // disconnected check, verification and PropertyChanged raising.
                        this.CMD_STIMEndpointNumber = value;
                    }
                }
            }
        }

        /// <summary>
        /// The RES + ERR + DAQ endpoint number (automation access).
        /// </summary>
        int IPmXCPonUSBSettings.RES_ERR_DAQEndpointNumber
        {
            // Automation read of the RES/ERR/DAQ endpoint; same marshalling and flag handling as
            // the CMD/STIM getter.
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The method-name string must name this exact accessor; a mismatch makes
                    // CreateDelegate throw before anything is marshalled.
                    STAInvoker.STACallWrapper<int> staFunc = (STAInvoker.STACallWrapper<int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<int>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBSettings.get_RES_ERR_DAQEndpointNumber");
                    return this.m_STAInvoker.Call<int>(staFunc);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        // Delegates to the public getter, which throws COMException when the
                        // platform cannot supply the value.
                        return this.RES_ERR_DAQEndpointNumber;
                    }
                }
            }
            // Automation write of the RES/ERR/DAQ endpoint; marshals first, then applies the
            // configuration gate.
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<int> staFunc = (STAInvoker.STACallWrapperVoid<int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<int>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBSettings.set_RES_ERR_DAQEndpointNumber");
                    this.m_STAInvoker.Call(staFunc, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        // Check whether configuration changes are allowed
                        object[] paramData = (System.AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[]);
                        // Same slot shape rule as the CMD/STIM setter: only a two-item array with
                        // a false bool first and a string second blocks the write.
                        if ((paramData != null) && (paramData.Length == 2) && (paramData[0] is bool))
                        {
                            if (!((bool)paramData[0]))
                            {
                                string reason = paramData[1] as string;
                                if (reason != null)
                                {
                                    throw new System.InvalidOperationException(reason);
                                }
                            }
                        }
                        // Forwarded to the public setter only after the gate has passed or did not
                        // apply.
                        this.RES_ERR_DAQEndpointNumber = value;
                    }
                }
            }
        }

        /// <summary>
        /// The USB alternate setting number (automation access).
        /// </summary>
        int IPmXCPonUSBSettings.AlternateSettingNumber
        {
            // Automation read of the alternate setting, marshalled and flagged like the other
            // automation getters.
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // Self-bound delegate; the name must match get_AlternateSettingNumber on the
                    // interface.
                    STAInvoker.STACallWrapper<int> staFunc = (STAInvoker.STACallWrapper<int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<int>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBSettings.get_AlternateSettingNumber");
                    return this.m_STAInvoker.Call<int>(staFunc);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        return this.AlternateSettingNumber;
                    }
                }
            }
            // Automation write of the alternate setting; the gate below can veto it before the
            // device is touched.
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<int> staFunc = (STAInvoker.STACallWrapperVoid<int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<int>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBSettings.set_AlternateSettingNumber");
                    this.m_STAInvoker.Call(staFunc, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        // Check whether configuration changes are allowed
                        object[] paramData = (System.AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[]);
                        // A blocking slot needs length 2, a false bool first and a non-null string
                        // second; any other content leaves the write allowed.
                        if ((paramData != null) && (paramData.Length == 2) && (paramData[0] is bool))
                        {
                            if (!((bool)paramData[0]))
                            {
                                string reason = paramData[1] as string;
                                if (reason != null)
                                {
                                    throw new System.InvalidOperationException(reason);
                                }
                            }
                        }
                        // The public setter then performs the disconnected check and verification.
                        this.AlternateSettingNumber = value;
                    }
                }
            }
        }

        /// <summary>
        /// The USB interface number (automation access).
        /// </summary>
        int IPmXCPonUSBSettings.InterfaceNumber
        {
            // Automation read of the interface number, following the same pattern as the other
            // automation getters.
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // Delegate bound by name to get_InterfaceNumber so the invoker can re-enter
                    // this accessor.
                    STAInvoker.STACallWrapper<int> staFunc = (STAInvoker.STACallWrapper<int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<int>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBSettings.get_InterfaceNumber");
                    return this.m_STAInvoker.Call<int>(staFunc);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        return this.InterfaceNumber;
                    }
                }
            }
            // Automation write of the interface number; marshal, gate, then forward.
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<int> staFunc = (STAInvoker.STACallWrapperVoid<int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<int>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBSettings.set_InterfaceNumber");
                    this.m_STAInvoker.Call(staFunc, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        // Check whether configuration changes are allowed
                        object[] paramData = (System.AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[]);
                        // The configuration gate is repeated verbatim in each automation setter;
                        // the public setters do not perform it, so only automation writes can be
                        // vetoed this way.
                        if ((paramData != null) && (paramData.Length == 2) && (paramData[0] is bool))
                        {
                            if (!((bool)paramData[0]))
                            {
                                string reason = paramData[1] as string;
                                if (reason != null)
                                {
                                    throw new System.InvalidOperationException(reason);
                                }
                            }
                        }
                        // Hands the value to the public setter inside the flag scope.
                        this.InterfaceNumber = value;
                    }
                }
            }
        }

        /// <summary>
        /// The USB configuration number (automation access).
        /// </summary>
        int IPmXCPonUSBSettings.ConfigurationNumber
        {
            // Automation read of the configuration number, marshalled and flagged like the others.
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // Delegate bound by name to get_ConfigurationNumber for the STA handoff.
                    STAInvoker.STACallWrapper<int> staFunc = (STAInvoker.STACallWrapper<int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<int>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBSettings.get_ConfigurationNumber");
                    return this.m_STAInvoker.Call<int>(staFunc);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        return this.ConfigurationNumber;
                    }
                }
            }
            // Automation write of the configuration number; marshal, gate, then forward.
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<int> staFunc = (STAInvoker.STACallWrapperVoid<int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<int>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBSettings.set_ConfigurationNumber");
                    this.m_STAInvoker.Call(staFunc, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        // Check whether configuration changes are allowed
                        object[] paramData = (System.AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[]);
                        // Same two-item slot check; with {true, anything} or no slot at all, the
                        // write goes through.
                        if ((paramData != null) && (paramData.Length == 2) && (paramData[0] is bool))
                        {
                            if (!((bool)paramData[0]))
                            {
                                string reason = paramData[1] as string;
                                if (reason != null)
                                {
                                    throw new System.InvalidOperationException(reason);
                                }
                            }
                        }
                        // Forwards to the public setter, which may still reject the value through
                        // verification or throw on a failed write.
                        this.ConfigurationNumber = value;
                    }
                }
            }
        }

        #endregion

        #region PROPERTIES_VA

        #region AlternateSettingNumber

        /// <summary>
        /// The USB alternate setting number.
        /// </summary>
        [SortOrder(-2)]
        [LocalizableDescription("IDS_DESCRIPTION_ALTERNATE_SETTINGS_NUMBER", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnUsbDeviceExtension")]
        [DependencyInvokeBinding("ConnectionState", ConnectionState.Uninit)]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_ALTERNATE_SETTINGS_NUMBER", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnUsbDeviceExtension")]
        [HelpID(50401280)]
        public int AlternateSettingNumber
        {
            // Each get queries the platform for the device property named by
            // DEV_PROP_USB_ALTERNATE_SETTINGS; this class keeps no cached copy.
            get
            {
                object obj = null;

                // Read, and check whether the property value could be found
                if (!m_Platform.GetDevicePropertyValue(
                      DEV_PROP_USB_ALTERNATE_SETTINGS, out obj))
                {
                    // A false return from the platform becomes a COMException carrying the shared
                    // read-error text.
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }

                // Unboxing needs a boxed Int32 exactly: a boxed long or short throws
                // InvalidCastException, and a null value throws NullReferenceException.
                return (Int32)obj;
            }
            // Order matters here: disconnected check, then verification, then write, and the event
            // is raised only after a successful write.
            set
            {
                // Check whether the platform is disconnected
                m_Platform.CheckDeviceStateDisconnected();

                // Each of the five setters passes a different numeric identifier here; a null
                // result is taken as an invalid value, and the setter then returns silently
                // without writing or raising PropertyChanged.
                object obj = m_Platform.VerifyDevicePropertyValue(
                  67108868, value);

                // Check whether the property value is valid
                if (obj != null)
                {
                    // Write, and check whether the write process succeeded
                    if (!m_Platform.SetDevicePropertyValue(DEV_PROP_USB_ALTERNATE_SETTINGS, obj))
                    {
                        // A failed write surfaces as a COMException with the shared write-error
                        // text, and no event is raised.
                        throw new COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
                    }
                    else
                    {
                        // Fire the "PropertyChanged" event
                        if (PropertyChanged != null)
                        {
                            // The event argument must equal the public property name so listeners
                            // refresh the matching property.
                            this.PropertyChanged(this,
                              new System.ComponentModel.PropertyChangedEventArgs("AlternateSettingNumber"));
                        }
                    }
                }
            }
        }

        #endregion

        #region CMD_STIMEndpointNumber

        /// <summary>
        /// The endpoint number.
        /// </summary>
        [SortOrder(0)]
        [LocalizableDescription("IDS_DESCRIPTION_CMD_STIM_ENDPOINT_NUMBER", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnUsbDeviceExtension")]
        [DependencyInvokeBinding("ConnectionState", ConnectionState.Uninit)]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_CMD_STIM_ENDPOINT_NUMBER", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnUsbDeviceExtension")]
        [HelpID(50401281)]
        public int CMD_STIMEndpointNumber
        {
            // Reads the device property named by DEV_PROP_USB_CMD_ENDPOINT each time; same failure
            // rules as the alternate-setting getter.
            get
            {
                object obj = null;

                // Read, and check whether the property value could be found
                if (!m_Platform.GetDevicePropertyValue(
                      DEV_PROP_USB_CMD_ENDPOINT, out obj))
                {
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }

                // Same exact-Int32 unboxing requirement as the other getters.
                return (Int32)obj;
            }
            // Same check, verify, write, notify sequence as the alternate-setting setter.
            set
            {
                // Check whether the platform is disconnected
                m_Platform.CheckDeviceStateDisconnected();

                // The value handed to SetDevicePropertyValue is the object returned by
                // verification, not the raw int passed to this setter.
                object obj = m_Platform.VerifyDevicePropertyValue(
                  67108866, value);

                // Check whether the property value is valid
                if (obj != null)
                {
                    // Write, and check whether the write process succeeded
                    if (!m_Platform.SetDevicePropertyValue(DEV_PROP_USB_CMD_ENDPOINT, obj))
                    {
                        // The write is reported as failed only when SetDevicePropertyValue returns
                        // false.
                        throw new COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
                    }
                    else
                    {
                        // Fire the "PropertyChanged" event
                        if (PropertyChanged != null)
                        {
                            // Raised with "CMD_STIMEndpointNumber", so automation writes, which
                            // route through this setter, notify listeners as well.
                            this.PropertyChanged(this,
                              new System.ComponentModel.PropertyChangedEventArgs("CMD_STIMEndpointNumber"));
                        }
                    }
                }
            }
        }

        #endregion

        #region ConfigurationNumber

        /// <summary>
        /// The USB configuration number.
        /// </summary>
        [SortOrder(-4)]
        [LocalizableDescription("IDS_DESCRIPTION_CONFIGURATION_NUMBER", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnUsbDeviceExtension")]
        [DependencyInvokeBinding("ConnectionState", ConnectionState.Uninit)]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_CONFIGURATION_NUMBER", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnUsbDeviceExtension")]
        [HelpID(50401282)]
        public int ConfigurationNumber
        {
            // Reads the device property named by DEV_PROP_USB_CONFIGURATION_INDEX, which backs
            // ConfigurationNumber.
            get
            {
                object obj = null;

                // Read, and check whether the property value could be found
                if (!m_Platform.GetDevicePropertyValue(
                      DEV_PROP_USB_CONFIGURATION_INDEX, out obj))
                {
                    // Missing value: COMException with the read-error text.
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }

                return (Int32)obj;
            }
            // Configuration number setter; the disconnected check comes before verification.
            set
            {
                // Check whether the platform is disconnected
                m_Platform.CheckDeviceStateDisconnected();

                // Verification identifier for the configuration number; a null result skips the
                // write with no exception.
                object obj = m_Platform.VerifyDevicePropertyValue(
                  67108870, value);

                // Check whether the property value is valid
                if (obj != null)
                {
                    // Write, and check whether the write process succeeded
                    if (!m_Platform.SetDevicePropertyValue(DEV_PROP_USB_CONFIGURATION_INDEX, obj))
                    {
                        // The write goes to DEV_PROP_USB_CONFIGURATION_INDEX; a false result
                        // throws.
                        throw new COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
                    }
                    else
                    {
                        // Fire the "PropertyChanged" event
                        if (PropertyChanged != null)
                        {
                            // Notifies under "ConfigurationNumber" only after the device property
                            // was stored.
                            this.PropertyChanged(this,
                              new System.ComponentModel.PropertyChangedEventArgs("ConfigurationNumber"));
                        }
                    }
                }
            }
        }

        #endregion

        #region RES_ERR_DAQEndpointNumber

        /// <summary>
        /// The object associated with the setting of the RES_DAQ_ERR endpoint number.
        /// </summary>
        [SortOrder(-1)]
        [LocalizableDescription("IDS_DESCRIPTION_RES_ERR_DAQ_ENDPOINT_NUMBER", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnUsbDeviceExtension")]
        [DependencyInvokeBinding("ConnectionState", ConnectionState.Uninit)]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_RES_ERR_DAQ_ENDPOINT_NUMBER", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnUsbDeviceExtension")]
        [HelpID(50401283)]
        public int RES_ERR_DAQEndpointNumber
        {
            // Reads the device property named by DEV_PROP_USB_RES_ENDPOINT for the RES/ERR/DAQ
            // endpoint.
            get
            {
                object obj = null;

                // Read, and check whether the property value could be found
                if (!m_Platform.GetDevicePropertyValue(
                      DEV_PROP_USB_RES_ENDPOINT, out obj))
                {
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }

                // A non-Int32 stored value fails here rather than being converted.
                return (Int32)obj;
            }
            // RES/ERR/DAQ endpoint setter, following the same sequence as the others.
            set
            {
                // Check whether the platform is disconnected
                m_Platform.CheckDeviceStateDisconnected();

                // A null from verification means the new endpoint number is dropped silently.
                object obj = m_Platform.VerifyDevicePropertyValue(
                  67108867, value);

                // Check whether the property value is valid
                if (obj != null)
                {
                    // Write, and check whether the write process succeeded
                    if (!m_Platform.SetDevicePropertyValue(DEV_PROP_USB_RES_ENDPOINT, obj))
                    {
                        // Write failure is reported with the same shared write-error text as the
                        // other properties.
                        throw new COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
                    }
                    else
                    {
                        // Fire the "PropertyChanged" event
                        if (PropertyChanged != null)
                        {
                            // Notifies under "RES_ERR_DAQEndpointNumber", matching the public
                            // property name.
                            this.PropertyChanged(this,
                              new System.ComponentModel.PropertyChangedEventArgs("RES_ERR_DAQEndpointNumber"));
                        }
                    }
                }
            }
        }

        #endregion

        #region InterfaceNumber

        /// <summary>
        /// The USB interface number.
        /// </summary>
        [SortOrder(-3)]
        [LocalizableDescription("IDS_DESCRIPTION_INTERFACE_NUMBER", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnUsbDeviceExtension")]
        [DependencyInvokeBinding("ConnectionState", ConnectionState.Uninit)]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_INTERFACE_NUMBER", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnUsbDeviceExtension")]
        [HelpID(50401284)]
        public int InterfaceNumber
        {
            // Reads the device property named by DEV_PROP_USB_INTERFACE_NUMBER on every get.
            get
            {
                object obj = null;

                // Read, and check whether the property value could be found
                if (!m_Platform.GetDevicePropertyValue(
                      DEV_PROP_USB_INTERFACE_NUMBER, out obj))
                {
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }

                // Returns the unboxed Int32; a value of another boxed type throws.
                return (Int32)obj;
            }
            // Interface number setter; disconnected check, verification, write, then notification.
            set
            {
                // Check whether the platform is disconnected
                m_Platform.CheckDeviceStateDisconnected();

                // Verification identifier for the interface number; only a non-null result is
                // written.
                object obj = m_Platform.VerifyDevicePropertyValue(
                  67108869, value);

                // Check whether the property value is valid
                if (obj != null)
                {
                    // Write, and check whether the write process succeeded
                    if (!m_Platform.SetDevicePropertyValue(DEV_PROP_USB_INTERFACE_NUMBER, obj))
                    {
                        // A false write result throws before any event is raised.
                        throw new COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
                    }
                    else
                    {
                        // Fire the "PropertyChanged" event
                        if (PropertyChanged != null)
                        {
                            // Notifies under "InterfaceNumber" once the new value has been stored
                            // on the platform.
                            this.PropertyChanged(this,
                              new System.ComponentModel.PropertyChangedEventArgs("InterfaceNumber"));
                        }
                    }
                }
            }
        }

        #endregion

        #endregion
    }
}
