/*
 * Packages the current project into a zip archive and writes edited report paragraphs and texts
 * back to XML, then checks the RTI report for required texts left empty. salva_paragrafo and
 * salva_testo take user edits from the form (text boxes in splitContainer5_Rel.Panel2, or
 * txt_testo) and patch the temporary XML at fileXML_Temp. Depending on the method and mode, they
 * also patch the report's own XML file found through Relazioni. They then refresh the view through
 * visualizza_paragrafo or visualizza_testo. Both locate their target element by name with an XPath
 * search that gets one level deeper on each attempt, and both stop with a message box at the first
 * inconsistency.
 */
#pragma warning disable CS1591

using System.Collections.Generic;
using System;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using TreeView = System.Windows.Forms.TreeView;
using System.Linq;
using System.Diagnostics;
using System.Resources;
using Ionic.Zip;
using Word = Microsoft.Office.Interop.Word;

namespace briraDor
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Builds the archive from three sources: images under "img", CDS print files under
        /// "stampeCDS", and the project file at the archive root. Two yes/no prompts decide whether
        /// the images and CDS files are included, and a save dialog then picks the target path.
        /// </summary>
        private void salva_zip(string mode)
        {
          
            // Runs before any entry is added, so the project file added at the archive root is
            // whatever Salva_progetto has just written to that filename.
            Salva_progetto(frmMain.Progetto.filename);

            string imgfolder = "img";
            string CDSfolder = "stampeCDS";

            // The using block disposes the ZipFile on every exit, including the early return when
            // the save dialog is cancelled.
            using (ZipFile zip = new ZipFile())
            {
                DialogResult d;
                string msg, title;
                title = "esporta progetto";
                msg = "Vuoi salvare anche le immagini utilizzate?";
                d = MessageBox.Show(msg, title, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (d == DialogResult.Yes)
                {
                    // Only images whose file exists on disk are added; missing ones are skipped
                    // without any message.
                    foreach (clImg img in frmMain.Progetto.Immagini)
                    {
                        if (File.Exists(img.fullfilename))
                        {
                            if (File.Exists(img.fullfilename)) zip.AddFile(img.fullfilename, imgfolder);
                        }
                    }
                }

                string str2 = "";
                msg = "Vuoi salvare anche tutti i file di stampa CDS utilizzati?";
                title = "esporta progetto";
                d = MessageBox.Show(msg, title, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (d == DialogResult.Yes)
                {
                    // Each CDS path is added only if File.Exists is true, which also skips null or
                    // empty paths. The CDF file goes into the "stampeCDS\sol" subfolder; all the
                    // others go directly into "stampeCDS".
                    str2 = frmMain.fileCDF;
                    if (File.Exists(str2)) zip.AddFile(str2, CDSfolder + "\\sol");
                    str2 = frmMain.fileCDG;
                    if (File.Exists(str2)) zip.AddFile(str2, CDSfolder);
                    str2 = frmMain.fileCDP;
                    if (File.Exists(str2)) zip.AddFile(str2, CDSfolder);

                    str2 = frmMain.fileCDS_Dutt_acciaio;
                    if (File.Exists(str2)) zip.AddFile(str2, CDSfolder);
                    str2 = frmMain.fileCDS_Dutt_ca;
                    if (File.Exists(str2)) zip.AddFile(str2, CDSfolder);
                    str2 = frmMain.fileCDS_frequenze;
                    if (File.Exists(str2)) zip.AddFile(str2, CDSfolder);
                    str2 = frmMain.fileCDS_fuoco;
                    if (File.Exists(str2)) zip.AddFile(str2, CDSfolder);
                    str2 = frmMain.fileCDS_input;
                    if (File.Exists(str2)) zip.AddFile(str2, CDSfolder);
                    str2 = frmMain.fileCDS_output;
                    if (File.Exists(str2)) zip.AddFile(str2, CDSfolder);
                    str2 = frmMain.fileCDS_murature;
                    if (File.Exists(str2)) zip.AddFile(str2, CDSfolder);
                    str2 = frmMain.fileCDS_outputPO;
                    if (File.Exists(str2)) zip.AddFile(str2, CDSfolder);
                    str2 = frmMain.fileCDS_setti;
                    if (File.Exists(str2)) zip.AddFile(str2, CDSfolder);
                    str2 = frmMain.fileCDS_tamponature;
                    if (File.Exists(str2)) zip.AddFile(str2, CDSfolder);
                    str2 = frmMain.fileCDS_unioni_met;
                    if (File.Exists(str2)) zip.AddFile(str2, CDSfolder);
                }

          
                
                zip.AddFile(frmMain.Progetto.filename, "");

                saveFileDialog1.FileName = "melriTor.zip";
                // The initial directory is the CDS project directory joined to the reports
                // directory with a backslash, e.g. "C:\prj" and "rel" give "C:\prj\rel".
                saveFileDialog1.InitialDirectory = frmMain.DirPrjCDS + "\\" + frmMain.DirRelazioni;
                saveFileDialog1.Filter = "file zip (*.zip)|*.zip";
                // Cancelling leaves no archive on disk; the entries collected so far are discarded
                // with the ZipFile.
                if (saveFileDialog1.ShowDialog() != DialogResult.OK) return;
     
                zip.Save(saveFileDialog1.FileName);

                FileInfo finfo;
                // Opening the folder is a convenience after the archive is already saved, so any
                // exception here is swallowed rather than reported.
                try
                {
                    finfo = new FileInfo(saveFileDialog1.FileName);
                    if (Directory.Exists(finfo.DirectoryName))  Process.Start(  finfo.DirectoryName );
                }
                catch
                {

                }


            }
        }

        //salvo il paragrafo a partire da un file temporaneo, per recuperare anche I testi non marcati
        void salva_paragrafo(bool temp)
        {

            string path, tag;
            int l = 0;
            string paragraph_fullname = "";


            string r = "";
            string p = "";



            path = "";
            tag = "";
            r = "";
            l = 0;
            paragraph_fullname = "";
            clRelazione rel = null;

            XmlDocument obj_xml = new XmlDocument();

            // With temp true, both source and target are the temporary file. Otherwise the target
            // is the XML of the report whose name is field 0 of lblTag, and the paragraph name is
            // field 1.
            if (temp)
            {
                paragraph_fullname = fileXML_Temp;
            }
            else
            {
                // lblTag must split into at least three '|' fields, e.g. "RTI|intro|x"; anything
                // shorter aborts before any file is read.
                if (lblTag.Text.Split('|').Length < 3)
                {
                    MessageBox.Show("impossibile salvare il paragrafo. \n Err 546");
                    return;
                }

                r = lblTag.Text.Split('|')[0];
                p = lblTag.Text.Split('|')[1];

                rel = Relazioni.Find(r1 => r1.nome == r);
                if (rel == null)
                {
                    MessageBox.Show("impossibile salvare il paragrafo. \n relazione non corretta" );
                    return;
                }

                paragraph_fullname = rel.XmlFile;
            }


            obj_xml.Load(paragraph_fullname);

            
            XmlNode nod=null;

            if (temp)
            {
                nod = obj_xml.SelectSingleNode("paragrafo");
            }
            else
            {
                // The search root is the element named after the report, so the report name must
                // also be the root element name in its XML.
                XmlNode rootxml = obj_xml.SelectSingleNode(rel.nome);
                string xpath = "";
                while (l <= 5)
                {
                    xpath = "descendant::" + path + "paragrafo[@nome='" + p + "']";
                    
                    // More than one paragraph with the same name aborts the save instead of
                    // writing into an arbitrary one.
                    if ( rootxml.SelectNodes(xpath).Count  > 1)
                    {
                        MessageBox.Show("Impossibile visualizzare il paragrafo.\n Esistono " + rootxml.SelectNodes(xpath).Count.ToString() + " paragrafi con lo stesso nome");
                        return;
                    }
                    nod = rootxml.SelectSingleNode(xpath);
                    if (nod != null) { break; }
                    path += "*/";
                    l++;
                }                
            }


            // Reached with nod null when the temp file has no paragrafo root or no attempt
            // matched; nothing is saved.
            if (nod == null)
            {
                MessageBox.Show("impossibile salvare il paragrafo. \n paragrafo non trovato");
                return;
            }


            XmlDocument x2 = new XmlDocument();
            // The temporary file supplies the edited content in both modes, so its absence aborts
            // even when the target is the report file.
            if (File.Exists(frmMain.fileXML_Temp) == false)
            {
                MessageBox.Show("impossibile salvare il paragrafo. \n Err Aa675");
                return;
            }

            x2.Load(frmMain.fileXML_Temp);
            var txml1 = x2.SelectSingleNode("paragrafo");
            XmlNode nod3 = ( txml1.SelectSingleNode("subparagrafi")) ;
            int n = 0;

            // Text boxes named "txtTestoPar_N" map to the N-th child of subparagrafi, e.g.
            // "txtTestoPar_2" writes the third child. An index at or beyond the child count is
            // ignored, and a non-numeric suffix makes int.Parse throw.
            foreach (Control c in splitContainer5_Rel.Panel2.Controls)
            {
                if (c.Name.Contains("txtTestoPar_"))
                {
                    n = int.Parse(  c.Name.Split('_')[1] );
                    if (n < nod3.ChildNodes.Count)
                    {
                        nod3.ChildNodes[n].InnerText = c.Text;
                    }
                }
            }
            // The whole inner XML of the edited temp paragraph replaces the target paragraph's
            // content; Temp_XML keeps a copy after the call.
            Temp_XML = txml1.InnerXml;
            nod.InnerXml = Temp_XML;

            obj_xml.Save(paragraph_fullname);
            // Refreshes with the report and paragraph taken from lblTag; in temp mode both are
            // empty strings.
            visualizza_paragrafo(r, p, "", false);
        }

        /// <summary>
        /// Writes the text of txt_testo into the testo element named by field 1 of the tag, first
        /// in the temporary file and then in the XML of the report named by field 2. The text also
        /// gets a stampa attribute of "1" or "0" from chkRel_stampa.
        /// </summary>
        void salva_testo(string tag, bool temp)
        {

            // Example tag "testo|intro|RTI" gives nomeRel = "intro" and r = "RTI"; field 0 is not
            // read.
            string[] stemp = tag.Split(new char[] { '|' });
            if (stemp.Length < 3)
            {
                MessageBox.Show("impossibile salvare il testo");
                return;
            }

            string r="", nomeRel = "", t = "", path;
            int flg;
            int v;
            string txt;
            string stampa = "1";
            string IN_TESTO = "1";

            r = ""; nomeRel = ""; t = ""; flg = -1;v = 0;txt = "";path = "";
            

            if(chkRel_stampa.Checked == false)                
                stampa = "0";

            nomeRel = stemp[1]; ;
            r = stemp[2]; // currRel

            if (nomeRel == "") return;
            if (r == "") return;

            string fullname = "";
            clRelazione rel=null;
            
            XmlDocument obj_xml = new XmlDocument();

            string t1 = "";
            foreach(Control c in  splitContainer5_Rel.Panel2.Controls)
            {
                if (c.Name == "testo|" + nomeRel)
                {
                    t1 = c.Text;
                }
            }

            // The text that gets saved is always the content of txt_testo.
            t1 = txt_testo.Text;



            
            // Without a temporary file the temp update and the view refresh are skipped, and only
            // the report file is updated.
            if (File.Exists(fileXML_Temp) == false)
            {
                
            }
            else
            {
                obj_xml.Load(fileXML_Temp);
            
                // The last child of the document is taken as the root element, which skips a
                // leading XML declaration.
                XmlNode nod = obj_xml.ChildNodes[obj_xml.ChildNodes.Count - 1];

                if (nod == null)
                {
                    MessageBox.Show("impossibile salvare il testo.\n err. h25");
                    return;
                }

                path = "";
                v = 0;
                string xPath = "";
                XmlNode obj = null;
                // Four attempts, v = 0 to 3. Setting v to 20 on a match makes the increment push
                // it past the limit, so only the first match is written.
                while (v <= 3)
                {
                    xPath = "descendant::" + path + "testo[@nome='" + nomeRel + "']";
                    obj = nod.SelectSingleNode(xPath);
                    if (obj != null)
                    {
                        obj.InnerText = t1;
                        // relazione_verifica_testo gets the node after its text is replaced and
                        // before the stampa attribute is set.
                        relazione_verifica_testo(obj);

                        var g = obj.ParentNode;
                        // testo --> paragrafo
                        if (obj.ParentNode.Name == "paragrafo")
                        {
                            g =  obj.ParentNode;
                        }
                        else
                        {
                            if (obj.ParentNode.ParentNode.Name == "paragrafo")
                            {
                                g = obj.ParentNode.ParentNode;
                            }
                        }

                        //stampa in relazione
                        ((XmlElement)obj).SetAttribute("stampa", stampa);
                        v = 20;
                    }
                    path = path + "*/";
                    v++;
                }

                // The tree on the left and the text view are rebuilt from the saved temporary
                // document before the report file is touched.
                obj_xml.Save(fileXML_Temp);                
                TVleft_compila(nod, r);
                visualizza_testo("testo|" + nomeRel + "|" + r);
            }



            // If the report is not found, the temporary file has already been saved, so the two
            // files can differ afterwards.
            rel = Relazioni.Find(r1 => r1.nome == r);
            if (rel==null)
            {
                MessageBox.Show("impossibile salvare il paragrafo. \n relazione non corretta. \n err h26");
                return;
            }

            fullname = rel.XmlFile;
            
            if (File.Exists(fullname) == false)
            {
                MessageBox.Show("impossibile salvare il testo.\n err. h27");
            }
            else 
            {
                obj_xml.Load(fullname);


                // The same last-child rule picks the report's root element.
                XmlNode nod2 = obj_xml.ChildNodes[obj_xml.ChildNodes.Count - 1];


                if (nod2 == null)
                {
                    MessageBox.Show("impossibile salvare il testo.\n err. h28");
                    return;
                }

                path = "";
                v = 0;
                // Five attempts here, v = 0 to 4; v = 6 ends the loop after the first match.
                while (v <= 4)
                {
                    XmlNode obj;
                    string xPath;
                    xPath = "descendant::" + path + "testo[@nome='" + nomeRel + "']";
                    obj = nod2.SelectSingleNode(xPath);
                    if (obj != null)
                    {
                        obj.InnerText = t1;
                        relazione_verifica_testo(obj);

                        //stampa in relazione
                        ((XmlElement)obj).SetAttribute("stampa", stampa);
                        v = 6;
                    }
                    path = path + "*/";
                    v++;
                }

                obj_xml.Save(fullname);
            }
            
        }

        void chiudi_progetto(bool deletefile)
        {
            // Any exception from inizializza_crea_directory is shown as a message instead of
            // reaching the caller.
            try
            {
                inizializza_crea_directory();
            }
            catch (Exception ex) 
            {
                MessageBox.Show(ex.Message);
            }

        }

        void controlla_progetto_CDS()
        {

            string msg;
            List<clMessaggio> arrmsg = new List<clMessaggio>();

            // A null result from Verifica_frequenze means no messages. Otherwise each returned
            // message is shown in its own box, with its value appended.
            if (Verifica_frequenze(0.75, "minimo") != null)
            {
                foreach (clMessaggio item in Verifica_frequenze(0.75, "minimo"))
                {
                    MessageBox.Show(item.full_msg + "\n value: " + item.value);
                }
            }

        }

        /// <summary>
        /// Walks capitolo, then paragrafi/paragrafo, then subparagrafi/testo in the RTI report. It
        /// warns about each testo marked request="1" whose text is empty, and answering Yes opens
        /// the report and stops the check.
        /// </summary>
        void controlla_RTI()
        {

            clRelazione rel = frmMain.Relazioni.Find(r => r.nome == "RTI");
            if (rel == null) { MessageBox.Show("Attenzione! manca la relazione RTI"); return; }

            XmlDocument obj_x = new XmlDocument();

            if (File.Exists(rel.XmlFile) == false)
            {
                MessageBox.Show("Attenzione! relazione RTI non generata");
                return;
            }
            obj_x.Load(rel.XmlFile);

            var obj_rti = obj_x.SelectSingleNode(rel.nome);

            if (obj_rti == null) { return; }

            var obj_paragrafi = obj_rti.SelectNodes("capitolo");

            string msg = "";
            string capitolo = rel.nome;
            string nCapitolo = "";
            string paragrafo;
            string nParagrafo = "";

             
            foreach (XmlNode node in obj_paragrafi)
            {
                // Each capitolo and paragrafo must have a nome attribute and a titolo child, and
                // each paragrafo must have a subparagrafi child; if one is missing, a
                // NullReferenceException is thrown.
                capitolo = node.Attributes.GetNamedItem("nome").Value;
                nCapitolo = node.SelectSingleNode("titolo").InnerText;

                var nodeparagrafi = node.SelectSingleNode("paragrafi");
                foreach (XmlNode node1 in nodeparagrafi.SelectNodes( "paragrafo" ))
                {
                    paragrafo = node1.Attributes.GetNamedItem("nome").Value;
                    nParagrafo = node1.SelectSingleNode("titolo").InnerText;

                    var nodesub = node1.SelectSingleNode("subparagrafi");
                    foreach (XmlNode node2 in nodesub.ChildNodes)
                    {
                        if (node2.Name == "testo")
                        {
                            if (node2.Attributes.GetNamedItem("request") != null)
                            {
                                if (node2.Attributes.GetNamedItem("request").Value == "1")
                                {
                                    if (node2.InnerText == "")
                                    {
                                        msg = "Attenzione! il capitolo " + nCapitolo + "  \n";
                                        msg = msg + "paragrafo : " + nParagrafo + " è incompleto.";
                                        // The optional msg attribute of the text adds a specific
                                        // hint below the generic warning.
                                        if (node2.Attributes.GetNamedItem("msg") != null) msg = msg + "\n" + node2.Attributes.GetNamedItem("msg").Value;

                                        msg += "\n\n Vuoi modificarlo adesso?";
                                        DialogResult d = MessageBox.Show(msg, "warning", MessageBoxButtons.YesNo);
                                        if (d == DialogResult.Yes)
                                        {
                                            // The report is opened with an empty paragraph name,
                                            // not at the incomplete paragraph; answering No
                                            // continues with the next text.
                                            visualizza_paragrafo(rel.nome, "", "", false);
                                            return;
                                        }
                                    }
                                }
                            }

                        }
                    }
                        
                }
                
            }
        }

        void inizializza_relazioni()
        {
            Progetto.imposta_relazioni();
        }
    }
}

#pragma warning restore CS1591
