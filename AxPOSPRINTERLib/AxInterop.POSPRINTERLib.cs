/*
 * Wraps a COM receipt-printer control so a Windows Forms form can host it and call it through
 * ordinary .NET methods. AxHost creates the control from the class id, then calls
 * AttachInterfaces, which stores the control's interface in ocx; CreateSink then connects an event
 * sink through a connection point, and DetachSink releases it at teardown. Every public method
 * first checks ocx and throws InvalidActiveXStateException naming itself if the control is not
 * attached. Otherwise it forwards its arguments unchanged and returns the control's result as is,
 * because all port and buffer state lives in the control.
 */
namespace AxPOSPRINTERLib {
    
    
    /// <summary>
    /// The same class id is passed to the base constructor below, and DesignTimeVisible lets the
    /// forms designer offer the control.
    /// </summary>
    [System.Windows.Forms.AxHost.ClsidAttribute("{69989ec4-bcb4-11d1-854e-0000929b10c0}")]
    [System.ComponentModel.DesignTimeVisible(true)]
    public class AxPOSPrinter : System.Windows.Forms.AxHost {
        
        /// <summary>
        /// Stays null until AttachInterfaces succeeds, and the null check in each wrapper depends
        /// on that.
        /// </summary>
        private POSPRINTERLib._DPOSPrinter ocx;
        
        /// <summary>
        /// Created in CreateSink and handed to the connection point as the object that receives the
        /// control's events.
        /// </summary>
        private AxPOSPrinterEventMulticaster eventMulticaster;
        
        /// <summary>
        /// Holds the connection made in CreateSink so DetachSink can disconnect it; it stays null
        /// if CreateSink failed.
        /// </summary>
        private System.Windows.Forms.AxHost.ConnectionPointCookie cookie;
        
        /// <summary>
        /// Passing the class id makes AxHost create that COM class. The delegate routes the
        /// designer's About command to AboutBox, which throws until the control is attached.
        /// </summary>
        public AxPOSPrinter() : 
                base("69989ec4-bcb4-11d1-854e-0000929b10c0") {
            this.SetAboutBoxDelegate(new System.Windows.Forms.AxHost.AboutBoxDelegate(this.AboutBox));
        }
        
        /// <summary>
        /// Returns whatever string the control reads for the given length; the wrapper does not
        /// check its size or content.
        /// </summary>
        public virtual string ReadString(int length) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ReadString", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string retVal = this.ocx.ReadString(length);
            return retVal;
        }
        
        /// <summary>
        /// The setup string is parsed by the control, not here, and the int result is the control's
        /// status code, returned without interpretation, so callers must check it.
        /// </summary>
        public virtual int OpenPort(string portName, string setup) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("OpenPort", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.OpenPort(portName, setup);
            return retVal;
        }
        
