/*
 * Turns the masonry verification printout named by fileCDS_murature into an XML document saved to
 * fileCDSxml_murature. file_RTF_txt first writes the printout as tab-separated text in a randomly
 * named file under DirTmp. One loop then reads that text line by line, and when a line matches a
 * known table title, the matching block reads the table's rows into telaio, sezione or muro
 * elements under one group element per kind of check. The blocks share the reader, the current
 * line and the scratch variables, so their fixed order matters. After parsing, MINIMI gets one
 * summary per group, the file is saved and PG1_compila receives "RisultatiMurature".
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace briraDor
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        #region PARSING DEI FILE E CONTENUTO DEL MODELLO

        /// <summary>
        /// Reads its paths from the fields fileCDS_murature, DirTmp and fileCDSxml_murature, and
        /// uses Progetto only to decide on the pushover warnings; it returns nothing. Problems
        /// while converting, opening, parsing or saving are reported through MessageBox calls. Only
        /// a failed conversion or a missing converted file stops the method before the XML is
        /// built; a parsing error still lets the summaries, the save and the PG1_compila call run.
        /// </summary>
        private void file_carica_dati_murature()
        {

            imposta_form("");

            string FileIn = fileCDS_murature;

            System.IO.StreamReader streamreader3;
            string fileTemp = filetxt_temp;
            fileTemp = DirTmp + "\\murature.dat";
            // The temporary name below is built from Random.Next, a non-negative int, plus .dat
            // inside DirTmp, so separate calls rarely share one converted copy of the printout.
            Random rnd = new Random();

            //visto che utilizzo anche questo metodo per i tabulati del piede (che pure è murature)
            //bisogna creare più di un file temporaneo per la scrittura dell'rtf in txt !!!
            //così lavora anche con cent'anni di sonno :-)
            fileTemp = DirTmp + "\\" + rnd.Next().ToString() + ".dat";

            #region CONVERSIONE RTF/TXT
            // When file_RTF_txt returns false the method ends here: no XML is built, nothing is
            // saved and PG1_compila is not called.
            if (!file_RTF_txt(FileIn, fileTemp)) return;
            #endregion

            #region apro il file dei risultati di CDS ELABORATO:
            string file_verifiche_murature = fileTemp;
            string log = "";
            // The converted text must exist at fileTemp; if it does not, a warning naming the path
            // is shown and the method returns before any XML work.
            if (System.IO.File.Exists(file_verifiche_murature))
            {
            }
            else
            {
                MessageBox.Show("Impossibile leggere il file " + file_verifiche_murature, "warning");
                return;
            }
            // This using block only opens the converted file and closes it again; the reader that
            // actually feeds the parser is created in the try that follows.
            using (streamreader3 = new StreamReader(file_verifiche_murature))
            {
                streamreader3.Close();
            }

            try
            {
                // This reader is shared by every parsing block below: each block advances it with
                // ReadLine, and the finally clause after the loop closes and disposes it. If the
                // constructor throws, only a message is shown and execution goes on.
                streamreader3 = new StreamReader(file_verifiche_murature);
            }
            catch (Exception ee)
            {
                MessageBox.Show("impossibile aprire il temp per dati murature CDS. \n" + ee.Message);
            }

            #endregion




            // Scratch state shared by all blocks: line is the current text line, sa the current
            // row split on tabs, and sa2 the column header row of the orthogonal-seismic aste
            // table. c is the column cursor, start is the offset added when a row begins with an
            // empty or single-space cell, and p is the flag that lets a table loop start.
            string line = "";
            double d, e, r, s, x;
            string[] sa;
            string[] sa2;
            string s1 = "";
            int c = 0;
            int c2 = 0;
            bool p = true;
            int start = 0;
            // min_c_s_aste starts at -1, meaning no PGAmin value has been taken from an
            // orthogonal-seismic table title yet. Once a value is read it keeps the smallest one,
            // and the row loop uses the negative state to decide whether to write its own running
            // minimum.
            double min_c_s_aste = -1;
            // jj, jjj and jj2 are counters reused by several blocks and by the summaries, and ii,
            // iii and iiii hold column indexes found in sa2; each user resets them before relying
            // on them.
            int jj = 0, jjj = 0, jj2 = 0;
            int ii = -1, iii = -1, iiii = -1;


            #region PREPARAZIONE XML

            // The whole result tree lives in this in-memory XmlDocument and is written to FileOut
            // only once, after parsing and summarising, so nothing reaches disk if the method
            // returns early.
            XmlDocument xmlDoc = new XmlDocument();
            string FileOut = fileCDSxml_murature;


            // Create the XML declaration.             
            XmlDeclaration xmldecl;
            // Version 1.0 with the UTF-8 web name, so the saved file opens with a declaration
            // naming that encoding.
            xmldecl = xmlDoc.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, null);

            // Add the new node to the document.             
            //<MURATURE>
            //      <MINIMI></<MINIMI>
            //      <verifica_sismica_slu_shell>
            //          <telaio num="1">
            //              <sezione>
            //              </><sezione>
            //          </>
            //          <telaio num="2">
            //              <sezione>
            //              </><sezione>
            //          </></>
            //      <verifica_sismica_sld_shell>
            //          <telaio num="1">
            //              <sezione>
            //              </><sezione>
            //          </>
            //          <telaio num="2">
            //              <sezione>
            //              </><sezione>
            //          </></>
            //      <verifica_sismica_slu_aste>
            //          <quota num="quota 1">
            //              <telaio>
            //                  <muro num="asta 1 di T1">
            //                  </><asta num="asta 2 di T1">
            //                  </>
            //          </>
            //          <quota>
            //              <telaio>
            //                  <muro num="asta 1 di T1">
            //                  </><asta num="asta 2 di T1">
            //                  </>
            //          </></>
            //      <verifica_sismica_sld_aste>
            //      <verifica_sismica_ortogonale_aste>
            //      <verifica_sismica_ortogonale_shell>
            //      <verifica_statica_flessione_aste>
            //      <verifica_statica_flessione_shell>
            //      <verifica_statica_pressoflessione>
            //</>                    
            xmlDoc.AppendChild(xmldecl);
            // MURATURE is the single root, and its children are created here in a fixed order,
            // MINIMI first and then one group per kind of check. Parsing only appends under these
            // group nodes and the summaries later append into MINIMI, so the order of groups in
            // the output does not depend on the order of tables in the printout.
            XmlNode newElem = xmlDoc.CreateElement("MURATURE");
            xmlDoc.AppendChild(newElem);

            XmlNode xnT;
            // MINIMI stays empty during parsing. After the reader is closed it receives one
            // element for each summarised group, named like that group, carrying esiste, valore,
            // nome and descrizione attributes and the details of the worst case.
            xnT = xmlDoc.CreateElement("MINIMI");
            newElem.AppendChild(xnT);

            // Each group element is created once here and collects elements from every matching
            // table in the printout, so two titles of the same kind add two telaio children to one
            // group.
            XmlNode xnShell_slu = xmlDoc.CreateElement("VERIFICA_SISMICA_SLU_shell");
            newElem.AppendChild(xnShell_slu);

            XmlNode xnShell_sld = xmlDoc.CreateElement("VERIFICA_SISMICA_SLD_shell");
            newElem.AppendChild(xnShell_sld);

            // This group receives the rows of the global masonry-pier seismic table, one muro
            // element per row, not telaio elements.
            XmlNode xnAste_slu = xmlDoc.CreateElement("VERIFICA_SISMICA_SLU_aste");
            newElem.AppendChild(xnAste_slu);

            XmlNode xnAste_sld = xmlDoc.CreateElement("VERIFICA_SISMICA_SLD_aste");
            newElem.AppendChild(xnAste_sld);

            // The orthogonal-seismic aste block stores the return period and PGAmin from the table
            // title as Tr and PGAmin attributes on this element, alongside one muro child per
            // wall; the summary later reads those attributes back.
            XmlNode xnAste_sis = xmlDoc.CreateElement("VERIFICA_SISMA_ORTOGONALE_aste");
            newElem.AppendChild(xnAste_sis);

            XmlNode xnShell_sis = xmlDoc.CreateElement("VERIFICA_SISMA_ORTOGONALE_shell");
            newElem.AppendChild(xnShell_sis);

            // Two tables feed this group: the one titled exactly VERIFICA STATICA and the static
            // flexure table for aste. Both add muro elements carrying quota and numero attributes
            // and three sezione children, and the STATICHE AL PIEDE summary reads them.
            XmlNode xnAste_statica = xmlDoc.CreateElement("VERIFICA_STATICA_FLESSIONE_aste");
            newElem.AppendChild(xnAste_statica);

            XmlNode xnShell_statica = xmlDoc.CreateElement("VERIFICA_STATICA_FLESSIONE_shell");
            newElem.AppendChild(xnShell_statica);

            XmlNode xnShell_statica2 = xmlDoc.CreateElement("VERIFICA_STATICA_PRESSOFLESSIONE");
            newElem.AppendChild(xnShell_statica2);

            // The TESTA/MEZZERIA and PIEDE frame tables go to this group and the next one; their
            // telaio elements are also told apart by a tipo attribute, tes_med or piede.
            XmlNode xnShell_statica3 = xmlDoc.CreateElement("VERIFICA_STATICA_TESTA_MEZZERIA");
            newElem.AppendChild(xnShell_statica3);

            XmlNode xnShell_statica4 = xmlDoc.CreateElement("VERIFICA_STATICA_PIEDE");
            newElem.AppendChild(xnShell_statica4);

            #endregion
            string muro = "";
            // quota holds the level read from a masonry-pier QUOTA N.ro title and is written into
            // every following pier row until another such title appears. The aste blocks also
            // overwrite it with each wall's level, and the summaries reuse it as scratch.
            string quota = "";
            string quota_sisma = "";
            // quota_sisma_dinamica holds the line read right after the return-period line of the
            // orthogonal-seismic aste title. Whether it contains PGA decides if rows carry a PGA
            // cell; in the summaries it is reused for the group's PGAmin text.
            string quota_sisma_dinamica = "";
            string Tsisma_o = "";
            string Tsisma_d = "";
            double Asisma_o = 0.0000;
            double Asisma_d = 0;
            double asis = 99999;
            try
            {
                // The loop runs while line is not null. Every block that reads rows may set line
                // to null at end of file, so after each block a null check leaves the loop before
                // the next Contains call.
                line = streamreader3.ReadLine();

                // Each pass tests the current line against the table titles in a fixed order. A
                // matching block consumes the title, the header lines and the rows, and stops on
                // the first line that is not a row. That line is then tested only by the checks
                // that come later in this pass before the closing ReadLine replaces it.
                while (line != null)
                {

                    #region verifiche sismiche a flessione SLU e SLD



                    // Seismic ULS check of a shell-model masonry frame: one telaio element per
                    // title, with one sezione per row, appended to VERIFICA_SISMICA_SLU_shell.
                    if (line.Contains("VERIFICA SISMICA S.L.U. TELAIO MURATURA:"))
                    {

                        // With a pushover analysis selected (a case-insensitive match on the
                        // current entry of Progetto.Calcolo_TipiAnalisi), the user is warned that
                        // these tables add resistance checks already covered by the pushover. The
                        // warning appears once for every such title found, and parsing goes on
                        // regardless.
                        if (Progetto.Calcolo_TipiAnalisi[Progetto.Calcolo_TipoAnalisi].ToLower().Contains("pushover"))
                        {
                            muro = "Attenzione! Nei tabulati di verifica delle murature sono presenti le verifiche " ;
                            muro += "sismiche S.L.U. dei telai muratura.\n Con l'analisi pushover questi tabulati non sono necessari ";
                            muro += "perchè la verifica sismica dei maschi murari è inclusa nell'analisi pushover.\n";
                            muro += "Questi tabulati rappresentano verifiche di resistenza con eventuali coeff. di sicurezza più bassi di quelli ";
                            muro += "ottenuti con l'analisi globale pushover";

                            MessageBox.Show(muro, "warngng stampe!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        
                        #region try verif sisma telai
                        try
                        {
                            XmlNode xnT_quota, xnT_quota_sez;

                            //<telaio num="quota 1">
                            xnT_quota = xmlDoc.CreateElement("telaio");
                            xnShell_slu.AppendChild(xnT_quota);
                            // The frame id is the text before the first dash, with the title
                            // removed and trimmed; for example a title reading 'VERIFICA SISMICA
                            // S.L.U. TELAIO MURATURA: 3 - x' gives numero 3.
                            sa = line.Split('-');
                            muro = sa[0];
                            muro = muro.Replace("VERIFICA SISMICA S.L.U. TELAIO MURATURA:", "");
                            muro = muro.Trim();
                            (xnT_quota as XmlElement).SetAttribute("numero", muro);

                            // Three reads skip the two lines after the title, and the line reached
                            // by the third read is treated as the first data row, in the column
                            // order shown below.
                            line = streamreader3.ReadLine();
                            line = streamreader3.ReadLine();
                            line = streamreader3.ReadLine();
                            //IDENTIFICAZIONE	Altezza	ascissa	ascissa	comb	coeff.	Collasso	Nru	Vru	Mru	Nd	Vd	Md

                            start = 0;
                            sa = line.Split('\t');
                            // start becomes 1 when the row begins with an empty or single-space
                            // cell, as when a line opens with a tab: '\t12\t2.5...' splits into
                            // '', '12', '2.5', so reading begins at index 1.
                            if (sa[0] == "" || sa[0] == " ") start = 1;
                            p = true;

                            sa = line.Split('\t');
                            // A first row with fewer than five tab-separated cells means the table
                            // has no data, so no sezione is created and line stays on that row.
                            if (sa.Length < 5) p = false;

                            // Each pass turns one row into a sezione with thirteen cells read from
                            // start onward; start is recomputed per row, so rows may differ in
                            // their leading empty cell. A row with fewer than start plus thirteen
                            // cells throws IndexOutOfRangeException, which the catch below turns
                            // into a message, leaving earlier sezione elements in place.
                            while (p)
                            {
                                sa = line.Split('\t');
                                start = 0;
                                if (sa[0] == "" || sa[0] == " ") start = 1;
                                c = start;
                                
                                //<sezione>
                                xnT_quota_sez = xmlDoc.CreateElement("sezione");
                                xnT_quota.AppendChild(xnT_quota_sez);

                                // Cells are concatenated into markup and assigned through InnerXml
                                // without escaping, so a cell containing < or & makes the
                                // assignment throw, leaving the empty sezione already appended and
                                // ending the table through the catch. With start 1, numero is
                                // sa[1] and Md is sa[13].
                                muro = "<numero>" + sa[c++].Trim() + "</numero>";
                                muro = muro + "<quota>" + sa[c++].Trim() + "</quota>";
                                muro = muro + "<asc_in>" + sa[c++].Trim() + "</asc_in>";
                                muro = muro + "<asc_fin>" + sa[c++].Trim() + "</asc_fin>";
                                muro = muro + "<comb_num>" + sa[c++].Trim() + "</comb_num>";
                                muro = muro + "<coeff_sic>" + sa[c++].Trim() + "</coeff_sic>";
                                muro = muro + "<tipo>" + sa[c++].Trim() + "</tipo>";
                                muro = muro + "<Nru>" + sa[c++].Trim() + "</Nru>";
                                muro = muro + "<Vru>" + sa[c++].Trim() + "</Vru>";
                                muro = muro + "<Mru>" + sa[c++].Trim() + "</Mru>";
                                muro = muro + "<Nd>" + sa[c++].Trim() + "</Nd>";
                                muro = muro + "<Vd>" + sa[c++].Trim() + "</Vd>";
                                muro = muro + "<Md>" + sa[c++].Trim() + "</Md>";
                                xnT_quota_sez.InnerXml = muro;

                                // A table ends on end of file, on an empty line, or on a line with
                                // fewer than ten tab-separated cells. A line holding eight tabs
                                // splits into nine cells and stops the loop, while nine tabs give
                                // ten cells and are parsed as another row.
                                line = streamreader3.ReadLine();
                                if (line == null)
                                {
                                    break;
                                }
                                if (line == "")
                                {
                                    break;
                                }
                                if (line.Split('\t').GetLength(0) < 10)
                                {
                                    break;
                                }

                            }
                        }
                        catch (Exception e1)
                        {
                            // Any exception inside this table, such as a short row, shows a
                            // message naming the table; line keeps whatever it held when the error
                            // occurred and the outer loop continues from there.
                            MessageBox.Show("Impossibile leggere i dati murature : verifiche SLU telai muratura \n" + e1.Message);
                        }
                        #endregion
                    }
                    // After a table that ran to end of file line is null, so the loop stops here
                    // before any later Contains call.
                    if (line == null) break;


                    // Same layout and rules as the ULS frame table above, but the telaio goes
                    // under VERIFICA_SISMICA_SLD_shell and the title removed from the frame id is
                    // the S.L.D. one.
                    if (line.Contains("VERIFICA SISMICA S.L.D. TELAIO MURATURA:"))
                    {
                        if (Progetto.Calcolo_TipiAnalisi[Progetto.Calcolo_TipoAnalisi].ToLower().Contains("pushover"))
                        {
                            muro = "Attenzione! Nei tabulati di verifica delle murature sono presenti le verifiche ";
                            muro += "sismiche S.L.D. dei telai muratura.\n Con l'analisi pushover questi tabulati non sono necessari ";
                            muro += "perchè la verifica sismica dei maschi murari è inclusa nell'analisi pushover.\n";
                            muro += "Questi tabulati rappresentano verifiche di resistenza con eventuali coeff. di sicurezza più bassi di quelli ";
                            muro += "ottenuti con l'analisi globale pushover";

                            MessageBox.Show(muro, "warngng stampe!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        #region try verif sisma telai
                        try
                        {
                            XmlNode xnT_quota, xnT_quota_sez;

                            //<telaio num="quota 1">
                            xnT_quota = xmlDoc.CreateElement("telaio");
                            xnShell_sld.AppendChild(xnT_quota);
                            sa = line.Split('-');
                            muro = sa[0];
                            muro = muro.Replace("VERIFICA SISMICA S.L.D. TELAIO MURATURA:", "");
                            muro = muro.Trim();
                            (xnT_quota as XmlElement).SetAttribute("numero", muro);

                            line = streamreader3.ReadLine();
                            line = streamreader3.ReadLine();
                            line = streamreader3.ReadLine();
                            //IDENTIFICAZIONE	Altezza	ascissa	ascissa	comb	coeff.	Collasso	Nru	Vru	Mru	Nd	Vd	Md
                            sa = line.Split('\t');
                            start = 0;
                            if (sa[0] == "" || sa[0] == " ")  start = 1;
                            p = true;
                            sa = line.Split('\t');
                            if (sa.Length < 5) p = false;
                            while (p)
                            {
                                sa = line.Split('\t');
                                start = 0;
                                if (sa[0] == "" || sa[0] == " ") start = 1;
                                c = start;

                                //<sezione>
                                xnT_quota_sez = xmlDoc.CreateElement("sezione");
                                xnT_quota.AppendChild(xnT_quota_sez);
                                muro = "<numero>" + sa[c++].Trim() + "</numero>";
                                muro = muro + "<quota>" + sa[c++].Trim() + "</quota>";
                                muro = muro + "<asc_in>" + sa[c++].Trim() + "</asc_in>";
                                muro = muro + "<asc_fin>" + sa[c++].Trim() + "</asc_fin>";
                                muro = muro + "<comb_num>" + sa[c++].Trim() + "</comb_num>";
                                muro = muro + "<coeff_sic>" + sa[c++].Trim() + "</coeff_sic>";
                                muro = muro + "<tipo>" + sa[c++].Trim() + "</tipo>";
                                muro = muro + "<Nru>" + sa[c++].Trim() + "</Nru>";
                                muro = muro + "<Vru>" + sa[c++].Trim() + "</Vru>";
                                muro = muro + "<Mru>" + sa[c++].Trim() + "</Mru>";
                                muro = muro + "<Nd>" + sa[c++].Trim() + "</Nd>";
                                muro = muro + "<Vd>" + sa[c++].Trim() + "</Vd>";
                                muro = muro + "<Md>" + sa[c++].Trim() + "</Md>";
                                xnT_quota_sez.InnerXml = muro;

                                line = streamreader3.ReadLine();
                                if (line == null)
                                {
                                    break;
                                }
                                if (line == "")
                                {
                                    break;
                                }
                                if (line.Split('\t').GetLength(0) < 10)
                                {
                                    break;
                                }
                            }
                        }
                        catch (Exception e1)
                        {
                            MessageBox.Show("Impossibile leggere i dati murature : verifiche SLU shell muratura \n" + e1.Message);
                        }
                        #endregion
                    }
                    if (line == null) break;



                    #endregion

                    #region verifiche flessione

                    // Static flexure check of a frame. The frame id is whatever follows the title
                    // and colon, and if the colon is missing the whole line becomes the id. status
                    // starts as ok and switches to ko as soon as any row's verdict starts with
                    // nover.
                    if (line.Contains("VERIFICA STATICA A FLESSIONE - TELAIO MURATURA"))
                    {
                        #region try verif sisma telai
                        try
                        {
                            XmlNode xnT_quota, xnT_muro, xnT_quota_sez;

                            //<telaio num="quota 1">
                            xnT_quota = xmlDoc.CreateElement("telaio");
                            xnShell_statica.AppendChild(xnT_quota);
                            muro = line.Replace("VERIFICA STATICA A FLESSIONE - TELAIO MURATURA:", "");
                            muro = muro.Trim();
                            (xnT_quota as XmlElement).SetAttribute("numero", muro);
                            (xnT_quota as XmlElement).SetAttribute("status", "ok");

                            // Here four reads are needed: three lines after the title are skipped
                            // and the fourth is taken as the first data row.
                            line = streamreader3.ReadLine();
                            line = streamreader3.ReadLine();
                            line = streamreader3.ReadLine();
                            line = streamreader3.ReadLine();

                            start = 0;
                            sa = line.Split('\t');
                            if (sa[0] == "" || sa[0] == " ") start = 1;

                            p = true;
                            sa = line.Split('\t');
                            if (sa.Length < 5) p = false;
                            while (p)
                            {                                
                                sa = line.Split('\t');
                                start = 0;
                                if (sa[0] == "" || sa[0] == " ") start = 1;
                                c = start;
                                

                                //<sezione>
                                xnT_quota_sez = xmlDoc.CreateElement("sezione");
                                xnT_quota.AppendChild(xnT_quota_sez);
                                // Twenty cells are read with c++ and the verdict is read at sa[c]
                                // without advancing, so a row needs start plus twenty-one cells;
                                // with start 0 the verdict is sa[20].
                                muro = "<numero>" + sa[c++].Trim() + "</numero>";
                                muro = muro + "<quota>" + sa[c++].Trim() + "</quota>";
                                muro = muro + "<asc_in>" + sa[c++].Trim() + "</asc_in>";
                                muro = muro + "<asc_fin>" + sa[c++].Trim() + "</asc_fin>";
                                muro = muro + "<comb_testa>" + sa[c++].Trim() + "</comb_testa>";
                                muro = muro + "<comb_piede>" + sa[c++].Trim() + "</comb_piede>";
                                muro = muro + "<eccA>" + sa[c++].Trim() + "</eccA>";
                                muro = muro + "<eccV>" + sa[c++].Trim() + "</eccV>";
                                muro = muro + "<eccS>" + sa[c++].Trim() + "</eccS>";
                                muro = muro + "<ecc1>" + sa[c++].Trim() + "</ecc1>";
                                muro = muro + "<ecc2>" + sa[c++].Trim() + "</ecc2>";
                                muro = muro + "<M1>" + sa[c++].Trim() + "</M1>";
                                muro = muro + "<M2>" + sa[c++].Trim() + "</M2>";
                                muro = muro + "<Lamb>" + sa[c++].Trim() + "</Lamb>";
                                muro = muro + "<fi1>" + sa[c++].Trim() + "</fi1>";
                                muro = muro + "<fi2>" + sa[c++].Trim() + "</fi2>";
                                muro = muro + "<Qtes>" + sa[c++].Trim() + "</Qtes>";
                                muro = muro + "<Qmed>" + sa[c++].Trim() + "</Qmed>";
                                muro = muro + "<stesta>" + sa[c++].Trim() + "</stesta>";
                                muro = muro + "<smed>" + sa[c++].Trim() + "</smed>";
                                muro = muro + "<verifica>" + sa[c].Trim() + "</verifica>";
                                // The match is on the trimmed, lower-cased verdict, so NOVER,
                                // Nover or 'nover ...' all mark the whole telaio ko; once set,
                                // later verified rows do not turn it back to ok.
                                if (sa[c].Trim().ToLower().StartsWith("nover")) (xnT_quota as XmlElement).SetAttribute("status", "ko");


                                xnT_quota_sez.InnerXml = muro;

                                line = streamreader3.ReadLine();
                                if (line == null)
                                {
                                    break;
                                }
                                if (line == "")
                                {
                                    break;
                                }
                                if (line.Split('\t').GetLength(0) < 10)
                                {
                                    break;
                                }
                            }
                        }
                        catch (Exception e1)
                        {
                            MessageBox.Show("Impossibile leggere i dati murature : verifiche flessione shell muratura \n" + e1.Message);
                        }
                        #endregion
                    }
                    if (line == null) break;

                    // Static combined compression-bending check of a frame, under
                    // VERIFICA_STATICA_PRESSOFLESSIONE, with the same title, header and status
                    // rules as the flexure table and a shorter row.
                    if (line.Contains("VERIFICA STATICA A PRESSO-FLESSIONE - TELAIO MURATURA"))
                    {
                        #region try verif sisma telai
                        try
                        {
                            XmlNode xnT_quota, xnT_muro, xnT_quota_sez;

                            //<telaio num="quota 1">
                            xnT_quota = xmlDoc.CreateElement("telaio");
                            xnShell_statica2.AppendChild(xnT_quota);
                            muro = line.Replace("VERIFICA STATICA A PRESSO-FLESSIONE - TELAIO MURATURA:", "");
                            muro = muro.Trim();
                            (xnT_quota as XmlElement).SetAttribute("numero", muro);
                            (xnT_quota as XmlElement).SetAttribute("status", "ok");


                            line = streamreader3.ReadLine();
                            line = streamreader3.ReadLine();
                            line = streamreader3.ReadLine();
                            line = streamreader3.ReadLine();

                            start = 0;
                            sa = line.Split('\t');
                            if (sa[0] == "" || sa[0] == " ") start = 1;
                            p = true;

                            sa = line.Split('\t');
                            if (sa.Length < 5) p = false;

                            while (p)
                            {
                                sa = line.Split('\t');
                                start = 0;
                                if (sa[0] == "" || sa[0] == " ") start = 1;
                                c = start;
                                //<sezione>
                                xnT_quota_sez = xmlDoc.CreateElement("sezione");
                                xnT_quota.AppendChild(xnT_quota_sez);
                                // Fourteen cells are read with c++ and the verdict is read at
                                // sa[c], so with start 0 Qpie is sa[12], spie is sa[13] and the
                                // verdict is sa[14].
                                muro = "<numero>" + sa[c++].Trim() + "</numero>";
                                muro = muro + "<quota>" + sa[c++].Trim() + "</quota>";
                                muro = muro + "<asc_in>" + sa[c++].Trim() + "</asc_in>";
                                muro = muro + "<asc_fin>" + sa[c++].Trim() + "</asc_fin>";
                                muro = muro + "<comb>" + sa[c++].Trim() + "</comb>";
                                muro = muro + "<ecc_sp>" + sa[c++].Trim() + "</ecc_sp>";
                                muro = muro + "<ecc3>" + sa[c++].Trim() + "</ecc3>";
                                muro = muro + "<eccB>" + sa[c++].Trim() + "</eccB>";
                                muro = muro + "<M3>" + sa[c++].Trim() + "</M3>";
                                muro = muro + "<MB>" + sa[c++].Trim() + "</MB>";
                                muro = muro + "<fi3>" + sa[c++].Trim() + "</fi3>";
                                muro = muro + "<fiB>" + sa[c++].Trim() + "</fiB>";
                                muro = muro + "<Qpie>" + sa[c++].Trim() + "</Qpie>";
                                muro = muro + "<spie>" + sa[c++].Trim() + "</spie>";
                                muro = muro + "<verifica>" + sa[c].Trim() + "</verifica>";
                                if (sa[c].Trim().ToLower().StartsWith("nover")) (xnT_quota as XmlElement).SetAttribute("status", "ko");


                                xnT_quota_sez.InnerXml = muro;

                                line = streamreader3.ReadLine();
                                if (line == null)
                                {
                                    break;
                                }
                                if (line == "")
                                {
                                    break;
                                }
                                if (line.Split('\t').GetLength(0) < 10)
                                {
                                    break;
                                }
                            }
                        }
                        catch (Exception e1)
                        {
                            MessageBox.Show("Impossibile leggere i dati murature : verifiche presso-flessione shell muratura \n" + e1.Message);
                        }
                        #endregion
                    }
                    if (line == null) break;

                    #region TESTA/MEZZERIA

                    // Head/mid-height static check of a frame. It is parsed like the flexure
                    // table, with comb_tes and comb_med in place of the flexure combinations, and
                    // marked tipo tes_med so it can be told apart from the foot table.
                    if (line.Contains("VERIFICA STATICA TESTA/MEZZERIA - TELAIO MURATURA"))
                    {
                        #region try verif sisma telai
                        try
                        {
                            XmlNode xnT_quota, xnT_muro, xnT_quota_sez;

                            //<telaio num="quota 1">
                            xnT_quota = xmlDoc.CreateElement("telaio");
                            xnShell_statica3.AppendChild(xnT_quota);
                            muro = line.Replace("VERIFICA STATICA TESTA/MEZZERIA - TELAIO MURATURA:", "");
                            muro = muro.Trim();
                            (xnT_quota as XmlElement).SetAttribute("numero", muro);
                            (xnT_quota as XmlElement).SetAttribute("status", "ok");
                            (xnT_quota as XmlElement).SetAttribute("tipo", "tes_med");


                            line = streamreader3.ReadLine();
                            line = streamreader3.ReadLine();
                            line = streamreader3.ReadLine();
                            line = streamreader3.ReadLine();

                            start = 0;
                            sa = line.Split('\t');
                            if (sa[0] == "" || sa[0] == " ") start = 1;
                            p = true;

                            sa = line.Split('\t');
                            if (sa.Length < 5) p = false;

                            while (p)
                            {
                                sa = line.Split('\t');
                                start = 0;
                                if (sa[0] == "" || sa[0] == " ") start = 1;
                                c = start;
                                //<sezione>
                                xnT_quota_sez = xmlDoc.CreateElement("sezione");
                                xnT_quota.AppendChild(xnT_quota_sez);
                                muro = "<numero>" + sa[c++].Trim() + "</numero>";
                                muro = muro + "<quota>" + sa[c++].Trim() + "</quota>";
                                muro = muro + "<asc_in>" + sa[c++].Trim() + "</asc_in>";
                                muro = muro + "<asc_fin>" + sa[c++].Trim() + "</asc_fin>";
                                muro = muro + "<comb_tes>" + sa[c++].Trim() + "</comb_tes>";
                                muro = muro + "<comb_med>" + sa[c++].Trim() + "</comb_med>";
                                muro = muro + "<eccA>" + sa[c++].Trim() + "</eccA>";
                                muro = muro + "<eccV>" + sa[c++].Trim() + "</eccV>";
                                muro = muro + "<eccS>" + sa[c++].Trim() + "</eccS>";
                                muro = muro + "<ecc1>" + sa[c++].Trim() + "</ecc1>";
                                muro = muro + "<ecc2>" + sa[c++].Trim() + "</ecc2>";
                                muro = muro + "<M1>" + sa[c++].Trim() + "</M1>";
                                muro = muro + "<M2>" + sa[c++].Trim() + "</M2>";
                                muro = muro + "<lambda>" + sa[c++].Trim() + "</lambda>";
                                muro = muro + "<fi1>" + sa[c++].Trim() + "</fi1>";
                                muro = muro + "<fi2>" + sa[c++].Trim() + "</fi2>";
                                muro = muro + "<Qtes>" + sa[c++].Trim() + "</Qtes>";
                                muro = muro + "<Qmed>" + sa[c++].Trim() + "</Qmed>";
                                muro = muro + "<stes>" + sa[c++].Trim() + "</stes>";
                                muro = muro + "<smed>" + sa[c++].Trim() + "</smed>";
                                muro = muro + "<verifica>" + sa[c].Trim() + "</verifica>";
                                if (sa[c].Trim().ToLower().StartsWith("nover")) (xnT_quota as XmlElement).SetAttribute("status", "ko");


                                xnT_quota_sez.InnerXml = muro;

                                line = streamreader3.ReadLine();
                                if (line == null)
                                {
                                    break;
                                }
                                if (line == "")
                                {
                                    break;
                                }
                                if (line.Split('\t').GetLength(0) < 10)
                                {
                                    break;
                                }
                            }
                        }
                        catch (Exception e1)
                        {
                            MessageBox.Show("Impossibile leggere i dati murature : verifiche presso-flessione shell muratura \n" + e1.Message);
                        }
                        #endregion
                    }
                    if (line == null) break;
                    #endregion

                    #region PIEDE
                    // Foot static check of a frame: the row layout matches the compression-bending
                    // table, the telaio is marked tipo piede and it goes under
                    // VERIFICA_STATICA_PIEDE.
                    if (line.Contains("VERIFICA STATICA PIEDE - TELAIO MURATURA"))
                    {
                        #region try verif sisma telai
                        try
                        {
                            XmlNode xnT_quota, xnT_muro, xnT_quota_sez;

                            //<telaio num="quota 1">
                            xnT_quota = xmlDoc.CreateElement("telaio");
                            xnShell_statica4.AppendChild(xnT_quota);
                            muro = line.Replace("VERIFICA STATICA PIEDE - TELAIO MURATURA:", "");
                            muro = muro.Trim();
                            (xnT_quota as XmlElement).SetAttribute("numero", muro);
                            (xnT_quota as XmlElement).SetAttribute("status", "ok");
                            (xnT_quota as XmlElement).SetAttribute("tipo", "piede");


                            line = streamreader3.ReadLine();
                            line = streamreader3.ReadLine();
                            line = streamreader3.ReadLine();
                            line = streamreader3.ReadLine();

                            start = 0;
                            sa = line.Split('\t');
                            if (sa[0] == "" || sa[0] == " ") start = 1;

                            p = true;

                            sa = line.Split('\t');
                            if (sa.Length < 5) p = false;

                            while (p)
                            {
                                sa = line.Split('\t');
                                start = 0;
                                if (sa[0] == "" || sa[0] == " ") start = 1;
                                c = start;
                                //<sezione>
                                xnT_quota_sez = xmlDoc.CreateElement("sezione");
                                xnT_quota.AppendChild(xnT_quota_sez);
                                muro = "<numero>" + sa[c++].Trim() + "</numero>";
                                muro = muro + "<quota>" + sa[c++].Trim() + "</quota>";
                                muro = muro + "<asc_in>" + sa[c++].Trim() + "</asc_in>";
                                muro = muro + "<asc_fin>" + sa[c++].Trim() + "</asc_fin>";
                                muro = muro + "<comb>" + sa[c++].Trim() + "</comb>";
                                muro = muro + "<ecc_sp>" + sa[c++].Trim() + "</ecc_sp>";
                                muro = muro + "<ecc3>" + sa[c++].Trim() + "</ecc3>";
                                muro = muro + "<eccB>" + sa[c++].Trim() + "</eccB>";
                                muro = muro + "<M3>" + sa[c++].Trim() + "</M3>";
                                muro = muro + "<MB>" + sa[c++].Trim() + "</MB>";
                                muro = muro + "<fi3>" + sa[c++].Trim() + "</fi3>";
                                muro = muro + "<fiB>" + sa[c++].Trim() + "</fiB>";
                                muro = muro + "<Qpie>" + sa[c++].Trim() + "</Qpie>";
                                muro = muro + "<spie>" + sa[c++].Trim() + "</spie>";
                                muro = muro + "<verifica>" + sa[c].Trim() + "</verifica>";
                                if (sa[c].Trim().ToLower().StartsWith("nover")) (xnT_quota as XmlElement).SetAttribute("status", "ko");


                                xnT_quota_sez.InnerXml = muro;

                                line = streamreader3.ReadLine();
                                if (line == null)
                                {
                                    break;
                                }
                                if (line == "")
                                {
                                    break;
                                }
                                if (line.Split('\t').GetLength(0) < 10)
                                {
                                    break;
                                }
                            }
                        }
                        catch (Exception e1)
                        {
                            MessageBox.Show("Impossibile leggere i dati murature : verifiche presso-flessione shell muratura \n" + e1.Message);
                        }
                        #endregion
                    }
                    if (line == null) break;
                    #endregion

                     // This title is matched only as a whole line, once tabs are removed and the
                     // text is trimmed. '\tVERIFICA STATICA\t' matches while 'VERIFICA STATICA A
                     // FLESSIONE' does not, so the titled static tables handled above never land
                     // here.
                     if (line.Replace("\t", "").Trim() == "VERIFICA STATICA")
                    {
                        #region try verif sisma aste
                        try
                        {
                            // Four reads reach the first data row; each wall then occupies three
                            // consecutive rows, one per section.
                            line = streamreader3.ReadLine();
                            line = streamreader3.ReadLine();
                            line = streamreader3.ReadLine();
                            line = streamreader3.ReadLine();

                            p = true;
                            sa = line.Split('\t');

                            if (sa.Length < 5) p = false;
                            // x keeps the smallest slim/smax ratio seen in this table; rows whose
                            // smax or slim equals 100000, or whose smax is zero, are left out of
                            // that minimum.
                            x = 10000;

                            // Each pass builds one muro with three sezione children from three
                            // rows, then reads past one more line before the stop test.
                            while (p)
                            {
                                #region ELABORAZIONE RIGHE
                                //<quota num="quota 1">
                                XmlNode xnT_quota, xnT_muro, xnT_muro_sez;
                                xnT_quota = xmlDoc.CreateElement("muro");
                                xnAste_statica.AppendChild(xnT_quota);

                                sa = line.Split('\t');
                                start = 0;
                                if (sa[0] == "" || sa[0] == " ") start = 1;

                                // Only the first row of a wall supplies quota and numero, from the
                                // first two cells after start. On the second and third rows these
                                // cells are read past, because each section starts at start plus
                                // two.
                                quota = sa[start].Trim();
                                (xnT_quota as XmlElement).SetAttribute("quota", quota);
                                muro = sa[start+1].Trim();
                                (xnT_quota as XmlElement).SetAttribute("numero", muro);
                                
                                //IDENTIFICAZIONE	Nucleo	Verifica	N	Mx	eccA	eccV	eccX	MX	FiX	My	eccY	MY	FiY	|s|	slim	verif
                                for (int i = 0; i < 3; i++)
                                {
                                    // c is reset to start plus two for every section, with start
                                    // taken from the wall's first row; for example, with start 1
                                    // the section id sez is sa[3] and the verdict is sa[18] on
                                    // each of the three rows.
                                    c = start+2;
                                    xnT_muro_sez = xmlDoc.CreateElement("sezione");
                                    xnT_quota.AppendChild(xnT_muro_sez);

                                    muro = "<sez>" + sa[c++].Trim() + "</sez>";
                                    muro = muro + "<comb_fle>" + sa[c++].Trim() + "</comb_fle>";
                                    muro = muro + "<N>" + sa[c++].Trim() + "</N>";
                                    muro = muro + "<Mx>" + sa[c++].Trim() + "</Mx>";
                                    muro = muro + "<eccA>" + sa[c++].Trim() + "</eccA>";
                                    muro = muro + "<eccV>" + sa[c++].Trim() + "</eccV>";
                                    muro = muro + "<eccX>" + sa[c++].Trim() + "</eccX>";
                                    muro = muro + "<MX>" + sa[c++].Trim() + "</MX>";
                                    muro = muro + "<FiX>" + sa[c++].Trim() + "</FiX>";
                                    muro = muro + "<My>" + sa[c++].Trim() + "</My>";
                                    muro = muro + "<eccY>" + sa[c++].Trim() + "</eccY>";
                                    muro = muro + "<MY>" + sa[c++].Trim() + "</MY>";
                                    muro = muro + "<FiY>" + sa[c++].Trim() + "</FiY>";
                                    r = 100000;
                                    s = 100000;

                                    log = sa[c++].Trim();
                                    // smax and slim are kept both as text in the markup and as
                                    // numbers from func_converti_string_to_db for the ratio below.
                                    r = func_converti_string_to_db(log);
                                    muro = muro + "<smax>" + log + "</smax>";
                                    log = sa[c++].Trim();
                                    s = func_converti_string_to_db(log);
                                    muro = muro + "<slim>" + log + "</slim>";
                                    muro = muro + "<verifica>" + sa[c++].Trim() + "</verifica>";

                                    if (r != 100000 && s != 100000)
                                    {
                                        if (r != 0)
                                        {
                                            // The ratio is slim over smax: with slim 12 and smax 8
                                            // the row gives 1.5, which replaces x only if it is
                                            // below the current minimum.
                                            if (s / r < x) x = s / r;
                                        }
                                    }
                                    xnT_muro_sez.InnerXml = muro;

                                    // The next row is read inside the section loop. At end of file
                                    // only this inner loop is left, but the following ReadLine on
                                    // the exhausted reader returns null again, so the wall loop
                                    // ends too.
                                    line = streamreader3.ReadLine();
                                    if (line == null)
                                    {
                                        break;
                                    }
                                    sa = line.Split('\t');


                                }
                                // After the third section, the line already read is discarded by
                                // this extra ReadLine, so the stop test applies to the line after
                                // it; the line right after a wall's third row is never parsed.
                                line = streamreader3.ReadLine();
                                if (line == null)
                                {
                                    break;
                                }
                                if (line == "")
                                {
                                    break;
                                }
                                if (line.Split('\t').GetLength(0) < 10)
                                {
                                    break;
                                }
                                #endregion
                            }
                        }
                        catch (Exception e1)
                        {
                            MessageBox.Show("Impossibile leggere i dati murature : verifiche statica \n" + e1.Message);
                        }
                        #endregion
                    }
                    if (line == null)
                    {
                        break;
                    }
                    
                    #endregion

                    #region verifiche sisma ortogonale

                    // Orthogonal seismic check of a shell-model frame, under
                    // VERIFICA_SISMA_ORTOGONALE_shell; the frame id is what follows the title and
                    // colon.
                    if (line.Contains("VERIFICA SISMA ORTOGONALE - TELAIO MURATURA"))
                    {
                        #region try verif sisma telai
                        try
                        {
                            XmlNode xnT_quota, xnT_muro, xnT_quota_sez;

                            //<telaio num="quota 1">
                            xnT_quota = xmlDoc.CreateElement("telaio");
                            xnShell_sis.AppendChild(xnT_quota);
                            muro = line.Replace("VERIFICA SISMA ORTOGONALE - TELAIO MURATURA:", "");
                            muro = muro.Trim();
                            (xnT_quota as XmlElement).SetAttribute("numero", muro);

                            line = streamreader3.ReadLine();
                            line = streamreader3.ReadLine();
                            line = streamreader3.ReadLine();
                            line = streamreader3.ReadLine();

                            start = 0;
                            sa = line.Split('\t');
                            // Unlike the other frame tables, start is worked out once from the
                            // first row (here with Trim, so a whitespace-only cell counts), and
                            // every later row uses that same offset.
                            if (sa[0].Trim() == "" || sa[0] == " ") start = 1;

                            p = true;
                            sa = line.Split('\t');
                            if (sa.Length < 5) p = false;
                            muro = "";

                            while (p)
                            {
                                sa = line.Split('\t');
                                c = start;

                                //<sezione>
                                xnT_quota_sez = xmlDoc.CreateElement("sezione");
                                xnT_quota.AppendChild(xnT_quota_sez);

                                // An empty id cell yields an empty numero element; the cursor
                                // still moves one column on.
                                log = "";
                                if (sa[c].Trim() != "") log = sa[c].Trim();
                                c++;
                                muro = "<numero>" + log + "</numero>";

                                // Sixteen cells in all are read with c++, from numero to verifica,
                                // so a row needs start plus sixteen cells; Mru, Md, t and tmax
                                // stored here feed the safety ratio in the summary.
                                muro = muro + "<quota>" + sa[c++].Trim() + "</quota>";
                                muro = muro + "<asc_in>" + sa[c++].Trim() + "</asc_in>";
                                muro = muro + "<asc_fin>" + sa[c++].Trim() + "</asc_fin>";
                                muro = muro + "<Qoriz>" + sa[c++].Trim() + "</Qoriz>";
                                muro = muro + "<comb_fless>" + sa[c++].Trim() + "</comb_fless>";
                                muro = muro + "<Md>" + sa[c++].Trim() + "</Md>";
                                muro = muro + "<Nd>" + sa[c++].Trim() + "</Nd>";
                                muro = muro + "<Mru>" + sa[c++].Trim() + "</Mru>";
                                muro = muro + "<Nru>" + sa[c++].Trim() + "</Nru>";
                                muro = muro + "<comb_tagl>" + sa[c++].Trim() + "</comb_tagl>";
                                muro = muro + "<Vd>" + sa[c++].Trim() + "</Vd>";
                                muro = muro + "<Ndtes>" + sa[c++].Trim() + "</Ndtes>";
                                muro = muro + "<t>" + sa[c++].Trim() + "</t>";
                                muro = muro + "<tmax>" + sa[c++].Trim() + "</tmax>";
                                muro = muro + "<verifica>" + sa[c++].Trim() + "</verifica>";


                                xnT_quota_sez.InnerXml = muro;

                                line = streamreader3.ReadLine();
                                if (line == null)
                                {
                                    break;
                                }
                                if (line == "")
                                {
                                    break;
                                }
                                if (line.Split('\t').GetLength(0) < 10)
                                {
                                    break;
                                }
                            }
                        }
                        catch (Exception e1)
                        {
                            MessageBox.Show("Impossibile leggere i dati murature : VERIFICA SISMA ORTOGONALE - TELAIO MURATURA \n" + e1.Message);
                        }
                        #endregion
                    }
                    if (line == null)
                    {
                        break;
                    }
                    #endregion

                    #region MASCHI MURARI:
                    // A masonry-pier level title only records the level number in quota. It does
                    // not contain VERIFICA GLOBALE MASCHI MURARI, so the rows arrive under a later
                    // title and inherit this level.
                    if (line.Contains("VERIFICA SISMICA GLOBALE MASCHI MURARI - QUOTA N.ro:"))
                    {
                        quota = line.Replace("VERIFICA SISMICA GLOBALE MASCHI MURARI - QUOTA N.ro:", "").Trim();

                    }
                    // Global seismic check of masonry piers: the same pushover warning as the
                    // frame tables, then one muro element per row under VERIFICA_SISMICA_SLU_aste.
                    if (line.Contains("VERIFICA GLOBALE MASCHI MURARI"))
                    {
                        if (Progetto.Calcolo_TipiAnalisi[Progetto.Calcolo_TipoAnalisi].ToLower().Contains("pushover"))
                        {
                            muro = "Attenzione! Nei tabulati di verifica delle murature sono presenti le verifiche ";
                            muro += "sismiche S.L.U. maschi murari.\n Con l'analisi pushover questi tabulati non sono necessari ";
                            muro += "perchè la verifica sismica dei maschi murari è inclusa nell'analisi pushover.\n";
                            muro += "Questi tabulati rappresentano verifiche di resistenza con eventuali coeff. di sicurezza più bassi di quelli ";
                            muro += "ottenuti con l'analisi globale pushover";

                            MessageBox.Show(muro, "warngng stampe!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        #region try verif sisma aste
                        try
                        {
                            // Three reads skip two lines and reach the first data row.
                            line = streamreader3.ReadLine();
                            line = streamreader3.ReadLine();
                            line = streamreader3.ReadLine();

                            sa = line.Split('\t');
                            start = 0;
                            if (sa[0] == "" || sa[0] == " ") start = 1;


                            p = true;

                            sa = line.Split('\t');
                            if (sa.Length < 5) p = false;
                            while (p)
                            {
                                #region ELABORAZIONE RIGHE

                                //<quota num="quota 1">
                                XmlNode xnT_muro;
                                // Rows are flat here: each row is one muro with its values as
                                // child elements, and quota comes from the last level title, not
                                // from the row.
                                xnT_muro = xmlDoc.CreateElement("muro");
                                xnAste_slu.AppendChild(xnT_muro);

                                sa = line.Split('\t');
                                start = 0;
                                if (sa[0] == "" || sa[0] == " ") start = 1;

                                //IDENTIFICAZIONE	asta	Collasso	|N| |V| |M| |Max Tirante passivo Ntpass[Kg] csic|
                                c = start;
                                // Eleven cells are read with c++ after the level, so with start 1
                                // numero is sa[1] and Tirpass is sa[11]; the row needs start plus
                                // eleven cells.
                                muro = "<quota>" + quota + "</quota>";
                                muro = muro + "<numero>" + sa[c++].Trim() + "</numero>";
                                muro = muro + "<collasso>" + sa[c++].Trim() + "</collasso>";
                                muro = muro + "<comb>" + sa[c++].Trim() + "</comb>";
                                muro = muro + "<coeff_sic>" + sa[c++].Trim() + "</coeff_sic>";
                                muro = muro + "<Nru>" + sa[c++].Trim() + "</Nru>";
                                muro = muro + "<Vru>" + sa[c++].Trim() + "</Vru>";
                                muro = muro + "<Mru>" + sa[c++].Trim() + "</Mru>";
                                muro = muro + "<Nd>" + sa[c++].Trim() + "</Nd>";
                                muro = muro + "<Vd>" + sa[c++].Trim() + "</Vd>";
                                muro = muro + "<Md>" + sa[c++].Trim() + "</Md>";
                                muro = muro + "<Tirpass>" + sa[c++].Trim() + "</Tirpass>";


                                xnT_muro.InnerXml = muro;

                                line = streamreader3.ReadLine();
                                if (line == null)
                                {
                                    break;
                                }
                                if (line == "")
                                {
                                    break;
                                }
                                if (line.Split('\t').GetLength(0) < 10)
                                {
                                    break;
                                }
                                #endregion
                            }
                        }
                        catch (Exception e1)
                        {
                            MessageBox.Show("Impossibile leggere i dati murature : verifiche globali maschi murari \n" + e1.Message);
                        }
                        #endregion
                    }
                    if (line == null)
                    {
                        break;
                    }
                    #endregion
                    #region ASTE
                    #region ASTE_verifiche a flessione

                    bool all_ok = true;
                    
                    if (line == null) break;
                    // Static flexure table for aste: the title must not be the frame version, nor
                    // a line containing IDENTIFICATIVO. Rows are parsed exactly like the VERIFICA
                    // STATICA table and go to the same group.
                    if (line.Contains("VERIFICA STATICA A FLESSIONE")
                        && !line.Contains(" - TELAIO MURATURA:")
                        && !line.Contains("IDENTIFICATIVO"))
                    {
                        #region try verif sisma aste
                        try
                        {
                            // Four reads reach the first data row, as in the VERIFICA STATICA
                            // table.
                            line = streamreader3.ReadLine();
                            line = streamreader3.ReadLine();
                            line = streamreader3.ReadLine();
                            line = streamreader3.ReadLine();

                            p = true;
                            sa = line.Split('\t');

                            if (sa.Length < 5) p = false;
                            x = 10000;

                            while (p)
                            {
                                #region ELABORAZIONE RIGHE
                                //<quota num="quota 1">
                                XmlNode xnT_quota, xnT_muro, xnT_muro_sez;
                                xnT_quota = xmlDoc.CreateElement("muro");
                                xnAste_statica.AppendChild(xnT_quota);

                                sa = line.Split('\t');
                                start = 0;
                                if (sa[0] == "" || sa[0] == " ") start = 1;

                                quota = sa[start].Trim();
                                (xnT_quota as XmlElement).SetAttribute("quota", quota);
                                muro = sa[start + 1].Trim();
                                (xnT_quota as XmlElement).SetAttribute("numero", muro);

                                //IDENTIFICAZIONE	Nucleo	Verifica	N	Mx	eccA	eccV	eccX	MX	FiX	My	eccY	MY	FiY	|s|	slim	verif
                                for (int i = 0; i < 3; i++)
                                {
                                    // Same three-section layout: c restarts at start plus two on
                                    // each row, so the section values must sit in the same columns
                                    // on all three rows.
                                    c = start + 2;
                                    xnT_muro_sez = xmlDoc.CreateElement("sezione");
                                    xnT_quota.AppendChild(xnT_muro_sez);

                                    muro = "<sez>" + sa[c++].Trim() + "</sez>";
                                    muro = muro + "<comb_fle>" + sa[c++].Trim() + "</comb_fle>";
                                    muro = muro + "<N>" + sa[c++].Trim() + "</N>";
                                    muro = muro + "<Mx>" + sa[c++].Trim() + "</Mx>";
                                    muro = muro + "<eccA>" + sa[c++].Trim() + "</eccA>";
                                    muro = muro + "<eccV>" + sa[c++].Trim() + "</eccV>";
                                    muro = muro + "<eccX>" + sa[c++].Trim() + "</eccX>";
                                    muro = muro + "<MX>" + sa[c++].Trim() + "</MX>";
                                    muro = muro + "<FiX>" + sa[c++].Trim() + "</FiX>";
                                    muro = muro + "<My>" + sa[c++].Trim() + "</My>";
                                    muro = muro + "<eccY>" + sa[c++].Trim() + "</eccY>";
                                    muro = muro + "<MY>" + sa[c++].Trim() + "</MY>";
                                    muro = muro + "<FiY>" + sa[c++].Trim() + "</FiY>";
                                    r = 100000;
                                    s = 100000;

                                    log = sa[c++].Trim();
                                    r = func_converti_string_to_db(log);
                                    muro = muro + "<smax>" + log + "</smax>";
                                    log = sa[c++].Trim();
                                    s = func_converti_string_to_db(log);
                                    muro = muro + "<slim>" + log + "</slim>";
                                    muro = muro + "<verifica>" + sa[c++].Trim() + "</verifica>";

                                    if (r != 100000 && s != 100000)
                                    {
                                        if (r != 0)
                                        {
                                            if (s / r < x) x = s / r;
                                        }
                                    }
                                    xnT_muro_sez.InnerXml = muro;

                                    line = streamreader3.ReadLine();
                                    if (line == null)
                                    {
                                        break;
                                    }
                                    sa = line.Split('\t');


                                }
                                // As in the VERIFICA STATICA table, the line after the third row
                                // is skipped before the stop test.
                                line = streamreader3.ReadLine();
                                if (line == null)
                                {
                                    break;
                                }
                                if (line == "")
                                {
                                    break;
                                }
                                if (line.Split('\t').GetLength(0) < 10)
                                {
                                    break;
                                }
                                #endregion
                            }
                        }
                        catch (Exception e1)
                        {
                            MessageBox.Show("Impossibile leggere i dati murature : verifiche statica a flessione \n" + e1.Message);
                        }
                        #endregion
                    }
                    if (line == null)
                    {
                        break;
                    }
                    #endregion
                    #region ASTE_verifiche sisma ortogonale

                    // Orthogonal seismic table for aste; a title that also contains ' - TELAIO
                    // MURATURA:' is excluded.
                    if (line.Contains("VERIFICA A SISMA ORTOGONALE")
                        && !(line.Contains(" - TELAIO MURATURA:")))
                    {
                        #region try verif sisma aste
                        try
                        {
                            // One line after the title is skipped, plus one more when it is blank
                            // or reads 'verifica a sisma ortogonale xxxx' once tabs are removed
                            // and case is ignored. The next line is the return-period line, and
                            // the one after it is kept in quota_sisma_dinamica.
                            line = streamreader3.ReadLine();
                            if (line.Trim() == "" || line.Replace("\t","").ToLower().Trim()=="verifica a sisma ortogonale xxxx") 
                                line = streamreader3.ReadLine();
                            line = streamreader3.ReadLine();
                            line.Replace("\t", "");
                            quota_sisma_dinamica = streamreader3.ReadLine();
                            // A return-period line containing PGA carries the period and the
                            // PGAmin for SLV; otherwise the line is split on its dash into a
                            // period and raw PGAmin text.
                            if (line.Contains("PGA"))
                            {
                                // tabella 1 : SLV
                                muro = line.Replace("Tempo Ritorno Sisma Ortogonale:", "");
                                // The label words, brackets, colons and tabs are stripped so that
                                // only 'period - value' remains; for example, text reduced to '475
                                // - 0.12' becomes Tr 475 and value 0.12 after the split on the
                                // dash.
                                muro = muro.Replace("Anni", "");
                                muro = muro.Replace("Tempo", "");
                                muro = muro.Replace("Ritorno", "");
                                muro = muro.Replace("Sisma", "");
                                muro = muro.Replace("Ortogonale", "");
                                muro = muro.Replace("(", "");
                                muro = muro.Replace(")", "");
                                muro = muro.Replace("Ag/g", "");
                                muro = muro.Replace(":", "");
                                muro = muro.Replace("SLV", "");
                                muro = muro.Replace("PGAmin", "");
                                muro = muro.Replace("SLV", "");
                                muro = muro.Replace("PGAmin", "");
                                muro = muro.Replace("\t", "");

                                sa = muro.Split('-');
                                Tsisma_o = sa[0].Trim();
                                muro = "";
                                if (sa.Length > 1) muro = sa[1].Trim();
                                Asisma_o = clFunctionGen.func_converti_string_to_db( muro);
                                // The title value is kept only when it is not empty and either no
                                // value has been kept yet or it is smaller. With titles giving
                                // 0.15, then 0.12, then 0.20, min_c_s_aste ends at 0.12, and the
                                // group's PGAmin, Tr and tab attributes describe the 0.12 table.
                                if ((min_c_s_aste < 0 || min_c_s_aste >= 0 && Asisma_o < min_c_s_aste) && muro != "")
                                {
                                    min_c_s_aste = Asisma_o;
                                    (xnAste_sis as XmlElement).SetAttribute("PGAmin", Asisma_o.ToString());
                                    (xnAste_sis as XmlElement).SetAttribute("Tr", Tsisma_o + " anni");
                                    (xnAste_sis as XmlElement).SetAttribute("tab", "1");
                                }

                                // When the following line is an SLD one, it is reduced the same
                                // way and its value goes to Asisma_d; Tsisma_o is then overwritten
                                // with the whole reduced text.
                                if (quota_sisma_dinamica.Contains("SLD"))
                                {
                                    // tabella 2 : SLD
                                    muro = quota_sisma_dinamica.Replace("Tempo Ritorno Sisma Ortogonale:", "");
                                    muro = muro.Replace("Anni", "");
                                    muro = muro.Replace("Tempo", "");
                                    muro = muro.Replace("Ritorno", "");
                                    muro = muro.Replace("Sisma", "");
                                    muro = muro.Replace("Ortogonale", "");
                                    muro = muro.Replace("(", "");
                                    muro = muro.Replace(")", "");
                                    muro = muro.Replace("Ag/g", "");
                                    muro = muro.Replace(":", "");
                                    muro = muro.Replace("SLD", "");
                                    muro = muro.Replace("PGAmin", "");
                                    muro = muro.Replace("SLV", "");
                                    muro = muro.Replace("PGAmin", "");
                                    muro = muro.Replace("\t", "");

                                    sa = muro.Split('-');
                                    Tsisma_o = sa[0].Trim();
                                    Tsisma_o = muro.Replace("\t", "").Trim();
                                    muro = "";
                                    if (sa.Length > 1) muro = sa[1].Trim();
                                    Asisma_d = clFunctionGen.func_converti_string_to_db( muro);
                                    all_ok = true == true;

                                }
                            }
                            else
                            {
                                // Without PGA in the line, Tr is the text before the first dash.
                                // When a dash exists, PGAmin is the text after it with any
                                // 'PGAmin:' label removed, stored as written.
                                muro = line.Replace("Tempo Ritorno Sisma Ortogonale:", "");
                                muro = muro.Replace("Anni", "");
                                sa = muro.Split('-');
                                muro = sa[0];
                                Tsisma_o = muro.Replace("\t", "").Trim();
                                (xnAste_sis as XmlElement).SetAttribute("Tr", Tsisma_o + " anni");
                                if (sa.Length > 1)
                                {
                                    muro = sa[1].Replace("PGAmin:", "").Trim();
                                    (xnAste_sis as XmlElement).SetAttribute("PGAmin", muro);
                                }
                            }

                            // The next line is the column header, kept split in sa2 to locate the
                            // PGA, Coeff. and Sez. columns; two more reads reach the first data
                            // row.
                            line = streamreader3.ReadLine();
                            sa2 = line.Split('\t');

                            line = streamreader3.ReadLine();

                            line = streamreader3.ReadLine();

                            sa = line.Split('\t');

                            p = true;
                            sa = line.Split('\t');

                            if (sa.Length < 5) p = false;
                            x = 10000;

                            //IDENTIFICAZIONE	Sez.	Coeff.	N	V	M	|s|	|t|	LimH	L.BL.SOLAI							    

                            jj = 1;
                            jjj = 1;
                            jj2 = 0;
                            // x starts at 1000 for this table and is lowered by each PGA cell
                            // below it.
                            x = 1000;

                            ii = -1;
                            iii = -1;
                            iiii = -1;

                            // Each index holds the last header cell that matches: ii for PGA
                            // (case-sensitive), and iii for coeff. and iiii for sez. (both
                            // case-insensitive); -1 means no match.
                            for (c = 0; c < sa2.Length; c++)
                            {
                                if (sa2[c].Contains("PGA")) ii = c;
                                if (sa2[c].ToLower().Contains("coeff.")) iii = c;
                                if (sa2[c].ToLower().Contains("sez.")) iiii = c;
                            }
                            // Without a PGA column no rows are read at all, though the reader has
                            // already moved to the first data row.
                            if (ii < 0) p = false;


                            // Each pass builds one muro from up to three section rows and sets its
                            // verifica attribute to OK only when all three rows contain OK.
                            while (p)
                            {
                                #region ELABORAZIONE RIGHE
                                //<quota num="quota 1">
                                XmlNode xnT_quota, xnT_muro, xnT_muro_sez;
                                xnT_quota = xmlDoc.CreateElement("muro");
                                xnAste_sis.AppendChild(xnT_quota);

                                sa = line.Split('\t');
                                start = 0;
                                if (sa[0] == "" || sa[0] == " ") start = 1;

                                // quota and numero come from the first row of the wall, using the
                                // offset for a leading empty cell.
                                quota = sa[start].Trim();
                                (xnT_quota as XmlElement).SetAttribute("quota", quota);
                                muro = sa[start + 1].Trim();
                                (xnT_quota as XmlElement).SetAttribute("numero", muro);
                                p = true;

                                sa = line.Split('\t');
                                if (sa.Length < 5) p = false;

                                jj = 0;
                                //IDENTIFICAZIONE	Sez.	Coeff.	N	V	M	|s|	|t|	LimH	L.BL.SOLAI	
                                for (int i = 0; i < (3); i++)
                                {
                                    sa = line.Split('\t');
                                    start = 0;
                                    // && binds tighter than ||, so an empty first cell shifts
                                    // every row by one, while a single-space first cell shifts
                                    // only the first row. A 16-cell header adds one more shift: an
                                    // empty first cell plus a 16-cell header gives start 2 and c
                                    // 4.
                                    if (sa[0] == "" || sa[0] == " " && i==0) start++;
                                    if (sa2.Length==16) start++;

                                    c = start + 2;
                                    xnT_muro_sez = xmlDoc.CreateElement("sezione");
                                    xnT_quota.AppendChild(xnT_muro_sez);

                                    // When the header has a Sez. column beyond the first, its
                                    // index replaces the computed position, so the shifts above
                                    // only matter when iiii is -1 or 0.
                                    if (iiii > 0) c = iiii;

                                    muro = "<sez>" + sa[c++].Trim() + "</sez>";
                                    muro = muro + "<comb_ort>" + sa[c++].Trim() + "</comb_ort>";
                                    muro = muro + "<coeff_sic>" + sa[c++].Trim() + "</coeff_sic>";
                                    muro = muro + "<Nru>" + sa[c++].Trim() + "</Nru>";
                                    muro = muro + "<Vru>" + sa[c++].Trim() + "</Vru>";
                                    muro = muro + "<Mru>" + sa[c++].Trim() + "</Mru>";
                                    muro = muro + "<Nd>" + sa[c++].Trim() + "</Nd>";
                                    muro = muro + "<Vd>" + sa[c++].Trim() + "</Vd>";
                                    muro = muro + "<Md>" + sa[c++].Trim() + "</Md>";

                                    // When the line after the return-period line mentions PGA, the
                                    // cursor skips one column and the PGA cell is taken from the
                                    // header column ii instead. x then keeps the smallest PGA of
                                    // this table and, if no title value was kept (min_c_s_aste
                                    // still negative), becomes the group's PGAmin; a conversion
                                    // error there is ignored.
                                    if (quota_sisma_dinamica.Contains("PGA"))
                                    {
                                        c++; //legge l'accelerazione PGA
                                        muro = muro + "<PGA>" + sa[ii].Trim() + "</PGA>";
                                        try
                                        {
                                            Asisma_o = clFunctionGen.func_converti_string_to_db(sa[ii].Trim());
                                            if (Asisma_o < x) x = Asisma_o;
                                            if (min_c_s_aste<0) (xnAste_sis as XmlElement).SetAttribute("PGAmin", x.ToString());
                                        }
                                        catch
                                        {
                                        }
                                    }

                                    muro = muro + "<verifica>" + sa[c++].Trim() + "</verifica>";
                                    // The OK test looks at the whole raw line, case-sensitive; jj
                                    // counts such rows for this wall and is reset to zero before
                                    // the section loop.
                                    if (line.Contains("OK"))
                                    {
                                        jj++;
                                    }
                                    else
                                    {
                                        Asisma_o = 0.1;
                                    }
                                    xnT_muro_sez.InnerXml = muro;
                                    // jj2 counts walls whose third row was reached with fewer than
                                    // three OK rows; a wall cut short before its third row is not
                                    // counted here.
                                    if (i==2 && jj!=3) jj2++;
                                    line = streamreader3.ReadLine();
                                    // An empty, missing or short line ends the section loop early;
                                    // the wall then has fewer than three OK rows and is marked KO.
                                    if (line == null || line == "")
                                    {
                                        break;
                                    }
                                    if (line.Split('\t').GetLength(0) < 10)
                                    {
                                        break;
                                    }
                                }
                                // Example: OK on rows one and three but not on row two leaves jj
                                // at 2, so the wall is KO.
                                muro = "KO";
                                if (jj == 3) muro = "OK";
                                (xnT_quota as XmlElement).SetAttribute("verifica", muro);
                                line = streamreader3.ReadLine();
                                if (line == null)
                                {
                                    break;
                                }
                                if (line == "")
                                {
                                    break;
                                }
                                if (line.Split('\t').GetLength(0) < 10)
                                {
                                    break;
                                }
                                #endregion
                            }
                        }
                        catch (Exception e1)
                        {
                            MessageBox.Show("Impossibile leggere i dati murature : verifiche sisma ortogonale aste \n" + e1.Message);
                        }
                        #endregion
                    }

                    // This read is the only advance when no title matched, so plain text lines
                    // between tables are skipped one per pass; at end of file the loop stops here.
                    line = streamreader3.ReadLine();
                    if (line == null)
                    {
                        break;
                    }
                    #endregion
                    #endregion
                }
            }
            catch (Exception ee)
            {
                // The outer catch only shows a message. Execution then continues with the finally
                // block, the summaries and the save, so a partial tree built from the rows parsed
                // so far is still written.
                MessageBox.Show("Errore nella lettura dei dati delle murature. \n Err. code : M 7869+\n" + ee.Message);
            }
            finally
            {
                // The reader is closed and disposed here in every case, so the temporary file is
                // no longer held open when the summaries run.
                streamreader3.Close();
                streamreader3.Dispose();
            }

            #region minimi
            
                // For each group, the summary counts its children, sets esiste to si when there is
                // at least one, and fills valore and the inner details from the worst entry;
                // groups with no children keep the default valore text.
                XmlNodeList xn_shell = xnShell_slu.SelectNodes("telaio");
                XmlNode xn_min = xmlDoc.CreateElement(xnShell_slu.Name);
                XmlNode xn_5;
                xnT.AppendChild(xn_min);

                muro = "no";
                if (xn_shell.Count > 0) muro = "si";
                (xn_min as XmlElement).SetAttribute("esiste", muro);
                (xn_min as XmlElement).SetAttribute("valore", "non disponibile");
                (xn_min as XmlElement).SetAttribute("nome", "Ver. Sism. Globali SLU shell");
                (xn_min as XmlElement).SetAttribute("descrizione", "Risultati delle verifiche sismiche globali SLU ottenute con il modello a shell");
                // 10000 is the starting minimum, so any coefficient below it becomes the first
                // worst case; the same variable is reset before each later group.
                double x_min_shell_sld = 10000;

                foreach (XmlNode xn_2 in xn_shell)
                {
                    log = xn_2.Attributes.GetNamedItem("numero").Value;
                    XmlNodeList xn_3 = xn_2.SelectNodes("sezione");
                    foreach (XmlNode xn_4 in xn_3)
                    {
                        xn_5 = xn_4.SelectSingleNode("coeff_sic");
                        d = func_converti_string_to_db(xn_5.InnerText);
                        // Strict less-than keeps the first section when two share the minimum.
                        // Example: coefficients 1.8, 0.9 and 0.9 give valore 'NON Ver. ( c.sic
                        // 0.9)' and the details of the first 0.9 section, since 0.9 is below 1.
                        if (d < x_min_shell_sld)
                        {
                            x_min_shell_sld = d;
                            muro = "Verificato (";
                            if (x_min_shell_sld < 1.0000) muro = "NON Ver. (";
                            muro = muro + " c.sic " + x_min_shell_sld.ToString() + ")";
                            (xn_min as XmlElement).SetAttribute("valore", muro);

                            // The details of the current worst section are rebuilt each time a new
                            // minimum is found; the last rebuilt text is what ends up inside the
                            // MINIMI entry.
                            muro = "<telaio_num>" + log + "</telaio_num>";
                            muro = muro + "<coeff_sic>" + xn_4.SelectSingleNode("coeff_sic").InnerText + "</coeff_sic>";
                            if (xn_4.SelectSingleNode("numero") != null)
                                muro = muro + "<sezione_num>" + xn_4.SelectSingleNode("numero").InnerText + "</sezione_num>";
                            if (xn_4.SelectSingleNode("quota") != null) 
                                muro = muro + "<quota descrizione=\"altezza della sezione di verifica [m]\">" + xn_4.SelectSingleNode("quota").InnerText + "</quota>";
                            if (xn_4.SelectSingleNode("tipo") != null) 
                                muro = muro + "<tipo_collasso>" + xn_4.SelectSingleNode("tipo").InnerText + "</tipo_collasso>";
                            if (xn_4.SelectSingleNode("asc_in") != null) 
                                muro = muro + "<asc_in>" + xn_4.SelectSingleNode("asc_in").InnerText + "</asc_in>";
                            if (xn_4.SelectSingleNode("asc_fin") != null) 
                                muro = muro + "<asc_fin>" + xn_4.SelectSingleNode("asc_fin").InnerText + "</asc_fin>";
                        }
                    }
                }
                // When the group has frames, the details replace the element's content, while the
                // attributes set above stay.
                if (xn_shell.Count > 0) xn_min.InnerXml = muro;

                // Same minimum search for the SLD frame tables, with VERIFICATO or NON VERIFICATO
                // in valore.
                xn_shell = xnShell_sld.SelectNodes("telaio");
                xn_min = xmlDoc.CreateElement(xnShell_sld.Name);
                xnT.AppendChild(xn_min);

                muro = "no";
                if (xn_shell.Count > 0) muro = "si";
                (xn_min as XmlElement).SetAttribute("esiste", muro);
                (xn_min as XmlElement).SetAttribute("valore", "verifica non effettuata");
                (xn_min as XmlElement).SetAttribute("nome", "Ver. Sism. Globali SLD shell");
                (xn_min as XmlElement).SetAttribute("descrizione", "Risultati delle verifiche sismiche globali SLD ottenute con il modello a shell");
                x_min_shell_sld = 10000;

                foreach (XmlNode xn_2 in xn_shell)
                {
                    log = xn_2.Attributes.GetNamedItem("numero").Value;
                    XmlNodeList xn_3 = xn_2.SelectNodes("sezione");
                    foreach (XmlNode xn_4 in xn_3)
                    {
                        xn_5 = xn_4.SelectSingleNode("coeff_sic");
                        d = func_converti_string_to_db(xn_5.InnerText);
                        if (d < x_min_shell_sld)
                        {
                            x_min_shell_sld = d;
                            muro = "VERIFICATO (";
                            if (x_min_shell_sld < 1.0000) muro = "NON VERIFICATO (";
                            muro = muro + " c.sic " + x_min_shell_sld.ToString() + ")";
                            (xn_min as XmlElement).SetAttribute("valore", muro);

                            muro = "<telaio_num>" + log + "</telaio_num>";
                            muro = muro + "<coeff_sic>" + xn_4.SelectSingleNode("coeff_sic").InnerText + "</coeff_sic>";
                            if (xn_4.SelectSingleNode("numero") != null) 
                                muro = muro + "<sezione_num>" + xn_4.SelectSingleNode("numero").InnerText + "</sezione_num>";
                            if (xn_4.SelectSingleNode("quota") != null) 
                                muro = muro + "<quota descrizione=\"altezza della sezione di verifica [m]\">" + xn_4.SelectSingleNode("quota").InnerText + "</quota>";
                            if (xn_4.SelectSingleNode("tipo") != null) 
                                muro = muro + "<tipo_collasso>" + xn_4.SelectSingleNode("tipo").InnerText + "</tipo_collasso>";
                            if (xn_4.SelectSingleNode("asc_in") != null) 
                                muro = muro + "<asc_in>" + xn_4.SelectSingleNode("asc_in").InnerText + "</asc_in>";
                            if (xn_4.SelectSingleNode("asc_fin") != null) 
                                muro = muro + "<asc_fin>" + xn_4.SelectSingleNode("asc_fin").InnerText + "</asc_fin>";
                        }
                    }
                }
                if (xn_shell.Count > 0) xn_min.InnerXml = muro;

                xn_shell = xnShell_sis.SelectNodes("telaio");
                xn_min = xmlDoc.CreateElement(xnShell_sis.Name);
                xnT.AppendChild(xn_min);

                muro = "no";
                if (xn_shell.Count > 0) muro = "si";
                (xn_min as XmlElement).SetAttribute("esiste", muro);
                (xn_min as XmlElement).SetAttribute("valore", "verifica non effettuata");
                (xn_min as XmlElement).SetAttribute("nome", "Ver. Sism. Ortogonale shell");
                log = "Risultati delle verifiche a sisma ortogonale ottenute con il modello a shell |";
                log += "il coeff. di sicurezza è determinato come rapporto min(Mru/Md, tau/tau max) ";
                (xn_min as XmlElement).SetAttribute("descrizione", log);
                x_min_shell_sld = 10000;
                d = 10000;
                double min_c_s_aste_mr = 999;
                double min_c_s_aste_t = 999;
                foreach (XmlNode xn_2 in xn_shell)
                {
                    log = xn_2.Attributes.GetNamedItem("numero").Value;                    
                    XmlNodeList xn_3 = xn_2.SelectNodes("sezione");
                    foreach (XmlNode xn_4 in xn_3)
                    {
                        // For each section, the moment ratio is Mru over |Md|, and a zero Md gives
                        // 10000. Example: Mru 30 and Md -20 give 1.5.
                        if ((xn_4.SelectSingleNode("Mru") != null)
                            && (xn_4.SelectSingleNode("Md") != null))
                        {
                            d = func_converti_string_to_db(xn_4.SelectSingleNode("Mru").InnerText);
                            e = func_converti_string_to_db(xn_4.SelectSingleNode("Md").InnerText); e = Math.Abs(e);
                            min_c_s_aste_mr = 0;
                            if (e != 0)
                            {
                                min_c_s_aste_mr = d / e;
                            }
                            else
                            { 
                                min_c_s_aste_mr = 10000 ;
                            }
                            if (d == 0 && e != 0) min_c_s_aste_mr = 0;
                        
                        }

                        // The shear ratio is tmax over |t|, with 10000 for a zero t: tmax 0.4 and
                        // t 0.5 give 0.8.
                        if ((xn_4.SelectSingleNode("t") != null)
                            && (xn_4.SelectSingleNode("tmax") != null))
                        {
                            d = func_converti_string_to_db(xn_4.SelectSingleNode("tmax").InnerText);
                            e = func_converti_string_to_db(xn_4.SelectSingleNode("t").InnerText); e = Math.Abs(e);
                            min_c_s_aste_t = 0;
                            if (e != 0)
                            {
                                min_c_s_aste_t = d / e;
                            }
                            else
                            {
                                min_c_s_aste_t = 10000;
                            }
                            if (d == 0 && e != 0) min_c_s_aste_t = 0;

                        }

                        // The section's coefficient is the smaller of the two ratios, 0.8 in the
                        // examples above, and it is compared against earlier sections for the
                        // minimum.
                        d = Math.Min(min_c_s_aste_t, min_c_s_aste_mr);
                        if (d < x_min_shell_sld)
                        {

                            x_min_shell_sld = d;
                            muro = "";
                            // valore puts the section's own verdict text before the coefficient
                            // rounded to two decimals, for example 'OK ( c.sic 0.8)', while
                            // coeff_sic inside keeps full precision.
                            if (xn_4.SelectSingleNode("verifica") != null) muro = xn_4.SelectSingleNode("verifica").InnerText; muro += " (";
                            muro = muro + " c.sic " + Math.Round(x_min_shell_sld, 2).ToString() + ")";
                            (xn_min as XmlElement).SetAttribute("valore", muro);


                            muro = "<telaio_num>" + log + "</telaio_num>";
                            muro = muro + "<coeff_sic descrizione=\"il coeff. di sicurezza è determinato come rapporto Mru/Md e non rappresenta a rigore un coeff. di sicurezza sismico perchè Md non deriva dalla sola azione sismica\">" + x_min_shell_sld.ToString() + "</coeff_sic>";
                            if (xn_4.SelectSingleNode("numero") != null) muro = muro + "<sezione_num>" + xn_4.SelectSingleNode("numero").InnerText + "</sezione_num>";
                            if (xn_4.SelectSingleNode("quota") != null) muro = muro + "<quota descrizione=\"altezza della sezione di verifica [m]\">" + xn_4.SelectSingleNode("quota").InnerText + "</quota>";
                            if (xn_4.SelectSingleNode("tipo") != null) muro = muro + "<tipo_collasso>" + xn_4.SelectSingleNode("tipo").InnerText + "</tipo_collasso>";
                            if (xn_4.SelectSingleNode("asc_in") != null) muro = muro + "<asc_in>" + xn_4.SelectSingleNode("asc_in").InnerText + "</asc_in>";
                            if (xn_4.SelectSingleNode("asc_fin") != null) muro = muro + "<asc_fin>" + xn_4.SelectSingleNode("asc_fin").InnerText + "</asc_fin>";
                        }
                    }
                }
                if (xn_shell.Count > 0) xn_min.InnerXml = muro;


                xn_shell = xnShell_statica.SelectNodes("telaio");
                xn_min = xmlDoc.CreateElement(xnShell_statica.Name);
                xnT.AppendChild(xn_min);

                muro = "no";
                if (xn_shell.Count > 0) muro = "si";
                (xn_min as XmlElement).SetAttribute("esiste", muro);
                (xn_min as XmlElement).SetAttribute("valore", "verifica non effettuata");
                (xn_min as XmlElement).SetAttribute("nome", "Ver. Stat. Fless. shell");
                log = "Risultati delle verifiche STATICHE A FLESSIONE ottenute con il modello a shell.";
                (xn_min as XmlElement).SetAttribute("descrizione", log);

                // The XPath counts sections whose verifica text equals VERIFICA exactly, so casing
                // and spaces matter, and every other verdict counts as not verified. Example: 12
                // sections with 10 matches give valore NON VERIFICA and 2 in telai_NO_Verif.
                log = "descendant::telaio/sezione[verifica='VERIFICA']";
                XmlNodeList xn_6 = xnShell_statica.SelectNodes(log);
                xn_shell = xnShell_statica.SelectNodes("descendant::telaio/sezione");

                if (xn_shell.Count > 0)
                {
                    jj = xn_shell.Count;
                    jjj = xn_6.Count;
                    muro = "VERIFICA";
                    if (jjj < jj) muro = "NON VERIFICA";
                    (xn_min as XmlElement).SetAttribute("valore", muro);
                    // telai_totali and telai_NO_Verif hold section counts taken from the
                    // descendant sezione elements, not counts of telaio elements.
                    muro = "<telai_totali>" + jj.ToString() + "</telai_totali>";
                    muro = muro + "<telai_NO_Verif>" + (jj - jjj).ToString() + "</telai_NO_Verif>";
                    xn_min.InnerXml = muro;
                }

                if (xn_shell.Count > 0) xn_min.InnerXml = muro;

                // The compression-bending, head/mid-height and foot frame groups are summarised
                // with the same VERIFICA count.
                xn_shell = xnShell_statica2.SelectNodes("telaio");
                xn_min = xmlDoc.CreateElement(xnShell_statica2.Name);
                xnT.AppendChild(xn_min);

                muro = "no";
                if (xn_shell.Count > 0) muro = "si";
                (xn_min as XmlElement).SetAttribute("esiste", muro);
                (xn_min as XmlElement).SetAttribute("valore", "verifica non effettuata");
                (xn_min as XmlElement).SetAttribute("nome", "Ver. Stat. Presso-Fless. shell");
                log = "Risultati delle verifiche STATICHE A PRESSO-FLESSIONE ottenute con il modello a shell.";
                (xn_min as XmlElement).SetAttribute("descrizione", log);

                log = "descendant::telaio/sezione[verifica='VERIFICA']";
                xn_6 = xnShell_statica2.SelectNodes(log);
                xn_shell = xnShell_statica2.SelectNodes("descendant::telaio/sezione");

                if (xn_shell.Count > 0)
                {
                    jj = xn_shell.Count;
                    jjj = xn_6.Count;
                    muro = "VERIFICA";
                    if (jjj < jj) muro = "NON VERIFICA";
                    (xn_min as XmlElement).SetAttribute("valore", muro);
                    muro = "<telai_totali>" + jj.ToString() + "</telai_totali>";
                    muro = muro + "<telai_NO_Verif>" + (jj - jjj).ToString() + "</telai_NO_Verif>";
                    xn_min.InnerXml = muro;
                }

                if (xn_shell.Count > 0) xn_min.InnerXml = muro;

                xn_shell = xnShell_statica3.SelectNodes("telaio");
                xn_min = xmlDoc.CreateElement(xnShell_statica3.Name);
                xnT.AppendChild(xn_min);

                muro = "no";
                if (xn_shell.Count > 0) muro = "si";
                (xn_min as XmlElement).SetAttribute("esiste", muro);
                (xn_min as XmlElement).SetAttribute("valore", "verifica non effettuata");
                (xn_min as XmlElement).SetAttribute("nome", "Ver. Stat. Testa-Mezzeria");
                log = "Risultati delle verifiche STATICHE TESTA-MEZZERIA.";
                (xn_min as XmlElement).SetAttribute("descrizione", log);

                log = "descendant::telaio/sezione[verifica='VERIFICA']";
                xn_6 = xnShell_statica3.SelectNodes(log);
                xn_shell = xnShell_statica3.SelectNodes("descendant::telaio/sezione");

                if (xn_shell.Count > 0)
                {
                    jj = xn_shell.Count;
                    jjj = xn_6.Count;
                    muro = "VERIFICA";
                    if (jjj < jj) muro = "NON VERIFICA";
                    (xn_min as XmlElement).SetAttribute("valore", muro);
                    muro = "<telai_totali>" + jj.ToString() + "</telai_totali>";
                    muro = muro + "<telai_NO_Verif>" + (jj - jjj).ToString() + "</telai_NO_Verif>";
                    xn_min.InnerXml = muro;
                }

                if (xn_shell.Count > 0) xn_min.InnerXml = muro;

                xn_shell = xnShell_statica4.SelectNodes("telaio");
                xn_min = xmlDoc.CreateElement(xnShell_statica4.Name);
                xnT.AppendChild(xn_min);

                muro = "no";
                if (xn_shell.Count > 0) muro = "si";
                (xn_min as XmlElement).SetAttribute("esiste", muro);
                (xn_min as XmlElement).SetAttribute("valore", "verifica non effettuata");
                (xn_min as XmlElement).SetAttribute("nome", "Ver. Stat. Piede");
                log = "Risultati delle verifiche STATICHE PIEDE.";
                (xn_min as XmlElement).SetAttribute("descrizione", log);

                log = "descendant::telaio/sezione[verifica='VERIFICA']";
                xn_6 = xnShell_statica4.SelectNodes(log);
                xn_shell = xnShell_statica4.SelectNodes("descendant::telaio/sezione");

                if (xn_shell.Count > 0)
                {
                    jj = xn_shell.Count;
                    jjj = xn_6.Count;
                    muro = "VERIFICA";
                    if (jjj < jj) muro = "NON VERIFICA";
                    (xn_min as XmlElement).SetAttribute("valore", muro);
                    muro = "<telai_totali>" + jj.ToString() + "</telai_totali>";
                    muro = muro + "<telai_NO_Verif>" + (jj - jjj).ToString() + "</telai_NO_Verif>";
                    xn_min.InnerXml = muro;
                }

                if (xn_shell.Count > 0) xn_min.InnerXml = muro;
            
                // Pier rows are summarised by their coeff_sic: jj counts rows below 1, and the
                // lowest value picks valore and the details.
                xn_shell = xnAste_slu.SelectNodes("muro");
                xn_min = xmlDoc.CreateElement(xnAste_slu.Name);
                xnT.AppendChild(xn_min);

                muro = "no";
                if (xn_shell.Count > 0) muro = "si";
                (xn_min as XmlElement).SetAttribute("esiste", muro);
                (xn_min as XmlElement).SetAttribute("valore", "non disponibile");
                (xn_min as XmlElement).SetAttribute("nome", "Ver. Sism. Globali SLU aste");
                (xn_min as XmlElement).SetAttribute("descrizione", "Risultati delle verifiche sismiche globali SLU ottenute con il modello a aste");
                x_min_shell_sld = 10000;
                jj = 0;

                foreach (XmlNode xn_2 in xn_shell)
                {

                    if (xn_2.SelectSingleNode("coeff_sic") != null) 
                        d = func_converti_string_to_db(xn_2.SelectSingleNode("coeff_sic").InnerText);
                    if (d <1) jj++;
                    if (d < x_min_shell_sld)
                    {
                        x_min_shell_sld = d;
                        muro = "Verificato (";
                        if (x_min_shell_sld < 1.0000) muro = "NON Ver. (";
                        muro = muro + " c.sic " + x_min_shell_sld.ToString() + ")";
                        (xn_min as XmlElement).SetAttribute("valore", muro);

                        muro = "";
                        muro = "<coeff_sic descrizione=\"coefficiente di sicurezza minimo\">" + x_min_shell_sld.ToString() + "</coeff_sic>";
                        if (xn_2.SelectSingleNode("numero") != null)
                            muro = muro + "<muro_num>" + xn_2.SelectSingleNode("numero").InnerText + "</muro_num>";
                        if (xn_2.SelectSingleNode("quota") != null) 
                            muro = muro + "<quota descrizione=\"quota di verifica della sezione in metri [m]\">" + xn_2.SelectSingleNode("quota").InnerText + "</quota>";
                        if (xn_2.SelectSingleNode("Nd") != null)
                        {
                            log = xn_2.SelectSingleNode("Nd").InnerText;
                            // When the worst pier has a positive Nd, a nota is added saying the
                            // coefficient reflects tension in the masonry.
                            if (func_converti_string_to_db(log) > 0)
                            muro = muro + "<nota descrizione=\"coeff. di sicurezza =0 per presenza di trazione nella muratura: Nd>0\"> Nd=" + log + " >0 (traz)</nota>";

                        }
                    }
                }
                log = muro;
                // The count element is added to the details text, for example '3 su 20' for three
                // rows below 1 among twenty; the text is used only when at least one pier exists.
                muro = log + "<num_muri_NO_VER descrizione=\"numero totale di pareti non verificate\">" + jj.ToString() + " su " + xn_shell.Count.ToString() + "</num_muri_NO_VER>";

                if (xn_shell.Count > 0) xn_min.InnerXml = muro;


                xn_shell = xnAste_sis.SelectNodes("muro");
                xn_min = xmlDoc.CreateElement(xnAste_sis.Name);
                xnT.AppendChild(xn_min);

                muro = "no";
                if (xn_shell.Count > 0) muro = "si";
                (xn_min as XmlElement).SetAttribute("esiste", muro);
                (xn_min as XmlElement).SetAttribute("valore", "non disponibile");
                (xn_min as XmlElement).SetAttribute("nome", "Ver. Sism. Ortogonale (modello aste)");
                (xn_min as XmlElement).SetAttribute("descrizione", "Risultati delle verifiche a sisma ortogonale ottenute con il modello a aste");
                x_min_shell_sld = 10000;
                jj = 0;
                jj2 = 0;
                p = true;
                quota_sisma = "";
                quota_sisma_dinamica = "";


                // When the group carries both Tr and PGAmin from the table title, those values are
                // used: Tr replaces the per-wall Tr in the details, and PGAmin fills the PGAmin
                // element added at the end.
                if (xnAste_sis.Attributes.GetNamedItem("Tr") != null && xnAste_sis.Attributes.GetNamedItem("PGAmin") != null)
                {
                    p = false;

                    quota_sisma = xnAste_sis.Attributes.GetNamedItem("Tr").Value;
                    quota_sisma_dinamica = xnAste_sis.Attributes.GetNamedItem("PGAmin").Value;
                }


                foreach (XmlNode xn_2 in xn_shell)
                {
                    XmlNodeList xn_3 = xn_2.SelectNodes("sezione");
                    muro = "10000";
                    if (xn_2.Attributes.GetNamedItem("numero") != null) muro = xn_2.Attributes.GetNamedItem("numero").Value;
                    quota = "0";
                    if (xn_2.Attributes.GetNamedItem("quota") != null) quota = xn_2.Attributes.GetNamedItem("quota").Value;
                    Tsisma_o = "0";
                    // The parser sets only quota, numero and verifica on these muro elements, so
                    // Tsisma_o stays '0' unless the group Tr is available.
                    if (xn_2.Attributes.GetNamedItem("Tr") != null) Tsisma_o = xn_2.Attributes.GetNamedItem("Tr").Value;
                    foreach (XmlNode xn_4 in xn_3)
                    {

                        d = 10000;
                        if (xn_4.SelectSingleNode("coeff_sic") != null) d = func_converti_string_to_db(xn_4.SelectSingleNode("coeff_sic").InnerText);
                        // The minimum runs over every section of every wall; sections without
                        // coeff_sic count as 10000 and cannot become the minimum.
                        if (d < x_min_shell_sld)
                        {
                            x_min_shell_sld = d;
                            log = "";
                            log = log + "<coeff_sic descrizione=\"coefficiente di sicurezza minimo\">" + x_min_shell_sld.ToString() + "</coeff_sic>";
                            log = log + "<muro_num>" + muro + "</muro_num>";
                            log = log + "<quota descrizione=\"quota in metri [m]\">" + quota + "</quota>";
                            if (quota_sisma != "") Tsisma_o = quota_sisma;
                            log = log + "<Tr descrizione=\"periodo di ritorno in anni\">" + Tsisma_o + "</Tr>";
                            s1 = "";
                            if (xn_4.SelectSingleNode("sez") != null) s1 = xn_4.SelectSingleNode("sez").InnerText;
                            log = log + "<sez>" + s1 + "</sez>";
                        }
                    }

                    muro = "";
                    // A wall counts as failed only when its verifica attribute is KO, as set while
                    // parsing from its three OK rows.
                    if (xn_2.Attributes.GetNamedItem("verifica") != null)
                    {
                        muro = xn_2.Attributes.GetNamedItem("verifica").Value;
                        if (muro == "KO")
                        {
                            jj2++;
                        }
                    }

                }

                if (xn_shell.Count > 0) xn_min.InnerXml = log;
                jj = xn_shell.Count;
                muro = "Verificato (";
                // Example: 2 KO walls out of 15 and a minimum of 0.8 give 'NON Ver. 2 su 15 (
                // c.sic 0.8)'; with no KO wall and a minimum of at least 1 it reads 'Verificato (
                // c.sic 1.3)'. With no walls at all the minimum stays 10000.
                if (x_min_shell_sld < 1.0000 || jj2 > 0) muro = "NON Ver. " + jj2.ToString() + " su " + jj + " (";
                muro = muro + " c.sic " + x_min_shell_sld.ToString() + ")";
                (xn_min as XmlElement).SetAttribute("valore", muro);


                xn_5 = xmlDoc.CreateElement("num_muri_NO_VER");
                xn_min.AppendChild(xn_5);
                // num_muri_NO_VER and PGAmin are appended after the InnerXml assignment above, so
                // they follow the details instead of being replaced by them.
                xn_5.InnerText = jj2.ToString() + " su " + xn_shell.Count.ToString();
                (xn_5 as XmlElement).SetAttribute("descrizione", "numero muri non verificati sul totale");




                // PGAmin holds the group attribute text when both Tr and PGAmin were present, and
                // an empty string otherwise.
                xn_5 = xmlDoc.CreateElement("PGAmin");
                xn_min.AppendChild(xn_5);
                xn_5.InnerText = quota_sisma_dinamica ;
                (xn_5 as XmlElement).SetAttribute("descrizione", "");


            #endregion

            #region STATICHE AL PIEDE

            // The static aste summary covers both tables stored in VERIFICA_STATICA_FLESSIONE_aste
            // and rates each section by slim over smax.
            xn_shell = xnAste_statica.SelectNodes("muro");
            xn_min = xmlDoc.CreateElement(xnAste_statica.Name);
            xnT.AppendChild(xn_min);

            muro = "no";
            if (xn_shell.Count > 0) muro = "si";
            (xn_min as XmlElement).SetAttribute("esiste", muro);
            (xn_min as XmlElement).SetAttribute("valore", "non disponibile");
            (xn_min as XmlElement).SetAttribute("nome", "Verifiche Statiche");
            log = "Risultati delle verifiche statiche murature.|";
            (xn_min as XmlElement).SetAttribute("descrizione", log);

            x_min_shell_sld = 10000;
            jj = 0;

            foreach (XmlNode xn_2 in xn_shell)
            {
                XmlNodeList xn_3 = xn_2.SelectNodes("sezione");
                muro = "10000";
                if (xn_2.Attributes.GetNamedItem("numero") != null) muro = xn_2.Attributes.GetNamedItem("numero").Value;
                quota = "0";
                if (xn_2.Attributes.GetNamedItem("quota") != null) quota = xn_2.Attributes.GetNamedItem("quota").Value;
                Tsisma_o = "0";
                if (xn_2.Attributes.GetNamedItem("Tr") != null) Tsisma_o = xn_2.Attributes.GetNamedItem("Tr").Value;
                foreach (XmlNode xn_4 in xn_3)
                {

                    d = 10000;
                    if (xn_4.SelectSingleNode("slim") != null) d = func_converti_string_to_db(xn_4.SelectSingleNode("slim").InnerText);
                    e = 10000;
                    if (xn_4.SelectSingleNode("smax") != null) e = func_converti_string_to_db(xn_4.SelectSingleNode("smax").InnerText);

                    // Example: slim 6 and smax 8 give 0.75, which becomes 'NON VERIFICA ( c.sic
                    // 0.75)'. A missing slim or smax counts as 10000. A zero smax gives Infinity,
                    // or NaN if slim is also zero, and neither is ever taken as the minimum.
                    d = d / e;
                    if (d < x_min_shell_sld)
                    {
                        x_min_shell_sld = d;
                        s1 = "Verifica (";
                        if(x_min_shell_sld<1) s1 = "NON VERIFICA (";
                        
                        s1 = s1 + " c.sic " + Math.Round( x_min_shell_sld,2).ToString() + ")";
                        (xn_min as XmlElement).SetAttribute("valore", s1);

                        log = "";
                        log = log + "<coeff_sic descrizione=\"coefficiente di sicurezza minimo calcolato come s lim/s max\">" + Math.Round( x_min_shell_sld,2) .ToString() + "</coeff_sic>";
                        log = log + "<muro_num>" + muro + "</muro_num>";
                        log = log + "<quota descrizione=\"quota in metri [m]\">" + quota + "</quota>";
                        s1 = "";
                        if (xn_4.SelectSingleNode("sez") != null) s1 = xn_4.SelectSingleNode("sez").InnerText;
                        log = log + "<sez>" + s1 + "</sez>";
                    }
                }

                muro = "";
                // A wall counts once as not verified when any of its sections has a verdict other
                // than exactly OK; the scan stops at the first such section.
                foreach (XmlNode xn_4 in xn_3)
                {
                    if (xn_4.SelectSingleNode("verifica") != null)
                    {
                        muro = xn_4.SelectSingleNode("verifica").InnerText;
                        if ( muro != "OK")
                        {
                            jj++;
                            break;
                        }
                    }
                }


                // The details are reassigned after each wall and hold the worst section found so
                // far, so after the loop they describe the overall minimum.
                if (xn_shell.Count > 0) xn_min.InnerXml = log;

            }

            // The count is added even with no walls, as '0 su 0', because the element is appended
            // outside the loop.
            xn_5 = xmlDoc.CreateElement("num_muri_NO_VER");
            xn_min.AppendChild(xn_5);
            xn_5.InnerText = jj.ToString() + " su " + xn_shell.Count.ToString();
            (xn_5 as XmlElement).SetAttribute("descrizione", "numero muri non verificati sul totale");

            muro = "";
            // A negative minimum adds the note about excessive slenderness; otherwise nota is set
            // to an empty string.
            if (x_min_shell_sld < 0) muro = "c. sic < 0 indica presenza di elementi che non verificano per snellezza eccessiva (lamda>20)";
            (xn_5 as XmlElement).SetAttribute("nota", muro);

            #endregion

            try
            {
                // FileOut is overwritten with the whole document; a failed save only shows a
                // message.
                xmlDoc.Save(FileOut);
            }
            catch
            {
                MessageBox.Show("Impossibile salvare i dati dei tabulati murature.");
            }

            #region go compila
            // PG1_compila runs with RisultatiMurature even when the save above failed.
            PG1_compila("RisultatiMurature");
            #endregion

        }


        #endregion
    }


}
