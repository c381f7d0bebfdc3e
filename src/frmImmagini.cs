/*
 * Manages the project's image list (frmMain.Progetto.Immagini) and image directories in a two-root
 * tree. The user can preview and edit one image, add directories or files, and send the checked
 * images to a paragraph or text. Loading and importing are not done here: the form raises
 * CommunicateEvent with an action string, then rebuilds the tree with Tv1_compila so it shows
 * whatever the handler changed. The static Tag set by carica_Tag and the showmode field must be
 * set before Load. imposta_form reads them to choose the layout, and Tv1_compila reads them to
 * pre-check images listed in the temporary paragraph XML. A map mode swaps in a browser whose
 * screenshot can be saved and added as an image file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.IO;


namespace briraDor
{
	/// <summary>
	/// Descrizione di frmImmagini.
	/// </summary>
	public partial class frmImmagini : Form
	{
        #region Delegates
        /// <summary>
        /// Handlers receive an action name, a context tag and a payload; calls here pass a path
        /// with true, Tag with a list of image tags, or Tag with null.
        /// </summary>
        public delegate void Communicate(string action, string tag, object obj);
        /// <summary>
        /// Raised directly with no subscriber check, so a handler must be attached before any add,
        /// import or update command is used.
        /// </summary>
        public event Communicate CommunicateEvent;
        #endregion
        /// <summary>
        /// Pipe-separated context shared by all instances and parsed by Tv1_compila: field 0 is a
        /// mode, field 3 a text index; when field 0 is "addimgtesto", field 1 names a text element
        /// and field 2 replaces field 0.
        /// </summary>
        public static string Tag = "";
        public static string level = "";
        /// <summary>
        /// Holds the last list built by an import command; being static it is still readable after
        /// the form closes.
        /// </summary>
        public static List<string> ListaImmagini = new List<string>();
        /// <summary>
        /// Layout selector for imposta_form: "soloimmagini", "noimport", "googlemap", or anything
        /// else for the default selection layout.
        /// </summary>
        public string showmode = "";
        /// <summary>
        /// Mode in force before switching to the map view, restored by the chiudi command.
        /// </summary>
        public string showmode0 = "";

        public string action = "";

        public frmImmagini()
		{
			// Required designer variables.
			InitializeComponent();
		}

        private void PG1_PropertySortChanged(object sender, EventArgs e)
        {      
        }

        /// <summary>
        /// Layout and tree are built here, so showmode and Tag set by the caller after Load have no
        /// effect until imposta_form runs again.
        /// </summary>
        public void frmImmagini_Load(object sender, EventArgs e)
        {
            imposta_form();
        }

        /// <summary>
        /// Resets menus, splitter and panels to a visible baseline first, so that returning from
        /// map mode does not keep that mode's hidden items; the switch then hides what each mode
        /// does not use.
        /// </summary>
        public void imposta_form()
        {
            aggiungiDirectoryToolStripMenuItem.Visible = true;
            aggiungiFileImmagineToolStripMenuItem.Visible = true;
            importaImmaginiSelezionateToolStripMenuItem.Visible = true;
            splitContainer2.SplitterDistance = 180;
            splitContainer1.Panel1Collapsed = false;
            listView_immagini.Visible = true;

            switch (showmode)
            {
                case "soloimmagini":
                    // Image-only mode shows the tree and the preview with its edit fields, but no
                    // add or import commands and no checkboxes.
                    splitContainer_right.Panel1Collapsed = true;
                    splitContainer_right.Panel2Collapsed = false;
                    aggiungiDirectoryToolStripMenuItem.Visible = false;
                    aggiungiFileImmagineToolStripMenuItem.Visible = false;
                    importaImmaginiSelezionateToolStripMenuItem.Visible = false;
                    TV1.CheckBoxes = false;
                    Tv1_compila("");
                    break;

                // Same layout as soloimmagini but keeps the add directory and add file commands.
                case "noimport":
                    splitContainer_right.Panel1Collapsed = true;
                    splitContainer_right.Panel2Collapsed = false;
                    aggiungiDirectoryToolStripMenuItem.Visible = true;
                    aggiungiFileImmagineToolStripMenuItem.Visible = true;
                    importaImmaginiSelezionateToolStripMenuItem.Visible = false;
                    splitContainer1.Panel1Collapsed = false;
                    TV1.CheckBoxes = false;
                    Tv1_compila("");
                    break;

                case "googlemap":
                    // Map mode hides the tree and the preview and fills the upper right panel with
                    // the browser; the list view is hidden so it cannot cover it.
                    splitContainer1.Panel1Collapsed = true;
                    splitContainer_right.Panel1Collapsed = false;
                    splitContainer_right.Panel2Collapsed = true;
                    listView_immagini.Visible = false;
                    aggiungiDirectoryToolStripMenuItem.Visible = false;
                    aggiungiFileImmagineToolStripMenuItem.Visible = false;
                    importaImmaginiSelezionateToolStripMenuItem.Visible = false;
                    wB1.Visible = true;
                    wB1.Dock = DockStyle.Fill;
                    break;

                default:
                    splitContainer_right.Panel1Collapsed = true;
                    splitContainer_right.Panel2Collapsed = false;
                    TV1.CheckBoxes = true;
                    // The left import menu appears only for an empty showmode; any unknown mode
                    // string gets checkboxes without it.
                    menuStrip_left.Visible = showmode == "";    // importa nel paragrafo (button_Rel_addImg)
                    break;
            }
            // Runs for every mode, so soloimmagini and noimport rebuild the tree twice.
            Tv1_compila("");
        }
        /// <summary>
        /// Looks only at root nodes and their direct children: a child is taken if it or its root
        /// is checked, and its Tag string is returned. Example: checking the IMMAGINI root with
        /// three images returns three "immagine|numero|path" tags.
        /// </summary>
        public List<string>CreaListaImmagini()
        {
            List<string>listaImmagini=new List<string>();
            foreach (TreeNode tn in TV1.Nodes)
            {
                foreach (TreeNode tn2 in tn.Nodes)
                {
                    if (tn2.Checked || tn.Checked)
                        listaImmagini.Add(tn2.Tag.ToString());
                }
            }
            return listaImmagini;          

        }
        /// <summary>
        /// The browser starts in the project's dirCDS and a cancel returns. A directory already
        /// listed is reloaded only if the user confirms, and the tree is rebuilt either way.
        /// </summary>
        void add_dir_img()
        {
            folderBrowserDialog1.SelectedPath = frmMain.Progetto.dirCDS;
            if (folderBrowserDialog1.ShowDialog() != DialogResult.OK) return;
            if (Directory.Exists(folderBrowserDialog1.SelectedPath))
            {
                if (frmMain.Progetto.DirImmaginiList.Contains(folderBrowserDialog1.SelectedPath))
                {
                    DialogResult ret = MessageBox.Show("directory già presente. \n Vuoi ricaricare tutte le immagini?", "warning", MessageBoxButtons.YesNo);
                    if (ret == DialogResult.Yes)
                    {
                        CommunicateEvent("file_carica_img_dir", folderBrowserDialog1.SelectedPath, true);
                    }
                    Tv1_compila("");
                }
                else
                {
                CommunicateEvent("file_carica_img_dir", folderBrowserDialog1.SelectedPath, true);
                Tv1_compila("");         
                }                
            }
        }
        /// <summary>
        /// An existing path is used as is, which skips the dialog; otherwise the open dialog asks
        /// for a file. A cancelled or failed dialog leaves no existing file, so the method returns
        /// before raising any event.
        /// </summary>
        void add_file_img(string fullfilename)
        {
            string s ="*.bmp;*.jpeg;*.jpg;*.png;*.gif;*.wmf;*.emf";
                // Appends the uppercase patterns, giving "*.bmp;...;*.emf;*.BMP;...;*.EMF" so
                // uppercase extensions match too.
                s +=";"+ s.ToUpper();
            string type="immagini(*.bmp;*.jpeg;*.jpg;*.png;*.gif;*.wmf;*.emf)|"+s;
            openFileDialog1.Filter=type;            
            openFileDialog1.FileName="";
            if(!File.Exists(fullfilename))
            {
              try
              {
                openFileDialog1.InitialDirectory = frmMain.Progetto.dirCDS;
                openFileDialog1.ShowDialog();                
                fullfilename = openFileDialog1.FileName;
              }
              catch(Exception ex)
              {
                  string s1 = ex.Message;
              }
            }
            
            if(!File.Exists(fullfilename))return;

            CommunicateEvent("file_carica_img_file", fullfilename, true);       

            Tv1_compila("");
            // Shows the image only if the handler put it into Progetto.Immagini, since
            // visualizza_immagine looks it up there.
            visualizza_immagine(fullfilename);
        }
        /// <summary>
        /// Clears the list view; with an empty directory it also sets 150x150 large icons. Called
        /// at the end of every tree rebuild.
        /// </summary>
        public void carica_ListView(string directory)
        {
            listView_immagini.Items.Clear();
            imageList_large.ImageSize = new Size(150, 150);
            Image im;

            ListViewItem lvitem = new ListViewItem();

            if (directory == "")
            {                
                foreach (clImg img in frmMain.Progetto.Immagini)
                {
                    lvitem = new ListViewItem();
                    lvitem.Name = img.fullfilename;
                    lvitem.Text = img.fullfilename;
                    lvitem.ToolTipText = img.fullfilename;
                    if (!img.filename.ToLower().Contains(".wmf") && !img.filename.ToLower().Contains(".emf")&&File.Exists(img.fullfilename))
                    {
                    }
                }
                listView_immagini.LargeImageList = imageList_large;
                listView_immagini.View = View.LargeIcon;                
            }
        }
        /// <summary>
        /// An empty link falls back to the built-in default page. Navigate is asynchronous, so the
        /// wait cursor only covers starting the navigation.
        /// </summary>
        public void carica_googlemap(string link)
        {  
            Cursor.Current = Cursors.WaitCursor;
            if(link=="")
            {
                link = "http://www.mapservice.example/public/app/ingv/mappa.php?";
            }            
            wB1.Navigate(new Uri(link));

            if(wB1.Document==null){}
            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Rebuilds two roots: DIRECTORIES, with one "dir" child per listed directory, and
        /// IMMAGINI, with one child per project image. In between it collects into checked_img
        /// ("|path|path...") the images that the temp XML already assigns to the current text, and
        /// those become pre-checked.
        /// </summary>
        public void Tv1_compila(string mode)
        {
            TreeNode TVN = new TreeNode();
            TreeNode tn0 = new TreeNode();
            string imm;
            string percorso = "";
            // Splitting an empty Tag yields one empty field, so Tag0[0] always exists.
            string[] Tag0=Tag.Split('|');
            TV1.Nodes.Clear();
            bool subparExist = true;           

            tn0 = new TreeNode();
            tn0 = TV1.Nodes.Add("DIRECTORIES", "DIRECTORIES");
            tn0.Tag = "DIRECTORIES-0";
            tn0.Text = "DIRECTORIES";

            foreach (string dirlist in frmMain.Progetto.DirImmaginiList)
            {
                TVN = new TreeNode();
                TVN = tn0.Nodes.Add(dirlist);
                TVN.Tag = "dir";
                TVN.ContextMenuStrip = contextMenuStrip1;
            }
            string tag0, tag1, tag2, tag3;
            int panno = 0;
            tag0 = Tag0[0];

            if (Tag0.Length > 1) tag1 = Tag0[1];
            if (Tag0.Length > 2) tag2 = Tag0[2];
            if (Tag0.Length > 3)
            {
                tag3 = Tag0[3];
                // The text index must be numeric; for example Tag "x|y|z|2" selects the third
                // testo element.
                if (tag3 != "") panno = int.Parse(tag3);
            }
            string nomet="";
            if (Tag0[0] == "addimgtesto")
            {
                if (Tag0.Length > 1) nomet = Tag0[1];
                if (Tag0.Length > 2) tag0= Tag0[2];
            }

            string checked_img = "";
            int i = 0;           

            XmlDocument xd0 = new XmlDocument();
            // Starts as a detached "paragrafo" element; without a temp file its subparagrafi
            // lookup finds nothing.
            XmlNode xn = xd0.CreateElement("paragrafo");

            if (File.Exists(frmMain.fileXML_Temp))
            {
                xd0.Load(frmMain.fileXML_Temp);
                // The temp file's root must be named paragrafo, or xn becomes null.
                xn = xd0.SelectSingleNode("paragrafo");
            }
            XmlNode xn_par = null;
            XmlNode xn_test = null;
            string str = "";
            if (nomet != "")
            {
                if (!File.Exists(frmMain.fileXML_Temp)) return;
                // The last child of the document is taken as the paragraph root.
                xn_par = xd0.ChildNodes[xd0.ChildNodes.Count - 1];
                if (xn_par == null) return;
                for (i = 0; i < 4; i++)
                {
                    str = "descendant::" + percorso + "testo" + "[@nome=" + frmMain.func_xpath_literal(nomet) + "]";
                    xn_test = xn_par.SelectSingleNode(str);
                    if (xn_test != null) break;
                    percorso += "*" + "/";
                }
                if (i == 4) return;                

            }
            string ss = "";
            XmlNode xn1=null;
            if (xn!=null)xn1 = xn.SelectSingleNode("subparagrafi");
            // Without subparagrafi and without a named text, nothing is pre-checked and checkboxes
            // are switched off.
            if (xn1 == null&&nomet=="") subparExist = false;

            if (subparExist)
            {
                if (nomet == "")
                {
                    // k counts every child and pan only testo children. tva is the position of the
                    // panno-th testo, and ianno the position of the last testo after it. Example:
                    // [testo, immagine A, immagine B, testo, immagine C] with panno 0 gives tva 0
                    // and ianno 3, so A and B are collected.
                    int k, pan, ianno, tva;
                    k = 0;
                    pan = 0;
                    ianno = -1;
                    tva = -1;
                    for (i = 0; i < xn1.ChildNodes.Count; i++)
                    {
                        XmlNode xn2 = xn1.ChildNodes[i];
                        if (xn2.Name == "testo")
                        {
                            if (tva > -1) ianno = k;
                            if (pan == panno)
                            {
                                tva = k;
                            }

                            pan++;

                        }
                        k++;
                    }

                    // With no later testo, the scan runs to the end; for panno 1 in the example,
                    // tva 3 and ianno 5 collect C. If panno matches no testo, tva stays -1 and the
                    // scan starts at child 0.
                    if (tva > -1 && ianno < tva) ianno = xn1.ChildNodes.Count;
                    for (i = tva + 1; i < ianno; i++)
                    {
                        XmlNode xn2 = xn1.ChildNodes[i];
                        if (xn2.Name == "immagine")
                        {
                            checked_img = checked_img + "|" + xn2.Attributes.GetNamedItem("fullfilename").Value;

                        }
                        if (xn2.Name == "testo")
                        { break; }
                    }
                }
                if (xn_test != null)
                {
                    // A named text contributes every direct immagine child that carries a
                    // fullfilename attribute.
                    foreach (XmlNode xn2 in xn_test.SelectNodes("immagine"))
                    {
                        if (xn2.Attributes.GetNamedItem("fullfilename") != null) checked_img = checked_img + "|" + xn2.Attributes.GetNamedItem("fullfilename").Value;
                    }
                }

            }
          
            tn0 = new TreeNode();
            tn0 = TV1.Nodes.Add("IMMAGINI", "IMMAGINI");
            tn0.Tag = "IMMAGINI-0";
            tn0.Text = "IMMAGINI";           

            foreach (clImg img in frmMain.Progetto.Immagini)
            {
                TVN = new TreeNode();
                // Titles longer than 30 characters are cut; a 45-character title shows its first
                // 30.
                imm = img.titolo.Substring(0, int.Parse(Math.Min(img.titolo.Length, 30).ToString()));
                TVN = tn0.Nodes.Add(img.fullfilename, imm, 1);
                // Tag format "immagine|numero|path"; the selection, context menu and deletion code
                // all take the path from the last field.
                TVN.Tag = "immagine" + "|" + img.numero + "|" +  img.fullfilename;
                if (checked_img.Contains(img.fullfilename)) TVN.Checked = true;
                if (subparExist == false) TV1.CheckBoxes = false;
                TVN.ContextMenuStrip = contextMenuStrip1;
            }
            tn0.Expand();
            carica_ListView("");            

        }

        /// <summary>
        /// Only image nodes with at least three tag fields are previewed; directory and root nodes
        /// are ignored.
        /// </summary>
        private void TV1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Tag == null) return;
            string tag = e.Node.Tag.ToString();
            string[] tags = tag.Split('|');
            string nodo = tags[0];
            string file_name;
            clImg img = new clImg();
            
            if(tags.Length>2 && tags[0] == "immagine" )
            {
                file_name = tags[2];
                visualizza_immagine(file_name);
            }                
        }
        /// <summary>
        /// Copies a root's check state to its children; each child raises this again, but with no
        /// children of its own the cascade stops there.
        /// </summary>
        private void TV1_AfterCheck(object sender, TreeViewEventArgs e)
        {
            foreach (TreeNode subNode in e.Node.Nodes)
            {
                   subNode.Checked = e.Node.Checked;
            }
        }
        /// <summary>
        /// Looks the image up by exact path and does nothing if it is unknown. A file missing on
        /// disk removes the entry from the project list without rebuilding the tree, so its node
        /// stays until the next rebuild.
        /// </summary>
        public void visualizza_immagine(string filename)
        {
            clImg img = new clImg();
            img = frmMain.Progetto.Immagini.Find(im => im.fullfilename == filename);
            if (img == null) return;
            if (!File.Exists(filename))
            {
                frmMain.Progetto.Immagini.Remove(img);
                return;
            }
            try
            {
                pictureBox1.Image = new Bitmap(filename);
            }
            catch (Exception ex)
            {
                // A load failure only shows a message; the fields below are still filled.
                MessageBox.Show("Impossibile visualizzare l'immagine \n"+ filename+"\n\n"+ex.Message);
            }
            txtbox_imgeTitolo.Text = img.titolo;
            txtbox_imgeFullfile.Text = img.fullfilename ;
            txtbox_imgeNome.Text = img.nome;
            // Setting the type after the path box can raise cbo_img_SelectedIndexChanged, which
            // then writes the same type back to the same image.
            cbo_img.Text = img.tipo;
        }

        /// <summary>
        /// Sends the checked images to the paragraph and leaves the form open.
        /// </summary>
        private void importaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ListaImmagini = CreaListaImmagini();
            CommunicateEvent("add_img_paragrafo", Tag, ListaImmagini);        
        }

        /// <summary>
        /// Sends the checked images to the text, asks for the text to be shown, then closes.
        /// </summary>
        private void importaImmaginiSelezionateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ListaImmagini = CreaListaImmagini();           

            CommunicateEvent("add_img_testo", Tag, ListaImmagini);
            CommunicateEvent("visualizza_testo", Tag, null);
            
            this.Close();           

        }

        /// <summary>
        /// In map mode this restores the previous mode instead of closing; imposta_form then hides
        /// again whatever that mode does not use.
        /// </summary>
        private void chiudiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (showmode == "googlemap")
            {
                aggiungiDirectoryToolStripMenuItem.Visible = true;
                aggiungiFileImmagineToolStripMenuItem.Visible = true;
                importaImmaginiSelezionateToolStripMenuItem.Visible = true;
                showmode = showmode0;
                imposta_form();
            }
            else
                this.Close();
        }

        /// <summary>
        /// Tag is static, so this changes the context for every instance; call it before the form
        /// loads.
        /// </summary>
        public void carica_Tag(string tag_imp)
        {
            Tag = tag_imp;
        }

        private void txtbox_imgeTitolo_TextChanged(object sender, EventArgs e)
        {

        }

        private void txtbox_imgeNome_TextChanged(object sender, EventArgs e)
        {

        }

        private void checkBox_numera_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Writes the type into the image named in the full-path box as soon as the selection
        /// changes; with no matching image it does nothing.
        /// </summary>
        private void cbo_img_SelectedIndexChanged(object sender, EventArgs e)
        {
            clImg im = frmMain.Progetto.Immagini.Find(im1 => im1.fullfilename == txtbox_imgeFullfile.Text);
            if (im == null) return;
            im.tipo = cbo_img.Text;
        }

        /// <summary>
        /// Copies name, auto-number flag and title into the image named in the full-path box, then
        /// rebuilds the tree so the shortened title label updates.
        /// </summary>
        private void butSalvaImg_Click(object sender, EventArgs e)
        {
            clImg im = frmMain.Progetto.Immagini.Find(im1 => im1.fullfilename == txtbox_imgeFullfile.Text);
            if (im == null) return;
            im.nome = txtbox_imgeNome.Text;
            im.autoNum = checkBox_numera.Checked;
            im.titolo = txtbox_imgeTitolo.Text;
            Tv1_compila("");

        }

        private void googlemapToolStripMenuItem_Click(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// Saves to the first image directory if any, else dirCDS. The browser is drawn into a
        /// bitmap of its own size and written as BMP whatever extension was chosen. Passing the
        /// saved path to add_file_img skips the open dialog.
        /// </summary>
        private void salvaImmagineConNomeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string path = frmMain.Progetto.dirCDS;
            if (frmMain.Progetto.DirImmaginiList.Count > 0) path = frmMain.Progetto.DirImmaginiList[0];
            
            Point sp = new Point();
            sp.Y = wB1.Location.Y;

            Point df = new Point();
            df.Y = wB1.Location.Y;           

            Graphics g = wB1.CreateGraphics();
            
            Bitmap b = new Bitmap(wB1.Width, wB1.Height);
            
            wB1.DrawToBitmap(b, new Rectangle(0, 0, wB1.Width, wB1.Height));

            saveFileDialog1.FileName = "googlemap.bmp";
            saveFileDialog1.DefaultExt = "png";
            saveFileDialog1.InitialDirectory = path;
            if (saveFileDialog1.ShowDialog() != DialogResult.OK) return;
            b.Save(saveFileDialog1.FileName, System.Drawing.Imaging.ImageFormat.Bmp);
            add_file_img(saveFileDialog1.FileName);


        }

        /// <summary>
        /// Remembers the current mode for chiudi and switches to the map layout. Changing the width
        /// by one pixel raises a resize after the panels change; each visit widens the form by one
        /// more pixel.
        /// </summary>
        private void caricaGooglemapToolStripMenuItem_Click(object sender, EventArgs e)
        {

            showmode0 = showmode;
            showmode = "googlemap";
            imposta_form();
            carica_googlemap("");
            Width += 1; 
        }

        private void aggiungiDirectoryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            add_dir_img();
        }

        /// <summary>
        /// Rebuilds the items on every opening for the selected node. A directory gets
        /// "update|dir|path" and "delete|dir|path"; an image gets "delete|immagine|" plus its whole
        /// tag, plus "selezione multipla" while checkboxes are off.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            TreeNode tn = TV1.SelectedNode;
            if (tn == null) return;
            if (tn.Tag == null) return;
            string tag = tn.Tag.ToString();

            ToolStripMenuItem tm = new ToolStripMenuItem();
            // Clearing also drops the designer's untagged aggiorna and elimina items.
            contextMenuStrip1.Items.Clear();

            if (tag.Contains("dir"))
            {
                tm = new ToolStripMenuItem();
                tm.Tag = "update" + "|" + "dir" + "|" + tn.Text;
                tm.Text = "aggiorna";
                contextMenuStrip1.Items.Add(tm);

                tm = new ToolStripMenuItem();
                tm.Tag = "delete" + "|" + "dir" + "|" + tn.Text;
                tm.Text = "elimina";
                contextMenuStrip1.Items.Add(tm);
            }
            if (tag.Contains("immagine"))
            {
                tm = new ToolStripMenuItem();
                tm.Tag = "delete" + "|" + "immagine" + "|" + tn.Tag.ToString();
                tm.Text = "elimina";
                contextMenuStrip1.Items.Add(tm);

                if(!TV1.CheckBoxes)
                {
                    tm = new ToolStripMenuItem();
                    tm.Tag = "checkboxes";
                    tm.Text = "selezione multipla";
                    contextMenuStrip1.Items.Add(tm);
                }
            }



        }

        /// <summary>
        /// The path is always the last field. Example: "delete|immagine|immagine|4|D:\foto\a.png"
        /// gives item1 "immagine" and filename "D:\foto\a.png". Nothing changes unless the user
        /// confirms.
        /// </summary>
        private void contextMenuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            string action;
            if (e.ClickedItem.Tag == null) return;
            action = e.ClickedItem.Tag.ToString();
            if (action == "checkboxes") TV1.CheckBoxes = true;
            string[] cmd=action.Split('|');
            string item1="";
            string filename="";
            string str = "";
            List<clImg> imgs = new List<clImg>();


            if (cmd[0] == "delete")
            {
                if (cmd.GetLength(0) < 2) return;
                item1 = cmd[1];
                filename = cmd[cmd.GetLength(0) - 1];
                str = "Sei sicuro di voler eliminare ";
                if (item1 == "dir") str += "la directory ";
                if (item1 == "immagine") str += "il file ";  
                str += filename;
                if (item1 == "dir") str += " e tutte le immagini contenute ";
                str += "dall'elenco immagini del progetto ?";
                DialogResult ret = MessageBox.Show(str, "gestione immagini", MessageBoxButtons.OKCancel);

                if (ret == DialogResult.OK)
                {
                    if (item1 == "dir")
                    {
                        // Removes images under the directory except those inside a longer listed
                        // directory. With "D:\foto" and "D:\foto\b" listed, deleting "D:\foto"
                        // removes "D:\foto\x.png" but keeps "D:\foto\b\y.png".
                        imgs=frmMain.Progetto.Immagini.FindAll(im => InDir(im.fullfilename, filename) && !frmMain.Progetto.DirImmaginiList.Exists(d => d != filename && d.Length > filename.Length && InDir(im.fullfilename, d)));
                        string dirx=frmMain.Progetto.DirImmaginiList.Find(diri=>diri==filename);
                        if(dirx!=null)frmMain.Progetto.DirImmaginiList.Remove(filename);
                    }
                    if (item1 == "immagine")
                    {
                        clImg img = frmMain.Progetto.Immagini.Find(im => im.fullfilename == filename);
                        if (img != null&&!TV1.CheckBoxes) imgs.Add(img);
                        // With checkboxes on, every checked image child is removed instead of the
                        // clicked one; checked directory children end in "dir", which matches no
                        // image.
                        if (TV1.CheckBoxes)
                        {
                            foreach (TreeNode tn in TV1.Nodes)
                            {
                                foreach (TreeNode tn1 in tn.Nodes)
                                {
                                   if(tn1.Checked)
                                   {
                                       str=tn1.Tag.ToString();
                                       string[] tags=str.Split('|');
                                       str=tags[tags.GetLength(0)-1];

                                       img = frmMain.Progetto.Immagini.Find(im => im.fullfilename == str);
                                       if (img != null) imgs.Add(img);
                                   }                                     
                                }
                            }
                        }
                    }
                    // Entries leave only the project list; then the tree is rebuilt.
                    foreach (clImg img in imgs)
                    {
                        frmMain.Progetto.Immagini.Remove(img);
                    }
                    Tv1_compila("");                 
                }
            }
            if (cmd[0] == "update")
            {
                // Needs exactly the "update|dir|path" form; the directory is reloaded through the
                // event and the tree is rebuilt.
                if (cmd.GetLength(0) < 3) return;   
                if (cmd[1] != "dir") return;
                filename = cmd[2];
                CommunicateEvent("file_carica_img_dir", filename, true);
                Tv1_compila("");
            }

        }


        private void aggiungiFileImmagineToolStripMenuItem_Click(object sender, EventArgs e)
        {
           add_file_img("");
        }

        /// <summary>
        /// Trims trailing separators and appends one, so "D:\a" matches "D:\a\b.png" but not
        /// "D:\ab\c.png". The comparison is ordinal and case-sensitive.
        /// </summary>
        private static bool InDir(string file, string dir)
        {
            string d = dir.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return file.StartsWith(d, StringComparison.Ordinal);
        }
	}
}
