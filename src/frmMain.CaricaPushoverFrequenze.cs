/*
 * Two routines turn tab-separated text reports into XML documents: file_carica_dati_OutputPO reads
 * pushover results, and file_carica_dati_frequenze reads the frequency, vibration-mode and modal
 * floor-force tables. Each passes its source path to file_RTF_txt with a randomly named .dat
 * target in DirTmp. It then reads that target line by line with a single StreamReader, uses fixed
 * heading text to decide which table follows, and maps the tab-separated columns to element names.
 * The XmlDocument is built in memory and saved to fileCDSxml_RisPO or fileCDSxml_frequenze, and
 * PG1_compila is called after the save with "RisultatiPO" or "frequenze".
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Management;
using System.IO;
using System.Runtime.InteropServices;

namespace briraDor
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Builds an OUTPUT_PO document. Under the root it places a DatiPushOver element for each
        /// settings block and a RisultatiGeneraliPO element that holds one PUSHOVER element per
        /// analysis, each with optional limit-state children. The document is saved even if parsing
        /// stops early on an exception.
        /// </summary>
        private void file_carica_dati_OutputPO()
        {
            imposta_form("");

            string f = fileCDS_outputPO;
            string f1 = filetxt_temp;
            // Only the last assignment is used. The converted text goes to a file named after a
            // random non-negative int, for example DirTmp + "\\1234567.dat", so earlier temp files
            // are not overwritten by name.
            f1 = DirTmp + "\\outputpo.dat";
            Random rd = new Random();
            f1 = DirTmp + "\\" + rd.Next().ToString() + ".dat";
            // When file_RTF_txt returns false, the method returns before any XML is built. The
            // existing output file is then left as it was, and PG1_compila is not called.
            if (!file_RTF_txt(f, f1)) return;
            // From here on, f names the converted temp file, not fileCDS_outputPO.
            f = f1;
            string temp = "";
            int ctrl = 0;
            int sc = 0;

            if (!System.IO.File.Exists(f))
            {
                System.Windows.Forms.MessageBox.Show("Impossibile leggere il file di outputPO", "warning");
                return;
            }

            // The reader is opened and closed at once. This block is outside any try, so if the
            // file cannot be opened, the exception leaves the method here.
            using (System.IO.StreamReader file = new System.IO.StreamReader(f))
            {
                file.Close();
                file.Dispose();
            }

            System.IO.StreamReader sr = null;
            // A failure here only shows the message. Execution then continues to the parsing
            // below.
            try
            {
                sr = new System.IO.StreamReader(f);
            }
            catch (Exception ex)
            {
                MessageBox.Show("impossibile aprire il temp per dati output Pushover. \n" + ex.Message);
            }

            string line = "";
            double ddd = 0;

            string[] slist;
            string[] slista;

            bool smode = false;
            int stlb = 0;
            int sll = 0;

            string ctrlec;
            bool ec = true;

            // The declaration is appended before the root element, so it is the document's first
            // node when saved.
            XmlDocument plct = new XmlDocument();

            string datafile = fileCDSxml_RisPO;

            XmlDeclaration XMLDecl; // prende le pri8me due linee del file XML
            XMLDecl = plct.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, null);
            plct.AppendChild(XMLDecl);
            XmlNode root = plct.CreateElement("OUTPUT_PO");
            plct.AppendChild(root);

            XmlNode pl;
            XmlNode pl_p;

            XmlNode pl_2;
            XmlNode pl_2_2;

            XmlElement pl_3;
            XmlNode pl_t;

            string key = "";
            string val = "";
            string xmldoc = "";
            try
            {
                // RisultatiGeneraliPO is created once, before the loop. Every PUSHOVER element
                // goes under it, while each DatiPushOver element is attached directly to the root.
                pl = plct.CreateElement("RisultatiGeneraliPO");
                root.AppendChild(pl);
                line = sr.ReadLine(); ;

                // ec is never set to false below. The loop therefore ends only when a read returns
                // null or a break is reached.
                while (line != null && ec)
                {
                    if (line.Contains("RISULTATI GENERALI PUSH-OVER"))
                    {

                        line = sr.ReadLine();
                        if (line == null) break;
                        // When the line after the heading is neither a PUSH-OVER N.ro row nor the
                        // auxiliary-tables heading, it is skipped. The next five lines are then
                        // read as settings, in a fixed order: meccanismi, collasso_cls,
                        // collasso_aste_cls, collasso_riprese_getto and P_delta.
                        if (!line.Contains("PUSH-OVER N.ro")
                            && !line.Contains("TABELLE AUSILIARIE PER POST-VERIFICHE PUSH-OVER"))
                        {
                            line = sr.ReadLine();
                            if (line == null) break;
                            key = "";
                            pl_2 = plct.CreateElement("DatiPushOver");
                            root.AppendChild(pl_2);
                            // Tabs are removed without adding a space, so a line "\t- Analisi con
                            // meccanismi\tX" becomes "- Analisi con meccanismiX", and removing the
                            // label leaves "X".
                            val = line.Replace("\t", "").Trim();
                            val = val.Replace("- Analisi con meccanismi", "").Trim();
                            key += "<meccanismi>" + val + "</meccanismi>";

                            line = sr.ReadLine();
                            if (line == null) break;
                            val = line.Replace("\t", "").Trim();
                            val = val.Replace("modalita' di collasso considerata per il nodo in CLS", "").Trim();
                            // This removes every '-' in the remaining text, including any hyphen
                            // that is part of the value.
                            val = val.Replace("-", "");
                            key += "<collasso_cls>" + val + "</collasso_cls>";

                            line = sr.ReadLine();
                            if (line == null) break;
                            val = line.Replace("\t", "").Trim();
                            val = val.Replace("- Collasso a taglio considerato su", "").Trim();
                            val = val.Replace("le aste in CLS", "").Trim();
                            key += "<collasso_aste_cls>" + val + "</collasso_aste_cls>";

                            line = sr.ReadLine();
                            if (line == null) break;
                            val = line.Replace("\t", "").Trim();
                            val = val.Replace("- Collasso per ripresa di getto", "").Trim();
                            key += "<collasso_riprese_getto>" + val + "</collasso_riprese_getto>";

                            line = sr.ReadLine();
                            if (line == null) break;
                            val = line.Replace("\t", "").Trim();
                            val = val.Replace("- Effetti P-Delta", "").Trim();
                            key += "<P_delta>" + val + "</P_delta>";

                            // The five fragments are parsed as markup into child elements of
                            // DatiPushOver, in the order they were read.
                            pl_2.InnerXml = key;

                            // The line read here is the one tested for PUSH-OVER N.ro just below.
                            // In the other branch, the line tested is the one read right after the
                            // heading.
                            line = sr.ReadLine();
                            if (line == null) break;

                        }
                        if (line.Contains("PUSH-OVER N.ro"))
                        {
                            slist = line.Split('\t');
                            if (line == null) break;
                            slista = line.Split('\t');
                            pl_2 = plct.CreateElement("PUSHOVER");
                            pl.AppendChild(pl_2);

                            // Reads label/value rows for one analysis. It stops at a limit-state
                            // heading, at end of file, or at a row with fewer than four tab
                            // fields. The row that stops it stays in line for the steps that
                            // follow.
                            while (true)
                            {
                                // The test ignores spaces and case, so both "Stato limite di ..."
                                // and the spaced "S T A T O   L I M I T E   D I ..." stop the
                                // loop.
                                if (line.Replace(" ", "").ToLower().Contains("statolimitedi")) break;

                                slist = line.Split('\t');

                                // Each pair of adjacent fields is tried as label and value. For
                                // the fields ["Angolo Ingr. Sisma","0","Massa SDOF","12.5"], the
                                // pairs (0,1), (1,2) and (2,3) are tested. The pairs at 0 and 2
                                // give angolo=0 and Massa_SDOF=12.5, and the value fields, when
                                // tested as labels, match nothing.
                                for (ctrl = 0; ctrl < slist.Length - 1; ctrl++)
                                {
                                    key = slist[ctrl].Trim();
                                    val = slist[ctrl + 1].Trim();
                                    // numero is taken from the next field and tipo from three
                                    // fields on, so the row must have at least ctrl+4 fields.
                                    // Setting ctrl to 100 ends the for loop, so the rest of this
                                    // row is ignored.
                                    if (key.Contains("PUSH-OVER N.ro"))
                                    {
                                        pl_t = plct.CreateElement("numero");
                                        pl_t.InnerText = val;
                                        pl_2.AppendChild(pl_t);

                                        pl_t = plct.CreateElement("tipo");
                                        pl_t.InnerText = slist[ctrl + 3].Trim();
                                        pl_2.AppendChild(pl_t);

                                        ctrl = 100;
                                    }

                                    // Labels are matched as substrings, and each match appends a
                                    // new element. A label that appears on two rows therefore
                                    // produces two elements of the same name.
                                    if (key.Contains("Angolo Ingr. Sisma"))
                                    {
                                        pl_t = plct.CreateElement("angolo");
                                        pl_t.InnerText = val;
                                        pl_2.AppendChild(pl_t);
                                    }
                                    if (key.Contains("Numero collassi totali"))
                                    {
                                        pl_t = plct.CreateElement("numcollassi");
                                        pl_t.InnerText = val;
                                        pl_2.AppendChild(pl_t);
                                    }

                                    if (key.Contains("Numero passo Resist.Max"))
                                    {
                                        pl_t = plct.CreateElement("Numero_passo_Resist_Max");
                                        pl_t.InnerText = val;
                                        pl_2.AppendChild(pl_t);
                                    }
                                    if (key.Contains("Numero passi significativi"))
                                    {
                                        pl_t = plct.CreateElement("Numero_passi_significativi");
                                        pl_t.InnerText = val;
                                        pl_2.AppendChild(pl_t);
                                    }
                                    if (key.Contains("Massa SDOF"))
                                    {
                                        pl_t = plct.CreateElement("Massa_SDOF");
                                        pl_t.InnerText = val;
                                        pl_2.AppendChild(pl_t);
                                    }
                                    if (key.Contains("Taglio alla base max"))
                                    {
                                        pl_t = plct.CreateElement("Taglio_alla_base_max");
                                        pl_t.InnerText = val;
                                        pl_2.AppendChild(pl_t);
                                    }
                                    if (key.Contains("Coeff. Partecipazione"))
                                    {
                                        pl_t = plct.CreateElement("Coeff_Partecipazione");
                                        pl_t.InnerText = val;
                                        pl_2.AppendChild(pl_t);
                                    }
                                    if (key.Contains("Resistenza SDOF"))
                                    {
                                        pl_t = plct.CreateElement("Resistenza_SDOF");
                                        pl_t.InnerText = val;
                                        pl_2.AppendChild(pl_t);
                                    }
                                    if (key.Contains("Rigidezza SDOF"))
                                    {
                                        pl_t = plct.CreateElement("Rigidezza_SDOF");
                                        pl_t.InnerText = val;
                                        pl_2.AppendChild(pl_t);
                                    }
                                    if (key.Contains("Spostam. Snervam. SDOF"))
                                    {
                                        pl_t = plct.CreateElement("Spostam_Snervam_SDOF");
                                        pl_t.InnerText = val;
                                        pl_2.AppendChild(pl_t);
                                    }
                                    if (key.Contains("Periodo SDOF"))
                                    {
                                        pl_t = plct.CreateElement("Periodo_SDOF");
                                        pl_t.InnerText = val;
                                        pl_2.AppendChild(pl_t);
                                    }
                                    if (key.Contains("Rapporto di incrudimento"))
                                    {
                                        pl_t = plct.CreateElement("Rapporto_di_incrudimento");
                                        pl_t.InnerText = val;
                                        pl_2.AppendChild(pl_t);
                                    }
                                    if (key.Contains("Massa partecipante SDOF"))
                                    {
                                        pl_t = plct.CreateElement("Massa_partecipante_SDOF");
                                        pl_t.InnerText = val;
                                        pl_2.AppendChild(pl_t);
                                    }
                                    if (key.Contains("Rapporto Alfau/alfa1"))
                                    {
                                        pl_t = plct.CreateElement("Rapporto_Alfau_alfa1");
                                        pl_t.InnerText = val;
                                        pl_2.AppendChild(pl_t);
                                    }
                                    if (key.Contains("Fattore struttura"))
                                    {
                                        pl_t = plct.CreateElement("Fattore_struttura");
                                        pl_t.InnerText = val;
                                        pl_2.AppendChild(pl_t);
                                    }

                                    // This label writes the same Fattore_struttura element name as
                                    // "Fattore struttura". Reports using either wording give the
                                    // same XML.
                                    if (key.Contains("Fattore di comportamento"))
                                    {
                                        pl_t = plct.CreateElement("Fattore_struttura");
                                        pl_t.InnerText = val;
                                        pl_2.AppendChild(pl_t);
                                    }
                                    if (key.Contains("Coeff Smorzam.Equival"))
                                    {
                                        pl_t = plct.CreateElement("Coeff_Smorzam_Equival");
                                        pl_t.InnerText = val;
                                        pl_2.AppendChild(pl_t);
                                    }

                                    if (key.Contains("Duttilita"))
                                    {
                                        pl_t = plct.CreateElement("Duttilita");
                                        pl_t.InnerText = val;
                                        pl_2.AppendChild(pl_t);
                                    }
                                }

                                // The check for at least four fields also covers the first test of
                                // the next pass, because the heading check at the top of the loop
                                // runs on this same line.
                                line = sr.ReadLine();
                                if (line == null) break;
                                slist = line.Split('\t');
                                if (slist.Length < 4) break;
                            }

                            key = "";
                            ctrlec = line;

                            if (line == null) break;
                            // Parses the limit-state blocks that follow the analysis rows. Each
                            // block adds one element under the current PUSHOVER element.
                            if (line.ToLower().Replace(" ", "").Contains("statolimitedi"))
                            {
                                key = "";
                                smode = false;

                                // sll counts passes of this outer loop. The section is abandoned
                                // once it passes 200.
                                for (sll = 1; ; sll++)
                                {
                                    // Consecutive headings are handled here. When the row loop
                                    // below stops on a new heading, this condition is true again,
                                    // and that heading is processed next.
                                    while (line.ToLower().Replace(" ", "").Contains("statolimitedi"))
                                    {
                                        val = "";
                                        key = line.ToLower().Replace(" ", "");
                                        // Later tests override earlier ones. A heading containing
                                        // both "danno" and "collass" is therefore named SLC.
                                        if (key.Contains("operativ")) val = "SLO";
                                        if (key.Contains("danno")) val = "SLD";
                                        if (key.Contains("salvag")) val = "SLV";
                                        if (key.Contains("collass")) val = "SLC";
                                        // A heading that matches none of the four sets smode and
                                        // leaves before CreateElement, which rejects an empty
                                        // name.
                                        if (val == "") { smode = true; break; }

                                        pl_t = plct.CreateElement(val);
                                        pl_2.AppendChild(pl_t);

                                        smode = false;
                                        stlb = 0;

                                        // A non-blank line read here is never parsed, because the
                                        // row loop below reads the following line before it splits
                                        // anything. When the line is blank, one more line is read
                                        // and the section ends.
                                        line = sr.ReadLine();
                                        if (line == null) { smode = true; break; }
                                        if (line.Trim() == "")
                                        {
                                            line = sr.ReadLine();
                                            smode = true;
                                            break;
                                        }
                                        // Reads data rows for this limit state. It stops at end of
                                        // file, at a new heading, at a blank line, at a row with
                                        // fewer than four fields, or after 21 rows.
                                        while (true)
                                        {
                                            line = sr.ReadLine();
                                            if (line == null) break;
                                            if (line.ToLower().Replace(" ", "").Contains("statolimitedi")) break;
                                            if (line.Trim() == "") break;
                                            slist = line.Split('\t');

                                            if (slist.Length < 4) break;

                                            // This uses the same label/value pairing as the
                                            // analysis rows. Values go to the limit-state element
                                            // pl_t, not to PUSHOVER.
                                            for (ctrl = 0; ctrl < slist.Length - 1; ctrl++)
                                            {
                                                key = slist[ctrl].Trim();
                                                val = slist[ctrl + 1].Trim();

                                                // Spostamento_D is taken from the next field and
                                                // Spostamento_C from three fields on. Setting ctrl
                                                // to 100 then skips the rest of the row.
                                                if (key.Contains("Spostamento"))
                                                {
                                                    pl_2_2 = plct.CreateElement("Spostamento_D");
                                                    pl_2_2.InnerText = val;
                                                    pl_t.AppendChild(pl_2_2);

                                                    pl_2_2 = plct.CreateElement("Spostamento_C");
                                                    pl_2_2.InnerText = slist[ctrl + 3].Trim();
                                                    pl_t.AppendChild(pl_2_2);

                                                    ctrl = 100;
                                                }

                                                if (key.Contains("S.L."))
                                                {
                                                    pl_2_2 = plct.CreateElement("verifica");
                                                    pl_2_2.InnerText = val;
                                                    pl_t.AppendChild(pl_2_2);
                                                }
                                                if (key.Contains("Numero passo precedente"))
                                                {
                                                    pl_2_2 = plct.CreateElement("Numero_passo_precedente");
                                                    pl_2_2.InnerText = val;
                                                    pl_t.AppendChild(pl_2_2);
                                                }

                                                // A label ending in "/g" supplies three values, from
                                                // one, two and three fields on, so the row needs
                                                // ctrl+4 fields.
                                                if (key.EndsWith("/g"))
                                                {
                                                    pl_2_2 = plct.CreateElement("Pga_g");
                                                    pl_2_2.InnerText = val;
                                                    pl_t.AppendChild(pl_2_2);

                                                    pl_2_2 = plct.CreateElement("Pga_Pga_str");
                                                    pl_2_2.InnerText = slist[ctrl + 2].Trim();
                                                    pl_t.AppendChild(pl_2_2);

                                                    pl_2_2 = plct.CreateElement("Pga_Pga");
                                                    pl_2_2.InnerText = slist[ctrl + 3].Trim();
                                                    pl_t.AppendChild(pl_2_2);

                                                    ctrl = 100;
                                                }
                                                if (key.Contains("Rapporto q*"))
                                                {
                                                    pl_2_2 = plct.CreateElement("Rapporto_q");
                                                    pl_2_2.InnerText = val;
                                                    pl_t.AppendChild(pl_2_2);
                                                }
                                                if (key.Contains("Asta3D Nro"))
                                                {
                                                    pl_2_2 = plct.CreateElement("Asta3D_Nro");
                                                    pl_2_2.InnerText = val;
                                                    pl_t.AppendChild(pl_2_2);
                                                }
                                                if (key.StartsWith("TrC"))
                                                {
                                                    pl_2_2 = plct.CreateElement("TrC");
                                                    pl_2_2.InnerText = val;
                                                    pl_t.AppendChild(pl_2_2);
                                                }
                                                // "(TrCL" does not start with "TrC", so this element
                                                // and the TrC element above are never both created
                                                // from the same label.
                                                if (key.StartsWith("(TrCL"))
                                                {
                                                    pl_2_2 = plct.CreateElement("TrC_TD");
                                                    pl_2_2.InnerText = val;
                                                    pl_t.AppendChild(pl_2_2);
                                                }

                                            }
                                            // stlb is reset for each heading, so the limit of 20
                                            // applies to the rows of one limit state, not to the
                                            // whole section.
                                            stlb++;
                                            if (stlb > 20 || line.Trim() == "") { smode = true; break; }

                                        }
                                        // End of file or a stop flag ends the heading loop here. A
                                        // new heading instead lets the while condition pick it up.
                                        if (line == null) { smode = true; break; }
                                        if (smode) break;
                                    }
                                    // A stop flag from inside the heading loop ends the whole
                                    // limit-state section.
                                    if (smode) break;
                                    if (sll > 200) break;
                                    if (line.Trim() == "") break;
                                    // When the last line checked was not a heading, one more line
                                    // is read. A blank line, or a short row that is not a heading,
                                    // ends the section.
                                    line = sr.ReadLine();
                                    if (line == null) break;
                                    if (line.Trim() == "") break;
                                    slist = line.Split('\t');
                                    if (slist.Length < 4 && !line.ToLower().Replace(" ", "").Contains("statolimitedi")) break;
                                }
                                smode = true;
                            }

                            if (line == null) break;
                            if (line.Contains("S T A T O   L I M I T E   D I   D A N N O")) { smode = true; };
                            if (line == null) break;
                            if (line.Contains("S T A T O   L I M I T E   D I   S A L V A G U A R D I A   D E L L A   V I T A")) { smode = true; };
                            if (line == null) break;
                            if (line.Contains("S T A T O   L I M I T E   D I   C O L L A S S O")) { smode = true; };
                        }
                    }

                    // Advances the outer loop. The line that ended the blocks above is not itself
                    // checked for the "RISULTATI GENERALI PUSH-OVER" heading.
                    if (line != null) line = sr.ReadLine();
                    if (line == null) break;
                }

            }
            catch
            {
                // Any exception during parsing shows this message and stops reading. The document
                // built so far is still saved below.
                System.Windows.Forms.MessageBox.Show("Impossibile salvare i file dei risultati pushover.\n Err code: P6321");
            }
            finally
            {
                // The reader is closed here whether parsing ended normally or by an exception.
                sr.Close();
                sr.Dispose();
            }

            try
            {
                // When saving fails, only a message is shown, and PG1_compila is still called
                // afterwards.
                plct.Save(datafile);
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("Impossibile salvare i dati pushover nel file PG");
            }

            PG1_compila("RisultatiPO");
            return;

        }

        /// <summary>
        /// Builds a DatiFrequenze document from the converted frequency report. It has up to three
        /// kinds of child sections: the frequency/mass table, the vibration-mode table and the
        /// modal floor-force tables. A FATTORI_E_FORZE_DI_PIANO_MODALI element is added for each
        /// matching heading, so the document can hold several of them.
        /// </summary>
        private void file_carica_dati_frequenze()
        {
            imposta_form("");

            string f = fileCDS_frequenze;
            string f1 = filetxt_temp;
            f1 = DirTmp + "\\frequenzeg.dat";
            Random rd = new Random();
            // Only the last assignment is used. The temp file gets a random numeric name in
            // DirTmp, just as in the pushover method.
            f1 = DirTmp + "\\" + rd.Next().ToString() + ".dat";

            // When file_RTF_txt returns false, the method returns, leaving the previous XML file
            // and the grid as they were.
            if (!file_RTF_txt(f, f1)) return;

            f = f1;
            string temp = "";
            int ctrl = 0;
            int sc = 0;

            if (!System.IO.File.Exists(f))
            {
                MessageBox.Show("Impossibile leggere il file " + f, "warning");
                return;
            }

            System.IO.StreamReader sr;
            // The reader is opened and closed at once. An open failure here leaves the method with
            // an exception, since this block has no try.
            using (sr = new System.IO.StreamReader(f))
            {
                sr.Close();
            }
            try
            {
                sr = new System.IO.StreamReader(f);
            }
            catch (Exception ex)
            {
                MessageBox.Show("impossibile aprire il temp per dati frequenze CDS. \n" + ex.Message);
            }

            string line = "";
            double ddd = 0;

            string[] slist;

            string ctrlec;
            bool ec = true;
            int ctrlint = 0;
            int iff = 0;

            // The first line is read before the document is built. Each pass of the loop below
            // starts with a line that has already been read.
            line = sr.ReadLine(); ;

            XmlDocument plct = new XmlDocument();
            string datafile = fileCDSxml_frequenze;

            XmlDeclaration XMLDecl; // prende le pri8me due linee del file XML
            XMLDecl = plct.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, null);
            plct.AppendChild(XMLDecl);
            XmlNode root = plct.CreateElement("DatiFrequenze");
            plct.AppendChild(root);

            XmlNode pl;
            XmlNode pl_2;
            XmlElement pl_3;
            XmlText pl_t;
            string key = "";

            // Each pass tests the current line against the three headings in turn. When one table
            // stops on a line holding the next heading, that heading is handled in the same pass,
            // and only afterwards is a new line read.
            while (line != null)
            {
                if (line.Contains("FREQUENZE E MASSE ECCITATE"))  //tabella frequenze
                {
                    pl = plct.CreateElement("FREQUENZE_E_MASSE_ECCITATE");
                    root.AppendChild(pl);

                    // Three lines are skipped, and the fourth holds the excitation totals. With a
                    // leading tab, field 0 is empty and iff=1 shifts every index by one. For
                    // example, "\tA\tB\tC\tD\tE" starts reading at index 2 (B), while
                    // "A\tB\tC\tD\tE" starts at index 1 (B).
                    line = sr.ReadLine();
                    line = sr.ReadLine();
                    line = sr.ReadLine();
                    line = sr.ReadLine();
                    slist = line.Split('\t');
                    iff = 0;
                    if (slist[0] == "") iff = 1;

                    ctrlint = 1 + iff;

                    key = slist[ctrlint++].Trim();
                    ((XmlElement)pl).SetAttribute("MeccX", key);

                    key = slist[ctrlint++].Trim();
                    ((XmlElement)pl).SetAttribute("PercX", key);

                    key = slist[ctrlint++].Trim();
                    ((XmlElement)pl).SetAttribute("MeccY", key);

                    key = slist[ctrlint++].Trim();
                    ((XmlElement)pl).SetAttribute("PercY", key);

                    // The next line gives the total masses at fields 1+iff and 3+iff. The
                    // leading-tab shift is the one decided on the line before.
                    line = sr.ReadLine();
                    slist = line.Split('\t');

                    key = slist[1 + iff].Trim();
                    ((XmlElement)pl).SetAttribute("MtotX", key);

                    key = slist[3 + iff].Trim();
                    ((XmlElement)pl).SetAttribute("MtotY", key);

                    // Two lines are skipped, and the third is the first data row, which the loop
                    // below splits again.
                    line = sr.ReadLine();
                    line = sr.ReadLine();
                    line = sr.ReadLine();
                    slist = line.Split('\t');

                    while (true)
                    {
                        slist = line.Split('\t');
                        // The leading-tab test is repeated for each row, so rows with and without
                        // a leading tab can be mixed.
                        iff = 0;
                        if (slist[0] == "") iff = 1;

                        ctrlint = 0 + iff;

                        pl_2 = plct.CreateElement("frequenza");
                        // A row must have at least 14+iff fields, taken in a fixed order from
                        // numero to PercY. The fragment is then parsed as markup into the children
                        // of the frequenza element.
                        key = "<numero>" + slist[ctrlint++].Trim() + "</numero>";
                        key += "<pulsazione>" + slist[ctrlint++].Trim() + "</pulsazione>";
                        key += "<periodo>" + slist[ctrlint++].Trim() + "</periodo>";
                        key += "<smorzamento>" + slist[ctrlint++].Trim() + "</smorzamento>";
                        key += "<SdSLO>" + slist[ctrlint++].Trim() + "</SdSLO>";
                        key += "<SdSLD>" + slist[ctrlint++].Trim() + "</SdSLD>";
                        key += "<SdSLVx>" + slist[ctrlint++].Trim() + "</SdSLVx>";
                        key += "<SdSLVy>" + slist[ctrlint++].Trim() + "</SdSLVy>";
                        key += "<SdSLVz>" + slist[ctrlint++].Trim() + "</SdSLVz>";
                        key += "<SdSLC>" + slist[ctrlint++].Trim() + "</SdSLC>";
                        key += "<MeccX>" + slist[ctrlint++].Trim() + "</MeccX>";
                        key += "<PercX>" + slist[ctrlint++].Trim() + "</PercX>";
                        key += "<MeccY>" + slist[ctrlint++].Trim() + "</MeccY>";
                        key += "<PercY>" + slist[ctrlint++].Trim() + "</PercY>";
                        pl_2.InnerXml = key;
                        pl.AppendChild(pl_2);

                        // The table ends at end of file, at an empty line, or at a row with fewer
                        // than five tab fields. That row stays in line and is tested against the
                        // next heading in this same pass.
                        line = sr.ReadLine();
                        if (line == null) break;
                        if (line == "") break;
                        if (line.Split('\t').GetLength(0) < 5) break;
                    }
                }

                if (line != null && line.Contains("PULSAZIONI E MODI DI VIBRAZIONE")) // tabella pulsazioni
                {
                    pl = plct.CreateElement("PULSAZIONI_E_MODI_DI_VIBRAZIONE");
                    root.AppendChild(pl);

                    // Two lines are skipped, and the third is the first data row.
                    line = sr.ReadLine();
                    line = sr.ReadLine();
                    line = sr.ReadLine();
                    while (true)
                    {
                        slist = line.Split('\t');
                        // Rows with an empty field 1 are skipped. Fields 1 to 3 and 5 to 10 are
                        // copied, field 4 is not, and a copied row needs at least 11 fields.
                        if (slist[1].Trim() != "")
                        {
                            pl_2 = plct.CreateElement("modo");
                            key = "<numero>" + slist[1].Trim() + "</numero>";
                            key += "<pulsazione>" + slist[2].Trim() + "</pulsazione>";
                            key += "<periodo>" + slist[3].Trim() + "</periodo>";
                            key += "<SdSLO>" + slist[5].Trim() + "</SdSLO>";
                            key += "<SdSLD>" + slist[6].Trim() + "</SdSLD>";
                            key += "<SdSLVx>" + slist[7].Trim() + "</SdSLVx>";
                            key += "<SdSLVy>" + slist[8].Trim() + "</SdSLVy>";
                            key += "<SdSLCx>" + slist[9].Trim() + "</SdSLCx>";
                            key += "<SdSLCy>" + slist[10].Trim() + "</SdSLCy>";
                            pl_2.InnerXml = key;
                            pl.AppendChild(pl_2);
                        }
                        line = sr.ReadLine();
                        if (line == null) break;
                        if (line == "") break;
                        if (line.Split('\t').GetLength(0) < 5) break;
                    }
                }

                //  FATTORI E FORZE DI PIANO MODALI
                if (line != null && line.Contains("FATTORI E FORZE DI PIANO MODALI"))
                {
                    // The element name is this heading with spaces replaced by underscores. Each
                    // heading occurrence adds another such element, which is told apart by its sl
                    // and dir attributes.
                    key = "FATTORI E FORZE DI PIANO MODALI";
                    pl = plct.CreateElement(key.Replace(" ", "_"));
                    root.AppendChild(pl);
                    key = "";
                    // Later tests override earlier ones. When none matches, sl is set to an empty
                    // string.
                    if (line.Contains("S.L.O.")) key = "SLO";
                    if (line.Contains("S.L.D.")) key = "SLD";
                    if (line.Contains("S.L.V.")) key = "SLV";
                    if (line.Contains("S.L.C.")) key = "SLC";
                    ((XmlElement)pl).SetAttribute("sl", key);

                    line = sr.ReadLine();
                    key = "0";
                    // dir is "90" when the line contains "90" anywhere, and "0" otherwise.
                    if (line.Contains("90")) key = "90";
                    ((XmlElement)pl).SetAttribute("dir", key);

                    line = sr.ReadLine();

                    // Tabs are removed, and each run of four spaces becomes a '*' separator.
                    // "Massa eccitata (t): 100    Massa totale (t): 120    Rapporto: 0.83" splits
                    // into three pieces, giving Mecc="100", Mtot="120" and Rapporto="0.83". Longer
                    // runs only add empty pieces, which match nothing.
                    line = line.Replace("\t", "").Trim();
                    line = line.Replace("    ", "*");
                    slist = line.Split('*');
                    ctrl = 0;
                    for (; ctrl < slist.Length; ctrl++)
                    {
                        if (slist[ctrl].Contains("Massa eccitata (t):"))
                        {
                            key = slist[ctrl].Replace("Massa eccitata (t):", "");
                            key = key.Trim();
                            ((XmlElement)pl).SetAttribute("Mecc", key);
                        }
                        if (slist[ctrl].Contains("Massa totale (t):"))
                        {
                            key = slist[ctrl].Replace("Massa totale (t):", "");
                            key = key.Trim();
                            ((XmlElement)pl).SetAttribute("Mtot", key);
                        }
                        if (slist[ctrl].Contains("Rapporto:"))
                        {
                            key = slist[ctrl].Replace("Rapporto:", "");
                            key = key.Trim();
                            ((XmlElement)pl).SetAttribute("Rapporto", key);
                        }
                    }

                    // Two lines are skipped, and the third is the first data row.
                    line = sr.ReadLine();
                    line = sr.ReadLine();
                    line = sr.ReadLine();
                    while (true)
                    {
                        slist = line.Split('\t');
                        // A non-empty field 1 starts a new mode. Fields 1 to 4 describe the mode,
                        // and fields 5 to 9 form its first piano.
                        if (slist[1].Trim().Length > 0)
                        {
                            pl_2 = plct.CreateElement("modo");
                            key = "<numero>" + slist[1].Trim() + "</numero>";
                            key += "<Fmod>" + slist[2].Trim() + "</Fmod>";
                            key += "<FmodFmax>" + slist[3].Trim() + "</FmodFmax>";
                            key += "<Meff>" + slist[4].Trim() + "</Meff>";

                            key += "<piano><numero>" + slist[5].Trim() + "</numero>";
                            key += "<Fx>" + slist[6].Trim() + "</Fx>";
                            key += "<Fy>" + slist[7].Trim() + "</Fy>";
                            key += "<Mt>" + slist[8].Trim() + "</Mt>";
                            key += "<MomEcc5>" + slist[9].Trim() + "</MomEcc5>";
                            key += "</piano>";
                            // The element is attached before its content is set. The content
                            // string is completed over the following rows and is parsed into the
                            // element only once the mode is finished.
                            pl.AppendChild(pl_2);
                            line = sr.ReadLine();
                            // When the mode row is the last row of the table, its content is set
                            // before leaving, so the mode is not lost.
                            if (line == null) { pl_2.InnerXml = key; break; }
                            if (line == "") { pl_2.InnerXml = key; break; }
                            slist = line.Split('\t');
                            if (slist.Length > 5)
                            {
                                // Rows with an empty field 1 add further piano entries to the same
                                // mode. A row with a non-empty field 1 ends the loop and stays in
                                // line.
                                while (slist[1].Trim() == "")
                                {
                                    key += "<piano><numero>" + slist[5].Trim() + "</numero>";
                                    key += "<Fx>" + slist[6].Trim() + "</Fx>";
                                    key += "<Fy>" + slist[7].Trim() + "</Fy>";
                                    key += "<Mt>" + slist[8].Trim() + "</Mt>";
                                    key += "<MomEcc5>" + slist[9].Trim() + "</MomEcc5>";
                                    key += "</piano>";
                                    line = sr.ReadLine();
                                    if (line == null) break;
                                    if (line == "") break;
                                    slist = line.Split('\t');
                                }
                            }
                            // The row that ended the mode is not read past. Unless it ends the
                            // table, the outer loop splits it again and starts the next mode from
                            // it.
                            pl_2.InnerXml = key;
                            if (line == null) break;
                            if (line == "") break;
                            if (line.Split('\t').GetLength(0) < 5) break;
                        }
                        else
                        {
                            // Rows with an empty field 1 that do not follow a mode row are
                            // skipped.
                            line = sr.ReadLine();
                            if (line == null) break;
                            if (line == "") break;
                            if (line.Split('\t').GetLength(0) < 5) break;
                        }
                    }
                }
                // Advances the outer loop. The line that ended a table has already been tested
                // against the later headings in this pass, but not against the earlier ones.
                line = sr.ReadLine();
                if (line == null) break;
            }

            // This method has no try/catch. An exception from reading, from an index beyond a
            // short row, or from saving leaves the method before PG1_compila is called.
            sr.Close();

            plct.Save(datafile);
            PG1_compila("frequenze");
        }
    }
}
