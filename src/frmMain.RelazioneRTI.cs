/*
 * Builds the RTI report as XML. It loads a template chosen by Progetto.Norma and fills reftesti
 * slots from a texts file. It then finds named sections of the template and fills, rewrites or
 * removes each one. The data comes from the project data file, the CDS input, output and masonry
 * XML files, and Progetto.Immagini. Every edit goes into the single in-memory XmlDocument
 * currMainXmlDocMRelazione. Safety factors met along the way are gathered in
 * ValutazioneVulnerabilità, which the vulnerability table reads later, so those sections must run
 * first. The result is saved to the report's XmlFile and checked, and then TV1_compila and
 * Relazione_crea_Sintesi_Risultati_xml run in that order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Word=Microsoft.Office.Interop.Word;

namespace briraDor
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        #region Common Procedures

        #region Crea Relazione RTI
        /// <summary>
        /// Runs the whole RTI build in one pass and returns nothing. It stops early with a message
        /// box when Relazioni is null, no entry is named RTI, or the template, project data or
        /// texts file is missing. Past those checks, every change lands in the template document.
        /// That document is written to the RTI entry's XmlFile only at the end, so an exception
        /// thrown before the save leaves the previous file on disk. Yes/no dialogs can appear
        /// part-way through, for masonry tables under pushover and for a thermal load warning.
        /// </summary>
        private void Relazione_crea_RTI_xml()
        {
            // debug is false from the start, so every "step N" message box and the debug-only
            // template reload below are skipped. To trace a failing run, set it to true here. It
            // is set back to false after the relative-displacement and internal-force paragraphs,
            // so later steps stay silent even then.
            bool debug = false;
            //--START CREAZIONE FILE XML RELAZIONE 

            XmlDocument currMainXmlDocMRelazione = new XmlDocument();
            // cdsData is loaded from fileCDSxml_output for two paragraphs and later from
            // fileCDSxml_murature. Each Load replaces the previous content, so cdsFileRootNode is
            // read again after every Load and must not be kept across sections.
            XmlDocument cdsData = new XmlDocument();

            // The template and the replacement texts both default to the XML folder next to the
            // executable. Norma 0 switches both to XML_2008. The pair is chosen together, so the
            // texts file always comes from the same folder as the template it fills.
            string fileName = Application.StartupPath + @"\XML\XmlRTI.xml";
            string testiFile = Application.StartupPath + @"\XML\Testi.xml";
            if (Progetto.Norma == 0)
            {
                fileName = Application.StartupPath + @"\XML_2008\XmlRTI.xml";
                testiFile = Application.StartupPath + @"\XML_2008\Testi.xml";
            }
            // These working node variables are shared by many sections below and reassigned
            // without any reset. Each section assigns the ones it uses before reading them, and a
            // new section must do the same rather than trust a value left by an earlier block.
            XmlNode mainNodeDocumento;
            XmlNode kipCalculoRoot;
            XmlNode fileNode;
            XmlNode fileNode2;
            XmlNode nTabella;
            XmlNode nRow;
            XmlNode nCell;
            XmlNode nTesto;
            XmlNode xnPrinter;
            XmlNode NTRow;
            XmlNode NTN2Ent;
            XmlNode NTWorkingCell;
            XmlNode paragrafoVTensSett;

            // msg, msg1 and msg2 are scratch strings reused for report sentences, XML fragments
            // passed to InnerXml, attribute values and even XPath depth prefixes. Every block
            // overwrites them before use, so their value at the start of a block has no meaning.
            string msg;
            string msg1;
            string msg2;

            // rnd supplies the rndname attribute of generated tables and the suffix of one text
            // name. The values only have to differ between elements; they are not meant to be
            // reproducible between runs.
            Random rnd = new Random();

            // Relazioni must have been loaded before this method runs; when it is null the method
            // stops with a message and writes nothing.
            if (Relazioni == null)
            {
                MessageBox.Show("Impossibile generare la relazione. Nessuna relazione esistente");
                return;
            }
            // The RTI entry is found by exact name. If several entries share that name, List.Find
            // returns the first. The entry supplies the output path and the header texts.
            clRelazione relazionePCSPARAMETRO = Relazioni.Find((clRelazione r) => { return r.nome == "RTI"; });
            if (relazionePCSPARAMETRO == null)
            {
                MessageBox.Show("Impossibile generare la relazione. RTI inesistente");
                return;
            }
            if (debug)
                if (relazionePCSPARAMETRO.XmlFile == null)
                    MessageBox.Show("LA relazione non ha riferimento. \n Err 7685");
            // relazioneFile is the target of the final Save. It is read here, but nothing is
            // written to it until the whole document has been built.
            string relazioneFile = relazionePCSPARAMETRO.XmlFile;
            DialogResult msg_ret;

            if (debug) MessageBox.Show("step 1 ");

            //carica il modello xml dei contenuti della relazione
            if (debug) MessageBox.Show("step 2 " + fileName);
            // The template is read as text into InnerXml. A read or parse error is swallowed by
            // the empty catch and leaves control at 0, which marks the read as failed.
            if (File.Exists(fileName))
            {
                int control = 0;

                try
                {
                    if (debug) MessageBox.Show("step 3 " + fileName);
                    using (StreamReader sr = new StreamReader(fileName))
                    {
                        currMainXmlDocMRelazione.InnerXml = sr.ReadToEnd();
                        sr.Close();
                    }
                    // control is set to 1 only after InnerXml was assigned without an exception.
                    control = 1;
                }
                catch { }
                // The second attempt, with XmlDocument.Load on a fresh document, runs only when
                // debug is on. In a normal run the first attempt is the only one.
                if ((control == 0) && (debug))
                {
                    if (debug) MessageBox.Show("step 4 ");
                    currMainXmlDocMRelazione = new XmlDocument();
                    currMainXmlDocMRelazione.Load(fileName);
                    if (debug) MessageBox.Show("step 5 ");
                }
            }
            else
            {
                MessageBox.Show("impossibile leggere il file base RTI");
                return;
            }

            // finale is the carriage return used as a line break inside report texts. CDS names
            // and descriptions have their '|' separators replaced by it further down.
            string finale = "\r";
            // ncomp is the shared loop counter for the many depth searches. It is also used as a
            // row count for some tables, so its value is only meaningful right after it is set.
            int ncomp = 0;

            List<clImg> imgs;

            //Carica il file XML creato da kipcalculo
            XmlDocument kipCalculodata = new XmlDocument();
            // fileXML_DatiProgetto holds the project data read below: azioni_costruzione flags
            // (wind, thermal, snow, infill) and the Giunto_Sismico data. Without it the build
            // stops.
            if (System.IO.File.Exists(fileXML_DatiProgetto))
            {
                if (debug) MessageBox.Show("step 7 ");
                kipCalculodata.Load(fileXML_DatiProgetto);
                // LastChild is used as the root, which skips a leading XML declaration or comment.
                // This expects the root element to be the last child of the document.
                kipCalculoRoot = kipCalculodata.LastChild;
                if (debug) MessageBox.Show("step 8 ");
            }
            else
            {
                MessageBox.Show("Attenzione! Impossibile leggere i dati del progetto. \n Err R45d1");
                return;
            }

            if (kipCalculoRoot == null)
            {
                MessageBox.Show("Attenzione! File dei dati del progetto non corretto. \n Err R45e1");
                return;
            }

            // prevNodes is cleared and refilled inside the synthesis block below.
            List<XmlNode> prevNodes = new List<XmlNode>();
            string rif = "";
            // mainNodeDocumento is the root of the template; nearly all searches and edits below
            // start from it.
            mainNodeDocumento = currMainXmlDocMRelazione.LastChild;
            if (mainNodeDocumento == null)
                if (debug) MessageBox.Show("step 10 def ");
            //carica i testi di sostituzione per i nodi testo=
            XmlDocument xDocTestiSostituzione = new XmlDocument();

            // The texts file supplies replacement texts for template nodes that carry a reftesti
            // attribute. Without it the build stops.
            if (System.IO.File.Exists(testiFile))
            {
                xDocTestiSostituzione.Load(testiFile);
                if (debug)
                    MessageBox.Show("step 10 def ");
            }
            else
            {
                MessageBox.Show("Impossibile caricare il file dei testi");
                return;
            }


            if (debug) MessageBox.Show("step 11 ");

            // Substitution runs only when the texts file has a DATI root. Otherwise the template
            // texts stay as they are and the build goes on.
            XmlNode testiNodeRoot = xDocTestiSostituzione.SelectSingleNode("DATI");
            string nometesto = "";
            if (testiNodeRoot != null)
            {
                if (debug) MessageBox.Show("step 12");

                rif = "";
                try
                {
                    for (ncomp = 1; ncomp < nLivXml; ncomp++)
                    {
                        //cerca i nodi con richiesta testo
                        string xpath1 = "descendant::" + rif + @"*/testo[@reftesti]";
                        XmlNodeList xcap1 = mainNodeDocumento.SelectNodes(xpath1);

                        foreach (XmlNode nodecap1 in xcap1)
                        {
                            if (nodecap1.Attributes.GetNamedItem("reftesti") == null)
                            {
                                continue;
                            }
                            //nodi
                            nometesto = nodecap1.Attributes.GetNamedItem("reftesti").Value;
                            // Blank or whitespace-only reftesti names are skipped, so their
                            // template text stays untouched.
                            if (nometesto.Trim() == "") continue;
                            // Looks up every TESTI/testo under DATI whose nome equals the
                            // requested name. The name is inserted into the XPath between single
                            // quotes.
                            XmlNodeList testiTrovati = testiNodeRoot.SelectNodes("descendant::TESTI/testo[@nome='" + nometesto + "']");
                            // Duplicate names only raise a warning that shows the name and the
                            // report file. The node is then left unchanged, because the next test
                            // requires exactly one match.
                            if (testiTrovati.Count > 1)
                                MessageBox.Show("attenzione! ci sono più testi con la stessa denominazione. " + finale +
                                    " Err code: 876766 :\n\nrif. testi = " +
                                    nometesto + " (RTI) \n\n(" + relazionePCSPARAMETRO.XmlFile + ")");

                            // With exactly one match, the template node's whole InnerText is
                            // replaced by the stored text. Any child markup inside the template
                            // node is lost.
                            if (testiTrovati.Count == 1)
                                nodecap1.InnerText = testiTrovati[0].InnerText;
                        }
                        //passa al prossimo livello dell'albero xml
                        rif += @"*/";
                    }
                }
                catch (Exception exp)
                {
                    // Any exception ends all remaining passes. Texts already replaced stay
                    // replaced, and the report build continues.
                    MessageBox.Show("Errore in fase di lettura dei testi.\n" + exp.Message);
                }

            }

            //aggiorna tutti i riferimenti per sostituzioni
            List<string[]> ValutazioneVulnerabilità = new List<string[]>();
            if (debug) MessageBox.Show("step 13");

            //aggiorna header and footer
            XmlNode settings;
            // A settings element is created when the template has none, so the header and footer
            // writes below always have a parent.
            settings = mainNodeDocumento.SelectSingleNode("settings");
            if (settings == null)
            {
                settings = currMainXmlDocMRelazione.CreateElement("settings");
                mainNodeDocumento.AppendChild(settings);
            }

            // settings is read again after the possible creation, so from here on it is not null.
            settings = mainNodeDocumento.SelectSingleNode("settings");
            if (settings != null)
            {
                XmlNode node;

                // A header element is created when missing. Its text is then rebuilt on every run,
                // so any text in the template is overwritten.
                node = settings.SelectSingleNode("header");
                if (node == null)
                {
                    node = currMainXmlDocMRelazione.CreateElement("header");
                    settings.AppendChild(node);
                }

                // The header text starts from stampa_header[0]. A second part is appended after "
                // | " when more than one entry exists and the second entry is longer than one
                // character.
                node.InnerText = relazionePCSPARAMETRO.stampa_header[0];
                if (relazionePCSPARAMETRO.stampa_header.Length > 1)
                    if (RTI.stampa_header[1].Length > 1)
                        node.InnerText += " | " + RTI.stampa_header[1];

                // The footer is built the same way from RTI.stampa_footer. For example, {"Studio",
                // "Rev. 2"} gives "Studio | Rev. 2". A one-character second entry is ignored.
                node = settings.SelectSingleNode("footer");
                if (node == null)
                {
                    node = currMainXmlDocMRelazione.CreateElement("footer");
                    settings.AppendChild(node);
                }

                node.InnerText = RTI.stampa_footer[0];
                if (RTI.stampa_footer.Length > 1)
                    if (RTI.stampa_footer[1].Length > 1)
                        node.InnerText += " | " + RTI.stampa_footer[1];


            }
            if (debug) MessageBox.Show("step 14");

            //imposta copertina frontespizio da utilizzatore
            string rifname = "";
            XmlNode fileNodeCop = null;
            for (ncomp = 0; ncomp < 5; ncomp++)
            {
                rif = "descendant::" + rifname + "file[@nome='testatina']";
                fileNodeCop = mainNodeDocumento.SelectSingleNode(rif);
                if (fileNodeCop != null) break;
                rifname += "*/";
            }
            if (fileNodeCop != null)
            {
                //controlla se esiste titolo in automatico
                XmlNode xNodeTitolo = null;
                // The titolo search keeps growing rifname from where the cover search stopped,
                // rather than from an empty prefix.
                for (ncomp = 0; ncomp < 5; ncomp++)
                {
                    rif = "descendant::" + rifname + "titolo";
                    xNodeTitolo = mainNodeDocumento.SelectSingleNode(rif);
                    if (xNodeTitolo != null) break;
                    rifname += "*/";
                }


                // Relazione_crea_Testatina builds the cover and returns a file path. An empty
                // result means there is no cover file. The entry is passed by ref, so the call may
                // change relazionePCSPARAMETRO.
                string fileEXTcopertina = Relazione_crea_Testatina(ref relazionePCSPARAMETRO);
                // stampa is "1" exactly when the presence of a cover file and the presence of a
                // titolo node differ. A cover file with no title prints the cover entry. A title
                // with no cover file also prints it. Both present, or both absent, gives "0".
                if (fileEXTcopertina != "")
                {
                    ((XmlElement)fileNodeCop).SetAttribute("fileext", fileEXTcopertina);
                    ((XmlElement)fileNodeCop).SetAttribute("stampa", "1");
                    if (xNodeTitolo != null)
                    {
                        ((XmlElement)fileNodeCop).SetAttribute("stampa", "0");
                    }
                }
                else
                {
                    ((XmlElement)fileNodeCop).SetAttribute("fileext", "");
                    ((XmlElement)fileNodeCop).SetAttribute("stampa", "0");
                    if (xNodeTitolo != null)
                    {
                        ((XmlElement)fileNodeCop).SetAttribute("stampa", "1");
                    }
                }
            }

            //carica il file di input CDS
            XmlDocument mainCDSOriginalDataDoc = new XmlDocument();

            // mainCDSNode stays null when the CDS input file is missing. Every later section that
            // uses it checks for null first or runs only inside such a check.
            XmlNode mainCDSNode = null;
            XmlNode dataCDSNode = null;
            if (System.IO.File.Exists(fileCDSxml_Input))
            {
                mainCDSOriginalDataDoc.Load(fileCDSxml_Input);
                // The last child of the CDS input document is used as its root, as for the project
                // data.
                mainCDSNode = mainCDSOriginalDataDoc.ChildNodes[mainCDSOriginalDataDoc.ChildNodes.Count - 1];
            }

            //2.2.01.00         Imposta Descrizione della struttura 
            XmlNode descrNode2201;

            // The general description slot is searched at depths 0 to 4 by its nome attribute.
            // When no slot is found, nothing is written.
            descrNode2201 = null;
            rifname = "";
            //run thru xyz elements to find a texto in there         
            for (ncomp = 0; ncomp < 5; ncomp++)
            {
                rif = "descendant::" + rifname + "*[@nome='testo_par_DC_01_descrizione_generale_opera_01']";
                descrNode2201 = mainNodeDocumento.SelectSingleNode(rif);
                if (descrNode2201 != null)
                    break;
                rifname += "*/";
            }
            if (descrNode2201 != null)
            {
                // Only a non-empty project description replaces the template text. request is then
                // set to "0" and msg is cleared, so the slot no longer carries the request the
                // template gave it.
                if (Progetto.descrizione != "")
                {
                    descrNode2201.InnerText = Progetto.descrizione;
                    ((XmlElement)descrNode2201).SetAttribute("request", "0");
                    ((XmlElement)descrNode2201).SetAttribute("msg", "");
                }
            }
            if (debug) MessageBox.Show("step 15");

            //2.2.03.02         Azione vento calcolata con CDS
            XmlNode nVento;
            // The wind paragraph is searched the same way. rifname keeps the prefix of the depth
            // where it was found, and the CDS search below starts from that prefix.
            nVento = null;
            rifname = "";
            //run thru xyz elements to find a texto in there         
            for (ncomp = 0; ncomp < 5; ncomp++)
            {
                rif = "descendant::" + rifname + "*[@nome='par_RC_AC_03_azione_vento']";
                nVento = mainNodeDocumento.SelectSingleNode(rif);
                if (nVento != null)
                    break;
                rifname += "*/";
            }
            if (nVento != null)
            {
                if (mainCDSNode != null)
                {
                    // DATI_CALCOLO_VENTO is searched in the CDS input, starting from the depth
                    // reached in the template and going up to five levels deeper. If it is not
                    // found, dataCDSNode stays null and the "not significant" wording is used.
                    for (ncomp = 0; ncomp < 5; ncomp++)
                    {
                        rif = "descendant::" + rifname + "DATI_CALCOLO_VENTO";
                        dataCDSNode = mainCDSNode.SelectSingleNode(rif);
                        if (dataCDSNode != null)
                            break;
                        rifname += "*/";
                    }

                    // The wind text is written only when the project data has azioni_costruzione
                    // with a vento attribute. Otherwise the template paragraph stays as it is.
                    XmlNode xx = kipCalculoRoot.SelectSingleNode("azioni_costruzione");
                    if (xx != null)
                    {
                        if (xx.Attributes.GetNamedItem("vento") != null)
                        {
                            // From here rifname holds the vento flag value, not an XPath prefix.
                            rifname = xx.Attributes.GetNamedItem("vento").Value;
                            // The text slot for the wind sentence is created when the template
                            // lacks it, so the assignments below always have a target.
                            fileNode = nVento.SelectSingleNode("testo[@nome='testo_par_RC_AC_03_azione_vento_02']");
                            if (fileNode == null)
                            {
                                fileNode = currMainXmlDocMRelazione.CreateElement("testo");
                                nVento.AppendChild(fileNode);
                                ((XmlElement)fileNode).SetAttribute("nome", "testo_par_RC_AC_03_azione_vento_02");
                            }

                            // A vento flag of "0", or missing CDS wind data, gives the fixed "wind
                            // not significant" sentence. Any other flag writes the "wind
                            // considered" sentence and adds a two-column table of the CDS wind
                            // parameters.
                            if (rifname == "0" || dataCDSNode == null)
                            {
                                fileNode = nVento.SelectSingleNode("testo[@nome='testo_par_RC_AC_03_azione_vento_02']");
                                fileNode.InnerText = "Per questa struttura si è ritenuto il carico del vento poco significativo rispetto alle altre azioni.";
                                ((XmlElement)fileNode).SetAttribute("fileext", "");
                                if (fileNode.Attributes.GetNamedItem("fileext") != null)
                                    fileNode.Attributes.RemoveNamedItem("fileext");
                            }
                            else
                            {
                                fileNode.InnerText = "Il carico del vento è stato preso in considerazione nelle combinazioni di azioni statiche.";
                                // The wind table is inserted right after the wind text, so it
                                // appears directly below that sentence and not at the end of the
                                // paragraph.
                                nTabella = currMainXmlDocMRelazione.CreateElement("tabella");

                                nVento.InsertAfter(nTabella, fileNode);

                                // rows counts one title row plus one row per child of
                                // DATI_CALCOLO_VENTO. For example, six wind parameters give rows =
                                // 7 and cols = 2.
                                int rows = dataCDSNode.ChildNodes.Count + 1;
                                int cols = 2;
                                ((XmlElement)nTabella).SetAttribute("rows", (rows).ToString());
                                ((XmlElement)nTabella).SetAttribute("cols", (cols).ToString());
                                ((XmlElement)nTabella).SetAttribute("border", "2|1");
                                ((XmlElement)nTabella).SetAttribute("colsw", "200|100");
                                ((XmlElement)nTabella).SetAttribute("nome", "Tab_par_RC_AC_03_azione_vento");
                                ((XmlElement)nTabella).SetAttribute("outlineborder", "2");
                                ((XmlElement)nTabella).SetAttribute("titolo", "Calcolo carico del vento");
                                ((XmlElement)nTabella).SetAttribute("rndname", rnd.Next().ToString());

                                // The title row has a single bold, left-aligned cell carrying
                                // merge = "3".
                                nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                nTabella.AppendChild(nRow);
                                nCell = currMainXmlDocMRelazione.CreateElement("td");
                                nRow.AppendChild(nCell);

                                msg = "Calcolo carico del vento";
                                nCell.InnerText = msg;
                                ((XmlElement)nCell).SetAttribute("merge", "3");
                                ((XmlElement)nCell).SetAttribute("align", "left");
                                ((XmlElement)nCell).SetAttribute("font", "bold");

                                // Each CDS wind parameter becomes one row: its descrizione
                                // attribute, or an empty string, in the first cell and its inner
                                // text in the second.
                                foreach (XmlNode xParaVENTO in dataCDSNode.ChildNodes)
                                {
                                    nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                    nTabella.AppendChild(nRow);
                                    nCell = currMainXmlDocMRelazione.CreateElement("td");
                                    nRow.AppendChild(nCell);
                                    msg = "";
                                    if (xParaVENTO.Attributes.GetNamedItem("descrizione") != null)
                                        msg = xParaVENTO.Attributes.GetNamedItem("descrizione").Value;

                                    nCell.InnerText = msg;
                                    nCell = currMainXmlDocMRelazione.CreateElement("td");
                                    nRow.AppendChild(nCell);
                                    nCell.InnerText = xParaVENTO.InnerText;
                                }
                            }

                            if (debug) MessageBox.Show("step 16");

                        }
                    }
                }
            }

            // These variables are shared by the synthesis block below. parent also drives the
            // seismic joint section after it, so parent is null when no synthesis subchapter
            // exists.
            XmlNode parent = null;
            XmlNode paragrafoPUSHNode;
            XmlNode paragrafoSpostRelNode;
            XmlNode cdsFileRootNode;
            XmlNodeList xls;
            XmlNode nodo;
            double db;
            double valoreminimo;
            bool sli;

            //aggiorna sintesi risultati
            while (true)
            {

                //raccoglie i testi con richiesta del tipo di analisi
                prevNodes.Clear();
                // The enclosing while(true) runs once. The break at its end, and the early breaks
                // in the infill section, let it be left part-way. Code after the loop still runs
                // in every case.
                rifname = "";
                // Collects testo[@genera='tipo_di_analisi_effettuata'] nodes found at depths 0 to
                // 7 into prevNodes. A node matched at several depths is added more than once.
                for (int i = 0; i < 8; i++)
                {
                    rif = "descendant::" + rifname + "testo[@genera='tipo_di_analisi_effettuata']";
                    foreach (XmlNode no in mainNodeDocumento.SelectNodes(rif))
                    {
                        prevNodes.Add(no);
                    }
                    rifname += "*/";
                }
                if (prevNodes.Count >= 1 && debug)
                    MessageBox.Show("step 17");

                //aggiorna minimi sintesi obiettivi
                XmlNode x1;

                // The curveEMF image path is copied into the template img node, but only when the
                // project lists such an image and its file exists.
                x1 = mainNodeDocumento.SelectSingleNode("descendant::capitolo/*/paragrafo/subparagrafi/img[@nomeX='curveEMF']");
                clImg imgFound = Progetto.Immagini.Find((clImg m) => { return m.nome == "curveEMF"; });
                if (imgFound != null)
                {
                    if (File.Exists(imgFound.fullfilename))
                    {
                        x1.Attributes.GetNamedItem("fullfilename").Value = imgFound.fullfilename;
                    }
                }

                //**agg aggiorna i minimi per la richiesta di stato limite di salvaguardia della vita  ==>         
                if (debug) MessageBox.Show("step 18");
                // Every template table matched by this path is replaced by a fresh minima table.
                XmlNodeList xT1 = mainNodeDocumento.SelectNodes("descendant::capitolo/*/paragrafo/subparagrafi/tabella[nome='MinimiRisultatiPO']");
                foreach (XmlNode tbli in xT1)
                {

                    // func_crea_tabella_RisultatiGenerali_PO_minimi builds a new table node. Its
                    // children and attributes replace those of the template table, and the
                    // template node keeps its position in the document.
                    x1 = func_crea_tabella_RisultatiGenerali_PO_minimi();
                    tbli.InnerXml = x1.InnerXml;
                    // All attributes are removed before copying, so no template attribute survives
                    // unless the new table also has it.
                    tbli.Attributes.RemoveAll();
                    foreach (XmlAttribute xa in x1.Attributes)
                    {
                        ((XmlElement)tbli).SetAttribute(xa.Name, xa.Value);
                    }
                }

                //aggiorna sintesi risultati PO     
                if (debug) MessageBox.Show("step 19");
                rifname = "";
                // The synthesis subchapter is searched at depths 0 to 3 by its nome. parent stays
                // null when it is not found, and then the whole synthesis part is skipped.
                for (ncomp = 0; ncomp < 4; ncomp++)
                {
                    rif = "descendant::" + rifname + "*[@nome='subcapitolo_02_Sintesi_risultati_01']";
                    parent = mainNodeDocumento.SelectSingleNode(rif);
                    if (parent != null) break;
                    rifname += "*/";
                }


                if (parent != null)
                {
                    if (debug) MessageBox.Show("step 20");
                    // For improvement ("miglioram") or retrofit ("adeguam") projects with an
                    // ante-operam type above 0, " POST-OPERAM" is appended to the subchapter
                    // title. This happens only when the first child is the titolo element.
                    if ((Progetto.Progetto_Tipi[Progetto.Progetto_Tipo].Contains("miglioram")) ||
                        (Progetto.Progetto_Tipi[Progetto.Progetto_Tipo].Contains("adeguam")))
                    {
                        if (Progetto.Anteoperam_Tipo > 0)
                        {
                            if (parent.FirstChild.Name == "titolo")
                                parent.FirstChild.InnerText += " POST-OPERAM";
                        }
                    }
                    if (debug) MessageBox.Show("step 21");
                    //reset valore minimo valutazione
                    valoreminimo = 100;

                    if (debug) MessageBox.Show("step 22");
                    #region PARAGRAFO VERIFICA PUSHOVER
                    //se la presente relazione è stata redatta per pushver aggiorna parte di sintesi risultati
                    paragrafoPUSHNode = parent.SelectSingleNode("paragrafo[@nome='par_sintris_01_Pushover_01']");
                    // valoreminimo is reset to 100 just above; the masonry seismic block later
                    // sets its own start value. When the template has a pushover paragraph, it is
                    // kept only if the pushover results file exists, and is then filled with the
                    // summary table, minima and images.
                    if (paragrafoPUSHNode != null)
                    {
                        // Without fileCDSxml_RisPO the whole pushover paragraph is removed from
                        // the synthesis.
                        if (File.Exists(fileCDSxml_RisPO) == false)
                        {
                            parent.RemoveChild(paragrafoPUSHNode);

                        }
                        else
                        {
                            XmlNode ms;
                            // The summary table is replaced only when the template has one with
                            // this nome.
                            ms = paragrafoPUSHNode.SelectSingleNode("tabella[@nome='RisultatiGeneraliPO_sintesi']");
                            if (ms != null)
                            {
                                x1 = null;
                                // If building the summary table throws, the user is told to print
                                // the pushover general results first. x1 stays null and the
                                // template table is left unchanged.
                                try
                                {
                                    x1 = func_crea_tabella_RisultatiGenerali_PO_sintesi();
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show("Impossibile generare la tabella di sintesi dell'analisi pushover.\n Assiscurarsi di aver stampato i Risulatti Generali da Stampe Output Pushover (" + fileCDS_outputPO + ").\n\n" + ex.Message);
                                }
                                if (x1 != null)
                                {
                                    ms.InnerXml = x1.InnerXml;

                                    ms.Attributes.RemoveAll();
                                    foreach (XmlAttribute xa in x1.Attributes)
                                    {
                                        ((XmlElement)ms).SetAttribute(xa.Name, xa.Value);
                                    }
                                }
                            }

                            //carica le curve di capacità nel paragrafo di verifica
                            foreach (clImg img in Progetto.Immagini)
                            {
                                // Adds one immagine element for each project image of this type
                                // whose file exists. Images with missing files are skipped without
                                // a message.
                                if (img.tipo == "curve di capacità pushover")
                                {
                                    //CREA AGGIUNGE IMMAGINE
                                    XmlNode immagine = currMainXmlDocMRelazione.CreateElement("immagine");
                                    if (System.IO.File.Exists(img.fullfilename))
                                    {
                                        ((XmlElement)immagine).SetAttribute("fullfilename", img.fullfilename);
                                        ((XmlElement)immagine).SetAttribute("titolo", img.titolo);
                                        ((XmlElement)immagine).SetAttribute("nome", img.nome);
                                        paragrafoPUSHNode.AppendChild(immagine);
                                    }
                                }
                            }
                            //aggiorna minimi
                            XmlNode tb;
                            // The minima table is refreshed only when the template's pushover
                            // paragraph has one.
                            tb = paragrafoPUSHNode.SelectSingleNode("tabella[@nome='MinimiRisultatiPO']");
                            if (tb != null)
                            {
                                x1 = null;
                                // The summary builder is called again here as a check. If it
                                // throws, x1 stays null and the minima table is not replaced. If
                                // it succeeds, its result is discarded and the minima table is
                                // built instead.
                                try
                                {
                                    x1 = func_crea_tabella_RisultatiGenerali_PO_sintesi();

                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show("Impossibile generare la tabella di sintesi 2 dell'analisi pushover.\n Assiscurarsi di aver stampato i Risulatti Generali da Stampe Output Pushover (" + fileCDS_outputPO + ").\n\n" + ex.Message);
                                }
                                if (x1 != null)
                                {
                                    x1 = func_crea_tabella_RisultatiGenerali_PO_minimi();
                                    tb.InnerXml = x1.InnerXml;
                                    tb.Attributes.RemoveAll();
                                    string mgobj = "";
                                    // While the attributes are copied, the value of the Ismin
                                    // attribute is captured for the vulnerability list.
                                    foreach (XmlAttribute xa in x1.Attributes)
                                    {
                                        ((XmlElement)tb).SetAttribute(xa.Name, xa.Value);
                                        if (xa.Name == "Ismin")
                                            mgobj = xa.Value;
                                    }
                                    // Adds the pushover global check to the vulnerability list
                                    // with its Ismin value as the index. If Ismin is missing, the
                                    // index is an empty string, which the table later prints as is
                                    // and leaves out of the minimum.
                                    string[] valminObj = new string[] { "Verifica sismica globale pushover", mgobj };
                                    ValutazioneVulnerabilità.Add(valminObj);
                                }
                            }
                            foreach (clImg img in Progetto.Immagini)
                            {
                                // Images of type "curvecapacitaPO" or "curva di capacità pushover"
                                // are appended after the minima table, so they follow the images
                                // added earlier.
                                if (img.tipo == "curvecapacitaPO" || img.tipo == "curva di capacità pushover")
                                {
                                    //CREA AGGIUNGE IMMAGINE
                                    XmlNode immagine = currMainXmlDocMRelazione.CreateElement("immagine");
                                    if (System.IO.File.Exists(img.fullfilename))
                                    {
                                        ((XmlElement)immagine).SetAttribute("fullfilename", img.fullfilename);
                                        ((XmlElement)immagine).SetAttribute("titolo", img.titolo);
                                        ((XmlElement)immagine).SetAttribute("nome", img.nome);
                                        paragrafoPUSHNode.AppendChild(immagine);
                                    }
                                }
                            }

                            //modi di collasso push
                            foreach (clImg img in Progetto.Immagini)
                            {
                                // Collapse-mode images are appended last in the pushover
                                // paragraph, after the capacity curves.
                                if (img.tipo == "modi di collasso push")
                                {
                                    //CREA AGGIUNGE IMMAGINE
                                    XmlNode immagine = currMainXmlDocMRelazione.CreateElement("immagine");
                                    if (System.IO.File.Exists(img.fullfilename))
                                    {
                                        ((XmlElement)immagine).SetAttribute("fullfilename", img.fullfilename);
                                        ((XmlElement)immagine).SetAttribute("titolo", img.titolo);
                                        ((XmlElement)immagine).SetAttribute("nome", img.nome);
                                        paragrafoPUSHNode.AppendChild(immagine);
                                    }
                                }
                            }
                            if (debug) MessageBox.Show("step 23");
                        }
                    }

                    #endregion PARAGRAFO VERIFICA PUSHOVER

                    #region Paragrafo Spostamenti relativi 
                    // The relative-displacement paragraph is kept only when the CDS output file
                    // exists and is then filled from VERIFICHE/SPOSTAMENTI_RELATIVI.
                    paragrafoSpostRelNode = parent.SelectSingleNode("paragrafo[@nome='par_sintris_10_CDS_SpostRel_01']");
                    if (paragrafoSpostRelNode != null)
                    {
                        if (File.Exists(fileCDSxml_output) == false)
                        {
                            parent.RemoveChild(paragrafoSpostRelNode);
                        }
                        else
                        {
                            // Loading replaces any earlier content of cdsData. The root is taken
                            // as the last child, as for the other XML files.
                            cdsData.Load(fileCDSxml_output);
                            cdsFileRootNode = cdsData.ChildNodes[cdsData.ChildNodes.Count - 1];
                            if (cdsFileRootNode != null)
                            {
                                //aggiorno spostamenti relativi

                                XmlNode xn;
                                // Without a VERIFICHE element the template paragraph stays as it
                                // is, with no text change and no table.
                                xn = cdsFileRootNode.SelectSingleNode("VERIFICHE");
                                if (xn != null)
                                {
                                    // sli records whether CDS wrote SPOSTAMENTI_RELATIVI. It
                                    // decides between the results table and the pushover
                                    // explanation.
                                    sli = false;
                                    if (xn.SelectSingleNode("SPOSTAMENTI_RELATIVI") != null)
                                        sli = true;
                                    XmlNode xnSpostRel = xn.SelectSingleNode("SPOSTAMENTI_RELATIVI");

                                    // The explanatory text slot is created when missing, with an
                                    // empty font attribute.
                                    XmlNode nTesto2 = paragrafoSpostRelNode.SelectSingleNode("testo[@nome='testo_sintris_10_CDS_SpostRel_01_testo_00']");
                                    if (nTesto2 == null)
                                    {
                                        nTesto2 = currMainXmlDocMRelazione.CreateElement("testo");
                                        ((XmlElement)nTesto2).SetAttribute("nome", "testo_sintris_10_CDS_SpostRel_01_testo_00");
                                        ((XmlElement)nTesto2).SetAttribute("font", "");
                                        paragrafoSpostRelNode.AppendChild(nTesto2);
                                    }

                                    string msx = "";
                                    msg1 = "";
                                    msg2 = "";
                                    // The sentence is chosen by successive overwrites: SLO, then
                                    // SLD, then the SLD-only wording for use classes PRIMA and
                                    // SECONDA, then the combined SLO+SLD wording. The last
                                    // condition that holds decides the text.
                                    if (sli)
                                    {
                                        if (xnSpostRel.Attributes.GetNamedItem("SLO") != null)
                                        {
                                            msx = "Le verifiche degli spostamenti di interpiano sono state condotte nei confronti dello stato limite di OPERATIVITA' (SLO)";
                                            msg2 = xnSpostRel.Attributes.GetNamedItem("SLO").Value;
                                        }
                                        if (xnSpostRel.Attributes.GetNamedItem("SLD") != null)
                                        {
                                            msx = "Le verifiche degli spostamenti di interpiano sono state condotte nei confronti dello stato limite di DANNO (SLD)";
                                            msg1 = xnSpostRel.Attributes.GetNamedItem("SLD").Value;
                                        }

                                        if (((xnSpostRel.Attributes.GetNamedItem("SLD") != null)) && ((DatiGenerali.Cluso == "SECONDA") || (DatiGenerali.Cluso == "PRIMA")))
                                        {
                                            msx = "La struttura è di classe d'uso " + DatiGenerali.Cluso + " e le verifiche degli spostamenti relativi di interpiano sono state condotte nei confronti del solo stato limite di DANNO (SLD)";
                                        }

                                        if (((xnSpostRel.Attributes.GetNamedItem("SLO") != null)) && ((xn.Attributes.GetNamedItem("SLD") != null)))
                                        {
                                            msx = "Le verifiche degli spostamenti relativi di inperpiano sono state condotte nei confronti degli stati limite di OPERATIVITA' (SLO) e DANNO (SLD). " + finale;
                                        }

                                        // The chosen sentence replaces the slot's text. If neither
                                        // SLO nor SLD is present, the text becomes empty.
                                        nTesto2.InnerText = msx;

                                        //**agg titolo tabella principale
                                        nTabella = currMainXmlDocMRelazione.CreateElement("tabella");
                                        paragrafoSpostRelNode.AppendChild(nTabella);
                                        // The table is declared as two rows by three columns, with
                                        // column widths 180 and 100.
                                        int rows = 2;
                                        int cols = 3;
                                        ((XmlElement)nTabella).SetAttribute("rows", (rows).ToString());
                                        ((XmlElement)nTabella).SetAttribute("cols", (cols).ToString());
                                        ((XmlElement)nTabella).SetAttribute("colsw", "180|100");
                                        ((XmlElement)nTabella).SetAttribute("nome", "Tab_sintris_01_VerSpostamRelativi");
                                        ((XmlElement)nTabella).SetAttribute("outlineborder", "2");
                                        ((XmlElement)nTabella).SetAttribute("titolo", "Tabella Sintesi risultati Ver spostamenti relativi di interpiano");
                                        ((XmlElement)nTabella).SetAttribute("rndname", rnd.Next().ToString());

                                        //load table header 
                                        nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                        nTabella.AppendChild(nRow);
                                        // Rows are written as XML strings through InnerXml, so
                                        // cell attributes such as font or align are parsed from
                                        // the string and must be valid XML.
                                        msg = "<td>Stato limite</td>";
                                        msg += "<td font=\"bold\">Status verifica</td>";

                                        nRow.InnerXml = msg;
                                        //ogni riga di risultati per ogni
                                        nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                        if (msg2 == "")
                                        {
                                            msg2 = "non eseguita";
                                        }
                                        else
                                        {
                                            nTabella.AppendChild(nRow);
                                        }
                                        msg = "<td align=\"center\">SLO</td>";
                                        msg += "<td font=\"bold\">" + msg2 + "</td>";
                                        nRow.InnerXml = msg;

                                        nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                        nTabella.AppendChild(nRow);
                                        if (msg2 == "")
                                            msg2 = "non eseguita";

                                        msg = "<td align=\"center\">SLD</td>";
                                        msg += "<td font=\"bold\">" + msg1 + "</td>";
                                        nRow.InnerXml = msg;

                                    }
                                    else
                                    {
                                        if ((Progetto.Calcolo_TipiAnalisi[Progetto.Calcolo_TipoAnalisi].Contains("pushover")) && (xnSpostRel == null))
                                        {
                                            //se analisi svolta con push usa valori messi in relazione PO
                                            msg = "Le verifiche degli spostamenti relativi di inperpiano rientrano nelle verifiche globali condotte con analisi PUSHOVER.";
                                            msg += " " + finale + " In particolare tali spostamenti rappresentano uno dei limiti per la determinazione della PGA slo e PGA sld";
                                            msg += finale + " Si rimanda quindi ai tabulati delle verifiche globali pushover.";
                                        }
                                    }

                                    // Images of type "verifica spostamenti relativi" are appended
                                    // whether or not the table was built.
                                    foreach (clImg img in Progetto.Immagini)
                                    {
                                        if (img.tipo == "verifica spostamenti relativi")
                                        {
                                            //CREA AGGIUNGE IMMAGINE
                                            XmlNode immagine = currMainXmlDocMRelazione.CreateElement("immagine");
                                            if (System.IO.File.Exists(img.fullfilename))
                                            {
                                                ((XmlElement)immagine).SetAttribute("fullfilename", img.fullfilename);
                                                ((XmlElement)immagine).SetAttribute("titolo", img.titolo);
                                                ((XmlElement)immagine).SetAttribute("nome", img.nome);
                                                paragrafoSpostRelNode.AppendChild(immagine);
                                            }
                                        }
                                    }
                                    if (debug) MessageBox.Show("step 24");
                                    debug = false;

                                }
                            }

                        }
                    }
                    #endregion Paragrafo Spostamenti relativi 


                    #region Paragrafo ConfigDeformata

                    // The deformed-shape paragraph needs no CDS file. It gets a fixed sentence and
                    // the matching images.
                    paragrafoSpostRelNode = parent.SelectSingleNode("paragrafo[@nome='par_sintris_21_CDS_ConfigDeform_01']");
                    if (paragrafoSpostRelNode != null)
                    {
                        sli = false;

                        // The text slot is created when missing, so the fixed sentence always has
                        // a place in the paragraph.
                        XmlNode nTesto2 = paragrafoSpostRelNode.SelectSingleNode("testo[@nome='testo_sintris_10_CDS_ConfigDeform_01_testo_00']");
                        if (nTesto2 == null)
                        {
                            nTesto2 = currMainXmlDocMRelazione.CreateElement("testo");
                            ((XmlElement)nTesto2).SetAttribute("nome", "testo_sintris_10_CDS_ConfigDeform_01_testo_00");
                            ((XmlElement)nTesto2).SetAttribute("font", "");
                            paragrafoSpostRelNode.AppendChild(nTesto2);
                        }
                        // The template's text is overwritten with this fixed sentence on every
                        // run.
                        string msx = "Si riportano di seguito le rappresentazioni grafiche delle configurazioni deformate derivanti dall'analisi della struttura.";
                        nTesto2.InnerText = msx;

                        //rendered lin elastic image
                        foreach (clImg img in Progetto.Immagini)
                        {
                            // Any image type starting with "deformata" matches, including
                            // "deformata pushover". Such images are therefore added here and also
                            // to the pushover paragraph by the next loop.
                            if (img.tipo == "deformata" || img.tipo.StartsWith("deformata"))
                            {
                                //CREA AGGIUNGE IMMAGINE
                                XmlNode immagine = currMainXmlDocMRelazione.CreateElement("immagine");
                                if (System.IO.File.Exists(img.fullfilename))
                                {
                                    ((XmlElement)immagine).SetAttribute("fullfilename", img.fullfilename);
                                    ((XmlElement)immagine).SetAttribute("titolo", img.titolo);
                                    ((XmlElement)immagine).SetAttribute("nome", img.nome);
                                    paragrafoSpostRelNode.AppendChild(immagine);
                                }
                            }

                        }
                        //rendered PO image
                        foreach (clImg img in Progetto.Immagini)
                        {
                            // Pushover deformed shapes go into the pushover paragraph found
                            // earlier, not into this one.
                            if (img.tipo == "deformata pushover")
                            {
                                //CREA AGGIUNGE IMMAGINE
                                XmlNode immagine = currMainXmlDocMRelazione.CreateElement("immagine");
                                if (System.IO.File.Exists(img.fullfilename))
                                {
                                    ((XmlElement)immagine).SetAttribute("fullfilename", img.fullfilename);
                                    ((XmlElement)immagine).SetAttribute("titolo", img.titolo);
                                    ((XmlElement)immagine).SetAttribute("nome", img.nome);
                                    paragrafoPUSHNode.AppendChild(immagine);
                                }
                            }
                        }
                    }
                    #endregion

                    #region Paragrafo Solle-CDS

                    // The internal-force paragraph works like the deformed-shape one: a fixed
                    // sentence, then every image whose type starts with "sollecitazioni" and whose
                    // file exists.
                    paragrafoSpostRelNode = parent.SelectSingleNode("paragrafo[@nome='par_sintris_21_CDS_soll_01']");
                    if (paragrafoSpostRelNode != null)
                    {
                        sli = false;

                        XmlNode nTesto2 = paragrafoSpostRelNode.SelectSingleNode("testo[@nome='testo_sintris_10_CDS_Soll_01_testo_00']");
                        if (nTesto2 == null)
                        {
                            nTesto2 = currMainXmlDocMRelazione.CreateElement("testo");
                            ((XmlElement)nTesto2).SetAttribute("nome", "testo_sintris_10_CDS_Soll_01_testo_00");
                            ((XmlElement)nTesto2).SetAttribute("font", "");
                            paragrafoSpostRelNode.AppendChild(nTesto2);
                        }
                        string msx = "Si riportano di seguito le rappresentazioni grafiche delle principali caratteristiche di sollecitazione derivanti dall'analisi della struttura.";
                        nTesto2.InnerText = msx;

                        //rendered lin elastic image
                        foreach (clImg img in Progetto.Immagini)
                        {
                            if (img.tipo == "sollecitazioni" || img.tipo.StartsWith("sollecitazioni"))
                            {
                                //CREA AGGIUNGE IMMAGINE
                                XmlNode immagine = currMainXmlDocMRelazione.CreateElement("immagine");
                                if (System.IO.File.Exists(img.fullfilename))
                                {
                                    ((XmlElement)immagine).SetAttribute("fullfilename", img.fullfilename);
                                    ((XmlElement)immagine).SetAttribute("titolo", img.titolo);
                                    ((XmlElement)immagine).SetAttribute("nome", img.nome);
                                    paragrafoSpostRelNode.AppendChild(immagine);
                                }
                            }
                        }
                        if (debug) MessageBox.Show("step 24");
                        debug = false;
                    }
                    #endregion

                    #region PARAGRAFO SINTESI CALCOLI  ==>IMPOSTA PAR. 2.5 Sintesi risultati

                    // The element-check synthesis paragraph is kept only when the CDS output
                    // exists and holds at least one supported check group.
                    paragrafoVTensSett = parent.SelectSingleNode("paragrafo[@nome='par_sintris_10_CDS_01']");
                    if (paragrafoVTensSett != null)
                    {
                        // A missing CDS output removes the paragraph, just as it does for the
                        // relative displacements.
                        if (File.Exists(fileCDSxml_output) == false)
                        {
                            parent.RemoveChild(paragrafoVTensSett);

                        }
                        else
                        {
                            if (debug) MessageBox.Show("step 241");
                            // cdsData is loaded again from the same output file, because the
                            // previous content may belong to another section's load.
                            cdsData.Load(fileCDSxml_output);
                            if (debug) MessageBox.Show("step 242");
                            cdsFileRootNode = cdsData.ChildNodes[cdsData.ChildNodes.Count - 1];
                            if (cdsFileRootNode != null)
                            {
                                if (debug) MessageBox.Show("step 243");
                                XmlNode xn;
                                xn = cdsFileRootNode.SelectSingleNode("VERIFICHE");
                                if (xn != null)
                                {
                                    if (debug) MessageBox.Show("step 244");
                                    xls = xn.SelectNodes("VERIFICA_ASTE");
                                    // The paragraph is removed only when VERIFICA_ASTE,
                                    // VERIFICA_SHELLS, VERIFICA_MurTag and VERIFICA_PIASTRE are
                                    // all absent. VERIFICA_TraviCollMurTag on its own does not
                                    // keep it.
                                    if ((((xls.Count == 0) && (xn.SelectNodes("VERIFICA_SHELLS").Count == 0)) && (xn.SelectNodes("VERIFICA_MurTag").Count == 0)) && (xn.SelectNodes("VERIFICA_PIASTRE").Count == 0))
                                    {
                                        parent.RemoveChild(paragrafoVTensSett);
                                    }
                                    else
                                    {
                                        if (debug) MessageBox.Show("step 245");
                                        //**agg titolo tabella principale

                                        string msgcellspan;
                                        nTabella = currMainXmlDocMRelazione.CreateElement("tabella");
                                        paragrafoVTensSett.AppendChild(nTabella);
                                        if (debug) MessageBox.Show("step 246");

                                        // rows is taken from the number of VERIFICA_ASTE nodes.
                                        // The header and the shear-wall, beam, shell and plate
                                        // rows are added as further tr elements beyond that count.
                                        int rows = xls.Count;
                                        int cols = 4;
                                        ((XmlElement)nTabella).SetAttribute("rows", (rows).ToString());
                                        ((XmlElement)nTabella).SetAttribute("cols", (cols).ToString());
                                        ((XmlElement)nTabella).SetAttribute("border", "2|1");
                                        ((XmlElement)nTabella).SetAttribute("colsw", "180|100|100|100");
                                        ((XmlElement)nTabella).SetAttribute("nome", "Tab_sintris_02_CDS_01_VerAste");
                                        ((XmlElement)nTabella).SetAttribute("outlineborder", "2");
                                        ((XmlElement)nTabella).SetAttribute("titolo", "Tabella Sintesi risultati verifica elementi strutturali");
                                        ((XmlElement)nTabella).SetAttribute("rndname", rnd.Next().ToString());
                                        if (debug) MessageBox.Show("step 247");
                                        //**agg intestazione tabella
                                        if (debug) MessageBox.Show("step 248");
                                        // The header row has four centred columns: element type,
                                        // limit state, non-verified/total and status.
                                        nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                        ((XmlElement)nRow).SetAttribute("align", "center");
                                        nTabella.AppendChild(nRow);

                                        msg = "<td>tipo di elemento</td>";
                                        msg += "<td>stato limite</td>";
                                        msg += "<td>num el.Non Ver/Nul elem. tot</td>";
                                        msg += "<td>status verifica</td>";
                                        nRow.InnerXml = msg;

                                        if (debug) MessageBox.Show("step 249");

                                        // One row per VERIFICA_ASTE node. A node whose tipo
                                        // contains VERIFICA_CLASSE_DURATA_CARICO_LEGNO, in any
                                        // case, has its row built but never attached, so it does
                                        // not appear.
                                        foreach (XmlNode nod in xls)
                                        {
                                            nRow = currMainXmlDocMRelazione.CreateElement("tr");

                                            if (nod.Attributes.GetNamedItem("tipo") != null)
                                            {
                                                if (!(nod.Attributes.GetNamedItem("tipo").Value.ToUpper().Contains("VERIFICA_CLASSE_DURATA_CARICO_LEGNO")))
                                                {
                                                    nTabella.AppendChild(nRow);
                                                }
                                            }
                                            else
                                            {
                                                nTabella.AppendChild(nRow);
                                            }


                                            msg = "";
                                            msg1 = "";
                                            if (nod.Attributes.GetNamedItem("elementi") != null)
                                                msg = nod.Attributes.GetNamedItem("elementi").Value;
                                            // Labels are normalized by substring tests, and later
                                            // tests win. For example, "pilastri in legno" becomes
                                            // "ASTE IN LEGNO", because the legno test runs after
                                            // the pilastri test.
                                            if (msg.ToLower().Contains("fondaz"))
                                                msg = "TRAVI C.A. FONDAZIONE";
                                            if (msg.ToLower().Contains("elevaz"))
                                                msg = "TRAVI C.A. ELEVAZIONE";
                                            if (msg.ToLower().Contains("pilastri"))
                                                msg = "PILASTRI IN C.A.";
                                            if (msg.ToLower().Contains("legno"))
                                                msg = "ASTE IN LEGNO";
                                            if (msg.ToLower().Contains("acciaio"))
                                                msg = "ASTE IN ACCIAIO";

                                            // An SL other than empty or "SLE" is wrapped, so "SLV"
                                            // becomes "SLU (SLV)". Timber and steel rows then get
                                            // " / SLE" appended, giving for example "SLU (SLV) /
                                            // SLE".
                                            if (nod.Attributes.GetNamedItem("SL") != null)
                                                msg1 = nod.Attributes.GetNamedItem("SL").Value;
                                            if (msg1 != "SLE" && msg1 != "")
                                                msg1 = "SLU (" + msg1 + ")";
                                            if (msg.ToLower().Contains("legno"))
                                                msg1 += " / SLE";
                                            if (msg.ToLower().Contains("acciaio"))
                                                msg1 += " / SLE";

                                            msg = "<td align=\"left\" font=\"bold\">" + msg + "</td>";
                                            msg += "<td align=\"center\">" + msg1 + "</td>";

                                            msg1 = "";
                                            msg2 = "";
                                            // The count cell reads "numNoVer su numTot", for
                                            // example "3 su 40", only when both attributes exist.
                                            // Otherwise the cell is empty.
                                            if (nod.Attributes.GetNamedItem("numNoVer") != null)
                                                msg1 = nod.Attributes.GetNamedItem("numNoVer").Value;
                                            if (nod.Attributes.GetNamedItem("numTot") != null)
                                                msg2 = nod.Attributes.GetNamedItem("numTot").Value;
                                            msg += "<td>";
                                            if ((msg1 != "") && (msg2 != ""))
                                                msg += msg1 + " su " + msg2;
                                            msg += "</td>";

                                            msg1 = "";
                                            msg2 = "";
                                            // The status cell shows the verifica attribute as
                                            // written by CDS, or stays empty when it is missing.
                                            if (nod.Attributes.GetNamedItem("verifica") != null)
                                                msg1 = nod.Attributes.GetNamedItem("verifica").Value;

                                            msg += "<td align=\"center\" font=\"bold\">" + msg1 + "</td>";

                                            nRow.InnerXml = msg;

                                        }

                                        if (debug) MessageBox.Show("step 250");

                                        //muri a taglio in c.a.                                        
                                        if (debug) MessageBox.Show("step 251");

                                        // Shear walls get a bold heading row. A single node fills
                                        // that same row, while several nodes each get their own
                                        // row below it.
                                        xls = xn.SelectNodes("VERIFICA_MurTag");
                                        if (xls.Count > 0)
                                        {
                                            if (debug) MessageBox.Show("step 251");
                                            nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                            nTabella.AppendChild(nRow);

                                            //**agg titolo
                                            NTWorkingCell = currMainXmlDocMRelazione.CreateElement("td");
                                            nRow.AppendChild(NTWorkingCell);
                                            NTWorkingCell.InnerText = "Muri a taglio in c.a.";
                                            ((XmlElement)NTWorkingCell).SetAttribute("align", "left");
                                            ((XmlElement)NTWorkingCell).SetAttribute("font", "bold");
                                            if (debug) MessageBox.Show("step 252");
                                            // With exactly one VERIFICA_MurTag node, its limit
                                            // state, counts and status are appended as further
                                            // cells of the heading row.
                                            if (xls.Count == 1)
                                            {
                                                nodo = xls[0];
                                                msg = "";
                                                if (nodo.Attributes.GetNamedItem("SL") != null)
                                                    msg = nodo.Attributes.GetNamedItem("SL").Value;

                                                NTWorkingCell = currMainXmlDocMRelazione.CreateElement("td");
                                                ((XmlElement)NTWorkingCell).SetAttribute("align", "center");
                                                nRow.AppendChild(NTWorkingCell);
                                                NTWorkingCell.InnerText = msg;

                                                msg = "";
                                                if (nodo.Attributes.GetNamedItem("num_muri_NONverificati") != null)
                                                    msg = nodo.Attributes.GetNamedItem("num_muri_NONverificati").Value;
                                                msgcellspan = "";
                                                if (nodo.Attributes.GetNamedItem("num_muri_verificati") != null)
                                                    msgcellspan = nodo.Attributes.GetNamedItem("num_muri_verificati").Value;

                                                NTWorkingCell = currMainXmlDocMRelazione.CreateElement("td");
                                                ((XmlElement)NTWorkingCell).SetAttribute("align", "center");
                                                nRow.AppendChild(NTWorkingCell);
                                                NTWorkingCell.InnerText = msg;
                                                // The count cell reads "not verified su verified",
                                                // for example "2 su 15". If either attribute is
                                                // missing, only the first value, or nothing, is
                                                // shown.
                                                if ((msg != "") && (msgcellspan != ""))
                                                    NTWorkingCell.InnerText = msg + " su " + msgcellspan;

                                                msg = "";
                                                if (nodo.Attributes.GetNamedItem("verifica") != null)
                                                    msg = nodo.Attributes.GetNamedItem("verifica").Value;

                                                NTWorkingCell = currMainXmlDocMRelazione.CreateElement("td");
                                                ((XmlElement)NTWorkingCell).SetAttribute("align", "center");
                                                nRow.AppendChild(NTWorkingCell);
                                                NTWorkingCell.InnerText = msg;
                                                if (debug) MessageBox.Show("step 253");

                                            }
                                            else
                                            {
                                                if (debug) MessageBox.Show("step 254");

                                                // With several nodes, each row starts with an empty
                                                // cell so that its data lines up under the heading's
                                                // first column.
                                                foreach (XmlNode nodx1 in xls)
                                                {
                                                    nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                                    nTabella.AppendChild(nRow);
                                                    NTWorkingCell = currMainXmlDocMRelazione.CreateElement("td");
                                                    nRow.AppendChild(NTWorkingCell);

                                                    msg = "";
                                                    if (nodx1.Attributes.GetNamedItem("SL") != null)
                                                        msg = nodx1.Attributes.GetNamedItem("SL").Value;

                                                    NTWorkingCell = currMainXmlDocMRelazione.CreateElement("td");
                                                    ((XmlElement)NTWorkingCell).SetAttribute("align", "center");
                                                    nRow.AppendChild(NTWorkingCell);
                                                    NTWorkingCell.InnerText = msg;

                                                    msg = "";
                                                    if (nodx1.Attributes.GetNamedItem("num_muri_NONverificati") != null)
                                                        msg = nodx1.Attributes.GetNamedItem("num_muri_NONverificati").Value;
                                                    msgcellspan = "";
                                                    if (nodx1.Attributes.GetNamedItem("num_muri_verificati") != null)
                                                        msgcellspan = nodx1.Attributes.GetNamedItem("num_muri_verificati").Value;

                                                    NTWorkingCell = currMainXmlDocMRelazione.CreateElement("td");
                                                    ((XmlElement)NTWorkingCell).SetAttribute("align", "center");
                                                    nRow.AppendChild(NTWorkingCell);
                                                    NTWorkingCell.InnerText = msg;
                                                    if ((msg != "") && (msgcellspan != ""))
                                                        NTWorkingCell.InnerText = msg + " su " + msgcellspan;

                                                    msg = "";
                                                    if (nodx1.Attributes.GetNamedItem("verifica") != null)
                                                        msg = nodx1.Attributes.GetNamedItem("verifica").Value;

                                                    NTWorkingCell = currMainXmlDocMRelazione.CreateElement("td");
                                                    ((XmlElement)NTWorkingCell).SetAttribute("align", "center");
                                                    nRow.AppendChild(NTWorkingCell);
                                                    NTWorkingCell.InnerText = msg;
                                                }
                                                if (debug)
                                                    MessageBox.Show("step 255");

                                            }
                                        }
                                        //travi collegamento muri a taglio c.a.
                                        xls = xn.SelectNodes("VERIFICA_TraviCollMurTag");
                                        if (debug) MessageBox.Show("step 256");
                                        // Coupling beams of shear walls follow the same layout,
                                        // using num_travi_NONverificate and num_travi_verificate.
                                        if (xls.Count > 0)
                                        {
                                            nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                            nTabella.AppendChild(nRow);
                                            //**agg titolo
                                            NTWorkingCell = currMainXmlDocMRelazione.CreateElement("td");
                                            nRow.AppendChild(NTWorkingCell);
                                            NTWorkingCell.InnerText = "Travi di collegamento muri a taglio in c.a.";
                                            ((XmlElement)NTWorkingCell).SetAttribute("align", "left");
                                            ((XmlElement)NTWorkingCell).SetAttribute("font", "bold");

                                            if (xls.Count == 1)
                                            {
                                                nodo = xls[0];
                                                msg = "";
                                                if (nodo.Attributes.GetNamedItem("SL") != null)
                                                    msg = nodo.Attributes.GetNamedItem("SL").Value;

                                                NTWorkingCell = currMainXmlDocMRelazione.CreateElement("td");
                                                ((XmlElement)NTWorkingCell).SetAttribute("align", "center");
                                                nRow.AppendChild(NTWorkingCell);
                                                NTWorkingCell.InnerText = msg;

                                                msg = "";
                                                if (nodo.Attributes.GetNamedItem("num_travi_NONverificate") != null)
                                                    msg = nodo.Attributes.GetNamedItem("num_travi_NONverificate").Value;
                                                msgcellspan = "";
                                                if (nodo.Attributes.GetNamedItem("num_travi_verificate") != null)
                                                    msgcellspan = nodo.Attributes.GetNamedItem("num_travi_verificate").Value;

                                                NTWorkingCell = currMainXmlDocMRelazione.CreateElement("td");
                                                ((XmlElement)NTWorkingCell).SetAttribute("align", "center");
                                                nRow.AppendChild(NTWorkingCell);
                                                NTWorkingCell.InnerText = msg;
                                                // For example, 1 non-verified and 8 verified beams
                                                // read "1 su 8". If either attribute is missing,
                                                // only the first value, or nothing, is shown.
                                                if ((msg != "") && (msgcellspan != ""))
                                                    NTWorkingCell.InnerText = msg + " su " + msgcellspan;

                                                msg = "";
                                                if (nodo.Attributes.GetNamedItem("verifica") != null)
                                                    msg = nodo.Attributes.GetNamedItem("verifica").Value;

                                                NTWorkingCell = currMainXmlDocMRelazione.CreateElement("td");
                                                ((XmlElement)NTWorkingCell).SetAttribute("align", "center");
                                                nRow.AppendChild(NTWorkingCell);
                                                NTWorkingCell.InnerText = msg;
                                            }
                                            else
                                            {
                                                foreach (XmlNode nodx1 in xls)
                                                {
                                                    nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                                    nTabella.AppendChild(nRow);
                                                    NTWorkingCell = currMainXmlDocMRelazione.CreateElement("td");
                                                    nRow.AppendChild(NTWorkingCell);

                                                    msg = "";
                                                    if (nodx1.Attributes.GetNamedItem("SL") != null)
                                                        msg = nodx1.Attributes.GetNamedItem("SL").Value;

                                                    NTWorkingCell = currMainXmlDocMRelazione.CreateElement("td");
                                                    ((XmlElement)NTWorkingCell).SetAttribute("align", "center");
                                                    nRow.AppendChild(NTWorkingCell);
                                                    NTWorkingCell.InnerText = msg;

                                                    msg = "";
                                                    if (nodx1.Attributes.GetNamedItem("num_travi_NONverificate") != null)
                                                        msg = nodx1.Attributes.GetNamedItem("num_travi_NONverificate").Value;
                                                    msgcellspan = "";
                                                    if (nodx1.Attributes.GetNamedItem("num_travi_verificate") != null)
                                                        msgcellspan = nodx1.Attributes.GetNamedItem("num_travi_verificate").Value;

                                                    NTWorkingCell = currMainXmlDocMRelazione.CreateElement("td");
                                                    ((XmlElement)NTWorkingCell).SetAttribute("align", "center");
                                                    nRow.AppendChild(NTWorkingCell);
                                                    NTWorkingCell.InnerText = msg;
                                                    if ((msg != "") && (msgcellspan != ""))
                                                        NTWorkingCell.InnerText = msg + " su " + msgcellspan;

                                                    msg = "";
                                                    if (nodx1.Attributes.GetNamedItem("verifica") != null)
                                                        msg = nodx1.Attributes.GetNamedItem("verifica").Value;

                                                    NTWorkingCell = currMainXmlDocMRelazione.CreateElement("td");
                                                    ((XmlElement)NTWorkingCell).SetAttribute("align", "center");
                                                    nRow.AppendChild(NTWorkingCell);
                                                    NTWorkingCell.InnerText = msg;
                                                }
                                            }

                                        }
                                        //shells  9.2.01.33 
                                        if (debug) MessageBox.Show("step 257");
                                        // Lightly reinforced walls (shells) get a heading row. CDS
                                        // gives only num_shells_tot for them.
                                        xls = xn.SelectNodes("VERIFICA_SHELLS");
                                        if (xls.Count > 0)
                                        {
                                            nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                            nTabella.AppendChild(nRow);
                                            NTWorkingCell = currMainXmlDocMRelazione.CreateElement("td");
                                            nRow.AppendChild(NTWorkingCell);
                                            NTWorkingCell.InnerText = "Pareti estese debolmente armate in c.a.";
                                            ((XmlElement)NTWorkingCell).SetAttribute("align", "left");
                                            ((XmlElement)NTWorkingCell).SetAttribute("font", "bold");

                                            if (xls.Count == 1)
                                            {
                                                nodo = xls[0];
                                                msg = "";
                                                if (nodo.Attributes.GetNamedItem("SL") != null)
                                                    msg = nodo.Attributes.GetNamedItem("SL").Value;

                                                NTWorkingCell = currMainXmlDocMRelazione.CreateElement("td");
                                                ((XmlElement)NTWorkingCell).SetAttribute("align", "center");
                                                nRow.AppendChild(NTWorkingCell);
                                                NTWorkingCell.InnerText = msg;

                                                msg = "";
                                                if (nodo.Attributes.GetNamedItem("num_shells_tot") != null)
                                                    msg = nodo.Attributes.GetNamedItem("num_shells_tot").Value;
                                                // The non-verified count is fixed at "0", so the
                                                // cell reads "0 su N" with N from num_shells_tot,
                                                // for example "0 su 24". When the total is missing,
                                                // the cell is empty.
                                                msgcellspan = "0";


                                                NTWorkingCell = currMainXmlDocMRelazione.CreateElement("td");
                                                ((XmlElement)NTWorkingCell).SetAttribute("align", "center");
                                                nRow.AppendChild(NTWorkingCell);
                                                NTWorkingCell.InnerText = msg;
                                                if ((msg != "") && (msgcellspan != ""))
                                                    NTWorkingCell.InnerText = msgcellspan + " su " + msg;

                                                // The status defaults to "Verifica" when CDS gives
                                                // no verifica attribute.
                                                msg = "Verifica";
                                                if (nodo.Attributes.GetNamedItem("verifica") != null)
                                                    msg = nodo.Attributes.GetNamedItem("verifica").Value;

                                                NTWorkingCell = currMainXmlDocMRelazione.CreateElement("td");
                                                ((XmlElement)NTWorkingCell).SetAttribute("align", "center");
                                                nRow.AppendChild(NTWorkingCell);
                                                NTWorkingCell.InnerText = msg;
                                            }
                                            else
                                            {
                                                foreach (XmlNode nodx1 in xls)
                                                {
                                                    nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                                    nTabella.AppendChild(nRow);
                                                    NTWorkingCell = currMainXmlDocMRelazione.CreateElement("td");
                                                    nRow.AppendChild(NTWorkingCell);

                                                    msg = "";
                                                    if (nodx1.Attributes.GetNamedItem("SL") != null)
                                                        msg = nodx1.Attributes.GetNamedItem("SL").Value;

                                                    NTWorkingCell = currMainXmlDocMRelazione.CreateElement("td");
                                                    ((XmlElement)NTWorkingCell).SetAttribute("align", "center");
                                                    nRow.AppendChild(NTWorkingCell);
                                                    NTWorkingCell.InnerText = msg;

                                                    msg = "";
                                                    if (nodx1.Attributes.GetNamedItem("num_shells_tot") != null)
                                                        msg = nodx1.Attributes.GetNamedItem("num_shells_tot").Value;
                                                    msgcellspan = "0";

                                                    NTWorkingCell = currMainXmlDocMRelazione.CreateElement("td");
                                                    ((XmlElement)NTWorkingCell).SetAttribute("align", "center");
                                                    nRow.AppendChild(NTWorkingCell);
                                                    NTWorkingCell.InnerText = msg;
                                                    if ((msg != "") && (msgcellspan != ""))
                                                        NTWorkingCell.InnerText = msgcellspan + " su " + msg;

                                                    msg = "Verifica";
                                                    if (nodx1.Attributes.GetNamedItem("verifica") != null)
                                                        msg = nodx1.Attributes.GetNamedItem("verifica").Value;

                                                    NTWorkingCell = currMainXmlDocMRelazione.CreateElement("td");
                                                    ((XmlElement)NTWorkingCell).SetAttribute("align", "center");
                                                    nRow.AppendChild(NTWorkingCell);
                                                    NTWorkingCell.InnerText = msg;
                                                }
                                            }

                                        }
                                        if (debug) MessageBox.Show("step 258");
                                        //piastre  9.2.01.35 
                                        xls = xn.SelectNodes("VERIFICA_PIASTRE");
                                        // Plates and rafts use the same layout as shells, with
                                        // num_piastre_tot as the total and the non-verified count
                                        // fixed at "0".
                                        if (xls.Count > 0)
                                        {
                                            nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                            nTabella.AppendChild(nRow);
                                            NTWorkingCell = currMainXmlDocMRelazione.CreateElement("td");
                                            nRow.AppendChild(NTWorkingCell);
                                            NTWorkingCell.InnerText = "piastre e platee in c.a.";
                                            ((XmlElement)NTWorkingCell).SetAttribute("align", "left");
                                            ((XmlElement)NTWorkingCell).SetAttribute("font", "bold");

                                            if (xls.Count == 1)
                                            {
                                                nodo = xls[0];
                                                msg = "";
                                                if (nodo.Attributes.GetNamedItem("SL") != null)
                                                    msg = nodo.Attributes.GetNamedItem("SL").Value;

                                                NTWorkingCell = currMainXmlDocMRelazione.CreateElement("td");
                                                ((XmlElement)NTWorkingCell).SetAttribute("align", "center");
                                                nRow.AppendChild(NTWorkingCell);
                                                NTWorkingCell.InnerText = msg;

                                                msg = "";
                                                if (nodo.Attributes.GetNamedItem("num_piastre_tot") != null)
                                                    msg = nodo.Attributes.GetNamedItem("num_piastre_tot").Value;
                                                msgcellspan = "0";


                                                NTWorkingCell = currMainXmlDocMRelazione.CreateElement("td");
                                                ((XmlElement)NTWorkingCell).SetAttribute("align", "center");
                                                nRow.AppendChild(NTWorkingCell);
                                                NTWorkingCell.InnerText = msg;
                                                if ((msg != "") && (msgcellspan != ""))
                                                    NTWorkingCell.InnerText = msgcellspan + " su " + msg;

                                                msg = "Verifica";
                                                if (nodo.Attributes.GetNamedItem("verifica") != null)
                                                    msg = nodo.Attributes.GetNamedItem("verifica").Value;

                                                NTWorkingCell = currMainXmlDocMRelazione.CreateElement("td");
                                                ((XmlElement)NTWorkingCell).SetAttribute("align", "center");
                                                nRow.AppendChild(NTWorkingCell);
                                                NTWorkingCell.InnerText = msg;
                                            }
                                            else
                                            {
                                                foreach (XmlNode nodx1 in xls)
                                                {
                                                    nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                                    nTabella.AppendChild(nRow);
                                                    NTWorkingCell = currMainXmlDocMRelazione.CreateElement("td");
                                                    nRow.AppendChild(NTWorkingCell);

                                                    msg = "";
                                                    if (nodx1.Attributes.GetNamedItem("SL") != null)
                                                        msg = nodx1.Attributes.GetNamedItem("SL").Value;

                                                    NTWorkingCell = currMainXmlDocMRelazione.CreateElement("td");
                                                    ((XmlElement)NTWorkingCell).SetAttribute("align", "center");
                                                    nRow.AppendChild(NTWorkingCell);
                                                    NTWorkingCell.InnerText = msg;

                                                    msg = "";
                                                    if (nodx1.Attributes.GetNamedItem("num_piastre_tot") != null)
                                                        msg = nodx1.Attributes.GetNamedItem("num_piastre_tot").Value;
                                                    msgcellspan = "0";

                                                    NTWorkingCell = currMainXmlDocMRelazione.CreateElement("td");
                                                    ((XmlElement)NTWorkingCell).SetAttribute("align", "center");
                                                    nRow.AppendChild(NTWorkingCell);
                                                    NTWorkingCell.InnerText = msg;
                                                    if ((msg != "") && (msgcellspan != ""))
                                                        NTWorkingCell.InnerText = msgcellspan + " su " + msg;

                                                    msg = "Verifica";
                                                    if (nodx1.Attributes.GetNamedItem("verifica") != null)
                                                        msg = nodx1.Attributes.GetNamedItem("verifica").Value;

                                                    NTWorkingCell = currMainXmlDocMRelazione.CreateElement("td");
                                                    ((XmlElement)NTWorkingCell).SetAttribute("align", "center");
                                                    nRow.AppendChild(NTWorkingCell);
                                                    NTWorkingCell.InnerText = msg;
                                                }
                                            }

                                        }

                                        //aggiorna immagini
                                        if (debug) MessageBox.Show("step 259");
                                        // Images of type "verifica struttura" are appended after
                                        // the table, in the order of Progetto.Immagini.
                                        foreach (clImg img in Progetto.Immagini)
                                        {
                                            if (img.tipo == "verifica struttura")
                                            {
                                                //CREA AGGIUNGE IMMAGINE
                                                XmlNode immagine = currMainXmlDocMRelazione.CreateElement("immagine");
                                                if (System.IO.File.Exists(img.fullfilename))
                                                {
                                                    ((XmlElement)immagine).SetAttribute("fullfilename", img.fullfilename);
                                                    ((XmlElement)immagine).SetAttribute("titolo", img.titolo);
                                                    ((XmlElement)immagine).SetAttribute("nome", img.nome);
                                                    paragrafoVTensSett.AppendChild(immagine);
                                                }
                                            }
                                        }
                                        if (debug) MessageBox.Show("step 25");

                                    }

                                }
                            }

                        }
                    }
                    #endregion

                    #region PARAGRAFO SINTESI CALCOLI MURATORI - complesso => imposta parag. 2.5

                    // The masonry paragraph is searched from the document root at depths 0 to 4,
                    // not only under the synthesis subchapter, so it is handled wherever the
                    // template places it.
                    paragrafoVTensSett = null;
                    rifname = "";
                    for (ncomp = 0; ncomp < 5; ncomp++)
                    {
                        rif = "descendant::" + rifname + "*[@nome='par_sintris_08_Murature_01']";
                        paragrafoVTensSett = mainNodeDocumento.SelectSingleNode(rif);
                        if (paragrafoVTensSett != null)
                            break;
                        rifname += "*/";
                    }
                    if (paragrafoVTensSett != null)
                    {
                        // Without the masonry results file the paragraph is removed through its
                        // own parent.
                        if (File.Exists(fileCDSxml_murature) == false)
                        {
                            paragrafoVTensSett.ParentNode.RemoveChild(paragrafoVTensSett);

                        }
                        else
                        {
                            cdsData.Load(fileCDSxml_murature);
                            cdsFileRootNode = cdsData.ChildNodes[cdsData.ChildNodes.Count - 1];
                            if (cdsFileRootNode != null)
                            {
                                XmlNode xxxx;
                                // All masonry output is read from the MINIMI element. Without it
                                // the paragraph stays as it is in the template.
                                xxxx = cdsFileRootNode.SelectSingleNode("MINIMI");
                                if (xxxx != null)
                                {
                                    // The "VERIFICHE STATICHE" heading is added when at least one
                                    // of the five static checks has esiste='si'.
                                    bool flagStaticaMurature = false;

                                    //verifiche statiche
                                    if (xxxx.SelectSingleNode("VERIFICA_STATICA_FLESSIONE_shell[@esiste='si']") != null)
                                        flagStaticaMurature = true;
                                    if (xxxx.SelectSingleNode("VERIFICA_STATICA_PRESSOFLESSIONE[@esiste='si']") != null)
                                        flagStaticaMurature = true;
                                    if (xxxx.SelectSingleNode("VERIFICA_STATICA_FLESSIONE_aste[@esiste='si']") != null)
                                        flagStaticaMurature = true;
                                    if (xxxx.SelectSingleNode("VERIFICA_STATICA_TESTA_MEZZERIA[@esiste='si']") != null)
                                        flagStaticaMurature = true;
                                    if (xxxx.SelectSingleNode("VERIFICA_STATICA_PIEDE[@esiste='si']") != null)
                                        flagStaticaMurature = true;


                                    if (flagStaticaMurature)
                                    {
                                        nTesto = currMainXmlDocMRelazione.CreateElement("testo");
                                        paragrafoVTensSett.AppendChild(nTesto);
                                        ((XmlElement)nTesto).SetAttribute("nome", "Testo_sintris_08_Murature_01_VerSisOrt_shell_01");
                                        ((XmlElement)nTesto).SetAttribute("font", "bold");
                                        msg = "VERIFICHE STATICHE";
                                        nTesto.InnerText = msg;
                                    }
                                    //esegui le tabelle
                                    xnPrinter = xxxx.SelectSingleNode("VERIFICA_STATICA_FLESSIONE_shell");
                                    // Each static check, when esiste is "si", adds a bold name
                                    // text and an italic description with '|' turned into line
                                    // breaks. It then adds a small status table and passes that
                                    // table to func_xml_carica_tabella_FileAux.
                                    if (xnPrinter != null)
                                    {
                                        if (xnPrinter.Attributes.GetNamedItem("esiste") != null)
                                        {
                                            msg = xnPrinter.Attributes.GetNamedItem("esiste").Value;
                                            if (msg == "si")
                                            {
                                                msg1 = "";
                                                if (xnPrinter.Attributes.GetNamedItem("nome") != null)
                                                {
                                                    msg1 = xnPrinter.Attributes.GetNamedItem("nome").Value;
                                                    if (msg1 != "")
                                                    {
                                                        nTesto = currMainXmlDocMRelazione.CreateElement("testo");
                                                        paragrafoVTensSett.AppendChild(nTesto);
                                                        ((XmlElement)nTesto).SetAttribute("nome", "Testo_sintris_08_Murature_01_VerStaFless_shell_01");
                                                        ((XmlElement)nTesto).SetAttribute("font", "bold");
                                                        nTesto.InnerText = msg1.Replace("|", finale);
                                                    }
                                                }

                                                msg1 = "";
                                                if (xnPrinter.Attributes.GetNamedItem("descrizione") != null)
                                                {
                                                    msg1 = xnPrinter.Attributes.GetNamedItem("descrizione").Value;
                                                    if (msg1 != "")
                                                    {
                                                        nTesto = currMainXmlDocMRelazione.CreateElement("testo");
                                                        paragrafoVTensSett.AppendChild(nTesto);
                                                        ((XmlElement)nTesto).SetAttribute("nome", "Testo_sintris_08_Murature_01_VerStatFless_shell_02");
                                                        ((XmlElement)nTesto).SetAttribute("font", "italic");
                                                        nTesto.InnerText = msg1.Replace("|", finale);
                                                    }
                                                }
                                                //**agg titolo tabella principale
                                                nTabella = currMainXmlDocMRelazione.CreateElement("tabella");
                                                paragrafoVTensSett.AppendChild(nTabella);
                                                // This table has two rows: status, then non-verified
                                                // over total sections.
                                                int rows = 1 + 1;
                                                int cols = 2;
                                                ((XmlElement)nTabella).SetAttribute("rows", (rows).ToString());
                                                ((XmlElement)nTabella).SetAttribute("cols", (cols).ToString());
                                                ((XmlElement)nTabella).SetAttribute("colsw", "180|100");
                                                ((XmlElement)nTabella).SetAttribute("nome", "Tab_sintris_08_Murature_01_VerStatFless_shell");
                                                ((XmlElement)nTabella).SetAttribute("outlineborder", "2");
                                                ((XmlElement)nTabella).SetAttribute("titolo", "Tabella Sintesi risultati Ver Stat. Fless. elem. shell");
                                                ((XmlElement)nTabella).SetAttribute("rndname", rnd.Next().ToString());

                                                //load table header 
                                                nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                                nTabella.AppendChild(nRow);
                                                // When the check has no valore attribute, the status
                                                // cell shows "N/A".
                                                msg = "<td>status verifica</td>";
                                                msg1 = "N/A";
                                                if (xnPrinter.Attributes.GetNamedItem("valore") != null)
                                                    msg1 = xnPrinter.Attributes.GetNamedItem("valore").Value;
                                                msg += "<td font=\"bold\">" + msg1 + "</td>";
                                                nRow.InnerXml = msg;

                                                nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                                nTabella.AppendChild(nRow);
                                                msg = "<td>num. sez. non ver/num. sez. tot.</td>";
                                                // The sections cell reads "telai_NO_Verif /
                                                // telai_totali", for example "1 / 12".
                                                msg1 = "N/A";
                                                if (xnPrinter.SelectSingleNode("telai_NO_Verif") != null)
                                                    msg1 = xnPrinter.SelectSingleNode("telai_NO_Verif").InnerText + " / ";
                                                if (xnPrinter.SelectSingleNode("telai_totali") != null)
                                                    msg1 += xnPrinter.SelectSingleNode("telai_totali").InnerText;
                                                msg += "<td>" + msg1 + "</td>";
                                                nRow.InnerXml = msg;
                                                //ogni riga di risultati per ogni
                                                func_xml_carica_tabella_FileAux(nTabella);
                                            }
                                        }
                                    }
                                    // The combined bending and compression check on shells uses
                                    // the same layout as the bending one.
                                    xnPrinter = xxxx.SelectSingleNode("VERIFICA_STATICA_PRESSOFLESSIONE");
                                    if (xnPrinter != null)
                                    {
                                        if (xnPrinter.Attributes.GetNamedItem("esiste") != null)
                                        {
                                            msg = xnPrinter.Attributes.GetNamedItem("esiste").Value;
                                            if (msg == "si")
                                            {
                                                msg1 = "";
                                                if (xnPrinter.Attributes.GetNamedItem("nome") != null)
                                                {
                                                    msg1 = xnPrinter.Attributes.GetNamedItem("nome").Value;
                                                    if (msg1 != "")
                                                    {
                                                        nTesto = currMainXmlDocMRelazione.CreateElement("testo");
                                                        paragrafoVTensSett.AppendChild(nTesto);
                                                        ((XmlElement)nTesto).SetAttribute("nome", "Testo_sintris_08_Murature_01_VerStaPressFless_shell_01");
                                                        ((XmlElement)nTesto).SetAttribute("font", "bold");
                                                        nTesto.InnerText = msg1.Replace("|", finale);
                                                    }
                                                }

                                                msg1 = "";
                                                if (xnPrinter.Attributes.GetNamedItem("descrizione") != null)
                                                {
                                                    msg1 = xnPrinter.Attributes.GetNamedItem("descrizione").Value;
                                                    if (msg1 != "")
                                                    {
                                                        nTesto = currMainXmlDocMRelazione.CreateElement("testo");
                                                        paragrafoVTensSett.AppendChild(nTesto);
                                                        ((XmlElement)nTesto).SetAttribute("nome", "Testo_sintris_08_Murature_01_VerStatPressFless_shell_02");
                                                        ((XmlElement)nTesto).SetAttribute("font", "italic");
                                                        nTesto.InnerText = msg1.Replace("|", finale);
                                                    }
                                                }
                                                //**agg titolo tabella principale

                                                nTabella = currMainXmlDocMRelazione.CreateElement("tabella");
                                                paragrafoVTensSett.AppendChild(nTabella);
                                                // Two rows: status, then non-verified over total
                                                // sections, as in the bending table.
                                                int rows = 1 + 1;
                                                int cols = 2;
                                                ((XmlElement)nTabella).SetAttribute("rows", (rows).ToString());
                                                ((XmlElement)nTabella).SetAttribute("cols", (cols).ToString());
                                                ((XmlElement)nTabella).SetAttribute("colsw", "180|100");
                                                ((XmlElement)nTabella).SetAttribute("nome", "Tab_sintris_08_Murature_01_VerStatPressFless_shell");
                                                ((XmlElement)nTabella).SetAttribute("outlineborder", "2");
                                                ((XmlElement)nTabella).SetAttribute("titolo", "Tabella Sintesi risultati Ver Stat. Presso-Fless. elem. shell");
                                                ((XmlElement)nTabella).SetAttribute("rndname", rnd.Next().ToString());

                                                //load table header 
                                                nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                                nTabella.AppendChild(nRow);
                                                msg = "<td>status verifica</td>";
                                                msg1 = "N/A";
                                                if (xnPrinter.Attributes.GetNamedItem("valore") != null)
                                                    msg1 = xnPrinter.Attributes.GetNamedItem("valore").Value;
                                                msg += "<td font=\"bold\">" + msg1 + "</td>";
                                                nRow.InnerXml = msg;

                                                nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                                nTabella.AppendChild(nRow);
                                                msg = "<td>num. sez. non ver/num. sez. tot.</td>";
                                                msg1 = "N/A";
                                                if (xnPrinter.SelectSingleNode("telai_NO_Verif") != null)
                                                    msg1 = xnPrinter.SelectSingleNode("telai_NO_Verif").InnerText + " / ";
                                                if (xnPrinter.SelectSingleNode("telai_totali") != null)
                                                    msg1 += xnPrinter.SelectSingleNode("telai_totali").InnerText;
                                                msg += "<td>" + msg1 + "</td>";
                                                nRow.InnerXml = msg;

                                                //ogni riga di risultati per ogni
                                                func_xml_carica_tabella_FileAux(nTabella);
                                            }
                                        }
                                    }

                                    // The static bending check on beam elements gets a five-column
                                    // table. The left pair holds the check data and the right pair
                                    // describes the critical wall.
                                    xnPrinter = xxxx.SelectSingleNode("VERIFICA_STATICA_FLESSIONE_aste");
                                    if (xnPrinter != null)
                                    {
                                        if (xnPrinter.Attributes.GetNamedItem("esiste") != null)
                                        {
                                            msg = xnPrinter.Attributes.GetNamedItem("esiste").Value;
                                            if (msg == "si")
                                            {
                                                msg1 = "";
                                                if (xnPrinter.Attributes.GetNamedItem("nome") != null)
                                                {
                                                    msg1 = xnPrinter.Attributes.GetNamedItem("nome").Value;
                                                    if (msg1 != "")
                                                    {
                                                        nTesto = currMainXmlDocMRelazione.CreateElement("testo");
                                                        paragrafoVTensSett.AppendChild(nTesto);
                                                        ((XmlElement)nTesto).SetAttribute("nome", "Testo_sintris_08_Murature_01_VerStaFless_aste_01");
                                                        ((XmlElement)nTesto).SetAttribute("font", "bold");
                                                        nTesto.InnerText = msg1.Replace("|", finale);
                                                    }
                                                }

                                                msg1 = "";
                                                if (xnPrinter.Attributes.GetNamedItem("descrizione") != null)
                                                {
                                                    msg1 = xnPrinter.Attributes.GetNamedItem("descrizione").Value;
                                                    if (msg1 != "")
                                                    {
                                                        nTesto = currMainXmlDocMRelazione.CreateElement("testo");
                                                        paragrafoVTensSett.AppendChild(nTesto);
                                                        ((XmlElement)nTesto).SetAttribute("nome", "Testo_sintris_08_Murature_01_VerStaFless_aste_02");
                                                        ((XmlElement)nTesto).SetAttribute("font", "italic");
                                                        nTesto.InnerText = msg1.Replace("|", finale);
                                                    }
                                                }
                                                //**agg titolo tabella principale

                                                nTabella = currMainXmlDocMRelazione.CreateElement("tabella");
                                                paragrafoVTensSett.AppendChild(nTabella);
                                                // Five rows by five columns. The middle column is
                                                // left blank as a spacer.
                                                int rows = 4 + 1;
                                                int cols = 4 + 1;
                                                ((XmlElement)nTabella).SetAttribute("rows", (rows).ToString());
                                                ((XmlElement)nTabella).SetAttribute("cols", (cols).ToString());
                                                ((XmlElement)nTabella).SetAttribute("colsw", "100|80|30|150|80");
                                                ((XmlElement)nTabella).SetAttribute("nome", "Tab_sintris_08_Murature_01_VerGlobSLU_aste");
                                                ((XmlElement)nTabella).SetAttribute("outlineborder", "2");
                                                ((XmlElement)nTabella).SetAttribute("titolo", "Tabella Sintesi risultati Ver Sism. Globali SLU elem. aste");
                                                ((XmlElement)nTabella).SetAttribute("rndname", rnd.Next().ToString());

                                                //load table header 
                                                nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                                nTabella.AppendChild(nRow);
                                                // Each row is written with five td cells. A merged
                                                // cell is followed by blank cells so the count stays
                                                // five.
                                                msg = "<td merge=\"2\" font=\"bold\">dati verifica</td>";
                                                msg += "<td></td>";
                                                msg += "<td></td>";
                                                msg += "<td merge=\"2\" font=\"bold\">dati maschio murario critico</td>";
                                                msg += "<td></td>";
                                                nRow.InnerXml = msg;

                                                nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                                nTabella.AppendChild(nRow);
                                                msg = "<td>status verifica</td>";
                                                msg1 = "N/A";
                                                if (xnPrinter.Attributes.GetNamedItem("valore") != null)
                                                    msg1 = xnPrinter.Attributes.GetNamedItem("valore").Value;
                                                // The status keeps only the text before the first
                                                // "(". Anything containing "non ver", in any case,
                                                // becomes "NON VERIFICA". For example, "NON
                                                // Verificato (c.sic 0.8)" becomes "NON VERIFICA".
                                                string msg1x = msg1;
                                                msg1 = msg1x.Split('(')[0].Trim();
                                                if (msg1.ToLower().Contains("non ver"))
                                                    msg1 = "NON VERIFICA";
                                                msg += "<td font=\"bold\">" + msg1 + "</td>";
                                                msg += "<td></td>";
                                                msg += "<td>muro numero</td>";
                                                // Missing wall data is shown as "-", so the
                                                // critical-wall column is never empty.
                                                msg1 = "-";
                                                if (xnPrinter.SelectSingleNode("muro_num") != null)
                                                    msg1 = xnPrinter.SelectSingleNode("muro_num").InnerText;
                                                msg += "<td>" + msg1.Trim() + "</td>";
                                                nRow.InnerXml = msg;

                                                nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                                nTabella.AppendChild(nRow);
                                                msg = "<td>coeff. sic. minimo</td>";
                                                msg1 = "N/A";
                                                if (xnPrinter.SelectSingleNode("coeff_sic") != null)
                                                    msg1 = xnPrinter.SelectSingleNode("coeff_sic").InnerText;
                                                msg += "<td font=\"bold\">" + msg1 + "</td>";
                                                msg += "<td></td>";
                                                msg += "<td>quota [m]</td>";
                                                msg1 = "-";
                                                if (xnPrinter.SelectSingleNode("quota") != null)
                                                    msg1 = xnPrinter.SelectSingleNode("quota").InnerText;
                                                msg += "<td>" + msg1.Trim() + "</td>";
                                                nRow.InnerXml = msg;

                                                nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                                nTabella.AppendChild(nRow);
                                                msg = "<td></td>";
                                                msg += "<td></td>";
                                                msg += "<td></td>";
                                                msg += "<td>numero muri NON verificati</td>";
                                                msg1 = "-";
                                                if (xnPrinter.SelectSingleNode("num_muri_NO_VER") != null)
                                                    msg1 = xnPrinter.SelectSingleNode("num_muri_NO_VER").InnerText;
                                                msg += "<td>" + msg1.Trim() + "</td>";
                                                nRow.InnerXml = msg;

                                                nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                                nTabella.AppendChild(nRow);
                                                // The note spans the remaining columns through merge
                                                // = "4". The three blank cells after it keep each
                                                // row at five cells.
                                                msg = "<td>note</td>";
                                                msg1 = "";
                                                if (xnPrinter.Attributes.GetNamedItem("nota") != null)
                                                    msg1 = xnPrinter.Attributes.GetNamedItem("nota").Value;
                                                msg += "<td merge=\"4\">" + msg1.Trim() + "</td>";
                                                msg += "<td></td>";
                                                msg += "<td></td>";
                                                msg += "<td></td>";
                                                nRow.InnerXml = msg;

                                                //ogni riga di risultati per ogni
                                                func_xml_carica_tabella_FileAux(nTabella);
                                            }
                                        }
                                    }
                                    // The head/mid-height static check uses the two-row layout and
                                    // the text names of the combined bending check.
                                    xnPrinter = xxxx.SelectSingleNode("VERIFICA_STATICA_TESTA_MEZZERIA");
                                    if (xnPrinter != null)
                                    {
                                        if (xnPrinter.Attributes.GetNamedItem("esiste") != null)
                                        {
                                            msg = xnPrinter.Attributes.GetNamedItem("esiste").Value;
                                            if (msg == "si")
                                            {
                                                msg1 = "";
                                                if (xnPrinter.Attributes.GetNamedItem("nome") != null)
                                                {
                                                    msg1 = xnPrinter.Attributes.GetNamedItem("nome").Value;
                                                    if (msg1 != "")
                                                    {
                                                        nTesto = currMainXmlDocMRelazione.CreateElement("testo");
                                                        paragrafoVTensSett.AppendChild(nTesto);
                                                        ((XmlElement)nTesto).SetAttribute("nome", "Testo_sintris_08_Murature_01_VerStaPressFless_shell_01");
                                                        ((XmlElement)nTesto).SetAttribute("font", "bold");
                                                        nTesto.InnerText = msg1.Replace("|", finale);
                                                    }
                                                }

                                                msg1 = "";
                                                if (xnPrinter.Attributes.GetNamedItem("descrizione") != null)
                                                {
                                                    msg1 = xnPrinter.Attributes.GetNamedItem("descrizione").Value;
                                                    if (msg1 != "")
                                                    {
                                                        nTesto = currMainXmlDocMRelazione.CreateElement("testo");
                                                        paragrafoVTensSett.AppendChild(nTesto);
                                                        ((XmlElement)nTesto).SetAttribute("nome", "Testo_sintris_08_Murature_01_VerStatPressFless_shell_02");
                                                        ((XmlElement)nTesto).SetAttribute("font", "italic");
                                                        nTesto.InnerText = msg1.Replace("|", finale);
                                                    }
                                                }
                                                //**agg titolo tabella principale

                                                nTabella = currMainXmlDocMRelazione.CreateElement("tabella");
                                                paragrafoVTensSett.AppendChild(nTabella);
                                                int rows = 1 + 1;
                                                int cols = 2;
                                                ((XmlElement)nTabella).SetAttribute("rows", (rows).ToString());
                                                ((XmlElement)nTabella).SetAttribute("cols", (cols).ToString());
                                                ((XmlElement)nTabella).SetAttribute("colsw", "180|100");
                                                ((XmlElement)nTabella).SetAttribute("nome", "Tab_sintris_08_Murature_01_VerStatTestaMezzeria");
                                                ((XmlElement)nTabella).SetAttribute("outlineborder", "2");
                                                ((XmlElement)nTabella).SetAttribute("titolo", "Tabella Sintesi risultati Ver Stat. Testa-Mezzeria");
                                                ((XmlElement)nTabella).SetAttribute("rndname", rnd.Next().ToString());

                                                //load table header 
                                                nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                                nTabella.AppendChild(nRow);
                                                msg = "<td>status verifica</td>";
                                                msg1 = "N/A";
                                                if (xnPrinter.Attributes.GetNamedItem("valore") != null)
                                                    msg1 = xnPrinter.Attributes.GetNamedItem("valore").Value;
                                                msg += "<td font=\"bold\">" + msg1 + "</td>";
                                                nRow.InnerXml = msg;

                                                nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                                nTabella.AppendChild(nRow);
                                                msg = "<td>num. sez. non ver/num. sez. tot.</td>";
                                                msg1 = "N/A";
                                                if (xnPrinter.SelectSingleNode("telai_NO_Verif") != null)
                                                    msg1 = xnPrinter.SelectSingleNode("telai_NO_Verif").InnerText + " / ";
                                                if (xnPrinter.SelectSingleNode("telai_totali") != null)
                                                    msg1 += xnPrinter.SelectSingleNode("telai_totali").InnerText;
                                                msg += "<td>" + msg1 + "</td>";
                                                nRow.InnerXml = msg;

                                                //ogni riga di risultati per ogni
                                                func_xml_carica_tabella_FileAux(nTabella);
                                            }
                                        }
                                    }
                                    // The base static check uses the two-row layout with its own
                                    // text and table names.
                                    xnPrinter = xxxx.SelectSingleNode("VERIFICA_STATICA_PIEDE");
                                    if (xnPrinter != null)
                                    {
                                        if (xnPrinter.Attributes.GetNamedItem("esiste") != null)
                                        {
                                            msg = xnPrinter.Attributes.GetNamedItem("esiste").Value;
                                            if (msg == "si")
                                            {
                                                msg1 = "";
                                                if (xnPrinter.Attributes.GetNamedItem("nome") != null)
                                                {
                                                    msg1 = xnPrinter.Attributes.GetNamedItem("nome").Value;
                                                    if (msg1 != "")
                                                    {
                                                        nTesto = currMainXmlDocMRelazione.CreateElement("testo");
                                                        paragrafoVTensSett.AppendChild(nTesto);
                                                        ((XmlElement)nTesto).SetAttribute("nome", "Testo_sintris_08_Murature_01_VerStaPiede_01");
                                                        ((XmlElement)nTesto).SetAttribute("font", "bold");
                                                        nTesto.InnerText = msg1.Replace("|", finale);
                                                    }
                                                }

                                                msg1 = "";
                                                if (xnPrinter.Attributes.GetNamedItem("descrizione") != null)
                                                {
                                                    msg1 = xnPrinter.Attributes.GetNamedItem("descrizione").Value;
                                                    if (msg1 != "")
                                                    {
                                                        nTesto = currMainXmlDocMRelazione.CreateElement("testo");
                                                        paragrafoVTensSett.AppendChild(nTesto);
                                                        ((XmlElement)nTesto).SetAttribute("nome", "Testo_sintris_08_Murature_01_VerStatPiede_02");
                                                        ((XmlElement)nTesto).SetAttribute("font", "italic");
                                                        nTesto.InnerText = msg1.Replace("|", finale);
                                                    }
                                                }
                                                //**agg titolo tabella principale
                                                nTabella = currMainXmlDocMRelazione.CreateElement("tabella");
                                                paragrafoVTensSett.AppendChild(nTabella);
                                                int rows = 1 + 1;
                                                int cols = 2;
                                                ((XmlElement)nTabella).SetAttribute("rows", (rows).ToString());
                                                ((XmlElement)nTabella).SetAttribute("cols", (cols).ToString());
                                                ((XmlElement)nTabella).SetAttribute("colsw", "180|100");
                                                ((XmlElement)nTabella).SetAttribute("nome", "Tab_sintris_08_Murature_01_VerStatPiede");
                                                ((XmlElement)nTabella).SetAttribute("outlineborder", "2");
                                                ((XmlElement)nTabella).SetAttribute("titolo", "Tabella Sintesi risultati Ver Stat. Piede");
                                                ((XmlElement)nTabella).SetAttribute("rndname", rnd.Next().ToString());

                                                //load table header 
                                                nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                                nTabella.AppendChild(nRow);
                                                msg = "<td>status verifica</td>";
                                                msg1 = "N/A";
                                                if (xnPrinter.Attributes.GetNamedItem("valore") != null)
                                                    msg1 = xnPrinter.Attributes.GetNamedItem("valore").Value;
                                                msg += "<td font=\"bold\">" + msg1 + "</td>";
                                                nRow.InnerXml = msg;

                                                nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                                nTabella.AppendChild(nRow);
                                                msg = "<td>num. sez. non ver/num. sez. tot.</td>";
                                                msg1 = "N/A";
                                                if (xnPrinter.SelectSingleNode("telai_NO_Verif") != null)
                                                    msg1 = xnPrinter.SelectSingleNode("telai_NO_Verif").InnerText + " / ";
                                                if (xnPrinter.SelectSingleNode("telai_totali") != null)
                                                    msg1 += xnPrinter.SelectSingleNode("telai_totali").InnerText;
                                                msg += "<td>" + msg1 + "</td>";
                                                nRow.InnerXml = msg;

                                                //ogni riga di risultati per ogni
                                                func_xml_carica_tabella_FileAux(nTabella);
                                            }
                                        }
                                    }

                                    //inserisce qui la tabella per tutti gli s.limite verificati
                                    //si svolge solo se trovati dati in sismica per muri
                                    flagStaticaMurature = false;

                                    // The "VERIFICHE SISMICHE" summary is added when any of the
                                    // five listed seismic checks has esiste='si'. The flag
                                    // variable is reused for this.
                                    if (xxxx.SelectSingleNode("VERIFICA_SISMICA_SLU_shell[@esiste='si']") != null)
                                        flagStaticaMurature = true;
                                    if (xxxx.SelectSingleNode("VERIFICA_SISMA_ORTOGONALE_shell[@esiste='si']") != null)
                                        flagStaticaMurature = true;
                                    if (xxxx.SelectSingleNode("VERIFICA_SISMICA_SLU_aste[@esiste='si']") != null)
                                        flagStaticaMurature = true;
                                    if (xxxx.SelectSingleNode("VERIFICA_SISMA_ORTOGONALE_aste[@esiste='si']") != null)
                                        flagStaticaMurature = true;
                                    if (xxxx.SelectSingleNode("VERIFICA_SISMICA_SLD_aste[@esiste='si']") != null)
                                        flagStaticaMurature = true;

                                    // valoreminimo starts at 10000, so the first seismic factor
                                    // found always replaces it. The summary table's csic, status
                                    // and tipo_ver cells are then filled by whichever check has
                                    // the lowest factor.
                                    if (flagStaticaMurature)
                                    {
                                        valoreminimo = 10000;
                                        nTesto = currMainXmlDocMRelazione.CreateElement("testo");
                                        paragrafoVTensSett.AppendChild(nTesto);
                                        ((XmlElement)nTesto).SetAttribute("nome", "Testo_sintris_08_Murature_01_VerSism_01");
                                        ((XmlElement)nTesto).SetAttribute("font", "bold");
                                        msg = "VERIFICHE SISMICHE";
                                        nTesto.InnerText = msg;

                                        nTesto = currMainXmlDocMRelazione.CreateElement("testo");
                                        paragrafoVTensSett.AppendChild(nTesto);
                                        ((XmlElement)nTesto).SetAttribute("nome", "Testo_sintris_08_Murature_01_VerSism_02");
                                        ((XmlElement)nTesto).SetAttribute("font", "");
                                        msg = "Sintesi delle verifiche sismiche effettuate per gli elementi in muratura (sono riportati i dati per la verifica con coeff. sicurezza minore)";
                                        nTesto.InnerText = msg;

                                        nTabella = currMainXmlDocMRelazione.CreateElement("tabella");
                                        paragrafoVTensSett.AppendChild(nTabella);
                                        int rows = 3 + 1;
                                        int cols = 2;
                                        ((XmlElement)nTabella).SetAttribute("rows", (rows).ToString());
                                        ((XmlElement)nTabella).SetAttribute("cols", (cols).ToString());
                                        ((XmlElement)nTabella).SetAttribute("colsw", "150|150");
                                        ((XmlElement)nTabella).SetAttribute("nome", "Tab_sintris_08_Murature_01_VerSism_01");
                                        ((XmlElement)nTabella).SetAttribute("outlineborder", "2");
                                        ((XmlElement)nTabella).SetAttribute("titolo", "Tabella Sintesi risultati Ver Sismiche");
                                        ((XmlElement)nTabella).SetAttribute("rndname", rnd.Next().ToString());

                                        //load table header 
                                        nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                        nTabella.AppendChild(nRow);
                                        // The value cells carry nome attributes (csic, status,
                                        // tipo_ver). The blocks below use them to find and rewrite
                                        // these cells by XPath.
                                        msg = "<td>coeff. sicurezza minimo</td>";
                                        msg += "<td nome=\"csic\" font=\"bold\"></td>";
                                        nRow.InnerXml = msg;

                                        nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                        nTabella.AppendChild(nRow);
                                        msg = "<td>status verifiche</td>";
                                        msg += "<td nome=\"status\" font=\"bold\"></td>";
                                        nRow.InnerXml = msg;

                                        nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                        nTabella.AppendChild(nRow);
                                        msg = "<td>tipo di verifica</td>";
                                        msg += "<td nome=\"tipo_ver\"></td>";
                                        nRow.InnerXml = msg;


                                        //ogni riga di risultati per ogni
                                        func_xml_carica_tabella_FileAux(nTabella);
                                    }




                                    //esegui le tabelle per ogni Node SLU e NonSLU
                                    #region Ver shells SLU
                                    xnPrinter = xxxx.SelectSingleNode("VERIFICA_SISMICA_SLU_shell[@esiste='si']");
                                    // Global shell checks at SLU. The XPath requires esiste='si',
                                    // so the attribute test below only repeats that condition.
                                    if (xnPrinter != null)
                                    {
                                        if (xnPrinter.Attributes.GetNamedItem("esiste") != null)
                                        {
                                            msg = xnPrinter.Attributes.GetNamedItem("esiste").Value;
                                            // For pushover projects the user is asked whether to
                                            // print these tables. Answering No sets msg to "no",
                                            // which skips the whole block below.
                                            if ((Progetto.Calcolo_TipiAnalisi[Progetto.Calcolo_TipoAnalisi].ToLower().Contains("pushover")) && (msg == "si"))
                                            {
                                                msg = "Attenzione! Nei tabulati di verifica delle murature sono presenti le verifiche ";
                                                msg += "sismiche S.L.U. dei telai muratura.\n Con l'analisi pushover questi tabulati non sono necessari ";
                                                msg += "perchè la verifica sismica dei maschi murari è inclusa nell'analisi pushover.\n";
                                                msg += "Questi tabulati rappresentano verifiche di resistenza con eventuali coeff. di sicurezza più bassi di quelli ";
                                                msg += "ottenuti con l'analisi globale pushover.\n\n Vuoi stampare la sintesi di questi dati?";

                                                msg_ret = MessageBox.Show(msg, "warngng stampe!", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                                                if (msg_ret == System.Windows.Forms.DialogResult.No)
                                                    msg = "no";

                                            }

                                            // This block builds a five-by-five table for the
                                            // critical wall: status, safety factor, level,
                                            // initial/final abscissa and collapse type.
                                            if (msg == "si")
                                            {
                                                msg1 = "";
                                                if (xnPrinter.Attributes.GetNamedItem("nome") != null)
                                                {
                                                    msg1 = xnPrinter.Attributes.GetNamedItem("nome").Value;
                                                    if (msg1 != "")
                                                    {
                                                        nTesto = currMainXmlDocMRelazione.CreateElement("testo");
                                                        paragrafoVTensSett.AppendChild(nTesto);
                                                        ((XmlElement)nTesto).SetAttribute("nome", "Testo_sintris_08_Murature_01_VerGlobSLU_shell_01");
                                                        ((XmlElement)nTesto).SetAttribute("font", "bold");
                                                        nTesto.InnerText = msg1.Replace("|", finale);
                                                    }
                                                }

                                                msg1 = "";
                                                if (xnPrinter.Attributes.GetNamedItem("descrizione") != null)
                                                {
                                                    msg1 = xnPrinter.Attributes.GetNamedItem("descrizione").Value;
                                                    if (msg1 != "")
                                                    {
                                                        nTesto = currMainXmlDocMRelazione.CreateElement("testo");
                                                        paragrafoVTensSett.AppendChild(nTesto);
                                                        ((XmlElement)nTesto).SetAttribute("nome", "Testo_sintris_08_Murature_01_VerGlobSLU_shell_02");
                                                        ((XmlElement)nTesto).SetAttribute("font", "italic");
                                                        nTesto.InnerText = msg1.Replace("|", finale);
                                                    }
                                                }

                                                //**agg titolo tabella principale
                                                nTabella = currMainXmlDocMRelazione.CreateElement("tabella");
                                                paragrafoVTensSett.AppendChild(nTabella);
                                                // Five rows by five columns, with widths
                                                // 100|80|30|100|80.
                                                int rows = 4 + 1;
                                                int cols = 4 + 1;
                                                ((XmlElement)nTabella).SetAttribute("rows", (rows).ToString());
                                                ((XmlElement)nTabella).SetAttribute("cols", (cols).ToString());
                                                ((XmlElement)nTabella).SetAttribute("colsw", "100|80|30|100|80");
                                                ((XmlElement)nTabella).SetAttribute("nome", "Tab_sintris_08_Murature_01_VerGlobSLU_shell");
                                                ((XmlElement)nTabella).SetAttribute("outlineborder", "2");
                                                ((XmlElement)nTabella).SetAttribute("titolo", "Tabella Sintesi risultati Ver Sismiche Globali SLU elem. shell");
                                                ((XmlElement)nTabella).SetAttribute("rndname", rnd.Next().ToString());

                                                //load table header 
                                                nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                                nTabella.AppendChild(nRow);
                                                msg = "<td merge=\"2\" font=\"bold\">dati verifica</td>";
                                                msg += "<td></td>";
                                                msg += "<td></td>";
                                                msg += "<td merge=\"2\" font=\"bold\">dati maschio murario critico</td>";
                                                msg += "<td></td>";
                                                nRow.InnerXml = msg;

                                                nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                                nTabella.AppendChild(nRow);
                                                msg = "<td>status verifica</td>";
                                                // When valore is missing, both the status and the
                                                // factor show "Verifica NON disponibile".
                                                msg1 = "Verifica NON disponibile";
                                                if (xnPrinter.Attributes.GetNamedItem("valore") != null)
                                                    msg1 = xnPrinter.Attributes.GetNamedItem("valore").Value;
                                                msg += "<td font=\"bold\">" + msg1.Split('(')[0].Trim() + "</td>";
                                                msg += "<td></td>";
                                                msg += "<td>muro numero</td>";
                                                msg1 = "-";
                                                if (xnPrinter.SelectSingleNode("telaio_num") != null)
                                                    msg1 = xnPrinter.SelectSingleNode("telaio_num").InnerText;
                                                msg += "<td>" + msg1.Trim() + "</td>";
                                                nRow.InnerXml = msg;

                                                nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                                nTabella.AppendChild(nRow);
                                                msg = "<td>coeff. sic. minimo</td>";
                                                msg1 = "Verifica NON disponibile";
                                                if (xnPrinter.Attributes.GetNamedItem("valore") != null)
                                                    msg1 = xnPrinter.Attributes.GetNamedItem("valore").Value;
                                                // The safety factor is taken from the part after "("
                                                // in valore, with "c.sic" and ")" removed. For
                                                // example, "VERIFICA (c.sic 1.35)" gives "1.35".
                                                // Without "(", the whole string is used.
                                                if ((msg1.Split('(').Length) > 1)
                                                    msg1 = msg1.Split('(')[1].Trim();
                                                msg1 = msg1.Replace("c.sic", "");
                                                msg1 = msg1.Replace(")", "").Trim();

                                                // db is the numeric factor, compared against the
                                                // running minimum below.
                                                db = func_converti_string_to_db(msg1);
                                                msg += "<td font=\"bold\">" + msg1 + "</td>";
                                                msg += "<td></td>";
                                                msg += "<td>quota [m]</td>";
                                                msg1 = "-";
                                                if (xnPrinter.SelectSingleNode("quota") != null)
                                                    msg1 = xnPrinter.SelectSingleNode("quota").InnerText;
                                                msg += "<td>" + msg1.Trim() + "</td>";
                                                nRow.InnerXml = msg;

                                                // When db is below the running minimum, the summary
                                                // cells are rewritten: csic, tipo_ver and status,
                                                // which is VERIFICA for ≥ 1 and NON VERIFICA below.
                                                // For example, factors 1.35 then 0.9 leave csic =
                                                // 0.9 and NON VERIFICA.
                                                if (db < valoreminimo)
                                                {
                                                    valoreminimo = db;
                                                    XmlNode nMinVal = paragrafoVTensSett.SelectSingleNode("tabella[@nome='Tab_sintris_08_Murature_01_VerSism_01']");
                                                    if (nMinVal != null)
                                                    {
                                                        XmlNode nt = nMinVal.SelectSingleNode("tr/td[@nome='csic']");
                                                        if (nt != null)
                                                            nt.InnerText = valoreminimo.ToString();

                                                        nt = nMinVal.SelectSingleNode("tr/td[@nome='tipo_ver']");
                                                        if (nt != null)
                                                            nt.InnerText = "Ver. Sism. Globali SLU shell";

                                                        msg = "";
                                                        if (valoreminimo < 1) msg = "NON VERIFICA";
                                                        if (valoreminimo >= 1) msg = "VERIFICA";

                                                        nt = nMinVal.SelectSingleNode("tr/td[@nome='status']");
                                                        if (nt != null)
                                                            nt.InnerText = msg;
                                                    }
                                                }

                                                nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                                nTabella.AppendChild(nRow);
                                                msg = "<td></td>";
                                                msg += "<td></td>";
                                                msg += "<td></td>";
                                                // The abscissa cell reads "asc_in / asc_fin". When
                                                // asc_in is missing, only the asc_fin value is
                                                // shown.
                                                msg += "<td>asc.in/asc. fin [m]</td>";
                                                msg1 = "";
                                                if (xnPrinter.SelectSingleNode("asc_in") != null)
                                                    msg1 = msg1 + xnPrinter.SelectSingleNode("asc_in").InnerText + " / ";
                                                if (xnPrinter.SelectSingleNode("asc_fin") != null)
                                                    msg1 += xnPrinter.SelectSingleNode("asc_fin").InnerText;
                                                msg += "<td>" + msg1.Trim() + "</td>";
                                                nRow.InnerXml = msg;

                                                nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                                nTabella.AppendChild(nRow);
                                                msg = "<td></td>";
                                                msg += "<td></td>";
                                                msg += "<td></td>";
                                                msg += "<td>tipo di collasso</td>";
                                                msg1 = "-";
                                                if (xnPrinter.SelectSingleNode("tipo_collasso") != null)
                                                    msg1 = xnPrinter.SelectSingleNode("tipo_collasso").InnerText;
                                                msg += "<td>" + msg1.Trim() + "</td>";
                                                nRow.InnerXml = msg;

                                                //ogni riga di risultati per ogni
                                                func_xml_carica_tabella_FileAux(nTabella);
                                            }
                                        }
                                    }
                                    #endregion
                                    #region ver shells SLD

                                    xnPrinter = xxxx.SelectSingleNode("VERIFICA_SISMICA_SLD_shell[@esiste='si']");
                                    // Global shell checks at SLD. The layout, parsing and minimum
                                    // update are the same as for SLU, with the SLD label.
                                    if (xnPrinter != null)
                                    {
                                        if (xnPrinter.Attributes.GetNamedItem("esiste") != null)
                                        {
                                            msg = xnPrinter.Attributes.GetNamedItem("esiste").Value;
                                            // The same yes/no question is asked for the SLD tables
                                            // under pushover. Each check type asks separately.
                                            if ((Progetto.Calcolo_TipiAnalisi[Progetto.Calcolo_TipoAnalisi].ToLower().Contains("pushover")) && (msg == "si"))
                                            {
                                                msg = "Attenzione! Nei tabulati di verifica delle murature sono presenti le verifiche ";
                                                msg += "sismiche S.L.D. dei telai muratura.\n Con l'analisi pushover questi tabulati non sono necessari ";
                                                msg += "perchè la verifica sismica dei maschi murari è inclusa nell'analisi pushover.\n";
                                                msg += "Questi tabulati rappresentano verifiche di resistenza con eventuali coeff. di sicurezza più bassi di quelli ";
                                                msg += "ottenuti con l'analisi globale pushover.\n\n Vuoi stampare la sintesi di questi dati?";

                                                msg_ret = MessageBox.Show(msg, "warngng stampe!", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                                                if (msg_ret == System.Windows.Forms.DialogResult.No)
                                                    msg = "no";

                                            }
                                            if (msg == "si")
                                            {
                                                msg1 = "";
                                                if (xnPrinter.Attributes.GetNamedItem("nome") != null)
                                                {
                                                    msg1 = xnPrinter.Attributes.GetNamedItem("nome").Value;
                                                    if (msg1 != "")
                                                    {
                                                        nTesto = currMainXmlDocMRelazione.CreateElement("testo");
                                                        paragrafoVTensSett.AppendChild(nTesto);
                                                        ((XmlElement)nTesto).SetAttribute("nome", "Testo_sintris_08_Murature_01_VerGlobSLD_shell_01");
                                                        ((XmlElement)nTesto).SetAttribute("font", "bold");
                                                        nTesto.InnerText = msg1.Replace("|", finale);
                                                    }
                                                }

                                                msg1 = "";
                                                if (xnPrinter.Attributes.GetNamedItem("descrizione") != null)
                                                {
                                                    msg1 = xnPrinter.Attributes.GetNamedItem("descrizione").Value;
                                                    if (msg1 != "")
                                                    {
                                                        nTesto = currMainXmlDocMRelazione.CreateElement("testo");
                                                        paragrafoVTensSett.AppendChild(nTesto);
                                                        ((XmlElement)nTesto).SetAttribute("nome", "Testo_sintris_08_Murature_01_VerGlobSLD_shell_02");
                                                        ((XmlElement)nTesto).SetAttribute("font", "italic");
                                                        nTesto.InnerText = msg1.Replace("|", finale);
                                                    }
                                                }

                                                //**agg titolo tabella principale
                                                nTabella = currMainXmlDocMRelazione.CreateElement("tabella");
                                                paragrafoVTensSett.AppendChild(nTabella);
                                                int rows = 4 + 1;
                                                int cols = 4 + 1;
                                                ((XmlElement)nTabella).SetAttribute("rows", (rows).ToString());
                                                ((XmlElement)nTabella).SetAttribute("cols", (cols).ToString());
                                                ((XmlElement)nTabella).SetAttribute("colsw", "100|80|30|100|80");
                                                ((XmlElement)nTabella).SetAttribute("nome", "Tab_sintris_08_Murature_01_VerGlobSLD_shell");
                                                ((XmlElement)nTabella).SetAttribute("outlineborder", "2");
                                                ((XmlElement)nTabella).SetAttribute("titolo", "Tabella Sintesi risultati Ver Sismiche Globali SLD elem. shell");
                                                ((XmlElement)nTabella).SetAttribute("rndname", rnd.Next().ToString());

                                                //load table header 
                                                nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                                nTabella.AppendChild(nRow);
                                                msg = "<td merge=\"2\" font=\"bold\">dati verifica</td>";
                                                msg += "<td></td>";
                                                msg += "<td></td>";
                                                msg += "<td merge=\"2\" font=\"bold\">dati maschio murario critico</td>";
                                                msg += "<td></td>";
                                                nRow.InnerXml = msg;

                                                nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                                nTabella.AppendChild(nRow);
                                                msg = "<td>status verifica</td>";
                                                msg1 = "N/A";
                                                if (xnPrinter.Attributes.GetNamedItem("valore") != null)
                                                    msg1 = xnPrinter.Attributes.GetNamedItem("valore").Value;
                                                msg += "<td font=\"bold\">" + msg1.Split('(')[0].Trim() + "</td>";
                                                msg += "<td></td>";
                                                msg += "<td>muro numero</td>";
                                                msg1 = "-";
                                                if (xnPrinter.SelectSingleNode("telaio_num") != null)
                                                    msg1 = xnPrinter.SelectSingleNode("telaio_num").InnerText;
                                                msg += "<td>" + msg1.Trim() + "</td>";
                                                nRow.InnerXml = msg;

                                                nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                                nTabella.AppendChild(nRow);
                                                msg = "<td>coeff. sic. minimo</td>";
                                                msg1 = "Verifica NON disponibile";
                                                if (xnPrinter.Attributes.GetNamedItem("valore") != null)
                                                    msg1 = xnPrinter.Attributes.GetNamedItem("valore").Value;
                                                if ((msg1.Split('(').Length) > 1)
                                                    msg1 = msg1.Split('(')[1].Trim();
                                                msg1 = msg1.Replace("c.sic", "");
                                                msg1 = msg1.Replace(")", "").Trim();

                                                db = func_converti_string_to_db(msg1);
                                                msg += "<td font=\"bold\">" + msg1 + "</td>";
                                                msg += "<td></td>";
                                                msg += "<td>quota [m]</td>";
                                                msg1 = "-";
                                                if (xnPrinter.SelectSingleNode("quota") != null)
                                                    msg1 = xnPrinter.SelectSingleNode("quota").InnerText;
                                                msg += "<td>" + msg1.Trim() + "</td>";
                                                nRow.InnerXml = msg;

                                                if (db < valoreminimo)
                                                {
                                                    valoreminimo = db;
                                                    XmlNode nMinVal = paragrafoVTensSett.SelectSingleNode("tabella[@nome='Tab_sintris_08_Murature_01_VerSism_01']");
                                                    if (nMinVal != null)
                                                    {
                                                        XmlNode nt = nMinVal.SelectSingleNode("tr/td[@nome='csic']");
                                                        if (nt != null)
                                                            nt.InnerText = valoreminimo.ToString();

                                                        nt = nMinVal.SelectSingleNode("tr/td[@nome='tipo_ver']");
                                                        if (nt != null)
                                                            nt.InnerText = "Ver. Sism. Globali SLD shell";

                                                        msg = "";
                                                        if (valoreminimo < 1) msg = "NON VERIFICA";
                                                        if (valoreminimo >= 1) msg = "VERIFICA";

                                                        nt = nMinVal.SelectSingleNode("tr/td[@nome='status']");
                                                        if (nt != null)
                                                            nt.InnerText = msg;
                                                    }
                                                }


                                                nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                                nTabella.AppendChild(nRow);
                                                msg = "<td></td>";
                                                msg += "<td></td>";
                                                msg += "<td></td>";
                                                msg += "<td>asc.in/asc. fin [m]</td>";
                                                msg1 = "";
                                                if (xnPrinter.SelectSingleNode("asc_in") != null)
                                                    msg1 = msg1 + xnPrinter.SelectSingleNode("asc_in").InnerText + " / ";
                                                if (xnPrinter.SelectSingleNode("asc_fin") != null)
                                                    msg1 += xnPrinter.SelectSingleNode("asc_fin").InnerText;
                                                msg += "<td>" + msg1.Trim() + "</td>";
                                                nRow.InnerXml = msg;

                                                nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                                nTabella.AppendChild(nRow);
                                                msg = "<td></td>";
                                                msg += "<td></td>";
                                                msg += "<td></td>";
                                                msg += "<td>tipo di collasso</td>";
                                                msg1 = "-";
                                                if (xnPrinter.SelectSingleNode("tipo_collasso") != null)
                                                    msg1 = xnPrinter.SelectSingleNode("tipo_collasso").InnerText;
                                                msg += "<td>" + msg1.Trim() + "</td>";
                                                nRow.InnerXml = msg;

                                                //ogni riga di risultati per ogni
                                                func_xml_carica_tabella_FileAux(nTabella);
                                            }
                                        }
                                    }
                                    #endregion
                                    #region ver Shell SLOrtogonale
                                    // Out-of-plane shell checks give no valore string. The status
                                    // is computed from the coeff_sic child instead.
                                    xnPrinter = xxxx.SelectSingleNode("VERIFICA_SISMA_ORTOGONALE_shell[@esiste='si']");
                                    if (xnPrinter != null)
                                    {
                                        if (xnPrinter.Attributes.GetNamedItem("esiste") != null)
                                        {
                                            msg = xnPrinter.Attributes.GetNamedItem("esiste").Value;
                                            if (msg == "si")
                                            {
                                                msg1 = "";
                                                if (xnPrinter.Attributes.GetNamedItem("nome") != null)
                                                {
                                                    msg1 = xnPrinter.Attributes.GetNamedItem("nome").Value;
                                                    if (msg1 != "")
                                                    {
                                                        nTesto = currMainXmlDocMRelazione.CreateElement("testo");
                                                        paragrafoVTensSett.AppendChild(nTesto);
                                                        ((XmlElement)nTesto).SetAttribute("nome", "Testo_sintris_08_Murature_01_VerSisOrt_shell_01");
                                                        ((XmlElement)nTesto).SetAttribute("font", "bold");
                                                        nTesto.InnerText = msg1.Replace("|", finale);
                                                    }
                                                }

                                                msg1 = "";
                                                if (xnPrinter.Attributes.GetNamedItem("descrizione") != null)
                                                {
                                                    msg1 = xnPrinter.Attributes.GetNamedItem("descrizione").Value;
                                                    if (msg1 != "")
                                                    {
                                                        nTesto = currMainXmlDocMRelazione.CreateElement("testo");
                                                        paragrafoVTensSett.AppendChild(nTesto);
                                                        ((XmlElement)nTesto).SetAttribute("nome", "Testo_sintris_08_Murature_01_VerSisOrt_shell_02");
                                                        ((XmlElement)nTesto).SetAttribute("font", "italic");
                                                        nTesto.InnerText = msg1.Replace("|", finale);
                                                    }
                                                }

                                                //**agg titolo tabella principale
                                                nTabella = currMainXmlDocMRelazione.CreateElement("tabella");
                                                paragrafoVTensSett.AppendChild(nTabella);
                                                int rows = 3 + 1;
                                                int cols = 4 + 1;
                                                ((XmlElement)nTabella).SetAttribute("rows", (rows).ToString());
                                                ((XmlElement)nTabella).SetAttribute("cols", (cols).ToString());
                                                ((XmlElement)nTabella).SetAttribute("colsw", "100|80|30|100|80");
                                                ((XmlElement)nTabella).SetAttribute("nome", "Tab_sintris_08_Murature_01_VerSisOrt_shell");
                                                ((XmlElement)nTabella).SetAttribute("outlineborder", "2");
                                                ((XmlElement)nTabella).SetAttribute("titolo", "Tabella Sintesi risultati Ver Sisma Ortogonale elem. shell");
                                                ((XmlElement)nTabella).SetAttribute("rndname", rnd.Next().ToString());

                                                //load table header 
                                                nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                                nTabella.AppendChild(nRow);
                                                msg = "<td merge=\"2\" font=\"bold\">dati verifica</td>";
                                                msg += "<td></td>";
                                                msg += "<td></td>";
                                                msg += "<td merge=\"2\" font=\"bold\">dati maschio murario critico</td>";
                                                msg += "<td></td>";
                                                nRow.InnerXml = msg;

                                                nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                                nTabella.AppendChild(nRow);
                                                msg = "<td>status verifica</td>";

                                                // A factor of 1 or more gives VERIFICA, and less
                                                // gives NON VERIFICA. The factor is then rounded to
                                                // 3 decimals, so 0.98765 shows as 0.988 with NON
                                                // VERIFICA.
                                                msg1 = "Verifica NON disponibile";
                                                if (xnPrinter.SelectSingleNode("coeff_sic") != null)
                                                    msg1 = xnPrinter.SelectSingleNode("coeff_sic").InnerText;
                                                db = func_converti_string_to_db(msg1);
                                                if (db >= 1) msg1 = "VERIFICA";
                                                if (db < 1) msg1 = "NON VERIFICA";
                                                db = Math.Round(db, 3);

                                                msg += "<td font=\"bold\">" + msg1 + "</td>";
                                                msg += "<td></td>";
                                                msg += "<td>muro numero</td>";
                                                msg1 = "-";
                                                if (xnPrinter.SelectSingleNode("telaio_num") != null)
                                                    msg1 = xnPrinter.SelectSingleNode("telaio_num").InnerText;
                                                msg += "<td>" + msg1.Trim() + "</td>";
                                                nRow.InnerXml = msg;

                                                nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                                nTabella.AppendChild(nRow);
                                                msg = "<td>coeff. sic. minimo</td>";
                                                // The factor row shows the number rounded above, not
                                                // the raw coeff_sic text.
                                                msg1 = db.ToString();
                                                msg += "<td font=\"bold\">" + msg1 + "</td>";
                                                msg += "<td></td>";
                                                msg += "<td>quota [m]</td>";
                                                msg1 = "-";
                                                if (xnPrinter.SelectSingleNode("quota") != null)
                                                    msg1 = xnPrinter.SelectSingleNode("quota").InnerText;
                                                msg += "<td>" + msg1.Trim() + "</td>";
                                                nRow.InnerXml = msg;

                                                // The summary cells are updated as in the other
                                                // checks, with "Ver. Sism. Ortogonale shell" as the
                                                // type.
                                                if (db < valoreminimo)
                                                {
                                                    valoreminimo = db;
                                                    XmlNode nMinVal = paragrafoVTensSett.SelectSingleNode("tabella[@nome='Tab_sintris_08_Murature_01_VerSism_01']");
                                                    if (nMinVal != null)
                                                    {
                                                        XmlNode nt = nMinVal.SelectSingleNode("tr/td[@nome='csic']");
                                                        if (nt != null)
                                                            nt.InnerText = valoreminimo.ToString();

                                                        nt = nMinVal.SelectSingleNode("tr/td[@nome='tipo_ver']");
                                                        if (nt != null)
                                                            nt.InnerText = "Ver. Sism. Ortogonale shell";

                                                        msg1 = "";
                                                        if (valoreminimo < 1) msg1 = "NON VERIFICA";
                                                        if (valoreminimo >= 1) msg1 = "VERIFICA";

                                                        nt = nMinVal.SelectSingleNode("tr/td[@nome='status']");
                                                        if (nt != null)
                                                            nt.InnerText = msg1;
                                                    }
                                                }

                                                //sintesi per capitolo 6.4
                                                string[] valminObj = new string[] { "Verifica sisma ortogonale murature (shell)", Math.Round(db, 2).ToString(), msg1 };
                                                // The out-of-plane shell result is added to the
                                                // vulnerability list, with the factor rounded to 2
                                                // decimals (0.988 becomes "0.99").
                                                ValutazioneVulnerabilità.Add(valminObj);



                                                nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                                nTabella.AppendChild(nRow);
                                                msg = "<td></td>";
                                                msg += "<td></td>";
                                                msg += "<td></td>";
                                                msg += "<td>asc.in/asc. fin [m]</td>";
                                                msg1 = "";
                                                if (xnPrinter.SelectSingleNode("asc_in") != null)
                                                    msg1 = msg1 + xnPrinter.SelectSingleNode("asc_in").InnerText + " / ";
                                                if (xnPrinter.SelectSingleNode("asc_fin") != null)
                                                    msg1 += xnPrinter.SelectSingleNode("asc_fin").InnerText;
                                                msg += "<td>" + msg1.Trim() + "</td>";
                                                nRow.InnerXml = msg;

                                                //ogni riga di risultati per ogni
                                                func_xml_carica_tabella_FileAux(nTabella);
                                            }
                                        }
                                    }
                                    #endregion
                                    #region ver ASTE SLU
                                    // Global beam-model checks at SLU. This block reads muro_num
                                    // and coeff_sic children instead of telaio_num and a factor
                                    // inside valore.
                                    xnPrinter = xxxx.SelectSingleNode("VERIFICA_SISMICA_SLU_aste[@esiste='si']");
                                    if (xnPrinter != null)
                                    {
                                        if (xnPrinter.Attributes.GetNamedItem("esiste") != null)
                                        {
                                            msg = xnPrinter.Attributes.GetNamedItem("esiste").Value;
                                            // As for shells, pushover projects ask first.
                                            // Answering No skips this table.
                                            if ((Progetto.Calcolo_TipiAnalisi[Progetto.Calcolo_TipoAnalisi].ToLower().Contains("pushover")) && (msg == "si"))
                                            {
                                                msg = "Attenzione! Nei tabulati di verifica delle murature sono presenti le verifiche ";
                                                msg += "sismiche S.L.U. aste muratura.\n Con l'analisi pushover questi tabulati non sono necessari ";
                                                msg += "perchè la verifica sismica dei maschi murari è inclusa nell'analisi pushover.\n";
                                                msg += "Questi tabulati rappresentano verifiche di resistenza con eventuali coeff. di sicurezza più bassi di quelli ";
                                                msg += "ottenuti con l'analisi globale pushover.\n\n Vuoi stampare la sintesi di questi dati?";

                                                msg_ret = MessageBox.Show(msg, "warngng stampe!", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                                                if (msg_ret == System.Windows.Forms.DialogResult.No)
                                                    msg = "no";

                                            }

                                            if (msg == "si")
                                            {
                                                msg1 = "";
                                                if (xnPrinter.Attributes.GetNamedItem("nome") != null)
                                                {
                                                    msg1 = xnPrinter.Attributes.GetNamedItem("nome").Value;
                                                    if (msg1 != "")
                                                    {
                                                        nTesto = currMainXmlDocMRelazione.CreateElement("testo");
                                                        paragrafoVTensSett.AppendChild(nTesto);
                                                        ((XmlElement)nTesto).SetAttribute("nome", "Testo_sintris_08_Murature_01_VerGlobSLU_aste_01");
                                                        ((XmlElement)nTesto).SetAttribute("font", "bold");
                                                        // Name and description are written here without
                                                        // replacing '|' by line breaks, unlike the other
                                                        // blocks.
                                                        nTesto.InnerText = msg1;
                                                    }
                                                }

                                                msg1 = "";
                                                if (xnPrinter.Attributes.GetNamedItem("descrizione") != null)
                                                {
                                                    msg1 = xnPrinter.Attributes.GetNamedItem("descrizione").Value;
                                                    if (msg1 != "")
                                                    {
                                                        nTesto = currMainXmlDocMRelazione.CreateElement("testo");
                                                        paragrafoVTensSett.AppendChild(nTesto);
                                                        ((XmlElement)nTesto).SetAttribute("nome", "Testo_sintris_08_Murature_01_VerGlobSLU_aste_02");
                                                        ((XmlElement)nTesto).SetAttribute("font", "italic");
                                                        nTesto.InnerText = msg1;
                                                    }
                                                }
                                                //**agg titolo tabella principale

                                                nTabella = currMainXmlDocMRelazione.CreateElement("tabella");
                                                paragrafoVTensSett.AppendChild(nTabella);
                                                int rows = 4 + 1;
                                                int cols = 4 + 1;
                                                ((XmlElement)nTabella).SetAttribute("rows", (rows).ToString());
                                                ((XmlElement)nTabella).SetAttribute("cols", (cols).ToString());
                                                ((XmlElement)nTabella).SetAttribute("colsw", "150|80|30|150|80");
                                                ((XmlElement)nTabella).SetAttribute("nome", "Tab_sintris_08_Murature_01_VerGlobSLU_aste");
                                                ((XmlElement)nTabella).SetAttribute("outlineborder", "2");
                                                ((XmlElement)nTabella).SetAttribute("titolo", "Tabella Sintesi risultati Ver Sism. Globali SLU elem. aste");
                                                ((XmlElement)nTabella).SetAttribute("rndname", rnd.Next().ToString());

                                                //load table header 
                                                nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                                nTabella.AppendChild(nRow);
                                                msg = "<td merge=\"2\" font=\"bold\">dati verifica</td>";
                                                msg += "<td></td>";
                                                msg += "<td></td>";
                                                msg += "<td merge=\"2\" font=\"bold\">dati maschio murario critico</td>";
                                                msg += "<td></td>";
                                                nRow.InnerXml = msg;

                                                nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                                nTabella.AppendChild(nRow);
                                                msg = "<td>status verifica</td>";
                                                msg1 = "N/A";
                                                if (xnPrinter.Attributes.GetNamedItem("valore") != null)
                                                    msg1 = xnPrinter.Attributes.GetNamedItem("valore").Value;
                                                // Only the exact substring "NON Ver" is mapped to
                                                // "NON VERIFICA". This test is case-sensitive,
                                                // unlike the static block.
                                                if (msg1.Contains("NON Ver"))
                                                    msg1 = "NON VERIFICA";
                                                msg += "<td font=\"bold\">" + msg1 + "</td>";
                                                msg += "<td></td>";
                                                msg += "<td>muro numero</td>";
                                                msg1 = "-";
                                                if (xnPrinter.SelectSingleNode("muro_num") != null)
                                                    msg1 = xnPrinter.SelectSingleNode("muro_num").InnerText;
                                                msg += "<td>" + msg1.Trim() + "</td>";
                                                nRow.InnerXml = msg;

                                                nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                                nTabella.AppendChild(nRow);
                                                msg = "<td>coeff. sic. minimo</td>";
                                                // The factor is shown as written in coeff_sic and
                                                // parsed for the minimum. "N/A" is shown when it is
                                                // missing.
                                                msg1 = "N/A";
                                                if (xnPrinter.SelectSingleNode("coeff_sic") != null)
                                                    msg1 = xnPrinter.SelectSingleNode("coeff_sic").InnerText;
                                                msg += "<td font=\"bold\">" + msg1 + "</td>";
                                                db = func_converti_string_to_db(msg1);
                                                msg += "<td></td>";
                                                msg += "<td>quota [m]</td>";
                                                msg1 = "-";
                                                if (xnPrinter.SelectSingleNode("quota") != null)
                                                    msg1 = xnPrinter.SelectSingleNode("quota").InnerText;
                                                msg += "<td>" + msg1.Trim() + "</td>";
                                                nRow.InnerXml = msg;

                                                if (db < valoreminimo)
                                                {
                                                    valoreminimo = db;
                                                    XmlNode nMinVal = paragrafoVTensSett.SelectSingleNode("tabella[@nome='Tab_sintris_08_Murature_01_VerSism_01']");
                                                    if (nMinVal != null)
                                                    {
                                                        XmlNode nt = nMinVal.SelectSingleNode("tr/td[@nome='csic']");
                                                        if (nt != null)
                                                            nt.InnerText = valoreminimo.ToString();

                                                        nt = nMinVal.SelectSingleNode("tr/td[@nome='tipo_ver']");
                                                        if (nt != null)
                                                            nt.InnerText = "Ver. Sism. Globali SLU aste";

                                                        msg = "";
                                                        if (valoreminimo < 1) msg = "NON VERIFICA";
                                                        if (valoreminimo >= 1) msg = "VERIFICA";

                                                        nt = nMinVal.SelectSingleNode("tr/td[@nome='status']");
                                                        if (nt != null)
                                                            nt.InnerText = msg;
                                                    }
                                                }

                                                nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                                nTabella.AppendChild(nRow);
                                                msg = "<td></td>";
                                                msg += "<td></td>";
                                                msg += "<td></td>";
                                                msg += "<td>numero muri NON verificati</td>";
                                                msg1 = "-";
                                                if (xnPrinter.SelectSingleNode("num_muri_NO_VER") != null)
                                                    msg1 = xnPrinter.SelectSingleNode("num_muri_NO_VER").InnerText;
                                                msg += "<td>" + msg1.Trim() + "</td>";
                                                nRow.InnerXml = msg;

                                                nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                                nTabella.AppendChild(nRow);
                                                msg = "<td>note</td>";
                                                msg1 = "";
                                                // The note comes from the nota child's text,
                                                // followed after a line break by its descrizione
                                                // attribute when present.
                                                XmlNode notaNode = xnPrinter.SelectSingleNode("nota");
                                                if (notaNode != null)
                                                    msg1 = notaNode.InnerText;
                                                if ((notaNode != null) && (notaNode.Attributes.GetNamedItem("descrizione") != null))
                                                    msg1 = msg1 + finale + notaNode.Attributes.GetNamedItem("descrizione").Value;
                                                msg += "<td merge=\"4\">" + msg1.Trim() + "</td>";
                                                msg += "<td></td>";
                                                msg += "<td></td>";
                                                msg += "<td></td>";
                                                nRow.InnerXml = msg;

                                                //ogni riga di risultati per ogni
                                                func_xml_carica_tabella_FileAux(nTabella);
                                            }
                                        }
                                    }
                                    #endregion
                                    #region ver ASTE SLORtogonale
                                    // Out-of-plane beam-model checks compute the status from
                                    // coeff_sic, as the shell version does.
                                    xnPrinter = xxxx.SelectSingleNode("VERIFICA_SISMA_ORTOGONALE_aste[@esiste='si']");
                                    if (xnPrinter != null)
                                    {
                                        if (xnPrinter.Attributes.GetNamedItem("esiste") != null)
                                        {
                                            msg = xnPrinter.Attributes.GetNamedItem("esiste").Value;
                                            if (msg == "si")
                                            {
                                                msg1 = "";
                                                if (xnPrinter.Attributes.GetNamedItem("nome") != null)
                                                {
                                                    msg1 = xnPrinter.Attributes.GetNamedItem("nome").Value;
                                                    if (msg1 != "")
                                                    {
                                                        nTesto = currMainXmlDocMRelazione.CreateElement("testo");
                                                        paragrafoVTensSett.AppendChild(nTesto);
                                                        ((XmlElement)nTesto).SetAttribute("nome", "Testo_sintris_08_Murature_01_VerSisOrt_aste_01");
                                                        ((XmlElement)nTesto).SetAttribute("font", "bold");
                                                        nTesto.InnerText = msg1.Replace("|", finale);
                                                    }
                                                }

                                                msg1 = "";
                                                if (xnPrinter.Attributes.GetNamedItem("descrizione") != null)
                                                {
                                                    msg1 = xnPrinter.Attributes.GetNamedItem("descrizione").Value;
                                                    if (msg1 != "")
                                                    {
                                                        nTesto = currMainXmlDocMRelazione.CreateElement("testo");
                                                        paragrafoVTensSett.AppendChild(nTesto);
                                                        ((XmlElement)nTesto).SetAttribute("nome", "Testo_sintris_08_Murature_01_VerSisOrt_aste_02");
                                                        ((XmlElement)nTesto).SetAttribute("font", "italic");
                                                        nTesto.InnerText = msg1.Replace("|", finale);
                                                    }
                                                }

                                                //**agg titolo tabella principale
                                                nTabella = currMainXmlDocMRelazione.CreateElement("tabella");
                                                paragrafoVTensSett.AppendChild(nTabella);
                                                int rows = 4 + 1;
                                                int cols = 5 + 1;
                                                ((XmlElement)nTabella).SetAttribute("rows", (rows).ToString());
                                                ((XmlElement)nTabella).SetAttribute("cols", (cols).ToString());
                                                ((XmlElement)nTabella).SetAttribute("colsw", "150|80|30|100|80");
                                                ((XmlElement)nTabella).SetAttribute("nome", "Tab_sintris_08_Murature_01_VerSisOrt_aste");
                                                ((XmlElement)nTabella).SetAttribute("outlineborder", "2");
                                                ((XmlElement)nTabella).SetAttribute("titolo", "Tabella Sintesi risultati Ver Sism. Ortogonale elem. aste");
                                                ((XmlElement)nTabella).SetAttribute("rndname", rnd.Next().ToString());

                                                //load table header 
                                                nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                                nTabella.AppendChild(nRow);
                                                msg = "<td merge=\"2\" font=\"bold\">dati verifica</td>";
                                                msg += "<td></td>";
                                                msg += "<td></td>";
                                                msg += "<td merge=\"2\" font=\"bold\">dati muro critico</td>";
                                                msg += "<td></td>";
                                                nRow.InnerXml = msg;

                                                nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                                nTabella.AppendChild(nRow);
                                                msg = "<td>status verifica</td>";
                                                msg1 = "N/A";
                                                if (xnPrinter.SelectSingleNode("coeff_sic") != null)
                                                    msg1 = xnPrinter.SelectSingleNode("coeff_sic").InnerText;
                                                // A factor of 1 or more gives VERIFICA, and less
                                                // gives NON VERIFICA. The value is then rounded to 3
                                                // decimals for the factor row.
                                                db = func_converti_string_to_db(msg1);
                                                if (db >= 1) msg1 = "VERIFICA";
                                                if (db < 1) msg1 = "NON VERIFICA";
                                                db = Math.Round(db, 3);
                                                msg += "<td font=\"bold\">" + msg1 + "</td>";
                                                msg += "<td></td>";
                                                msg += "<td>muro numero</td>";
                                                msg1 = "-";
                                                if (xnPrinter.SelectSingleNode("muro_num") != null)
                                                    msg1 = xnPrinter.SelectSingleNode("muro_num").InnerText;
                                                msg += "<td>" + msg1.Trim() + "</td>";
                                                nRow.InnerXml = msg;

                                                nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                                nTabella.AppendChild(nRow);
                                                msg = "<td>coeff. sic.</td>";
                                                msg1 = db.ToString();
                                                msg += "<td font=\"bold\">" + msg1 + "</td>";
                                                msg += "<td></td>";
                                                msg += "<td>quota [m]</td>";
                                                msg1 = "-";
                                                if (xnPrinter.SelectSingleNode("quota") != null)
                                                    msg1 = xnPrinter.SelectSingleNode("quota").InnerText;
                                                msg += "<td>" + msg1.Trim() + "</td>";
                                                nRow.InnerXml = msg;

                                                // The summary cells are updated with "Ver. Sism.
                                                // Ortogonale (modello aste)" when this factor is the
                                                // new minimum.
                                                if (db < valoreminimo)
                                                {
                                                    valoreminimo = db;
                                                    XmlNode nMinVal = paragrafoVTensSett.SelectSingleNode("tabella[@nome='Tab_sintris_08_Murature_01_VerSism_01']");
                                                    if (nMinVal != null)
                                                    {
                                                        XmlNode nt = nMinVal.SelectSingleNode("tr/td[@nome='csic']");
                                                        if (nt != null)
                                                            nt.InnerText = valoreminimo.ToString();

                                                        nt = nMinVal.SelectSingleNode("tr/td[@nome='tipo_ver']");
                                                        if (nt != null)
                                                            nt.InnerText = "Ver. Sism. Ortogonale (modello aste)";

                                                        msg1 = "";
                                                        if (valoreminimo < 1) msg1 = "NON VERIFICA";
                                                        if (valoreminimo >= 1) msg1 = "VERIFICA";

                                                        nt = nMinVal.SelectSingleNode("tr/td[@nome='status']");
                                                        if (nt != null)
                                                            nt.InnerText = msg1;
                                                    }
                                                }



                                                //sintesi per capitolo 6.4
                                                string[] valminObj = new string[] { "Verifica sismica ortogonale murature (aste)", Math.Round(db, 2).ToString(), msg1 };
                                                // The beam-model out-of-plane result is added to the
                                                // vulnerability list with the factor rounded to 2
                                                // decimals.
                                                ValutazioneVulnerabilità.Add(valminObj);


                                                nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                                nTabella.AppendChild(nRow);
                                                // PGAmin is shown with the unit "Ag/g" appended, for
                                                // example "0.12 Ag/g". The cell is empty when the
                                                // node is missing.
                                                msg = "<td>PGAmin </td>";
                                                msg1 = "";
                                                if (xnPrinter.SelectSingleNode("PGAmin") != null)
                                                    msg1 = msg1 + xnPrinter.SelectSingleNode("PGAmin").InnerText + " Ag/g";
                                                msg += "<td>" + msg1 + "</td>";
                                                msg += "<td></td>";
                                                msg += "<td>sezione</td>";
                                                msg1 = "";
                                                if (xnPrinter.SelectSingleNode("sez") != null)
                                                    msg1 += xnPrinter.SelectSingleNode("sez").InnerText;
                                                msg += "<td>" + msg1.Trim() + "</td>";
                                                nRow.InnerXml = msg;

                                                nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                                nTabella.AppendChild(nRow);
                                                // The return period and the non-verified count rows
                                                // fill only the left pair of columns. The right
                                                // cells stay empty.
                                                msg = "<td>Periodo di ritorno Tr</td>";
                                                msg1 = "";
                                                if (xnPrinter.SelectSingleNode("Tr") != null)
                                                    msg1 += xnPrinter.SelectSingleNode("Tr").InnerText;
                                                msg += "<td>" + msg1 + "</td>";
                                                msg += "<td></td>";
                                                msg += "<td></td>";
                                                msg1 = "";
                                                msg += "<td>" + msg1.Trim() + "</td>";
                                                nRow.InnerXml = msg;

                                                nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                                nTabella.AppendChild(nRow);
                                                msg = "<td>numero muri NON verif</td>";
                                                msg1 = "";
                                                if (xnPrinter.SelectSingleNode("num_muri_NO_VER") != null)
                                                    msg1 += xnPrinter.SelectSingleNode("num_muri_NO_VER").InnerText;
                                                msg += "<td>" + msg1 + "</td>";
                                                msg += "<td></td>";
                                                msg += "<td></td>";
                                                msg1 = "";
                                                msg += "<td>" + msg1.Trim() + "</td>";
                                                nRow.InnerXml = msg;

                                                //ogni riga di risultati per ogni
                                                func_xml_carica_tabella_FileAux(nTabella);
                                            }
                                        }
                                    }
                                    #endregion

                                    //aggiorna immagini
                                    if (debug) MessageBox.Show("step 26");
                                    // Images of type "verifica muratura" are appended at the end
                                    // of the masonry paragraph, after all tables.
                                    foreach (clImg img in Progetto.Immagini)
                                    {
                                        if (img.tipo == "verifica muratura")
                                        {
                                            //CREA AGGIUNGE IMMAGINE
                                            XmlNode immagine = currMainXmlDocMRelazione.CreateElement("immagine");
                                            if (System.IO.File.Exists(img.fullfilename))
                                            {
                                                ((XmlElement)immagine).SetAttribute("fullfilename", img.fullfilename);
                                                ((XmlElement)immagine).SetAttribute("titolo", img.titolo);
                                                ((XmlElement)immagine).SetAttribute("nome", img.nome);
                                                paragrafoVTensSett.AppendChild(immagine);
                                            }
                                        }
                                    }
                                    if (debug) MessageBox.Show("step 27");
                                } // alla fine del nodo "MINIMI"
                            }

                        }
                    }
                    #endregion

                    #region PARAGRAFO INPUT  CAMPO TAMPONATURA (2.8.2.7. Tamponature fig. pg. 178-179/213)
                    // The infill paragraph keeps or drops three template texts (00, 01, 02)
                    // according to the project flags. Without the paragraph, the break leaves the
                    // while block at once.
                    paragrafoSpostRelNode = parent.SelectSingleNode("paragrafo[@nome='par_sintris_10_Tamponature_01']");
                    if (paragrafoSpostRelNode == null)
                        break; // Non previsto nel file SINTESI di questa norma
                    msg = "";

                    //imposta se testo è da inserire oppure no
                    xnPrinter = kipCalculoRoot.SelectSingleNode("azioni_costruzione");
                    // Without azioni_costruzione in the project data, the break leaves the block
                    // and the infill texts stay as in the template.
                    if (xnPrinter == null)
                        break;
                    // msg holds tamponature_prescr and msg1 holds tamponature_no. A tamponature_no
                    // of "1" forces msg to "0".
                    if (xnPrinter.Attributes.GetNamedItem("tamponature_prescr") != null) msg = xnPrinter.Attributes.GetNamedItem("tamponature_prescr").Value;
                    msg1 = "";
                    if (xnPrinter.Attributes.GetNamedItem("tamponature_no") != null)
                        msg1 = xnPrinter.Attributes.GetNamedItem("tamponature_no").Value;

                    if (msg1 == "1") msg = "0";
                    // Text 02 is kept only when tamponature_no is "1". In every other case it is
                    // removed.
                    if (msg1 != "1")
                    {
                        nTesto = paragrafoSpostRelNode.SelectSingleNode("testo[@nome='testo_sintris_10_tamponature_01_testo_02']");
                        if (nTesto != null)
                            paragrafoSpostRelNode.RemoveChild(nTesto);
                    }
                    // With tamponature_no "1", texts 00 and 01 go, so only text 02 remains.
                    if (msg1 == "1")
                    {
                        nTesto = paragrafoSpostRelNode.SelectSingleNode("testo[@nome='testo_sintris_10_tamponature_01_testo_00']");
                        if (nTesto != null)
                            paragrafoSpostRelNode.RemoveChild(nTesto);
                        nTesto = paragrafoSpostRelNode.SelectSingleNode("testo[@nome='testo_sintris_10_tamponature_01_testo_01']");
                        if (nTesto != null)
                            paragrafoSpostRelNode.RemoveChild(nTesto);
                    }
                    // With tamponature_prescr "1", text 01 goes, leaving text 00. For example,
                    // prescr "1" and no "0" keep only text 00.
                    if (msg == "1")
                    {
                        nTesto = paragrafoSpostRelNode.SelectSingleNode("testo[@nome='testo_sintris_10_tamponature_01_testo_01']");
                        if (nTesto != null)
                            paragrafoSpostRelNode.RemoveChild(nTesto);
                    }
                    // With no prescription and an existing infill file, msg becomes "2" and text
                    // 00 goes, leaving text 01 (or text 02 when tamponature_no is "1").
                    if ((msg != "1") && (File.Exists(fileCDS_tamponature)))
                    {
                        msg = "2";
                        nTesto = paragrafoSpostRelNode.SelectSingleNode("testo[@nome='testo_sintris_10_tamponature_01_testo_00']");
                        if (nTesto != null)
                            paragrafoSpostRelNode.RemoveChild(nTesto);
                    }

                    // An empty msg, meaning no prescription flag, no "no infill" flag and no
                    // infill file, removes the whole paragraph.
                    if (msg == "")
                        paragrafoSpostRelNode.ParentNode.RemoveChild(paragrafoSpostRelNode);

                    #endregion
                    if (debug) MessageBox.Show("step 28");
                }
                // This unconditional break ends the single pass of the while block.
                break;
            }
            if (debug) MessageBox.Show("step 29");

            #region PARAGRAFO giunto sismico

            // The seismic joint paragraph is searched only under the synthesis subchapter, so it
            // is skipped when that subchapter was not found.
            XmlNode paragrafoGiunto = null;
            if (parent != null)
                paragrafoGiunto = parent.SelectSingleNode("paragrafo[@nome='par_sintris_11_GiuntoSismico_01']");
            if (paragrafoGiunto != null)
            {
                if (debug) MessageBox.Show("step 30");
                msg = "";
                // Without Giunto_Sismico in the project data the paragraph is removed.
                xnPrinter = kipCalculoRoot.SelectSingleNode("Giunto_Sismico");
                if (xnPrinter == null)
                {
                    paragrafoGiunto.ParentNode.RemoveChild(paragrafoGiunto);
                }
                else
                {
                    if (debug) MessageBox.Show("step 30");
                    msg = "";
                    if (xnPrinter.Attributes.GetNamedItem("esiste") != null)
                        msg = xnPrinter.Attributes.GetNamedItem("esiste").Value;
                    // The paragraph is removed unless esiste is exactly "si".
                    if ((msg != "si"))
                    {
                        paragrafoGiunto.ParentNode.RemoveChild(paragrafoGiunto);
                    }
                    else
                    {
                        if (debug) MessageBox.Show("step 31");
                        msg = "";
                        if (xnPrinter.Attributes.GetNamedItem("modo") != null)
                            msg = xnPrinter.Attributes.GetNamedItem("modo").Value;
                        // Only modo "cds" or "calcolato" keeps the paragraph. Any other value,
                        // including an empty one, removes it.
                        if (msg != "cds" && msg != "calcolato")
                        {
                            paragrafoGiunto.ParentNode.RemoveChild(paragrafoGiunto);
                        }
                        else
                        {
                            if (debug) MessageBox.Show("step 32");

                            //rimuovi il testo non utilizzato
                            string opzione = msg;
                            // "cds" removes text 00 and "calcolato" removes text 01, so only the
                            // description of the chosen method remains.
                            if (opzione == "cds")
                            {
                                nTesto = paragrafoGiunto.SelectSingleNode("testo[@nome='testo_sintris_11_giuntosismico_01_testo_00']");
                                if (nTesto != null) paragrafoGiunto.RemoveChild(nTesto);
                            }
                            if (debug) MessageBox.Show("step 33");
                            nTesto = null;
                            if (opzione == "calcolato" || opzione == "")
                            {
                                nTesto = paragrafoGiunto.SelectSingleNode("testo[@nome='testo_sintris_11_giuntosismico_01_testo_01']");
                                if (nTesto != null) paragrafoGiunto.RemoveChild(nTesto);

                            }

                            if (debug) MessageBox.Show("step 34");

                            // Text 02 receives the calculation table after it. Without text 02 no
                            // table is built.
                            nTesto = paragrafoGiunto.SelectSingleNode("testo[@nome='testo_sintris_11_giuntosismico_01_testo_02']");
                            if (nTesto != null)
                            {
                                string nomeTesto = "";
                                bool tabellaGiunto = false;

                                if (debug) MessageBox.Show("step 35");
                                if (opzione == "cds")
                                {
                                    msg = "Gli spostamenti dE sotto azione sismica di progetto relativa allo SLV sono stati calcolati, ";
                                    msg += "per le due strutture che si fronteggiano, secondo quanto previsto al par. 7.3.3.3 – NTC 2018[7.3.8].\n";
                                    msg += "La verifica del giunto sismico è stata effettuata confrontando lo spostamento massimo calcolato ";
                                    msg += "dE,max con la minima distanza ammissibile tra due punti che si fronteggiano :\n";
                                    msg += "dmin,giunto = MAX(dE,max ;dist,min)\n\n";
                                    msg += "dove :\n";
                                    msg += "    dE,max = somma spostamenti massimi dei nodi delle 2 strutture che si fronteggiano calcolati con CDS\n";
                                    msg += "    dist,min = 2* H *ag/g * S /100 [7.2.1]\n\n";
                                    // The long explanation is used only when text 02 is blank in
                                    // the template. It is written only if a table row with values
                                    // was built below.
                                    if (nTesto.InnerText.Trim() == "") nomeTesto = msg;

                                    // The "cds" table has six columns: Ag,slv, S, H, dist,min,
                                    // dE,max and dmin,giunto.
                                    nTabella = currMainXmlDocMRelazione.CreateElement("tabella");
                                    paragrafoGiunto.AppendChild(nTabella);
                                    ((XmlElement)nTabella).SetAttribute("nome", "tabella_giunto_sismico_00");
                                    ncomp = 4;
                                    ((XmlElement)nTabella).SetAttribute("rows", ncomp.ToString());
                                    ((XmlElement)nTabella).SetAttribute("cols", "6");
                                    ((XmlElement)nTabella).SetAttribute("size", "9");
                                    ((XmlElement)nTabella).SetAttribute("align", "center");

                                    // The title cell carries merge = "100", and an empty second
                                    // cell follows it.
                                    nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                    nTabella.AppendChild(nRow);
                                    nCell = currMainXmlDocMRelazione.CreateElement("td");
                                    nRow.AppendChild(nCell);
                                    nCell.InnerText = "calcolo giunto sismico";
                                    ((XmlElement)nCell).SetAttribute("merge", "100");
                                    ((XmlElement)nCell).SetAttribute("size", "10");
                                    ((XmlElement)nCell).SetAttribute("font", "bold");

                                    nCell = currMainXmlDocMRelazione.CreateElement("td");
                                    nRow.AppendChild(nCell);


                                    nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                    nTabella.AppendChild(nRow);
                                    nCell = currMainXmlDocMRelazione.CreateElement("td");
                                    nRow.AppendChild(nCell);
                                    nCell.InnerText = "Ag,slv";

                                    nCell = currMainXmlDocMRelazione.CreateElement("td");
                                    nRow.AppendChild(nCell);
                                    nCell.InnerText = "S";
                                    nCell = currMainXmlDocMRelazione.CreateElement("td");
                                    nRow.AppendChild(nCell);
                                    nCell.InnerText = "H";

                                    nCell = currMainXmlDocMRelazione.CreateElement("td");
                                    nRow.AppendChild(nCell);
                                    nCell.InnerText = "dist,min";

                                    nCell = currMainXmlDocMRelazione.CreateElement("td");
                                    nRow.AppendChild(nCell);
                                    nCell.InnerText = "dE,max";

                                    nCell = currMainXmlDocMRelazione.CreateElement("td");
                                    nRow.AppendChild(nCell);
                                    nCell.InnerText = "dmin,giunto";

                                    nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                    nTabella.AppendChild(nRow);

                                    // Ag and S are read from the SLV elastic spectrum parameters
                                    // of the CDS input. Without that node the table keeps only its
                                    // two header rows.
                                    fileNode = mainCDSNode == null ? null : mainCDSNode.SelectSingleNode("DATI_GENERALI/PARAMETRI_SPETTRO_ELASTICO[@SL='SLV']");
                                    if (fileNode != null)
                                    {
                                        double db1, db2;
                                        XmlNode node_PGAslv = fileNode.SelectSingleNode("s_Agg");
                                        msg = "";
                                        if (node_PGAslv != null)
                                            msg = node_PGAslv.InnerText;
                                        // Ag defaults to 0 and S to 1 when their nodes are
                                        // missing, so a missing S does not change the product.
                                        db = 0;
                                        if (msg != "") db = func_converti_string_to_db(msg);
                                        nCell = currMainXmlDocMRelazione.CreateElement("td");
                                        nRow.AppendChild(nCell);
                                        nCell.InnerText = msg + " g";

                                        node_PGAslv = fileNode.SelectSingleNode("s_Ss");
                                        msg = "";
                                        if (node_PGAslv != null)
                                            msg = node_PGAslv.InnerText;
                                        db1 = 1;
                                        if (msg != "") db1 = func_converti_string_to_db(msg);
                                        nCell = currMainXmlDocMRelazione.CreateElement("td");
                                        nRow.AppendChild(nCell);
                                        nCell.InnerText = msg;

                                        // H comes from the Giunto_Sismico H attribute. It defaults
                                        // to "0" and is shown with the unit m.
                                        xnPrinter = kipCalculoRoot.SelectSingleNode("Giunto_Sismico");
                                        db2 = 0;
                                        msg = "0";
                                        if (xnPrinter != null)
                                        {
                                            if (xnPrinter.Attributes.GetNamedItem("H") != null)
                                                msg = xnPrinter.Attributes.GetNamedItem("H").Value;
                                            db2 = func_converti_string_to_db(msg);
                                        }
                                        nCell = currMainXmlDocMRelazione.CreateElement("td");
                                        nRow.AppendChild(nCell);
                                        nCell.InnerText = db2.ToString() + " m";

                                        double d1, d2;

                                        // dist,min = 2·H·ag·S/100, rounded to a whole number by
                                        // Math.Round and shown with one decimal.
                                        d1 = Math.Round(2 * db2 * db * db1 / 100);
                                        msg = "";
                                        msg = Math.Round(d1, 1).ToString("0.0");
                                        nCell = currMainXmlDocMRelazione.CreateElement("td");
                                        nRow.AppendChild(nCell);
                                        nCell.InnerText = msg + "cm";

                                        // dE,max is the spost_SLV_CDS attribute. It is shown as
                                        // read and parsed for the comparison, rounded to one
                                        // decimal.
                                        d2 = 0;
                                        msg = "0";
                                        if (xnPrinter != null)
                                        {
                                            if (xnPrinter.Attributes.GetNamedItem("spost_SLV_CDS") != null)
                                                msg = xnPrinter.Attributes.GetNamedItem("spost_SLV_CDS").Value;
                                            d2 = func_converti_string_to_db(msg);
                                            d2 = Math.Round(d2, 1);
                                        }

                                        nCell = currMainXmlDocMRelazione.CreateElement("td");
                                        nRow.AppendChild(nCell);
                                        nCell.InnerText = msg + "cm";

                                        // dmin,giunto is the larger of the two distances. For
                                        // example, dE,max 3.2 and dist,min 2 give "3.2cm".
                                        db = Math.Max(d2, d1);

                                        msg = db.ToString("0.0");

                                        nCell = currMainXmlDocMRelazione.CreateElement("td");
                                        nRow.AppendChild(nCell);
                                        nCell.InnerText = msg + "cm";
                                        tabellaGiunto = true;
                                    }
                                }
                                else
                                {
                                    // The "calcolato" table has four columns: Ag,slv, S, H and the
                                    // joint size.
                                    nTabella = currMainXmlDocMRelazione.CreateElement("tabella");
                                    paragrafoGiunto.AppendChild(nTabella);
                                    ((XmlElement)nTabella).SetAttribute("nome", "tabella_giunto_sismico_00");
                                    ncomp = 4;
                                    ((XmlElement)nTabella).SetAttribute("rows", ncomp.ToString());
                                    ((XmlElement)nTabella).SetAttribute("cols", "4");
                                    ((XmlElement)nTabella).SetAttribute("size", "9");
                                    ((XmlElement)nTabella).SetAttribute("align", "center");

                                    nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                    nTabella.AppendChild(nRow);
                                    nCell = currMainXmlDocMRelazione.CreateElement("td");
                                    nRow.AppendChild(nCell);
                                    nCell.InnerText = "calcolo giunto sismico";
                                    ((XmlElement)nCell).SetAttribute("merge", "100");
                                    ((XmlElement)nCell).SetAttribute("size", "10");
                                    ((XmlElement)nCell).SetAttribute("font", "bold");

                                    nCell = currMainXmlDocMRelazione.CreateElement("td");
                                    nRow.AppendChild(nCell);


                                    nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                    nTabella.AppendChild(nRow);
                                    nCell = currMainXmlDocMRelazione.CreateElement("td");
                                    nRow.AppendChild(nCell);
                                    nCell.InnerText = "Ag,slv";

                                    nCell = currMainXmlDocMRelazione.CreateElement("td");
                                    nRow.AppendChild(nCell);
                                    nCell.InnerText = "S";
                                    nCell = currMainXmlDocMRelazione.CreateElement("td");
                                    nRow.AppendChild(nCell);
                                    nCell.InnerText = "H";

                                    nCell = currMainXmlDocMRelazione.CreateElement("td");
                                    nRow.AppendChild(nCell);
                                    nCell.InnerText = "dim. giunto";

                                    nRow = currMainXmlDocMRelazione.CreateElement("tr");
                                    nTabella.AppendChild(nRow);

                                    // The same SLV parameters are read. Here db accumulates the
                                    // product Ag·S·H step by step.
                                    fileNode = mainCDSNode == null ? null : mainCDSNode.SelectSingleNode("DATI_GENERALI/PARAMETRI_SPETTRO_ELASTICO[@SL='SLV']");
                                    if (fileNode != null)
                                    {
                                        double db1;
                                        XmlNode node_PGAslv = fileNode.SelectSingleNode("s_Agg");
                                        msg = "";
                                        if (node_PGAslv != null)
                                            msg = node_PGAslv.InnerText;
                                        db = 0;
                                        if (msg != "") db = func_converti_string_to_db(msg);
                                        nCell = currMainXmlDocMRelazione.CreateElement("td");
                                        nRow.AppendChild(nCell);
                                        nCell.InnerText = msg + " g";
                                        node_PGAslv = fileNode.SelectSingleNode("s_Ss");
                                        msg = "";
                                        if (node_PGAslv != null)
                                            msg = node_PGAslv.InnerText;
                                        // S multiplies db only when present, so a missing S leaves
                                        // Ag unchanged.
                                        if (msg != "") db *= func_converti_string_to_db(msg);
                                        nCell = currMainXmlDocMRelazione.CreateElement("td");
                                        nRow.AppendChild(nCell);
                                        nCell.InnerText = msg;


                                        xnPrinter = kipCalculoRoot.SelectSingleNode("Giunto_Sismico");
                                        db1 = 0;
                                        if (xnPrinter != null)
                                        {
                                            msg = "0";
                                            if (xnPrinter.Attributes.GetNamedItem("H") != null)
                                                msg = xnPrinter.Attributes.GetNamedItem("H").Value;
                                            db1 = func_converti_string_to_db(msg);
                                        }


                                        nCell = currMainXmlDocMRelazione.CreateElement("td");
                                        nRow.AppendChild(nCell);
                                        nCell.InnerText = msg + " m";

                                        // H multiplies db only when positive. With H missing or 0,
                                        // db stays Ag·S.
                                        if (db1 > 0) db *= db1;

                                        msg = "";
                                        // The joint size is ceil(4·Ag·S·H) cm. For example, Ag
                                        // 0.25, S 1.2 and H 10 give 3, shown as "12cm". With a
                                        // product of 0 or less, the cell reads just "cm".
                                        if (db > 0) msg = Math.Ceiling(db * 4).ToString();
                                        nCell = currMainXmlDocMRelazione.CreateElement("td");
                                        nRow.AppendChild(nCell);
                                        nCell.InnerText = msg + "cm";
                                        tabellaGiunto = true;
                                    }
                                }

                                // The joint text is replaced only when a value row was built and
                                // an explanation was prepared. With modo "calcolato" no
                                // explanation is prepared, so text 02 stays as in the template.
                                if (tabellaGiunto && nomeTesto != "")
                                {
                                    if (debug) MessageBox.Show("step 36");
                                    nTesto.InnerText = nomeTesto;
                                }
                            }
                        }
                    }
                }
            }

            #endregion

            #region PARAGRAFO graf parametri calc sismici
            //PARAGRAFO IMPOSTA graf parametri calc sismici.
            if (debug) MessageBox.Show("step 37");

            // The seismic parameter chart paragraph is searched at depths 0 to 4 and filled on the
            // first match.
            paragrafoVTensSett = null;
            msg = "";
            rifname = "";
            for (ncomp = 0; ncomp < 5; ncomp++)
            {
                rif = "descendant::" + rifname + @"paragrafo[@nome='par_sintris_10_CDG_01']";
                paragrafoVTensSett = mainNodeDocumento.SelectSingleNode(rif);
                if (paragrafoVTensSett != null)
                {
                    // xml_crea_rintesi_CDG fills the paragraph. It is given
                    // ValutazioneVulnerabilità before the vulnerability table below reads that
                    // list.
                    msg = xml_crea_rintesi_CDG(paragrafoVTensSett, currMainXmlDocMRelazione, ValutazioneVulnerabilità, true);
                    break;
                }
                rifname += "*/";
            }

            #endregion
            if (debug) MessageBox.Show("step 38");

            //xx.xx.01 immagine3D PROSPETTIVA
            xnPrinter = null;
            msg = "";
            // Every immagine[@find='prospettiva'] gets the path of each matching project image in
            // turn, so the last such image in Progetto.Immagini is the one kept.
            foreach (clImg img in Progetto.Immagini)
            {
                if (img.tipo == "prospettiva" || img.tipo == "modello3D")
                {
                    //cerca le immagini in relazione
                    for (ncomp = 0; ncomp < 8; ncomp++)
                    {
                        rif = "descendant::" + msg + "immagine[@find='prospettiva']";
                        xls = mainNodeDocumento.SelectNodes(rif);
                        foreach (XmlNode nod in xls)
                        {
                            ((XmlElement)nod).SetAttribute("fullfilename", img.fullfilename);

                        }
                        msg += "*/";
                    }
                }
            }

            xnPrinter = null;
            msg = "";
            // The structural model paragraph is searched at depths 0 to 4. When found, its images
            // are replaced with the current ones.
            for (ncomp = 0; ncomp < 5; ncomp++)
            {
                rif = "descendant::" + msg + @"paragrafo[@nome='par_cargenanalisi_01_modello_struttura']";
                xnPrinter = mainNodeDocumento.SelectSingleNode(rif);
                if (xnPrinter != null)
                {
                    break;
                }
                msg += "*/";
            }
            if (xnPrinter != null)
            {
                // Existing immagine children are removed first, so running the build again does
                // not pile up duplicate images.
                foreach (XmlNode nod in xnPrinter.SelectNodes("immagine"))
                {
                    xnPrinter.RemoveChild(nod);
                }
                // Every project image of type "prospettiva" or "modello3D" whose file exists is
                // appended, in list order.
                imgs = Progetto.Immagini.FindAll((clImg im) => { return im.tipo == "prospettiva" || im.tipo == "modello3D"; });
                foreach (clImg img in imgs)
                {
                    //CREA AGGIUNGE IMMAGINE
                    XmlNode immagine = currMainXmlDocMRelazione.CreateElement("immagine");
                    if (System.IO.File.Exists(img.fullfilename))
                    {
                        ((XmlElement)immagine).SetAttribute("fullfilename", img.fullfilename);
                        ((XmlElement)immagine).SetAttribute("titolo", img.titolo);
                        ((XmlElement)immagine).SetAttribute("nome", img.nome);
                        xnPrinter.AppendChild(immagine);
                    }
                }
            }

            if (debug) MessageBox.Show("step 39");

            //sintesi della vulnerabilità sismica
            msg = "";
            paragrafoVTensSett = null;
            // The vulnerability synthesis paragraph is searched at depths 0 to 4. Nothing happens
            // when it is missing.
            for (ncomp = 0; ncomp < 5; ncomp++)
            {
                rif = "descendant::" + msg + @"paragrafo[@nome='par_sintris_00_VulnerabilitaSismica_01']";
                paragrafoVTensSett = mainNodeDocumento.SelectSingleNode(rif);
                if (paragrafoVTensSett != null)
                    break;
                msg += "*/";
            }
            if (paragrafoVTensSett == null)
            {

            }
            else if (!Progetto.Calcolo_TipiAnalisi[Progetto.Calcolo_TipoAnalisi].Contains("pushover"))
            {
                // Without a pushover analysis the paragraph is removed, so
                // ValutazioneVulnerabilità is not printed in that case.
                paragrafoVTensSett.ParentNode.RemoveChild(paragrafoVTensSett);
            }
            else
            {
                string soloWord;
                string gm;
                double lab;
                double dps;
                double pda;

                nTesto = null;
                nTesto = paragrafoVTensSett.SelectSingleNode("testo[@nome='testo_par_sintris_00_VulnerabilitaSismica_01']");
                if (nTesto == null)
                {
                    nTesto = currMainXmlDocMRelazione.CreateElement("testo");
                    ((XmlElement)nTesto).SetAttribute("nome", "testo_par_sintris_00_VulnerabilitaSismica_01");
                    ((XmlElement)nTesto).SetAttribute("align", "left");
                }

                if (nTesto != null)
                {
                    // soloWord is the threshold quoted in the text. It is "1" by default. For
                    // improvement projects it becomes the limit, for example 0.6 gives "0.6
                    // (miglioramento sismico al 60%) ".
                    soloWord = "1";
                    if (Progetto.Progetto_Tipi[Progetto.Progetto_Tipo].Contains("miglior"))
                    {
                        gm = Math.Round(Progetto.Progetto_LimiteMiglioramento * 100, 0).ToString();
                        soloWord = Progetto.Progetto_LimiteMiglioramento.ToString() + " (miglioramento sismico al " + gm + "%) ";
                    }

                    // The introduction is written into the paragraph's first child, whatever that
                    // element is.
                    nTesto = paragrafoVTensSett.FirstChild;
                    msg = "Si riporta di seguito la tabella di sintesi della vulnerabilità sismica espressa in termini di PGAc (capacità) e " +
                        "indice di vulnerabilità sismica Is (rapporto PGAcapac./PGA domanda).";

                    msg = msg + finale + " Valori di Is => " + soloWord + " indicano che la struttura è ADEGUATA ai livelli di sicurezza/vulnerabilità sismica richiesti." +
                        finale;
                    nTesto.InnerText = msg;

                }
                else
                {
                    nTesto = currMainXmlDocMRelazione.CreateElement("testo");
                }


                //rintraccia tabella da aggiornare
                xnPrinter = paragrafoVTensSett.SelectSingleNode("tabella[@nome='Tab_Sintesi_Vulnerabilita']");
                // The table is created with a titolo child when the template lacks it. Its nome is
                // then renamed just below.
                if (xnPrinter == null)
                {
                    xnPrinter = currMainXmlDocMRelazione.CreateElement("tabella");
                    paragrafoVTensSett.AppendChild(xnPrinter);
                    XmlNode nt = currMainXmlDocMRelazione.CreateElement("titolo");
                    nt.InnerText = "Prospetto di sintesi della vulnerabilità sismica della struttura";
                    xnPrinter.AppendChild(nt);
                    ((XmlElement)xnPrinter).SetAttribute("nome", "Tab_Sintesi_Vulnerabilita");
                    ((XmlElement)xnPrinter).SetAttribute("titolo", nt.InnerText);

                }

                ((XmlElement)xnPrinter).SetAttribute("cols", "2");
                // rows = number of vulnerability entries + 2, counting the heading row and the
                // final global-index row. For example, three entries give 5.
                ncomp = ValutazioneVulnerabilità.Count + 2;
                ((XmlElement)xnPrinter).SetAttribute("colsw", "300|80");
                // The table is renamed to Tab_sint_VulnerabilitaGlobale_postoperam, so a later
                // lookup by Tab_Sintesi_Vulnerabilita no longer finds it.
                msg = "Tab_sint_VulnerabilitaGlobale_postoperam";
                ((XmlElement)xnPrinter).SetAttribute("nome", msg);
                ((XmlElement)xnPrinter).SetAttribute("outlineborder", "2");
                msg = "Indice di sicurezza/vulnerabilità sismica della struttura";


                // " POST-OPERAM" is appended to the table title for retrofit and improvement
                // projects.
                if (Progetto.Progetto_Tipi[Progetto.Progetto_Tipo].Contains("adeguamento") ||
                    Progetto.Progetto_Tipi[Progetto.Progetto_Tipo].Contains("miglioram"))
                    msg += " POST-OPERAM";

                ((XmlElement)xnPrinter).SetAttribute("titolo", msg);
                ((XmlElement)xnPrinter).SetAttribute("rndname", rnd.Next().ToString());

                ((XmlElement)xnPrinter).SetAttribute("rows", ncomp.ToString());
                ((XmlElement)xnPrinter).SetAttribute("border", "2|1");

                // The heading row has a merged, bold cell followed by an empty cell, keeping two
                // cells per row.
                NTRow = currMainXmlDocMRelazione.CreateElement("tr");
                xnPrinter.AppendChild(NTRow);
                NTN2Ent = currMainXmlDocMRelazione.CreateElement("td");
                NTRow.AppendChild(NTN2Ent);
                msg = "INDICE DI VULNERABILITA' SISMICA GLOBALE DELLA STRUTTURA";
                NTN2Ent.InnerText = msg;
                ((XmlElement)NTN2Ent).SetAttribute("merge", "2");
                ((XmlElement)NTN2Ent).SetAttribute("align", "left");
                ((XmlElement)NTN2Ent).SetAttribute("font", "bold");

                msg = "";
                NTN2Ent = currMainXmlDocMRelazione.CreateElement("td");
                NTRow.AppendChild(NTN2Ent);
                NTN2Ent.InnerText = msg;

                // lab starts at 100 and takes the smallest numeric index. Empty or unparsable
                // values are skipped. For example, entries "0.62" and "0.99" give lab = 0.62, and
                // no entries leave 100.
                lab = 100;
                foreach (string[] valminObj in ValutazioneVulnerabilità)
                {
                    NTRow = currMainXmlDocMRelazione.CreateElement("tr");
                    xnPrinter.AppendChild(NTRow);
                    NTN2Ent = currMainXmlDocMRelazione.CreateElement("td");
                    NTRow.AppendChild(NTN2Ent);
                    msg = valminObj[0];
                    NTN2Ent.InnerText = msg;
                    ((XmlElement)NTN2Ent).SetAttribute("align", "left");
                    ((XmlElement)NTN2Ent).SetAttribute("font", "");

                    NTN2Ent = currMainXmlDocMRelazione.CreateElement("td");
                    NTRow.AppendChild(NTN2Ent);
                    // The index cell shows the stored text as it is, even when it could not be
                    // parsed.
                    msg = valminObj[1];
                    if (msg != "")
                    {
                        try
                        {
                            dps = clFunctionGen.func_converti_string_to_db(msg);
                            if (dps < lab) lab = dps;
                        }
                        catch { }
                    }
                    NTN2Ent.InnerText = msg;
                    ((XmlElement)NTN2Ent).SetAttribute("font", "");


                }

                NTRow = currMainXmlDocMRelazione.CreateElement("tr");
                xnPrinter.AppendChild(NTRow);
                NTN2Ent = currMainXmlDocMRelazione.CreateElement("td");
                NTRow.AppendChild(NTN2Ent);
                msg = "INDICE DI VULNERABILITA' SISMICA GLOBALE DELLA STRUTTURA";
                NTN2Ent.InnerText = msg;
                ((XmlElement)NTN2Ent).SetAttribute("align", "left");
                ((XmlElement)NTN2Ent).SetAttribute("font", "bold");

                NTN2Ent = currMainXmlDocMRelazione.CreateElement("td");
                NTRow.AppendChild(NTN2Ent);
                // The last row shows lab, which is also stored as the table's Ismin attribute for
                // later readers.
                msg = lab.ToString();
                NTN2Ent.InnerText = msg;
                ((XmlElement)NTN2Ent).SetAttribute("font", "bold");
                ((XmlElement)xnPrinter).SetAttribute("Ismin", lab.ToString());
                // The global index is also stored in Progetto.Vulnerabilita_PO[1] for use outside
                // this report.
                Progetto.Vulnerabilita_PO[1] = lab.ToString();

                msg = "";
                // For retrofit projects, an index below 1 is reported as a percentage of retrofit.
                // For example, lab 0.62 gives "Is = 0.62: ... pari al 62%.". An index of 1 or more
                // gives the ADEGUATA sentence.
                if (Progetto.Progetto_Tipi[Progetto.Progetto_Tipo].Contains("adeguam"))
                {
                    if (lab < 1)
                    {
                        msg = "Is = " + lab.ToString() + ": la struttura ha un livello di adeguamento sismico previsto dalle ";
                        msg = msg + Progetto.Norme[Progetto.Norma] + " pari al ";
                        pda = lab * 100;
                        msg = msg + Math.Round(pda, 0).ToString() + "%.";
                    }
                    else
                    {
                        msg = "Is = " + lab.ToString() + " >=1 : la struttura risulta ADEGUATA ai livelli di prestazione sismica richiesta";
                    }
                }

                // For improvement projects the ADEGUATA sentence is written only when the required
                // limit is at most lab. For example, limit 0.6 and lab 0.62 qualify.
                if (Progetto.Progetto_Tipi[Progetto.Progetto_Tipo].Contains("miglioram"))
                {
                    if (Progetto.Progetto_LimiteMiglioramento <= lab)
                    {
                        msg = "Is = " + lab.ToString() + " >= " + Progetto.Progetto_LimiteMiglioramento.ToString();
                        msg = msg + " (% adeguamento sismica richiesta) " + finale + " la struttura risulta ADEGUATA ai livelli di prestazione sismica richiesta";
                    }
                }


                // The conclusion is a new bold, centred text. Its random suffix gives it a nome
                // not used by any other text.
                nTesto = currMainXmlDocMRelazione.CreateElement("testo");
                paragrafoVTensSett.AppendChild(nTesto);
                ((XmlElement)nTesto).SetAttribute("nome", "Testo_Sintesi_Vulnerabilita_" + rnd.Next().ToString());
                ((XmlElement)nTesto).SetAttribute("font", "bold");
                ((XmlElement)nTesto).SetAttribute("align", "center");
                nTesto.InnerText = msg;

                if (debug) MessageBox.Show("step 40");

            }
            #region sintesi eventuale ante operam 

            // paragrafoISAnte records whether any ante-operam content was added. Without it, the
            // ante-operam subchapter is removed at the end of this region.
            bool paragrafoISAnte = false;
            paragrafoVTensSett = null;
            rifname = "";
            // The ante-operam subchapter is searched at depths 0 to 4 by its nome.
            for (ncomp = 0; ncomp < 5; ncomp++)
            {
                rif = "descendant::" + rifname + @"*[@nome='subcapitolo_02_Sintesi_risultati_anteoperam']";
                paragrafoVTensSett = mainNodeDocumento.SelectSingleNode(rif);
                if (paragrafoVTensSett != null)
                    break;
                rifname += "*/";
            }
            // When the subchapter exists, " ANTE-OPERAM" is appended to its title once; the
            // Contains test prevents a second suffix on rerun.
            if (paragrafoVTensSett == null)
            {

            }
            else
            {
                //rinomina titolo
                if (paragrafoVTensSett.FirstChild.Name == "titolo")
                    if (!paragrafoVTensSett.FirstChild.InnerText.Contains("ANTE-OPERAM"))
                        paragrafoVTensSett.FirstChild.InnerText += " ANTE-OPERAM";

                if ((Progetto.Progetto_Tipi[Progetto.Progetto_Tipo].Contains("miglioram")) ||
               (Progetto.Progetto_Tipi[Progetto.Progetto_Tipo].Contains("adeguam")))
                {

                    // With a "cds" ante-operam type, the synthesis is copied from another RTI
                    // file, but only if that file exists.
                    if (Progetto.Anteoperam_Tipi[Progetto.Anteoperam_Tipo] == "cds")
                    {
                        if (File.Exists(Progetto.fileMelriTor_anteoperam))
                        {
                            paragrafoISAnte = true;

                            XmlDocument filread = new XmlDocument();
                            // The other report is loaded into its own XmlDocument and searched for
                            // its post-operam synthesis subchapter.
                            filread.Load(Progetto.fileMelriTor_anteoperam);
                            XmlNode xxxlocal = null;
                            for (ncomp = 0; ncomp < 5; ncomp++)
                            {
                                rif = "descendant::" + rifname + @"*[@nome='subcapitolo_02_Sintesi_risultati_01']";
                                xxxlocal = filread.SelectSingleNode(rif);
                                if (xxxlocal != null)
                                    break;
                                rifname += "*/";
                            }
                            if (xxxlocal != null)
                            {
                                //rinomina titolo
                                XmlNode titoloXn;
                                // The section's title is saved, its content is replaced by the
                                // other file's synthesis, and the title text is restored.
                                titoloXn = paragrafoVTensSett.SelectSingleNode("titolo");
                                msg = "";
                                if (titoloXn != null) msg = titoloXn.InnerText;
                                paragrafoVTensSett.InnerXml = xxxlocal.InnerXml;
                                titoloXn = paragrafoVTensSett.SelectSingleNode("titolo");
                                if (titoloXn != null) titoloXn.InnerText = msg;

                                // '_AO' is appended to the nome of nodes on the first four levels
                                // below the section, for example "Tab_X" becomes "Tab_X_AO", so
                                // they do not clash with the post-operam names. Nodes deeper than
                                // that keep their names.
                                foreach (XmlNode nodel in paragrafoVTensSett.ChildNodes)
                                {
                                    if (nodel.Attributes != null)
                                    {
                                        if (nodel.Attributes.GetNamedItem("nome") != null)
                                        {
                                            msg = nodel.Attributes.GetNamedItem("nome").Value;
                                            ((XmlElement)nodel).SetAttribute("nome", msg + "_AO");
                                        }
                                    }
                                    foreach (XmlNode nodel1 in nodel.ChildNodes)
                                    {
                                        if (nodel1.Attributes != null)
                                        {
                                            if (nodel1.Attributes.GetNamedItem("nome") != null)
                                            {
                                                msg = nodel1.Attributes.GetNamedItem("nome").Value;
                                                ((XmlElement)nodel1).SetAttribute("nome", msg + "_AO");
                                            }
                                        }
                                        foreach (XmlNode nodel2 in nodel1.ChildNodes)
                                        {
                                            if (nodel2.Attributes != null)
                                            {
                                                if (nodel2.Attributes.GetNamedItem("nome") != null)
                                                {
                                                    msg = nodel2.Attributes.GetNamedItem("nome").Value;
                                                    ((XmlElement)nodel2).SetAttribute("nome", msg + "_AO");
                                                }
                                            }
                                            foreach (XmlNode nodel3 in nodel2.ChildNodes)
                                            {
                                                if (nodel3.Attributes != null)
                                                {
                                                    if (nodel3.Attributes.GetNamedItem("nome") != null)
                                                    {
                                                        msg = nodel3.Attributes.GetNamedItem("nome").Value;
                                                        ((XmlElement)nodel3).SetAttribute("nome", msg + "_AO");
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                    }

                    // With a mechanism-based ante-operam type, a text pointing at the mechanisms
                    // file is added through its fileext attribute.
                    if (Progetto.Anteoperam_Tipi[Progetto.Anteoperam_Tipo].Contains("mecc"))
                    {

                        // request "0" with an empty msg marks the file as found. The check below
                        // switches these to "1" and an error message when the file is missing.
                        nTesto = currMainXmlDocMRelazione.CreateElement("testo");
                        paragrafoVTensSett.AppendChild(nTesto);
                        ((XmlElement)nTesto).SetAttribute("nome", "testo_file_MeccSintesi_AO_01");
                        ((XmlElement)nTesto).SetAttribute("request", "0");  //trovato
                        ((XmlElement)nTesto).SetAttribute("msg", "");   //testo errore
                        msg = Progetto.fileMeccanismi_anteoperam;
                        if (!System.IO.File.Exists(msg))
                        {
                            ((XmlElement)nTesto).SetAttribute("request", "1");  //Non trovato
                            ((XmlElement)nTesto).SetAttribute("msg", "File della relazione sintetica Meccanismi non trovato!");
                        }
                        ((XmlElement)nTesto).SetAttribute("fileext", msg);
                        paragrafoISAnte = true;

                    }
                }

                // If neither branch added content, the whole ante-operam subchapter is removed.
                if (!paragrafoISAnte)
                {
                    paragrafoVTensSett.ParentNode.RemoveChild(paragrafoVTensSett);
                }
                if (debug) MessageBox.Show("step 41");
            }

            #endregion
            #region CAPITOLO Combinazioni di calcolo --- par. RC 04

            // --- ANALISI PUSHOVER SOSTITUISCE COMBINAZIONI DI CALCOLO AVANZATE
            msg = "";
            paragrafoVTensSett = null;
            // analisipushover starts true and turns false for non-pushover projects. It chooses
            // which combination texts stay.
            bool analisipushover = true;

            rifname = "";
            // The combinations paragraph is searched at depths 0 to 4. Nothing happens when it is
            // missing.
            for (ncomp = 0; ncomp < 5; ncomp++)
            {
                rif = "descendant::" + rifname + @"paragrafo[@nome='par_RC_04_Combinazioni_Calcolo']";
                paragrafoVTensSett = mainNodeDocumento.SelectSingleNode(rif);
                if (paragrafoVTensSett != null)
                    break;
                rifname += "*/";
            }
            if (paragrafoVTensSett == null)
            {

            }
            else
            {

                //tabella percorsi di carico analisi push svolta
                if (!Progetto.Calcolo_TipiAnalisi[Progetto.Calcolo_TipoAnalisi].Contains("pushover"))
                {
                    analisipushover = false;
                }

                if (analisipushover)
                {
                    // For pushover projects the paragraph title becomes "COMBINAZIONI DI CALCOLO E
                    // PERCORSI DI CARICO".
                    nTesto = paragrafoVTensSett.SelectSingleNode("titolo");
                    if (nTesto != null)
                    {
                        nTesto.InnerText = "COMBINAZIONI DI CALCOLO E PERCORSI DI CARICO";
                    }


                    // cerca_PushOver_valori("") returns one string array per pushover load path.
                    nTesto = paragrafoVTensSett.SelectSingleNode("testo[@nome='testo_par_RC_04_Combinazioni_Calcolo_03']");
                    //correggi analisi pushover push corrente
                    List<string[]> xmlData = cerca_PushOver_valori("");

                    msg = "";
                    // The 5% accidental eccentricity wording is chosen from the first load path
                    // only, when its second field contains "Ecc5".
                    if (xmlData.Count > 0)
                    {
                        if (xmlData[0][1].Contains("Ecc5"))
                            msg = " e una eccentricità accidentale pari al 5% nei due versi";
                    }

                    msg = msg + ", per un totale di " + xmlData.Count.ToString() + " percorsi di carico.";

                    //Path percorsi di carico PUSH 
                    fileNode = currMainXmlDocMRelazione.CreateElement("tabella");
                    paragrafoVTensSett.AppendChild(fileNode);

                    ((XmlElement)fileNode).SetAttribute("nome", "tabella_perc_carico_00");
                    // rows = number of load paths + 1. The table also has a title row and a header
                    // row on top.
                    ncomp = xmlData.Count + 1;
                    ((XmlElement)fileNode).SetAttribute("rows", ncomp.ToString());
                    ((XmlElement)fileNode).SetAttribute("cols", "2");
                    ((XmlElement)fileNode).SetAttribute("size", "9");
                    ((XmlElement)fileNode).SetAttribute("align", "center");
                    ((XmlElement)fileNode).SetAttribute("colw", "150|600");

                    //carica table row 0->ncols-1
                    nRow = currMainXmlDocMRelazione.CreateElement("tr");
                    // The title cell carries merge = "2", with an empty cell after it to keep two
                    // cells.
                    fileNode.AppendChild(nRow);
                    nCell = currMainXmlDocMRelazione.CreateElement("td");
                    nRow.AppendChild(nCell);
                    nCell.InnerText = "Tabella percorsi di carico analisi PUSHOVER";
                    ((XmlElement)nCell).SetAttribute("merge", "2");
                    ((XmlElement)nCell).SetAttribute("size", "10");
                    ((XmlElement)nCell).SetAttribute("font", "bold");

                    nCell = currMainXmlDocMRelazione.CreateElement("td");
                    nRow.AppendChild(nCell);

                    nRow = currMainXmlDocMRelazione.CreateElement("tr");
                    fileNode.AppendChild(nRow);

                    nCell = currMainXmlDocMRelazione.CreateElement("td");
                    nRow.AppendChild(nCell);
                    nCell.InnerText = "push. n.";
                    ((XmlElement)nCell).SetAttribute("font", "bold");

                    nCell = currMainXmlDocMRelazione.CreateElement("td");
                    nRow.AppendChild(nCell);
                    nCell.InnerText = "percorso di carico";

                    //carica linee di percorsi di carico
                    for (ncomp = 1; ncomp < xmlData.Count + 1; ncomp++)
                    {
                        // Rows are numbered from 1. The path description is the last element of
                        // each entry, for example entry 3 shows "3" and its path text.
                        string[] rigaPush = xmlData[ncomp - 1];
                        nRow = currMainXmlDocMRelazione.CreateElement("tr");
                        fileNode.AppendChild(nRow);
                        nCell = currMainXmlDocMRelazione.CreateElement("td");
                        nRow.AppendChild(nCell);
                        nCell.InnerText = ncomp.ToString();
                        nCell = currMainXmlDocMRelazione.CreateElement("td");
                        nRow.AppendChild(nCell);
                        nCell.InnerText = rigaPush[rigaPush.Length - 1];
                    }

                    // With pushover, text 04 is removed, and without it text 03 is removed, so
                    // exactly one of the two remains.
                    nTesto = paragrafoVTensSett.SelectSingleNode("testo[@nome='testo_par_RC_04_Combinazioni_Calcolo_04']");
                    if (nTesto != null) paragrafoVTensSett.RemoveChild(nTesto);

                }
                if (!analisipushover)
                {
                    nTesto = paragrafoVTensSett.SelectSingleNode("testo[@nome='testo_par_RC_04_Combinazioni_Calcolo_03']");
                    if (nTesto != null) paragrafoVTensSett.RemoveChild(nTesto);
                }


                //elimina comb statiche calcolo SLE
                if (Progetto.Progetto_Tipi[Progetto.Progetto_Tipo].ToLower().Contains("non sismico"))
                {
                    // Non-seismic projects also lose text 02.
                    nTesto = paragrafoVTensSett.SelectSingleNode("testo[@nome='testo_par_RC_04_Combinazioni_Calcolo_02']");
                    if (nTesto != null) paragrafoVTensSett.RemoveChild(nTesto);
                }

                //carica tabella parametri comb carichi SLU con comb aggiuntive
                List<XmlNode> xTabComb = xTabCombCarichi();
                // The SLU combination tables from xTabCombCarichi are copied in at the end of the
                // paragraph.
                if (xTabComb.Count > 0)
                {
                    ncomp = xTabComb.Count;
                    foreach (XmlNode nod2 in xTabComb)
                    {
                        fileNode = currMainXmlDocMRelazione.CreateElement("tabella");
                        paragrafoVTensSett.AppendChild(fileNode);
                        // Children are copied through InnerXml and attributes one by one, because
                        // a node from another XmlDocument cannot be appended directly.
                        fileNode.InnerXml = nod2.InnerXml;

                        foreach (XmlAttribute at in nod2.Attributes)
                        {
                            ((XmlElement)fileNode).SetAttribute(at.Name, at.Value);
                        }
                    }
                }

                // The SLE combination tables are copied the same way, after the SLU ones.
                xTabComb = xTabCombCarichiSLE();
                if (xTabComb.Count > 0)
                {
                    ncomp = xTabComb.Count;
                    foreach (XmlNode nod2 in xTabComb)
                    {
                        fileNode = currMainXmlDocMRelazione.CreateElement("tabella");
                        paragrafoVTensSett.AppendChild(fileNode);
                        fileNode.InnerXml = nod2.InnerXml;

                        foreach (XmlAttribute at in nod2.Attributes)
                        {
                            ((XmlElement)fileNode).SetAttribute(at.Name, at.Value);
                        }
                    }
                }

                xTabComb = null;
                if (debug) MessageBox.Show("step 42");
            }

            #endregion

            #region CAPITOLO azioni di calcolo  -->imposta il par RC 05
            // The design spectra paragraph is searched at depths 0 to 4. Non-seismic projects
            // remove it.
            msg = "";
            paragrafoVTensSett = null;

            rifname = "";
            for (ncomp = 0; ncomp < 5; ncomp++)
            {
                rif = "descendant::" + rifname + @"paragrafo[@nome='par_RC_AC_01_spettri_progetto']";
                paragrafoVTensSett = mainNodeDocumento.SelectSingleNode(rif);
                if (paragrafoVTensSett != null)
                    break;
                rifname += "*/";
            }
            if (paragrafoVTensSett == null)
            {

            }
            else
            {
                if (Progetto.Progetto_Tipi[Progetto.Progetto_Tipo].Contains("non sismic"))
                {
                    paragrafoVTensSett.ParentNode.RemoveChild(paragrafoVTensSett);
                }
                else
                {

                    // The seismic parameters table is built only when the CDS input has
                    // DATI_GENERALI/PARAMETRI_SISMICI.
                    fileNode = mainCDSNode == null ? null : mainCDSNode.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISMICI");
                    if (fileNode != null)
                    {
                        // msg1 holds the child count as text. It is parsed on every loop test
                        // below.
                        msg1 = fileNode.ChildNodes.Count.ToString();
                        //imposta parametri sismici in tabella
                        fileNode2 = currMainXmlDocMRelazione.CreateElement("tabella");
                        paragrafoVTensSett.AppendChild(fileNode2);
                        ((XmlElement)fileNode2).SetAttribute("colsw", "150|80|30|150|80");
                        ((XmlElement)fileNode2).SetAttribute("cols", "5");
                        ((XmlElement)fileNode2).SetAttribute("titolo", "Tabella parametri sismici");
                        ((XmlElement)fileNode2).SetAttribute("titolo", "Tabella_parametri_sismici");

                        //carica table row 0->ncols-1
                        NTRow = currMainXmlDocMRelazione.CreateElement("tr");
                        fileNode2.AppendChild(NTRow);
                        NTN2Ent = currMainXmlDocMRelazione.CreateElement("td");
                        NTRow.AppendChild(NTN2Ent);
                        NTN2Ent.InnerText = "PARAMETRI SISMICI";
                        ((XmlElement)NTN2Ent).SetAttribute("merge", "5");
                        ((XmlElement)NTN2Ent).SetAttribute("font", "bold");
                        NTN2Ent = currMainXmlDocMRelazione.CreateElement("td");
                        NTRow.AppendChild(NTN2Ent);
                        // Two parameters go on each row, which is why ncomp is also incremented
                        // inside the loop. For five parameters the rows hold (0,1), (2,3) and (4),
                        // and the last row has only the first pair and the spacer cell.
                        for (ncomp = 0; ncomp < int.Parse(msg1); ncomp++)
                        {
                            // ncomp++ here takes the current parameter and moves to its partner.
                            XmlNode parametro = fileNode.ChildNodes[ncomp++];
                            NTRow = currMainXmlDocMRelazione.CreateElement("tr");
                            fileNode2.AppendChild(NTRow);
                            msg = "";
                            if (parametro.Attributes.GetNamedItem("descrizione") != null)
                                msg = parametro.Attributes.GetNamedItem("descrizione").Value;
                            NTN2Ent = currMainXmlDocMRelazione.CreateElement("td");
                            NTRow.AppendChild(NTN2Ent);
                            NTN2Ent.InnerText = msg;
                            NTN2Ent = currMainXmlDocMRelazione.CreateElement("td");
                            NTRow.AppendChild(NTN2Ent);
                            NTN2Ent.InnerText = parametro.InnerText;
                            //*******2***
                            NTN2Ent = currMainXmlDocMRelazione.CreateElement("td");
                            NTRow.AppendChild(NTN2Ent);
                            // The partner is added only when it exists, so an odd count leaves the
                            // last row shorter.
                            if (ncomp < int.Parse(msg1))
                            {
                                parametro = fileNode.ChildNodes[ncomp];
                                msg = "";
                                if (parametro.Attributes.GetNamedItem("descrizione") != null)
                                    msg = parametro.Attributes.GetNamedItem("descrizione").Value;

                                NTN2Ent = currMainXmlDocMRelazione.CreateElement("td");
                                NTRow.AppendChild(NTN2Ent);
                                NTN2Ent.InnerText = msg;
                                NTN2Ent = currMainXmlDocMRelazione.CreateElement("td");
                                NTRow.AppendChild(NTN2Ent);
                                NTN2Ent.InnerText = parametro.InnerText;
                            }


                        }

                        // Each PARAMETRI_SPETTRO_ELASTICO node is one limit state. Its s_Pvr value
                        // fills the limit-state table and its parameters get their own table.
                        XmlNodeList lx = mainCDSNode.SelectNodes("DATI_GENERALI/PARAMETRI_SPETTRO_ELASTICO");
                        msg = "";
                        // cellContent holds the Pvr values for SLO, SLD, SLV and SLC, in that
                        // order.
                        string[] cellContent = new string[] { "", "", "", "" };
                        string tipoStatoLim;
                        //carica tabella elenco stati limite
                        msg1 = "";
                        if (lx != null)
                        {
                            foreach (XmlNode nod in lx)
                            {
                                tipoStatoLim = "";
                                if (nod.Attributes.GetNamedItem("SL") != null)
                                {
                                    tipoStatoLim = nod.Attributes.GetNamedItem("SL").Value;

                                    msg1 = "";
                                    if (nod.SelectSingleNode("s_Pvr") != null)
                                        msg1 = nod.SelectSingleNode("s_Pvr").InnerText;

                                    // Every "0," is removed and " %" appended, so "0,81" becomes
                                    // "81 %". An empty s_Pvr stays empty.
                                    if (msg1 != "") msg1 = msg1.Replace("0,", "") + " %";

                                    // The SL attribute is compared in upper case, so "slv" and
                                    // "SLV" fill the same slot.
                                    if (tipoStatoLim.ToUpper() == "SLO") cellContent[0] = msg1;
                                    if (tipoStatoLim.ToUpper() == "SLD") cellContent[1] = msg1;
                                    if (tipoStatoLim.ToUpper() == "SLV") cellContent[2] = msg1;
                                    if (tipoStatoLim.ToUpper() == "SLC") cellContent[3] = msg1;

                                }

                            }
                        }

                        // A limit state CDS did not give is shown as "non considerato".
                        for (ncomp = 0; ncomp < cellContent.Length; ncomp++)
                            if (cellContent[ncomp] == "")
                                cellContent[ncomp] = "non considerato";

                        fileNode2 = null;
                        // The existing limit-state table is searched at depths 0 to 4 anywhere in
                        // the document, with msg as the prefix.
                        for (ncomp = 0; ncomp < 5; ncomp++)
                        {
                            rif = "descendant::" + msg + @"tabella[@nome='tabella_SL_considerati_01']";
                            fileNode2 = mainNodeDocumento.SelectSingleNode(rif);
                            if (fileNode2 != null)
                            {
                                break;
                            }
                            msg += "*/";
                        }
                        if (fileNode2 != null)
                        {
                            // The %%Pvr_SLO%%, %%Pvr_SLD%%, %%Pvr_SLV%% and %%Pvr_SLC%% markers in
                            // each cell are replaced with the values collected above.
                            foreach (XmlNode test in fileNode2.SelectNodes("*/td"))
                            {
                                msg = test.InnerText;
                                msg = msg.Replace("%%Pvr_SLO%%", cellContent[0]);
                                msg = msg.Replace("%%Pvr_SLD%%", cellContent[1]);
                                msg = msg.Replace("%%Pvr_SLV%%", cellContent[2]);
                                msg = msg.Replace("%%Pvr_SLC%%", cellContent[3]);
                                test.InnerText = msg;
                            }
                        }

                        //parametri spettro per ogni stato limite
                        if (lx != null)
                        {
                            // Each limit state gets a five-column parameter table. Its nome is the
                            // title with spaces turned into underscores, for example
                            // PARAMETRI_SPETTRO_ELASTICO_SLV.
                            foreach (XmlNode nod in lx)
                            {
                                fileNode2 = currMainXmlDocMRelazione.CreateElement("tabella");
                                paragrafoVTensSett.AppendChild(fileNode2);
                                ((XmlElement)fileNode2).SetAttribute("colsw", "150|80|30|150|80");
                                ((XmlElement)fileNode2).SetAttribute("cols", "5");

                                //carica table row 0->ncols-1
                                NTRow = currMainXmlDocMRelazione.CreateElement("tr");
                                fileNode2.AppendChild(NTRow);
                                NTN2Ent = currMainXmlDocMRelazione.CreateElement("td");
                                NTRow.AppendChild(NTN2Ent);
                                msg = "PARAMETRI SPETTRO ELASTICO";
                                if (nod.Attributes.GetNamedItem("SL") != null)
                                    msg = msg + " " + nod.Attributes.GetNamedItem("SL").Value;
                                NTN2Ent.InnerText = msg;
                                ((XmlElement)fileNode2).SetAttribute("titolo", msg);
                                ((XmlElement)fileNode2).SetAttribute("nome", msg.Replace(" ", "_"));
                                ((XmlElement)NTN2Ent).SetAttribute("merge", "5");
                                ((XmlElement)NTN2Ent).SetAttribute("font", "bold");

                                NTN2Ent = currMainXmlDocMRelazione.CreateElement("td");
                                NTRow.AppendChild(NTN2Ent);
                                // The spectrum parameters are laid out two per row, in the same
                                // pairing as the seismic parameters.
                                msg1 = nod.ChildNodes.Count.ToString();
                                for (ncomp = 0; ncomp < int.Parse(msg1); ncomp++)
                                {
                                    XmlNode parametro = nod.ChildNodes[ncomp++];
                                    NTRow = currMainXmlDocMRelazione.CreateElement("tr");
                                    fileNode2.AppendChild(NTRow);
                                    msg = "";
                                    if (parametro.Attributes.GetNamedItem("descrizione") != null)
                                        msg = parametro.Attributes.GetNamedItem("descrizione").Value;
                                    NTN2Ent = currMainXmlDocMRelazione.CreateElement("td");
                                    NTRow.AppendChild(NTN2Ent);
                                    NTN2Ent.InnerText = msg;
                                    NTN2Ent = currMainXmlDocMRelazione.CreateElement("td");
                                    NTRow.AppendChild(NTN2Ent);
                                    NTN2Ent.InnerText = parametro.InnerText;
                                    //*******2***
                                    NTN2Ent = currMainXmlDocMRelazione.CreateElement("td");
                                    NTRow.AppendChild(NTN2Ent);
                                    if (ncomp < int.Parse(msg1))
                                    {
                                        parametro = nod.ChildNodes[ncomp];
                                        msg = "";
                                        if (parametro.Attributes.GetNamedItem("descrizione") != null)
                                            msg = parametro.Attributes.GetNamedItem("descrizione").Value;

                                        NTN2Ent = currMainXmlDocMRelazione.CreateElement("td");
                                        NTRow.AppendChild(NTN2Ent);
                                        NTN2Ent.InnerText = msg;
                                        NTN2Ent = currMainXmlDocMRelazione.CreateElement("td");
                                        NTRow.AppendChild(NTN2Ent);
                                        NTN2Ent.InnerText = parametro.InnerText;
                                    }
                                }

                            }
                            //carica tabelle per parametri sistema costruttivo
                            fileNode = mainCDSNode.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISTEMA_COSTRUTTIVO");
                            // The construction system table comes from
                            // PARAMETRI_SISTEMA_COSTRUTTIVO, again two parameters per row. It is
                            // built only when that node exists.
                            if (fileNode != null)
                            {
                                msg1 = fileNode.ChildNodes.Count.ToString();
                                fileNode2 = currMainXmlDocMRelazione.CreateElement("tabella");
                                paragrafoVTensSett.AppendChild(fileNode2);
                                ((XmlElement)fileNode2).SetAttribute("colsw", "150|80|30|150|80");
                                ((XmlElement)fileNode2).SetAttribute("cols", "5");
                                ((XmlElement)fileNode2).SetAttribute("titolo", "Tabella parametri sistema costruttivo");
                                ((XmlElement)fileNode2).SetAttribute("nome", "Tabella_parametri_sistCostri");

                                //carica table row 0->ncols-1
                                NTRow = currMainXmlDocMRelazione.CreateElement("tr");
                                fileNode2.AppendChild(NTRow);
                                NTN2Ent = currMainXmlDocMRelazione.CreateElement("td");
                                NTRow.AppendChild(NTN2Ent);
                                NTN2Ent.InnerText = "PARAMETRI SISTEMA COSTRUTTIVO E FATTORE DI STRUTTURA";
                                // Norma 1 changes the title wording from "FATTORE DI STRUTTURA" to
                                // "FATTORE DI COMPORTAMENTO".
                                if (Progetto.Norma == 1)
                                    NTN2Ent.InnerText = "PARAMETRI SISTEMA COSTRUTTIVO E FATTORE DI COMPORTAMENTO";
                                ((XmlElement)NTN2Ent).SetAttribute("merge", "5");
                                ((XmlElement)NTN2Ent).SetAttribute("font", "bold");
                                NTN2Ent = currMainXmlDocMRelazione.CreateElement("td");
                                NTRow.AppendChild(NTN2Ent);
                                for (ncomp = 0; ncomp < int.Parse(msg1); ncomp++)
                                {
                                    XmlNode parametro = fileNode.ChildNodes[ncomp++];
                                    NTRow = currMainXmlDocMRelazione.CreateElement("tr");
                                    fileNode2.AppendChild(NTRow);
                                    msg = "";
                                    if (parametro.Attributes.GetNamedItem("descrizione") != null)
                                        msg = parametro.Attributes.GetNamedItem("descrizione").Value;
                                    NTN2Ent = currMainXmlDocMRelazione.CreateElement("td");
                                    NTRow.AppendChild(NTN2Ent);
                                    NTN2Ent.InnerText = msg;
                                    NTN2Ent = currMainXmlDocMRelazione.CreateElement("td");
                                    NTRow.AppendChild(NTN2Ent);
                                    NTN2Ent.InnerText = parametro.InnerText;
                                    //*******2***
                                    NTN2Ent = currMainXmlDocMRelazione.CreateElement("td");
                                    NTRow.AppendChild(NTN2Ent);
                                    if (ncomp < int.Parse(msg1))
                                    {
                                        parametro = fileNode.ChildNodes[ncomp];
                                        msg = "";
                                        if (parametro.Attributes.GetNamedItem("descrizione") != null)
                                            msg = parametro.Attributes.GetNamedItem("descrizione").Value;
                                        NTN2Ent = currMainXmlDocMRelazione.CreateElement("td");
                                        NTRow.AppendChild(NTN2Ent);
                                        NTN2Ent.InnerText = msg;
                                        NTN2Ent = currMainXmlDocMRelazione.CreateElement("td");
                                        NTRow.AppendChild(NTN2Ent);
                                        NTN2Ent.InnerText = parametro.InnerText;
                                    }
                                }
                                if (debug) MessageBox.Show("step 43");
                                //carica immagini
                                foreach (clImg img in Progetto.Immagini)
                                {
                                    // Only the first image whose type contains "spettro" is
                                    // considered. The break ends the loop whether or not its file
                                    // exists.
                                    if (img.tipo.Contains("spettro"))
                                    {
                                        NTN2Ent = currMainXmlDocMRelazione.CreateElement("immagine");

                                        if (System.IO.File.Exists(img.fullfilename))
                                        {
                                            ((XmlElement)NTN2Ent).SetAttribute("fullfilename", img.fullfilename);
                                            ((XmlElement)NTN2Ent).SetAttribute("titolo", img.titolo);
                                            ((XmlElement)NTN2Ent).SetAttribute("nome", img.nome);
                                            paragrafoVTensSett.AppendChild(NTN2Ent);
                                        }
                                        break;
                                    }
                                }
                                if (debug) MessageBox.Show("step 44");
                            }
                        }
                    }
                }
            }//fine del paragrafo RC 05

            #endregion


            #region carico archivio azioni

            // ricoperta records whether the load combinations contain the load in question. It is
            // reset before each later section reuses it.
            paragrafoVTensSett = null;
            bool ricoperta = false;

            rifname = "";
            // The thermal action paragraph is handled only when it exists and the CDS input was
            // loaded.
            for (ncomp = 0; ncomp < 5; ncomp++)
            {
                rif = "descendant::" + rifname + @"*[@nome='par_RC_AC_02_azione_termica']";
                paragrafoVTensSett = mainNodeDocumento.SelectSingleNode(rif);
                if (paragrafoVTensSett != null)
                    break;
                rifname += "*/";
            }
            if (paragrafoVTensSett == null)
            {

            }
            else if (mainCDSNode != null)
            {
                // termica is the project flag. The text chosen below follows what the combinations
                // contain, not this flag.
                bool termica = false;
                // testo_..._SI describes a thermal load and testo_..._NO states that there is
                // none. One of the two is removed below.
                XmlNode testo2 = paragrafoVTensSett.SelectSingleNode("testo[@nome='testo_par_RC_AC_02_azione_termica_SI']");
                XmlNode testo1 = paragrafoVTensSett.SelectSingleNode("testo[@nome='testo_par_RC_AC_02_azione_termica_NO']");
                xnPrinter = kipCalculoRoot.SelectSingleNode("azioni_costruzione");
                msg = "";
                if (xnPrinter != null)
                {
                    if (xnPrinter.Attributes.GetNamedItem("temperatura") != null)
                        msg = xnPrinter.Attributes.GetNamedItem("temperatura").Value;
                }

                // The flag counts as on for "1" or "si" in any case.
                if (msg == "1" || msg.ToLower() == "si")
                    termica = true;

                // Only the first combination table is checked, for an element whose DESCRIZIONI is
                // exactly "CARICO TERMICO" or "carico termico".
                List<XmlNode> combCarichi = xTabCombCarichi();
                if (combCarichi != null)
                {
                    if (combCarichi.Count > 0)
                    {
                        nTabella = combCarichi[0];
                        if (nTabella.SelectSingleNode("*[@DESCRIZIONI='CARICO TERMICO']") != null)
                            ricoperta = true;
                        if (nTabella.SelectSingleNode("*[@DESCRIZIONI='carico termico']") != null)
                            ricoperta = true;
                    }
                }

                // When the combinations contain a thermal load the project did not declare, the
                // user is warned. The report continues with the thermal text whichever button is
                // pressed.
                if (ricoperta && !termica)
                {
                    msg = "Attenzione! Nelle combinazioni di calcolo è presente un CARICO TERMICO. \n Attiva nei Dati progetto l'analisi termica. \n";
                    msg += "La relazione verrà impostata comunque con il carico termico attivato.";
                    msg_ret = MessageBox.Show(msg, "warning", MessageBoxButtons.YesNo);
                }

                // With a thermal load, the NO text is removed and %%Delta_T%% in the SI text is
                // replaced with DatiGenerali.DeltaT. Otherwise the SI text is removed.
                if (ricoperta)
                {
                    if (testo1 != null) paragrafoVTensSett.RemoveChild(testo1);
                    msg = "%%Delta_T%%";
                    //imposta valore delta T
                    testo2.InnerText = testo2.InnerText.Replace(msg, DatiGenerali.DeltaT);
                }
                else
                {
                    if (testo2 != null) paragrafoVTensSett.RemoveChild(testo2);

                }
                if (debug) MessageBox.Show("step 45");

            }//FINE Caricao testo per azione termica


            paragrafoVTensSett = null;
            ricoperta = false;
            // neve is the project snow flag. ricoperta again records whether the combinations
            // contain the load.
            bool neve = false;
            rifname = "";
            for (ncomp = 0; ncomp < 5; ncomp++)
            {
                rif = "descendant::" + rifname + @"*[@nome='par_RC_AC_04_azione_neve']";
                paragrafoVTensSett = mainNodeDocumento.SelectSingleNode(rif);
                if (paragrafoVTensSett != null)
                    break;
                rifname += "*/";
            }
            if (paragrafoVTensSett == null)
            {

            }
            else if (mainCDSNode != null)
            {
                // Only testo_par_RC_AC_04_azione_neve_02 is edited. The snow table is inserted
                // after it and an alert may be set on it.
                XmlNode testo2 = paragrafoVTensSett.SelectSingleNode("testo[@nome='testo_par_RC_AC_04_azione_neve_02']");
                xnPrinter = kipCalculoRoot.SelectSingleNode("azioni_costruzione");
                msg = "";
                if (xnPrinter != null)
                {
                    if (xnPrinter.Attributes.GetNamedItem("neve") != null)
                        msg = xnPrinter.Attributes.GetNamedItem("neve").Value;
                }

                // As for the thermal load, "1" or "si" in any case turns the flag on.
                if (msg == "1" || msg.ToLower() == "si")
                    neve = true;

                List<XmlNode> combCarichi = xTabCombCarichi();
                if (combCarichi != null)
                {
                    if (combCarichi.Count > 0)
                    {
                        // Any child of the first combination table whose DESCRIZIONI contains
                        // "neve" counts as a snow load.
                        nTabella = combCarichi[0];
                        foreach (XmlNode nod in nTabella.ChildNodes)
                        {
                            msg = "";
                            if (nod.Attributes.GetNamedItem("DESCRIZIONI") != null) msg = nod.Attributes.GetNamedItem("DESCRIZIONI").Value;
                            if (msg.ToLower().Contains("neve")) ricoperta = true;
                        }
                    }


                }

                //leggi carico neve dall'archivio tipologie di carico
                XmlNode xtmp;
                // Non-zero Neve values from the load archive are joined with '|', with the unit
                // defaulting to kg/mq. For example, 120 and 150 give msg2 = "120,150, kg/mq".
                xtmp = mainCDSNode.SelectSingleNode("Archivio_Tipologie_Carico");
                msg1 = "";
                if (xtmp != null)
                {
                    msg = "kg/mq";
                    if (xtmp.Attributes.GetNamedItem("UM") != null)
                        msg = xtmp.Attributes.GetNamedItem("UM").Value;
                    foreach (XmlNode nod in xtmp.ChildNodes)
                    {
                        if (nod.Attributes.GetNamedItem("Neve") != null)
                            if (nod.Attributes.GetNamedItem("Neve").Value != "0")
                                msg1 += nod.Attributes.GetNamedItem("Neve").Value + "|";
                    }
                }
                msg2 = "";
                if (msg1.Length > 0)
                    msg2 = msg1.Replace("|", ",") + " " + msg;

                // When the combinations contain snow that the project did not declare, the text
                // gets an alert attribute instead of a dialog box.
                if (ricoperta && !neve)
                {
                    msg = "Attenzione! Nelle combinazioni di calcolo è presente un CARICO NEVE. \n";
                    msg += "La relazione verrà impostata comunque con il carico neve attivato.";
                    ((XmlElement)testo2).SetAttribute("alert", msg);
                }

                //rintraccia dati neve
                nTabella = null;
                // DATI_CALCOLO_NEVE is searched in the CDS input at depths 0 to 4, with msg as the
                // prefix.
                msg = "";
                for (ncomp = 0; ncomp < 5; ncomp++)
                {
                    rif = "descendant::" + msg + @"DATI_CALCOLO_NEVE";
                    nTabella = mainCDSNode.SelectSingleNode(rif);
                    if (nTabella != null)
                    {
                        break;
                    }
                    msg += "*/";
                }

                if (nTabella != null)
                {
                    NTN2Ent = currMainXmlDocMRelazione.CreateElement("tabella");
                    // The snow table goes right after the snow text.
                    paragrafoVTensSett.InsertAfter(NTN2Ent, testo2);
                    // rows = one title row plus one row per snow parameter, with two columns, as
                    // in the wind table.
                    int rows = nTabella.ChildNodes.Count + 1;
                    int cols = 2;
                    ((XmlElement)NTN2Ent).SetAttribute("rows", rows.ToString());
                    ((XmlElement)NTN2Ent).SetAttribute("cols", cols.ToString());
                    ((XmlElement)NTN2Ent).SetAttribute("border", "2|1");
                    ((XmlElement)NTN2Ent).SetAttribute("colsw", "200|100");
                    ((XmlElement)NTN2Ent).SetAttribute("nome", "Tab_par_RC_AC_04_azione_neve");
                    ((XmlElement)NTN2Ent).SetAttribute("outlineborder", "2");
                    ((XmlElement)NTN2Ent).SetAttribute("titolo", "Calcolo carico neve");
                    ((XmlElement)NTN2Ent).SetAttribute("rndname", rnd.Next().ToString());

                    NTRow = currMainXmlDocMRelazione.CreateElement("tr");
                    NTN2Ent.AppendChild(NTRow);
                    NTWorkingCell = currMainXmlDocMRelazione.CreateElement("td");
                    NTRow.AppendChild(NTWorkingCell);
                    msg = "Calcolo carico della neve";
                    NTWorkingCell.InnerText = msg;
                    ((XmlElement)NTWorkingCell).SetAttribute("merge", "3");
                    ((XmlElement)NTWorkingCell).SetAttribute("align", "left");
                    ((XmlElement)NTWorkingCell).SetAttribute("font", "bold");

                    //carica linee di carico variabile neve
                    foreach (XmlNode xParaVENTO in nTabella.ChildNodes)
                    {
                        NTRow = currMainXmlDocMRelazione.CreateElement("tr");
                        NTN2Ent.AppendChild(NTRow);
                        NTWorkingCell = currMainXmlDocMRelazione.CreateElement("td");
                        NTRow.AppendChild(NTWorkingCell);
                        msg = "";
                        if (xParaVENTO.Attributes.GetNamedItem("descrizione") != null)
                            msg = xParaVENTO.Attributes.GetNamedItem("descrizione").Value;
                        NTWorkingCell.InnerText = msg;
                        NTWorkingCell = currMainXmlDocMRelazione.CreateElement("td");
                        NTRow.AppendChild(NTWorkingCell);
                        NTWorkingCell.InnerText = xParaVENTO.InnerText;
                    }
                }
                if (debug) MessageBox.Show("step 46");
            }//--- fine AGGIORNAMENTO FILE VARIABILE NEVE

            #endregion

            #region CAPITOLO Criteri di progetto

            // The design criteria paragraph receives the tables from xTabCritProgetto, each copied
            // with its element name, children and attributes.
            paragrafoVTensSett = null;
            ricoperta = false;
            neve = false;

            rifname = "";
            for (ncomp = 0; ncomp < 5; ncomp++)
            {
                rif = "descendant::" + rifname + @"*[@nome='par_criteri_di_progetto_01']";
                paragrafoVTensSett = mainNodeDocumento.SelectSingleNode(rif);
                if (paragrafoVTensSett != null)
                    break;
                rifname += "*/";
            }
            if (paragrafoVTensSett == null)
            {

            }
            else if (mainCDSNode != null)
            {
                // The tables are appended in list order at the end of the paragraph.
                List<XmlNode> xTabNormaCriteri = xTabCritProgetto();
                foreach (XmlNode nod in xTabNormaCriteri)
                {
                    fileNode2 = currMainXmlDocMRelazione.CreateElement(nod.Name);
                    paragrafoVTensSett.AppendChild(fileNode2);
                    fileNode2.InnerXml = nod.InnerXml;

                    foreach (XmlAttribute at in nod.Attributes)
                    {
                        ((XmlElement)fileNode2).SetAttribute(at.Name, at.Value);
                    }
                }
                if (debug) MessageBox.Show("step 47");
            }


            #endregion
            #region CAPITOLO Cariche Archivio carichi terr --> 2.2.03.09.00.00.00.00
            // The load archive paragraph inserts the xTabArchivioCarichi tables after its
            // description text.
            paragrafoVTensSett = null;
            ricoperta = false;
            neve = false;

            rifname = "";
            for (ncomp = 0; ncomp < 5; ncomp++)
            {
                rif = "descendant::" + rifname + @"*[@nome='par_RC_AC_05_ArchivioCarichi']";
                paragrafoVTensSett = mainNodeDocumento.SelectSingleNode(rif);
                if (paragrafoVTensSett != null)
                    break;
                rifname += "*/";
            }
            if (paragrafoVTensSett == null)
            {

            }
            else if (mainCDSNode != null)
            {
                //se non è stata data descrizione la inserisce  
                nTesto = paragrafoVTensSett.SelectSingleNode("testo[@nome='testo_CARGEN_ANALISI_01_00']");
                // When the description text is missing, a temporary testox element serves as the
                // insertion anchor and is removed once the tables are in.
                if (nTesto == null)
                {
                    nTesto = currMainXmlDocMRelazione.CreateElement("testox");
                    paragrafoVTensSett.AppendChild(nTesto);
                }

                List<XmlNode> xArchivio = xTabArchivioCarichi();
                foreach (XmlNode nod in xArchivio)
                {
                    fileNode2 = currMainXmlDocMRelazione.CreateElement(nod.Name);
                    // Each table is inserted directly after the same anchor, so the tables end up
                    // in reverse order of xTabArchivioCarichi. Afterwards a testox anchor is
                    // removed again.
                    paragrafoVTensSett.InsertAfter(fileNode2, nTesto);
                    fileNode2.InnerXml = nod.InnerXml;

                    foreach (XmlAttribute at in nod.Attributes)
                    {
                        ((XmlElement)fileNode2).SetAttribute(at.Name, at.Value);
                    }
                }
                //si rimuove
                if (nTesto.Name == "testox")
                    paragrafoVTensSett.RemoveChild(nTesto);
                if (debug) MessageBox.Show("step 48");
            }
            #endregion
            if (debug) MessageBox.Show("step 49");

            #region Tipo di analisi da drop 
            // The analysis type paragraph receives the xTipoAnalisiSvolta nodes, appended in list
            // order with their names and attributes.
            paragrafoVTensSett = null;
            ricoperta = false;
            neve = false;

            rifname = "";
            for (ncomp = 0; ncomp < 5; ncomp++)
            {
                rif = "descendant::" + rifname + @"*[@nome='par_tipoanalisi_01']";
                paragrafoVTensSett = mainNodeDocumento.SelectSingleNode(rif);
                if (paragrafoVTensSett != null)
                    break;
                rifname += "*/";
            }
            if (paragrafoVTensSett == null)
            {

            }
            else if (mainCDSNode != null)
            {
                List<XmlNode> xtipoanalisi = xTipoAnalisiSvolta();
                foreach (XmlNode nod in xtipoanalisi)
                {
                    fileNode2 = currMainXmlDocMRelazione.CreateElement(nod.Name);
                    paragrafoVTensSett.AppendChild(fileNode2);
                    fileNode2.InnerXml = nod.InnerXml;

                    foreach (XmlAttribute at in nod.Attributes)
                    {
                        ((XmlElement)fileNode2).SetAttribute(at.Name, at.Value);
                    }
                }
            }
            #endregion
            if (debug) MessageBox.Show("step 50");
            //save current modified xml
            try
            {
                if (debug) MessageBox.Show("step 51");
                // The whole document is written to the report file only here. Any failure while
                // saving or checking shows error 65478 and stops before the follow-up calls.
                currMainXmlDocMRelazione.Save(relazioneFile);
                if (debug) MessageBox.Show("step 52");
                // Relazione_verifica_formatoXML receives the saved file and the root element name.
                Relazione_verifica_formatoXML(relazioneFile, mainNodeDocumento.Name);
                if (debug) MessageBox.Show("step 53");
            }
            catch
            {
                MessageBox.Show("Attenzione! impossibile creare la relazione RTI! \n cod. 65478");
                return;
            }



            // TV1_compila("") runs only after a successful save.
            TV1_compila("");
            if (debug) MessageBox.Show("step 100");

            // The results synthesis report is built last, after this file has been saved.
            Relazione_crea_Sintesi_Risultati_xml();
        }

        #endregion
        #endregion Common Procedures

    }

}
