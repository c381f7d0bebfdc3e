/*
 * Lets the user review and edit material records for reinforced concrete (CA), masonry, timber and
 * steel, taken from the MATERIALI node of an input XML file, and then copy them into a materials
 * file. On load, Carica_Classi_esposizione fills Classi_esposizione from the data file.
 * carica_dati_materiali then builds the tree, adds looked-up values to every CA record and writes
 * the MATERIALI contents to the working file fileXMLTemp. Selecting a record node passes its
 * "mat|group|index" tag to PG1_compila, which reloads that file, shows one record in PG1 and saves
 * the file back. PG1_ValueChanged writes each edit into the file and rebuilds the grid. The save
 * menu copies the working file over frmMain.fileXML_Materiali, and the cancel menu rebuilds the
 * working file from the input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.ComponentModel;
using XtremePropertyGrid;

namespace briraDor
{
    /// <summary>
    /// The form keeps no XML document between events. Its shared state is the enum tables that turn
    /// grid indexes back into text, the exposure table loaded at start, the mode string and the
    /// path of the working file. Every handler reloads that file, edits it and saves it again.
    /// </summary>
    public class frmMateriali : System.Windows.Forms.Form
    {
        /// <summary>
        /// Designer container. InitializeComponent never assigns it, so Dispose only passes through
        /// to base.Dispose unless something else fills it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Signature of the outgoing notification. salva raises it with the action "genera_RM", an
        /// empty tag and a null object.
        /// </summary>
        public delegate void Communicate(string action, string tag, Object obj);
        /// <summary>
        /// Raised only from salva when the user chooses to regenerate. It is invoked directly,
        /// without a null check, so a subscriber must be attached before the save menu is used, or
        /// the call throws NullReferenceException.
        /// </summary>
        public event Communicate CommunicateEvent;

        #region Destroy
        /// <summary>
        /// Standard dispose pattern: the designer container is released only on the disposing path,
        /// and the base form then frees its own window resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Componenti windows
        /// <summary>
        /// Layout: TV fills the left pane. The right pane is split horizontally. The top half holds
        /// PG1 beside RTBLeft, which PG1_compila fills with check messages. The bottom half holds
        /// PanelReport, which contains RTB1.
        /// </summary>
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem salvaIDatiToolStripMenuItem;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Panel PanelReport;
        private System.Windows.Forms.RichTextBox RTB1;
        private System.Windows.Forms.SplitContainer splitContainerRight;
        /// <summary>
        /// Grid control. Its Tag holds the tag of the record on show. Each item's Tag names the XML
        /// attribute the item edits, or "NO" for values that are only displayed; PG1_ValueChanged
        /// relies on both.
        /// </summary>
        private AxXtremePropertyGrid.AxPropertyGrid PG1;
        private System.Windows.Forms.SplitContainer splitContainer_PG_help;
        /// <summary>
        /// Tree of records. The root node has no Tag, group nodes carry the XML element name, and
        /// record nodes carry "mat|&lt;group&gt;|&lt;child index&gt;".
        /// </summary>
        private System.Windows.Forms.TreeView TV;
        private System.Windows.Forms.RichTextBox RTBLeft;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem esciToolStripMenuItem;

        /// <summary>
        /// Builds the control tree. Each SuspendLayout or BeginInit call is paired with a
        /// ResumeLayout or EndInit at the end, so the nested split containers and the hosted grid
        /// lay out once, after all properties are set. The event hookups here are the only link to
        /// the handlers: form Load, tree AfterSelect, grid ValueChanged and VerbClick, and the
        /// Click events of the two menus.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMateriali));
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.salvaIDatiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.esciToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.TV = new System.Windows.Forms.TreeView();
            this.splitContainerRight = new System.Windows.Forms.SplitContainer();
            this.splitContainer_PG_help = new System.Windows.Forms.SplitContainer();
            this.PG1 = new AxXtremePropertyGrid.AxPropertyGrid();
            this.RTBLeft = new System.Windows.Forms.RichTextBox();
            this.PanelReport = new System.Windows.Forms.Panel();
            this.RTB1 = new System.Windows.Forms.RichTextBox();
            this.menuStrip1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainerRight.Panel1.SuspendLayout();
            this.splitContainerRight.Panel2.SuspendLayout();
            this.splitContainerRight.SuspendLayout();
            this.splitContainer_PG_help.Panel1.SuspendLayout();
            this.splitContainer_PG_help.Panel2.SuspendLayout();
            this.splitContainer_PG_help.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PG1)).BeginInit();
            this.PanelReport.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.Location = new System.Drawing.Point(0, 478);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(748, 22);
            this.statusStrip1.TabIndex = 0;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.salvaIDatiToolStripMenuItem,
            this.esciToolStripMenuItem,
            this.toolStripMenuItem1});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(748, 24);
            this.menuStrip1.TabIndex = 1;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // salvaIDatiToolStripMenuItem
            // 
            this.salvaIDatiToolStripMenuItem.Name = "salvaIDatiToolStripMenuItem";
            this.salvaIDatiToolStripMenuItem.Size = new System.Drawing.Size(177, 20);
            this.salvaIDatiToolStripMenuItem.Text = "salva e importa i dati nella RM";
            this.salvaIDatiToolStripMenuItem.Click += new System.EventHandler(this.salvaIDatiToolStripMenuItem_Click);
            // 
            // esciToolStripMenuItem
            // 
            this.esciToolStripMenuItem.Name = "esciToolStripMenuItem";
            this.esciToolStripMenuItem.Size = new System.Drawing.Size(115, 20);
            this.esciToolStripMenuItem.Text = "annulla modifiche";
            this.esciToolStripMenuItem.Click += new System.EventHandler(this.esciToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(24, 20);
            this.toolStripMenuItem1.Text = "?";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 24);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.TV);
            this.splitContainer1.Panel2.Controls.Add(this.splitContainerRight);
            this.splitContainer1.Size = new System.Drawing.Size(748, 454);
            this.splitContainer1.SplitterDistance = 226;
            this.splitContainer1.TabIndex = 2;
            // 
            // TV
            // 
            this.TV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TV.Location = new System.Drawing.Point(0, 0);
            this.TV.Name = "TV";
            this.TV.Size = new System.Drawing.Size(226, 454);
            this.TV.TabIndex = 0;
            this.TV.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TV_AfterSelect);
            // 
            // splitContainerRight
            // 
            this.splitContainerRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerRight.Location = new System.Drawing.Point(0, 0);
            this.splitContainerRight.Name = "splitContainerRight";
            this.splitContainerRight.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainerRight.Panel1.Controls.Add(this.splitContainer_PG_help);
            this.splitContainerRight.Panel2.Controls.Add(this.PanelReport);
            this.splitContainerRight.Size = new System.Drawing.Size(518, 454);
            this.splitContainerRight.SplitterDistance = 358;
            this.splitContainerRight.TabIndex = 2;
            // 
            // splitContainer_PG_help
            // 
            this.splitContainer_PG_help.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer_PG_help.Location = new System.Drawing.Point(0, 0);
            this.splitContainer_PG_help.Name = "splitContainer_PG_help";
            this.splitContainer_PG_help.Panel1.Controls.Add(this.PG1);
            this.splitContainer_PG_help.Panel2.Controls.Add(this.RTBLeft);
            this.splitContainer_PG_help.Size = new System.Drawing.Size(518, 358);
            this.splitContainer_PG_help.SplitterDistance = 291;
            this.splitContainer_PG_help.TabIndex = 0;
            // 
            // PG1
            // 
            this.PG1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PG1.Location = new System.Drawing.Point(0, 0);
            this.PG1.Name = "PG1";
            this.PG1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("PG1.OcxState")));
            this.PG1.Size = new System.Drawing.Size(291, 358);
            this.PG1.TabIndex = 0;
            this.PG1.ValueChanged += new AxXtremePropertyGrid._DPropertyGridEvents_ValueChangedEventHandler(this.PG1_ValueChanged);
            this.PG1.VerbClick += new AxXtremePropertyGrid._DPropertyGridEvents_VerbClickEventHandler(this.PG1_VerbClick);
            // 
            // RTBLeft
            // 
            this.RTBLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RTBLeft.Location = new System.Drawing.Point(0, 0);
            this.RTBLeft.Name = "RTBLeft";
            this.RTBLeft.Size = new System.Drawing.Size(223, 358);
            this.RTBLeft.TabIndex = 0;
            this.RTBLeft.Text = "";
            // 
            // PanelReport
            // 
            this.PanelReport.AutoScroll = true;
            this.PanelReport.Controls.Add(this.RTB1);
            this.PanelReport.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PanelReport.Location = new System.Drawing.Point(0, 25);
            this.PanelReport.Name = "PanelReport";
            this.PanelReport.Size = new System.Drawing.Size(518, 67);
            this.PanelReport.TabIndex = 1;
            // 
            // RTB1
            // 
            this.RTB1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RTB1.Location = new System.Drawing.Point(0, 0);
            this.RTB1.Name = "RTB1";
            this.RTB1.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedHorizontal;
            this.RTB1.Size = new System.Drawing.Size(518, 67);
            this.RTB1.TabIndex = 0;
            this.RTB1.Text = "REPORT:";
            // 
            // frmMateriali
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(748, 500);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "frmMateriali";
            this.Text = "Dati Materiali";
            this.Load += new System.EventHandler(this.frmCLS_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainerRight.Panel1.ResumeLayout(false);
            this.splitContainerRight.Panel2.ResumeLayout(false);
            this.splitContainerRight.ResumeLayout(false);
            this.splitContainer_PG_help.Panel1.ResumeLayout(false);
            this.splitContainer_PG_help.Panel2.ResumeLayout(false);
            this.splitContainer_PG_help.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PG1)).EndInit();
            this.PanelReport.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Path of the working copy, read from frmMain once when the type is first initialised.
        /// salva reads frmMain.fileXML_TempMateriali directly, so both must name the same file for
        /// saved edits to reach the output.
        /// </summary>
        static public string fileXMLTemp = frmMain.fileXML_TempMateriali;

        /// <summary>
        /// Tag of the record last edited. PG1_ValueChanged copies it from PG1.Tag and passes it
        /// back to PG1_compila to rebuild the same record.
        /// </summary>
        public string mode = "";

        /// <summary>
        /// The order is part of the contract: each entry's index is the enum value stored in the
        /// grid, and PG1_ValueChanged maps that index back to this text. "PROVINI" must stay last,
        /// because any stored class containing "prov" is shown as index Length - 1.
        /// </summary>
        public string[] Classi_CLS = { "C8/10", "C12/15", "C16/20", "C20/25", "C25/30", "C28/35", "C30/37", "C32/40", "C35/45", "C40/50", "C45/55", "C50/60", "C55/67", "C60/75", "C70/85", "PROVINI" };
        /// <summary>
        /// Used like Classi_CLS: the index is the enum value, and "PROVINI" is last so that
        /// specimen-based steel maps to Length - 1.
        /// </summary>
        public string[] Classi_Acciaio = { "B450C", "S400", "S500", "FeB 38 k", "FeB 44 k", "PROVINI" };
        /// <summary>
        /// Maps the consistency enum index back to a name. PG1_compila builds that enum from the
        /// children of CLASSI_CONSISTENZA in the data file, using each child's position, so the two
        /// agree only when that file lists S1 to S5 in this order and has no other children in
        /// front of them.
        /// </summary>
        public string[] Classi_Consistenza = { "S1", "S2", "S3", "S4", "S5" };
        /// <summary>
        /// The four cement lists share one shape. Index 0 "non indicato" means "not given", and
        /// Denom_tipo_cemento turns it into an empty part of the name. The other entries are
        /// matched as substrings of the stored cement type when the grid is built.
        /// </summary>
        public string[] Arr_cemento_tipo = { "non indicato", "I", "II", "III", "IV", "V" };
        public string[] Arr_cemento_sottotipo = { "non indicato", "A", "B" };
        public string[] Arr_cemento_classeR = { "non indicato", "32,5", "42,5", "52,5" };
        public string[] Arr_cemento_RN = { "non indicato", "R", "N" };
        public string[] Tipo_Armature = { "nessuna", "SENSIBILE", "POCO SENSIBILE" };
        /// <summary>
        /// One row per exposure class, in data-file order, filled by Carica_Classi_esposizione.
        /// Only column 0 (the name) is set; columns 1 to 3 stay null. The row index is the enum
        /// value of the exposure item, and PG1_ValueChanged reads the name back from column 0.
        /// </summary>
        public string[,] Classi_esposizione;

        #region funzioni Base

        public frmMateriali()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Order matters: the exposure table must exist before any CA record is shown, because
        /// PG1_compila calls Classi_esposizione.GetLength(0). If the data file is missing, the
        /// table stays null.
        /// </summary>
        private void frmCLS_Load(object sender, EventArgs e)
        {
            Carica_Classi_esposizione();
            carica_dati_materiali();
        }

        private void leggiDatiMaterialiToolStripMenuItem_Click(object sender, EventArgs e)
        {
          
        }
        #endregion

        #region carica_tabelle
        // Carica dal file dati RM parametri classi esposizione
        private void Carica_Classi_esposizione()
        {
            // Without the data file only a message is shown and Classi_esposizione remains null.
            if (!System.IO.File.Exists(frmMain.fileXML_Dati))
            {
                MessageBox.Show("Attenzione! Impossibile leggere la relazione sui materiali (RM).\n File dati non trovato");
            }
            else
            {
                XmlDocument FileXml_DatiVar = new XmlDocument();
                FileXml_DatiVar.Load(frmMain.fileXML_Dati);
                // Takes the last top-level child as the root. This steps past an XML declaration
                // or any comments that come before the document element.
                XmlNode node = FileXml_DatiVar.ChildNodes[FileXml_DatiVar.ChildNodes.Count - 1];
                if (node == null)
                {
                    MessageBox.Show("Attenzione! Impossibile leggere la relazione sui materiali (RM).\n File dati vuoto");
                    return;
                }
                else
                {
                    // Every CLASSI_ESPOSIZIONE/classe element becomes one row, in document order;
                    // that order fixes the enum indexes in the grid. With no matching elements the
                    // table is created with zero rows.
                    XmlNodeList lst_nodi = node.SelectNodes("CLASSI_ESPOSIZIONE/classe");
                    int nacc = lst_nodi.Count;
                    // Four columns are reserved per row, although only the name column is written
                    // below.
                    int mmaxrig = 4;

                    Classi_esposizione = new string[nacc, mmaxrig]; //  dimensioniamo la tabella in maniera adeguata

                    for (int n = 0; n < nacc; n++)
                    {
                        string nome = "";
                        // A class without a nome attribute still takes a row and an index, with an
                        // empty name.
                        if (lst_nodi.Item(n).Attributes.GetNamedItem("nome") != null) nome = lst_nodi.Item(n).Attributes.GetNamedItem("nome").Value;

                        Classi_esposizione[n, 0] = nome;

                    }

                }
            }
        }

        #endregion

        #region carica dati

        /// <summary>
        /// Rebuilds the tree and the working file from scratch. It needs three files, the input
        /// (frmMain.fileCDSxml_Input), the data file with the exposure and consistency tables, and
        /// the project file, and it stops with a message at the first one missing. It then walks
        /// MATERIALI, adds attributes to CA records in memory, and writes only MATERIALI's contents
        /// to fileXMLTemp; the input file itself is never saved.
        /// </summary>
        private void carica_dati_materiali()
        {
            string file = frmMain.fileCDSxml_Input;
            if (!File.Exists(file))
            {
                MessageBox.Show("Attenzione! Impossibile leggere i dati di input.\n Provare a ricaricare i dati di input CDS");
                return;
            }
            XmlDocument xdoc = new XmlDocument();
            xdoc.Load(file);
            // The last top-level child is used as the document element. The second line uses the
            // first child if the last one comes back null while the list is not empty.
            XmlNode root = xdoc.ChildNodes[xdoc.ChildNodes.Count - 1];
            if (root == null && xdoc.ChildNodes.Count > 0) root = xdoc.ChildNodes[0];

            if (root == null)
            {
                MessageBox.Show("Attenzione! Impossibile leggere i dati di input.");
                return;
            }

            // Every record lives under MATERIALI, so without it there is nothing to show.
            XmlNode materiali = root.SelectSingleNode("MATERIALI");
            if (materiali == null)
            {
                MessageBox.Show("Attenzione! Impossibile leggere i dati di input.\n Mancano i dati sui materiali");
                return;
            }
            if (!File.Exists(frmMain.fileXML_Dati))
            {
                MessageBox.Show("Attenzione! Impossibile leggere la relazione sui materiali (RM).\n File dati non trovato");
                return;
            }
            XmlDocument xdocdat = new XmlDocument();
            xdocdat.Load(frmMain.fileXML_Dati);
            // Loaded again here, separately from Carica_Classi_esposizione, because the CA loop
            // below runs XPath lookups against this root for exposure and consistency data.
            XmlNode node = xdocdat.ChildNodes[xdocdat.ChildNodes.Count - 1];
            if (node == null)
            {
                MessageBox.Show("Attenzione! Impossibile leggere la relazione sui materiali (RM).\n File dati vuoto");
                return;
            }
            if (!File.Exists(frmMain.fileXML_DatiProgetto))
            {
                MessageBox.Show("Attenzione! Impossibile leggere la relazione sui materiali (RM).\n File dati progetto non trovato");
                return;
            }
            XmlDocument xdocdati = new XmlDocument();
            xdocdati.Load(frmMain.fileXML_DatiProgetto);
            XmlNode meta = xdocdati.ChildNodes[xdocdati.ChildNodes.Count - 1];
            if (node == null)
            {
                MessageBox.Show("Attenzione! Impossibile leggere la relazione sui materiali (RM).\n File dati progetto vuoto");
                return;
            }
            // The project file must contain RELAZIONI/RM. Its tipo_relazione attribute defaults to
            // "sintetica" when absent.
            XmlNode nodM = meta.SelectSingleNode("RELAZIONI/RM");
            if (nodM == null)
            {
                MessageBox.Show("Attenzione! Impossibile creare la relazione sui materiali (RM).\n dati progetto RM non trovati");
                return;
            }

            string tipo_relaz = "sintetica";
            if (nodM.Attributes.GetNamedItem("tipo_relazione") != null)
            {
                tipo_relaz = nodM.Attributes.GetNamedItem("tipo_relazione").Value;
            }




            // Scratch strings reused across the group branches. tmp2 and tmp3 in particular are
            // overwritten by each branch in turn, so their meaning changes from line to line.
            String valore = "";
            String menuTextTmp = "";
            int cont = 0;

            String tmp1 = "";
            String tmp2 = "";
            String tmp3 = "";

            String def_condiz_ambiente = "";

            Double kdmax = 0;


            // materiali ###################################################################################
            TV.Nodes.Clear();
            // One root node, MATERIALI. Each child element of the input MATERIALI becomes a group
            // whose key and Tag are the element name, except children named "tabella", which get
            // no node.
            TreeNode MyTreeNode = TV.Nodes.Add("MATERIALI", "MATERIALI");
            foreach (XmlNode nodo in materiali.ChildNodes)
            {
                tmp2 = nodo.Name;
                menuTextTmp = tmp2;
                // For CA only the caption changes. The key and Tag stay "CA", which becomes the
                // group part of every CA record tag and the XPath name that PG1_compila and
                // PG1_ValueChanged select.
                if (menuTextTmp == "CA") menuTextTmp = "CEMENTO ARMATO";
                if (tmp2 == "tabella") { continue; }
                TreeNode miomenu = MyTreeNode.Nodes.Add(tmp2, menuTextTmp);
                miomenu.Tag = tmp2;

                if (menuTextTmp == "CEMENTO ARMATO")
                {
                    tmp3 = "";

                    // inseriamo il magrone nel calcestruzzo
                    XmlNode telemento_1 =xdoc.CreateElement("materiale");
                    // The new lean-concrete (magrone) record is inserted as the first child, so it
                    // appears first and takes index 0. Every existing record shifts by one, and
                    // the indexes stored in record tags count from this node. It exists only in
                    // memory and in the working file written at the end, and each reload adds it
                    // again to a freshly read input.
                    nodo.InsertBefore(telemento_1,nodo.FirstChild);
                    ((System.Xml.XmlElement)telemento_1).SetAttribute("elemento", "magrone sottofondazione");
                    ((System.Xml.XmlElement)telemento_1).SetAttribute("crit_prog", "");
                    ((System.Xml.XmlElement)telemento_1).SetAttribute("num_archivio", "");
                    ((System.Xml.XmlElement)telemento_1).SetAttribute("Classe_CLS", "C12/15");
                    ((System.Xml.XmlElement)telemento_1).SetAttribute("tipo_cemento", "CEM - IIA 32.5 R");
                    ((System.Xml.XmlElement)telemento_1).SetAttribute("Classe_Acciaio", "");
                    ((System.Xml.XmlElement)telemento_1).SetAttribute("Tipo_Ambiente", "X0");
                    ((System.Xml.XmlElement)telemento_1).SetAttribute("Tipo_Armatura", "");
                    ((System.Xml.XmlElement)telemento_1).SetAttribute("Elem", "FOND.");


                    // Declared once per CA group, not per record. When a record lacks one of these
                    // attributes, the value read from the previous record is kept. Only tmp1 and
                    // tmp_cross are reset for each record.
                    String tmp_elemento = "";
                    String tmp_Classe_CLS = "";
                    String tmp_Classe_Acciaio = "";
                    String tmp_Tipo_Armatura = "";
                    String tmp_TipoAmb="";
                    String tmp_Copr_ferr= "";
                    String tmp_Copr_staf = "";
                    String tmp_Crit_Nro = "";
                    String tmp_cross = "";
                    String tmp_copriferro = "";
                    String tmp_classe_consistenza="";
                    String tmp_classe_resistenza_minima = "";

                    cont = 0;
                    // cont is the position in nodo.ChildNodes. The same number goes into the tree
                    // tag and later indexes ChildNodes in PG1_compila and SelectNodes(group +
                    // "/materiale") in PG1_ValueChanged. Those two agree while every child of the
                    // group is a materiale element.
                    for (; cont < nodo.ChildNodes.Count; cont++)
                    {
                        XmlNode nodo2 = nodo.ChildNodes[cont];
                        tmp1 = "";
                        if (nodo2.Attributes.GetNamedItem("elemento") != null) tmp1 = nodo2.Attributes.GetNamedItem("elemento").Value;
                        tmp_cross = "";
                        if (nodo2.Attributes.GetNamedItem("Elem") != null) tmp_cross = nodo2.Attributes.GetNamedItem("Elem").Value;

                        if (nodo2.Attributes.GetNamedItem("elemento") != null) tmp_elemento = nodo2.Attributes.GetNamedItem("elemento").Value;
                        if (nodo2.Attributes.GetNamedItem("Classe_CLS") != null) tmp_Classe_CLS = nodo2.Attributes.GetNamedItem("Classe_CLS").Value;
                        if (nodo2.Attributes.GetNamedItem("Classe_Acciaio") != null) tmp_Classe_Acciaio = nodo2.Attributes.GetNamedItem("Classe_Acciaio").Value;
                        if (nodo2.Attributes.GetNamedItem("Tipo_Armatura") != null) tmp_Tipo_Armatura = nodo2.Attributes.GetNamedItem("Tipo_Armatura").Value;
                        if (nodo2.Attributes.GetNamedItem("Tipo_Ambiente") != null) tmp_TipoAmb = nodo2.Attributes.GetNamedItem("Tipo_Ambiente").Value;
                   

                        // Normalises the exposure name: "ORDIN." is removed, and only the text
                        // before the first '/' is kept. Example: "ORDIN. XC2/XC3" becomes
                        // "XC2/XC3" after Replace and Trim, then "XC2" after Split. A value
                        // without '/' is kept whole.
                        tmp_TipoAmb = tmp_TipoAmb.Replace("ORDIN.", "").Trim();
                        string[] arr = tmp_TipoAmb.Split('/');
                        tmp_TipoAmb = arr[0];


                        // Looks up the normalised name among the exposure classes of the data
                        // file. On a match, the class's gruppo attribute, descrizione_ambiente
                        // text and esempio text are copied onto the record as the
                        // classe_esposizione_* attributes used further on.
                        XmlNode classe_esp = node.SelectSingleNode("CLASSI_ESPOSIZIONE/classe[@nome='" + tmp_TipoAmb + "']");
                        tmp2 = "";
                        if (classe_esp != null)
                        {
                            valore = "";
                            if (classe_esp.Attributes.GetNamedItem("gruppo") != null) valore = classe_esp.Attributes.GetNamedItem("gruppo").Value;
                            ((System.Xml.XmlElement)nodo2).SetAttribute("classe_esposizione_gruppo", valore);
                            XmlNode nodo_descr = classe_esp.SelectSingleNode("descrizione_ambiente");
                            valore = "";
                            if (nodo_descr != null)
                            {
                                valore = nodo_descr.InnerText;
                            }
                            def_condiz_ambiente = "";

                            nodo_descr = classe_esp.SelectSingleNode("esempio");
                            if (nodo_descr != null)
                            {
                                def_condiz_ambiente = nodo_descr.InnerText;
                            }
                        }
                        ((System.Xml.XmlElement)nodo2).SetAttribute("classe_esposizione_descr", valore);
                        ((System.Xml.XmlElement)nodo2).SetAttribute("classe_esposizione_esempio", def_condiz_ambiente);


                        if (nodo2.Attributes.GetNamedItem("Copr_ferr") != null) tmp_Copr_ferr = nodo2.Attributes.GetNamedItem("Copr_ferr").Value;
                        if (nodo2.Attributes.GetNamedItem("Copr_staf") != null) tmp_Copr_staf = nodo2.Attributes.GetNamedItem("Copr_staf").Value;
                        if (nodo2.Attributes.GetNamedItem("Crit_Nro") != null) tmp_Crit_Nro = nodo2.Attributes.GetNamedItem("Crit_Nro").Value;


                        // Cover value used for defaults: Copr_staf when it is non-empty, otherwise
                        // Copr_ferr.
                        tmp3 = tmp_Copr_staf;
                        if (tmp_Copr_staf == "") tmp3 = tmp_Copr_ferr;

                        // copriferro is created only when it is missing and refilled only when it
                        // is empty, so a value already present on the record is kept.
                        if (nodo2.Attributes.GetNamedItem("copriferro") == null)
                        {
                            tmp_copriferro = tmp3;
                          ((System.Xml.XmlElement)nodo2).SetAttribute("copriferro", tmp_copriferro);
                        }

                        tmp_copriferro = nodo2.Attributes.GetNamedItem("copriferro").Value;
                        if (tmp_copriferro == "") ((System.Xml.XmlElement)nodo2).SetAttribute("copriferro", tmp3);

                       tmp_copriferro = nodo2.Attributes.GetNamedItem("copriferro").Value;
                    

                        // Defaults for records that lack them: cement "CEM II/A - 42,5R" and
                        // consistency "S4". The grid reads both attributes directly, so they must
                        // exist before a CA record is shown.
                        if (nodo2.Attributes.GetNamedItem("tipo_cemento") == null)
                        {
                            ((System.Xml.XmlElement)nodo2).SetAttribute("tipo_cemento", "CEM II/A - 42,5R");
                        }
                        if (nodo2.Attributes.GetNamedItem("classe_consistenza") == null)
                        {
                            ((System.Xml.XmlElement)nodo2).SetAttribute("classe_consistenza", "S4");
                        }
                        tmp_classe_consistenza = nodo2.Attributes.GetNamedItem("classe_consistenza").Value;


                        // Builds the consistency description. Example: S4 with
                        // denominazione_corrente D and abc A gives "S4 - D [abbassamento al cono
                        // (slump) A]". Missing attributes drop their part, and with no matching
                        // class the result is just "S4".
                        classe_esp = node.SelectSingleNode("CLASSI_CONSISTENZA/classe[@nome='" + tmp_classe_consistenza + "']");
                        tmp3 = tmp_classe_consistenza;
                        if (classe_esp != null)
                        {
                            valore = "";
                            if (classe_esp.Attributes.GetNamedItem("denominazione_corrente") != null) valore = classe_esp.Attributes.GetNamedItem("denominazione_corrente").Value;
                            if (valore != "") tmp3 = tmp3 + " - " + valore;
                            valore = "";
                            if (classe_esp.Attributes.GetNamedItem("abc") != null) valore = classe_esp.Attributes.GetNamedItem("abc").Value;
                            if (valore != "") tmp3 = tmp3 + " [abbassamento al cono (slump) " + valore + "]";
                        }
                       ((System.Xml.XmlElement)nodo2).SetAttribute("classe_consistenza_descr", tmp3);

                        // rapporto_max_AC, contenuto_min_cemento and classe_resistenza_minima come
                        // from child elements of the matching exposure class. They always
                        // overwrite the record's value, and become empty when the class or the
                        // element is missing.
                        classe_esp = node.SelectSingleNode("CLASSI_ESPOSIZIONE/classe[@nome='" + tmp_TipoAmb + "']/rapporto_max_AC");
                        valore = "";
                        if (classe_esp != null)
                        {
                            valore = classe_esp.InnerText;
                        }
                        ((System.Xml.XmlElement)nodo2).SetAttribute("rapporto_max_AC", valore);

                        classe_esp = node.SelectSingleNode("CLASSI_ESPOSIZIONE/classe[@nome='" + tmp_TipoAmb + "']/contenuto_min_cemento");
                        valore = "";
                        if (classe_esp != null)
                        {
                            valore = classe_esp.InnerText;
                        }
                        ((System.Xml.XmlElement)nodo2).SetAttribute("contenuto_min_cemento", valore);

                        classe_esp = node.SelectSingleNode("CLASSI_ESPOSIZIONE/classe[@nome='" + tmp_TipoAmb + "']/classe_resistenza_minima");
                        tmp_classe_resistenza_minima = "";
                        if (classe_esp != null)
                        {
                            tmp_classe_resistenza_minima = classe_esp.InnerText;
                        }
                        ((System.Xml.XmlElement)nodo2).SetAttribute("classe_resistenza_minima", tmp_classe_resistenza_minima);
                        tmp_classe_resistenza_minima = nodo2.Attributes.GetNamedItem("classe_resistenza_minima").Value;

                        tmp3 = tmp_Copr_staf;
                        if (tmp_Copr_staf == "") tmp3 = tmp_Copr_ferr;
                        // Maximum aggregate size, derived from the cover as round(min(30, 13 ×
                        // cover)). Example: cover "2" gives 26; "2.5" gives 32.5, which is capped
                        // to 30. A negative conversion result is replaced by 2, giving 26. Here
                        // the value is always recomputed, whereas PG1_compila computes it only
                        // when it is missing.
                        kdmax = frmMain.func_converti_string_to_db(tmp3);
                        if (kdmax < 0) kdmax = 2;
                        ((System.Xml.XmlElement)nodo2).SetAttribute("dmax_inerti",Math.Round(Math.Min(30, 13 * kdmax),0).ToString());
                        tmp3 = nodo2.Attributes.GetNamedItem("dmax_inerti").Value;

                        // Only records with a non-empty elemento get a tree node. The others stay
                        // in the XML and keep their index, so the numbers in record tags can skip.
                        if (tmp1 != "")
                        {
                            // Captions: any element containing "pilastr" has its Elem suffix
                            // forced to "Elev", "pilastro" and "trave" are turned into plurals,
                            // and the Elem text is appended. Example: elemento "trave" with Elem
                            // "FOND." becomes "TRAVI FOND." and tipo_strutturale "fondazione". The
                            // magrone record ends as "magrone", because that check runs last.
                            if (tmp1.Contains("pilastr")) tmp_cross = "Elev";
                            tmp1 = tmp1.Replace("pilastro", "pilastri");
                            tmp1 = tmp1.Replace("trave", "travi");
                            if (tmp_cross != "") tmp1 = tmp1 + " " + tmp_cross;

                            tmp3 = "elevazione";
                            if (tmp_cross.ToLower().Contains("fond")) tmp3 = "fondazione";
                            if (nodo2.Attributes.GetNamedItem("elemento") != null) if (nodo2.Attributes.GetNamedItem("elemento").Value.Contains("magrone")) tmp3 = "magrone";
                            ((System.Xml.XmlElement)nodo2).SetAttribute("tipo_strutturale",tmp3);

                            tmp1 = tmp1.ToUpper();
                            // The key and the caption are the same upper-case text. The Tag
                            // "mat|CA|<cont>" is what TV_AfterSelect passes on.
                            TreeNode miomenu2 = miomenu.Nodes.Add(tmp1, tmp1);
                            miomenu2.Tag = "mat|" + miomenu.Tag.ToString() + "|" + cont;
                        }

                    }
                }

                // muratura
                tmp3 = nodo.Name;
                menuTextTmp = tmp3;
                // Masonry: every child gets a node. The caption is Descrizione_Estesa, or
                // "muratura <index>" when that attribute is absent. No attributes are added to
                // masonry records here.
                if (menuTextTmp == "MURATURA")
                {
                    cont = 0;
                    for (; cont < nodo.ChildNodes.Count; cont++)
                    {
                        XmlNode nodo2 = nodo.ChildNodes[cont];
                        tmp3 = "muratura " + cont.ToString();
                        if (nodo2.Attributes.GetNamedItem("Descrizione_Estesa") != null) tmp3 = nodo2.Attributes.GetNamedItem("Descrizione_Estesa").Value;
                        TreeNode miomenu2 = miomenu.Nodes.Add(tmp3, tmp3);
                        miomenu2.Tag = "mat|" + miomenu.Tag.ToString() + "|" + cont;
                    }
                }

                // legno
                tmp3 = nodo.Name;
                menuTextTmp = tmp3;
                // Timber: one node per child, with the classe attribute as caption, or an empty
                // caption when classe is missing.
                if (menuTextTmp == "LEGNO")
                {   
                    cont = 0;
                    for (; cont < nodo.ChildNodes.Count; cont++)
                    {
                        XmlNode nodo2 = nodo.ChildNodes[cont];
                        tmp3 = "";
                        if (nodo2.Attributes.GetNamedItem("classe") != null) tmp3 = nodo2.Attributes.GetNamedItem("classe").Value;
                        TreeNode miomenu2 = miomenu.Nodes.Add(tmp3, tmp3);
                        miomenu2.Tag = "mat|" + miomenu.Tag.ToString() + "|" + cont;
                    }
                }

                // acciaio
                tmp3 = nodo.Name;
                menuTextTmp = tmp3;
                // Structural steel: built the same way as timber, with classe as the caption.
                if (menuTextTmp == "ACCIAIO")
                {
                    cont = 0;
                    for (; cont < nodo.ChildNodes.Count; cont++)
                    {
                        XmlNode nodo2 = nodo.ChildNodes[cont];
                        tmp3 = "";
                        if (nodo2.Attributes.GetNamedItem("classe") != null) tmp3 = nodo2.Attributes.GetNamedItem("classe").Value;
                        TreeNode miomenu2 = miomenu.Nodes.Add(tmp3, tmp3);
                        miomenu2.Tag = "mat|" + miomenu.Tag.ToString() + "|" + cont;
                    }
                }


            }

            // Expands everything so all records are visible at once.
            TV.ExpandAll();
            

            // Writes a new document to fileXMLTemp, overwriting it. Its root MATERIALI holds a
            // copy of the input's MATERIALI children, including the inserted magrone record, all
            // attributes added above and any "tabella" children. Only InnerXml is copied, so the
            // input MATERIALI element's own attributes are not carried over.
            XmlDocument fileXml = new XmlDocument();
            XmlElement docRoot = fileXml.CreateElement("MATERIALI");
            fileXml.AppendChild(docRoot);
            docRoot.InnerXml = materiali.InnerXml;
            fileXml.Save(fileXMLTemp);


        }

        #endregion

        #region treeview AfterSelect 

        /// <summary>
        /// Nodes without a Tag, such as the root, are ignored. Group nodes pass their element name,
        /// which PG1_compila ignores because it does not start with "mat". Record nodes pass the
        /// full "mat|group|index" tag. autoset is empty here, so values already stored are kept.
        /// </summary>
        private void TV_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            if (e.Node.Tag == null) return;
            string token = e.Node.Tag.ToString();
            string[] arr = token.Split('|');
            string tipomat = arr[0];
            if (token != "" || token != "NO") PG1_compila(token,"");
        }

        #endregion

        #region compila PG

        /// <summary>
        /// Shows one record in the grid. Each call reloads the working file, the data file and the
        /// project file, finds the record by group name and child index, writes defaulted or
        /// derived attributes back onto it, and saves the working file at the end, so just viewing
        /// a CA or timber record can change the file. Passing autoset "Tipo_Ambiente" makes the
        /// three values derived from the exposure class overwrite the stored ones.
        /// </summary>
        private void PG1_compila(string mode, string autoset)
        {
            // Clears earlier categories and verbs first, so an early return below leaves an empty
            // grid rather than the previous record.
            PG1.Categories.Clear();
            PG1.Verbs.Clear();
            List<string> messaggi = new List<string>();
            RTBLeft.Text = "";
            // Stored on the grid so that PG1_ValueChanged knows which record the edited item
            // belongs to.
            PG1.Tag = mode;
            String appo = "";
            Double kdmax = 0;
            String tipomat = "";
            int numero = -1;

            PropertyGridItem category, item, category2;

            #region open_file_py
            XmlDocument FileXml_PY = new XmlDocument();
            // Without the working file only a message is shown; the record cannot be found
            // afterwards.
            if (File.Exists(fileXMLTemp))
            {
                FileXml_PY.Load(fileXMLTemp);
            }
            else
            {
                MessageBox.Show("File Dati materiali inesistente");
            }
            string tmp1 = "";
            string tmp = "";
            string[] arr;
            String consistenza = "";
            String tmp_classe_resistenza_minima = "";
            XmlNode node = FileXml_PY.ChildNodes[FileXml_PY.ChildNodes.Count - 1];
            if (node == null) return;
            #endregion

            #region path2_file
            if (!System.IO.File.Exists(frmMain.fileXML_Dati))
            {
                MessageBox.Show("Attenzione! Impossibile leggere la relazione sui materiali (RM).\n File dati non trovato");
                return;
            }
            // The data file supplies the cement, consistency and exposure tables used by the CA
            // branch.
            XmlDocument xdocdat = new XmlDocument();
            xdocdat.Load(frmMain.fileXML_Dati);
            XmlNode nodedat = xdocdat.ChildNodes[xdocdat.ChildNodes.Count - 1];
            if (nodedat == null)
            {
                MessageBox.Show("Attenzione! Impossibile leggere la relazione sui materiali (RM).\n File dati vuoto");
                return;
            }
            if (!System.IO.File.Exists(frmMain.fileXML_DatiProgetto))
            {
                MessageBox.Show("Attenzione! Impossibile leggere la relazione sui materiali (RM).\n File dati progetto non trovato");
                return;
            }
            XmlDocument xdocdati = new XmlDocument();
            xdocdati.Load(frmMain.fileXML_DatiProgetto);
            XmlNode node2 = xdocdati.ChildNodes[xdocdati.ChildNodes.Count - 1];
            if (nodedat == null)
            {
                MessageBox.Show("Attenzione! Impossibile leggere la relazione sui materiali (RM).\n File dati progetto vuoto");
                return;
            }

            // nodo principale
            XmlNode nodM = node2.SelectSingleNode("RELAZIONI/RM");
            if (nodM == null)
            {
                MessageBox.Show("Attenzione! Impossibile creare la relazione sui materiali (RM).\n dati progetto RM non trovati");
                return;
            }
            string tipo_relaz = "sintetica";
            if (nodM.Attributes.GetNamedItem("tipo_relazione") != null)
            {
                tipo_relaz = nodM.Attributes.GetNamedItem("tipo_relazione").Value;
            }
            #endregion

            // tag selezionato
            String m = mode;
            // The tag must start with "mat" and have at least three parts. Group tags such as "CA"
            // fail this test and leave the grid empty.
            arr = m.Split('|');

            if (arr[0] == "mat" && arr.Length > 2)
            {
                tipomat = arr[1];

                numero = -1;
                // A non-numeric index leaves numero at -1, and the method returns with the grid
                // already cleared.
                try { numero = int.Parse(arr[2]); } catch { }
                if (numero < 0) return;

                // Selects the group element by name and indexes all of its children by position,
                // matching the cont used when the tree was built.
                XmlNode nodomat = node.SelectSingleNode(tipomat).ChildNodes[numero];

                if (nodomat == null) return;

                #region parametri CA

                // CA records get the full editable set: concrete class, cement, exposure,
                // reinforcement type, consistency, derived limits, aggregate size, steel class and
                // cover.
                if (tipomat == "CA")
                {
                    category = PG1.AddCategory("OPERE IN C.A.");

                    tmp1 = ""; // elemento
                   String Classe_CLS = "";
                   String Classe_Acciaio ="";
                   String Tipo_Armatura ="";
                   String Tipo_Ambiente ="";
                   String Copr_ferr="";
                   String Copr_staf ="";
                   String Crit_Nro ="";
                   String cross ="";
                    String copriferro2 = "";
                   String tipo_cemento="";
                   String tmp3 = "";
                   String valore = "";
                   XmlNode classe_esp;


                    if (nodomat.Attributes.GetNamedItem("elemento") != null) tmp1 = nodomat.Attributes.GetNamedItem("elemento").Value;
                    if (nodomat.Attributes.GetNamedItem("Classe_CLS") != null) Classe_CLS = nodomat.Attributes.GetNamedItem("Classe_CLS").Value;
                    if (nodomat.Attributes.GetNamedItem("Classe_Acciaio") != null) Classe_Acciaio = nodomat.Attributes.GetNamedItem("Classe_Acciaio").Value;
                    if (nodomat.Attributes.GetNamedItem("Tipo_Armatura") != null) Tipo_Armatura = nodomat.Attributes.GetNamedItem("Tipo_Armatura").Value;
                    if (nodomat.Attributes.GetNamedItem("Tipo_Ambiente") != null) Tipo_Ambiente = nodomat.Attributes.GetNamedItem("Tipo_Ambiente").Value;
                    // Only "ORDIN." is removed here; the part after '/' is kept, unlike in
                    // carica_dati_materiali. The message about the first exposure class near the
                    // end relies on that '/' still being present.
                    Tipo_Ambiente = Tipo_Ambiente.Replace("ORDIN.", "").Trim();
                    if (nodomat.Attributes.GetNamedItem("Copr_ferr") != null) Copr_ferr = nodomat.Attributes.GetNamedItem("Copr_ferr").Value;
                    if (nodomat.Attributes.GetNamedItem("Copr_staf") != null) Copr_staf = nodomat.Attributes.GetNamedItem("Copr_staf").Value;
                    if (nodomat.Attributes.GetNamedItem("Crit_Nro") != null) Crit_Nro = nodomat.Attributes.GetNamedItem("Crit_Nro").Value;

                    tmp = Copr_staf;
                    if (Copr_staf == "") tmp = Copr_ferr;

                    // Same copriferro rule as at load time: create it if missing, refill it if
                    // empty, and read the final value back.
                    if (nodomat.Attributes.GetNamedItem("copriferro") == null)
                    {
                        copriferro2 = tmp;
                        ((System.Xml.XmlElement)nodomat).SetAttribute("copriferro", copriferro2);
                    }

                    copriferro2 = nodomat.Attributes.GetNamedItem("copriferro").Value;
                    if (copriferro2 == "") ((System.Xml.XmlElement)nodomat).SetAttribute("copriferro", tmp);

                    copriferro2 = nodomat.Attributes.GetNamedItem("copriferro").Value;

                    tmp1 = tmp1.Replace("pilastro", "pilastri");
                    tmp1 = tmp1.Replace("trave", "travi");

                    cross = "";
                    if (nodomat.Attributes.GetNamedItem("Elem") != null) cross = nodomat.Attributes.GetNamedItem("Elem").Value;

                    // Title category for the element. Example: elemento "trave" with Elem "fond."
                    // gives "TRAVI FOND.". Unlike the tree caption, "pilastr" does not force
                    // "Elev" here.
                    tmp = tmp1.ToUpper();
                    if (cross != "") tmp = tmp + " " + cross.ToUpper();

                    // Keeps the selected tag on the tree as well.
                    TV.Tag = mode;

                    category = PG1.AddCategory(tmp);

                    #region calcestruzzo

                    category = PG1.AddCategory("CALCESTRUZZO");

                    // Enum whose value is the index into Classi_CLS. Any stored class containing
                    // "prov", in any case, selects the last entry, PROVINI.
                    item = category.AddChildItem(PropertyItemType.PropertyItemEnum, "classe calcestruzzo", Classe_CLS);
                    for (int nt = 0; nt < Classi_CLS.Length; nt++)
                    {
                        item.Constraints.Add(Classi_CLS[nt], nt);
                        if (Classe_CLS == Classi_CLS[nt]) item.Value = nt;
                        if (Classe_CLS.ToLower().Contains("prov")) item.Value = Classi_CLS.Length - 1;
                    }
                    item.Description = "classe del calcestruzzo";
                    item.Tag = "Classe_CLS";


                    tmp = "";
                    // Concrete based on test specimens shows a free fck field. Every other class
                    // shows the cement type with its four enum sub-items.
                    if (Classe_CLS.ToLower().Contains("prov"))
                    {

                        tmp = "";
                        if (nodomat.Attributes.GetNamedItem("fck") != null) tmp = nodomat.Attributes.GetNamedItem("fck").Value;

                        item = category.AddChildItem(PropertyItemType.PropertyItemString, "fck [N/mm2]", tmp);
                        item.Description = "resistenza caratteristica cilindrica a compressione del calcestruzzo";
                        item.Tag = "fck";

                    } else {
                        PropertyGridItem itm;

                        XmlNode cement_node =nodedat.SelectSingleNode("CEMENTI");
                        // The tipo_cemento attribute is read directly; carica_dati_materiali sets
                        // it for every CA record.
                        tipo_cemento = nodomat.Attributes.GetNamedItem("tipo_cemento").Value;
                        item = category.AddChildItem(PropertyItemType.PropertyItemString, "tipo cemento", tipo_cemento);
                        item.Description = "tipo di cemento (" + tmp + "). E' possibile indicare anche la sola classe di resistenza";
                        item.Tag = "tipo_cemento";

                        itm = item.AddChildItem(PropertyItemType.PropertyItemEnum, "cemento tipo", "");
                        for (int kk = 0; kk < Arr_cemento_tipo.Length; kk++)
                        {
                            itm.Constraints.Add(Arr_cemento_tipo[kk], kk);
                        }
                        item.Value = 0;
                        // These checks run in order, so a later, more specific match wins.
                        // Example: "CEM II/A - 42,5R" contains "I" (1) and "II" (2), but neither
                        // "III", "V" nor "IV", so it ends at 2. "CEM IV" sets 1, then 5 through
                        // "V", then 4 through "IV".
                        if (tipo_cemento.Contains("I")) itm.Value = 1;
                        if (tipo_cemento.Contains("II")) itm.Value = 2;
                        if (tipo_cemento.Contains("III")) itm.Value = 3;
                        if (tipo_cemento.Contains("V")) itm.Value = 5;
                        if (tipo_cemento.Contains("IV")) itm.Value = 4;
                        itm.Tag = "cemento_tipo";



                        itm = item.AddChildItem(PropertyItemType.PropertyItemEnum, "sottotipo", "");
                        for (int kk = 0; kk < Arr_cemento_sottotipo.Length; kk++)
                        {
                            itm.Constraints.Add(Arr_cemento_sottotipo[kk], kk);
                            // Any entry found anywhere in the text sets the value, and later
                            // matches win. Example: "CEM II/A - 42,5R" contains "A" but not "B",
                            // so the value is 1. "CEM - IIA 32.5 R" also matches "A".
                            if (tipo_cemento.Contains(Arr_cemento_sottotipo[kk])) itm.Value = kk;
                        }
                        itm.Tag = "cemento_sottotipo";

                        itm = item.AddChildItem(PropertyItemType.PropertyItemEnum, "classe resistenza", "");
                        for (int kk = 0; kk < Arr_cemento_classeR.Length; kk++)
                        {
                            itm.Constraints.Add(Arr_cemento_classeR[kk], kk);
                            // Matches the comma forms "32,5", "42,5" and "52,5". Example: "42,5R"
                            // selects 2, while the magrone text "32.5" with a dot matches nothing
                            // and the item is left unset.
                            if (tipo_cemento.Contains(Arr_cemento_classeR[kk])) itm.Value = kk;
                        }
                        itm.Tag = "cemento_classe_resistenza";

                        itm = item.AddChildItem(PropertyItemType.PropertyItemEnum, "indurimento iniziale", "");
                        for (int kk = 0; kk < Arr_cemento_RN.Length; kk++)
                        {
                            itm.Constraints.Add(Arr_cemento_RN[kk], kk);
                            // "R" or "N" anywhere in the text selects that entry, "N" winning when
                            // both occur. "CEM II/A - 42,5R" selects 1.
                            if (tipo_cemento.Contains(Arr_cemento_RN[kk])) itm.Value = kk;
                        }
                        itm.Tag = "cemento_RN";
                        // The parent item is set back to the full stored text after its children
                        // were added.
                        item.Value = tipo_cemento;
                        

                    }


                    // The value is the row of Classi_esposizione whose name begins the stored
                    // class, compared case-insensitively. When several rows match, the last one
                    // wins. Example: "XC2/XC3" selects the row named "XC2".
                    item = category.AddChildItem(PropertyItemType.PropertyItemEnum, "classe di esposizione", Tipo_Ambiente);
                    item.Description = "Classe di esposizione (UNI EN 206-1:2006 – prospetto 1)";
                    for (int nt = 0; nt < Classi_esposizione.GetLength(0); nt++)
                    {
                        item.Constraints.Add(Classi_esposizione[nt, 0], nt);
                        if (Tipo_Ambiente.ToLower().StartsWith(Classi_esposizione[nt, 0].ToLower())) item.Value = nt;
                    }
                    item.Tag = "Tipo_Ambiente";

                    // Verb id 201 is the only id helpShow maps to a help topic.
                    PG1.Verbs.Add("Help - materiali CA", 201);


                    item = category.AddChildItem(PropertyItemType.PropertyItemString, "tipo armatura", Tipo_Armatura);
                    item.Description = "tipo di armatura";
                    item.Tag = "Tipo_Armatura";

                    // The consistency enum is built from the data file's CLASSI_CONSISTENZA
                    // children. Each value is the child's position, so a child without a nome
                    // attribute still uses up an index. PG1_ValueChanged maps the index back
                    // through Classi_Consistenza.
                    item = category.AddChildItem(PropertyItemType.PropertyItemEnum, "classe di consistenza", "");
                    XmlNode classicnsist = nodedat.SelectSingleNode("CLASSI_CONSISTENZA");
                    if (nodomat.Attributes.GetNamedItem("classe_consistenza") == null)
                    {
                        ((System.Xml.XmlElement)nodomat).SetAttribute("classe_consistenza", "S4");
                    }
                    consistenza = nodomat.Attributes.GetNamedItem("classe_consistenza").Value;


                    if (classicnsist != null)
                    {
                        for (int nt = 0; nt < classicnsist.ChildNodes.Count; nt++)
                        {
                            XmlNode nodoclasse = classicnsist.ChildNodes[nt];
                            tmp = "";
                            if (nodoclasse.Attributes.GetNamedItem("nome") != null)
                            {
                                tmp = nodoclasse.Attributes.GetNamedItem("nome").Value;
                                item.Constraints.Add(tmp, nt);
                                if (tmp == consistenza) item.Value = nt;
                            }
                        }
                    }
                    item.Description = "Classe di consistenza (UNI EN 206-1:2006-prospetto 3)";
                    item.Tag = "Classe_consistenza";
                    // Rebuilds classe_consistenza_descr in the same way as at load time, so it
                    // follows the current consistency value after an edit.
                    classicnsist = nodedat.SelectSingleNode("CLASSI_CONSISTENZA/classe[@nome='" + consistenza + "']");
                    tmp = consistenza;
                    if (classicnsist != null)
                    {
                        tmp3 = "";
                        if (classicnsist.Attributes.GetNamedItem("denominazione_corrente") != null) tmp3 = classicnsist.Attributes.GetNamedItem("denominazione_corrente").Value;
                        if (tmp3 != "") tmp = tmp + " - " + tmp3;
                        tmp3 = "";
                        if (classicnsist.Attributes.GetNamedItem("abc") != null) tmp3 = classicnsist.Attributes.GetNamedItem("abc").Value;
                        if (tmp3 != "") tmp = tmp + " [abbassamento al cono (slump) " + tmp3 + "]";
                    }
                    ((System.Xml.XmlElement)nodomat).SetAttribute("classe_consistenza_descr", tmp);

                    classe_esp = nodedat.SelectSingleNode("CLASSI_ESPOSIZIONE/classe[@nome='" + Tipo_Ambiente + "']/rapporto_max_AC");
                    valore = "";
                    if (classe_esp != null)
                    {
                        valore = classe_esp.InnerText;
                    }
                    // The stored value is kept unless it is missing or autoset reports that the
                    // exposure class has just changed. In that case the table value replaces it,
                    // even when empty. The same rule applies to the minimum cement content and the
                    // minimum strength class below.
                    if (nodomat.Attributes.GetNamedItem("rapporto_max_AC") == null || autoset == "Tipo_Ambiente")   ((System.Xml.XmlElement)nodomat).SetAttribute("rapporto_max_AC", valore);
                    tmp = nodomat.Attributes.GetNamedItem("rapporto_max_AC").Value;
                    item = category.AddChildItem(PropertyItemType.PropertyItemString, "rapporto max. a/c", tmp);
                    item.Description = "rapporto massimo acqua cemento in funzione della classe di esposizione (rif. UNI 11104:2004 e UNI EN 206:2006)";
                    item.Tag = "rapporto_max_AC";

                    classe_esp = nodedat.SelectSingleNode("CLASSI_ESPOSIZIONE/classe[@nome='" + Tipo_Ambiente + "']/contenuto_min_cemento");
                    valore = "";
                    if (classe_esp != null)
                    {
                        valore = classe_esp.InnerText;
                    }
                    if (nodomat.Attributes.GetNamedItem("contenuto_min_cemento") == null || autoset == "Tipo_Ambiente")   ((System.Xml.XmlElement)nodomat).SetAttribute("contenuto_min_cemento", valore);
                    tmp = nodomat.Attributes.GetNamedItem("contenuto_min_cemento").Value;
                    item = category.AddChildItem(PropertyItemType.PropertyItemString, "contenuto min. cemento [kg/mc]", tmp);
                    item.Description = "contenuto minimo cemento [kg/mc] in funzione della classe di esposizione (rif. UNI 11104:2004 e UNI EN 206:2006 prospetto 1)";
                    item.Tag = "contenuto_min_cemento";

                    classe_esp = nodedat.SelectSingleNode("CLASSI_ESPOSIZIONE/classe[@nome='" + Tipo_Ambiente + "']/classe_resistenza_minima");
                    tmp_classe_resistenza_minima = "";
                    if (classe_esp != null)
                    {
                        tmp_classe_resistenza_minima = classe_esp.InnerText;
                    }
                    if (nodomat.Attributes.GetNamedItem("classe_resistenza_minima") == null || autoset == "Tipo_Ambiente" ) ((System.Xml.XmlElement)nodomat).SetAttribute("classe_resistenza_minima", tmp_classe_resistenza_minima);
                    tmp_classe_resistenza_minima = nodomat.Attributes.GetNamedItem("classe_resistenza_minima").Value;

                    // Read-only, and tagged "NO" so that PG1_ValueChanged ignores it; it changes
                    // only when the exposure class does.
                    item = category.AddChildItem(PropertyItemType.PropertyItemString, "classe resist. minima", tmp_classe_resistenza_minima);
                    item.Description = "classe di resistenza minima in funzione della classe di esposizione (rif. UNI 11104:2004 e UNI EN 206:2006 Prospetto 1)";
                    item.Tag="NO";
                    item.ReadOnly = true;

                    // Computed only when missing, so a value edited in the grid stays until the
                    // next full reload recomputes it. Example: cover "3" gives 13 × 3 = 39, capped
                    // to 30.
                    if (nodomat.Attributes.GetNamedItem("dmax_inerti") == null)
                    {
                        tmp = Copr_staf;
                        if (Copr_staf == "") tmp = Copr_ferr;
                        kdmax = frmMain.func_converti_string_to_db(tmp);
                        if (kdmax < 0) kdmax = 2;
                        ((System.Xml.XmlElement)nodomat).SetAttribute("dmax_inerti",Math.Round(Math.Min(30, 13 * kdmax),0).ToString());
                    }
                    tmp = nodomat.Attributes.GetNamedItem("dmax_inerti").Value;
                    item = category.AddChildItem(PropertyItemType.PropertyItemString, "diam. max inerti [mm]", tmp);
                    item.Description = "diametri massimo inerti [mm]";
                    item.Tag = "dmax_inerti";

                    category.Expanded = true;
                    #endregion

                    #region acciaio

                    category = PG1.AddCategory("ACCIAIO");
                    // Same mapping as the concrete class: the index into Classi_Acciaio, with any
                    // "prov" value set to the last entry.
                    item = category.AddChildItem(PropertyItemType.PropertyItemEnum, "classe acciaio", Classe_Acciaio);
                    item.Description = "classe acciaio";
                    for (int nt = 0; nt < Classi_Acciaio.Length; nt++)
                    {
                        item.Constraints.Add(Classi_Acciaio[nt], nt);
                        if (Classe_Acciaio == (string)Classi_Acciaio[nt]) item.Value = nt;
                        if (Classe_Acciaio.ToLower().Contains("prov")) item.Value = Classi_Acciaio.Length - 1;
                    }
                    item.Tag = "Classe_Acciaio";

                    // Steel based on specimens gets a free fyk field.
                    if (Classe_Acciaio.ToLower().Contains("prov"))
                    {
                        tmp = "";
                        if (nodomat.Attributes.GetNamedItem("fyk") != null) tmp = nodomat.Attributes.GetNamedItem("fyk").Value;
                        item = category.AddChildItem(PropertyItemType.PropertyItemString, "fyk [N/mm2]", tmp);
                        item.Description = "resistenza caratteristica a trazione dell'acciaio";
                        item.Tag = "fyk";
                    }
                    // Shows the final copriferro worked out above. Edits are stored back under the
                    // "copriferro" attribute.
                    item = category.AddChildItem(PropertyItemType.PropertyItemString, "copriferro nomin. [cm]", copriferro2);
                    item.Description = "copriferro nominale (copriferro staffe)";
                    item.Tag = "copriferro";
                    category.Expanded = true;
                    #endregion

                    // Messaggi - Verifiche
                    #region verifiche accessorie
                    if (!Classe_CLS.ToLower().Contains("prov"))
                    {
                        // Compares the numbers before '/'. Example: chosen "C25/30" gives 25 and
                        // minimum "C28/35" gives 28; 28 > 25, so the warning is added. A negative
                        // conversion of the chosen class becomes 1000, so no warning. The check is
                        // skipped for specimens.
                        tmp = Classe_CLS.Split('/')[0];
                        tmp = tmp.Replace("C", "").Trim();
                        kdmax = frmMain.func_converti_string_to_db(tmp);
                        if (kdmax < 0) kdmax = 1000;

                        String tmp4 = tmp_classe_resistenza_minima.Split('/')[0];
                        tmp4 = tmp4.Replace("C", "").Trim();
                        double dmin = frmMain.func_converti_string_to_db(tmp4);
                        if (dmin > kdmax) messaggi.Add("Classe di resistenza del calcestruzzo inferiore a quella minima indicata per la classe di esposizione");
                    }
                    // Any steel other than B450C draws a warning, except specimen steel and the
                    // magrone record.
                    if (Classe_Acciaio != "B450C" && !Classe_Acciaio.ToLower().Contains("prov") && !tmp1.Contains("magrone"))
                    {
                        messaggi.Add("Verificare la classe dell'acciaio utilizzata");
                    }
                    // X0 draws an explanatory note, except on the magrone record, which is created
                    // with X0.
                    if (Tipo_Ambiente == "X0" && !tmp1.Contains("magrone"))
                    {
                        tmp = "Verificare la classe di esposizione scelta: \n X0 è adatta per:\n ";
                        tmp += "- calcestruzzo privo di armatura o inserti metallici: tutte le esposizion eccetto disgelo, abrasione o attacco chimico \n";
                        tmp += "- calcestruzzo con armatura o inserti metallici: molto asciutto. \n";
                        tmp += "Esempio: calcestruzzo all'interno di edifici con umidità dellaria molto bassa  \n";
                        messaggi.Add(tmp);
                    }
                    // A combined class such as "XC2/XC3" adds a note naming "XC2", the part the
                    // looked-up values are based on.
                    if (Tipo_Ambiente.Contains('/'))
                    {
                        tmp = "Ai fini della valutazione delle caratteristiche del calcestruzzo è stata considerata la classe di esposizione " + Tipo_Ambiente.Split('/')[0] + "\n";
                        messaggi.Add(tmp);
                    }

                    // The header is written even when there are no messages. Each message is
                    // followed by a separator line.
                    RTBLeft.Text = "MESSAGGI: \n\r";
                    foreach (string msg in messaggi)
                    {
                        RTBLeft.Text += msg + "\n\r ------------------------- \n";
                    }
                    #endregion

                    
                }

                #endregion

                #region LEGNO
                // Timber records are display-only except classe, which is tagged "classe" and
                // stored as typed. On every view, tipo, tipo2 and tipo_descrizione are cleared and
                // then re-derived from the class prefix. Example: "GL24h" gives "GL", "h" and
                // "LAMELLARE OMOGENEO"; "C24" gives "C" and "CONIFERE"; "D30" gives "D" and
                // "LATIFOGLIE".
                if (tipomat == "LEGNO")  {

                    String tmp_cl = "";
                    String tmp_UM_resist = "";
             
              
                    
                    category = PG1.AddCategory("OPERE IN LEGNO");

                    tmp = "";
                    if (nodomat.Attributes.GetNamedItem("classe") != null) tmp = nodomat.Attributes.GetNamedItem("classe").Value;
                    item = category.AddChildItem(PropertyItemType.PropertyItemString, "classe", tmp);
                    item.Tag = "classe";
                    item.Description="classe del legno";
                    tmp_cl = "altro";
                    ((System.Xml.XmlElement)nodomat).SetAttribute("tipo", "");
                    ((System.Xml.XmlElement)nodomat).SetAttribute("tipo2", "");
                    ((System.Xml.XmlElement)nodomat).SetAttribute("tipo_descrizione", "");
                    if (tmp.ToUpper().StartsWith("GL"))
                    {
                        tmp_cl = "LAMELLARE";
                        ((System.Xml.XmlElement)nodomat).SetAttribute("tipo","GL");
                        if (tmp.ToUpper().EndsWith("H")) {
                            ((System.Xml.XmlElement)nodomat).SetAttribute("tipo2", "h");
                            tmp_cl += " OMOGENEO";
                        }
                        if (tmp.ToUpper().EndsWith("C")) { tmp_cl += " COMBINATO"; ((System.Xml.XmlElement)nodomat).SetAttribute("tipo2", "c"); }
                        ((System.Xml.XmlElement)nodomat).SetAttribute("tipo_descrizione", tmp_cl);
                    }
                    if (tmp.ToUpper().StartsWith("D"))
                    {
                        ((System.Xml.XmlElement)nodomat).SetAttribute("tipo_descrizione", "LATIFOGLIE");
                        ((System.Xml.XmlElement)nodomat).SetAttribute("tipo", "D"); 
                        tmp_cl = "LATIFOGLIE";
                    }
                    if (tmp.ToUpper().StartsWith("C"))
                    {
                        ((System.Xml.XmlElement)nodomat).SetAttribute("tipo_descrizione", "CONIFERE");
                        ((System.Xml.XmlElement)nodomat).SetAttribute("tipo", "C"); 
                        tmp_cl = "CONIFERE";
                    }


                    // Shows the derived type, which is "altro" when no prefix matched.
                    item = category.AddChildItem(PropertyItemType.PropertyItemString, "tipolo legno", tmp_cl);
                    item.Tag = "NO";
                    item.Description = "tipologia di legno";

                    tmp = "";
                    if (nodomat.Attributes.GetNamedItem("num_archivio") != null) tmp = nodomat.Attributes.GetNamedItem("num_archivio").Value;
                    item = category.AddChildItem(PropertyItemType.PropertyItemString, "num. archivio CDS", tmp);
                    item.Tag = "NO";
                    item.Description = "numero materiale nell'archivio materiale legno CDS";

                    tmp = "";
                    if (nodomat.Attributes.GetNamedItem("Gamma") != null) tmp = nodomat.Attributes.GetNamedItem("Gamma").Value;
                    tmp_UM_resist = "";
                    // Units come from the group element, as UM_gamma for density and UM_resist for
                    // strengths and moduli, and are appended to captions and descriptions. They
                    // are empty when the group lacks them.
                    if (nodomat.ParentNode.Attributes.GetNamedItem("UM_gamma") != null) tmp_UM_resist = nodomat.ParentNode.Attributes.GetNamedItem("UM_gamma").Value;
                    item = category.AddChildItem(PropertyItemType.PropertyItemString, "massa volum. " + tmp_UM_resist, tmp);
                    item.Tag = "NO";
                    item.Description = "massa volumica " + tmp_UM_resist;

                    tmp = "";
                    if (nodomat.Attributes.GetNamedItem("classe_serv") != null) tmp = nodomat.Attributes.GetNamedItem("classe_serv").Value;
                    tmp_UM_resist = "";
                    item = category.AddChildItem(PropertyItemType.PropertyItemString, "classe di servizio ", tmp);
                    item.Tag = "NO";
                    item.Description = "classe di servizio ";

                    if (nodomat.Attributes.GetNamedItem("Kdef") != null) tmp = nodomat.Attributes.GetNamedItem("Kdef").Value;
                    tmp_UM_resist = "";
                    item = category.AddChildItem(PropertyItemType.PropertyItemString, "Kdef", tmp);
                    item.Tag = "NO";
                    item.Description = "coeff. di deformazione kdef ";



                    category.Expanded = true;
                    // Mechanical properties are nested one level down as a sub-category.
                    category2 = category.AddChildItem(PropertyItemType.PropertyItemCategory, "caratteristiche meccaniche", "");

                    tmp = "";
                    if (nodomat.Attributes.GetNamedItem("fmk") != null) tmp = nodomat.Attributes.GetNamedItem("fmk").Value;
                    tmp_UM_resist = "";
                    if (nodomat.ParentNode.Attributes.GetNamedItem("UM_resist") != null) tmp_UM_resist = nodomat.ParentNode.Attributes.GetNamedItem("UM_resist").Value;
                    item = category2.AddChildItem(PropertyItemType.PropertyItemString, "fmk " + tmp_UM_resist, tmp);
                    item.Tag = "NO";
                    item.Description = "resistenza caratt. a flessione " + tmp_UM_resist;

                    tmp = "";
                    if (nodomat.Attributes.GetNamedItem("ft0k") != null) tmp = nodomat.Attributes.GetNamedItem("ft0k").Value;
                    tmp_UM_resist = "";
                    if (nodomat.ParentNode.Attributes.GetNamedItem("UM_resist") != null) tmp_UM_resist = nodomat.ParentNode.Attributes.GetNamedItem("UM_resist").Value;
                    item = category2.AddChildItem(PropertyItemType.PropertyItemString, "ft0k " + tmp_UM_resist, tmp);
                    item.Tag = "NO";
                    item.Description = "resistenza caratt. a trazione parallela alle fibre " + tmp_UM_resist;

                    tmp = "";
                    if (nodomat.Attributes.GetNamedItem("fc0k") != null) tmp = nodomat.Attributes.GetNamedItem("fc0k").Value;
                    tmp_UM_resist = "";
                    if (nodomat.ParentNode.Attributes.GetNamedItem("UM_resist") != null) tmp_UM_resist = nodomat.ParentNode.Attributes.GetNamedItem("UM_resist").Value;
                    item = category2.AddChildItem(PropertyItemType.PropertyItemString, "fc0k " + tmp_UM_resist, tmp);
                    item.Tag = "NO";
                    item.Description = "resistenza caratt. a compressione parallela alle fibre " + tmp_UM_resist;

                    tmp = "";
                    if (nodomat.Attributes.GetNamedItem("fvk") != null) tmp = nodomat.Attributes.GetNamedItem("fvk").Value;
                    tmp_UM_resist = "";
                    if (nodomat.ParentNode.Attributes.GetNamedItem("UM_resist") != null) tmp_UM_resist = nodomat.ParentNode.Attributes.GetNamedItem("UM_resist").Value;
                    item = category2.AddChildItem(PropertyItemType.PropertyItemString, "fvk " + tmp_UM_resist, tmp);
                    item.Tag = "NO";
                    item.Description = "resistenza caratt. a taglio " + tmp_UM_resist;

                    tmp = "";
                    if (nodomat.Attributes.GetNamedItem("E0") != null) tmp = nodomat.Attributes.GetNamedItem("E0").Value;
                    tmp_UM_resist = "";
                    if (nodomat.ParentNode.Attributes.GetNamedItem("UM_resist") != null) tmp_UM_resist = nodomat.ParentNode.Attributes.GetNamedItem("UM_resist").Value;
                    item = category2.AddChildItem(PropertyItemType.PropertyItemString, "E0m " + tmp_UM_resist, tmp);
                    item.Tag = "NO";
                    item.Description = "Modulo elastico medio parallelo alle fibre " + tmp_UM_resist;

                    tmp = "";
                    if (nodomat.Attributes.GetNamedItem("E005") != null) tmp = nodomat.Attributes.GetNamedItem("E005").Value;
                    tmp_UM_resist = "";
                    if (nodomat.ParentNode.Attributes.GetNamedItem("UM_resist") != null) tmp_UM_resist = nodomat.ParentNode.Attributes.GetNamedItem("UM_resist").Value;
                    item = category2.AddChildItem(PropertyItemType.PropertyItemString, "E0,005 " + tmp_UM_resist, tmp);
                    item.Tag = "NO";
                    item.Description = "Modulo elastico caratteristico parallelo alle fibre " + tmp_UM_resist;

                    tmp = "";
                    if (nodomat.Attributes.GetNamedItem("G") != null) tmp = nodomat.Attributes.GetNamedItem("G").Value;
                    tmp_UM_resist = "";
                    if (nodomat.ParentNode.Attributes.GetNamedItem("UM_resist") != null) tmp_UM_resist = nodomat.ParentNode.Attributes.GetNamedItem("UM_resist").Value;
                    item = category2.AddChildItem(PropertyItemType.PropertyItemString, "G " + tmp_UM_resist, tmp);
                    item.Tag = "NO";
                    item.Description = "Modulo elastico tangenziale medio " + tmp_UM_resist;
                    category2.Expanded = true; 

                    category.Expanded = true;

                    
                }

                #endregion

                #region Acciaio legno
                // Structural-steel records are display-only: every item is tagged "NO". The
                // density unit defaults to "kg/m3" when the group has no UM_gamma.
                if (tipomat == "ACCIAIO")
                {

                    String tmp_UM_resist = "";
              
              
                    
                    category = PG1.AddCategory("ACCIAIO PER CARPENTERIA METALLICA");

                    tmp = "";
                    if (nodomat.Attributes.GetNamedItem("classe") != null) tmp = nodomat.Attributes.GetNamedItem("classe").Value;
                    item = category.AddChildItem(PropertyItemType.PropertyItemString, "classe", tmp);
                    item.Tag = "NO";
                    item.Description = "classe del legno";

 

                    tmp = "";
                    if (nodomat.Attributes.GetNamedItem("num_archivio") != null) tmp = nodomat.Attributes.GetNamedItem("num_archivio").Value;
                    item = category.AddChildItem(PropertyItemType.PropertyItemString, "num. archivio CDS", tmp);
                    item.Tag = "NO";
                    item.Description = "numero materiale nell'archivio materiale acciaio CDS";

                    tmp = "";
                    if (nodomat.Attributes.GetNamedItem("Gamma") != null) tmp = nodomat.Attributes.GetNamedItem("Gamma").Value;
                    tmp_UM_resist = "kg/m3";
                    if (nodomat.ParentNode.Attributes.GetNamedItem("UM_gamma") != null) tmp_UM_resist = nodomat.ParentNode.Attributes.GetNamedItem("UM_gamma").Value;
                    item = category.AddChildItem(PropertyItemType.PropertyItemString, "massa volum. " + tmp_UM_resist, tmp);
                    item.Tag = "NO";
                    item.Description = "massa volumica " + tmp_UM_resist;


                    tmp = "";
                    if (nodomat.Attributes.GetNamedItem("Tipo") != null) tmp = nodomat.Attributes.GetNamedItem("Tipo").Value;
                    tmp_UM_resist = "";
                    item = category.AddChildItem(PropertyItemType.PropertyItemString, "tipo acciaio", tmp);
                    item.Tag = "NO";
                    item.Description = "tipo acciaio";
                  



                    category.Expanded = true;

                    
                }

                #endregion

                #region muratura
                // Masonry records are display-only. Units come from the group element: UM_1 (in
                // brackets, or "[]" when missing) for strengths and moduli, and UM_3 for weights.
                // tmp_UM_1 later chooses between newton-based and kilogram-based labels for the
                // reinforcements.
                if (tipomat == "MURATURA") {

                    String tmp_UM_1 = "";
                    String tmp_UM_3 = "";
                    String tmp_UM_resist = "";
                    PropertyGridItem item2;

                    category = PG1.AddCategory("MURATURA");

                    if (nodomat.ParentNode.Attributes.GetNamedItem("UM_1") != null) tmp_UM_1 = nodomat.ParentNode.Attributes.GetNamedItem("UM_1").Value;
                    if (nodomat.ParentNode.Attributes.GetNamedItem("UM_3") != null) tmp_UM_3 = nodomat.ParentNode.Attributes.GetNamedItem("UM_3").Value;


                    appo = "";
                    if (nodomat.Attributes.GetNamedItem("Descrizione_Estesa") != null) appo = nodomat.Attributes.GetNamedItem("Descrizione_Estesa").Value;
                    item = category.AddChildItem(PropertyItemType.PropertyItemString, "descrizione", appo);
                    item.Tag = "NO";
                    item.Description = "descrizione";

                    appo = "";
                    if (nodomat.Attributes.GetNamedItem("numero") != null) appo = nodomat.Attributes.GetNamedItem("numero").Value;
                    item = category.AddChildItem(PropertyItemType.PropertyItemString, "num. archivio CDS", appo);
                    item.Tag = "NO";
                    item.Description = "numero materiale nell'archivio materiale muratura CDS";

                    category.Expanded = true;
                    category2 = PG1.AddCategory("caratt. risultanti materiale");

                    appo = "";
                    if (nodomat.Attributes.GetNamedItem("mecc_fk") != null) appo = nodomat.Attributes.GetNamedItem("mecc_fk").Value;
                    tmp_UM_resist = "[]";
                    if (nodomat.ParentNode.Attributes.GetNamedItem("UM_1") != null) tmp_UM_resist = "[" + nodomat.ParentNode.Attributes.GetNamedItem("UM_1").Value + "]";
                    // The bracketed unit is reused for the next items until it is reassigned.
                    item = category2.AddChildItem(PropertyItemType.PropertyItemString, "fk " + tmp_UM_resist, appo);
                    item.Tag = "NO";
                    item.Description = "resistenza caratteristica a compressione";

                    appo = "";
                    if (nodomat.Attributes.GetNamedItem("mecc_fkv") != null) appo = nodomat.Attributes.GetNamedItem("mecc_fkv").Value;
                    item = category2.AddChildItem(PropertyItemType.PropertyItemString, "fvk0" + tmp_UM_resist, appo);
                    item.Tag = "NO";
                    item.Description = "resistenza caratteristica a taglio del materiale base";

                    appo = "";
                    if (nodomat.Attributes.GetNamedItem("mecc_fkf") != null) appo = nodomat.Attributes.GetNamedItem("mecc_fkf").Value;
                    tmp_UM_resist = "[]";
                    if (nodomat.ParentNode.Attributes.GetNamedItem("UM_1") != null) tmp_UM_resist = "[" + nodomat.ParentNode.Attributes.GetNamedItem("UM_1").Value + "]";
                    item = category2.AddChildItem(PropertyItemType.PropertyItemString, "fk/FC " + tmp_UM_resist, appo);
                    item.Tag = "NO";
                    item.Description = "resistenza caratteristica a compressione/Fattore di Confidenza";

                    appo = "";
                    if (nodomat.Attributes.GetNamedItem("mecc_fkvf") != null) appo = nodomat.Attributes.GetNamedItem("mecc_fkvf").Value;
                    item = category2.AddChildItem(PropertyItemType.PropertyItemString, "fvk0/FC" + tmp_UM_resist, appo);
                    item.Tag = "NO";
                    item.Description = "resistenza caratteristica a taglio del materiale base";


                    

                    appo = "";
                    if (nodomat.Attributes.GetNamedItem("mecc_E") != null) appo = nodomat.Attributes.GetNamedItem("mecc_E").Value;
                    item = category2.AddChildItem(PropertyItemType.PropertyItemString, "mod. E " + tmp_UM_resist, appo);
                    item.Tag = "NO";
                    item.Description = "modulo elastico normale";

                    appo = "";
                    if (nodomat.Attributes.GetNamedItem("mecc_G") != null) appo = nodomat.Attributes.GetNamedItem("mecc_G").Value;
                    item = category2.AddChildItem(PropertyItemType.PropertyItemString, "mod. G " + tmp_UM_resist, appo);
                    item.Tag = "NO";
                    item.Description = "modulo elastico tangenziale";

                    appo = "";
                    if (nodomat.Attributes.GetNamedItem("mecc_gamma") != null) appo = nodomat.Attributes.GetNamedItem("mecc_gamma").Value;
                    tmp_UM_resist = "";
                    if (nodomat.ParentNode.Attributes.GetNamedItem("UM_3") != null) tmp_UM_resist = "[" + nodomat.ParentNode.Attributes.GetNamedItem("UM_3").Value + "]";
                    item = category2.AddChildItem(PropertyItemType.PropertyItemString, "peso " + tmp_UM_resist, appo);
                    item.Tag = "NO";
                    item.Description = "peso specifico muratura risultante [" + tmp_UM_resist+ "]";



                    category2.Expanded = true;

                    category2 = PG1.AddCategory("caratt. materiale base");

                    appo = "";
                    if (nodomat.Attributes.GetNamedItem("fm") != null) appo = nodomat.Attributes.GetNamedItem("fm").Value;
                    tmp_UM_resist = "[]";
                    if (nodomat.ParentNode.Attributes.GetNamedItem("UM_1") != null) tmp_UM_resist = "[" + nodomat.ParentNode.Attributes.GetNamedItem("UM_1").Value + "]";
                    item = category2.AddChildItem(PropertyItemType.PropertyItemString, "fm " + tmp_UM_resist, appo);
                    item.Tag = "NO";
                    item.Description = "resistenza media a compressione";

                    appo = "";
                    if (nodomat.Attributes.GetNamedItem("tau0") != null) appo = nodomat.Attributes.GetNamedItem("tau0").Value;
                    item = category2.AddChildItem(PropertyItemType.PropertyItemString, "tau 0" + tmp_UM_resist, appo);
                    item.Tag = "NO";
                    item.Description = "resistenza a taglio del materiale base";

                    appo = "";
                    if (nodomat.Attributes.GetNamedItem("ModE") != null) appo = nodomat.Attributes.GetNamedItem("ModE").Value;
                    item = category2.AddChildItem(PropertyItemType.PropertyItemString, "mod. E " + tmp_UM_resist, appo);
                    item.Tag = "NO";
                    item.Description = "modulo elastico normale";

                    appo = "";
                    if (nodomat.Attributes.GetNamedItem("ModG") != null) appo = nodomat.Attributes.GetNamedItem("ModG").Value;
                    item = category2.AddChildItem(PropertyItemType.PropertyItemString, "mod. G " + tmp_UM_resist, appo);
                    item.Tag = "NO";
                    item.Description = "modulo elastico tangenziale";



                    appo = "";
                    if (nodomat.Attributes.GetNamedItem("Peso") != null) appo = nodomat.Attributes.GetNamedItem("Peso").Value;
                    tmp_UM_resist = "";
                    if (nodomat.ParentNode.Attributes.GetNamedItem("UM_3") != null) tmp_UM_resist = "[" + nodomat.ParentNode.Attributes.GetNamedItem("UM_3").Value + "]";
                    item = category2.AddChildItem(PropertyItemType.PropertyItemString, "peso " + tmp_UM_resist, appo);
                    item.Tag = "NO";
                    item.Description = "peso specifico muratura base [" + tmp_UM_resist + "]";



                    category2.Expanded = true;

                    category2 = PG1.AddCategory("Coeff. correttivi");

                    appo = "";
                    if (nodomat.Attributes.GetNamedItem("Malta_Buona") != null) appo = nodomat.Attributes.GetNamedItem("Malta_Buona").Value;
                    item = category2.AddChildItem(PropertyItemType.PropertyItemString, "malta buona", appo);
                    item.Tag = "NO";
                    item.Description = "coeff. correttivo per malta buona. \n Tab. C8A.2.2 della Circolare n.7 del 21/01/2019";
                    // frmMain.Progetto.Norma selects the rows and descriptions. With 0 the giunti
                    // sottili and nucleo scadente rows are added; with 1 the ristilatura armata
                    // row is added and several descriptions change.
                    if (frmMain.Progetto.Norma==1 ) item.Description = "coeff. correttivo per malta buona. \n Tab. C8.5.II della Circolare n.7 del 21/01/2019";

                    if (frmMain.Progetto.Norma == 0)
                    {
                        appo = "";
                        if (nodomat.Attributes.GetNamedItem("Giunti_Sottili") != null) appo = nodomat.Attributes.GetNamedItem("Giunti_Sottili").Value;
                        item = category2.AddChildItem(PropertyItemType.PropertyItemString, "giunti sottili", appo);
                        item.Tag = "NO";
                        item.Description = "coeff. correttivo per giunti sottili \n Tab. C8A.2.2 della Circolare 617 del 02/02/2009";
                    }

                    appo = "";
                    if (nodomat.Attributes.GetNamedItem("Ricorsi_Listat") != null) appo = nodomat.Attributes.GetNamedItem("Ricorsi_Listat").Value;
                    item = category2.AddChildItem(PropertyItemType.PropertyItemString, "ricorrsi e listature", appo);
                    item.Tag = "NO";
                    item.Description = "coeff. correttivo per ricorsi e listature \n Tab. C8A.2.2 della Circolare 617 del 02/02/2009";
                    if (frmMain.Progetto.Norma == 1) item.Description = "coeff. correttivo per ricorsi e listature. \n Tab. C8.5.II della Circolare n.7 del 21/01/2019";

                    appo = "";
                    if (nodomat.Attributes.GetNamedItem("Conness_Trasvers") != null) appo = nodomat.Attributes.GetNamedItem("Conness_Trasvers").Value;
                    item = category2.AddChildItem(PropertyItemType.PropertyItemString, "ricorsi e listature", appo);
                    item.Tag = "NO";
                    item.Description = "coeff. correttivo per connessioni trasversali \n Tab. C8A.2.2 della Circolare 617 del 02/02/2009";
                    if (frmMain.Progetto.Norma == 1) item.Description = "coeff. correttivo per connessioni trasversali. \n Tab. C8.5.II della Circolare n.7 del 21/01/2019";

                    if (frmMain.Progetto.Norma == 0)
                    {
                        appo = "";
                        if (nodomat.Attributes.GetNamedItem("Nucleo_Scadente") != null) appo = nodomat.Attributes.GetNamedItem("Nucleo_Scadente").Value;
                        item = category2.AddChildItem(PropertyItemType.PropertyItemString, "nucleo scadente", appo);
                        item.Tag = "NO";
                        item.Description = "coeff. correttivo per nucleo scadente \n Tab. C8A.2.2 della Circolare 617 del 02/02/2009";
                    }

                   appo = "";
                    if (nodomat.Attributes.GetNamedItem("Iniezion_Leganti") != null) appo = nodomat.Attributes.GetNamedItem("Iniezion_Leganti").Value;
                    item = category2.AddChildItem(PropertyItemType.PropertyItemString, "iniezioni leganti", appo);
                    item.Tag = "NO";
                    item.Description = "coeff. correttivo per iniezione di leganti \n Tab. C8A.2.2 della Circolare 617 del 02/02/2009";
                    if (frmMain.Progetto.Norma == 1) item.Description = "coeff. correttivo per iniezione di leganti. \n Tab. C8.5.II della Circolare n.7 del 21/01/2019";

                    appo = "";
                    if (nodomat.Attributes.GetNamedItem("Intonaco_Armato") != null) appo = nodomat.Attributes.GetNamedItem("Intonaco_Armato").Value;
                    item = category2.AddChildItem(PropertyItemType.PropertyItemString, "intonaco armato", appo);
                    item.Tag = "NO";
                    item.Description = "coeff. correttivo per intonaco armato \n Tab. C8A.2.2 della Circolare 617 del 02/02/2009";
                    if (frmMain.Progetto.Norma == 1) item.Description = "coeff. correttivo per intonaco armato. \n Tab. C8.5.II della Circolare n.7 del 21/01/2019";

                    if (frmMain.Progetto.Norma == 1)
                    {
                        appo = "";
                        if (nodomat.Attributes.GetNamedItem("Ristil_armat") != null) appo = nodomat.Attributes.GetNamedItem("Ristil_armat").Value;
                        item = category2.AddChildItem(PropertyItemType.PropertyItemString, "ristil. armat.", appo);
                        item.Tag = "NO";
                        item.Description = "coeff. correttivo per ristilatura armata \n Tab. C8A.2.2 della Circolare 617 del 02/02/2009";
                    }
                    category2.Expanded = true;

                    // rinforzo
                    category2 = PG1.AddCategory("rinforzi");

                    appo = "";
                    if (nodomat.Attributes.GetNamedItem("rete_acciaio") != null) appo = nodomat.Attributes.GetNamedItem("rete_acciaio").Value;
                    item = category2.AddChildItem(PropertyItemType.PropertyItemString, "rete acciaio", appo);
                    item.Tag = "NO";
                    item.Description = "intervento con rete acciaio e parete in cls";

                    // Detail items appear only when the flag is exactly "SI".
                    if (appo == "SI")
                    {
                        tmp_UM_resist = "";
                        if (nodomat.Attributes.GetNamedItem("Classe_CLS") != null) tmp_UM_resist = nodomat.Attributes.GetNamedItem("Classe_CLS").Value;
                        item2 = item.AddChildItem(PropertyItemType.PropertyItemString, "class CLS", tmp_UM_resist);
                        item2.Tag = "NO";
                        item2.Description = "classe del calcestruzzo";

                        tmp_UM_resist = "";
                        if (nodomat.Attributes.GetNamedItem("Classe_Acc") != null) tmp_UM_resist = nodomat.Attributes.GetNamedItem("Classe_Acc").Value;
                        item2 = item.AddChildItem(PropertyItemType.PropertyItemString, "class Acc.", tmp_UM_resist);
                        item2.Tag = "NO";
                        item2.Description = "classe acciaio";

                        tmp_UM_resist = "";
                        if (nodomat.Attributes.GetNamedItem("rete_acciaio_fi") != null) tmp_UM_resist = nodomat.Attributes.GetNamedItem("rete_acciaio_fi").Value;
                        item2 = item.AddChildItem(PropertyItemType.PropertyItemString, "fi rete [mm]", tmp_UM_resist);
                        item2.Tag = "NO";
                        item2.Description = "diametro barre rete in acciaio";

                        tmp_UM_resist = "";
                        if (nodomat.Attributes.GetNamedItem("rete_acciaio_passo") != null) tmp_UM_resist = nodomat.Attributes.GetNamedItem("rete_acciaio_passo").Value;
                        item2 = item.AddChildItem(PropertyItemType.PropertyItemString, "passo rete [cm]", tmp_UM_resist);
                        item2.Tag = "NO";
                        item2.Description = "passo della rete";

                        tmp_UM_resist = "";
                        if (nodomat.Attributes.GetNamedItem("rete_acciaio_spsx") != null) tmp_UM_resist = nodomat.Attributes.GetNamedItem("rete_acciaio_spsx").Value;
                        item2 = item.AddChildItem(PropertyItemType.PropertyItemString, "spess. p. sx ", tmp_UM_resist);
                        item2.Tag = "NO";
                        item2.Description = "spessore parete dio rinforzo sinistra";

                        tmp_UM_resist = "";
                        if (nodomat.Attributes.GetNamedItem("rete_acciaio_spdx") != null) tmp_UM_resist = nodomat.Attributes.GetNamedItem("rete_acciaio_spdx").Value;
                        item2 = item.AddChildItem(PropertyItemType.PropertyItemString, "spess. p. dx ", tmp_UM_resist);
                        item2.Tag = "NO";
                        item2.Description = "spessore parete dio rinforzo destra";
                    }

                    appo = "";
                    if (nodomat.Attributes.GetNamedItem("frp_rete") != null) appo = nodomat.Attributes.GetNamedItem("frp_rete").Value;
                    item = category2.AddChildItem(PropertyItemType.PropertyItemString, "rete FRP", appo);
                    item.Tag = "NO";
                    item.Description = "Rinforzo con maglia FRP diffusa";

                    if (appo == "SI")
                    {
                        tmp_UM_resist = "";
                        if (nodomat.Attributes.GetNamedItem("frp_descrizione") != null) tmp_UM_resist = nodomat.Attributes.GetNamedItem("frp_descrizione").Value;
                        item2 = item.AddChildItem(PropertyItemType.PropertyItemString, "descrizione FRP", tmp_UM_resist);
                        item2.Tag = "NO";
                        item2.Description = "descrizione FRP";

                        tmp_UM_resist = "";
                        if (nodomat.Attributes.GetNamedItem("frp_tipofibra") != null) tmp_UM_resist = nodomat.Attributes.GetNamedItem("frp_tipofibra").Value;
                        item2 = item.AddChildItem(PropertyItemType.PropertyItemString, "tipo fibra FRP", tmp_UM_resist);
                        item2.Tag = "NO";
                        item2.Description = "tipo fibra FRP";

                        tmp_UM_resist = "";
                        if (nodomat.Attributes.GetNamedItem("frp_gram") != null) tmp_UM_resist = nodomat.Attributes.GetNamedItem("frp_gram").Value;
                        item2 = item.AddChildItem(PropertyItemType.PropertyItemString, "grammatura fibra", tmp_UM_resist);
                        item2.Tag = "NO";
                        item2.Description = "frammatura fibra [g/mq]";

                        tmp_UM_resist = "";
                        if (nodomat.Attributes.GetNamedItem("frp_magl") != null) tmp_UM_resist = nodomat.Attributes.GetNamedItem("frp_magl").Value;
                        item2 = item.AddChildItem(PropertyItemType.PropertyItemString, "lato maglia [mm]", tmp_UM_resist);
                        item2.Tag = "NO";
                        item2.Description = "dimensione della maglia (quadrata) [mm]";

                        tmp_UM_resist = "";
                        if (nodomat.Attributes.GetNamedItem("frp_traz") != null) tmp_UM_resist = nodomat.Attributes.GetNamedItem("frp_traz").Value;
                         tmp="[kg/ml]";
                        // Labels switch to newton-based units when the group's UM_1 starts with
                        // "N", in any case; otherwise kilogram-based labels are used.
                        if (tmp_UM_1.ToUpper().StartsWith("N")) tmp = "[N/m]";
                        item2 = item.AddChildItem(PropertyItemType.PropertyItemString, "Resist. traz " + tmp, tmp_UM_resist);
                        item2.Tag = "NO";
                        item2.Description = "resistenza a trazione per metro lineare";

                        tmp_UM_resist = "";
                        if (nodomat.Attributes.GetNamedItem("frp_eul_perc") != null) tmp_UM_resist = nodomat.Attributes.GetNamedItem("frp_eul_perc").Value;
                        item2 = item.AddChildItem(PropertyItemType.PropertyItemString, "Eps. ult. % ", tmp_UM_resist);
                        item2.Tag = "NO";
                        item2.Description = "allungamento a rottura della fibra";

                    }

                    appo = "";
                    if (nodomat.Attributes.GetNamedItem("cam_nmp") != null) appo = nodomat.Attributes.GetNamedItem("cam_nmp").Value;
                    item = category2.AddChildItem(PropertyItemType.PropertyItemString, "nastri metal. pretesi", appo);
                    item.Tag = "NO";
                    item.Description = "Rinforzo con nastri metallici pretesi";

                    if (appo == "SI")
                    {
                        tmp_UM_resist = "";
                        if (nodomat.Attributes.GetNamedItem("cam_sner") != null) tmp_UM_resist = nodomat.Attributes.GetNamedItem("cam_sner").Value;
                        tmp="[kg/ml]";
                        if (tmp_UM_1.ToUpper().StartsWith("N")) tmp = "[N/mmq]";
                        item2 = item.AddChildItem(PropertyItemType.PropertyItemString, "snervam. " + tmp , tmp_UM_resist);
                        item2.Tag = "NO";
                        item2.Description = "resistenza allo snervamento del nastro preteso";

                        tmp_UM_resist = "";
                        if (nodomat.Attributes.GetNamedItem("cam_rott") != null) tmp_UM_resist = nodomat.Attributes.GetNamedItem("cam_rott").Value;
                        tmp = "[kg/ml]";
                        if (tmp_UM_1.ToUpper().StartsWith("N")) tmp = "[N/mmq]";
                        item2 = item.AddChildItem(PropertyItemType.PropertyItemString, "rottura " + tmp , tmp_UM_resist);
                        item2.Tag = "NO";
                        item2.Description = "resistenza A ROTTURA del nastro preteso";

                        tmp_UM_resist = "";
                        if (nodomat.Attributes.GetNamedItem("frp_sp") != null) tmp_UM_resist = nodomat.Attributes.GetNamedItem("frp_sp").Value;
                        item2 = item.AddChildItem(PropertyItemType.PropertyItemString, "spessore [mm]", tmp_UM_resist);
                        item2.Tag = "NO";
                        item2.Description = "spessore del nastro [mm]";

                        tmp_UM_resist = "";
                        if (nodomat.Attributes.GetNamedItem("cam_larg") != null) tmp_UM_resist = nodomat.Attributes.GetNamedItem("cam_larg").Value;
                        item2 = item.AddChildItem(PropertyItemType.PropertyItemString, "larghezza [mm]", tmp_UM_resist);
                        item2.Tag = "NO";
                        item2.Description = "larghezza del nastro [mm]";

                        tmp_UM_resist = "";
                        if (nodomat.Attributes.GetNamedItem("cam_intX") != null) tmp_UM_resist = nodomat.Attributes.GetNamedItem("cam_intX").Value;
                        item2 = item.AddChildItem(PropertyItemType.PropertyItemString, "inter. X [m] ", tmp_UM_resist);
                        item2.Tag = "NO";
                        item2.Description = "interasse della maglia in direzione X";


                        tmp_UM_resist = "";
                        if (nodomat.Attributes.GetNamedItem("cam_intY") != null) tmp_UM_resist = nodomat.Attributes.GetNamedItem("cam_intY").Value;
                        item2 = item.AddChildItem(PropertyItemType.PropertyItemString, "inter. Y [m] ", tmp_UM_resist);
                        item2.Tag = "NO";
                        item2.Description = "interasse della maglia in direzione Y";
                    }

                    appo = "";
                    if (nodomat.Attributes.GetNamedItem("tirante_rd") != null) appo = nodomat.Attributes.GetNamedItem("tirante_rd").Value;
                    // tirante_rd is not a yes/no flag: any non-blank value is shown as "SI" and
                    // opens the detail items, where the raw value then appears as Rd.
                    if (appo.Trim() != "") appo = "SI";
                    item = category2.AddChildItem(PropertyItemType.PropertyItemString, "tiranti", appo);
                    item.Tag = "NO";
                    item.Description = "Rinforzo con nastri metallici pretesi";

                    if (appo == "SI")
                    {
                        tmp_UM_resist = "";
                        if (nodomat.Attributes.GetNamedItem("tirante_rd") != null) tmp_UM_resist = nodomat.Attributes.GetNamedItem("tirante_rd").Value;
                        tmp = "[t]";
                        if (tmp_UM_1.ToUpper().StartsWith("N")) tmp = "[kN]";
                        item2 = item.AddChildItem(PropertyItemType.PropertyItemString, "Rd. " + tmp , tmp_UM_resist);
                        item2.Tag = "NO";
                        item2.Description = "Resistenza complessiva di calcolo dei tiranti sulla parete";

                        tmp_UM_resist = "";
                        if (nodomat.Attributes.GetNamedItem("precomp_sforzo") != null) tmp_UM_resist = nodomat.Attributes.GetNamedItem("precomp_sforzo").Value;
                        tmp = "[t]";
                        if (tmp_UM_1.ToUpper().StartsWith("N")) tmp = "[kN]";
                        item2 = item.AddChildItem(PropertyItemType.PropertyItemString, "sforzo cavo " + tmp , tmp_UM_resist);
                        item2.Tag = "NO";
                        item2.Description = "carico di precompressione del cavo";

                        tmp_UM_resist = "";
                        if (nodomat.Attributes.GetNamedItem("precomp_passo") != null) tmp_UM_resist = nodomat.Attributes.GetNamedItem("precomp_passo").Value;
                        item2 = item.AddChildItem(PropertyItemType.PropertyItemString, "passo cavi [m]", tmp_UM_resist);
                        item2.Tag = "NO";
                        item2.Description = "passo cavi di precompressione";

                    }



                    category2.Expanded = true;



                }
                #endregion

            }
            // Saves the working file whenever this point is reached, keeping every attribute
            // written above (copriferro, consistency description, derived values, timber type
            // fields).
            FileXml_PY.Save(fileXMLTemp);

        }
        #endregion

        #region PG1_ValueChanged update file
        /// <summary>
        /// Stores one edited grid value on its record in fileXMLTemp and then rebuilds the grid.
        /// Items with no Tag, an empty Tag or "NO" are ignored, so only CA fields and timber classe
        /// are stored. Enum items report an index, which is turned back into text through the
        /// matching array. For the cement sub-items the full name is rebuilt and stored as
        /// tipo_cemento instead.
        /// </summary>
        private void PG1_ValueChanged(object sender, AxXtremePropertyGrid._DPropertyGridEvents_ValueChangedEvent e)
        {
            if (PG1.Tag == null) return;
            if (e.item.Tag == null) return;
            if (e.item.Tag.ToString() == "" || e.item.Tag.ToString() == "NO") return;

            String token = PG1.Tag.ToString();
            String atag = "";
            String tipomat = "";
            int v=0;
            String tipo = "";
            string val = "";
            String kcl = "";
            String autoset = "";

            String helpP = "";

            DialogResult res;

            #region gesione token
            char[] delimiterChars = { '|' };
            string[] arr = token.Split(delimiterChars);
            if (e.item.Tag == null) e.item.Tag = e.item.Caption;
            string[] arr2 = e.item.Tag.ToString().Split(delimiterChars);
            // The first '|' part of the item Tag is the name of the attribute that gets written.
            atag = arr2[0];
            tipo = atag;

            val = e.item.Value.ToString();
            
            tipomat = arr[0];
            String elemento = "";
            if (tipomat == "mat" && arr.Length > 1)  elemento = arr[1];

            int numero = 0;
            // The record index comes from the third part of PG1.Tag, set by PG1_compila.
            if (tipomat == "mat" && arr.Length > 2) numero = int.Parse(arr[2]);

            #endregion

            mode = PG1.Tag.ToString();

            #region open_file
            XmlDocument FileXml_PY = new XmlDocument();
            if (File.Exists(fileXMLTemp))
            {
                FileXml_PY.Load(fileXMLTemp);
            }
            else 
            { 
                MessageBox.Show("File Dati materiali inesistente");
            }

            #endregion

            XmlNode node = FileXml_PY.ChildNodes[FileXml_PY.ChildNodes.Count - 1];
            if (node == null) return;

            if (tipomat == "mat")
            {
                if(atag == "Classe_consistenza")
                {
                    // Consistency index to name. Example: index 3 gives "S4".
                    val = Classi_Consistenza[int.Parse(val)];
                }
                

                // Finds the record among materiale children through XPath. PG1_compila indexes all
                // children of the group, so both reach the same record while every child is a
                // materiale element.
                XmlNode nodomat = node.SelectNodes(elemento + "/materiale")[numero];

                if (nodomat == null)
                {
                    MessageBox.Show("impossibile salvare i dati del materiale. \n materiale non trovato.");
                    return;
                }

                // Timber classe is stored as typed.
                if (tipo == "classe")
                {
                    val = e.item.Value.ToString();
                }

                // Any of the four cement sub-items rebuilds the full name from the grid's current
                // sub-values. If Denom_tipo_cemento throws or returns null or empty, the grid is
                // rebuilt from the file and the edit is dropped.
                if (tipo == "cemento_tipo" || tipo == "cemento_sottotipo" || tipo == "cemento_classe_resistenza" || atag == "cemento_RN")
                {
                    v = int.Parse(val);
                    val = e.item.Constraints[v + 1].Caption;
                    helpP = "";
                    try
                    {
                        helpP = Denom_tipo_cemento();
                    } catch { }
                    if (string.IsNullOrEmpty(helpP))
                    {
                        PG1_compila(mode, "");
                        return;
                    }
                    val = helpP;

                    // The rebuilt name is stored under tipo_cemento, not under the sub-item's own
                    // tag.
                    atag = "tipo_cemento";
                }

                // Changing the exposure class needs confirmation. Yes stores the row name and sets
                // autoset, so the rebuild replaces the three derived values. No or Cancel rebuilds
                // the grid from the file, which puts the old value back on screen.
                if (tipo == "Tipo_Ambiente")
                {
                   helpP = "ATTENZIONE! \n Se si modifica la classe di esposizione (tipo ambiente) si potrebbero avere valori non coerenti ";
                   helpP += "con quanto riportato nei criteri di progetto o caratt. materiali shell del progetto CDS!";
                   helpP += "\n Sei sicuro di voler procedere?";
                   res=MessageBox.Show(helpP,"WARNING",MessageBoxButtons.YesNoCancel);
                   if (res == DialogResult.Yes)
                   {
                       v = int.Parse(val);
                       val = Classi_esposizione[v, 0];
                       autoset = atag;
                   } else
                   {
                       PG1_compila(mode,"");
                       return;
                   }
                }

                // Steel class changes need confirmation. Yes maps the index to its Classi_Acciaio
                // text; any other answer reverts by rebuilding the grid.
                if (atag == "Classe_Acciaio")
                {
                    helpP = "ATTENZIONE! \n Modificando la classe dell'acciaio si potrebbero avere nella RM valori incongruenti con i criteri di progetto. \n";
                    helpP += "\n Sei sicuro di voler procedere?";
                    res = MessageBox.Show(helpP, "WARNING", MessageBoxButtons.YesNoCancel);
                    if (res == DialogResult.Yes)
                    {
                        v = int.Parse(val);
                        val = Classi_Acciaio[v];
                    }
                    else
                    {
                        PG1_compila(mode, "");
                        return;
                    }
                }

                // Adds a low-strength warning for classes below 20, except on the magrone record.
                // Example: index 1 "C12/15" gives "12"; 12 < 20, so the warning is shown.
                // "PROVINI" stays non-numeric after Replace, TryParse fails and no warning is
                // added.
                if (atag == "Classe_CLS")
                {
                    v = int.Parse(val);
                    helpP = "ATTENZIONE! \n Modificando la classe del calcestruzzo si potrebbero avere nella RM valori incongruenti con i criteri di progetto. \n";
                    if (nodomat.Attributes.GetNamedItem("elemento") == null || !nodomat.Attributes.GetNamedItem("elemento").Value.ToLower().Contains("magrone"))
                    {
                     string[] arr1 = Classi_CLS[v].Split('/');
                     kcl = arr1[0].Replace("C", "");
                    int kcl_num;
                    if (int.TryParse(kcl, out kcl_num) && kcl_num < 20) helpP += "\n ATTENZIONE! Classe del calcestruzzo inferiore al minimo richiesto per elementi strutturali (NTC 2008) \n";
                    }

                    helpP += "\n Sei sicuro di voler procedere?";
                    res = MessageBox.Show(helpP, "WARNING", MessageBoxButtons.YesNoCancel);
                    if (res == DialogResult.Yes)
                    {
                        val = Classi_CLS[v];
                    }
                    else
                    {
                        PG1_compila(mode, "");
                        return;
                    }
                }

                // The grid tag is "Classe_consistenza", but the stored attribute is the lower-case
                // classe_consistenza that PG1_compila reads.
                if (atag == "Classe_consistenza") atag = atag.ToLower();

                // Writes the single attribute, saves, then rebuilds with autoset, so the three
                // exposure-derived values are recomputed only after a confirmed exposure change.
                if (atag != "") ((System.Xml.XmlElement)nodomat).SetAttribute(atag, val);

                FileXml_PY.Save(fileXMLTemp);
                PG1_compila(mode,autoset);
            }

            
        }
        #endregion

        #region help funzioni
        /// <summary>
        /// Builds a cement name from the four sub-item enums and writes it into the parent item.
        /// Example: II (2), A (1), 42,5 (2) and R (1) give "CEM II" + "/A" + " " + " - 42,5" + "R"
        /// = "CEM II/A  - 42,5R", with two spaces. With every item at "non indicato" the result is
        /// "CEM " followed by one more space. It returns null if any item is missing from the grid.
        /// </summary>
        private String Denom_tipo_cemento()
        {
            String retVal="CEM ";
            String tipo = "";
            String tipo2 = "";
            String tipo3 = "";
            // Items are found by caption, so these strings must match the captions used in
            // PG1_compila.
            PropertyGridItem item = PG1.FindItem("tipo cemento");
            if (item == null) return null;
            tipo3 = item.Value.ToString();

            item = PG1.FindItem("cemento tipo");
            if (item == null) return null;
            // The enum value is cast to int and used as an index. An exception here reaches the
            // try in PG1_ValueChanged.
            tipo2 = Arr_cemento_tipo[(int)item.Value];
            if (tipo2=="non indicato")tipo2="";
            retVal=retVal+tipo2;

            item = PG1.FindItem("sottotipo");
            if (item == null) return null;
            tipo2 = Arr_cemento_sottotipo[(int)item.Value];
            if (tipo2 == "non indicato") tipo2 = "";
            if (tipo2 != "") retVal = retVal + "/" + tipo2;
            retVal += " ";

            item = PG1.FindItem("classe resistenza");
            if (item == null) return null;
            tipo2 = Arr_cemento_classeR[(int)item.Value];
            if (tipo2 == "non indicato") tipo2 = "";
            if (tipo2 != "") retVal = retVal + " - " + tipo2;
            

            item = PG1.FindItem("indurimento iniziale");
            if (item == null) return null;
            tipo2 = Arr_cemento_RN[(int)item.Value];
            if (tipo2 == "non indicato") tipo2 = "";
            if (tipo2 != "") retVal = retVal + tipo2;

            item = PG1.FindItem("tipo cemento");
            if (item == null) return null;
            item.Value = retVal;

            return retVal;
        }
        /// <summary>
        /// Opens the compiled help file next to the executable. Only id "201" maps to a topic;
        /// other ids open the file with an empty topic. If the file is absent, nothing happens.
        /// </summary>
        private void helpShow(String help)
        {
            String chmfile = Application.StartupPath + "\\helpRelazioni.chm";
            String chminternalfile = "";
            if (help == "201") chminternalfile = "html\\NTC_materiali_ca\\202-UNI-EN_206_main.htm";
            if (File.Exists(chmfile))
            {
                Help.ShowHelp(this, chmfile, chminternalfile);
            }
        }

        #endregion

        #region eventi menu
        /// <summary>
        /// Passes the clicked verb's id, as text, to helpShow.
        /// </summary>
        private void PG1_VerbClick(object sender, AxXtremePropertyGrid._DPropertyGridEvents_VerbClickEvent e)
        {

            helpShow(e.verb.Id.ToString());
        }
        #endregion

        #region salva dati
        /// <summary>
        /// Menu entry for "save and import": delegates to salva.
        /// </summary>
        private void salvaIDatiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            salva();
            return;
        }

        /// <summary>
        /// Copies the working file to frmMain.fileXML_Materiali by loading and re-saving it, so the
        /// file must parse. It then asks whether to regenerate: No closes the form, Yes raises
        /// CommunicateEvent with "genera_RM" and then closes, and Cancel leaves the form open with
        /// the copy already written.
        /// </summary>
        private void salva()
        {
            XmlDocument FileXml_PY = new XmlDocument();

            if (File.Exists(frmMain.fileXML_TempMateriali))
            {
                FileXml_PY.Load(frmMain.fileXML_TempMateriali);
                FileXml_PY.Save(frmMain.fileXML_Materiali);
            }
            else
            {
                MessageBox.Show("Impossibile salvare i dati dei materiali. \n Err 787");
                return;
            }
            

            DialogResult res = MessageBox.Show("Vuoi rigenerare la Relazione sui Materiali con i nuovi dati? \n", "salva RM", MessageBoxButtons.YesNoCancel);
            if (res == DialogResult.No) Close();
            if (res == DialogResult.Yes)
            {
                CommunicateEvent("genera_RM", "", null);
                Close();
            }



        }
        #endregion

        /// <summary>
        /// Drops unsaved edits by rebuilding the tree and the working file from the input file. The
        /// output file is left as it was.
        /// </summary>
        private void esciToolStripMenuItem_Click(object sender, EventArgs e)
        {
            carica_dati_materiali();
        }


    }
}
