/*
 * Builds command packets for a serial weighing scale and decodes the scale's replies one character
 * at a time. Every cmd_load* and cmd_ex* method restarts sCmd.cCmdIn at 0 and writes its packet
 * from index 0, so after a call the bytes to transmit are sCmdBuf[0] up to, but not including,
 * sCmdBuf[cCmdIn]. cmd_analysis passes each received character to nine independent matchers, each
 * with its own step counter in sAnay. A matcher that completes writes a result code into
 * sCmd.cAnayStat and may leave text in sCmd.sAnayBuf. The caller reads those fields, and must
 * clear the low nibble of cAnayStat itself before another reply can be recognised.
 */
using System;

namespace wgtTool
{
    /// <summary>
    /// Holds one outgoing packet and one parse result at a time. Each load call overwrites the
    /// previous packet, and each text-producing match overwrites the previous result text, so data
    /// must be sent or copied before the next call.
    /// </summary>
    public class CMD
    {
        /* CMD 定義 */
        const int SND_BUF_SIZE = 32; /*指令接收BUF大小 */
        /// <summary>
        /// Only the "=&lt;=" matcher checks this bound. It stops collecting at index RCV_BUF_SIZE -
        /// 2 so the two closing '\0' characters still fit.
        /// </summary>
        const int RCV_BUF_SIZE = 512;/*解析回傳接收BUF大小 */
        /* Struct 結構體 */
        public struct WGT_CMD       // 定義重量指令
        {
            public byte[] sCmdBuf;  // 指令接收BUF
            /// <summary>
            /// After a load call this equals the packet length: 4 for cmd_loadCmd4 packets, or 5
            /// for the "&lt;ZK&gt;" style keys.
            /// </summary>
            public byte cCmdIn;     // 指令接收指標
            /// <summary>
            /// cmd_analysis assigns completion codes 1 to 9, all of which set the low nibble. The
            /// \x1\x2 matcher ORs in 0x80 for 'F' and 0x40 for 'U'. Inside this class, only
            /// cmd_init sets it back to 0.
            /// </summary>
            public byte cAnayStat;  // 解析狀態旗標 Bit[0:3]:一般解析 Bit[4:7]：報告解析
            /// <summary>
            /// Shared by every text-producing matcher. Multi-character results end with '\0', while
            /// the single-character results from the key and unit matchers sit unterminated in
            /// index 0.
            /// </summary>
            public char[] sAnayBuf; // 解析回傳接收BUF
            /// <summary>
            /// Write position into sAnayBuf, also shared. Several matchers reset it to 0, so one
            /// matcher can restart another's partial capture on the same character.
            /// </summary>
            public int iAnayIn;     // 解析回傳接收指標
        };
        /// <summary>
        /// This is a struct field, so methods update it in place through this instance. Outside
        /// code reaches cAnayStat and sAnayBuf only through this public field.
        /// </summary>
        public WGT_CMD sCmd;

        /* 解析回傳的數據 */
        struct CMD_ANAY            // 解析回傳的數據    
        {
            /// <summary>
            /// Each counter is the current step of one matcher in cmd_analysis. Step 0 waits for
            /// the first character, a mismatch returns the counter to 0, and the step that
            /// completes sets cAnayStat.
            /// </summary>
            public byte cKeyZeroCnt;    // 回傳指令的辨識計數器 KEY_IO_ZERO
            public byte cKeyRunCnt;     // 回傳指令的辨識計數器 KEY_IO_RUN_WGT
            public byte cKeyGrossCnt;   // 回傳指令的辨識計數器 KEY_IO_GROSS
            public byte cKeyPwrCnt;     // 回傳指令的辨識計數器 KEY_IO_PWR_RST

            public byte cUnitCnt;       // 回傳指令的辨識計數器 KEY_IO_UNIT
            /// <summary>
            /// Step counter for the "=&lt;=...=&gt;=" frame matcher.
            /// </summary>
            public byte cWgtOut;        // 回傳指令的辨識計數器 重量輸出
            public byte WeightInStep;         // 回傳指令的辨識計數器
            public byte WeightInNumberStep;   // 回傳指令的辨識計數器 淨重量
            /// <summary>
            /// Drives the matcher for frames that start with 0x02 and two spaces and end in "kg".
            /// </summary>
            public byte WeightInTailStep;     // 回傳指令的辨識計數器 調整砝碼值
        };
        /// <summary>
        /// Value-type field, so the switch statements in cmd_analysis change these counters
        /// directly on it.
        /// </summary>
        CMD_ANAY sAnay;                 // 解析回傳的數據

        /// <summary>869 自定義</summary>
        public CMD()
        {
            // The buffers must exist before any load or analysis call touches them. cmd_init
            // allocates them, and anay_init sets every matcher step to 0.
            cmd_init();
            anay_init();
        }

        #region cmd init
        /// <summary>初始化</summary>
        public void cmd_init()
        {
            // Replaces both buffers with new zero-filled arrays, so any array reference taken
            // earlier stops receiving data. The matcher steps in sAnay are not reset here.
            sCmd.sCmdBuf = new byte[SND_BUF_SIZE];
            sCmd.cCmdIn = 0;
            // Zeroing this also lets cmd_analysis complete matches again; its closing block resets
            // every matcher while the low nibble stays non-zero.
            sCmd.cAnayStat = 0;
            sCmd.sAnayBuf = new char[RCV_BUF_SIZE];
            sCmd.iAnayIn = 0;
        }
        #endregion

