/*
 * Exposes one counter setting, packet counter validation, to automation clients through an
 * explicit interface property that forwards to the inherited member of the same name. If the
 * STAInvoker reports that the call is on the wrong thread, each accessor re-enters itself on the
 * invoker's thread through a delegate bound by name. Otherwise it runs inside an AutomationFlag
 * scope. Before writing, the setter checks the AppDomain slot "ConfigurationAllowed" and may
 * refuse with InvalidOperationException.
 */
using System;
using System.Runtime.InteropServices;

using torneTec.PlatformManagement.Automation;
using torneTec.Common.Automation;
using torneTec.PlatformObjects.XCP;

namespace torneTec.PlatformObjects
{
    /// <summary>
    /// platform counter settings
    /// </summary>
    [ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDispatch)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IPmXCPonUSBCounterSettings))]
    public class PmXCPonUSBCounterSettings : XCPCounterSettingsInternal, IPmXCPonUSBCounterSettings
    {
        /// <summary>
        /// Per-instance invoker that each accessor asks whether to marshal before it touches the
        /// base setting.
        /// </summary>
        private torneTec.Common.Automation.STAInvoker m_STAInvoker = new torneTec.Common.Automation.STAInvoker();

        /// <summary>
        /// Class constructor.
        /// </summary>
        /// <param name="platform">Associated device extension.</param>
        public PmXCPonUSBCounterSettings(torneTec.PlatformObjects.DeviceExtensionBase platform) :base(platform)
        {
        }

        #region IPmXCPCounterSettings Members
        /// <summary>
        /// indicates which monitoring of the packet data type is configured
        /// </summary>
        /// <value>Value indicating whether monitoring of the packet data type is enabled.</value>
        /// <remarks>If true, the packet data type is monitored.</remarks>
        bool IPmXCPonUSBCounterSettings.PacketCounterValidation
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The string must match the metadata name of the explicit getter, so renaming
                    // the interface or its namespace makes CreateDelegate fail at run time.
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<bool> staFunc = (torneTec.Common.Automation.STAInvoker.STACallWrapper<bool>)Delegate.CreateDelegate(typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<bool>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBCounterSettings.get_PacketCounterValidation");
                    return m_STAInvoker.Call<bool>(staFunc);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        // This resolves to the inherited class member, not this explicit interface
                        // property, so the getter does not recurse.
                        return this.PacketCounterValidation;
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<bool> staFunc = (torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<bool>)Delegate.CreateDelegate(typeof(torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<bool>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBCounterSettings.set_PacketCounterValidation");
                    m_STAInvoker.Call<bool>(staFunc, value);
                    // Without this return, the write would also run on the calling thread after
                    // the marshalled call.
                    return;
                }

                // read whether configuration is currently allowed
                System.Object[] automationData;
                System.String errorMessage;

                // set automation flag
                using (new AutomationFlag(true))
                {
                    // The expected shape is {Boolean allowed, String reason}, and any other shape,
                    // including an empty slot, lets the write through.
                    automationData = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as Object[];
                    // check whether the platform has been connected or is in an invalid state
                    if (automationData != null && automationData.Length == 2)
                    {
                        // Example: {false, "not connected"} throws with that message, while
                        // {false, null} or {true, ...} falls through to the write.
                        if ((automationData[0] is Boolean) && ((Boolean)automationData[0] == false))
                        {
                            errorMessage = automationData[1] as System.String;
                            if (errorMessage != null)
                            {
                                throw new System.InvalidOperationException(errorMessage);
                            }
                        }
                    }
                    // The value is assigned while the AutomationFlag is still active.
                    PacketCounterValidation = value;
                }
            }
        }
        #endregion IPmXCPCounterSettings Members
    }
}
