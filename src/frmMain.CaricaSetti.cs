/*
 * Reads a text report of element checks and records in two XML files how many wall elements and
 * linking beams pass, grouped by limit state. The file at fileCDS_setti is first turned by
 * file_RTF_txt into a randomly named .dat text file in DirTmp, and that file is then scanned line
 * by line. Each wall or beam header line opens a block of table rows, and each row is counted as
 * passing or failing. The results go as murtag and trave nodes under ROOT/VERIFICHE of the XML at
 * fileCDSxml_output and are totalled per limit-state group. They are then copied as categ/item
 * summary nodes under PG/CDS_OUTPUT/VERIFICHE of the XML at fileXML_PG, and both files are saved;
 * a missing input file ends the work with a message box.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace briraDor
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// The method takes no arguments and returns nothing. It works only through form fields
        /// (fileCDS_setti, DirTmp, fileCDSxml_output, fileXML_PG) and reports problems only through
        /// message boxes, so a caller cannot tell from the call whether either XML file was
        /// updated.
        /// </summary>
        private void file_carica_dati_output_setti()
        {
            string fileRTF = fileCDS_setti;
            string ftmp = filetxt_temp;
            Random rnd = new Random();
            // The temporary text file is named from a non-negative random integer plus .dat inside
            // DirTmp, so the filetxt_temp value read just above is replaced before it is used.
            ftmp = DirTmp + "\\" + rnd.Next().ToString() + ".dat";
            // When file_RTF_txt returns false, the method ends here without opening or changing
            // either XML file.
            if (!file_RTF_txt(fileRTF, ftmp))
                return;
            string fileIN = ftmp;
            StreamReader file_in;
            Exception ex;
            string str = "";
            string sx;
            double verihor = 0;
            double b = 1000;
            double b1 = 0;
            double hp = 10000;
            double hm = 10000;
            double hl = 10000;
            string m1 = "";
            int m2 = 0;
            int m3 = 0;
            bool zz = true;
            int pp = 0;

            bool loopa = true;
            XmlDocument xoDoc;
            XmlNode xoRetValue, xoNodeVERIFICHE, xoNode, xoNodeCategoria;
            XmlNode xoNode2;

            XmlDocument inoutsetti;
            XmlNode ConSito;
            XmlNode RootINPUT, NODE_Input, NODE_OUTPUT, INPUT_SLUe, INPUT_SLUv;
            string sv = "";
            double hi, hg, hu, hv;
            int c, j, b2;
            double isist, wsismedio, wsismagg,
                   wsismax, wsismin, Cinstab,
                   ovinstab, overr, umax, umin, uvres,
                   udmax, udmin, dX, dY;
            string TIPOPannello, RogaAltezza;
            XmlNode RootOUTPUT;
            XmlNodeList reactionNodeList;
            string s2p2, s2, s3;
            XmlNodeList xnl;
            XmlNode xn;
            string xatt1;
            string[] signn;
            XmlNodeList TBOutFondaz;
            XmlNode tabout_Fond_x_sol, tabout_Fond_x_Sito;
            string verif, tot, ua;



            // ff is the converted text file; if it does not exist, the method only shows a warning
            // and does nothing else.
            string ff = fileIN;
            if (!System.IO.File.Exists(ff))
                MessageBox.Show("Impossibile leggere il file " + ff, "warning");
            else
            {
                // This open-and-close pass is outside any try block, so a file that exists but
                // cannot be opened throws out of the method here, before any XML is loaded.
                using (file_in = new StreamReader(ff)) { file_in.Close(); file_in.Dispose(); }
                // The reader left in file_in feeds the parse loop below and is closed in that
                // loop's finally block.
                file_in = new StreamReader(ff); try { file_in = new StreamReader(ff); } catch (Exception e) { ex = e; MessageBox.Show("impossibile aprire il temp per dati output CDS. \n" + ex.Message); }
                str = "";
                verihor = 0;
                b = 1000;
                b1 = 0;
                hp = 10000;
                hm = 10000;
                hl = 10000;
                m1 = "";
                m2 = 0;
                m3 = 0;
                zz = true;
                pp = 0;

                loopa = true;
                xoDoc = new XmlDocument();
                string ffx = fileCDSxml_output;
                if (!System.IO.File.Exists(ffx))
                    MessageBox.Show("Impossibile leggere i dati di verifica dei muri a taglio/muratura armata.\n File output mancante");
                else
                {
                    // Load is not wrapped in a try, so a malformed output XML file ends the method
                    // with an exception rather than a message box.
                    xoDoc.Load(ffx);
                    // The output document must have a ROOT element; without it nothing is parsed
                    // or saved.
                    xoRetValue = xoDoc.SelectSingleNode("ROOT");
                    if (xoRetValue == null)
                        MessageBox.Show("Impossibile leggere i dati di verifica dei muri a taglio/muratura armata.\n File output mancante: err 99635a");
                    else
                    {
                        inoutsetti = new XmlDocument();
                        // The PG file is the second document written by this method; without it
                        // the report is not parsed at all.
                        ffx = fileXML_PG;
                        if (!System.IO.File.Exists(ffx))
                            MessageBox.Show("Attenzione! File PG non caricato! \n rif. 106u");
                        else
                        {

                            inoutsetti.Load(ffx);
                            // The path PG/CDS_OUTPUT/VERIFICHE is built on demand one level at a
                            // time, so the summary code at the end can append to xoNodeVERIFICHE
                            // without null checks.
                            XmlNode xoRetValue_PG = inoutsetti.SelectSingleNode("PG");
                            if (xoRetValue_PG == null)
                            {
                                xoRetValue_PG = inoutsetti.CreateElement("PG");
                                inoutsetti.AppendChild(xoRetValue_PG);
                            }
                            XmlNode xoRetValue_CDSout = xoRetValue_PG.SelectSingleNode("CDS_OUTPUT");
                            if (xoRetValue_CDSout == null)
                            {
                                xoRetValue_CDSout = inoutsetti.CreateElement("CDS_OUTPUT");
                                xoRetValue_PG.AppendChild(xoRetValue_CDSout);
                            }

                            xoNodeVERIFICHE = xoRetValue_CDSout.SelectSingleNode("VERIFICHE");
                            if (xoNodeVERIFICHE == null)
                            {
                                // level, nome and descrizione are set only when VERIFICHE is first
                                // created; an existing VERIFICHE node keeps the attributes it
                                // already has.
                                xoNodeVERIFICHE = inoutsetti.CreateElement("VERIFICHE");
                                xoRetValue_CDSout.AppendChild(xoNodeVERIFICHE);
                                ((XmlElement)xoNodeVERIFICHE).SetAttribute("level", "categ");
                                ((XmlElement)xoNodeVERIFICHE).SetAttribute("nome", "Risultati Verifiche CDS ");
                                ((XmlElement)xoNodeVERIFICHE).SetAttribute("descrizione", "Risultati delle Verifiche CDS");

                            }

                            // ROOT/VERIFICHE in the output document is the parent of all
                            // VERIFICA_MurTag and VERIFICA_TraviCollMurTag groups built below.
                            xoNode2 = xoRetValue.SelectSingleNode("VERIFICHE");
                            if (xoNode2 == null)
                            {
                                xoNode2 = xoDoc.CreateElement("VERIFICHE");
                                xoRetValue.AppendChild(xoNode2);
                            }

                            ffx = "";

                            int n1 = 0;
                            int n2 = 0;
                            int n3 = 0;
                            double hu1 = 0.0;
                            double hu2 = 0.0;
                            double hp1 = 10000.0;
                            double hp2 = 10000.0;
                            double hp3 = 10000.0;
                            string xnome = "";
                            string val = "";

                            // The wait cursor set here is put back only after both saves at the
                            // end of this block.
                            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                            //  Rimuovi le sezioni verifiche 
                            foreach (Object oNode_Verific in xoNode2.SelectNodes("VERIFICA_MurTag"))
                            {
                                // Existing VERIFICA_MurTag groups are removed so that the wall
                                // results come only from this report and are not added to murtag
                                // nodes from an earlier run.
                                xoNode = (XmlNode)oNode_Verific;
                                xoNode.ParentNode.RemoveChild(xoNode);
                            }
                            // Both summary categories in the PG file are removed here because they
                            // are rebuilt from scratch further down whenever matching groups
                            // exist.
                            foreach (XmlNode xoVer in xoNodeVERIFICHE.SelectNodes("Verifiche_MurTag|Verifiche_TraviCollMurTag"))
                                xoNodeVERIFICHE.RemoveChild(xoVer);

                            try
                            {
                                // The loop reads the report one line at a time. A header line
                                // starts a block that is consumed inside the loop, and any other
                                // line is passed over by the read at the bottom.
                                str = file_in.ReadLine();
                                while (str != null)
                                {
                                    // A wall header must contain MEGA-ELEMENTO and AZIONI but not
                                    // COLLEGAMENTO, which keeps beam headers out of this branch.
                                    if (str.Contains("MEGA-ELEMENTO") && str.Contains("AZIONI") && !str.Contains("COLLEGAMENTO"))//MURI IN GENERALE
                                    {
                                        m1 = "";
                                        xnome = "";
                                        // The limit-state tests run in order and each match
                                        // overwrites the one before. A header carrying several
                                        // tags keeps the last match, with S.L.U. winning over all;
                                        // a header with none gets an empty SL and a group of its
                                        // own.
                                        if (str.Contains("S.L.D.") || str.Contains("SLD")) xnome = "SLD";
                                        if (str.Contains("S.L.V.") || str.Contains("SLV")) xnome = "SLV";
                                        if (str.Contains("S.L.C.") || str.Contains("SLC")) xnome = "SLC";
                                        if (str.Contains("S.L.E.") || str.Contains("SLE")) xnome = "SLE";
                                        if (str.Contains("S.L.U.")) xnome = "SLU";
                                        // There is one VERIFICA_MurTag group per SL value, so
                                        // every header with the same limit state adds its murtag
                                        // node to the same group.
                                        xoNode = xoNode2.SelectSingleNode("VERIFICA_MurTag[@SL=\"" + xnome + "\"]");
                                        {
                                            if (xoNode == null)
                                            {
                                                xoNode = xoDoc.CreateElement("VERIFICA_MurTag");
                                                xoNode2.AppendChild(xoNode);
                                                ((XmlElement)xoNode).SetAttribute("SL", xnome);
                                            }
                                        }
                                        // A new murtag node is appended for every wall header,
                                        // even if the same element number already appeared under
                                        // this limit state.
                                        xoNodeCategoria = xoDoc.CreateElement("murtag");
                                        xoNode.AppendChild(xoNodeCategoria);
                                        sx = str;
                                        string[] aa = sx.Split('\t');
                                        pp = 0;
                                        // When the line starts with a tab, the first field is
                                        // blank and pp moves to the next field. The same pp also
                                        // shifts which dash-separated piece is read below.
                                        if (aa[0].Trim() == "")
                                            pp = 1;
                                        m1 = aa[0 + pp];
                                        // Example with pp 0: the field 'MEGA-ELEMENTO Nro: 12 -
                                        // GR. QUOTE: 3' splits into 'MEGA', 'ELEMENTO Nro: 12 '
                                        // and ' GR. QUOTE: 3'. Piece 1, stripped of ELEMENTO, Nro
                                        // and ':', gives elemento 12. A field with too few dashes
                                        // throws, and the catch below then stops parsing.
                                        string[] n11 = m1.Split('-');
                                        m1 = n11[1 + pp].Trim();
                                        m1 = m1.Replace("ELEMENTO", "").Trim();
                                        m1 = m1.Replace("Nro", "").Trim();
                                        m1 = m1.Replace(":", "").Trim();
                                        ((XmlElement)xoNodeCategoria).SetAttribute("elemento", m1);

                                        // Piece 2 without its GR. QUOTE: label gives gr_quote; in
                                        // the example above it is 3.
                                        m1 = n11[2 + pp].Trim();
                                        m1 = m1.Replace("GR. QUOTE:", "").Trim();
                                        ((XmlElement)xoNodeCategoria).SetAttribute("gr_quote", m1);


                                        // The three lines after the header are table headings, so
                                        // the fourth read returns the first data row.
                                        str = file_in.ReadLine();//salta 
                                        str = file_in.ReadLine();//NUM | INCIDENZA | SOLL. AGENTE | |     VERIFICA 
                                        str = file_in.ReadLine();//-99 |  --------- |   - - - -     AGENTE  - - - - |
                                        str = file_in.ReadLine();//il secondo controllo è che sia spesso come una riga di separazione dal nume del soll.

                                        // These breaks belong to the outer while. End of file, or
                                        // a row under five characters right after the headings,
                                        // ends the whole parse, not just this block.
                                        if (str == null) break; else if (str.Length < 5) break;

                                        zz = true;
                                        n1 = 0; n3 = 0;
                                        // zz is never cleared. The loop ends only at end of file
                                        // or at a line shorter than five characters, which marks
                                        // the end of the table.
                                        while (zz)
                                        {
                                            sx = str; aa = sx.Split('\t');
                                            // The verdict is the last tab-separated field, or the
                                            // one before it when the line ends with a tab. Any
                                            // verdict whose lower-case text contains the letter o
                                            // counts as a failing row in n1, while n3 counts every
                                            // row.
                                            m1 = aa[aa.Length - 1]; if (m1.Trim() == "") m1 = aa[aa.Length - 2];
                                            if (m1.ToLower().Contains("o")) n1 = n1 + 1;
                                            n3++;
                                            str = file_in.ReadLine();
                                            if (str == null) break; else if (str.Length < 5) break;
                                        }

                                        // Example: a block of 6 rows in which 2 verdicts contain o
                                        // gives verifica 'non verifica', n_sez_nover 2 and
                                        // n_sez_tot 6; a block where no verdict contains o gives
                                        // 'verifica'.
                                        m1 = "verifica";
                                        if (n1 > 0)
                                        {
                                            m1 = "non verifica";
                                        }

                                        ((XmlElement)xoNodeCategoria).SetAttribute("verifica", m1);
                                        ((XmlElement)xoNodeCategoria).SetAttribute("n_sez_nover", n1.ToString());
                                        ((XmlElement)xoNodeCategoria).SetAttribute("n_sez_tot", n3.ToString());
                                    }
                                    // After a block, str holds the short line that ended it, or
                                    // null. Null ends the loop; a short line is next tested as a
                                    // beam header and is then skipped by the bottom read.
                                    if (loopa && (str == null)) break;


                                    // TRAVI DI ACCOPPIAMENTO IN MURI
                                    if (str.Contains("VERIFICA SISMICA") && str.Contains("TRAVI") && str.Contains("COLLEGAMENTO") && str.Contains("AZIONI"))
                                    {
                                        m1 = "";
                                        xnome = "";
                                        if (str.Contains("S.L.D.") || str.Contains("SLD")) xnome = "SLD";
                                        if (str.Contains("S.L.V.") || str.Contains("SLV")) xnome = "SLV";
                                        if (str.Contains("S.L.C.") || str.Contains("SLC")) xnome = "SLC";
                                        if (str.Contains("S.L.E.") || str.Contains("SLE")) xnome = "SLE";
                                        if (str.Contains("S.L.U.")) xnome = "SLU";
                                        xoNode = xoNode2.SelectSingleNode("VERIFICA_TraviCollMurTag[@SL=\"" + xnome + "\"]");
                                        {
                                            if (xoNode == null)
                                            {
                                                xoNode = xoDoc.CreateElement("VERIFICA_TraviCollMurTag");
                                                xoNode2.AppendChild(xoNode);
                                                ((XmlElement)xoNode).SetAttribute("SL", xnome);
                                            }
                                        }

                                        // One trave node is added per beam header. Its elemento
                                        // and gr_quote come from the same dash-piece parsing shown
                                        // in the wall example.
                                        xoNodeCategoria = xoDoc.CreateElement("trave");
                                        xoNode.AppendChild(xoNodeCategoria);
                                        sx = str;
                                        string[] aa = sx.Split('\t');
                                        pp = 0;
                                        if (aa[0].Trim() == "")
                                            pp = 1;
                                        m1 = aa[0 + pp];
                                        string[] n11 = m1.Split('-');
                                        m1 = n11[1 + pp].Trim();
                                        m1 = m1.Replace("ELEMENTO", "").Trim();
                                        m1 = m1.Replace("Nro", "").Trim();
                                        m1 = m1.Replace(":", "").Trim();
                                        ((XmlElement)xoNodeCategoria).SetAttribute("elemento", m1);

                                        m1 = n11[2 + pp].Trim();
                                        m1 = m1.Replace("GR. QUOTE:", "").Trim();
                                        ((XmlElement)xoNodeCategoria).SetAttribute("gr_quote", m1);


                                        str = file_in.ReadLine();//salta 
                                        str = file_in.ReadLine();//NUM | INCIDENZA | SOLL. AGENTE | |     VERIFICA 
                                        str = file_in.ReadLine();//-99 |  --------- |   - - - -     AGENTE  - - - - |
                                        str = file_in.ReadLine();//il secondo controllo è che sia spesso come una riga di separazione dal nume del soll.

                                        // As in the wall branch, these breaks leave the outer loop
                                        // and end the parse.
                                        if (str == null) break; else if (str.Length < 5) break;

                                        zz = true;
                                        n1 = 0; n3 = 0;
                                        while (zz)
                                        {
                                            sx = str; aa = sx.Split('\t');
                                            // The same verdict rule as for walls applies: a last
                                            // field containing o counts as a failing row.
                                            m1 = aa[aa.Length - 1]; if (m1.Trim() == "") m1 = aa[aa.Length - 2];
                                            if (m1.ToLower().Contains("o")) n1 = n1 + 1;
                                            n3++;
                                            str = file_in.ReadLine();
                                            if (str == null) break; else if (str.Length < 5) break;
                                        }

                                        m1 = "verifica";
                                        if (n1 > 0)
                                        {
                                            m1 = "non verifica";
                                        }

                                        ((XmlElement)xoNodeCategoria).SetAttribute("verifica", m1);
                                        ((XmlElement)xoNodeCategoria).SetAttribute("n_sez_nover", n1.ToString());
                                        ((XmlElement)xoNodeCategoria).SetAttribute("n_sez_tot", n3.ToString());
                                    }

                                    if (loopa && (str == null)) break;

                                    // Any line that is not a header, including the short line that
                                    // closed a block, is passed over by this read.
                                    str = file_in.ReadLine();
                                    if (loopa && (str == null)) break;
                                } //fine while str != null
                            }
                            catch (Exception e) { ex = e; MessageBox.Show("Errore nella lettura dei dati di Output CDS. \n " + ex.Message); }//fine try
                            finally { file_in.Close(); file_in.Dispose(); }


                            var vslv = new string[] { "SLO", "SLD", "SLV", "SLC" };
                            //Ora aggiorniamo i dati LORO:
                            foreach (Object oNode_Sito in xoNode2.SelectNodes("VERIFICA_MurTag"))
                            {
                                // Each wall group is totalled from its murtag children.
                                // num_muri_tot counts all children, verified ones have
                                // verifica='verifica', and the group is VERIFICA only when both
                                // counts are equal. Example: 5 walls with 4 verified give 5, 4, 1
                                // and NON VERIFICA; a group with no children gives 0, 0, 0 and
                                // VERIFICA.
                                xoNode = (XmlNode)oNode_Sito;
                                n3 = xoNode.ChildNodes.Count;
                                ((XmlElement)xoNode).SetAttribute("num_muri_tot", n3.ToString());

                                n1 = xoNode.SelectNodes("murtag[@verifica='verifica']").Count;
                                ((XmlElement)xoNode).SetAttribute("num_muri_verificati", n1.ToString());
                                ((XmlElement)xoNode).SetAttribute("num_muri_NONverificati", (n3 - n1).ToString());
                                m1 = "";
                                if (n1 < n3) m1 = "NON VERIFICA";
                                if (n1 == n3) m1 = "VERIFICA";
                                ((XmlElement)xoNode).SetAttribute("verifica", m1);
                            }
                            //Ora aggiorniamo i dati LORO:
                            foreach (Object oNode_Sito in xoNode2.SelectNodes("VERIFICA_TraviCollMurTag"))
                            {
                                // The same totals are built for beam groups, using trave children
                                // and the num_travi_* attribute names.
                                xoNode = (XmlNode)oNode_Sito;
                                n3 = xoNode.ChildNodes.Count;
                                ((XmlElement)xoNode).SetAttribute("num_travi_tot", n3.ToString());

                                n1 = xoNode.SelectNodes("trave[@verifica='verifica']").Count;
                                ((XmlElement)xoNode).SetAttribute("num_travi_verificate", n1.ToString());
                                ((XmlElement)xoNode).SetAttribute("num_travi_NONverificate", (n3 - n1).ToString());
                                m1 = "";
                                if (n1 < n3) m1 = "NON VERIFICA";
                                if (n1 == n3) m1 = "VERIFICA";
                                ((XmlElement)xoNode).SetAttribute("verifica", m1);
                            }


                            //AGGIUNGIAMO I PARAMETRI AL DOCUMENTO PG
                            //          Pg -> Cds_output -> Verifiche -> Verifiche_MurTag, Verifiche_TraviCollMurTag
                            
                            //-- MURI IN GENERALE
                            TBOutFondaz = xoNode2.SelectNodes("VERIFICA_MurTag");
                            // A PG wall category is written only when at least one wall group
                            // exists; otherwise the category removed earlier stays absent.
                            if (TBOutFondaz.Count > 0)
                            {
                                xoNodeCategoria = inoutsetti.CreateElement("Verifiche_MurTag");
                                xoNodeVERIFICHE.AppendChild(xoNodeCategoria);
                                ((XmlElement)xoNodeCategoria).SetAttribute("level", "categ");
                                ((XmlElement)xoNodeCategoria).SetAttribute("nome", "Verifiche muri a taglio c.a.");
                                ((XmlElement)xoNodeCategoria).SetAttribute("descrizione", "Verifiche muri a taglio in c.a.");
                                n1 = 0;
                                foreach (Object oNode_Sito in TBOutFondaz)
                                {
                                    // Each limit-state group becomes one item. Its valore reads
                                    // like 'NON VERIFICA (1 su 5)', meaning the failing count out
                                    // of the total.
                                    xoNode = (XmlNode)oNode_Sito;
                                    xnome = ""; m1 = ""; verif = ""; tot = ""; ua = "";
                                    if (xoNode.Attributes.GetNamedItem("SL") != null) xnome = xoNode.Attributes.GetNamedItem("SL").Value;
                                    if (xoNode.Attributes.GetNamedItem("elementi") != null) m1 = xoNode.Attributes.GetNamedItem("elementi").Value;
                                    if (xoNode.Attributes.GetNamedItem("verifica") != null) verif = xoNode.Attributes.GetNamedItem("verifica").Value;
                                    if (xoNode.Attributes.GetNamedItem("num_muri_NONverificati") != null) ua = xoNode.Attributes.GetNamedItem("num_muri_NONverificati").Value;
                                    // ua holds a number here because the totals loop set
                                    // num_muri_NONverificati on every VERIFICA_MurTag group. n1
                                    // counts the groups that have at least one failing wall.
                                    if (int.Parse(ua) > 0) n1++;
                                    if (xoNode.Attributes.GetNamedItem("num_muri_tot") != null) tot = xoNode.Attributes.GetNamedItem("num_muri_tot").Value;
                                    // This second read of verifica replaces the first with its
                                    // upper-case form, which is the text placed in valore.
                                    if (xoNode.Attributes.GetNamedItem("verifica") != null) verif = xoNode.Attributes.GetNamedItem("verifica").Value.ToUpper();

                                    verif = verif + " (" + ua + " su " + tot + ")";

                                    // The item's nome and descrizione combine the group's elementi
                                    // attribute with its SL in parentheses.
                                    xoNode = inoutsetti.CreateElement("Verifica");
                                    xoNodeCategoria.AppendChild(xoNode);
                                    ((XmlElement)xoNode).SetAttribute("level", "item");
                                    ((XmlElement)xoNode).SetAttribute("nome", "Ver. " + m1 + " (" + xnome + ")");
                                    ((XmlElement)xoNode).SetAttribute("descrizione", "Ver. " + m1 + " (" + xnome + ") \n (Numero NON Verif. / Num Totale elementi)");
                                    ((XmlElement)xoNode).SetAttribute("valore", verif);

                                }
                                // The category's valore is NON VERIFICA when any group has a
                                // failing wall, and VERIFICA otherwise, including when every group
                                // is empty.
                                m1 = "VERIFICA";
                                if (n1 > 0) m1 = "NON VERIFICA";
                                ((XmlElement)xoNodeCategoria).SetAttribute("valore", m1);
                            }

                            //-- TRAVI DI ACCOPPIAMENTO
                            TBOutFondaz = xoNode2.SelectNodes("VERIFICA_TraviCollMurTag");
                            // The beam category is written only when at least one
                            // VERIFICA_TraviCollMurTag group exists.
                            if (TBOutFondaz.Count > 0)
                            {
                                xoNodeCategoria = inoutsetti.CreateElement("Verifiche_TraviCollMurTag");
                                xoNodeVERIFICHE.AppendChild(xoNodeCategoria);
                                ((XmlElement)xoNodeCategoria).SetAttribute("level", "categ");
                                ((XmlElement)xoNodeCategoria).SetAttribute("nome", "Verifiche travi colleg. muri a taglio c.a.");
                                ((XmlElement)xoNodeCategoria).SetAttribute("descrizione", "Verifiche travi colleg. muri a taglio");
                                n1 = 0;
                                foreach (Object oNode_Sito in TBOutFondaz)
                                {
                                    xoNode = (XmlNode)oNode_Sito;
                                    xnome = ""; m1 = ""; verif = ""; tot = ""; ua = "";
                                    if (xoNode.Attributes.GetNamedItem("SL") != null) xnome = xoNode.Attributes.GetNamedItem("SL").Value;
                                    if (xoNode.Attributes.GetNamedItem("elementi") != null) m1 = xoNode.Attributes.GetNamedItem("elementi").Value;
                                    if (xoNode.Attributes.GetNamedItem("verifica") != null) verif = xoNode.Attributes.GetNamedItem("verifica").Value;
                                    if (xoNode.Attributes.GetNamedItem("num_travi_NONverificate") != null) ua = xoNode.Attributes.GetNamedItem("num_travi_NONverificate").Value;
                                    // n1 counts the beam groups whose num_travi_NONverificate is
                                    // above zero; that attribute was set on every such group by
                                    // the beam totals loop.
                                    if (int.Parse(ua) > 0) n1++;
                                    if (xoNode.Attributes.GetNamedItem("num_travi_tot") != null) tot = xoNode.Attributes.GetNamedItem("num_travi_tot").Value;
                                    if (xoNode.Attributes.GetNamedItem("verifica") != null) verif = xoNode.Attributes.GetNamedItem("verifica").Value.ToUpper();

                                    verif = verif + " (" + ua + " su " + tot + ")";

                                    xoNode = inoutsetti.CreateElement("Verifica");
                                    xoNodeCategoria.AppendChild(xoNode);
                                    ((XmlElement)xoNode).SetAttribute("level", "item");
                                    ((XmlElement)xoNode).SetAttribute("nome", "Ver. " + m1 + " (" + xnome + ")");
                                    ((XmlElement)xoNode).SetAttribute("descrizione", "Ver. " + m1 + " (" + xnome + ") \n (Numero NON Verif. / Num Totale elementi)");
                                    ((XmlElement)xoNode).SetAttribute("valore", verif);

                                }
                                // As for walls, a single group with a failing beam makes the whole
                                // beam category NON VERIFICA.
                                m1 = "VERIFICA";
                                if (n1 > 0) m1 = "NON VERIFICA";
                                ((XmlElement)xoNodeCategoria).SetAttribute("valore", m1);
                            }


                            s2p2 = ""; s2 = "";
                            // Each save has its own try, so a failure saving the output XML still
                            // lets the PG file be saved; failures are reported only by message
                            // box.
                            try { xoDoc.Save(fileCDSxml_output); }
                            catch (Exception e) { ex = e; MessageBox.Show("Impossibile salvare il file Output CDS\n" + ex.Message); }
                            try { inoutsetti.Save(fileXML_PG); }
                            catch (Exception e) { ex = e; MessageBox.Show("Impossibile salvare il file PG\n" + ex.Message); }
                            // The cursor is restored only on this path; the early exits above
                            // never set the wait cursor.
                            this.Cursor = System.Windows.Forms.Cursors.Default;



                        }//fine se file esiste != null
                    }
                }//fine se file esiste != null
            }//fine.if File esiste
        }
    }
}