        #region func
        /// <summary>
        /// 指令封包函數 傳送4Byte 指令
        /// 字頭5 標頭“w”(0X77)，指令，數據
        /// </summary>
        /// <param name="cCmd"></param>
        /// <param name="cDat"></param>
        void cmd_loadCmd4(byte cCmd, byte cDat)
        {
            // Writes the common four-byte frame 0x05, 'w', command, data and leaves cCmdIn at 4.
            // Example: cmd_loadBdrIdx(2) yields 05 77 31 02. The data byte is copied as is, with
            // no range check.
            sCmd.cCmdIn = 0;
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x05;/*指令封包字頭*/
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x77;/*指令封包標頭"w"*/
            sCmd.sCmdBuf[sCmd.cCmdIn++] = cCmd;             /*指令封包指令*/
            sCmd.sCmdBuf[sCmd.cCmdIn++] = cDat;             /*指令封包數據*/
        }
        /// <summary>載入指令 - 電子秤通訊(Baud rate): UCHAR i 
        ///            0 = 9600 bps
        /// 		   1 = 4800 bps
        /// 		   2 = 2400 bps
        ///            3 = 1200 bps
        ///            4 = 115200 bps
        /// 指令封包傳送"1"(0x31)</summary> 
        public void cmd_loadBdrIdx(byte cIdx)
        {
            cmd_loadCmd4(0x31, cIdx);
        }
        /// <summary>載入指令 - 設定類比輸出類型: UCHAR j，
        /// 		     j = 0 -> 20mA 偏置
        ///              j = 1 -> 20mA 全量程
        ///              j = 2 -> 10V 偏置
        ///              j = 3 -> 10V 全量程
        /// 指令封包傳送"m"(0x6D)</summary>
        public void cmd_loadOutType(byte cType)
        {
            cmd_loadCmd4(0x6D, cType);
        }
        /// <summary>載入指令 - 數據輸出模式: UCHAR mode，
        ///		     mode = 0 -> 每發送一次即結束
        ///          mode = 1 -> 連續發送
        /// 指令封包傳送"o"(0x6F)</summary>
        public void cmd_loadOutMod(byte cMode)
        {
            cmd_loadCmd4(0x6F, cMode);
        }
        /// <summary>載入指令 - 數據輸出速率: UCHAR rate，單位 times/s
        ///		      rate = 1 -> 1 次/s
        ///                rate = 2 -> 2 次/s
        ///                rate = 5 -> 5 次/s
        ///                rate = 10 -> 10 次/s
        ///                rate = 20 -> 20 次/s
        ///                rate = 50 -> 50 次/s
        /// 指令封包傳送"f"(0x66)</summary>
        public void cmd_loadOutRate(byte cRate)
        {
            // The rate goes out as a raw byte, not as ASCII digits: a rate of 20 becomes 0x14,
            // giving 05 77 66 14.
            cmd_loadCmd4(0x66, cRate);
        }
        /// <summary>載入指令 - 設定運行模式: UCHAR mode，
        ///        BIT[0]: 秤初始化是否送"U"至PC端
        ///        BIT[1]: 穩定狀態是否送"S"至PC端
        ///        BIT[2]: 獲取object上秤重量的方式
        ///        BIT[3]: 二次回差校驗失敗自動重啟
        ///        BIT[4]: 獲取object上秤重量的方式
        ///        BIT[5]: 串口模式(0位標準，該位置1，
        ///		     Rx端會忽略報頭[EV_CMD_HEADER]和標識[EV_CMD_SYNC]
        ///         其它內容保持不變)
        ///        BIT[6]: 是否需要發送資源信息
        ///        BIT[7]: 是否需要校驗每條指令的LRC
        ///        其它保留)
        /// 指令封包傳送"r"(0x72)</summary>
        public void cmd_loadRunMode(byte cMode)
        {
            // The mode byte is passed through unchanged; this method neither checks nor masks the
            // reserved bits.
            cmd_loadCmd4(0x72, cMode);
        }
        /// <summary>載入指令 - 設定穩定狀態研究次數: uint8
        /// 指令封包傳送"t"(0x74)</summary>
        public void cmd_loadStudyTimes(byte cTimes)
        {
            cmd_loadCmd4(0x74, cTimes);
        }
        /// <summary>
        /// 設定二次回差校驗狀態連續變化次數: uint8
        /// </summary>
        public void cmd_loadRtvChgTimes(byte cTimes)
        {
            // Command byte 0x63 is ASCII 'c'. The count goes out as a raw byte.
            cmd_loadCmd4(0x63, cTimes);
        }
        /// <summary>設定二次回差校驗重發次數: uint8</summary>
        public void cmd_loadRtvOutTimes(byte cTimes)
        {
            // Command byte 0x64 is ASCII 'd', and the count is sent raw, as in
            // cmd_loadRtvChgTimes.
            cmd_loadCmd4(0x64, cTimes);
        }
        /// <summary>載入指令 - 數據上傳 
        /// 指令封包傳送"0"(0x30)</summary>
        public void cmd_loadReadInfo()
        {
            // Three-byte frame with no data byte, so cCmdIn ends at 3.
            sCmd.cCmdIn = 0;
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x05;/*指令封包字頭*/
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x77;/*指令封包標頭"w"*/
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x30;/*指令封包指令*/
        }
        /// <summary>載入指令 - 裝置重設 
        /// 指令封包傳送"9"(0x39)</summary>
        public void cmd_loadResetDevice()
        {
            // Same three-byte shape as cmd_loadReadInfo, with command '9'.
            sCmd.cCmdIn = 0;
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x05;/*指令封包字頭*/
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x77;/*指令封包標頭"w"*/
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x39;/*指令封包指令*/
        }
        /// <summary>
        /// 模擬置0鍵
        /// "<ZK>"(0X3C, 0X5A, 0X4B, 0X3E, 0X09)
        /// </summary>
        public void cmd_loadKeyZero()
        {
            // Uses the angle-bracket framing instead of the 0x05 'w' header and ends with a tab,
            // five bytes in all. cmd_analysis has a matcher for the same four characters "<ZK>".
            sCmd.cCmdIn = 0;
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x3C;/*指令封包字頭"<"*/
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x5A;/*指令封包標頭"Z"*/
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x4B;/*指令封包指令"K"*/
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x3E;/*指令封包字尾">"*/
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x09;/*指令封包字尾"\t"*/
        }
        /// <summary>
        /// 打開显示K1
        /// "<LK>"(0X3C, 0X4C, 0X4B, 0X3E, 0X08, 0X01)
        /// </summary>
        public void cmd_exKeyDis()
        {
            // Six bytes. This differs from cmd_exKeyEn only in the final byte: 0x01 here and 0x00
            // there.
            sCmd.cCmdIn = 0;
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x3C;/*指令封包字頭"<"*/
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x4C;/*指令封包標頭"L"*/
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x4B;/*指令封包指令"K"*/
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x3E;/*指令封包字尾">"*/
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x08;/*指令封包字尾*/
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x01;/*指令封包數據*/
        }
        /// <summary>
        /// 模擬外校鍵
        /// "<LK>"(0X3C, 0X4C, 0X4B, 0X3E, 0X08, 0X00)
        /// </summary>
        public void cmd_exKeyEn()
        {
            sCmd.cCmdIn = 0;
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x3C;/*指令封包字頭"<"*/
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x4C;/*指令封包標頭"L"*/
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x4B;/*指令封包指令"K"*/
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x3E;/*指令封包字尾">"*/
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x08;/*指令封包字尾*/
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x00;/*指令封包數據*/
        }
        /// <summary>
        /// 模擬單位鍵
        /// "<U0>"(0X3C, 0X55, 0X30, 0X3E, 0X09)
        /// </summary>
        public void cmd_loadUnitG()
        {
            // Sends "<U0>" plus a tab. The "<Ux>" matcher in cmd_analysis accepts any digit in the
            // x position, including this 0.
            sCmd.cCmdIn = 0;
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x3C;/*指令封包字頭"<"*/
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x55;/*指令封包標頭"U"*/
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x30;/*指令封包指令"0"*/
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x3E;/*指令封包字尾">"*/
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x09;/*指令封包字尾"\t"*/
        }
        /// <summary>
        /// 模擬總重鍵
        /// "<TK>"(0X3C, 0X54, 0X4B, 0X3E, 0X09)
        /// </summary>
        public void cmd_loadKeyGross()
        {
            // Five bytes, "<TK>" plus a tab: the same four characters the gross matcher in
            // cmd_analysis looks for.
            sCmd.cCmdIn = 0;
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x3C;/*指令封包字頭"<"*/
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x54;/*指令封包標頭"T"*/
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x4B;/*指令封包指令"K"*/
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x3E;/*指令封包字尾">"*/
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x09;/*指令封包字尾"\t"*/
        }
        /// <summary>
        /// 模擬電源鍵
        /// "<PW>"(0X3C, 0X50, 0X57, 0X3E, 0X09)
        /// </summary>
        public void cmd_loadKeyPwr()
        {
            // Five bytes, "<PW>" plus a tab. The power matcher in cmd_analysis recognises the same
            // four characters.
            sCmd.cCmdIn = 0;
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x3C;/*指令封包字頭"<"*/
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x50;/*指令封包標頭"P"*/
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x57;/*指令封包指令"W"*/
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x3E;/*指令封包字尾">"*/
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x09;/*指令封包字尾"\t"*/
        }
        /// <summary>讀取秤盤重量 (0x05, 0x11)</summary>
        public void cmd_loadRequestWgt()
        {
            // The shortest packet here: header 0x05 and command 0x11 with no 'w', so cCmdIn ends
            // at 2.
            sCmd.cCmdIn = 0;
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x05;/*指令封包字頭*/
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x11;/*指令封包指令"0x11"*/
        }
        /// <summary>
        /// 用戶調整重量 (0x05, "w", "G", 數值高位, 數值低位)
        /// 數值上限 1500。
        /// </summary>
        /// <param name="iOfst"></param>
        public void cmd_loadUserOffsetG(int iOfst)
        {
            byte[] cDat;
            // Only values above 1500 are rejected. On rejection nothing is written, so sCmdBuf and
            // cCmdIn still describe the previously loaded packet.
            if (iOfst > 1500)
            {
                return;
            }
            // BitConverter.GetBytes returns host byte order. On a little-endian host cDat[0] is
            // the low byte, so writing cDat[1] then cDat[0] sends the high byte first. Example:
            // 1500 is 0x05DC, giving 05 77 47 05 DC with cCmdIn at 5. Only the low two bytes of
            // the int are sent.
            cDat = BitConverter.GetBytes(iOfst);
            sCmd.cCmdIn = 0;
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x05;/*指令封包字頭*/
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x77;/*指令封包標頭"w"*/
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x47;/*指令封包指令"G"*/
            sCmd.sCmdBuf[sCmd.cCmdIn++] = cDat[1];/*指令封包數值*/
            sCmd.sCmdBuf[sCmd.cCmdIn++] = cDat[0];/*指令封包數值*/
        }
        /// <summary>
        /// 修正秤盤重量 (0x05, "w", "g", 數值高位, 數值低位)
        /// 數值上限 1500。
        /// </summary>
        /// <param name="iOfst"></param>
        public void cmd_loadCorrectOffsetG(int iOfst)
        {
            byte[] cDat;
            // Same limit, byte order and rejection behaviour as cmd_loadUserOffsetG; only the
            // command byte differs, 'g' instead of 'G'.
            if (iOfst > 1500)
            {
                return;
            }
            cDat = BitConverter.GetBytes(iOfst);
            sCmd.cCmdIn = 0;
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x05;/*指令封包字頭*/
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x77;/*指令封包標頭"w"*/
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x67;/*指令封包指令"g"*/
            sCmd.sCmdBuf[sCmd.cCmdIn++] = cDat[1];/*指令封包數值*/
            sCmd.sCmdBuf[sCmd.cCmdIn++] = cDat[0];/*指令封包數值*/
        }
        /// <summary>
        /// 標準計量 (0x05, "w", "s", 數值高位, 數值低位) 秤盤上砝碼
        /// 數值上限 30000。
        /// </summary>
        /// <param name="iWgt"></param>
        public void cmd_loadSelfAdj(int iWgt)
        {
            byte[] cDat;

            // Rejects only values above 30000; 30000 itself still fits the two sent bytes as
            // 0x7530.
            if (iWgt > 30000)
            {
                return;
            }

            // Same high-byte-first order as the offset commands: 30000 gives 05 77 73 75 30, with
            // cCmdIn at 5.
            cDat = BitConverter.GetBytes(iWgt);
            sCmd.cCmdIn = 0;
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x05;/*指令封包字頭*/
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x77;/*指令封包標頭"w"*/
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x73;/*指令封包指令"s"*/
            sCmd.sCmdBuf[sCmd.cCmdIn++] = cDat[1];/*指令封包數值*/
            sCmd.sCmdBuf[sCmd.cCmdIn++] = cDat[0];/*指令封包數值*/
        }
        /// <summary>設置風速: level 為"D"，"M"或"H" (0x05, "w", "w", level)</summary>
        public void cmd_loadWindLevel(byte cLevel)
        {
            // The header and the command byte are both 0x77. cLevel is written unchanged, without
            // checking it against the three listed letters.
            sCmd.cCmdIn = 0;
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x05;/*指令封包字頭*/
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x77;/*指令封包標頭"w"*/
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x77;/*指令封包指令"w"*/
            sCmd.sCmdBuf[sCmd.cCmdIn++] = cLevel;/*指令封包數值"D，M ，H"*/
        }
        /// <summary>修復
        /// 指令封包傳送 (0x05, "w", "p")
        /// </summary>
        public void cmd_loadRepareDat()
        {
            // Three-byte frame, command 'p', no data, so cCmdIn ends at 3.
            sCmd.cCmdIn = 0;
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x05;/*指令封包字頭*/
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x77;/*指令封包標頭"w"*/
            sCmd.sCmdBuf[sCmd.cCmdIn++] = 0x70;/*指令封包指令"p"*/
        }
        #endregion

