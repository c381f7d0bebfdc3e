// Replaces CSharp411.OSInfo (the operating system's name, edition, service pack, version and bits)
// with what System.Environment tells.
using System;

namespace CSharp411
{
    public static class OSInfo
    {
        public static string Name
        {
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT ? "Windows" : Environment.OSVersion.Platform.ToString(); }
        }

        // Environment does not tell the edition
        public static string Edition { get { return ""; } }

        public static string ServicePack { get { return Environment.OSVersion.ServicePack; } }

        public static string Version { get { return Environment.OSVersion.Version.ToString(); } }

        public static int Bits { get { return Environment.Is64BitOperatingSystem ? 64 : 32; } }
    }
}
