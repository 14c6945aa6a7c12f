/*
 * Stand-in for the interop types of the vendor's serial receipt-printer control, which is a
 * Windows COM control that can't be had here. It holds only the members the wrapper calls.
 */
namespace POSPRINTERLib {

    public interface _DPOSPrinter {
        string ReadString(int length);
        int OpenPort(string portName, string setup);
        int ClosePort();
        int SetHandshake(int type);
        int Messages(int flag);
        int SendString(string @string, int length);
        int TimeOutSetting(int baseTime, int perCharTime);
        int PortState();
        int GetBytesWritten();
        int GetBytesRead();
        string GetCommPort(int index);
        int DoCommand(int commandID, string @string);
        string Convert2UTF(string inString, int inLength, int uTFMode);
        int AscBin(string inString);
        short ChrBin(int @char);
        int SendBytes(ref byte byteData, int length);
        int SendDataArr(object sendData, int nSendSize);
        object ReadDataArr(int nReadSize);
        int SetParity(int noems);
        void AboutBox();
    }

    public interface _DPOSPrinterEvents {
    }
}
