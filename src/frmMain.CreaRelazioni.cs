/*
 * Builds the XML report files for the R102, TC, RGF and RBLazio entries of the shared Relazioni
 * list, each from a template whose folder depends on Progetto.Norma. Each builder finds its entry
 * by nome, loads the template, fills or appends content, saves to the entry's XmlFile, checks the
 * result with Relazione_verifica_formatoXML and only then calls TV1_compila. The TC, RGF and
 * RBLazio builders replace every testo carrying a reftesti attribute with the matching text from
 * Testi.xml, and append settings, titolo and sommario elements. The R102 builder instead copies
 * its template into a fresh document and pulls sections from the RTI report and from the point F
 * file, offering to create either when it is missing.
 */
using System; 
using System.Collections.Generic; 
using System.Linq; 
using System.Windows.Forms; 
using System.Xml; 
using System.IO; 
using System.Management; 
using System.Net.Mail;
using System.IO.Compression;
using Ionic.Zip;

namespace briraDor
{
    public partial class frmMain : Form
    {

        private static Predicate<clImg> ci;
        private static Predicate<clMateriale> di;
        /// <summary>
        /// Both names are relative paths, so File.Exists and Load resolve them against the current
        /// working directory, unlike the templates, which are built from Application.StartupPath.
        /// </summary>
        public static string fileXML_DatiProgetto = "DatiProgettoXml.xml",Relazione_Xml_RTI = "RTIxml.xml";
        /// <summary>
        /// Each builder looks up its entry here by nome ("R102", "TC", "RGF", "RBLazio") and writes
        /// its output to that entry's XmlFile. When no entry matches, the builder shows a message
        /// and stops before touching any file.
        /// </summary>
        public static List<clRelazione> Relazioni = new List<clRelazione>();
        public static clRelazione Relazione = new clRelazione();
        public static clRelazione RTI = new clRelazione();
        public static clRelazione R102 = new clRelazione();
        public static clRelazione RGF = new clRelazione();
        public static clRelazione RCDS = new clRelazione();
        public static clRelazione RBLazio = new clRelazione(); 
        /// <summary>
        /// Progetto.Norma picks the template folder in every builder: 0 selects XML_2008, and any
        /// other value keeps the XML folder.
        /// </summary>
        public static clProgetto Progetto = new clProgetto();


