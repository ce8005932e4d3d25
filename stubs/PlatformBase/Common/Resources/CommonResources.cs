// Stand-in for the host framework's common platform resources.
using System.Resources;

namespace torneTec.PlatformObjects.Common.Resources
{
    /// <summary>Texts shared by all platforms.</summary>
    public static class CommonResources
    {
        private static readonly ResourceManager s_ResourceManager = new ResourceManager(typeof(CommonResources).FullName, typeof(CommonResources).Assembly);

        /// <summary>The device property could not be read.</summary>
        public static string IDS_EXCEPT_PROP_READ_ERROR
        {
            get { return s_ResourceManager.GetString("IDS_EXCEPT_PROP_READ_ERROR"); }
        }

        /// <summary>The device property could not be written.</summary>
        public static string IDS_EXCEPT_PROP_WRITE_ERROR
        {
            get { return s_ResourceManager.GetString("IDS_EXCEPT_PROP_WRITE_ERROR"); }
        }
    }
}
