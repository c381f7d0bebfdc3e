/*
 * Fills the XFA form inside a PDF template with values read from up to four XML files: project
 * data, calculation input, calculation output and, if present, geotechnical results. The first
 * three files must exist and give a root node, or the method shows a message and stops. The
 * geotechnical file is optional, and its absence only adds a note. Values go by position into the
 * TextField1 and CheckBox1 elements of the form's data subform, and a box is ticked by setting its
 * text to "1". The edited dataset is then loaded back into the form, and the result is saved in
 * the project folder and opened. Notes on items the user must complete by hand are added to the
 * RTB1 text box.
 */
using System;
using iTextSharp.text.pdf;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Text;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Xml;

using System.Reflection.Emit;
using System.Runtime.InteropServices;


//per la sincronizzazione del file bat
using System.IO.Pipes;

//per la stampa al CdS
//per il salvataggio delle docx come pdf
using Microsoft.Office.Interop.Word;
//per criptazioni/decriptazioni
using System.Security.Cryptography;

//per copiare file su ftp
//per RichTextBoxEx
using System.Windows;
//per la lettura/scrittura xml
using System.Xml.Serialization;

//sperimentale per leggere le shapes in uno schizzo


namespace briraDor
{
    public partial class frmMain
    {
        /// <summary>
        /// Reads its inputs from frmMain members: DirXmlBase, DirPrjCDS, the four XML paths, the
        /// Progetto object and RTB1. It returns nothing, and reports results only through message
        /// boxes, the RTB1 report and the opened PDF. The prob list gathers notes during the run
        /// and is written to RTB1 at the very end, after the cursor is restored, so an early return
        /// leaves the report without notes.
        /// </summary>
        private void relazione_crea_allegatoB_Lazio_old()
        {
            // The template is read from the XML base folder, and the filled copy keeps the same
            // file name in the project folder, replacing any earlier copy there.
            string strFile = DirXmlBase + "\\Allegato_B_old.pdf";
            string strFile_dest = DirPrjCDS + "\\Allegato_B_old.pdf";
            string temp, vn;
            int h = 0;
            double d1 = 0;
            double d2 = 0;
            // A missing template ends the method without any message or report text, before the
            // wait cursor is set.
            if (!File.Exists(strFile)) { return; }

            // n_check holds the largest modal mass ratio found so far in the search for the
            // dominant mode further down.
            double n_check;
            List<string> prob = new List<string>();
            this.Cursor = Cursors.WaitCursor;
            // d_perc_max holds the elastic modulus of the soil layer being processed, from which
            // its shear modulus is derived.
            double d_perc_max;

            //apro il fileCDSxml-project
            System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
            // With XmlResolver set to null, XmlDocument does not fetch external resources, such as
            // DTDs, named in the loaded files.
            xmldoc.XmlResolver = null;
            System.Xml.XmlNode nodeRoot_project;
            // One XmlDocument is reused for every file, and each Load replaces its content. The
            // root is taken as the last top-level child, which passes over a leading XML
            // declaration or comment, and is then selected by its name.
            if (File.Exists(fileXML_DatiProgetto))
            {
                xmldoc.Load(fileXML_DatiProgetto);
                nodeRoot_project = xmldoc.SelectSingleNode(xmldoc.ChildNodes[xmldoc.ChildNodes.Count - 1].Name);
            }
            else { MessageBox.Show("Attenzione! Impossibile leggere i dati del progetto. \n Err R45d1"); return; }

            // A project file whose last top-level node cannot be selected by name stops the method
            // here, with the wait cursor still set.
            if (nodeRoot_project == null) { MessageBox.Show("Attenzione! File dei dati del progetto non corretto. \n Err R45e1"); return; }

            //apro il fileCDSxml_input
            System.Xml.XmlNode nodeRoot_input;
            // The calculation input file supplies most of the seismic, material and load data used
            // below, and its root is required.
            if (File.Exists(fileCDSxml_Input))
            {
                xmldoc.Load(fileCDSxml_Input);
                nodeRoot_input = xmldoc.SelectSingleNode(xmldoc.ChildNodes[xmldoc.ChildNodes.Count - 1].Name);
            }
            else { MessageBox.Show("Attenzione! Impossibile leggere i dati di input. \n Err R45d1"); return; }

            if (nodeRoot_input == null) { MessageBox.Show("Attenzione! File dei dati del progetto non corretto. \n Err R45e2"); return; }


            //apro il fileCDSxml_output di CDS
            System.Xml.XmlNode nodeRoot_output;
            // The calculation output file supplies modal results and the verification sections
            // used to tick the analysis boxes.
            if (File.Exists(fileCDSxml_output))
            {
                xmldoc.Load(fileCDSxml_output);
                nodeRoot_output = xmldoc.SelectSingleNode(xmldoc.ChildNodes[xmldoc.ChildNodes.Count - 1].Name);
            }
            else { MessageBox.Show("Attenzione! Impossibile leggere i dati di output. \n Err R45d1"); return; }

            if (nodeRoot_output == null) { MessageBox.Show("Attenzione! File dei dati di output CDS del progetto non corretto. \n Err R45e2"); return; }


            //apro il fileCDSxml_cdg della geotecnica
            System.Xml.XmlNode nodeRoot_cdg = null;
            // Without the geotechnical file, nodeRoot_cdg stays null. The soil layer table and the
            // partial coefficient blocks are then skipped, and the note added here tells the user
            // why those fields are empty.
            if (File.Exists(fileCDGxml))
            {
                xmldoc.Load(fileCDGxml);
                nodeRoot_cdg = xmldoc.SelectSingleNode(xmldoc.ChildNodes[xmldoc.ChildNodes.Count - 1].Name);
            }
            else
            {
                //continuo comunque perche' a volte la geotecnica non c'è o non è caricata
                prob.Add("Verifiche Geotecniche CDG non presenti o non caricate");
            }


            System.Xml.XmlNode node, node_in, node_out, node_ele, node_load, nn2;
            int i, j, k;

            iTextSharp.text.pdf.PdfReader reader;
            iTextSharp.text.pdf.PdfStamper stamper;
            iTextSharp.text.pdf.AcroFields af;
            System.IO.MemoryStream msXML;
            iTextSharp.text.pdf.PdfContentByte content;
            //carico il pdf dell'allegato B presente nella dir dell'xml
            Stream inStream;
            Stream outStream;
            try
            {
                // Any copy error is ignored. The destination is opened again below with
                // FileMode.Create, which truncates it in any case.
                File.Copy(strFile, strFile_dest, true);
            }
            catch { }

            bool b_loadonWeb = true;

            // The template is opened with ReadWrite sharing, so a viewer that already has it open
            // does not stop the read. The finally block at the end disposes it.
            inStream = new FileStream(strFile, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite  );

            try
            {
                // FileMode.Create empties or creates the destination. If another program has it
                // locked, the constructor throws, and the outer catch shows the message that asks
                // the user to close the file.
                using (outStream = new FileStream(strFile_dest, FileMode.Create, FileAccess.Write, FileShare.Write))
                {
                    reader = new iTextSharp.text.pdf.PdfReader(inStream);
                    // The fourth argument makes PdfStamper save its changes as an incremental
                    // update after the template's original bytes, rather than rewriting the whole
                    // file. The '\0' version keeps the template's own PDF version.
                    stamper = new iTextSharp.text.pdf.PdfStamper(reader, outStream, '\0', true);


                    // The RTB1 content is replaced here, not appended to, so each run starts a
                    // fresh report. The collected notes are added under this header at the end.
                    RTB1.Text = "\n REPORT STAMPA ALLEGATO B - SCHEDA TECNICA \n\n";
                    RTB1.Text += "------------------------------------------------------------------------\n";
                    RTB1.Text += "NOTA: non tutte le informazioni possono essere riportate automaticamente.\n ";
                    RTB1.Text += "      Di seguito sono indicate alcune note e in generale  è necessario \n     ricontrollare i dati riportati in automatico.\n ";
                    RTB1.Text += "------------------------------------------------------------------------\n";


                    // AcroFields is taken from the stamper so that both its XFA view and SetField
                    // can be used on the same output.
                    af = stamper.AcroFields;

                    using (msXML = new MemoryStream())
                    {
                        b_loadonWeb = true;

                        content = stamper.GetOverContent(0);
                        i = 0;
                        content = stamper.GetOverContent(0);
                        int ntext = 0;
                        int ncheck = 0;
                        h = 0;
                        b_loadonWeb = true;

                        // this is an Adobe XFA (XML Forms Architecture) form, so everything is in the XML in the XDP
                        iTextSharp.text.pdf.XfaForm xfa = af.Xfa;
                        string sin = xfa.DatasetsNode.InnerXml;

                        System.Xml.XmlDocument xdoc = new System.Xml.XmlDocument();
                        // nnRoot is the first child of the first child of the datasets node, that
                        // is, the top data subform. nnlist and nnList2 hold only its direct
                        // TextField1 and CheckBox1 children, in document order. Every index below
                        // is a position in these lists, so adding or reordering fields in the
                        // template shifts all mappings. An index past the end yields null, and the
                        // assignment then throws into the outer catch.
                        System.Xml.XmlNode nn3, nn1, nnRoot = xfa.DatasetsNode.ChildNodes[0].ChildNodes[0];
                        System.Xml.XmlNodeList nnlist = nnRoot.SelectNodes("TextField1"), nnList2 = nnRoot.SelectNodes("CheckBox1"), nnl;

                        h = xfa.DatasetsNode.SelectNodes("*/*/TextField1").Count;
                        sin = "ntext: +" + nnlist.Count.ToString() + " | nCheck " + ncheck.ToString();
                        sin = "";

                        //*** I dati sul progetto
                        node = nodeRoot_project.SelectSingleNode("Committente");
                        if (node != null)
                        {
                            // The client name goes to text field 0 and also to the first child
                            // element of the data subform. When the subform starts with a
                            // TextField1, these are the same node.
                            nnlist[0].InnerText = node.InnerText.Trim();
                            xfa.DatasetsNode.ChildNodes[0].ChildNodes[0].ChildNodes[0].InnerText = node.InnerText.Trim();
                        }

                        sin = "";
                        // The short description goes to text field 1 and the first designer to
                        // text field 2. Missing nodes leave the template's text unchanged.
                        node = nodeRoot_project.SelectSingleNode("Descrizione_sintetica");
                        if (node != null)
                        {
                            nnlist[1].InnerText = node.InnerText.Trim();
                        }

                        node = nodeRoot_project.SelectSingleNode("Progettista1");
                        if (node != null) nnlist[2].InnerText = node.InnerText.Trim();

                        // Latitude goes to text field 7 and longitude to text field 6. The raw
                        // text is copied without conversion.
                        node = nodeRoot_input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISMICI/Coord_latN");
                        if (node != null) nnlist[7].InnerText = node.InnerText;

                        node = nodeRoot_input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISMICI/Coord_longE");
                        if (node != null) nnlist[6].InnerText = node.InnerText;

                        sin = "";
                        // Vn is kept in sin so it can be converted below, and its raw text is
                        // written to text field 8.
                        node = nodeRoot_input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISMICI/Vn");
                        if (node != null) sin = node.InnerText.Trim();
                        if (node != null) nnlist[8].InnerText = node.InnerText;


                        // Picks one of three band boxes from the numeric Vn. Up to 10 ticks box
                        // 10, from 50 up to but not including 100 ticks box 9, and 100 or more
                        // ticks box 8. A value above 10 and below 50 ticks none of them.
                        d1 = func_converti_string_to_db(sin);
                        if (d1 <= 10) nnList2[10].InnerText = "1";
                        if (d1 >= 50 && d1 < 100) nnList2[9].InnerText = "1";
                        if (d1 >= 100) nnList2[8].InnerText = "1";

                        sin = "";
                        // Each token in Cluso ticks a pair of boxes and scales d1. PRI multiplies
                        // by 0.70, SEC by 1, TER by 1.50 and QUA by 2. The checks are independent,
                        // so text holding two tokens applies both factors in turn. For example, Vn
                        // 50 with a Cluso containing "TER" gives 75 in text field 9.
                        node = nodeRoot_input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISMICI/Cluso");
                        if (node != null) sin = node.InnerText.Trim();
                        if (sin.Contains("PRI"))
                        {
                            nnList2[3].InnerText = "1";
                            nnList2[7].InnerText = "1";
                            d1 = 0.70 * d1;
                        }
                        if (sin.Contains("SEC"))
                        {
                            nnList2[2].InnerText = "1";
                            nnList2[6].InnerText = "1";
                            d1 = 1 * d1;
                        }
                        if (sin.Contains("TER"))
                        {
                            nnList2[1].InnerText = "1";
                            nnList2[5].InnerText = "1";
                            d1 = 1.50 * d1;
                        }
                        if (sin.Contains("QUA"))
                        {
                            nnList2[0].InnerText = "1";
                            nnList2[4].InnerText = "1";
                            d1 = 2 * d1;
                        }

                        // d1.ToString uses the current culture, so the decimal separator follows
                        // the machine's regional settings. If Cluso matched no token, field 9 gets
                        // the plain Vn value.
                        nnlist[9].InnerText = d1.ToString();

                        sin = "";
                        // A ductility class containing "ALTA" ticks box 17 and one containing
                        // "BASSA" ticks box 16. Other text ticks neither.
                        node = nodeRoot_input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISTEMA_COSTRUTTIVO/dutt_classe");
                        if (node != null) sin = node.InnerText.Trim();
                        if (sin.Contains("ALTA"))
                        {
                            nnList2[17].InnerText = "1";
                        }
                        if (sin.Contains("BASSA"))
                        {
                            nnList2[16].InnerText = "1";
                        }

                        sin = "";
                        // The construction system in direction X picks a material box: "c.a."
                        // gives 18, "acciaio" 19 and "legno" 20, all matched as substrings without
                        // regard to case. Masonry must match "muratura" exactly after lowering. It
                        // then ticks 22 when dutt_substr contains "arm", and 21 otherwise.
                        node = nodeRoot_input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISMICI/SisCostr_X");
                        if (node != null) sin = node.InnerText.Trim();
                        temp = "";
                        node = nodeRoot_input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISTEMA_COSTRUTTIVO/dutt_substr");
                        if (node != null) temp = node.InnerText.Trim();
                        if (sin.ToLower().Contains("c.a."))
                        {
                            nnList2[18].InnerText = "1";
                        }
                        if (sin.ToLower().Contains("acciaio"))
                        {
                            nnList2[19].InnerText = "1";
                        }
                        if (sin.ToLower().Contains("legno"))
                        {
                            nnList2[20].InnerText = "1";
                        }
                        if (sin.ToLower() == "muratura")
                        {
                            if (temp.ToLower().Contains("arm"))
                                nnList2[22].InnerText = "1";
                            else
                                nnList2[21].InnerText = "1";
                        }

                        // The project's chosen seismic system name is looked up by index in
                        // Progetto_SistemiSismoResistente. A name containing "misto" ticks box 23
                        // and is copied in full into text field 10.
                        if (Progetto.Progetto_SistemiSismoResistente[Progetto.Progetto_SistemaSismoResistente].ToLower().Contains("misto"))
                        {
                            nnList2[23].InnerText = "1";
                            nnlist[10].InnerText = Progetto.Progetto_SistemiSismoResistente[Progetto.Progetto_SistemaSismoResistente];
                        }

                        prob.Add("Pag. 2 : indicare il tipo di fondazione");

                        sin = "";
                        // Each of the four spectrum blocks, SLO, SLD, SLV and SLC, writes five
                        // parameters to its own column. s_Agg goes to fields 11 to 14, s_Fo to 15
                        // to 18 and s_T1c to 19 to 22. s_Ss goes to 24, 25, 26 and 30, and s_Tc to
                        // 27, 28, 29 and 31. A missing block or child leaves those fields as they
                        // are.
                        node = nodeRoot_input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SPETTRO_ELASTICO[@SL='SLO']");
                        if (node != null)
                        {
                            // h only records the last spectrum block found. It is reset to 0
                            // before the modal search, which reuses it.
                            h = 1;
                            sin = "";
                            nn2 = node.SelectSingleNode("s_Agg");
                            if (nn2 != null) nnlist[11].InnerText = nn2.InnerText;
                            nn2 = node.SelectSingleNode("s_Fo");
                            if (nn2 != null) nnlist[15].InnerText = nn2.InnerText;
                            nn2 = node.SelectSingleNode("s_T1c");
                            if (nn2 != null) nnlist[19].InnerText = nn2.InnerText;
                            nn2 = node.SelectSingleNode("s_Ss");
                            if (nn2 != null) nnlist[24].InnerText = nn2.InnerText;
                            nn2 = node.SelectSingleNode("s_Tc");
                            if (nn2 != null) nnlist[27].InnerText = nn2.InnerText;
                        }
                        sin = "";
                        node = nodeRoot_input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SPETTRO_ELASTICO[@SL='SLD']");
                        if (node != null)
                        {
                            h = 2;
                            sin = "";
                            nn2 = node.SelectSingleNode("s_Agg");
                            if (nn2 != null) nnlist[12].InnerText = nn2.InnerText;
                            nn2 = node.SelectSingleNode("s_Fo");
                            if (nn2 != null) nnlist[16].InnerText = nn2.InnerText;
                            nn2 = node.SelectSingleNode("s_T1c");
                            if (nn2 != null) nnlist[20].InnerText = nn2.InnerText;
                            nn2 = node.SelectSingleNode("s_Ss");
                            if (nn2 != null) nnlist[25].InnerText = nn2.InnerText;
                            nn2 = node.SelectSingleNode("s_Tc");
                            if (nn2 != null) nnlist[28].InnerText = nn2.InnerText;
                        }
                        sin = "";
                        node = nodeRoot_input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SPETTRO_ELASTICO[@SL='SLV']");
                        if (node != null)
                        {
                            h = 3;
                            sin = "";
                            nn2 = node.SelectSingleNode("s_Agg");
                            if (nn2 != null) nnlist[13].InnerText = nn2.InnerText;
                            nn2 = node.SelectSingleNode("s_Fo");
                            if (nn2 != null) nnlist[17].InnerText = nn2.InnerText;
                            nn2 = node.SelectSingleNode("s_T1c");
                            if (nn2 != null) nnlist[21].InnerText = nn2.InnerText;
                            nn2 = node.SelectSingleNode("s_Ss");
                            if (nn2 != null) nnlist[26].InnerText = nn2.InnerText;
                            nn2 = node.SelectSingleNode("s_Tc");
                            if (nn2 != null) nnlist[29].InnerText = nn2.InnerText;
                        }
                        sin = "";
                        node = nodeRoot_input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SPETTRO_ELASTICO[@SL='SLC']");
                        if (node != null)
                        {
                            h = 4;
                            sin = "";
                            nn2 = node.SelectSingleNode("s_Agg");
                            if (nn2 != null) nnlist[14].InnerText = nn2.InnerText;
                            nn2 = node.SelectSingleNode("s_Fo");
                            if (nn2 != null) nnlist[18].InnerText = nn2.InnerText;
                            nn2 = node.SelectSingleNode("s_T1c");
                            if (nn2 != null) nnlist[22].InnerText = nn2.InnerText;
                            nn2 = node.SelectSingleNode("s_Ss");
                            if (nn2 != null) nnlist[30].InnerText = nn2.InnerText;
                            nn2 = node.SelectSingleNode("s_Tc");
                            if (nn2 != null) nnlist[31].InnerText = nn2.InnerText;
                        }

                        //*** Il modo con MECC piu' elevata
                        sin = "";
                        n_check = 0;
                        h = 0;
                        // Finds the mode with the largest share of the participating mass at SLV.
                        // d1 is the total from Mecc_Mecc_max, and each mode's Massa_mod_eff is
                        // divided by it. For example, with a total of 1000 and modes of 600 and
                        // 250, the ratios are 0.6 and 0.25, and h becomes the number of the first
                        // mode.
                        node = nodeRoot_output.SelectSingleNode("DATI_GENERALI/FATTORI_FORZE_MODALI/FREQUENZA[@SL='SLV']");
                        if (node != null)
                        {

                            n_check = 0;
                            sin = "";
                            if (node.Attributes.GetNamedItem("Mecc_Mecc_max") != null) sin = node.Attributes.GetNamedItem("Mecc_Mecc_max").Value;
                            //d1 = il totale della massa che partecipa
                            d1 = 0;
                            d1 = func_converti_string_to_db(sin);
                            // A total that converts to zero or less skips the loop, which also
                            // avoids dividing by zero. h then stays 0.
                            if (d1 > 0)
                            {
                                foreach (object oo in node.SelectNodes("modo"))
                                {
                                    nn1 = (System.Xml.XmlNode)oo;
                                    temp = "";
                                    if (nn1.SelectSingleNode("Massa_mod_eff") != null) temp = nn1.SelectSingleNode("Massa_mod_eff").InnerText.Trim();
                                    d2 = func_converti_string_to_db(temp);
                                    // Only a strictly larger positive ratio replaces the best so
                                    // far, so on a tie the earlier mode is kept.
                                    if ((d2 / d1) > 0 && (d2 / d1) > n_check)
                                    {
                                        n_check = d2 / d1;
                                        if (nn1.SelectSingleNode("numero") != null)
                                        {
                                            // If the mode number fails to parse, the exception is
                                            // swallowed and h keeps the number of the previous
                                            // best mode.
                                            try { h = int.Parse(nn1.SelectSingleNode("numero").InnerText.Trim()); }
                                            catch { }
                                        }
                                    }
                                }
                            }
                        }

                        //vedi il periodo a cui corrisponde il modo
                        sin = "";
                        // Looks up the period of mode h among the pulsation records, comparing
                        // texts. When several records carry the same number, the last one wins. If
                        // h is still 0, only a mode numbered "0" can match.
                        foreach (object oo in nodeRoot_output.SelectNodes("DATI_GENERALI/PULSAZIONI/modo"))
                        {
                            nn1 = (System.Xml.XmlNode)oo;
                            temp = "";
                            if (nn1.SelectSingleNode("numero") != null) temp = nn1.SelectSingleNode("numero").InnerText.Trim();
                            temp = temp.Trim();
                            if (temp == h.ToString())
                            {
                                sin = "";
                                if (nn1.SelectSingleNode("periodo") != null) sin = nn1.SelectSingleNode("periodo").InnerText;
                            }
                        }

                        // When no period is found, a note is added and text field 32 is set to
                        // empty text. The building height is converted into d1, but nothing from
                        // it is written to the form.
                        if (sin == "")
                        {
                            prob.Add("Impossibile ricavare il periodo fondamentale dalle stampe CDS.");

                            node = nodeRoot_input.SelectSingleNode("DATI_GENERALI/DATI_GENERALI_STRUTTURA/H_edif");
                            if (node != null)
                            {
                                temp = node.InnerText;
                                d1 = func_converti_string_to_db(temp);
                            }
                        }
                        else
                        {
                            // A found period gets a unit suffix, so "0.45" becomes "0.45 s" in
                            // text field 32.
                            sin += " s";
                        }

                        nnlist[32].InnerText = sin;


                        // Project types 2, 3 and 4 tick box 30. Every other type, including 1 and
                        // 5, ticks box 31.
                        if (Progetto.Progetto_Tipo > 1 && Progetto.Progetto_Tipo < 5)
                        {
                            nnList2[30].InnerText = "1";
                        }
                        else
                        {
                            nnList2[31].InnerText = "1";
                        }

                        //qui cominciano i due tipi di progetto o verifiche effettivi che iniziano con 1, 2, 3, o 4
                        if (Progetto.Progetto_Tipo == 1 || Progetto.Progetto_Tipo == 5)
                        {
                            //calcolo la classe del calcestruzzo critico
                            node = nodeRoot_input.SelectSingleNode("MATERIALI/CA/materiale[@crit_prog='2']");
                            // Only for project types 1 and 5. The first CA material flagged
                            // crit_prog 2 gives the concrete class for text field 33. The first
                            // flagged crit_prog 1 gives the concrete class for field 34 and the
                            // steel class for field 36. A missing attribute writes empty text.
                            if (node != null)
                            {
                                sin = "";
                                if (node.Attributes.GetNamedItem("Classe_CLS") != null) sin = node.Attributes.GetNamedItem("Classe_CLS").Value;
                                nnlist[33].InnerText = sin;
                            }

                            node = nodeRoot_input.SelectSingleNode("MATERIALI/CA/materiale[@crit_prog='1']");
                            if (node != null)
                            {
                                sin = "";
                                if (node.Attributes.GetNamedItem("Classe_CLS") != null) sin = node.Attributes.GetNamedItem("Classe_CLS").Value;
                                nnlist[34].InnerText = sin;

                                sin = "";
                                if (node.Attributes.GetNamedItem("Classe_Acciaio") != null) sin = node.Attributes.GetNamedItem("Classe_Acciaio").Value;
                                nnlist[36].InnerText = sin;

                            }

                            // The first steel material's class goes to text field 35 and the first
                            // timber material's class to field 39. Later materials of the same
                            // kind are not read.
                            node = nodeRoot_input.SelectSingleNode("MATERIALI/ACCIAIO/materiale");
                            if (node != null)
                            {
                                sin = "";
                                if (node.Attributes.GetNamedItem("classe") != null) sin = node.Attributes.GetNamedItem("classe").Value;
                                nnlist[35].InnerText = sin;
                            }

                            node = nodeRoot_input.SelectSingleNode("MATERIALI/LEGNO/materiale");
                            if (node != null)
                            {
                                sin = "";
                                if (node.Attributes.GetNamedItem("classe") != null) sin = node.Attributes.GetNamedItem("classe").Value;
                                nnlist[39].InnerText = sin;
                            }

                        }


                        prob.Add("Pag. 3 : inserire i dati delle caratteristiche di eventuale muratura nuova");
                        prob.Add("Pag. 3 : inserire i carichi dei vari impalcati");

                        //metto p0 di riferimento del vento
                        node = nodeRoot_input.SelectSingleNode("DATI_GENERALI/DATI_CALCOLO_VENTO[@esiste='1']");
                        // The reference wind pressure is read only from a wind block whose esiste
                        // attribute is "1", and goes to text field 197.
                        if (node != null)
                        {
                            sin = "";
                            if (node.SelectSingleNode("p0rif") != null) sin = node.SelectSingleNode("p0rif").InnerText;

                            nnlist[197].InnerText = sin;
                        };

                        //metto il valore del carico di neve dall'archivio dei carichi o dai dati di calcolo NTC
                        temp = ""; sin = "";
                        // Each load whose Neve text is not exactly "0" overwrites sin, so the last
                        // such load wins. A load with no Neve attribute also counts as not "0" and
                        // sets sin to empty text. For example, Neve values "120" then "0" leave
                        // "120".
                        foreach (object oo in nodeRoot_input.SelectNodes("Archivio_Tipologie_Carico/carico"))
                        {
                            nn2 = (System.Xml.XmlNode)oo;
                            temp = "";
                            if (nn2.Attributes.GetNamedItem("Neve") != null) temp = nn2.Attributes.GetNamedItem("Neve").Value;
                            if (temp != "0") sin = temp;
                        }
                        // If no load gave a snow value, it falls back to qs from the snow
                        // calculation block flagged esiste "1". The result, possibly empty, goes
                        // to text field 196.
                        if (sin == "")
                        {
                            node = nodeRoot_input.SelectSingleNode("DATI_GENERALI/DATI_CALCOLO_NEVE[@esiste='1']");
                            if (node != null)
                            {
                                sin = "";
                                if (node.SelectSingleNode("qs") != null) sin = node.SelectSingleNode("qs").InnerText;
                            }
                        }

                        nnlist[196].InnerText = sin;

                        // The temperature variation text is copied unchanged to text field 195.
                        node = nodeRoot_input.SelectSingleNode("DATI_GENERALI/DATI_GENERALI_STRUTTURA/delta_T");
                        if (node != null)
                        {
                            nnlist[195].InnerText = node.InnerText;
                        }


                        prob.Add("Pag. 5 : definire il tipo di prove geognostiche effettuate");
                        prob.Add("Pag. 5 : verificare la stratigrafia riportata");


                        //metto le caratteristiche degli strati sotto fondazione
                        double d_z_max_disc = 10000.0;
                        double d_z_Prof = 0;
                        // The soil layer table is a 4 by 12 grid of strings. Each row is one
                        // foundation layer. The columns are number, thickness, unit weight,
                        // saturated weight, two unused blanks, friction angle, effective cohesion,
                        // undrained cohesion, elastic modulus, shear modulus and Winkler
                        // coefficient.
                        if (nodeRoot_cdg != null)
                        {
                            //metti default
                            string[,] vet_strati = new string[4, 12];

                            // Every cell starts as empty text, so cells not filled below clear the
                            // matching form fields when the grid is copied out.
                            j = 0;
                            for (; j < vet_strati.GetLength(0); j++)
                            {
                                k = 0;
                                for (; k < vet_strati.GetLength(1); k++)
                                {
                                    vet_strati[j, k] = "";
                                }
                            }
                            //cerca fondazione a trave
                            node = nodeRoot_cdg.SelectSingleNode("STRATIGRAFIE/STRATIGRAFIA/trave");
                            // Row 0 is filled from the beam foundation stratigraphy or, if there
                            // is none, from the raft one. The break after the first layer means
                            // only the topmost strato of that stratigraphy is used.
                            if (node == null) node = nodeRoot_cdg.SelectSingleNode("STRATIGRAFIE/STRATIGRAFIA[@tipo='platea']"); ;
                            if (node != null)
                            {
                                foreach (object oo in node.SelectNodes("strato"))
                                {
                                    nn1 = (System.Xml.XmlNode)oo;
                                    //metti strato sotto fondazione 
                                    j = 0;
                                    for (k = 0; k < 4; k++)
                                    {
                                        if (nn1.Attributes.GetNamedItem("Numero") != null) vet_strati[j, 0] = nn1.Attributes.GetNamedItem("Numero").Value.Trim();
                                        if (nn1.Attributes.GetNamedItem("Spstr") != null) vet_strati[j, 1] = nn1.Attributes.GetNamedItem("Spstr").Value.Trim();
                                        if (nn1.Attributes.GetNamedItem("Peso_Sp") != null) vet_strati[j, 2] = nn1.Attributes.GetNamedItem("Peso_Sp").Value.Trim();
                                        // The saturated weight is the unit weight minus 1000, so a
                                        // Peso_Sp of 1900 gives 900. If the converted value is
                                        // exactly 10000, the raw text is kept instead.
                                        d1 = func_converti_string_to_db(vet_strati[j, 2]);
                                        temp = vet_strati[j, 2];
                                        if (d1 != 10000)
                                        {
                                            d1 = d1 - 1000;
                                            temp = d1.ToString();
                                        }
                                        vet_strati[j, 3] = temp; //peso saturo
                                        vet_strati[j, 4] = "";  //...pesoSpPartell manca
                                        vet_strati[j, 5] = "";  //qualità

                                        //Angolo d'attrito (Fi1)
                                        if (nn1.Attributes.GetNamedItem("Fi1") != null) vet_strati[j, 6] = nn1.Attributes.GetNamedItem("Fi1").Value.Trim();
                                        //coesione efficace (C1)
                                        if (nn1.Attributes.GetNamedItem("C1") != null) vet_strati[j, 7] = nn1.Attributes.GetNamedItem("C1").Value.Trim();
                                        //coesione non drenata (Cu)
                                        if (nn1.Attributes.GetNamedItem("Cu") != null) vet_strati[j, 8] = nn1.Attributes.GetNamedItem("Cu").Value.Trim();
                                        //modulo elastico Mo (in Mpa)
                                        if (nn1.Attributes.GetNamedItem("ModEl") != null) vet_strati[j, 9] = nn1.Attributes.GetNamedItem("ModEl").Value.Trim();
                                        // The shear modulus is E / (2 * (1 + Poisson)). With ModEl
                                        // 20 and Poisson 0.3 this is 20 / 2.6 = 7.69, written as
                                        // "8". If E converts to exactly 10000, E is taken as 0.
                                        // Without a Poisson attribute, the shear modulus cell is
                                        // left empty.
                                        d_perc_max = 0;
                                        d1 = func_converti_string_to_db(vet_strati[j, 9]);
                                        if (d1 != 10000) d_perc_max = d1;
                                        temp = "";
                                        if (nn1.Attributes.GetNamedItem("Poisson") != null)
                                        {
                                            temp = nn1.Attributes.GetNamedItem("Poisson").Value;
                                            d1 = func_converti_string_to_db(temp);

                                            // A Poisson value that converts to exactly 1000 is
                                            // replaced by 0.2 before the division.
                                            if (d1 == 1000) d1 = 0.2;

                                            d1 = d_perc_max / (2 * (1 + d1));
                                            // Math.Round with zero digits rounds halves to the
                                            // even neighbour, so 6.5 gives 6 and 7.5 gives 8.
                                            temp = System.Math.Round(d1, 0).ToString();

                                        }
                                        //Modulo di Taglio (in Mpa)
                                        vet_strati[j, 10] = temp;
                                        //Coeff. di winkler (Kw)
                                        if (nn1.Attributes.GetNamedItem("ModEd") != null) vet_strati[j, 11] = nn1.Attributes.GetNamedItem("ModEd").Value.Trim();
                                    }
                                    break;
                                }
                            }
                            //cerca fondazione a plinto
                            j = 0;
                            //metti il primo strato sotto fondazione 
                            if (node != null) j = 1;
                            // The first footing layer goes to row 1 when a beam or raft
                            // stratigraphy was found above, and otherwise to row 0. It is filled
                            // in the same way as the row above, except that the layer number comes
                            // from the Num attribute.
                            node = nodeRoot_cdg.SelectSingleNode("STRATIGRAFIE/STRATIGRAFIA/plinto");
                            if (node != null)
                            {
                                foreach (object oo in node.SelectNodes("strato"))
                                {
                                    nn1 = (System.Xml.XmlNode)oo;

                                    for (k = 0; k < 4; k++)
                                    {
                                        if (nn1.Attributes.GetNamedItem("Num") != null) vet_strati[j, 0] = nn1.Attributes.GetNamedItem("Num").Value.Trim();
                                        if (nn1.Attributes.GetNamedItem("Spstr") != null) vet_strati[j, 1] = nn1.Attributes.GetNamedItem("Spstr").Value.Trim();
                                        if (nn1.Attributes.GetNamedItem("Peso_Sp") != null) vet_strati[j, 2] = nn1.Attributes.GetNamedItem("Peso_Sp").Value.Trim();
                                        d1 = func_converti_string_to_db(vet_strati[j, 2]);
                                        temp = vet_strati[j, 2];
                                        if (d1 != 10000)
                                        {
                                            d1 = d1 - 1000;
                                            temp = d1.ToString();
                                        }
                                        vet_strati[j, 3] = temp; //peso saturo
                                        vet_strati[j, 4] = "";  //...pesoSpPartell manca
                                        vet_strati[j, 5] = "";  //qualità

                                        //Angolo d'attrito (Fi1)
                                        if (nn1.Attributes.GetNamedItem("Fi1") != null) vet_strati[j, 6] = nn1.Attributes.GetNamedItem("Fi1").Value.Trim();
                                        //coesione efficace (C1)
                                        if (nn1.Attributes.GetNamedItem("C1") != null) vet_strati[j, 7] = nn1.Attributes.GetNamedItem("C1").Value.Trim();
                                        //coesione non drenata (Cu)
                                        if (nn1.Attributes.GetNamedItem("Cu") != null) vet_strati[j, 8] = nn1.Attributes.GetNamedItem("Cu").Value.Trim();
                                        //modulo elastico Mo (in Mpa)
                                        if (nn1.Attributes.GetNamedItem("ModEl") != null) vet_strati[j, 9] = nn1.Attributes.GetNamedItem("ModEl").Value.Trim();
                                        d_perc_max = 0;
                                        d1 = func_converti_string_to_db(vet_strati[j, 9]);
                                        if (d1 != 10000) d_perc_max = d1;
                                        temp = "";
                                        if (nn1.Attributes.GetNamedItem("Poisson") != null)
                                        {
                                            temp = nn1.Attributes.GetNamedItem("Poisson").Value;
                                            d1 = func_converti_string_to_db(temp);

                                            if (d1 == 1000) d1 = 0.2;

                                            d1 = d_perc_max / (2 * (1 + d1));
                                            temp = System.Math.Round(d1, 0).ToString();

                                        }
                                        //Modulo di Taglio (in Mpa)
                                        vet_strati[j, 10] = temp;
                                        //Coeff. di winkler (Kw)
                                        if (nn1.Attributes.GetNamedItem("ModEd") != null) vet_strati[j, 11] = nn1.Attributes.GetNamedItem("ModEd").Value.Trim();
                                    }
                                    break;
                                }
                            }

                            b_loadonWeb = 0 == 0;
                            if (vet_strati != null)
                            {
                                try
                                {
                                    j = 0;
                                    for (; j < vet_strati.GetLength(0); j++)
                                    {
                                        k = 0;
                                        for (; k < vet_strati.GetLength(1); k++)
                                        {
                                            // The grid is written column by column. The cell in
                                            // row j and column k goes to text field 4*k + j + 201,
                                            // so row 1, column 2 lands in 210, and the grid fills
                                            // fields 201 to 248.
                                            nnlist[4 * (k) + j + 201].InnerText = vet_strati[j, k].Trim();
                                        }
                                    }
                                }
                                catch (System.Exception ee)
                                {
                                    // A failure here shows a message but lets the rest of the form
                                    // be filled and saved.
                                    MessageBox.Show("impossisbile stampare i dati della stratigrafia:\n" + ee.Message);
                                }
                            }
                        }

                        sin = "";
                        // Soil categories A, B, C and D tick boxes 38, 39, 40 and 44. The
                        // comparison is exact and case-sensitive after trimming.
                        node = nodeRoot_input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISMICI/CatSuolo");
                        if (node != null)
                        {
                            sin = node.InnerText.Trim();
                            if (sin == "A") nnList2[38].InnerText = "1";
                            if (sin == "B") nnList2[39].InnerText = "1";
                            if (sin == "C") nnList2[40].InnerText = "1";
                            if (sin == "D") nnList2[44].InnerText = "1";
                            // Category E is set by full field name through the AcroFields API, not
                            // through the dataset lists used everywhere else.
                            if (sin == "E") af.SetField("topmostSubform[0].Page5[0].CheckBox1[11]", "1");
                        }

                        prob.Add("Pag. 5 : indicare i parametri di individuazione sottosuolo di fondazione");
                        prob.Add("Pag. 5 : indicare nel dettaglio la categoria topografica");

                        // The topographic category text goes unchanged into text field 252.
                        node = nodeRoot_input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISMICI/CTopog");
                        if (node != null)
                        {
                            nnlist[252].InnerText = node.InnerText;
                        }

                        if (nodeRoot_cdg != null)
                        {
                            // Picks the design approach from the M1 text of the approach row. Text
                            // containing "unic" ticks boxes 53 and 54, and any other text ticks
                            // 50, 51 and 52.
                            node = nodeRoot_cdg.SelectSingleNode("Dati_Generali/Coeff_Parz_Geotecnica/Tabella_M1M2/Tipo_Approccio/M1");
                            if (node != null)
                            {
                                vn = "1";
                                if (node.InnerText.ToLower().Contains("unic")) vn = "2";

                                if (vn == "1")
                                {
                                    nnList2[50].InnerText = "1";
                                    nnList2[51].InnerText = "1";
                                    nnList2[52].InnerText = "1";
                                }
                                if (vn == "2")
                                {
                                    nnList2[53].InnerText = "1";
                                    nnList2[54].InnerText = "1";
                                }
                            }
                            prob.Add("Pag. 5 : non è possibile indicare i coeff. parziali per le azioni:\n       variano a seconda della combinazione di carico e per i vari sovracc. variabili Qi (vedi tabella comb. carichi)\n");
                            // Partial soil coefficients are copied as text, M1 to one field and M2
                            // to another. Friction goes to 262 and 265, effective cohesion to 260
                            // and 263, undrained strength to 261 and 264, and unit weight to 266
                            // and 267.
                            node = nodeRoot_cdg.SelectSingleNode("Dati_Generali/Coeff_Parz_Geotecnica/Tabella_M1M2/Tangente_Resist_Taglio/M1");
                            if (node != null) nnlist[262].InnerText = node.InnerText;
                            node = nodeRoot_cdg.SelectSingleNode("Dati_Generali/Coeff_Parz_Geotecnica/Tabella_M1M2/Tangente_Resist_Taglio/M2");
                            if (node != null) nnlist[265].InnerText = node.InnerText;
                            node = nodeRoot_cdg.SelectSingleNode("Dati_Generali/Coeff_Parz_Geotecnica/Tabella_M1M2/Coesione_Efficace_ck/M1");
                            if (node != null) nnlist[260].InnerText = node.InnerText;
                            node = nodeRoot_cdg.SelectSingleNode("Dati_Generali/Coeff_Parz_Geotecnica/Tabella_M1M2/Coesione_Efficace_ck/M2");
                            if (node != null) nnlist[263].InnerText = node.InnerText;
                            node = nodeRoot_cdg.SelectSingleNode("Dati_Generali/Coeff_Parz_Geotecnica/Tabella_M1M2/Resist_a_taglio_NON_drenata_cuk/M1");
                            if (node != null) nnlist[261].InnerText = node.InnerText;
                            node = nodeRoot_cdg.SelectSingleNode("Dati_Generali/Coeff_Parz_Geotecnica/Tabella_M1M2/Resist_a_taglio_NON_drenata_cuk/M2");
                            if (node != null) nnlist[264].InnerText = node.InnerText;
                            node = nodeRoot_cdg.SelectSingleNode("Dati_Generali/Coeff_Parz_Geotecnica/Tabella_M1M2/Peso_Specifico/M1");
                            if (node != null) nnlist[266].InnerText = node.InnerText;
                            node = nodeRoot_cdg.SelectSingleNode("Dati_Generali/Coeff_Parz_Geotecnica/Tabella_M1M2/Peso_Specifico/M2");
                            if (node != null) nnlist[267].InnerText = node.InnerText;

                            // Resistance coefficients R1, R2 and R3 go to 269, 271 and 273 for
                            // bearing capacity, and to 268, 270 and 272 for sliding.
                            node = nodeRoot_cdg.SelectSingleNode("Dati_Generali/Coeff_Parz_Geotecnica/Tabella_Coeff_R/Capacita_Portante/R1");
                            if (node != null) nnlist[269].InnerText = node.InnerText;
                            node = nodeRoot_cdg.SelectSingleNode("Dati_Generali/Coeff_Parz_Geotecnica/Tabella_Coeff_R/Capacita_Portante/R2");
                            if (node != null) nnlist[271].InnerText = node.InnerText;
                            node = nodeRoot_cdg.SelectSingleNode("Dati_Generali/Coeff_Parz_Geotecnica/Tabella_Coeff_R/Capacita_Portante/R3");
                            if (node != null) nnlist[273].InnerText = node.InnerText;
                            node = nodeRoot_cdg.SelectSingleNode("Dati_Generali/Coeff_Parz_Geotecnica/Tabella_Coeff_R/Scorrimento/R1");
                            if (node != null) nnlist[268].InnerText = node.InnerText;
                            node = nodeRoot_cdg.SelectSingleNode("Dati_Generali/Coeff_Parz_Geotecnica/Tabella_Coeff_R/Scorrimento/R2");
                            if (node != null) nnlist[270].InnerText = node.InnerText;
                            node = nodeRoot_cdg.SelectSingleNode("Dati_Generali/Coeff_Parz_Geotecnica/Tabella_Coeff_R/Scorrimento/R3");
                            if (node != null) nnlist[272].InnerText = node.InnerText;

                            //se R3 è diverso da vuoto o 0 allora è il 2, se vuoto è l'1
                            vn = "0";
                            // The approach is chosen again from bearing capacity R3. Non-empty
                            // text other than "0" means approach 2, and empty text means approach
                            // 1. A missing node or the text "0" leaves vn as "0" and ticks
                            // nothing.
                            node = nodeRoot_cdg.SelectSingleNode("Dati_Generali/Coeff_Parz_Geotecnica/Tabella_Coeff_R/Capacita_Portante/R3");
                            if (node != null) vn = node.InnerText.Trim();
                            if (vn != "0" && vn != "") vn = "2";
                            if (vn == "") vn = "1";
                            // Boxes are only ever set to "1", never cleared, so if the M1 rule
                            // above chose the other approach, both sets end up ticked.
                            if (vn == "1")
                            {
                                nnList2[50].InnerText = "1";
                                nnList2[51].InnerText = "1";
                                nnList2[52].InnerText = "1";
                            }
                            if (vn == "2")
                            {
                                nnList2[53].InnerText = "1";
                                nnList2[54].InnerText = "1";
                            }
                        }

                        // *** Pagina 5 bunker
                        node = nodeRoot_input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISMICI/SisCostr_X");
                        // The page 5 material boxes, 59 to 64, repeat the direction X rules used
                        // for boxes 18 to 23. They run only when SisCostr_X exists, and the
                        // masonry check reads dutt_substr with no direction filter.
                        if (node != null)
                        {
                            sin = node.InnerText;
                            if (sin.ToLower().Contains("c.a."))
                            {
                                nnList2[59].InnerText = "1";
                            }
                            if (sin.ToLower().Contains("acciaio"))
                            {
                                nnList2[60].InnerText = "1";
                            }
                            if (sin.ToLower().Contains("legno"))
                            {
                                nnList2[61].InnerText = "1";
                            }
                            if (sin.ToLower() == "muratura")
                            {
                                temp = "";
                                node = nodeRoot_input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISTEMA_COSTRUTTIVO/dutt_substr");
                                if (node != null) temp = node.InnerText.Trim();
                                if (temp.ToLower().Contains("arm"))
                                    nnList2[63].InnerText = "1";
                                else
                                    nnList2[62].InnerText = "1";
                            }

                            if (Progetto.Progetto_SistemiSismoResistente[Progetto.Progetto_SistemaSismoResistente].ToLower().Contains("misto"))
                            {
                                nnList2[64].InnerText = "1";
                                nnlist[276].InnerText = Progetto.Progetto_SistemiSismoResistente[Progetto.Progetto_SistemaSismoResistente];
                            }
                        }

                        // The behaviour factor text goes to text field 275. A numeric value above
                        // 1 ticks box 55 and exactly 1 ticks box 56. A value below 1, including
                        // empty text that converts to a value below 1, ticks neither.
                        node = nodeRoot_input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISTEMA_COSTRUTTIVO/dutt_q");
                        if (node != null)
                        {
                            sin = node.InnerText;
                            nnlist[275].InnerText = sin;

                            d1 = func_converti_string_to_db(sin);
                            if (d1 > 1) nnList2[55].InnerText = "1";
                            if (d1 == 1) nnList2[56].InnerText = "1";
                        }

                        // A seismic system name containing "isolat" ticks box 57, and any other
                        // name ticks box 58.
                        if (Progetto.Progetto_SistemiSismoResistente[Progetto.Progetto_SistemaSismoResistente].ToLower().Contains("isolat"))
                        {
                            nnList2[57].InnerText = "1";
                        }
                        else
                        {
                            nnList2[58].InnerText = "1";
                        }

                        // Height regularity text containing "si", in any case, ticks box 65, and
                        // anything else ticks 66. Plan regularity uses the same rule for boxes 67
                        // and 68.
                        node = nodeRoot_input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISMICI/Reg_H");
                        if (node != null)
                        {
                            sin = node.InnerText;
                            if (sin.ToLower().Contains("si"))
                            {
                                nnList2[65].InnerText = "1";
                            }
                            else
                            {
                                nnList2[66].InnerText = "1";
                            }
                        }
                        node = nodeRoot_input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISMICI/Reg_Pianta");
                        if (node != null)
                        {
                            sin = node.InnerText;
                            if (sin.ToLower().Contains("si"))
                            {
                                nnList2[67].InnerText = "1";
                            }
                            else
                            {
                                nnList2[68].InnerText = "1";
                            }
                        }

                        // Finds the smallest r_ls among the centre of mass and stiffness records.
                        // The first value read seeds the minimum, and a later smaller one replaces
                        // it. For example, 1.2, 0.9 and 1.5 give 0.9. The result is written to
                        // text field 274 only when it is above 0.
                        node = nodeRoot_output.SelectSingleNode("VERIFICHE/BARICENTRI_MASSE_E_RIGIDEZZE");
                        if (node != null)
                        {
                            d2 = 0;
                            foreach (object oo in node.ChildNodes)
                            {
                                nn2 = (System.Xml.XmlNode)oo;
                                sin = "";
                                if (nn2.Attributes.GetNamedItem("r_ls") != null)
                                {
                                    sin = nn2.Attributes.GetNamedItem("r_ls").Value;
                                    d1 = func_converti_string_to_db(sin);
                                    if (d2 == 0) d2 = d1;
                                    if (d1 < d2) d2 = d1;
                                }
                            }

                            if (d2 > 0) nnlist[274].InnerText = d2.ToString();
                        }

                        //*** Pagina 6 BUNKER
                        prob.Add("Pag. 6 : indicare il numero di pianie e il numero di campate");
                        // Page 6 copies the direction X structural type into both field 277 and
                        // field 278, then kw into 282 and the alpha u over alpha 1 ratio into 281.
                        node = nodeRoot_input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISTEMA_COSTRUTTIVO/dutt_substr");
                        if (node != null) nnlist[277].InnerText = node.InnerText;

                        node = nodeRoot_input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISTEMA_COSTRUTTIVO/dutt_substr");
                        if (node != null) nnlist[278].InnerText = node.InnerText;


                        node = nodeRoot_input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISTEMA_COSTRUTTIVO/dutt_kw");
                        if (node != null) nnlist[282].InnerText = node.InnerText;


                        node = nodeRoot_input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISTEMA_COSTRUTTIVO/dutt_aua1");
                        if (node != null) nnlist[281].InnerText = node.InnerText;

                        // Direction Y material boxes 73 to 78 follow the direction X rules. The
                        // masonry check reads dutt_substr from the construction parameters marked
                        // DIR 2.
                        node = nodeRoot_input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISMICI/SisCostr_Y");
                        if (node != null)
                        {
                            sin = node.InnerText;
                            if (sin.ToLower().Contains("c.a."))
                            {
                                nnList2[73].InnerText = "1";
                            }
                            if (sin.ToLower().Contains("acciaio"))
                            {
                                nnList2[74].InnerText = "1";
                            }
                            if (sin.ToLower().Contains("legno"))
                            {
                                nnList2[75].InnerText = "1";
                            }
                            if (sin.ToLower() == "muratura")
                            {
                                temp = "";
                                nn2 = nodeRoot_input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISTEMA_COSTRUTTIVO[@DIR='2']/dutt_substr");
                                if (nn2 != null) temp = nn2.InnerText.Trim();
                                if (temp.ToLower().Contains("arm"))
                                    nnList2[77].InnerText = "1";
                                else
                                    nnList2[76].InnerText = "1";
                            }

                            if (Progetto.Progetto_SistemiSismoResistente[Progetto.Progetto_SistemaSismoResistente].ToLower().Contains("misto"))
                            {
                                nnList2[78].InnerText = "1";
                                nnlist[283].InnerText = Progetto.Progetto_SistemiSismoResistente[Progetto.Progetto_SistemaSismoResistente];
                            }
                        }

                        // The direction Y behaviour factor, from the block marked DIR 2, is copied
                        // as text to field 284 without ticking any boxes.
                        node = nodeRoot_input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISTEMA_COSTRUTTIVO[@DIR='2']/dutt_q");
                        if (node != null)
                        {
                            sin = node.InnerText;
                            nnlist[284].InnerText = sin;
                        }

                        // The regularity answers are reused for direction Y. Height regularity
                        // ticks 69 or 70, and plan regularity ticks 71 or 72, with the same "si"
                        // rule as above.
                        node = nodeRoot_input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISMICI/Reg_H");
                        if (node != null)
                        {
                            sin = node.InnerText;
                            if (sin.ToLower().Contains("si"))
                            {
                                nnList2[69].InnerText = "1";
                            }
                            else
                            {
                                nnList2[70].InnerText = "1";
                            }
                        }
                        node = nodeRoot_input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISMICI/Reg_Pianta");
                        if (node != null)
                        {
                            sin = node.InnerText;
                            if (sin.ToLower().Contains("si"))
                            {
                                nnList2[71].InnerText = "1";
                            }
                            else
                            {
                                nnList2[72].InnerText = "1";
                            }
                        }

                        //*** Pagina 7 BUNKER
                        prob.Add("Pag. 7 : indicare il numero di pianie e il numero di campate");

                        // Page 7 takes its values from the DIR 2 parameters: structural type into
                        // fields 287 and 288, kw into 290, and the alpha u over alpha 1 ratio into
                        // 289.
                        node = nodeRoot_input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISTEMA_COSTRUTTIVO[@DIR='2']/dutt_substr");
                        if (node != null) nnlist[287].InnerText = node.InnerText;

                        node = nodeRoot_input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISTEMA_COSTRUTTIVO[@DIR='2']/dutt_substr");
                        if (node != null) nnlist[288].InnerText = node.InnerText;


                        node = nodeRoot_input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISTEMA_COSTRUTTIVO[@DIR='2']/dutt_kw");
                        if (node != null) nnlist[290].InnerText = node.InnerText;


                        node = nodeRoot_input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISTEMA_COSTRUTTIVO[@DIR='2']/dutt_aua1");
                        if (node != null) nnlist[289].InnerText = node.InnerText;


                        // Vertical seismic action text containing "assen" ticks box 80, and any
                        // other text ticks 79. Box 81 is ticked on every run that gets this far.
                        node = nodeRoot_input.SelectSingleNode("DATI_GENERALI/PARAMETRI_SISMICI/Sis_vert");
                        if (node != null)
                        {
                            sin = node.InnerText;
                            if (sin.ToLower().Contains("assen"))
                            {
                                nnList2[80].InnerText = "1";
                            }
                            else
                            {
                                nnList2[79].InnerText = "1";
                            }
                        }

                        nnList2[81].InnerText = "1";

                        prob.Add("Pag. 7 : indicare le tipologie di soli");
                        prob.Add("Pag. 7 : indicare le altezze di interpiano");
                        prob.Add("Pag. 7 : indicare lo 0 sismico");
                        prob.Add("Pag. 7 : indicare la presenza di coperture spingenti");


                        //*** Pagina 8 BUNKER
                        node = nodeRoot_output.SelectSingleNode("VERIFICHE/VERIFICA_ASTE[@SL='SLD']");
                        // SLD is treated as verified if the output has a beam, shell or plate
                        // check section at SLD, which ticks box 89. If none is found, box 85 is
                        // ticked.
                        if (node == null) node = nodeRoot_output.SelectSingleNode("VERIFICHE/VERIFICA_SHELLS[@SL='SLD']");
                        if (node == null) node = nodeRoot_output.SelectSingleNode("VERIFICHE/VERIFICA_PIASTRE[@SL='SLD']");
                        if (node != null)
                        {
                            nnList2[89].InnerText = "1";
                        }
                        else
                        {
                            nnList2[85].InnerText = "1";
                        }

                        // The SLV check accepts any of six sections, beams first, and also takes
                        // SLU sections as evidence. Finding one ticks box 90, and finding none
                        // ticks 86.
                        node = nodeRoot_output.SelectSingleNode("VERIFICHE/VERIFICA_ASTE[@SL='SLV']");
                        if (node == null) node = nodeRoot_output.SelectSingleNode("VERIFICHE/VERIFICA_ASTE[@SL='SLU']");
                        if (node == null) node = nodeRoot_output.SelectSingleNode("VERIFICHE/VERIFICA_SHELLS[@SL='SLU']");
                        if (node == null) node = nodeRoot_output.SelectSingleNode("VERIFICHE/VERIFICA_PIASTRE[@SL='SLU']");
                        if (node == null) node = nodeRoot_output.SelectSingleNode("VERIFICHE/VERIFICA_SHELLS[@SL='SLV']");
                        if (node == null) node = nodeRoot_output.SelectSingleNode("VERIFICHE/VERIFICA_PIASTRE[@SL='SLV']");

                        if (node != null)
                        {
                            nnList2[90].InnerText = "1";
                        }
                        else
                        {
                            nnList2[86].InnerText = "1";
                        }

                        // The SLC check looks for beam, shell or plate sections at SLC. Finding
                        // one ticks box 88, and finding none ticks 87.
                        node = nodeRoot_output.SelectSingleNode("VERIFICHE/VERIFICA_ASTE[@SL='SLC']");
                        if (node == null) node = nodeRoot_output.SelectSingleNode("VERIFICHE/VERIFICA_SHELLS[@SL='SLC']");
                        if (node == null) node = nodeRoot_output.SelectSingleNode("VERIFICHE/VERIFICA_PIASTRE[@SL='SLC']");
                        if (node != null)
                        {
                            nnList2[88].InnerText = "1";
                        }
                        else
                        {
                            nnList2[87].InnerText = "1";
                        }

                        // The analysis type name is lowered and matched by substrings. Linear
                        // dynamic ticks 91, linear static 93, any "pushover" 94, and non-linear
                        // dynamic 92. A name matching several rules ticks several boxes.
                        sin = Progetto.Calcolo_TipiAnalisi[Progetto.Calcolo_TipoAnalisi].ToLower();
                        if (sin.Contains("dinamica") && !sin.Contains("non lin")) nnList2[91].InnerText = "1";
                        if (sin.Contains("statica") && !sin.Contains("non lin")) nnList2[93].InnerText = "1";
                        if (sin.Contains("pushover")) nnList2[94].InnerText = "1";
                        if (sin.Contains("din") && sin.Contains("non lin")) nnList2[92].InnerText = "1";



                        // Drift checks count as done when the output has a relative displacement
                        // record, or when the analysis name contains "push". This last test,
                        // unlike the one above, is case-sensitive because the name is not lowered.
                        node = nodeRoot_output.SelectSingleNode("VERIFICHE/SPOSTAMENTI_RELATIVI/verifica");
                        if (node != null || Progetto.Calcolo_TipiAnalisi[Progetto.Calcolo_TipoAnalisi].Contains("push"))
                        {
                            nnList2[96].InnerText = "1";
                            nnList2[98].InnerText = "1";
                            if (node != null)
                            {
                                sin = "";
                                if (node.Attributes.GetNamedItem("quota_fin") != null) sin = node.Attributes.GetNamedItem("quota_fin").Value;
                                d1 = func_converti_string_to_db(sin);
                                sin = "";
                                if (node.Attributes.GetNamedItem("quota_in") != null) sin = node.Attributes.GetNamedItem("quota_in").Value;
                                d2 = func_converti_string_to_db(sin);
                                // The storey height is the final level minus the initial level,
                                // and is used only when both are positive. Otherwise d1 keeps the
                                // final level as read.
                                if (d2 > 0 && d1 > 0) d1 = d1 - d2;
                                //ora divido la quota lim calc x quota max
                                sin = "";
                                if (node.Attributes.GetNamedItem("sp_lim_SLD") != null) sin = node.Attributes.GetNamedItem("sp_lim_SLD").Value;
                                d2 = func_converti_string_to_db(sin);
                                // The drift limit is divided by the storey height and rounded to a
                                // whole number. For example, levels 600 and 300 give a height of
                                // 300, and an SLD limit of 1500 then gives 5.
                                if (d2 > 0) d1 = System.Math.Round(d2 / d1, 0);
                            }
                            else
                            {
                                // Without a drift record, the ratio is taken from the seismic
                                // system name. The checks run in order and a later match wins, so
                                // a name containing both "murat" and "arm" gives 4, not 3.
                                sin = Progetto.Progetto_SistemiSismoResistente[Progetto.Progetto_SistemaSismoResistente];
                                if (sin.ToLower().Contains("murat")) d1 = 3;
                                if (sin.ToLower().Contains("c.a.")) d1 = 5;
                                if (sin.ToLower().Contains("arm")) d1 = 4;
                            }
                            // Ratios 5, 10, 3 and 4 tick boxes 99 to 102, and other values tick
                            // none. Text field 313 gets the ratio divided by 1000 followed by "h",
                            // so 5 becomes 0.005h, with the culture's decimal separator.
                            if (d1 == 5) nnList2[99].InnerText = "1";
                            if (d1 == 10) nnList2[100].InnerText = "1";
                            if (d1 == 3) nnList2[101].InnerText = "1";
                            if (d1 == 4) nnList2[102].InnerText = "1";
                            nnlist[313].InnerText = (d1 / 1000).ToString() + "h";

                        }
                        else
                        {
                            // With no drift check at all, boxes 95 and 97 are ticked in place of
                            // 96 and 98.
                            nnList2[95].InnerText = "1";
                            nnList2[97].InnerText = "1";
                        }

                        //*** PAG. 8 BUNKER            
                        prob.Add("Pag. 8 : indicare le verifiche o i provvedimenti adottati per le tamponature");
                        node = nodeRoot_project.SelectSingleNode("azioni_costruzione");
                        if (node != null)
                        {
                            // The infill box 104 is ticked only when the tamponature_prescr
                            // attribute of azioni_costruzione is exactly "1".
                            if (node.Attributes.GetNamedItem("tamponature_prescr") != null)
                                if (node.Attributes.GetNamedItem("tamponature_prescr").Value == "1") nnList2[104].InnerText = "1";
                        }

                        // Types below 2 skip the whole existing building section, which covers
                        // intervention type, masonry and concrete test data and knowledge level.
                        if (Progetto.Progetto_Tipo < 2)
                        {
                            //do nothing
                        }
                        else
                        {
                            // The project type name picks the intervention boxes by substring.
                            // "adeguam" ticks 107, "miglioram" 108 and "locale" 109.
                            sin = Progetto.Progetto_Tipi[Progetto.Progetto_Tipo].ToLower();
                            if (sin.Contains("adeguam")) nnList2[107].InnerText = "1";
                            if (sin.Contains("miglioram")) nnList2[108].InnerText = "1";
                            if (sin.Contains("locale")) nnList2[109].InnerText = "1";

                            // The first branch is empty, so the masonry data and the page 11
                            // analysis boxes are filled only when the seismic system name contains
                            // "murat".
                            if (!Progetto.Progetto_SistemiSismoResistente[Progetto.Progetto_SistemaSismoResistente].ToLower().Contains("murat"))
                            {
                            }
                            else
                            {
                                prob.Add("Pag. ) : EDIFICI IN MURATURA -> indicare se la struttura appartiene a una unità strutturale (aggregato)");

                                // The knowledge level is matched by the digits it contains. "1"
                                // ticks 110 and 113 to 115 and 122, "2" ticks 111 and 116 to 118
                                // and 123, and "3" ticks 112 and 119 to 121 and 124. Text holding
                                // two digits ticks both sets.
                                node = nodeRoot_input.SelectSingleNode("COEFFICIENTI_SICUREZZA_PARZIALI_MATERIALI/Livello_conoscenza");
                                if (node != null)
                                {
                                    sin = node.InnerText;
                                    if (sin.Contains("1"))
                                    {
                                        nnList2[110].InnerText = "1";
                                        nnList2[113].InnerText = "1";
                                        nnList2[114].InnerText = "1";
                                        nnList2[115].InnerText = "1";
                                        nnList2[122].InnerText = "1";
                                    }
                                    if (sin.Contains("2"))
                                    {
                                        nnList2[111].InnerText = "1";
                                        nnList2[116].InnerText = "1";
                                        nnList2[117].InnerText = "1";
                                        nnList2[118].InnerText = "1";
                                        nnList2[123].InnerText = "1";
                                    }
                                    if (sin.Contains("3"))
                                    {
                                        nnList2[112].InnerText = "1";
                                        nnList2[119].InnerText = "1";
                                        nnList2[120].InnerText = "1";
                                        nnList2[121].InnerText = "1";
                                        nnList2[124].InnerText = "1";
                                    }
                                }

                                i = 0;
                                // Up to four masonry materials are copied, each into its own fixed
                                // set of fields, in the order the XPath returns them. A fifth or
                                // later material is ignored. The XPath runs again for each entry.
                                h = nodeRoot_input.SelectNodes("MATERIALI/MURATURA/muratura").Count;
                                if (h > 0)
                                {
                                    node = nodeRoot_input.SelectNodes("MATERIALI/MURATURA/muratura")[0];

                                    sin = "";
                                    if (node.Attributes.GetNamedItem("Descrizione_Estesa") != null) sin = node.Attributes.GetNamedItem("Descrizione_Estesa").Value;
                                    // An entry is copied only when it has a Malta_Buona attribute.
                                    // Its extended description goes to two text fields, followed
                                    // by strength, moduli, weight and the seven quality
                                    // attributes.
                                    if (node.Attributes.GetNamedItem("Malta_Buona") != null)
                                    {
                                        nnlist[345].InnerText = sin;       //irregolari
                                        nnlist[346].InnerText = sin;         //in mattoni pieni

                                        if (node.Attributes.GetNamedItem("fm") != null) nnlist[322].InnerText = node.Attributes.GetNamedItem("fm").Value;               //tipo A fm
                                        if (node.Attributes.GetNamedItem("tau0") != null) nnlist[323].InnerText = node.Attributes.GetNamedItem("tau0").Value;               //tipo A tau0
                                        if (node.Attributes.GetNamedItem("ModE") != null) nnlist[324].InnerText = node.Attributes.GetNamedItem("ModE").Value;               //tipo A Moduli E
                                        if (node.Attributes.GetNamedItem("ModG") != null) nnlist[325].InnerText = node.Attributes.GetNamedItem("ModG").Value;               //tipo A Modulo G
                                        if (node.Attributes.GetNamedItem("Peso") != null) nnlist[326].InnerText = node.Attributes.GetNamedItem("Peso").Value;               //tipo A Peso


                                        if (node.Attributes.GetNamedItem("Malta_Buona") != null) nnlist[350].InnerText = node.Attributes.GetNamedItem("Malta_Buona").Value;               //Malta_Buona
                                        if (node.Attributes.GetNamedItem("Giunti_Sottili") != null) nnlist[351].InnerText = node.Attributes.GetNamedItem("Giunti_Sottili").Value;           //Giunti_Sottili
                                        if (node.Attributes.GetNamedItem("Ricorsi_Listat") != null) nnlist[352].InnerText = node.Attributes.GetNamedItem("Ricorsi_Listat").Value;           //Ricorsi_Listat
                                        if (node.Attributes.GetNamedItem("Conness_Trasvers") != null) nnlist[353].InnerText = node.Attributes.GetNamedItem("Conness_Trasvers").Value;           //Conness_Trasvers
                                        if (node.Attributes.GetNamedItem("Nucleo_Scadente") != null) nnlist[354].InnerText = node.Attributes.GetNamedItem("Nucleo_Scadente").Value;               //Nucleo_Scadente
                                        if (node.Attributes.GetNamedItem("Iniezion_Leganti") != null) nnlist[355].InnerText = node.Attributes.GetNamedItem("Iniezion_Leganti").Value;            //IniezioneLeganti
                                        if (node.Attributes.GetNamedItem("Intonaco_Armato") != null) nnlist[356].InnerText = node.Attributes.GetNamedItem("Intonaco_Armato").Value;               //Inton_Armato
                                    }
                                }

                                if (h > 1)
                                {
                                    // The second masonry material uses fields 344 and 347 for its
                                    // description, 327 to 331 for its mechanical values and 357 to
                                    // 363 for its quality flags.
                                    node = nodeRoot_input.SelectNodes("MATERIALI/MURATURA/muratura")[1];

                                    sin = "";
                                    if (node.Attributes.GetNamedItem("Descrizione_Estesa") != null) sin = node.Attributes.GetNamedItem("Descrizione_Estesa").Value;
                                    if (node.Attributes.GetNamedItem("Malta_Buona") != null)
                                    {
                                        nnlist[344].InnerText = sin;            //irregolari
                                        nnlist[347].InnerText = sin;            //in mattoni semipieni

                                        if (node.Attributes.GetNamedItem("fm") != null) nnlist[327].InnerText = node.Attributes.GetNamedItem("fm").Value;               //tipo A fm
                                        if (node.Attributes.GetNamedItem("tau0") != null) nnlist[328].InnerText = node.Attributes.GetNamedItem("tau0").Value;               //tipo A tau0
                                        if (node.Attributes.GetNamedItem("ModE") != null) nnlist[329].InnerText = node.Attributes.GetNamedItem("ModE").Value;               //tipo A Moduli E
                                        if (node.Attributes.GetNamedItem("ModG") != null) nnlist[330].InnerText = node.Attributes.GetNamedItem("ModG").Value;               //tipo A Modulo G
                                        if (node.Attributes.GetNamedItem("Peso") != null) nnlist[331].InnerText = node.Attributes.GetNamedItem("Peso").Value;               //tipo A Peso

                                        if (node.Attributes.GetNamedItem("Malta_Buona") != null) nnlist[357].InnerText = node.Attributes.GetNamedItem("Malta_Buona").Value;               //Malta_Buona
                                        if (node.Attributes.GetNamedItem("Giunti_Sottili") != null) nnlist[358].InnerText = node.Attributes.GetNamedItem("Giunti_Sottili").Value;           //Giunti_Sottili
                                        if (node.Attributes.GetNamedItem("Ricorsi_Listat") != null) nnlist[359].InnerText = node.Attributes.GetNamedItem("Ricorsi_Listat").Value;           //Ricorsi_Listat
                                        if (node.Attributes.GetNamedItem("Conness_Trasvers") != null) nnlist[360].InnerText = node.Attributes.GetNamedItem("Conness_Trasvers").Value;           //Conness_Trasvers
                                        if (node.Attributes.GetNamedItem("Nucleo_Scadente") != null) nnlist[361].InnerText = node.Attributes.GetNamedItem("Nucleo_Scadente").Value;               //Nucleo_Scadente
                                        if (node.Attributes.GetNamedItem("Iniezion_Leganti") != null) nnlist[362].InnerText = node.Attributes.GetNamedItem("Iniezion_Leganti").Value;            //IniezioneLeganti
                                        if (node.Attributes.GetNamedItem("Intonaco_Armato") != null) nnlist[363].InnerText = node.Attributes.GetNamedItem("Intonaco_Armato").Value;               //Inton_Armato
                                    }
                                }
                                if (h > 2)
                                {
                                    // The third material's field order differs from the others.
                                    // Its injection flag goes to 364, placed before 365 to 370,
                                    // and its description goes to 343 and 349.
                                    node = nodeRoot_input.SelectNodes("MATERIALI/MURATURA/muratura")[2];

                                    sin = "";
                                    sin = "";
                                    if (node.Attributes.GetNamedItem("Descrizione_Estesa") != null) sin = node.Attributes.GetNamedItem("Descrizione_Estesa").Value;
                                    if (node.Attributes.GetNamedItem("Malta_Buona") != null)
                                    {
                                        nnlist[343].InnerText = sin;
                                        nnlist[349].InnerText = sin;       

                                        if (node.Attributes.GetNamedItem("fm") != null) nnlist[332].InnerText = node.Attributes.GetNamedItem("fm").Value;               //tipo A fm
                                        if (node.Attributes.GetNamedItem("tau0") != null) nnlist[333].InnerText = node.Attributes.GetNamedItem("tau0").Value;               //tipo A tau0
                                        if (node.Attributes.GetNamedItem("ModE") != null) nnlist[334].InnerText = node.Attributes.GetNamedItem("ModE").Value;               //tipo A Moduli E
                                        if (node.Attributes.GetNamedItem("ModG") != null) nnlist[335].InnerText = node.Attributes.GetNamedItem("ModG").Value;               //tipo A Modulo G
                                        if (node.Attributes.GetNamedItem("Peso") != null) nnlist[336].InnerText = node.Attributes.GetNamedItem("Peso").Value;               //tipo A Peso

                                        if (node.Attributes.GetNamedItem("Malta_Buona") != null) nnlist[365].InnerText = node.Attributes.GetNamedItem("Malta_Buona").Value;               //Malta_Buona
                                        if (node.Attributes.GetNamedItem("Giunti_Sottili") != null) nnlist[366].InnerText = node.Attributes.GetNamedItem("Giunti_Sottili").Value;           //Giunti_Sottili
                                        if (node.Attributes.GetNamedItem("Ricorsi_Listat") != null) nnlist[367].InnerText = node.Attributes.GetNamedItem("Ricorsi_Listat").Value;           //Ricorsi_Listat
                                        if (node.Attributes.GetNamedItem("Conness_Trasvers") != null) nnlist[368].InnerText = node.Attributes.GetNamedItem("Conness_Trasvers").Value;           //Conness_Trasvers
                                        if (node.Attributes.GetNamedItem("Nucleo_Scadente") != null) nnlist[369].InnerText = node.Attributes.GetNamedItem("Nucleo_Scadente").Value;            //Nucleo_Scadente
                                        if (node.Attributes.GetNamedItem("Iniezion_Leganti") != null) nnlist[364].InnerText = node.Attributes.GetNamedItem("Iniezion_Leganti").Value;            //IniezioneLeganti
                                        if (node.Attributes.GetNamedItem("Intonaco_Armato") != null) nnlist[370].InnerText = node.Attributes.GetNamedItem("Intonaco_Armato").Value;               //Inton_Armato
                                    }
                                }
                                if (h > 3)
                                {
                                    // The fourth material puts its description in 342 and 348, its
                                    // mechanical values in 337 to 341, its injection flag in 371
                                    // and its remaining flags in 372 to 377.
                                    node = nodeRoot_input.SelectNodes("MATERIALI/MURATURA/muratura")[3];

                                    sin = "";
                                    sin = "";
                                    if (node.Attributes.GetNamedItem("Descrizione_Estesa") != null) sin = node.Attributes.GetNamedItem("Descrizione_Estesa").Value;
                                    if (node.Attributes.GetNamedItem("Malta_Buona") != null)
                                    {
                                        nnlist[342].InnerText = sin;
                                        nnlist[348].InnerText = sin;            //in mattoni semipieni 2

                                        if (node.Attributes.GetNamedItem("fm") != null) nnlist[337].InnerText = node.Attributes.GetNamedItem("fm").Value;               //tipo A fm
                                        if (node.Attributes.GetNamedItem("tau0") != null) nnlist[338].InnerText = node.Attributes.GetNamedItem("tau0").Value;               //tipo A tau0
                                        if (node.Attributes.GetNamedItem("ModE") != null) nnlist[339].InnerText = node.Attributes.GetNamedItem("ModE").Value;               //tipo A Moduli E
                                        if (node.Attributes.GetNamedItem("ModG") != null) nnlist[340].InnerText = node.Attributes.GetNamedItem("ModG").Value;               //tipo A Modulo G
                                        if (node.Attributes.GetNamedItem("Peso") != null) nnlist[341].InnerText = node.Attributes.GetNamedItem("Peso").Value;               //tipo A Peso

                                        if (node.Attributes.GetNamedItem("Malta_Buona") != null) nnlist[372].InnerText = node.Attributes.GetNamedItem("Malta_Buona").Value;               //Malta_Buona
                                        if (node.Attributes.GetNamedItem("Giunti_Sottili") != null) nnlist[373].InnerText = node.Attributes.GetNamedItem("Giunti_Sottili").Value;           //Giunti_Sottili
                                        if (node.Attributes.GetNamedItem("Ricorsi_Listat") != null) nnlist[374].InnerText = node.Attributes.GetNamedItem("Ricorsi_Listat").Value;           //Ricorsi_Listat
                                        if (node.Attributes.GetNamedItem("Conness_Trasvers") != null) nnlist[375].InnerText = node.Attributes.GetNamedItem("Conness_Trasvers").Value;           //Conness_Trasvers
                                        if (node.Attributes.GetNamedItem("Nucleo_Scadente") != null) nnlist[376].InnerText = node.Attributes.GetNamedItem("Nucleo_Scadente").Value;            //Nucleo_Scadente
                                        if (node.Attributes.GetNamedItem("Iniezion_Leganti") != null) nnlist[371].InnerText = node.Attributes.GetNamedItem("Iniezion_Leganti").Value;               //IniezioneLeganti
                                        if (node.Attributes.GetNamedItem("Intonaco_Armato") != null) nnlist[377].InnerText = node.Attributes.GetNamedItem("Intonaco_Armato").Value;               //Inton_Armato
                                    }
                                }

                                //*** Pagina 11 BUNKER          
                                sin = Progetto.Calcolo_TipiAnalisi[Progetto.Calcolo_TipoAnalisi];
                                // On page 11, a non-linear or pushover analysis ticks box 125, and
                                // any other ticks 126. This match is case-sensitive on the
                                // unlowered name.
                                if (sin.Contains("push") || sin.Contains("non lin"))
                                {
                                    nnList2[125].InnerText = "1";
                                }
                                else
                                {
                                    nnList2[126].InnerText = "1";
                                }

                            }

                            //livello di conoscenza e fattori di confidenza
                            node = nodeRoot_input.SelectSingleNode("COEFFICIENTI_SICUREZZA_PARZIALI_MATERIALI/Livello_conoscenza");
                            // For every existing building type, masonry or not, the knowledge
                            // level ticks the confidence factor boxes, with the same digit rule.
                            // "1" ticks 131 to 134 and 143, "2" ticks 135 to 138 and 144, and "3"
                            // ticks 139 to 142 and 145.
                            if (node != null)
                            {
                                sin = node.InnerText;
                                if (sin.Contains("1"))
                                {
                                    nnList2[131].InnerText = "1";
                                    nnList2[132].InnerText = "1";
                                    nnList2[133].InnerText = "1";
                                    nnList2[134].InnerText = "1";
                                    nnList2[143].InnerText = "1";
                                }
                                if (sin.Contains("2"))
                                {
                                    nnList2[135].InnerText = "1";
                                    nnList2[136].InnerText = "1";
                                    nnList2[137].InnerText = "1";
                                    nnList2[138].InnerText = "1";
                                    nnList2[144].InnerText = "1";
                                }
                                if (sin.Contains("3"))
                                {
                                    nnList2[139].InnerText = "1";
                                    nnList2[140].InnerText = "1";
                                    nnList2[141].InnerText = "1";
                                    nnList2[142].InnerText = "1";
                                    nnList2[145].InnerText = "1";
                                }
                            }

                            //calcestruzzo da provini
                            i = 0;
                            prob.Add("Pag. 11 : in automatico sono inseriti solo i materiali c.a. esistenti con classe cls = PROVINI");
                            // Only CA materials whose Classe_CLS is exactly "PROV" are selected,
                            // so the rewrite below always labels them "PROVINI". Up to four are
                            // copied.
                            h = nodeRoot_input.SelectNodes("MATERIALI/CA/materiale[@Classe_CLS='PROV']").Count;
                            if (h > 0)
                            {
                                node = nodeRoot_input.SelectNodes("MATERIALI/CA/materiale[@Classe_CLS='PROV']")[0];

                                sin = "";
                                if (node.Attributes.GetNamedItem("Classe_CLS") != null) sin = node.Attributes.GetNamedItem("Classe_CLS").Value;
                                if (sin.ToLower().Contains("prov")) sin = "PROVINI";

                                temp = "";
                                if (node.Attributes.GetNamedItem("elemento") != null) temp = node.Attributes.GetNamedItem("elemento").Value;
                                // The element name has its last letter replaced by "i" and is
                                // appended after a dash, so "pilastro" gives "PROVINI - pilastri".
                                if (temp != "") temp = " - " + temp.Substring(0, temp.Length - 1) + "i";
                                sin = sin + temp;

                                nnlist[388].InnerText = sin;

                                sin = "";
                                if (node.Attributes.GetNamedItem("fck") != null) sin = node.Attributes.GetNamedItem("fck").Value;
                                d1 = func_converti_string_to_db(sin);
                                // fck is divided by 0.83 and rounded to one decimal, so 25 gives
                                // 30.1. The value is written only when the result is positive.
                                d1 = System.Math.Round(d1 / 0.83, 1);
                                if (d1 > 0)
                                {
                                    sin = d1.ToString();
                                    nnlist[391].InnerText = sin;
                                }

                                //acciaio da calcestruzzo
                                sin = "";
                                // The steel class is copied with the same "prov" rewrite, and fyk
                                // is copied as raw text.
                                if (node.Attributes.GetNamedItem("Classe_Acciaio") != null) sin = node.Attributes.GetNamedItem("Classe_Acciaio").Value;
                                if (sin.ToLower().Contains("prov")) sin = "PROVINI";
                                nnlist[392].InnerText = sin;

                                sin = "";
                                if (node.Attributes.GetNamedItem("fyk") != null) sin = node.Attributes.GetNamedItem("fyk").Value;
                                nnlist[393].InnerText = sin;

                            }

                            if (h > 1)
                            {
                                // The second test concrete fills fields 389 and 394 to 396.
                                node = nodeRoot_input.SelectNodes("MATERIALI/CA/materiale[@Classe_CLS='PROV']")[1];

                                sin = "";
                                if (node.Attributes.GetNamedItem("Classe_CLS") != null) sin = node.Attributes.GetNamedItem("Classe_CLS").Value;
                                if (sin.ToLower().Contains("prov")) sin = "PROVINI";

                                temp = "";
                                if (node.Attributes.GetNamedItem("elemento") != null) temp = node.Attributes.GetNamedItem("elemento").Value;
                                if (temp != "") temp = " - " + temp.Substring(0, temp.Length - 1) + "i";
                                sin = sin + temp;

                                nnlist[389].InnerText = sin;

                                sin = "";
                                if (node.Attributes.GetNamedItem("fck") != null) sin = node.Attributes.GetNamedItem("fck").Value;
                                d1 = func_converti_string_to_db(sin);
                                d1 = System.Math.Round(d1 / 0.83, 1);
                                if (d1 > 0)
                                {
                                    nnlist[394].InnerText = d1.ToString();
                                }

                                //acciaio da calcestruzzo
                                sin = "";
                                if (node.Attributes.GetNamedItem("Classe_Acciaio") != null) sin = node.Attributes.GetNamedItem("Classe_Acciaio").Value;
                                if (sin.ToLower().Contains("prov")) sin = "PROVINI";
                                nnlist[395].InnerText = sin;

                                sin = "";
                                if (node.Attributes.GetNamedItem("fyk") != null) sin = node.Attributes.GetNamedItem("fyk").Value;
                                nnlist[396].InnerText = sin;
                            } 
                            if (h > 2)
                            {
                                // The third test concrete fills 387 and 397 to 399. Its strength
                                // goes to 398, after its steel class in 397, not before it.
                                node = nodeRoot_input.SelectNodes("MATERIALI/CA/materiale[@Classe_CLS='PROV']")[2];

                                sin = "";
                                if (node.Attributes.GetNamedItem("Classe_CLS") != null) sin = node.Attributes.GetNamedItem("Classe_CLS").Value;
                                if (sin.ToLower().Contains("prov")) sin = "PROVINI";

                                temp = "";
                                if (node.Attributes.GetNamedItem("elemento") != null) temp = node.Attributes.GetNamedItem("elemento").Value;
                                if (temp != "") temp = " - " + temp.Substring(0, temp.Length - 1) + "i";
                                sin = sin + temp;

                                nnlist[387].InnerText = sin;

                                sin = "";
                                if (node.Attributes.GetNamedItem("fck") != null) sin = node.Attributes.GetNamedItem("fck").Value;
                                d1 = func_converti_string_to_db(sin);
                                d1 = System.Math.Round(d1 / 0.83, 1);
                                if (d1 > 0)
                                {
                                    nnlist[398].InnerText = d1.ToString();
                                }

                                //acciaio da calcestruzzo
                                sin = "";
                                if (node.Attributes.GetNamedItem("Classe_Acciaio") != null) sin = node.Attributes.GetNamedItem("Classe_Acciaio").Value;
                                if (sin.ToLower().Contains("prov")) sin = "PROVINI";
                                nnlist[397].InnerText = sin;

                                sin = "";
                                if (node.Attributes.GetNamedItem("fyk") != null) sin = node.Attributes.GetNamedItem("fyk").Value;
                                nnlist[399].InnerText = sin;
                            }
                            if (h > 3)
                            {
                                // The fourth test concrete fills 390 and 400 to 402, with its
                                // strength in 401.
                                node = nodeRoot_input.SelectNodes("MATERIALI/CA/materiale[@Classe_CLS='PROV']")[3];

                                sin = "";
                                if (node.Attributes.GetNamedItem("Classe_CLS") != null) sin = node.Attributes.GetNamedItem("Classe_CLS").Value;
                                if (sin.ToLower().Contains("prov")) sin = "PROVINI";

                                temp = "";
                                if (node.Attributes.GetNamedItem("elemento") != null) temp = node.Attributes.GetNamedItem("elemento").Value;
                                if (temp != "") temp = " - " + temp.Substring(0, temp.Length - 1) + "i";
                                sin = sin + temp;

                                nnlist[390].InnerText = sin;

                                sin = "";
                                if (node.Attributes.GetNamedItem("fck") != null) sin = node.Attributes.GetNamedItem("fck").Value;
                                d1 = func_converti_string_to_db(sin);
                                d1 = System.Math.Round(d1 / 0.83, 1);
                                if (d1 > 0)
                                {
                                    nnlist[401].InnerText = d1.ToString();
                                }

                                //acciaio da calcestruzzo
                                sin = "";
                                if (node.Attributes.GetNamedItem("Classe_Acciaio") != null) sin = node.Attributes.GetNamedItem("Classe_Acciaio").Value;
                                if (sin.ToLower().Contains("prov")) sin = "PROVINI";
                                nnlist[400].InnerText = sin;

                                sin = "";
                                if (node.Attributes.GetNamedItem("fyk") != null) sin = node.Attributes.GetNamedItem("fyk").Value;
                                nnlist[402].InnerText = sin;
                            }

                            // Boxes 150 and 151 are ticked for every existing building type,
                            // whatever data were found above.
                            nnList2[150].InnerText = "1";
                            nnList2[151].InnerText = "1";

                        }

                        // Boxes 152 to 158 are ticked on every run that reaches this point,
                        // whatever the project data.
                        nnList2[153].InnerText = "1";
                        nnList2[152].InnerText = "1";
                        nnList2[155].InnerText = "1";
                        nnList2[156].InnerText = "1";
                        nnList2[157].InnerText = "1";
                        nnList2[158].InnerText = "1";
                        nnList2[154].InnerText = "1";

                        //**** PAG. 12 BUNKER          
                        try
                        {
                            // Fixed texts are written here: a software name, a release prefix, a
                            // company name and pointers to other attached reports. The empty catch
                            // keeps a template with fewer text fields from stopping the save.
                            nnlist[419].InnerText = "CDSWin";
                            prob.Add("Pag. 12 : indicare la versione di CDS utilizzata");
                            nnlist[418].InnerText = "Rel. ";
                            nnlist[417].InnerText = "S.T.S. srl";
                            nnlist[411].InnerText = "Vedi allegato 'Relazione di cui al punto 10.2'";
                            nnlist[413].InnerText = "Vedi allegato 'Relazione Tecnico Illustrativa - Sintesi dei risultati'";
                            nnlist[408].InnerText = "Vedi allegato 'Relazione di cui al punto 10.2'";
                            nnlist[405].InnerText = "Vedi allegato 'Relazione di cui al punto 10.2'";
                            nnlist[406].InnerText = "Vedi allegato 'Relazione di cui al punto 10.2'";
                        }
                        catch { }

                        prob.Add("Pag. 12 : indicare se è stata fatta una verifica manuale secondo il punto 10.2 F");
                        // These notes list what cannot be derived from the files. They reach the
                        // report only if no exception stops the method before its end.
                        prob.Add("Pag. 12 : impossibile determinare il minimo coeff. di sicurezza (Rd/Ed)\n      - nota: se tutte le verifiche sono soddisfatte sicuramente tale valore sarà > 1 (es. 1.28) \n      - Il coeff. di sicurezza minimo per le nuove costruzioni è 1.");


                        // The edited datasets node is serialized to UTF-8 bytes, because
                        // FillXfaForm reads the data from a stream.
                        byte[] bb = System.Text.Encoding.UTF8.GetBytes(xfa.DatasetsNode.InnerXml);
                        System.IO.MemoryStream ms = new System.IO.MemoryStream();

                        using ( ms = new System.IO.MemoryStream(bb) )
                        {                            
                            // FillXfaForm replaces the form's data with the stream content, so
                            // every edit made to the nnlist and nnList2 nodes takes effect only at
                            // this step.
                            af.Xfa.FillXfaForm(ms);
                        }
                        // The stamper must be closed to write the output, with flattening off so
                        // the fields stay editable. The reader is closed first, but the stamper
                        // still writes from it, so this order is kept.
                        reader.Close();
                        stamper.FormFlattening = false;
                        stamper.Close();
                        ms.Close();

                        // The saved file is opened with the program that Windows associates with
                        // PDF files.
                        System.Diagnostics.Process.Start(strFile_dest);
                    }
                }
            }
            catch (System.Exception ee)
            {
                // Any exception from the PDF work or from a bad field index ends the filling.
                // Nothing after the failing step is written, and the report gets no notes beyond
                // those shown here.
                MessageBox.Show("Impossibile compilare l'Allegato B.\n Verificare che il file non sia già aperto.\n\n" + ee.Message);
            }
            finally { inStream.Dispose(); }

            // The cursor is restored only on this path, after both success and a caught error.
            this.Cursor = Cursors.Default;

            foreach (string ff in prob)
            {
                // Each collected note goes on its own line under the RTB1 header, in the order the
                // form sections were processed.
                RTB1.Text += (ff + "\n");
            }
        }
    }
}