        #region anaylysis
        /// <summary>
        /// Puts all nine matchers at step 0. cmd_analysis performs the same reset at its end
        /// whenever a completion code is set.
        /// </summary>
        private void anay_init()
        {    // 檢查回傳的指令
            sAnay.cKeyZeroCnt = 0;
            sAnay.cKeyGrossCnt = 0;
            sAnay.cKeyRunCnt = 0;
            sAnay.cKeyPwrCnt = 0;
            sAnay.cUnitCnt = 0;
            sAnay.cWgtOut = 0;
            sAnay.WeightInStep = 0;
            sAnay.WeightInTailStep = 0;
            sAnay.WeightInNumberStep = 0;
        }
        /// <summary>
        /// 解析 - 重量輸出格式
        /// "[LLL]<[s][uu]>[Wtttt][k][g]\r\n"
        /// </summary>
        public void cmd_analysis(char cChr)
        {

            /********** 檢查回傳的指令"<ZK>"類型 **********/
            switch (sAnay.cKeyZeroCnt)
            {
                // Each call passes the one character through all nine matchers in the fixed order
                // below. Several can advance on the same character, and a later matcher's write to
                // sAnayBuf or iAnayIn wins for that character. A mismatch drops a matcher to step
                // 0 without retesting the character as a new start, so "<<ZK>" fails: the second
                // '<' only resets the counter.
                case 0:
                    if (cChr == 0x3C)       // "<"
                    {
                        sAnay.cKeyZeroCnt++;
                    }
                    else
                    {
                        sAnay.cKeyZeroCnt = 0;
                    }
                    break;
                case 1:
                    if (cChr == 0x5A)       // "Z"
                    {
                        sAnay.cKeyZeroCnt++;
                    }
                    else
                    {
                        sAnay.cKeyZeroCnt = 0;
                    }
                    break;
                case 2:
                    if (cChr == 0x4B)       // "K"
                    {
                        sAnay.cKeyZeroCnt++;
                    }
                    else
                    {
                        sAnay.cKeyZeroCnt = 0;
                    }
                    break;
                case 3:
                    if (cChr == 0x3E)       // ">"
                    {
                        sAnay.cKeyZeroCnt++;
                    }
                    else
                    {
                        sAnay.cKeyZeroCnt = 0;
                    }
                    break;
                // Step 4 is reached after "<ZK>" and completes on the next character, whatever it
                // is; that character is discarded. With the tab cmd_loadKeyZero appends, "<ZK>\t"
                // sets code 1 on the tab. The counter stays at 4 here, and the closing reset block
                // returns it to 0.
                case 4:
                    sCmd.cAnayStat = 1;    // 重量歸零
                    sCmd.iAnayIn = 0;
                    break;
            }

            /********** 檢查回傳的指令"<TK>"類型 **********/
            switch (sAnay.cKeyGrossCnt)
            {
                case 0:
                    if (cChr == 0x3C)       // "<"
                    {
                        sAnay.cKeyGrossCnt++;
                    }
                    else
                    {
                        sAnay.cKeyGrossCnt = 0;
                    }
                    break;
                case 1:
                    if (cChr == 0x54)       // "T"
                    {
                        sAnay.cKeyGrossCnt++;
                    }
                    else
                    {
                        sAnay.cKeyGrossCnt = 0;
                    }
                    break;
                case 2:
                    if (cChr == 0x4B)       // "K"
                    {
                        sAnay.cKeyGrossCnt++;
                    }
                    else
                    {
                        sAnay.cKeyGrossCnt = 0;
                    }
                    break;
                case 3:
                    if (cChr == 0x3E)       // ">"
                    {
                        sAnay.cKeyGrossCnt++;
                    }
                    else
                    {
                        sAnay.cKeyGrossCnt = 0;
                    }
                    break;
                // Completes on the character after "<TK>", keeps that one character in sAnayBuf[0]
                // without a terminator, and sets code 2.
                case 4:
                    sCmd.sAnayBuf[0] = cChr;
                    sCmd.cAnayStat = 2;   // 重量回傳值
                    sCmd.iAnayIn = 0;
                    break;
            }

            /********** 檢查回傳的指令"<RW>"類型 **********/
            switch (sAnay.cKeyRunCnt)
            {
                case 0:
                    if (cChr == 0x3C)       // "<"
                    {
                        sAnay.cKeyRunCnt++;
                    }
                    else
                    {
                        sAnay.cKeyRunCnt = 0;
                    }
                    break;
                case 1:
                    if (cChr == 0x52)       // "R"
                    {
                        sAnay.cKeyRunCnt++;
                    }
                    else
                    {
                        sAnay.cKeyRunCnt = 0;
                    }
                    break;
                case 2:
                    if (cChr == 0x57)       // "W"
                    {
                        sAnay.cKeyRunCnt++;
                    }
                    else
                    {
                        sAnay.cKeyRunCnt = 0;
                    }
                    break;
                case 3:
                    if (cChr == 0x3E)       // ">"
                    {
                        sAnay.cKeyRunCnt++;
                    }
                    else
                    {
                        sAnay.cKeyRunCnt = 0;
                    }
                    break;
                // Same shape as the gross matcher, but for "<RW>": it keeps the trailing character
                // and sets code 3.
                case 4:
                    sCmd.sAnayBuf[0] = cChr;
                    sCmd.cAnayStat = 3; // 重量回傳值
                    sCmd.iAnayIn = 0;
                    break;
            }

            /********** 檢查回傳的指令"<PW>"類型 **********/
            switch (sAnay.cKeyPwrCnt)
            {
                case 0:
                    if (cChr == 0x3C)       // "<"
                    {
                        sAnay.cKeyPwrCnt++;
                    }
                    else
                    {
                        sAnay.cKeyPwrCnt = 0;
                    }
                    break;
                case 1:
                    if (cChr == 0x50)       // "P"
                    {
                        sAnay.cKeyPwrCnt++;
                    }
                    else
                    {
                        sAnay.cKeyPwrCnt = 0;
                    }
                    break;
                case 2:
                    if (cChr == 0x57)       // "W"
                    {
                        sAnay.cKeyPwrCnt++;
                    }
                    else
                    {
                        sAnay.cKeyPwrCnt = 0;
                    }
                    break;
                case 3:
                    if (cChr == 0x3E)       // ">"
                    {
                        sAnay.cKeyPwrCnt++;
                    }
                    else
                    {
                        sAnay.cKeyPwrCnt = 0;
                    }
                    break;
                // Keeps the character after "<PW>" in sAnayBuf[0] and sets code 4.
                case 4:
                    sCmd.sAnayBuf[0] = cChr;
                    sCmd.cAnayStat = 4; // 重量回傳值
                    sCmd.iAnayIn = 0;
                    break;
            }

            /********** 檢查回傳的指令"=<=XXXXX=>="類型 **********/
            switch (sAnay.cWgtOut)
            {
                case 0:
                    if (cChr == 0x3D)       // "="
                    {
                        sAnay.cWgtOut++;
                    }
                    else
                    {
                        sAnay.cWgtOut = 0;
                    }
                    break;
                case 1:
                    if (cChr == 0x3C)       // "<"
                    {
                        sAnay.cWgtOut++;
                    }
                    else
                    {
                        sAnay.cWgtOut = 0;
                    }
                    break;
                case 2:
                    if (cChr == 0x3D)       // "="
                    {
                        // Restarts the shared capture with '=' at index 0, so the frame text
                        // always begins with that sign.
                        sCmd.iAnayIn = 0;
                        sCmd.sAnayBuf[sCmd.iAnayIn++] = '=';
                        sAnay.cWgtOut++;
                    }
                    else
                    {
                        sAnay.cWgtOut = 0;
                    }
                    break;
                case 3:
                    // Collection stops at index RCV_BUF_SIZE - 2, i.e. 510. The partial frame is
                    // dropped there so the two terminators can never run past the buffer.
                    if (sCmd.iAnayIn >= RCV_BUF_SIZE - 2)
                    {
                        sCmd.iAnayIn = 0;
                        sAnay.cWgtOut = 0;
                    }
                    else if (cChr == 0x3E &&
                        sCmd.sAnayBuf[sCmd.iAnayIn - 1] == 0x3D)
                    {
                        // The frame body ends at "=>". The '>' is not stored, but the '=' before
                        // it already was. Example: "=<=123=>=" leaves "=123=" in the buffer.
                        sAnay.cWgtOut++;
                    }
                    else
                    {
                        // Every other character, including '<' or further '=' signs, is stored as
                        // frame text.
                        sCmd.sAnayBuf[sCmd.iAnayIn++] = cChr;
                    }
                    break;
                // Step 4 waits for the final '='. Other characters are ignored and leave the
                // matcher waiting here instead of resetting it.
                case 4:
                    if (cChr == 0x3D)       // "="
                    {
                        // Two '\0' characters terminate the text before code 5 is raised. In the
                        // "=123=" trace they land at indexes 5 and 6.
                        sCmd.sAnayBuf[sCmd.iAnayIn++] = '\0';
                        sCmd.sAnayBuf[sCmd.iAnayIn++] = '\0';
                        sCmd.cAnayStat = 5;
                        sCmd.iAnayIn = 0;   // flow 3 rx,next AP read LOOP handshaking
                    }
                    break;
            }

            /********** 檢查回傳的指令"\x1\x2XXXXX"類型 **********/
            switch (sAnay.WeightInStep)
            {
                // Sequence: 0x01, 0x02, a status letter, a sign, then the fixed shape dd.ddd, "kg"
                // in either case, one unchecked character, 0x03, and one more character that
                // triggers completion.
                case 0:
                    if (cChr == 0x1)        // "\x1"
                    {
                        sAnay.WeightInStep++;
                    }
                    else
                    {
                        sAnay.WeightInStep = 0;
                    }
                    break;
                case 1:
                    if (cChr == 0x2)        // "\x2"
                    {
                        sAnay.WeightInStep++;
                    }
                    else
                    {
                        sAnay.WeightInStep = 0;
                    }
                    break;
                case 2:
                    if ((cChr == 0x46)      // "F"
                        || (cChr == 0x55)   // "U"
                        || (cChr == 0x53))  // "S"
                    {
                        // 'F' sets bit 0x80 and 'U' sets 0x40, while 'S' sets none. These high
                        // bits leave the low nibble alone, so they do not trigger the closing
                        // reset. They are set even if the rest of the frame later fails.
                        if (cChr == 0x46)
                        {
                            sCmd.cAnayStat |= 0x80;
                        }
                        if (cChr == 0x55)
                        {
                            sCmd.cAnayStat |= 0x40;
                        }
                        sAnay.WeightInStep++;
                    }
                    else
                    {
                        sAnay.WeightInStep = 0;
                    }
                    break;
                case 3:
                    if (cChr == 0x2D || cChr == 0x20)// "-" or " "
                    {
                        // The sign character, '-' or ' ', starts the capture at index 0.
                        sCmd.iAnayIn = 0;
                        sCmd.sAnayBuf[sCmd.iAnayIn++] = cChr;
                        sAnay.WeightInStep++;
                    }
                    else
                    {
                        sAnay.WeightInStep = 0;
                    }
                    break;
                // Steps 4, 5 and 7 to 9 take digits and step 6 takes the point, so exactly two
                // digits precede '.' and three follow it.
                case 4:
                case 5:
                case 7:
                case 8:
                case 9:
                    if (cChr >= 0x30 && cChr <= 0x39)// "0~9" Grs:99999 Net:99999 
                    {
                        sCmd.sAnayBuf[sCmd.iAnayIn++] = cChr;
                        sAnay.WeightInStep++;
                    }
                    else
                    {
                        sAnay.WeightInStep = 0;
                    }
                    break;
                case 6:
                    if (cChr == '.')
                    {
                        sCmd.sAnayBuf[sCmd.iAnayIn++] = cChr;
                        sAnay.WeightInStep++;
                    }
                    else
                    {
                        sAnay.WeightInStep = 0;
                    }
                    break;

                case 10:
                    if (cChr == 'k' || cChr == 'K')
                    {
                        sAnay.WeightInStep++;     // "kg" Grs:9999999
                    }
                    else
                    {
                        sAnay.WeightInStep = 0;
                    }
                    break;
                case 11:
                    if (cChr == 'g' || cChr == 'G')
                    {
                        sAnay.WeightInStep++;     // "GG" Grs:9999999
                    }
                    else
                    {
                        sAnay.WeightInStep = 0;
                    }
                    break;
                // Step 12 accepts any character without checking it.
                case 12:
                    sAnay.WeightInStep++;
                    break;
                case 13:
                    if (cChr == 3)   // "\x3" Grs:9999999
                    {
                        sAnay.WeightInStep++;
                    }
                    else
                    {
                        sAnay.WeightInStep = 0;
                    }
                    break;
                // Completes on the character after 0x03, which is discarded. Example: "\x1\x2S
                // 12.345kg", then one filler character, 0x03 and one more character, leaves "
                // 12.345" plus two '\0' and sets code 6.
                case 14:
                    sCmd.sAnayBuf[sCmd.iAnayIn++] = '\0';
                    sCmd.sAnayBuf[sCmd.iAnayIn++] = '\0';
                    sCmd.cAnayStat = 6;
                    sCmd.iAnayIn = 0;   // flow 3 rx,next AP read LOOP handshaking
                    break;
            }

            /********** 檢查回傳的指令"<Ux>"類型 **********/
            switch (sAnay.cUnitCnt)
            {
                case 0:
                    if (cChr == 0x3C)   // "<"
                    {
                        sAnay.cUnitCnt++;
                    }
                    else
                    {
                        sAnay.cUnitCnt = 0;
                    }
                    break;
                case 1:
                    if (cChr == 0x55)   //"U"
                    {
                        sAnay.cUnitCnt++;
                    }
                    else
                    {
                        sAnay.cUnitCnt = 0;
                    }
                    break;
                case 2:
                    // Any single digit is accepted and kept unterminated in sAnayBuf[0].
                    if (cChr >= 0x30 && cChr <= 0x39)   // "0~9"
                    {
                        sCmd.sAnayBuf[0] = cChr;
                        sAnay.cUnitCnt++;
                    }
                    else
                    {
                        sAnay.cUnitCnt = 0;
                    }
                    break;
                case 3:
                    if (cChr == 0x3E)   // ">"
                    {
                        sAnay.cUnitCnt++;
                    }
                    else
                    {
                        sAnay.cUnitCnt = 0;
                    }
                    break;
                // Like the key matchers, this completes on the character after '>' and sets code
                // 7.
                case 4:
                    sCmd.cAnayStat = 7;
                    sCmd.iAnayIn = 0;
                    break;
            }

            /********** 檢查回傳的指令"\n\rXXXXXXXXXXXXXXXXXXX"類型 **********/
            switch (sAnay.WeightInNumberStep)
            {
                // Expects '\n' before '\r', then five digits or spaces, then two spaces.
                // Completion happens on the second space itself, not one character later.
                case 0:
                    if (cChr == 0xA)    // '\n'
                    {
                        sAnay.WeightInNumberStep++;
                    }
                    else
                    {
                        sAnay.WeightInNumberStep = 0;
                    }
                    break;
                case 1:
                    if (cChr == 0xD)    // '\r'
                    {
                        sAnay.WeightInNumberStep++;
                    }
                    else
                    {
                        sAnay.WeightInNumberStep = 0;
                    }
                    // These two lines run for whichever character follows any '\n', matched or
                    // not. They restart the shared capture with a leading space even when this
                    // frame is rejected.
                    sCmd.iAnayIn = 0;
                    sCmd.sAnayBuf[sCmd.iAnayIn++] = ' ';
                    break;
                case 2:             // 顯示項目 0x20 標題 " G.W."
                case 3:             // 顯示項目 0x20 標題 " T.B.S."
                case 4:             // 顯示項目 0x20 標題 " N.WT."
                case 5:             // 顯示項目 0x20 標題 " TARE."
                case 6:             // 顯示項目 0x20 標題 " SWT."
                    if ((cChr >= 0x30 && cChr <= 0x39) || cChr == ' ')
                    {
                        // A point is inserted before the third of the five characters, and spaces
                        // become '0'. Example: " 1234" after "\n\r" gives " 01.234".
                        if (sAnay.WeightInNumberStep == 4)
                        {
                            sCmd.sAnayBuf[sCmd.iAnayIn++] = '.';
                        }
                        if (cChr == ' ')
                        {
                            cChr = '0';
                        }
                        sCmd.sAnayBuf[sCmd.iAnayIn++] = cChr;
                        sAnay.WeightInNumberStep++;
                    }
                    else
                    {
                        sAnay.WeightInNumberStep = 0;
                    }
                    break;
                case 7:
                    if (cChr == ' ')
                    {
                        sAnay.WeightInNumberStep++;
                    }
                    else
                    {
                        sAnay.WeightInNumberStep = 0;
                    }
                    break;
                // 顯示項目 0x20 尾端" Kg"
                case 8:
                    // A second space completes the frame immediately with code 8. Any other
                    // character abandons the frame and also rewinds iAnayIn to 0.
                    if (cChr == ' ')
                    {
                        sCmd.sAnayBuf[sCmd.iAnayIn++] = '\0';
                        sCmd.sAnayBuf[sCmd.iAnayIn++] = '\0';
                        sCmd.cAnayStat = 8;
                        sCmd.iAnayIn = 0;
                    }
                    else
                    {
                        sAnay.WeightInNumberStep = 0;
                        sCmd.iAnayIn = 0;
                    }
                    break;
            }
            /********** 檢查回傳的指令"\x2 XXXXX.XXX"類型 **********/
            switch (sAnay.WeightInTailStep)
            {
                // Expects 0x02 and two spaces, then five characters that are digits or '.', a
                // space, and "kg" in either case. Completion happens on the 'g' itself.
                case 0:
                    if (cChr == 0x2)   // "\x2"
                    {
                        sAnay.WeightInTailStep++;
                    }
                    else
                    {
                        sAnay.WeightInTailStep = 0;
                    }
                    break;
                case 1:
                    if (cChr == ' ')   //  " "
                    {
                        sAnay.WeightInTailStep++;
                    }
                    else
                    {
                        sAnay.WeightInTailStep = 0;
                    }
                    break;
                case 2:
                    if (cChr == ' ')   //  " "
                    {
                        sAnay.WeightInTailStep++;
                    }
                    else
                    {
                        sAnay.WeightInTailStep = 0;
                    }
                    // Runs for any character that follows 0x02 and a space, matched or not, and
                    // restarts the shared capture with a leading space.
                    sCmd.iAnayIn = 0;
                    sCmd.sAnayBuf[sCmd.iAnayIn++] = ' ';
                    break;
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                    // Digits and points are accepted in any mix, so the position of '.' is not
                    // checked. Example: "\x2  1.234 kg" leaves " 1.234" and sets code 9.
                    if (cChr >= 0x30 && cChr <= 0x39 || cChr == '.')// "0~9"
                    {
                        sCmd.sAnayBuf[sCmd.iAnayIn++] = cChr;
                        sAnay.WeightInTailStep++;
                    }
                    else
                    {
                        sAnay.WeightInTailStep = 0;
                    }
                    break;
                case 8:
                    if (cChr == ' ')// " "
                    {
                        sAnay.WeightInTailStep++;
                    }
                    else
                    {
                        sAnay.WeightInTailStep = 0;
                    }
                    break;
                // 顯示項目 0x20 尾端" Kg"
                case 9:
                    if (cChr == 'k' || cChr == 'K')
                    {
                        sAnay.WeightInTailStep++;     // "kg" 
                    }
                    else
                    {
                        sAnay.WeightInTailStep = 0;
                    }
                    break;
                case 10:
                    if (cChr == 'g' || cChr == 'G')
                    {
                        sCmd.sAnayBuf[sCmd.iAnayIn++] = '\0';
                        sCmd.sAnayBuf[sCmd.iAnayIn++] = '\0';
                        sCmd.cAnayStat = 9;
                        sCmd.iAnayIn = 0;
                    }
                    else
                    {
                        // A wrong final letter drops the frame and rewinds iAnayIn, discarding
                        // what was collected.
                        sAnay.WeightInTailStep = 0;
                        sCmd.iAnayIn = 0;
                    }
                    break;
            }

            /********** 任意指令收到則回到解析初始狀態 **********/
            if ((sCmd.cAnayStat & 0x0F) != 0)
            {
                // Every completion code from 1 to 9 sets the low nibble, so this returns all
                // matchers to step 0, including the one left at its final step. Nothing here
                // clears cAnayStat. While its low nibble stays non-zero, each call ends with this
                // reset and no matcher can complete again.
                sAnay.cKeyZeroCnt = 0;
                sAnay.cKeyGrossCnt = 0;
                sAnay.cKeyRunCnt = 0;
                sAnay.cKeyPwrCnt = 0;
                sAnay.cUnitCnt = 0;
                sAnay.cWgtOut = 0;
                sAnay.WeightInStep = 0;
                sAnay.WeightInNumberStep = 0;
                sAnay.WeightInTailStep = 0;
            }
        }
        #endregion
    }
}
