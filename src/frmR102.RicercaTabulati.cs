/*
 * Finds the rows of one beam element in a tab-separated CDS output listing and copies them into a
 * temporary XML table, for both reinforced-concrete and timber beams. Each search reads
 * outputcds.dat from frmMain.DirTmp until it finds the right table heading. It then matches the
 * start and end node rows against the beam's FiloIn/FiloFin and rounded elevations. On a match it
 * writes the heading and rows into RTB2, saves them as temp.rtf, and rebuilds the
 * "Tabella_Tabulato_CDS" node of Filexml102_temp. The search can run on a worker thread that the
 * user may abort after two minutes. The rest of the file loads floor levels, handles form open and
 * close, creates and reads the temp XML, and provides numeric conversion helpers.
 */
using System;
using System.Windows.Forms;
using System.Xml;


namespace briraDor
{
    public partial class frmR102 : Form
    {
        /// <summary>
        /// Sets the status text, then sums the second field of each row of trave_ca.AnalisiCarichi
        /// into d_s, converting each field with func_converti_string_to_db.
        /// </summary>
        private void verifica_trave_ca()
        {
            statusLabel1.Text = "Verifica dati trave ...";

            string ua, ub;
            int i = 0;
            string str = "";
            string allinea_pilastri = "";
            string piccola_dim = "";

            string dinamica = "";
            string spettro = "";

            string Fi_long_sup = "";
            string copriferro_sup = "";
            string verifica_sup = "";

            string Fi_long_inf = "";
            string copriferro_inf = "";
            string verifica_inf = "";


            string Fi_staffa = "";
            string passo_ini = "";
            string copriferro_lat = "";

            string esito_ver_staffe = "";
            string esito_sisMisti = "";

            string str1 = "";
            double d_s = 0;
            double d_t1 = 0;

            i = 0;

            // Each field goes through func_converti_string_to_db, so an empty field adds 0 and an
            // unparsable one adds 10000; for example, rows holding "2,5" and "1.5" give d_s = 4.0.
            while (i< trave_ca.AnalisiCarichi.Count)
            {
                d_t1 = func_converti_string_to_db(trave_ca.AnalisiCarichi[i][1]);
                d_s += d_t1;
                i++;
            }

        }

