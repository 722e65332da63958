/*
 * Backs the connection settings page: it holds which send mode is active and reads or writes the
 * Ethernet and serial parameters. Mode and type are cached locally and forwarded to the
 * HDPLCManager by EnableSendMode. Other calls pass straight to the manager, with serial values
 * reformatted as display text. NotifyHDPLCManager must run before Start or any call that uses the
 * manager.
 */
using HDPLC_MANAGER;
using HDPLC_ACCESS;

namespace hdplcmnt
{
    public class DrawPageConnectSetting
    {
        private HDPLCManager ObjHDPLCManager;
        HDPLCAccess.SendMode SendMode;
        HDPLCAccess.SendType SendType;

        /// <summary>
        /// Starts in Ethernet mode without telling the manager; SendType keeps its enum default
        /// until EnableSendMode runs.
        /// </summary>
        public void Init()
        {
            SendMode = HDPLCAccess.SendMode.SendMode_Ether;
        }

        public void Start()
        {
            ScanSerialPort();
        }

        public void NotifyHDPLCManager( HDPLCManager obj )
        {
            ObjHDPLCManager = obj;
        }

        /// <summary>
        /// Updates the local copy before the manager call, so IsEnableEther, IsEnableSerial and
        /// GetSendMode report the new mode even if that call throws.
        /// </summary>
        public void EnableSendMode( HDPLCAccess.SendMode send_mode, HDPLCAccess.SendType send_type )
        {
            SendMode = send_mode;
            SendType = send_type;
            ObjHDPLCManager.NotifySendMode( send_mode, send_type );
        }

        public HDPLCAccess.SendMode _SendMode {
            get { return this.SendMode; }
        }

        public HDPLCAccess.SendType _SendType {
            get { return this.SendType; }
        }

        public bool IsEnableEther()
        {
            return ( SendMode == HDPLCAccess.SendMode.SendMode_Ether );
        }

        public bool IsEnableSerial()
        {
            return ( SendMode == HDPLCAccess.SendMode.SendMode_Serial );
        }

        public string GetEtherLocalIP()
        {
            return ObjHDPLCManager.GetEtherLocalIP();
        }

        public void SetEtherLocalIP( string ip )
        {
            ObjHDPLCManager.SetEtherLocalIP( ip );
        }

        public string GetEtherRemoteIP()
        {
            return ObjHDPLCManager.GetEtherRemoteIP();
        }

        public void SetEtherRemoteIP( string ip )
        {
            ObjHDPLCManager.SetEtherRemoteIP( ip );
        }

        public string GetCom()
        {
            return ObjHDPLCManager.GetSerialPortParam().Com;
        }

        public string GetBaudRate()
        {
            // Appends a unit to the raw value, for example 9600 becomes "9600 bps"; GetByteSize
            // does the same with "bit".
            return string.Format( "{0} bps", ObjHDPLCManager.GetSerialPortParam().BaudRate );
        }

        public string GetByteSize()
        {
            return string.Format( "{0} bit", ObjHDPLCManager.GetSerialPortParam().ByteSize );
        }

        public string GetParity()
        {
            string ret;
            // "0 Fixed" and any unknown parity code show as "None Parity", the same as "NO".
            switch ( ObjHDPLCManager.GetSerialPortParam().Parity )
            {
                case "NO":
                    ret = "None Parity";
                    break;
                case "EVEN":
                    ret = "Even Parity";
                    break;
                case "ODD":
                    ret = "Odd Parity";
                    break;
                case "0 Fixed":
                default:
                    ret = "None Parity";
                    break;
            }

            return ret;
        }

        public string GetStopBit()
        {
            string ret;

            // An unknown stop-bit code shows as "1 bit", the same as "ONE".
            switch ( ObjHDPLCManager.GetSerialPortParam().StopBits )
            {
                case "ONE":
                    ret = "1 bit";
                    break;
                case "TWO":
                    ret = "2 bit";
                    break;
                default:
                    ret = "1 bit";
                    break;
            }

            return ret;
        }

        public void SetSerialParam( string com_port, string baud, string bit_length, string parity, string stop_bit )
        {
            ObjHDPLCManager.SetSerialParam( com_port, baud, bit_length, parity, stop_bit );
        }

        public SERIAL_PARA GetSerialPortParam()
        {
            return ObjHDPLCManager.GetSerialPortParam();
        }

        public void ScanSerialPort()
        {
            ObjHDPLCManager.ScanSerialPort();
        }

        public int GetSerialPortNameNameNum()
        {
            return ObjHDPLCManager.GetSerialPortNameNum();
        }

        public string GetSerialPortName( int idx )
        {
            return ObjHDPLCManager.GetSerialPortName( idx );
        }

        public HDPLCAccess.SendMode GetSendMode()
        {
            return this.SendMode;
        }
    }
}
