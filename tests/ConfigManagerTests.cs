/*
 * Tests that ConfigManager keeps the port and baud indexes in wgtTool.ini across a write and a
 * later read, and that it rewrites a file it cannot parse.
 */
using System;
using System.IO;
using Xunit;

namespace wgtTool.Tests
{
    /// <summary>wgtTool.ini is relative, so each test runs in its own working directory.</summary>
    public class ConfigManagerTests : IDisposable
    {
        readonly string sOldDir = Directory.GetCurrentDirectory();
        readonly string sDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        /// <summary>
        /// Each test gets a fresh random temp folder as its working directory; Dispose moves back
        /// out before deleting the folder and its contents.
        /// </summary>
        public ConfigManagerTests()
        {
            Directory.CreateDirectory(sDir);
            Directory.SetCurrentDirectory(sDir);
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(sOldDir);
            Directory.Delete(sDir, true);
        }

        [Fact]
        public void SettingsAreWrittenAtExitAndReadAtStart()
        {
            ConfigManager cfg = new ConfigManager();
            // With no file yet, both indexes read as 0.
            cfg.cfg_read();
            Assert.Equal(0, cfg.Settings.iPortIdx);
            Assert.Equal(0, cfg.Settings.iBdrIdx);
            cfg.cfg_close();

            // Writing takes cfg_open(false), then cfg_write and cfg_close; a fresh manager then
            // reads back the stored 2 and 3.
            cfg.cfg_open(false);
            cfg.Settings.iPortIdx = 2;
            cfg.Settings.iBdrIdx = 3;
            cfg.cfg_write();
            cfg.cfg_close();

            cfg = new ConfigManager();
            cfg.cfg_read();
            cfg.cfg_close();
            Assert.Equal(2, cfg.Settings.iPortIdx);
            Assert.Equal(3, cfg.Settings.iBdrIdx);
        }

        [Theory]
        [InlineData("[CFG_PORT]:Uart port index =x;\n[CFG_BDR]:uart baudrate index =0;\n")]
        [InlineData("[CFG_PORT]:Uart port index =1;\n")]
        public void FileWithoutValidDigitsIsRewritten(string sOld)
        {
            // A non-digit value or a missing baud line both lead to the file being rewritten with
            // each index set to 1, one line per setting.
            File.WriteAllText("wgtTool.ini", sOld);
            ConfigManager cfg = new ConfigManager();
            cfg.cfg_read();
            cfg.cfg_close();
            Assert.Equal("[CFG_PORT]:Uart port index =1;" + Environment.NewLine
                + "[CFG_BDR]:uart baudrate index =1;" + Environment.NewLine, File.ReadAllText("wgtTool.ini"));
        }
    }
}
