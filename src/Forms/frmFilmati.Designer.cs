namespace briraDor
{
	partial class frmFilmati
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
			this.wB1 = new System.Windows.Forms.WebBrowser();
			this.SuspendLayout();
			// 
			// wB1
			// 
			this.wB1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wB1.Location = new System.Drawing.Point(0, 0);
			this.wB1.MinimumSize = new System.Drawing.Size(20, 20);
			this.wB1.Name = "wB1";
			this.wB1.Size = new System.Drawing.Size(800, 600);
			this.wB1.TabIndex = 0;
			// 
			// frmFilmati
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(800, 600);
			this.Controls.Add(this.wB1);
			this.Name = "frmFilmati";
			this.Text = "Filmati";
			this.Load += new System.EventHandler(this.frmFilmati_Load);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.WebBrowser wB1;
	}
}
