namespace briraDor
{
	partial class frmAllegati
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
			this.lblRelazione = new System.Windows.Forms.Label();
			this.cboRelazione = new System.Windows.Forms.ComboBox();
			this.listView_allegati = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.butAggiungi = new System.Windows.Forms.Button();
			this.butElimina = new System.Windows.Forms.Button();
			this.lblTitolo = new System.Windows.Forms.Label();
			this.txtTitolo = new System.Windows.Forms.TextBox();
			this.lblDescrizione = new System.Windows.Forms.Label();
			this.txtDescrizione = new System.Windows.Forms.TextBox();
			this.chkIncludi = new System.Windows.Forms.CheckBox();
			this.butSalva = new System.Windows.Forms.Button();
			this.butChiudi = new System.Windows.Forms.Button();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.SuspendLayout();
			// 
			// lblRelazione
			// 
			this.lblRelazione.AutoSize = true;
			this.lblRelazione.Location = new System.Drawing.Point(12, 15);
			this.lblRelazione.Name = "lblRelazione";
			this.lblRelazione.Size = new System.Drawing.Size(52, 13);
			this.lblRelazione.TabIndex = 0;
			this.lblRelazione.Text = "relazione";
			// 
			// cboRelazione
			// 
			this.cboRelazione.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboRelazione.FormattingEnabled = true;
			this.cboRelazione.Location = new System.Drawing.Point(80, 12);
			this.cboRelazione.Name = "cboRelazione";
			this.cboRelazione.Size = new System.Drawing.Size(150, 21);
			this.cboRelazione.TabIndex = 1;
			this.cboRelazione.SelectedIndexChanged += new System.EventHandler(this.cboRelazione_SelectedIndexChanged);
			// 
			// listView_allegati
			// 
			this.listView_allegati.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.listView_allegati.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
			this.listView_allegati.FullRowSelect = true;
			this.listView_allegati.HideSelection = false;
			this.listView_allegati.Location = new System.Drawing.Point(12, 42);
			this.listView_allegati.MultiSelect = false;
			this.listView_allegati.Name = "listView_allegati";
			this.listView_allegati.Size = new System.Drawing.Size(560, 200);
			this.listView_allegati.TabIndex = 2;
			this.listView_allegati.UseCompatibleStateImageBehavior = false;
			this.listView_allegati.View = System.Windows.Forms.View.Details;
			this.listView_allegati.SelectedIndexChanged += new System.EventHandler(this.listView_allegati_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "nome";
			this.columnHeader1.Width = 130;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "titolo";
			this.columnHeader2.Width = 160;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "includi";
			this.columnHeader3.Width = 50;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "file";
			this.columnHeader4.Width = 210;
			// 
			// butAggiungi
			// 
			this.butAggiungi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.butAggiungi.Location = new System.Drawing.Point(12, 248);
			this.butAggiungi.Name = "butAggiungi";
			this.butAggiungi.Size = new System.Drawing.Size(90, 24);
			this.butAggiungi.TabIndex = 3;
			this.butAggiungi.Text = "aggiungi file";
			this.butAggiungi.UseVisualStyleBackColor = true;
			this.butAggiungi.Click += new System.EventHandler(this.butAggiungi_Click);
			// 
			// butElimina
			// 
			this.butElimina.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.butElimina.Location = new System.Drawing.Point(108, 248);
			this.butElimina.Name = "butElimina";
			this.butElimina.Size = new System.Drawing.Size(90, 24);
			this.butElimina.TabIndex = 4;
			this.butElimina.Text = "elimina";
			this.butElimina.UseVisualStyleBackColor = true;
			this.butElimina.Click += new System.EventHandler(this.butElimina_Click);
			// 
			// lblTitolo
			// 
			this.lblTitolo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblTitolo.AutoSize = true;
			this.lblTitolo.Location = new System.Drawing.Point(12, 285);
			this.lblTitolo.Name = "lblTitolo";
			this.lblTitolo.Size = new System.Drawing.Size(29, 13);
			this.lblTitolo.TabIndex = 5;
			this.lblTitolo.Text = "titolo";
			// 
			// txtTitolo
			// 
			this.txtTitolo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtTitolo.Location = new System.Drawing.Point(90, 282);
			this.txtTitolo.Name = "txtTitolo";
			this.txtTitolo.Size = new System.Drawing.Size(482, 20);
			this.txtTitolo.TabIndex = 6;
			this.txtTitolo.TextChanged += new System.EventHandler(this.dettaglio_Changed);
			// 
			// lblDescrizione
			// 
			this.lblDescrizione.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblDescrizione.AutoSize = true;
			this.lblDescrizione.Location = new System.Drawing.Point(12, 311);
			this.lblDescrizione.Name = "lblDescrizione";
			this.lblDescrizione.Size = new System.Drawing.Size(61, 13);
			this.lblDescrizione.TabIndex = 7;
			this.lblDescrizione.Text = "descrizione";
			// 
			// txtDescrizione
			// 
			this.txtDescrizione.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtDescrizione.Location = new System.Drawing.Point(90, 308);
			this.txtDescrizione.Name = "txtDescrizione";
			this.txtDescrizione.Size = new System.Drawing.Size(482, 20);
			this.txtDescrizione.TabIndex = 8;
			this.txtDescrizione.TextChanged += new System.EventHandler(this.dettaglio_Changed);
			// 
			// chkIncludi
			// 
			this.chkIncludi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.chkIncludi.AutoSize = true;
			this.chkIncludi.Location = new System.Drawing.Point(90, 336);
			this.chkIncludi.Name = "chkIncludi";
			this.chkIncludi.Size = new System.Drawing.Size(57, 17);
			this.chkIncludi.TabIndex = 9;
			this.chkIncludi.Text = "includi";
			this.chkIncludi.UseVisualStyleBackColor = true;
			this.chkIncludi.CheckedChanged += new System.EventHandler(this.dettaglio_Changed);
			// 
			// butSalva
			// 
			this.butSalva.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.butSalva.Location = new System.Drawing.Point(402, 364);
			this.butSalva.Name = "butSalva";
			this.butSalva.Size = new System.Drawing.Size(82, 24);
			this.butSalva.TabIndex = 10;
			this.butSalva.Text = "salva";
			this.butSalva.UseVisualStyleBackColor = true;
			this.butSalva.Click += new System.EventHandler(this.butSalva_Click);
			// 
			// butChiudi
			// 
			this.butChiudi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.butChiudi.Location = new System.Drawing.Point(490, 364);
			this.butChiudi.Name = "butChiudi";
			this.butChiudi.Size = new System.Drawing.Size(82, 24);
			this.butChiudi.TabIndex = 11;
			this.butChiudi.Text = "chiudi";
			this.butChiudi.UseVisualStyleBackColor = true;
			this.butChiudi.Click += new System.EventHandler(this.butChiudi_Click);
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.Multiselect = true;
			this.openFileDialog1.Title = "aggiungi allegati";
			// 
			// frmAllegati
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(584, 400);
			this.Controls.Add(this.butChiudi);
			this.Controls.Add(this.butSalva);
			this.Controls.Add(this.chkIncludi);
			this.Controls.Add(this.txtDescrizione);
			this.Controls.Add(this.lblDescrizione);
			this.Controls.Add(this.txtTitolo);
			this.Controls.Add(this.lblTitolo);
			this.Controls.Add(this.butElimina);
			this.Controls.Add(this.butAggiungi);
			this.Controls.Add(this.listView_allegati);
			this.Controls.Add(this.cboRelazione);
			this.Controls.Add(this.lblRelazione);
			this.Name = "frmAllegati";
			this.Text = "Allegati";
			this.Load += new System.EventHandler(this.frmAllegati_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label lblRelazione;
		private System.Windows.Forms.ComboBox cboRelazione;
		private System.Windows.Forms.ListView listView_allegati;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.Button butAggiungi;
		private System.Windows.Forms.Button butElimina;
		private System.Windows.Forms.Label lblTitolo;
		private System.Windows.Forms.TextBox txtTitolo;
		private System.Windows.Forms.Label lblDescrizione;
		private System.Windows.Forms.TextBox txtDescrizione;
		private System.Windows.Forms.CheckBox chkIncludi;
		private System.Windows.Forms.Button butSalva;
		private System.Windows.Forms.Button butChiudi;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
	}
}
