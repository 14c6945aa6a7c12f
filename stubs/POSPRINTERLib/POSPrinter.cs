/*
 * Stand-in for the vendor's serial receipt-printer control (class id
 * 69989ec4-bcb4-11d1-854e-0000929b10c0), which is a Windows COM control that can't be had here.
 * It does real serial I/O on the device named in OpenPort, such as one end of a pseudo-terminal
 * pair: the device is opened through libc, because Mono's SerialPort can't open a pseudo-terminal,
 * and its line is set with stty.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;

namespace POSPRINTERLib {

    [Guid("69989ec4-bcb4-11d1-854e-0000929b10c0")]
    public class POSPrinter : _DPOSPrinter {

        private const string Parities = "NOEMS";

        private static readonly Encoding text = Encoding.Default;

        private int fd = -1;
        private string device;
        private int baud, dataBits, stopBits, parity, handshake;
        private int baseTime = 1000, perCharTime;
        private int bytesWritten, bytesRead;
        private bool messages;

        [StructLayout(LayoutKind.Sequential)]
        private struct PollFd {
            public int fd;
            public short events;
            public short revents;
        }

        [DllImport("libc", SetLastError = true)]
        private static extern int open(string path, int flags);

        [DllImport("libc")]
        private static extern int close(int fd);

        [DllImport("libc")]
        private static extern unsafe IntPtr read(int fd, byte* buffer, IntPtr count);

        [DllImport("libc")]
        private static extern unsafe IntPtr write(int fd, byte* buffer, IntPtr count);

        [DllImport("libc")]
        private static extern int poll(ref PollFd fds, uint count, int timeout);

        /// <summary>
        /// The setup string is "baud=19200 parity=N data=8 stop=1"; parity is one of N, O, E, M, S.
        /// Returns 1 when the port is open, 0 when it is already open or the name, setup or line fails.
        /// </summary>
        public int OpenPort(string portName, string setup) {
            if (fd >= 0 || string.IsNullOrEmpty(portName)) return Fail("Cannot open port " + portName);
            int newBaud = 0, newData = 8, newStop = 1, newParity = 0;
            foreach (string item in (setup ?? "").Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries)) {
                string[] pair = item.Split('=');
                string value = pair.Length == 2 ? pair[1].Trim().ToUpperInvariant() : "";
                bool ok;
                switch (pair[0].Trim().ToLowerInvariant()) {
                    case "baud": ok = int.TryParse(value, out newBaud) && newBaud > 0; break;
                    case "parity": newParity = value.Length == 1 ? Parities.IndexOf(value[0]) : -1; ok = newParity >= 0; break;
                    case "data": ok = int.TryParse(value, out newData) && newData >= 5 && newData <= 8; break;
                    case "stop": ok = int.TryParse(value, out newStop) && (newStop == 1 || newStop == 2); break;
                    default: ok = false; break;
                }
                if (!ok) return Fail("Bad setup: " + item);
            }
            if (newBaud == 0) return Fail("Bad setup: no baud");
            device = portName;
            baud = newBaud; dataBits = newData; stopBits = newStop; parity = newParity;
            if (!SetLine()) return Fail("Cannot set up port " + portName);
            fd = open(portName, 2 | 0x100); // O_RDWR | O_NOCTTY
            return fd >= 0 ? 1 : Fail("Cannot open port " + portName);
        }

        public int ClosePort() {
            if (fd < 0) return Fail("Port not open");
            close(fd);
            fd = -1;
            return 1;
        }

        public int PortState() {
            return fd >= 0 ? 1 : 0;
        }

        /// <summary>0: none, 1: XON/XOFF, 2: RTS/CTS; an open port's line is set again.</summary>
        public int SetHandshake(int type) {
            if (type < 0 || type > 2) return Fail("Bad handshake " + type);
            handshake = type;
            return fd < 0 || SetLine() ? 1 : Fail("Cannot set handshake");
        }

        /// <summary>noems is the index of N, O, E, M or S; an open port's line is set again.</summary>
        public int SetParity(int noems) {
            if (noems < 0 || noems >= Parities.Length) return Fail("Bad parity " + noems);
            parity = noems;
            return fd < 0 || SetLine() ? 1 : Fail("Cannot set parity");
        }

        /// <summary>Turns message boxes for the control's errors on or off; returns the previous setting.</summary>
        public int Messages(int flag) {
            int previous = messages ? 1 : 0;
            messages = flag != 0;
            return previous;
        }

        /// <summary>A read of n bytes waits at most baseTime + n * perCharTime milliseconds.</summary>
        public int TimeOutSetting(int baseTime, int perCharTime) {
            this.baseTime = baseTime;
            this.perCharTime = perCharTime;
            return 1;
        }

        public int GetBytesWritten() {
            return bytesWritten;
        }

        public int GetBytesRead() {
            return bytesRead;
        }

        /// <summary>The name of the index-th serial port of this machine, or "" past the last.</summary>
        public string GetCommPort(int index) {
            string[] names = System.IO.Ports.SerialPort.GetPortNames();
            Array.Sort(names);
            return index >= 0 && index < names.Length ? names[index] : "";
        }

        public int SendString(string @string, int length) {
            return Write(text.GetBytes(@string ?? ""), length);
        }

        /// <summary>Sends the command byte, then the string.</summary>
        public int DoCommand(int commandID, string @string) {
            byte[] data = text.GetBytes("\0" + (@string ?? ""));
            data[0] = (byte)commandID;
            return Write(data, data.Length);
        }

        /// <summary>byteData is the first of length bytes, as an array element passed by reference.</summary>
        public unsafe int SendBytes(ref byte byteData, int length) {
            byte[] data = new byte[Math.Max(length, 0)];
            fixed (byte* first = &byteData) {
                Marshal.Copy((IntPtr)first, data, 0, data.Length);
            }
            return Write(data, data.Length);
        }

        public int SendDataArr(object sendData, int nSendSize) {
            byte[] data = sendData as byte[];
            return data == null ? Fail("Send data is not a byte array") : Write(data, nSendSize);
        }

        public string ReadString(int length) {
            byte[] data = Read(length);
            return data == null ? "" : text.GetString(data);
        }

        /// <summary>Returns a byte[] of just the bytes read, or null when the port is not open.</summary>
        public object ReadDataArr(int nReadSize) {
            return Read(nReadSize);
        }

        /// <summary>Takes the first inLength characters; mode 0 encodes them as UTF-8, one byte a
        /// character, and any other mode decodes such bytes back to text.</summary>
        public string Convert2UTF(string inString, int inLength, int uTFMode) {
            string part = (inString ?? "").Substring(0, Math.Max(0, Math.Min(inLength, (inString ?? "").Length)));
            Encoding bytes = Encoding.GetEncoding(28591);
            return uTFMode == 0 ? bytes.GetString(Encoding.UTF8.GetBytes(part)) : Encoding.UTF8.GetString(bytes.GetBytes(part));
        }

        /// <summary>The code of the string's first character, or 0 for an empty string.</summary>
        public int AscBin(string inString) {
            return string.IsNullOrEmpty(inString) ? 0 : inString[0];
        }

        /// <summary>The character code as the byte a serial line sends.</summary>
        public short ChrBin(int @char) {
            return (short)(@char & 0xFF);
        }

        public void AboutBox() {
            System.Windows.Forms.MessageBox.Show("Stand-in for the serial receipt-printer control.", "About");
        }

        private bool SetLine() {
            string[] parityArgs = { "-parenb", "parenb parodd -cmspar", "parenb -parodd -cmspar", "parenb parodd cmspar", "parenb -parodd cmspar" };
            string[] handshakeArgs = { "-crtscts -ixon -ixoff", "-crtscts ixon ixoff", "crtscts -ixon -ixoff" };
            string args = string.Format("-F \"{0}\" {1} cs{2} {3} {4} {5} raw -echo", device, baud, dataBits,
                stopBits == 2 ? "cstopb" : "-cstopb", parityArgs[parity], handshakeArgs[handshake]);
            try {
                var info = new ProcessStartInfo("stty", args) { UseShellExecute = false, RedirectStandardError = true };
                using (Process stty = Process.Start(info)) {
                    stty.StandardError.ReadToEnd();
                    stty.WaitForExit();
                    return stty.ExitCode == 0;
                }
            }
            catch (Exception) {
                return false;
            }
        }

        private unsafe int Write(byte[] data, int length) {
            bytesWritten = 0;
            if (fd < 0) return Fail("Port not open");
            int count = Math.Max(0, Math.Min(length, data.Length));
            fixed (byte* start = data) {
                while (bytesWritten < count) {
                    long done = (long)write(fd, start + bytesWritten, (IntPtr)(count - bytesWritten));
                    if (done <= 0) return Fail("Write failed");
                    bytesWritten += (int)done;
                }
            }
            return bytesWritten;
        }

        private unsafe byte[] Read(int length) {
            bytesRead = 0;
            if (fd < 0) {
                Fail("Port not open");
                return null;
            }
            byte[] data = new byte[Math.Max(length, 0)];
            Stopwatch clock = Stopwatch.StartNew();
            long wait = baseTime + (long)perCharTime * data.Length;
            fixed (byte* start = data) {
                while (bytesRead < data.Length && clock.ElapsedMilliseconds < wait) {
                    PollFd ready = new PollFd { fd = fd, events = 1 }; // POLLIN
                    if (poll(ref ready, 1, (int)(wait - clock.ElapsedMilliseconds)) <= 0) break;
                    long done = (long)read(fd, start + bytesRead, (IntPtr)(data.Length - bytesRead));
                    if (done <= 0) break;
                    bytesRead += (int)done;
                }
            }
            Array.Resize(ref data, bytesRead);
            return data;
        }

        private int Fail(string message) {
            if (messages) System.Windows.Forms.MessageBox.Show(message, "POSPrinter");
            return 0;
        }
    }
}
