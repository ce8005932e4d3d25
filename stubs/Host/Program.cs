// Stand-in for the host program: it creates one XCP on USB platform, prints its events and runs
// automation commands, one a line, late-bound through the automation interfaces as a dispatch
// client would.
using System;
using System.IO;
using System.Reflection;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects;

namespace torneTec.PlatformManagement.Host
{
    public static class Program
    {
        private const string CONFIGURATION_SLOT = "torneTec.PlatformManagement.Automation.ConfigurationAllowed";

        public static int Main(string[] args)
        {
            XcpOnUsbPlatform platform = new XcpOnUsbPlatform();
            foreach (Type events in new[] { typeof(IConnectionEvents), typeof(ICalibrationEvents), typeof(IMeasurementEvents) })
            {
                foreach (EventInfo e in events.GetEvents())
                {
                    e.AddEventHandler(platform, new EventHandler<EventArgs>((sender, eventArgs) => Console.WriteLine("event " + e.Name)));
                }
            }

            TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
            string line;
            while ((line = input.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                try
                {
                    Run(platform, line);
                }
                catch (Exception e)
                {
                    if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                    Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
                }
            }
            return 0;
        }

        /// <summary>Runs one command line.</summary>
        private static void Run(XcpOnUsbPlatform platform, string line)
        {
            if (line == "unlock")
            {
                AppDomain.CurrentDomain.SetData(CONFIGURATION_SLOT, null);
                return;
            }
            if (line.StartsWith("lock "))
            {
                AppDomain.CurrentDomain.SetData(CONFIGURATION_SLOT, new object[] { false, line.Substring(5) });
                return;
            }

            int assign = line.IndexOf('=');
            int open = line.IndexOf('(');
            string path = (assign >= 0 ? line.Substring(0, assign) : open >= 0 ? line.Substring(0, open) : line).Trim();
            string[] names = path.Split('.');
            object target = platform;
            Type type = typeof(IPmXCPonUSBPlatform);
            for (int i = 0; i < names.Length - 1; i++)
            {
                PropertyInfo step = Property(type, names[i]);
                target = step.GetValue(target);
                type = step.PropertyType;
            }
            string last = names[names.Length - 1];

            if (assign >= 0)
            {
                PropertyInfo property = Property(type, last);
                property.SetValue(target, Parse(line.Substring(assign + 1).Trim(), property.PropertyType));
            }
            else if (open >= 0)
            {
                MethodInfo method = type.GetMethod(last) ?? throw new MissingMemberException(type.Name, last);
                string argument = line.Substring(open + 1, line.LastIndexOf(')') - open - 1).Trim();
                ParameterInfo[] parameters = method.GetParameters();
                object[] values = parameters.Length == 0 ? null : new[] { Parse(argument, parameters[0].ParameterType) };
                object result = method.Invoke(target, values);
                if (method.ReturnType != typeof(void)) Console.WriteLine(path + "(" + argument + ") = " + result);
            }
            else
            {
                Console.WriteLine(path + " = " + Property(type, last).GetValue(target));
            }
        }

        private static PropertyInfo Property(Type type, string name)
        {
            return type.GetProperty(name) ?? throw new MissingMemberException(type.Name, name);
        }

        /// <summary>Reads an int in decimal or 0x hex, a bool, an enum name or a text.</summary>
        private static object Parse(string text, Type type)
        {
            if (type == typeof(int))
            {
                return text.StartsWith("0x", StringComparison.OrdinalIgnoreCase) ? Convert.ToInt32(text.Substring(2), 16) : int.Parse(text);
            }
            if (type == typeof(bool)) return bool.Parse(text);
            if (type.IsEnum) return Enum.Parse(type, text);
            return text;
        }
    }
}
