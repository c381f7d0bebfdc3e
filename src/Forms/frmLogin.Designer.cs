namespace briraDor
{
	partial class frmLogin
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
			this.lblUtente = new System.Windows.Forms.Label();
			this.txtUtente = new System.Windows.Forms.TextBox();
			this.lblPassword = new System.Windows.Forms.Label();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.lblNome = new System.Windows.Forms.Label();
			this.txtNome = new System.Windows.Forms.TextBox();
			this.lblEmail = new System.Windows.Forms.Label();
			this.txtEmail = new System.Windows.Forms.TextBox();
			this.butAccedi = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblUtente
			// 
			this.lblUtente.AutoSize = true;
			this.lblUtente.Location = new System.Drawing.Point(12, 15);
			this.lblUtente.Name = "lblUtente";
			this.lblUtente.Size = new System.Drawing.Size(38, 13);
			this.lblUtente.TabIndex = 0;
			this.lblUtente.Text = "utente";
			// 
			// txtUtente
			// 
			this.txtUtente.Location = new System.Drawing.Point(100, 12);
			this.txtUtente.Name = "txtUtente";
			this.txtUtente.Size = new System.Drawing.Size(200, 20);
			this.txtUtente.TabIndex = 1;
			// 
			// lblPassword
			// 
			this.lblPassword.AutoSize = true;
			this.lblPassword.Location = new System.Drawing.Point(12, 41);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Size = new System.Drawing.Size(52, 13);
			this.lblPassword.TabIndex = 2;
			this.lblPassword.Text = "password";
			// 
			// txtPassword
			// 
			this.txtPassword.Location = new System.Drawing.Point(100, 38);
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.PasswordChar = '*';
			this.txtPassword.Size = new System.Drawing.Size(200, 20);
			this.txtPassword.TabIndex = 3;
			// 
			// lblNome
			// 
			this.lblNome.AutoSize = true;
			this.lblNome.Location = new System.Drawing.Point(12, 67);
			this.lblNome.Name = "lblNome";
			this.lblNome.Size = new System.Drawing.Size(80, 13);
			this.lblNome.TabIndex = 4;
			this.lblNome.Text = "nome e cognome";
			this.lblNome.Visible = false;
			// 
			// txtNome
			// 
			this.txtNome.Location = new System.Drawing.Point(100, 64);
			this.txtNome.Name = "txtNome";
			this.txtNome.Size = new System.Drawing.Size(200, 20);
			this.txtNome.TabIndex = 5;
			this.txtNome.Visible = false;
			// 
			// lblEmail
			// 
			this.lblEmail.AutoSize = true;
			this.lblEmail.Location = new System.Drawing.Point(12, 93);
			this.lblEmail.Name = "lblEmail";
			this.lblEmail.Size = new System.Drawing.Size(32, 13);
			this.lblEmail.TabIndex = 6;
			this.lblEmail.Text = "email";
			this.lblEmail.Visible = false;
			// 
			// txtEmail
			// 
			this.txtEmail.Location = new System.Drawing.Point(100, 90);
			this.txtEmail.Name = "txtEmail";
			this.txtEmail.Size = new System.Drawing.Size(200, 20);
			this.txtEmail.TabIndex = 7;
			this.txtEmail.Visible = false;
			// 
			// butAccedi
			// 
			this.butAccedi.Location = new System.Drawing.Point(220, 122);
			this.butAccedi.Name = "butAccedi";
			this.butAccedi.Size = new System.Drawing.Size(80, 24);
			this.butAccedi.TabIndex = 8;
			this.butAccedi.Text = "accedi";
			this.butAccedi.UseVisualStyleBackColor = true;
			this.butAccedi.Click += new System.EventHandler(this.butAccedi_Click);
			// 
			// frmLogin
			// 
			this.AcceptButton = this.butAccedi;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(314, 158);
			this.Controls.Add(this.butAccedi);
			this.Controls.Add(this.txtEmail);
			this.Controls.Add(this.lblEmail);
			this.Controls.Add(this.txtNome);
			this.Controls.Add(this.lblNome);
			this.Controls.Add(this.txtPassword);
			this.Controls.Add(this.lblPassword);
			this.Controls.Add(this.txtUtente);
			this.Controls.Add(this.lblUtente);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmLogin";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Login";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmLogin_FormClosed);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label lblUtente;
		private System.Windows.Forms.TextBox txtUtente;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.TextBox txtPassword;
		private System.Windows.Forms.Label lblNome;
		private System.Windows.Forms.TextBox txtNome;
		private System.Windows.Forms.Label lblEmail;
		private System.Windows.Forms.TextBox txtEmail;
		private System.Windows.Forms.Button butAccedi;
	}
}
