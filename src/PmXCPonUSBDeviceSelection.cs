using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using DEVICELib;
using torneTec.Visualization.PropertyGrid;
using torneTec.Visualization;

using torneTec.PlatformManagement.Automation;

using torneTec.Common.Automation;

namespace torneTec.PlatformObjects
{
    /// <summary>
    /// Class representing the device selection settings.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [ComDefaultInterface(typeof(IPmXCPonUSBDeviceSelection))]
    public class PmXCPonUSBDeviceSelection : IPmXCPonUSBDeviceSelection, INotifyPropertyChanged
    {
        #region Constructors

        /// <summary>
        /// Class constructor.
        /// </summary>
        /// <param name="platform">Associated XCP on USB platform layer.</param>
        public PmXCPonUSBDeviceSelection(XcpOnUsbPlatform platform)
        {
            m_Platform = platform;
        }

        #endregion //Constructors

        #region Constants

        /// <summary>
        /// These names are the keys passed to the platform's device property get and set calls, and
        /// each must match the one the platform stores for that property.
        /// </summary>
        private const string DEV_PROP_USB_IF_DESCRIPTOR = "USBInterfaceDescriptorString";
        private const string DEV_PROP_USB_PRODUCT_ID = "USBProductId";
        private const string DEV_PROP_USB_VENDOR_ID = "USBVendorId";
        private const int vpdid_VendorId = 0x04000009;
        /// <summary>
        /// The three verify ids are consecutive, so 0x04000009, 0x0400000A and 0x0400000B go to
        /// vendor id, product id and interface descriptor in that order; reordering these lines
        /// changes which id each setter passes for verification.
        /// </summary>
        private const int vpdid_ProductId = vpdid_VendorId + 1;
        private const int vpdid_InterfaceStringDescriptor = vpdid_ProductId + 1;

        #endregion //Constants

        #region Members

        private XcpOnUsbPlatform m_Platform;
        private torneTec.Common.Automation.STAInvoker m_STAInvoker = new torneTec.Common.Automation.STAInvoker();
        #endregion // Members
        #region Properties

