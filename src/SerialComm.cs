using System;
using System.Windows.Forms;
using System.IO.Ports;

namespace wgtTool
{
    public class SerialComm
    {
        const int CHAR_BUF_SIZE = 2048;
        private SerialPort com;
        public struct COM_VAR
        {
            public string[] sPortNames;
            public int iAllNum;
            public string sPortName;
            public int BaudRate;

            public byte cStat;

            public char[] sCharBuf;
            public int iCharLen;
        };
        public COM_VAR sComVar;
        public SerialComm()
        {
            com_init();
        }

        /*初期化*/
        public void com_init()
        {
            com = new SerialPort();
            //COM状態
            sComVar.cStat = 0;

            //COM一覧
            sComVar.sPortNames = SerialPort.GetPortNames();
            sComVar.iAllNum = sComVar.sPortNames.GetLength(0);
            // With no serial ports the list is empty, and SerialPort's default name is kept.
            sComVar.sPortName = (sComVar.iAllNum > 0) ? sComVar.sPortNames[0] : com.PortName;


            //通信速度
            sComVar.BaudRate = 9600;

            //受信バッファ用意
            sComVar.sCharBuf = new char[CHAR_BUF_SIZE];
            sComVar.iCharLen = 0;

            //通信設定
            com.PortName = sComVar.sPortName;
            com.BaudRate = sComVar.BaudRate;
            com.DataBits = 8;
        }

        /*COMポート存在チェック*/
        public bool com_chkPortIdx(int iIdx)
        {
            bool bRet = false; //戻り値用
            bool bOpen = false;

            //指定インデックスが全ポート数を超える場合
            if(iIdx >= sComVar.iAllNum)
            {
                return bRet;
            }

            //ポートが開いている
            if (com.IsOpen == true)
            {
                // The probe borrows the one shared SerialPort, so an open port is closed here and
                // reopened under its own name afterwards.
                bOpen = true; //オープン状態を覚えておく
                com.Close(); //一旦ポートを閉じる
            }

            //ポート名設定
            com.PortName = sComVar.sPortNames[iIdx];

            //ポートを開けるか
            try
            {
                com.Open();
            }
            catch (Exception)
            {
                // bRet stays false; the name and the open port are restored below.
            }

            //再度状態確認
            if (com.IsOpen == true)
            {
                com.Close();
                bRet = true;
            }

            // Restored whether or not the probe succeeded.
            com.PortName = sComVar.sPortName; //ポート名を戻しておく

            //もともとポートが開いていた
            if(bOpen == true)
            {
                com.Open(); //再度ポートを開いておく
            }

            // Any chars held from an earlier read are discarded after a probe.
            sComVar.iCharLen = 0; //リングカウンタの添え字クリアする

            return bRet;
        }

        /*シリアルポートオープン*/
        public void com_open()
        {
            //ポート名
            com.PortName = sComVar.sPortName;
            com.BaudRate = sComVar.BaudRate;
            com.DataBits = 8;
            com.Open();

            // cStat is 1 while open, 0 while closed.
            sComVar.cStat = 1; //OPEN状態にする
            sComVar.iCharLen = 0; //添え字クリア
        }

        /*シリアルポート解放*/
        public void com_close()
        {
            com.Close();

            sComVar.cStat = 0; //CLOSE状態
            sComVar.iCharLen = 0; //添え字クリア
        }

        /*データ読み取り*/
        /*受信リングバッファの添え字を更新する*/
        public bool com_read()
        {
            // BytesToRead counts bytes while the read below counts chars, so iCharLen is set again
            // from the number of chars read.
            sComVar.iCharLen = com.BytesToRead; //受信バッファ長

            if (sComVar.iCharLen != 0)
            {
                // Anything beyond 2048 waiting chars stays in the driver and is picked up by the
                // next call; the buffer is overwritten from index 0 each time.
                if (sComVar.iCharLen > CHAR_BUF_SIZE)
                {
                    sComVar.iCharLen = CHAR_BUF_SIZE; //オーバーしていれば値を補正しておく
                }
                sComVar.iCharLen = com.Read(sComVar.sCharBuf, 0, sComVar.iCharLen); //リングバッファに受信データを読み込む

                return true;
            }
            else
            {
                return false;
            }
        }

        public void com_write(byte[] sBuf,byte cLn)
        {
            // cLn is a byte, so at most 255 bytes go out per call.
            com.Write(sBuf,0, cLn);
        }
    }
}
