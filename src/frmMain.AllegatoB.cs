/*
 * Fills the template PDF Allegato_B.pdf, an XFA form, from project XML data and then opens the
 * result. relazione_crea_allegatoB_Lazio reads up to four XML sources: project data, CDS input and
 * CDS output are required, and the CDG file is optional. It copies the template into DirPrjCDS,
 * reopens the template with iTextSharp, writes a diagnostic dump of the form fields to RTB1, and
 * then edits the XFA datasets nodes by position through three node lists: kXmlL for text, kXmlL2
 * for grandchildren, and kXmlCB for check boxes, which are ticked by writing "1". The edited
 * datasets XML goes back through FillXfaForm before the stamper closes. Entries that cannot be
 * filled automatically are queued in Lista_valoriNonImpostati and appended to RTB1 at the end,
 * after a caught failure as well.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using Microsoft.Win32;
using System.Drawing.Drawing2D;
using iTextSharp.text.pdf;

namespace briraDor
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Builds the compiled Allegato B with no arguments; every input is a form member: the path
        /// fields, modeTest, Progetto and RTB1. It returns silently when the template is missing.
        /// It stops with a message box when a required XML file is absent or has no root element.
        /// Every other failure inside the PDF block is reported by the single catch near the end.
        /// </summary>
        void relazione_crea_allegatoB_Lazio()
        {
            // Template and output have the same file name and differ only by folder, so the
            // template is the write target only if DirXmlBase and DirPrjCDS are the same folder.
            String fileLazio_modello = Path.Combine(DirXmlBase, "Allegato_B.pdf");
            // Any file already at this path is replaced, first by the copy below and then by the
            // FileMode.Create stream.
            String fileLazio_compilato = Path.Combine(DirPrjCDS, "Allegato_B.pdf");
            String str = "";
            String strN = "";
            // h is reused throughout as a field counter, a loop index, a chosen mode number and a
            // node count, so its value at any point comes from the most recent assignment above
            // it.
            int h = 0;
            // dN and dL are scratch numbers shared by all sections below. Some sections read a dN
            // left over from an earlier one: the Cluso scaling reuses the parsed Vn, and the drift
            // fallback can keep an older value.
            double dN = 0, dL = 0;

            // Without a template nothing else happens: RTB1, the cursor and the output folder are
            // left untouched.
            if (System.IO.File.Exists(fileLazio_modello) == false) return;
            double n0;
            // Reminders for the user, one string per form entry the code cannot fill. They are
            // written to RTB1 only after the PDF step, in the order the sections add them.
            List<String> Lista_valoriNonImpostati = new List<String>();

            // The wait cursor is set before the XML loads. It is reset to Cursors.Default after
            // the PDF block near the end of the method.
            this.Cursor = Cursors.WaitCursor;

            // One XmlDocument is reused for every load. Each Load replaces its contents, and the
            // root element picked after each load is held in its own XmlNode variable for the rest
            // of the method.
            System.Xml.XmlDocument oXml = new XmlDocument();
            System.Xml.XmlNode Xml_FilePrj;
            // The project file supplies Committente, Descrizione_sintetica, Progettista1 and
            // azioni_costruzione, all read directly under its root.
            if (System.IO.File.Exists(fileXML_DatiProgetto) == true)
            {
                oXml.Load(fileXML_DatiProgetto);
                // Selects the root by the name of the document's last child node, which passes
                // over an XML declaration placed before the root element.
                Xml_FilePrj = oXml.SelectSingleNode(oXml.ChildNodes[oXml.ChildNodes.Count - 1].Name);
            }
            else
            { MessageBox.Show("Attenzione! Impossibile leggere i dati del progetto. \n Err R45d1"); return; }
            // Project data, CDS input and CDS output are all required. If any one is missing or
            // its root is not found, the method ends with a message box before the template is
            // copied.
            if (Xml_FilePrj == null)
            { MessageBox.Show("Attenzione! File dei dati del progetto non corretto. \n Err R45e1"); return; }
            System.Xml.XmlNode Xml_Input;
            // CDS input supplies almost every value below: DATI_GENERALI parameters, MATERIALI,
            // Archivio_Tipologie_Carico and COEFFICIENTI_SICUREZZA_PARZIALI_MATERIALI.
            if (System.IO.File.Exists(fileCDSxml_Input) == true)
            {
                // This reload replaces the project document inside oXml. From here on, Xml_FilePrj
                // is used only through the node reference taken above.
                oXml.Load(fileCDSxml_Input);
                Xml_Input = oXml.SelectSingleNode(oXml.ChildNodes[oXml.ChildNodes.Count - 1].Name);
            }
            else
            { MessageBox.Show("Attenzione! Impossibile leggere i dati di input. \n Err R45d1"); return; }
            if (Xml_Input == null)
            { MessageBox.Show("Attenzione! File dei dati del progetto non corretto. \n Err R45e2"); return; }
            System.Xml.XmlNode Xml_Output;
            // CDS output supplies the modal results (FATTORI_FORZE_MODALI, PULSAZIONI) and the
            // VERIFICHE nodes used for the r_ls minimum and the drift section.
            if (System.IO.File.Exists(fileCDSxml_output) == true)
            {
                oXml.Load(fileCDSxml_output);
                Xml_Output = oXml.SelectSingleNode(oXml.ChildNodes[oXml.ChildNodes.Count - 1].Name);
            }
            else
            { MessageBox.Show("Attenzione! Impossibile leggere i dati di output. \n Err R45d1"); return; }
            if (Xml_Output == null)
            { MessageBox.Show("Attenzione! File dei dati di output CDS del progetto non corretto. \n Err R45e2"); return; }

            // The CDG file is optional. Xml_CDG starts as null and stays null when the file is
            // absent. The stratigraphy and geotechnical-coefficient sections test it before use,
            // so its absence only queues a reminder.
            System.Xml.XmlNode Xml_CDG;
            Xml_CDG = null;
            if (System.IO.File.Exists(fileCDGxml) == true)
            {
                oXml.Load(fileCDGxml);
                Xml_CDG = oXml.SelectSingleNode(oXml.ChildNodes[oXml.ChildNodes.Count - 1].Name);
            }
            else { Lista_valoriNonImpostati.Add("Verifiche Geotecniche CDG non presenti o non caricate"); }


            // Copies the template over any existing compiled file and ignores every error from the
            // copy. The FileStream opened below recreates the target anyway, and a failure at that
            // step is the one the user sees.
            try
            {
                File.Copy(fileLazio_modello, fileLazio_compilato, true);
            }
            catch { }

            bool isToDelete = true;
            isToDelete = true;
            // The template is opened with read-write access and ReadWrite sharing, but PdfReader
            // only reads it. This open sits outside the try, so an exception here is not caught by
            // this method.
            using (Stream file = new FileStream(fileLazio_modello, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
            {
                try
                {
                    // FileMode.Create creates or truncates the compiled file. If another program
                    // holds it, the constructor throws and the catch at the end shows its message.
                    using (Stream outFile = new FileStream(fileLazio_compilato, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
                    {
                        // PdfReader parses the template stream and PdfStamper writes to outFile.
                        // The '\0' keeps the source PDF version, and true selects append mode, so
                        // the original file content is kept and changes are added as an
                        // incremental update.
                        PdfReader reader = new PdfReader(file);
                        PdfStamper stamper = new PdfStamper(reader, outFile, '\0', true);

                        // The header replaces whatever RTB1 held before. All later report text,
                        // including the reminders, is appended to it.
                        RTB1.Text = "\n REPORT STAMPA ALLEGATO B - SCHEDA TECNICA \n\n";
                        RTB1.Text += "------------------------------------------------------------------------\n";
                        RTB1.Text += "NOTA: non tutte le informazioni possono essere riportate automaticamente.\n ";
                        RTB1.Text += "      Di seguito sono indicate alcune note e in generale  è necessario \n     ricontrollare i dati riportati in automatico.\n ";
                        RTB1.Text += "------------------------------------------------------------------------\n";

                        // AcroFields gives the field dictionary used by the two numbering passes.
                        // Its Xfa property gives the datasets XML that the rest of the method
                        // edits.
                        AcroFields fields = stamper.AcroFields;
                        using (MemoryStream ms = new MemoryStream())
                        {
                            iTextSharp.text.pdf.PdfContentByte content;

                            int tot, tot1;
                            isToDelete = true;
                            // iZs and isBase are set once here and never reassigned. With iZs at
                            // -1 and isBase true, the zone branch below is skipped and its else
                            // branch runs. Every "if (isBase)" label replaces the value written
                            // just before it, and every "modeTest == false || iZs == -1" guard
                            // passes whatever modeTest holds.
                            int iZs = -1; bool isBase = true;
                            isToDelete = true;
                            content = stamper.GetOverContent(0);
                            tot = 0;
                            content = stamper.GetOverContent(0);
                            tot1 = 0;
                            // nCheck counts keys whose lower-cased name contains "checkbox", and
                            // tot1 counts those containing "text". tot1 is reported after the
                            // loop.
                            int nCheck = 0;
                            h = 0;
                            isToDelete = false;

                            string k = "";
                            // First pass over the AcroForm fields. It logs each key, writes a
                            // running number from 0 into every field not taken for a check box,
                            // and counts check box and text keys. The numbers follow dictionary
                            // enumeration order, so a field's value shows its place in that order.
                            foreach (KeyValuePair<string, AcroFields.Item> kv in fields.Fields)
                            {
                                k = kv.Key.ToString();
                                str = k + "   |   ";
                                AcroFields.Item item = fields.GetFieldItem(k);
                                if (item != null)
                                {
                                }

                                RTB1.Text += str + "\n";
                                // The exact-name test is already covered by the Contains test.
                                // This test is case-sensitive ("CheckBox"), while the counting
                                // below lower-cases the key first.
                                if (k == "topmostSubform[0].Page1[0].CheckBox[0]" || k.Contains("CheckBox"))
                                { }
                                else
                                {
                                    fields.SetField(k, h.ToString());
                                    h += 1;
                                }


                                // Runs once per field, after the numbering step. When the loop
                                // ends, this field therefore holds "test" even though it was
                                // numbered when its own key came up. The second pass below numbers
                                // it again.
                                fields.SetField("topmostSubform[0].Page10[0].TextField2[1]", "test");

                                if (k.ToLower().Contains("checkbox"))
                                {
                                    nCheck += 1;
                                }
                                if (k.ToLower().Contains("text"))
                                {
                                    tot1 += 1;
                                }
                            }
                            // Reports the text-key count and the total number of entries in the
                            // field dictionary.
                            RTB1.Text += "\n tot nText = " + tot1.ToString() + "  ------------------------------------------------- \n\n";
                            RTB1.Text += "\n tot fields = " + fields.Fields.Count.ToString() + "  ------------------------------------------------- \n\n";

                            // The second pass restarts at 0 and skips every key containing
                            // "checkbox" in any letter case. It logs "number : key" pairs and
                            // overwrites the numbers from the first pass, so each remaining field
                            // holds its index among the non-check-box keys.
                            h = 0;

                            foreach (KeyValuePair<string, AcroFields.Item> kv in fields.Fields)
                            {
                                k = kv.Key.ToString();
                                if (k.ToLower().Contains("checkbox"))
                                { }
                                else
                                {
                                    RTB1.Text += h.ToString() + " : " + k + "\n";
                                    fields.SetField(k, h.ToString());
                                    h += 1;
                                }

                            }
                            // From here the method works on the XFA datasets XML instead of
                            // AcroForm values. These node edits reach the PDF only through
                            // FillXfaForm at the end, so they must all happen before that call.
                            XfaForm xfa = fields.Xfa;

                            str = xfa.DatasetsNode.InnerXml;
                            System.Xml.XmlDocument kXmlLazio = new System.Xml.XmlDocument();
                            // kXNode is the first child of the first child of the datasets node.
                            // The three lists below are taken relative to it, in document order,
                            // and serve as the positional tables for the rest of the method. kXmlL
                            // holds its direct TextField1 children, kXmlL2 every grandchild, and
                            // kXmlCB its direct CheckBox1 children.
                            XmlNode kXNode = xfa.DatasetsNode.ChildNodes[0].ChildNodes[0];
                            System.Xml.XmlNodeList kXmlL, kXmlL2, kXmlCB;
                            kXmlL = kXNode.SelectNodes("TextField1");
                            kXmlL2 = kXNode.SelectNodes("*/*");
                            kXmlCB = kXNode.SelectNodes("CheckBox1");

                            isToDelete = true;
                            isToDelete = false;

                            h = xfa.DatasetsNode.SelectNodes("*/*/TextField1").Count;
                            h = 0;


                            // Numbers each TextField1 node from 0. A kXmlL entry that no later
                            // step writes keeps a number in the compiled PDF, which shows where
                            // that field sits in the list.
                            for (h = 0; h < kXmlL.Count; h++)
                            {
                                kXmlL[h].InnerText = h.ToString();
                            }


                            // Numbers each node of kXmlL2 from 0 in document order.
                            for (h = 0; h < kXmlL2.Count; h++)
                            {
                                kXmlL2[h].InnerText = h.ToString();
                            }


                            XmlNode xN;
                            h = 1;
                            // Renumbers from 1 the TextField1 nodes that are children of the
                            // datasets node's grandchildren. kXNode's TextField1 children are
                            // among them, so their 0-based numbers from the loop above are
                            // replaced here.
                            foreach (XmlNode xN_loopVariable in xfa.DatasetsNode.SelectNodes("*/*/TextField1"))
                            {
                                xN = xN_loopVariable;
                                xN.InnerText = h.ToString();
                                h += 1;
                            }

                            h = 0;
                            // Numbers from 0 the TextField2 nodes one element level deeper than
                            // the previous query.
                            foreach (XmlNode xN_loopVariable in xfa.DatasetsNode.SelectNodes("*/*/*/TextField2"))
                            {
                                xN = xN_loopVariable;
                                xN.InnerText = h.ToString();
                                h += 1;
                            }


                            // Summary counts of the three positional lists. These counts bound the
                            // indices the rest of the method can write.
                            RTB1.Text += "\n\n-------------------------------------------------------------------------------\n\n";
                            RTB1.Text += "tot chklist = " + kXmlCB.Count.ToString() + "\n";
                            RTB1.Text += "tot textbox 1 = " + kXmlL.Count.ToString();
                            RTB1.Text += "tot textbox 2 = " + kXmlL2.Count.ToString();

                            isToDelete = false;
                            // Writes the datasets tree to RTB1 down to four levels. Each line
                            // gives a node name and its full InnerText, so a parent line repeats
                            // the text of all its descendants.
                            foreach (XmlNode xN2 in xfa.DatasetsNode.ChildNodes)
                            {
                                xN = xN2;
                                RTB1.Text += "\n" + xN.Name + " : " + xN.InnerText;
                                foreach (XmlNode xN3 in xN.ChildNodes)
                                {
                                    RTB1.Text += "\n 1:   " + xN3.Name + " : " + xN3.InnerText;
                                    foreach (XmlNode xN4 in xN3.ChildNodes)
                                    {
                                        RTB1.Text += "\n   2:      " + xN4.Name + " : " + xN4.InnerText;
                                        foreach (XmlNode xN5 in xN4.ChildNodes)
                                        {
                                            RTB1.Text += "\n     3:         " + xN5.Name + " : " + xN5.InnerText;
                                            foreach (XmlNode xN6 in xN5.ChildNodes)
                                            {
                                                RTB1.Text += "\n       4:         " + xN6.Name + " : " + xN6.InnerText;
                                            }
                                        }
                                    }
                                }
                            }


                            // Appends the raw datasets XML, then the same XML with a line break
                            // between each pair of adjacent tags so that it reads roughly one
                            // element per line.
                            RTB1.Text += "\n\n" + xfa.DatasetsNode.InnerXml;
                            RTB1.Text += "\n\n" + xfa.DatasetsNode.InnerXml.Replace("><", ">\n<");

                            str = "ntext: +" + kXmlL.Count.ToString() + " | nCheck " + nCheck.ToString();

                            // The first grandchild node receives the literal text "test".
                            kXmlL2[0].InnerText = "test";

                            // With the fixed iZs and isBase values above, this condition is false
                            // and the else branch fills the form. The first branch would tick the
                            // check box at index iZs.
                            if (isBase && iZs > -1)
                            {
                                kXmlCB[iZs].InnerText = "1";
                            }
                            else
                            {
                                // No input here gives the seismic zone, so it is queued for manual
                                // entry.
                                Lista_valoriNonImpostati.Add("Pag. 1 : indicare la zona sismica");

                                str = "";
                                XmlNode bsx;
                                XmlNode bsx2;
                                // Committente, Descrizione_sintetica and Progettista1 from the
                                // project file fill kXmlL 0 to 2 after trimming. A missing node
                                // leaves the field holding its number from the loops above.
                                bsx = Xml_FilePrj.SelectSingleNode("Committente");
                                if (bsx != null)
                                {
                                    kXmlL[0].InnerText = bsx.InnerText.Trim();
                                    // Also writes the client text to the first child of kXNode,
                                    // reached by position through the datasets tree. That node is
                                    // kXmlL[0] only when a TextField1 is kXNode's first child.
                                    xfa.DatasetsNode.ChildNodes[0].ChildNodes[0].ChildNodes[0].InnerText = bsx.InnerText.Trim();
                                }

                                // With isBase set, the label "committente" replaces the text just
                                // written. The same pattern follows for every field below that has
                                // an isBase line.
                                if (isBase) kXmlL[0].InnerText = "committente";

                                str = "";
                                bsx = Xml_FilePrj.SelectSingleNode("Descrizione_sintetica");
                                if (bsx != null)
                                    kXmlL[1].InnerText = bsx.InnerText.Trim();
                                if (isBase) kXmlL[1].InnerText = "Descrizione_sintetica";

                                bsx = Xml_FilePrj.SelectSingleNode("Progettista1");
                                if (bsx != null) kXmlL[2].InnerText = bsx.InnerText.Trim();

                                if (isBase) kXmlL[2].InnerText = "Progettista1";

                                // Coord_latN, Coord_longE and Vn are copied exactly as written in
                                // the input, untrimmed and unformatted, to kXmlL 6, 7 and 8.
                                bsx = Xml_Input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISMICI/Coord_latN");
                                if (bsx != null) kXmlL[6].InnerText = bsx.InnerText;
                                if (isBase) kXmlL[6].InnerText = "latid";


                                bsx = Xml_Input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISMICI/Coord_longE");
                                if (bsx != null) kXmlL[7].InnerText = bsx.InnerText;
                                if (isBase) kXmlL[7].InnerText = "long E";

                                str = "";
                                bsx = Xml_Input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISMICI/Vn");
                                // The trimmed Vn text is kept in str for parsing, while kXmlL[8]
                                // gets the untrimmed text.
                                if (bsx != null) str = bsx.InnerText.Trim();
                                if (bsx != null) kXmlL[8].InnerText = bsx.InnerText;
                                if (isBase) kXmlL[8].InnerText = "Vn";

                                // dN holds the parsed Vn from here on. The range tests and the
                                // Cluso scaling below both read it.
                                dN = func_converti_string_to_db(str);
                                // These tick boxes are set only when isBase is false. The ranges
                                // are dN <= 10 for CB5, 50 <= dN < 100 for CB7, and dN >= 100 for
                                // CB6, so a value between 10 and 50, such as 30, ticks none of
                                // them.
                                if (isBase)
                                { }
                                else
                                {
                                    if (dN <= 10)
                                    {
                                        if (modeTest == false || iZs == -1) kXmlCB[5].InnerText = "1";
                                    }
                                    if (dN >= 50 && dN < 100)
                                    {
                                        if (modeTest == false || iZs == -1) kXmlCB[7].InnerText = "1";
                                    }
                                    if (dN >= 100)
                                    {
                                        if (modeTest == false || iZs == -1) kXmlCB[6].InnerText = "1";
                                    }
                                }

                                str = "";
                                // Cluso selects one pair of check boxes and scales dN by a factor:
                                // PRI 0.7, SEC 1, TER 1.5, QUA 2. For example, Vn 50 with a text
                                // containing TER gives 75, which is written to kXmlL[9]. The tests
                                // are independent Contains checks, so a text matching two codes
                                // ticks both pairs and multiplies dN twice.
                                bsx = Xml_Input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISMICI/Cluso");
                                if (bsx != null) str = bsx.InnerText.Trim();

                                // Unlike the Vn range tests, this block runs when isBase is true,
                                // so the scaled value is computed and written, and the label line
                                // right after it then replaces it.
                                if (isBase)
                                {
                                    if (str.Contains("PRI"))
                                    {
                                        if (modeTest == false || iZs == -1) kXmlCB[8].InnerText = "1";
                                        if (modeTest == false || iZs == -1) kXmlCB[12].InnerText = "1";
                                        dN = 0.7 * dN;
                                    }
                                    if (str.Contains("SEC"))
                                    {
                                        if (modeTest == false || iZs == -1) kXmlCB[9].InnerText = "1";
                                        if (modeTest == false || iZs == -1) kXmlCB[13].InnerText = "1";
                                        dN = 1 * dN;
                                    }
                                    if (str.Contains("TER"))
                                    {
                                        if (modeTest == false || iZs == -1) kXmlCB[10].InnerText = "1";
                                        if (modeTest == false || iZs == -1) kXmlCB[14].InnerText = "1";
                                        dN = 1.5 * dN;
                                    }
                                    if (str.Contains("QUA"))
                                    {
                                        if (modeTest == false || iZs == -1) kXmlCB[11].InnerText = "1";
                                        if (modeTest == false || iZs == -1) kXmlCB[15].InnerText = "1";
                                        dN = 2 * dN;
                                    }

                                    kXmlL[9].InnerText = dN.ToString();
                                }
                                if (isBase) kXmlL[9].InnerText = "Vr";


                                str = "";
                                // dutt_classe containing ALTA ticks CB28 and containing BASSA
                                // ticks CB29. Matching is case-sensitive, and a text with neither
                                // leaves both boxes unticked.
                                bsx = Xml_Input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISTEMA_COSTRUTTIVO/dutt_classe");
                                if (bsx != null) str = bsx.InnerText.Trim();
                                if (str.Contains("ALTA"))
                                {
                                    if (modeTest == false || iZs == -1) kXmlCB[28].InnerText = "1";
                                }
                                if (str.Contains("BASSA"))
                                {
                                    if (modeTest == false || iZs == -1) kXmlCB[29].InnerText = "1";
                                }

                                str = "";
                                // SisCostr_X in str and dutt_substr in strN choose the material
                                // tick boxes. "c.a.", "acciaio" and "legno" are substring tests
                                // after lower-casing, so a mixed text can tick several boxes.
                                // "muratura" must equal the whole text, and then "arm" in strN
                                // selects CB20 instead of CB19.
                                bsx = Xml_Input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISMICI/SisCostr_X");
                                if (bsx != null) str = bsx.InnerText.Trim();
                                strN = "";
                                bsx = Xml_Input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISTEMA_COSTRUTTIVO/dutt_substr");
                                if (bsx != null) strN = bsx.InnerText.Trim();

                                if (str.ToLower().Contains("c.a."))
                                {
                                    if (modeTest == false || iZs == -1) kXmlCB[16].InnerText = "1";
                                }
                                if (str.ToLower().Contains("acciaio"))
                                {
                                    if (modeTest == false || iZs == -1) kXmlCB[17].InnerText = "1";
                                }
                                if (str.ToLower().Contains("legno"))
                                {
                                    if (modeTest == false || iZs == -1) kXmlCB[18].InnerText = "1";
                                }
                                if (str.ToLower() == "muratura")
                                {
                                    if (strN.ToLower().Contains("arm"))
                                    {
                                        if (modeTest == false || iZs == -1) kXmlCB[20].InnerText = "1";
                                    }
                                    else
                                    {
                                        if (modeTest == false || iZs == -1) kXmlCB[19].InnerText = "1";
                                    }
                                }
                                // Progetto_SistemiSismoResistente indexed by
                                // Progetto_SistemaSismoResistente gives the name of the selected
                                // system. A name containing "misto" ticks CB21 and is written in
                                // full to kXmlL[10].
                                if (Progetto.Progetto_SistemiSismoResistente[Progetto.Progetto_SistemaSismoResistente].ToLower().Contains("misto"))
                                {
                                    if (modeTest == false || iZs == -1) kXmlCB[21].InnerText = "1";
                                    kXmlL[10].InnerText = Progetto.Progetto_SistemiSismoResistente[Progetto.Progetto_SistemaSismoResistente];
                                }

                                if (isBase) kXmlL[10].InnerText = "misto";

                                // Nothing in the inputs gives the foundation type or amplification
                                // values, so reminders are queued for both.
                                Lista_valoriNonImpostati.Add("Pag. 2 : indicare il tipo di fondazione");
                                Lista_valoriNonImpostati.Add("Pag. 2 : indicare i valori di amplificazione da rsl se presenti");

                                // spettro elastico SLO
                                str = "";
                                // Each spectrum block is found by its SL attribute. Its five
                                // values s_Agg, s_Fo, s_T1c, s_Ss and s_Tc go to fixed kXmlL
                                // positions that differ for every limit state and follow no
                                // regular pattern. A missing element leaves its field with the
                                // earlier value.
                                bsx = Xml_Input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SPETTRO_ELASTICO[@SL='SLO']");
                                if (bsx != null)
                                {
                                    h = 1;
                                    str = "";
                                    bsx2 = bsx.SelectSingleNode("s_Agg");
                                    if (bsx2 != null) kXmlL[14].InnerText = bsx2.InnerText;
                                    bsx2 = bsx.SelectSingleNode("s_Fo");
                                    if (bsx2 != null) kXmlL[13].InnerText = bsx2.InnerText;
                                    bsx2 = bsx.SelectSingleNode("s_T1c");
                                    if (bsx2 != null) kXmlL[12].InnerText = bsx2.InnerText;
                                    bsx2 = bsx.SelectSingleNode("s_Ss");
                                    if (bsx2 != null) kXmlL[27].InnerText = bsx2.InnerText;
                                    bsx2 = bsx.SelectSingleNode("s_Tc");
                                    if (bsx2 != null) kXmlL[28].InnerText = bsx2.InnerText;
                                }
                                // These labels use other indices than the SLO data writes above.
                                // Fields 15, 19, 24 and 27 are written again by later blocks, so
                                // the order of the four spectrum sections decides what each of
                                // these fields finally shows.
                                if (isBase) kXmlL[11].InnerText = "Ag slo";
                                if (isBase) kXmlL[15].InnerText = "Fo slo";
                                if (isBase) kXmlL[19].InnerText = "T1 cslo";
                                if (isBase) kXmlL[24].InnerText = "Ss o";
                                if (isBase) kXmlL[27].InnerText = "Tco";

                                // spettro elastico SLD
                                str = "";
                                // The SLD values land on 18, 20, 19, 26 and 30. Index 19 was
                                // labelled in the SLO block just before, so it now holds SLD s_T1c
                                // until the SLD label for 20 and later writes follow.
                                bsx = Xml_Input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SPETTRO_ELASTICO[@SL='SLD']");
                                if (bsx != null)
                                {
                                    h = 2;
                                    str = "";
                                    bsx2 = bsx.SelectSingleNode("s_Agg");
                                    if (bsx2 != null) kXmlL[18].InnerText = bsx2.InnerText;
                                    bsx2 = bsx.SelectSingleNode("s_Fo");
                                    if (bsx2 != null) kXmlL[20].InnerText = bsx2.InnerText;
                                    bsx2 = bsx.SelectSingleNode("s_T1c");
                                    if (bsx2 != null) kXmlL[19].InnerText = bsx2.InnerText;
                                    bsx2 = bsx.SelectSingleNode("s_Ss");
                                    if (bsx2 != null) kXmlL[26].InnerText = bsx2.InnerText;
                                    bsx2 = bsx.SelectSingleNode("s_Tc");
                                    if (bsx2 != null) kXmlL[30].InnerText = bsx2.InnerText;
                                }
                                if (isBase) kXmlL[12].InnerText = "Ag d";
                                if (isBase) kXmlL[16].InnerText = "Fo d";
                                if (isBase) kXmlL[20].InnerText = "T1 d";
                                if (isBase) kXmlL[25].InnerText = "Ss d";
                                if (isBase) kXmlL[28].InnerText = "Tcd";

                                // spettro elastico SLV
                                str = "";
                                // The SLV values land on 21, 23, 22, 25 and 31. Index 25 was
                                // labelled "Ss d" just above and is overwritten here when s_Ss
                                // exists.
                                bsx = Xml_Input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SPETTRO_ELASTICO[@SL='SLV']");
                                if (bsx != null)
                                {
                                    h = 3;
                                    str = "";
                                    bsx2 = bsx.SelectSingleNode("s_Agg");
                                    if (bsx2 != null) kXmlL[21].InnerText = bsx2.InnerText;
                                    bsx2 = bsx.SelectSingleNode("s_Fo");
                                    if (bsx2 != null) kXmlL[23].InnerText = bsx2.InnerText;
                                    bsx2 = bsx.SelectSingleNode("s_T1c");
                                    if (bsx2 != null) kXmlL[22].InnerText = bsx2.InnerText;
                                    bsx2 = bsx.SelectSingleNode("s_Ss");
                                    if (bsx2 != null) kXmlL[25].InnerText = bsx2.InnerText;
                                    bsx2 = bsx.SelectSingleNode("s_Tc");
                                    if (bsx2 != null) kXmlL[31].InnerText = bsx2.InnerText;
                                }
                                if (isBase) kXmlL[13].InnerText = "Ag v";
                                if (isBase) kXmlL[17].InnerText = "Fo v";
                                if (isBase) kXmlL[21].InnerText = "T1 v";
                                if (isBase) kXmlL[26].InnerText = "Ss v";
                                if (isBase) kXmlL[29].InnerText = "Tcv";

                                // spettro elastico SLC
                                str = "";
                                // The SLC values reuse 15, 17, 16, 24 and 29, which the SLO and
                                // SLV labels wrote earlier. The SLC labels that follow use yet
                                // other indices.
                                bsx = Xml_Input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SPETTRO_ELASTICO[@SL='SLC']");
                                if (bsx != null)
                                {
                                    h = 4;
                                    str = "";
                                    bsx2 = bsx.SelectSingleNode("s_Agg");
                                    if (bsx2 != null) kXmlL[15].InnerText = bsx2.InnerText;
                                    bsx2 = bsx.SelectSingleNode("s_Fo");
                                    if (bsx2 != null) kXmlL[17].InnerText = bsx2.InnerText;
                                    bsx2 = bsx.SelectSingleNode("s_T1c");
                                    if (bsx2 != null) kXmlL[16].InnerText = bsx2.InnerText;
                                    bsx2 = bsx.SelectSingleNode("s_Ss");
                                    if (bsx2 != null) kXmlL[24].InnerText = bsx2.InnerText;
                                    bsx2 = bsx.SelectSingleNode("s_Tc");
                                    if (bsx2 != null) kXmlL[29].InnerText = bsx2.InnerText;
                                }
                                if (isBase) kXmlL[14].InnerText = "Ag c";
                                if (isBase) kXmlL[18].InnerText = "Fo c";
                                if (isBase) kXmlL[22].InnerText = "T1 c";
                                if (isBase) kXmlL[30].InnerText = "Ss c";
                                if (isBase) kXmlL[31].InnerText = "Tcc";

                                // periodo fondamentale: modo con la massima massa partecipante
                                str = "";
                                // n0 keeps the best mass ratio found so far, and h the number of
                                // the mode that produced it. h stays 0 when no mode qualifies.
                                n0 = 0;
                                h = 0;
                                // Among the SLV modes, picks the one with the largest ratio of
                                // Massa_mod_eff to the Mecc_Mecc_max attribute. For example,
                                // Mecc_Mecc_max 1000 with modes of mass 400 and 650 gives ratios
                                // 0.4 and 0.65, so the second mode's numero is kept.
                                bsx = Xml_Output.SelectSingleNode("DATI_GENERALI/FATTORI_FORZE_MODALI/FREQUENZA[@SL='SLV']");
                                if (bsx != null)
                                {
                                    str = "";
                                    if (bsx.Attributes.GetNamedItem("Mecc_Mecc_max") != null) str = bsx.Attributes.GetNamedItem("Mecc_Mecc_max").Value;
                                    dN = func_converti_string_to_db(str);
                                    // A positive total mass is required before dividing. Without
                                    // it no mode is examined and h stays 0.
                                    if (dN > 0)
                                    {
                                        foreach (XmlNode xN_loopVariable in bsx.SelectNodes("modo"))
                                        {
                                            xN = xN_loopVariable;
                                            strN = "";
                                            if (xN.SelectSingleNode("Massa_mod_eff") != null) strN = xN.SelectSingleNode("Massa_mod_eff").InnerText.Trim();
                                            dL = func_converti_string_to_db(strN);
                                            // The ratio must be positive and strictly greater than
                                            // the best so far, so on a tie the earlier mode is
                                            // kept.
                                            if (dL / dN > 0 && dL / dN > n0)
                                            {
                                                n0 = dL / dN;
                                                if (xN.SelectSingleNode("numero") != null)
                                                {
                                                    // If numero does not parse, the exception is
                                                    // swallowed. h keeps the previous best mode's number
                                                    // while n0 already holds this mode's ratio.
                                                    try
                                                    {
                                                        h = int.Parse(xN.SelectSingleNode("numero").InnerText.Trim());
                                                    }
                                                    catch { }
                                                }
                                            }
                                        }
                                    }
                                }

                                str = "";
                                // Looks up the period of mode h by comparing the trimmed numero
                                // text with h.ToString(), so the text must match exactly: "03"
                                // does not match 3. If several modes match, the last one wins.
                                foreach (XmlNode xN_loopVariable in Xml_Output.SelectNodes("DATI_GENERALI/PULSAZIONI/modo"))
                                {
                                    xN = xN_loopVariable;
                                    strN = "";
                                    if (xN.SelectSingleNode("numero") != null) strN = xN.SelectSingleNode("numero").InnerText.Trim();
                                    strN = strN.Trim();
                                    if (strN == h.ToString())
                                    {
                                        str = "";
                                        if (xN.SelectSingleNode("periodo") != null) str = xN.SelectSingleNode("periodo").InnerText;
                                    }
                                }
                                // Without a matching period, kXmlL[32] receives an empty string
                                // and a reminder is queued. A found period gets " s" appended, so
                                // 0.45 becomes "0.45 s".
                                if (str == "")
                                {
                                    Lista_valoriNonImpostati.Add("Impossibile ricavare il periodo fondamentale dalle stampe CDS.");
                                    bsx = Xml_Input.SelectSingleNode("DATI_GENERALI/DATI_GENERALI_STRUTTURA/H_edif");
                                    if (bsx != null)
                                    {
                                        strN = bsx.InnerText;
                                        dN = func_converti_string_to_db(strN);
                                    }
                                }
                                else
                                {
                                    str += " s";
                                }
                                kXmlL[32].InnerText = str;
                                if (isBase) kXmlL[32].InnerText = "T1";

                                // Nothing in the inputs gives the tests performed or the
                                // geological risk class, so both are left to the user.
                                Lista_valoriNonImpostati.Add("Pag. 3 : indicare il tipo di prove geognostiche effettuate e la classe di rischio geologico");

                                // stratigrafia
                                if (Xml_CDG != null)
                                {
                                    // The grid has four layer rows by 12 columns, matching the 12
                                    // consecutive text fields per row written below. Every cell
                                    // starts as an empty string, so the final Trim never meets
                                    // null.
                                    String[,] sStrati = new String[4, 12];
                                    double dModEl;
                                    for (tot = 0; tot < sStrati.GetLength(0); tot++)
                                    {
                                        for (h = 0; h < sStrati.GetLength(1); h++)
                                        {
                                            sStrati[tot, h] = "";
                                        }
                                    }
                                    // Layer data come from the trave stratigraphy or, if there is
                                    // none, from the one with tipo platea. Its first strato fills
                                    // row 0.
                                    bsx = Xml_CDG.SelectSingleNode("STRATIGRAFIE/STRATIGRAFIA/trave");
                                    if (bsx == null) bsx = Xml_CDG.SelectSingleNode("STRATIGRAFIE/STRATIGRAFIA[@tipo='platea']");
                                    if (bsx != null)
                                    {
                                        // The break after the first node means one layer per
                                        // stratigraphy is read. tot stays at 0, so each of the
                                        // four inner passes rewrites row 0 with the same values.
                                        foreach (XmlNode xN_loopVariable in bsx.SelectNodes("strato"))
                                        {
                                            xN = xN_loopVariable;
                                            tot = 0;
                                            for (h = 0; h < 4; h++)
                                            {
                                                if (xN.Attributes.GetNamedItem("Numero") != null) sStrati[tot, 0] = xN.Attributes.GetNamedItem("Numero").Value.Trim();
                                                if (xN.Attributes.GetNamedItem("Spstr") != null) sStrati[tot, 1] = xN.Attributes.GetNamedItem("Spstr").Value.Trim();
                                                if (xN.Attributes.GetNamedItem("Peso_Sp") != null) sStrati[tot, 2] = xN.Attributes.GetNamedItem("Peso_Sp").Value.Trim();
                                                // Column 3 is derived from Peso_Sp. When the parsed
                                                // value is not 10000 it is reduced by 1000, so 2000
                                                // becomes 1000. When it is 10000 the original text
                                                // is copied unchanged.
                                                dN = func_converti_string_to_db(sStrati[tot, 2]);
                                                str = sStrati[tot, 2];
                                                if (dN != 10000)
                                                {
                                                    dN -= 1000;
                                                    str = dN.ToString();
                                                }
                                                sStrati[tot, 3] = str;
                                                // Columns 4 and 5 are always left empty in both
                                                // stratigraphy branches.
                                                sStrati[tot, 4] = "";
                                                sStrati[tot, 5] = "";
                                                if (xN.Attributes.GetNamedItem("Fi1") != null) sStrati[tot, 6] = xN.Attributes.GetNamedItem("Fi1").Value.Trim();
                                                if (xN.Attributes.GetNamedItem("C1") != null) sStrati[tot, 7] = xN.Attributes.GetNamedItem("C1").Value.Trim();
                                                if (xN.Attributes.GetNamedItem("Cu") != null) sStrati[tot, 8] = xN.Attributes.GetNamedItem("Cu").Value.Trim();
                                                if (xN.Attributes.GetNamedItem("ModEl") != null) sStrati[tot, 9] = xN.Attributes.GetNamedItem("ModEl").Value.Trim();
                                                // Column 10 is ModEl / (2 (1 + Poisson)), rounded to
                                                // a whole number. For example, ModEl 30000 with
                                                // Poisson 0.25 gives 30000 / 2.5 = 12000. A parsed
                                                // ModEl of 10000 counts as 0, a parsed Poisson of
                                                // 1000 becomes 0.2, and with no Poisson attribute
                                                // the column stays empty.
                                                dModEl = 0;
                                                dN = func_converti_string_to_db(sStrati[tot, 9]);
                                                if (dN != 10000) dModEl = dN;
                                                str = "";
                                                if (xN.Attributes.GetNamedItem("Poisson") != null)
                                                {
                                                    str = xN.Attributes.GetNamedItem("Poisson").Value;
                                                    dN = func_converti_string_to_db(str);
                                                    if (dN == 1000) dN = 0.2;
                                                    dN = dModEl / (2 * (1 + dN));
                                                    str = Math.Round(dN, 0).ToString();
                                                }
                                                sStrati[tot, 10] = str;
                                                if (xN.Attributes.GetNamedItem("ModEd") != null) sStrati[tot, 11] = xN.Attributes.GetNamedItem("ModEd").Value.Trim();
                                            }
                                            break;
                                        }
                                    }
                                    // The plinto layer goes to row 1 when a trave or platea
                                    // stratigraphy was found, and to row 0 otherwise. Rows 2 and 3
                                    // are never filled and stay empty.
                                    tot = 0;
                                    if (bsx != null) tot = 1;
                                    bsx = Xml_CDG.SelectSingleNode("STRATIGRAFIE/STRATIGRAFIA/plinto");
                                    if (bsx != null)
                                    {
                                        foreach (XmlNode xN_loopVariable in bsx.SelectNodes("strato"))
                                        {
                                            xN = xN_loopVariable;
                                            for (h = 0; h < 4; h++)
                                            {
                                                // Plinto layers take the layer number from attribute
                                                // Num, not from Numero as the trave and platea
                                                // layers do. The remaining columns follow the same
                                                // steps as above.
                                                if (xN.Attributes.GetNamedItem("Num") != null) sStrati[tot, 0] = xN.Attributes.GetNamedItem("Num").Value.Trim();
                                                if (xN.Attributes.GetNamedItem("Spstr") != null) sStrati[tot, 1] = xN.Attributes.GetNamedItem("Spstr").Value.Trim();
                                                if (xN.Attributes.GetNamedItem("Peso_Sp") != null) sStrati[tot, 2] = xN.Attributes.GetNamedItem("Peso_Sp").Value.Trim();
                                                dN = func_converti_string_to_db(sStrati[tot, 2]);
                                                str = sStrati[tot, 2];
                                                if (dN != 10000)
                                                {
                                                    dN -= 1000;
                                                    str = dN.ToString();
                                                }
                                                sStrati[tot, 3] = str;
                                                sStrati[tot, 4] = "";
                                                sStrati[tot, 5] = "";
                                                if (xN.Attributes.GetNamedItem("Fi1") != null) sStrati[tot, 6] = xN.Attributes.GetNamedItem("Fi1").Value.Trim();
                                                if (xN.Attributes.GetNamedItem("C1") != null) sStrati[tot, 7] = xN.Attributes.GetNamedItem("C1").Value.Trim();
                                                if (xN.Attributes.GetNamedItem("Cu") != null) sStrati[tot, 8] = xN.Attributes.GetNamedItem("Cu").Value.Trim();
                                                if (xN.Attributes.GetNamedItem("ModEl") != null) sStrati[tot, 9] = xN.Attributes.GetNamedItem("ModEl").Value.Trim();
                                                dModEl = 0;
                                                dN = func_converti_string_to_db(sStrati[tot, 9]);
                                                if (dN != 10000) dModEl = dN;
                                                str = "";
                                                if (xN.Attributes.GetNamedItem("Poisson") != null)
                                                {
                                                    str = xN.Attributes.GetNamedItem("Poisson").Value;
                                                    dN = func_converti_string_to_db(str);
                                                    if (dN == 1000) dN = 0.2;
                                                    dN = dModEl / (2 * (1 + dN));
                                                    str = Math.Round(dN, 0).ToString();
                                                }
                                                sStrati[tot, 10] = str;
                                                if (xN.Attributes.GetNamedItem("ModEd") != null) sStrati[tot, 11] = xN.Attributes.GetNamedItem("ModEd").Value.Trim();
                                            }
                                            break;
                                        }
                                    }
                                    // Copies the 4 x 12 grid to kXmlL from index 38: row r, column
                                    // c goes to 38 + 12r + c, so row 0 fills 38 to 49 and row 3
                                    // ends at 85. An out-of-range index gives a null node, whose
                                    // InnerText access throws.
                                    isToDelete = true;
                                    try
                                    {
                                        for (tot = 0; tot < sStrati.GetLength(0); tot++)
                                        {
                                            for (h = 0; h < sStrati.GetLength(1); h++)
                                            {
                                                kXmlL[38 + tot * 12 + h].InnerText = sStrati[tot, h].Trim();
                                            }
                                        }
                                    }
                                    catch (Exception exStrati)
                                    {
                                        // A failure while copying the grid is reported in its own
                                        // message box, and the rest of the form is still filled.
                                        MessageBox.Show("impossisbile stampare i dati della stratigrafia:\n" + exStrati.Message);
                                    }
                                }

                                str = "";
                                // CatSuolo A to E ticks CB40 to CB44 by exact, case-sensitive
                                // match of the trimmed text. Any other value ticks none of them.
                                bsx = Xml_Input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISMICI/CatSuolo");
                                if (bsx != null)
                                {
                                    str = bsx.InnerText.Trim();
                                    if (str == "A" && (modeTest == false || iZs == -1)) kXmlCB[40].InnerText = "1";
                                    if (str == "B") if (modeTest == false || iZs == -1) kXmlCB[41].InnerText = "1";
                                    if (str == "C") if (modeTest == false || iZs == -1) kXmlCB[42].InnerText = "1";
                                    if (str == "D") if (modeTest == false || iZs == -1) kXmlCB[43].InnerText = "1";
                                    if (str == "E") if (modeTest == false || iZs == -1) kXmlCB[44].InnerText = "1";
                                }
                                // Nothing in the inputs gives the subsoil parameters, so they are
                                // queued as a reminder for the user.
                                Lista_valoriNonImpostati.Add("Pag. 3 : indicare i parametri di individuazione sottosuolo di fondazione");

                                // The CTopog text is copied to kXmlL[89]. A value starting with
                                // "1,0" or "1.0" ticks CB47, and this tick has no modeTest guard.
                                // Any other value queues a reminder.
                                bsx = Xml_Input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISMICI/CTopog");
                                if (bsx != null)
                                {
                                    kXmlL[89].InnerText = bsx.InnerText;
                                    h = 0;
                                    if (bsx.InnerText.StartsWith("1,0") || bsx.InnerText.StartsWith("1.0")) kXmlCB[47].InnerText = "1";
                                    else Lista_valoriNonImpostati.Add("Pag. 3 : indicare nel dettaglio la categoria topografica");
                                }

                                // Progetto_Tipo 1 or 5 ticks CB52 and any other type ticks CB53.
                                // The same two types also gate the materials block below.
                                if (Progetto.Progetto_Tipo == 1 || Progetto.Progetto_Tipo == 5)
                                {
                                    if (modeTest == false || iZs == -1) kXmlCB[52].InnerText = "1";
                                }
                                else
                                {
                                    if (modeTest == false || iZs == -1) kXmlCB[53].InnerText = "1";
                                }

                                if (Progetto.Progetto_Tipo == 1 || Progetto.Progetto_Tipo == 5)
                                {
                                    // The CA material with crit_prog 2 gives the Classe_CLS value
                                    // for fields 91 and 96. crit_prog 1 gives Classe_CLS for 92
                                    // and 98 and Classe_Acciaio for 93 and 99. The first ACCIAIO
                                    // and LEGNO materials give classe for 94/100 and 95/101. A
                                    // missing attribute writes an empty string to both of its
                                    // fields.
                                    bsx = Xml_Input.SelectSingleNode("MATERIALI/CA/materiale[@crit_prog='2']");
                                    if (bsx != null)
                                    {
                                        str = "";
                                        if (bsx.Attributes.GetNamedItem("Classe_CLS") != null) str = bsx.Attributes.GetNamedItem("Classe_CLS").Value;
                                        kXmlL[91].InnerText = str;
                                        kXmlL[96].InnerText = str;
                                    }
                                    bsx = Xml_Input.SelectSingleNode("MATERIALI/CA/materiale[@crit_prog='1']");
                                    if (bsx != null)
                                    {
                                        str = "";
                                        if (bsx.Attributes.GetNamedItem("Classe_CLS") != null) str = bsx.Attributes.GetNamedItem("Classe_CLS").Value;
                                        kXmlL[92].InnerText = str;
                                        kXmlL[98].InnerText = str;
                                        str = "";
                                        if (bsx.Attributes.GetNamedItem("Classe_Acciaio") != null) str = bsx.Attributes.GetNamedItem("Classe_Acciaio").Value;
                                        kXmlL[93].InnerText = str;
                                        kXmlL[99].InnerText = str;
                                    }
                                    bsx = Xml_Input.SelectSingleNode("MATERIALI/ACCIAIO/materiale");
                                    if (bsx != null)
                                    {
                                        str = "";
                                        if (bsx.Attributes.GetNamedItem("classe") != null) str = bsx.Attributes.GetNamedItem("classe").Value;
                                        kXmlL[94].InnerText = str;
                                        kXmlL[100].InnerText = str;
                                    }
                                    bsx = Xml_Input.SelectSingleNode("MATERIALI/LEGNO/materiale");
                                    if (bsx != null)
                                    {
                                        str = "";
                                        if (bsx.Attributes.GetNamedItem("classe") != null) str = bsx.Attributes.GetNamedItem("classe").Value;
                                        kXmlL[95].InnerText = str;
                                        kXmlL[101].InnerText = str;
                                    }
                                }

                                // Masonry data, impalcato loads and combination page numbers are
                                // left to the user. The two page fields get the placeholder text
                                // "RTI -pag".
                                Lista_valoriNonImpostati.Add("Pag. 4 : inserire i dati delle caratteristiche di eventuale muratura nuova");
                                Lista_valoriNonImpostati.Add("Pag. 4-5 : inserire i carichi dei vari impalcati");
                                Lista_valoriNonImpostati.Add("Pag. 5 : indicare il numero di pagina della RTI in cui sono presenti le combinazioni di calcolo");
                                kXmlL[256].InnerText = "RTI -pag";
                                kXmlL[257].InnerText = "RTI -pag";

                                // vento
                                bsx = Xml_Input.SelectSingleNode("DATI_GENERALI/DATI_CALCOLO_VENTO[@esiste='1']");
                                // Only a DATI_CALCOLO_VENTO block with esiste='1' counts. Its
                                // p0rif text goes to kXmlL[253], or an empty string if the element
                                // is missing.
                                if (bsx != null)
                                {
                                    str = "";
                                    if (bsx.SelectSingleNode("p0rif") != null) str = bsx.SelectSingleNode("p0rif").InnerText;
                                    kXmlL[253].InnerText = str;
                                }

                                // neve
                                strN = "";
                                str = "";
                                // Each carico whose Neve value is not "0" replaces str, so the
                                // last such node decides. A carico without the attribute yields an
                                // empty value, which also replaces str.
                                foreach (XmlNode xN_loopVariable in Xml_Input.SelectNodes("Archivio_Tipologie_Carico/carico"))
                                {
                                    xN = xN_loopVariable;
                                    strN = "";
                                    if (xN.Attributes.GetNamedItem("Neve") != null) strN = xN.Attributes.GetNamedItem("Neve").Value;
                                    if (strN != "0") str = strN;
                                }
                                // Only when no carico gave a value is qs taken from a
                                // DATI_CALCOLO_NEVE block with esiste='1'. Otherwise that block is
                                // ignored.
                                if (str == "")
                                {
                                    bsx = Xml_Input.SelectSingleNode("DATI_GENERALI/DATI_CALCOLO_NEVE[@esiste='1']");
                                    if (bsx != null)
                                    {
                                        str = "";
                                        if (bsx.SelectSingleNode("qs") != null) str = bsx.SelectSingleNode("qs").InnerText;
                                    }
                                }
                                kXmlL[252].InnerText = str;

                                // delta_T is copied unchanged to kXmlL[254].
                                bsx = Xml_Input.SelectSingleNode("DATI_GENERALI/DATI_GENERALI_STRUTTURA/delta_T");
                                if (bsx != null)
                                {
                                    kXmlL[254].InnerText = bsx.InnerText;
                                }

                                // coefficienti parziali geotecnici
                                if (Xml_CDG == null)
                                {
                                }
                                else
                                {
                                    Lista_valoriNonImpostati.Add("Pag. 6 : indicare il numero di pagina della relazione in cui sono presenti le combinazioni di calcolo");
                                    Lista_valoriNonImpostati.Add("Pag. 6 : indicare la profondità del piano di imposta delle fondazioni");
                                    // The page field gets the placeholder "RTI pag"; the real page
                                    // is listed among the reminders.
                                    kXmlL[280].InnerText = "RTI pag";
                                    // A Tipo_Approccio/M1 text containing "unic" sets str to "2"
                                    // and ticks CB57 and CB58. Any other text sets "1" and ticks
                                    // CB54 to CB56. A missing node ticks nothing.
                                    bsx = Xml_CDG.SelectSingleNode("Dati_Generali/Coeff_Parz_Geotecnica/Tabella_M1M2/Tipo_Approccio/M1");
                                    if (bsx != null)
                                    {
                                        str = "1";
                                        if (bsx.InnerText.ToLower().Contains("unic")) str = "2";
                                        if (str == "1")
                                        {
                                            if (modeTest == false || iZs == -1) kXmlCB[54].InnerText = "1";
                                            if (modeTest == false || iZs == -1) kXmlCB[55].InnerText = "1";
                                            if (modeTest == false || iZs == -1) kXmlCB[56].InnerText = "1";
                                        }
                                        if (str == "2")
                                        {
                                            if (modeTest == false || iZs == -1) kXmlCB[57].InnerText = "1";
                                            if (modeTest == false || iZs == -1) kXmlCB[58].InnerText = "1";
                                        }
                                    }
                                    Lista_valoriNonImpostati.Add("Pag. 6 : non è possibile indicare i coeff. parziali per le azioni:\n       variano a seconda della combinazione di carico e per i vari sovracc. variabili Qi (vedi tabella comb. carichi)\n");

                                    // M1 and M2 factors for Tangente_Resist_Taglio,
                                    // Coesione_Efficace_ck, Resist_a_taglio_NON_drenata_cuk and
                                    // Peso_Specifico fill 266 to 273. R1 and R2 of
                                    // Capacita_Portante and Scorrimento fill 274 to 277, and their
                                    // R3 values fill 278 and 279.
                                    bsx = Xml_CDG.SelectSingleNode("Dati_Generali/Coeff_Parz_Geotecnica/Tabella_M1M2/Tangente_Resist_Taglio/M1");
                                    if (bsx != null) kXmlL[266].InnerText = bsx.InnerText;
                                    bsx = Xml_CDG.SelectSingleNode("Dati_Generali/Coeff_Parz_Geotecnica/Tabella_M1M2/Tangente_Resist_Taglio/M2");
                                    if (bsx != null) kXmlL[267].InnerText = bsx.InnerText;
                                    bsx = Xml_CDG.SelectSingleNode("Dati_Generali/Coeff_Parz_Geotecnica/Tabella_M1M2/Coesione_Efficace_ck/M1");
                                    if (bsx != null) kXmlL[268].InnerText = bsx.InnerText;
                                    bsx = Xml_CDG.SelectSingleNode("Dati_Generali/Coeff_Parz_Geotecnica/Tabella_M1M2/Coesione_Efficace_ck/M2");
                                    if (bsx != null) kXmlL[269].InnerText = bsx.InnerText;
                                    bsx = Xml_CDG.SelectSingleNode("Dati_Generali/Coeff_Parz_Geotecnica/Tabella_M1M2/Resist_a_taglio_NON_drenata_cuk/M1");
                                    if (bsx != null) kXmlL[270].InnerText = bsx.InnerText;
                                    bsx = Xml_CDG.SelectSingleNode("Dati_Generali/Coeff_Parz_Geotecnica/Tabella_M1M2/Resist_a_taglio_NON_drenata_cuk/M2");
                                    if (bsx != null) kXmlL[271].InnerText = bsx.InnerText;
                                    bsx = Xml_CDG.SelectSingleNode("Dati_Generali/Coeff_Parz_Geotecnica/Tabella_M1M2/Peso_Specifico/M1");
                                    if (bsx != null) kXmlL[272].InnerText = bsx.InnerText;
                                    bsx = Xml_CDG.SelectSingleNode("Dati_Generali/Coeff_Parz_Geotecnica/Tabella_M1M2/Peso_Specifico/M2");
                                    if (bsx != null) kXmlL[273].InnerText = bsx.InnerText;
                                    bsx = Xml_CDG.SelectSingleNode("Dati_Generali/Coeff_Parz_Geotecnica/Tabella_Coeff_R/Capacita_Portante/R1");
                                    if (bsx != null) kXmlL[274].InnerText = bsx.InnerText;
                                    bsx = Xml_CDG.SelectSingleNode("Dati_Generali/Coeff_Parz_Geotecnica/Tabella_Coeff_R/Capacita_Portante/R2");
                                    if (bsx != null) kXmlL[275].InnerText = bsx.InnerText;
                                    bsx = Xml_CDG.SelectSingleNode("Dati_Generali/Coeff_Parz_Geotecnica/Tabella_Coeff_R/Capacita_Portante/R3");
                                    if (bsx != null) kXmlL[278].InnerText = bsx.InnerText;
                                    bsx = Xml_CDG.SelectSingleNode("Dati_Generali/Coeff_Parz_Geotecnica/Tabella_Coeff_R/Scorrimento/R1");
                                    if (bsx != null) kXmlL[276].InnerText = bsx.InnerText;
                                    bsx = Xml_CDG.SelectSingleNode("Dati_Generali/Coeff_Parz_Geotecnica/Tabella_Coeff_R/Scorrimento/R2");
                                    if (bsx != null) kXmlL[277].InnerText = bsx.InnerText;
                                    bsx = Xml_CDG.SelectSingleNode("Dati_Generali/Coeff_Parz_Geotecnica/Tabella_Coeff_R/Scorrimento/R3");
                                    if (bsx != null) kXmlL[279].InnerText = bsx.InnerText;

                                    // A second test on Capacita_Portante/R3. A missing node keeps
                                    // "0" and ticks nothing, and so does a text of "0". An empty
                                    // text gives "1" (CB54 to CB56), and any other text gives "2"
                                    // (CB57, CB58). Both tests run, so they can tick both groups
                                    // when they disagree.
                                    str = "0";
                                    bsx = Xml_CDG.SelectSingleNode("Dati_Generali/Coeff_Parz_Geotecnica/Tabella_Coeff_R/Capacita_Portante/R3");
                                    if (bsx != null) str = bsx.InnerText.Trim();
                                    if (str != "0" && str != "") str = "2";
                                    if (str == "") str = "1";
                                    if (str == "1")
                                    {
                                        if (modeTest == false || iZs == -1) kXmlCB[54].InnerText = "1";
                                        if (modeTest == false || iZs == -1) kXmlCB[55].InnerText = "1";
                                        if (modeTest == false || iZs == -1) kXmlCB[56].InnerText = "1";
                                    }
                                    if (str == "2")
                                    {
                                        if (modeTest == false || iZs == -1) kXmlCB[57].InnerText = "1";
                                        if (modeTest == false || iZs == -1) kXmlCB[58].InnerText = "1";
                                    }
                                }

                                // sistema costruttivo direzione X
                                bsx = Xml_Input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISMICI/SisCostr_X");
                                // For direction X, the same material tests as above tick CB67 to
                                // CB72, and a "misto" name goes to kXmlL[284]. The whole block,
                                // including the "misto" check, is skipped when SisCostr_X is
                                // missing.
                                if (bsx != null)
                                {
                                    str = bsx.InnerText;
                                    if (str.ToLower().Contains("c.a."))
                                    {
                                        if (modeTest == false || iZs == -1) kXmlCB[67].InnerText = "1";
                                    }
                                    if (str.ToLower().Contains("acciaio"))
                                    {
                                        if (modeTest == false || iZs == -1) kXmlCB[68].InnerText = "1";
                                    }
                                    if (str.ToLower().Contains("legno"))
                                    {
                                        if (modeTest == false || iZs == -1) kXmlCB[69].InnerText = "1";
                                    }
                                    if (str.ToLower() == "muratura")
                                    {
                                        strN = "";
                                        // bsx is reused for the dutt_substr lookup, so after this
                                        // branch it no longer points to SisCostr_X. Nothing later
                                        // in this block reads it.
                                        bsx = Xml_Input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISTEMA_COSTRUTTIVO/dutt_substr");
                                        if (bsx != null) strN = bsx.InnerText.Trim();
                                        if (strN.ToLower().Contains("arm"))
                                        {
                                            if (modeTest == false || iZs == -1) kXmlCB[71].InnerText = "1";
                                        }
                                        else
                                        {
                                            if (modeTest == false || iZs == -1) kXmlCB[70].InnerText = "1";
                                        }
                                    }
                                    if (Progetto.Progetto_SistemiSismoResistente[Progetto.Progetto_SistemaSismoResistente].ToLower().Contains("misto"))
                                    {
                                        if (modeTest == false || iZs == -1) kXmlCB[72].InnerText = "1";
                                        kXmlL[284].InnerText = Progetto.Progetto_SistemiSismoResistente[Progetto.Progetto_SistemaSismoResistente];
                                    }
                                }

                                // The dutt_q text goes to kXmlL[283]. A parsed value above 1 ticks
                                // CB59, exactly 1 ticks CB60, and anything below 1 ticks neither.
                                bsx = Xml_Input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISTEMA_COSTRUTTIVO/dutt_q");
                                if (bsx != null)
                                {
                                    str = bsx.InnerText;
                                    kXmlL[283].InnerText = str;
                                    dN = func_converti_string_to_db(str);
                                    if (dN > 1) if (modeTest == false || iZs == -1) kXmlCB[59].InnerText = "1";
                                    if (dN == 1) if (modeTest == false || iZs == -1) kXmlCB[60].InnerText = "1";
                                }

                                // A system name containing "isolat" ticks CB62; any other name
                                // ticks CB61.
                                if (Progetto.Progetto_SistemiSismoResistente[Progetto.Progetto_SistemaSismoResistente].ToLower().Contains("isolat"))
                                {
                                    if (modeTest == false || iZs == -1) kXmlCB[62].InnerText = "1";
                                }
                                else
                                {
                                    if (modeTest == false || iZs == -1) kXmlCB[61].InnerText = "1";
                                }

                                // Reg_H and Reg_Pianta: a text containing "si" after lower-casing
                                // ticks the first box of its pair (63 or 65), and any other text
                                // ticks the second (64 or 66). A missing node ticks neither box.
                                bsx = Xml_Input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISMICI/Reg_H");
                                if (bsx != null)
                                {
                                    str = bsx.InnerText;
                                    if (str.ToLower().Contains("si"))
                                    {
                                        if (modeTest == false || iZs == -1) kXmlCB[63].InnerText = "1";
                                    }
                                    else
                                    {
                                        if (modeTest == false || iZs == -1) kXmlCB[64].InnerText = "1";
                                    }

                                }

                                bsx = Xml_Input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISMICI/Reg_Pianta");
                                if (bsx != null)
                                {
                                    str = bsx.InnerText;
                                    if (str.ToLower().Contains("si"))
                                    {
                                        if (modeTest == false || iZs == -1) kXmlCB[65].InnerText = "1";
                                    }
                                    else
                                    {
                                        if (modeTest == false || iZs == -1) kXmlCB[66].InnerText = "1";
                                    }


                                }

                                // Takes the smallest r_ls or r_ls2 value over all children and
                                // writes it to kXmlL[282] only when positive. dL starts at 0,
                                // takes the first value seen, then any smaller one: r_ls 0.8 and
                                // 0.6 with r_ls2 0.7 give 0.6.
                                bsx = Xml_Output.SelectSingleNode("VERIFICHE/BARICENTRI_MASSE_E_RIGIDEZZE");
                                if (bsx != null)
                                {
                                    dL = 0;
                                    foreach (XmlNode xN_loopVariable in bsx.ChildNodes)
                                    {
                                        xN = xN_loopVariable;
                                        str = "";
                                        if (xN.Attributes.GetNamedItem("r_ls") != null)
                                        {
                                            str = xN.Attributes.GetNamedItem("r_ls").Value;
                                            dN = func_converti_string_to_db(str);
                                            if (dL == 0) dL = dN;
                                            if (dN < dL) dL = dN;
                                        }


                                        if (xN.Attributes.GetNamedItem("r_ls2") != null)
                                        {
                                            str = xN.Attributes.GetNamedItem("r_ls2").Value;
                                            dN = func_converti_string_to_db(str);
                                            if (dL == 0) dL = dN;
                                            if (dN < dL) dL = dN;
                                        }

                                    }
                                    if (dL > 0) kXmlL[282].InnerText = dL.ToString();
                                }

                                // Nothing in the inputs gives the number of storeys or spans, so
                                // the user must fill them in.
                                Lista_valoriNonImpostati.Add("Pag. 7 : indicare il numero di piani e e il numero di campate");

                                // Without a DIR filter, this path matches the first
                                // PARAMETRI_SISTEMA_COSTRUTTIVO element; the direction-Y lookups
                                // below select DIR='2' explicitly. The dutt_substr text fills both
                                // 287 and 288.
                                bsx = Xml_Input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISTEMA_COSTRUTTIVO/dutt_substr");
                                if (bsx != null) kXmlL[287].InnerText = bsx.InnerText;
                                if (bsx != null) kXmlL[288].InnerText = bsx.InnerText;

                                bsx = Xml_Input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISTEMA_COSTRUTTIVO/dutt_kw");
                                // dutt_kw goes to 290 and dutt_aua1 goes to 289, both copied
                                // unchanged.
                                if (bsx != null) kXmlL[290].InnerText = bsx.InnerText;

                                bsx = Xml_Input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISTEMA_COSTRUTTIVO/dutt_aua1");
                                if (bsx != null) kXmlL[289].InnerText = bsx.InnerText;

                                // sistema costruttivo direzione Y
                                bsx = Xml_Input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISMICI/SisCostr_Y");
                                // Direction Y repeats the X logic with CB73 to CB78 and
                                // kXmlL[292]. For "muratura" it reads dutt_substr from the DIR='2'
                                // block.
                                if (bsx != null)
                                {
                                    str = bsx.InnerText;
                                    if (str.ToLower().Contains("c.a."))
                                    {
                                        if (modeTest == false || iZs == -1) kXmlCB[73].InnerText = "1";
                                    }
                                    if (str.ToLower().Contains("acciaio"))
                                    {
                                        if (modeTest == false || iZs == -1) kXmlCB[74].InnerText = "1";
                                    }
                                    if (str.ToLower().Contains("legno"))
                                    {
                                        if (modeTest == false || iZs == -1) kXmlCB[75].InnerText = "1";
                                    }
                                    if (str.ToLower() == "muratura")
                                    {
                                        strN = "";
                                        bsx2 = Xml_Input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISTEMA_COSTRUTTIVO[@DIR='2']/dutt_substr");
                                        if (bsx2 != null) strN = bsx2.InnerText.Trim();
                                        if (strN.ToLower().Contains("arm"))
                                        {
                                            if (modeTest == false || iZs == -1) kXmlCB[77].InnerText = "1";
                                        }
                                        else
                                        {
                                            if (modeTest == false || iZs == -1) kXmlCB[76].InnerText = "1";
                                        }
                                    }
                                    if (Progetto.Progetto_SistemiSismoResistente[Progetto.Progetto_SistemaSismoResistente].ToLower().Contains("misto"))
                                    {
                                        if (modeTest == false || iZs == -1) kXmlCB[78].InnerText = "1";
                                        kXmlL[292].InnerText = Progetto.Progetto_SistemiSismoResistente[Progetto.Progetto_SistemaSismoResistente];
                                    }

                                }

                                // Only the Y dutt_q text is written, to kXmlL[291]; unlike
                                // direction X, no tick box depends on it.
                                bsx = Xml_Input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISTEMA_COSTRUTTIVO[@DIR='2']/dutt_q");
                                if (bsx != null)
                                {
                                    str = bsx.InnerText;
                                    kXmlL[291].InnerText = str;
                                }

                                // Y reads the same Reg_H and Reg_Pianta nodes as X but ticks other
                                // boxes: 81 or 80 for Reg_H, 82 or 79 for Reg_Pianta.
                                bsx = Xml_Input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISMICI/Reg_H");
                                if (bsx != null)
                                {
                                    str = bsx.InnerText;
                                    if (str.ToLower().Contains("si"))
                                    {
                                        if (modeTest == false || iZs == -1) kXmlCB[81].InnerText = "1";
                                    }
                                    else
                                    {
                                        if (modeTest == false || iZs == -1) kXmlCB[80].InnerText = "1";
                                    }

                                }

                                bsx = Xml_Input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISMICI/Reg_Pianta");
                                if (bsx != null)
                                {
                                    str = bsx.InnerText;
                                    if (str.ToLower().Contains("si"))
                                    {
                                        if (modeTest == false || iZs == -1) kXmlCB[82].InnerText = "1";
                                    }
                                    else
                                    {
                                        if (modeTest == false || iZs == -1) kXmlCB[79].InnerText = "1";
                                    }


                                }


                                Lista_valoriNonImpostati.Add("Pag. 7 : indicare il numero di piani e e il numero di campate in dir Y");

                                // The DIR='2' dutt_substr text fills both 295 and 296. dutt_kw
                                // goes to 298 and dutt_aua1 to 297.
                                bsx = Xml_Input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISTEMA_COSTRUTTIVO[@DIR='2']/dutt_substr");
                                if (bsx != null)
                                    kXmlL[295].InnerText = bsx.InnerText;

                                if (bsx != null)
                                    kXmlL[296].InnerText = bsx.InnerText;

                                bsx = Xml_Input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISTEMA_COSTRUTTIVO[@DIR='2']/dutt_kw");
                                if (bsx != null)
                                    kXmlL[298].InnerText = bsx.InnerText;

                                bsx = Xml_Input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISTEMA_COSTRUTTIVO[@DIR='2']/dutt_aua1");
                                if (bsx != null)
                                    kXmlL[297].InnerText = bsx.InnerText;


                                // A Sis_vert text containing "assen" ticks CB83; any other text
                                // ticks CB84, and a missing node ticks neither.
                                bsx = Xml_Input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISMICI/Sis_vert");
                                if (bsx != null)
                                {
                                    str = bsx.InnerText;
                                    if (str.ToLower().Contains("assen"))
                                    {
                                        if (modeTest == false || iZs == -1) kXmlCB[83].InnerText = "1";
                                    }
                                    else
                                    {
                                        if (modeTest == false || iZs == -1) kXmlCB[84].InnerText = "1";
                                    }


                                }

                                // None of these Pag. 8 items has a source in the inputs, so each
                                // is queued for the user.
                                Lista_valoriNonImpostati.Add("Pag. 8 : indicare i numeri di pagina per le verifiche di duttilità");
                                Lista_valoriNonImpostati.Add("Pag. 8 : indicare le tipologie di solai");
                                Lista_valoriNonImpostati.Add("Pag. 8 : indicare la presenza di coperture spingenti");
                                Lista_valoriNonImpostati.Add("Pag. 8 : indicare le altezze di interpiano");
                                Lista_valoriNonImpostati.Add("Pag. 8 : indicare lo 0 sismico");

                                // The lower-cased analysis-type name ticks analysis boxes by
                                // substring. "dinamica" without "non lin" ticks CB88 and "statica"
                                // without it ticks CB87. "pushover" ticks CB89, and "din" together
                                // with "non lin" ticks CB90. A name matching several rules ticks
                                // several boxes.
                                str = Progetto.Calcolo_TipiAnalisi[Progetto.Calcolo_TipoAnalisi].ToLower();
                                if (str.Contains("dinamica") && !str.Contains("non lin")) if (modeTest == false || iZs == -1) kXmlCB[88].InnerText = "1";
                                if (str.Contains("statica") && !str.Contains("non lin")) if (modeTest == false || iZs == -1) kXmlCB[87].InnerText = "1";
                                if (str.Contains("pushover")) if (modeTest == false || iZs == -1) kXmlCB[89].InnerText = "1";
                                if (str.Contains("din") && str.Contains("non lin")) if (modeTest == false || iZs == -1) kXmlCB[90].InnerText = "1";


                                // Looks for PULSAZIONI, then FATTORI_FORZE_MODALI, directly under
                                // the output root. perc_1, perc_2 and perc_3 each overwrite
                                // kXmlL[321], so the last attribute present is the one that
                                // remains.
                                bsx = Xml_Output.SelectSingleNode("PULSAZIONI");
                                if (bsx == null) bsx = Xml_Output.SelectSingleNode("FATTORI_FORZE_MODALI");


                                if (bsx != null)
                                {
                                    if (bsx.Attributes.GetNamedItem("perc_1") != null) if (modeTest == false || iZs == -1) kXmlL[321].InnerText = bsx.Attributes.GetNamedItem("perc_1").Value;
                                    if (bsx.Attributes.GetNamedItem("perc_2") != null) if (modeTest == false || iZs == -1) kXmlL[321].InnerText = bsx.Attributes.GetNamedItem("perc_2").Value;
                                    if (bsx.Attributes.GetNamedItem("perc_3") != null) if (modeTest == false || iZs == -1) kXmlL[321].InnerText = bsx.Attributes.GetNamedItem("perc_3").Value;
                                }


                                bsx = Xml_Output.SelectSingleNode("VERIFICHE/SPOSTAMENTI_RELATIVI/verifica");

                                // Runs when the output has a SPOSTAMENTI_RELATIVI verifica or the
                                // analysis name contains "push" (case-sensitive here). That case
                                // ticks CB91 and CB93; otherwise CB92 and CB97 are ticked.
                                if (bsx != null || Progetto.Calcolo_TipiAnalisi[Progetto.Calcolo_TipoAnalisi].Contains("push"))
                                {
                                    if (modeTest == false || iZs == -1) kXmlCB[91].InnerText = "1";
                                    if (modeTest == false || iZs == -1) kXmlCB[93].InnerText = "1";

                                    if (bsx != null)
                                    {
                                        // The storey height is quota_fin minus quota_in when both
                                        // parse as positive, and quota_fin alone otherwise. A
                                        // positive sp_lim_SLD divided by that height, rounded,
                                        // becomes dN. Example: quota_fin 6, quota_in 3 and
                                        // sp_lim_SLD 15 give 15 / 3 = 5, which ticks CB95 and
                                        // writes "0.005h".
                                        str = "";
                                        if (bsx.Attributes.GetNamedItem("quota_fin") != null) str = bsx.Attributes.GetNamedItem("quota_fin").Value;
                                        dN = func_converti_string_to_db(str);

                                        str = "";
                                        if (bsx.Attributes.GetNamedItem("quota_in") != null) str = bsx.Attributes.GetNamedItem("quota_in").Value;
                                        dL = func_converti_string_to_db(str);

                                        if (dL > 0 && dN > 0) dN -= dL;
                                        str = "";
                                        if (bsx.Attributes.GetNamedItem("sp_lim_SLD") != null) str = bsx.Attributes.GetNamedItem("sp_lim_SLD").Value;
                                        dL = func_converti_string_to_db(str);

                                        // When sp_lim_SLD is missing or not positive, dN keeps the
                                        // height computed above, and that height then drives the
                                        // tick tests and the written text.
                                        if (dL > 0) dN = Math.Round(dL / dN, 0);

                                    }
                                    else
                                    {

                                        // Without a verifica node, the value comes from the system
                                        // name: "murat" gives 3, "c.a." 5 and "arm" 4. The tests
                                        // run in that order, so later matches win and "muratura
                                        // armata" ends at 4. A name matching none leaves dN at its
                                        // last value from earlier sections.
                                        str = Progetto.Progetto_SistemiSismoResistente[Progetto.Progetto_SistemaSismoResistente];
                                        if (str.ToLower().Contains("murat")) dN = 3;
                                        if (str.ToLower().Contains("c.a.")) dN = 5;
                                        if (str.ToLower().Contains("arm")) dN = 4;
                                    }

                                    // Only 5, 10, 3 and 4 tick a box (CB95, CB96, CB97, CB98). Any
                                    // other value ticks none but is still written below.
                                    if (dN == 5) if (modeTest == false || iZs == -1) kXmlCB[95].InnerText = "1";
                                    if (dN == 10) if (modeTest == false || iZs == -1) kXmlCB[96].InnerText = "1";
                                    if (dN == 3) if (modeTest == false || iZs == -1) kXmlCB[97].InnerText = "1";
                                    if (dN == 4) if (modeTest == false || iZs == -1) kXmlCB[98].InnerText = "1";

                                    // Writes dN / 1000 followed by "h". The masonry block further
                                    // down writes kXmlL[324] again when the first masonry type has
                                    // ModE.
                                    kXmlL[324].InnerText = (dN / 1000).ToString() + "h";

                                }
                                else
                                {
                                    if (modeTest == false || iZs == -1) kXmlCB[92].InnerText = "1";
                                    if (modeTest == false || iZs == -1) kXmlCB[97].InnerText = "1";

                                }

                                Lista_valoriNonImpostati.Add("Pag. 9 : indicare le verifiche o i provvedimenti adottati per le tamponature");

                                // In the project file, azioni_costruzione with tamponature_prescr
                                // equal to "1" ticks CB100.
                                bsx = Xml_FilePrj.SelectSingleNode("azioni_costruzione");
                                if (bsx != null)
                                {
                                    if (bsx.Attributes.GetNamedItem("tamponature_prescr") != null) if (bsx.Attributes.GetNamedItem("tamponature_prescr").Value == "1") if (modeTest == false || iZs == -1) kXmlCB[100].InnerText = "1";
                                }


                                Lista_valoriNonImpostati.Add("Pag. 9 : indicare pagina relazione eventuali verifiche solai, balconi, ecc...");

                                // Progetto_Tipo below 2 skips this whole section, including the
                                // Livello_conoscenza and PROV material parts.
                                if (Progetto.Progetto_Tipo < 2)
                                {

                                }
                                else
                                {
                                    // The type name chooses CB101 to CB103 by substring:
                                    // "adeguam", "miglioram" and "locale". A name with none of
                                    // them ticks nothing.
                                    str = Progetto.Progetto_Tipi[Progetto.Progetto_Tipo].ToLower();
                                    if (str.Contains("adeguam")) if (modeTest == false || iZs == -1) kXmlCB[101].InnerText = "1";
                                    if (str.Contains("miglioram")) if (modeTest == false || iZs == -1) kXmlCB[102].InnerText = "1";
                                    if (str.Contains("locale")) if (modeTest == false || iZs == -1) kXmlCB[103].InnerText = "1";


                                    // The masonry-only part runs when the selected system name
                                    // contains "murat".
                                    if (!Progetto.Progetto_SistemiSismoResistente[Progetto.Progetto_SistemaSismoResistente].ToLower().Contains("murat"))
                                    {
                                    }
                                    else
                                    {
                                        Lista_valoriNonImpostati.Add("Pag. ) : EDIFICI IN MURATURA -> indicare se la struttura appartiene a una unità strutturale (aggregato)");

                                        // For Livello_conoscenza, a text containing 1, 2 or 3
                                        // ticks that level's masonry group. Contains is used, so a
                                        // text with several digits ticks several groups, and CB115
                                        // belongs to both group 2 and group 3.
                                        bsx = Xml_Input.SelectSingleNode("COEFFICIENTI_SICUREZZA_PARZIALI_MATERIALI/Livello_conoscenza");
                                        if (bsx != null)
                                        {
                                            str = bsx.InnerText;
                                            if (str.Contains("1"))
                                            {
                                                if (modeTest == false || iZs == -1) kXmlCB[106].InnerText = "1";
                                                if (modeTest == false || iZs == -1) kXmlCB[110].InnerText = "1";
                                                if (modeTest == false || iZs == -1) kXmlCB[109].InnerText = "1";
                                                if (modeTest == false || iZs == -1) kXmlCB[119].InnerText = "1";
                                                if (modeTest == false || iZs == -1) kXmlCB[120].InnerText = "1";
                                            }
                                            if (str.Contains("2"))
                                            {
                                                if (modeTest == false || iZs == -1) kXmlCB[107].InnerText = "1";
                                                if (modeTest == false || iZs == -1) kXmlCB[112].InnerText = "1";
                                                if (modeTest == false || iZs == -1) kXmlCB[113].InnerText = "1";
                                                if (modeTest == false || iZs == -1) kXmlCB[114].InnerText = "1";
                                                if (modeTest == false || iZs == -1) kXmlCB[115].InnerText = "1";
                                            }
                                            if (str.Contains("3"))
                                            {
                                                if (modeTest == false || iZs == -1) kXmlCB[108].InnerText = "1";
                                                if (modeTest == false || iZs == -1) kXmlCB[115].InnerText = "1";
                                                if (modeTest == false || iZs == -1) kXmlCB[116].InnerText = "1";
                                                if (modeTest == false || iZs == -1) kXmlCB[117].InnerText = "1";
                                                if (modeTest == false || iZs == -1) kXmlCB[118].InnerText = "1";
                                            }
                                        }

                                        // Up to four MURATURA/muratura types fill four fixed field
                                        // groups. A type is written only if it has a Malta_Buona
                                        // attribute; without it that slot is skipped entirely. The
                                        // node list is queried again for each slot.
                                        h = Xml_Input.SelectNodes("MATERIALI/MURATURA/muratura").Count;
                                        if (h > 0)
                                        {
                                            xN = Xml_Input.SelectNodes("MATERIALI/MURATURA/muratura")[0];
                                            str = "";
                                            if (xN.Attributes.GetNamedItem("Descrizione_Estesa") != null) str = xN.Attributes.GetNamedItem("Descrizione_Estesa").Value;
                                            if (xN.Attributes.GetNamedItem("Malta_Buona") != null)
                                            {
                                                // The first slot writes Descrizione_Estesa to 345
                                                // and 346, fm to Peso to 322–326, and the seven flag
                                                // attributes to 350–356. Slots 2 to 4 use their own,
                                                // unevenly spaced positions, so each slot's map has
                                                // to be changed on its own.
                                                kXmlL[345].InnerText = str;
                                                kXmlL[346].InnerText = str;
                                                if (xN.Attributes.GetNamedItem("fm") != null) kXmlL[322].InnerText = xN.Attributes.GetNamedItem("fm").Value;
                                                if (xN.Attributes.GetNamedItem("tau0") != null) kXmlL[323].InnerText = xN.Attributes.GetNamedItem("tau0").Value;
                                                if (xN.Attributes.GetNamedItem("ModE") != null) kXmlL[324].InnerText = xN.Attributes.GetNamedItem("ModE").Value;
                                                if (xN.Attributes.GetNamedItem("ModG") != null) kXmlL[325].InnerText = xN.Attributes.GetNamedItem("ModG").Value;
                                                if (xN.Attributes.GetNamedItem("Peso") != null) kXmlL[326].InnerText = xN.Attributes.GetNamedItem("Peso").Value;
                                                if (xN.Attributes.GetNamedItem("Malta_Buona") != null) kXmlL[350].InnerText = xN.Attributes.GetNamedItem("Malta_Buona").Value;
                                                if (xN.Attributes.GetNamedItem("Giunti_Sottili") != null) kXmlL[351].InnerText = xN.Attributes.GetNamedItem("Giunti_Sottili").Value;
                                                if (xN.Attributes.GetNamedItem("Ricorsi_Listat") != null) kXmlL[352].InnerText = xN.Attributes.GetNamedItem("Ricorsi_Listat").Value;
                                                if (xN.Attributes.GetNamedItem("Conness_Trasvers") != null) kXmlL[353].InnerText = xN.Attributes.GetNamedItem("Conness_Trasvers").Value;
                                                if (xN.Attributes.GetNamedItem("Nucleo_Scadente") != null) kXmlL[354].InnerText = xN.Attributes.GetNamedItem("Nucleo_Scadente").Value;
                                                if (xN.Attributes.GetNamedItem("Iniezion_Leganti") != null) kXmlL[355].InnerText = xN.Attributes.GetNamedItem("Iniezion_Leganti").Value;
                                                if (xN.Attributes.GetNamedItem("Intonaco_Armato") != null) kXmlL[356].InnerText = xN.Attributes.GetNamedItem("Intonaco_Armato").Value;

                                            }
                                        }
                                        if (h > 1)
                                        {
                                            xN = Xml_Input.SelectNodes("MATERIALI/MURATURA/muratura")[1];
                                            str = "";
                                            if (xN.Attributes.GetNamedItem("Descrizione_Estesa") != null) str = xN.Attributes.GetNamedItem("Descrizione_Estesa").Value;
                                            if (xN.Attributes.GetNamedItem("Malta_Buona") != null)
                                            {
                                                kXmlL[344].InnerText = str;
                                                kXmlL[347].InnerText = str;
                                                if (xN.Attributes.GetNamedItem("fm") != null) kXmlL[327].InnerText = xN.Attributes.GetNamedItem("fm").Value;
                                                if (xN.Attributes.GetNamedItem("tau0") != null) kXmlL[328].InnerText = xN.Attributes.GetNamedItem("tau0").Value;
                                                if (xN.Attributes.GetNamedItem("ModE") != null) kXmlL[329].InnerText = xN.Attributes.GetNamedItem("ModE").Value;
                                                if (xN.Attributes.GetNamedItem("ModG") != null) kXmlL[330].InnerText = xN.Attributes.GetNamedItem("ModG").Value;
                                                if (xN.Attributes.GetNamedItem("Peso") != null) kXmlL[331].InnerText = xN.Attributes.GetNamedItem("Peso").Value;
                                                if (xN.Attributes.GetNamedItem("Malta_Buona") != null) kXmlL[357].InnerText = xN.Attributes.GetNamedItem("Malta_Buona").Value;
                                                if (xN.Attributes.GetNamedItem("Giunti_Sottili") != null) kXmlL[358].InnerText = xN.Attributes.GetNamedItem("Giunti_Sottili").Value;
                                                if (xN.Attributes.GetNamedItem("Ricorsi_Listat") != null) kXmlL[359].InnerText = xN.Attributes.GetNamedItem("Ricorsi_Listat").Value;
                                                if (xN.Attributes.GetNamedItem("Conness_Trasvers") != null) kXmlL[360].InnerText = xN.Attributes.GetNamedItem("Conness_Trasvers").Value;
                                                if (xN.Attributes.GetNamedItem("Nucleo_Scadente") != null) kXmlL[361].InnerText = xN.Attributes.GetNamedItem("Nucleo_Scadente").Value;
                                                if (xN.Attributes.GetNamedItem("Iniezion_Leganti") != null) kXmlL[362].InnerText = xN.Attributes.GetNamedItem("Iniezion_Leganti").Value;
                                                if (xN.Attributes.GetNamedItem("Intonaco_Armato") != null) kXmlL[363].InnerText = xN.Attributes.GetNamedItem("Intonaco_Armato").Value;

                                            }
                                        }
                                        if (h > 2)
                                        {
                                            xN = Xml_Input.SelectNodes("MATERIALI/MURATURA/muratura")[2];
                                            str = "";
                                            str = "";
                                            if (xN.Attributes.GetNamedItem("Descrizione_Estesa") != null) str = xN.Attributes.GetNamedItem("Descrizione_Estesa").Value;
                                            if (xN.Attributes.GetNamedItem("Malta_Buona") != null)
                                            {
                                                kXmlL[343].InnerText = str;
                                                kXmlL[349].InnerText = str;
                                                if (xN.Attributes.GetNamedItem("fm") != null) kXmlL[332].InnerText = xN.Attributes.GetNamedItem("fm").Value;
                                                if (xN.Attributes.GetNamedItem("tau0") != null) kXmlL[333].InnerText = xN.Attributes.GetNamedItem("tau0").Value;
                                                if (xN.Attributes.GetNamedItem("ModE") != null) kXmlL[334].InnerText = xN.Attributes.GetNamedItem("ModE").Value;
                                                if (xN.Attributes.GetNamedItem("ModG") != null) kXmlL[335].InnerText = xN.Attributes.GetNamedItem("ModG").Value;
                                                if (xN.Attributes.GetNamedItem("Peso") != null) kXmlL[336].InnerText = xN.Attributes.GetNamedItem("Peso").Value;
                                                if (xN.Attributes.GetNamedItem("Malta_Buona") != null) kXmlL[365].InnerText = xN.Attributes.GetNamedItem("Malta_Buona").Value;
                                                if (xN.Attributes.GetNamedItem("Giunti_Sottili") != null) kXmlL[366].InnerText = xN.Attributes.GetNamedItem("Giunti_Sottili").Value;
                                                if (xN.Attributes.GetNamedItem("Ricorsi_Listat") != null) kXmlL[367].InnerText = xN.Attributes.GetNamedItem("Ricorsi_Listat").Value;
                                                if (xN.Attributes.GetNamedItem("Conness_Trasvers") != null) kXmlL[368].InnerText = xN.Attributes.GetNamedItem("Conness_Trasvers").Value;
                                                if (xN.Attributes.GetNamedItem("Nucleo_Scadente") != null) kXmlL[369].InnerText = xN.Attributes.GetNamedItem("Nucleo_Scadente").Value;
                                                // In this slot Iniezion_Leganti goes to 364, ahead
                                                // of the slot's other flag fields at 365 to 370.
                                                if (xN.Attributes.GetNamedItem("Iniezion_Leganti") != null) kXmlL[364].InnerText = xN.Attributes.GetNamedItem("Iniezion_Leganti").Value;
                                                if (xN.Attributes.GetNamedItem("Intonaco_Armato") != null) kXmlL[370].InnerText = xN.Attributes.GetNamedItem("Intonaco_Armato").Value;

                                            }
                                        }
                                        if (h > 3)
                                        {
                                            xN = Xml_Input.SelectNodes("MATERIALI/MURATURA/muratura")[3];
                                            str = "";
                                            str = "";
                                            if (xN.Attributes.GetNamedItem("Descrizione_Estesa") != null) str = xN.Attributes.GetNamedItem("Descrizione_Estesa").Value;
                                            if (xN.Attributes.GetNamedItem("Malta_Buona") != null)
                                            {
                                                kXmlL[342].InnerText = str;
                                                kXmlL[348].InnerText = str;
                                                if (xN.Attributes.GetNamedItem("fm") != null) kXmlL[337].InnerText = xN.Attributes.GetNamedItem("fm").Value;
                                                if (xN.Attributes.GetNamedItem("tau0") != null) kXmlL[338].InnerText = xN.Attributes.GetNamedItem("tau0").Value;
                                                if (xN.Attributes.GetNamedItem("ModE") != null) kXmlL[339].InnerText = xN.Attributes.GetNamedItem("ModE").Value;
                                                if (xN.Attributes.GetNamedItem("ModG") != null) kXmlL[340].InnerText = xN.Attributes.GetNamedItem("ModG").Value;
                                                if (xN.Attributes.GetNamedItem("Peso") != null) kXmlL[341].InnerText = xN.Attributes.GetNamedItem("Peso").Value;
                                                if (xN.Attributes.GetNamedItem("Malta_Buona") != null) kXmlL[372].InnerText = xN.Attributes.GetNamedItem("Malta_Buona").Value;
                                                if (xN.Attributes.GetNamedItem("Giunti_Sottili") != null) kXmlL[373].InnerText = xN.Attributes.GetNamedItem("Giunti_Sottili").Value;
                                                if (xN.Attributes.GetNamedItem("Ricorsi_Listat") != null) kXmlL[374].InnerText = xN.Attributes.GetNamedItem("Ricorsi_Listat").Value;
                                                if (xN.Attributes.GetNamedItem("Conness_Trasvers") != null) kXmlL[375].InnerText = xN.Attributes.GetNamedItem("Conness_Trasvers").Value;
                                                if (xN.Attributes.GetNamedItem("Nucleo_Scadente") != null) kXmlL[376].InnerText = xN.Attributes.GetNamedItem("Nucleo_Scadente").Value;
                                                // As in the third slot, Iniezion_Leganti takes the
                                                // lowest flag index here, 371, and the other flags
                                                // take 372 to 377.
                                                if (xN.Attributes.GetNamedItem("Iniezion_Leganti") != null) kXmlL[371].InnerText = xN.Attributes.GetNamedItem("Iniezion_Leganti").Value;
                                                if (xN.Attributes.GetNamedItem("Intonaco_Armato") != null) kXmlL[377].InnerText = xN.Attributes.GetNamedItem("Intonaco_Armato").Value;

                                            }
                                        }


                                        // An analysis name containing "push" or "non lin"
                                        // (case-sensitive) ticks CB125; any other name ticks
                                        // CB126.
                                        str = Progetto.Calcolo_TipiAnalisi[Progetto.Calcolo_TipoAnalisi];
                                        if (str.Contains("push") || str.Contains("non lin"))
                                        {
                                            if (modeTest == false || iZs == -1) kXmlCB[125].InnerText = "1";
                                        }
                                        else
                                        {
                                            if (modeTest == false || iZs == -1) kXmlCB[126].InnerText = "1";
                                        }

                                    }

                                    // For every Progetto_Tipo from 2 up, the same Contains tests
                                    // on 1, 2 and 3 tick CB131 to CB145 in groups of five.
                                    bsx = Xml_Input.SelectSingleNode("COEFFICIENTI_SICUREZZA_PARZIALI_MATERIALI/Livello_conoscenza");

                                    if (bsx != null)
                                    {
                                        str = bsx.InnerText;

                                        if (str.Contains("1"))
                                        {
                                            if (modeTest == false || iZs == -1) kXmlCB[131].InnerText = "1";
                                            if (modeTest == false || iZs == -1) kXmlCB[132].InnerText = "1";
                                            if (modeTest == false || iZs == -1) kXmlCB[133].InnerText = "1";
                                            if (modeTest == false || iZs == -1) kXmlCB[134].InnerText = "1";
                                            if (modeTest == false || iZs == -1) kXmlCB[143].InnerText = "1";
                                        }
                                        if (str.Contains("2"))
                                        {
                                            if (modeTest == false || iZs == -1) kXmlCB[135].InnerText = "1";
                                            if (modeTest == false || iZs == -1) kXmlCB[136].InnerText = "1";
                                            if (modeTest == false || iZs == -1) kXmlCB[137].InnerText = "1";
                                            if (modeTest == false || iZs == -1) kXmlCB[138].InnerText = "1";
                                            if (modeTest == false || iZs == -1) kXmlCB[144].InnerText = "1";
                                        }
                                        if (str.Contains("3"))
                                        {
                                            if (modeTest == false || iZs == -1) kXmlCB[139].InnerText = "1";
                                            if (modeTest == false || iZs == -1) kXmlCB[140].InnerText = "1";
                                            if (modeTest == false || iZs == -1) kXmlCB[141].InnerText = "1";
                                            if (modeTest == false || iZs == -1) kXmlCB[142].InnerText = "1";
                                            if (modeTest == false || iZs == -1) kXmlCB[145].InnerText = "1";
                                        }
                                    }

                                    Lista_valoriNonImpostati.Add("Pag. 11 : in automatico sono inseriti solo i materiali c.a. esistenti con classe cls = PROVINI");
                                    // Only CA materials whose Classe_CLS is exactly PROV are
                                    // listed, up to four of them. The reminder above tells the
                                    // user that other materials are not filled in.
                                    h = Xml_Input.SelectNodes("MATERIALI/CA/materiale[@Classe_CLS='PROV']").Count;
                                    if (h > 0)
                                    {
                                        xN = Xml_Input.SelectNodes("MATERIALI/CA/materiale[@Classe_CLS='PROV']")[0];
                                        str = "";
                                        if (xN.Attributes.GetNamedItem("Classe_CLS") != null) str = xN.Attributes.GetNamedItem("Classe_CLS").Value;
                                        // Any class containing "prov" is shown as PROVINI. With
                                        // the PROV filter above, this applies to every listed
                                        // material, and the same rule covers Classe_Acciaio below.
                                        if (str.ToLower().Contains("prov")) str = "PROVINI";
                                        strN = "";
                                        if (xN.Attributes.GetNamedItem("elemento") != null) strN = xN.Attributes.GetNamedItem("elemento").Value;
                                        // elemento loses its last character, gains "i" and gets "
                                        // - " in front. "pilastro" becomes " - pilastri", giving
                                        // the label "PROVINI - pilastri". An empty elemento adds
                                        // nothing, which also keeps Substring from a negative
                                        // length.
                                        if (strN != "") strN = " - " + strN.Substring(0, strN.Length - 1) + "i";
                                        str += strN;
                                        kXmlL[388].InnerText = str;

                                        str = "";
                                        if (xN.Attributes.GetNamedItem("fck") != null) str = xN.Attributes.GetNamedItem("fck").Value;
                                        dN = func_converti_string_to_db(str);
                                        // The value written is fck / 0.83 rounded to one decimal,
                                        // so fck 25 gives 30.1. A result of 0 or less leaves the
                                        // field with its earlier value.
                                        dN = Math.Round(dN / 0.83, 1);
                                        if (dN > 0)
                                        {
                                            str = dN.ToString();
                                            kXmlL[391].InnerText = str;
                                        }

                                        str = "";
                                        if (xN.Attributes.GetNamedItem("Classe_Acciaio") != null) str = xN.Attributes.GetNamedItem("Classe_Acciaio").Value;
                                        if (str.ToLower().Contains("prov")) str = "PROVINI";
                                        kXmlL[392].InnerText = str;
                                        str = "";
                                        if (xN.Attributes.GetNamedItem("fyk") != null) str = xN.Attributes.GetNamedItem("fyk").Value;
                                        // fyk is copied as written, without parsing, and an absent
                                        // attribute writes an empty string.
                                        kXmlL[393].InnerText = str;

                                    }
                                    // Slots 2 to 4 repeat the same steps with their own indices:
                                    // label 389/387/390, strength 394/398/401, steel class
                                    // 395/397/400 and fyk 396/399/402.
                                    if (h > 1)
                                    {
                                        xN = Xml_Input.SelectNodes("MATERIALI/CA/materiale[@Classe_CLS='PROV']")[1];
                                        str = "";
                                        if (xN.Attributes.GetNamedItem("Classe_CLS") != null) str = xN.Attributes.GetNamedItem("Classe_CLS").Value;
                                        if (str.ToLower().Contains("prov")) str = "PROVINI";
                                        strN = "";
                                        if (xN.Attributes.GetNamedItem("elemento") != null) strN = xN.Attributes.GetNamedItem("elemento").Value;
                                        if (strN != "") strN = " - " + strN.Substring(0, strN.Length - 1) + "i";
                                        str += strN;
                                        kXmlL[389].InnerText = str;

                                        str = "";
                                        if (xN.Attributes.GetNamedItem("fck") != null) str = xN.Attributes.GetNamedItem("fck").Value;
                                        dN = func_converti_string_to_db(str);
                                        dN = Math.Round(dN / 0.83, 1);
                                        if (dN > 0)
                                        {
                                            kXmlL[394].InnerText = dN.ToString();
                                        }

                                        str = "";
                                        if (xN.Attributes.GetNamedItem("Classe_Acciaio") != null) str = xN.Attributes.GetNamedItem("Classe_Acciaio").Value;
                                        if (str.ToLower().Contains("prov")) str = "PROVINI";
                                        kXmlL[395].InnerText = str;
                                        str = "";
                                        if (xN.Attributes.GetNamedItem("fyk") != null) str = xN.Attributes.GetNamedItem("fyk").Value;
                                        kXmlL[396].InnerText = str;

                                    }
                                    if (h > 2)
                                    {
                                        xN = Xml_Input.SelectNodes("MATERIALI/CA/materiale[@Classe_CLS='PROV']")[2];
                                        str = "";
                                        if (xN.Attributes.GetNamedItem("Classe_CLS") != null) str = xN.Attributes.GetNamedItem("Classe_CLS").Value;
                                        if (str.ToLower().Contains("prov")) str = "PROVINI";
                                        strN = "";
                                        if (xN.Attributes.GetNamedItem("elemento") != null) strN = xN.Attributes.GetNamedItem("elemento").Value;
                                        if (strN != "") strN = " - " + strN.Substring(0, strN.Length - 1) + "i";
                                        str += strN;
                                        kXmlL[387].InnerText = str;

                                        str = "";
                                        if (xN.Attributes.GetNamedItem("fck") != null) str = xN.Attributes.GetNamedItem("fck").Value;
                                        dN = func_converti_string_to_db(str);
                                        dN = Math.Round(dN / 0.83, 1);
                                        if (dN > 0)
                                        {
                                            kXmlL[398].InnerText = dN.ToString();
                                        }

                                        str = "";
                                        if (xN.Attributes.GetNamedItem("Classe_Acciaio") != null) str = xN.Attributes.GetNamedItem("Classe_Acciaio").Value;
                                        if (str.ToLower().Contains("prov")) str = "PROVINI";
                                        kXmlL[397].InnerText = str;
                                        str = "";
                                        if (xN.Attributes.GetNamedItem("fyk") != null) str = xN.Attributes.GetNamedItem("fyk").Value;
                                        kXmlL[399].InnerText = str;

                                    }
                                    if (h > 3)
                                    {
                                        xN = Xml_Input.SelectNodes("MATERIALI/CA/materiale[@Classe_CLS='PROV']")[3];
                                        str = "";
                                        if (xN.Attributes.GetNamedItem("Classe_CLS") != null) str = xN.Attributes.GetNamedItem("Classe_CLS").Value;
                                        if (str.ToLower().Contains("prov")) str = "PROVINI";
                                        strN = "";
                                        if (xN.Attributes.GetNamedItem("elemento") != null) strN = xN.Attributes.GetNamedItem("elemento").Value;
                                        if (strN != "") strN = " - " + strN.Substring(0, strN.Length - 1) + "i";
                                        str += strN;
                                        kXmlL[390].InnerText = str;

                                        str = "";
                                        if (xN.Attributes.GetNamedItem("fck") != null) str = xN.Attributes.GetNamedItem("fck").Value;
                                        dN = func_converti_string_to_db(str);
                                        dN = Math.Round(dN / 0.83, 1);
                                        if (dN > 0)
                                        {
                                            kXmlL[401].InnerText = dN.ToString();
                                        }

                                        str = "";
                                        if (xN.Attributes.GetNamedItem("Classe_Acciaio") != null) str = xN.Attributes.GetNamedItem("Classe_Acciaio").Value;
                                        if (str.ToLower().Contains("prov")) str = "PROVINI";
                                        kXmlL[400].InnerText = str;
                                        str = "";
                                        if (xN.Attributes.GetNamedItem("fyk") != null) str = xN.Attributes.GetNamedItem("fyk").Value;
                                        kXmlL[402].InnerText = str;

                                    }

                                    // CB150 and CB151 are ticked for every Progetto_Tipo of 2 or
                                    // more, after the material rows.
                                    if (modeTest == false || iZs == -1) kXmlCB[150].InnerText = "1";
                                    if (modeTest == false || iZs == -1) kXmlCB[151].InnerText = "1";
                                }

                                // These seven boxes are ticked for every project, whatever its
                                // type or data.
                                if (modeTest == false || iZs == -1) kXmlCB[153].InnerText = "1";
                                if (modeTest == false || iZs == -1) kXmlCB[152].InnerText = "1";
                                if (modeTest == false || iZs == -1) kXmlCB[155].InnerText = "1";
                                if (modeTest == false || iZs == -1) kXmlCB[156].InnerText = "1";
                                if (modeTest == false || iZs == -1) kXmlCB[157].InnerText = "1";
                                if (modeTest == false || iZs == -1) kXmlCB[158].InnerText = "1";
                                if (modeTest == false || iZs == -1) kXmlCB[154].InnerText = "1";
                            }

                            // riporta i dati XFA compilati nel pdf
                            byte[] bytes;
                            Stream sr;
                            // The edited datasets XML is encoded as UTF-8 and passed to
                            // FillXfaForm below. That is how all the node edits above reach the
                            // stamped PDF, so no edit may come after this point.
                            bytes = System.Text.Encoding.UTF8.GetBytes(xfa.DatasetsNode.InnerXml);
                            sr = new MemoryStream();
                            fields.SetField("topmostSubform[0].Page10[0].TextField2[0]", "test");

                            // The stream over the bytes is disposed at the end of this using
                            // statement, before the reader and stamper are closed.
                            using (sr = new MemoryStream(bytes))
                                stamper.AcroFields.Xfa.FillXfaForm(sr);
                            reader.Close();
                            // FormFlattening false keeps the fields editable in the compiled PDF.
                            stamper.FormFlattening = false;
                            // Closing the stamper writes the stamped document to outFile. The file
                            // is opened only after this, while the output stream is still inside
                            // its using block.
                            stamper.Close();
                            sr.Close();
                            // Opens the compiled file with the program associated to its type. A
                            // failure here is caught by the same handler as the rest of the try.
                            System.Diagnostics.Process.Start(fileLazio_compilato);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Every exception from the output stream, the stamping, node indexing or
                    // opening the file lands here. The message tells the user to check whether the
                    // file is already open and appends the exception text.
                    MessageBox.Show("Impossibile compilare l'Allegato B.\n Verificare che il file non sia già aperto.\n\n" + ex.Message);
                }
            }

            // Reached after success and after a caught failure alike.
            this.Cursor = Cursors.Default;

            // Appends the queued reminders to the report, one per line, below whatever the PDF
            // step wrote to RTB1.
            foreach (String D in Lista_valoriNonImpostati)
            {
                RTB1.Text += D + "\n";
            }

        }

    }
}
