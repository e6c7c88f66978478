namespace alneMex
{
    partial class frmVersionChecker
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmVersionChecker));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnRunV2 = new System.Windows.Forms.Button();
            this.btnRunV3 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(133, 38);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(197, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "Touch device is NOT connected. ";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(129, 64);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(205, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "Please check the USB cable again.";
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(181, 100);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnRunV2
            // 
            this.btnRunV2.Location = new System.Drawing.Point(262, 100);
            this.btnRunV2.Name = "btnRunV2";
            this.btnRunV2.Size = new System.Drawing.Size(75, 23);
            this.btnRunV2.TabIndex = 3;
            this.btnRunV2.Text = "Run V2";
            this.btnRunV2.UseVisualStyleBackColor = true;
            this.btnRunV2.Visible = false;
            this.btnRunV2.Click += new System.EventHandler(this.btnRunV2_Click);
            // 
            // btnRunV3
            // 
            this.btnRunV3.Location = new System.Drawing.Point(343, 100);
            this.btnRunV3.Name = "btnRunV3";
            this.btnRunV3.Size = new System.Drawing.Size(75, 23);
            this.btnRunV3.TabIndex = 4;
            this.btnRunV3.Text = "Run V3";
            this.btnRunV3.UseVisualStyleBackColor = true;
            this.btnRunV3.Visible = false;
            this.btnRunV3.Click += new System.EventHandler(this.btnRunV3_Click);
            // 
            // frmVersionChecker
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(440, 158);
            this.Controls.Add(this.btnRunV3);
            this.Controls.Add(this.btnRunV2);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmVersionChecker";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Touch Tool Loader";
            this.Load += new System.EventHandler(this.frmVersionChecker_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnRunV2;
        private System.Windows.Forms.Button btnRunV3;
    }
}
