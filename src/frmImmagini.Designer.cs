namespace briraDor
{
	partial class frmImmagini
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
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem(new string[] {
            "",
            ""}, -1);
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmImmagini));
			this.menuStrip_top = new System.Windows.Forms.MenuStrip();
			this.aggiungiDirectoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.aggiungiFileImmagineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.importaImmaginiSelezionateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.googlemapToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.caricaGooglemapToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.salvaImmagineConNomeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.chiudiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.TV1 = new System.Windows.Forms.TreeView();
			this.menuStrip_left = new System.Windows.Forms.MenuStrip();
			this.importaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.splitContainer_right = new System.Windows.Forms.SplitContainer();
			this.wB1 = new System.Windows.Forms.WebBrowser();
			this.listView_immagini = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.imageList_large = new System.Windows.Forms.ImageList(this.components);
			this.splitContainer2 = new System.Windows.Forms.SplitContainer();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.butSalvaImg = new System.Windows.Forms.Button();
			this.checkBox_numera = new System.Windows.Forms.CheckBox();
			this.cbo_img = new System.Windows.Forms.ComboBox();
			this.txtbox_imgeNome = new System.Windows.Forms.TextBox();
			this.lbl2 = new System.Windows.Forms.Label();
			this.txtbox_imgeFullfile = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.txtbox_imgeTitolo = new System.Windows.Forms.TextBox();
			this.lblTitolo = new System.Windows.Forms.Label();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.aggiornaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.eliminaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.menuStrip_top.SuspendLayout();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.menuStrip_left.SuspendLayout();
			this.splitContainer_right.Panel1.SuspendLayout();
			this.splitContainer_right.Panel2.SuspendLayout();
			this.splitContainer_right.SuspendLayout();
			this.splitContainer2.Panel1.SuspendLayout();
			this.splitContainer2.Panel2.SuspendLayout();
			this.splitContainer2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.contextMenuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuStrip_top
			// 
			this.menuStrip_top.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aggiungiDirectoryToolStripMenuItem,
            this.aggiungiFileImmagineToolStripMenuItem,
            this.importaImmaginiSelezionateToolStripMenuItem,
            this.googlemapToolStripMenuItem,
            this.chiudiToolStripMenuItem});
			this.menuStrip_top.Location = new System.Drawing.Point(0, 0);
			this.menuStrip_top.Name = "menuStrip_top";
			this.menuStrip_top.Size = new System.Drawing.Size(755, 24);
			this.menuStrip_top.TabIndex = 0;
			this.menuStrip_top.Text = "menuStrip1";
			// 
			// aggiungiDirectoryToolStripMenuItem
			// 
			this.aggiungiDirectoryToolStripMenuItem.Name = "aggiungiDirectoryToolStripMenuItem";
			this.aggiungiDirectoryToolStripMenuItem.Size = new System.Drawing.Size(116, 20);
			this.aggiungiDirectoryToolStripMenuItem.Text = "aggiungi directory";
			this.aggiungiDirectoryToolStripMenuItem.Click += new System.EventHandler(this.aggiungiDirectoryToolStripMenuItem_Click);
			// 
			// aggiungiFileImmagineToolStripMenuItem
			// 
			this.aggiungiFileImmagineToolStripMenuItem.Name = "aggiungiFileImmagineToolStripMenuItem";
			this.aggiungiFileImmagineToolStripMenuItem.Size = new System.Drawing.Size(142, 20);
			this.aggiungiFileImmagineToolStripMenuItem.Text = "aggiungi file immagine";
			this.aggiungiFileImmagineToolStripMenuItem.Click += new System.EventHandler(this.aggiungiFileImmagineToolStripMenuItem_Click);
			// 
			// importaImmaginiSelezionateToolStripMenuItem
			// 
			this.importaImmaginiSelezionateToolStripMenuItem.Name = "importaImmaginiSelezionateToolStripMenuItem";
			this.importaImmaginiSelezionateToolStripMenuItem.Size = new System.Drawing.Size(176, 20);
			this.importaImmaginiSelezionateToolStripMenuItem.Text = "importa immagini selezionate";
			this.importaImmaginiSelezionateToolStripMenuItem.Click += new System.EventHandler(this.importaImmaginiSelezionateToolStripMenuItem_Click);
			// 
			// googlemapToolStripMenuItem
			// 
			this.googlemapToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.caricaGooglemapToolStripMenuItem,
            this.salvaImmagineConNomeToolStripMenuItem});
			this.googlemapToolStripMenuItem.Name = "googlemapToolStripMenuItem";
			this.googlemapToolStripMenuItem.Size = new System.Drawing.Size(80, 20);
			this.googlemapToolStripMenuItem.Text = "googlemap";
			this.googlemapToolStripMenuItem.Click += new System.EventHandler(this.googlemapToolStripMenuItem_Click);
			// 
			// caricaGooglemapToolStripMenuItem
			// 
			this.caricaGooglemapToolStripMenuItem.Name = "caricaGooglemapToolStripMenuItem";
			this.caricaGooglemapToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
			this.caricaGooglemapToolStripMenuItem.Text = "carica googlemap";
			this.caricaGooglemapToolStripMenuItem.Click += new System.EventHandler(this.caricaGooglemapToolStripMenuItem_Click);
			// 
			// salvaImmagineConNomeToolStripMenuItem
			// 
			this.salvaImmagineConNomeToolStripMenuItem.Name = "salvaImmagineConNomeToolStripMenuItem";
			this.salvaImmagineConNomeToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
			this.salvaImmagineConNomeToolStripMenuItem.Text = "salva immagine con nome";
			this.salvaImmagineConNomeToolStripMenuItem.Click += new System.EventHandler(this.salvaImmagineConNomeToolStripMenuItem_Click);
			// 
			// chiudiToolStripMenuItem
			// 
			this.chiudiToolStripMenuItem.Name = "chiudiToolStripMenuItem";
			this.chiudiToolStripMenuItem.Size = new System.Drawing.Size(52, 20);
			this.chiudiToolStripMenuItem.Text = "chiudi";
			this.chiudiToolStripMenuItem.Click += new System.EventHandler(this.chiudiToolStripMenuItem_Click);
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.FileName = "openFileDialog1";
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.Location = new System.Drawing.Point(0, 24);
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.TV1);
			this.splitContainer1.Panel1.Controls.Add(this.menuStrip_left);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.splitContainer_right);
			this.splitContainer1.Size = new System.Drawing.Size(755, 425);
			this.splitContainer1.SplitterDistance = 209;
			this.splitContainer1.TabIndex = 1;
			// 
			// TV1
			// 
			this.TV1.AllowDrop = true;
			this.TV1.CheckBoxes = true;
			this.TV1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TV1.LabelEdit = true;
			this.TV1.Location = new System.Drawing.Point(0, 0);
			this.TV1.Name = "TV1";
			this.TV1.ShowNodeToolTips = true;
			this.TV1.Size = new System.Drawing.Size(209, 425);
			this.TV1.TabIndex = 1;
			this.TV1.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.TV1_AfterCheck);
			this.TV1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TV1_AfterSelect);
			// 
			// menuStrip_left
			// 
			this.menuStrip_left.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.importaToolStripMenuItem});
			this.menuStrip_left.Location = new System.Drawing.Point(0, 0);
			this.menuStrip_left.Name = "menuStrip_left";
			this.menuStrip_left.Size = new System.Drawing.Size(209, 24);
			this.menuStrip_left.TabIndex = 0;
			this.menuStrip_left.Text = "menuStrip2";
			this.menuStrip_left.Visible = false;
			// 
			// importaToolStripMenuItem
			// 
			this.importaToolStripMenuItem.Name = "importaToolStripMenuItem";
			this.importaToolStripMenuItem.Size = new System.Drawing.Size(61, 20);
			this.importaToolStripMenuItem.Text = "importa";
			this.importaToolStripMenuItem.Click += new System.EventHandler(this.importaToolStripMenuItem_Click);
			// 
			// splitContainer_right
			// 
			this.splitContainer_right.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer_right.Location = new System.Drawing.Point(0, 0);
			this.splitContainer_right.Name = "splitContainer_right";
			this.splitContainer_right.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer_right.Panel1
			// 
			this.splitContainer_right.Panel1.Controls.Add(this.wB1);
			this.splitContainer_right.Panel1.Controls.Add(this.listView_immagini);
			// 
			// splitContainer_right.Panel2
			// 
			this.splitContainer_right.Panel2.Controls.Add(this.splitContainer2);
			this.splitContainer_right.Size = new System.Drawing.Size(542, 425);
			this.splitContainer_right.SplitterDistance = 155;
			this.splitContainer_right.TabIndex = 0;
			// 
			// wB1
			// 
			this.wB1.Location = new System.Drawing.Point(192, 10);
			this.wB1.MinimumSize = new System.Drawing.Size(20, 20);
			this.wB1.Name = "wB1";
			this.wB1.Size = new System.Drawing.Size(336, 142);
			this.wB1.TabIndex = 1;
			// 
			// listView_immagini
			// 
			this.listView_immagini.Activation = System.Windows.Forms.ItemActivation.TwoClick;
			this.listView_immagini.AllowDrop = true;
			this.listView_immagini.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
			this.listView_immagini.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1});
			this.listView_immagini.LargeImageList = this.imageList_large;
			this.listView_immagini.Location = new System.Drawing.Point(3, 5);
			this.listView_immagini.Name = "listView_immagini";
			this.listView_immagini.Size = new System.Drawing.Size(171, 148);
			this.listView_immagini.SmallImageList = this.imageList_large;
			this.listView_immagini.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.listView_immagini.StateImageList = this.imageList_large;
			this.listView_immagini.TabIndex = 0;
			this.listView_immagini.UseCompatibleStateImageBehavior = false;
			// 
			// imageList_large
			// 
			this.imageList_large.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList_large.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList_large.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// splitContainer2
			// 
			this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer2.Location = new System.Drawing.Point(0, 0);
			this.splitContainer2.Name = "splitContainer2";
			this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer2.Panel1
			// 
			this.splitContainer2.Panel1.Controls.Add(this.pictureBox1);
			// 
			// splitContainer2.Panel2
			// 
			this.splitContainer2.Panel2.Controls.Add(this.butSalvaImg);
			this.splitContainer2.Panel2.Controls.Add(this.checkBox_numera);
			this.splitContainer2.Panel2.Controls.Add(this.cbo_img);
			this.splitContainer2.Panel2.Controls.Add(this.txtbox_imgeNome);
			this.splitContainer2.Panel2.Controls.Add(this.lbl2);
			this.splitContainer2.Panel2.Controls.Add(this.txtbox_imgeFullfile);
			this.splitContainer2.Panel2.Controls.Add(this.label1);
			this.splitContainer2.Panel2.Controls.Add(this.txtbox_imgeTitolo);
			this.splitContainer2.Panel2.Controls.Add(this.lblTitolo);
			this.splitContainer2.Size = new System.Drawing.Size(542, 266);
			this.splitContainer2.SplitterDistance = 135;
			this.splitContainer2.TabIndex = 0;
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(542, 135);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// butSalvaImg
			// 
			this.butSalvaImg.Location = new System.Drawing.Point(85, 83);
			this.butSalvaImg.Name = "butSalvaImg";
			this.butSalvaImg.Size = new System.Drawing.Size(87, 29);
			this.butSalvaImg.TabIndex = 8;
			this.butSalvaImg.Text = "salva";
			this.butSalvaImg.UseVisualStyleBackColor = true;
			this.butSalvaImg.Click += new System.EventHandler(this.butSalvaImg_Click);
			// 
			// checkBox_numera
			// 
			this.checkBox_numera.AutoSize = true;
			this.checkBox_numera.Location = new System.Drawing.Point(435, 60);
			this.checkBox_numera.Name = "checkBox_numera";
			this.checkBox_numera.Size = new System.Drawing.Size(70, 17);
			this.checkBox_numera.TabIndex = 7;
			this.checkBox_numera.Text = "auto num";
			this.checkBox_numera.UseVisualStyleBackColor = true;
			this.checkBox_numera.CheckedChanged += new System.EventHandler(this.checkBox_numera_CheckedChanged);
			// 
			// cbo_img
			// 
			this.cbo_img.FormattingEnabled = true;
			this.cbo_img.Items.AddRange(new object[] {
            "nessuna",
            "prospettiva",
            "modello3D",
            "deformata",
            "sollecitazioni",
            "verifica struttura",
            "verifica spostamenti relativi",
            "verifica muratura",
            "verifica fondazione",
            "spettro",
            "curve di capacità pushover",
            "curva di capacità pushover",
            "modi di collasso push",
            "deformata pushover",
            "altro"});
			this.cbo_img.Location = new System.Drawing.Point(279, 57);
			this.cbo_img.Name = "cbo_img";
			this.cbo_img.Size = new System.Drawing.Size(150, 21);
			this.cbo_img.TabIndex = 6;
			this.cbo_img.SelectedIndexChanged += new System.EventHandler(this.cbo_img_SelectedIndexChanged);
			// 
			// txtbox_imgeNome
			// 
			this.txtbox_imgeNome.Location = new System.Drawing.Point(85, 57);
			this.txtbox_imgeNome.Name = "txtbox_imgeNome";
			this.txtbox_imgeNome.Size = new System.Drawing.Size(172, 20);
			this.txtbox_imgeNome.TabIndex = 5;
			this.txtbox_imgeNome.TextChanged += new System.EventHandler(this.txtbox_imgeNome_TextChanged);
			// 
			// lbl2
			// 
			this.lbl2.AutoSize = true;
			this.lbl2.Location = new System.Drawing.Point(13, 60);
			this.lbl2.Name = "lbl2";
			this.lbl2.Size = new System.Drawing.Size(33, 13);
			this.lbl2.TabIndex = 4;
			this.lbl2.Text = "nome";
			// 
			// txtbox_imgeFullfile
			// 
			this.txtbox_imgeFullfile.Location = new System.Drawing.Point(85, 32);
			this.txtbox_imgeFullfile.Name = "txtbox_imgeFullfile";
			this.txtbox_imgeFullfile.Size = new System.Drawing.Size(430, 20);
			this.txtbox_imgeFullfile.TabIndex = 3;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(13, 35);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(41, 13);
			this.label1.TabIndex = 2;
			this.label1.Text = "fullpath";
			// 
			// txtbox_imgeTitolo
			// 
			this.txtbox_imgeTitolo.Location = new System.Drawing.Point(85, 8);
			this.txtbox_imgeTitolo.Name = "txtbox_imgeTitolo";
			this.txtbox_imgeTitolo.Size = new System.Drawing.Size(430, 20);
			this.txtbox_imgeTitolo.TabIndex = 1;
			this.txtbox_imgeTitolo.TextChanged += new System.EventHandler(this.txtbox_imgeTitolo_TextChanged);
			// 
			// lblTitolo
			// 
			this.lblTitolo.AutoSize = true;
			this.lblTitolo.Location = new System.Drawing.Point(13, 11);
			this.lblTitolo.Name = "lblTitolo";
			this.lblTitolo.Size = new System.Drawing.Size(29, 13);
			this.lblTitolo.TabIndex = 0;
			this.lblTitolo.Text = "titolo";
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aggiornaToolStripMenuItem,
            this.eliminaToolStripMenuItem});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(122, 48);
			this.contextMenuStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStrip1_ItemClicked);
			this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
			// 
			// aggiornaToolStripMenuItem
			// 
			this.aggiornaToolStripMenuItem.Name = "aggiornaToolStripMenuItem";
			this.aggiornaToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
			this.aggiornaToolStripMenuItem.Text = "aggiorna";
			// 
			// eliminaToolStripMenuItem
			// 
			this.eliminaToolStripMenuItem.Name = "eliminaToolStripMenuItem";
			this.eliminaToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
			this.eliminaToolStripMenuItem.Text = "elimina";
			// 
			// frmImmagini
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(755, 449);
			this.Controls.Add(this.splitContainer1);
			this.Controls.Add(this.menuStrip_top);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.menuStrip_top;
			this.Name = "frmImmagini";
			this.Text = "Immagini";
			this.Load += new System.EventHandler(this.frmImmagini_Load);
			this.menuStrip_top.ResumeLayout(false);
			this.menuStrip_top.PerformLayout();
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel1.PerformLayout();
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			this.menuStrip_left.ResumeLayout(false);
			this.menuStrip_left.PerformLayout();
			this.splitContainer_right.Panel1.ResumeLayout(false);
			this.splitContainer_right.Panel2.ResumeLayout(false);
			this.splitContainer_right.ResumeLayout(false);
			this.splitContainer2.Panel1.ResumeLayout(false);
			this.splitContainer2.Panel2.ResumeLayout(false);
			this.splitContainer2.Panel2.PerformLayout();
			this.splitContainer2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.contextMenuStrip1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.MenuStrip menuStrip_top;
		private System.Windows.Forms.ToolStripMenuItem aggiungiDirectoryToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem aggiungiFileImmagineToolStripMenuItem;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.MenuStrip menuStrip_left;
		private System.Windows.Forms.SplitContainer splitContainer_right;
		private System.Windows.Forms.ListView listView_immagini;
		private System.Windows.Forms.TreeView TV1;
		private System.Windows.Forms.ImageList imageList_large;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.SplitContainer splitContainer2;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.TextBox txtbox_imgeTitolo;
		private System.Windows.Forms.Label lblTitolo;
		private System.Windows.Forms.ToolStripMenuItem importaToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem importaImmaginiSelezionateToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem chiudiToolStripMenuItem;
		private System.Windows.Forms.Label lbl2;
		private System.Windows.Forms.TextBox txtbox_imgeFullfile;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox cbo_img;
		private System.Windows.Forms.TextBox txtbox_imgeNome;
		private System.Windows.Forms.CheckBox checkBox_numera;
		private System.Windows.Forms.Button butSalvaImg;
		private System.Windows.Forms.WebBrowser wB1;
		private System.Windows.Forms.ToolStripMenuItem googlemapToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem salvaImmagineConNomeToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem caricaGooglemapToolStripMenuItem;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem aggiornaToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem eliminaToolStripMenuItem;
	}
}
