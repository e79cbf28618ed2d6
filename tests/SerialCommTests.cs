/*
 * Runs SerialComm against a pseudo-terminal pair from socat. A packet built by CMD must arrive
 * byte for byte at the peer, and the peer's reply must be read and parsed back into reply 1.
 */
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Threading;
using Xunit;

namespace wgtTool.Tests
{
    public class SerialCommTests
    {
        /// <summary>
        /// socat joins two pseudo terminals: SerialComm opens one, a plain SerialPort the other.
        /// Opening a pseudo terminal under Mono needs LD_PRELOAD=stubs/ptyline.so (make test).
        /// </summary>
        [Fact]
        public void PacketGoesOutAndReplyComesBack()
        {
            string sDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(sDir);
            string sA = Path.Combine(sDir, "a"), sB = Path.Combine(sDir, "b");
            Process socat = Process.Start(new ProcessStartInfo("socat",
                "-d pty,raw,echo=0,link=" + sA + " pty,raw,echo=0,link=" + sB) { UseShellExecute = false });
            try
            {
                // Waits up to 100 × 50 ms, about 5 s, for socat to create both links.
                for (int i = 0; i < 100 && !(File.Exists(sA) && File.Exists(sB)); i++)
                {
                    Thread.Sleep(50);
                }
                SerialComm com = new SerialComm();
                com.sComVar.sPortName = sA;
                com.com_open();
                SerialPort peer = new SerialPort(sB) { ReadTimeout = 2000 };
                peer.Open();

                // A port that cannot be opened is probed while this one is open; it stays open.
                com.sComVar.sPortNames = new string[] { Path.Combine(sDir, "gone") };
                com.sComVar.iAllNum = 1;
                Assert.False(com.com_chkPortIdx(0));

                CMD cmd = new CMD();
                cmd.cmd_loadKeyZero();
                com.com_write(cmd.sCmd.sCmdBuf, cmd.sCmd.cCmdIn);
                byte[] sGot = new byte[5];
                // Read can return fewer bytes than asked, so it loops until all 5 arrive; the 2 s
                // timeout makes a stalled read throw.
                for (int iLen = 0; iLen < sGot.Length; )
                {
                    iLen += peer.Read(sGot, iLen, sGot.Length - iLen);
                }
                Assert.Equal(CmdTests.sent(cmd), sGot);

                peer.Write("<ZK>\t");
                // Polls up to 50 × 40 ms, passing each character com_read collected to the parser,
                // until a reply is recognised; "<ZK>\t" is the same text the zero-key command
                // sends and parses as reply 1.
                for (int i = 0; i < 50 && cmd.sCmd.cAnayStat == 0; i++)
                {
                    Thread.Sleep(40);
                    if (com.com_read())
                    {
                        for (int j = 0; j < com.sComVar.iCharLen; j++)
                        {
                            cmd.cmd_analysis(com.sComVar.sCharBuf[j]);
                        }
                    }
                }
                Assert.Equal(1, cmd.sCmd.cAnayStat);

                // An index equal to iAllNum is past the end of the port list, so the check fails.
                Assert.False(com.com_chkPortIdx(com.sComVar.iAllNum));
                com.com_close();
                peer.Close();
            }
            finally
            {
                // Kills socat and removes the links' folder even when an assertion failed.
                socat.Kill();
                Directory.Delete(sDir, true);
            }
        }
    }
}
