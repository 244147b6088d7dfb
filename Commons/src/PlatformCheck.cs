/*
 * Reports the processor architecture of the machine by filling a SYSTEM_INFO structure through
 * kernel32 and mapping its architecture code to a PlatformType value. On Windows 5.1 and later it
 * calls GetNativeSystemInfo, which gives the native architecture even to a 32-bit process running
 * under WOW64. Older versions fall back to GetSystemInfo.
 */
using System;
using System.Runtime.InteropServices;

namespace Commons
{
    public class PlatformCheck
    {
        internal const ushort PROCESSOR_ARCHITECTURE_INTEL = 0;
        internal const ushort PROCESSOR_ARCHITECTURE_IA64 = 6;
        internal const ushort PROCESSOR_ARCHITECTURE_AMD64 = 9;
        internal const ushort PROCESSOR_ARCHITECTURE_UNKNOWN = 0xFFFF;

        /// <summary>
        /// Passed by reference to the native calls, so the field order and types must keep matching
        /// the Windows SYSTEM_INFO layout.
        /// </summary>
        internal struct SYSTEM_INFO
        {
            public ushort wProcessorArchitecture;
            public ushort wReserved;
            public uint dwPageSize;
            public IntPtr lpMinimumApplicationAddress;
            public IntPtr lpMaximumApplicationAddress;
            public UIntPtr dwActiveProcessorMask;
            public uint dwNumberOfProcessors;
            public uint dwProcessorType;
            public uint dwAllocationGranularity;
            public ushort wProcessorLevel;
            public ushort wProcessorRevision;
        }

        [DllImport("kernel32.dll")]
        internal static extern void GetNativeSystemInfo(ref SYSTEM_INFO lpSystemInfo);

        [DllImport("kernel32.dll")]
        internal static extern void GetSystemInfo(ref SYSTEM_INFO lpSystemInfo);

        public static PlatformType GetPlatform()
        {
            SYSTEM_INFO sysInfo = new SYSTEM_INFO();

            // Version 5.1, or any major version above 5, takes the native call; for example, 5.0
            // fails both tests and uses GetSystemInfo.
            if ((Environment.OSVersion.Version.Major > 5) || 
                ((Environment.OSVersion.Version.Major == 5) && (Environment.OSVersion.Version.Minor >= 1)))
            {
                PlatformCheck.GetNativeSystemInfo(ref sysInfo);
            }
            else
            {
                PlatformCheck.GetSystemInfo(ref sysInfo);
            }

            switch (sysInfo.wProcessorArchitecture)
            {
                // IA64 and AMD64 both count as X64; any other code, including 0xFFFF, yields
                // Unknown.
                case PROCESSOR_ARCHITECTURE_IA64:
                case PROCESSOR_ARCHITECTURE_AMD64:
                    return PlatformType.X64;
                case PROCESSOR_ARCHITECTURE_INTEL:
                    return PlatformType.X86;
                default:
                    return PlatformType.Unknown;
            }
        }
    }
}
