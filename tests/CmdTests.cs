/*
 * Pins the exact bytes CMD puts in its send buffer for each command, and how cmd_analysis
 * recognises replies fed one character at a time. Each loader call overwrites the buffer, so every
 * check reads it right after its own call. A refused value leaves the previous packet in place.
 */
using System;
using System.Linq;
using Xunit;

namespace wgtTool.Tests
{
    public class CmdTests
    {
        /// <summary>The packet as the program sends it: sCmdBuf[0..cCmdIn).</summary>
        internal static byte[] sent(CMD cmd)
        {
            return cmd.sCmd.sCmdBuf.Take(cmd.sCmd.cCmdIn).ToArray();
        }

        /// <summary>
        /// Runs each loader and compares the buffer straight away, because the next loader replaces
        /// it.
        /// </summary>
        static void assertSent(CMD cmd, params (Action aLoad, byte[] sExp)[] aCases)
        {
            foreach (var c in aCases)
            {
                c.aLoad();
                Assert.Equal(c.sExp, sent(cmd));
            }
        }

        [Fact]
        public void ModuleSettingsAreFourByteFrames()
        {
            CMD cmd = new CMD();
            // Every setting loader sends 0x05 0x77, its code, then the single data byte it was
            // given.
            var aCases = new (Action<byte> aLoad, byte cCode, byte cDat)[] {
                (cmd.cmd_loadBdrIdx, 0x31, 4), (cmd.cmd_loadOutType, 0x6D, 3), (cmd.cmd_loadOutMod, 0x6F, 1),
                (cmd.cmd_loadOutRate, 0x66, 10), (cmd.cmd_loadRunMode, 0x72, 0x81), (cmd.cmd_loadStudyTimes, 0x74, 5),
                (cmd.cmd_loadRtvChgTimes, 0x63, 2), (cmd.cmd_loadRtvOutTimes, 0x64, 7), (cmd.cmd_loadWindLevel, 0x77, (byte)'M') };
            foreach (var c in aCases)
            {
                c.aLoad(c.cDat);
                Assert.Equal(new byte[] { 0x05, 0x77, c.cCode, c.cDat }, sent(cmd));
            }
        }

        [Fact]
        public void KeyEmulationFrames()
        {
            CMD cmd = new CMD();
            // Key frames are ASCII '<', two letters, '>' then a tab. The key-lock pair instead
            // ends with 0x08 and a flag byte: 0x01 disables and 0x00 enables.
            assertSent(cmd,
                (cmd.cmd_loadKeyZero, new byte[] { 0x3C, 0x5A, 0x4B, 0x3E, 0x09 }),
                (cmd.cmd_loadKeyGross, new byte[] { 0x3C, 0x54, 0x4B, 0x3E, 0x09 }),
                (cmd.cmd_loadKeyPwr, new byte[] { 0x3C, 0x50, 0x57, 0x3E, 0x09 }),
                (cmd.cmd_loadUnitG, new byte[] { 0x3C, 0x55, 0x30, 0x3E, 0x09 }),
                (cmd.cmd_exKeyDis, new byte[] { 0x3C, 0x4C, 0x4B, 0x3E, 0x08, 0x01 }),
                (cmd.cmd_exKeyEn, new byte[] { 0x3C, 0x4C, 0x4B, 0x3E, 0x08, 0x00 }));
        }

        [Fact]
        public void DeviceActionFrames()
        {
            CMD cmd = new CMD();
            assertSent(cmd,
                (cmd.cmd_loadRequestWgt, new byte[] { 0x05, 0x11 }),
                (cmd.cmd_loadReadInfo, new byte[] { 0x05, 0x77, 0x30 }),
                (cmd.cmd_loadResetDevice, new byte[] { 0x05, 0x77, 0x39 }),
                (cmd.cmd_loadRepareDat, new byte[] { 0x05, 0x77, 0x70 }));
        }

        [Fact]
        public void CalibrationSendsTheStandardWeightAndRefusesMoreThan30000()
        {
            CMD cmd = new CMD();
            // 30000 is 0x7530 and goes out high byte first; 30001 is refused, so the buffer still
            // holds the 30000 frame.
            cmd.cmd_loadSelfAdj(30000);
            Assert.Equal(new byte[] { 0x05, 0x77, 0x73, 0x75, 0x30 }, sent(cmd));
            cmd.cmd_loadSelfAdj(30001);
            Assert.Equal(new byte[] { 0x05, 0x77, 0x73, 0x75, 0x30 }, sent(cmd));
        }

        /// <summary>
        /// Feeds the characters one at a time as the program reads them. A non-zero low nibble is a
        /// reply: its number is recorded and cAnayStat cleared, as the reader must.
        /// </summary>
        static string feed(CMD cmd, string sTxt)
        {
            string sReplies = "";
            foreach (char cChr in sTxt)
            {
                cmd.cmd_analysis(cChr);
                if ((cmd.sCmd.cAnayStat & 0x0F) != 0)
                {
                    sReplies += cmd.sCmd.cAnayStat & 0x0F;
                    cmd.sCmd.cAnayStat = 0;
                }
            }
            return sReplies;
        }

        /// <summary>
        /// Each row gives the input, the reply numbers expected in order, and the analysis buffer
        /// up to its first NUL. Four bare digits 1234 come back as " 01.234", and two identical
        /// weight frames give reply 6 twice with the buffer holding the second.
        /// </summary>
        [Theory]
        [InlineData("<ZK>\t", "1", "")]
        [InlineData("<TK>1", "2", "1")]
        [InlineData("<RW>2", "3", "2")]
        [InlineData("<PW>1", "4", "1")]
        [InlineData("=<=123=>=", "5", "=123=")]
        [InlineData("\u0001\u0002S-12.345kg \u0003\r", "6", "-12.345")]
        [InlineData("<U0>\t", "7", "0")]
        [InlineData("\n\r 1234  ", "8", " 01.234")]
        [InlineData("\u0002  12.34 kg", "9", " 12.34")]
        [InlineData("\u0001\u0002S 01.500kg \u0003\r\n\u0001\u0002S 01.500kg \u0003\r\n", "66", " 01.500")]
        public void RepliesAreRecognisedOneCharacterAtATime(string sIn, string sReplies, string sBuf)
        {
            CMD cmd = new CMD();
            Assert.Equal(sReplies, feed(cmd, sIn));
            Assert.Equal(sBuf, new string(cmd.sCmd.sAnayBuf).Split('\0')[0]);
        }

        [Fact]
        public void WeightFrameFlagsAreSetWhileTheFrameIsRead()
        {
            CMD cmd = new CMD();
            // A weight frame marks its status letter in the high nibble while the frame is still
            // open: F sets 0x80 and U sets 0x40. The low nibble stays 0, so feed leaves the value
            // in place.
            feed(cmd, "\u0001\u0002F");
            Assert.Equal(0x80, cmd.sCmd.cAnayStat);
            cmd = new CMD();
            feed(cmd, "\u0001\u0002U");
            Assert.Equal(0x40, cmd.sCmd.cAnayStat);
        }
    }
}
