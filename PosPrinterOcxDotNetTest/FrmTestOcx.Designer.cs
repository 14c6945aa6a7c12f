namespace PosPrinterOcxDotNetTest
{
    partial class FrmTestOcx
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Global Declarations

        private System.Windows.Forms.Button BtnOpenPort;
        private System.Windows.Forms.Button btnClosePort;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtPortName;
        private System.Windows.Forms.TextBox txtStatus;
        private System.Windows.Forms.TextBox txtCommand;
        private System.Windows.Forms.Button btnSendCommand;
        private System.Windows.Forms.TextBox txtPrint;
        private System.Windows.Forms.Button btnSendPrint;
        private System.Windows.Forms.TextBox txtReadPrn;
        private System.Windows.Forms.Button btnRead;
        private AxPOSPRINTERLib.AxPOSPrinter axPOSPrinter1;
        private System.Windows.Forms.ToolTip toolTip1;
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmTestOcx));
            this.BtnOpenPort = new System.Windows.Forms.Button();
            this.btnClosePort = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.txtPortName = new System.Windows.Forms.TextBox();
            this.txtStatus = new System.Windows.Forms.TextBox();
            this.txtCommand = new System.Windows.Forms.TextBox();
            this.btnSendCommand = new System.Windows.Forms.Button();
            this.txtPrint = new System.Windows.Forms.TextBox();
            this.btnSendPrint = new System.Windows.Forms.Button();
            this.txtReadPrn = new System.Windows.Forms.TextBox();
            this.btnRead = new System.Windows.Forms.Button();
            this.axPOSPrinter1 = new AxPOSPRINTERLib.AxPOSPrinter();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.axPOSPrinter1)).BeginInit();
            this.SuspendLayout();
            // 
            // BtnOpenPort
            // 
            this.BtnOpenPort.Location = new System.Drawing.Point(327, 12);
            this.BtnOpenPort.Name = "BtnOpenPort";
            this.BtnOpenPort.Size = new System.Drawing.Size(75, 23);
            this.BtnOpenPort.TabIndex = 0;
            this.BtnOpenPort.Text = "OpenPort";
            this.BtnOpenPort.UseVisualStyleBackColor = true;
            this.BtnOpenPort.Click += new System.EventHandler(this.BtnOpenPort_Click);
            // 
            // btnClosePort
            // 
            this.btnClosePort.Location = new System.Drawing.Point(419, 12);
            this.btnClosePort.Name = "btnClosePort";
            this.btnClosePort.Size = new System.Drawing.Size(75, 23);
            this.btnClosePort.TabIndex = 1;
            this.btnClosePort.Text = "ClosePort";
            this.btnClosePort.UseVisualStyleBackColor = true;
            this.btnClosePort.Click += new System.EventHandler(this.btnClosePort_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(57, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Port Name";
            // 
            // txtPortName
            // 
            this.txtPortName.Location = new System.Drawing.Point(75, 13);
            this.txtPortName.Name = "txtPortName";
            this.txtPortName.Size = new System.Drawing.Size(246, 20);
            this.txtPortName.TabIndex = 3;
            // 
            // txtStatus
            // 
            this.txtStatus.Enabled = false;
            this.txtStatus.Location = new System.Drawing.Point(0, 268);
            this.txtStatus.Name = "txtStatus";
            this.txtStatus.Size = new System.Drawing.Size(506, 20);
            this.txtStatus.TabIndex = 5;
            // 
            // txtCommand
            // 
            this.txtCommand.Location = new System.Drawing.Point(15, 91);
            this.txtCommand.Name = "txtCommand";
            this.txtCommand.Size = new System.Drawing.Size(375, 20);
            this.txtCommand.TabIndex = 6;
            // 
            // btnSendCommand
            // 
            this.btnSendCommand.Location = new System.Drawing.Point(396, 77);
            this.btnSendCommand.Name = "btnSendCommand";
            this.btnSendCommand.Size = new System.Drawing.Size(98, 49);
            this.btnSendCommand.TabIndex = 7;
            this.btnSendCommand.Text = "SendDataArr (Printer Command in Decimal)";
            this.btnSendCommand.UseVisualStyleBackColor = true;
            this.btnSendCommand.Click += new System.EventHandler(this.btnSendCommand_Click);
            // 
            // txtPrint
            // 
            this.txtPrint.Location = new System.Drawing.Point(15, 49);
            this.txtPrint.Name = "txtPrint";
            this.txtPrint.Size = new System.Drawing.Size(398, 20);
            this.txtPrint.TabIndex = 8;
            // 
            // btnSendPrint
            // 
            this.btnSendPrint.Location = new System.Drawing.Point(419, 48);
            this.btnSendPrint.Name = "btnSendPrint";
            this.btnSendPrint.Size = new System.Drawing.Size(75, 23);
            this.btnSendPrint.TabIndex = 9;
            this.btnSendPrint.Text = "SendString";
            this.btnSendPrint.UseVisualStyleBackColor = true;
            this.btnSendPrint.Click += new System.EventHandler(this.btnSendPrint_Click);
            // 
            // txtReadPrn
            // 
            this.txtReadPrn.Location = new System.Drawing.Point(15, 137);
            this.txtReadPrn.Multiline = true;
            this.txtReadPrn.Name = "txtReadPrn";
            this.txtReadPrn.Size = new System.Drawing.Size(387, 113);
            this.txtReadPrn.TabIndex = 10;
            // 
            // btnRead
            // 
            this.btnRead.Location = new System.Drawing.Point(408, 175);
            this.btnRead.Name = "btnRead";
            this.btnRead.Size = new System.Drawing.Size(86, 23);
            this.btnRead.TabIndex = 11;
            this.btnRead.Text = "ReadDataArr";
            this.btnRead.UseVisualStyleBackColor = true;
            this.btnRead.Click += new System.EventHandler(this.btnRead_Click);
            // 
            // axPOSPrinter1
            // 
            this.axPOSPrinter1.Enabled = true;
            this.axPOSPrinter1.Location = new System.Drawing.Point(432, 202);
            this.axPOSPrinter1.Name = "axPOSPrinter1";
            this.axPOSPrinter1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axPOSPrinter1.OcxState")));
            this.axPOSPrinter1.Size = new System.Drawing.Size(48, 48);
            this.axPOSPrinter1.TabIndex = 12;
            // 
            // FrmTestOcx
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(506, 300);
            this.Controls.Add(this.axPOSPrinter1);
            this.Controls.Add(this.btnRead);
            this.Controls.Add(this.txtReadPrn);
            this.Controls.Add(this.btnSendPrint);
            this.Controls.Add(this.txtPrint);
            this.Controls.Add(this.btnSendCommand);
            this.Controls.Add(this.txtCommand);
            this.Controls.Add(this.txtStatus);
            this.Controls.Add(this.txtPortName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnClosePort);
            this.Controls.Add(this.BtnOpenPort);
            this.Name = "FrmTestOcx";
            this.Text = "Northwind PosPrinterOcxDotNetTest";
            ((System.ComponentModel.ISupportInitialize)(this.axPOSPrinter1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
