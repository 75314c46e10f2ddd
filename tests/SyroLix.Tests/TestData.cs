using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace SyroLix.Tests
{
    static class TestData
    {
        // The app keeps its preferences and caches under SYROLIX_DATA: a fresh temp folder for each run.
        [ModuleInitializer]
        internal static void PointDataAtTempFolder() =>
            Environment.SetEnvironmentVariable("SYROLIX_DATA", Directory.CreateTempSubdirectory("syrolix-tests-").FullName);
    }
}