        public virtual int ClosePort() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ClosePort", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.ClosePort();
            return retVal;
        }
        
        public virtual int SetHandshake(int type) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetHandshake", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.SetHandshake(type);
            return retVal;
        }
        
        public virtual int Messages(int flag) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Messages", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.Messages(flag);
            return retVal;
        }
        
        public virtual int SendString(string @string, int length) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SendString", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.SendString(@string, length);
            return retVal;
        }
        
        public virtual int TimeOutSetting(int baseTime, int perCharTime) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TimeOutSetting", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.TimeOutSetting(baseTime, perCharTime);
            return retVal;
        }
        
        public virtual int PortState() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PortState", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.PortState();
            return retVal;
        }
        
        public virtual int GetBytesWritten() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetBytesWritten", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.GetBytesWritten();
            return retVal;
        }
        
        public virtual int GetBytesRead() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetBytesRead", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.GetBytesRead();
            return retVal;
        }
        
        public virtual string GetCommPort(int index) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetCommPort", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string retVal = this.ocx.GetCommPort(index);
            return retVal;
        }
        
        public virtual int DoCommand(int commandID, string @string) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DoCommand", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.DoCommand(commandID, @string);
            return retVal;
        }
        
        /// <summary>
        /// inLength and uTFMode are forwarded without range checks, and the converted text comes
        /// back exactly as the control produces it.
        /// </summary>
        public virtual string Convert2UTF(string inString, int inLength, int uTFMode) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Convert2UTF", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string retVal = this.ocx.Convert2UTF(inString, inLength, uTFMode);
            return retVal;
        }
        
        public virtual int AscBin(string inString) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AscBin", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.AscBin(inString);
            return retVal;
        }
        
        public virtual short ChrBin(int @char) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ChrBin", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            short retVal = this.ocx.ChrBin(@char);
            return retVal;
        }
        
        /// <summary>
        /// Because byteData is passed by reference, only a reference to one byte goes to the
        /// control, together with length; this wrapper copies no data itself.
        /// </summary>
        public virtual int SendBytes(ref byte byteData, int length) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SendBytes", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.SendBytes(ref byteData, length);
            return retVal;
        }
        
        /// <summary>
        /// Typing sendData as object makes COM receive it as a VARIANT, with nSendSize telling the
        /// control how much of it to send.
        /// </summary>
        public virtual int SendDataArr(object sendData, int nSendSize) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SendDataArr", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.SendDataArr(sendData, nSendSize);
            return retVal;
        }
        
        /// <summary>
        /// The read data comes back as a VARIANT boxed in object, so callers must cast it to the
        /// type the control returns.
        /// </summary>
        public virtual object ReadDataArr(int nReadSize) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ReadDataArr", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            object retVal = this.ocx.ReadDataArr(nReadSize);
            return retVal;
        }
        
        public virtual int SetParity(int noems) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetParity", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.SetParity(noems);
            return retVal;
        }
        
        public virtual void AboutBox() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AboutBox", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.AboutBox();
        }
        
        /// <summary>
        /// AxHost calls this after AttachInterfaces, so ocx is already set by then. If either step
        /// fails, for instance because ocx is null, the exception is discarded and cookie stays
        /// null, so the control still works but raises no events.
        /// </summary>
        protected override void CreateSink() {
            try {
                this.eventMulticaster = new AxPOSPrinterEventMulticaster(this);
                this.cookie = new System.Windows.Forms.AxHost.ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(POSPRINTERLib._DPOSPrinterEvents));
            }
            catch (System.Exception ) {
            }
        }
        
        /// <summary>
        /// If CreateSink never set cookie, Disconnect throws a NullReferenceException that is
        /// caught here, so teardown still goes on.
        /// </summary>
        protected override void DetachSink() {
            try {
                this.cookie.Disconnect();
            }
            catch (System.Exception ) {
            }
        }
        
        /// <summary>
        /// The cast fails if the created object does not expose _DPOSPrinter. The caught exception
        /// then leaves ocx null, so every later call throws InvalidActiveXStateException.
        /// </summary>
        protected override void AttachInterfaces() {
            try {
                this.ocx = ((POSPRINTERLib._DPOSPrinter)(this.GetOcx()));
            }
            catch (System.Exception ) {
            }
        }
        
        /// <summary>
        /// Off Windows there is no COM to create the control from its class id, so the stand-in
        /// control is created and attached here in its place, and the window handle is skipped.
        /// CreateSink is skipped too: Mono's ConnectionPointCookie throws from its finalizer,
        /// which ends the process, and the control has no events to sink.
        /// </summary>
        protected override void CreateHandle() {
            if ((System.Environment.OSVersion.Platform == System.PlatformID.Win32NT)) {
                base.CreateHandle();
            }
            else if ((this.ocx == null)) {
                this.ocx = new POSPRINTERLib.POSPrinter();
            }
        }
    }
    
    /// <summary>
    /// ClassInterfaceType.None exposes only the implemented event interface to COM, which is the
    /// interface the connection point calls back through.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class AxPOSPrinterEventMulticaster : POSPRINTERLib._DPOSPrinterEvents {
        
        /// <summary>
        /// Reference to the hosting control, set once in the constructor.
        /// </summary>
        private AxPOSPrinter parent;
        
        public AxPOSPrinterEventMulticaster(AxPOSPrinter parent) {
            this.parent = parent;
        }
    }
}
