/*
 * Tests XcpOnUsbPlatform as the host sees it: the property grid metadata read through
 * TypeDescriptor, the device it creates, automation commands with the states they move and the
 * events they raise, device callbacks, and forwarding of logging properties. Most tests build a
 * fresh platform and attach RecordEvents before acting. The recorded list then holds every event
 * name in the order raised, so each expected array fixes both which events fire and their
 * sequence.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects;
using DEVICELib;
using Xunit;

// The configuration slot is process-wide, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace XcpOnUsbDeviceExtension.Tests
{
    /// <summary>Platform identity, metadata, commands and device-reported events.</summary>
    public class PlatformTests
    {
        /// <summary>
        /// Only events declared on these three interfaces are recorded; an event on any other
        /// interface goes unseen by RecordEvents.
        /// </summary>
        private static readonly Type[] s_EventInterfaces = { typeof(IConnectionEvents), typeof(ICalibrationEvents), typeof(IMeasurementEvents) };

        /// <summary>Subscribes to every platform event as the host does and records the names.</summary>
        internal static List<string> RecordEvents(XcpOnUsbPlatform platform)
        {
            // Handlers keep appending to this list after the method returns, so callers compare it
            // or clear it as events arrive.
            List<string> names = new List<string>();
            foreach (Type events in s_EventInterfaces)
            {
                foreach (EventInfo e in events.GetEvents())
                {
                    // Every handler is built as EventHandler<EventArgs>, so AddEventHandler throws
                    // if an event in these interfaces uses another delegate type. Since C# 5 the
                    // foreach variable e is fresh in each iteration, so each closure adds its own
                    // event's name.
                    e.AddEventHandler(platform, new EventHandler<EventArgs>((sender, args) => names.Add(e.Name)));
                }
            }
            return names;
        }

        [Fact]
        public void PropertyGridShowsLocalizedMetadata()
        {
            XcpOnUsbPlatform platform = new XcpOnUsbPlatform();
            // Descriptors from the instance carry the attributes and converters a property grid
            // uses, so categories, browsability and texts are checked as the host would show them.
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(platform);
            Assert.Equal("USB ECU selection", properties["ECUSelection"].Category);
            Assert.Equal("General settings", properties["GeneralSettings"].Category);
            // ExpandableObjectConverter lets the grid unfold ECUSelection into its own
            // sub-properties.
            Assert.IsType<ExpandableObjectConverter>(properties["ECUSelection"].Converter);
            foreach (string name in new[] { "DisplayName", "TypeInternal", "ActiveVariableDescriptionInternal" })
            {
                Assert.True(properties[name].IsBrowsable);
                // These three properties are hidden on DeviceExtensionBase, so the platform must
                // expose them as browsable again; the loop checks both sides for each name.
                Assert.False(TypeDescriptor.GetProperties(typeof(DeviceExtensionBase))[name].IsBrowsable);
            }

            // The nested settings objects have their own descriptors, which carry the display
            // names and descriptions; the expected strings are the English texts.
            PropertyDescriptor vendor = TypeDescriptor.GetProperties(platform.ECUSelection)["VendorIdentifier"];
            Assert.Equal("Vendor ID", vendor.DisplayName);
            Assert.Equal("The vendor ID of the USB interface. This value determines which USB ECU is used by this platform device.", vendor.Description);
            PropertyDescriptor counter = TypeDescriptor.GetProperties(platform.XCPonUSBTransportLayerSettings)["CounterSettings"];
            Assert.Equal("Counter Settings", counter.DisplayName);
        }

        [Fact]
        public void DeviceComesFromThePlatformsGuidAndSubModule()
        {
            XcpOnUsbPlatform platform = new XcpOnUsbPlatform();
            // IsType returns the device already cast, so SubModuleNumber can be read; 170 is the
            // submodule number the test expects on it.
            UsbEcuDevice device = Assert.IsType<UsbEcuDevice>(platform.Device);
            Assert.Equal(170, device.SubModuleNumber);
            // Type is read through the IPmXCPonUSBPlatform interface, the view automation has of
            // the platform.
            Assert.Equal(PlatformType.XcpOnUsb, ((IPmXCPonUSBPlatform)platform).Type);
        }

        [Fact]
        public void CommandsMoveTheStateAndReachTheDevice()
        {
            XcpOnUsbPlatform platform = new XcpOnUsbPlatform();
            IPmXCPonUSBPlatform automation = platform;
            // Recording starts before Connect so that PlatformConnected is caught.
            List<string> events = RecordEvents(platform);

            // Each Can* check must be true at its point in the sequence. The expected list has
            // Starting then Started for each start and one event for each stop, for connect and
            // for disconnect, with none from the page command.
            automation.Connect();
            Assert.Equal(ConnectionState.Connected, automation.ConnectionState);
            Assert.True(automation.CanStartMeasurement());
            automation.StartMeasurement();
            Assert.Equal(MeasurementState.Running, automation.MeasurementState);
            Assert.True(automation.CanStopMeasurement());
            automation.StopMeasurement();
            Assert.True(automation.CanStartOnlineCalibration());
            automation.StartOnlineCalibration();
            Assert.Equal(PlatformCalibrationState.Online, automation.CalibrationState);
            Assert.True(automation.CanStopOnlineCalibration());
            automation.StopOnlineCalibration();
            automation.CopyWorkingPageToReferencePage();
            // LastCommand holds the name of the command the device last executed; here it must be
            // the copy command.
            Assert.Equal("CopyWorkingPageToReferencePage", ((UsbEcuDevice)platform.Device).LastCommand);
            automation.Disconnect();

            Assert.Equal(ConnectionState.Disconnected, automation.ConnectionState);
            Assert.Equal(new[]
            {
                "PlatformConnected", "PlatformMeasurementStarting", "PlatformMeasurementStarted", "PlatformMeasurementStopped",
                "PlatformOnlineCalibrationStarting", "PlatformOnlineCalibrationStarted", "PlatformOnlineCalibrationStopped",
                "PlatformDisconnected",
            }, events);
        }

        [Fact]
        public void CommandsWhileDisconnectedFailOrAreRefused()
        {
            XcpOnUsbPlatform platform = new XcpOnUsbPlatform();
            IPmXCPonUSBPlatform automation = platform;
            List<string> events = RecordEvents(platform);

            // While disconnected the Can* checks report false, yet the start calls are not refused
            // with an exception: each raises its Starting event and then StartingFailed, and the
            // states stay Stopped and Offline.
            Assert.False(automation.CanStartMeasurement());
            Assert.False(automation.CanStartOnlineCalibration());
            automation.StartMeasurement();
            automation.StartOnlineCalibration();
            Assert.Equal(new[]
            {
                "PlatformMeasurementStarting", "PlatformMeasurementStartingFailed",
                "PlatformOnlineCalibrationStarting", "PlatformOnlineCalibrationStartingFailed",
            }, events);
            Assert.Equal(MeasurementState.Stopped, automation.MeasurementState);
            Assert.Equal(PlatformCalibrationState.Offline, automation.CalibrationState);

            // The five page commands behave differently: each must throw InvalidOperationException
            // while disconnected.
            Action[] pageCommands =
            {
                automation.ActivateDataPageFreezing, automation.PrepareECUForQuickStart, automation.ClearQuickStartConfiguration,
                automation.CopyWorkingPageToReferencePage, automation.CopyReferencePageToWorkingPage,
            };
            foreach (Action command in pageCommands)
            {
                Assert.Throws<InvalidOperationException>(command);
            }
            // LastCommand staying null shows that none of the five commands reached the device.
            Assert.Null(((UsbEcuDevice)platform.Device).LastCommand);
        }

        [Fact]
        public void DeviceCallbacksFireTheirEvents()
        {
            XcpOnUsbPlatform platform = new XcpOnUsbPlatform();
            List<string> events = RecordEvents(platform);
            // Device-side callback interfaces; each of their methods is invoked on the platform
            // with no arguments.
            Type[] deviceEvents = { typeof(IConnectionDeviceEvents), typeof(ICalibrationDeviceEvents), typeof(IMeasurementDeviceEvents) };
            int count = 0;
            foreach (Type callbacks in deviceEvents)
            {
                foreach (MethodInfo callback in callbacks.GetMethods())
                {
                    // Every callback must return 0 and raise exactly one event, named as the
                    // callback without its first two characters: OnPlatformConnected gives
                    // PlatformConnected. Clearing after each call keeps the single-event check per
                    // callback.
                    Assert.Equal(0, callback.Invoke(platform, null));
                    Assert.Equal(callback.Name.Substring(2), Assert.Single(events));
                    events.Clear();
                    count++;
                }
            }
            // 13 is the number of callback methods on the three interfaces together, so adding or
            // removing one fails this check.
            Assert.Equal(13, count);

            ((IConnectionEvents)platform).PlatformConnected += (sender, args) => throw new InvalidOperationException("handler failed");
            // An exception thrown by a handler must not escape the callback; OnPlatformConnected
            // is expected to return a nonzero code instead of 0.
            Assert.NotEqual(0, ((IConnectionDeviceEvents)platform).OnPlatformConnected());
        }

        [Fact]
        public void LoggingPropertiesAreForwardedToTheTransportLayerLogging()
        {
            XcpOnUsbPlatform platform = new XcpOnUsbPlatform();
            List<string> logging = new List<string>();
            List<string> all = new List<string>();
            // One listener on the transport layer logging object and one on the platform itself,
            // so forwarding and the platform's own notifications are seen apart.
            platform.XCPonUSBTransportLayerSettings.TransportLayerLogging.PropertyChanged += (sender, args) => logging.Add(args.PropertyName);
            platform.PropertyChanged += (sender, args) => all.Add(args.PropertyName);

            foreach (string name in new[] { "LogFileDir", "MaxFileSize", "USBVendorId" })
            {
                // Each name goes through the platform's OnSingleDevicePropertyChanged, which must
                // return 0 for all three.
                Assert.Equal(0, platform.OnSingleDevicePropertyChanged(name));
            }

            // Only LogFileDir and MaxFileSize are forwarded to the logging object, while the
            // platform raises PropertyChanged for all three names, USBVendorId included, in call
            // order.
            Assert.Equal(new[] { "LogFileDir", "MaxFileSize" }, logging);
            Assert.Equal(new[] { "LogFileDir", "MaxFileSize", "USBVendorId" }, all);
        }
    }
}