        /// <summary>
        /// Runs cerca_tabCDS_trave_ca on a separate thread and waits for it, so the user gets a
        /// chance to stop a search that runs long.
        /// </summary>
        private void cerca_tabCDS_trave_ca_Thread()
        {
            System.Threading.Thread th = new System.Threading.Thread(cerca_tabCDS_trave_ca);
            th.Start();
            int timer = 120000; // 120 sec (2 minutes)
            // Join(120000) returns false if the worker is still running after two minutes; only
            // then is the user asked whether to go on.
            if (!th.Join(timer)) // timer exceeded
            {
                DialogResult r;
                r = MessageBox.Show("Vuoi continuare con la ricerca?", "warning", MessageBoxButtons.YesNo);
                if (r == DialogResult.No)
                {
                    // Abort raises ThreadAbortException in the worker; the worker's catch block
                    // recognises that type and skips its error message box.
                    th.Abort();
                }

            }

            // Waits with no time limit, either for a worker that was aborted to finish unwinding
            // or, after a "Yes" answer, for the search to complete however long it takes.
            th.Join();
        }
        /// <summary>
        /// Searches the timber-beam verification table of the CDS output for the element whose
        /// start node matches trave_legno.FiloIn at the start elevation and whose end node matches
        /// FiloFin at the end elevation, then exports that block to RTB2, temp.rtf and the temp
        /// XML. Each element occupies five lines, with the start node on the first and the end node
        /// on the third.
        /// </summary>
        private void cerca_tabCDS_trave_legno()
        {
            string dir_2_0, file_2_0;
            System.IO.StreamReader sr_2_0;
            int i_0, i_1, ii;
            double d_a1;
            string str;
            bool trovato;
            string ln, il;
            string[] w2;
            string str_temp;
            string[] w3;

            string[] alberi_w;

            System.Xml.XmlNode nodo_2_0;
            string[] w1;

            // FileCDS_output is only checked for existence; the lines actually parsed come from
            // outputcds.dat in frmMain.DirTmp.
            if (!System.IO.File.Exists(FileCDS_output))
            {
                MessageBox.Show("Impossibile leggere il tabulato di output CDS. \n Verificare di aver stampato la relazione Output CDS");
                return;
            }

            Cursor = Cursors.WaitCursor;
            statusLabel1.Text = "Caricamento tabulati CDS. Attendere....";
            statusLabel1.Visible = true;

            dir_2_0 = frmMain.DirTmp + "\\outputcds.dat";
            if (!System.IO.File.Exists(dir_2_0))
            {
                MessageBox.Show("Non sono stati caricati i dati di output dalle stampe CDS. \n Procedura: \n - chiudere il form della procedura guidata 10.2 \n- menu 'File CDS' \n -> carica dati relazioni \n -> Output\n - Riaccedere alla procedura guidata");
                return;
            }

            file_2_0 = dir_2_0;

            if (!System.IO.File.Exists(file_2_0))
            {
                MessageBox.Show("Impossibile leggere il file " + file_2_0, "warning");
                return;
            }
            using (sr_2_0 = new System.IO.StreamReader(file_2_0)) sr_2_0.Close();

            sr_2_0 = new System.IO.StreamReader(file_2_0);
            sr_2_0.Close();

            // Only this open is guarded; on failure the message box shows the exception text and
            // the method returns before anything is modified.
            try { sr_2_0 = new System.IO.StreamReader(file_2_0); }
            catch (Exception qq) { MessageBox.Show("impossibile aprire il temp per dati output CDS. \n" + qq.Message); return; }

            i_0 = 0;
            d_a1 = 0;
            str = "";
            trovato = false;

            ln = "";
            il = "";

            str = "";


            w2 = new string[4] { "", "", "", "" };
            w3 = new string[4] { "", "", "", "" };
            // The progress bar's range comes from the line count of RTB2, not from the size of the
            // file being read.
            statusProgressBar.Maximum = RTB2.Lines.Length;
            RTB2.Visible = true;
            // The returned node belongs to a copy of Filexml102_temp freshly loaded by
            // xml_Get_NodoTemp; clearing InnerXml drops any table written earlier, and the change
            // reaches disk only through doc.Save at the end.
            nodo_2_0 = xml_Get_NodoTemp("Tabella_CDS");
            if (nodo_2_0 == null)
            {
                MessageBox.Show("impossibile salvare i dati! Err 9800");
                sr_2_0.Close();
                return;
            }
            nodo_2_0.InnerXml = "";



            // Column offset: set to 1 when a data row starts with a blank field, which shifts
            // every column index by one; once set it stays 1 for the rest of this scan.
            int iw = 0;
            bool elemento_trovato = false;
            try
            {
                str = sr_2_0.ReadLine();
                while (str != null)
                {
                    statusProgressBar.Value = i_0;

                    //ricerca intestazione tabella aste in legno
                    if (str.Contains("STAMPA PROGETTO S.L.U.") && str.Contains("LEGNO"))
                    {
                        // The heading counts only if the next line reads "VERIFICHE ASTE IN
                        // LEGNO"; if the file ends here, ln is null, Contains throws, and the
                        // catch below reports a read error.
                        ln = sr_2_0.ReadLine();
                        if (ln.Contains("VERIFICHE ASTE IN LEGNO"))
                        {
                            // Keeps the heading line in il and three more heading lines in
                            // w2[0..2]; w2[3] is never filled, so it later produces an empty table
                            // row.
                            trovato = true;
                            il = str;
                            w2[0] = ln;
                            //partenza tabella
                            w2[1] = sr_2_0.ReadLine();
                            w2[2] = sr_2_0.ReadLine();
                            statusLabel1.Text = "tabulato trovato...";
                            // Reads the first data row, which the trovato branch below handles in
                            // this same loop pass.
                            str = sr_2_0.ReadLine();
                        }
                    }

                    if (trovato)
                    {
                        //ricerca tabelle
                        w1 = str.Split(new char[] { '\t' });
                        // A line with no tab ends the table without a match; the finally block
                        // still closes the reader on this return.
                        if (w1.Length < 2) //fine scheda
                        {
                            statusProgressBar.Value = statusProgressBar.Maximum;
                            statusLabel1.Text = "Elemento non trovato nel tabulato CDS";
                            Cursor = Cursors.Default;
                            return;
                        }

                        // Sentinel that makes a row whose elevation column is blank fail the
                        // comparison below, unless quit is itself -2000.
                        d_a1 = -2000;

                        // The disassamenti[2] term is multiplied by zero, so quit = quoatIn +
                        // delta_QuotaIn rounded to two decimals; for example, 3.148 + 0.002 gives
                        // 3.15.
                        double quit = trave_legno.quoatIn + 0 * trave_legno.disassamenti[2] + delta_QuotaIn;
                        quit = Math.Round(quit, 2);


                        if( w1[0].Trim() =="") iw = 1;
                        // The elevation sits two columns after the node column; "." is replaced
                        // with frmMain.virgoladecimale before clFunctionGen converts the text.
                        if (w1[1+iw].Trim() != "")
                        {
                            str_temp = w1[3+iw].Trim();
                           d_a1=clFunctionGen.func_converti_string_to_db(str_temp.Replace(".", frmMain.virgoladecimale));
                        }

                        // The comparison is an exact double equality, so the listing must print
                        // the same two-decimal value that quit rounds to.
                        if (w1[2+ iw].Trim() == trave_legno.FiloIn && quit == d_a1) //trovato nodo fine
                        {
                            // Captures the start row and the next three lines of the block; the
                            // third line (w3[2]) holds the end node.
                            w3[0] = str;
                            str = sr_2_0.ReadLine();
                            w3[1] = str;
                            str = sr_2_0.ReadLine();
                            w3[2] = str;
                            str = sr_2_0.ReadLine();
                            w3[3] = str;

                            // Checks the end node the same way, against FiloFin and quotaFin +
                            // delta_QuotaFin rounded to two decimals, again with the offset term
                            // multiplied by zero.
                            w1 = w3[2].Split(new char[] { '\t' });
                            d_a1 = clFunctionGen.func_converti_string_to_db(w1[3 + iw].Trim().Replace(".", frmMain.virgoladecimale));
                            if (w1[iw + 2].Trim() == trave_legno.FiloFin && 
                                Math.Round(trave_legno.quotaFin + 0 * trave_legno.disassamenti[5] + delta_QuotaFin,2) == d_a1)
                            {
                                elemento_trovato = true;
                                statusLabel1.Text = "ok";
                                statusProgressBar.Value = statusProgressBar.Maximum;
                                break;
                            }

                            // No end match: this read plus the loop-bottom read move to the first
                            // line of the next five-line block; an early end of file returns with
                            // the cursor and status left unchanged.
                            str = sr_2_0.ReadLine();
                            if (str == null) return;
                        }
                        else
                        {
                            // Skips the other four lines of a non-matching block. Trace: the row
                            // is on line n, these reads take n+1..n+4, and the loop bottom reads
                            // n+5, the next start row.
                            str = sr_2_0.ReadLine();
                            if (str == null) return;
                            str = sr_2_0.ReadLine();
                            if (str == null) return;
                            str = sr_2_0.ReadLine();
                            if (str == null) return;
                            str = sr_2_0.ReadLine();
                            if (str == null) return;
                        }
                    }
                    str = sr_2_0.ReadLine();


                }

            }
            catch (Exception ex)
            {
                // ThreadAbortException is re-raised by the runtime after this block, so only other
                // errors show a message; the status and cursor are reset in both cases.
                if (!(ex is System.Threading.ThreadAbortException)) MessageBox.Show("Errore nella lettura del tabulato CDS. \n" + ex.Message);
                statusLabel1.Text = "Errore nella lettura del tabulato CDS";
                Cursor = Cursors.Default;
                return;
            }
            finally
            {
                // Runs on every exit from the try, including the early returns inside the loop and
                // the break on a match.
                sr_2_0.Close();
            }

            if (!elemento_trovato)
            {
                statusProgressBar.Value = statusProgressBar.Maximum;
                statusLabel1.Text = "Elemento non trovato nel tabulato CDS";
                Cursor = Cursors.Default;
                return;
            }


            bool salva = true;


            // ReadLine strips line endings, so il, w2 and w3 are joined here with no line breaks
            // between them.
            RTB2.Text = il;
            i_0 = 0;
            while (i_0 < w2.Length)
            {
                RTB2.Text += w2[i_0];
                i_0++;
            }

            i_0 = 0;
            while (i_0 < w3.Length)
            {
                RTB2.Text += w3[i_0];
                i_0++;
            }

            // Writes the assembled text to temp.rtf under the application's temp folder.
            RTB2.SaveFile(Application.StartupPath + "\\temp\\temp.rtf");

            // Nodes must be created from nodo_2_0's owner document to be appended to it; saving
            // that document rewrites Filexml102_temp with the new table.
            System.Xml.XmlDocument doc = nodo_2_0.OwnerDocument;
            System.Xml.XmlNode nodo_2_1, nodo_1, nodo_2;
            //******************************************************************************** modificare atributi**
            nodo_2_1 = doc.CreateElement("tabella");
            // Builds the table node; the timber table uses size "6", the concrete one "7".
            nodo_2_0.AppendChild(nodo_2_1);
            ((XmlElement)nodo_2_1).SetAttribute("size", "6");
            //******************************************************************************** modificare atributi**

            w1 = il.Split(new char[] { '\t' });

            //intestazione : primo nodo
            nodo_1 = doc.CreateElement("tr");
            // First row: one cell per non-blank tab-separated field of the heading line il.
            nodo_2_1.AppendChild(nodo_1);
            i_0 = 0;
            while (i_0 < w1.Length)
            {
                ln = w1[i_0].Trim();
                if (ln != "")
                {
                    nodo_2 = doc.CreateElement("td");
                    nodo_1.AppendChild(nodo_2);
                    nodo_2.InnerText = ln;
                }
                i_0++;
            }
            // Only the first cell of the heading row gets merge "100".
            if(nodo_1.HasChildNodes) ((XmlElement)nodo_1.FirstChild).SetAttribute("merge", "100");
            ((XmlElement)nodo_1).SetAttribute("size", "6");

                //vari nodi
                i_0 = 0;
            // One row per w2 heading line; the empty w2[3] becomes a row with no cells.
            while (i_0 < w2.Length)
            {
                w1 = w2[i_0].Split(new char[] { '\t' });
                nodo_1 = doc.CreateElement("tr");
                ((XmlElement)nodo_1).SetAttribute("size", "6");
                nodo_2_1.AppendChild(nodo_1);
                i_1 = 0;
                while (i_1 < w1.Length)
                {
                    ln = w1[i_1].Trim();
                    
                    // Drops blank first and last fields but keeps blank inner ones, so columns
                    // stay aligned; for example, "\tA\t\tB\t" gives the cells A, "" and B.
                    if (ln != "" || (i_1>0 && i_1<w1.Length-1))
                    {
                        nodo_2 = doc.CreateElement("td");
                        nodo_1.AppendChild(nodo_2);
                        nodo_2.InnerText = ln;

                        // This heading gets merge "9" and is followed by eight empty cells, so
                        // together they fill nine cell positions.
                        if (ln == "VERIFICA A PRESSO-FLESSIONE")
                        {
                            ((XmlElement)nodo_2).SetAttribute("merge", "9");
                            ii = 0;
                            while (ii < 8)
                            {
                                nodo_2 = doc.CreateElement("td");
                                nodo_1.AppendChild(nodo_2);
                                ii++;
                            }
                        }

                        if (ln == "V E R I F I C A   A   T A G L I O   E   T O R S I O N E")
                        {
                            ((XmlElement)nodo_2).SetAttribute("merge", "100");
                        }


                        //aggiustamento per tabelle con nomi di campo su più righe
                        if (i_0 == 0)
                        {
                            // On the first heading row, sets merge "100" on the first cell of
                            // table child 1, which is that same row (child 0 is the title row); it
                            // repeats for every cell added, and any exception is ignored.
                            try
                            {
                                ((XmlElement)nodo_2_1.ChildNodes[1].ChildNodes[0]).SetAttribute("merge", "100");
                            }
                            catch { }
                        }
                    }
                    i_1++;
                }
                i_0++;
            }


            //valori diagramma
            i_0 = 0;
            // One row per captured data line (start node, two following lines, end-node line),
            // using the same keep rule as the headings.
            while (i_0 < w3.Length)
            {
                w1 = w3[i_0].Split(new char[] { '\t' });
                nodo_1 = doc.CreateElement("tr");
                ((XmlElement)nodo_1).SetAttribute("size", "6");
                nodo_2_1.AppendChild(nodo_1);
                i_1 = 0;
                while (i_1 < w1.Length)
                {
                    ln = w1[i_1].Trim();

                    if (ln != "" || (i_1 > 0 && i_1 < w1.Length - 1))
                    {
                        nodo_2 = doc.CreateElement("td");
                        nodo_1.AppendChild(nodo_2);
                        nodo_2.InnerText = ln;
                    }
                    i_1++;
                }
                i_0++;
            }
            

            // Overwrites the temp XML file with the whole document, including the untouched
            // Dati_Elemento node.
            doc.Save(Filexml102_temp);
            statusLabel1.Text = "ok";

            Cursor = Cursors.Default;

        }

