// Stand-in for the host framework's XCP resources. The property grid attributes look the texts up
// by this class's full name in this assembly.
namespace torneTec.PlatformObjects.XCP.Resources
{
    /// <summary>Names the resources shared by XCP platforms.</summary>
    public static class XcpResources
    {
    }
}
