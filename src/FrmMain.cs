/*
 * Lets the user drive a weighing module over a serial port and watch its replies. On load the
 * saved port and baud indexes are restored; on closing they are saved and the port is closed. Each
 * button loads one packet into CMD through cmd_send, which sends it only when the load produced
 * bytes and the port is open, then logs it in hex. While the port is open, the 100 ms timer feeds
 * each received byte to CMD's parser, and anay_show logs each finished reply and puts weights on
 * the big label.
 */
using System;
using System.Windows.Forms;

namespace wgtTool
{
    public partial class FrmMain : Form
    {
        /// <summary>
        /// A cStat of 1 marks the port as open; the form checks it before each write, on the Open
        /// button and on closing.
        /// </summary>
        SerialComm com = new SerialComm();
        ConfigManager cfg = new ConfigManager();
        /// <summary>
        /// The one CMD object holds both the outgoing packet and the parser state. Clicks and the
        /// Windows Forms timer both run on the UI thread, so a send never interleaves with parsing.
        /// </summary>
        CMD cmd = new CMD();
        CityOffsetLookup city = new CityOffsetLookup();
        /// <summary>
        /// The 0x80 (F) and 0x40 (U) report bits seen since the last reply; CMD overwrites them
        /// when it reports the frame.
        /// </summary>
        byte cRptFlag;

        public FrmMain()
        {
            InitializeComponent();
        }

        private void FrmMain_Load(object sender, EventArgs e)
        {
            cmbPort.Items.AddRange(com.sComVar.sPortNames);
            // Settings are read, and the config closed, before any stored index is applied.
            cfg.cfg_read();
            cfg.cfg_close();
            // With no serial ports the list is empty and nothing is selected.
            cmbPort.SelectedIndex = com.com_chkPortIdx(cfg.Settings.iPortIdx) ? cfg.Settings.iPortIdx
                                                                            : Math.Min(0, cmbPort.Items.Count - 1);
            // A stored baud index past the five listed rates falls back to index 0, the 9600
            // entry.
            cmbBdr.SelectedIndex = (cfg.Settings.iBdrIdx < cmbBdr.Items.Count) ? cfg.Settings.iBdrIdx : 0;
            cmbSet.SelectedIndex = 0;
            cmbCity.SelectedIndex = 0;
        }

        private void FrmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // ConfigManager writes through a buffered writer, so open, write and close in turn.
            cfg.cfg_open(false);
            cfg.Settings.iPortIdx = cmbPort.SelectedIndex;
            cfg.Settings.iBdrIdx = cmbBdr.SelectedIndex;
            cfg.cfg_write();
            cfg.cfg_close();
            if (com.sComVar.cStat == 1)
            {
                com.com_close();
            }
        }

        void log_add(string sTxt)
        {
            txtLog.AppendText(sTxt + Environment.NewLine);
        }

        /// <summary>
        /// Loads one packet and sends sCmdBuf[0..cCmdIn). A load that leaves cCmdIn at 0 was out
        /// of range; a typed value that does not convert is logged.
        /// </summary>
        void cmd_send(Action aLoad)
        {
            // Clearing the length first means a loader that rejects its argument leaves 0, so the
            // previous packet is never resent.
            cmd.sCmd.cCmdIn = 0;
            try
            {
                // The loader and any text conversion inside it run here, so their conversion
                // errors reach the catch below.
                aLoad();
            }
            catch (Exception ex) when (ex is FormatException || ex is OverflowException)
            {
                log_add("Not sent: " + ex.Message);
                return;
            }
            if (cmd.sCmd.cCmdIn == 0)
            {
                log_add("Not sent: value out of range");
            }
            else if (com.sComVar.cStat != 1)
            {
                log_add("Not sent: port not open");
            }
            else
            {
                com.com_write(cmd.sCmd.sCmdBuf, cmd.sCmd.cCmdIn);
                // BitConverter gives "0A-1B", which is logged as "TX 0A 1B".
                log_add("TX " + BitConverter.ToString(cmd.sCmd.sCmdBuf, 0, cmd.sCmd.cCmdIn).Replace('-', ' '));
            }
        }

        #region port
        private void btnOpen_Click(object sender, EventArgs e)
        {
            // The button toggles: with the port open it stops the timer before closing, so no tick
            // reads a closed port.
            if (com.sComVar.cStat == 1)
            {
                tmrRead.Stop();
                com.com_close();
                btnOpen.Text = "Open";
                log_add("Port closed");
                return;
            }
            com.sComVar.sPortName = cmbPort.Text;
            com.sComVar.BaudRate = Convert.ToInt32(cmbBdr.Text);
            try
            {
                com.com_open();
            }
            catch (Exception ex)
            {
                log_add("Open " + com.sComVar.sPortName + ": " + ex.Message);
                return;
            }
            // The timer starts only after com_open returns without throwing.
            tmrRead.Start();
            btnOpen.Text = "Close";
            log_add("Port " + com.sComVar.sPortName + " open at " + com.sComVar.BaudRate);
        }

        private void tmrRead_Tick(object sender, EventArgs e)
        {
            if (!com.com_read())
            {
                return;
            }
            for (int i = 0; i < com.sComVar.iCharLen; i++)
            {
                cmd.cmd_analysis(com.sComVar.sCharBuf[i]);
                // The 0x80 and 0x40 bits are ORed in byte by byte, so a flag raised early in a
                // frame survives until its last byte; 0x80 on one byte and completion on a later
                // one still shows " F".
                cRptFlag |= (byte)(cmd.sCmd.cAnayStat & 0xC0);
                // A nonzero low nibble marks a finished reply; anay_show must run before the
                // status and flags are cleared, since it reads both.
                if ((cmd.sCmd.cAnayStat & 0x0F) != 0)
                {
                    anay_show();
                    // CMD leaves clearing the status to the reader.
                    cmd.sCmd.cAnayStat = 0;
                    cRptFlag = 0;
                }
            }
        }