        /// <summary>
        /// Gets or sets the vendor identifier of the XCP device.
        /// </summary>
        /// <remarks>
        /// This property is only reliable if the associated PlatformManager platform is not connected.
        /// It may reset to a device specific default value when connecting the device. You cannot set
        /// this property while in connected state.
        /// Note: this method wraps its core implementation in VendorIdentifier, normal users should use this.
        /// </remarks>
        int IPmXCPonUSBDeviceSelection.VendorIdentifier
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The delegate is bound by the explicit interface member's full name, so
                    // renaming the interface, its namespace or this property breaks the lookup at
                    // run time rather than at compile time.
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<Int32> staFunc = (torneTec.Common.Automation.STAInvoker.STACallWrapper<Int32>)Delegate.CreateDelegate(typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<Int32>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBDeviceSelection.get_VendorIdentifier");
                    // When the invoker reports that a switch is needed, this same getter is run
                    // again through it and its result is returned unchanged.
                    return m_STAInvoker.Call<Int32>(staFunc);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        // The automation flag lives only for the read, so the public property sees
                        // the call as coming from automation.
                        return this.VendorIdentifier;
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<Int32> staFunc = (torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<Int32>)Delegate.CreateDelegate(typeof(torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<Int32>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBDeviceSelection.set_VendorIdentifier");
                    // The value is handed to the invoker, which runs this setter again; returning
                    // straight after keeps the configuration check from running twice.
                    m_STAInvoker.Call<Int32>(staFunc, value);
                    return;
                }

                // read whether configuration is currently allowed
                System.Object[] automationData;
                System.String errorMessage;

                // set automation flag
                using (new AutomationFlag(true))
                {
                    // The domain slot holds a two element array: a Boolean saying whether
                    // configuration is allowed, then the message to report when it is not.
                    automationData = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as Object[];
                    // check whether the platform has been connected or is in an invalid state
                    if (automationData != null && automationData.Length == 2)
                    {
                        // A write is refused only when the slot exists, has exactly two entries,
                        // the first is false and the second is a string; any other shape lets the
                        // write go ahead.
                        if ((automationData[0] is Boolean) && ((Boolean)automationData[0] == false))
                        {
                            errorMessage = automationData[1] as System.String;
                            if (errorMessage != null)
                            {
                                // The message from the slot becomes the exception text seen by the
                                // automation client.
                                throw new System.InvalidOperationException(errorMessage);
                            }
                        }
                    }
                    // write property
                    VendorIdentifier = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the product identifier of the XCP device
        /// </summary>
        /// <remarks>
        /// This property is only reliable if the associated PlatformManager platform is not connected.
        /// It may reset to a device specific default value when connecting the device. You cannot set
        /// this property while in connected state.
        /// Note: this method wraps its core implementation in ProductIdentifier, normal users should use this.
        /// </remarks>
        int IPmXCPonUSBDeviceSelection.ProductIdentifier
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // Bound by name like the vendor getter; the string must follow any rename of
                    // the interface or property.
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<Int32> staFunc = (torneTec.Common.Automation.STAInvoker.STACallWrapper<Int32>)Delegate.CreateDelegate(typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<Int32>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBDeviceSelection.get_ProductIdentifier");
                    return m_STAInvoker.Call<Int32>(staFunc);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        return this.ProductIdentifier;
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The setter re-enters through the invoker, and the early return keeps the
                    // check and write from happening twice.
                    torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<Int32> staFunc = (torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<Int32>)Delegate.CreateDelegate(typeof(torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<Int32>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBDeviceSelection.set_ProductIdentifier");
                    m_STAInvoker.Call<Int32>(staFunc, value);
                    return;
                }

                // read whether configuration is currently allowed
                System.Object[] automationData;
                System.String errorMessage;

                // set automation flag
                using (new AutomationFlag(true))
                {
                    // Same configuration gate as the vendor setter: an array of a Boolean and a
                    // message string.
                    automationData = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as Object[];
                    // check whether the platform has been connected or is in an invalid state
                    if (automationData != null && automationData.Length == 2)
                    {
                        if ((automationData[0] is Boolean) && ((Boolean)automationData[0] == false))
                        {
                            errorMessage = automationData[1] as System.String;
                            if (errorMessage != null)
                            {
                                throw new System.InvalidOperationException(errorMessage);
                            }
                        }
                    }
                    // write property
                    ProductIdentifier = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the interface string descriptor of the XCP device interface.
        /// </summary>
        /// <remarks>
        /// This property is only reliable if the associated PlatformManager platform is not connected.
        /// It may reset to a device specific default value when connecting the device. You cannot set
        /// this property while in connected state.
        /// Note: this method wraps its core implementation in InterfaceStringDescriptor, normal users should use this.
        /// </remarks>
        string IPmXCPonUSBDeviceSelection.InterfaceStringDescriptor
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // Bound by name like the other getters, so the string must be kept in step
                    // with the interface member.
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<String> staFunc = (torneTec.Common.Automation.STAInvoker.STACallWrapper<String>)Delegate.CreateDelegate(typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<String>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBDeviceSelection.get_InterfaceStringDescriptor");
                    return m_STAInvoker.Call<String>(staFunc);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        return this.InterfaceStringDescriptor;
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The setter re-enters through the invoker, and the early return keeps the
                    // check and write from happening twice.
                    torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<String> staFunc = (torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<String>)Delegate.CreateDelegate(typeof(torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<String>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBDeviceSelection.set_InterfaceStringDescriptor");
                    m_STAInvoker.Call<String>(staFunc, value);
                    return;
                }

                // read whether configuration is currently allowed
                System.Object[] automationData;
                System.String errorMessage;

                // set automation flag
                using (new AutomationFlag(true))
                {
                    // Same configuration gate as the other setters; only a false flag with a
                    // string message blocks the write.
                    automationData = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as Object[];
                    // check whether the platform has been connected or is in an invalid state
                    if (automationData != null && automationData.Length == 2)
                    {
                        if ((automationData[0] is Boolean) && ((Boolean)automationData[0] == false))
                        {
                            errorMessage = automationData[1] as System.String;
                            if (errorMessage != null)
                            {
                                throw new System.InvalidOperationException(errorMessage);
                            }
                        }
                    }
                    // write property
                    InterfaceStringDescriptor = value;
                }
            }
        }

        /// <summary>
        /// Gets the current state of the associated PlatformManager platform.
        /// </summary>
        [Browsable(false)]
        public ConnectionState ConnectionState
        {
            get
            {
                // Any failure while reading the platform state is swallowed and reported as
                // Disconnected, so this getter never throws.
                ConnectionState state = torneTec.PlatformManagement.Automation.ConnectionState.Disconnected;
                try
                {
                    state = m_Platform.ConnectionState;
                }
                catch (System.Exception) { } // just keep default state

                return state;
            }
        }
        #endregion //Properties

        #region VendorIdentifier
        /// <summary>
        /// Gets or sets the vendor identifier of the XCP device.
        /// </summary>
        /// <remarks>
        /// This property is only reliable if the associated PlatformManager platform is not connected.
        /// It may reset to a device specific default value when connecting the device. You cannot set
        /// this property while in connected state.
        /// </remarks>
        [SortOrder(0)]
        [LocalizableDescription("IDS_DESCRIPTION_VENDOR_IDENTIFIER", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnUsbDeviceExtension")]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_VENDOR_IDENTIFIER", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnUsbDeviceExtension")]
        [HelpID(50401287)]
        [DisplayFormat(DisplayFormat.Hexadecimal)]
        [DependencyInvokeBinding("ConnectionState", ConnectionState.Disconnected)]
        public Int32 VendorIdentifier
        {
            get
            {
                object value = null;
                // The read goes through the platform's device property store; a false return means
                // no value could be read, and that is reported to COM clients as an exception.
                if (m_Platform.GetDevicePropertyValue(DEV_PROP_USB_VENDOR_ID, out value) == false)
                {
                    throw new System.Runtime.InteropServices.COMException(torneTec.PlatformObjects.Common.Resources.CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }
                // The cast expects the stored value to be a boxed Int32 and throws if it is stored
                // as any other type.
                return (Int32)value;
            }

            set
            {
                m_Platform.CheckDeviceStateDisconnected();

                // call virtual function just to be correct
                object valueObject = m_Platform.VerifyDevicePropertyValue(vpdid_VendorId, value);

                // only set if precondition are fullfilled
                if (valueObject != null)
                {
                    // PropertyChanged is raised only after the platform accepts the value, so a
                    // failed write notifies no one.
                    if (m_Platform.SetDevicePropertyValue(DEV_PROP_USB_VENDOR_ID, valueObject) == false)
                    {
                        throw new System.Runtime.InteropServices.COMException(torneTec.PlatformObjects.Common.Resources.CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
                    }
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("VendorIdentifier"));
                    }
                }
            }
        }
        #endregion // VendorIdentifier

        #region ProductIdentifier
        /// <summary>
        /// Gets or sets the product identifier of the XCP device
        /// </summary>
        /// <remarks>
        /// This property is only reliable if the associated PlatformManager platform is not connected.
        /// It may reset to a device specific default value when connecting the device. You cannot set
        /// this property while in connected state.
        /// </remarks>
        [SortOrder(-1)]
        [LocalizableDescription("IDS_DESCRIPTION_PRODUCT_IDENTIFIER", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnUsbDeviceExtension")]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_PRODUCT_IDENTIFIER", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnUsbDeviceExtension")]
        [HelpID(50401286)]
        [DisplayFormat(DisplayFormat.Hexadecimal)]
        [DependencyInvokeBinding("ConnectionState", ConnectionState.Disconnected)]
        public Int32 ProductIdentifier
        {
            get
            {
                object value = null;
                // Read failure becomes a COM exception, and the stored value must be a boxed Int32
                // for the cast below.
                if (m_Platform.GetDevicePropertyValue(DEV_PROP_USB_PRODUCT_ID, out value) == false)
                {
                    throw new System.Runtime.InteropServices.COMException(torneTec.PlatformObjects.Common.Resources.CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }
                return (Int32)value;
            }

            set
            {
                m_Platform.CheckDeviceStateDisconnected();

                // call virtual function just to be correct
                object valueObject = m_Platform.VerifyDevicePropertyValue(vpdid_ProductId, value);

                // only set if precondition are fullfilled
                if (valueObject != null)
                {
                    if (m_Platform.SetDevicePropertyValue(DEV_PROP_USB_PRODUCT_ID, valueObject) == false)
                    {
                        throw new System.Runtime.InteropServices.COMException(torneTec.PlatformObjects.Common.Resources.CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
                    }
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("ProductIdentifier"));
                    }
                }
            }
        }
        #endregion // ProductIdentifier

        #region InterfaceStringDescriptor
        /// <summary>
        /// Gets or sets the interface string descriptor of the XCP device interface.
        /// </summary>
        /// <remarks>
        /// This property is only reliable if the associated PlatformManager platform is not connected.
        /// It may reset to a device specific default value when connecting the device. You cannot set
        /// this property while in connected state.
        /// </remarks>
        [SortOrder(-2)]
        [LocalizableDescription("IDS_DESCRIPTION_INTERFACE_STRING_DESCRIPTOR", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnUsbDeviceExtension")]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_INTERFACE_STRING_DESCRIPTOR", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnUsbDeviceExtension")]
        [HelpID(50401285)]
        [DependencyInvokeBinding("ConnectionState", ConnectionState.Disconnected)]
        public string InterfaceStringDescriptor
        {
            get
            {
                object value = null;
                // A read failure becomes a COM exception; a stored null comes back as null and a
                // non-string value fails the cast.
                if (m_Platform.GetDevicePropertyValue(DEV_PROP_USB_IF_DESCRIPTOR, out value) == false)
                {
                    throw new System.Runtime.InteropServices.COMException(torneTec.PlatformObjects.Common.Resources.CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }
                return (string)value;
            }

            set
            {
                m_Platform.CheckDeviceStateDisconnected();

                // call virtual function just to be correct
                object valueObject = m_Platform.VerifyDevicePropertyValue(vpdid_InterfaceStringDescriptor, value);

                // only set if precondition are fullfilled
                if (valueObject != null)
                {
                    if (m_Platform.SetDevicePropertyValue(DEV_PROP_USB_IF_DESCRIPTOR, valueObject) == false)
                    {
                        throw new System.Runtime.InteropServices.COMException(torneTec.PlatformObjects.Common.Resources.CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
                    }
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("InterfaceStringDescriptor"));
                    }
                }
            }
        }
        #endregion // InterfaceStringDescriptor

        #region PropertyChanged
        /// <summary>
        /// For internal use only
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion // PropertyChanged
    } // end of PmXCPonUSBDeviceSelection
}
