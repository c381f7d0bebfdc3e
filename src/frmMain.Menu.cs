/*
 * Handles the main window's menu, toolbar, context-menu and tree-view events, mostly by passing
 * each click to a form-level routine with a fixed string key that picks what to load, fill,
 * generate or print. Drag-and-drop handlers let a tree node be dropped onto another node: it is
 * copied within one tree and moved between trees. Child forms opened here report back through
 * ComminicateFrm, which dispatches on an action string to image, settings, login and report
 * routines. Report items call relazioni_genera with a report code and then expand the matching
 * branch under the RELAZIONI node of TV1. A few items build licence-style strings from random
 * characters, the current date and the value returned by func_get_CPU_number.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Xml;
using System.IO;
using System.Net.Mail;

namespace briraDor
{
    public partial class frmMain : Form
    {

        /// <summary>
        /// Selects the node under the pointer on any mouse button press, so a later drag or context
        /// menu works on that node rather than on the previous selection.
        /// </summary>
        private void TV1_MouseDown(object sender, MouseEventArgs e)
        {
            TreeView t = (TreeView)sender;
            TreeNode hoveringNode = t.GetNodeAt(e.X, e.Y);
            // GetNodeAt returns null over empty space, so clicking blank tree area clears the
            // selection.
            t.SelectedNode = hoveringNode;
            bool xx = true;
        }

        /// <summary>
        /// Accepts every drag entering the tree as a move, whatever data it carries; TV1_DragDrop
        /// then ignores data that is not a TreeNode.
        /// </summary>
        private void TV1_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// Drop handler wired to TVleft in importaDaTreeviewToolStripMenuItem_Click. A dropped
        /// TreeNode is added as a clone under the node beneath the drop point.
        /// </summary>
        private void TV1_DragDrop(object sender, DragEventArgs e)
        {
            // The false argument asks only for data stored as a TreeNode, with no format
            // conversion; any other payload is ignored.
            if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode", false))
            {
                TreeNode NewNode;
                // DragEventArgs reports screen coordinates, so they are turned into tree
                // coordinates before hit-testing; without this the wrong node or none would be
                // found.
                Point ClientPoint = ((TreeView)sender).PointToClient(new Point(e.X, e.Y));
                TreeNode DestinationNode = ((TreeView)sender).GetNodeAt(ClientPoint);
                // A drop on empty tree area has no target and does nothing.
                if (DestinationNode == null) return;
                NewNode = (TreeNode)e.Data.GetData("System.Windows.Forms.TreeNode");
                // Compares the owning trees: from another tree the node is moved, within the same
                // tree it is copied and the original stays.
                if (!DestinationNode.TreeView.Equals(NewNode.TreeView)) //if we're moving from another treeview.  
                {
                    // The clone, not the dragged node, is inserted, because a node that still
                    // belongs to a tree cannot be added to a second parent.
                    DestinationNode.Nodes.Add((TreeNode)NewNode.Clone());
                    DestinationNode.Expand();
                    // The original is removed only after its clone is in place, which completes
                    // the move from the source tree.
                    NewNode.Remove();
                }
                else                           //else, we're in the same Control  
                {
                    // Same-tree drop: the original node is kept, so the tree ends up with two
                    // copies of the branch.
                    DestinationNode.Nodes.Add((TreeNode)NewNode.Clone());  // make a copy of it, place it in the destination node.
                    DestinationNode.Expand();
                }

            }
        }

        private void frmMain_Resize(object sender, EventArgs e)
        {
        }


        private void stampeToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Prints the report with an empty first argument and the key "RTI".
        /// </summary>
        private void docToolStripMenuItem_Click(object sender, EventArgs e)
        {
            stampa_relazione_DOC("", "RTI");


        }

        /// <summary>
        /// Fills the tree with the "progettisti" section.
        /// </summary>
        private void progettistiEFirmeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TV1_compila("progettisti");
        }

        /// <summary>
        /// Saving goes through check_login with the action name "salva progetto" rather than saving
        /// directly.
        /// </summary>
        private void salvaToolStripButton_Click(object sender, EventArgs e)
        {
            check_login("salva progetto");
        }

        /// <summary>
        /// The PG1_compila handlers differ only in the section key they pass, such as
        /// "RisultatiMurature", "CDG" or "CDS_OUTPUT".
        /// </summary>
        private void risultatiMuratureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PG1_compila("RisultatiMurature");
        }

        private void verificheCDGToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PG1_compila("CDG");

        }

        private void risultatiOutputCDSToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PG1_compila("CDS_OUTPUT");
        }

        /// <summary>
        /// Each file_carica_daCDS handler passes a source key ("" here, then "input", "output",
        /// "murature", "outputPO", "cdg") with false, and turns any exception into a message box so
        /// a failed read does not end the application.
        /// </summary>
        private void tutteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                file_carica_daCDS("", false);
            }
            catch (Exception ex)
            {
                // For the load-everything case the message joins only ex.Message; the other load
                // handlers also add the inner exception and ex.Source.
                MessageBox.Show("Impossibile leggere le relazioni da CDS. " + "\n" + ex.Message + "\n" + ex.Message);
            }

        }

        private void inputToolStripMenuItem_Click(object sender, EventArgs e)
        {

            try
            {
                file_carica_daCDS("input", false);

            }
            catch (Exception ex)
            {
                // Convert.ToString on a null InnerException yields an empty string, so the message
                // is built even when there is no inner exception.
                MessageBox.Show("Impossibile leggere la relazione di Input. " + "\n" + ex.Message + "\n" + Convert.ToString(ex.InnerException) + "\n" + ex.Source);
            }
        }

        private void outputToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            try
            {
                file_carica_daCDS("output", false);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Impossibile leggere i dati output CDS. " + "\n" + ex.Message + "\n" + Convert.ToString(ex.InnerException) + "\n" + ex.Source);
            }
        }

        private void muratureToolStripMenuItem_Click(object sender, EventArgs e)
        {


            try
            {
                file_carica_daCDS("murature", false);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Impossibile leggere i dati output murature. " + "\n" + ex.Message + "\n" + Convert.ToString(ex.InnerException) + "\n" + ex.Source);
            }

        }

        private void pushoverToolStripMenuItem_Click(object sender, EventArgs e)
        {


            try
            {
                file_carica_daCDS("outputPO", false);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Impossibile leggere i dati output pushover da CDS. " + "\n" + ex.Message + "\n" + Convert.ToString(ex.InnerException) + "\n" + ex.Source);
            }
        }

        private void cDGToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                file_carica_daCDS("cdg", false);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Impossibile leggere i dati CDG. " + "\n" + ex.Message + "\n" + Convert.ToString(ex.InnerException) + "\n" + ex.Source);
            }
        }

        /// <summary>
        /// Save-as goes through check_login with its own action name, "salva progetto con nome".
        /// </summary>
        private void salvaConnomeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            check_login("salva progetto con nome");
        }

        /// <summary>
        /// An empty path is passed to file_apri_progetto.
        /// </summary>
        private void apriProgettoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            file_apri_progetto("");
        }

        private void xXXToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shows the string returned by func_get_CPU_number in a message box; the same value is
        /// used by the licence items below.
        /// </summary>
        private void numeroCPUToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string cpuInfo = string.Empty;
            string Risultato = "";
            cpuInfo = new NorvaVio.clCripta().func_get_CPU_number();
            Risultato = cpuInfo;
            MessageBox.Show(Risultato);
        }


        /// <summary>
        /// Shows func_encrypt_text applied to a fixed sample string with the flag false.
        /// </summary>
        private void encryptTestoToolStripMenuItem_Click(object sender, EventArgs e)
        {

            MessageBox.Show(func_encrypt_text("abcdefghilmnopqrst", false));

        }

        /// <summary>
        /// Shows the current local time as default text, long time, long date and Ticks, the count
        /// of 100-nanosecond intervals since 1 January of year 1.
        /// </summary>
        private void dataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DateTimePicker dd = new DateTimePicker();
            DateTime data;
            data = new DateTime();
            data = System.DateTime.Now;
            string tt = data.ToLongTimeString();
            string xx = "";
            xx = xx + data.ToString() + "\n" + data.ToLongTimeString() + "\n" + data.ToLongDateString();
            xx += "\n long: " + data.Ticks;
            MessageBox.Show(xx);
        }

        /// <summary>
        /// Clears the controls hosted in the right panel of splitContainer5_Rel and repaints it.
        /// </summary>
        private void eliminaControlloParagrafoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //pulisce il parametro scelto
            foreach (Control c in splitContainer5_Rel.Panel2.Controls)
            {
            }
            // Controls.Clear only detaches the controls from the panel; it does not dispose them.
            splitContainer5_Rel.Panel2.Controls.Clear();
            splitContainer5_Rel.Panel2.Refresh();
        }

        /// <summary>
        /// Prints using fileXML_Temp as the second argument.
        /// </summary>
        private void burRelSaveStd_Click(object sender, EventArgs e)
        {
            stampa_relazione_DOC("", fileXML_Temp);
        }



        private void deDToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmTestDeD frm = new frmTestDeD();
            frm.Show();
        }

        /// <summary>
        /// Switches the form to the "treeview2" layout, puts three sample nodes in TVleft and wires
        /// it to the drag-and-drop handlers in this file.
        /// </summary>
        private void importaDaTreeviewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            imposta_form("treeview2");
            TVleft.Nodes.Add("nodo1");
            TVleft.Nodes.Add("nodo2");
            TVleft.Nodes.Add("nodo3");
            // The += subscriptions add handlers on every click, so after several clicks each event
            // runs the handler several times; a single drop would then insert several clones.
            TVleft.DragDrop += new DragEventHandler(TV1_DragDrop);
            TVleft.DragEnter += new DragEventHandler(TV1_DragEnter);
            TVleft.ItemDrag += new ItemDragEventHandler(TV1_ItemDrag);
            TVleft.MouseDown += new System.Windows.Forms.MouseEventHandler(TV1_MouseDown);
        }

        /// <summary>
        /// Fills the grid with the input materials section and then opens the materials form.
        /// </summary>
        private void materialiToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            PG1_compila("CDS_input_materiali");
            apri_frm_Materiali("");
        }
        /// <summary>
        /// Report printing items (stampa_RM, stampa_RTI, stampa_RCDS, stampa_RGF) all pass through
        /// check_login with an action name.
        /// </summary>
        private void rMToolStripMenuItem_Click(object sender, EventArgs e)
        {
          check_login("stampa_RM");
        }


        /// <summary>
        /// Two menu items open the settings form at level 0; others open it at levels 3 and 4.
        /// </summary>
        private void settingFormToolStripMenuItem_Click(object sender, EventArgs e)
        {
            apri_frmSettings(0);
        }

        private void impostazioniProgettoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            apri_frmSettings(0);
        }

        /// <summary>
        /// Opens the settings form without blocking; level is handed to frmSettings1 unchanged.
        /// </summary>
        private void apri_frmSettings(int level)
        {
            
            // Project data is written to XML before the settings form opens.
            salva_Xml_DatiProgetto();
            frmSettings1 frmset = new frmSettings1();
            // The settings form reports back through ComminicateFrm, for example with
            // "imposta_setting".
            frmset.CommunicateEvent += new
                frmSettings1.Communicate(ComminicateFrm);
            frmset.level = level;
            frmset.Show();
        }

        private void settToolStripMenuItem_Click(object sender, EventArgs e)
        {
            apri_frmSettings(4);
        }



        /// <summary>
        /// Opens the image chooser modally for the text item whose tag is stored on testo_add_img;
        /// without a tag the click does nothing.
        /// </summary>
        private void testo_add_img_Click(object sender, EventArgs e)
        {
            if (testo_add_img.Tag == null) return;
            frmImmagini frm = new frmImmagini();
            frm.carica_Tag(testo_add_img.Tag.ToString());
            // The "addimgtesto" mode and the ComminicateFrm subscription tie the chosen images
            // back to this form, presumably via the "add_img_testo" action.
            frm.showmode = "addimgtesto";
            frm.CommunicateEvent += new frmImmagini.Communicate(ComminicateFrm);
            frm.ShowDialog();
        }
        /// <summary>
        /// Callback shared by child forms: action picks the routine, tag carries its main string
        /// argument and obj its payload. Separate ifs are used, but the action strings are
        /// distinct, so at most one branch runs for a call.
        /// </summary>
        private void ComminicateFrm(string action, string tag, object obj)
        {
            if (action == "visualizza_testo") visualizza_testo(tag);
            if (action == "file_carica_img_dir")
            {
                try
                {
                    // obj must be a boxed bool here; any other type makes the cast throw, which
                    // the catch reports as a loading error.
                    file_carica_img_dir(tag, (bool)obj);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Errore in fase di caricamento immagini dalla directory selezionata." + "\n" + e.Message);
                }
            }
            if (action == "file_carica_img_file")
            {
                try
                {
                    file_carica_img_file(tag, (bool)obj);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Errore in fase di caricamento immagine selezionata." + "\n" + e.Message);
                }
            }

            if (action == "add_img_paragrafo")
            {
                try
                {
                    // obj must be a List<string> for both image-adding actions; a wrong type is
                    // caught and reported the same way as a loading failure.
                    add_img_paragrafo(tag, (List<string>)obj);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Errore in fase di caricamento immagini nel paragrafo." + "\n" + e.Message);
                }
            }
            if (action == "add_img_testo")
            {
                try
                {
                    add_img_testo(tag, (List<string>)obj);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Errore in fase di caricamento immagini/ testo." + "\n" + e.Message);
                }
            }
            // After settings change, they are re-read and DirRelazioni is rebuilt as the
            // "melriTor" subfolder of DirPrjCDS, then created if absent.
            if (action == "imposta_setting")
            {
                leggi_dati_setting();
                DirRelazioni = DirPrjCDS + "\\melriTor";
                if (!Directory.Exists(DirRelazioni))
                {

                    try
                    {
                        // Directory.CreateDirectory also creates any missing parent folders; a
                        // failure only shows a message and leaves DirRelazioni pointing at the
                        // absent folder.
                        Directory.CreateDirectory(DirRelazioni);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Impossibile salvare le impostazioni:" + "\n\n" + ex.Message);
                    }
                }
            }

            // After login the main form is made visible and imposta_header receives the tag.
            if(action=="post_login")
            {
                this.Show();
                imposta_header(tag);
            }
            if (action == "importa_R102F")
            {
                xml_add_R102_F();
            }
            // Errors while generating the RM report are swallowed here, so the caller gets no
            // message.
            if (action == "genera_RM")
            {
                try
                {
                relazioni_genera("RM", true);
                }
                catch { }
            }
        }
        /// <summary>
        /// Copies the user's manual data for point F of report 10.2 into the 10.2 report XML. It
        /// first makes sure Relazione_Xml_R102 exists, offering to generate it, then fills or
        /// clears the matching paragraph and saves the file.
        /// </summary>
        private void xml_add_R102_F()
        {
            bool pp = true;
            if (!File.Exists(Relazione_Xml_R102))
            {
                pp = false;
                DialogResult dd = MessageBox.Show("La relazione 10.2 non è stata ancora generata." + "\n Vuoi generarla adesso?","10.2",MessageBoxButtons.YesNo);
                if (dd == DialogResult.Yes)
                {
                    // pp turns true only if generation really left the file on disk; if the user
                    // declines or generation fails, the method stops at the next check.
                    try { relazioni_genera("R102", true); if (File.Exists(Relazione_Xml_R102)) { pp = true; } }
                    catch { MessageBox.Show("impossibile generare la R 10.2"); }
                }
            }
            if (!pp) return;

            //verifica presenza file XXX
            string aa = "*/paragrafo[@nome='par_cap_F_infogen_elaborazioni_06_01']";
            string ii;
            string aa2 = "testo";
            DialogResult dd2;
            XmlDocument xd5 = new XmlDocument();
            xd5.Load(Relazione_Xml_R102);
            // The last top-level node is taken as the root, so a leading XML declaration or
            // comment does not get in the way.
            XmlNode x5 = xd5.ChildNodes[xd5.ChildNodes.Count - 1];
            XmlNode xt1 = x5.SelectSingleNode(aa);
            // If the report has no such paragraph, nothing is changed and the file is simply saved
            // again.
            if (xt1 != null)
            {
                XmlDocument xd6 = new XmlDocument();
                if (!File.Exists(Filexml102_F))
                {
                    ii = "Attenzione! manca la verifica manuale per il punto F della Re. 10.2 " + "\n";
                    ii += "Vuoi attivare la procedura guidata?";
                    dd2 = System.Windows.Forms.MessageBox.Show(ii, "Punto. F 10.2" , MessageBoxButtons.YesNo);
                    // Choosing Yes opens the guided form and returns without saving; the report is
                    // left as it was.
                    if (dd2 == DialogResult.Yes)
                    {
                        form_102_f_show();
                        return;
                    }
                    else if (dd2 == DialogResult.No)
                    {
                        // Choosing No empties the paragraph's testo child, if present, and saves,
                        // so the report goes out with no point F text.
                        XmlNode xt3 = xt1.SelectSingleNode(aa2);
                        if (xt3 != null) xt3.InnerText = "";
                        xd5.Save(Relazione_Xml_R102);
                        return;
                    }

                }
                else
                {
                    xd6.Load(Filexml102_F);
                    // The last top-level node of the point F file is treated as its data root, in
                    // the same way as for the report.
                    XmlNode xt2 = xd6.ChildNodes[xd6.ChildNodes.Count - 1];
                    if (xt2 == null)
                    {
                        ii = "Attenzione! mancano i dati per la verifica manuale per il punto F della Rel. 10.2 " + "\n";
                        ii += "Vuoi attivare la procedura guidata?";
                        dd2 = System.Windows.Forms.MessageBox.Show(ii, "Punto. F 10.2", MessageBoxButtons.YesNo);
                        if (dd2 == DialogResult.Yes)
                        {
                            form_102_f_show();
                            return;
                        }
                        else if (dd2 == DialogResult.No)
                        {
                            XmlNode xt4 = xt1.SelectSingleNode(aa2);
                            if (xt4 != null) xt4.InnerText = "";
                            xd5.Save(Relazione_Xml_R102);
                            return;
                        }
                    }
                    else
                    {
                        // The paragraph's whole content is replaced by the content of the point F
                        // root element, then saved below.
                        xt1.InnerXml = xt2.InnerXml;
                    }

                   
                    Boolean rr = true;
                    xd6 = null;
                }
            }

            xd5.Save(Relazione_Xml_R102);

            xd5 = null;
            
            
        }

        /// <summary>
        /// Adds an external file to the text item whose tag is stored on testo_add_img; the empty
        /// second argument goes to add_file_testo as is.
        /// </summary>
        private void testo_add_file_Click(object sender, EventArgs e)
        {
            if (testo_add_img.Tag != null)
                add_file_testo(testo_add_img.Tag.ToString(), "");
        }

        /// <summary>
        /// Builds the context menu from the Tag of the sender: the tag is split on '|' and the
        /// first field picks the menu setup. Any other first field leaves the items as they already
        /// were.
        /// </summary>
        private void ContextMenu1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Control c = (Control)sender;
            if (c.Tag == null) return;
            string cTag = c.Tag.ToString();
            string[] cpar = cTag.Split('|');
            string par1 = cpar[0];
            switch (par1)
            {
                case "testo_file":
                    // Example: tag "testo_file|x" shows the first item as "elimina file" with tag
                    // "elimina_fileext_from_testo|testo_file|x", so the whole source tag reaches
                    // the item's handler.
                    ContextMenu1.Items[0].Visible = true;
                    ContextMenu1.Items[0].Text = "elimina file";
                    ContextMenu1.Items[0].Tag = "elimina_fileext_from_testo|" + cTag;
                    break;
            }

        }

        private void ventoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PG1_compila("DatiInpuVento");
        }

        /// <summary>
        /// Builds a licence-style string: 200 random characters, the encrypted ddMMyyyy date, the
        /// encrypted value from func_get_CPU_number, then 100 random characters. The result is
        /// written to "jalvoria.lic2" in the current working directory, and the plain date and CPU
        /// value are also saved as attributes in temp/msgxml.xml under the startup folder.
        /// </summary>
        private void creaLicToolStripMenuItem_Click(object sender, EventArgs e)
        {
            XmlDocument xd1 = new XmlDocument();
            XmlNode x1 = xd1.CreateElement("messaggio");
            xd1.AppendChild(x1);
            string ss = "";
            string s2 = "";
            int ii = 0;
            Random rr = new Random();
            StringBuilder sbu = new StringBuilder();
            string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz1234567890";
            s2 = RandomString(200, true);
            sbu.Append(s2);
            s2 = String.Format("{0:ddMMyyyy}", System.DateTime.Now);
            ((XmlElement)x1).SetAttribute("ddMMyyyy", s2);
            s2 =  func_encrypt_text(s2,false);
            sbu.Append(s2);
            s2 = new NorvaVio.clCripta().func_get_CPU_number();

            ((XmlElement)x1).SetAttribute("cpu", s2);
            s2 = func_encrypt_text(s2, false);
            sbu.Append(s2);
            s2 = RandomString(100, true);
            sbu.Append(s2);
            x1.InnerText = sbu.ToString();
            // A relative path is used, so the file goes wherever the process's current directory
            // points.
            System.IO.TextWriter xc = new System.IO.StreamWriter("jalvoria.lic2");
            xc.Write(sbu.ToString());
            xc.Close();

            // XmlDocument.Save throws if the temp folder does not exist under the startup path.
            xd1.Save(System.Windows.Forms.Application.StartupPath + "/temp/msgxml.xml");
        }

        /// <summary>
        /// Generates a random string with the given length
        /// </summary>
        /// <param name="size">Size of the string</param>
        /// <param name="lowerCase">Not used</param>
        /// <returns>Random string</returns>
        private string RandomString(int size, bool lowerCase)
        {
            // Each character is drawn from the 62-character set; random.Next(62) returns 0 to 61,
            // so every index is valid. For size 0 the result is the empty string.
            StringBuilder builder = new StringBuilder();
            // A new Random is seeded from the clock on every call, so two calls very close
            // together can return the same sequence.
            Random random = new Random();
            char ch;
            string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz1234567890";
            for (int i = 0; i < size; i++)
            {
                ch = chars[random.Next(chars.Length)];
                builder.Append(ch);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Generates a random number within a range.      
        /// </summary>
        /// <param name="min">Minimum number</param>
        /// <param name="max">Maximum number</param>
        /// <returns>Random number</returns>
        private int RandomNumber(int min, int max)
        {
            // Next treats max as exclusive: RandomNumber(1, 6) returns 1 to 5, and min equal to
            // max returns min; min greater than max throws.
            Random random = new Random();
            return random.Next(min, max);
        }
        /// <summary>
        /// Fills the test form with the same layout in plain text: 200 random characters, the
        /// 8-character yyyyMMdd date at positions 200 to 207 counting from zero, the CPU value,
        /// then 100 random characters.
        /// </summary>
        private void teToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmTest ff = new frmTest();

            ff.textcpu.Text= new NorvaVio.clCripta().func_get_CPU_number();
            ff.textdata.Text = string.Format("{0:yyyyMMdd}", System.DateTime.Now);
            string ss = RandomString(200, true);
            ss += ff.textdata.Text;//anno è a metà nella stringa
            ss += ff.textcpu.Text;
            ss += RandomString(100, true);
            ff.textlic.Text = ss;

            ff.Show();
        }

        private void rTIToolStripMenuItem_Click(object sender, EventArgs e)
        {
            check_login("stampa_RTI");
        }

        /// <summary>
        /// The help and licence items call apri_formErb with a mode key; the licence request keys
        /// append "|" and the CPU value, for example "req|" followed by it.
        /// </summary>
        private void softwareSiteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            apri_formErb("homesw");
        }

        private void controllaAggiornamentiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Runs chk_update before opening the form in "checkupdateapp" mode.
            chk_update();
            apri_formErb("checkupdateapp");
        }

        private void inToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string ss = "";
            ss = "Relazioni è prodotta da Meltania engineering \n www.meltania.example \n assistenza: assistenza@brineren.example \n tel. 00 00000 0000";
            MessageBox.Show(ss);
        }

        private void inviaUnCommentoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            apri_formErb("sendcomm");
        }

        private void suggerimentiERichiesteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            apri_formErb("sendreq");
        }

        private void sToolStripMenuItem_Click(object sender, EventArgs e)
        {
            apri_formErb("sendbug");
        }

        private void acquistaLicenzaDusoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string ss = new NorvaVio.clCripta().func_get_CPU_number();
            apri_formErb("req|" + ss);
        }
        private void richiediLicenzaOFFLINEToolStripMenuItem_Click(object sender, EventArgs e)
        {

            string ss = new NorvaVio.clCripta().func_get_CPU_number();
            apri_formErb("reqprevoffline|" + ss);
        }

        /// <summary>
        /// Opens the login form non-modally in registration mode, calling form_registra before it
        /// is shown.
        /// </summary>
        private void registratiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmLogin frm = new frmLogin();
            frm.mode = "registrazione";
            frm.form_registra();

            frm.Show();
        }

        private void loginToolStripMenuItem_Click(object sender, EventArgs e)
        {
            check_login("");
        }

        private void rCDStabulatiCalcoloToolStripMenuItem_Click(object sender, EventArgs e)
        {
            check_login("stampa_RCDS");
        }

        /// <summary>
        /// Generates all reports; a failure is shown, and the RELAZIONI node is still expanded
        /// afterwards if it exists.
        /// </summary>
        private void tutteLeRelazioniToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try { relazioni_genera("", true); }
            catch (Exception ex)
            {
                MessageBox.Show("Impossibile generare le relazioni. " + "\n" + ex.Message + "\n" + Convert.ToString(ex.InnerException) + "\n" + ex.Source);
            }
            // Nodes.Find with false searches only the top level of TV1, so a RELAZIONI node nested
            // deeper is not found.
            if (TV1.Nodes.Find("RELAZIONI", false).Length == 0) return;
            TreeNode R = TV1.Nodes.Find("RELAZIONI", false)[0];
            if (R != null) R.ExpandAll();
        }

        /// <summary>
        /// The single-report items generate one report code and expand each RELAZIONI child whose
        /// Tag contains that code as a substring; all errors are swallowed.
        /// </summary>
        private void relazioneGeneraleRTIToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try { relazioni_genera("RTI",true); }
            catch { }
            try
            {
                if (TV1.Nodes.Find("RELAZIONI", false).Length == 0) return;
                TreeNode TNo4 = TV1.Nodes.Find("RELAZIONI", false)[0];
                TNo4.Expand();
                foreach (TreeNode Tn in TNo4.Nodes)
                {
                    // A child with a null Tag throws here and the catch ends the loop, so later
                    // children are not expanded.
                    if (Tn.Tag.ToString().Contains("RTI") ) Tn.ExpandAll();
                }
            }
            catch { }
            
        }

        private void relazioneMaterialiRMToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try { relazioni_genera("RM", true); }
            catch { }
            try
            {
                if (TV1.Nodes.Find("RELAZIONI", false).Length == 0) return;
                TreeNode TNo4 = TV1.Nodes.Find("RELAZIONI", false)[0];
                TNo4.Expand();
                foreach (TreeNode Tn in TNo4.Nodes)
                {
                    if (Tn.Tag.ToString().Contains("RM")) Tn.ExpandAll();
                }
            }
            catch { }
        }

        private void tabulatiDiCalcoloToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try { relazioni_genera("TC", true); }
            catch { }
            try
            {
                if (TV1.Nodes.Find("RELAZIONI", false).Length == 0) return;
                TreeNode TNo4 = TV1.Nodes.Find("RELAZIONI", false)[0];
                TNo4.Expand();
                foreach (TreeNode Tn in TNo4.Nodes)
                {
                    if (Tn.Tag.ToString().Contains("TC")) Tn.ExpandAll();
                }
            }
            catch { }
        }

        private void relazioneFondazioniRGFToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try { relazioni_genera("RGF", true); }
            catch { }
            try
            {
                if (TV1.Nodes.Find("RELAZIONI", false).Length == 0) return;
                TreeNode TNo4 =TV1.Nodes.Find("RELAZIONI", false)[0];
                TNo4.Expand();
                foreach (TreeNode Tn in TNo4.Nodes)
                {
                    if (Tn.Tag.ToString().Contains("RGF")) Tn.ExpandAll();
                }
            }
            catch { }
        }

        /// <summary>
        /// Collapses RELAZIONI and expands only its direct child named R102; if either node is
        /// missing, indexing the empty Find result throws and the catch hides it.
        /// </summary>
        private void relazionePto102ìR102ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try { relazioni_genera("R102", true);
            TreeNode TNo3 = TV1.Nodes.Find("RELAZIONI", false)[0];
            TNo3.Collapse();
            TreeNode TNo4 = TNo3.Nodes.Find("R102", false)[0];
            if (TNo4 != null) TNo4.ExpandAll();
            }
            catch { }

        }

        /// <summary>
        /// R8 only shows a message saying it is not available.
        /// </summary>
        private void relazioneEsistentiR8ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageBox.Show("La relazione R8 non è disponibile in questa versione. \n Controllare gli aggiornamenti del software \n su www.brineren.example/sw");
        }
        private void generaRelazToolStripMenuItem_Click(object sender, EventArgs e)
        {
            apri_frmSettings(3);
        }

        private void neveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PG1_compila("DatiInputNeve");
        }

        private void parSismiciToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PG1_compila("Input_CDS_ParametriSismici");
        }

        private void rGFfondazToolStripMenuItem_Click(object sender, EventArgs e)
        {
            check_login("stampa_RGF");
        }

        private void richiediAttivazioneLicenzaOFFLINEToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Delegates to relazione_crea_allegatoB_Lazio with no arguments or error handling.
        /// </summary>
        private void pdfToolStripMenuItem_Click(object sender, EventArgs e)
        {
            relazione_crea_allegatoB_Lazio();
        }
    }
}