        /// <summary>
        /// Same threaded wrapper as cerca_tabCDS_trave_ca_Thread, but running the timber search.
        /// </summary>
        private void cerca_tabCDS_trave_legno_Thread()
        {
            System.Threading.Thread th = new System.Threading.Thread(cerca_tabCDS_trave_legno);
            th.Start();
            int timer = 120000; // 120 sec (2 minutes)
            if (!th.Join(timer)) // timer exceeded
            {
                DialogResult r;
                r = MessageBox.Show("Vuoi continuare con la ricerca?", "warning", MessageBoxButtons.YesNo);
                if (r == DialogResult.No)
                {
                    th.Abort();
                }

            }
            th.Join();
        }

        /// <summary>
        /// Concrete-beam counterpart of cerca_tabCDS_trave_legno. It looks for the "ELEVAZIONE"
        /// project table and matches the start node on the first line of a four-line block and the
        /// end node on the second. The node name is in column iw and the elevation in column iw+1.
        /// Results go to RTB2, temp.rtf and the temp XML with size "7".
        /// </summary>
        private void cerca_tabCDS_trave_ca()
        {
            string dir_2_0, file_2_0;
            System.IO.StreamReader sr_2_0;
            int i_0, i_1, ii;
            double d_a1;
            string str;
            bool trovato;
            string ln, il;
            string[] w1, w2, w3;
            System.Xml.XmlNode nodo_2_0;

            if (!System.IO.File.Exists(FileCDS_output))
            {
                MessageBox.Show("Impossibile leggere il tabulato di output CDS. \n Verificare di aver stampato la relazione Output CDS");
                return;
            }

            Cursor = Cursors.WaitCursor;
            statusLabel1.Text = "Caricamento tabulati CDS. Attendere....";
            statusLabel1.Visible = true;

            dir_2_0 = frmMain.DirTmp + "\\outputcds.dat";
            if (!System.IO.File.Exists(dir_2_0))
            {
                MessageBox.Show("Non sono stati caricati i dati di output dalle stampe CDS. \n Procedura: \n - chiudere il form della procedura guidata 10.2 \n- menu 'File CDS' \n -> carica dati relazioni \n -> Output\n - Riaccedere alla procedura guidata");
                return;
            }

            file_2_0 = dir_2_0;

            if (!System.IO.File.Exists(file_2_0))
            {
                MessageBox.Show("Impossibile leggere il file " + file_2_0, "warning");
                return;
            }
            using (sr_2_0 = new System.IO.StreamReader(file_2_0)) sr_2_0.Close();

            sr_2_0 = new System.IO.StreamReader(file_2_0);
            sr_2_0.Close();

            try { sr_2_0 = new System.IO.StreamReader(file_2_0); }
            catch (Exception qq) { MessageBox.Show("impossibile aprire il temp per dati output CDS. \n" + qq.Message); return; }

            i_0 = 0;
            d_a1 = 0;
            ln = "";
            trovato = false;
            str = "";
            il = "";

            // Four heading lines and three data lines (start row, end row, one following line) are
            // captured for this table.
            w2 = new string[4] { "", "", "", "" };
            w3 = new string[3] { "", "", "" };
            statusProgressBar.Maximum = RTB2.Lines.Length;
            RTB2.Visible = true;
            nodo_2_0 = xml_Get_NodoTemp("Tabella_CDS");
            if (nodo_2_0 == null)
            {
                MessageBox.Show("impossibile salvare i dati! Err 9800");
                sr_2_0.Close();
                return;
            }
            nodo_2_0.InnerXml = "";

            int iw = 0;
            bool elemento_trovato = false;
            double quota;
            try
            {
                str = sr_2_0.ReadLine();
                while (str != null)
                {
                    statusProgressBar.Value = i_0;

                    //ricerca intestazione tabella travi in elevazione
                    if (str.Contains("STAMPA PROGETTO S.L.U.") && str.Contains("ELEVAZIONE"))
                    {
                        // A single heading line is enough here; the next four lines are taken as
                        // column headings without checking their content.
                        trovato = true;
                        il = str;
                        w2[0] = sr_2_0.ReadLine();
                        w2[1] = sr_2_0.ReadLine();
                        w2[2] = sr_2_0.ReadLine();
                        w2[3] = sr_2_0.ReadLine();
                    }

                    if (trovato)
                    {
                        // A line is read before parsing on every pass, and the loop bottom reads
                        // one more, so each pass advances past two lines in addition to whatever
                        // the branches below read.
                        str = sr_2_0.ReadLine();
                        //ricerca tabelle
                        w1 = str.Split(new char[] { '\t' });
                        if (w1.Length < 2) //fine scheda
                        {
                            statusProgressBar.Value = statusProgressBar.Maximum;
                            statusLabel1.Text = "Elemento non trovato nel tabulato CDS";
                            Cursor = Cursors.Default;
                            return;
                        }

                        d_a1 = -2000;

                        // Start elevation: quoatIn, plus disassamenti[2] only when tipo_input is
                        // "impalcati", rounded to two decimals; for example, 3.00 + 0.15 gives
                        // 3.15.
                        quota = trave_ca.quoatIn;
                        if (tipo_input == "impalcati") quota = trave_ca.quoatIn + trave_ca.disassamenti[2];
                        quota = Math.Round(quota, 2);

                        // As in the timber search, a blank first field shifts the columns by one
                        // and the shift then stays for the rest of the scan.
                        if (w1[0].Trim() == "") iw = 1;
                        if (w1[1 + iw].Trim() != "")
                        {
                            ln = w1[1 + iw].Trim();
                            d_a1 = clFunctionGen.func_converti_string_to_db(ln.Replace(".", frmMain.virgoladecimale));
                        }

                        // Trace: the row "\tP12\t3.15\t..." sets iw = 1, reads node "P12" and
                        // elevation 3.15, and matches when FiloIn is "P12" and quota is 3.15.
                        if (w1[iw].Trim() == trave_ca.FiloIn && quota == d_a1) //trovato nodo iniziale
                        {
                            w3[0] = str;
                            str = sr_2_0.ReadLine();
                            w1 = str.Split(new char[] { '\t' });
                            d_a1 = clFunctionGen.func_converti_string_to_db(w1[1 + iw].Trim().Replace(".", frmMain.virgoladecimale));
                            // i_0 is reused here as a 0/1 multiplier: the end offset
                            // disassamenti[5] is added except when tipo_input is "spaziale".
                            i_0 = 1;
                            if (tipo_input == "spaziale") i_0 = 0;
                            if (w1[iw].Trim() == trave_ca.FiloFin &&
                                Math.Round(trave_ca.quotaFin + i_0 * trave_ca.disassamenti[5], 2) == d_a1)
                            {
                                // On a match, the end row and the line after it complete w3 and
                                // the loop stops.
                                w3[1] = str;
                                w3[2] = sr_2_0.ReadLine();
                                elemento_trovato = true;
                                statusLabel1.Text = "ok";
                                statusProgressBar.Value = statusProgressBar.Maximum;
                                break;
                            }

                            // No end match: with this read, the loop-bottom read and the read at
                            // the top of the next pass, the parser lands four lines after the
                            // start row.
                            str = sr_2_0.ReadLine();
                            if (str == null) return;
                        }
                        else
                        {
                            // Non-matching block: these two reads plus the loop-bottom and
                            // top-of-pass reads move on by four lines to the next start row.
                            str = sr_2_0.ReadLine();
                            if (str == null) return;
                            str = sr_2_0.ReadLine();
                            if (str == null) return;
                        }
                    }
                    str = sr_2_0.ReadLine();
                }
            }
            catch (Exception ex)
            {
                // As in the timber search, an abort skips the message box but still resets the
                // status and cursor.
                if (!(ex is System.Threading.ThreadAbortException)) MessageBox.Show("Errore nella lettura del tabulato CDS. \n" + ex.Message);
                statusLabel1.Text = "Errore nella lettura del tabulato CDS";
                Cursor = Cursors.Default;
                return;
            }
            finally
            {
                sr_2_0.Close();
            }

            if (!elemento_trovato)
            {
                statusProgressBar.Value = statusProgressBar.Maximum;
                statusLabel1.Text = "Elemento non trovato nel tabulato CDS";
                Cursor = Cursors.Default;
                return;
            }


            bool salva = true;


            // Same export as the timber search: text without line breaks to RTB2 and temp.rtf,
            // then a rebuilt table in the temp XML.
            RTB2.Text = il;
            i_0 = 0;
            while (i_0 < w2.Length)
            {
                RTB2.Text += w2[i_0];
                i_0++;
            }

            i_0 = 0;
            while (i_0 < w3.Length)
            {
                RTB2.Text += w3[i_0];
                i_0++;
            }

            RTB2.SaveFile(Application.StartupPath + "\\temp\\temp.rtf");

            System.Xml.XmlDocument doc = nodo_2_0.OwnerDocument;
            System.Xml.XmlNode nodo_2_1, nodo_1, nodo_2;
            // The concrete table and every one of its rows carry size "7".
            nodo_2_1 = doc.CreateElement("tabella");
            nodo_2_0.AppendChild(nodo_2_1);
            ((XmlElement)nodo_2_1).SetAttribute("size", "7");

            w1 = il.Split(new char[] { '\t' });

            //intestazione : primo nodo
            nodo_1 = doc.CreateElement("tr");
            nodo_2_1.AppendChild(nodo_1);
            i_0 = 0;
            while (i_0 < w1.Length)
            {
                ln = w1[i_0].Trim();
                if (ln != "")
                {
                    nodo_2 = doc.CreateElement("td");
                    nodo_1.AppendChild(nodo_2);
                    nodo_2.InnerText = ln;
                }
                i_0++;
            }
            if (nodo_1.HasChildNodes) ((XmlElement)nodo_1.FirstChild).SetAttribute("merge", "100");
            ((XmlElement)nodo_1).SetAttribute("size", "7");

            //vari nodi
            i_0 = 0;
            while (i_0 < w2.Length)
            {
                w1 = w2[i_0].Split(new char[] { '\t' });
                nodo_1 = doc.CreateElement("tr");
                ((XmlElement)nodo_1).SetAttribute("size", "7");
                nodo_2_1.AppendChild(nodo_1);
                i_1 = 0;
                while (i_1 < w1.Length)
                {
                    ln = w1[i_1].Trim();

                    // Same keep rule as the timber table: blank inner fields keep their cell,
                    // blank first and last fields are dropped.
                    if (ln != "" || (i_1 > 0 && i_1 < w1.Length - 1))
                    {
                        nodo_2 = doc.CreateElement("td");
                        nodo_1.AppendChild(nodo_2);
                        nodo_2.InnerText = ln;

                        // Nine cell positions in total: the heading cell with merge "9" plus eight
                        // empty cells.
                        if (ln == "VERIFICA A PRESSO-FLESSIONE")
                        {
                            ((XmlElement)nodo_2).SetAttribute("merge", "9");
                            ii = 0;
                            while (ii < 8)
                            {
                                nodo_2 = doc.CreateElement("td");
                                nodo_1.AppendChild(nodo_2);
                                ii++;
                            }
                        }

                        if (ln == "V E R I F I C A   A   T A G L I O   E   T O R S I O N E")
                        {
                            ((XmlElement)nodo_2).SetAttribute("merge", "100");
                        }

                        //aggiustamento per tabelle con nomi di campo su più righe
                        if (i_0 == 2)
                        {
                            // While the third heading row is being built, adjusts the already
                            // complete second heading row (table child 2): cell 5 gets merge "9"
                            // and cell 14 gets merge "100". If that row has fewer cells, the
                            // exception is swallowed.
                            try
                            {
                                ((XmlElement)nodo_2_1.ChildNodes[2].ChildNodes[5]).SetAttribute("merge", "9");
                                ((XmlElement)nodo_2_1.ChildNodes[2].ChildNodes[14]).SetAttribute("merge", "100");
                            }
                            catch { }
                        }
                        // These headings get merge "2" and are followed by one empty cell.
                        if (ln == "Area cmq" || ln == "sup  inf")
                        {
                            ((XmlElement)nodo_2).SetAttribute("merge", "2");
                            ii = 0;
                            while (ii < 1)
                            {
                                nodo_2 = doc.CreateElement("td");
                                nodo_1.AppendChild(nodo_2);
                                ii++;
                            }
                        }
                        // "Staffe" gets merge "3" and is followed by three empty cells.
                        if (ln == "Staffe")
                        {
                            ((XmlElement)nodo_2).SetAttribute("merge", "3");
                            ii = 0;
                            while (ii < 3)
                            {
                                nodo_2 = doc.CreateElement("td");
                                nodo_1.AppendChild(nodo_2);
                                ii++;
                            }
                        }
                        // Same handling as "Staffe" for this heading: merge "3" and three empty
                        // cells after it.
                        if (ln == "Pas  Lun Fi")
                        {
                            ((XmlElement)nodo_2).SetAttribute("merge", "3");
                            ii = 0;
                            while (ii < 3)
                            {
                                nodo_2 = doc.CreateElement("td");
                                nodo_1.AppendChild(nodo_2);
                                ii++;
                            }
                        }
                    }
                    i_1++;
                }
                i_0++;
            }


            //valori diagramma
            i_0 = 0;
            while (i_0 < w3.Length)
            {
                w1 = w3[i_0].Split(new char[] { '\t' });
                nodo_1 = doc.CreateElement("tr");
                ((XmlElement)nodo_1).SetAttribute("size", "7");
                nodo_2_1.AppendChild(nodo_1);
                i_1 = 0;
                while (i_1 < w1.Length)
                {
                    ln = w1[i_1].Trim();

                    if (ln != "" || (i_1 > 0 && i_1 < w1.Length - 1))
                    {
                        nodo_2 = doc.CreateElement("td");
                        nodo_1.AppendChild(nodo_2);
                        nodo_2.InnerText = ln;
                    }
                    i_1++;
                }
                i_0++;
            }


            // Saves the document loaded by xml_Get_NodoTemp back over Filexml102_temp.
            doc.Save(Filexml102_temp);
            statusLabel1.Text = "ok";

            Cursor = Cursors.Default;
        }



