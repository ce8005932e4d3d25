/*
 * Exposes a device platform's general calibration settings to COM automation clients through the
 * explicitly implemented IPmXCPonUSBGeneralSettings interface. Every interface member follows one
 * pattern. When m_STAInvoker reports InvokeRequired, the same member is wrapped in a delegate and
 * routed through m_STAInvoker.Call. Otherwise the work runs inside an AutomationFlag(true) scope
 * and forwards to the like-named members inherited from CalibrationPlatformGeneralSettings. Each
 * setter first reads the "ConfigurationAllowed" entry from the current AppDomain's data and may
 * refuse the change with an InvalidOperationException before anything is written.
 */
using System;
using System.Runtime.InteropServices;

using torneTec.PlatformManagement;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.Common;

using torneTec.Common;
using torneTec.Common.Automation;


namespace torneTec.PlatformObjects
{
  /// <summary>
  /// COM clients see IPmXCPonUSBGeneralSettings as this class's default interface. AutoDispatch
  /// gives the class interface late-bound dispatch access only.
  /// </summary>
  [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDispatch), ComDefaultInterface(typeof(IPmXCPonUSBGeneralSettings))]
  public class PmXCPonUSBGeneralSettings : CalibrationPlatformGeneralSettings, IPmXCPonUSBGeneralSettings
  {
    /// <summary>
    /// Each instance gets its own invoker. Every interface member queries it first and uses it to
    /// re-enter itself when InvokeRequired is true.
    /// </summary>
    STAInvoker m_STAInvoker = new STAInvoker();

    /// <summary>
    /// All state lives in the base class; this constructor only passes the platform on.
    /// </summary>
    public PmXCPonUSBGeneralSettings(DeviceExtensionBase platform)
      : base(platform)
    { }

    #region IPmXCPonUSBGeneralSettings Members

    /// <summary>
    /// This is an explicit implementation, so it is reachable only through an
    /// IPmXCPonUSBGeneralSettings reference such as a COM client's. The identical getter and setter
    /// shape is repeated for every property below.
    /// </summary>
    bool IPmXCPonUSBGeneralSettings.ConfirmAutomaticPageSwitch
    {
      get
      {
        // When a switch is required, the call is handed off and this accessor's own code below is
        // not run on the current call.
        if (m_STAInvoker.InvokeRequired == true)
        {
          // The string must be the full interface name followed by the accessor name, because that
          // is how the runtime names explicitly implemented accessors. If it does not match,
          // CreateDelegate throws ArgumentException, so renaming the interface or its namespace
          // requires updating every such string in this file.
          STAInvoker.STACallWrapper<bool> del = (STAInvoker.STACallWrapper<bool>)System.Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBGeneralSettings.get_ConfirmAutomaticPageSwitch");
          return m_STAInvoker.Call(del);
        }

        // The flag scope is disposed when the block exits, including when the inner call throws.
        using (new AutomationFlag(true))
        {
          // An explicit interface member cannot be reached as this.X, so this resolves to the
          // inherited class member rather than recursing into this accessor.
          return this.ConfirmAutomaticPageSwitch;
        }
      }
      set
      {
        // The value travels as the delegate's argument, so the re-entered setter receives the same
        // value and repeats the permission check itself.
        if (m_STAInvoker.InvokeRequired == true)
        {
          STAInvoker.STACallWrapperVoid<bool> del = (STAInvoker.STACallWrapperVoid<bool>)System.Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<bool>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBGeneralSettings.set_ConfirmAutomaticPageSwitch");
          m_STAInvoker.Call(del, value);
          return;
        }

        // The permission check runs inside the flag scope, so any exception thrown by the check
        // still disposes the flag.
        using (new AutomationFlag(true))
        {
          // Check if the PlatformConfiguration object was created by the automation object
          object[] automationData = System.AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
          // A refusal needs all four conditions: the entry exists, it is an object[] of exactly
          // two elements, and its first element is the boolean false. For example, { true, "msg"
          // }, a three-element array, or a non-array entry all let the write proceed.
          if ((automationData != null) && (automationData.Length == 2) && (automationData[0] is bool) && (false == (bool)(automationData[0])))
          {
            // For example, { false, "locked" } throws with the message "locked". However, { false,
            // null } or { false, 42 } turns the as-cast into null, and the write goes ahead
            // anyway.
            string errorMessage = automationData[1] as string;
            if (errorMessage != null)
              throw new System.InvalidOperationException(errorMessage);
          }

          // The write is reached only when the check above did not throw, and it goes to the
          // inherited property, so any validation lives there.
          this.ConfirmAutomaticPageSwitch = value;
        }
      }
    }

    /// <summary>
    /// Same dispatch, flag scope and permission check as ConfirmAutomaticPageSwitch; only the
    /// accessor names in the delegate strings and the forwarded property differ.
    /// </summary>
    bool IPmXCPonUSBGeneralSettings.VerifyPageConsistency
    {
      get
      {
        if (m_STAInvoker.InvokeRequired == true)
        {
          STAInvoker.STACallWrapper<bool> del = (STAInvoker.STACallWrapper<bool>)System.Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBGeneralSettings.get_VerifyPageConsistency");
          return m_STAInvoker.Call(del);
        }

        using (new AutomationFlag(true))
        {
          return this.VerifyPageConsistency;
        }
      }
      set
      {
        if (m_STAInvoker.InvokeRequired == true)
        {
          STAInvoker.STACallWrapperVoid<bool> del = (STAInvoker.STACallWrapperVoid<bool>)System.Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<bool>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBGeneralSettings.set_VerifyPageConsistency");
          m_STAInvoker.Call(del, value);
          return;
        }

        using (new AutomationFlag(true))
        {
          // Check if the PlatformConfiguration object was created by the automation object
          object[] automationData = System.AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
          if ((automationData != null) && (automationData.Length == 2) && (automationData[0] is bool) && (false == (bool)(automationData[0])))
          {
            string errorMessage = automationData[1] as string;
            if (errorMessage != null)
              throw new System.InvalidOperationException(errorMessage);
          }

          // The write goes to the inherited VerifyPageConsistency member, not back into this
          // explicit setter.
          this.VerifyPageConsistency = value;
        }
      }
    }

    /// <summary>
    /// The setter passes the value on unchanged and does no range check here.
    /// </summary>
    InitialPageType IPmXCPonUSBGeneralSettings.InitialPage
    {
      get
      {
        if (m_STAInvoker.InvokeRequired == true)
        {
          // The delegate type must use the property's own enum type, InitialPageType, to match the
          // accessor's signature. Otherwise CreateDelegate fails at runtime.
          STAInvoker.STACallWrapper<InitialPageType> del = (STAInvoker.STACallWrapper<InitialPageType>)System.Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<InitialPageType>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBGeneralSettings.get_InitialPage");
          return m_STAInvoker.Call(del);
        }

        using (new AutomationFlag(true))
        {
          return this.InitialPage;
        }
      }
      set
      {
        if (m_STAInvoker.InvokeRequired == true)
        {
          // The enum value is forwarded as-is to the re-entered setter.
          STAInvoker.STACallWrapperVoid<InitialPageType> del = (STAInvoker.STACallWrapperVoid<InitialPageType>)System.Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<InitialPageType>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBGeneralSettings.set_InitialPage");
          m_STAInvoker.Call(del, value);
          return;
        }

        using (new AutomationFlag(true))
        {
          // Check if the PlatformConfiguration object was created by the automation object
          object[] automationData = System.AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
          // This repeats the same two-element refusal rule used by every other setter in this
          // file.
          if ((automationData != null) && (automationData.Length == 2) && (automationData[0] is bool) && (false == (bool)(automationData[0])))
          {
            string errorMessage = automationData[1] as string;
            if (errorMessage != null)
              throw new System.InvalidOperationException(errorMessage);
          }

          this.InitialPage = value;
        }
      }
    }


    /// <summary>
    /// Unlike the other properties, the setter here has no blank line before the flag scope, but
    /// its logic is identical to the setters above.
    /// </summary>
    bool IPmXCPonUSBGeneralSettings.CrossRead
    {
      get
      {
        if (m_STAInvoker.InvokeRequired == true)
        {
          STAInvoker.STACallWrapper<bool> del = (STAInvoker.STACallWrapper<bool>)System.Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBGeneralSettings.get_CrossRead");
          return m_STAInvoker.Call(del);
        }

        using (new AutomationFlag(true))
        {
          return this.CrossRead;
        }
      }
      set
      {
        if (m_STAInvoker.InvokeRequired == true)
        {
          STAInvoker.STACallWrapperVoid<bool> del = (STAInvoker.STACallWrapperVoid<bool>)System.Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<bool>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBGeneralSettings.set_CrossRead");
          m_STAInvoker.Call(del, value);
          return;
        }
        // The permission check is repeated here rather than shared, so a change to the rule must
        // be made in each setter.
        using (new AutomationFlag(true))
        {
          // Check if the PlatformConfiguration object was created by the automation object
          object[] automationData = System.AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
          if ((automationData != null) && (automationData.Length == 2) && (automationData[0] is bool) && (false == (bool)(automationData[0])))
          {
            string errorMessage = automationData[1] as string;
            if (errorMessage != null)
              throw new System.InvalidOperationException(errorMessage);
          }
          this.CrossRead = value;
        }
      }
    }

    /// <summary>
    /// This property and ResumeOnlineCalibrationBehavior share the OnlineCalibrationBehavior enum
    /// but forward to separate inherited members.
    /// </summary>
    OnlineCalibrationBehavior IPmXCPonUSBGeneralSettings.StartOnlineCalibrationBehavior
    {
      get
      {
        if (m_STAInvoker.InvokeRequired == true)
        {
          STAInvoker.STACallWrapper<OnlineCalibrationBehavior> del = (STAInvoker.STACallWrapper<OnlineCalibrationBehavior>)System.Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<OnlineCalibrationBehavior>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBGeneralSettings.get_StartOnlineCalibrationBehavior");
          return m_STAInvoker.Call(del);
        }

        using (new AutomationFlag(true))
        {
          // This reads the inherited StartOnlineCalibrationBehavior member.
          return this.StartOnlineCalibrationBehavior;
        }
      }
      set
      {
        if (m_STAInvoker.InvokeRequired == true)
        {
          STAInvoker.STACallWrapperVoid<OnlineCalibrationBehavior> del = (STAInvoker.STACallWrapperVoid<OnlineCalibrationBehavior>)System.Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<OnlineCalibrationBehavior>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBGeneralSettings.set_StartOnlineCalibrationBehavior");
          m_STAInvoker.Call(del, value);
          return;
        }

        using (new AutomationFlag(true))
        {
          // Check if the PlatformConfiguration object was created by the automation object
          object[] automationData = System.AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
          if ((automationData != null) && (automationData.Length == 2) && (automationData[0] is bool) && (false == (bool)(automationData[0])))
          {
            string errorMessage = automationData[1] as string;
            if (errorMessage != null)
              throw new System.InvalidOperationException(errorMessage);
          }

          this.StartOnlineCalibrationBehavior = value;
        }
      }
    }

    /// <summary>
    /// Same structure as StartOnlineCalibrationBehavior, with "Resume" in both delegate strings and
    /// the forwarded member name.
    /// </summary>
    OnlineCalibrationBehavior IPmXCPonUSBGeneralSettings.ResumeOnlineCalibrationBehavior
    {
      get
      {
        if (m_STAInvoker.InvokeRequired == true)
        {
          STAInvoker.STACallWrapper<OnlineCalibrationBehavior> del = (STAInvoker.STACallWrapper<OnlineCalibrationBehavior>)System.Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<OnlineCalibrationBehavior>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBGeneralSettings.get_ResumeOnlineCalibrationBehavior");
          return m_STAInvoker.Call(del);
        }

        using (new AutomationFlag(true))
        {
          return this.ResumeOnlineCalibrationBehavior;
        }
      }
      set
      {
        if (m_STAInvoker.InvokeRequired == true)
        {
          STAInvoker.STACallWrapperVoid<OnlineCalibrationBehavior> del = (STAInvoker.STACallWrapperVoid<OnlineCalibrationBehavior>)System.Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<OnlineCalibrationBehavior>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBGeneralSettings.set_ResumeOnlineCalibrationBehavior");
          m_STAInvoker.Call(del, value);
          return;
        }

        using (new AutomationFlag(true))
        {
          // Check if the PlatformConfiguration object was created by the automation object
          object[] automationData = System.AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
          if ((automationData != null) && (automationData.Length == 2) && (automationData[0] is bool) && (false == (bool)(automationData[0])))
          {
            string errorMessage = automationData[1] as string;
            if (errorMessage != null)
              throw new System.InvalidOperationException(errorMessage);
          }

          this.ResumeOnlineCalibrationBehavior = value;
        }
      }
    }

    /// <summary>
    /// The property and its enum type share a name. Inside the class,
    /// this.AutomaticReconnectBehavior in the accessors below still refers to the inherited member,
    /// not the type.
    /// </summary>
    AutomaticReconnectBehavior IPmXCPonUSBGeneralSettings.AutomaticReconnectBehavior
    {
      get
      {
        if (m_STAInvoker.InvokeRequired == true)
        {
          STAInvoker.STACallWrapper<AutomaticReconnectBehavior> del = (STAInvoker.STACallWrapper<AutomaticReconnectBehavior>)System.Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<AutomaticReconnectBehavior>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBGeneralSettings.get_AutomaticReconnectBehavior");
          return m_STAInvoker.Call(del);
        }

        using (new AutomationFlag(true))
        {
          return this.AutomaticReconnectBehavior;
        }
      }
      set
      {
        if (m_STAInvoker.InvokeRequired == true)
        {
          STAInvoker.STACallWrapperVoid<AutomaticReconnectBehavior> del = (STAInvoker.STACallWrapperVoid<AutomaticReconnectBehavior>)System.Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<AutomaticReconnectBehavior>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBGeneralSettings.set_AutomaticReconnectBehavior");
          m_STAInvoker.Call(del, value);
          return;
        }

        using (new AutomationFlag(true))
        {
          // Check if the PlatformConfiguration object was created by the automation object
          object[] automationData = System.AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
          if ((automationData != null) && (automationData.Length == 2) && (automationData[0] is bool) && (false == (bool)(automationData[0])))
          {
            string errorMessage = automationData[1] as string;
            if (errorMessage != null)
              throw new System.InvalidOperationException(errorMessage);
          }

          this.AutomaticReconnectBehavior = value;
        }
      }
    }

    /// <summary>
    /// This is the last property and follows the same boolean pattern as
    /// ConfirmAutomaticPageSwitch.
    /// </summary>
    bool IPmXCPonUSBGeneralSettings.DisplayStatusInformation
    {
      get
      {
        if (m_STAInvoker.InvokeRequired == true)
        {
          STAInvoker.STACallWrapper<bool> del = (STAInvoker.STACallWrapper<bool>)System.Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBGeneralSettings.get_DisplayStatusInformation");
          return m_STAInvoker.Call(del);
        }

        using (new AutomationFlag(true))
        {
          return this.DisplayStatusInformation;
        }
      }
      set
      {
        if (m_STAInvoker.InvokeRequired == true)
        {
          STAInvoker.STACallWrapperVoid<bool> del = (STAInvoker.STACallWrapperVoid<bool>)System.Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<bool>), this, "torneTec.PlatformManagement.Automation.IPmXCPonUSBGeneralSettings.set_DisplayStatusInformation");
          m_STAInvoker.Call(del, value);
          return;
        }

        using (new AutomationFlag(true))
        {
          // Check if the PlatformConfiguration object was created by the automation object
          object[] automationData = System.AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
          // A refusal here leaves DisplayStatusInformation unchanged, because the write comes
          // after the check.
          if ((automationData != null) && (automationData.Length == 2) && (automationData[0] is bool) && (false == (bool)(automationData[0])))
          {
            string errorMessage = automationData[1] as string;
            if (errorMessage != null)
              throw new System.InvalidOperationException(errorMessage);
          }

          this.DisplayStatusInformation = value;
        }
      }
    }

    /// <summary>
    /// Unlike the properties, the two query methods build their delegate from a method group
    /// instead of a name string, so a renamed member fails at compile time rather than at runtime.
    /// Neither query method performs the ConfigurationAllowed check.
    /// </summary>
    bool IPmXCPonUSBGeneralSettings.SupportsStartOnlineCalibrationBehavior(OnlineCalibrationBehavior behavior)
    {
      if (m_STAInvoker.InvokeRequired == true)
      {
        // The cast to the interface is needed to name the explicit implementation; the resulting
        // delegate points back at this same method.
        STAInvoker.STACallWrapper<bool, OnlineCalibrationBehavior> del = new STAInvoker.STACallWrapper<bool, OnlineCalibrationBehavior>(((IPmXCPonUSBGeneralSettings)this).SupportsStartOnlineCalibrationBehavior);
        // The argument is forwarded to the invoker and its bool result returned.
        return m_STAInvoker.Call(del, behavior);
      }

      using (new AutomationFlag(true))
      {
        // The base keyword calls the inherited method directly, not this explicit implementation,
        // so no recursion occurs.
        return base.SupportsStartOnlineCalibrationBehavior(behavior);
      }
    }

    /// <summary>
    /// This mirrors SupportsStartOnlineCalibrationBehavior for the resume case.
    /// </summary>
    bool IPmXCPonUSBGeneralSettings.SupportsResumeOnlineCalibrationBehavior(OnlineCalibrationBehavior behavior)
    {
      if (m_STAInvoker.InvokeRequired == true)
      {
        // The delegate again targets this explicit method through the interface cast.
        STAInvoker.STACallWrapper<bool, OnlineCalibrationBehavior> del = new STAInvoker.STACallWrapper<bool, OnlineCalibrationBehavior>(((IPmXCPonUSBGeneralSettings)this).SupportsResumeOnlineCalibrationBehavior);
        return m_STAInvoker.Call(del, behavior);
      }

      using (new AutomationFlag(true))
      {
        // The answer comes entirely from the inherited SupportsResumeOnlineCalibrationBehavior for
        // the given behavior.
        return base.SupportsResumeOnlineCalibrationBehavior(behavior);
      }
    }

    #endregion
  }
}
