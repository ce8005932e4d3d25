/*
 * Tests how settings move between the automation interface, the platform's settings objects and
 * the device's property store. Reads through automation must return the platform's own objects,
 * and each write must land on the device under its own key and raise PropertyChanged. Writes are
 * also checked against the configuration lock held in AppDomain data, the device's value checks
 * and the connection state, and reads of settings that were never written are checked for errors.
 * Stored reads raw device values, so most tests check both the automation view and what the device
 * actually holds.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using torneTec.Common.Automation;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects;
using torneTec.PlatformObjects.Common.Resources;
using Xunit;

namespace XcpOnUsbDeviceExtension.Tests
{
    /// <summary>Settings read and written through automation, the lock and the device checks.</summary>
    public class SettingsTests
    {
        /// <summary>
        /// AppDomain data slot the platform is expected to consult before each settings write; the
        /// value is an object array of a bool and a message text.
        /// </summary>
        private const string CONFIGURATION_SLOT = "torneTec.PlatformManagement.Automation.ConfigurationAllowed";

        /// <summary>
        /// xUnit creates a new SettingsTests instance for each test, so every test starts with a
        /// new platform and an empty device store.
        /// </summary>
        private readonly XcpOnUsbPlatform m_Platform = new XcpOnUsbPlatform();
        private readonly IPmXCPonUSBPlatform m_Automation;

        public SettingsTests()
        {
            // Both fields refer to the same object, so a test can act through the automation
            // interface or the platform and compare the two.
            m_Automation = m_Platform;
        }

        private object Stored(string key)
        {
            object value;
            // A missing key fails the test here rather than returning null, so Stored also asserts
            // that the key was written.
            Assert.True(m_Platform.Device.GetPropertyValue(key, out value));
            return value;
        }

        [Fact]
        public void AutomationReadsReturnWhatThePlatformHolds()
        {
            // Reading every interface property by reflection checks that no top-level getter
            // throws on a new platform; the values are discarded.
            foreach (System.Reflection.PropertyInfo property in typeof(IPmXCPonUSBPlatform).GetProperties())
            {
                property.GetValue(m_Platform);
            }
            Assert.Same(m_Platform.ECUSelection, m_Automation.ECUSelection);
            Assert.Same(m_Platform.XCPonUSBSettings, m_Automation.XCPonUSBSettings);
            Assert.Same(m_Platform.XCPonUSBTransportLayerSettings, m_Automation.XCPonUSBTransportLayerSettings);
            Assert.Same(m_Platform.GeneralSettings, m_Automation.GeneralSettings);
            Assert.Equal(ConnectionState.Disconnected, m_Automation.ConnectionState);

            // writerThread starts equal to the caller's thread, so the assert fails if no event
            // fires. Because it is read right after the write, the write and its event must
            // already be finished when the setter returns, yet they must have run on a thread
            // other than the caller's.
            int callerThread = Thread.CurrentThread.ManagedThreadId;
            int writerThread = callerThread;
            m_Platform.ECUSelection.PropertyChanged += (sender, args) => writerThread = Thread.CurrentThread.ManagedThreadId;
            m_Automation.ECUSelection.VendorIdentifier = 1;
            Assert.NotEqual(callerThread, writerThread);
        }

        [Fact]
        public void CounterSettingsReadBackThroughAutomation()
        {
            IPmXCPonUSBCounterSettings counter = m_Automation.XCPonUSBTransportLayerSettings.CounterSettings;
            // A value written through the automation view must be readable both there and on the
            // platform's own counter settings object.
            counter.PacketCounterValidation = true;
            Assert.True(counter.PacketCounterValidation);
            Assert.True(m_Platform.XCPonUSBTransportLayerSettings.CounterSettings.PacketCounterValidation);
        }

        [Fact]
        public void GeneralSettingsReadBackThroughAutomation()
        {
            IPmXCPonUSBGeneralSettings general = m_Automation.GeneralSettings;
            // All eight general settings are written and then read back through the same
            // automation object.
            general.ConfirmAutomaticPageSwitch = true;
            general.VerifyPageConsistency = true;
            general.InitialPage = InitialPageType.ReferencePage;
            general.CrossRead = true;
            general.StartOnlineCalibrationBehavior = OnlineCalibrationBehavior.DownloadData;
            general.ResumeOnlineCalibrationBehavior = OnlineCalibrationBehavior.KeepEcuData;
            general.AutomaticReconnectBehavior = AutomaticReconnectBehavior.Always;
            general.DisplayStatusInformation = true;

            Assert.True(general.ConfirmAutomaticPageSwitch && general.VerifyPageConsistency && general.CrossRead && general.DisplayStatusInformation);
            Assert.Equal(InitialPageType.ReferencePage, general.InitialPage);
            Assert.Equal(OnlineCalibrationBehavior.DownloadData, general.StartOnlineCalibrationBehavior);
            Assert.Equal(OnlineCalibrationBehavior.KeepEcuData, general.ResumeOnlineCalibrationBehavior);
            Assert.Equal(AutomaticReconnectBehavior.Always, general.AutomaticReconnectBehavior);
            // Ask and DownloadData are accepted, while 99 cast to the enum is refused by both
            // Supports methods.
            Assert.True(general.SupportsStartOnlineCalibrationBehavior(OnlineCalibrationBehavior.Ask));
            Assert.True(general.SupportsResumeOnlineCalibrationBehavior(OnlineCalibrationBehavior.DownloadData));
            Assert.False(general.SupportsStartOnlineCalibrationBehavior((OnlineCalibrationBehavior)99));
            Assert.False(general.SupportsResumeOnlineCalibrationBehavior((OnlineCalibrationBehavior)99));
        }

        [Fact]
        public void ConfigurationLockRefusesOnlyFalseWithText()
        {
            // One write for each settings object, counter and general settings included, so the
            // lock is checked on every write path.
            Action[] writes =
            {
                () => m_Automation.ECUSelection.VendorIdentifier = 2,
                () => m_Automation.XCPonUSBSettings.CMD_STIMEndpointNumber = 2,
                () => m_Automation.XCPonUSBTransportLayerSettings.MessageBufferSize = 2,
                () => m_Automation.XCPonUSBTransportLayerSettings.CounterSettings.PacketCounterValidation = true,
                () => m_Automation.GeneralSettings.CrossRead = true,
            };
            try
            {
                // With false and a message in the slot, every write must throw
                // InvalidOperationException whose message is exactly that text.
                AppDomain.CurrentDomain.SetData(CONFIGURATION_SLOT, new object[] { false, "Locked by the host" });
                foreach (Action write in writes)
                {
                    Assert.Equal("Locked by the host", Assert.Throws<InvalidOperationException>(write).Message);
                }
                // Nothing was stored while locked: CrossRead and PacketCounterValidation are still
                // false and USBVendorId is absent from the device.
                Assert.False(m_Automation.GeneralSettings.CrossRead);
                Assert.False(m_Automation.XCPonUSBTransportLayerSettings.CounterSettings.PacketCounterValidation);
                Assert.False(m_Platform.Device.GetPropertyValue("USBVendorId", out _));

                // None of these four slots may block a write: true with a text, false with a null
                // text, false with no text, and no slot at all. Only a false flag together with a
                // message locks.
                foreach (object slot in new object[] { new object[] { true, "x" }, new object[] { false, null }, new object[] { false }, null })
                {
                    AppDomain.CurrentDomain.SetData(CONFIGURATION_SLOT, slot);
                    foreach (Action write in writes)
                    {
                        write();
                    }
                }
                // Values from the last round are read back: CrossRead true and vendor 2.
                Assert.True(m_Automation.GeneralSettings.CrossRead);
                Assert.Equal(2, m_Automation.ECUSelection.VendorIdentifier);
            }
            finally
            {
                // Clearing the slot in finally keeps a failed assert from leaving the process
                // locked for the tests that follow.
                AppDomain.CurrentDomain.SetData(CONFIGURATION_SLOT, null);
            }
        }

        [Fact]
        public void EcuSelectionIsStoredOnTheDevice()
        {
            List<string> changed = new List<string>();
            m_Platform.ECUSelection.PropertyChanged += (sender, args) => changed.Add(args.PropertyName);
            IPmXCPonUSBDeviceSelection selection = m_Automation.ECUSelection;
            // Each property has its own device key: VendorIdentifier is stored as USBVendorId,
            // ProductIdentifier as USBProductId, InterfaceStringDescriptor as
            // USBInterfaceDescriptorString.
            selection.VendorIdentifier = 0x1234;
            selection.ProductIdentifier = 0x5678;
            selection.InterfaceStringDescriptor = "XCP";

            Assert.Equal(0x1234, selection.VendorIdentifier);
            Assert.Equal(0x5678, selection.ProductIdentifier);
            Assert.Equal("XCP", selection.InterfaceStringDescriptor);
            Assert.Equal(0x1234, Stored("USBVendorId"));
            Assert.Equal(0x5678, Stored("USBProductId"));
            Assert.Equal("XCP", Stored("USBInterfaceDescriptorString"));
            // PropertyChanged must carry the property names, not the device keys, in write order.
            Assert.Equal(new[] { "VendorIdentifier", "ProductIdentifier", "InterfaceStringDescriptor" }, changed);
        }

        [Fact]
        public void UsbSettingsAreStoredOnTheDevice()
        {
            List<string> changed = new List<string>();
            m_Platform.XCPonUSBSettings.PropertyChanged += (sender, args) => changed.Add(args.PropertyName);
            IPmXCPonUSBSettings settings = m_Automation.XCPonUSBSettings;
            // The distinct values 1 to 5 show that no two settings share a device key; the keys
            // run from USBCMDEndpoint to USBConfigurationIndex, in the same order.
            settings.CMD_STIMEndpointNumber = 1;
            settings.RES_ERR_DAQEndpointNumber = 2;
            settings.AlternateSettingNumber = 3;
            settings.InterfaceNumber = 4;
            settings.ConfigurationNumber = 5;

            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, new[]
            {
                settings.CMD_STIMEndpointNumber, settings.RES_ERR_DAQEndpointNumber, settings.AlternateSettingNumber,
                settings.InterfaceNumber, settings.ConfigurationNumber,
            });
            Assert.Equal(new object[] { 1, 2, 3, 4, 5 }, new[]
            {
                Stored("USBCMDEndpoint"), Stored("USBRESEndpoint"), Stored("USBAlternateSettings"),
                Stored("USBInterfaceNumber"), Stored("USBConfigurationIndex"),
            });
            Assert.Equal(new[] { "CMD_STIMEndpointNumber", "RES_ERR_DAQEndpointNumber", "AlternateSettingNumber", "InterfaceNumber", "ConfigurationNumber" }, changed);
        }

        [Fact]
        public void TransportLayerSettingsAreStoredOnTheDevice()
        {
            List<string> changed = new List<string>();
            m_Platform.XCPonUSBTransportLayerSettings.PropertyChanged += (sender, args) => changed.Add(args.PropertyName);
            IPmXCPonUSBTransportLayerSettings settings = m_Automation.XCPonUSBTransportLayerSettings;
            settings.CommunicationThreadPriority = XCPThreadPriority.Highest;
            settings.InterpolateTimeStampValues = true;
            settings.MaximumDriverTransferSize = 4096;
            settings.MessageBufferSize = 512;
            settings.NumberOfTransportBuffers = 8;

            Assert.Equal(XCPThreadPriority.Highest, settings.CommunicationThreadPriority);
            Assert.True(settings.InterpolateTimeStampValues);
            Assert.Equal(new[] { 4096, 512, 8 }, new[] { settings.MaximumDriverTransferSize, settings.MessageBufferSize, settings.NumberOfTransportBuffers });
            // Not every value is stored as written: the priority enum becomes the string
            // THREAD_PRIORITY_HIGHEST and the bool true becomes the integer 1; the key
            // USBMeaurementThreadPriority is used as spelled.
            Assert.Equal(new object[] { "THREAD_PRIORITY_HIGHEST", 1, 4096, 512, 8 }, new[]
            {
                Stored("USBMeaurementThreadPriority"), Stored("USBTimeStampsInterpolation"), Stored("USBMaxDriverTransferSize"),
                Stored("USBMessageBufferSize"), Stored("USBNoOfTransportBuffer"),
            });
            Assert.Equal(new[] { "CommunicationThreadPriority", "InterpolateTimeStampValues", "MaximumDriverTransferSize", "MessageBufferSize", "NumberOfTransportBuffers" }, changed);
            // CounterSettings and TransportLayerLogging are the same objects in both views, and
            // two reads return the same instance rather than a new object each time.
            Assert.Same(m_Platform.XCPonUSBTransportLayerSettings.CounterSettings, settings.CounterSettings);
            Assert.Same(m_Platform.XCPonUSBTransportLayerSettings.TransportLayerLogging, settings.TransportLayerLogging);
            Assert.Same(settings.TransportLayerLogging, settings.TransportLayerLogging);
        }

        [Fact]
        public void SettingNeverWrittenGivesTheReadError()
        {
            // Four settings that are never written on a fresh device; each read must throw
            // COMException with the common read-error text as its message.
            Func<object>[] reads =
            {
                () => m_Automation.ECUSelection.InterfaceStringDescriptor,
                () => m_Automation.XCPonUSBSettings.InterfaceNumber,
                () => m_Automation.XCPonUSBTransportLayerSettings.InterpolateTimeStampValues,
                () => m_Automation.XCPonUSBTransportLayerSettings.CommunicationThreadPriority,
            };
            foreach (Func<object> read in reads)
            {
                Assert.Equal(CommonResources.IDS_EXCEPT_PROP_READ_ERROR, Assert.Throws<COMException>(() => read()).Message);
            }
            // A non-empty text keeps the message compare from passing on two empty strings.
            Assert.False(string.IsNullOrEmpty(CommonResources.IDS_EXCEPT_PROP_READ_ERROR));
        }

        [Fact]
        public void ThreadPriorityMapsBothWaysAndRefusesOthers()
        {
            IPmXCPonUSBTransportLayerSettings settings = m_Automation.XCPonUSBTransportLayerSettings;
            // stored[i] pairs with priorities[i]. Each round writes the enum and checks the stored
            // string, then writes the string straight to the device and reads the enum back, so
            // both directions are covered for all three values.
            string[] stored = { "THREAD_PRIORITY_NORMAL", "THREAD_PRIORITY_ABOVE_NORMAL", "THREAD_PRIORITY_HIGHEST" };
            XCPThreadPriority[] priorities = { XCPThreadPriority.Normal, XCPThreadPriority.AboveNormal, XCPThreadPriority.Highest };
            for (int i = 0; i < priorities.Length; i++)
            {
                settings.CommunicationThreadPriority = priorities[i];
                Assert.Equal(stored[i], Stored("USBMeaurementThreadPriority"));
                m_Platform.Device.SetPropertyValue("USBMeaurementThreadPriority", stored[i]);
                Assert.Equal(priorities[i], settings.CommunicationThreadPriority);
            }

            // 7 cast to the enum throws ArgumentException, and the stored value stays
            // THREAD_PRIORITY_HIGHEST from the last round. A stored string outside the three, such
            // as THREAD_PRIORITY_LOWEST, makes the read throw as well.
            Assert.Throws<ArgumentException>(() => settings.CommunicationThreadPriority = (XCPThreadPriority)7);
            Assert.Equal("THREAD_PRIORITY_HIGHEST", Stored("USBMeaurementThreadPriority"));
            m_Platform.Device.SetPropertyValue("USBMeaurementThreadPriority", "THREAD_PRIORITY_LOWEST");
            Assert.Throws<ArgumentException>(() => settings.CommunicationThreadPriority);
        }

        [Fact]
        public void DeviceVerifiesValuesBeforeTheyAreWritten()
        {
            List<string> changed = new List<string>();
            m_Platform.ECUSelection.PropertyChanged += (sender, args) => changed.Add(args.PropertyName);
            // Written through the platform object, 0x12345 is not refused: it is corrected to
            // 0xFFFF and raises one change event.
            m_Platform.ECUSelection.VendorIdentifier = 0x12345;
            Assert.Equal(0xFFFF, Stored("USBVendorId"));
            // Through automation, the same value and an endpoint of 0 both throw ArgumentException
            // and change nothing: the vendor stays 0xFFFF, USBCMDEndpoint is never stored and no
            // second event fires.
            Assert.Throws<ArgumentException>(() => m_Automation.ECUSelection.VendorIdentifier = 0x12345);
            Assert.Throws<ArgumentException>(() => m_Automation.XCPonUSBSettings.CMD_STIMEndpointNumber = 0);
            Assert.Equal(0xFFFF, Stored("USBVendorId"));
            Assert.False(m_Platform.Device.GetPropertyValue("USBCMDEndpoint", out _));
            Assert.Equal(new[] { "VendorIdentifier" }, changed);

            object value = "wrong type";
            // The property ids are passed as they stand. A string for 0x04000009 gives null and
            // false and leaves value unchanged, while 3 for 0x04000002 passes and stays 3.
            Assert.Null(m_Platform.VerifyDevicePropertyValue(0x04000009, value));
            Assert.False(m_Platform.VerifyDevicePropertyValueAndCorrect(0x04000009, ref value));
            Assert.Equal("wrong type", value);
            object inRange = 3;
            Assert.True(m_Platform.VerifyDevicePropertyValueAndCorrect(0x04000002, ref inRange));
            Assert.Equal(3, inRange);
            // While an AutomationFlag(true) is alive, both methods throw ArgumentException for the
            // same wrong-typed value instead of returning null or false; the using block disposes
            // the flag at its end.
            using (new AutomationFlag(true))
            {
                Assert.Throws<ArgumentException>(() => m_Platform.VerifyDevicePropertyValue(0x04000009, value));
                Assert.Throws<ArgumentException>(() => m_Platform.VerifyDevicePropertyValueAndCorrect(0x04000009, ref value));
            }
        }

        [Fact]
        public void SettingsAreRefusedWhileConnected()
        {
            // The vendor is written before Connect so that the read-back after the refused writes
            // can show it is unchanged.
            m_Automation.ECUSelection.VendorIdentifier = 0x1234;
            m_Automation.Connect();
            // Once connected, every write throws InvalidOperationException, even priority 7, which
            // otherwise gives ArgumentException; so the connection check runs before the value
            // check.
            Action[] writes =
            {
                () => m_Automation.ECUSelection.VendorIdentifier = 0x4321,
                () => m_Automation.XCPonUSBSettings.ConfigurationNumber = 1,
                () => m_Automation.XCPonUSBTransportLayerSettings.NumberOfTransportBuffers = 1,
                () => m_Automation.XCPonUSBTransportLayerSettings.CommunicationThreadPriority = (XCPThreadPriority)7,
                () => m_Automation.XCPonUSBTransportLayerSettings.InterpolateTimeStampValues = true,
            };
            foreach (Action write in writes)
            {
                Assert.Throws<InvalidOperationException>(write);
            }
            Assert.Equal(0x1234, m_Automation.ECUSelection.VendorIdentifier);
            // The refused ConfigurationNumber write left no USBConfigurationIndex on the device.
            Assert.False(m_Platform.Device.GetPropertyValue("USBConfigurationIndex", out _));
        }
    }
}
