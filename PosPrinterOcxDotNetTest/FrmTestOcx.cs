/*
 * Drives a POS printer ActiveX control from a form: it opens and closes a serial port, sends typed
 * text, sends raw bytes typed as decimal numbers, and reads back up to 200 bytes. The m_bPortOpen
 * flag is the only state the handlers share. Each handler except open stops while the port is
 * closed, so OpenPort must succeed first. Every result or error is reported in txtStatus.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;

namespace PosPrinterOcxDotNetTest
{
    public partial class FrmTestOcx : Form
    {
        #region Global Declarations

        /// <summary>
        /// Set only when OpenPort or ClosePort reports success, so a failed call leaves it
        /// unchanged and the same button can be tried again.
        /// </summary>
        private Boolean m_bPortOpen;

        #endregion

        #region Constructor
        public FrmTestOcx()
        {
            InitializeComponent();

            m_bPortOpen = false;

            //Default ini values
            txtPortName.Text = "COM1";
            // Decimal byte values separated by spaces, which is the format btnSendCommand_Click
            // parses.
            txtCommand.Text = "05 21";
            txtPrint.Text = "Test Print - Northwind Receipt Devices";
        }
        #endregion       

        #region Event Handlers

        #region OpenPort

        /// <summary>
        /// Opens the port named in txtPortName with fixed serial settings, and refuses a second
        /// open while the flag is set.
        /// </summary>
        private void BtnOpenPort_Click(object sender, EventArgs e)
        {
            if (m_bPortOpen)
            {
                txtStatus.Text = "Printer port already open.";
                return;
            }

            String strPortName = txtPortName.Text;
            if ((strPortName == null) || (strPortName.Length == 0))
            {
                txtStatus.Text = "Invalid port name.";
                return;
            }

            //Open the printer port
            int iRetStatus = axPOSPrinter1.OpenPort(strPortName, "baud=19200 parity=N data=8 stop=1");
            // Any positive return counts as success; zero or a negative value leaves the port
            // marked closed.
            if (iRetStatus > 0)
            {
                m_bPortOpen = true;
                txtStatus.Text = "Printer port opened successfully.";
            }
            else
            {
                txtStatus.Text = "Printer PortOpen failed.";
            }
            return;
        }
        #endregion

        #region ClosePort

        private void btnClosePort_Click(object sender, EventArgs e)
        {
            if (!m_bPortOpen)
            {
                txtStatus.Text = "Printer port not open.";
                return;
            }

            //Close the printer port
            int iRetStatus = axPOSPrinter1.ClosePort();
            // Only a return of exactly 1 counts as success here, a stricter test than the one used
            // for opening; any other value keeps the port marked open.
            if (iRetStatus == 1)
            {
                txtStatus.Text = "Printer port closed successfully.";
                m_bPortOpen = false;
            }
            else
            {
                txtStatus.Text = "Printer PortClose failed.";
            }
            return;
        }

        #endregion

        #region Printing

        /// <summary>
        /// Appends CR LF to the text, so the length passed counts two extra characters: "abc" is
        /// sent with length 5.
        /// </summary>
        private void btnSendPrint_Click(object sender, EventArgs e)
        {
            if (!m_bPortOpen)
            {
                txtStatus.Text = "Printer port not open.";
                return;
            }

            //Check if the string is empty
            if ((txtPrint.Text == null) || (txtPrint.Text.Length == 0))
            {
                txtStatus.Text = "Enter data for printing.";
                return;
            }

            //Send the string
            int iRetStatus = axPOSPrinter1.SendString((txtPrint.Text + "\r\n"), txtPrint.Text.Length + 2);

            //Check number of bytes written
            int iWritten = axPOSPrinter1.GetBytesWritten();
            // Success is judged by the control's written-byte count after the send, and
            // SendString's own return value is shown only when that count is zero or less.
            if (iWritten > 0)
            {
                txtStatus.Text = "Bytes Printed :: " + iWritten;
            }
            else
            {
                txtStatus.Text = String.Format("Failed to print data, status :: {0}", iRetStatus);
            }
            return;
        }

        #endregion

        #region SendCommand

        private void btnSendCommand_Click(object sender, EventArgs e)
        {
            if (!m_bPortOpen)
            {
                txtStatus.Text = "Printer port not open.";
                return;
            }
            
            if ((txtCommand.Text == null) || (txtCommand.Text.Length == 0))
            {
                txtStatus.Text = "Enter command data.";
                return;
            }

            String strData = txtCommand.Text;
            char[] sep = new Char[] { ' '};
            // Only spaces separate tokens, and RemoveEmptyEntries drops the empty ones, so "05
            // 21" still yields two tokens while "05,21" becomes one bad token.
            string[] strSplit = strData.Split(sep, StringSplitOptions.RemoveEmptyEntries);
            // One byte per token, and the loop fills every slot before anything is sent, so index
            // equals the array length at the send.
            byte[] DataArr = new byte[strSplit.Length];

            int index = 0;
            strData = "";
            while (index < strSplit.Length)
            {
                // Each space-separated token is parsed as a base-10 value from 0 to 255, so "05
                // 21" gives the bytes {5, 21}; extra spaces are skipped, any other token is refused.
                try
                {
                    DataArr[index] = Convert.ToByte(strSplit[index], 10);
                }
                catch (Exception ex) when (ex is FormatException || ex is OverflowException)
                {
                    // Stops at the first bad token and sends nothing, so "5 300" fails on "300"
                    // through OverflowException.
                    txtStatus.Text = "Invalid command data :: " + strSplit[index];
                    return;
                }
                index++;
            }

            //Send to printer
            axPOSPrinter1.SendDataArr(DataArr, index);

            //Check number of bytes written
            int iLength = axPOSPrinter1.GetBytesWritten();
            if (iLength > 0)
            {
                txtStatus.Text = "Bytes Sent :: " + iLength;
            }
            else
            {
                txtStatus.Text = "Failed to send command data.";
            }
            return;
        }

        #endregion

        #region Read
    
        /// <summary>
        /// Asks the control for up to 200 bytes, then uses GetBytesRead to decide how much of the
        /// returned buffer is valid.
        /// </summary>
        private void btnRead_Click(object sender, EventArgs e)
        {
            if (!m_bPortOpen)
            {
                txtStatus.Text = "Printer port not open.";
                return;
            }

            //Variable declaration
            byte[] Buffer = (byte[])axPOSPrinter1.ReadDataArr(200);

            //Check number of bytes read
            int iReadSize = axPOSPrinter1.GetBytesRead();
            // Shown when nothing was read, and replaced below when data arrives.
            txtStatus.Text = "Read String size is : 0";
            if (iReadSize > 0)
            {
                // Only the first iReadSize bytes are decoded, and the status shows the character
                // count, which can be lower than the byte count when the data holds multi-byte
                // UTF-8 sequences.
                String strData = System.Text.Encoding.UTF8.GetString(Buffer, 0, iReadSize);
                txtStatus.Text = "Read String size is :" + strData.Length;
                txtReadPrn.Text = "GetBytesRead :: " + iReadSize + ", Data :: " + strData;
            }
            else
            {
                txtReadPrn.Text = "BytesRead :: " + iReadSize;
            }
            return;
        }

        #endregion

        #endregion	        
    }
}
