namespace briraDor
{
	partial class frmTestDeD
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
			this.lstDrop = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// lstDrop
			// 
			this.lstDrop.AllowDrop = true;
			this.lstDrop.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lstDrop.Name = "lstDrop";
			this.lstDrop.TabIndex = 0;
			this.lstDrop.DragEnter += new System.Windows.Forms.DragEventHandler(this.frmTestDeD_DragEnter);
			this.lstDrop.DragDrop += new System.Windows.Forms.DragEventHandler(this.frmTestDeD_DragDrop);
			// 
			// frmTestDeD
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(400, 300);
			this.Controls.Add(this.lstDrop);
			this.Name = "frmTestDeD";
			this.Text = "Test DeD";
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.ListBox lstDrop;
	}
}
