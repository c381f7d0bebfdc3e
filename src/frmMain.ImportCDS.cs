/*
 * Attaches images and external text files to a named "testo" element of the temporary paragraph
 * XML, and drives the import of a project directory. A directory import runs in order:
 * file_apri_dirCDS picks the folder, file_leggi_dirCDS asks which numbered rtf prints to use and
 * stores their paths in the fileCDS_* fields, and file_carica_daCDS hands those paths to
 * per-category loaders. All of these methods share DirPrjCDS, NomeStampaCDS and the fileCDS_*
 * paths through the form. The two editing methods change the file at fileXML_Temp, save it and
 * redisplay the text. The image loaders fill Progetto.Immagini, skipping paths already listed, and
 * rebuild the tree.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Management;
using System.Windows.Forms;
using System.Linq;
using System.Xml;
using System.Linq.Expressions;

using Ionic.Zip;

using Microsoft.Win32;

namespace briraDor
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// aggiungi immagine corrispondente al valore del tag all'area di editing
        /// </summary>
        /// <param name="tag"></param>
        public void add_img_testo(string tag,List<string> ListaImg)
        {
            // The tag is split on '|' and needs at least three parts: part 1 is the text name to
            // find and part 2 is passed back unchanged to visualizza_testo. For example,
            // "testo|A|B" gives nometesto "A".
            string[] tagarr = tag.Split('|');
            int len = 0;
            
            if (tagarr.Length < 3) return;
            

            string direzioneTesto = tagarr[2];

            string fileTxt = "";
            string immTxt = "";
            string immRttTxt = "";
            string tipoImm = "";
            string descr = "";

            int lvl = 0;
            int cnt=0;

            string nometesto = tagarr[1];

            XmlDocument d = new XmlDocument();

            // If the temporary XML file is missing, the method returns before anything is read or
            // changed.
            if (!File.Exists(fileXML_Temp)) return;

            d.Load(fileXML_Temp);

            // The document's first child node must be named "paragrafo", in any letter case. If
            // the file starts with an XML declaration, that declaration is ChildNodes[0], and the
            // method returns.
            XmlNode rel = d.ChildNodes[0];
            if (rel == null) return;
            if (rel.Name.ToLower() != "paragrafo") return;
            XmlNode testo = null;
            cnt = 0;
            while (cnt < 4)
            {
                descr = "descendant::" + tipoImm + "testo[@nome='" + nometesto + "']";
                testo = rel.SelectSingleNode(descr);
                if (testo != null) break;
                tipoImm = tipoImm + "*/";
                cnt = cnt + 1;
            }
            if (cnt == 4) return;

            List<XmlNode> imgnodeslist = new List<XmlNode>();
            // Earlier images are removed from two places. First come the immagine children of the
            // text; they are copied to a list so that removing them does not change the collection
            // being enumerated. Then come the immagine siblings right after the text that carry
            // rndname, which marks nodes inserted by this method.
            foreach (XmlNode el in testo.ChildNodes.Cast<XmlNode>().ToList())
            {
                if (el.Name == "immagine") testo.RemoveChild(el);
            }
            while (testo.NextSibling != null && testo.NextSibling.Name == "immagine" && testo.NextSibling.Attributes.GetNamedItem("rndname") != null) testo.ParentNode.RemoveChild(testo.NextSibling);
            // Right after this, imglist is reset to empty, so it ends up listing only the images
            // added by this call.
            clImg imgx = new clImg();
            ((XmlElement)testo).SetAttribute("imglist", "");

            string attName="";
            string attvalue;
            Random rnd = new Random();

            // Each ListaImg entry must have at least three '|'-separated parts. Part 2 is the full
            // path that is matched against fullfilename in Progetto.Immagini. Entries that are too
            // short, or that match no image, are skipped without notice.
            foreach (string c in ListaImg)
            {
                string[] curimg = c.Split('|');
                if (curimg.Length > 2)
                {
                    // cerca l'immagine
                    string filename = curimg[2];
                    imgx = Progetto.Immagini.Find(di => di.fullfilename == filename);
                    if (imgx != null)
                    {
                        // costruisci il nodo
                        XmlNode imgnode = d.CreateElement("immagine");
                        ((XmlElement)imgnode).SetAttribute("nome", imgx.nome);
                        ((XmlElement)imgnode).SetAttribute("fullfilename", filename);
                        ((XmlElement)imgnode).SetAttribute("numera", imgx.autoNum.ToString());
                        // The new node copies nome, fullfilename and autoNum (as "numera") from
                        // the project image as attributes, and titolo and filename as child
                        // elements.
                        XmlNode titoloNode = d.CreateElement("titolo");
                        titoloNode.InnerText = imgx.titolo;
                        imgnode.AppendChild(titoloNode); 
                        XmlNode filenameNode = d.CreateElement("filename");
                        filenameNode.InnerText = imgx.filename;
                        imgnode.AppendChild(filenameNode); 
                        // aggiungi la lista immagini al nodo testo
                        XmlNode imglistatt = testo.Attributes.GetNamedItem("imglist");
                        // Each image appends its path and a trailing separator. For example,
                        // images "a" and "b" give imglist "a|b|".
                        imglistatt.Value = imglistatt.Value + filename + "|";
                        attvalue = "";

                        // rndname is two Random.Next values joined as decimal text, such as "123"
                        // + "456" giving "123456". Because the attribute is present, the next
                        // call's sibling cleanup removes this node.
                        cnt = 0;
                        while (cnt < 2)
                        {
                            attvalue = attvalue + rnd.Next().ToString();
                            cnt++;
                        }
                        ((XmlElement)imgnode).SetAttribute("rndname", attvalue);
                        // Every node is inserted directly after the text, so the siblings end up
                        // in reverse list order: ListaImg [a, b] gives testo, b, a.
                        testo.ParentNode.InsertAfter(imgnode, testo);
                        
                    }
                }
            }
            // The changed document is written back to fileXML_Temp before the panel refresh and
            // the redisplay of the same text.
            d.Save(fileXML_Temp);
            bool aggiornaedit = true;

            this.splitContainer5_Rel.Panel2.Refresh();
            attName="";
            if (testo.NextSibling != null) if (testo.NextSibling.Attributes.GetNamedItem("nome") != null) attName = "testo|" + testo.NextSibling.Attributes.GetNamedItem("nome").Value + "|" + direzioneTesto;
            if (attName == "") if (testo.PreviousSibling != null) if (testo.PreviousSibling.Attributes.GetNamedItem("nome") != null) attName = "testo|" + testo.PreviousSibling.Attributes.GetNamedItem("nome").Value + "|" + direzioneTesto;
            this.visualizza_testo("testo|" +nometesto+ "|" + direzioneTesto);
        }

        /// <summary>
        /// Adds to the named text's fileext attribute the paths of the given file, or of files
        /// picked in a dialog. It uses the same tag format, root check and four-step lookup as
        /// add_img_testo.
        /// </summary>
        public void add_file_testo(string tag,string fileTxt)
        {
            string[] tagarr = tag.Split('|');
            int len = 0;

            if (tagarr.Length < 3) return;


            string direzioneTesto = tagarr[2];

            string immTxt = "";
            string immRttTxt = "";
            string tipoImm = "";
            string descr="";
            int lvl = 0;
            int cnt = 0;
            string attName = "";            
            string nometesto = tagarr[1];

            XmlDocument d = new XmlDocument();

            if (!File.Exists(fileXML_Temp)) return;

            d.Load(fileXML_Temp);

            XmlNode rel = d.ChildNodes[0];
            if (rel == null) return;
            if (rel.Name.ToLower() != "paragrafo") return;
            XmlNode testo = null;
            cnt = 0;
            while (cnt < 4)
            {
                descr = "descendant::" + tipoImm + "testo[@nome='" + nometesto + "']";
                testo = rel.SelectSingleNode(descr);
                if (testo != null) break;
                tipoImm = tipoImm + "*/";
                cnt = cnt + 1;
            }
            if (cnt == 4) return;


            // The passed path is the default choice. If it does not exist, a multi-select dialog
            // opens in Progetto.dirCDS, or in the application folder when that is empty.
            string[] fileTxtArr ={ fileTxt };
           
            if (!File.Exists(fileTxt))
            {
                string Estensioni = "file testo(*.doc;*.rtf;*.docx;*.txt)|*.doc;*.rtf;*.docx;*.txt";
                this.openFileDialog1.DefaultExt = "*.doc";

                this.openFileDialog1.FileName = "";
                this.openFileDialog1.Filter = Estensioni;
                this.openFileDialog1.RestoreDirectory = true;
                this.openFileDialog1.Multiselect = true;
                this.openFileDialog1.Title = "Inserisci file esterno";

                string dir = Progetto.dirCDS;
                if (dir == "") dir = Application.StartupPath;
                this.openFileDialog1.InitialDirectory = dir;

                this.openFileDialog1.ShowDialog();
                // Only the first selected name (FileName) is checked. Cancelling leaves it empty,
                // so the method returns before the XML changes. Otherwise every selected name is
                // used.
                if (!File.Exists(this.openFileDialog1.FileName)) return;
                fileTxtArr = this.openFileDialog1.FileNames;
            }
            List<XmlNode> fileImgNodesList = new List<XmlNode>();                       

            string attvalue="";
            Random rnd = new Random();            
            cnt = 0;
            while (cnt < 2)
            {
                attvalue = attvalue + rnd.Next().ToString();
                cnt++;
            }
            XmlNode fileTxtNode = d.CreateElement("testo");
            ((XmlElement)fileTxtNode).SetAttribute("fileext", fileTxt);
            ((XmlElement)fileTxtNode).SetAttribute("nome", attvalue);
            ((XmlElement)fileTxtNode).SetAttribute("stampa", "1");
                        
            // The existing fileext value is extended. Each selected file that exists and is not
            // already a substring of the joined value is appended with '|'. For example,
            // "C:\a.doc|" plus the selection [C:\a.doc, C:\b.rtf] gives "C:\a.doc|C:\b.rtf|".
            string fileTxtAttribute = "";
            if (testo.Attributes.GetNamedItem("fileext") != null)
            {
                fileTxtAttribute = testo.Attributes.GetNamedItem("fileext").Value;
            }
            foreach (string sEl in fileTxtArr)
            {
                if (File.Exists(sEl) && !fileTxtAttribute.Contains(sEl)) fileTxtAttribute = fileTxtAttribute + sEl + "|";
            }
            ((XmlElement)testo).SetAttribute("fileext", fileTxtAttribute);
            // The document is saved, then the panel is refreshed and the same text is redisplayed
            // with the rebuilt tag.
            d.Save(fileXML_Temp);
            this.splitContainer5_Rel.Panel2.Refresh();

            attName="";
            if (testo.NextSibling != null) if (testo.NextSibling.Attributes.GetNamedItem("nome") != null) attName = "testo|" + testo.NextSibling.Attributes.GetNamedItem("nome").Value + "|" + direzioneTesto;
            if (attName == "") if (testo.PreviousSibling != null) if (testo.PreviousSibling.Attributes.GetNamedItem("nome") != null) attName = "testo|" + testo.PreviousSibling.Attributes.GetNamedItem("nome").Value + "|" + direzioneTesto;
            this.visualizza_testo("testo|" + nometesto + "|" + direzioneTesto);
        }

        /// <summary>
        /// @brief visione immagine del progetto
        /// </summary>
        /// <param name="tag"></param>
        private void visualizza_immagine(string tag)
        {    
            string[] tagArr;
            int nn, andato;
            clImg cur;                        
            frmImgList fr;
            string[] exts;
            // The tag has the form "img|n|k". Parts 1 and 2 go through int.Parse, which throws on
            // non-numeric text. A missing part leaves the value at -1.
            tagArr = tag.Split('|');

            nn = -1;
            andato = -1;
            if (tagArr.Length > 1) nn = int.Parse(tagArr[1]);
            if (tagArr.Length > 2) andato = int.Parse(tagArr[2]);
            cur = new clImg();
            // The form switches to image mode before the lookup, so it stays in that mode even
            // when the lookup returns early.
            this.imposta_form("immagine");
                        
            // Only n = 0 with k ≥ 0 looks up the image whose numero equals k. For example,
            // "img|0|3" shows the title of image 3. If no image has that number, the method
            // returns and the title is left as it was. Any other tag shows the empty title of a
            // new clImg.
            if (nn == 0 && andato > -1)
            {
                cur = Progetto.Immagini.Find(n => n.numero == andato);
                if (cur == null) return;
            }

            txt_titolo.Text = cur.titolo;
            
            bool aggiornaedit = true;
        }

        /// <summary>
        /// @brief selezione della directory del progetto CDS e lettura dei dati
        /// </summary>
        /// <param name="nuova"></param>
        private void file_apri_dirCDS(bool nuova)
        {
            bool exitdir;
            DialogResult result;

            // The dialog opens on the current project directory. Any result other than OK returns
            // and changes nothing.
            this.folderBrowserDialog1.SelectedPath = DirPrjCDS;
            this.folderBrowserDialog1.Description = "Progetto attuale: " + DirPrjCDS;
            if (this.folderBrowserDialog1.ShowDialog() != DialogResult.OK) return;
            exitdir = File.Exists(this.folderBrowserDialog1.SelectedPath + "\\critgeo.dat");

            // Choosing the directory already loaded asks whether to reread it. Answering No keeps
            // all current state.
            if (DirPrjCDS != "" && DirPrjCDS == this.folderBrowserDialog1.SelectedPath)
            {
                result = MessageBox.Show("Hai selezionato il progetto già caricato. \n Vuoi rileggere i dati?", "warning", MessageBoxButtons.YesNo);
                if (result == DialogResult.No) return;
            }
            // The order matters: the path must be set before file_leggi_dirCDS builds file names
            // from it, and those names must be chosen before file_carica_daCDS loads them. After
            // that, the directory is added to DirImmaginiList and the property grid is rebuilt.
            DirPrjCDS = this.folderBrowserDialog1.SelectedPath;
            file_leggi_dirCDS();
            file_carica_daCDS("", false);
            Progetto.DirImmaginiList.Add(DirPrjCDS);
            PG1_compila("Progetto_DatiCDS");
        }

        /// <summary>
        /// @brief operazione su progetto/file_leggi_dirCDS
        /// </summary>
        private void file_leggi_dirCDS()
        {
            bool exitdir = File.Exists(DirPrjCDS + "\\critgeo.dat");
            string s;
            DialogResult result;
            clImg cc;        
            bool esci = false;
            DirectoryInfo info;

            // Any previous title suffix for the current directory is removed before one is
            // appended, so rereading the same directory does not repeat it.
            s = this.Text;            
            s = s.Replace( " progetto dati CDS: " + DirPrjCDS, "");
            this.Text = s + " progetto dati CDS: " + DirPrjCDS;
            // lettura file input
            
            if(File.Exists(DirPrjCDS + "\\" + NomeStampaCDS + "1.rtf"))
            {
                s = "Nella directory CDS esiste un file " + NomeStampaCDS + "1.rtf. \n";
                s = s + "Utilizzarlo come file di input?";
                result = MessageBox.Show(s, "lettura file relazione automatica", MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                {
                    fileCDS_input = DirPrjCDS + "\\" + NomeStampaCDS + "1.rtf";
                }
                else
                {
                    fileCDS_input = file_apri_relazioniCDS("input", DirPrjCDS);
                }  
            }
            else
            {
                s = "Per la generazione delle relazioni è necessario indicare un file \n delle stampe di INPUT CDS. \n Vuoi procedere con la selezione?";
                result = MessageBox.Show(s, "lettura file relazione automatica", MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes) fileCDS_input = file_apri_relazioniCDS("input", DirPrjCDS);
            }
            if (File.Exists(DirPrjCDS + "\\" + NomeStampaCDS + "2.rtf"))
            {
                s = "Nella directory esiste un file " + NomeStampaCDS + "2.rtf \n";
                s = s + "Utilizzarlo come file di output?";
                result = MessageBox.Show(s, "lettura file relazione automatica", MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                {
                    fileCDS_output = DirPrjCDS + "\\" + NomeStampaCDS + "2.rtf";
                }
                else
                {
                    fileCDS_output = file_apri_relazioniCDS("output", DirPrjCDS);
                }
            }
            else
            {
                s = "Per la generazione delle relazioni è necessario indicare un file \n delle stampe di OUTPUT CDS. \n Vuoi procedere con la selezione?";
                result = MessageBox.Show(s, "lettura file relazione automatica", MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes) fileCDS_output = file_apri_relazioniCDS("output", DirPrjCDS);
            }
            // Files 9, 10, 7, 22, 23, sol\1, 5 and 16 are offered only when they exist. Declining,
            // or a missing file, leaves the matching field holding its previous value.
            if (File.Exists(DirPrjCDS + "\\" + NomeStampaCDS + "9.rtf"))
            {
                s = "Nella directory esiste un file " + NomeStampaCDS + "9.rtf \n";
                s = s + "Utilizzarlo come file delle verifiche di duttilità c.a.?";
                result = MessageBox.Show(s, "lettura file relazione automatica", MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                {
                    fileCDS_Dutt_ca = DirPrjCDS + "\\" + NomeStampaCDS + "9.rtf";
                }
            }
            if (File.Exists(DirPrjCDS + "\\" + NomeStampaCDS + "10.rtf"))
            {
                s = "Nella directory esiste un file " + NomeStampaCDS + "10.rtf \n";
                s = s + "Utilizzarlo come file delle verifiche di duttilità aste acciaio?";
                result = MessageBox.Show(s, "lettura file relazione automatica", MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                {
                    fileCDS_Dutt_acciaio = DirPrjCDS + "\\" + NomeStampaCDS + "10.rtf";
                }
            }
            if (File.Exists(DirPrjCDS + "\\" + NomeStampaCDS + "7.rtf"))
            {
                s = "Nella directory esiste un file " + NomeStampaCDS + "7.rtf \n";
                s = s + "Utilizzarlo come file delle verifiche muri a taglio/muratura armata?";
                result = MessageBox.Show(s, "lettura file relazione automatica", MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                {
                    fileCDS_setti = DirPrjCDS + "\\" + NomeStampaCDS + "7.rtf";
                }
            }
            if (File.Exists(DirPrjCDS + "\\" + NomeStampaCDS + "22.rtf"))
            {
                s = "Nella directory esiste un file " + NomeStampaCDS + "22.rtf \n";
                s = s + "Utilizzarlo come file delle verifiche di resistenza al fuoco?";
                result = MessageBox.Show(s, "lettura file relazione automatica", MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                {
                    fileCDS_fuoco = DirPrjCDS + "\\" + NomeStampaCDS + "22.rtf";
                }
            }
            if (File.Exists(DirPrjCDS + "\\" + NomeStampaCDS + "23.rtf"))
            {
                s = "Nella directory esiste un file " + NomeStampaCDS + "23.rtf \n";
                s = s + "Utilizzarlo come file delle verifiche tamponature?";
                result = MessageBox.Show(s, "lettura file relazione automatica", MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                {
                    fileCDS_tamponature = DirPrjCDS + "\\" + NomeStampaCDS + "23.rtf";
                }
            }
            if (File.Exists(DirPrjCDS + "\\sol\\" + NomeStampaCDS + "1.rtf"))
            {
                s = "Nella directory esiste un file sol/" + NomeStampaCDS + "1.rtf \n";
                s = s + "Utilizzarlo come file delle verifiche solai?";
                result = MessageBox.Show(s, "lettura file relazione automatica", MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                {
                    fileCDF = DirPrjCDS + "\\sol\\" + NomeStampaCDS + "1.rtf";
                }
            }
            if (File.Exists(DirPrjCDS + "\\" + NomeStampaCDS + "5.rtf"))
            {
                s = "Nella directory esiste un file " + NomeStampaCDS + "5.rtf \n";
                s = s + "Utilizzarlo come file delle verifiche unioni metalliche?";
                result = MessageBox.Show(s, "lettura file relazione automatica", MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                {
                    fileCDS_unioni_met = DirPrjCDS + "\\" + NomeStampaCDS + "5.rtf";
                }
            }
            if (File.Exists(DirPrjCDS + "\\" + NomeStampaCDS + "16.rtf"))
            {
                s = "Nella directory esiste un file " + NomeStampaCDS + "16.rtf \n";
                s = s + "Utilizzarlo come file delle verifiche plinti e pali?";
                result = MessageBox.Show(s, "lettura file relazione automatica", MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                {
                    fileCDP = DirPrjCDS + "\\" + NomeStampaCDS + "16.rtf";
                }
            }
            // The pushover file is requested only when the name of the selected analysis type
            // contains "pushover". The type index must be valid for Calcolo_TipiAnalisi, or the
            // lookup throws.
            if (Progetto.Calcolo_TipiAnalisi[Progetto.Calcolo_TipoAnalisi].Contains("pushover"))
            {
                if (File.Exists(DirPrjCDS + "\\" + NomeStampaCDS + "8.rtf") && Progetto.Calcolo_TipiAnalisi[Progetto.Calcolo_TipoAnalisi].Contains("pushover"))
                {
                    s = "Nella directory esiste un file " + NomeStampaCDS + "8.rtf \n";
                    s = s + "Utilizzarlo come file dei tabulati pushover?";
                    result = MessageBox.Show(s, "lettura file relazione automatica", MessageBoxButtons.YesNo);
                    if (result == DialogResult.Yes)
                    {
                        fileCDS_outputPO = DirPrjCDS + "\\" + NomeStampaCDS + "8.rtf";
                    }
                    else 
                    {
                        fileCDS_outputPO = file_apri_relazioniCDS("output PUSHOVER", DirPrjCDS);
                    }
                }
                else
                {
                    s = "Per la generazione delle relazioni è necessario indicare un file \n delle stampe di OUTPUT PUSHOVER CDS. \n Vuoi procedere con la selezione?";
                    result = MessageBox.Show(s, "lettura file relazione automatica", MessageBoxButtons.YesNo);
                    if (result == DialogResult.Yes) fileCDS_outputPO = file_apri_relazioniCDS("output PUSHOVER", DirPrjCDS);
                }
            }
            exitdir = File.Exists(DirPrjCDS + "\\frequenze.rtf");
            esci = true;
            // If file 6 exists, it is offered, and declining opens the picker. If it is absent,
            // the picker is offered only when the name of the selected seismic system contains
            // "muratura".
            if (File.Exists(DirPrjCDS  + "\\" + NomeStampaCDS + "6.rtf"))
            {
                s = "Nella directory esiste un file " + NomeStampaCDS + "6.rtf \n";
                s = s + "Utilizzarlo come file di lettura delle verifiche murature?";
                result = MessageBox.Show(s, "lettura file relazione automatica", MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                {
                    fileCDS_murature = DirPrjCDS + "\\" + NomeStampaCDS + "6.rtf";
                }
                else
                {
                    fileCDS_murature = file_apri_relazioniCDS("murature", DirPrjCDS);
                }
            }
            else
            {
                if (Progetto.Progetto_SistemiSismoResistente[Progetto.Progetto_SistemaSismoResistente].Contains("muratura"))
                {
                    s = "Per la generazione delle relazioni è necessario indicare un file \n delle stampe di OUTPUT MURATURE CDS. \n Vuoi procedere con la selezione?";
                    result = MessageBox.Show(s, "lettura file relazione automatica", MessageBoxButtons.YesNo);
                    if (result == DialogResult.Yes) fileCDS_murature = file_apri_relazioniCDS("murature", DirPrjCDS);
                }
            }
            // File 19 is offered when present. Otherwise the user is asked whether a foundation
            // check was run; the picker opens only on Yes. The type text " CDG", including its
            // leading space, is passed to the picker as is.
            if (File.Exists(DirPrjCDS + "\\" + NomeStampaCDS + "19.rtf"))
            {
                s = "Nella directory esiste un file " + NomeStampaCDS + "19.rtf \n";
                s = s + "Utilizzarlo come file di lettura dei dati CDG's?";
                result = MessageBox.Show(s, "lettura file relazione automatica", MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                {
                    fileCDG = DirPrjCDS + "\\" + NomeStampaCDS + "19.rtf";
                }
                else
                {
                    fileCDG = file_apri_relazioniCDS(" CDG", DirPrjCDS);
                }
            }
            else
            {
                s = "E' stata eseguita una verifica di portanza delle fondazioni con CDG? \n";
                s = s + "In caso affermativo indicare il file della relazione CDG. \n procedere con la selezione?";
                result = MessageBox.Show(s, "lettura file relazione automatica", MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes) fileCDG = file_apri_relazioniCDS(" CDG", DirPrjCDS);
            }
            // Importing images is offered only for a directory not yet in DirImmaginiList. On Yes,
            // the directory is registered first and then loaded with identification turned on.
            if (!Progetto.DirImmaginiList.Contains(DirPrjCDS))
            {
                result = MessageBox.Show("Vuoi caricare le immagini presenti nella directory CDS?", "import immagini", MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                {
                    Progetto.DirImmaginiList.Add(DirPrjCDS);
                    file_carica_img_dir(DirPrjCDS,true);
                }
            }                       
                        
            // The image found under the key "modello3d|prospettiva" is shown through the tag
            // "img|0|numero", which selects the lookup-by-number branch of visualizza_immagine.
            cc = clFunctionGen.find_immagine("modello3d|prospettiva", ref Progetto.Immagini);
            if (cc != null) visualizza_immagine("img|0|" + cc.numero.ToString());
                        
        }

        /// <summary>
        /// tipo picks one category; "" means every category. open forces the picker to open even
        /// when the stored path exists.
        /// </summary>
        private void file_carica_daCDS(string tipo,bool open)
        {
            string f = "";
            string p = filetxt_temp;
            DialogResult result = DialogResult.Retry;
            string p0 = "";
            int cnt=0;
            bool segue=true;
            List<string> files = new List<string>();          
            List<string> commenti = new List<string>();          
            // result starts as Retry, so the picker opens only after OK on the missing-file
            // warning, or when open is true. Cancel on that warning ends the whole method. With
            // tipo "", the picker is called with an empty type.
            if (tipo == "input" || tipo == "")
            {
                if (!File.Exists(fileCDS_input) && fileCDS_input!="")
                {                    
                    p0 = "Attenzione! il file " + fileCDS_input + " non esiste";
                    p0 = p0 + "\n Vuoi sceglierlo ora?";
                    result = MessageBox.Show(p0, "warning", MessageBoxButtons.OKCancel);
                    if (result == DialogResult.Cancel) return;                    
                }
                if (result == DialogResult.OK || open)
                {
                    fileCDS_input = file_apri_relazioniCDS(tipo, DirPrjCDS);
                    while (segue)
                    {
                        break;
                    }
                }
                files.Add(fileCDS_input);
                commenti.Add("della relazione di Input CDS");
            }
            // files and commenti are filled in step and in the same order. With tipo "", the order
            // is input, output, outputPO, murature, CDG, frequenze, which matches the name array
            // used below, so cnt indexes all three. "murtag" is added only when requested by name.
            if (tipo == "output" || tipo == "")
            {
                files.Add(fileCDS_output);
                commenti.Add("dei risultati CDS Output");
            }
            if (tipo == "outputPO" || tipo == "")
            {
                files.Add(fileCDS_outputPO);
                commenti.Add("dei risultati CDS Output Pushover");
            }
            if (tipo == "murature" || tipo == "")
            {
                files.Add(fileCDS_murature);
                commenti.Add("dei risultati delle verifiche murature CDS");
            }
            if (tipo == "murtag")
            {
                files.Add(fileCDS_setti);
                commenti.Add("dei risultati delle verifiche muri a taglio/muratura armata CDS");
            }
            // This test compares tipo in upper case, so "cdg" and "CDG" both add fileCDG.
            if (tipo.ToUpper() == "CDG" || tipo == "")
            {
                files.Add(fileCDG);
                commenti.Add("dei risultati CDG's della portanza delle fondazioni");
            }
            if (tipo == "frequenze" || tipo == "")
            {
                files.Add(fileCDS_frequenze);
                commenti.Add("dei delle frequenze");
            }
            // If the project directory is missing, folder selection runs first. That selection
            // runs its own full load with tipo "" before this loop continues.
            if (!Directory.Exists(DirPrjCDS)) file_apri_dirCDS(false);
            foreach (string a in files)
            {
                f = a;
                result = DialogResult.Retry;
                // With tipo "", the category name comes from the position: the third file gives
                // "outputPO". Otherwise the requested tipo is used for every entry.
                string t = tipo == "" ? new[] { "input", "output", "outputPO", "murature", "cdg", "frequenze" }[cnt] : tipo;
                // An empty path counts as "not chosen" and gives no warning. Cancel on a warning
                // skips all remaining files and the loaders.
                if (!File.Exists(f) && f != "")
                {
                    p0 = "Attenzione! il file " + commenti[cnt] + " " + f + " non esiste";
                    p0 = p0 + "\n Vuoi sceglierlo ora?";
                    result = MessageBox.Show(p0, "warning", MessageBoxButtons.OKCancel);
                    if (result == DialogResult.Cancel) return;
                }
                // Input is excluded here because the block above already handled it. A path chosen
                // in the picker is written back to the field for its category.
                if ((result == DialogResult.OK || open) && t != "input")
                {
                    f= file_apri_relazioniCDS(t, DirPrjCDS);
                    if (t == "output") fileCDS_output = f;
                    if (t == "outputPO") fileCDS_outputPO = f;
                    if (t == "murature") fileCDS_murature = f;
                    if (t == "murtag") fileCDS_setti = f;
                    if (t == "cdg") fileCDG = f;
                    if (t == "frequenze") fileCDS_frequenze = f;
                    while (segue)
                    {
                        break;
                    }
                }
                // The loader is chosen by tipo, not by t. With tipo "", the empty case does
                // nothing, so loading waits for the block after the loop. Each loader's exception
                // is shown and swallowed, so one failing file does not stop the others.
                if (File.Exists(f))
                {                                        
                    switch (tipo)                        
                    {
                        case "input":
                            try
                            {
                                file_carica_dati_input_daCDS();
                            }
                            catch (Exception e)
                            {
                                MessageBox.Show("Impossibile caricare il file di input CDS.\n" + e.Message);
                            }
                            break;
                        case "output":
                            try
                            {
                                file_carica_dati_output();
                            }
                            catch (Exception e)
                            {
                                MessageBox.Show("Impossibile caricare il file di output CDS.\n" + e.Message);
                            }
                            break;
                        case "outputPO":
                            try
                            {
                                file_carica_dati_OutputPO();
                            }
                            catch (Exception e)
                            {
                                MessageBox.Show("Impossibile caricare il file di output pushover CDS.\n" + e.Message);
                            }
                            break;
                        case "murature":
                            try
                            {
                                file_carica_dati_murature();
                            }
                            catch (Exception e)
                            {
                                MessageBox.Show("Impossibile caricare il file murature CDS.\n" + e.Message);
                            }
                            break;
                        case "murtag":
                            try
                            {
                                file_carica_dati_output_setti();
                            }
                            catch (Exception e)
                            {
                                MessageBox.Show("Impossibile caricare il file muri a taglio/muratura armata CDS.\n" + e.Message);
                            }                            
                            break;
                        case "cdg":
                            try
                            {
                                file_carica_dati_CDG();
                            }
                            catch (Exception e)
                            {
                                MessageBox.Show("Impossibile caricare il file CDG.\n" + e.Message);
                            }
                            break;
                        case "frequenze":                            
                            try
                            {
                                file_carica_dati_frequenze();
                            }
                            catch (Exception e)
                            {
                                MessageBox.Show("Impossibile caricare il file dei tab. frequenze.\n" + e.Message);
                            }                                                        
                            break;
                        case "":
                            break;
                    }
                }
                cnt++;
            }
            // For a full load, the input, output, pushover, murature, setti and CDG loaders run in
            // turn, whether or not their files were found, each with its own error message. The
            // frequenze loader is not called in this sequence.
            if (tipo == "")
            {                           
                try
                {
                    file_carica_dati_input_daCDS();
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare il file dei tab. input CDS.\n" + e.Message);
                }                
               
                try
                {
                    file_carica_dati_output();
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare il file dei tab. Output CDS.\n" + e.Message);
                }
                try
                {
                    file_carica_dati_OutputPO();
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare il file dei tab. Output Pushover.\n" + e.Message);
                }
                try
                {
                    file_carica_dati_murature();
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare il file dei tab. murature.\n" + e.Message);
                }
                try
                {
                    file_carica_dati_output_setti();
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare il file dei tab. murature.\n" + e.Message);
                }
                try
                {
                    file_carica_dati_CDG();
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile caricare il file dei tab. CDG.\n" + e.Message);
                }
            }
        }
	    /// <summary>
        /// @brief carica un file di immagine seguendo il path
        /// </summary>
        /**
         * @param *fullfilename puntatore a stringa con il full filename
         * @param identifica se 1 stabilisce se il file trovato è un immagine primaria
         */
        public void file_carica_img_file(string fullfilename,bool identifica)
        {
            string[] exts = { ".bmp", ".emf", ".jpeg", ".jpg", ".png",".gif","wmf" };            
            clImg img = new clImg();
            // A path that does not exist returns before anything is added and without a tree
            // refresh.
            if (!File.Exists(fullfilename)) { return; }
            img = new clImg();
            img.fullfilename = fullfilename;
            img.filename = Path.GetFileName(fullfilename);
            // The number is the current count plus one; with four images the new one gets 5. The
            // title and name are the file name without extension, such as "pianta" for
            // "C:\x\pianta.png".
            img.numero = Progetto.Immagini.Count + 1;
            img.titolo = Path.GetFileNameWithoutExtension(fullfilename);
            img.nome = img.titolo;

            

            // Identification runs before the duplicate check. An image whose fullfilename is
            // already listed is not added, but the tree is still rebuilt.
            if (identifica) file_verifica_img_primarie(img);

            clImg imgCur = Progetto.Immagini.Find(n => n.fullfilename == fullfilename);
            if (imgCur == null)
                Progetto.Immagini.Add(img);

            TV1_compila("");
        }

        /// <summary>
        /// @brief carica le immagini del progetto dalle directory seguendo la lista dir
        /// </summary>
        /**
         * @param identifica se true identifica le immagini del tipo modello2d, modello3d, sezione
         */
        public void file_carica_img_dir(string directory,bool identifica)
        {
            // Only the top level of the directory is scanned. The extension is lowercased with its
            // dot before matching, so "Foto.JPG" matches ".jpg".
            string[] exts = { ".bmp", ".emf", ".jpeg", ".jpg", ".png", ".gif", ".wmf" };
            
            clImg img = new clImg();
            DirectoryInfo d = new DirectoryInfo(directory);
            // A missing directory does nothing, not even a tree refresh.
            if (!d.Exists) { }
            else
            {
                foreach (FileInfo fn in d.GetFiles("*.*"))
                {
                    if (exts.Contains(fn.Extension.ToLower()))
                    {
                        img = new clImg();
                        img.fullfilename = fn.FullName;
                        img.filename = fn.Name;
                        // The number is recomputed from the count for each file, and the count
                        // grows only when an image is added. Skipped duplicates therefore leave no
                        // gaps: with 2 images, two new files get 3 and 4.
                        img.numero = Progetto.Immagini.Count + 1;
                        img.titolo = System.IO.Path.GetFileNameWithoutExtension(fn.FullName);
                        img.nome = img.titolo;

                        if (identifica) file_verifica_img_primarie(img);

                        // A file whose full path is already in Progetto.Immagini is skipped, even
                        // though it was built and identified above.
                        clImg imgCur = Progetto.Immagini.Find(n => n.fullfilename == fn.FullName);
                        if (imgCur != null) continue;
                        

                        Progetto.Immagini.Add(img);
                    }
                }
                // The tree is rebuilt once after the whole directory has been scanned, not once
                // per file.
                TV1_compila("");
            }
        }
    }
}
