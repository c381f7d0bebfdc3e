/*
 * Shows a paragraph from a relation's XML in the form. visualizza_paragrafo copies the chosen
 * paragrafo element into the scratch file fileXML_Temp, or reloads that file when temp is true. It
 * then builds the left tree with TVleft_compila, opens the first entry and fills RTB1 with the
 * paragraph's text and pictures. Tree node tags of the form kind|nome|rel link the tree to the
 * detail views: visualizza_testo and visualizza_file_testo split them, find the matching testo or
 * file element in fileXML_Temp, and fill the editor, warning boxes, image and table groups and a
 * list of attached-file labels. Those labels carry tags that lbl_gen_MouseClick copies onto
 * ContextMenu1's items, while add_img_paragrafo and txt_paragrafo_MouseLeave rewrite fileXML_Temp
 * and then clear or redraw the view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

namespace briraDor {

    public partial class frmMain : Form {

        #region TreeView
        #region TreeView1 compila
        /// <summary>
        /// Rebuilds TVleft from one paragrafo element: one root node titled by its titolo child,
        /// with one child node per testo or file element found directly under the paragraph or
        /// inside its subparagrafi. immagine and tabella elements are gathered into the same list
        /// but get no node. Child tags read kind|nome|rel, and visualizza_testo and
        /// visualizza_file_testo split them on '|'.
        /// </summary>
        private void TVleft_compila(XmlNode xParagrafo, string rel){
            TreeNode node1 = new TreeNode();
            TreeNode node2 = new TreeNode();

            // Clearing first means each call replaces the whole tree, so only one paragraph is
            // shown at a time.
            this.TVleft.Nodes.Clear();
            XmlNode x1;
            String nome = "paragrafo";
            String m_testo = "";
            String m_fileext = "";

            // The root text falls back to "paragrafo" when there is no titolo child.
            x1 = xParagrafo.SelectSingleNode("titolo");
            if (x1 != null)
                nome = x1.InnerText;

            node1 = this.TVleft.Nodes.Add(nome);
            nome = "";
            if (xParagrafo.Attributes.GetNamedItem("nome") != null)
                nome = xParagrafo.Attributes.GetNamedItem("nome").Value;
            // The root tag has only two fields, kind|nome, e.g. "paragrafo|P1"; a missing nome
            // attribute leaves "paragrafo|".
            node1.Tag = xParagrafo.Name + "|" + nome;

            List<XmlNode> xnode_lista = new List<XmlNode>();

            // Candidates are collected in document order. The children of a subparagrafi element
            // are inserted where that container appears, and only one level deep.
            foreach (XmlNode x2 in xParagrafo)
            {
                if (x2.Name == "testo")
                    xnode_lista.Add(x2);

                if (x2.Name == "immagine")
                    xnode_lista.Add(x2);

                if (x2.Name == "tabella")
                    xnode_lista.Add(x2);

                if (x2.Name == "file")
                    xnode_lista.Add(x2);


                if (x2.Name == "subparagrafi")
                {
                    foreach (XmlNode x3 in x2.ChildNodes)
                    {
                        if (x3.Name == "testo")
                            xnode_lista.Add(x3);

                        if (x3.Name == "immagine")
                            xnode_lista.Add(x3);

                        if (x3.Name == "tabella")
                            xnode_lista.Add(x3);

                        if (x3.Name == "file")
                            xnode_lista.Add(x3);
                    }
                }
            }

            foreach (XmlNode x2 in xnode_lista)
            {
                if (x2.Name == "testo")
                {
                    nome = relazione_verifica_testo(x2);

                    nome = x2.InnerText;
                
                    // Long texts are cut to 40 characters plus "....", so a 55-character text
                    // becomes a 44-character tree label.
                    if (nome.Length > 40)
                        nome = nome.Substring(0, 40) + "....";

                    node2 = node1.Nodes.Add(nome);

                    nome = nome.Substring(0, Math.Min(100, nome.Length));
                    // The tooltip reuses the already shortened label text, prefixed with "testo:
                    // ".
                    node2.ToolTipText = "testo: " + nome;

                    // A missing nome yields the literal "NO-tag", e.g. "testo|NO-tag|rel1", and
                    // later lookups search for that name.
                    nome = "NO-tag";

                    if (x2.Attributes.GetNamedItem("nome") != null)
                        nome = x2.Attributes.GetNamedItem("nome").Value;
                    node2.Tag = x2.Name + "|" + nome + "|" + rel;


                    // int.Parse throws on a non-numeric imgindex; values of 0 or less keep the
                    // tree's default image.
                    if (x2.Attributes.GetNamedItem("imgindex") != null)
                    {
                        int n = int.Parse(x2.Attributes.GetNamedItem("imgindex").Value);
                        if (n > 0)
                            node2.ImageIndex = n;
                    }


                    // A testo that carries fileext is shown like a file entry: icon 13 and the
                    // text "file: " plus the raw attribute, cut to 80 characters, replacing the
                    // label set above. Its tag still starts with testo.
                    if (x2.Attributes.GetNamedItem("fileext") != null)
                    {

                        node2.ImageIndex = 13;

                        if (x2.Attributes.GetNamedItem("fileext") != null)
                            nome = "file: " + x2.Attributes.GetNamedItem("fileext").Value;
                        m_fileext = nome;
                        m_testo = nome.Substring(0, Math.Min(80, nome.Length));


                        node2.Text = m_testo;


                    }

                }

                // file elements always get icon 13. The label is "file ext: " plus fileext
                // (nothing when the attribute is absent) cut to 80 characters, while the tooltip
                // keeps the full string.
                if (x2.Name == "file")
                {
                    nome = "file ext: ";
                    if (x2.Attributes.GetNamedItem("fileext") != null)
                        nome += x2.Attributes.GetNamedItem("fileext").Value;
                    m_fileext = nome;
                    m_testo = nome.Substring(0, Math.Min(80, nome.Length));

                    node2 = node1.Nodes.Add(m_testo);
                    node2.ToolTipText = m_fileext;

                    nome = "NO-tag";

                    if (x2.Attributes.GetNamedItem("nome") != null)
                        nome = x2.Attributes.GetNamedItem("nome").Value;
                    node2.Tag = x2.Name + "|" + nome + "|" + rel;

                    node2.ImageIndex = 13;

                }
            
            
            }


            // ExpandAll shows every entry without the user having to open the root.
            node1.ExpandAll();
        }//end TreeView1 compila
        #endregion

        #region Testo Visualizza
        /// <summary>
        /// Shows one testo element of fileXML_Temp in the editor panel. tag must split into at
        /// least three '|' fields: field 1 is the testo's nome, and field 2 is copied into lblTag
        /// and into the tags built below; field 0 is not read. The method returns silently when the
        /// scratch file is missing, the tag is too short or no element matches, leaving the
        /// previous display in place.
        /// </summary>
        public void visualizza_testo(string tag)
        {

            if (!File.Exists(fileXML_Temp))
                return;


            XmlDocument xDoc0 = new XmlDocument();
            xDoc0.Load(fileXML_Temp);

            if (xDoc0.ChildNodes.Count < 1)
                return;


            XmlNode node0 = xDoc0.ChildNodes[0];
            XmlNode node;

            String path = "";
            String m_testo = "";
            String m_nome = "";
            String m_XmlFile = "";
            String m_xPath = "";
            String nome = "";
            String[] path_lista;
            Label xlbl;

            bool found = false;

            int yl = 0;
            int yt = 0;

            int i = 0;

            string tag2 = tag;
            // Example: "testo|T1|rel1" gives m_nome "T1" and m_XmlFile "rel1"; "testo|T1" returns
            // at the second check; "testo|T1|" passes with an empty third field.
            if (tag2.Split('|').GetLength(0) < 2)
                return;

            m_nome = tag.Split('|')[1];

            if (tag2.Split('|').GetLength(0) < 3)
                return;
            m_XmlFile = tag.Split('|')[2];

            path = "";

            // The name goes inside single quotes, so the lookup is an exact match on the nome
            // attribute below the root, and the first match in document order wins.
            m_xPath = "descendant::" + path + "testo[@nome='" + m_nome + "']";

            node = node0.SelectSingleNode(m_xPath);


            //trova ancestor_max 3 gerarchie
            if (node == null)
            {
                for (i = 0; i < 3; i++)
                {
                    m_xPath = "descendant::*/" + path + "testo[@nome='" + m_nome + "']";

                    node = node0.SelectSingleNode(m_xPath);
                    if (node != null)
                        break;
                    path += "*/";
                }
            }

            // When nothing is found, the method returns before the panels are cleared, so the
            // previous text stays on screen.
            if (node == null)
                return;



            //pulisce il gruppo dei testi e file e immagini e tabelle
            foreach (object c in this.gp_Testo_immagini.Controls)
            {
                // Before each control is disposed, its Click delegate is dropped. Control stores
                // that delegate in its non-public Events list under a private static key, named
                // EventClick on .NET Framework and ClickEvent on Mono; reflection reads both so
                // the delegate can be removed. MouseClick handlers use a different key and are not
                // removed here.
                Control c1 = (Control)c;
                FieldInfo f1 = typeof(Control).GetField("EventClick", BindingFlags.Static | BindingFlags.NonPublic) ?? typeof(Control).GetField("ClickEvent", BindingFlags.Static | BindingFlags.NonPublic);   // Mono: ClickEvent
                object obj = f1.GetValue(c1);
                PropertyInfo pi = c1.GetType().GetProperty("Events", BindingFlags.NonPublic | BindingFlags.Instance);
                EventHandlerList list = (EventHandlerList)pi.GetValue(c1, null);
                list.RemoveHandler(obj, list[obj]);
                this.gp_Testo_immagini.Controls.Remove(c1);

                c1.Dispose();
            }

            // The same Click-handler removal and disposal is applied to the table panel.
            foreach (object c in this.panel_gp_testo_tabelle.Controls)
            {
                Control c1 = (Control)c;
                FieldInfo f1 = typeof(Control).GetField("EventClick", BindingFlags.Static | BindingFlags.NonPublic) ?? typeof(Control).GetField("ClickEvent", BindingFlags.Static | BindingFlags.NonPublic);   // Mono: ClickEvent
                object obj = f1.GetValue(c1);
                PropertyInfo pi = c1.GetType().GetProperty("Events", BindingFlags.NonPublic | BindingFlags.Instance);
                EventHandlerList list = (EventHandlerList)pi.GetValue(c1, null);
                list.RemoveHandler(obj, list[obj]);
                this.panel_gp_testo_tabelle.Controls.Remove(c1);

                c1.Dispose();
            }


            gp_Testo_immagini.Controls.Clear();
            panel_gp_testo_tabelle.Controls.Clear();




            found = true;
                        
            String msg = "";
            String m_class = "";
            String m_default = "";

            String m_paragrafo = "";
            m_paragrafo = "";
            if (node0.Attributes.GetNamedItem("nome") != null)
                m_paragrafo = node0.Attributes.GetNamedItem("nome").Value;

            // lblTag shows relation|paragraph nome|text nome, e.g. "rel1|P1|T1".
            lblTag.Text = m_XmlFile + "|" + m_paragrafo + "|" + m_nome;

            // The save and add-image buttons receive action|nome|file tags, e.g.
            // "savetesto|T1|rel1", so the target testo travels with each button.
            butRelSave.Tag = "savetesto|" + m_nome + "|" + m_XmlFile;
            testo_add_img.Tag = "addimgtesto|" + m_nome + "|" + m_XmlFile;
            testo_add_img.Visible = testo_add_file.Visible = true;

            msg = "";
            m_class = "";
            m_default = "";

            // request selects the warning style below: "1" for the red box and "2" for the yellow
            // box; msg supplies the text.
            if (node.Attributes.GetNamedItem("request") != null)
                m_class = node.Attributes.GetNamedItem("request").Value;

            if (node.Attributes.GetNamedItem("msg") != null)
                msg = node.Attributes.GetNamedItem("msg").Value;

            if (node.Attributes.GetNamedItem("default") != null)
                m_default = node.Attributes.GetNamedItem("default").Value;


            
            this.txt_titolo.Visible = false;
            String m_nometesto = "";
            m_testo = "";


            m_testo = node.InnerText;

            //visualizza il testo
            this.txt_testo.Text = node.InnerText;




            this.txt_testo.Visible = true;
            this.txt_testo.Dock = DockStyle.Fill;
            this.txt_testo.Tag = tag;

            // Only an explicit stampa="0" shows "stampa: NO"; a missing attribute or any other
            // value shows "stampa: SI".
            nome = "stampa: SI";

            if (node.Attributes.GetNamedItem("stampa") != null)
                if (node.Attributes.GetNamedItem("stampa").Value == "0")
                    nome = "stampa: NO";
            this.txt_testo_note.Text = nome;


            // With request "1", the red box is shown only when msg has at least two characters;
            // with a shorter msg the box keeps whatever visibility it had from the previous
            // element. Any other request hides it.
            if (m_class == "1")
            {
                if (msg.Length > 1)
                {
                    this.txt_testo_2_warning.BackColor = System.Drawing.Color.Red;
                    this.txt_testo_2_warning.ForeColor = System.Drawing.Color.White;
                    this.txt_testo_2_warning.Font = new Font(txt_testo_2_warning.Font, FontStyle.Bold);
                    this.txt_testo_2_warning.Text = msg;
                    this.txt_testo_2_warning.Visible = true;
                }

            }
            else
            {
                this.txt_testo_2_warning.Visible = false;
            }

            // The yellow notice box follows the same rule for request "2"; its bold font is built
            // from the red box's font.
            if (m_class == "2")
            {
                if (msg.Length > 1)
                {
                    this.txt_testo_3_avvisi.BackColor = System.Drawing.Color.Yellow;
                    this.txt_testo_3_avvisi.ForeColor = System.Drawing.Color.Black;
                    this.txt_testo_3_avvisi.Font = new Font(txt_testo_2_warning.Font, FontStyle.Bold);
                    this.txt_testo_3_avvisi.Text = msg;
                    this.txt_testo_3_avvisi.Visible = true;
                }

            }
            else
            {
                this.txt_testo_3_avvisi.Visible = false;
            }



            PictureBox gp_img = new PictureBox();
            
            int img_w = 100;
            int img_h = 100;

            int x_img = 0;

            String[] xm_lista;

            if (node.Attributes.GetNamedItem("imglist") == null)
            {
            }
            else
            {
                string xvv = node.Attributes.GetNamedItem("imglist").Value;
                xm_lista = xvv.Split('|');
                found = true;
            }



            //ricerca di immagine della variabile di testo
            List<XmlNode> XnodeLista;
            // Collects the immagine siblings that follow this testo, up to the next testo.
            // Collection starts at the sibling whose nome equals m_nome and stops when the next
            // sibling is a testo or the list ends. Example: the siblings testo T1, immagine I1,
            // tabella X, immagine I2, testo T2 give [I1, I2] for T1.
            bool trovato_inizio_testo = false;
            bool trovato_fine_testo = false;

            XnodeLista = new List<XmlNode>();
            foreach (object c in node.ParentNode.ChildNodes)
            {
                XmlNode n = (XmlNode)c;
                nome = "";
                if (n.Attributes.GetNamedItem("nome") != null)
                    nome = n.Attributes.GetNamedItem("nome").Value;

                if (nome == m_nome)
                    trovato_inizio_testo = true;

                if (trovato_inizio_testo==true)
                    if (n.Name == "immagine")
                        XnodeLista.Add(n);

               
                if (n.NextSibling == null)
                    break;
                if (n.NextSibling.Name == "testo" && trovato_inizio_testo ==true)
                    break;

               
            }
            // The list, possibly empty, is passed to func_compila_gp_immagini.
            func_compila_gp_immagini(XnodeLista);

            //ricerca di tabella della variabile di testo

            trovato_inizio_testo = false;

            // The same scan runs for tabella elements, starting again from the first sibling; for
            // the example above it yields [X].
            XnodeLista = new List<XmlNode>();
            foreach (object c in node.ParentNode.ChildNodes)
            {
                XmlNode n = (XmlNode)c;
                nome = "";
                if (n.Attributes.GetNamedItem("nome") != null)
                    nome = n.Attributes.GetNamedItem("nome").Value;

                if (nome == m_nome)
                    trovato_inizio_testo = true;

                if (trovato_inizio_testo == true)
                    if (n.Name == "tabella")
                        XnodeLista.Add(n);


                if (n.NextSibling == null)
                    break;
                if (n.NextSibling.Name == "testo" && trovato_inizio_testo == true)
                    break;


            }
            func_compila_gp_tabelle(XnodeLista);


            //visualizza file associati errori

            this.panel_gp_testo_files.Controls.Clear();

            // Creates one label per '|'-separated entry of fileext, stacked from the top with 5
            // pixels between labels. Each label tag is testo_fileext|nome|entry|temp|file, e.g.
            // "testo_fileext|T1|a.pdf|temp|rel1", and lbl_gen_MouseClick forwards it to the
            // context menu. An empty fileext still yields one empty label.
            if (node.Attributes.GetNamedItem("fileext") != null)
            {
                yl = 0;
                x_img = 0;

                string xvv = node.Attributes.GetNamedItem("fileext").Value;
                path_lista = xvv.Split('|');
                
                foreach (string file in path_lista)
                {
                    xlbl = new Label();
                    xlbl.Text = file;
                    xlbl.Left = x_img;                                  //sinistra
                    xlbl.Font = new Font(xlbl.Font.FontFamily, 8, xlbl.Font.Style);
                    xlbl.ForeColor = System.Drawing.Color.IndianRed;                       //colore testo
                    xlbl.AutoSize = true;
                    xlbl.Top = yl;
                    xlbl.Tag = "testo_fileext|" + m_nome + "|" + file + "|temp|" + m_XmlFile;   
                    xlbl.ContextMenuStrip = ContextMenu1;
                    xlbl.MouseClick += new MouseEventHandler(lbl_gen_MouseClick);

                    
                    this.panel_gp_testo_files.Controls.Add(xlbl);

                    yl = yl + xlbl.Height + 5;

                }
            }


            lblTag.Text = m_XmlFile + "|" + node0.Attributes.GetNamedItem("nome").Value + "|" + m_nome;
            found = true;

            path = "";

            

        }//fine testo visualizza
        #endregion

        #region "file_testo_visualizza"
        /// <summary>
        /// Works like visualizza_testo but for file elements: it uses the same tag format and
        /// lookup, with file in the XPath. It differs in the button tags (savefile|..., and the
        /// action word "null" on the add-image button). It does not change the add buttons'
        /// visibility or strip the old controls from the image and table panels. Otherwise it fills
        /// the same editor, warning boxes, image and table groups and attached-file labels.
        /// </summary>
        public void visualizza_file_testo(string tag)
        {

            if (!File.Exists(fileXML_Temp))
                return;


            XmlDocument xDoc0 = new XmlDocument();
            xDoc0.Load(fileXML_Temp);

            if (xDoc0.ChildNodes.Count < 1)
                return;


            XmlNode node0 = xDoc0.ChildNodes[0];
            XmlNode node;

            String path = "";
            String m_testo = "";
            String m_nome = "";
            String m_XmlFile = "";
            String m_xPath = "";
            String nome = "";

            String[] path_lista;
            Label xlbl;

            bool found = false;

            int yl = 0;
            int yt = 0;

            int i = 0;

            string tag2 = tag;
            if (tag2.Split('|').GetLength(0) < 2)
                    return;
                m_nome = tag.Split('|')[1];

                if (tag2.Split('|').GetLength(0) < 3)
                    return;
                m_XmlFile = tag.Split('|')[2];

                
            path = "";
            
            // The lookup is an exact match on the nome attribute of a file element; the loop below
            // retries with one to three wildcard steps, as in visualizza_testo.
            m_xPath = "descendant::" + path + "file[@nome='" + m_nome + "']";
            
            node = node0.SelectSingleNode(m_xPath);


                //trova ancestor_max 3 gerarchie
            if (node == null)
            {
                for (i = 0; i < 3; i++)
                {
                    m_xPath = "descendant::*/" + path + "file[@nome='" + m_nome + "']";

                    node = node0.SelectSingleNode(m_xPath);
                    if (node != null)
                        break;
                    path += "*/";
                }
            }


                 

            // When nothing matches, the method returns before any control is changed.
            if (node == null)
                return;


            String m_paragrafo = "";
            if (node0.Attributes.GetNamedItem("nome") != null)
                m_paragrafo = node0.Attributes.GetNamedItem("nome").Value;

            lblTag.Text = m_XmlFile + "|" + m_paragrafo + "|" + m_nome;

            // savefile|nome|file marks a save of this file element; the add-image button gets the
            // action word "null" for this element kind.
            butRelSave.Tag = "savefile|" + m_nome + "|" + m_XmlFile;
            testo_add_img.Tag = "null" + "|" + m_nome + "|" + m_XmlFile;
            String msg = "";
            String m_class = "";
            String m_default = "";

            if (node.Attributes.GetNamedItem("request") != null)
                m_class = node.Attributes.GetNamedItem("request").Value;

            if (node.Attributes.GetNamedItem("msg") != null)
                msg = node.Attributes.GetNamedItem("msg").Value;

            if (node.Attributes.GetNamedItem("default") != null)
                m_default = node.Attributes.GetNamedItem("default").Value;



            this.txt_titolo.Visible = false;
            String m_nometesto = "";
            m_testo = "";
            m_testo = node.InnerText;
            this.txt_testo.Text = node.InnerText;




            this.txt_testo.Visible = true;
            this.txt_testo.Dock = DockStyle.Fill;
            this.txt_testo.Tag = tag;

            nome = "stampa: SI";

            if (node.Attributes.GetNamedItem("stampa") != null)
                if (node.Attributes.GetNamedItem("stampa").Value == "0")
                    nome = "stampa: NO";
            this.txt_testo_note.Text = nome;


            if (m_class == "1")
            {
                if (msg.Length > 1)
                {
                    this.txt_testo_2_warning.BackColor = System.Drawing.Color.Red;
                    this.txt_testo_2_warning.ForeColor = System.Drawing.Color.White;
                    this.txt_testo_2_warning.Font = new Font(txt_testo_2_warning.Font, FontStyle.Bold);
                    this.txt_testo_2_warning.Text = msg;
                    this.txt_testo_2_warning.Visible = true;
                }

            }
            else
            {
                this.txt_testo_2_warning.Visible = false;
            }

            if (m_class == "2")
            {
                if (msg.Length > 1)
                {
                    this.txt_testo_3_avvisi.BackColor = System.Drawing.Color.Yellow;
                    this.txt_testo_3_avvisi.ForeColor = System.Drawing.Color.Black;
                    this.txt_testo_3_avvisi.Font = new Font(txt_testo_2_warning.Font, FontStyle.Bold);
                    this.txt_testo_3_avvisi.Text = msg;
                    this.txt_testo_3_avvisi.Visible = true;
                }

            }
            else
            {
                this.txt_testo_3_avvisi.Visible = false;
            }


            PictureBox gp_img = new PictureBox();
            
            int img_w = 100;
            int img_h = 100;

            int x_img = 0;

            String[] xm_lista;
            if (node.Attributes.GetNamedItem("imglist") == null)
            {
            }
            else
            {
                string xvv = node.Attributes.GetNamedItem("imglist").Value;
                xm_lista = xvv.Split('|');
                found = true;
            }


            //ricerca di immagine della variabile di testo
            List<XmlNode> XnodeLista;
            // Siblings are scanned as in visualizza_testo, but starting at the file element:
            // images after it are collected up to the next testo.
            bool trovato_inizio_file = false;
            bool trovato_fine_file = false;
            
            XnodeLista = new List<XmlNode>();
            foreach (object c in node.ParentNode.ChildNodes)
            {
                XmlNode n = (XmlNode)c;
                nome = "";
                if (n.Attributes.GetNamedItem("nome") != null)
                    nome = n.Attributes.GetNamedItem("nome").Value;

                if (nome == m_nome)
                    trovato_inizio_file = true;

                if (trovato_inizio_file == true)
                    if (n.Name == "immagine")
                        XnodeLista.Add(n);


                if (n.NextSibling == null)
                    break;
                if (n.NextSibling.Name == "testo" && trovato_inizio_file == true)
                    break;


            }
            func_compila_gp_immagini(XnodeLista);

            //ricerca di tabella della variabile di testo

            trovato_inizio_file = false;

            XnodeLista = new List<XmlNode>();
            foreach (object c in node.ParentNode.ChildNodes)
            {
                XmlNode n = (XmlNode)c;
                nome = "";
                if (n.Attributes.GetNamedItem("nome") != null)
                    nome = n.Attributes.GetNamedItem("nome").Value;

                if (nome == m_nome)
                    trovato_inizio_file = true;

                if (trovato_inizio_file == true)
                    if (n.Name == "tabella")
                        XnodeLista.Add(n);


                if (n.NextSibling == null)
                    break;
                if (n.NextSibling.Name == "testo" && trovato_inizio_file == true)
                    break;


            }
            func_compila_gp_tabelle(XnodeLista);



            //visualizza file associati errori
            this.panel_gp_testo_files.Controls.Clear();

            // Attached-file labels use the same testo_fileext tag prefix as in the text view, so
            // the context menu treats both alike.
            if (node.Attributes.GetNamedItem("fileext") != null) 
            {
                yl = 0;
                x_img =0;
                
                string xvv = node.Attributes.GetNamedItem("fileext").Value;
                path_lista = xvv.Split('|');
                
                foreach (string file in path_lista)
                {
                    xlbl = new Label();
                    xlbl.Text = file;
                    xlbl.Left = x_img;                                  //sinistra
                    xlbl.Font = new Font(xlbl.Font.FontFamily, 8, xlbl.Font.Style);
                    xlbl.ForeColor = System.Drawing.Color.IndianRed;                       //colore testo
                    xlbl.AutoSize = true;
                    xlbl.Top = yl;
                    xlbl.Tag = "testo_fileext|" + m_nome + "|" + file + "|temp|" + m_XmlFile;   
                    xlbl.ContextMenuStrip = ContextMenu1;
                    xlbl.MouseClick += new MouseEventHandler(lbl_gen_MouseClick);

                    this.panel_gp_testo_files.Controls.Add(xlbl);

                    yl = yl + xlbl.Height + 5;

                }
            }

            lblTag.Text = m_XmlFile + "|" + node0.Attributes.GetNamedItem("nome").Value + "|" + m_nome;
            found = true;

                        
            path = "";

            

        }//fine testo visualizza
        #endregion

        #region label gen click
        /// <summary>
        /// Prepares the first three items of ContextMenu1 for an attached-file label, so
        /// ContextMenu1 must hold at least three items. Each item's tag is the action name followed
        /// by the label's full tag, e.g.
        /// "visualizza_fileext_from_testo|testo_fileext|T1|a.pdf|temp|rel1". Splitting that on '|'
        /// gives the action at index 0 and the file name at index 3.
        /// </summary>
        private void lbl_gen_MouseClick(object sender, MouseEventArgs e)
        {
 
            Label xlbl = (Label)sender;
            if (xlbl == null)
                return;
            if (xlbl.Tag == null)
                return;
            String tag = xlbl.Tag.ToString();
            string[] tag_lista = tag.Split('|');

            // Only testo_fileext tags change the menu; any other tag leaves the items as they were
            // last set.
            if (tag_lista[0] == "testo_fileext")
            {

                ContextMenu1.Items[0].Visible = true;
                ContextMenu1.Items[0].Text = "elimina file";
                ContextMenu1.Items[0].Tag = "elimina_fileext_from_testo|" + tag;


                ContextMenu1.Items[1].Visible = true;
                ContextMenu1.Items[1].Text = "visualizza";
                ContextMenu1.Items[1].Tag = "visualizza_fileext_from_testo|" + tag;

                // The third item is hidden but still receives the delete action and tag.
                ContextMenu1.Items[2].Visible = false;
                ContextMenu1.Items[2].Text = "elimina file";
                ContextMenu1.Items[2].Tag = "elimina_fileext_from_testo|" + tag;




            }
            
        }//end label gen click
        #endregion 

        #endregion

        #region Visualizza Paragrafo in RichTextBox
        /// <summary>
        /// Opens a paragraph. With temp false, it finds the relation named rel, loads its XmlFile,
        /// selects the paragrafo with this nome at the depth given by level, and copies it into a
        /// new document saved as fileXML_Temp. With temp true, it reloads fileXML_Temp and does not
        /// use rel, nome or level for the lookup. It then switches the form to the paragraph
        /// layout, rebuilds TVleft, shows the first entry and fills RTB1.
        /// </summary>
        public void visualizza_paragrafo(string rel, string nome, string level, bool temp)
        {

            XmlDocument xDoc0 = new XmlDocument();
            XmlNode node0, node;

            Label xlbl = new Label();

            #region "ricerca variabili nel xml"

            string X = "";

            if (temp == false)
            {
                Temp_XML = "";



                X = "";

                // Relations are matched by nome; an unknown rel or a missing XmlFile returns
                // without touching the view.
                clRelazione r1 = Relazioni.Find(x => x.nome == rel);
                if (r1 == null)
                    return;

                XmlDocument xDoc = new XmlDocument();
                if (!File.Exists(r1.XmlFile))
                    return;

                xDoc.Load(r1.XmlFile);
                // The relation's content is the node whose name equals the relation's nome,
                // selected from the document root.
                node = xDoc.SelectSingleNode(r1.nome);


                if (level == "")
                    return;

                if (level == "0") X = "descendant::paragrafo[@nome='" + nome + "']";
                if (level == "1") X = "descendant::*/paragrafo[@nome='" + nome + "']";
                if (level == "2") X = "descendant::*/*/paragrafo[@nome='" + nome + "']";
                if (level == "3") X = "descendant::*/*/*/paragrafo[@nome='" + nome + "']";

                // Duplicate names at the chosen depth are refused with a message giving the count,
                // because the copy below takes only one element.
                if (node.SelectNodes(X).Count > 1)
                {
                    MessageBox.Show("Impossibile visualizzare il paragrafo." + "\n" + " Esistono " + node.SelectNodes(X).Count.ToString() + " paragrafi con lo stesso nome");
                    return;
                }


                node = node.SelectSingleNode(X);

                if (node == null)
                    return;

                // The element is copied by hand: a new element with the same name in xDoc0, each
                // attribute set by name and value, then the inner XML string. The scratch document
                // therefore holds only this paragraph, as its root.
                node0 = xDoc0.CreateElement(node.Name);

                xDoc0.AppendChild(node0);
                foreach (XmlAttribute attr in node.Attributes)
                {
                    ((XmlElement)node0).SetAttribute(attr.Name, attr.Value);

                }
                node0.InnerXml = node.InnerXml;

                // Each non-temp call overwrites the scratch file, and the detail views and edit
                // handlers in this class read that copy.
                xDoc0.Save(fileXML_Temp);
            }
            else
            {
                // With temp true, the scratch file is used as last saved, e.g. after
                // txt_paragrafo_MouseLeave rewrote it.
                xDoc0.Load(fileXML_Temp);
            }
            node0 = xDoc0.SelectSingleNode("paragrafo");
                node0 = xDoc0.ChildNodes[0];         //se carica il documento va bene la radice a [0]
            #endregion

            #region "ricerca txt tag"
            // With temp true, rel and nome are empty, so lblTag reads "||".
            lblTag.Text = rel+ "|" + nome + "|";

            
            #endregion

                       

            imposta_form("paragrafo");
            button_paragrafo_refresh.Visible = true;


                // Tree tags carry rel as their third field. On a temp reload rel is empty, giving
                // tags like "testo|T1|", which still pass visualizza_testo's three-field check.
                TVleft_compila(node0, rel);

            // Opens the root's first child in the text view. When that child is a file entry,
            // visualizza_testo searches for a testo with the same name.
            if (TVleft.Nodes.Count > 0)
            {
                if (TVleft.Nodes[0].Nodes.Count > 0)
                    visualizza_testo(TVleft.Nodes[0].Nodes[0].Tag.ToString());
            }

            string m_path;
            m_path = "";

            string m_fullfilename;
            m_fullfilename = "";

            // RTB1 receives each direct child's InnerText followed by CRLF. A subparagrafi child
            // contributes all its nested text as one run, and only immagine elements that are
            // direct children are pasted as pictures.
            RTB1.Text = "";
            foreach (XmlNode x in node0.ChildNodes)
            {
                RTB1.AppendText(x.InnerText);
                RTB1.AppendText("\r\n");

                if (x.Name == "immagine")
                {

                    if (x.Attributes.GetNamedItem("fullfilename") != null)
                    {
                        m_fullfilename = x.Attributes.GetNamedItem("fullfilename").Value.Trim();
                        if (File.Exists(m_fullfilename))
                        {
                            // Pictures enter the RichTextBox through the clipboard: the image is
                            // placed there, pasted at the caret, and the clipboard is cleared,
                            // which discards whatever the user had copied. Paths that do not exist
                            // on disk are skipped silently.
                            Image FullSizeImage = Image.FromFile(m_fullfilename);
                            Clipboard.SetImage(FullSizeImage);
                            RTB1.Paste();
                            Clipboard.Clear();
                        }
                    }

                }


            }
            
            




        }//end visualizza paragrafo
        #endregion

        #region txt_paragrafo_MouseLeave

        /// <summary>
        /// When the pointer leaves a paragraph text box, rewrites fileXML_Temp and redraws the
        /// paragraph from it. The box's tag must have at least four '|' fields with an integer in
        /// field 3, e.g. "testo|T1|rel1|0"; otherwise the method returns before reading the file.
        /// The document is saved as loaded, and then visualizza_paragrafo runs with temp true.
        /// </summary>
        private void txt_paragrafo_MouseLeave(object sender, EventArgs e)
        {
            TextBox txt = (TextBox)sender;

            string tag = txt.Tag.ToString();
            if (tag == null)
                return;
            string[] ar_tag = tag.Split('|');

            if (ar_tag.Length < 4)
                return;


            int i_idx = -1;

            try
            {
                i_idx = int.Parse(ar_tag[3]);
            }
            catch
            {
                return;
            }


            XmlDocument xDoc = new XmlDocument();

            if (!File.Exists(fileXML_Temp))
                return;

            xDoc.Load(fileXML_Temp);
            // The scratch root must be named paragrafo, as it is when visualizza_paragrafo copies
            // a paragrafo element.
            XmlNode node = xDoc.SelectSingleNode("paragrafo");
            if (node == null)
                return;
            XmlNode node_testi = node.SelectSingleNode("subparagrafi");

            
            xDoc.Save(fileXML_Temp);


            visualizza_paragrafo("","","",true);

  

        }
        #endregion

        /// <summary>
        /// Switches the box's text colour to black on the first change; later changes return at
        /// once because the colour is already black. The box's Tag must be set, since ToString is
        /// called on it first.
        /// </summary>
        private void txt_TextChanged(object sender, EventArgs e)
        {
            

            TextBox txt = (TextBox)sender;

            string tag = txt.Tag.ToString();

            if (txt.ForeColor == System.Drawing.Color.Black)
                return;


            txt.ForeColor = System.Drawing.Color.Black;
            

        }

        #region "add img paragrafo"
        /// <summary>
        /// Replaces the images that directly follow one testo in the scratch paragraph's
        /// subparagrafi with the images listed in ListaImg, then saves fileXML_Temp and clears the
        /// editor panel. tag needs at least three '|' fields. Field 3, if present and not empty,
        /// must be an integer: it is the zero-based index of the testo among the testo children,
        /// and an index at or beyond their count falls back to 0. Example: with two testi,
        /// "x|rel1|T1|5" targets the first.
        /// </summary>
        public void add_img_paragrafo(string tag, List<string> ListaImg)
        {
            string[] ar_tag = tag.Split('|');
            int idx_testo = 0;

            string m_rel = ar_tag[1];
            string m_nome = ar_tag[2];

            XmlDocument xDoc = new XmlDocument();

            if (!File.Exists(fileXML_Temp))
                return;

            xDoc.Load(fileXML_Temp);
            XmlNode node = xDoc.ChildNodes[0];
            if (node == null)
                return;
            if (node.Name.ToLower() != "paragrafo")
                return;

            // subparagrafi must exist, because the testi and images are handled only inside it.
            XmlNode node_sub = node.SelectSingleNode("subparagrafi");

            if (ar_tag.Length > 3 && ar_tag[3] != "")
                idx_testo = int.Parse(ar_tag[3]);

            XmlNodeList lista_testi = node_sub.SelectNodes("testo");
            if (!(idx_testo < lista_testi.Count))
                idx_testo = 0;

            // With no testo at all, node_testo is null: no images are removed, and each new image
            // is inserted at the start of subparagrafi, as XmlNode.InsertAfter does when the
            // reference node is null.
            XmlNode node_testo = lista_testi[idx_testo];

            //immagini già presenti dopo il testo
            List<XmlNode> lista_img = new List<XmlNode>();
            // Only the unbroken run of immagine siblings right after the testo is collected; the
            // first other element, such as a tabella, ends the run, so images after it are kept.
            for (XmlNode xn = (node_testo == null) ? null : node_testo.NextSibling; xn != null; xn = xn.NextSibling)
            {
                if (xn.Name != "immagine")
                    break;

                if (xn.Name == "immagine")
                    lista_img.Add(xn);
            }

            // Removing only after the walk keeps the NextSibling chain intact while it is being
            // followed.
            foreach (XmlNode xn in lista_img)
            {
                node_sub.RemoveChild(xn);
            }

            clImg img = new clImg();
            // Each entry must split into at least three '|' fields, with the full path in field 2.
            // Entries that do not match a project image by fullfilename are skipped. Each match
            // becomes an immagine element with nome, fullfilename and numera attributes and titolo
            // and filename children.
            foreach (string s_img in ListaImg)
            {
                string[] ar_img = s_img.Split('|');
                if (ar_img.Length > 2)
                {
                    string m_filename = ar_img[2];
                    img = Progetto.Immagini.Find(im => im.fullfilename == m_filename);
                    if (img != null)
                    {
                        XmlNode node_img = xDoc.CreateElement("immagine");
                        ((XmlElement)node_img).SetAttribute("nome", img.nome);
                        ((XmlElement)node_img).SetAttribute("fullfilename", m_filename);
                        ((XmlElement)node_img).SetAttribute("numera", img.autoNum.ToString());

                        XmlNode node_titolo = xDoc.CreateElement("titolo");
                        node_titolo.InnerText = img.titolo;
                        node_img.AppendChild(node_titolo);

                        XmlNode node_filename = xDoc.CreateElement("filename");
                        node_filename.InnerText = img.filename;
                        node_img.AppendChild(node_filename);

                        // Each image is inserted directly after the testo, so the final order is
                        // reversed: ListaImg [A, B, C] yields testo, C, B, A.
                        node_sub.InsertAfter(node_img, node_testo);
                    }
                }
            }

            xDoc.Save(fileXML_Temp);

            //pulisce il pannello
            foreach (Control c in splitContainer5_Rel.Panel2.Controls.Cast<Control>().ToList())
            {
                // The ToList copy lets the loop remove controls from the collection it is walking;
                // every control except the three named ones is removed and disposed.
                if (c.Name != "txt_titolo" && c.Name != "labelHelp" && c.Name != "splitContainetTesto_rel")   // l'editor (con txt_titolo) sta in splitContainetTesto_rel
                {
                    splitContainer5_Rel.Panel2.Controls.Remove(c);
                    c.Dispose();
                }
            }

            splitContainer5_Rel.Panel2.Refresh();
        }
        #endregion

    }//end class frmMain 

} //end nameSpace
