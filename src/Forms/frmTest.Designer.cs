namespace briraDor
{
	partial class frmTest
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.lblcpu = new System.Windows.Forms.Label();
			this.textcpu = new System.Windows.Forms.TextBox();
			this.lbldata = new System.Windows.Forms.Label();
			this.textdata = new System.Windows.Forms.TextBox();
			this.lbllic = new System.Windows.Forms.Label();
			this.textlic = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// lblcpu
			// 
			this.lblcpu.AutoSize = true;
			this.lblcpu.Location = new System.Drawing.Point(12, 15);
			this.lblcpu.Name = "lblcpu";
			this.lblcpu.Size = new System.Drawing.Size(65, 13);
			this.lblcpu.TabIndex = 0;
			this.lblcpu.Text = "numero CPU";
			// 
			// textcpu
			// 
			this.textcpu.Location = new System.Drawing.Point(90, 12);
			this.textcpu.Name = "textcpu";
			this.textcpu.Size = new System.Drawing.Size(380, 20);
			this.textcpu.TabIndex = 1;
			// 
			// lbldata
			// 
			this.lbldata.AutoSize = true;
			this.lbldata.Location = new System.Drawing.Point(12, 41);
			this.lbldata.Name = "lbldata";
			this.lbldata.Size = new System.Drawing.Size(28, 13);
			this.lbldata.TabIndex = 2;
			this.lbldata.Text = "data";
			// 
			// textdata
			// 
			this.textdata.Location = new System.Drawing.Point(90, 38);
			this.textdata.Name = "textdata";
			this.textdata.Size = new System.Drawing.Size(120, 20);
			this.textdata.TabIndex = 3;
			// 
			// lbllic
			// 
			this.lbllic.AutoSize = true;
			this.lbllic.Location = new System.Drawing.Point(12, 67);
			this.lbllic.Name = "lbllic";
			this.lbllic.Size = new System.Drawing.Size(44, 13);
			this.lbllic.TabIndex = 4;
			this.lbllic.Text = "licenza";
			// 
			// textlic
			// 
			this.textlic.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.textlic.Location = new System.Drawing.Point(90, 64);
			this.textlic.Multiline = true;
			this.textlic.Name = "textlic";
			this.textlic.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textlic.Size = new System.Drawing.Size(380, 120);
			this.textlic.TabIndex = 5;
			// 
			// frmTest
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(484, 196);
			this.Controls.Add(this.textlic);
			this.Controls.Add(this.lbllic);
			this.Controls.Add(this.textdata);
			this.Controls.Add(this.lbldata);
			this.Controls.Add(this.textcpu);
			this.Controls.Add(this.lblcpu);
			this.Name = "frmTest";
			this.Text = "Test";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label lblcpu;
		public System.Windows.Forms.TextBox textcpu;
		private System.Windows.Forms.Label lbldata;
		public System.Windows.Forms.TextBox textdata;
		private System.Windows.Forms.Label lbllic;
		public System.Windows.Forms.TextBox textlic;
	}
}
