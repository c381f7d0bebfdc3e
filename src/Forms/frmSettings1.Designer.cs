namespace briraDor
{
	partial class frmSettings1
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
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage_progetto = new System.Windows.Forms.TabPage();
			this.tabPage_relazioni = new System.Windows.Forms.TabPage();
			this.tabPage_stampa = new System.Windows.Forms.TabPage();
			this.lblDescrizioneSintetica = new System.Windows.Forms.Label();
			this.txtDescrizioneSintetica = new System.Windows.Forms.TextBox();
			this.lblDescrizione = new System.Windows.Forms.Label();
			this.txtDescrizione = new System.Windows.Forms.TextBox();
			this.lblProgettista1 = new System.Windows.Forms.Label();
			this.txtProgettista1 = new System.Windows.Forms.TextBox();
			this.lblProgettista2 = new System.Windows.Forms.Label();
			this.txtProgettista2 = new System.Windows.Forms.TextBox();
			this.lblGeologo = new System.Windows.Forms.Label();
			this.txtGeologo = new System.Windows.Forms.TextBox();
			this.lblCommittente = new System.Windows.Forms.Label();
			this.txtCommittente = new System.Windows.Forms.TextBox();
			this.lblDirPrjCDS = new System.Windows.Forms.Label();
			this.txtDirPrjCDS = new System.Windows.Forms.TextBox();
			this.butDirPrjCDS = new System.Windows.Forms.Button();
			this.lblNorma = new System.Windows.Forms.Label();
			this.cboNorma = new System.Windows.Forms.ComboBox();
			this.lblProgettoTipo = new System.Windows.Forms.Label();
			this.cboProgettoTipo = new System.Windows.Forms.ComboBox();
			this.lblMiglioramento = new System.Windows.Forms.Label();
			this.txtMiglioramento = new System.Windows.Forms.TextBox();
			this.lblTipoAnalisi = new System.Windows.Forms.Label();
			this.cboTipoAnalisi = new System.Windows.Forms.ComboBox();
			this.lblSistemaSismoResistente = new System.Windows.Forms.Label();
			this.cboSistemaSismoResistente = new System.Windows.Forms.ComboBox();
			this.lblAnteoperam = new System.Windows.Forms.Label();
			this.cboAnteoperam = new System.Windows.Forms.ComboBox();
			this.lblGenera = new System.Windows.Forms.Label();
			this.chkGenera_RTI = new System.Windows.Forms.CheckBox();
			this.txtTitolo_RTI = new System.Windows.Forms.TextBox();
			this.chkGenera_RM = new System.Windows.Forms.CheckBox();
			this.txtTitolo_RM = new System.Windows.Forms.TextBox();
			this.chkGenera_TC = new System.Windows.Forms.CheckBox();
			this.txtTitolo_TC = new System.Windows.Forms.TextBox();
			this.chkGenera_RGF = new System.Windows.Forms.CheckBox();
			this.txtTitolo_RGF = new System.Windows.Forms.TextBox();
			this.chkGenera_R102 = new System.Windows.Forms.CheckBox();
			this.txtTitolo_R102 = new System.Windows.Forms.TextBox();
			this.chkGenera_R8 = new System.Windows.Forms.CheckBox();
			this.txtTitolo_R8 = new System.Windows.Forms.TextBox();
			this.chkAnteoperam = new System.Windows.Forms.CheckBox();
			this.lblTipoRM = new System.Windows.Forms.Label();
			this.cboTipoRM = new System.Windows.Forms.ComboBox();
			this.lblFormato = new System.Windows.Forms.Label();
			this.cboFormato = new System.Windows.Forms.ComboBox();
			this.chkResizeImages = new System.Windows.Forms.CheckBox();
			this.lblScalaImmagini = new System.Windows.Forms.Label();
			this.txtScalaImmagini = new System.Windows.Forms.TextBox();
			this.lblFooterGen = new System.Windows.Forms.Label();
			this.txtFooterGen = new System.Windows.Forms.TextBox();
			this.lblStampaRelazione = new System.Windows.Forms.Label();
			this.cboStampaRelazione = new System.Windows.Forms.ComboBox();
			this.lblNpagIn = new System.Windows.Forms.Label();
			this.txtNpagIn = new System.Windows.Forms.TextBox();
			this.lblMargineT = new System.Windows.Forms.Label();
			this.txtMargineT = new System.Windows.Forms.TextBox();
			this.lblMargineR = new System.Windows.Forms.Label();
			this.txtMargineR = new System.Windows.Forms.TextBox();
			this.lblMargineB = new System.Windows.Forms.Label();
			this.txtMargineB = new System.Windows.Forms.TextBox();
			this.lblMargineL = new System.Windows.Forms.Label();
			this.txtMargineL = new System.Windows.Forms.TextBox();
			this.lblHeader = new System.Windows.Forms.Label();
			this.txtHeader = new System.Windows.Forms.TextBox();
			this.lblFooter = new System.Windows.Forms.Label();
			this.txtFooter = new System.Windows.Forms.TextBox();
			this.lblNotaStampa = new System.Windows.Forms.Label();
			this.butOK = new System.Windows.Forms.Button();
			this.butAnnulla = new System.Windows.Forms.Button();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.tabControl1.SuspendLayout();
			this.tabPage_progetto.SuspendLayout();
			this.tabPage_relazioni.SuspendLayout();
			this.tabPage_stampa.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			            | System.Windows.Forms.AnchorStyles.Left) 
			            | System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl1.Controls.Add(this.tabPage_progetto);
			this.tabControl1.Controls.Add(this.tabPage_relazioni);
			this.tabControl1.Controls.Add(this.tabPage_stampa);
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(560, 420);
			this.tabControl1.TabIndex = 0;
			// 
			// tabPage_progetto
			// 
			this.tabPage_progetto.Controls.Add(this.lblDescrizioneSintetica);
			this.tabPage_progetto.Controls.Add(this.txtDescrizioneSintetica);
			this.tabPage_progetto.Controls.Add(this.lblDescrizione);
			this.tabPage_progetto.Controls.Add(this.txtDescrizione);
			this.tabPage_progetto.Controls.Add(this.lblProgettista1);
			this.tabPage_progetto.Controls.Add(this.txtProgettista1);
			this.tabPage_progetto.Controls.Add(this.lblProgettista2);
			this.tabPage_progetto.Controls.Add(this.txtProgettista2);
			this.tabPage_progetto.Controls.Add(this.lblGeologo);
			this.tabPage_progetto.Controls.Add(this.txtGeologo);
			this.tabPage_progetto.Controls.Add(this.lblCommittente);
			this.tabPage_progetto.Controls.Add(this.txtCommittente);
			this.tabPage_progetto.Controls.Add(this.lblDirPrjCDS);
			this.tabPage_progetto.Controls.Add(this.txtDirPrjCDS);
			this.tabPage_progetto.Controls.Add(this.butDirPrjCDS);
			this.tabPage_progetto.Controls.Add(this.lblNorma);
			this.tabPage_progetto.Controls.Add(this.cboNorma);
			this.tabPage_progetto.Controls.Add(this.lblProgettoTipo);
			this.tabPage_progetto.Controls.Add(this.cboProgettoTipo);
			this.tabPage_progetto.Controls.Add(this.lblMiglioramento);
			this.tabPage_progetto.Controls.Add(this.txtMiglioramento);
			this.tabPage_progetto.Controls.Add(this.lblTipoAnalisi);
			this.tabPage_progetto.Controls.Add(this.cboTipoAnalisi);
			this.tabPage_progetto.Controls.Add(this.lblSistemaSismoResistente);
			this.tabPage_progetto.Controls.Add(this.cboSistemaSismoResistente);
			this.tabPage_progetto.Controls.Add(this.lblAnteoperam);
			this.tabPage_progetto.Controls.Add(this.cboAnteoperam);
			this.tabPage_progetto.Location = new System.Drawing.Point(4, 22);
			this.tabPage_progetto.Name = "tabPage_progetto";
			this.tabPage_progetto.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage_progetto.Size = new System.Drawing.Size(552, 394);
			this.tabPage_progetto.Text = "Dati progetto";
			this.tabPage_progetto.UseVisualStyleBackColor = true;
			// 
			// tabPage_relazioni
			// 
			this.tabPage_relazioni.Controls.Add(this.lblGenera);
			this.tabPage_relazioni.Controls.Add(this.chkGenera_RTI);
			this.tabPage_relazioni.Controls.Add(this.txtTitolo_RTI);
			this.tabPage_relazioni.Controls.Add(this.chkGenera_RM);
			this.tabPage_relazioni.Controls.Add(this.txtTitolo_RM);
			this.tabPage_relazioni.Controls.Add(this.chkGenera_TC);
			this.tabPage_relazioni.Controls.Add(this.txtTitolo_TC);
			this.tabPage_relazioni.Controls.Add(this.chkGenera_RGF);
			this.tabPage_relazioni.Controls.Add(this.txtTitolo_RGF);
			this.tabPage_relazioni.Controls.Add(this.chkGenera_R102);
			this.tabPage_relazioni.Controls.Add(this.txtTitolo_R102);
			this.tabPage_relazioni.Controls.Add(this.chkGenera_R8);
			this.tabPage_relazioni.Controls.Add(this.txtTitolo_R8);
			this.tabPage_relazioni.Controls.Add(this.chkAnteoperam);
			this.tabPage_relazioni.Controls.Add(this.lblTipoRM);
			this.tabPage_relazioni.Controls.Add(this.cboTipoRM);
			this.tabPage_relazioni.Location = new System.Drawing.Point(4, 22);
			this.tabPage_relazioni.Name = "tabPage_relazioni";
			this.tabPage_relazioni.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage_relazioni.Size = new System.Drawing.Size(552, 394);
			this.tabPage_relazioni.Text = "Parametri generali relazioni";
			this.tabPage_relazioni.UseVisualStyleBackColor = true;
			// 
			// tabPage_stampa
			// 
			this.tabPage_stampa.Controls.Add(this.lblFormato);
			this.tabPage_stampa.Controls.Add(this.cboFormato);
			this.tabPage_stampa.Controls.Add(this.chkResizeImages);
			this.tabPage_stampa.Controls.Add(this.lblScalaImmagini);
			this.tabPage_stampa.Controls.Add(this.txtScalaImmagini);
			this.tabPage_stampa.Controls.Add(this.lblFooterGen);
			this.tabPage_stampa.Controls.Add(this.txtFooterGen);
			this.tabPage_stampa.Controls.Add(this.lblStampaRelazione);
			this.tabPage_stampa.Controls.Add(this.cboStampaRelazione);
			this.tabPage_stampa.Controls.Add(this.lblNpagIn);
			this.tabPage_stampa.Controls.Add(this.txtNpagIn);
			this.tabPage_stampa.Controls.Add(this.lblMargineT);
			this.tabPage_stampa.Controls.Add(this.txtMargineT);
			this.tabPage_stampa.Controls.Add(this.lblMargineR);
			this.tabPage_stampa.Controls.Add(this.txtMargineR);
			this.tabPage_stampa.Controls.Add(this.lblMargineB);
			this.tabPage_stampa.Controls.Add(this.txtMargineB);
			this.tabPage_stampa.Controls.Add(this.lblMargineL);
			this.tabPage_stampa.Controls.Add(this.txtMargineL);
			this.tabPage_stampa.Controls.Add(this.lblHeader);
			this.tabPage_stampa.Controls.Add(this.txtHeader);
			this.tabPage_stampa.Controls.Add(this.lblFooter);
			this.tabPage_stampa.Controls.Add(this.txtFooter);
			this.tabPage_stampa.Controls.Add(this.lblNotaStampa);
			this.tabPage_stampa.Location = new System.Drawing.Point(4, 22);
			this.tabPage_stampa.Name = "tabPage_stampa";
			this.tabPage_stampa.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage_stampa.Size = new System.Drawing.Size(552, 394);
			this.tabPage_stampa.Text = "Parametri di stampa";
			this.tabPage_stampa.UseVisualStyleBackColor = true;
			// 
			// lblDescrizioneSintetica
			// 
			this.lblDescrizioneSintetica.AutoSize = true;
			this.lblDescrizioneSintetica.Location = new System.Drawing.Point(10, 15);
			this.lblDescrizioneSintetica.Size = new System.Drawing.Size(150, 13);
			this.lblDescrizioneSintetica.Text = "Descrizione sintetica";
			this.lblDescrizioneSintetica.Name = "lblDescrizioneSintetica";
			this.lblDescrizioneSintetica.TabIndex = 0;
			// 
			// txtDescrizioneSintetica
			// 
			this.txtDescrizioneSintetica.Location = new System.Drawing.Point(180, 12);
			this.txtDescrizioneSintetica.Size = new System.Drawing.Size(350, 20);
			this.txtDescrizioneSintetica.Name = "txtDescrizioneSintetica";
			this.txtDescrizioneSintetica.TabIndex = 1;
			// 
			// lblDescrizione
			// 
			this.lblDescrizione.AutoSize = true;
			this.lblDescrizione.Location = new System.Drawing.Point(10, 41);
			this.lblDescrizione.Size = new System.Drawing.Size(150, 13);
			this.lblDescrizione.Text = "Descrizione";
			this.lblDescrizione.Name = "lblDescrizione";
			this.lblDescrizione.TabIndex = 2;
			// 
			// txtDescrizione
			// 
			this.txtDescrizione.Location = new System.Drawing.Point(180, 38);
			this.txtDescrizione.Size = new System.Drawing.Size(350, 46);
			this.txtDescrizione.Multiline = true;
			this.txtDescrizione.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtDescrizione.Name = "txtDescrizione";
			this.txtDescrizione.TabIndex = 3;
			// 
			// lblProgettista1
			// 
			this.lblProgettista1.AutoSize = true;
			this.lblProgettista1.Location = new System.Drawing.Point(10, 93);
			this.lblProgettista1.Size = new System.Drawing.Size(150, 13);
			this.lblProgettista1.Text = "Progettista 1";
			this.lblProgettista1.Name = "lblProgettista1";
			this.lblProgettista1.TabIndex = 4;
			// 
			// txtProgettista1
			// 
			this.txtProgettista1.Location = new System.Drawing.Point(180, 90);
			this.txtProgettista1.Size = new System.Drawing.Size(350, 20);
			this.txtProgettista1.Name = "txtProgettista1";
			this.txtProgettista1.TabIndex = 5;
			// 
			// lblProgettista2
			// 
			this.lblProgettista2.AutoSize = true;
			this.lblProgettista2.Location = new System.Drawing.Point(10, 119);
			this.lblProgettista2.Size = new System.Drawing.Size(150, 13);
			this.lblProgettista2.Text = "Progettista 2";
			this.lblProgettista2.Name = "lblProgettista2";
			this.lblProgettista2.TabIndex = 6;
			// 
			// txtProgettista2
			// 
			this.txtProgettista2.Location = new System.Drawing.Point(180, 116);
			this.txtProgettista2.Size = new System.Drawing.Size(350, 20);
			this.txtProgettista2.Name = "txtProgettista2";
			this.txtProgettista2.TabIndex = 7;
			// 
			// lblGeologo
			// 
			this.lblGeologo.AutoSize = true;
			this.lblGeologo.Location = new System.Drawing.Point(10, 145);
			this.lblGeologo.Size = new System.Drawing.Size(150, 13);
			this.lblGeologo.Text = "Geologo";
			this.lblGeologo.Name = "lblGeologo";
			this.lblGeologo.TabIndex = 8;
			// 
			// txtGeologo
			// 
			this.txtGeologo.Location = new System.Drawing.Point(180, 142);
			this.txtGeologo.Size = new System.Drawing.Size(350, 20);
			this.txtGeologo.Name = "txtGeologo";
			this.txtGeologo.TabIndex = 9;
			// 
			// lblCommittente
			// 
			this.lblCommittente.AutoSize = true;
			this.lblCommittente.Location = new System.Drawing.Point(10, 171);
			this.lblCommittente.Size = new System.Drawing.Size(150, 13);
			this.lblCommittente.Text = "Committente";
			this.lblCommittente.Name = "lblCommittente";
			this.lblCommittente.TabIndex = 10;
			// 
			// txtCommittente
			// 
			this.txtCommittente.Location = new System.Drawing.Point(180, 168);
			this.txtCommittente.Size = new System.Drawing.Size(350, 20);
			this.txtCommittente.Name = "txtCommittente";
			this.txtCommittente.TabIndex = 11;
			// 
			// lblDirPrjCDS
			// 
			this.lblDirPrjCDS.AutoSize = true;
			this.lblDirPrjCDS.Location = new System.Drawing.Point(10, 197);
			this.lblDirPrjCDS.Size = new System.Drawing.Size(150, 13);
			this.lblDirPrjCDS.Text = "Directory progetto CDS";
			this.lblDirPrjCDS.Name = "lblDirPrjCDS";
			this.lblDirPrjCDS.TabIndex = 12;
			// 
			// txtDirPrjCDS
			// 
			this.txtDirPrjCDS.Location = new System.Drawing.Point(180, 194);
			this.txtDirPrjCDS.Size = new System.Drawing.Size(310, 20);
			this.txtDirPrjCDS.Name = "txtDirPrjCDS";
			this.txtDirPrjCDS.TabIndex = 13;
			// 
			// butDirPrjCDS
			// 
			this.butDirPrjCDS.Location = new System.Drawing.Point(496, 193);
			this.butDirPrjCDS.Size = new System.Drawing.Size(34, 22);
			this.butDirPrjCDS.Text = "...";
			this.butDirPrjCDS.UseVisualStyleBackColor = true;
			this.butDirPrjCDS.Click += new System.EventHandler(this.butDirPrjCDS_Click);
			this.butDirPrjCDS.Name = "butDirPrjCDS";
			this.butDirPrjCDS.TabIndex = 14;
			// 
			// lblNorma
			// 
			this.lblNorma.AutoSize = true;
			this.lblNorma.Location = new System.Drawing.Point(10, 223);
			this.lblNorma.Size = new System.Drawing.Size(150, 13);
			this.lblNorma.Text = "Norma";
			this.lblNorma.Name = "lblNorma";
			this.lblNorma.TabIndex = 15;
			// 
			// cboNorma
			// 
			this.cboNorma.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboNorma.FormattingEnabled = true;
			this.cboNorma.Location = new System.Drawing.Point(180, 220);
			this.cboNorma.Size = new System.Drawing.Size(150, 21);
			this.cboNorma.Name = "cboNorma";
			this.cboNorma.TabIndex = 16;
			// 
			// lblProgettoTipo
			// 
			this.lblProgettoTipo.AutoSize = true;
			this.lblProgettoTipo.Location = new System.Drawing.Point(10, 249);
			this.lblProgettoTipo.Size = new System.Drawing.Size(150, 13);
			this.lblProgettoTipo.Text = "Tipo di progetto";
			this.lblProgettoTipo.Name = "lblProgettoTipo";
			this.lblProgettoTipo.TabIndex = 17;
			// 
			// cboProgettoTipo
			// 
			this.cboProgettoTipo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboProgettoTipo.FormattingEnabled = true;
			this.cboProgettoTipo.Location = new System.Drawing.Point(180, 246);
			this.cboProgettoTipo.Size = new System.Drawing.Size(350, 21);
			this.cboProgettoTipo.Name = "cboProgettoTipo";
			this.cboProgettoTipo.TabIndex = 18;
			// 
			// lblMiglioramento
			// 
			this.lblMiglioramento.AutoSize = true;
			this.lblMiglioramento.Location = new System.Drawing.Point(10, 275);
			this.lblMiglioramento.Size = new System.Drawing.Size(150, 13);
			this.lblMiglioramento.Text = "Livello di miglioramento";
			this.lblMiglioramento.Name = "lblMiglioramento";
			this.lblMiglioramento.TabIndex = 19;
			// 
			// txtMiglioramento
			// 
			this.txtMiglioramento.Location = new System.Drawing.Point(180, 272);
			this.txtMiglioramento.Size = new System.Drawing.Size(80, 20);
			this.txtMiglioramento.Name = "txtMiglioramento";
			this.txtMiglioramento.TabIndex = 20;
			// 
			// lblTipoAnalisi
			// 
			this.lblTipoAnalisi.AutoSize = true;
			this.lblTipoAnalisi.Location = new System.Drawing.Point(10, 301);
			this.lblTipoAnalisi.Size = new System.Drawing.Size(150, 13);
			this.lblTipoAnalisi.Text = "Tipo di analisi";
			this.lblTipoAnalisi.Name = "lblTipoAnalisi";
			this.lblTipoAnalisi.TabIndex = 21;
			// 
			// cboTipoAnalisi
			// 
			this.cboTipoAnalisi.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboTipoAnalisi.FormattingEnabled = true;
			this.cboTipoAnalisi.Location = new System.Drawing.Point(180, 298);
			this.cboTipoAnalisi.Size = new System.Drawing.Size(350, 21);
			this.cboTipoAnalisi.Name = "cboTipoAnalisi";
			this.cboTipoAnalisi.TabIndex = 22;
			// 
			// lblSistemaSismoResistente
			// 
			this.lblSistemaSismoResistente.AutoSize = true;
			this.lblSistemaSismoResistente.Location = new System.Drawing.Point(10, 327);
			this.lblSistemaSismoResistente.Size = new System.Drawing.Size(150, 13);
			this.lblSistemaSismoResistente.Text = "Sistema sismo-resistente";
			this.lblSistemaSismoResistente.Name = "lblSistemaSismoResistente";
			this.lblSistemaSismoResistente.TabIndex = 23;
			// 
			// cboSistemaSismoResistente
			// 
			this.cboSistemaSismoResistente.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboSistemaSismoResistente.FormattingEnabled = true;
			this.cboSistemaSismoResistente.Location = new System.Drawing.Point(180, 324);
			this.cboSistemaSismoResistente.Size = new System.Drawing.Size(350, 21);
			this.cboSistemaSismoResistente.Name = "cboSistemaSismoResistente";
			this.cboSistemaSismoResistente.TabIndex = 24;
			// 
			// lblAnteoperam
			// 
			this.lblAnteoperam.AutoSize = true;
			this.lblAnteoperam.Location = new System.Drawing.Point(10, 353);
			this.lblAnteoperam.Size = new System.Drawing.Size(150, 13);
			this.lblAnteoperam.Text = "Stato di fatto (ante operam)";
			this.lblAnteoperam.Name = "lblAnteoperam";
			this.lblAnteoperam.TabIndex = 25;
			// 
			// cboAnteoperam
			// 
			this.cboAnteoperam.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboAnteoperam.FormattingEnabled = true;
			this.cboAnteoperam.Location = new System.Drawing.Point(180, 350);
			this.cboAnteoperam.Size = new System.Drawing.Size(350, 21);
			this.cboAnteoperam.Name = "cboAnteoperam";
			this.cboAnteoperam.TabIndex = 26;
			// 
			// lblGenera
			// 
			this.lblGenera.AutoSize = true;
			this.lblGenera.Location = new System.Drawing.Point(10, 15);
			this.lblGenera.Size = new System.Drawing.Size(300, 13);
			this.lblGenera.Text = "Relazioni da generare e titolo (vuoto = titolo predefinito)";
			this.lblGenera.Name = "lblGenera";
			this.lblGenera.TabIndex = 27;
			// 
			// chkGenera_RTI
			// 
			this.chkGenera_RTI.AutoSize = true;
			this.chkGenera_RTI.Location = new System.Drawing.Point(10, 38);
			this.chkGenera_RTI.Size = new System.Drawing.Size(60, 17);
			this.chkGenera_RTI.Text = "RTI";
			this.chkGenera_RTI.UseVisualStyleBackColor = true;
			this.chkGenera_RTI.Name = "chkGenera_RTI";
			this.chkGenera_RTI.TabIndex = 28;
			// 
			// txtTitolo_RTI
			// 
			this.txtTitolo_RTI.Location = new System.Drawing.Point(90, 36);
			this.txtTitolo_RTI.Size = new System.Drawing.Size(440, 20);
			this.txtTitolo_RTI.Name = "txtTitolo_RTI";
			this.txtTitolo_RTI.TabIndex = 29;
			// 
			// chkGenera_RM
			// 
			this.chkGenera_RM.AutoSize = true;
			this.chkGenera_RM.Location = new System.Drawing.Point(10, 64);
			this.chkGenera_RM.Size = new System.Drawing.Size(60, 17);
			this.chkGenera_RM.Text = "RM";
			this.chkGenera_RM.UseVisualStyleBackColor = true;
			this.chkGenera_RM.Name = "chkGenera_RM";
			this.chkGenera_RM.TabIndex = 30;
			// 
			// txtTitolo_RM
			// 
			this.txtTitolo_RM.Location = new System.Drawing.Point(90, 62);
			this.txtTitolo_RM.Size = new System.Drawing.Size(440, 20);
			this.txtTitolo_RM.Name = "txtTitolo_RM";
			this.txtTitolo_RM.TabIndex = 31;
			// 
			// chkGenera_TC
			// 
			this.chkGenera_TC.AutoSize = true;
			this.chkGenera_TC.Location = new System.Drawing.Point(10, 90);
			this.chkGenera_TC.Size = new System.Drawing.Size(60, 17);
			this.chkGenera_TC.Text = "TC";
			this.chkGenera_TC.UseVisualStyleBackColor = true;
			this.chkGenera_TC.Name = "chkGenera_TC";
			this.chkGenera_TC.TabIndex = 32;
			// 
			// txtTitolo_TC
			// 
			this.txtTitolo_TC.Location = new System.Drawing.Point(90, 88);
			this.txtTitolo_TC.Size = new System.Drawing.Size(440, 20);
			this.txtTitolo_TC.Name = "txtTitolo_TC";
			this.txtTitolo_TC.TabIndex = 33;
			// 
			// chkGenera_RGF
			// 
			this.chkGenera_RGF.AutoSize = true;
			this.chkGenera_RGF.Location = new System.Drawing.Point(10, 116);
			this.chkGenera_RGF.Size = new System.Drawing.Size(60, 17);
			this.chkGenera_RGF.Text = "RGF";
			this.chkGenera_RGF.UseVisualStyleBackColor = true;
			this.chkGenera_RGF.Name = "chkGenera_RGF";
			this.chkGenera_RGF.TabIndex = 34;
			// 
			// txtTitolo_RGF
			// 
			this.txtTitolo_RGF.Location = new System.Drawing.Point(90, 114);
			this.txtTitolo_RGF.Size = new System.Drawing.Size(440, 20);
			this.txtTitolo_RGF.Name = "txtTitolo_RGF";
			this.txtTitolo_RGF.TabIndex = 35;
			// 
			// chkGenera_R102
			// 
			this.chkGenera_R102.AutoSize = true;
			this.chkGenera_R102.Location = new System.Drawing.Point(10, 142);
			this.chkGenera_R102.Size = new System.Drawing.Size(60, 17);
			this.chkGenera_R102.Text = "R102";
			this.chkGenera_R102.UseVisualStyleBackColor = true;
			this.chkGenera_R102.Name = "chkGenera_R102";
			this.chkGenera_R102.TabIndex = 36;
			// 
			// txtTitolo_R102
			// 
			this.txtTitolo_R102.Location = new System.Drawing.Point(90, 140);
			this.txtTitolo_R102.Size = new System.Drawing.Size(440, 20);
			this.txtTitolo_R102.Name = "txtTitolo_R102";
			this.txtTitolo_R102.TabIndex = 37;
			// 
			// chkGenera_R8
			// 
			this.chkGenera_R8.AutoSize = true;
			this.chkGenera_R8.Location = new System.Drawing.Point(10, 168);
			this.chkGenera_R8.Size = new System.Drawing.Size(60, 17);
			this.chkGenera_R8.Text = "R8";
			this.chkGenera_R8.UseVisualStyleBackColor = true;
			this.chkGenera_R8.Name = "chkGenera_R8";
			this.chkGenera_R8.TabIndex = 38;
			// 
			// txtTitolo_R8
			// 
			this.txtTitolo_R8.Location = new System.Drawing.Point(90, 166);
			this.txtTitolo_R8.Size = new System.Drawing.Size(440, 20);
			this.txtTitolo_R8.Name = "txtTitolo_R8";
			this.txtTitolo_R8.TabIndex = 39;
			// 
			// chkAnteoperam
			// 
			this.chkAnteoperam.AutoSize = true;
			this.chkAnteoperam.Location = new System.Drawing.Point(10, 200);
			this.chkAnteoperam.Size = new System.Drawing.Size(300, 17);
			this.chkAnteoperam.Text = "relazioni anche per lo stato ante operam";
			this.chkAnteoperam.UseVisualStyleBackColor = true;
			this.chkAnteoperam.Name = "chkAnteoperam";
			this.chkAnteoperam.TabIndex = 40;
			// 
			// lblTipoRM
			// 
			this.lblTipoRM.AutoSize = true;
			this.lblTipoRM.Location = new System.Drawing.Point(10, 231);
			this.lblTipoRM.Size = new System.Drawing.Size(150, 13);
			this.lblTipoRM.Text = "Relazione sui materiali";
			this.lblTipoRM.Name = "lblTipoRM";
			this.lblTipoRM.TabIndex = 41;
			// 
			// cboTipoRM
			// 
			this.cboTipoRM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboTipoRM.FormattingEnabled = true;
			this.cboTipoRM.Location = new System.Drawing.Point(180, 228);
			this.cboTipoRM.Size = new System.Drawing.Size(150, 21);
			this.cboTipoRM.Name = "cboTipoRM";
			this.cboTipoRM.TabIndex = 42;
			// 
			// lblFormato
			// 
			this.lblFormato.AutoSize = true;
			this.lblFormato.Location = new System.Drawing.Point(10, 15);
			this.lblFormato.Size = new System.Drawing.Size(150, 13);
			this.lblFormato.Text = "Formato stampe";
			this.lblFormato.Name = "lblFormato";
			this.lblFormato.TabIndex = 43;
			// 
			// cboFormato
			// 
			this.cboFormato.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboFormato.FormattingEnabled = true;
			this.cboFormato.Location = new System.Drawing.Point(180, 12);
			this.cboFormato.Size = new System.Drawing.Size(150, 21);
			this.cboFormato.Name = "cboFormato";
			this.cboFormato.TabIndex = 44;
			// 
			// chkResizeImages
			// 
			this.chkResizeImages.AutoSize = true;
			this.chkResizeImages.Location = new System.Drawing.Point(10, 40);
			this.chkResizeImages.Size = new System.Drawing.Size(200, 17);
			this.chkResizeImages.Text = "ridimensiona le immagini";
			this.chkResizeImages.UseVisualStyleBackColor = true;
			this.chkResizeImages.Name = "chkResizeImages";
			this.chkResizeImages.TabIndex = 45;
			// 
			// lblScalaImmagini
			// 
			this.lblScalaImmagini.AutoSize = true;
			this.lblScalaImmagini.Location = new System.Drawing.Point(10, 67);
			this.lblScalaImmagini.Size = new System.Drawing.Size(150, 13);
			this.lblScalaImmagini.Text = "Scala immagini";
			this.lblScalaImmagini.Name = "lblScalaImmagini";
			this.lblScalaImmagini.TabIndex = 46;
			// 
			// txtScalaImmagini
			// 
			this.txtScalaImmagini.Location = new System.Drawing.Point(180, 64);
			this.txtScalaImmagini.Size = new System.Drawing.Size(80, 20);
			this.txtScalaImmagini.Name = "txtScalaImmagini";
			this.txtScalaImmagini.TabIndex = 47;
			// 
			// lblFooterGen
			// 
			this.lblFooterGen.AutoSize = true;
			this.lblFooterGen.Location = new System.Drawing.Point(10, 93);
			this.lblFooterGen.Size = new System.Drawing.Size(150, 13);
			this.lblFooterGen.Text = "Piè di pagina generale";
			this.lblFooterGen.Name = "lblFooterGen";
			this.lblFooterGen.TabIndex = 48;
			// 
			// txtFooterGen
			// 
			this.txtFooterGen.Location = new System.Drawing.Point(180, 90);
			this.txtFooterGen.Size = new System.Drawing.Size(350, 20);
			this.txtFooterGen.Name = "txtFooterGen";
			this.txtFooterGen.TabIndex = 49;
			// 
			// lblStampaRelazione
			// 
			this.lblStampaRelazione.AutoSize = true;
			this.lblStampaRelazione.Location = new System.Drawing.Point(10, 127);
			this.lblStampaRelazione.Size = new System.Drawing.Size(150, 13);
			this.lblStampaRelazione.Text = "Relazione";
			this.lblStampaRelazione.Name = "lblStampaRelazione";
			this.lblStampaRelazione.TabIndex = 50;
			// 
			// cboStampaRelazione
			// 
			this.cboStampaRelazione.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboStampaRelazione.FormattingEnabled = true;
			this.cboStampaRelazione.Location = new System.Drawing.Point(180, 124);
			this.cboStampaRelazione.Size = new System.Drawing.Size(150, 21);
			this.cboStampaRelazione.SelectedIndexChanged += new System.EventHandler(this.cboStampaRelazione_SelectedIndexChanged);
			this.cboStampaRelazione.Name = "cboStampaRelazione";
			this.cboStampaRelazione.TabIndex = 51;
			// 
			// lblNpagIn
			// 
			this.lblNpagIn.AutoSize = true;
			this.lblNpagIn.Location = new System.Drawing.Point(10, 153);
			this.lblNpagIn.Size = new System.Drawing.Size(150, 13);
			this.lblNpagIn.Text = "Numero pagina iniziale";
			this.lblNpagIn.Name = "lblNpagIn";
			this.lblNpagIn.TabIndex = 52;
			// 
			// txtNpagIn
			// 
			this.txtNpagIn.Location = new System.Drawing.Point(180, 150);
			this.txtNpagIn.Size = new System.Drawing.Size(80, 20);
			this.txtNpagIn.Name = "txtNpagIn";
			this.txtNpagIn.TabIndex = 53;
			// 
			// lblMargineT
			// 
			this.lblMargineT.AutoSize = true;
			this.lblMargineT.Location = new System.Drawing.Point(10, 179);
			this.lblMargineT.Size = new System.Drawing.Size(150, 13);
			this.lblMargineT.Text = "Margine superiore";
			this.lblMargineT.Name = "lblMargineT";
			this.lblMargineT.TabIndex = 54;
			// 
			// txtMargineT
			// 
			this.txtMargineT.Location = new System.Drawing.Point(180, 176);
			this.txtMargineT.Size = new System.Drawing.Size(80, 20);
			this.txtMargineT.Name = "txtMargineT";
			this.txtMargineT.TabIndex = 55;
			// 
			// lblMargineR
			// 
			this.lblMargineR.AutoSize = true;
			this.lblMargineR.Location = new System.Drawing.Point(10, 205);
			this.lblMargineR.Size = new System.Drawing.Size(150, 13);
			this.lblMargineR.Text = "Margine destro";
			this.lblMargineR.Name = "lblMargineR";
			this.lblMargineR.TabIndex = 56;
			// 
			// txtMargineR
			// 
			this.txtMargineR.Location = new System.Drawing.Point(180, 202);
			this.txtMargineR.Size = new System.Drawing.Size(80, 20);
			this.txtMargineR.Name = "txtMargineR";
			this.txtMargineR.TabIndex = 57;
			// 
			// lblMargineB
			// 
			this.lblMargineB.AutoSize = true;
			this.lblMargineB.Location = new System.Drawing.Point(10, 231);
			this.lblMargineB.Size = new System.Drawing.Size(150, 13);
			this.lblMargineB.Text = "Margine inferiore";
			this.lblMargineB.Name = "lblMargineB";
			this.lblMargineB.TabIndex = 58;
			// 
			// txtMargineB
			// 
			this.txtMargineB.Location = new System.Drawing.Point(180, 228);
			this.txtMargineB.Size = new System.Drawing.Size(80, 20);
			this.txtMargineB.Name = "txtMargineB";
			this.txtMargineB.TabIndex = 59;
			// 
			// lblMargineL
			// 
			this.lblMargineL.AutoSize = true;
			this.lblMargineL.Location = new System.Drawing.Point(10, 257);
			this.lblMargineL.Size = new System.Drawing.Size(150, 13);
			this.lblMargineL.Text = "Margine sinistro";
			this.lblMargineL.Name = "lblMargineL";
			this.lblMargineL.TabIndex = 60;
			// 
			// txtMargineL
			// 
			this.txtMargineL.Location = new System.Drawing.Point(180, 254);
			this.txtMargineL.Size = new System.Drawing.Size(80, 20);
			this.txtMargineL.Name = "txtMargineL";
			this.txtMargineL.TabIndex = 61;
			// 
			// lblHeader
			// 
			this.lblHeader.AutoSize = true;
			this.lblHeader.Location = new System.Drawing.Point(10, 283);
			this.lblHeader.Size = new System.Drawing.Size(150, 13);
			this.lblHeader.Text = "Intestazione (campi con |)";
			this.lblHeader.Name = "lblHeader";
			this.lblHeader.TabIndex = 62;
			// 
			// txtHeader
			// 
			this.txtHeader.Location = new System.Drawing.Point(180, 280);
			this.txtHeader.Size = new System.Drawing.Size(350, 20);
			this.txtHeader.Name = "txtHeader";
			this.txtHeader.TabIndex = 63;
			// 
			// lblFooter
			// 
			this.lblFooter.AutoSize = true;
			this.lblFooter.Location = new System.Drawing.Point(10, 309);
			this.lblFooter.Size = new System.Drawing.Size(150, 13);
			this.lblFooter.Text = "Piè di pagina (campi con |)";
			this.lblFooter.Name = "lblFooter";
			this.lblFooter.TabIndex = 64;
			// 
			// txtFooter
			// 
			this.txtFooter.Location = new System.Drawing.Point(180, 306);
			this.txtFooter.Size = new System.Drawing.Size(350, 20);
			this.txtFooter.Name = "txtFooter";
			this.txtFooter.TabIndex = 65;
			// 
			// lblNotaStampa
			// 
			this.lblNotaStampa.AutoSize = true;
			this.lblNotaStampa.Location = new System.Drawing.Point(10, 339);
			this.lblNotaStampa.Size = new System.Drawing.Size(500, 13);
			this.lblNotaStampa.Text = "%%descrizione_sintetica_progetto%% e %%pie_pagina_generale%% sono sostituiti in stampa";
			this.lblNotaStampa.Name = "lblNotaStampa";
			this.lblNotaStampa.TabIndex = 66;
			// 
			// butOK
			// 
			this.butOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.butOK.Location = new System.Drawing.Point(386, 428);
			this.butOK.Name = "butOK";
			this.butOK.Size = new System.Drawing.Size(78, 24);
			this.butOK.TabIndex = 67;
			this.butOK.Text = "OK";
			this.butOK.UseVisualStyleBackColor = true;
			this.butOK.Click += new System.EventHandler(this.butOK_Click);
			// 
			// butAnnulla
			// 
			this.butAnnulla.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.butAnnulla.Location = new System.Drawing.Point(470, 428);
			this.butAnnulla.Name = "butAnnulla";
			this.butAnnulla.Size = new System.Drawing.Size(78, 24);
			this.butAnnulla.TabIndex = 68;
			this.butAnnulla.Text = "Annulla";
			this.butAnnulla.UseVisualStyleBackColor = true;
			this.butAnnulla.Click += new System.EventHandler(this.butAnnulla_Click);
			// 
			// frmSettings1
			// 
			this.AcceptButton = this.butOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.butAnnulla;
			this.ClientSize = new System.Drawing.Size(560, 460);
			this.Controls.Add(this.butAnnulla);
			this.Controls.Add(this.butOK);
			this.Controls.Add(this.tabControl1);
			this.Name = "frmSettings1";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Impostazioni progetto";
			this.Load += new System.EventHandler(this.frmSettings1_Load);
			this.tabControl1.ResumeLayout(false);
			this.tabPage_progetto.ResumeLayout(false);
			this.tabPage_progetto.PerformLayout();
			this.tabPage_relazioni.ResumeLayout(false);
			this.tabPage_relazioni.PerformLayout();
			this.tabPage_stampa.ResumeLayout(false);
			this.tabPage_stampa.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage_progetto;
		private System.Windows.Forms.TabPage tabPage_relazioni;
		private System.Windows.Forms.TabPage tabPage_stampa;
		private System.Windows.Forms.Label lblDescrizioneSintetica;
		public System.Windows.Forms.TextBox txtDescrizioneSintetica;
		private System.Windows.Forms.Label lblDescrizione;
		public System.Windows.Forms.TextBox txtDescrizione;
		private System.Windows.Forms.Label lblProgettista1;
		public System.Windows.Forms.TextBox txtProgettista1;
		private System.Windows.Forms.Label lblProgettista2;
		public System.Windows.Forms.TextBox txtProgettista2;
		private System.Windows.Forms.Label lblGeologo;
		public System.Windows.Forms.TextBox txtGeologo;
		private System.Windows.Forms.Label lblCommittente;
		public System.Windows.Forms.TextBox txtCommittente;
		private System.Windows.Forms.Label lblDirPrjCDS;
		public System.Windows.Forms.TextBox txtDirPrjCDS;
		private System.Windows.Forms.Button butDirPrjCDS;
		private System.Windows.Forms.Label lblNorma;
		public System.Windows.Forms.ComboBox cboNorma;
		private System.Windows.Forms.Label lblProgettoTipo;
		public System.Windows.Forms.ComboBox cboProgettoTipo;
		private System.Windows.Forms.Label lblMiglioramento;
		public System.Windows.Forms.TextBox txtMiglioramento;
		private System.Windows.Forms.Label lblTipoAnalisi;
		public System.Windows.Forms.ComboBox cboTipoAnalisi;
		private System.Windows.Forms.Label lblSistemaSismoResistente;
		public System.Windows.Forms.ComboBox cboSistemaSismoResistente;
		private System.Windows.Forms.Label lblAnteoperam;
		public System.Windows.Forms.ComboBox cboAnteoperam;
		private System.Windows.Forms.Label lblGenera;
		public System.Windows.Forms.CheckBox chkGenera_RTI;
		public System.Windows.Forms.TextBox txtTitolo_RTI;
		public System.Windows.Forms.CheckBox chkGenera_RM;
		public System.Windows.Forms.TextBox txtTitolo_RM;
		public System.Windows.Forms.CheckBox chkGenera_TC;
		public System.Windows.Forms.TextBox txtTitolo_TC;
		public System.Windows.Forms.CheckBox chkGenera_RGF;
		public System.Windows.Forms.TextBox txtTitolo_RGF;
		public System.Windows.Forms.CheckBox chkGenera_R102;
		public System.Windows.Forms.TextBox txtTitolo_R102;
		public System.Windows.Forms.CheckBox chkGenera_R8;
		public System.Windows.Forms.TextBox txtTitolo_R8;
		public System.Windows.Forms.CheckBox chkAnteoperam;
		private System.Windows.Forms.Label lblTipoRM;
		public System.Windows.Forms.ComboBox cboTipoRM;
		private System.Windows.Forms.Label lblFormato;
		public System.Windows.Forms.ComboBox cboFormato;
		public System.Windows.Forms.CheckBox chkResizeImages;
		private System.Windows.Forms.Label lblScalaImmagini;
		public System.Windows.Forms.TextBox txtScalaImmagini;
		private System.Windows.Forms.Label lblFooterGen;
		public System.Windows.Forms.TextBox txtFooterGen;
		private System.Windows.Forms.Label lblStampaRelazione;
		public System.Windows.Forms.ComboBox cboStampaRelazione;
		private System.Windows.Forms.Label lblNpagIn;
		public System.Windows.Forms.TextBox txtNpagIn;
		private System.Windows.Forms.Label lblMargineT;
		public System.Windows.Forms.TextBox txtMargineT;
		private System.Windows.Forms.Label lblMargineR;
		public System.Windows.Forms.TextBox txtMargineR;
		private System.Windows.Forms.Label lblMargineB;
		public System.Windows.Forms.TextBox txtMargineB;
		private System.Windows.Forms.Label lblMargineL;
		public System.Windows.Forms.TextBox txtMargineL;
		private System.Windows.Forms.Label lblHeader;
		public System.Windows.Forms.TextBox txtHeader;
		private System.Windows.Forms.Label lblFooter;
		public System.Windows.Forms.TextBox txtFooter;
		private System.Windows.Forms.Label lblNotaStampa;
		private System.Windows.Forms.Button butOK;
		private System.Windows.Forms.Button butAnnulla;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
	}
}
