using System;
using System.IO;
using Xunit;

// Every manager uses the one data folder, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ShortCutHelper.Tests
{
    internal static class DataFolder
    {
        /// <summary>
        /// Points LocalApplicationData (XDG_DATA_HOME here) at a fresh temp folder and returns the
        /// program's folder under it, which does not exist yet.
        /// </summary>
        public static string New()
        {
            string local = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(local);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", local);
            return Path.Combine(local, "ShortCutHelper");
        }
    }
}