        /// <summary>
        /// Fills cboPiani from the QUOTE_PIANI/quota elements of the CDS input XML, one entry per
        /// floor. A missing file or an empty document only shows a warning, and a missing
        /// QUOTE_PIANI node returns silently.
        /// </summary>
        private void carica_cboPiani()
        {

            XmlDocument doc = new XmlDocument();
            XmlNode nodo, nodo1, nodo2;
            string str;
            if (!System.IO.File.Exists(FileCDSxml_input))
            {
                str = "Attenzione! non è stato caricato il file dei dati di input CDS";
                MessageBox.Show(str);
            }
            else
            {
                doc.Load(FileCDSxml_input);
                if (doc.ChildNodes.Count < 1)
                {
                    str = "Attenzione! Non sono stati letti i dati di input CDS. \n Ricarica la relazione CDS";
                    MessageBox.Show(str);
                }
                else
                {
                    string n_elevaz;
                    // Treats the last top-level node as the root, which skips an XML declaration
                    // placed before it.
                    nodo = doc.ChildNodes[doc.ChildNodes.Count - 1];
                    nodo1 = nodo.SelectSingleNode("QUOTE_PIANI");
                    if (nodo1 == null) return;
                    string s;
                    foreach (System.Xml.XmlNode nodo2_1 in nodo1.SelectNodes("quota"))
                    {
                        str = "";
                        if (nodo2_1.Attributes.GetNamedItem("numero") != null) str = nodo2_1.Attributes.GetNamedItem("numero").Value;
                        n_elevaz = "";
                        if (nodo2_1.Attributes.GetNamedItem("h") != null) n_elevaz = nodo2_1.Attributes.GetNamedItem("h").Value;
                        // For example, numero="2" and h="6.40" produce "2 - 6.40 m".
                        s = str + " - " + n_elevaz + " m";

                        // Entries missing either attribute are left out.
                        if (n_elevaz != "" && str != "")
                        {
                            // Existing items are not cleared first, so each call appends to what
                            // the combo box already holds.
                            cboPiani.Items.Add(s);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Form start-up, in this order: set up the form, load the floors, reset the temp XML, then
        /// fill PG1.
        /// </summary>
        private void frmR102_Load(object sender, EventArgs e)
        {
            string dirTmp = System.IO.Path.Combine(Application.StartupPath, "temp");
            // Prefixes file_jpg with the application's temp folder, so file_jpg must hold a bare
            // file name at this point; a second run would prefix it again.
            this.file_jpg = System.IO.Path.Combine(dirTmp, this.file_jpg);

            imposta_form("seleziona_elemento");

            carica_cboPiani();
            // Recreates Filexml102_temp with empty nodes, discarding any CDS table saved while the
            // form was last open.
            xmlCrea_Doc_temp();
            PG1_compila("", "");
        }

        /// <summary>
        /// "Yes" saves through salva_R102 and then closes, "No" closes without saving, and "Cancel"
        /// keeps the form open by setting e.Cancel.
        /// </summary>
        private void frmR102_FormClosing(object sender, FormClosingEventArgs e)
        {
            DialogResult r;
            r = MessageBox.Show("Vuoi salvare i dati di verifica?", "warning", MessageBoxButtons.YesNoCancel);
            if (r == DialogResult.Yes)
            {
                salva_R102();
            }
            if (r == DialogResult.Cancel) e.Cancel = true;
        }


        /// <summary>
        /// Parses text as a double with either "," or "." as the decimal mark. An empty string
        /// returns 0, and any text that fails to parse, including null, returns 10000.
        /// </summary>
        private double func_converti_string_to_db(string str)
        {
            if (str == "") return 0;
            System.Globalization.NumberFormatInfo provider = System.Globalization.NumberFormatInfo.InvariantInfo;

            double n;
            try
            {
                // The comma becomes the invariant "." before parsing: "3,15" and "3.15" both give
                // 3.15, while "1.234,5" becomes "1.234.5", fails, and returns 10000.
                n = System.Convert.ToDouble(str.Replace(",", provider.NumberDecimalSeparator), provider);
            }
            catch
            {
                n = 10000;
            }
            return n;
        }

       
        /// <summary>
        /// Overwrites Filexml102_temp with a ROOT element holding two empty children,
        /// Tabella_Tabulato_CDS and Dati_Elemento, which xml_Get_NodoTemp later looks up.
        /// </summary>
        private void xmlCrea_Doc_temp()
        {

            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            System.Xml.XmlNode nodo1, nodo2;
            nodo1 = doc.CreateElement("ROOT");
            doc.AppendChild(nodo1);   //creazione primo nodo

            nodo2 = doc.CreateElement("Tabella_Tabulato_CDS");   //secondo nodo
            nodo1.AppendChild(nodo2);

            nodo2 = doc.CreateElement("Dati_Elemento");   //secondo nodo
            nodo1.AppendChild(nodo2);

            doc.Save(Filexml102_temp);
        }
        /// <summary>
        /// Loads Filexml102_temp, creating it first if it is absent, and returns one of its two
        /// section nodes. The node belongs to a new in-memory document, so edits persist only if
        /// the caller saves node.OwnerDocument.
        /// </summary>
        private XmlNode xml_Get_NodoTemp(string nome)
        {
            System.Xml.XmlNode nodo = null;
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();

            if (!System.IO.File.Exists(Filexml102_temp)) xmlCrea_Doc_temp();
            if (!System.IO.File.Exists(Filexml102_temp))
            {
                MessageBox.Show("Impossibile salvare i dati. \n Err h76");
                return null;
            }

            doc.Load(Filexml102_temp);
            XmlNode doc_principale;
            // As in carica_cboPiani, the last top-level node is taken as ROOT.
            doc_principale = doc.ChildNodes[doc.ChildNodes.Count - 1];
            string str = "";
            // The name is matched case-insensitively: "tabella_cds" maps to Tabella_Tabulato_CDS
            // and "dati_elemento" to Dati_Elemento; any other name returns null.
            if (nome.ToLower() == "Tabella_CDS".ToLower()) str = "Tabella_Tabulato_CDS";
            if (nome.ToLower() == "dati_elemento") str = "Dati_Elemento";

            if (str == "") return null;

            nodo = doc_principale.SelectSingleNode(str);
            return nodo;
        }


        /// <summary>
        /// Looks up a pair of values from fixed five-entry tables indexed by Rck (200, 250, 300,
        /// 350 or 400). Fe decides which two tables are used. Any other Rck returns {0, 0}.
        /// </summary>
        private double[] func_SR(double Rck, double Fe)
        {
            double a = 0, b = 0;
            double[] epsilonSR_0, epsilonSR_1, epsilonSR_450, epsilonSR_3, epsilonSR_9450, vett_Rck;

            int i_0, index;
            epsilonSR_0=new double[]{0,0};

            double[] ret2 = new double[2];
            ret2 = epsilonSR_0;

            // 370 is read from the 350 column; Rck_from_fck below returns 370 for fck 300.
            if (Rck == 370) Rck = 350;

            epsilonSR_1 = new double[] { 0.333, 0.366, 0.399, 0.428, 0.455 };
            epsilonSR_450 = new double[] { 0.294, 0.329, 0.359, 0.388, 0.413 };
            epsilonSR_3 = new double[] { 0.306, 0.270, 0.243, 0.222, 0.206 };
            epsilonSR_9450 = new double[] { 0.322, 0.283, 0.255, 0.232, 0.214 };
            vett_Rck = new double[] { 200, 250, 300, 350, 400 };

            i_0 = 100;
            index = 100; //uso index per verificare se il valore cercato non è stato trovato

            i_0 = 0;
            while (i_0 < vett_Rck.Length)
            {
                // Exact double equality: a value such as 300.0001 finds no column and leaves index
                // at 100.
                if (vett_Rck[i_0] == Rck) index = i_0;
                i_0++;
            }

            // ret2 refers to the same {0, 0} array as epsilonSR_0, so an unmatched Rck returns
            // zeros.
            if (index == 100) return ret2;

            // Default pair: for Rck 300 (index 2) this gives {0.359, 0.243}.
            epsilonSR_0[0] = epsilonSR_450[index];
            epsilonSR_0[1] = epsilonSR_3[index];

            // For Fe exactly 2200 the other two tables are used: Rck 300 then gives {0.399,
            // 0.255}.
            if (Fe == 2200)
            {
                epsilonSR_0[0] = epsilonSR_1[index];
                epsilonSR_0[1] = epsilonSR_9450[index];
            }


            return epsilonSR_0;

        }

        /// <summary>
        /// Returns Rck from fck, using fixed values for the listed fck values and fck / 0.83 for
        /// any other.
        /// </summary>
        private double Rck_from_fck(double fck)
        {
            //Rck da fck . Trasformo fck da normativa italiana nel cubo equivalente

            if (fck < 50) fck = fck * 10;   //nel file di testo fck è in N/mmq, nel tab cds in decine di N/mmq

            // Values of fck below 50 are first multiplied by 10. Trace: 33 becomes 330 and gives
            // 330 / 0.83 ≈ 397.59, while 25 becomes 250 and the table below returns 300.
            double Rck = fck / 0.83;

            // The overrides compare exact doubles, so only whole-number fck values (after scaling)
            // hit the table; all others keep the division result.
            if (fck == 200) Rck = 250;
            if (fck == 250) Rck = 300;
            if (fck == 280) Rck = 350;
            if (fck == 300) Rck = 370;
            if (fck == 320) Rck = 400;
            if (fck == 350) Rck = 450;
            if (fck == 400) Rck = 500;
            if (fck == 450) Rck = 550;
            if (fck == 500) Rck = 600;
            if (fck == 550) Rck = 670;
            if (fck == 600) Rck = 750;
            if (fck == 700) Rck = 850;

            return Rck;



        }
    }
}
