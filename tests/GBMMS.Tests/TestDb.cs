using System;
using System.IO;
using CalmeVik.GBMMS.Common;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CalmeVik.GBMMS.Tests
{
    /// <summary>
    /// A new empty database, made from the shipped schema, for one test.
    /// </summary>
    public static class TestDb
    {
        public static string Fresh()
        {
            string dir = Path.Combine(Path.GetTempPath(), "GBMMS_Test_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            SettingsXml.Read(Path.Combine(dir, "BaseInfo.dll"));
            SettingsXml.DataPath = Path.Combine(dir, "GBMMS_Data.mdb");
            return dir;
        }
    }
}
