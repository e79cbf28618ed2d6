/*
 * Keeps a serial port index and a baud rate index in a small text file in the working directory,
 * one line per value, each held as a single digit after '='. The constructor sets both indexes to
 * zero and opens or creates the file. cfg_read then parses both lines, or writes the current
 * values if the file is empty. A single FileStream is shared by the writer and the reader, so
 * every read and write starts with a seek, and cfg_close releases all three.
 */
using System;
using System.IO;

namespace wgtTool
{
    public class ConfigManager
    {
        private const string CFG_FILE = "wgtTool.ini";
        /// <summary>
        /// The space before the final ';' is where cfg_writeLine puts the digit, giving for example
        /// "...index = 3;".
        /// </summary>
        private const string CFG_PORT = "[CFG_PORT]:Uart port index = ;";
        private const string CFG_BDR = "[CFG_BDR]:uart baudrate index = ;";

        public struct CFG_PARA
        {
            public int iPortIdx;
            public int iBdrIdx;
        }

        public CFG_PARA Settings;

        FileStream sFile;
        StreamWriter sWriter;
        StreamReader sReader;

        public ConfigManager()
        {
            cfg_init();
        }

        /// <summary>
        /// Zero is the default for both indexes and stays in place when the file cannot be parsed.
        /// </summary>
        void cfg_init()
        {
            Settings.iPortIdx = 0;
            Settings.iBdrIdx = 0;

            cfg_open(false);
        }

        public void cfg_open(bool bCreat)
        {
            if (bCreat)
            {
                // Create truncates the file, so a rewrite after a bad read leaves no old bytes
                // behind.
                sFile = new FileStream(CFG_FILE, FileMode.Create);
            }
            else
            {
                sFile = new FileStream(CFG_FILE, FileMode.OpenOrCreate);
            }

            sWriter = new StreamWriter(sFile);
            sReader = new StreamReader(sFile);
            sFile.Seek(0, SeekOrigin.Begin);
        }

        public void cfg_close()
        {
            sWriter.Close();
            sReader.Close();
            sFile.Close();
        }

        void cfg_writeLine(string str, int iVal)
        {
            char[] cArray = str.ToCharArray();
            // Values are stored one-based, so index 0 is written as '1' and index 2 as '3'. Index
            // 9 would produce ':', which cfg_readLine rejects.
            iVal += '1';
            cArray[str.Length - 2] = Convert.ToChar(iVal);
            sWriter.WriteLine(new string(cArray));
        }

        bool cfg_readLine(byte cLine)
        {
            String str = sReader.ReadLine();
            int i;
            Char ch;

            // A missing line, or one that ends at its '=', holds no value.
            if (str == null || str.IndexOf('=') + 1 >= str.Length)
            {
                return false;
            }

            switch (cLine)
            {
                case 0:
                    i = str.IndexOf('=');
                    ch = str[i + 1];
                    // Only '1' to '9' are accepted, mapping back to indexes 0 to 8.
                    if ((ch > '0') && (ch <= '9'))
                    {
                        Settings.iPortIdx = ch - '1';
                        return true;
                    }
                    break;
                case 1:
                    i = str.IndexOf('=');
                    ch = str[i + 1];
                    if ((ch > '0') && (ch <= '9'))
                    {
                        Settings.iBdrIdx = ch - '1';
                        return true;
                    }
                    break;
                default:
                    break;
            }

            return false;
        }

        public void cfg_write()
        {
            sFile.Seek(0, SeekOrigin.Begin);
            cfg_writeLine(CFG_PORT, Settings.iPortIdx);
            cfg_writeLine(CFG_BDR, Settings.iBdrIdx);
        }

        public void cfg_read()
        {
            bool bRead = true;

            try
            {
                // An empty file, such as one just created, is filled with the current Settings
                // values.
                if (sFile.Length == 0)
                {
                    cfg_write();
                }
                else
                {
                    bRead = cfg_readLine(0);
                    // Both lines are read; either one failing rewrites the file.
                    bRead &= cfg_readLine(1);
                    // If the port line parsed but the baud line did not, the parsed port index is
                    // still kept and written back.
                    if (!bRead)
                    {
                        cfg_close();
                        cfg_open(true);
                        cfg_write();
                    }
                }
            }
            catch (IOException e)
            {
                Console.WriteLine(e.ToString());
            }
        }
    }
}
