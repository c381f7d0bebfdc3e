namespace briraDor
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(briraDor.frmMain));
            this.menuStrip_Top = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nuovoProgettoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.salvaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.salvaConnomeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.apriProgettoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.progettiRecentiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.progetto1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.progetto2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.progetto3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.progetto4ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.progetto5ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.progetto6ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.progetto7ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.progetto8ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.esportaProgettoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.datiProgettoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.impostazioniProgettoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileCDSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.direcoryDiLavoroCDSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.inputToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tutteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.inputToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.outputToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.muriATaglioMuraturaArmataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.muratureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pushoverToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cDGToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.immaginiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.relazioniToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.generaRelazToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.generaRelazioniDaProgettoCDSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.relazioneGeneraleRTIToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.relazioneMaterialiRMToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.relazioneFondazioniRGFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.relazionePto102ìR102ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tabulatiDiCalcoloToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.relazioneEsistentiR8ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tutteLeRelazioniToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.proceduraGuidataPuntoFRel102ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dettaglioMaterialiRMToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gestioneAllegatiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.controlliToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.progettoCDSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.relazioneRTIToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stampeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rTIToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rMToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rCDStabulatiCalcoloToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rGFfondazToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.r102ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.soloSSintesiDeiRisultatiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rPto8esistentiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.delibera10Del14022012ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.schedaTecnicaAllegatoBprecedenteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpMenuTop = new System.Windows.Forms.ToolStripMenuItem();
            this.registratiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loginToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.acquistaLicenzaDusoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.richiediLicenzaOFFLINEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.softwareSiteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.controllaAggiornamentiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.inToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.inviaUnCommentoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.suggerimentiERichiesteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.richiediLicenzaOFFLINEToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.attivaLicenzaOFFLINEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.supportoInRemotoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.richiediUnaPresentazionePersonalizzataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.manualePDFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.effettuaUnTestDelleStampeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.downloadLibrerieOfficeWordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.testToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.convertiRTFInTxtToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.creaRTIDaXmlToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.creaWordDocToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.creRTIDocToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.apriFrmImgToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.numeroCPUToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.encryptTestoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.eliminaControlloParagrafoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deDToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importaDaTreeviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingFormToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.creaLicToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.teToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pdfToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.frm102ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.testWordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.creaNewDocToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.leggiIntestazioneEPièPaginaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cercaTabellaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.elencoAllegatiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stampaODTToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.zipFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.leggiPdfToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.nuovoToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.apriToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.salvaToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.stampaToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.tagliaToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.copiaToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.incollaToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.tsC_stampa_formato = new System.Windows.Forms.ToolStripComboBox();
            this.splitContainer1_main = new System.Windows.Forms.SplitContainer();
            this.labelHelp = new System.Windows.Forms.Label();
            this.splitContainer2_VD = new System.Windows.Forms.SplitContainer();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.VD1 = new AxVDProLib5.AxVDPro();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.RTB1 = new System.Windows.Forms.RichTextBox();
            this.menuStrip2 = new System.Windows.Forms.MenuStrip();
            this.apriFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tXTToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.outputPushoverToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.rTFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tXTToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer4_rel = new System.Windows.Forms.SplitContainer();
            this.splitContainer5_Rel = new System.Windows.Forms.SplitContainer();
            this.spliContTV2 = new System.Windows.Forms.SplitContainer();
            this.TVleft = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.testo_add_file = new System.Windows.Forms.Button();
            this.cbo_Tabelle = new System.Windows.Forms.ComboBox();
            this.testo_add_tabella = new System.Windows.Forms.Button();
            this.testo_add_img = new System.Windows.Forms.Button();
            this.gpTVLeft_2_suggestion = new System.Windows.Forms.GroupBox();
            this.txt_testo_3_avvisi = new System.Windows.Forms.TextBox();
            this.gpTVLeft_2_Warning = new System.Windows.Forms.GroupBox();
            this.txt_testo_2_warning = new System.Windows.Forms.TextBox();
            this.gpTVLeft_1_note = new System.Windows.Forms.GroupBox();
            this.txt_testo_note = new System.Windows.Forms.TextBox();
            this.splitContainetTesto_rel = new System.Windows.Forms.SplitContainer();
            this.txt_testo = new System.Windows.Forms.TextBox();
            this.txt_titolo = new System.Windows.Forms.TextBox();
            this.gp_msg = new System.Windows.Forms.GroupBox();
            this.gp_Testo_files = new System.Windows.Forms.GroupBox();
            this.ContextMenu1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ContextMenu1_item1 = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenu1_item2 = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenu1_item3 = new System.Windows.Forms.ToolStripMenuItem();
            this.panel_gp_testo_files = new System.Windows.Forms.Panel();
            this.gp_Testo_tabelle = new System.Windows.Forms.GroupBox();
            this.panel_gp_testo_tabelle = new System.Windows.Forms.Panel();
            this.gp_Testo_immagini = new System.Windows.Forms.GroupBox();
            this.butF102 = new System.Windows.Forms.Button();
            this.lblTag = new System.Windows.Forms.Label();
            this.but_copyfromText = new System.Windows.Forms.Button();
            this.bur_preview = new System.Windows.Forms.Button();
            this.butRelSave = new System.Windows.Forms.Button();
            this.button_paragrafo_refresh = new System.Windows.Forms.Button();
            this.chkRel_stampa = new System.Windows.Forms.CheckBox();
            this.splitContainer3_TV = new System.Windows.Forms.SplitContainer();
            this.TV1 = new System.Windows.Forms.TreeView();
            this.PG1 = new AxXtremePropertyGrid.AxPropertyGrid();
            this.menuStripRight = new System.Windows.Forms.MenuStrip();
            this.progettoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.parametriDiCalcoloToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.xXXToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.datiGeneraliToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.materialiToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.ventoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.neveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.parSismiciToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.outputToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.risultatiOutputCDSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.risultatiPushoverToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.risultatiMuratureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.verificheCDGToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.imageList_Stampe = new System.Windows.Forms.ImageList(this.components);
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.menuStrip_Top.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.splitContainer1_main.Panel1.SuspendLayout();
            this.splitContainer1_main.Panel2.SuspendLayout();
            this.splitContainer1_main.SuspendLayout();
            this.splitContainer2_VD.Panel1.SuspendLayout();
            this.splitContainer2_VD.Panel2.SuspendLayout();
            this.splitContainer2_VD.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.LeftToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.VD1)).BeginInit();
            this.toolStrip2.SuspendLayout();
            this.menuStrip2.SuspendLayout();
            this.splitContainer4_rel.Panel1.SuspendLayout();
            this.splitContainer4_rel.Panel2.SuspendLayout();
            this.splitContainer4_rel.SuspendLayout();
            this.splitContainer5_Rel.Panel1.SuspendLayout();
            this.splitContainer5_Rel.Panel2.SuspendLayout();
            this.splitContainer5_Rel.SuspendLayout();
            this.spliContTV2.Panel1.SuspendLayout();
            this.spliContTV2.Panel2.SuspendLayout();
            this.spliContTV2.SuspendLayout();
            this.gpTVLeft_2_suggestion.SuspendLayout();
            this.gpTVLeft_2_Warning.SuspendLayout();
            this.gpTVLeft_1_note.SuspendLayout();
            this.splitContainetTesto_rel.Panel1.SuspendLayout();
            this.splitContainetTesto_rel.Panel2.SuspendLayout();
            this.splitContainetTesto_rel.SuspendLayout();
            this.gp_Testo_files.SuspendLayout();
            this.ContextMenu1.SuspendLayout();
            this.gp_Testo_tabelle.SuspendLayout();
            this.splitContainer3_TV.Panel1.SuspendLayout();
            this.splitContainer3_TV.Panel2.SuspendLayout();
            this.splitContainer3_TV.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PG1)).BeginInit();
            this.menuStripRight.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip_Top
            // 
            this.menuStrip_Top.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.datiProgettoToolStripMenuItem,
            this.fileCDSToolStripMenuItem,
            this.immaginiToolStripMenuItem,
            this.relazioniToolStripMenuItem,
            this.controlliToolStripMenuItem,
            this.stampeToolStripMenuItem,
            this.helpMenuTop,
            this.testToolStripMenuItem});
            this.menuStrip_Top.Location = new System.Drawing.Point(0, 0);
            this.menuStrip_Top.Name = "menuStrip_Top";
            this.menuStrip_Top.Size = new System.Drawing.Size(1020, 24);
            this.menuStrip_Top.TabIndex = 0;
            this.menuStrip_Top.Text = "menuStrip1";
            this.menuStrip_Top.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.menuTop_ClickedItem);
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.nuovoProgettoToolStripMenuItem,
            this.salvaToolStripMenuItem,
            this.salvaConnomeToolStripMenuItem,
            this.apriProgettoToolStripMenuItem,
            this.progettiRecentiToolStripMenuItem,
            this.esportaProgettoToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
            this.fileToolStripMenuItem.Text = "file";
            this.fileToolStripMenuItem.Click += new System.EventHandler(this.fileToolStripMenuItem_Click);
            // 
            // nuovoProgettoToolStripMenuItem
            // 
            this.nuovoProgettoToolStripMenuItem.Name = "nuovoProgettoToolStripMenuItem";
            this.nuovoProgettoToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.nuovoProgettoToolStripMenuItem.Text = "nuovo progetto";
            this.nuovoProgettoToolStripMenuItem.Click += new System.EventHandler(this.nuovoProgettoToolStripMenuItem_Click);
            // 
            // salvaToolStripMenuItem
            // 
            this.salvaToolStripMenuItem.Name = "salvaToolStripMenuItem";
            this.salvaToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.salvaToolStripMenuItem.Text = "salva";
            this.salvaToolStripMenuItem.Click += new System.EventHandler(this.salvaToolStripMenuItem_Click);
            // 
            // salvaConnomeToolStripMenuItem
            // 
            this.salvaConnomeToolStripMenuItem.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("salvaConnomeToolStripMenuItem.BackgroundImage")));
            this.salvaConnomeToolStripMenuItem.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.salvaConnomeToolStripMenuItem.Name = "salvaConnomeToolStripMenuItem";
            this.salvaConnomeToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.salvaConnomeToolStripMenuItem.Text = "salva con nome";
            this.salvaConnomeToolStripMenuItem.ToolTipText = "salva con nome";
            this.salvaConnomeToolStripMenuItem.Click += new System.EventHandler(this.salvaConnomeToolStripMenuItem_Click);
            // 
            // apriProgettoToolStripMenuItem
            // 
            this.apriProgettoToolStripMenuItem.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("apriProgettoToolStripMenuItem.BackgroundImage")));
            this.apriProgettoToolStripMenuItem.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.apriProgettoToolStripMenuItem.Name = "apriProgettoToolStripMenuItem";
            this.apriProgettoToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.apriProgettoToolStripMenuItem.Text = "apri progetto";
            this.apriProgettoToolStripMenuItem.Click += new System.EventHandler(this.apriProgettoToolStripMenuItem_Click);
            // 
            // progettiRecentiToolStripMenuItem
            // 
            this.progettiRecentiToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.progetto1ToolStripMenuItem,
            this.progetto2ToolStripMenuItem,
            this.progetto3ToolStripMenuItem,
            this.progetto4ToolStripMenuItem,
            this.progetto5ToolStripMenuItem,
            this.progetto6ToolStripMenuItem,
            this.progetto7ToolStripMenuItem,
            this.progetto8ToolStripMenuItem});
            this.progettiRecentiToolStripMenuItem.Name = "progettiRecentiToolStripMenuItem";
            this.progettiRecentiToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.progettiRecentiToolStripMenuItem.Tag = "progetti_recenti";
            this.progettiRecentiToolStripMenuItem.Text = "progetti recenti";
            this.progettiRecentiToolStripMenuItem.Click += new System.EventHandler(this.progettiRecentiToolStripMenuItem_Click);
            // 
            // progetto1ToolStripMenuItem
            // 
            this.progetto1ToolStripMenuItem.Name = "progetto1ToolStripMenuItem";
            this.progetto1ToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
            this.progetto1ToolStripMenuItem.Tag = "progetto_recente";
            this.progetto1ToolStripMenuItem.Text = "progetto1";
            this.progetto1ToolStripMenuItem.Click += new System.EventHandler(this.progetto1ToolStripMenuItem_Click);
            // 
            // progetto2ToolStripMenuItem
            // 
            this.progetto2ToolStripMenuItem.Name = "progetto2ToolStripMenuItem";
            this.progetto2ToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
            this.progetto2ToolStripMenuItem.Text = "progetto2";
            this.progetto2ToolStripMenuItem.Click += new System.EventHandler(this.progetto2ToolStripMenuItem_Click);
            // 
            // progetto3ToolStripMenuItem
            // 
            this.progetto3ToolStripMenuItem.Name = "progetto3ToolStripMenuItem";
            this.progetto3ToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
            this.progetto3ToolStripMenuItem.Text = "progetto3";
            this.progetto3ToolStripMenuItem.Click += new System.EventHandler(this.progetto3ToolStripMenuItem_Click);
            // 
            // progetto4ToolStripMenuItem
            // 
            this.progetto4ToolStripMenuItem.Name = "progetto4ToolStripMenuItem";
            this.progetto4ToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
            this.progetto4ToolStripMenuItem.Text = "progetto4";
            this.progetto4ToolStripMenuItem.Click += new System.EventHandler(this.progetto4ToolStripMenuItem_Click);
            // 
            // progetto5ToolStripMenuItem
            // 
            this.progetto5ToolStripMenuItem.Name = "progetto5ToolStripMenuItem";
            this.progetto5ToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
            this.progetto5ToolStripMenuItem.Text = "progetto5";
            this.progetto5ToolStripMenuItem.Click += new System.EventHandler(this.progetto5ToolStripMenuItem_Click);
            // 
            // progetto6ToolStripMenuItem
            // 
            this.progetto6ToolStripMenuItem.Name = "progetto6ToolStripMenuItem";
            this.progetto6ToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
            this.progetto6ToolStripMenuItem.Text = "progetto6";
            this.progetto6ToolStripMenuItem.Click += new System.EventHandler(this.progetto6ToolStripMenuItem_Click);
            // 
            // progetto7ToolStripMenuItem
            // 
            this.progetto7ToolStripMenuItem.Name = "progetto7ToolStripMenuItem";
            this.progetto7ToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
            this.progetto7ToolStripMenuItem.Text = "progetto7";
            this.progetto7ToolStripMenuItem.Click += new System.EventHandler(this.progetto7ToolStripMenuItem_Click);
            // 
            // progetto8ToolStripMenuItem
            // 
            this.progetto8ToolStripMenuItem.Name = "progetto8ToolStripMenuItem";
            this.progetto8ToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
            this.progetto8ToolStripMenuItem.Text = "progetto8";
            this.progetto8ToolStripMenuItem.Click += new System.EventHandler(this.progetto8ToolStripMenuItem_Click);
            // 
            // esportaProgettoToolStripMenuItem
            // 
            this.esportaProgettoToolStripMenuItem.Image = global::briraDor.Properties.Resources.zip_blank;
            this.esportaProgettoToolStripMenuItem.Name = "esportaProgettoToolStripMenuItem";
            this.esportaProgettoToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.esportaProgettoToolStripMenuItem.Text = "esporta progetto";
            this.esportaProgettoToolStripMenuItem.Click += new System.EventHandler(this.esportaProgettoToolStripMenuItem_Click);
            // 
            // datiProgettoToolStripMenuItem
            // 
            this.datiProgettoToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.impostazioniProgettoToolStripMenuItem});
            this.datiProgettoToolStripMenuItem.Name = "datiProgettoToolStripMenuItem";
            this.datiProgettoToolStripMenuItem.Size = new System.Drawing.Size(89, 20);
            this.datiProgettoToolStripMenuItem.Text = "Dati progetto";
            this.datiProgettoToolStripMenuItem.Click += new System.EventHandler(this.datiProgettoToolStripMenuItem_Click);
            // 
            // impostazioniProgettoToolStripMenuItem
            // 
            this.impostazioniProgettoToolStripMenuItem.Name = "impostazioniProgettoToolStripMenuItem";
            this.impostazioniProgettoToolStripMenuItem.Size = new System.Drawing.Size(191, 22);
            this.impostazioniProgettoToolStripMenuItem.Text = "impostazioni progetto";
            this.impostazioniProgettoToolStripMenuItem.Click += new System.EventHandler(this.impostazioniProgettoToolStripMenuItem_Click);
            // 
            // fileCDSToolStripMenuItem
            // 
            this.fileCDSToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.direcoryDiLavoroCDSToolStripMenuItem,
            this.inputToolStripMenuItem1});
            this.fileCDSToolStripMenuItem.Name = "fileCDSToolStripMenuItem";
            this.fileCDSToolStripMenuItem.Size = new System.Drawing.Size(60, 20);
            this.fileCDSToolStripMenuItem.Text = "file CDS";
            // 
            // direcoryDiLavoroCDSToolStripMenuItem
            // 
            this.direcoryDiLavoroCDSToolStripMenuItem.Name = "direcoryDiLavoroCDSToolStripMenuItem";
            this.direcoryDiLavoroCDSToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
            this.direcoryDiLavoroCDSToolStripMenuItem.Text = "leggi progetto CDS";
            this.direcoryDiLavoroCDSToolStripMenuItem.Click += new System.EventHandler(this.direcoryDiLavoroCDSToolStripMenuItem_Click);
            // 
            // inputToolStripMenuItem1
            // 
            this.inputToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tutteToolStripMenuItem,
            this.inputToolStripMenuItem,
            this.outputToolStripMenuItem,
            this.muriATaglioMuraturaArmataToolStripMenuItem,
            this.muratureToolStripMenuItem,
            this.pushoverToolStripMenuItem,
            this.cDGToolStripMenuItem});
            this.inputToolStripMenuItem1.Name = "inputToolStripMenuItem1";
            this.inputToolStripMenuItem1.Size = new System.Drawing.Size(175, 22);
            this.inputToolStripMenuItem1.Text = "carica dati relazioni";
            this.inputToolStripMenuItem1.Click += new System.EventHandler(this.inputToolStripMenuItem1_Click);
            // 
            // tutteToolStripMenuItem
            // 
            this.tutteToolStripMenuItem.Name = "tutteToolStripMenuItem";
            this.tutteToolStripMenuItem.Size = new System.Drawing.Size(241, 22);
            this.tutteToolStripMenuItem.Text = "tutte";
            this.tutteToolStripMenuItem.Click += new System.EventHandler(this.tutteToolStripMenuItem_Click);
            // 
            // inputToolStripMenuItem
            // 
            this.inputToolStripMenuItem.Name = "inputToolStripMenuItem";
            this.inputToolStripMenuItem.Size = new System.Drawing.Size(241, 22);
            this.inputToolStripMenuItem.Text = "Input";
            this.inputToolStripMenuItem.Click += new System.EventHandler(this.inputToolStripMenuItem_Click);
            // 
            // outputToolStripMenuItem
            // 
            this.outputToolStripMenuItem.Name = "outputToolStripMenuItem";
            this.outputToolStripMenuItem.Size = new System.Drawing.Size(241, 22);
            this.outputToolStripMenuItem.Text = "Output";
            this.outputToolStripMenuItem.Click += new System.EventHandler(this.outputToolStripMenuItem_Click_1);
            // 
            // muriATaglioMuraturaArmataToolStripMenuItem
            // 
            this.muriATaglioMuraturaArmataToolStripMenuItem.Name = "muriATaglioMuraturaArmataToolStripMenuItem";
            this.muriATaglioMuraturaArmataToolStripMenuItem.Size = new System.Drawing.Size(241, 22);
            this.muriATaglioMuraturaArmataToolStripMenuItem.Text = "muri a taglio / muratura armata";
            this.muriATaglioMuraturaArmataToolStripMenuItem.Click += new System.EventHandler(this.muriATaglioMuraturaArmataToolStripMenuItem_Click);
            // 
            // muratureToolStripMenuItem
            // 
            this.muratureToolStripMenuItem.Name = "muratureToolStripMenuItem";
            this.muratureToolStripMenuItem.Size = new System.Drawing.Size(241, 22);
            this.muratureToolStripMenuItem.Text = "Murature";
            this.muratureToolStripMenuItem.Click += new System.EventHandler(this.muratureToolStripMenuItem_Click);
            // 
            // pushoverToolStripMenuItem
            // 
            this.pushoverToolStripMenuItem.Name = "pushoverToolStripMenuItem";
            this.pushoverToolStripMenuItem.Size = new System.Drawing.Size(241, 22);
            this.pushoverToolStripMenuItem.Text = "Pushover";
            this.pushoverToolStripMenuItem.Click += new System.EventHandler(this.pushoverToolStripMenuItem_Click);
            // 
            // cDGToolStripMenuItem
            // 
            this.cDGToolStripMenuItem.Name = "cDGToolStripMenuItem";
            this.cDGToolStripMenuItem.Size = new System.Drawing.Size(241, 22);
            this.cDGToolStripMenuItem.Text = "CDG";
            this.cDGToolStripMenuItem.Click += new System.EventHandler(this.cDGToolStripMenuItem_Click);
            // 
            // immaginiToolStripMenuItem
            // 
            this.immaginiToolStripMenuItem.Name = "immaginiToolStripMenuItem";
            this.immaginiToolStripMenuItem.Size = new System.Drawing.Size(70, 20);
            this.immaginiToolStripMenuItem.Text = "Immagini";
            this.immaginiToolStripMenuItem.Click += new System.EventHandler(this.immaginiToolStripMenuItem_Click);
            // 
            // relazioniToolStripMenuItem
            // 
            this.relazioniToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.generaRelazToolStripMenuItem,
            this.generaRelazioniDaProgettoCDSToolStripMenuItem,
            this.proceduraGuidataPuntoFRel102ToolStripMenuItem,
            this.dettaglioMaterialiRMToolStripMenuItem,
            this.gestioneAllegatiToolStripMenuItem});
            this.relazioniToolStripMenuItem.Name = "relazioniToolStripMenuItem";
            this.relazioniToolStripMenuItem.Size = new System.Drawing.Size(66, 20);
            this.relazioniToolStripMenuItem.Text = "Relazioni";
            this.relazioniToolStripMenuItem.Click += new System.EventHandler(this.relazioniToolStripMenuItem_Click);
            // 
            // generaRelazToolStripMenuItem
            // 
            this.generaRelazToolStripMenuItem.Name = "generaRelazToolStripMenuItem";
            this.generaRelazToolStripMenuItem.Size = new System.Drawing.Size(337, 22);
            this.generaRelazToolStripMenuItem.Text = "parametri generali relazioni";
            this.generaRelazToolStripMenuItem.Click += new System.EventHandler(this.generaRelazToolStripMenuItem_Click);
            // 
            // generaRelazioniDaProgettoCDSToolStripMenuItem
            // 
            this.generaRelazioniDaProgettoCDSToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.relazioneGeneraleRTIToolStripMenuItem,
            this.relazioneMaterialiRMToolStripMenuItem,
            this.relazioneFondazioniRGFToolStripMenuItem,
            this.relazionePto102ìR102ToolStripMenuItem,
            this.tabulatiDiCalcoloToolStripMenuItem,
            this.relazioneEsistentiR8ToolStripMenuItem,
            this.tutteLeRelazioniToolStripMenuItem});
            this.generaRelazioniDaProgettoCDSToolStripMenuItem.Name = "generaRelazioniDaProgettoCDSToolStripMenuItem";
            this.generaRelazioniDaProgettoCDSToolStripMenuItem.Size = new System.Drawing.Size(337, 22);
            this.generaRelazioniDaProgettoCDSToolStripMenuItem.Text = "genera";
            this.generaRelazioniDaProgettoCDSToolStripMenuItem.Click += new System.EventHandler(this.generaRelazioniDaProgettoCDSToolStripMenuItem_Click);
            // 
            // relazioneGeneraleRTIToolStripMenuItem
            // 
            this.relazioneGeneraleRTIToolStripMenuItem.Name = "relazioneGeneraleRTIToolStripMenuItem";
            this.relazioneGeneraleRTIToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
            this.relazioneGeneraleRTIToolStripMenuItem.Text = "Relazione Generale (RTI)";
            this.relazioneGeneraleRTIToolStripMenuItem.Click += new System.EventHandler(this.relazioneGeneraleRTIToolStripMenuItem_Click);
            // 
            // relazioneMaterialiRMToolStripMenuItem
            // 
            this.relazioneMaterialiRMToolStripMenuItem.Name = "relazioneMaterialiRMToolStripMenuItem";
            this.relazioneMaterialiRMToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
            this.relazioneMaterialiRMToolStripMenuItem.Text = "RelazioneMateriali (RM)";
            this.relazioneMaterialiRMToolStripMenuItem.Click += new System.EventHandler(this.relazioneMaterialiRMToolStripMenuItem_Click);
            // 
            // relazioneFondazioniRGFToolStripMenuItem
            // 
            this.relazioneFondazioniRGFToolStripMenuItem.Name = "relazioneFondazioniRGFToolStripMenuItem";
            this.relazioneFondazioniRGFToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
            this.relazioneFondazioniRGFToolStripMenuItem.Text = "Relazione Fondazioni (RGF)";
            this.relazioneFondazioniRGFToolStripMenuItem.Click += new System.EventHandler(this.relazioneFondazioniRGFToolStripMenuItem_Click);
            // 
            // relazionePto102ìR102ToolStripMenuItem
            // 
            this.relazionePto102ìR102ToolStripMenuItem.Name = "relazionePto102ìR102ToolStripMenuItem";
            this.relazionePto102ìR102ToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
            this.relazionePto102ìR102ToolStripMenuItem.Text = "Relazione p.to 10.2 (R102)";
            this.relazionePto102ìR102ToolStripMenuItem.Click += new System.EventHandler(this.relazionePto102ìR102ToolStripMenuItem_Click);
            // 
            // tabulatiDiCalcoloToolStripMenuItem
            // 
            this.tabulatiDiCalcoloToolStripMenuItem.Name = "tabulatiDiCalcoloToolStripMenuItem";
            this.tabulatiDiCalcoloToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
            this.tabulatiDiCalcoloToolStripMenuItem.Text = "Tabulati di Calcolo (TC)";
            this.tabulatiDiCalcoloToolStripMenuItem.Click += new System.EventHandler(this.tabulatiDiCalcoloToolStripMenuItem_Click);
            // 
            // relazioneEsistentiR8ToolStripMenuItem
            // 
            this.relazioneEsistentiR8ToolStripMenuItem.Enabled = false;
            this.relazioneEsistentiR8ToolStripMenuItem.Name = "relazioneEsistentiR8ToolStripMenuItem";
            this.relazioneEsistentiR8ToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
            this.relazioneEsistentiR8ToolStripMenuItem.Text = "Relazione Esistenti (R8)";
            this.relazioneEsistentiR8ToolStripMenuItem.Click += new System.EventHandler(this.relazioneEsistentiR8ToolStripMenuItem_Click);
            // 
            // tutteLeRelazioniToolStripMenuItem
            // 
            this.tutteLeRelazioniToolStripMenuItem.Name = "tutteLeRelazioniToolStripMenuItem";
            this.tutteLeRelazioniToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
            this.tutteLeRelazioniToolStripMenuItem.Text = "genera TUTTE  le relazioni";
            this.tutteLeRelazioniToolStripMenuItem.Visible = false;
            this.tutteLeRelazioniToolStripMenuItem.Click += new System.EventHandler(this.tutteLeRelazioniToolStripMenuItem_Click);
            // 
            // proceduraGuidataPuntoFRel102ToolStripMenuItem
            // 
            this.proceduraGuidataPuntoFRel102ToolStripMenuItem.Name = "proceduraGuidataPuntoFRel102ToolStripMenuItem";
            this.proceduraGuidataPuntoFRel102ToolStripMenuItem.Size = new System.Drawing.Size(337, 22);
            this.proceduraGuidataPuntoFRel102ToolStripMenuItem.Text = "procedura guidata verifica manuale pto.F Rel. 10.2";
            this.proceduraGuidataPuntoFRel102ToolStripMenuItem.Click += new System.EventHandler(this.proceduraGuidataPuntoFRel102ToolStripMenuItem_Click);
            // 
            // dettaglioMaterialiRMToolStripMenuItem
            // 
            this.dettaglioMaterialiRMToolStripMenuItem.Name = "dettaglioMaterialiRMToolStripMenuItem";
            this.dettaglioMaterialiRMToolStripMenuItem.Size = new System.Drawing.Size(337, 22);
            this.dettaglioMaterialiRMToolStripMenuItem.Text = "Dettaglio materiali (RM)";
            this.dettaglioMaterialiRMToolStripMenuItem.Click += new System.EventHandler(this.dettaglioMaterialiRMToolStripMenuItem_Click);
            // 
            // gestioneAllegatiToolStripMenuItem
            // 
            this.gestioneAllegatiToolStripMenuItem.Name = "gestioneAllegatiToolStripMenuItem";
            this.gestioneAllegatiToolStripMenuItem.Size = new System.Drawing.Size(337, 22);
            this.gestioneAllegatiToolStripMenuItem.Text = "Gestione Allegati";
            this.gestioneAllegatiToolStripMenuItem.Click += new System.EventHandler(this.gestioneAllegatiToolStripMenuItem_Click);
            // 
            // controlliToolStripMenuItem
            // 
            this.controlliToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.progettoCDSToolStripMenuItem,
            this.relazioneRTIToolStripMenuItem});
            this.controlliToolStripMenuItem.Enabled = false;
            this.controlliToolStripMenuItem.Name = "controlliToolStripMenuItem";
            this.controlliToolStripMenuItem.Size = new System.Drawing.Size(65, 20);
            this.controlliToolStripMenuItem.Text = "Controlli";
            this.controlliToolStripMenuItem.ToolTipText = "Non ancora attivo";
            this.controlliToolStripMenuItem.Click += new System.EventHandler(this.controlliToolStripMenuItem_Click);
            // 
            // progettoCDSToolStripMenuItem
            // 
            this.progettoCDSToolStripMenuItem.Name = "progettoCDSToolStripMenuItem";
            this.progettoCDSToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.progettoCDSToolStripMenuItem.Text = "progetto CDS";
            this.progettoCDSToolStripMenuItem.Click += new System.EventHandler(this.progettoCDSToolStripMenuItem_Click);
            // 
            // relazioneRTIToolStripMenuItem
            // 
            this.relazioneRTIToolStripMenuItem.Name = "relazioneRTIToolStripMenuItem";
            this.relazioneRTIToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.relazioneRTIToolStripMenuItem.Text = "relazione RTI";
            this.relazioneRTIToolStripMenuItem.Click += new System.EventHandler(this.relazioneRTIToolStripMenuItem_Click);
            // 
            // stampeToolStripMenuItem
            // 
            this.stampeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.rTIToolStripMenuItem,
            this.rMToolStripMenuItem,
            this.rCDStabulatiCalcoloToolStripMenuItem,
            this.rGFfondazToolStripMenuItem,
            this.r102ToolStripMenuItem,
            this.soloSSintesiDeiRisultatiToolStripMenuItem,
            this.rPto8esistentiToolStripMenuItem,
            this.delibera10Del14022012ToolStripMenuItem,
            this.schedaTecnicaAllegatoBprecedenteToolStripMenuItem,
            this.settToolStripMenuItem});
            this.stampeToolStripMenuItem.Name = "stampeToolStripMenuItem";
            this.stampeToolStripMenuItem.Size = new System.Drawing.Size(59, 20);
            this.stampeToolStripMenuItem.Text = "Stampe";
            this.stampeToolStripMenuItem.Click += new System.EventHandler(this.stampeToolStripMenuItem_Click);
            // 
            // rTIToolStripMenuItem
            // 
            this.rTIToolStripMenuItem.Name = "rTIToolStripMenuItem";
            this.rTIToolStripMenuItem.Size = new System.Drawing.Size(319, 22);
            this.rTIToolStripMenuItem.Text = "RTI";
            this.rTIToolStripMenuItem.Click += new System.EventHandler(this.rTIToolStripMenuItem_Click);
            // 
            // rMToolStripMenuItem
            // 
            this.rMToolStripMenuItem.Name = "rMToolStripMenuItem";
            this.rMToolStripMenuItem.Size = new System.Drawing.Size(319, 22);
            this.rMToolStripMenuItem.Text = "RM (materiali)";
            this.rMToolStripMenuItem.Click += new System.EventHandler(this.rMToolStripMenuItem_Click);
            // 
            // rCDStabulatiCalcoloToolStripMenuItem
            // 
            this.rCDStabulatiCalcoloToolStripMenuItem.Name = "rCDStabulatiCalcoloToolStripMenuItem";
            this.rCDStabulatiCalcoloToolStripMenuItem.Size = new System.Drawing.Size(319, 22);
            this.rCDStabulatiCalcoloToolStripMenuItem.Text = "R CDS (tabulati calcolo)";
            this.rCDStabulatiCalcoloToolStripMenuItem.Click += new System.EventHandler(this.rCDStabulatiCalcoloToolStripMenuItem_Click);
            // 
            // rGFfondazToolStripMenuItem
            // 
            this.rGFfondazToolStripMenuItem.Name = "rGFfondazToolStripMenuItem";
            this.rGFfondazToolStripMenuItem.Size = new System.Drawing.Size(319, 22);
            this.rGFfondazToolStripMenuItem.Text = "RGF (fondaz)";
            this.rGFfondazToolStripMenuItem.Click += new System.EventHandler(this.rGFfondazToolStripMenuItem_Click);
            // 
            // r102ToolStripMenuItem
            // 
            this.r102ToolStripMenuItem.Name = "r102ToolStripMenuItem";
            this.r102ToolStripMenuItem.Size = new System.Drawing.Size(319, 22);
            this.r102ToolStripMenuItem.Text = "R 10.2";
            this.r102ToolStripMenuItem.Click += new System.EventHandler(this.r102ToolStripMenuItem_Click);
            // 
            // soloSSintesiDeiRisultatiToolStripMenuItem
            // 
            this.soloSSintesiDeiRisultatiToolStripMenuItem.Name = "soloSSintesiDeiRisultatiToolStripMenuItem";
            this.soloSSintesiDeiRisultatiToolStripMenuItem.Size = new System.Drawing.Size(319, 22);
            this.soloSSintesiDeiRisultatiToolStripMenuItem.Text = "Solo Sintesi dei Risultati";
            this.soloSSintesiDeiRisultatiToolStripMenuItem.Click += new System.EventHandler(this.soloSSintesiDeiRisultatiToolStripMenuItem_Click);
            // 
            // rPto8esistentiToolStripMenuItem
            // 
            this.rPto8esistentiToolStripMenuItem.Enabled = false;
            this.rPto8esistentiToolStripMenuItem.Name = "rPto8esistentiToolStripMenuItem";
            this.rPto8esistentiToolStripMenuItem.Size = new System.Drawing.Size(319, 22);
            this.rPto8esistentiToolStripMenuItem.Text = "R pto.8 (esistenti)";
            // 
            // delibera10Del14022012ToolStripMenuItem
            // 
            this.delibera10Del14022012ToolStripMenuItem.Enabled = false;
            this.delibera10Del14022012ToolStripMenuItem.Name = "delibera10Del14022012ToolStripMenuItem";
            this.delibera10Del14022012ToolStripMenuItem.Size = new System.Drawing.Size(319, 22);
            this.delibera10Del14022012ToolStripMenuItem.Text = "Scheda Tecnica - Allegato B - I (nuovo)";
            this.delibera10Del14022012ToolStripMenuItem.Click += new System.EventHandler(this.delibera10Del14022012ToolStripMenuItem_Click);
            // 
            // schedaTecnicaAllegatoBprecedenteToolStripMenuItem
            // 
            this.schedaTecnicaAllegatoBprecedenteToolStripMenuItem.Name = "schedaTecnicaAllegatoBprecedenteToolStripMenuItem";
            this.schedaTecnicaAllegatoBprecedenteToolStripMenuItem.Size = new System.Drawing.Size(319, 22);
            this.schedaTecnicaAllegatoBprecedenteToolStripMenuItem.Text = "Scheda Tecnica - Allegato B  (vers. precedente)";
            this.schedaTecnicaAllegatoBprecedenteToolStripMenuItem.Click += new System.EventHandler(this.schedaTecnicaAllegatoBprecedenteToolStripMenuItem_Click);
            // 
            // settToolStripMenuItem
            // 
            this.settToolStripMenuItem.Name = "settToolStripMenuItem";
            this.settToolStripMenuItem.Size = new System.Drawing.Size(319, 22);
            this.settToolStripMenuItem.Text = "parametri di stampa";
            this.settToolStripMenuItem.Click += new System.EventHandler(this.settToolStripMenuItem_Click);
            // 
            // helpMenuTop
            // 
            this.helpMenuTop.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.registratiToolStripMenuItem,
            this.loginToolStripMenuItem,
            this.acquistaLicenzaDusoToolStripMenuItem,
            this.richiediLicenzaOFFLINEToolStripMenuItem,
            this.toolStripSeparator2,
            this.softwareSiteToolStripMenuItem,
            this.controllaAggiornamentiToolStripMenuItem,
            this.toolStripSeparator3,
            this.inToolStripMenuItem,
            this.toolStripSeparator4,
            this.inviaUnCommentoToolStripMenuItem,
            this.suggerimentiERichiesteToolStripMenuItem,
            this.sToolStripMenuItem,
            this.toolStripSeparator5,
            this.toolStripMenuItem2,
            this.toolStripSeparator6,
            this.supportoInRemotoToolStripMenuItem,
            this.richiediUnaPresentazionePersonalizzataToolStripMenuItem,
            this.toolStripSeparator7,
            this.manualePDFToolStripMenuItem,
            this.effettuaUnTestDelleStampeToolStripMenuItem,
            this.downloadLibrerieOfficeWordToolStripMenuItem});
            this.helpMenuTop.Name = "helpMenuTop";
            this.helpMenuTop.Size = new System.Drawing.Size(24, 20);
            this.helpMenuTop.Text = "?";
            // 
            // registratiToolStripMenuItem
            // 
            this.registratiToolStripMenuItem.Name = "registratiToolStripMenuItem";
            this.registratiToolStripMenuItem.Size = new System.Drawing.Size(292, 22);
            this.registratiToolStripMenuItem.Text = "registrati";
            this.registratiToolStripMenuItem.Click += new System.EventHandler(this.registratiToolStripMenuItem_Click);
            // 
            // loginToolStripMenuItem
            // 
            this.loginToolStripMenuItem.Name = "loginToolStripMenuItem";
            this.loginToolStripMenuItem.Size = new System.Drawing.Size(292, 22);
            this.loginToolStripMenuItem.Text = "login";
            this.loginToolStripMenuItem.Click += new System.EventHandler(this.loginToolStripMenuItem_Click);
            // 
            // acquistaLicenzaDusoToolStripMenuItem
            // 
            this.acquistaLicenzaDusoToolStripMenuItem.Name = "acquistaLicenzaDusoToolStripMenuItem";
            this.acquistaLicenzaDusoToolStripMenuItem.Size = new System.Drawing.Size(292, 22);
            this.acquistaLicenzaDusoToolStripMenuItem.Text = "acquista licenza d\'uso";
            this.acquistaLicenzaDusoToolStripMenuItem.Click += new System.EventHandler(this.acquistaLicenzaDusoToolStripMenuItem_Click);
            // 
            // richiediLicenzaOFFLINEToolStripMenuItem
            // 
            this.richiediLicenzaOFFLINEToolStripMenuItem.Name = "richiediLicenzaOFFLINEToolStripMenuItem";
            this.richiediLicenzaOFFLINEToolStripMenuItem.Size = new System.Drawing.Size(292, 22);
            this.richiediLicenzaOFFLINEToolStripMenuItem.Text = "richiedi offerta licenza OFF-LINE";
            this.richiediLicenzaOFFLINEToolStripMenuItem.Click += new System.EventHandler(this.richiediLicenzaOFFLINEToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(289, 6);
            // 
            // softwareSiteToolStripMenuItem
            // 
            this.softwareSiteToolStripMenuItem.Name = "softwareSiteToolStripMenuItem";
            this.softwareSiteToolStripMenuItem.Size = new System.Drawing.Size(292, 22);
            this.softwareSiteToolStripMenuItem.Text = "software site";
            this.softwareSiteToolStripMenuItem.Click += new System.EventHandler(this.softwareSiteToolStripMenuItem_Click);
            // 
            // controllaAggiornamentiToolStripMenuItem
            // 
            this.controllaAggiornamentiToolStripMenuItem.Name = "controllaAggiornamentiToolStripMenuItem";
            this.controllaAggiornamentiToolStripMenuItem.Size = new System.Drawing.Size(292, 22);
            this.controllaAggiornamentiToolStripMenuItem.Text = "controlla aggiornamenti";
            this.controllaAggiornamentiToolStripMenuItem.Click += new System.EventHandler(this.controllaAggiornamentiToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(289, 6);
            // 
            // inToolStripMenuItem
            // 
            this.inToolStripMenuItem.Name = "inToolStripMenuItem";
            this.inToolStripMenuItem.Size = new System.Drawing.Size(292, 22);
            this.inToolStripMenuItem.Text = "info software";
            this.inToolStripMenuItem.Click += new System.EventHandler(this.inToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(289, 6);
            // 
            // inviaUnCommentoToolStripMenuItem
            // 
            this.inviaUnCommentoToolStripMenuItem.Name = "inviaUnCommentoToolStripMenuItem";
            this.inviaUnCommentoToolStripMenuItem.Size = new System.Drawing.Size(292, 22);
            this.inviaUnCommentoToolStripMenuItem.Text = "invia un commento";
            this.inviaUnCommentoToolStripMenuItem.Click += new System.EventHandler(this.inviaUnCommentoToolStripMenuItem_Click);
            // 
            // suggerimentiERichiesteToolStripMenuItem
            // 
            this.suggerimentiERichiesteToolStripMenuItem.Name = "suggerimentiERichiesteToolStripMenuItem";
            this.suggerimentiERichiesteToolStripMenuItem.Size = new System.Drawing.Size(292, 22);
            this.suggerimentiERichiesteToolStripMenuItem.Text = "suggerimenti e richieste";
            this.suggerimentiERichiesteToolStripMenuItem.Click += new System.EventHandler(this.suggerimentiERichiesteToolStripMenuItem_Click);
            // 
            // sToolStripMenuItem
            // 
            this.sToolStripMenuItem.Name = "sToolStripMenuItem";
            this.sToolStripMenuItem.Size = new System.Drawing.Size(292, 22);
            this.sToolStripMenuItem.Text = "segnala un errore";
            this.sToolStripMenuItem.Click += new System.EventHandler(this.sToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(289, 6);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.richiediLicenzaOFFLINEToolStripMenuItem1,
            this.attivaLicenzaOFFLINEToolStripMenuItem});
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(292, 22);
            this.toolStripMenuItem2.Text = "Licenza OFF-LINE";
            // 
            // richiediLicenzaOFFLINEToolStripMenuItem1
            // 
            this.richiediLicenzaOFFLINEToolStripMenuItem1.Name = "richiediLicenzaOFFLINEToolStripMenuItem1";
            this.richiediLicenzaOFFLINEToolStripMenuItem1.Size = new System.Drawing.Size(205, 22);
            this.richiediLicenzaOFFLINEToolStripMenuItem1.Text = "richiedi licenza OFF-LINE";
            this.richiediLicenzaOFFLINEToolStripMenuItem1.Click += new System.EventHandler(this.richiediLicenzaOFFLINEToolStripMenuItem1_Click);
            // 
            // attivaLicenzaOFFLINEToolStripMenuItem
            // 
            this.attivaLicenzaOFFLINEToolStripMenuItem.Name = "attivaLicenzaOFFLINEToolStripMenuItem";
            this.attivaLicenzaOFFLINEToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.attivaLicenzaOFFLINEToolStripMenuItem.Text = "attiva licenza OFF-LINE";
            this.attivaLicenzaOFFLINEToolStripMenuItem.Click += new System.EventHandler(this.attivaLicenzaOFFLINEToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(289, 6);
            // 
            // supportoInRemotoToolStripMenuItem
            // 
            this.supportoInRemotoToolStripMenuItem.Name = "supportoInRemotoToolStripMenuItem";
            this.supportoInRemotoToolStripMenuItem.Size = new System.Drawing.Size(292, 22);
            this.supportoInRemotoToolStripMenuItem.Text = "Richiedi assistenza on-line";
            this.supportoInRemotoToolStripMenuItem.Click += new System.EventHandler(this.supportoInRemotoToolStripMenuItem_Click);
            // 
            // richiediUnaPresentazionePersonalizzataToolStripMenuItem
            // 
            this.richiediUnaPresentazionePersonalizzataToolStripMenuItem.Name = "richiediUnaPresentazionePersonalizzataToolStripMenuItem";
            this.richiediUnaPresentazionePersonalizzataToolStripMenuItem.Size = new System.Drawing.Size(292, 22);
            this.richiediUnaPresentazionePersonalizzataToolStripMenuItem.Text = "Richiedi una presentazione personalizzata";
            this.richiediUnaPresentazionePersonalizzataToolStripMenuItem.Click += new System.EventHandler(this.richiediUnaPresentazionePersonalizzataToolStripMenuItem_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(289, 6);
            // 
            // manualePDFToolStripMenuItem
            // 
            this.manualePDFToolStripMenuItem.Name = "manualePDFToolStripMenuItem";
            this.manualePDFToolStripMenuItem.Size = new System.Drawing.Size(292, 22);
            this.manualePDFToolStripMenuItem.Text = "Manuale PDF";
            this.manualePDFToolStripMenuItem.Click += new System.EventHandler(this.manualePDFToolStripMenuItem_Click);
            // 
            // effettuaUnTestDelleStampeToolStripMenuItem
            // 
            this.effettuaUnTestDelleStampeToolStripMenuItem.Name = "effettuaUnTestDelleStampeToolStripMenuItem";
            this.effettuaUnTestDelleStampeToolStripMenuItem.Size = new System.Drawing.Size(292, 22);
            this.effettuaUnTestDelleStampeToolStripMenuItem.Text = "Effettua un test delle stampe";
            this.effettuaUnTestDelleStampeToolStripMenuItem.Click += new System.EventHandler(this.effettuaUnTestDelleStampeToolStripMenuItem_Click);
            // 
            // testToolStripMenuItem
            // 
            this.testToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.convertiRTFInTxtToolStripMenuItem,
            this.creaRTIDaXmlToolStripMenuItem,
            this.creaWordDocToolStripMenuItem,
            this.creRTIDocToolStripMenuItem,
            this.apriFrmImgToolStripMenuItem,
            this.numeroCPUToolStripMenuItem,
            this.encryptTestoToolStripMenuItem,
            this.dataToolStripMenuItem,
            this.eliminaControlloParagrafoToolStripMenuItem,
            this.deDToolStripMenuItem,
            this.importaDaTreeviewToolStripMenuItem,
            this.settingFormToolStripMenuItem,
            this.creaLicToolStripMenuItem,
            this.teToolStripMenuItem,
            this.pdfToolStripMenuItem,
            this.helpToolStripMenuItem,
            this.frm102ToolStripMenuItem,
            this.testWordToolStripMenuItem,
            this.elencoAllegatiToolStripMenuItem,
            this.stampaODTToolStripMenuItem,
            this.toolStripMenuItem1,
            this.zipFilesToolStripMenuItem,
            this.leggiPdfToolStripMenuItem});
            this.testToolStripMenuItem.Name = "testToolStripMenuItem";
            this.testToolStripMenuItem.Size = new System.Drawing.Size(38, 20);
            this.testToolStripMenuItem.Text = "test";
            this.testToolStripMenuItem.Visible = false;
            // 
            // convertiRTFInTxtToolStripMenuItem
            // 
            this.convertiRTFInTxtToolStripMenuItem.Name = "convertiRTFInTxtToolStripMenuItem";
            this.convertiRTFInTxtToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
            this.convertiRTFInTxtToolStripMenuItem.Text = "converti RTF in txt";
            this.convertiRTFInTxtToolStripMenuItem.Click += new System.EventHandler(this.convertiRTFInTxtToolStripMenuItem_Click);
            // 
            // creaRTIDaXmlToolStripMenuItem
            // 
            this.creaRTIDaXmlToolStripMenuItem.Name = "creaRTIDaXmlToolStripMenuItem";
            this.creaRTIDaXmlToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
            this.creaRTIDaXmlToolStripMenuItem.Text = "crea RTI da xml";
            this.creaRTIDaXmlToolStripMenuItem.Click += new System.EventHandler(this.creaRTIDaXmlToolStripMenuItem_Click);
            // 
            // creaWordDocToolStripMenuItem
            // 
            this.creaWordDocToolStripMenuItem.Name = "creaWordDocToolStripMenuItem";
            this.creaWordDocToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
            this.creaWordDocToolStripMenuItem.Text = "crea Word doc";
            this.creaWordDocToolStripMenuItem.Click += new System.EventHandler(this.creaWordDocToolStripMenuItem_Click);
            // 
            // creRTIDocToolStripMenuItem
            // 
            this.creRTIDocToolStripMenuItem.Name = "creRTIDocToolStripMenuItem";
            this.creRTIDocToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
            this.creRTIDocToolStripMenuItem.Text = "cre RTI doc";
            this.creRTIDocToolStripMenuItem.Click += new System.EventHandler(this.creRTIDocToolStripMenuItem_Click);
            // 
            // apriFrmImgToolStripMenuItem
            // 
            this.apriFrmImgToolStripMenuItem.Name = "apriFrmImgToolStripMenuItem";
            this.apriFrmImgToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
            this.apriFrmImgToolStripMenuItem.Text = "apri frmImg";
            this.apriFrmImgToolStripMenuItem.Click += new System.EventHandler(this.apriFrmImgToolStripMenuItem_Click);
            // 
            // numeroCPUToolStripMenuItem
            // 
            this.numeroCPUToolStripMenuItem.Name = "numeroCPUToolStripMenuItem";
            this.numeroCPUToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
            this.numeroCPUToolStripMenuItem.Text = "numero CPU";
            this.numeroCPUToolStripMenuItem.Click += new System.EventHandler(this.numeroCPUToolStripMenuItem_Click);
            // 
            // encryptTestoToolStripMenuItem
            // 
            this.encryptTestoToolStripMenuItem.Name = "encryptTestoToolStripMenuItem";
            this.encryptTestoToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
            this.encryptTestoToolStripMenuItem.Text = "encrypt testo";
            this.encryptTestoToolStripMenuItem.Click += new System.EventHandler(this.encryptTestoToolStripMenuItem_Click);
            // 
            // dataToolStripMenuItem
            // 
            this.dataToolStripMenuItem.Name = "dataToolStripMenuItem";
            this.dataToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
            this.dataToolStripMenuItem.Text = "data";
            this.dataToolStripMenuItem.Click += new System.EventHandler(this.dataToolStripMenuItem_Click);
            // 
            // eliminaControlloParagrafoToolStripMenuItem
            // 
            this.eliminaControlloParagrafoToolStripMenuItem.Name = "eliminaControlloParagrafoToolStripMenuItem";
            this.eliminaControlloParagrafoToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
            this.eliminaControlloParagrafoToolStripMenuItem.Text = "elimina controllo paragrafo";
            this.eliminaControlloParagrafoToolStripMenuItem.Click += new System.EventHandler(this.eliminaControlloParagrafoToolStripMenuItem_Click);
            // 
            // deDToolStripMenuItem
            // 
            this.deDToolStripMenuItem.Name = "deDToolStripMenuItem";
            this.deDToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
            this.deDToolStripMenuItem.Text = "DeD";
            this.deDToolStripMenuItem.Click += new System.EventHandler(this.deDToolStripMenuItem_Click);
            // 
            // importaDaTreeviewToolStripMenuItem
            // 
            this.importaDaTreeviewToolStripMenuItem.Name = "importaDaTreeviewToolStripMenuItem";
            this.importaDaTreeviewToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
            this.importaDaTreeviewToolStripMenuItem.Text = "importa da treeview";
            this.importaDaTreeviewToolStripMenuItem.Click += new System.EventHandler(this.importaDaTreeviewToolStripMenuItem_Click);
            // 
            // settingFormToolStripMenuItem
            // 
            this.settingFormToolStripMenuItem.Name = "settingFormToolStripMenuItem";
            this.settingFormToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
            this.settingFormToolStripMenuItem.Text = "setting form";
            this.settingFormToolStripMenuItem.Click += new System.EventHandler(this.settingFormToolStripMenuItem_Click);
            // 
            // creaLicToolStripMenuItem
            // 
            this.creaLicToolStripMenuItem.Name = "creaLicToolStripMenuItem";
            this.creaLicToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
            this.creaLicToolStripMenuItem.Text = "creaLic";
            this.creaLicToolStripMenuItem.Click += new System.EventHandler(this.creaLicToolStripMenuItem_Click);
            // 
            // teToolStripMenuItem
            // 
            this.teToolStripMenuItem.Name = "teToolStripMenuItem";
            this.teToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
            this.teToolStripMenuItem.Text = "test encrypt";
            this.teToolStripMenuItem.Click += new System.EventHandler(this.teToolStripMenuItem_Click);
            // 
            // pdfToolStripMenuItem
            // 
            this.pdfToolStripMenuItem.Name = "pdfToolStripMenuItem";
            this.pdfToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
            this.pdfToolStripMenuItem.Text = "pdf";
            this.pdfToolStripMenuItem.Click += new System.EventHandler(this.pdfToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
            this.helpToolStripMenuItem.Text = "help";
            this.helpToolStripMenuItem.Click += new System.EventHandler(this.helpToolStripMenuItem_Click);
            // 
            // frm102ToolStripMenuItem
            // 
            this.frm102ToolStripMenuItem.Name = "frm102ToolStripMenuItem";
            this.frm102ToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
            this.frm102ToolStripMenuItem.Text = "frm10.2";
            this.frm102ToolStripMenuItem.Click += new System.EventHandler(this.frm102ToolStripMenuItem_Click);
            // 
            // testWordToolStripMenuItem
            // 
            this.testWordToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.creaNewDocToolStripMenuItem,
            this.leggiIntestazioneEPièPaginaToolStripMenuItem,
            this.cercaTabellaToolStripMenuItem});
            this.testWordToolStripMenuItem.Name = "testWordToolStripMenuItem";
            this.testWordToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
            this.testWordToolStripMenuItem.Text = "test word";
            this.testWordToolStripMenuItem.Click += new System.EventHandler(this.testWordToolStripMenuItem_Click);
            // 
            // creaNewDocToolStripMenuItem
            // 
            this.creaNewDocToolStripMenuItem.Name = "creaNewDocToolStripMenuItem";
            this.creaNewDocToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.creaNewDocToolStripMenuItem.Text = "crea new doc";
            this.creaNewDocToolStripMenuItem.Click += new System.EventHandler(this.creaNewDocToolStripMenuItem_Click);
            // 
            // leggiIntestazioneEPièPaginaToolStripMenuItem
            // 
            this.leggiIntestazioneEPièPaginaToolStripMenuItem.Name = "leggiIntestazioneEPièPaginaToolStripMenuItem";
            this.leggiIntestazioneEPièPaginaToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.leggiIntestazioneEPièPaginaToolStripMenuItem.Text = "leggi intestazione e piè pagina";
            this.leggiIntestazioneEPièPaginaToolStripMenuItem.Click += new System.EventHandler(this.leggiIntestazioneEPièPaginaToolStripMenuItem_Click);
            // 
            // cercaTabellaToolStripMenuItem
            // 
            this.cercaTabellaToolStripMenuItem.Name = "cercaTabellaToolStripMenuItem";
            this.cercaTabellaToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.cercaTabellaToolStripMenuItem.Text = "cerca tabella";
            this.cercaTabellaToolStripMenuItem.Click += new System.EventHandler(this.cercaTabellaToolStripMenuItem_Click);
            // 
            // elencoAllegatiToolStripMenuItem
            // 
            this.elencoAllegatiToolStripMenuItem.Name = "elencoAllegatiToolStripMenuItem";
            this.elencoAllegatiToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
            this.elencoAllegatiToolStripMenuItem.Text = "elenco allegati";
            this.elencoAllegatiToolStripMenuItem.Click += new System.EventHandler(this.elencoAllegatiToolStripMenuItem_Click);
            // 
            // stampaODTToolStripMenuItem
            // 
            this.stampaODTToolStripMenuItem.Name = "stampaODTToolStripMenuItem";
            this.stampaODTToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
            this.stampaODTToolStripMenuItem.Text = "stampa ODT";
            this.stampaODTToolStripMenuItem.Click += new System.EventHandler(this.stampaODTToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(218, 22);
            this.toolStripMenuItem1.Text = "filmati";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // zipFilesToolStripMenuItem
            // 
            this.zipFilesToolStripMenuItem.Name = "zipFilesToolStripMenuItem";
            this.zipFilesToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
            this.zipFilesToolStripMenuItem.Text = "zip files";
            this.zipFilesToolStripMenuItem.Click += new System.EventHandler(this.zipFilesToolStripMenuItem_Click);
            // 
            // leggiPdfToolStripMenuItem
            // 
            this.leggiPdfToolStripMenuItem.Name = "leggiPdfToolStripMenuItem";
            this.leggiPdfToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
            this.leggiPdfToolStripMenuItem.Text = "leggi pdf";
            this.leggiPdfToolStripMenuItem.Click += new System.EventHandler(this.leggiPdfToolStripMenuItem_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.nuovoToolStripButton,
            this.apriToolStripButton,
            this.salvaToolStripButton,
            this.toolStripButton3,
            this.stampaToolStripButton,
            this.toolStripSeparator,
            this.tagliaToolStripButton,
            this.copiaToolStripButton,
            this.incollaToolStripButton,
            this.toolStripSeparator1,
            this.ToolStripButton,
            this.tsC_stampa_formato});
            this.toolStrip1.Location = new System.Drawing.Point(0, 24);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1020, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // nuovoToolStripButton
            // 
            this.nuovoToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.nuovoToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("nuovoToolStripButton.Image")));
            this.nuovoToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.nuovoToolStripButton.Name = "nuovoToolStripButton";
            this.nuovoToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.nuovoToolStripButton.Text = "&Nuovo Progetto";
            this.nuovoToolStripButton.Click += new System.EventHandler(this.nuovoToolStripButton_Click);
            // 
            // apriToolStripButton
            // 
            this.apriToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.apriToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("apriToolStripButton.Image")));
            this.apriToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.apriToolStripButton.Name = "apriToolStripButton";
            this.apriToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.apriToolStripButton.Text = "&Apri";
            this.apriToolStripButton.Click += new System.EventHandler(this.apriToolStripButton_Click);
            // 
            // salvaToolStripButton
            // 
            this.salvaToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.salvaToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("salvaToolStripButton.Image")));
            this.salvaToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.salvaToolStripButton.Name = "salvaToolStripButton";
            this.salvaToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.salvaToolStripButton.Text = "&Salva";
            this.salvaToolStripButton.Click += new System.EventHandler(this.salvaToolStripButton_Click);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton3.Image = global::briraDor.Properties.Resources.zip_blank;
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton3.Text = "esporta progetto";
            this.toolStripButton3.Click += new System.EventHandler(this.toolStripButton3_Click);
            // 
            // stampaToolStripButton
            // 
            this.stampaToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.stampaToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("stampaToolStripButton.Image")));
            this.stampaToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.stampaToolStripButton.Name = "stampaToolStripButton";
            this.stampaToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.stampaToolStripButton.Text = "&Stampa";
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            this.toolStripSeparator.Size = new System.Drawing.Size(6, 25);
            // 
            // tagliaToolStripButton
            // 
            this.tagliaToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tagliaToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("tagliaToolStripButton.Image")));
            this.tagliaToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tagliaToolStripButton.Name = "tagliaToolStripButton";
            this.tagliaToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.tagliaToolStripButton.Text = "&Taglia";
            // 
            // copiaToolStripButton
            // 
            this.copiaToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.copiaToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("copiaToolStripButton.Image")));
            this.copiaToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.copiaToolStripButton.Name = "copiaToolStripButton";
            this.copiaToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.copiaToolStripButton.Text = "&Copia";
            // 
            // incollaToolStripButton
            // 
            this.incollaToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.incollaToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("incollaToolStripButton.Image")));
            this.incollaToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.incollaToolStripButton.Name = "incollaToolStripButton";
            this.incollaToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.incollaToolStripButton.Text = "&Incolla";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // ToolStripButton
            // 
            this.ToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripButton.Image")));
            this.ToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolStripButton.Name = "ToolStripButton";
            this.ToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.ToolStripButton.Text = "&?";
            // 
            // tsC_stampa_formato
            // 
            this.tsC_stampa_formato.Items.AddRange(new object[] {
            "DOC (Office Word)",
            "ODT (OpenOffice Writer)"});
            this.tsC_stampa_formato.Name = "tsC_stampa_formato";
            this.tsC_stampa_formato.Size = new System.Drawing.Size(160, 25);
            this.tsC_stampa_formato.Text = "formato stampe";
            this.tsC_stampa_formato.Visible = false;
            // 
            // splitContainer1_main
            // 
            this.splitContainer1_main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1_main.Location = new System.Drawing.Point(0, 49);
            this.splitContainer1_main.Name = "splitContainer1_main";
            // 
            // splitContainer1_main.Panel1
            // 
            this.splitContainer1_main.Panel1.AutoScroll = true;
            this.splitContainer1_main.Panel1.Controls.Add(this.labelHelp);
            this.splitContainer1_main.Panel1.Controls.Add(this.splitContainer2_VD);
            this.splitContainer1_main.Panel1.Controls.Add(this.splitContainer4_rel);
            // 
            // splitContainer1_main.Panel2
            // 
            this.splitContainer1_main.Panel2.Controls.Add(this.splitContainer3_TV);
            this.splitContainer1_main.Size = new System.Drawing.Size(1020, 693);
            this.splitContainer1_main.SplitterDistance = 792;
            this.splitContainer1_main.TabIndex = 2;
            // 
            // labelHelp
            // 
            this.labelHelp.AutoSize = true;
            this.labelHelp.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.labelHelp.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelHelp.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.labelHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHelp.Location = new System.Drawing.Point(735, 79);
            this.labelHelp.Name = "labelHelp";
            this.labelHelp.Size = new System.Drawing.Size(53, 22);
            this.labelHelp.TabIndex = 4;
            this.labelHelp.Text = "label2";
            this.labelHelp.Visible = false;
            // 
            // splitContainer2_VD
            // 
            this.splitContainer2_VD.Dock = System.Windows.Forms.DockStyle.Left;
            this.splitContainer2_VD.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2_VD.Name = "splitContainer2_VD";
            this.splitContainer2_VD.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2_VD.Panel1
            // 
            this.splitContainer2_VD.Panel1.Controls.Add(this.toolStripContainer1);
            this.splitContainer2_VD.Panel1.Controls.Add(this.statusStrip1);
            // 
            // splitContainer2_VD.Panel2
            // 
            this.splitContainer2_VD.Panel2.Controls.Add(this.RTB1);
            this.splitContainer2_VD.Panel2.Controls.Add(this.menuStrip2);
            this.splitContainer2_VD.Size = new System.Drawing.Size(343, 676);
            this.splitContainer2_VD.SplitterDistance = 415;
            this.splitContainer2_VD.TabIndex = 0;
            // 
            // toolStripContainer1
            // 
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.VD1);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(319, 368);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // toolStripContainer1.LeftToolStripPanel
            // 
            this.toolStripContainer1.LeftToolStripPanel.Controls.Add(this.toolStrip2);
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new System.Drawing.Size(343, 393);
            this.toolStripContainer1.TabIndex = 1;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // VD1
            // 
            this.VD1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.VD1.Enabled = true;
            this.VD1.Location = new System.Drawing.Point(0, 0);
            this.VD1.Name = "VD1";
            this.VD1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("VD1.OcxState")));
            this.VD1.Size = new System.Drawing.Size(319, 368);
            this.VD1.TabIndex = 0;
            // 
            // toolStrip2
            // 
            this.toolStrip2.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButton2});
            this.toolStrip2.Location = new System.Drawing.Point(0, 3);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(24, 57);
            this.toolStrip2.TabIndex = 0;
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(22, 20);
            this.toolStripButton1.Text = "toolStripButton1";
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(22, 20);
            this.toolStripButton2.Text = "toolStripButton2";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Location = new System.Drawing.Point(0, 393);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(343, 22);
            this.statusStrip1.TabIndex = 0;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // RTB1
            // 
            this.RTB1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RTB1.Location = new System.Drawing.Point(0, 0);
            this.RTB1.Name = "RTB1";
            this.RTB1.Size = new System.Drawing.Size(343, 257);
            this.RTB1.TabIndex = 1;
            this.RTB1.Text = "";
            // 
            // menuStrip2
            // 
            this.menuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.apriFileToolStripMenuItem,
            this.tXTToolStripMenuItem,
            this.outputPushoverToolStripMenuItem1,
            this.rTFToolStripMenuItem,
            this.tXTToolStripMenuItem1});
            this.menuStrip2.Location = new System.Drawing.Point(0, 0);
            this.menuStrip2.Name = "menuStrip2";
            this.menuStrip2.Size = new System.Drawing.Size(343, 24);
            this.menuStrip2.TabIndex = 0;
            this.menuStrip2.Text = "menuStrip2";
            this.menuStrip2.Visible = false;
            // 
            // apriFileToolStripMenuItem
            // 
            this.apriFileToolStripMenuItem.Name = "apriFileToolStripMenuItem";
            this.apriFileToolStripMenuItem.Size = new System.Drawing.Size(47, 20);
            this.apriFileToolStripMenuItem.Text = "input";
            this.apriFileToolStripMenuItem.Click += new System.EventHandler(this.apriFileToolStripMenuItem_Click);
            // 
            // tXTToolStripMenuItem
            // 
            this.tXTToolStripMenuItem.Name = "tXTToolStripMenuItem";
            this.tXTToolStripMenuItem.Size = new System.Drawing.Size(55, 20);
            this.tXTToolStripMenuItem.Text = "output";
            this.tXTToolStripMenuItem.Click += new System.EventHandler(this.tXTToolStripMenuItem_Click);
            // 
            // outputPushoverToolStripMenuItem1
            // 
            this.outputPushoverToolStripMenuItem1.Name = "outputPushoverToolStripMenuItem1";
            this.outputPushoverToolStripMenuItem1.Size = new System.Drawing.Size(25, 20);
            this.outputPushoverToolStripMenuItem1.Text = "v";
            this.outputPushoverToolStripMenuItem1.Click += new System.EventHandler(this.outputPushoverToolStripMenuItem1_Click);
            // 
            // rTFToolStripMenuItem
            // 
            this.rTFToolStripMenuItem.Checked = true;
            this.rTFToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.rTFToolStripMenuItem.Name = "rTFToolStripMenuItem";
            this.rTFToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.rTFToolStripMenuItem.Text = "RTF";
            // 
            // tXTToolStripMenuItem1
            // 
            this.tXTToolStripMenuItem1.Name = "tXTToolStripMenuItem1";
            this.tXTToolStripMenuItem1.Size = new System.Drawing.Size(38, 20);
            this.tXTToolStripMenuItem1.Text = "TXT";
            // 
            // splitContainer4_rel
            // 
            this.splitContainer4_rel.Location = new System.Drawing.Point(349, 3);
            this.splitContainer4_rel.Name = "splitContainer4_rel";
            this.splitContainer4_rel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer4_rel.Panel1
            // 
            this.splitContainer4_rel.Panel1.AllowDrop = true;
            this.splitContainer4_rel.Panel1.AutoScroll = true;
            this.splitContainer4_rel.Panel1.BackColor = System.Drawing.Color.White;
            this.splitContainer4_rel.Panel1.Controls.Add(this.splitContainer5_Rel);
            // 
            // splitContainer4_rel.Panel2
            // 
            this.splitContainer4_rel.Panel2.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.splitContainer4_rel.Panel2.Controls.Add(this.butF102);
            this.splitContainer4_rel.Panel2.Controls.Add(this.lblTag);
            this.splitContainer4_rel.Panel2.Controls.Add(this.but_copyfromText);
            this.splitContainer4_rel.Panel2.Controls.Add(this.bur_preview);
            this.splitContainer4_rel.Panel2.Controls.Add(this.butRelSave);
            this.splitContainer4_rel.Panel2.Controls.Add(this.button_paragrafo_refresh);
            this.splitContainer4_rel.Panel2.Controls.Add(this.chkRel_stampa);
            this.splitContainer4_rel.Size = new System.Drawing.Size(495, 652);
            this.splitContainer4_rel.SplitterDistance = 583;
            this.splitContainer4_rel.TabIndex = 1;
            // 
            // splitContainer5_Rel
            // 
            this.splitContainer5_Rel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer5_Rel.Location = new System.Drawing.Point(0, 0);
            this.splitContainer5_Rel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 24);
            this.splitContainer5_Rel.Name = "splitContainer5_Rel";
            // 
            // splitContainer5_Rel.Panel1
            // 
            this.splitContainer5_Rel.Panel1.Controls.Add(this.spliContTV2);
            // 
            // splitContainer5_Rel.Panel2
            // 
            this.splitContainer5_Rel.Panel2.AllowDrop = true;
            this.splitContainer5_Rel.Panel2.AutoScroll = true;
            this.splitContainer5_Rel.Panel2.Controls.Add(this.splitContainetTesto_rel);
            this.splitContainer5_Rel.Panel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.splitContainer5_Rel.Panel2.Paint += new System.Windows.Forms.PaintEventHandler(this.splitContainer5_Rel_Panel2_Paint);
            this.splitContainer5_Rel.Size = new System.Drawing.Size(495, 583);
            this.splitContainer5_Rel.SplitterDistance = 198;
            this.splitContainer5_Rel.TabIndex = 2;
            // 
            // spliContTV2
            // 
            this.spliContTV2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spliContTV2.Location = new System.Drawing.Point(0, 0);
            this.spliContTV2.Name = "spliContTV2";
            this.spliContTV2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // spliContTV2.Panel1
            // 
            this.spliContTV2.Panel1.Controls.Add(this.TVleft);
            // 
            // spliContTV2.Panel2
            // 
            this.spliContTV2.Panel2.Controls.Add(this.testo_add_file);
            this.spliContTV2.Panel2.Controls.Add(this.cbo_Tabelle);
            this.spliContTV2.Panel2.Controls.Add(this.testo_add_tabella);
            this.spliContTV2.Panel2.Controls.Add(this.testo_add_img);
            this.spliContTV2.Panel2.Controls.Add(this.gpTVLeft_2_suggestion);
            this.spliContTV2.Panel2.Controls.Add(this.gpTVLeft_2_Warning);
            this.spliContTV2.Panel2.Controls.Add(this.gpTVLeft_1_note);
            this.spliContTV2.Size = new System.Drawing.Size(198, 583);
            this.spliContTV2.SplitterDistance = 214;
            this.spliContTV2.TabIndex = 0;
            // 
            // TVleft
            // 
            this.TVleft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TVleft.ImageIndex = 0;
            this.TVleft.ImageList = this.imageList1;
            this.TVleft.Location = new System.Drawing.Point(0, 0);
            this.TVleft.Name = "TVleft";
            this.TVleft.SelectedImageIndex = 0;
            this.TVleft.Size = new System.Drawing.Size(198, 214);
            this.TVleft.TabIndex = 0;
            this.TVleft.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TVleft_AfterSelect);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "gopen.gif");
            this.imageList1.Images.SetKeyName(1, "pen.png");
            this.imageList1.Images.SetKeyName(2, "delete.png");
            this.imageList1.Images.SetKeyName(3, "0177_document.png");
            this.imageList1.Images.SetKeyName(4, "0178_multiple_documents.png");
            this.imageList1.Images.SetKeyName(5, "book_b_ico.jpg");
            this.imageList1.Images.SetKeyName(6, "folder.gif");
            this.imageList1.Images.SetKeyName(7, "0087_simple_folder.png");
            this.imageList1.Images.SetKeyName(8, "pencil.png");
            this.imageList1.Images.SetKeyName(9, "printButton.png");
            this.imageList1.Images.SetKeyName(10, "question.gif");
            this.imageList1.Images.SetKeyName(11, "ico-warning.gif");
            this.imageList1.Images.SetKeyName(12, "floppy.gif");
            this.imageList1.Images.SetKeyName(13, "word.gif");
            // 
            // testo_add_file
            // 
            this.testo_add_file.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.testo_add_file.Location = new System.Drawing.Point(0, 174);
            this.testo_add_file.Name = "testo_add_file";
            this.testo_add_file.Size = new System.Drawing.Size(120, 25);
            this.testo_add_file.TabIndex = 6;
            this.testo_add_file.Text = "aggiungi file ext.";
            this.testo_add_file.UseVisualStyleBackColor = true;
            this.testo_add_file.Visible = false;
            this.testo_add_file.Click += new System.EventHandler(this.testo_add_file_Click);
            // 
            // cbo_Tabelle
            // 
            this.cbo_Tabelle.FormattingEnabled = true;
            this.cbo_Tabelle.Location = new System.Drawing.Point(3, 237);
            this.cbo_Tabelle.Name = "cbo_Tabelle";
            this.cbo_Tabelle.Size = new System.Drawing.Size(140, 21);
            this.cbo_Tabelle.TabIndex = 5;
            this.cbo_Tabelle.Visible = false;
            // 
            // testo_add_tabella
            // 
            this.testo_add_tabella.Location = new System.Drawing.Point(0, 205);
            this.testo_add_tabella.Name = "testo_add_tabella";
            this.testo_add_tabella.Size = new System.Drawing.Size(120, 26);
            this.testo_add_tabella.TabIndex = 4;
            this.testo_add_tabella.Text = "aggiungi tabella";
            this.testo_add_tabella.UseVisualStyleBackColor = true;
            this.testo_add_tabella.Visible = false;
            // 
            // testo_add_img
            // 
            this.testo_add_img.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.testo_add_img.Location = new System.Drawing.Point(0, 143);
            this.testo_add_img.Name = "testo_add_img";
            this.testo_add_img.Size = new System.Drawing.Size(120, 25);
            this.testo_add_img.TabIndex = 3;
            this.testo_add_img.Text = "aggiungi immagine";
            this.testo_add_img.UseVisualStyleBackColor = true;
            this.testo_add_img.Visible = false;
            this.testo_add_img.Click += new System.EventHandler(this.testo_add_img_Click);
            // 
            // gpTVLeft_2_suggestion
            // 
            this.gpTVLeft_2_suggestion.Controls.Add(this.txt_testo_3_avvisi);
            this.gpTVLeft_2_suggestion.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpTVLeft_2_suggestion.Location = new System.Drawing.Point(0, 98);
            this.gpTVLeft_2_suggestion.Name = "gpTVLeft_2_suggestion";
            this.gpTVLeft_2_suggestion.Size = new System.Drawing.Size(198, 45);
            this.gpTVLeft_2_suggestion.TabIndex = 2;
            this.gpTVLeft_2_suggestion.TabStop = false;
            this.gpTVLeft_2_suggestion.Text = "avvisi";
            // 
            // txt_testo_3_avvisi
            // 
            this.txt_testo_3_avvisi.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txt_testo_3_avvisi.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txt_testo_3_avvisi.Location = new System.Drawing.Point(3, 16);
            this.txt_testo_3_avvisi.Multiline = true;
            this.txt_testo_3_avvisi.Name = "txt_testo_3_avvisi";
            this.txt_testo_3_avvisi.Size = new System.Drawing.Size(192, 26);
            this.txt_testo_3_avvisi.TabIndex = 1;
            // 
            // gpTVLeft_2_Warning
            // 
            this.gpTVLeft_2_Warning.Controls.Add(this.txt_testo_2_warning);
            this.gpTVLeft_2_Warning.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpTVLeft_2_Warning.Location = new System.Drawing.Point(0, 45);
            this.gpTVLeft_2_Warning.Name = "gpTVLeft_2_Warning";
            this.gpTVLeft_2_Warning.Size = new System.Drawing.Size(198, 53);
            this.gpTVLeft_2_Warning.TabIndex = 1;
            this.gpTVLeft_2_Warning.TabStop = false;
            this.gpTVLeft_2_Warning.Text = "verifica testo";
            // 
            // txt_testo_2_warning
            // 
            this.txt_testo_2_warning.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txt_testo_2_warning.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txt_testo_2_warning.Location = new System.Drawing.Point(3, 16);
            this.txt_testo_2_warning.Multiline = true;
            this.txt_testo_2_warning.Name = "txt_testo_2_warning";
            this.txt_testo_2_warning.Size = new System.Drawing.Size(192, 34);
            this.txt_testo_2_warning.TabIndex = 0;
            // 
            // gpTVLeft_1_note
            // 
            this.gpTVLeft_1_note.Controls.Add(this.txt_testo_note);
            this.gpTVLeft_1_note.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpTVLeft_1_note.Location = new System.Drawing.Point(0, 0);
            this.gpTVLeft_1_note.Name = "gpTVLeft_1_note";
            this.gpTVLeft_1_note.Size = new System.Drawing.Size(198, 45);
            this.gpTVLeft_1_note.TabIndex = 0;
            this.gpTVLeft_1_note.TabStop = false;
            this.gpTVLeft_1_note.Text = "Note";
            // 
            // txt_testo_note
            // 
            this.txt_testo_note.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txt_testo_note.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txt_testo_note.Location = new System.Drawing.Point(3, 16);
            this.txt_testo_note.Multiline = true;
            this.txt_testo_note.Name = "txt_testo_note";
            this.txt_testo_note.Size = new System.Drawing.Size(192, 26);
            this.txt_testo_note.TabIndex = 0;
            // 
            // splitContainetTesto_rel
            // 
            this.splitContainetTesto_rel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainetTesto_rel.Location = new System.Drawing.Point(0, 0);
            this.splitContainetTesto_rel.Name = "splitContainetTesto_rel";
            this.splitContainetTesto_rel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainetTesto_rel.Panel1
            // 
            this.splitContainetTesto_rel.Panel1.AutoScroll = true;
            this.splitContainetTesto_rel.Panel1.Controls.Add(this.txt_testo);
            this.splitContainetTesto_rel.Panel1.Controls.Add(this.txt_titolo);
            // 
            // splitContainetTesto_rel.Panel2
            // 
            this.splitContainetTesto_rel.Panel2.AutoScroll = true;
            this.splitContainetTesto_rel.Panel2.Controls.Add(this.gp_msg);
            this.splitContainetTesto_rel.Panel2.Controls.Add(this.gp_Testo_files);
            this.splitContainetTesto_rel.Panel2.Controls.Add(this.gp_Testo_tabelle);
            this.splitContainetTesto_rel.Panel2.Controls.Add(this.gp_Testo_immagini);
            this.splitContainetTesto_rel.Size = new System.Drawing.Size(293, 583);
            this.splitContainetTesto_rel.SplitterDistance = 353;
            this.splitContainetTesto_rel.TabIndex = 5;
            // 
            // txt_testo
            // 
            this.txt_testo.BackColor = System.Drawing.Color.White;
            this.txt_testo.Dock = System.Windows.Forms.DockStyle.Top;
            this.txt_testo.Location = new System.Drawing.Point(0, 26);
            this.txt_testo.Multiline = true;
            this.txt_testo.Name = "txt_testo";
            this.txt_testo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txt_testo.Size = new System.Drawing.Size(293, 205);
            this.txt_testo.TabIndex = 1;
            // 
            // txt_titolo
            // 
            this.txt_titolo.Dock = System.Windows.Forms.DockStyle.Top;
            this.txt_titolo.Location = new System.Drawing.Point(0, 0);
            this.txt_titolo.Name = "txt_titolo";
            this.txt_titolo.Size = new System.Drawing.Size(293, 26);
            this.txt_titolo.TabIndex = 0;
            // 
            // gp_msg
            // 
            this.gp_msg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gp_msg.Location = new System.Drawing.Point(497, 130);
            this.gp_msg.Name = "gp_msg";
            this.gp_msg.Size = new System.Drawing.Size(0, 79);
            this.gp_msg.TabIndex = 3;
            this.gp_msg.TabStop = false;
            this.gp_msg.Text = "messaggi";
            // 
            // gp_Testo_files
            // 
            this.gp_Testo_files.BackColor = System.Drawing.Color.White;
            this.gp_Testo_files.ContextMenuStrip = this.ContextMenu1;
            this.gp_Testo_files.Controls.Add(this.panel_gp_testo_files);
            this.gp_Testo_files.Dock = System.Windows.Forms.DockStyle.Left;
            this.gp_Testo_files.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gp_Testo_files.Location = new System.Drawing.Point(197, 130);
            this.gp_Testo_files.Name = "gp_Testo_files";
            this.gp_Testo_files.Size = new System.Drawing.Size(300, 79);
            this.gp_Testo_files.TabIndex = 2;
            this.gp_Testo_files.TabStop = false;
            this.gp_Testo_files.Text = "files allegati";
            // 
            // ContextMenu1
            // 
            this.ContextMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ContextMenu1_item1,
            this.ContextMenu1_item2,
            this.ContextMenu1_item3});
            this.ContextMenu1.Name = "ContextMenu1";
            this.ContextMenu1.Size = new System.Drawing.Size(105, 70);
            this.ContextMenu1.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenu1_Opening);
            // 
            // ContextMenu1_item1
            // 
            this.ContextMenu1_item1.Name = "ContextMenu1_item1";
            this.ContextMenu1_item1.Size = new System.Drawing.Size(104, 22);
            this.ContextMenu1_item1.Text = "item1";
            this.ContextMenu1_item1.Click += new System.EventHandler(this.ContextMenu1_item_Click);
            // 
            // ContextMenu1_item2
            // 
            this.ContextMenu1_item2.Name = "ContextMenu1_item2";
            this.ContextMenu1_item2.Size = new System.Drawing.Size(104, 22);
            this.ContextMenu1_item2.Text = "item2";
            this.ContextMenu1_item2.Click += new System.EventHandler(this.ContextMenu1_item_Click);
            // 
            // ContextMenu1_item3
            // 
            this.ContextMenu1_item3.Name = "ContextMenu1_item3";
            this.ContextMenu1_item3.Size = new System.Drawing.Size(104, 22);
            this.ContextMenu1_item3.Text = "item3";
            this.ContextMenu1_item3.Click += new System.EventHandler(this.ContextMenu1_item_Click);
            // 
            // panel_gp_testo_files
            // 
            this.panel_gp_testo_files.AllowDrop = true;
            this.panel_gp_testo_files.AutoScroll = true;
            this.panel_gp_testo_files.BackColor = System.Drawing.Color.Transparent;
            this.panel_gp_testo_files.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_gp_testo_files.Location = new System.Drawing.Point(3, 20);
            this.panel_gp_testo_files.Name = "panel_gp_testo_files";
            this.panel_gp_testo_files.Size = new System.Drawing.Size(294, 56);
            this.panel_gp_testo_files.TabIndex = 0;
            // 
            // gp_Testo_tabelle
            // 
            this.gp_Testo_tabelle.Controls.Add(this.panel_gp_testo_tabelle);
            this.gp_Testo_tabelle.Dock = System.Windows.Forms.DockStyle.Left;
            this.gp_Testo_tabelle.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gp_Testo_tabelle.Location = new System.Drawing.Point(0, 130);
            this.gp_Testo_tabelle.Name = "gp_Testo_tabelle";
            this.gp_Testo_tabelle.Size = new System.Drawing.Size(197, 79);
            this.gp_Testo_tabelle.TabIndex = 1;
            this.gp_Testo_tabelle.TabStop = false;
            this.gp_Testo_tabelle.Text = "tabelle";
            // 
            // panel_gp_testo_tabelle
            // 
            this.panel_gp_testo_tabelle.AutoScroll = true;
            this.panel_gp_testo_tabelle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_gp_testo_tabelle.Location = new System.Drawing.Point(3, 20);
            this.panel_gp_testo_tabelle.Name = "panel_gp_testo_tabelle";
            this.panel_gp_testo_tabelle.Size = new System.Drawing.Size(191, 56);
            this.panel_gp_testo_tabelle.TabIndex = 0;
            // 
            // gp_Testo_immagini
            // 
            this.gp_Testo_immagini.BackColor = System.Drawing.Color.Transparent;
            this.gp_Testo_immagini.Dock = System.Windows.Forms.DockStyle.Top;
            this.gp_Testo_immagini.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gp_Testo_immagini.Location = new System.Drawing.Point(0, 0);
            this.gp_Testo_immagini.Name = "gp_Testo_immagini";
            this.gp_Testo_immagini.Padding = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.gp_Testo_immagini.Size = new System.Drawing.Size(497, 130);
            this.gp_Testo_immagini.TabIndex = 0;
            this.gp_Testo_immagini.TabStop = false;
            this.gp_Testo_immagini.Text = "immagini";
            // 
            // butF102
            // 
            this.butF102.Location = new System.Drawing.Point(276, 13);
            this.butF102.Name = "butF102";
            this.butF102.Size = new System.Drawing.Size(170, 22);
            this.butF102.TabIndex = 11;
            this.butF102.Text = "procedura guidata punto F. 10.2";
            this.butF102.UseVisualStyleBackColor = true;
            this.butF102.Visible = false;
            this.butF102.Click += new System.EventHandler(this.butF102_Click);
            // 
            // lblTag
            // 
            this.lblTag.AutoSize = true;
            this.lblTag.Location = new System.Drawing.Point(20, 43);
            this.lblTag.Name = "lblTag";
            this.lblTag.Size = new System.Drawing.Size(35, 13);
            this.lblTag.TabIndex = 10;
            this.lblTag.Text = "label1";
            this.lblTag.Visible = false;
            // 
            // but_copyfromText
            // 
            this.but_copyfromText.AutoSize = true;
            this.but_copyfromText.Enabled = false;
            this.but_copyfromText.Location = new System.Drawing.Point(75, 38);
            this.but_copyfromText.Name = "but_copyfromText";
            this.but_copyfromText.Size = new System.Drawing.Size(123, 23);
            this.but_copyfromText.TabIndex = 9;
            this.but_copyfromText.Text = "copia da altro progetto";
            this.but_copyfromText.UseVisualStyleBackColor = true;
            this.but_copyfromText.TextChanged += new System.EventHandler(this.button_refresh_Click);
            this.but_copyfromText.Click += new System.EventHandler(this.button_refresh_Click);
            // 
            // bur_preview
            // 
            this.bur_preview.AllowDrop = true;
            this.bur_preview.Location = new System.Drawing.Point(205, 13);
            this.bur_preview.Name = "bur_preview";
            this.bur_preview.Size = new System.Drawing.Size(65, 22);
            this.bur_preview.TabIndex = 8;
            this.bur_preview.Text = "preview";
            this.bur_preview.UseVisualStyleBackColor = true;
            this.bur_preview.Click += new System.EventHandler(this.burRelSaveStd_Click);
            // 
            // butRelSave
            // 
            this.butRelSave.Location = new System.Drawing.Point(146, 13);
            this.butRelSave.Name = "butRelSave";
            this.butRelSave.Size = new System.Drawing.Size(53, 22);
            this.butRelSave.TabIndex = 7;
            this.butRelSave.Text = "Salva";
            this.butRelSave.UseVisualStyleBackColor = true;
            this.butRelSave.Click += new System.EventHandler(this.butRelSave_Click);
            // 
            // button_paragrafo_refresh
            // 
            this.button_paragrafo_refresh.Location = new System.Drawing.Point(75, 12);
            this.button_paragrafo_refresh.Name = "button_paragrafo_refresh";
            this.button_paragrafo_refresh.Size = new System.Drawing.Size(65, 23);
            this.button_paragrafo_refresh.TabIndex = 6;
            this.button_paragrafo_refresh.Text = "aggiorna";
            this.button_paragrafo_refresh.UseVisualStyleBackColor = true;
            this.button_paragrafo_refresh.Visible = false;
            this.button_paragrafo_refresh.Click += new System.EventHandler(this.button_Rel_addImg_Click);
            // 
            // chkRel_stampa
            // 
            this.chkRel_stampa.AutoSize = true;
            this.chkRel_stampa.Checked = true;
            this.chkRel_stampa.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkRel_stampa.Location = new System.Drawing.Point(9, 12);
            this.chkRel_stampa.Name = "chkRel_stampa";
            this.chkRel_stampa.Size = new System.Drawing.Size(60, 17);
            this.chkRel_stampa.TabIndex = 2;
            this.chkRel_stampa.Text = "stampa";
            this.chkRel_stampa.UseVisualStyleBackColor = true;
            // 
            // splitContainer3_TV
            // 
            this.splitContainer3_TV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3_TV.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3_TV.Name = "splitContainer3_TV";
            this.splitContainer3_TV.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer3_TV.Panel1
            // 
            this.splitContainer3_TV.Panel1.Controls.Add(this.TV1);
            // 
            // splitContainer3_TV.Panel2
            // 
            this.splitContainer3_TV.Panel2.Controls.Add(this.PG1);
            this.splitContainer3_TV.Panel2.Controls.Add(this.menuStripRight);
            this.splitContainer3_TV.Size = new System.Drawing.Size(224, 693);
            this.splitContainer3_TV.SplitterDistance = 356;
            this.splitContainer3_TV.TabIndex = 0;
            // 
            // TV1
            // 
            this.TV1.AllowDrop = true;
            this.TV1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TV1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TV1.ImageKey = "gopen.gif";
            this.TV1.ImageList = this.imageList1;
            this.TV1.ImeMode = System.Windows.Forms.ImeMode.On;
            this.TV1.Location = new System.Drawing.Point(0, 0);
            this.TV1.Name = "TV1";
            this.TV1.SelectedImageIndex = 1;
            this.TV1.ShowNodeToolTips = true;
            this.TV1.Size = new System.Drawing.Size(224, 356);
            this.TV1.TabIndex = 0;
            this.TV1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TV1_AfterSelect);
            // 
            // PG1
            // 
            this.PG1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PG1.Location = new System.Drawing.Point(0, 24);
            this.PG1.Name = "PG1";
            this.PG1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("PG1.OcxState")));
            this.PG1.Size = new System.Drawing.Size(224, 309);
            this.PG1.TabIndex = 1;
            this.PG1.ValueChanged += new AxXtremePropertyGrid._DPropertyGridEvents_ValueChangedEventHandler(this.PG1_ValueChanged);
            this.PG1.VerbClick += new AxXtremePropertyGrid._DPropertyGridEvents_VerbClickEventHandler(this.PG1_VerbClick);
            this.PG1.DblClick += new AxXtremePropertyGrid._DPropertyGridEvents_DblClickEventHandler(this.PG1_DBClick);
            // 
            // menuStripRight
            // 
            this.menuStripRight.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.progettoToolStripMenuItem,
            this.xXXToolStripMenuItem,
            this.outputToolStripMenuItem1});
            this.menuStripRight.Location = new System.Drawing.Point(0, 0);
            this.menuStripRight.Name = "menuStripRight";
            this.menuStripRight.Size = new System.Drawing.Size(224, 24);
            this.menuStripRight.TabIndex = 0;
            this.menuStripRight.Text = "menuStrip1";
            // 
            // progettoToolStripMenuItem
            // 
            this.progettoToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.parametriDiCalcoloToolStripMenuItem});
            this.progettoToolStripMenuItem.Name = "progettoToolStripMenuItem";
            this.progettoToolStripMenuItem.Size = new System.Drawing.Size(65, 20);
            this.progettoToolStripMenuItem.Text = "Progetto";
            this.progettoToolStripMenuItem.Visible = false;
            // 
            // parametriDiCalcoloToolStripMenuItem
            // 
            this.parametriDiCalcoloToolStripMenuItem.Name = "parametriDiCalcoloToolStripMenuItem";
            this.parametriDiCalcoloToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.parametriDiCalcoloToolStripMenuItem.Text = "parametri di calcolo";
            this.parametriDiCalcoloToolStripMenuItem.Click += new System.EventHandler(this.parametriDiCalcoloToolStripMenuItem_Click);
            // 
            // xXXToolStripMenuItem
            // 
            this.xXXToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.datiGeneraliToolStripMenuItem,
            this.materialiToolStripMenuItem1,
            this.ventoToolStripMenuItem,
            this.neveToolStripMenuItem,
            this.parSismiciToolStripMenuItem});
            this.xXXToolStripMenuItem.Name = "xXXToolStripMenuItem";
            this.xXXToolStripMenuItem.Size = new System.Drawing.Size(71, 20);
            this.xXXToolStripMenuItem.Text = "Dati Input";
            this.xXXToolStripMenuItem.Click += new System.EventHandler(this.xXXToolStripMenuItem_Click);
            // 
            // datiGeneraliToolStripMenuItem
            // 
            this.datiGeneraliToolStripMenuItem.Name = "datiGeneraliToolStripMenuItem";
            this.datiGeneraliToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
            this.datiGeneraliToolStripMenuItem.Text = "Dati Generali";
            this.datiGeneraliToolStripMenuItem.Visible = false;
            this.datiGeneraliToolStripMenuItem.Click += new System.EventHandler(this.datiGeneraliToolStripMenuItem_Click);
            // 
            // materialiToolStripMenuItem1
            // 
            this.materialiToolStripMenuItem1.Name = "materialiToolStripMenuItem1";
            this.materialiToolStripMenuItem1.Size = new System.Drawing.Size(141, 22);
            this.materialiToolStripMenuItem1.Text = "Materiali";
            this.materialiToolStripMenuItem1.Click += new System.EventHandler(this.materialiToolStripMenuItem1_Click);
            // 
            // ventoToolStripMenuItem
            // 
            this.ventoToolStripMenuItem.Name = "ventoToolStripMenuItem";
            this.ventoToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
            this.ventoToolStripMenuItem.Text = "Vento";
            this.ventoToolStripMenuItem.Click += new System.EventHandler(this.ventoToolStripMenuItem_Click);
            // 
            // neveToolStripMenuItem
            // 
            this.neveToolStripMenuItem.Name = "neveToolStripMenuItem";
            this.neveToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
            this.neveToolStripMenuItem.Text = "Neve";
            this.neveToolStripMenuItem.Click += new System.EventHandler(this.neveToolStripMenuItem_Click);
            // 
            // parSismiciToolStripMenuItem
            // 
            this.parSismiciToolStripMenuItem.Name = "parSismiciToolStripMenuItem";
            this.parSismiciToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
            this.parSismiciToolStripMenuItem.Text = "Par. sismici";
            this.parSismiciToolStripMenuItem.Click += new System.EventHandler(this.parSismiciToolStripMenuItem_Click);
            // 
            // outputToolStripMenuItem1
            // 
            this.outputToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.risultatiOutputCDSToolStripMenuItem,
            this.risultatiPushoverToolStripMenuItem,
            this.risultatiMuratureToolStripMenuItem,
            this.verificheCDGToolStripMenuItem});
            this.outputToolStripMenuItem1.Name = "outputToolStripMenuItem1";
            this.outputToolStripMenuItem1.Size = new System.Drawing.Size(57, 20);
            this.outputToolStripMenuItem1.Text = "Output";
            // 
            // risultatiOutputCDSToolStripMenuItem
            // 
            this.risultatiOutputCDSToolStripMenuItem.Name = "risultatiOutputCDSToolStripMenuItem";
            this.risultatiOutputCDSToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.risultatiOutputCDSToolStripMenuItem.Text = "Risultati output CDS";
            this.risultatiOutputCDSToolStripMenuItem.Click += new System.EventHandler(this.risultatiOutputCDSToolStripMenuItem_Click);
            // 
            // risultatiPushoverToolStripMenuItem
            // 
            this.risultatiPushoverToolStripMenuItem.Name = "risultatiPushoverToolStripMenuItem";
            this.risultatiPushoverToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.risultatiPushoverToolStripMenuItem.Text = "risultati Pushover";
            this.risultatiPushoverToolStripMenuItem.Click += new System.EventHandler(this.risultatiPushoverToolStripMenuItem_Click);
            // 
            // risultatiMuratureToolStripMenuItem
            // 
            this.risultatiMuratureToolStripMenuItem.Name = "risultatiMuratureToolStripMenuItem";
            this.risultatiMuratureToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.risultatiMuratureToolStripMenuItem.Text = "risultati murature";
            this.risultatiMuratureToolStripMenuItem.Click += new System.EventHandler(this.risultatiMuratureToolStripMenuItem_Click);
            // 
            // verificheCDGToolStripMenuItem
            // 
            this.verificheCDGToolStripMenuItem.Name = "verificheCDGToolStripMenuItem";
            this.verificheCDGToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.verificheCDGToolStripMenuItem.Text = "verifiche CDG";
            this.verificheCDGToolStripMenuItem.Click += new System.EventHandler(this.verificheCDGToolStripMenuItem_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 24);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(386, 39);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // folderBrowserDialog1
            // 
            this.folderBrowserDialog1.RootFolder = System.Environment.SpecialFolder.MyComputer;
            this.folderBrowserDialog1.ShowNewFolderButton = false;
            // 
            // imageList_Stampe
            // 
            this.imageList_Stampe.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList_Stampe.ImageStream")));
            this.imageList_Stampe.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList_Stampe.Images.SetKeyName(0, "Tab_categcarichi.png");
            this.imageList_Stampe.Images.SetKeyName(1, "Tabella_legno_C.PNG");
            // 
            // helpProvider1
            // 
            this.helpProvider1.HelpNamespace = "F:\\progetti\\sw\\melriTor\\melriTor\\help\\helpBook.chm";
            // 
            // webBrowser1
            // 
            this.webBrowser1.Location = new System.Drawing.Point(0, 140);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(203, 602);
            this.webBrowser1.TabIndex = 3;
            this.webBrowser1.Visible = false;
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_WorkCompleted);
            // 
            // downloadLibrerieOfficeWordToolStripMenuItem
            // 
            this.downloadLibrerieOfficeWordToolStripMenuItem.Name = "downloadLibrerieOfficeWordToolStripMenuItem";
            this.downloadLibrerieOfficeWordToolStripMenuItem.Size = new System.Drawing.Size(292, 22);
            this.downloadLibrerieOfficeWordToolStripMenuItem.Text = "installa Librerie Word 2010";
            this.downloadLibrerieOfficeWordToolStripMenuItem.Click += new System.EventHandler(this.downloadLibrerieOfficeWordToolStripMenuItem_Click);
            // 
            // frmMain
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1020, 742);
            this.Controls.Add(this.webBrowser1);
            this.Controls.Add(this.splitContainer1_main);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip_Top);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip_Top;
            this.Name = "frmMain";
            this.Text = "melriTor CDS NTC 2018 - rel. beta 0.0.1";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.Resize += new System.EventHandler(this.frmMain_Resize);
            this.menuStrip_Top.ResumeLayout(false);
            this.menuStrip_Top.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.splitContainer1_main.Panel1.ResumeLayout(false);
            this.splitContainer1_main.Panel1.PerformLayout();
            this.splitContainer1_main.Panel2.ResumeLayout(false);
            this.splitContainer1_main.ResumeLayout(false);
            this.splitContainer2_VD.Panel1.ResumeLayout(false);
            this.splitContainer2_VD.Panel1.PerformLayout();
            this.splitContainer2_VD.Panel2.ResumeLayout(false);
            this.splitContainer2_VD.Panel2.PerformLayout();
            this.splitContainer2_VD.ResumeLayout(false);
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.LeftToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.LeftToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.VD1)).EndInit();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.menuStrip2.ResumeLayout(false);
            this.menuStrip2.PerformLayout();
            this.splitContainer4_rel.Panel1.ResumeLayout(false);
            this.splitContainer4_rel.Panel2.ResumeLayout(false);
            this.splitContainer4_rel.Panel2.PerformLayout();
            this.splitContainer4_rel.ResumeLayout(false);
            this.splitContainer5_Rel.Panel1.ResumeLayout(false);
            this.splitContainer5_Rel.Panel2.ResumeLayout(false);
            this.splitContainer5_Rel.ResumeLayout(false);
            this.spliContTV2.Panel1.ResumeLayout(false);
            this.spliContTV2.Panel2.ResumeLayout(false);
            this.spliContTV2.ResumeLayout(false);
            this.gpTVLeft_2_suggestion.ResumeLayout(false);
            this.gpTVLeft_2_suggestion.PerformLayout();
            this.gpTVLeft_2_Warning.ResumeLayout(false);
            this.gpTVLeft_2_Warning.PerformLayout();
            this.gpTVLeft_1_note.ResumeLayout(false);
            this.gpTVLeft_1_note.PerformLayout();
            this.splitContainetTesto_rel.Panel1.ResumeLayout(false);
            this.splitContainetTesto_rel.Panel1.PerformLayout();
            this.splitContainetTesto_rel.Panel2.ResumeLayout(false);
            this.splitContainetTesto_rel.ResumeLayout(false);
            this.gp_Testo_files.ResumeLayout(false);
            this.ContextMenu1.ResumeLayout(false);
            this.gp_Testo_tabelle.ResumeLayout(false);
            this.splitContainer3_TV.Panel1.ResumeLayout(false);
            this.splitContainer3_TV.Panel2.ResumeLayout(false);
            this.splitContainer3_TV.Panel2.PerformLayout();
            this.splitContainer3_TV.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PG1)).EndInit();
            this.menuStripRight.ResumeLayout(false);
            this.menuStripRight.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
