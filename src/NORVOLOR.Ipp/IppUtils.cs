/*
 * One-time setup and status handling for the native library. Init puts the bitness-specific native
 * folder on the process Path, reads the CPU feature mask, hands it back to the library and runs
 * its init routines. Static constructors here and in the other classes call Init before any native
 * call. VerifyIppStatus turns failing statuses into IppException, whose message comes from
 * GetMessageForIppStatus.
 */
namespace NORVOLOR.Ipp
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using NORVOLOR.Ipp.Native;

    public static class IppUtils
    {
        private static readonly object InitLock = new object();
        /// <summary>
        /// Set once under InitLock and never cleared, so later Init calls return at once.
        /// </summary>
        private static bool initialised = false;

        static IppUtils()
        {
            Init();
        }

        public static unsafe CpuFeatures GetCpuFeatures()
        {
            UInt64 features = 0;
            VerifyIppStatus(UnsafeNativeMethods.ippGetCpuFeatures(&features, null));
            return (CpuFeatures)features;
        }

        public static void Init()
        {
            // Checked outside the lock for a fast return and again inside, so only one thread runs
            // the setup.
            if (!initialised)
            {
                lock (InitLock)
                {
                    if (!initialised)
                    {
                        // Set first: the IppException that a failed call below throws calls Init from its type initializer.
                        initialised = true;
                        // Runs before any native call so the library can be found in the x64 or
                        // x86 folder.
                        UpdatePathEnvironmentVariable();

                        CpuFeatures features = GetCpuFeatures();
                        VerifyIppStatus(UnsafeNativeMethods.ippSetCpuFeatures(features));
                        VerifyIppStatus(UnsafeNativeMethods.ippInit());
                        VerifyIppStatus(UnsafeNativeMethods.legacy90ippcvInit());
                        VerifyIppStatus(UnsafeNativeMethods.legacy90ippiInit());
                        VerifyIppStatus(UnsafeNativeMethods.legacy90ippmInit());
                    }
                }
            }
        }

        public static unsafe string GetMessageForIppStatus(IppStatus status)
        {
            return new string(UnsafeNativeMethods.ippGetStatusString(status));
        }

        internal static void VerifyIppStatus(IppStatus status)
        {
            // Only values below NoError throw; NoError and any value above it pass without effect.
            if (status < IppStatus.NoError)
            {
                throw new IppException(status);
            }
        }

        private static void UpdatePathEnvironmentVariable()
        {
            string path = Environment.GetEnvironmentVariable("Path", EnvironmentVariableTarget.Process) ?? string.Empty;
            string executingAssemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            // Search for the native binaries for this process bitness.
            string nativeLibraryFolderPath = Path.Combine(executingAssemblyPath, Environment.Is64BitProcess ? "x64" : "x86");
            // Entries are compared whole and case-insensitively, so a folder already listed in any
            // casing is not added again.
            if (!path.Split(';').Contains(nativeLibraryFolderPath, StringComparer.OrdinalIgnoreCase))
            {
                // Prepends, so this folder is searched before existing entries; an empty Path
                // yields the folder followed by a trailing semicolon.
                string newPath = string.Join(";", nativeLibraryFolderPath, path);
                Environment.SetEnvironmentVariable("Path", newPath, EnvironmentVariableTarget.Process);
            }
        }
    }
}
