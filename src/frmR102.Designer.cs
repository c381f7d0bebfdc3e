using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AODL.Document.Content;
using AODL.Document.SpreadsheetDocuments;
using AODL.Document.Content.Tables;
using AODL.Document.Content.Text;
using AODL.Document.TextDocuments;
using System.Drawing;
using AODL.Document.Collections;
using System.Drawing.Imaging;

namespace briraDor
{
    public partial class frmR102 : Form
    {

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = 
                new System.ComponentModel.ComponentResourceManager(typeof(frmR102));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.impostazioniToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.salvaVerifica102ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importaVerificaNellaRelazioneR102ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.salvaBitmapToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.guidaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.statusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.splitCMain = new System.Windows.Forms.SplitContainer();
            this.splitC_Impostazioni = new System.Windows.Forms.SplitContainer();
            this.gpTraveCA_esplicito = new System.Windows.Forms.GroupBox();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.label = new System.Windows.Forms.Label();
            this.txt_lunghezza = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.txt_sezh = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.txt_sezb = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.gpArmature = new System.Windows.Forms.GroupBox();
            this.txtnw = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.txtcoprif = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.cbdstaffe = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.cbdlong = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.gp2 = new System.Windows.Forms.GroupBox();
            this.chkTabulato = new System.Windows.Forms.CheckBox();
            this.label8 = new System.Windows.Forms.Label();
            this.cboPiani = new System.Windows.Forms.ComboBox();
            this.txtElNum = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.txt_filoFin = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txt_filoIn = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.gp1 = new System.Windows.Forms.GroupBox();
            this.rbEStraveca = new System.Windows.Forms.RadioButton();
            this.rbESacciaio = new System.Windows.Forms.RadioButton();
            this.rbESlegno = new System.Windows.Forms.RadioButton();
            this.rbESmur = new System.Windows.Forms.RadioButton();
            this.spliC_RtbVdpro = new System.Windows.Forms.SplitContainer();
            this.RTBtop = new System.Windows.Forms.RichTextBox();
            this.splitContainerVDRB = new System.Windows.Forms.SplitContainer();
            this.VD1 = new AxVDProLib5.AxVDPro();
            this.RTB2 = new System.Windows.Forms.RichTextBox();
            this.splitContainerTVPG = new System.Windows.Forms.SplitContainer();
            this.TV1 = new System.Windows.Forms.TreeView();
            this.splitContainerGB1_PG = new System.Windows.Forms.SplitContainer();
            this.PG1 = new AxXtremePropertyGrid.AxPropertyGrid();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.butt_null = new System.Windows.Forms.Button();
            this.butTabCDS = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.splitCMain.Panel1.SuspendLayout();
            this.splitCMain.Panel2.SuspendLayout();
            this.splitCMain.SuspendLayout();
            this.splitC_Impostazioni.Panel1.SuspendLayout();
            this.splitC_Impostazioni.Panel2.SuspendLayout();
            this.splitC_Impostazioni.SuspendLayout();
            this.gpTraveCA_esplicito.SuspendLayout();
            this.gpArmature.SuspendLayout();
            this.gp2.SuspendLayout();
            this.gp1.SuspendLayout();
            this.spliC_RtbVdpro.Panel1.SuspendLayout();
            this.spliC_RtbVdpro.Panel2.SuspendLayout();
            this.spliC_RtbVdpro.SuspendLayout();
            this.splitContainerVDRB.Panel1.SuspendLayout();
            this.splitContainerVDRB.Panel2.SuspendLayout();
            this.splitContainerVDRB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.VD1)).BeginInit();
            this.splitContainerTVPG.Panel1.SuspendLayout();
            this.splitContainerTVPG.Panel2.SuspendLayout();
            this.splitContainerTVPG.SuspendLayout();
            this.splitContainerGB1_PG.Panel1.SuspendLayout();
            this.splitContainerGB1_PG.Panel2.SuspendLayout();
            this.splitContainerGB1_PG.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PG1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            //
            // menuStrip1
            //
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.impostazioniToolStripMenuItem,
            this.salvaVerifica102ToolStripMenuItem,
            this.importaVerificaNellaRelazioneR102ToolStripMenuItem,
            this.salvaBitmapToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(849, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            //
            // impostazioniToolStripMenuItem
            //
            this.impostazioniToolStripMenuItem.Name = "impostazioniToolStripMenuItem";
            this.impostazioniToolStripMenuItem.Size = new System.Drawing.Size(87, 20);
            this.impostazioniToolStripMenuItem.Text = "impostazioni";
            //
            // salvaVerifica102ToolStripMenuItem
            //
            this.salvaVerifica102ToolStripMenuItem.Name = "salvaVerifica102ToolStripMenuItem";
            this.salvaVerifica102ToolStripMenuItem.Size = new System.Drawing.Size(164, 20);
            this.salvaVerifica102ToolStripMenuItem.Text = "salva paragrafo verifica 10.2";
            this.salvaVerifica102ToolStripMenuItem.Click += new System.EventHandler(this.salvaVerifica102ToolStripMenuItem_Click);
            //
            // importaVerificaNellaRelazioneR102ToolStripMenuItem
            //
            this.importaVerificaNellaRelazioneR102ToolStripMenuItem.Name = "importaVerificaNellaRelazioneR102ToolStripMenuItem";
            this.importaVerificaNellaRelazioneR102ToolStripMenuItem.Size = new System.Drawing.Size(214, 20);
            this.importaVerificaNellaRelazioneR102ToolStripMenuItem.Text = "importa verifica nella relazione R 10.2";
            this.importaVerificaNellaRelazioneR102ToolStripMenuItem.Click += new System.EventHandler(this.importaVerificaNellaRelazioneR102ToolStripMenuItem_Click);
            //
            // salvaBitmapToolStripMenuItem
            //
            this.salvaBitmapToolStripMenuItem.Name = "salvaBitmapToolStripMenuItem";
            this.salvaBitmapToolStripMenuItem.Size = new System.Drawing.Size(102, 20);
            this.salvaBitmapToolStripMenuItem.Text = "salva immagine";
            this.salvaBitmapToolStripMenuItem.Click += new System.EventHandler(this.salvaBitmapToolStripMenuItem_Click);
            //
            // helpToolStripMenuItem
            //
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.guidaToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(42, 20);
            this.helpToolStripMenuItem.Text = "help";
            //
            // guidaToolStripMenuItem
            //
            this.guidaToolStripMenuItem.Name = "guidaToolStripMenuItem";
            this.guidaToolStripMenuItem.Size = new System.Drawing.Size(104, 22);
            this.guidaToolStripMenuItem.Text = "guida";
            //
            // statusStrip1
            //
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabel1,
            this.statusProgressBar});
            this.statusStrip1.Location = new System.Drawing.Point(0, 502);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(849, 22);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            //
            // statusLabel1
            //
            this.statusLabel1.Name = "statusLabel1";
            this.statusLabel1.Size = new System.Drawing.Size(118, 17);
            this.statusLabel1.Text = "toolStripStatusLabel1";
            this.statusLabel1.Visible = false;
            //
            // statusProgressBar
            //
            this.statusProgressBar.Name = "statusProgressBar";
            this.statusProgressBar.Size = new System.Drawing.Size(100, 16);
            //
            // splitCMain
            //
            this.splitCMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitCMain.Location = new System.Drawing.Point(0, 24);
            this.splitCMain.Name = "splitCMain";
            //
            // splitCMain.Panel1
            //
            this.splitCMain.Panel1.Controls.Add(this.splitC_Impostazioni);
            //
            // splitCMain.Panel2
            //
            this.splitCMain.Panel2.Controls.Add(this.splitContainerTVPG);
            this.splitCMain.Size = new System.Drawing.Size(849, 478);
            this.splitCMain.SplitterDistance = 573;
            this.splitCMain.TabIndex = 2;
            //
            // splitC_Impostazioni
            //
            this.splitC_Impostazioni.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitC_Impostazioni.Location = new System.Drawing.Point(0, 0);
            this.splitC_Impostazioni.Name = "splitC_Impostazioni";
            //
            // splitC_Impostazioni.Panel1
            //
            this.splitC_Impostazioni.Panel1.Controls.Add(this.gpTraveCA_esplicito);
            this.splitC_Impostazioni.Panel1.Controls.Add(this.gpArmature);
            this.splitC_Impostazioni.Panel1.Controls.Add(this.gp2);
            this.splitC_Impostazioni.Panel1.Controls.Add(this.gp1);
            //
            // splitC_Impostazioni.Panel2
            //
            this.splitC_Impostazioni.Panel2.Controls.Add(this.spliC_RtbVdpro);
            this.splitC_Impostazioni.Size = new System.Drawing.Size(573, 478);
            this.splitC_Impostazioni.SplitterDistance = 298;
            this.splitC_Impostazioni.TabIndex = 0;
            //
            // gpTraveCA_esplicito
            //
            this.gpTraveCA_esplicito.Controls.Add(this.comboBox1);
            this.gpTraveCA_esplicito.Controls.Add(this.label);
            this.gpTraveCA_esplicito.Controls.Add(this.txt_lunghezza);
            this.gpTraveCA_esplicito.Controls.Add(this.label17);
            this.gpTraveCA_esplicito.Controls.Add(this.label15);
            this.gpTraveCA_esplicito.Controls.Add(this.txt_sezh);
            this.gpTraveCA_esplicito.Controls.Add(this.label13);
            this.gpTraveCA_esplicito.Controls.Add(this.txt_sezb);
            this.gpTraveCA_esplicito.Controls.Add(this.label16);
            this.gpTraveCA_esplicito.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpTraveCA_esplicito.Location = new System.Drawing.Point(0, 341);
            this.gpTraveCA_esplicito.Name = "gpTraveCA_esplicito";
            this.gpTraveCA_esplicito.Size = new System.Drawing.Size(298, 125);
            this.gpTraveCA_esplicito.TabIndex = 4;
            this.gpTraveCA_esplicito.TabStop = false;
            this.gpTraveCA_esplicito.Text = "Dati trave c.a. esplicito";
            this.gpTraveCA_esplicito.Visible = false;
            //
            // comboBox1
            //
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(237, 63);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(43, 21);
            this.comboBox1.TabIndex = 24;
            //
            // label
            //
            this.label.AutoSize = true;
            this.label.Location = new System.Drawing.Point(157, 65);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(66, 13);
            this.label.TabIndex = 23;
            this.label.Text = "crit. progetto";
            //
            // txt_lunghezza
            //
            this.txt_lunghezza.Location = new System.Drawing.Point(237, 37);
            this.txt_lunghezza.Name = "txt_lunghezza";
            this.txt_lunghezza.Size = new System.Drawing.Size(43, 20);
            this.txt_lunghezza.TabIndex = 22;
            //
            // label17
            //
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(157, 43);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(78, 13);
            this.label17.TabIndex = 21;
            this.label17.Text = "lunghezza [cm]";
            //
            // label15
            //
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(10, 24);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(66, 13);
            this.label15.TabIndex = 20;
            this.label15.Text = "dati sezione:";
            //
            // txt_sezh
            //
            this.txt_sezh.Location = new System.Drawing.Point(98, 62);
            this.txt_sezh.Name = "txt_sezh";
            this.txt_sezh.Size = new System.Drawing.Size(44, 20);
            this.txt_sezh.TabIndex = 19;
            //
            // label13
            //
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(23, 69);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(63, 13);
            this.label13.TabIndex = 18;
            this.label13.Text = "altezza [cm]";
            //
            // txt_sezb
            //
            this.txt_sezb.Location = new System.Drawing.Point(98, 36);
            this.txt_sezb.Name = "txt_sezb";
            this.txt_sezb.Size = new System.Drawing.Size(44, 20);
            this.txt_sezb.TabIndex = 16;
            //
            // label16
            //
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(23, 43);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(53, 13);
            this.label16.TabIndex = 4;
            this.label16.Text = "base [cm]";
            //
            // gpArmature
            //
            this.gpArmature.Controls.Add(this.txtnw);
            this.gpArmature.Controls.Add(this.label14);
            this.gpArmature.Controls.Add(this.label12);
            this.gpArmature.Controls.Add(this.txtcoprif);
            this.gpArmature.Controls.Add(this.label11);
            this.gpArmature.Controls.Add(this.cbdstaffe);
            this.gpArmature.Controls.Add(this.label10);
            this.gpArmature.Controls.Add(this.cbdlong);
            this.gpArmature.Controls.Add(this.label9);
            this.gpArmature.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpArmature.Location = new System.Drawing.Point(0, 257);
            this.gpArmature.Name = "gpArmature";
            this.gpArmature.Size = new System.Drawing.Size(298, 84);
            this.gpArmature.TabIndex = 3;
            this.gpArmature.TabStop = false;
            this.gpArmature.Text = "Dati Armature esecutivo CDS";
            this.gpArmature.Visible = false;
            //
            // txtnw
            //
            this.txtnw.Location = new System.Drawing.Point(202, 50);
            this.txtnw.Name = "txtnw";
            this.txtnw.Size = new System.Drawing.Size(24, 20);
            this.txtnw.TabIndex = 19;
            this.txtnw.Text = "2";
            //
            // label14
            //
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(139, 52);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(54, 13);
            this.label14.TabIndex = 18;
            this.label14.Text = "n. braccia";
            //
            // label12
            //
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(229, 23);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(21, 13);
            this.label12.TabIndex = 17;
            this.label12.Text = "cm";
            //
            // txtcoprif
            //
            this.txtcoprif.Location = new System.Drawing.Point(202, 20);
            this.txtcoprif.Name = "txtcoprif";
            this.txtcoprif.Size = new System.Drawing.Size(24, 20);
            this.txtcoprif.TabIndex = 16;
            this.txtcoprif.Text = "2";
            //
            // label11
            //
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(139, 22);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(57, 13);
            this.label11.TabIndex = 4;
            this.label11.Text = "coperiferro";
            //
            // cbdstaffe
            //
            this.cbdstaffe.FormattingEnabled = true;
            this.cbdstaffe.Items.AddRange(new object[] {
            "6",
            "8",
            "10",
            "12"});
            this.cbdstaffe.Location = new System.Drawing.Point(79, 49);
            this.cbdstaffe.Name = "cbdstaffe";
            this.cbdstaffe.Size = new System.Drawing.Size(43, 21);
            this.cbdstaffe.TabIndex = 3;
            this.cbdstaffe.Text = "8";
            //
            // label10
            //
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(8, 52);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(61, 13);
            this.label10.TabIndex = 2;
            this.label10.Text = "diam. staffe";
            //
            // cbdlong
            //
            this.cbdlong.FormattingEnabled = true;
            this.cbdlong.Items.AddRange(new object[] {
            "12",
            "14",
            "16",
            "18",
            "20",
            "22",
            "24"});
            this.cbdlong.Location = new System.Drawing.Point(80, 19);
            this.cbdlong.Name = "cbdlong";
            this.cbdlong.Size = new System.Drawing.Size(42, 21);
            this.cbdlong.TabIndex = 1;
            this.cbdlong.Text = "12";
            //
            // label9
            //
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(8, 21);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(63, 13);
            this.label9.TabIndex = 0;
            this.label9.Text = "diam. longit.";
            //
            // gp2
            //
            this.gp2.Controls.Add(this.chkTabulato);
            this.gp2.Controls.Add(this.label8);
            this.gp2.Controls.Add(this.cboPiani);
            this.gp2.Controls.Add(this.txtElNum);
            this.gp2.Controls.Add(this.label7);
            this.gp2.Controls.Add(this.button1);
            this.gp2.Controls.Add(this.txt_filoFin);
            this.gp2.Controls.Add(this.label3);
            this.gp2.Controls.Add(this.txt_filoIn);
            this.gp2.Controls.Add(this.label2);
            this.gp2.Controls.Add(this.label1);
            this.gp2.Dock = System.Windows.Forms.DockStyle.Top;
            this.gp2.Location = new System.Drawing.Point(0, 130);
            this.gp2.Name = "gp2";
            this.gp2.Size = new System.Drawing.Size(298, 127);
            this.gp2.TabIndex = 2;
            this.gp2.TabStop = false;
            this.gp2.Text = "Individua elemento strutturale";
            //
            // chkTabulato
            //
            this.chkTabulato.AutoSize = true;
            this.chkTabulato.Location = new System.Drawing.Point(11, 94);
            this.chkTabulato.Name = "chkTabulato";
            this.chkTabulato.Size = new System.Drawing.Size(153, 17);
            this.chkTabulato.TabIndex = 19;
            this.chkTabulato.Text = "cerca anche tabulato verif.";
            this.chkTabulato.UseVisualStyleBackColor = true;
            //
            // label8
            //
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(133, 33);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(135, 13);
            this.label8.TabIndex = 18;
            this.label8.Text = "(solo per input da impalcati)";
            //
            // cboPiani
            //
            this.cboPiani.FormattingEnabled = true;
            this.cboPiani.Location = new System.Drawing.Point(50, 30);
            this.cboPiani.Name = "cboPiani";
            this.cboPiani.Size = new System.Drawing.Size(84, 21);
            this.cboPiani.TabIndex = 17;
            //
            // txtElNum
            //
            this.txtElNum.Location = new System.Drawing.Point(89, 64);
            this.txtElNum.Name = "txtElNum";
            this.txtElNum.Size = new System.Drawing.Size(45, 20);
            this.txtElNum.TabIndex = 15;
            //
            // label7
            //
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(13, 67);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(70, 13);
            this.label7.TabIndex = 14;
            this.label7.Text = "elemen. num.";
            //
            // button1
            //
            this.button1.Location = new System.Drawing.Point(170, 90);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(108, 22);
            this.button1.TabIndex = 6;
            this.button1.Text = "cerca elemento";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            //
            // txt_filoFin
            //
            this.txt_filoFin.Location = new System.Drawing.Point(322, 62);
            this.txt_filoFin.Name = "txt_filoFin";
            this.txt_filoFin.Size = new System.Drawing.Size(45, 20);
            this.txt_filoFin.TabIndex = 5;
            this.txt_filoFin.Visible = false;
            //
            // label3
            //
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(373, 34);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(48, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "filo finale";
            this.label3.Visible = false;
            //
            // txt_filoIn
            //
            this.txt_filoIn.Location = new System.Drawing.Point(322, 26);
            this.txt_filoIn.Name = "txt_filoIn";
            this.txt_filoIn.Size = new System.Drawing.Size(45, 20);
            this.txt_filoIn.TabIndex = 3;
            this.txt_filoIn.Visible = false;
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(373, 69);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(54, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "filo iniziale";
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 29);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(33, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "piano";
            //
            // gp1
            //
            this.gp1.Controls.Add(this.rbEStraveca);
            this.gp1.Controls.Add(this.rbESacciaio);
            this.gp1.Controls.Add(this.rbESlegno);
            this.gp1.Controls.Add(this.rbESmur);
            this.gp1.Dock = System.Windows.Forms.DockStyle.Top;
            this.gp1.Location = new System.Drawing.Point(0, 0);
            this.gp1.Name = "gp1";
            this.gp1.Size = new System.Drawing.Size(298, 130);
            this.gp1.TabIndex = 1;
            this.gp1.TabStop = false;
            this.gp1.Text = "Elementi strutturali da verificare (da progetto CDS)";
            //
            // rbEStraveca
            //
            this.rbEStraveca.AutoSize = true;
            this.rbEStraveca.Checked = true;
            this.rbEStraveca.Location = new System.Drawing.Point(12, 98);
            this.rbEStraveca.Name = "rbEStraveca";
            this.rbEStraveca.Size = new System.Drawing.Size(81, 17);
            this.rbEStraveca.TabIndex = 3;
            this.rbEStraveca.TabStop = true;
            this.rbEStraveca.Text = "trave in c.a.";
            this.rbEStraveca.UseVisualStyleBackColor = true;
            //
            // rbESacciaio
            //
            this.rbESacciaio.AutoSize = true;
            this.rbESacciaio.Enabled = false;
            this.rbESacciaio.Location = new System.Drawing.Point(12, 75);
            this.rbESacciaio.Name = "rbESacciaio";
            this.rbESacciaio.Size = new System.Drawing.Size(97, 17);
            this.rbESacciaio.TabIndex = 2;
            this.rbESacciaio.Text = "trave in acciaio";
            this.rbESacciaio.UseVisualStyleBackColor = true;
            //
            // rbESlegno
            //
            this.rbESlegno.AutoSize = true;
            this.rbESlegno.Enabled = false;
            this.rbESlegno.Location = new System.Drawing.Point(12, 52);
            this.rbESlegno.Name = "rbESlegno";
            this.rbESlegno.Size = new System.Drawing.Size(89, 17);
            this.rbESlegno.TabIndex = 1;
            this.rbESlegno.Text = "trave in legno";
            this.rbESlegno.UseVisualStyleBackColor = true;
            //
            // rbESmur
            //
            this.rbESmur.AutoSize = true;
            this.rbESmur.Enabled = false;
            this.rbESmur.Location = new System.Drawing.Point(12, 29);
            this.rbESmur.Name = "rbESmur";
            this.rbESmur.Size = new System.Drawing.Size(241, 17);
            this.rbESmur.TabIndex = 0;
            this.rbESmur.Text = "setto o asta in muratura (ver sisma ortogonale)";
            this.rbESmur.UseVisualStyleBackColor = true;
            //
            // spliC_RtbVdpro
            //
            this.spliC_RtbVdpro.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spliC_RtbVdpro.Location = new System.Drawing.Point(0, 0);
            this.spliC_RtbVdpro.Name = "spliC_RtbVdpro";
            this.spliC_RtbVdpro.Orientation = System.Windows.Forms.Orientation.Horizontal;
            //
            // spliC_RtbVdpro.Panel1
            //
            this.spliC_RtbVdpro.Panel1.Controls.Add(this.RTBtop);
            //
            // spliC_RtbVdpro.Panel2
            //
            this.spliC_RtbVdpro.Panel2.Controls.Add(this.splitContainerVDRB);
            this.spliC_RtbVdpro.Size = new System.Drawing.Size(271, 478);
            this.spliC_RtbVdpro.SplitterDistance = 156;
            this.spliC_RtbVdpro.TabIndex = 0;
            //
            // RTBtop
            //
            this.RTBtop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RTBtop.Location = new System.Drawing.Point(0, 0);
            this.RTBtop.Name = "RTBtop";
            this.RTBtop.Size = new System.Drawing.Size(271, 156);
            this.RTBtop.TabIndex = 0;
            this.RTBtop.Text = "";
            //
            // splitContainerVDRB
            //
            this.splitContainerVDRB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerVDRB.Location = new System.Drawing.Point(0, 0);
            this.splitContainerVDRB.Name = "splitContainerVDRB";
            this.splitContainerVDRB.Orientation = System.Windows.Forms.Orientation.Horizontal;
            //
            // splitContainerVDRB.Panel1
            //
            this.splitContainerVDRB.Panel1.Controls.Add(this.VD1);
            //
            // splitContainerVDRB.Panel2
            //
            this.splitContainerVDRB.Panel2.Controls.Add(this.RTB2);
            this.splitContainerVDRB.Size = new System.Drawing.Size(271, 318);
            this.splitContainerVDRB.SplitterDistance = 241;
            this.splitContainerVDRB.TabIndex = 1;
            //
            // VD1
            //
            this.VD1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.VD1.Enabled = true;
            this.VD1.Location = new System.Drawing.Point(0, 0);
            this.VD1.Name = "VD1";
            this.VD1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("VD1.OcxState")));
            this.VD1.Size = new System.Drawing.Size(271, 241);
            this.VD1.TabIndex = 0;
            //
            // RTB2
            //
            this.RTB2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RTB2.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RTB2.Location = new System.Drawing.Point(0, 0);
            this.RTB2.Name = "RTB2";
            this.RTB2.Size = new System.Drawing.Size(271, 73);
            this.RTB2.TabIndex = 0;
            this.RTB2.Text = "tabulato di verifica CDS";
            //
            // splitContainerTVPG
            //
            this.splitContainerTVPG.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerTVPG.Location = new System.Drawing.Point(0, 0);
            this.splitContainerTVPG.Name = "splitContainerTVPG";
            this.splitContainerTVPG.Orientation = System.Windows.Forms.Orientation.Horizontal;
            //
            // splitContainerTVPG.Panel1
            //
            this.splitContainerTVPG.Panel1.Controls.Add(this.TV1);
            this.splitContainerTVPG.Panel1Collapsed = true;
            //
            // splitContainerTVPG.Panel2
            //
            this.splitContainerTVPG.Panel2.Controls.Add(this.splitContainerGB1_PG);
            this.splitContainerTVPG.Size = new System.Drawing.Size(272, 478);
            this.splitContainerTVPG.SplitterDistance = 74;
            this.splitContainerTVPG.TabIndex = 0;
            //
            // TV1
            //
            this.TV1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TV1.Location = new System.Drawing.Point(0, 0);
            this.TV1.Name = "TV1";
            this.TV1.Size = new System.Drawing.Size(150, 74);
            this.TV1.TabIndex = 0;
            //
            // splitContainerGB1_PG
            //
            this.splitContainerGB1_PG.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerGB1_PG.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainerGB1_PG.Location = new System.Drawing.Point(0, 0);
            this.splitContainerGB1_PG.Name = "splitContainerGB1_PG";
            this.splitContainerGB1_PG.Orientation = System.Windows.Forms.Orientation.Horizontal;
            //
            // splitContainerGB1_PG.Panel1
            //
            this.splitContainerGB1_PG.Panel1.Controls.Add(this.PG1);
            //
            // splitContainerGB1_PG.Panel2
            //
            this.splitContainerGB1_PG.Panel2.Controls.Add(this.groupBox1);
            this.splitContainerGB1_PG.Panel2Collapsed = true;
            this.splitContainerGB1_PG.Size = new System.Drawing.Size(272, 478);
            this.splitContainerGB1_PG.SplitterDistance = 429;
            this.splitContainerGB1_PG.TabIndex = 4;
            //
            // PG1
            //
            this.PG1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PG1.Location = new System.Drawing.Point(0, 0);
            this.PG1.Name = "PG1";
            this.PG1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("PG1.OcxState")));
            this.PG1.Size = new System.Drawing.Size(272, 478);
            this.PG1.TabIndex = 2;
            this.PG1.ValueChanged += new AxXtremePropertyGrid._DPropertyGridEvents_ValueChangedEventHandler(this.PG1_ValueChanged);
            //
            // groupBox1
            //
            this.groupBox1.Controls.Add(this.butt_null);
            this.groupBox1.Controls.Add(this.butTabCDS);
            this.groupBox1.Controls.Add(this.button2);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(150, 46);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            //
            // butt_null
            //
            this.butt_null.Location = new System.Drawing.Point(211, 14);
            this.butt_null.Name = "butt_null";
            this.butt_null.Size = new System.Drawing.Size(58, 22);
            this.butt_null.TabIndex = 25;
            this.butt_null.Text = "button3";
            this.butt_null.UseVisualStyleBackColor = true;
            this.butt_null.Visible = false;
            //
            // butTabCDS
            //
            this.butTabCDS.CausesValidation = false;
            this.butTabCDS.Location = new System.Drawing.Point(69, 8);
            this.butTabCDS.Name = "butTabCDS";
            this.butTabCDS.Size = new System.Drawing.Size(129, 24);
            this.butTabCDS.TabIndex = 8;
            this.butTabCDS.Text = "cerca tabulato verifca";
            this.butTabCDS.UseVisualStyleBackColor = true;
            this.butTabCDS.Visible = false;
            this.butTabCDS.Click += new System.EventHandler(this.butTabCDS_Click);
            //
            // button2
            //
            this.button2.Location = new System.Drawing.Point(6, 10);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(57, 22);
            this.button2.TabIndex = 7;
            this.button2.Text = "cerca";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Visible = false;
            this.button2.Click += new System.EventHandler(this.button2_Click_1);
            //
            // frmR102
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(849, 524);
            this.Controls.Add(this.splitCMain);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "frmR102";
            this.Text = "Procedura assistita punto F - Rel. 10.2";
            this.Load += new System.EventHandler(this.frmR102_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmR102_FormClosing);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.splitCMain.Panel1.ResumeLayout(false);
            this.splitCMain.Panel2.ResumeLayout(false);
            this.splitCMain.ResumeLayout(false);
            this.splitC_Impostazioni.Panel1.ResumeLayout(false);
            this.splitC_Impostazioni.Panel2.ResumeLayout(false);
            this.splitC_Impostazioni.ResumeLayout(false);
            this.gpTraveCA_esplicito.ResumeLayout(false);
            this.gpTraveCA_esplicito.PerformLayout();
            this.gpArmature.ResumeLayout(false);
            this.gpArmature.PerformLayout();
            this.gp2.ResumeLayout(false);
            this.gp2.PerformLayout();
            this.gp1.ResumeLayout(false);
            this.gp1.PerformLayout();
            this.spliC_RtbVdpro.Panel1.ResumeLayout(false);
            this.spliC_RtbVdpro.Panel2.ResumeLayout(false);
            this.spliC_RtbVdpro.ResumeLayout(false);
            this.splitContainerVDRB.Panel1.ResumeLayout(false);
            this.splitContainerVDRB.Panel2.ResumeLayout(false);
            this.splitContainerVDRB.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.VD1)).EndInit();
            this.splitContainerTVPG.Panel1.ResumeLayout(false);
            this.splitContainerTVPG.Panel2.ResumeLayout(false);
            this.splitContainerTVPG.ResumeLayout(false);
            this.splitContainerGB1_PG.Panel1.ResumeLayout(false);
            this.splitContainerGB1_PG.Panel2.ResumeLayout(false);
            this.splitContainerGB1_PG.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PG1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
