/*
 * Stand-in for the weighing module (a device, not rebuilt). It lets wgtTool's own code run
 * without the module: it reads wgtTool's packets on standard input, answers on standard output
 * and logs each packet on standard error in hex with its meaning. socat joins it to a pseudo
 * terminal:
 *   socat pty,raw,echo=0,ignoreeof,link=/dev/ttyUSB0 EXEC:"mono ScaleStandIn.exe <load in kg>"
 * Every answer is computed from the packets it was sent and the load on the pan.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;

namespace ScaleStandIn
{
    class Program
    {
        /* 05 77 c data: the settings kept, with their short names in the info answer */
        static readonly char[] cSetCodes = { '1', 'm', 'o', 'f', 'r', 't', 'c', 'd', 'w', 'G', 'g' };
        static readonly string[] sSetNames = { "bdr", "type", "mode", "rate", "run", "study",
                                               "rtvChg", "rtvOut", "wind", "userG", "corrG" };
        static int[] iSet;          // set by set_defaults, in the order of cSetCodes

        static readonly object oLock = new object();
        static Stream sIn;
        static Stream sOut;

        static double dLoad;        // load on the pan, kg
        static double dZero;        // zero point, kg
        static double dSpan = 1;    // span factor
        static int iUnit = 1;
        static int iAdjWgt;         // standard weight of the last calibration, g
        static bool bGross;
        static bool bPwr;
        static int iLock;

        static void Main(string[] args)
        {
            if (args.Length > 0)
            {
                dLoad = Convert.ToDouble(args[0], CultureInfo.InvariantCulture);
            }
            set_defaults();
            sIn = Console.OpenStandardInput();
            sOut = Console.OpenStandardOutput();
            new Thread(out_loop) { IsBackground = true }.Start();
            Console.Error.WriteLine("module stand-in: load " + dLoad.ToString(CultureInfo.InvariantCulture) + " kg");

            while (true)
            {
                byte[] sPkt = new byte[8];
                int iLen = 0;
                sPkt[iLen++] = rd_byte();
                if (sPkt[0] == 0x05)
                {
                    sPkt[iLen++] = rd_byte();
                    if (sPkt[1] == 0x77)
                    {
                        sPkt[iLen++] = rd_byte();
                        int iDatLen = (Array.IndexOf(cSetCodes, (char)sPkt[2]) >= 0) ? 1 : 0;
                        if (sPkt[2] == 'G' || sPkt[2] == 'g' || sPkt[2] == 's')
                        {
                            iDatLen = 2;
                        }
                        for (int i = 0; i < iDatLen; i++)
                        {
                            sPkt[iLen++] = rd_byte();
                        }
                    }
                }
                else if (sPkt[0] == '<')
                {
                    // "<..>" then a tab, or "<LK>" then 08 and one data byte
                    for (int i = 0; i < 4; i++)
                    {
                        sPkt[iLen++] = rd_byte();
                    }
                    if (sPkt[4] == 0x08)
                    {
                        sPkt[iLen++] = rd_byte();
                    }
                }
                lock (oLock)
                {
                    Console.Error.WriteLine("RX " + BitConverter.ToString(sPkt, 0, iLen).Replace('-', ' ')
                        + "  " + pkt_run(sPkt, iLen));
                }
            }
        }

        static byte rd_byte()
        {
            int i = sIn.ReadByte();
            if (i < 0)
            {
                Environment.Exit(0);
            }
            return (byte)i;
        }

        static void send(string sTxt)
        {
            byte[] sBuf = Encoding.ASCII.GetBytes(sTxt);
            sOut.Write(sBuf, 0, sBuf.Length);
            sOut.Flush();
        }

        static void set_defaults()
        {
            iSet = new int[cSetCodes.Length];
            iSet[Array.IndexOf(cSetCodes, 'w')] = 'D';
        }

        /* Carries out one packet and returns its meaning */
        static string pkt_run(byte[] sPkt, int iLen)
        {
            string sKey = Encoding.ASCII.GetString(sPkt, 0, iLen);
            if (iLen == 2 && sPkt[1] == 0x11)
            {
                send(wgt_frame());
                return "request weight";
            }
            if (sKey.StartsWith("<ZK>\t"))
            {
                dZero = dLoad;
                send("<ZK>\t");
                return "zero key";
            }
            if (sKey.StartsWith("<TK>\t"))
            {
                bGross = !bGross;
                send("<TK>" + (bGross ? '1' : '0'));
                return "gross key";
            }
            if (sKey.StartsWith("<PW>\t"))
            {
                bPwr = !bPwr;
                send("<PW>" + (bPwr ? '1' : '0'));
                return "power key";
            }
            if (sKey.StartsWith("<U0>\t"))
            {
                iUnit = iUnit % 3 + 1;
                send("<U" + iUnit + ">\t");
                return "unit key";
            }
            if (sKey.StartsWith("<LK>\b"))
            {
                iLock = sPkt[5];
                return "K1 lock " + iLock;
            }
            if (iLen < 3 || sPkt[1] != 0x77)
            {
                return "unknown packet";
            }

            int iIdx = Array.IndexOf(cSetCodes, (char)sPkt[2]);
            switch ((char)sPkt[2])
            {
                case '0':
                    send("=<=" + info_text() + "=>=");
                    return "read info";
                case '9':
                    set_defaults();
                    return "reset device: settings back to defaults";
                case 'p':
                    return "repair data";
                case 's':
                    int iWgt = sPkt[3] << 8 | sPkt[4];
                    if (dLoad == dZero)
                    {
                        return "calibrate to " + iWgt + " g: no net load, span kept";
                    }
                    iAdjWgt = iWgt;
                    dSpan = iWgt / 1000.0 / (dLoad - dZero);
                    return "calibrate to " + iWgt + " g";
            }
            if (iIdx < 0)
            {
                return "unknown command";
            }
            iSet[iIdx] = (iLen == 5) ? (sPkt[3] << 8 | sPkt[4]) : sPkt[3];
            return "set " + sSetNames[iIdx] + " = " + set_text(iIdx);
        }

        static string set_text(int iIdx)
        {
            return (cSetCodes[iIdx] == 'w') ? ((char)iSet[iIdx]).ToString() : iSet[iIdx].ToString();
        }

        /* "\x1\x2S", sign, dd.ddd, "kg", one byte, "\x3", "\r\n" */
        static string wgt_frame()
        {
            double dNet = (dLoad - dZero) * dSpan;
            int iGram = (int)Math.Min(Math.Round(Math.Abs(dNet) * 1000), 99999);
            return "\x1\x2S" + ((dNet < 0 && iGram > 0) ? '-' : ' ')
                + (iGram / 1000).ToString("00") + "." + (iGram % 1000).ToString("000") + "kg \x3\r\n";
        }

        static string info_text()
        {
            StringBuilder sTxt = new StringBuilder();
            sTxt.AppendFormat(CultureInfo.InvariantCulture,
                "load {0:0.000}kg zero {1:0.000}kg span {2:0.0000} adj {3}g unit {4} gross {5} power {6} lock {7}",
                dLoad, dZero, dSpan, iAdjWgt, iUnit, bGross ? 1 : 0, bPwr ? 1 : 0, iLock);
            for (int i = 0; i < cSetCodes.Length; i++)
            {
                sTxt.Append(" " + sSetNames[i] + " " + set_text(i));
            }
            return sTxt.ToString();
        }

        /* Output mode 1: the weight frame 'rate' times a second (once when no rate was set) */
        static void out_loop()
        {
            while (true)
            {
                int iSleep = 100;
                lock (oLock)
                {
                    if (iSet[Array.IndexOf(cSetCodes, 'o')] == 1)
                    {
                        send(wgt_frame());
                        iSleep = 1000 / Math.Max(iSet[Array.IndexOf(cSetCodes, 'f')], 1);
                    }
                }
                Thread.Sleep(iSleep);
            }
        }
    }
}
