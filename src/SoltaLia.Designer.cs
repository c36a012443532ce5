namespace ProjectSoltaLia
{
    partial class SoltaLia
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SoltaLia));
            this.notifyIconDwd = new System.Windows.Forms.NotifyIcon(this.components);
            this.labelMessage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // notifyIconDwd
            // 
            this.notifyIconDwd.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIconDwd.Icon")));
            this.notifyIconDwd.Text = "SoltaLia";
            this.notifyIconDwd.Visible = true;
            // 
            // labelMessage
            // 
            this.labelMessage.AutoSize = true;
            this.labelMessage.Font = new System.Drawing.Font("Palatino Linotype", 26.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMessage.ForeColor = System.Drawing.Color.Brown;
            this.labelMessage.Location = new System.Drawing.Point(-3, 3);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new System.Drawing.Size(589, 47);
            this.labelMessage.TabIndex = 7;
            this.labelMessage.Text = "Download in progress, please wait...";
            this.labelMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelMessage.UseWaitCursor = true;
            // 
            // SoltaLia
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(577, 55);
            this.ControlBox = false;
            this.Controls.Add(this.labelMessage);
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SoltaLia";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DorreTra";
            this.UseWaitCursor = true;
            this.Load += new System.EventHandler(this.SoltaLia_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        internal System.Windows.Forms.NotifyIcon notifyIconDwd;
        private System.Windows.Forms.Label labelMessage;



    }
}
