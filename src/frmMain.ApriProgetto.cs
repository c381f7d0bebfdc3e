/*
 * Opens a saved project file and rebuilds the in-memory project from its XML. Settings are copied
 * into the shared Progetto object and into the form's fields. Each major section is split out into
 * its own standalone UTF-8 XML file, at paths the form already holds. Sections run in a fixed
 * order: project data, referenced file paths, images, the CDS blocks, the report definitions, then
 * the PG and REPORT blocks. When Progetto.Controlli.Relazioni_impostate_ask is set, a missing or
 * empty section can bring up a Yes/No prompt that calls a loader or a generator instead. Finally
 * the tree and configuration are refreshed, and the user is asked for a new CDS folder if the
 * stored one does not exist.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace briraDor
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Takes a project path, or an empty string to pick one through the open dialog. It returns
        /// early, after a message, when the XML cannot be loaded or has no Progetto/Dati_Progetto
        /// element. The int.Parse and bool.Parse calls further down throw on text that is not a
        /// number or a boolean, and this method does not catch those.
        /// </summary>
        private void file_apri_progetto(string filename)
        {
            string fN = filename;
            string x;
            DialogResult R;
            // Flag reused for each DatiCDS block. It is true when the block is missing or has no
            // child nodes, which means there is nothing to extract from it.
            bool sì = true;
            // An empty argument means the dialog's selection is used. If that is still empty,
            // File.Exists returns false and the warning branch below runs.
            if (filename == "") { file_apri(KipExtension, ""); fN = openFileDialog1.FileName; filename = fN; }
            if (!File.Exists(fN))
            {
                // No loading is done in this branch: a Yes answer only calls file_apri again, and
                // the method then ends.
                R = MessageBox.Show("Attenzione! il file selezionato non è stato spostato o eliminato", "warning", MessageBoxButtons.YesNo);
                if (R == DialogResult.Yes) file_apri(KipExtension, "@c:\\");
            }
            else
            {
                // The reset runs before anything is read from the file, so later reads only
                // overwrite what it leaves in place. Tags missing from the file are simply not
                // assigned.
                inizializza_progetto();
                Progetto.filename = fN;
                // Menu and header are set with empty arguments before reading. The header is set
                // again near the end, once project data has been loaded.
                imposta_menuTop("");
                imposta_header("");
                XmlNode p;
                XmlNode node, node1;
                XmlDocument d;
                XmlNode n;
                d = new XmlDocument();
                try
                {
                    // Any parse or I/O error ends the method after the message. By then the
                    // project has already been reset and Progetto.filename points at the file that
                    // failed to load.
                    d.Load(fN);
                }
                catch (Exception e77)
                {
                    MessageBox.Show("Impossibile caricare il file del progetto");
                    return;
                }
                // legge il progetto

                p = d.SelectSingleNode("Progetto");
                // Dati_Progetto is the one required section. This null check is what guarantees n
                // is non-null for the unguarded reads from it below.
                n = d.SelectSingleNode("Progetto/Dati_Progetto");
                if (n == null) { MessageBox.Show("Impossibile caricare il file del progetto. Err Info is null Err 86958"); return; }
                x = "";
                // The PG XML is initialised here, and again just before the PG section is written
                // near the end.
                inizializza_crea_XmlPG();
                n = p.SelectSingleNode("Dati_Progetto");
                if (n != null)
                {
                    // The section is detached into its own document: a UTF-8 declaration, a root
                    // with the same name, the inner markup reparsed through InnerXml, and each
                    // attribute copied with SetAttribute. Setting InnerXml parses the text inside
                    // the new document, so no node is moved or imported from d. Every section
                    // written out below follows the same pattern.
                    XmlDocument j = new XmlDocument();
                    XmlDeclaration x0 = j.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, null);
                    j.AppendChild(x0);
                    XmlNode z0 = j.CreateElement(n.Name);
                    j.AppendChild(z0);
                    z0.InnerXml = n.InnerXml;
                    foreach (XmlAttribute c4 in n.Attributes)
                    {
                        // The cast holds because CreateElement returns an XmlElement.
                        XmlElement e4 = (XmlElement)z0;
                        e4.SetAttribute(c4.Name, c4.Value);
                    }
                    // Saved unconditionally to fileXML_DatiProgetto, replacing any existing file
                    // at that path.
                    j.Save(fileXML_DatiProgetto);
                }
                // DirPrjCDS comes from the element text. NomeStampaCDS comes from an attribute and
                // falls back to STAMPA when the attribute is absent. A dirCDS entry under Files is
                // read later and overrides this directory.
                if (n.SelectSingleNode("DirPrjCDS") != null) { node = n.SelectSingleNode("DirPrjCDS"); Progetto.dirCDS = node.InnerText; DirPrjCDS = Progetto.dirCDS; if (node.Attributes.GetNamedItem("NomeStampaCDS") != null) { NomeStampaCDS = node.Attributes.GetNamedItem("NomeStampaCDS").Value; } else { NomeStampaCDS = "STAMPA"; } }
                if (n.SelectSingleNode("data") != null) { node = n.SelectSingleNode("data"); }
                if (n.SelectSingleNode("Descrizione") != null) { node = n.SelectSingleNode("Descrizione"); Progetto.descrizione = node.InnerText; }
                if (n.SelectSingleNode("Descrizione_sintetica") != null) { node = n.SelectSingleNode("Descrizione_sintetica"); Progetto.descrizione_sintetica = node.InnerText; }
                if (n.SelectSingleNode("Progettista1") != null) { node = n.SelectSingleNode("Progettista1"); Progetto.nome_progettista_1 = node.InnerText; }
                if (n.SelectSingleNode("Progettista2") != null) { node = n.SelectSingleNode("Progettista2"); Progetto.nome_progettista_2 = node.InnerText; }
                if (n.SelectSingleNode("Committente") != null) { node = n.SelectSingleNode("Committente"); Progetto.nome_committente = node.InnerText; }
                if (n.SelectSingleNode("Geologo") != null) { node = n.SelectSingleNode("Geologo"); Progetto.nome_geologo = node.InnerText; }
                // Norma defaults to 0 when the tag is absent. When it is present, it is converted
                // here and parsed again with int.Parse in the block below, which sets the final
                // value.
                Progetto.Norma = 0;
                if (n.SelectSingleNode("Norma") != null)
                {
                    node = n.SelectSingleNode("Norma");
                    // func_converti_string_to_int handles this first read. The int.Parse read
                    // below replaces the result whenever the tag exists.
                    Progetto.Norma = clFunctionGen.func_converti_string_to_int(node.InnerText);
                }


                if (n != null)
                {
                    // Calcolo_TipoAnalisi must be read before the next line, which uses it as an
                    // index into Progetto.Calcolo_TipiAnalisi.
                    if (n.SelectSingleNode("Calcolo_TipoAnalisi") != null) { node = n.SelectSingleNode("Calcolo_TipoAnalisi"); Progetto.Calcolo_TipoAnalisi = int.Parse(node.InnerText); }
                    // Consistency check only. The stored label is compared with the program's
                    // label at the loaded index; for example, with index 2 the text must equal
                    // Calcolo_TipiAnalisi[2]. A mismatch shows a warning but keeps the loaded
                    // index.
                    if (n.SelectSingleNode("Calcolo_TipiAnalisi") != null) { node = n.SelectSingleNode("Calcolo_TipiAnalisi"); if (Progetto.Calcolo_TipiAnalisi[Progetto.Calcolo_TipoAnalisi] != node.InnerText) MessageBox.Show("Attenzione! tipo di analisi non coincidente"); }


                    if (n.SelectSingleNode("Norma") != null) { node = n.SelectSingleNode("Norma"); Progetto.Norma = int.Parse(node.InnerText); }
                    // The optional miglioramento attribute carries Progetto_LimiteMiglioramento,
                    // converted with func_converti_string_to_db. Without the attribute, the
                    // current value stays.
                    if (n.SelectSingleNode("Progetto_Tipo") != null) { node = n.SelectSingleNode("Progetto_Tipo"); Progetto.Progetto_Tipo = int.Parse(node.InnerText); if (node.Attributes.GetNamedItem("miglioramento") != null) Progetto.Progetto_LimiteMiglioramento = func_converti_string_to_db(node.Attributes.GetNamedItem("miglioramento").Value); }


                    if (n.SelectSingleNode("Progetto_SistemaSismoResistente") != null) { node = n.SelectSingleNode("Progetto_SistemaSismoResistente"); Progetto.Progetto_SistemaSismoResistente = int.Parse(node.InnerText); }
                    // Same check as for the analysis type. Progetto_SistemaSismoResistente is read
                    // first and then used as the index for the label comparison.
                    if (n.SelectSingleNode("Progetto_SistemiSismoResistente") != null) { node = n.SelectSingleNode("Progetto_SistemiSismoResistente"); if (Progetto.Progetto_SistemiSismoResistente[Progetto.Progetto_SistemaSismoResistente] != node.InnerText) MessageBox.Show("Attenzione! sistema sismo-resistente incongruente"); }
                    // PGA fills slot 0 of Vulnerabilita_PO and Is fills slot 1, both kept as raw
                    // attribute strings. A missing attribute leaves its slot untouched.
                    if (n.SelectSingleNode("Progetto_vulnerabilita") != null)
                    {
                        node = n.SelectSingleNode("Progetto_vulnerabilita");
                        if (node.Attributes.GetNamedItem("PGA") != null)
                        {
                            Progetto.Vulnerabilita_PO[0] = node.Attributes.GetNamedItem("PGA").Value;
                        }
                        if (node.Attributes.GetNamedItem("Is") != null)
                        {
                            Progetto.Vulnerabilita_PO[1] = node.Attributes.GetNamedItem("Is").Value;
                        }
                    }

                }
                // Files holds paths of related report files, one child element per known tag name.
                // Unknown tags are ignored, and for a repeated tag the last one in document order
                // wins.
                n = p.SelectSingleNode("Files");

                if (n != null)
                {
                    node = n.SelectSingleNode("RelazioniCDS");
                    foreach (XmlNode i in node.ChildNodes)
                    {
                        if (i.Name == "RelazioneCDS_frequenze") fileCDS_frequenze = i.InnerText;
                        if (i.Name == "RelazioneCDS_input") fileCDS_input = i.InnerText;
                        if (i.Name == "RelazioneCDS_output") fileCDS_output = i.InnerText;
                        if (i.Name == "RelazioneCDS_PO") fileCDS_outputPO = i.InnerText;
                        if (i.Name == "fileKipRelazioni_anteoperam") fileKipRelazioni_anteoperam = i.InnerText;
                        // Both RelazioneCDS_CDG and RelazioneCDG write fileCDG, so whichever comes
                        // later in the file decides its value.
                        if (i.Name == "RelazioneCDS_CDG") fileCDG = i.InnerText;
                        if (i.Name == "RelazioneCDS_muratura") fileCDS_murature = i.InnerText;
                        if (i.Name == "RelazioneCDG") fileCDG = i.InnerText;
                        if (i.Name == "fileCDF") fileCDF = i.InnerText;
                        if (i.Name == "fileCDP") fileCDP = i.InnerText;
                        if (i.Name == "fileCDS_unioni_met") fileCDS_unioni_met = i.InnerText;
                        if (i.Name == "fileCDS_tamponature") fileCDS_tamponature = i.InnerText;
                        if (i.Name == "fileCDS_setti") fileCDS_setti = i.InnerText;
                        if (i.Name == "fileCDS_fuoco") fileCDS_fuoco = i.InnerText;
                        if (i.Name == "fileCDS_Dutt_ca") fileCDS_Dutt_ca = i.InnerText;
                        if (i.Name == "fileCDS_Dutt_acciaio") fileCDS_Dutt_acciaio = i.InnerText;
                        if (i.Name == "DirRelazioni") Progetto.DirRelazioni = i.InnerText;
                        // Because this entry is processed after Dati_Progetto, it replaces the CDS
                        // directory read there.
                        if (i.Name == "dirCDS") { Progetto.dirCDS = i.InnerText; DirPrjCDS = Progetto.dirCDS; }

                    }
                }
                // caricamento delle immagini
                if (p.SelectSingleNode("Immagini") != null)
                {
                    // Image folders and images are appended to the Progetto lists in document
                    // order. Neither list is cleared in this method.
                    n = p.SelectSingleNode("Immagini");
                    node = n.SelectSingleNode("DirImmaginiList");
                    if (node != null)
                    {
                        foreach (XmlNode i in node.ChildNodes)
                        {

                            Progetto.DirImmaginiList.Add(i.InnerText);

                        }
                    }
                    node = n.SelectSingleNode("ImmaginiList");
                    if (node != null)
                    {
                        foreach (XmlNode i in node.ChildNodes)
                        {
                            // Each ImmaginiList child becomes a clImg. Attributes give nome,
                            // fullfilename and autonum, where bool.Parse accepts only true or
                            // false in any letter case. Child elements give filename, titolo, tipo
                            // and dir.
                            clImg I = new clImg();
                            if (i.Attributes.GetNamedItem("nome") != null) I.nome = i.Attributes.GetNamedItem("nome").Value;
                            if (i.Attributes.GetNamedItem("fullfilename") != null) I.fullfilename = i.Attributes.GetNamedItem("fullfilename").Value;
                            if (i.Attributes.GetNamedItem("autonum") != null) I.autoNum = bool.Parse(i.Attributes.GetNamedItem("autonum").Value);
                            node1 = i.SelectSingleNode("filename");
                            if (node1 != null) I.filename = node1.InnerText;
                            // An empty nome is replaced by the text of the filename element.
                            if (I.nome == "") I.nome = I.filename;
                            node1 = i.SelectSingleNode("titolo");
                            if (node1 != null) I.titolo = node1.InnerText;
                            // An empty titolo also copies filename into nome; titolo itself stays
                            // empty.
                            if (I.titolo == "") I.nome = I.filename;
                            node1 = i.SelectSingleNode("tipo");
                            if (node1 != null) I.tipo = node1.InnerText;
                            // For an image with an empty tipo, file_verifica_img_primarie runs
                            // before the dir element has been read into the image.
                            if (I.tipo == "") file_verifica_img_primarie(I);
                            node1 = i.SelectSingleNode("dir");
                            if (node1 != null) I.dir = node1.InnerText;
                            // Numbers are 1-based in load order: with two images already in the
                            // list, the next one gets numero 3.
                            I.numero = Progetto.Immagini.Count + 1;
                            Progetto.Immagini.Add(I);

                        }
                    }
                }

                // DatiCDS holds seven blocks: INPUT, OUTPUT, OUTPUT_PO, PO_ANTEOPERAM, MURATURE,
                // CDG and FREQUENZE. A block with children is copied into its own XML file; an
                // empty one may lead to a prompt instead.
                n = p.SelectSingleNode("DatiCDS");
                if (n == null)
                {
                    x = "Il progetto non ha dati CDS ";
                }
                else
                {

                    node = n.SelectSingleNode("INPUT");
                    sì = false;
                    // A block counts as empty when it is missing or has no child nodes. An element
                    // holding only text still has one child node, so it does not count as empty.
                    if (node == null) { sì = true; } else { if (node.ChildNodes.Count < 1) sì = true; }
                    if (sì)
                    {
                        // Prompts appear only when Relazioni_impostate_ask is set; otherwise empty
                        // blocks are skipped silently.
                        if (Progetto.Controlli.Relazioni_impostate_ask)
                        {
                            x = "Il progetto non ha dati di input CDS. \n Vuoi caricarli da un progetto?";
                            R = MessageBox.Show(x, "leggi dati input CDS", MessageBoxButtons.YesNo);
                            // A Yes calls file_carica_dati_input_daCDS to fetch input data, rather
                            // than taking it from the project file.
                            if (R == DialogResult.Yes) file_carica_dati_input_daCDS();
                        }
                    }
                    else
                    {
                        XmlDocument j = new XmlDocument();
                        XmlDeclaration x0 = j.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, null);
                        j.AppendChild(x0);
                        XmlNode z0 = j.CreateElement(node.Name);
                        j.AppendChild(z0);
                        z0.InnerXml = node.InnerXml;
                        foreach (XmlAttribute c4 in node.Attributes)
                        {
                            XmlElement e4 = (XmlElement)z0;
                            e4.SetAttribute(c4.Name, c4.Value);
                        }
                        // Saving is skipped when the input path is empty. When the save happens,
                        // file_carica_dati_progetto runs right after it, once the file is on disk.
                        if (fileCDSxml_Input != "") { j.Save(fileCDSxml_Input); file_carica_dati_progetto(); }
                    }
                    node = n.SelectSingleNode("OUTPUT");
                    sì = false;
                    if (node == null) { sì = true; } else { if (node.ChildNodes.Count < 1) sì = true; }
                    if (sì)
                    {
                        if (Progetto.Controlli.Relazioni_impostate_ask)
                        {

                            x = "Il progetto non ha dati di di output CDS. \n Vuoi caricarli da un progetto?";
                            R = MessageBox.Show(x, "leggi dati input CDS", MessageBoxButtons.YesNo);
                            // A Yes calls file_carica_dati_output. The dialog caption is the same
                            // for all of these CDS prompts.
                            if (R == DialogResult.Yes) file_carica_dati_output();
                        }
                    }
                    else
                    {
                        XmlDocument j = new XmlDocument();
                        XmlDeclaration x0 = j.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, null);
                        j.AppendChild(x0);
                        XmlNode z0 = j.CreateElement(node.Name);
                        j.AppendChild(z0);
                        z0.InnerXml = node.InnerXml;
                        foreach (XmlAttribute c4 in node.Attributes)
                        {
                            XmlElement e4 = (XmlElement)z0;
                            e4.SetAttribute(c4.Name, c4.Value);
                        }
                        // As with every block, the save is skipped when the target path is an
                        // empty string.
                        if (fileCDSxml_output != "") j.Save(fileCDSxml_output);
                    }
                    node = n.SelectSingleNode("OUTPUT_PO");
                    sì = false;
                    if (node == null) { sì = true; } else { if (node.ChildNodes.Count < 1) sì = true; }
                    if (sì)
                    {
                        if (Progetto.Controlli.Relazioni_impostate_ask)
                        {

                            x = "Il progetto non ha dati di di output Pushover CDS. \n Vuoi caricarli da un progetto?";
                            R = MessageBox.Show(x, "leggi dati input CDS", MessageBoxButtons.YesNo);
                            // Pushover output: a Yes calls file_carica_dati_OutputPO, and a filled
                            // block is saved to fileCDSxml_RisPO.
                            if (R == DialogResult.Yes) file_carica_dati_OutputPO();
                        }
                    }
                    else
                    {
                        XmlDocument j = new XmlDocument();
                        XmlDeclaration x0 = j.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, null);
                        j.AppendChild(x0);
                        XmlNode z0 = j.CreateElement(node.Name);
                        j.AppendChild(z0);
                        z0.InnerXml = node.InnerXml;
                        foreach (XmlAttribute c4 in node.Attributes)
                        {
                            XmlElement e4 = (XmlElement)z0;
                            e4.SetAttribute(c4.Name, c4.Value);
                        }
                        if (fileCDSxml_RisPO != "") j.Save(fileCDSxml_RisPO);
                    }
                    node = n.SelectSingleNode("PO_ANTEOPERAM");
                    sì = false;
                    if (node == null) { sì = true; } else { if (node.ChildNodes.Count < 1) sì = true; }
                    if (sì)
                    {
                        if (Progetto.Controlli.Relazioni_impostate_ask)
                        {

                            x = "Il progetto non ha dati del progetto Anteoperam CDS. \n Vuoi caricarli da un progetto?";
                            R = MessageBox.Show(x, "leggi dati input CDS", MessageBoxButtons.YesNo);
                        }
                    }
                    else
                    {
                        XmlDocument j = new XmlDocument();
                        XmlDeclaration x0 = j.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, null);
                        j.AppendChild(x0);
                        XmlNode z0 = j.CreateElement(node.Name);
                        j.AppendChild(z0);
                        z0.InnerXml = node.InnerXml;
                        foreach (XmlAttribute c4 in node.Attributes)
                        {
                            XmlElement e4 = (XmlElement)z0;
                            e4.SetAttribute(c4.Name, c4.Value);
                        }
                    }

                    node = n.SelectSingleNode("MURATURE");
                    sì = false;
                    if (node == null) { sì = true; } else { if (node.ChildNodes.Count < 1) sì = true; }
                    if (sì)
                    {
                        if (Progetto.Controlli.Relazioni_impostate_ask)
                        {
                            x = "Il progetto non ha dati di verifica delle murature CDS. \n Vuoi caricarli da un progetto?";
                            R = MessageBox.Show(x, "leggi dati input CDS", MessageBoxButtons.YesNo);
                            // Masonry checks: a Yes calls file_carica_dati_murature, and a filled
                            // block is saved to fileCDSxml_murature.
                            if (R == DialogResult.Yes) file_carica_dati_murature();
                        }
                    }
                    else
                    {
                        XmlDocument j = new XmlDocument();
                        XmlDeclaration x0 = j.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, null);
                        j.AppendChild(x0);
                        XmlNode z0 = j.CreateElement(node.Name);
                        j.AppendChild(z0);
                        z0.InnerXml = node.InnerXml;
                        foreach (XmlAttribute c4 in node.Attributes)
                        {
                            XmlElement e4 = (XmlElement)z0;
                            e4.SetAttribute(c4.Name, c4.Value);
                        }
                        if (fileCDSxml_murature != "") j.Save(fileCDSxml_murature);
                    }
                    node = n.SelectSingleNode("CDG");
                    sì = false;
                    // For CDG the flag is cleared again inside the else branch. Only a missing CDG
                    // element prompts; one that is present but empty is copied and saved like a
                    // filled one.
                    if (node == null) { sì = true; } else { if (node.ChildNodes.Count < 1) sì = true; sì = false; }
                    if (sì)
                    {
                        if (Progetto.Controlli.Relazioni_impostate_ask)
                        {
                            x = "Il progetto non ha dati di verifica CDG. \n Vuoi caricarli da un progetto?";
                            R = MessageBox.Show(x, "leggi dati input CDS", MessageBoxButtons.YesNo);
                            if (R == DialogResult.Yes) file_carica_dati_CDG();
                        }
                    }
                    else
                    {
                        XmlDocument j = new XmlDocument();
                        XmlDeclaration x0 = j.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, null);
                        j.AppendChild(x0);
                        XmlNode z0 = j.CreateElement(node.Name);
                        j.AppendChild(z0);
                        z0.InnerXml = node.InnerXml;
                        foreach (XmlAttribute c4 in node.Attributes)
                        {
                            XmlElement e4 = (XmlElement)z0;
                            e4.SetAttribute(c4.Name, c4.Value);
                        }
                        // The CDG copy goes to fileCDGxml, which is a different field from the
                        // fileCDG report path read from Files.
                        if (fileCDGxml != "") j.Save(fileCDGxml);
                    }
                    node = n.SelectSingleNode("FREQUENZE");
                    sì = false;
                    if (node == null) { sì = true; } else { if (node.ChildNodes.Count < 1) sì = true; }
                    // Frequencies never prompt; the block is copied only when it has children.
                    if (!sì)
                    {
                        XmlDocument j = new XmlDocument();
                        XmlDeclaration x0 = j.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, null);
                        j.AppendChild(x0);
                        XmlNode z0 = j.CreateElement(node.Name);
                        j.AppendChild(z0);
                        z0.InnerXml = node.InnerXml;
                        foreach (XmlAttribute c4 in node.Attributes)
                        {
                            XmlElement e4 = (XmlElement)z0;
                            e4.SetAttribute(c4.Name, c4.Value);
                        }
                        // The frequency data goes to fileCDSxml_frequenze when that path is set.
                        if (fileCDSxml_frequenze != "") j.Save(fileCDSxml_frequenze);
                    }

                }

                bool problemi = false;
                // The reports section is looked up as RELAZIONI first and Relazioni second, so
                // either spelling is accepted.
                n = p.SelectSingleNode("RELAZIONI");
                if (n == null) n = p.SelectSingleNode("Relazioni");
                if (n == null)
                {
                    // With no reports section at all, a Yes calls relazioni_imposta with an empty
                    // key.
                    x = "Il progetto non ha nessuna relazione impostata. \n Vuoi generarle in automatico?";
                    if (Progetto.Controlli.Relazioni_impostate_ask)
                    {
                        R = MessageBox.Show(x, "relazioni", MessageBoxButtons.YesNo);
                        if (R == DialogResult.Yes) relazioni_imposta("");

                    }
                }
                else
                {
                    // Report generation runs only when prompting is enabled. Its exceptions are
                    // caught and shown, so the rest of the load continues.
                    try
                    {
                        if (Progetto.Controlli.Relazioni_impostate_ask) relazioni_genera("", false);
                    }
                    catch (Exception E)
                    {
                        MessageBox.Show("Impossibile generare le relazioni in apertura progetto. \n" + E.Message);

                    }

                    XmlDocument jjj0 = new XmlDocument();
                    clRelazione re = new clRelazione();
                    node = n.SelectSingleNode("RTI");
                    // node is passed by ref. The null check below therefore sees whatever
                    // reference file_carica_relazioni_da_progetto leaves in it, not just the
                    // result of the lookup.
                    if (node != null) file_carica_relazioni_da_progetto(ref node);
                    if (node == null)
                    {
                        if (Progetto.Controlli.Relazioni_impostate_ask)
                        {
                            x = "Il progetto non ha nessuna relazione RTI. \n Vuoi generarla in automatico?";
                            R = MessageBox.Show(x, "relazioni", MessageBoxButtons.YesNo);
                            if (R == DialogResult.Yes) relazioni_imposta("rti");
                        }
                    }
                    else
                    {
                        // A section with fewer than two child nodes prompts only when prompting is
                        // enabled. With prompting off, the same section, even an empty one, falls
                        // through to the else branch and is saved. For example, one child with the
                        // flag on asks to regenerate; one child with the flag off writes
                        // RTI.XmlFile.
                        if (node.ChildNodes.Count < 2 && Progetto.Controlli.Relazioni_impostate_ask)
                        {
                            x = "Il progetto non ha nessuna relazione RTI. \n Vuoi generarla in automatico?";
                            R = MessageBox.Show(x, "relazioni", MessageBoxButtons.YesNo);
                            if (R == DialogResult.Yes) relazioni_imposta("rti");
                        }
                        else
                        {

                            // The root is named RTI to match the lookup name. The copy is saved to
                            // RTI.XmlFile when that path is not empty.
                            XmlDocument z0 = new XmlDocument();
                            XmlDeclaration x0 = z0.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, null);
                            z0.AppendChild(x0);
                            XmlNode y = z0.CreateElement("RTI");
                            z0.AppendChild(y);
                            y.InnerXml = node.InnerXml;
                            foreach (XmlAttribute c4 in node.Attributes)
                            {
                                XmlElement e4 = (XmlElement)y;
                                e4.SetAttribute(c4.Name, c4.Value);
                            }
                            if (RTI.XmlFile != "") z0.Save(RTI.XmlFile);
                        }

                    }
                    // RGF, RM, TC, R102 and R8 go through the same load, prompt and save steps as
                    // RTI, each with its own key and target file.
                    node = n.SelectSingleNode("RGF");
                    if (node != null) file_carica_relazioni_da_progetto(ref node);
                    if (node == null)
                    {
                        if (Progetto.Controlli.Relazioni_impostate_ask)
                        {
                            x = "Il progetto non ha nessuna relazione RGF. \n Vuoi generarla in automatico?";
                            R = MessageBox.Show(x, "relazioni", MessageBoxButtons.YesNo);
                            if (R == DialogResult.Yes) relazioni_imposta("rgf");
                        }
                    }
                    else
                    {
                        if (node.ChildNodes.Count < 2 && Progetto.Controlli.Relazioni_impostate_ask)
                        {
                            x = "Il progetto non ha nessuna relazione RGF. \n Vuoi generarla in automatico?";
                            R = MessageBox.Show(x, "relazioni", MessageBoxButtons.YesNo);
                            if (R == DialogResult.Yes) relazioni_imposta("rgf");
                        }
                        else
                        {

                            XmlDocument z0 = new XmlDocument();
                            XmlDeclaration x0 = z0.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, null);
                            z0.AppendChild(x0);
                            XmlNode y = z0.CreateElement("RGF");
                            z0.AppendChild(y);
                            y.InnerXml = node.InnerXml;
                            foreach (XmlAttribute c4 in node.Attributes)
                            {
                                XmlElement e4 = (XmlElement)y;
                                e4.SetAttribute(c4.Name, c4.Value);
                            }
                            if (RGF.XmlFile != "") z0.Save(RGF.XmlFile);
                        }
                    }
                    node = n.SelectSingleNode("RM");
                    if (node != null) file_carica_relazioni_da_progetto(ref node);
                    if (node == null)
                    {
                        if (Progetto.Controlli.Relazioni_impostate_ask)
                        {
                            x = "Il progetto non ha nessuna relazione RM. \n Vuoi generarla in automatico?";
                            R = MessageBox.Show(x, "relazioni", MessageBoxButtons.YesNo);
                            if (R == DialogResult.Yes) relazioni_imposta("rm");
                        }
                    }
                    else
                    {
                        if (node.ChildNodes.Count < 2 && Progetto.Controlli.Relazioni_impostate_ask)
                        {
                            x = "Il progetto non ha nessuna relazione RM. \n Vuoi generarla in automatico?";
                            R = MessageBox.Show(x, "relazioni", MessageBoxButtons.YesNo);
                            if (R == DialogResult.Yes) relazioni_imposta("rm");
                        }
                        else
                        {

                            XmlDocument z0 = new XmlDocument();
                            XmlDeclaration x0 = z0.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, null);
                            z0.AppendChild(x0);
                            XmlNode y = z0.CreateElement("RM");
                            z0.AppendChild(y);
                            y.InnerXml = node.InnerXml;
                            foreach (XmlAttribute c4 in node.Attributes)
                            {
                                XmlElement e4 = (XmlElement)y;
                                e4.SetAttribute(c4.Name, c4.Value);
                            }
                            if (RM.XmlFile != "") z0.Save(RM.XmlFile);
                        }
                    }
                    node = n.SelectSingleNode("TC");
                    if (node != null) file_carica_relazioni_da_progetto(ref node);
                    if (node == null)
                    {
                        if (Progetto.Controlli.Relazioni_impostate_ask)
                        {
                            x = "Il progetto non ha nessuna relazione RCDS (Tabulati di calcolo). \n Vuoi generarla in automatico?";
                            R = MessageBox.Show(x, "relazioni", MessageBoxButtons.YesNo);
                            // The TC section passes the key TC to relazioni_imposta and is saved
                            // to RCDS.XmlFile.
                            if (R == DialogResult.Yes) relazioni_imposta("TC");
                        }
                    }
                    else
                    {
                        if (node.ChildNodes.Count < 2 && Progetto.Controlli.Relazioni_impostate_ask)
                        {
                            x = "Il progetto non ha nessuna relazione RCDS (Tabulati di calcolo). \n Vuoi generarla in automatico?";
                            R = MessageBox.Show(x, "relazioni", MessageBoxButtons.YesNo);
                            if (R == DialogResult.Yes) relazioni_imposta("TC");
                        }
                        else
                        {

                            XmlDocument z0 = new XmlDocument();
                            XmlDeclaration x0 = z0.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, null);
                            z0.AppendChild(x0);
                            XmlNode y = z0.CreateElement("TC");
                            z0.AppendChild(y);
                            y.InnerXml = node.InnerXml;
                            foreach (XmlAttribute c4 in node.Attributes)
                            {
                                XmlElement e4 = (XmlElement)y;
                                e4.SetAttribute(c4.Name, c4.Value);
                            }
                            if (RCDS.XmlFile != "") z0.Save(RCDS.XmlFile);
                        }
                    }
                    node = n.SelectSingleNode("R102");
                    if (node != null) file_carica_relazioni_da_progetto(ref node);
                    if (node == null)
                    {
                        if (Progetto.Controlli.Relazioni_impostate_ask)
                        {
                            x = "Il progetto non ha nessuna relazione 10.2. \n Vuoi generarla in automatico?";
                            R = MessageBox.Show(x, "relazioni", MessageBoxButtons.YesNo);
                            if (R == DialogResult.Yes) relazioni_imposta("r102");
                        }
                    }
                    else
                    {
                        if (node.ChildNodes.Count < 2 && Progetto.Controlli.Relazioni_impostate_ask)
                        {
                            x = "Il progetto non ha nessuna relazione 10.2. \n Vuoi generarla in automatico?";
                            R = MessageBox.Show(x, "relazioni", MessageBoxButtons.YesNo);
                            if (R == DialogResult.Yes) relazioni_imposta("r102");
                        }
                        else
                        {

                            XmlDocument z0 = new XmlDocument();
                            XmlDeclaration x0 = z0.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, null);
                            z0.AppendChild(x0);
                            XmlNode y = z0.CreateElement("R102");
                            z0.AppendChild(y);
                            y.InnerXml = node.InnerXml;
                            foreach (XmlAttribute c4 in node.Attributes)
                            {
                                XmlElement e4 = (XmlElement)y;
                                e4.SetAttribute(c4.Name, c4.Value);
                            }
                            if (R102.XmlFile != "") z0.Save(R102.XmlFile);
                        }
                    }

                    node = n.SelectSingleNode("R8");
                    if (node != null) file_carica_relazioni_da_progetto(ref node);
                    if (node == null)
                    {
                        if (Progetto.Controlli.Relazioni_impostate_ask)
                        {
                            x = "Il progetto non ha nessuna relazione R8. \n Vuoi generarla in automatico?";
                            R = MessageBox.Show(x, "relazioni", MessageBoxButtons.YesNo);
                            if (R == DialogResult.Yes) relazioni_imposta("r8");
                        }
                    }
                    else
                    {
                        if (node.ChildNodes.Count < 2 && Progetto.Controlli.Relazioni_impostate_ask)
                        {
                            x = "Il progetto non ha nessuna relazione R8. \n Vuoi generarla in automatico?";
                            R = MessageBox.Show(x, "relazioni", MessageBoxButtons.YesNo);
                            if (R == DialogResult.Yes) relazioni_imposta("r8");
                        }
                        else
                        {

                            XmlDocument z0 = new XmlDocument();
                            XmlDeclaration x0 = z0.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, null);
                            z0.AppendChild(x0);
                            // R8 takes its root name from node.Name, which reflects whatever node
                            // the ref call left in place.
                            XmlNode y = z0.CreateElement(node.Name);
                            z0.AppendChild(y);
                            y.InnerXml = node.InnerXml;
                            foreach (XmlAttribute c4 in node.Attributes)
                            {
                                XmlElement e4 = (XmlElement)y;
                                e4.SetAttribute(c4.Name, c4.Value);
                            }
                            if (R8.XmlFile != "") z0.Save(R8.XmlFile);
                        }

                    }
                }
                // imposto la pg
                inizializza_crea_XmlPG();
                // The PG block is written to fileXML_PG after inizializza_crea_XmlPG has run
                // again.
                node = p.SelectSingleNode("PG");
                if (node != null)
                {

                    XmlDocument z0 = new XmlDocument();
                    XmlDeclaration x0 = z0.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, null);
                    z0.AppendChild(x0);
                    XmlNode y = z0.CreateElement(node.Name);
                    z0.AppendChild(y);
                    y.InnerXml = node.InnerXml;
                    foreach (XmlAttribute c4 in node.Attributes)
                    {
                        XmlElement e4 = (XmlElement)y;
                        e4.SetAttribute(c4.Name, c4.Value);
                    }
                    try
                    {
                        // Save errors here are caught and shown, unlike the section saves earlier,
                        // so a failed PG write does not stop the remaining steps.
                        z0.Save(fileXML_PG);
                    }
                    catch (Exception E)
                    {
                        MessageBox.Show("Impossibile salvare il file PG.\n apertura progetto. \n" + E.Message);

                    }

                }

                // The REPORT block goes to fileXML_Report in the same way, also with its save
                // error caught.
                node = p.SelectSingleNode("REPORT");
                if (node != null)
                {
                    XmlDocument z0 = new XmlDocument();
                    XmlDeclaration x0 = z0.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, null);
                    z0.AppendChild(x0);
                    XmlNode y = z0.CreateElement(node.Name);
                    z0.AppendChild(y);
                    y.InnerXml = node.InnerXml;
                    foreach (XmlAttribute c4 in node.Attributes)
                    {
                        XmlElement e4 = (XmlElement)y;
                        e4.SetAttribute(c4.Name, c4.Value);
                    }
                    try
                    {
                        z0.Save(fileXML_Report);
                    }
                    catch (Exception E)
                    {
                        MessageBox.Show("Impossibile salvare il file di report.\n apertura progetto. \n" + E.Message);

                    }

                }

                // With all sections written to disk and to Progetto, the tree is rebuilt, the
                // configuration is saved and read back, and the header is redrawn.
                TV1_compila("");
                file_salva_config(false);
                file_leggi_config();
                imposta_header("");
                // DirPrjCDS may come from Dati_Progetto, from Files, or keep its earlier value.
                // When that folder does not exist, the user is asked to choose one.
                if (!Directory.Exists(DirPrjCDS))
                {
                    MessageBox.Show("Attenzione! la directory del progetto CDS non è stata trovata.\n\n Indicare nuovamente la directory");
                    if (File.Exists(filename))
                    {
                        FileInfo F = new FileInfo(filename);
                        // The project file's folder is preselected only when that file still
                        // exists.
                        folderBrowserDialog1.SelectedPath = F.DirectoryName;
                    }
                    folderBrowserDialog1.ShowDialog();
                    folderBrowserDialog1.Description = "Progetto attuale: " + DirPrjCDS;
                    // Only a selected folder that exists replaces DirPrjCDS and Progetto.dirCDS.
                    // PG1 is then refreshed for the Progetto_DatiCDS entry.
                    if (Directory.Exists(folderBrowserDialog1.SelectedPath))
                    {
                        DirPrjCDS = folderBrowserDialog1.SelectedPath;
                        Progetto.dirCDS = DirPrjCDS;
                        PG1_compila("Progetto_DatiCDS");
                    }
                }
            }
        }
    }
}