        void anay_show()
        {
            // Only the text before the first NUL is kept, so "12.345\0\0" gives "12.345".
            string sTxt = new string(cmd.sCmd.sAnayBuf).Split('\0')[0];
            // The low nibble is the reply kind; 6, 8 and 9 are all shown as weights, and kinds
            // with no case here get no log line.
            switch (cmd.sCmd.cAnayStat & 0x0F)
            {
                case 1:
                    log_add("RX zero key");
                    break;
                case 2:
                    // sAnayBuf[0] is a char, so its character is appended, not a number.
                    log_add("RX gross key " + cmd.sCmd.sAnayBuf[0]);
                    break;
                case 3:
                    log_add("RX run " + cmd.sCmd.sAnayBuf[0]);
                    break;
                case 4:
                    log_add("RX power key " + cmd.sCmd.sAnayBuf[0]);
                    break;
                case 5:
                    log_add("RX info " + sTxt);
                    break;
                case 6:
                case 8:
                case 9:
                    if ((cRptFlag & 0x80) != 0)
                    {
                        sTxt += " F";
                    }
                    if ((cRptFlag & 0x40) != 0)
                    {
                        sTxt += " U";
                    }
                    lblWgt.Text = sTxt;
                    log_add("RX weight " + sTxt);
                    break;
                case 7:
                    log_add("RX unit " + cmd.sCmd.sAnayBuf[0]);
                    break;
            }
        }
        #endregion

        #region module settings
        private void btnSet_Click(object sender, EventArgs e)
        {
            // The order must match cmbSet's nine items, since the selected index picks the loader.
            Action<byte>[] aSet = { cmd.cmd_loadBdrIdx, cmd.cmd_loadOutType, cmd.cmd_loadOutMod,
                                    cmd.cmd_loadOutRate, cmd.cmd_loadRunMode, cmd.cmd_loadStudyTimes,
                                    cmd.cmd_loadRtvChgTimes, cmd.cmd_loadRtvOutTimes, cmd.cmd_loadWindLevel };
            // The wind level needs exactly one typed character, so "M" sends 77; the other fields
            // parse as bytes, so "300" or an empty box throws and cmd_send logs it.
            int iIdx = cmbSet.SelectedIndex;
            // The wind level is a letter (D, M or H); the others are numbers.
            cmd_send(() => aSet[iIdx]((iIdx == 8) ? Convert.ToByte(Convert.ToChar(txtSetVal.Text))
                                                  : Convert.ToByte(txtSetVal.Text)));
        }
        #endregion

        #region keys
        private void btnZero_Click(object sender, EventArgs e)
        {
            // Key and device buttons pass the loader itself, since these packets take no value.
            cmd_send(cmd.cmd_loadKeyZero);
        }

        private void btnGross_Click(object sender, EventArgs e)
        {
            cmd_send(cmd.cmd_loadKeyGross);
        }

        private void btnPwr_Click(object sender, EventArgs e)
        {
            cmd_send(cmd.cmd_loadKeyPwr);
        }

        private void btnUnit_Click(object sender, EventArgs e)
        {
            cmd_send(cmd.cmd_loadUnitG);
        }

        private void btnLock_Click(object sender, EventArgs e)
        {
            cmd_send(cmd.cmd_exKeyDis);
        }

        private void btnUnlock_Click(object sender, EventArgs e)
        {
            cmd_send(cmd.cmd_exKeyEn);
        }
        #endregion

        #region device
        private void btnReqWgt_Click(object sender, EventArgs e)
        {
            cmd_send(cmd.cmd_loadRequestWgt);
        }

        private void btnReadInfo_Click(object sender, EventArgs e)
        {
            cmd_send(cmd.cmd_loadReadInfo);
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            cmd_send(cmd.cmd_loadResetDevice);
        }

        private void btnRepair_Click(object sender, EventArgs e)
        {
            cmd_send(cmd.cmd_loadRepareDat);
        }
        #endregion

        #region gravity and calibration
        /// <summary>The typed local g when there is one, else the selected city's offset.</summary>
        int g_getOffset()
        {
            // Typed text wins over the city list whenever it is not empty; the city index follows
            // cmbCity's order.
            int iOfst = (txtGVal.Text.Length != 0) ? city.g_offset(txtGVal.Text)
                                                    : city.g_cityOffset(cmbCity.SelectedIndex);
            // The offset is logged as soon as it is computed, even if cmd_send then refuses the
            // packet.
            log_add("Offset " + iOfst);
            return iOfst;
        }

        private void btnUserG_Click(object sender, EventArgs e)
        {
            // g_getOffset runs inside the lambda, so it is evaluated only when cmd_send calls the
            // loader.
            cmd_send(() => cmd.cmd_loadUserOffsetG(g_getOffset()));
        }

        private void btnCorrectG_Click(object sender, EventArgs e)
        {
            cmd_send(() => cmd.cmd_loadCorrectOffsetG(g_getOffset()));
        }

        private void btnSelfAdj_Click(object sender, EventArgs e)
        {
            // An empty or non-numeric weight throws FormatException, which cmd_send logs as "Not
            // sent".
            cmd_send(() => cmd.cmd_loadSelfAdj(Convert.ToInt32(txtAdjWgt.Text)));
        }
        #endregion
    }
}
