/*
 * Tests the main window from the outside: each test sets its text boxes by control name, clicks a
 * button and checks the status text. The printer end of the terminal pair is opened as a plain
 * file, either to collect what the window sent or to write bytes for the window to read. The
 * assembly attribute runs the tests one at a time.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using AxPOSPRINTERLib;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PosPrinterOcxDotNetTest.Tests
{
    /// <summary>
    /// Drives the real window, with its AxPOSPrinter and the stand-in control, against a
    /// pseudo-terminal pair made by socat: the window opens the host end, the test is the printer.
    /// </summary>
    public class FrmTestOcxTests : IDisposable
    {
        /// <summary>
        /// A random folder for each test instance, so the two terminal links of different tests
        /// never share a path.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly Process socat;
        private readonly FrmTestOcx window = new FrmTestOcx();

        public FrmTestOcxTests()
        {
            Directory.CreateDirectory(dir);
            // Each pty address makes one pseudo-terminal and links it at the given path;
            // raw,echo=0 passes bytes unchanged and echoes nothing back.
            socat = Process.Start(new ProcessStartInfo("socat",
                $"pty,raw,echo=0,link={dir}/host pty,raw,echo=0,link={dir}/printer") { UseShellExecute = false });
            // Waits at most 100 × 50 ms = 5 s for both links; if they never show up the loop just
            // ends, and the test fails later when it opens them.
            for (int i = 0; i < 100 && !(File.Exists(dir + "/host") && File.Exists(dir + "/printer")); i++)
                Thread.Sleep(50);
            // The window is shown because PerformClick only raises Click on a button that can be
            // selected, which needs a visible form.
            window.Show();
        }

        public void Dispose()
        {
            // The window goes first, then socat, then the folder that holds the links.
            window.Dispose();
            socat.Kill();
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Looks only among the form's top-level controls; a missing name gives null and then a
        /// NullReferenceException.
        /// </summary>
        private string Field(string name) => window.Controls[name].Text;

        private string Click(string button)
        {
            ((Button)window.Controls[button]).PerformClick();
            // The click handler has already run on this thread, so the status box holds its
            // result.
            return Field("txtStatus");
        }

        private string Open(string portName = null)
        {
            // Null means the host end; an empty string is passed on as it is.
            window.Controls["txtPortName"].Text = portName ?? dir + "/host";
            return Click("BtnOpenPort");
        }

        /// <summary>
        /// A buffer size of 1 turns off FileStream buffering, so writes reach the terminal at once.
        /// </summary>
        private FileStream Printer() => new FileStream(dir + "/printer", FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);

        private static byte[] Receive(FileStream printer, int count)
        {
            var data = new byte[count];
            // Read blocks until data arrives and may return only part of it, so the loop runs on a
            // task and adds up the pieces.
            Task<int> reading = Task.Run(() =>
            {
                int got = 0;
                while (got < count) got += printer.Read(data, got, count - got);
                return got;
            });
            // Fails after 5 s instead of hanging when fewer bytes than count arrive.
            Assert.True(reading.Wait(5000), "the printer end received too little");
            return data;
        }

        [Fact]
        public void WindowOpensWithItsDefaults()
        {
            Assert.Equal("COM1", Field("txtPortName"));
            Assert.Equal("05 21", Field("txtCommand"));
            Assert.Equal("Test Print - Northwind Receipt Devices", Field("txtPrint"));
        }

        [Fact]
        public void OpenPortOpensTheHostEnd()
        {
            Assert.Equal("Printer port opened successfully.", Open());
        }

        [Fact]
        public void ClosePortClosesIt()
        {
            Open();
            Assert.Equal("Printer port closed successfully.", Click("btnClosePort"));
            Assert.Equal("Printer port not open.", Click("btnSendPrint"));
        }

        [Fact]
        public void SendPrintSendsTheTextWithCrLf()
        {
            using (FileStream printer = Printer())
            {
                Open();
                window.Controls["txtPrint"].Text = "Total 12.50";
                // 13 is the 11 characters of "Total 12.50" plus CR and LF.
                Assert.Equal("Bytes Printed :: 13", Click("btnSendPrint"));
                Assert.Equal("Total 12.50\r\n", System.Text.Encoding.ASCII.GetString(Receive(printer, 13)));
            }
        }

        [Fact]
        public void SendCommandSendsTheDecimalBytes()
        {
            using (FileStream printer = Printer())
            {
                Open();
                // The default "05 21" becomes bytes 5 and 21. Extra spaces are skipped. "0A" is
                // not decimal, so the status names that token.
                Assert.Equal("Bytes Sent :: 2", Click("btnSendCommand"));
                Assert.Equal(new byte[] { 5, 21 }, Receive(printer, 2));
                window.Controls["txtCommand"].Text = " 27  64";
                Assert.Equal("Bytes Sent :: 2", Click("btnSendCommand"));
                Assert.Equal(new byte[] { 27, 64 }, Receive(printer, 2));
                window.Controls["txtCommand"].Text = "0A 21";
                Assert.Equal("Invalid command data :: 0A", Click("btnSendCommand"));
            }
        }

        [Fact]
        public void ReadShowsWhatThePrinterWrote()
        {
            using (FileStream printer = Printer())
            {
                Open();
                printer.Write(new byte[] { (byte)'O', (byte)'K', 6 }, 0, 3);
                printer.Flush();
                // The printer writes its 3 bytes before the click, so the read finds all of them,
                // including the control byte 6.
                Assert.Equal("Read String size is :3", Click("btnRead"));
                Assert.Equal("GetBytesRead :: 3, Data :: OK\u0006", Field("txtReadPrn"));
            }
        }

        [Fact]
        public void ReadWithNothingWaitingShowsNoBytes()
        {
            Open();
            Assert.Equal("Read String size is : 0", Click("btnRead"));
            Assert.Equal("BytesRead :: 0", Field("txtReadPrn"));
        }

        [Fact]
        public void OpenRefusesAnOpenPortAnEmptyNameAndAMissingDevice()
        {
            // The order matters: the empty name is refused first, then the missing device fails,
            // and only after a good open does a second open report that the port is already open.
            Assert.Equal("Invalid port name.", Open(""));
            Assert.Equal("Printer PortOpen failed.", Open(dir + "/missing"));
            Open();
            Assert.Equal("Printer port already open.", Open());
        }

        [Fact]
        public void EveryButtonButOpenNeedsAnOpenPort()
        {
            foreach (string button in new[] { "btnClosePort", "btnSendPrint", "btnSendCommand", "btnRead" })
                Assert.Equal("Printer port not open.", Click(button));
        }

        [Fact]
        public void EmptyPrintTextAndEmptyCommandAreRefused()
        {
            Open();
            window.Controls["txtPrint"].Text = "";
            window.Controls["txtCommand"].Text = "";
            Assert.Equal("Enter data for printing.", Click("btnSendPrint"));
            Assert.Equal("Enter command data.", Click("btnSendCommand"));
        }
    }

    public class AxPOSPrinterTests
    {
        [Fact]
        public void CallsOnAWrapperWithNoControlThrow()
        {
            // The wrapper is never put on a form, so its control is never created and each call
            // throws.
            using (var printer = new AxPOSPrinter())
                Assert.Throws<AxHost.InvalidActiveXStateException>(() => printer.OpenPort("COM1", ""));
        }
    }
}