        /// <summary>
        /// Produces the R102 report by copying the template root into the new document xdr, then
        /// grafting in parts of the RTI report and the point F data. It may open dialogs that
        /// generate the RTI or start the point F wizard before continuing.
        /// </summary>
        private void Relazione_crea_R102_xml()
        {
            XmlDocument xdb = new XmlDocument(), xdr = new XmlDocument();
            string filebase = Application.StartupPath + @"\XML\XmlR102.xml";
            string filetesti = Application.StartupPath + @"\XML\Testi.xml";
            if (Progetto.Norma == 0)
            {
                filebase = Application.StartupPath + @"\XML_2008\XmlR102.xml";
                filetesti = Application.StartupPath + @"\XML_2008\Testi.xml";
            }
            clRelazione relaz = Relazioni.Find(r => r.nome == "R102");
            DialogResult dres;
            if (relaz == null)
            {
                MessageBox.Show("Impossibile generare la relazione. R102 inesistente");
                return;
            }
            // The template path chosen above is replaced here by filebase_R102, so from this point
            // Progetto.Norma only affects filetesti.
            filebase = filebase_R102;
            string filexml = relaz.XmlFile;
            bool exists = false;
            clImg imgbase = new clImg();
            string colorerosso = "(232,232,232)";
            // exists is true only when the template loads with at least one child node. A loaded
            // but empty document makes the method return without saving anything.
            if (File.Exists(filebase))
            {
                exists = true;
                xdb.Load(filebase);
                if (xdb.ChildNodes.Count <= 0) { exists = false; return; }
            }
            // The template is loaded a second time here whatever the check above found. A document
            // with no nodes ends the method.
            xdb.Load(filebase);
            if (xdb.ChildNodes.Count < 1) return;
            // The last child node is taken as the report root, so an XML declaration or comments
            // placed before the root element are skipped.
            XmlNode xnb = xdb.ChildNodes[xdb.ChildNodes.Count - 1];
            XmlNode xn, xn1;
            XmlElement xep;
            XmlNodeList xnpl;
            XmlAttribute xatt;
            string tmp, tmp1;
            // The new root keeps the template root's name and receives a copy of its whole inner
            // XML. The settings, titolo and sommario elements built below are appended after that
            // copy.
            xn = xdr.CreateElement(xnb.Name); xdr.AppendChild(xn);
            xn.InnerXml = xnb.InnerXml;
            if (xn == null) { xn = xdr.CreateElement("R102"); xdr.AppendChild(xn); }
            string xpath = "", tmp_tipo, tmp_norma, tmp_titolo;
            int i = 0, ic = 0, j = 0, ilivello;
            string xpath1 = "";
            string strLivDescendant = "";
            string strValore = "";
            XmlDocument xdt = new XmlDocument();
            if (File.Exists(filetesti)) xdt.Load(filetesti);
            XmlNode xnt = xdt.SelectSingleNode("DATI");
            string cTabella = "";
            /// Settings (riferimento e indice)
            strLivDescendant = "";
            XmlNode xpp;
            // When the template has a settings child, its content is copied; otherwise an empty
            // settings element is appended.
            XmlNode xv2 = xdr.CreateElement("settings");
            if (exists == true)
            {
                xpp = xnb.SelectSingleNode("settings");
                if (xpp != null)
                {
                    xv2 = xdr.CreateElement(xpp.Name);
                    xv2.InnerXml = xpp.InnerXml;
                }
            }
            xn.AppendChild(xv2);
            ////fine settings 
            //// titolo
            tmp = "RELAZIONE Punto 10.2";
            // The template's titolo text overrides the default "RELAZIONE Punto 10.2" when
            // present.
            if (exists == true)
            {
                xpp = xnb.SelectSingleNode("titolo");
                if (xpp != null) tmp = xpp.InnerText;
            }
            xv2 = xdr.CreateElement("titolo");
            xv2.InnerText = tmp;
            xn.AppendChild(xv2);
            //
            //// sommario
            if (exists == true)
            {
                xpp = xnb.SelectSingleNode("sommario");
                if (xpp != null)
                {
                    xv2 = xdr.CreateElement(xpp.Name);
                    xv2.InnerXml = xpp.InnerXml;
                }
                else
                {
                    xv2 = xdr.CreateElement("sommario");
                }
            }
            else
            {
                xv2 = xdr.CreateElement("sommario");
            }
            xn.AppendChild(xv2);
            //fine ssommario  
            bool rtiok = true;
            var XmlRTI = new XmlDocument();
            // When the RTI file is missing, the user chooses between generating it now (Yes) and
            // continuing with the RTI-based parts left as they are in the template (No).
            if (!File.Exists(Relazione_Xml_RTI))
            {
                tmp = "Attenzione! per generare correttamente la relazione 10.2 è necessario aver generato la RTI (Relazione Tecnico Illustrativa";
                tmp += "\n\n Scegliere 'NO' per continuare lo stesso (le parti mancanti non potrannoe ssere generate automaticamente";
                tmp += "\n Scegliere 'SI' per generare ora la RTI";
                dres = MessageBox.Show(tmp, "warning 10.2", MessageBoxButtons.YesNo);
                if (dres == DialogResult.Yes)
                {
                    relazioni_genera("RTI", true);
                }
            }
            // This is checked again because relazioni_genera may have just created the file. rtiok
            // gates every copy from the RTI below.
            if (!File.Exists(Relazione_Xml_RTI)) rtiok = false;
            XmlNode xngg = null;
            if (rtiok)
            {
                XmlRTI.Load(Relazione_Xml_RTI);
                // As with the template, the RTI document's last child is used as its root.
                xngg = XmlRTI.ChildNodes[XmlRTI.ChildNodes.Count - 1];
            }
            //
            if(xngg == null) rtiok = false;
            // stato di verifica
            XmlNode xnh;
            xnh = null;
            tmp = "";
            for (i = 0; i < 5; i++)
            {
                xpath1 = "descendant::" + tmp + "*[@nome='par_tipo_analisi_01']";
                xnh = xn.SelectSingleNode(xpath1);
                if(xnh != null)
                {
                    break;
                }
                tmp += "*/";
            }
            if (xnh != null)
            {
                // The analysis-type paragraph is filled from the RTI only when the RTI loaded and
                // its matching node is found. Otherwise the template content stays.
                if (rtiok)
                {
                    xpath1 = ""; XmlNode xh2 = null;
                    tmp = ""; for (j = 0; j < 5; j++)
                    {
                        xpath1 = "descendant::" + tmp + "*[@nome='par_tipoanalisi_01']";
                        xh2 = xngg.SelectSingleNode(xpath1);
                        if (xh2 != null) { break; }
                        tmp += "*/";
                    }
                    if (xh2 != null)
                    {
                        xnh.InnerXml = xh2.InnerXml;
                        // Attributes are copied one by one with SetAttribute. Same-named
                        // attributes are overwritten, and any extra attributes already on the
                        // target are kept.
                        foreach (XmlAttribute xa in xh2.Attributes) ((XmlElement)xnh).SetAttribute(xa.Name, xa.Value);
                        xnh = null;
                        // The combinations paragraph is looked up only after the analysis-type
                        // copy succeeded. It is filled from par_RC_04_Combinazioni_Calcolo in the
                        // RTI.
                        tmp = ""; for (j = 0; j < 5; j++)
                        {
                            xpath1 = "descendant::" + tmp + "*[@nome='par_tipo_analisi_combinazioni_01']";
                            xnh = xn.SelectSingleNode(xpath1);
                            if (xnh != null) { break; }
                            tmp += "*/";
                        }
                        if (xnh != null)
                        {
                            xpath1 = ""; xh2 = null;
                            tmp = ""; for (j = 0; j < 5; j++)
                            {
                                xpath1 = "descendant::" + tmp + "*[@nome='par_RC_04_Combinazioni_Calcolo']";
                                xh2 = xngg.SelectSingleNode(xpath1);
                                if (xh2 != null) { break; }
                                tmp += "*/";
                            }
                            if (xh2 != null)
                            {
                                xnh.InnerXml = xh2.InnerXml;
                                foreach (XmlAttribute xa in xh2.Attributes) ((XmlElement)xnh).SetAttribute(xa.Name, xa.Value);
                            }
                        }
                    }
                }
            }
            //
            if (!rtiok) { }
            else
            {
                // The results-summary step runs only with a usable RTI. The source node is added
                // as a new child of the chapter instead of replacing its content.
                xnh = null;
                tmp = "";
                for (i = 0; i < 5; i++)
                {
                    xpath1 = "descendant::" + tmp + "*[@nome='cap_E_presentazione_risultati_05']";
                    xnh = xn.SelectSingleNode(xpath1);
                    if (xnh != null)
                    {
                        break;
                    }
                    tmp += "*/";
                }
                if (xnh != null)
                {
                    xpath1 = ""; XmlNode xh2 = null;
                    tmp = ""; for (j = 0; j < 5; j++)
                    {
                        xpath1 = "descendant::" + tmp + "*[@nome='subcapitolo_02_Sintesi_risultati_01']";
                        xh2 = xngg.SelectSingleNode(xpath1);
                        if (xh2 != null) { break; }
                        tmp += "*/";
                    }
                    if (xh2 != null)
                    {
                        // The element is created in xdr and filled from the RTI node's InnerXml,
                        // so the RTI document is never modified.
                        xep = xdr.CreateElement(xh2.Name);
                        xnh.AppendChild(xep);
                        xep.InnerXml = xh2.InnerXml;
                        foreach (XmlAttribute xa in xh2.Attributes) xep.SetAttribute(xa.Name, xa.Value);
                    }
                }
            }
            // parte F
            xnh = xn.SelectSingleNode("*/paragrafo[@nome='par_cap_F_infogen_elaborazioni_06_01']");
            // The point F paragraph is searched only as a paragrafo child of one of the root's
            // element children, not at any depth. When it is absent, the F step is skipped.
            if (xnh != null)
            {
                var XmlF102 = new XmlDocument();
                // Without the point F file, Yes opens the wizard and No blanks the paragraph's
                // testo text. Any other result leaves the paragraph unchanged. The file's content
                // is copied here only when it already exists at this point.
                if (!File.Exists(Filexml102_F))
                {
                    tmp = "Attenzione! manca la verifica manuale per il punto F della Re. 10.2 \n";
                    tmp += "Vuoi attivare la procedura guidata?";
                    dres = MessageBox.Show(tmp, "Punto. F 10.2", MessageBoxButtons.YesNo);
                    if (dres == DialogResult.Yes)
                    {
                        form_102_f_show();
                    }
                    else if (dres == DialogResult.No)
                    {
                        xn1 = xnh.SelectSingleNode("testo");
                        if (xn1 != null) xn1.InnerText = "";
                    }
                }
                else
                {
                    XmlF102.Load(Filexml102_F);
                    // A document whose last child comes back null is handled like a missing file,
                    // with the same Yes/No choice.
                    XmlNode xnf = XmlF102.ChildNodes[XmlF102.ChildNodes.Count - 1];
                    if (xnf == null)
                    {
                        tmp = "Attenzione! mancano i dati per la verifica manuale per il punto F della Rel. 10.2 \n";
                        tmp += "Vuoi attivare la procedura guidata?";
                        dres = MessageBox.Show(tmp, "Punto. F 10.2", MessageBoxButtons.YesNo);
                        if (dres == DialogResult.Yes)
                        {
                            form_102_f_show();
                        }
                        else if (dres == DialogResult.No)
                        {
                            xn1 = xnh.SelectSingleNode("testo");
                            if (xn1 != null) xn1.InnerText = "";
                        }
                    }
                    else
                    {
                        // Every child node of the F root is copied into the paragraph as a new
                        // element, including its inner XML and attributes, in the source order.
                        foreach (XmlNode xnfx in xnf.ChildNodes)
                        {
                            xep = xdr.CreateElement(xnfx.Name);
                            xnh.AppendChild(xep);
                            xep.InnerXml = xnfx.InnerXml;
                            foreach (XmlAttribute xa in xnfx.Attributes) xep.SetAttribute(xa.Name, xa.Value);
                        }
                    }
                    XmlF102 = null;
                }
            }

            // Any exception from the save or from the format check shows cod. 65479 and returns,
            // so TV1_compila runs only after both succeed.
            try { xdr.Save(filexml); Relazione_verifica_formatoXML(filexml, xn.Name); }
            catch
            {
                MessageBox.Show("Attenzione! impossibile creare la relazione R102! \n cod. 65479");
                return;
            }
            TV1_compila("");

        }
        /// <summary>
        /// Builds the TC report in place in the template document xdb and saves it to the "TC"
        /// entry's XmlFile. Any exception not handled inside is caught at the end and shown with
        /// its message.
        /// </summary>
        private void Relazione_crea_RCDS_xml()
        {
            try
            {
                XmlDocument xdb = new XmlDocument(), xdr = new XmlDocument();
                string filebase = Application.StartupPath + @"\XML\XmlRCDS.xml";
                string filetesti = Application.StartupPath + @"\XML\Testi.xml";
                if (Progetto.Norma == 0)
                {
                    filebase = Application.StartupPath + @"\XML_2008\XmlRCDS.xml";
                    filetesti = Application.StartupPath + @"\XML_2008\Testi.xml";
                }
                // The entry searched for is named "TC", although the messages refer to both RCDS
                // and TC.
                clRelazione relaz = Relazioni.Find(r => r.nome == "TC");
                if (relaz == null)
                {
                    MessageBox.Show("Impossibile generare la relazione. RCDS inesistente");
                    return;
                }
                string filexml = relaz.XmlFile;
                Random rn = new Random();
                clImg imgbase = new clImg();
                string colorerosso = "(232,232,232)";
                if (File.Exists(filebase))
                {
                    // The template text is read whole and parsed through InnerXml. Malformed XML
                    // throws here and is reported by the outer catch.
                    using (StreamReader sr = new StreamReader(filebase))
                    {
                        xdb.InnerXml = sr.ReadToEnd(); sr.Close();
                    }
                }
                else
                {
                    MessageBox.Show("impossibile leggere il file base RCDS");
                    return;
                }
                string xpath = "", xpath1 = "", tmp = "", tmp1;
                string strTipo = "\r";
                int i;
                double val1, val2, val7, val8;
                bool rtiok;
                string tmp_tipo, tmp_norma, tmp_titolo;
                XmlNode xn, xn1, xn2;
                XmlNode xn0 = null;
                XmlElement xp = null;
                xn0 = null;
                bool isDgg = false;
                List<clImg> dropImg = new List<clImg>();
                List<XmlNode> eliminanodi = new List<XmlNode>();
                string mymess = "";
                string err1 = "";
                // xn is the template's root element, and every search and append below works on
                // it.
                xn = xdb.DocumentElement;
                XmlNode xnfg = xn.SelectSingleNode("MESSAGGI"); // altri messaggi e errori
                XmlDocument xndg = new XmlDocument();
                // A missing Dati Progetto file only shows Err 67478. The method still goes on to
                // save the template without text substitution or the added elements.
                if (!File.Exists(fileXML_DatiProgetto)) { MessageBox.Show("Attenzione! impossibile leggere il file Dati Progetto. \nErr 67478"); }
                else
                {
                    xndg.Load(fileXML_DatiProgetto);
                    string tmp0, tmp2, tmp3;
                    bool is63 = false;
                    bool msg65 = false;
                    /// gestione dei testi
                    XmlDocument xttx = new XmlDocument();
                    if (File.Exists(filetesti)) xttx.Load(filetesti);
                    XmlNode xntx = xttx.SelectSingleNode("DATI");
                    string tmp_cod = "";
                    if (xntx != null)
                    {
                        // sostituzione dei testi
                        XmlNode xnttx = xntx.SelectSingleNode("TESTI");
                        xpath = "";
                        for (i = 1; i < nLivXml; i++)
                        {
                            xpath1 = "descendant::" + xpath + "*/" + "testo[@reftesti]";
                            XmlNodeList xnpl1 = xn.SelectNodes(xpath1);
                            foreach (XmlNode xnp in xnpl1)
                            {
                                // A blank code skips the node. The code is matched against the
                                // nome attribute of TESTI/testo in Testi.xml.
                                tmp_cod = xnp.Attributes.GetNamedItem("reftesti").Value;
                                if (tmp_cod.Trim() == "") continue;
                                var xpl = xntx.SelectNodes("descendant::TESTI/" + "testo[@nome='" + tmp_cod + "']");
                                // Two or more matches only raise the 876766 warning and leave the
                                // node unchanged. Exactly one match replaces the inner text, and
                                // no match leaves the template text.
                                if (xpl.Count > 1) MessageBox.Show("Attenzione! Ci sono più testi con la stessa denominazione. " + strTipo + " Err code: 876766 :" + "\n\n" + "rif. testi = " + tmp_cod + " (CDS) " + "\n\n" + "(" + relaz.XmlFile + ")");
                                if (xpl.Count == 1) xnp.InnerText = xpl[0].InnerText;
                            }
                            xpath += "*/";
                        }
                    }
                    List<String[]> xlinks = new List<String[]>();
                    XmlElement xne;
                    XmlNode xnetmp, xneg;
                    string myvalue;
                    XmlNode xnelem;
                    // isDgg is false throughout this method, so the template's own settings,
                    // titolo and sommario are never copied. Fresh elements are appended, and the
                    // title is always "TABULATI DI CALCOLO".
                    xne = xdb.CreateElement("settings");
                    if (isDgg == true)
                    {
                        xneg = xn.SelectSingleNode("settings");
                        if (xneg != null)
                        {
                            xne = xdb.CreateElement(xneg.Name);
                            xne.InnerXml = xneg.InnerXml;
                        }
                    }
                    xn.AppendChild(xne);
                    myvalue = "TABULATI DI CALCOLO";
                    if (isDgg == true)
                    {
                        xneg = xn.SelectSingleNode("titolo");
                        if (xneg != null) myvalue = xneg.InnerText;
                    }
                    xne = xdb.CreateElement("titolo");
                    xne.InnerText = myvalue;
                    xn.AppendChild(xne);
                    xne = xdb.CreateElement("sommario");
                    if (isDgg == true)
                    {
                        xneg = xn.SelectSingleNode("sommario");
                        if (xneg != null)
                        {
                            xne = xdb.CreateElement(xneg.Name);
                            xne.InnerXml = xneg.InnerXml;
                        }
                    }
                    xn.AppendChild(xne);
                    bool btest = true;
                }

                try
                {
                    // A successful save and format check leads to the offer to open the attachment
                    // manager. A failure in either shows cod. 65477 and returns before
                    // TV1_compila.
                    xdb.Save(filexml);
                    Relazione_verifica_formatoXML(filexml, xn.Name);
                    DialogResult ret = MessageBox.Show("Relazione dei Tabulati di Calcolo creata correttamente.\n\n Vuoi avviare la gestione dei file allegati per completare la relazione?", "gestione allegati", MessageBoxButtons.YesNo);
                    if (ret == DialogResult.Yes) apri_gestione_Allegati();
                }
                catch
                {
                    MessageBox.Show("Attenzione! impossibile creare la relazione TC! \n cod. 65477");
                    return;
                }


                TV1_compila("");
            }
            catch(Exception err)
            {
                MessageBox.Show("Impossibile generare la relazione TC:\n" + err.Message, "relazione TC", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Builds the RGF report in place in its template and hands the results paragraph to
        /// xml_crea_rintesi_CDG. Unlike the TC builder, it has no outer try, so exceptions before
        /// the save reach the caller.
        /// </summary>
        private void Relazione_crea_RGF_xml()
        {
            string colorblu = "*([127-220];[0-127]; [219-255])"; // rgb col
            bool cancel;
            XmlDocument xdb = new XmlDocument(), xdr = new XmlDocument();
            string filebase = Application.StartupPath + @"\XML\XmlRGF.xml";
            string filetesti = Application.StartupPath + @"\XML\Testi.xml";
            if (Progetto.Norma == 0)
            {
                filebase = Application.StartupPath + @"\XML_2008\XmlRGF.xml";
                filetesti = Application.StartupPath + @"\XML_2008\Testi.xml";
            }
            clRelazione relaz = Relazioni.Find(r => r.nome == "RGF");
            DialogResult dres;
            if (relaz == null)
            {
                MessageBox.Show("Impossibile generare la relazione. RGF inesistente");
                return;
            }
            string filexml = relaz.XmlFile;
            Random rn = new Random();
            bool exists = false, bOK = true;
            clImg imgbase = new clImg();
            string colorerosso = "(232,232,232)";
            // A missing template stops the method with a message. A present but malformed one
            // throws from the InnerXml assignment.
            if (File.Exists(filebase))
            {
                using (StreamReader sr = new StreamReader(filebase))
                {
                    xdb.InnerXml = sr.ReadToEnd(); sr.Close();
                }
            }
            else
            {
                MessageBox.Show("impossibile leggere il file base RGF");
                return;
            }
            string xpath = "", xpath1 = "", tmp = "", tmp1;
            string strTipo = "\r";
            int i;
            double val1, val2, val7, val8;
            string tmp_tipo, tmp_norma, tmp_titolo;
            XmlNode xn, xn1, xn2, xp0, xn0 = null;
            XmlElement xp = null;
            string[] strTabelle = null;
            xn0 = null;
            bool bPrint = true;
            bool isDgg = false;
            List<clImg> dropImg = new List<clImg>();
            List<XmlNode> eliminanodi = new List<XmlNode>();
            string mymess = "";
            string err1 = "";
            xn = xdb.DocumentElement;
            XmlNode xnfg = xn.SelectSingleNode("MESSAGGI"); // altri messaggi e errori
            // A MESSAGGI element is appended to the root when the template lacks one, so it exists
            // before the texts are processed.
            if (xnfg == null)
            {
                if (xnfg == null)
                {
                    xnfg = xdb.CreateElement("MESSAGGI");
                    xn.AppendChild(xnfg);
                }
            }
            XmlDocument xndg = new XmlDocument();
            // As in the TC builder, a missing Dati Progetto file only shows a message, and the
            // template is then saved without the changes below.
            if (!File.Exists(fileXML_DatiProgetto)) { MessageBox.Show("Attenzione! impossibile leggere il file Dati Progetto. \nErr 67478g"); }
            else
            {
                xndg.Load(fileXML_DatiProgetto);
                string tmp0, tmp2, tmp3;
                bool is63 = false;
                bool msg65 = false;
                /// gestione dei testi
                XmlDocument xttx = new XmlDocument();
                if (File.Exists(filetesti)) xttx.Load(filetesti);
                XmlNode xntx = xttx.SelectSingleNode("DATI");
                string cTabella = "";
                string tmp_cod = "";
                if (xntx != null)
                {
                    // sostituzione dei testi
                    XmlNode xnttx = xntx.SelectSingleNode("TESTI");
                    xpath = "";
                    // This is the same level-by-level reftesti replacement as in the TC builder.
                    // Duplicate names are tagged (CGF) in the warning.
                    for (i = 1; i < nLivXml; i++)
                    {
                        xpath1 = "descendant::" + xpath + "*/" + "testo[@reftesti]";
                        XmlNodeList xnpl1 = xn.SelectNodes(xpath1);
                        foreach (XmlNode xnp in xnpl1)
                        {
                            tmp_cod = xnp.Attributes.GetNamedItem("reftesti").Value;
                            if (tmp_cod.Trim() == "") continue;
                            var xpl = xntx.SelectNodes("descendant::TESTI/" + "testo[@nome='" + tmp_cod + "']");
                            if (xpl.Count > 1) MessageBox.Show("attenzione! ci sono più testi con la stessa denominazione. " + strTipo + " Err code: 876766 :" + "\n\n" + "rif. testi = " + tmp_cod + " (CGF) " + "\n\n" + "(" + relaz.XmlFile + ")");
                            if (xpl.Count == 1) xnp.InnerText = xpl[0].InnerText;
                        }
                        xpath += "*/";
                    }
                }
                List<String[]> xlinks = new List<String[]>();
                XmlElement xne;
                XmlNode xnetmp, xneg;
                string myvalue;
                XmlNode xnelem;
                // isDgg stays false, so new settings and sommario elements are appended and the
                // title is always "RELAZIONE GEOTECNICA E DELLE FONDAZIONI".
                xne = xdb.CreateElement("settings");
                if (isDgg == true)
                {
                    xneg = xn.SelectSingleNode("settings");
                    if (xneg != null)
                    {
                        xne = xdb.CreateElement(xneg.Name);
                        xne.InnerXml = xneg.InnerXml;
                    }
                }
                xn.AppendChild(xne);
                myvalue = "RELAZIONE GEOTECNICA E DELLE FONDAZIONI";
                if (isDgg == true)
                {
                    xneg = xn.SelectSingleNode("titolo");
                    if (xneg != null) myvalue = xneg.InnerText;
                }
                xne = xdb.CreateElement("titolo");
                xne.InnerText = myvalue;
                xn.AppendChild(xne);
                xne = xdb.CreateElement("sommario");
                if (isDgg == true)
                {
                    xneg = xn.SelectSingleNode("sommario");
                    if (xneg != null)
                    {
                        xne = xdb.CreateElement(xneg.Name);
                        xne.InnerXml = xneg.InnerXml;
                    }
                }
                xn.AppendChild(xne);
                xnelem = null;
                xpath = "";
                // Finds par_subcap_02_risultati_01 with the five-depth lookup. Only when it is
                // found is xml_crea_rintesi_CDG called with the node, the document, the still
                // empty xlinks list and true; its returned string is stored in xpath.
                for (i = 0; i < 5; i++)
                {
                    xpath1 = "descendant::" + xpath + "*[@nome='par_subcap_02_risultati_01']";
                    xnelem = xn.SelectSingleNode(xpath1);
                    if (xnelem != null) { break; }
                    xpath += "*/";
                }
                if (xnelem != null)
                {
                    xpath = xml_crea_rintesi_CDG(xnelem, xdb, xlinks, true);

                }
            }

            // A save or format-check failure shows cod. 65477g and returns without calling
            // TV1_compila.
            try
            {
                xdb.Save(filexml);
                Relazione_verifica_formatoXML(filexml, xn.Name);
            }
            catch
            {
                MessageBox.Show("Attenzione! impossibile creare la relazione RGF! \n cod. 65477g");
                return;
            }
            TV1_compila("");
        }
        /// <summary>
        /// Follows the RGF builder step for step for the "RBLazio" entry, with duplicate-text
        /// warnings tagged (RB Lazio). Like RGF, it has no outer try around the steps before the
        /// save.
        /// </summary>
        private void Relazione_crea_RBLazio_xml()
        {
            string colorblu = "*([127-220];[0-127]; [219-255])"; // rgb col
            bool cancel;
            clRelazione relaz;
            XmlDocument xdb = new XmlDocument(), xdr = new XmlDocument();
            string filebase = "";
            string filetesti = Application.StartupPath + @"\XML\Testi.xml";
            if (Progetto.Norma == 0)
            {
                filebase = "";
                filetesti = Application.StartupPath + @"\XML_2008\Testi.xml";
            }
            // A missing RBLazio entry shows err 5747 and returns before any file is read.
            relaz = Relazioni.Find(r => r.nome == "RBLazio");
            if (relaz == null)
            {
                MessageBox.Show("Impossibile generare la relazione. All. B Delega 10.\n err 5747");
                return;
            }
            string filexml = relaz.XmlFile;
            Random rn = new Random();
            bool exists = false, bOK = true;
            clImg imgbase = new clImg();
            string colorerosso = "(232,232,232)";
            if (File.Exists(filebase))
            {
                using (StreamReader sr = new StreamReader(filebase))
                {
                    xdb.InnerXml = sr.ReadToEnd(); sr.Close();
                }
            }
            else
            {
                MessageBox.Show("impossibile leggere il file base RB Lazio");
                return;
            }
            string xpath = "", xpath1 = "", tmp = "", tmp1;
            string strTipo = "\r";
            int i;
            double val1, val2, val7, val8;
            string tmp_tipo, tmp_norma, tmp_titolo;
            XmlNode xn, xn1, xn2, xp0, xn0 = null;
            XmlElement xp = null;
            string[] strTabelle = null;
            xn0 = null;
            bool bPrint = true;
            bool isDgg = false;
            List<clImg> dropImg = new List<clImg>();
            List<XmlNode> eliminanodi = new List<XmlNode>();
            string mymess = "";
            string err1 = "";
            xn = xdb.DocumentElement;
            XmlNode xnfg = xn.SelectSingleNode("MESSAGGI"); // altri messaggi e errori
            // As in RGF, MESSAGGI is created under the root when the template lacks it.
            if (xnfg == null)
            {
                if (xnfg == null)
                {
                    xnfg = xdb.CreateElement("MESSAGGI");
                    xn.AppendChild(xnfg);
                }
            }
            XmlDocument xndg = new XmlDocument();
            if (!File.Exists(fileXML_DatiProgetto)) { MessageBox.Show("Attenzione! impossibile leggere il file Dati Progetto. \nErr 67478g"); }
            else
            {
                xndg.Load(fileXML_DatiProgetto);
                string tmp0, tmp2, tmp3;
                bool is63 = false;
                bool msg65 = false;
                /// gestione dei testi
                XmlDocument xttx = new XmlDocument();
                if (File.Exists(filetesti)) xttx.Load(filetesti);
                XmlNode xntx = xttx.SelectSingleNode("DATI");
                string cTabella = "";
                string tmp_cod = "";
                if (xntx != null)
                {
                    // sostituzione dei testi
                    XmlNode xnttx = xntx.SelectSingleNode("TESTI");
                    xpath = "";
                    // This is the same reftesti replacement pass as in the other builders, with
                    // texts taken from the Testi.xml chosen by Progetto.Norma.
                    for (i = 1; i < nLivXml; i++)
                    {
                        xpath1 = "descendant::" + xpath + "*/" + "testo[@reftesti]";
                        XmlNodeList xnpl1 = xn.SelectNodes(xpath1);
                        foreach (XmlNode xnp in xnpl1)
                        {
                            tmp_cod = xnp.Attributes.GetNamedItem("reftesti").Value;
                            if (tmp_cod.Trim() == "") continue;
                            var xpl = xntx.SelectNodes("descendant::TESTI/" + "testo[@nome='" + tmp_cod + "']");
                            if (xpl.Count > 1) MessageBox.Show("attenzione! ci sono più testi con la stessa denominazione. " + strTipo + " Err code: 876766 :" + "\n\n" + "rif. testi = " + tmp_cod + " (RB Lazio) " + "\n\n" + "(" + relaz.XmlFile + ")");
                            if (xpl.Count == 1) xnp.InnerText = xpl[0].InnerText;
                        }
                        xpath += "*/";
                    }
                }
                List<String[]> xlinks = new List<String[]>();
                XmlElement xne;
                XmlNode xnetmp, xneg;
                string myvalue;
                XmlNode xnelem;
                xne = xdb.CreateElement("settings");
                if (isDgg == true)
                {
                    xneg = xn.SelectSingleNode("settings");
                    if (xneg != null)
                    {
                        xne = xdb.CreateElement(xneg.Name);
                        xne.InnerXml = xneg.InnerXml;
                    }
                }
                xn.AppendChild(xne);
                myvalue = "RELAZIONE GEOTECNICA E DELLE FONDAZIONI";
                if (isDgg == true)
                {
                    xneg = xn.SelectSingleNode("titolo");
                    if (xneg != null) myvalue = xneg.InnerText;
                }
                xne = xdb.CreateElement("titolo");
                xne.InnerText = myvalue;
                xn.AppendChild(xne);
                xne = xdb.CreateElement("sommario");
                if (isDgg == true)
                {
                    xneg = xn.SelectSingleNode("sommario");
                    if (xneg != null)
                    {
                        xne = xdb.CreateElement(xneg.Name);
                        xne.InnerXml = xneg.InnerXml;
                    }
                }
                xn.AppendChild(xne);
                xnelem = null;
                xpath = "";
                // The results paragraph is found with the same five-depth search and, when
                // present, passed to xml_crea_rintesi_CDG with the same arguments as in RGF.
                for (i = 0; i < 5; i++)
                {
                    xpath1 = "descendant::" + xpath + "*[@nome='par_subcap_02_risultati_01']";
                    xnelem = xn.SelectSingleNode(xpath1);
                    if (xnelem != null) { break; }
                    xpath += "*/";
                }
                if (xnelem != null)
                {
                    xpath = xml_crea_rintesi_CDG(xnelem, xdb, xlinks, true);

                }
            }

            // The save and format check share one try, so a failure in either skips TV1_compila.
            try
            {
                xdb.Save(filexml);
                Relazione_verifica_formatoXML(filexml, xn.Name);
            }
            catch
            {
                MessageBox.Show("Attenzione! impossibile creare la relazione RGF! \n cod. 65477g");
                return;
            }
            TV1_compila("");
        }
    }
}
