/*
 * Imports a structural model from a text report whose tables are separated by tabs. The source
 * file is converted into a temporary copy, and one pass over its lines matches section titles and
 * turns each following table into elements of a new INPUT XML document; some tables are also
 * copied as row-and-cell tables under its TABELLE child. While reading, it fills DatiGenerali with
 * seismic, wind and snow values, and gathers material, criterion and section numbers into
 * Materiali, MaterialiMuratura and pipe-terminated key lists. After the pass those keys are
 * resolved against the archive tables already stored in the XML. The resulting materials go both
 * under INPUT/MATERIALI and into the Materiali category of the PG document, together with masonry
 * summary tables, and then both XML files are saved and PG1_compila is called with
 * "Input_DatiGenerali".
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.IO;
using System.Resources;
using System.Text;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Xml;
using System.ComponentModel.Design;
using System.Management;
using Ionic.Zip;

namespace briraDor
{
    public partial class frmMain
    {
        /// <summary>
        /// Runs the whole import with no arguments, reading fileCDS_input and writing
        /// fileCDSxml_Input and fileXML_PG. An error inside a section is shown in a MessageBox and
        /// parsing carries on, so a bad table yields a partial XML rather than an exception. It
        /// rewrites shared state: Materiali is cleared and rebuilt, MaterialiMuratura gains
        /// entries, DatiGenerali fields are overwritten, and ArchivioLegnoCDS and
        /// Progetto_SistemaSismoResistente may be replaced. Every early return happens before
        /// either file is saved, so the files on disk then stay as they were.
        /// </summary>
        private void file_carica_dati_input_daCDS()
        {
            imposta_form("");

            string fileDoc, tfile, s, s1, s2, src;
            // indice is the column offset of a row: 0, or 1 when the row starts with a tab and so
            // splits into an empty first cell. indice1 is reused by each section for its own
            // purpose: records per line, fields per record, a direction flag or a combination
            // count. indice1_ walks the cells of one record.
            int indice, indice1, indice1_, ii, jj;
            Random rndObj;
            StreamReader sr; string lin1, lin2; double x_d; string[] cells = null, cells1 = null; string src1; int cmp, jj1, jj2, kk; double x_t;
            XmlNode nodex, nodex1, nodex2, nodex3, nodex5;
            string fileXMLcds, tpgXML; XmlDeclaration XMLdeclaration; XmlNode rootNode, rootNode1;
            XmlNodeList list; string NomeElem, nomeAtt; int nRows; int nCols; string[] v; string[] stmp;
            XmlDocument xmlDocPG = new XmlDocument();
            XmlNode node_PGrif, node_PGrif1, node_PG_DatiGen, node_PG_Materiali;
            clMateriale locMat; bool AccodaTutto; int kwh;
            clMateriale matTemp; clMaterialeMuratura matMurTemp; string loc_Mat; string num_mat;
            XmlNode node_CAS1, node_CAS2, node_SezCLS; string mat_mur; string mat_FC; string mat_Vm; string mat_filaretture; string mat_filadestre; string filo_inf; string filo_fin; string filo_tmp;
            string mat_Fe;
            List<clMateriale> listMatCA;
            XmlDocument xmlDocMat;
            XmlNode xNode_Mat, xNode_Mat1, xNode_Mat2, elemTabella;
            string mx;
            int i1, i3, ll;
            bool altroSistema;
            string tTipo_Profilo = "";
            // Pipe-terminated key lists are filled while reading element tables and resolved into
            // materials after the loop. For example, walls using shell sections 12 and 15 leave
            // setti_list as "12|15|", and a foundation slab of type t1 with material 7 adds
            // "t1_fondazione_7|" to piastre_list.
            string setti_list = "", piastre_list = "", trave_trave_list = "", trave_piano_list = "", trave_colonna_list = "";
            // DebugMode and AccodaTutto only switch on MessageBox traces: the current title line,
            // or stage markers after the loop. With both false, as set here, nothing extra is
            // shown.
            bool DebugMode = false;

            // file_RTF_txt first converts the source file into cdsinput.dat under DirTmp, and
            // every later read comes from this copy. A false return stops the import before
            // anything else is touched.
            fileDoc = DirTmp + "\\cdsinput.dat";
            if (!file_RTF_txt(fileCDS_input, fileDoc))
            {
                MessageBox.Show("Err: " + fileCDS_input + "\n" + fileDoc);
                return;
            }

            tfile = ""; indice = 0; indice1 = 0; rndObj = new Random();

            // The parser needs the copy itself to exist, so a missing copy ends the import with a
            // warning even when the conversion reported success.
            if (!File.Exists(fileDoc))
            {
                MessageBox.Show("Impossibile leggere il file " + fileDoc, "warning"); return;
            }

            // This reader is opened and released at once; parsing uses the reader created on the
            // next line.
            using (sr = new StreamReader(fileDoc)) { sr.Close(); sr.Dispose(); }
            // This reader stays open through the whole section loop. It is closed near the end of
            // the method, on the path that reaches the saves.
            try { sr = new StreamReader(fileDoc); }
            catch { MessageBox.Show("Impossibile attivare sr :" + fileDoc); }

            // lin1 starts as an empty string rather than null, so the loop below is entered. On
            // that first pass no title matches "", and the read at the bottom of the loop fetches
            // the real first line of the report.
            lin1 = ""; lin2 = ""; x_d = 0; src = ""; cmp = 0; kk = 0; x_t = 50d;
            XmlDocument xmlInput = new XmlDocument();

            fileXMLcds = fileCDSxml_Input;

            // The output document has the root INPUT. Parsed data tables become its direct
            // children, while tables meant for the report are built as tabella/tr/td and added
            // under TABELLE (rootNode1).
            XMLdeclaration = xmlInput.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, null);
            xmlInput.AppendChild(XMLdeclaration);
            rootNode = xmlInput.CreateElement("INPUT"); xmlInput.AppendChild(rootNode);
            rootNode1 = xmlInput.CreateElement("TABELLE"); rootNode.AppendChild(rootNode1);

            tpgXML = ""; NomeElem = ""; nomeAtt = ""; nRows = 0; nCols = 1;

            // tpgXML now holds the PG file path. When the file is missing, inizializza_crea_XmlPG
            // is asked to create it, and the second check stops the import if it still does not
            // exist.
            tpgXML = fileXML_PG;
            if (!File.Exists(tpgXML)) inizializza_crea_XmlPG();
            if (!File.Exists(tpgXML))
            {
                MessageBox.Show("Attenzione! File PG non caricato! \n rif. 1015u"); return;
            }
            else
            {
                // With XmlResolver set to null, Load does not fetch external DTDs or entities
                // named in the file.
                xmlDocPG.XmlResolver = null;
                xmlDocPG.Load(tpgXML);
                // The PG root and its CDS_INPUT child are created when missing. An existing
                // CDS_INPUT is emptied, so each import replaces the previous one instead of
                // appending to it.
                node_PGrif1 = xmlDocPG.SelectSingleNode("PG");
                if (node_PGrif1 == null)
                {
                    node_PGrif1 = xmlDocPG.CreateElement("PG");
                    xmlDocPG.AppendChild(node_PGrif1);
                }
                node_PGrif = node_PGrif1.SelectSingleNode("CDS_INPUT");
                if (node_PGrif == null)
                {
                    node_PGrif = xmlDocPG.CreateElement("CDS_INPUT");
                    node_PGrif1.AppendChild(node_PGrif);
                }
                else
                {
                    node_PGrif.InnerXml = "";
                }

                // Five category nodes are recreated under CDS_INPUT. node_CAS1 is reused, so only
                // Dati_Generali and Materiali keep a handle and get content later; the other three
                // stay empty here.
                node_CAS1 = xmlDocPG.CreateElement("Parametri_Sismici"); node_PGrif.AppendChild(node_CAS1);
                node_PG_DatiGen = xmlDocPG.CreateElement("Dati_Generali"); node_PGrif.AppendChild(node_PG_DatiGen);
                node_PG_Materiali = xmlDocPG.CreateElement("Materiali"); node_PGrif.AppendChild(node_PG_Materiali);
                node_CAS1 = xmlDocPG.CreateElement("Criteri_Progetto"); node_PGrif.AppendChild(node_CAS1);
                node_CAS1 = xmlDocPG.CreateElement("Sezioni"); node_PGrif.AppendChild(node_CAS1);

                // src1 collects masonry material numbers as "|a|b|". The test Contains("|" + x +
                // "|") matches whole entries only, so "1" is not found in "|12|".
                src1 = "|";

                foreach (clMateriale mcl in Materiali) tpgXML = mcl.origine;

                // Materiali is rebuilt from scratch by this import. MaterialiMuratura is not
                // cleared here; an entry is added to it only when find_materiale_muratura returns
                // none for that number.
                Materiali.Clear();

                AccodaTutto = false;
                // Each pass of this loop offers lin1 to every section block in source order. A
                // block whose title matches reads its own lines and, when its table ends, leaves
                // in lin1 the first line that is not a data row. Blocks further down can still
                // match that line in the same pass, but the read at the bottom of the loop then
                // replaces it, so such a title is seen only by blocks placed after the block that
                // stopped on it. A bare break inside a block, outside that block's own inner
                // loops, ends this loop.
                while (lin1 != null)
                {
                    cells = lin1.Split('\t');

                    #region "ARCHIVIO SEZIONI ASTE IN C.A.O."
                    // Every section block has its own try/catch. An exception shows a message
                    // naming the section, and the loop goes on with the next block, which tests
                    // whatever line lin1 held when the error occurred.
                    try
                    {
                        // Title of the section archive ARCHIVIO SEZIONI ASTE IN C.A.O. The line
                        // that follows names the section type, and the type decides how many
                        // sections are printed side by side in each data row.
                        if (lin1.Contains("ARCHIVIO SEZIONI ASTE IN C.A.O."))
                        {
                            if (DebugMode) MessageBox.Show(lin1);

                            nodex = xmlInput.CreateElement("Archivio_Sezioni_CAO"); rootNode.AppendChild(nodex);
                            lin1 = sr.ReadLine();
                            cells = lin1.Split('\t');
                            // The type text sits in the first non-empty of the first two cells;
                            // the first cell is empty when the line starts with a tab. The word
                            // Tipologia is stripped, so "Tipologia Rettangolare" becomes
                            // "Rettangolare".
                            s = cells[0].Trim(); if (s == "") s = cells[1].Trim();
                            s = s.Replace("Tipologia", "").Trim();

                            ((XmlElement)nodex).SetAttribute("tipologia", s);

                            // indice1 is the number of sections per data row: 1 by default, 2 when
                            // the type line has more than three cells, and 3 for any circular type
                            // whatever its cell count.
                            indice1 = 1;
                            if (cells.Length > 3) indice1 = 2;
                            if (s.ToLower().Contains("circolare")) indice1 = 3;

                            // cells1 keeps the column-name row. The two lines after it are
                            // skipped, plus one more for types that are not rectangular, polygonal
                            // or circular, so lin1 ends on the first data row in every case.
                            lin1 = sr.ReadLine();
                            cells1 = lin1.Split('\t');
                            lin1 = sr.ReadLine(); lin1 = sr.ReadLine();
                            if (!s.ToLower().Contains("rettangolare") && !s.ToLower().Contains("poligonale") &&
                                !s.ToLower().Contains("circolare"))
                                lin1 = sr.ReadLine();

                            cells = lin1.Split('\t');
                            // A row that starts with a tab splits into an empty first cell; indice
                            // is then 1 and every positional read is shifted by one. With indice 0
                            // the first cell is data. Almost every section below makes the same
                            // test on its first data row or names row.
                            indice = 0; if (cells[0].Trim() == "") indice = 1;
                            while (true)
                            {
                                indice1_ = indice;
                                nodex1 = xmlInput.CreateElement("sezione"); nodex.AppendChild(nodex1);
                                // nCols is the width of one section record. With one record per
                                // row it is every cell after the offset; with two or three it is
                                // (cells.Length - 1) divided by the count. With 13 cells, offset 1
                                // and three records, nCols is 4 and the records cover cells 1-4,
                                // 5-8 and 9-12.
                                nCols = cells.Length - indice; if (indice1 == 2) nCols = (cells.Length - 1) / 2;
                                if (indice1 == 3) nCols = (cells.Length - 1) / 3;

                                for (ii = indice; ii < nCols + indice; ii++)
                                {
                                    // Header names become attribute names: dots and slashes are
                                    // dropped and spaces become underscores, because XML names may
                                    // not hold spaces or slashes. A header that ends up empty
                                    // means the column is not stored at all.
                                    s = cells1[ii].Trim();
                                    s = s.Replace(".", "");
                                    s = s.Replace(" ", "_");
                                    s = s.Replace("/", "");
                                    if (s != "")
                                    {
                                        ((XmlElement)nodex1).SetAttribute(s, cells[ii].Trim());
                                    }
                                }
                                if (indice1 > 1)
                                {
                                    indice1_ = (cells.Length - 1) / indice1 + indice;
                                    // The second record is created only when its first cell is
                                    // filled, so a last row that holds a single section yields one
                                    // element, not two.
                                    if (cells[nCols + indice].Trim() != "")
                                    {
                                        nodex1 = xmlInput.CreateElement("sezione"); nodex.AppendChild(nodex1);
                                        for (ii = nCols + indice; ii < 2 * nCols + indice; ii++)
                                        {
                                            s = cells1[ii].Trim();
                                            s = s.Replace(".", "");
                                            s = s.Replace(" ", "_");
                                            s = s.Replace("/", "");
                                            if (s != "")
                                            {
                                                ((XmlElement)nodex1).SetAttribute(s, cells[ii].Trim());
                                            }
                                        }
                                    }
                                }
                                if (indice1 > 2)
                                {
                                    indice1_ = (cells.Length - 1) / (indice1 - 1) + indice;
                                    if (cells[2 * nCols + indice].Trim() != "")
                                    {
                                        nodex1 = xmlInput.CreateElement("sezione"); nodex.AppendChild(nodex1);
                                        // The third record runs to the end of the row, so any
                                        // trailing cells beyond three records also land in it.
                                        for (ii = 2 * nCols + indice; ii < cells.Length; ii++)
                                        {
                                            s = cells1[ii].Trim();
                                            s = s.Replace(".", "");
                                            s = s.Replace(" ", "_");
                                            s = s.Replace("/", "");
                                            if (s != "")
                                            {
                                                ((XmlElement)nodex1).SetAttribute(s, cells[ii].Trim());
                                            }
                                        }
                                    }
                                }
                                // The table ends at end of file or at the first line with fewer
                                // than four cells. That line stays in lin1 so the blocks below can
                                // test it as a title.
                                lin1 = sr.ReadLine();
                                if (lin1 == null) { break; }
                                cells = lin1.Split('\t');
                                if (cells == null) { break; }
                                if (cells.Length < 4) { break; }
                            }
                        }
                    }
                    catch (Exception wh_er)
                    {
                        MessageBox.Show("Impossibile leggere i dati di input archivio sezioni c.a.o.\n" + wh_er.Message);
                    }
                    #endregion

                    #region "ARCHIVIO SEZIONI ASTE IN MURATURA"
                    try
                    {
                        // Masonry bar section archive. Unlike the archive above, its columns are
                        // fixed by position, and each row also registers the two masonry materials
                        // it references.
                        if (lin1.Contains("ARCHIVIO SEZIONI ASTE IN MURATURA"))
                        {
                            if (DebugMode) MessageBox.Show(lin1);

                            nodex = xmlInput.CreateElement("Archivio_Sezioni_aste_muratura"); rootNode.AppendChild(nodex);

                            // Lines are skipped up to the units row containing "(cm)", and the
                            // line after it is taken as the first data row. kk caps the search:
                            // kk++ == 20 compares before incrementing, so the 21st line without
                            // "(cm)" also stops the search, and the line after it is taken as
                            // data.
                            kk = 0;
                            while (true)
                            {
                                lin1 = sr.ReadLine();
                                if (lin1 == null) { break; }
                                if (lin1.Contains("(cm)") || (kk++ == 20)) { lin1 = sr.ReadLine(); break; }
                            }
                            // This break sits outside the inner loops, so at end of file it leaves
                            // the main section loop, not just this block.
                            if (lin1 == null) break;
                            cells = lin1.Split('\t');
                            indice = 0; if (cells[0].Trim() == "") indice = 1;
                            while (true)
                            {
                                indice1_ = indice;
                                // A row whose first data cell is blank ends the table. Ten cells
                                // are read strictly by position from the offset; a shorter row
                                // throws, and the catch ends the block.
                                if (cells[indice1_].Trim() != "")
                                {
                                    nodex1 = xmlInput.CreateElement("sezione"); nodex.AppendChild(nodex1);
                                    ((XmlElement)nodex1).SetAttribute("numero", cells[indice1_++].Trim());
                                    ((XmlElement)nodex1).SetAttribute("binf", cells[indice1_++].Trim());
                                    ((XmlElement)nodex1).SetAttribute("bsup", cells[indice1_++].Trim());
                                    ((XmlElement)nodex1).SetAttribute("scost", cells[indice1_++].Trim());
                                    ((XmlElement)nodex1).SetAttribute("hinf", cells[indice1_++].Trim());
                                    ((XmlElement)nodex1).SetAttribute("hsup", cells[indice1_++].Trim());
                                    ((XmlElement)nodex1).SetAttribute("crit_arch_n", cells[indice1_++].Trim());
                                    ((XmlElement)nodex1).SetAttribute("sez_arch_n", cells[indice1_++].Trim());
                                    // The first material number (mat_shinf_n) is added to src1
                                    // once. The second is read into s2 before the index moves on,
                                    // and is added to src1 the same way.
                                    src = cells[indice1_].Trim(); if (!src1.Contains("|" + src + "|")) src1 = src1 + src + "|";
                                    ((XmlElement)nodex1).SetAttribute("mat_shinf_n", cells[indice1_++].Trim());
                                    s2 = cells[indice1_].Trim();

                                    ((XmlElement)nodex1).SetAttribute("mat_shsup_n", cells[indice1_++].Trim());
                                    if (!src1.Contains("|" + s2 + "|")) src1 = src1 + s2 + "|";

                                    // Each material number is registered twice: in Materiali as
                                    // tipo "muratura" for element "asta", and in MaterialiMuratura
                                    // keyed by numero_archivio_CDS. Empty cells and "0" never
                                    // create entries, and a number already present is not added
                                    // again. Two sections sharing material 3 therefore leave one
                                    // entry in each list.
                                    matTemp = clFunctionGen.find_materiale("muratura", src, "", "", ref Materiali);
                                    if (matTemp == null && src != "" && src != "0")
                                    {
                                        matTemp = new clMateriale();
                                        matTemp.num_archivio = src;
                                        matTemp.elemento = "asta";
                                        matTemp.tipo = "muratura";
                                        Materiali.Add(matTemp);
                                    }
                                    matTemp = clFunctionGen.find_materiale("muratura", s2, "", "", ref Materiali);
                                    if (matTemp == null && s2 != "" && s2 != "0")
                                    {
                                        matTemp = new clMateriale();
                                        matTemp.num_archivio = s2;
                                        matTemp.elemento = "asta";
                                        matTemp.tipo = "muratura";
                                        Materiali.Add(matTemp);
                                    }

                                    // A MaterialiMuratura entry starts with only its number. Its
                                    // description and strengths are filled after the loop from the
                                    // three masonry data tables.
                                    matMurTemp = clFunctionGen.find_materiale_muratura("", src, ref MaterialiMuratura);
                                    if (matMurTemp == null && src != "" && src != "0")
                                    {
                                        matMurTemp = new clMaterialeMuratura();
                                        matMurTemp.numero_archivio_CDS = src;
                                        MaterialiMuratura.Add(matMurTemp);
                                    }
                                    matMurTemp = clFunctionGen.find_materiale_muratura("", s2, ref MaterialiMuratura);
                                    if (matMurTemp == null && s2 != "" && s2 != "0")
                                    {
                                        matMurTemp = new clMaterialeMuratura();
                                        matMurTemp.numero_archivio_CDS = s2;
                                        MaterialiMuratura.Add(matMurTemp);
                                    }
                                }
                                else
                                {
                                    break;
                                }

                                lin1 = sr.ReadLine();
                                if (lin1 == null) { break; }
                                cells = lin1.Split('\t');
                                if (cells == null) { break; }
                                if (cells.Length < 4) { break; }
                            }
                        }
                    }
                    catch (Exception wh_er)
                    {
                        MessageBox.Show("Impossibile leggere i dati di input archivio aste muratura.\n" + wh_er.Message);
                    }
                    #endregion

                    #region "ARCHIVIO SEZIONI IN ACCIAIO"
                    try
                    {
                        // Steel section archive. The line after the title picks one of four
                        // layouts: static properties and Eurocode-check pages are left unread, the
                        // material characteristics page is parsed into materiale elements, and any
                        // other line is taken as a section-type title.
                        if (lin1.Contains("ARCHIVIO SEZIONI IN ACCIAIO"))
                        {
                            if (DebugMode) MessageBox.Show(lin1);

                            nodex = xmlInput.CreateElement("Archivio_Sezioni_Acciaio"); rootNode.AppendChild(nodex);
                            // At end of file this break leaves the main loop.
                            lin1 = sr.ReadLine(); if (lin1 == null) { break; }
                            lin2 = lin1;

                            // For the two unread layouts lin1 stays on their title, so only later
                            // blocks in this pass can match it. The rows under them are then
                            // passed over one per loop pass, since no title matches them.
                            if (lin2.Contains("CARATTERISTICHE STATICHE DEI PROFILI")) { }
                            else if (lin2.Contains("DATI PER VERIFICHE EUROCODICE"))
                            {
                            }
                            else if (lin2.Contains("CARATTERISTICHE MATERIALE"))
                            {
                                ((XmlElement)nodex).SetAttribute("caratteristiche_materiale", tTipo_Profilo);
                                // caratteristiche_materiale, set just above, copies whatever
                                // tTipo_Profilo held from an earlier steel table, or "" if there
                                // was none. Two header rows follow: cells1 gets the names and
                                // cells the row below them.
                                lin1 = sr.ReadLine();
                                cells1 = lin1.Split('\t');
                                lin1 = sr.ReadLine();
                                cells = lin1.Split('\t');
                                indice = 0; if (cells[0].Trim() == "") indice = 1;
                                for (ii = 0; ii < Math.Min(cells1.Length, cells.Length); ii++)
                                {
                                    // Where the second header row reads "acciaio" or "profilat" in
                                    // any case, the name above gets it as a suffix; for example,
                                    // "Classe" over "Acciaio" becomes "Classe_Acciaio". The class
                                    // test below relies on that suffix holding "acciaio".
                                    if (cells[ii].Trim().ToLower() == "acciaio" || cells[ii].Trim().ToLower() == "profilat")
                                        cells1[ii] = cells1[ii].Trim() + "_" + cells[ii].Trim();
                                }
                                lin1 = sr.ReadLine();
                                // At end of file right after the headers, the method returns
                                // without saving anything.
                                if (lin1 == null) return;
                                cells = lin1.Split('\t');
                                while (true)
                                {
                                    // Rows of fewer than five cells end this table. Combined with
                                    // the test at the bottom of the loop, which stops below four,
                                    // every row shorter than five cells ends it.
                                    if (cells.Length < 5) break;

                                    indice1_ = indice;
                                    nodex1 = xmlInput.CreateElement("materiale"); nodex.AppendChild(nodex1);
                                    nCols = cells.Length;
                                    for (ii = indice; ii < nCols; ii++)
                                    {
                                        s = cells1[ii].Trim();
                                        s = s.Replace(".", "");
                                        s = s.Replace(" ", "_");
                                        s = s.Replace("/", "");
                                        if (s != "") ((XmlElement)nodex1).SetAttribute(s, cells[ii].Trim());
                                        // Every column whose name contains "acciaio" holds a steel
                                        // class. A class that find_materiale_acciaio does not know
                                        // becomes a clMateriale of tipo "acciaio" and extra
                                        // "carpenteria", whose num_archivio is the row's first
                                        // data cell.
                                        if (s.ToLower().Contains("acciaio"))
                                        {
                                            src = cells[ii].Trim();
                                            matTemp = clFunctionGen.find_materiale_acciaio(src, "acciaio", ref Materiali);
                                            if (matTemp == null)
                                            {
                                                matTemp = new clMateriale();
                                                matTemp.classe = cells[ii].Trim();
                                                matTemp.tipo = "acciaio";
                                                matTemp.extra = "carpenteria";
                                                matTemp.num_archivio = cells[indice].Trim();
                                                Materiali.Add(matTemp);
                                            }
                                        }
                                    }

                                    lin1 = sr.ReadLine();
                                    if (lin1 == null) { break; }
                                    cells = lin1.Split('\t');
                                    if (cells == null) { break; }
                                    if (cells.Length < 4) { break; }
                                }
                            }
                            else
                            {
                                // Any other line is a section-type title. Its first non-empty cell
                                // becomes tTipo_Profilo and the tipologia attribute; a title line
                                // with more than three cells means two sections per data row.
                                cells = lin2.Split('\t');
                                s = cells[0].Trim(); if (s == "") s = cells[1].Trim();
                                tTipo_Profilo = s;
                                ((XmlElement)nodex).SetAttribute("tipologia", tTipo_Profilo);
                                indice1 = 1;
                                if (cells.Length > 3) indice1 = 2;

                                lin1 = sr.ReadLine();
                                if (lin1 == null) { break; }
                                cells1 = lin1.Split('\t');
                                indice = 0; if (cells1[0].Trim() == "") indice = 1;
                                // For a materials title, the fifth column after the offset is
                                // renamed classe_Fe. The steel lookup after the loop reads exactly
                                // this name to get the class of a section's material.
                                if (tTipo_Profilo.ToLower().Contains("materiale")) cells1[indice + 4] = "classe_Fe";

                                // The line right after the column names is skipped; the next read
                                // gives the first data row.
                                lin1 = sr.ReadLine();
                                if (lin1 == null) { break; }

                                lin1 = sr.ReadLine();
                                if (lin1 == null) { break; }

                                cells = lin1.Split('\t');

                                indice = 0; if (cells[0].Trim() == "") indice = 1;

                                // From here on tTipo_Profilo is reused as the element name:
                                // "materiale" when the title contains upper-case MATERIALE,
                                // "sezione" otherwise.
                                s = "sezione"; if (tTipo_Profilo.Contains("MATERIALE")) s = "materiale";
                                tTipo_Profilo = s;
                                while (true)
                                {
                                    indice1_ = indice;
                                    nodex1 = xmlInput.CreateElement(tTipo_Profilo); nodex.AppendChild(nodex1);
                                    // With two records per row, nCols = (cells.Length - 1) / 2
                                    // marks where the second record starts. The first record
                                    // covers indice up to nCols - 1 and the second covers nCols to
                                    // the end. With 15 cells and offset 1, nCols is 7: cells 1-6,
                                    // then 7-14.
                                    nCols = cells.Length; if (indice1 == 2) nCols = (cells.Length - 1) / 2;
                                    for (ii = indice; ii < nCols; ii++)
                                    {
                                        s = cells1[ii].Trim();
                                        s = s.Replace(".", "");
                                        s = s.Replace(" ", "_");
                                        s = s.Replace("/", "");
                                        if (s != "") ((XmlElement)nodex1).SetAttribute(s, cells[ii].Trim());
                                    }
                                    if (indice1 > 1)
                                    {
                                        indice1_ = (cells.Length - 1) / 2;

                                        // The second record is written when either of its first
                                        // two cells is filled.
                                        if (cells[nCols].Trim() != "" || cells[nCols + 1].Trim() != "")
                                        {
                                            nodex1 = xmlInput.CreateElement(tTipo_Profilo); nodex.AppendChild(nodex1);
                                            for (ii = nCols; ii < cells.Length; ii++)
                                            {
                                                s = cells1[ii].Trim();
                                                s = s.Replace(".", "");
                                                s = s.Replace(" ", "_");
                                                s = s.Replace("/", "");
                                                if (s != "")
                                                {
                                                    ((XmlElement)nodex1).SetAttribute(s, cells[ii].Trim());
                                                }
                                            }
                                        }
                                    }
                                    lin1 = sr.ReadLine();
                                    if (lin1 == null) { break; }
                                    cells = lin1.Split('\t');
                                    if (cells == null) { break; }
                                    if (cells.Length < 4) { break; }
                                }
                            }
                        }
                    }
                    catch (Exception wh_er)
                    {
                        MessageBox.Show("Impossibile leggere i dati di input archivio sezioni acciaio\n" + wh_er.Message);
                    }
                    #endregion

                    #region "ARCHIVIO CARATTERISTICHE LEGNO"
                    try
                    {
                        // Timber material characteristics, stored as materiale elements with their
                        // units on the parent element.
                        if (lin1.Contains("CARATTERISTICHE MATERIALE LEGNO"))
                        {
                            if (DebugMode) MessageBox.Show(lin1);

                            nodex = xmlInput.CreateElement("Caratteristiche_Materiale_Legno"); rootNode.AppendChild(nodex);
                            // Four lines after the title are read, and the last holds the column
                            // names (cells). The next line holds the units (cells1): UM_resist
                            // becomes "N/mmq" only when that text occurs there, and UM_gamma
                            // becomes "kg/mc" only when that text occurs; otherwise each is "".
                            lin1 = sr.ReadLine(); if (lin1 == null) { break; }
                            lin1 = sr.ReadLine(); if (lin1 == null) { break; }
                            lin1 = sr.ReadLine(); if (lin1 == null) { break; }
                            lin1 = sr.ReadLine(); if (lin1 == null) { break; }

                            cells = lin1.Split('\t');
                            lin1 = sr.ReadLine(); if (lin1 == null) { break; }
                            cells1 = lin1.Split('\t');

                            s = "N/mmq"; if (!lin1.Contains("N/mmq")) s = "";
                            ((XmlElement)nodex).SetAttribute("UM_resist", s);
                            s = "kg/mc"; if (!lin1.Contains("kg/mc")) s = "";

                            ((XmlElement)nodex).SetAttribute("UM_gamma", s);
                            // The first data row goes into cells1, so in this block cells holds
                            // names and cells1 holds values, the reverse of most blocks. Columns
                            // run to the length of the data row.
                            lin1 = sr.ReadLine(); if (lin1 == null) { break; }
                            cells1 = lin1.Split('\t');
                            indice = 0; if (cells1[0].Trim() == "") indice = 1;
                            while (true)
                            {
                                indice1_ = indice;
                                nodex1 = xmlInput.CreateElement("materiale"); nodex.AppendChild(nodex1);
                                for (ii = indice; ii < cells1.Length; ii++)
                                {
                                    // Fragments of header words that wrap over several lines are
                                    // mapped to fixed names. classe and Mat are the names that the
                                    // timber lookups after the loop read.
                                    s = cells[ii].Trim();
                                    s = s.Replace(".", "");
                                    s = s.Replace(" ", "_");
                                    s = s.Replace("/", "");
                                    s = s.Replace(",", "");
                                    if (s == "ficaz")
                                        s = "classe";
                                    if (s == "zione_del")
                                        s = "classe";
                                    if (s == "di")
                                        s = "classe_serv";
                                    if (s == "Lung")
                                        s = "R_L_spl";
                                    if (s == "di")
                                        s = "classe_serv";
                                    if (s == "Carat")
                                        s = "gamma";
                                    if (s == "Media")
                                        s = "gammaM";
                                    // A second fvk column is ignored once the first has set the
                                    // attribute, so the leftmost fvk value is kept.
                                    if (s == "fvk" && nodex1.Attributes.GetNamedItem("fvk") != null) { } else
                                    {
                                        if (s != "")
                                        {
                                            ((XmlElement)nodex1).SetAttribute(s, cells1[ii].Trim());
                                        }
                                        // classe keeps only the text before the first '/'; for
                                        // example, "C24/xx" becomes "C24", replacing the full
                                        // value written just above.
                                        if (s == "classe")
                                        {
                                            v = cells1[ii].Trim().Split('/');
                                            s1 = v[0];
                                            ((XmlElement)nodex1).SetAttribute(s, s1);
                                        }
                                    }
                                }
                                // Mat must be among the columns. If it is missing, GetNamedItem
                                // returns null, reading Value throws, and the catch ends this
                                // table.
                                src = nodex1.Attributes.GetNamedItem("Mat").Value;
                                matTemp = clFunctionGen.find_materiale("legno", src, "", "", ref Materiali);
                                // An unknown timber number other than "" and "0" becomes a
                                // clMateriale of tipo "legno" for element "asta", carrying the
                                // shortened class when one was found.
                                if (matTemp == null && src != "" && src != "0")
                                {
                                    matTemp = new clMateriale();
                                    matTemp.num_archivio = src;
                                    matTemp.elemento = "asta";
                                    matTemp.tipo = "legno";
                                    if (nodex1.Attributes.GetNamedItem("classe") != null) matTemp.classe = nodex1.Attributes.GetNamedItem("classe").Value;
                                    Materiali.Add(matTemp);
                                }

                                lin1 = sr.ReadLine();
                                if (cells1 == null) { break; }
                                cells1 = lin1.Split('\t');
                                if (cells1.Length < 4) { break; }
                            }
                        }
                    }
                    catch (Exception wh_er)
                    {
                        MessageBox.Show("Impossibile leggere i dati di input archivio caratteristiche materiale legno\n" + wh_er.Message);
                    }
                    #endregion

                    #region "ARCHIVIO CARATTERISTICHE GENERICI"
                    try
                    {
                        // Generic material characteristics, laid out like the timber table: cells
                        // holds names and cells1 holds the current data row.
                        if (lin1.Contains("CARATTERISTICHE MATERIALI GENERICI"))
                        {
                            if (DebugMode) MessageBox.Show(lin1);

                            nodex = xmlInput.CreateElement("Caratteristiche_Materiali_Generici"); rootNode.AppendChild(nodex);
                            // The second line after the title holds the column names and the third
                            // holds the units, whose cell 7 is stored as UM.
                            lin1 = sr.ReadLine(); if (lin1 == null) { break; }
                            lin1 = sr.ReadLine(); if (lin1 == null) { break; }

                            cells = lin1.Split('\t');
                            lin1 = sr.ReadLine(); if (lin1 == null) { break; }
                            cells1 = lin1.Split('\t');
                            s = cells1[7].Trim(); ((XmlElement)nodex).SetAttribute("UM", s);

                            lin1 = sr.ReadLine(); if (lin1 == null) { break; }
                            cells1 = lin1.Split('\t');
                            indice = 0; if (cells1[0].Trim() == "") indice = 1;
                            while (true)
                            {
                                indice1_ = indice;
                                nodex1 = xmlInput.CreateElement("materiale"); nodex.AppendChild(nodex1);
                                for (ii = indice; ii < cells1.Length; ii++)
                                {
                                    s = cells[ii].Trim();
                                    s = s.Replace(".", "");
                                    s = s.Replace(" ", "_");
                                    s = s.Replace("/", "");
                                    s = s.Replace(",", "");
                                    // A name repeated further right gets a distinct name by
                                    // position: "E" beyond column 8 becomes Ec, "fy" beyond 9
                                    // becomes fyc, and "fu" and "EpsU" beyond 10 become fuc and
                                    // EpsUc. With offset 1, an "E" in cell 9 is stored as Ec,
                                    // while one in cell 3 stays E.
                                    if (s == "veri")
                                        s = "verifica";
                                    if (s == "Lung")
                                        s = "R_L_spl";
                                    if (s == "E" && ii > 8)
                                        s = "Ec";
                                    if (s == "fy" && ii > 9)
                                        s = "fyc";
                                    if (s == "fu" && ii > 10)
                                        s = "fuc";
                                    if (s == "EpsU" && ii > 10)
                                        s = "EpsUc";
                                    if (s != "") ((XmlElement)nodex1).SetAttribute(s, cells1[ii].Trim());
                                }

                                lin1 = sr.ReadLine();
                                if (cells1 == null) { break; }
                                cells1 = lin1.Split('\t');
                                if (cells1.Length < 4) { break; }
                            }
                        }
                    }
                    catch (Exception wh_er)
                    {
                        MessageBox.Show("Impossibile leggere i dati di input archivio caratteristiche materiali generici\n" + wh_er.Message);
                    }
                    #endregion

                    #region "ARCHIVIO MATERIALI PIASTRE : MATRICE ELASTICA"
                    try
                    {
                        // Elastic-matrix materials for plates: the title line is followed by a
                        // names row, a units row (cell 10 is stored as UM) and the data rows.
                        if (lin1.Contains("ARCHIVIO MATERIALI PIASTRE: MATRICE ELASTICA"))
                        {
                            if (DebugMode) MessageBox.Show(lin1);

                            nodex = xmlInput.CreateElement("Archivio_materiali_piastre_matrice_elastica"); rootNode.AppendChild(nodex);
                            lin1 = sr.ReadLine(); if (lin1 == null) { break; }

                            cells = lin1.Split('\t');
                            lin1 = sr.ReadLine(); if (lin1 == null) { break; }
                            cells1 = lin1.Split('\t');
                            s = cells1[10].Trim(); ((XmlElement)nodex).SetAttribute("UM", s);

                            lin1 = sr.ReadLine(); if (lin1 == null) { break; }
                            cells1 = lin1.Split('\t');
                            indice = 0; if (cells1[0].Trim() == "") indice = 1;
                            while (true)
                            {
                                indice1_ = indice;
                                nodex1 = xmlInput.CreateElement("materiale"); nodex.AppendChild(nodex1);
                                jj1 = 0;
                                // The names row is one cell shorter than the data rows after the
                                // first column, so once ii passes the offset, data column ii takes
                                // its name from ii - 1. With offset 1, columns 1 and 2 both use
                                // name 1, so column 2's value replaces column 1's when it is
                                // filled, and column 3 uses name 2.
                                for (ii = indice; ii < cells1.Length; ii++)
                                {
                                    if (ii > indice) { jj1 = 1; }
                                    s = cells[ii - jj1].Trim();
                                    s = s.Replace(".", "");
                                    s = s.Replace(" ", "_");
                                    s = s.Replace("/", "");
                                    s = s.Replace(",", "");
                                    s = s.Replace("'", "");
                                    s = s.Replace("*", "");
                                    // The materiale column becomes numero, and apostrophes and
                                    // asterisks are also dropped from names.
                                    if (s.ToLower() == "materiale") s = "numero";

                                    if (s != "" && cells1[ii].Trim() != "") ((XmlElement)nodex1).SetAttribute(s, cells1[ii].Trim());
                                }

                                lin1 = sr.ReadLine();
                                if (cells1 == null) { break; }
                                cells1 = lin1.Split('\t');
                                if (cells1.Length < 4) { break; }
                            }
                        }
                    }
                    catch (Exception wh_er)
                    {
                        MessageBox.Show("Impossibile leggere i dati di input archivio materiali piastre matrice elastica\n" + wh_er.Message);
                    }
                    #endregion

                    #region "ARCHIVIO SEZIONI SHELLS"
                    try
                    {
                        // Shell section archive: a names row, one skipped line, then data rows
                        // held in cells1.
                        if (lin1.Contains("ARCHIVIO SEZIONI SHELLS"))
                        {
                            if (DebugMode) MessageBox.Show(lin1);

                            nodex = xmlInput.CreateElement("Archivio_Sezioni_Shells"); rootNode.AppendChild(nodex);
                            lin1 = sr.ReadLine(); if (lin1 == null) { break; }

                            cells = lin1.Split('\t');
                            lin1 = sr.ReadLine(); if (lin1 == null) { break; }

                            lin1 = sr.ReadLine(); if (lin1 == null) { break; }

                            cells1 = lin1.Split('\t');
                            indice = 0; if (cells1[0].Trim() == "") indice = 1;
                            // kwh is how many more cells a data row has than the names row. It
                            // decides how far later columns are shifted back to find their name.
                            kwh = cells1.Length - cells.Length;
                            while (true)
                            {
                                indice1_ = indice;
                                nodex1 = xmlInput.CreateElement("sezione"); nodex.AppendChild(nodex1);
                                jj1 = 0;
                                for (ii = indice; ii < cells1.Length; ii++)
                                {
                                    // Columns up to offset + 2 use their own name. Later columns
                                    // use the name one cell to the left, and when kwh is 2,
                                    // columns beyond offset + 4 use the name two cells to the
                                    // left. With offset 1 and kwh 2: columns 1-3 use names 1-3,
                                    // columns 4-5 use names 3-4, and column 6 onward uses name 4
                                    // onward. Blank data cells are skipped.
                                    if (ii > indice + 2) { jj1 = 1; }
                                    if (ii > indice + 4 && kwh == 2) jj1 = 2;
                                    if (cells1[ii].Trim() == "") { }
                                    else
                                    {
                                        s = cells[ii - jj1].Trim();
                                        s = s.Replace(".", "");
                                        s = s.Replace(" ", "_");
                                        s = s.Replace("/", "");
                                        s = s.Replace(",", "");
                                        s = s.Replace("'", "");
                                        s = s.Replace("*", "");
                                        // sezione becomes numero and tipo becomes Mat. The wall
                                        // lookup after the loop finds sezione[@numero] here and
                                        // reads its Mat to reach the wall's material.
                                        if (s.ToLower() == "sezione") s = "numero";
                                        if (s.ToLower() == "tipo") s = "Mat";
                                        if (s != "" && cells1[ii].Trim() != "") ((XmlElement)nodex1).SetAttribute(s, cells1[ii].Trim());
                                    }
                                }

                                lin1 = sr.ReadLine();
                                if (cells1 == null) { break; }
                                cells1 = lin1.Split('\t');
                                if (cells1.Length < 4) { break; }
                            }
                        }
                    }
                    catch (Exception wh_er)
                    {
                        MessageBox.Show("Impossibile leggere i dati di input archivio sezioni shells\n" + wh_er.Message);
                    }
                    #endregion

                    #region "ARCHIVIO TIPOLOGIE DI CARICO"
                    try
                    {
                        // Load type archive. Besides the carico data elements, every line read is
                        // also copied verbatim as a row of a report tabella under TABELLE.
                        if (lin1.Contains("ARCHIVIO TIPOLOGIE DI CARICO"))
                        {
                            if (DebugMode) MessageBox.Show(lin1);

                            nodex = xmlInput.CreateElement("Archivio_Tipologie_Carico"); rootNode.AppendChild(nodex);

                            // The tabella gets the title line, with its tabs removed, as titolo.
                            nodex1 = xmlInput.CreateElement("tabella"); rootNode1.AppendChild(nodex1);
                            ((XmlElement)nodex1).SetAttribute("tipo", "archivio tipologie di carico");
                            s = lin1.Replace("\t", "").Trim();
                            ((XmlElement)nodex1).SetAttribute("titolo", s);

                            cells = lin1.Split('\t');
                            // xTabella_add_row appends the split line as one report row, so the
                            // title itself is the first row.
                            xTabella_add_row(nodex1, ref xmlInput, cells);

                            lin1 = sr.ReadLine(); if (lin1 == null) { break; }

                            cells = lin1.Split('\t');
                            xTabella_add_row(nodex1, ref xmlInput, cells);

                            cells1 = lin1.Split('\t');

                            lin1 = sr.ReadLine(); if (lin1 == null) { break; }

                            cells = lin1.Split('\t');
                            xTabella_add_row(nodex1, ref xmlInput, cells);

                            // The second line is a header row. When the third line does not
                            // contain "/mq", it is a second header row: it replaces cells1 and one
                            // more line is read, so the units row is reached either way.
                            if (!lin1.Contains("/mq"))
                            {
                                cells1 = lin1.Split('\t');

                                lin1 = sr.ReadLine(); if (lin1 == null) { break; }
                            }
                            cells = lin1.Split('\t');
                            xTabella_add_row(nodex1, ref xmlInput, cells);

                            // Cell 3 of the units row is stored as UM on the data element;
                            // fincatura then records the row offset.
                            s = cells[3]; ((XmlElement)nodex).SetAttribute("UM", s.Trim());

                            lin1 = sr.ReadLine(); if (lin1 == null) { break; }

                            cells = lin1.Split('\t');
                            xTabella_add_row(nodex1, ref xmlInput, cells);

                            indice = 0; if (cells[0].Trim() == "") indice = 1;
                            ((XmlElement)nodex1).SetAttribute("fincatura", indice.ToString());
                            while (true)
                            {
                                indice1_ = indice;
                                nodex1 = xmlInput.CreateElement("carico"); nodex.AppendChild(nodex1);
                                jj1 = 0;
                                // Each data row becomes a carico element whose attribute names
                                // come from cells1, the last header row read.
                                for (ii = indice; ii < cells.Length; ii++)
                                {
                                    jj1 = 0;
                                    s = cells1[ii - jj1].Trim();
                                    // A "Car." header beyond column 8 is a second column with that
                                    // name and becomes An_car before cleanup; the first one
                                    // becomes numero through the "car" rename.
                                    if (cells1[ii].Trim() == "Car." && ii > 8)
                                        s = "An_car";
                                    s = s.Replace(".", "");
                                    s = s.Replace(" ", "_");
                                    s = s.Replace("/", "");
                                    s = s.Replace(",", "");
                                    s = s.Replace("'", "");
                                    s = s.Replace("*", "");
                                    if (s.ToLower() == "car") s = "numero";
                                    if (s.ToLower() == "strut") s = "peso_p";
                                    if (s.ToLower() == "nonstru") s = "permanente";
                                    if (s.ToLower() == "bile") s = "variabile";
                                    if (s.ToLower() == "destinaz") s = "dest_uso";
                                    if (s.ToLower() == "car") s = "anal_car_num";
                                    if (s.ToLower().Contains("descr"))
                                        s = "descrizione";
                                    if (s != "" && cells[ii].Trim() != "") ((XmlElement)nodex1).SetAttribute(s, cells[ii].Trim());
                                    // A column whose name contains psi also sets descrizione from
                                    // the next cell, so the text after the psi column is stored as
                                    // the description.
                                    if (s.ToLower().Contains("psi"))
                                        ((XmlElement)nodex1).SetAttribute("descrizione", cells[ii + 1].Trim());

                                }

                                lin1 = sr.ReadLine();
                                if (cells == null) { break; }
                                cells = lin1.Split('\t');
                                if (cells.Length < 4) { break; }
                                xTabella_add_row(nodex1, ref xmlInput, cells);
                            }
                        }
                    }
                    catch (Exception wh_er)
                    {
                        MessageBox.Show("Impossibile leggere i dati di input archivio tipologie di carico\n" + wh_er.Message);
                    }
                    #endregion

                    #region "ARCHIVIO CRITERI DI PROGETTO"
                    try
                    {
                        // Design criteria tables. Several can follow one another; each becomes a
                        // Criteri_Progetto element, whose elementi attribute names its kind, plus
                        // a report tabella.
                        if (lin1.Contains("CRITERI DI PROGETTO"))
                        {
                            if (DebugMode) MessageBox.Show(lin1);

                            nodex = xmlInput.CreateElement("Criteri_Progetto"); rootNode.AppendChild(nodex);

                            nodex1 = xmlInput.CreateElement("tabella"); rootNode1.AppendChild(nodex1);
                            ((XmlElement)nodex1).SetAttribute("tipo", "criteri di progetto");
                            s = lin1.Replace("\t", "").Trim();
                            ((XmlElement)nodex1).SetAttribute("titolo", s);

                            lin1 = sr.ReadLine(); if (lin1 == null) { break; }

                            cells = lin1.Split('\t');
                            xTabella_add_row(nodex1, ref xmlInput, cells);

                            // The subtitle on the next line names the kind: its second cell, or
                            // its third when the line starts with a tab. Text matching
                            // STATILIMITEULTIMIEDIESERCIZIO once spaces are removed becomes
                            // Criteri_SLU_SLE, and any mention of opensees becomes OPENSEES.
                            src = cells[1];
                            if (cells[0].Trim() == "") src = cells[2];
                            if (lin1.Replace(" ", "").Contains("STATILIMITEULTIMIEDIESERCIZIO"))
                                src = "Criteri_SLU_SLE";
                            if (lin1.ToLower().Contains("opensees")) src = "OPENSEES";

                            ((XmlElement)nodex1).SetAttribute("tipotab", src);
                            // A Winkler-constant subtitle marks a geotechnical table. After a
                            // names row (cells1) and a units row whose cell 1 is UM, each data row
                            // holds up to three criteria of three fields each.
                            if (lin1.Contains("COSTANTE WINKLER"))
                            {
                                src = "geotecnica";
                                ((XmlElement)nodex1).SetAttribute("tipotab", src);
                                indice1 = 3;
                                ((XmlElement)nodex).SetAttribute("elementi", src.Trim());
                                ((XmlElement)nodex1).SetAttribute("elementi", src.Trim());

                                lin1 = sr.ReadLine();
                                cells1 = lin1.Split('\t');
                                xTabella_add_row(nodex1, ref xmlInput, cells1);

                                lin1 = sr.ReadLine();
                                cells = lin1.Split('\t');
                                xTabella_add_row(nodex1, ref xmlInput, cells);

                                s = cells[1]; ((XmlElement)nodex).SetAttribute("UM", s.Trim());

                                lin1 = sr.ReadLine();

                                cells = lin1.Split('\t');
                                xTabella_add_row(nodex1, ref xmlInput, cells);

                                indice = 0; if (cells[0].Trim() == "") indice = 1;
                                ((XmlElement)nodex1).SetAttribute("fincatura", indice.ToString());
                                while (true)
                                {
                                    // Record ii of a row starts at indice + 4 × ii and is written
                                    // only when that cell is filled. Its three values are the
                                    // cells after it, and its names are cells1 from 2 × indice on.
                                    // With offset 1, the checked cells are 1, 5 and 9, and the
                                    // values are cells 2-4, 6-8 and 10-12, all named from
                                    // cells1[2..4].
                                    for (ii = 0; ii < 3; ii++)
                                    {
                                        indice1_ = indice + 4 * ii;
                                        if (cells[indice1_].Trim() != "")
                                        {
                                            nodex1 = xmlInput.CreateElement("criterio"); nodex.AppendChild(nodex1);
                                            for (jj = indice; jj < indice + indice1; jj++)
                                            {
                                                s = cells1[jj + indice].Trim();
                                                s = s.Replace(".", "");
                                                s = s.Replace(" ", "_");
                                                s = s.Replace("/", "");
                                                s = s.Replace(",", "");
                                                s = s.Replace("'", "");
                                                s = s.Replace("*", "");
                                                if (s != "") ((XmlElement)nodex1).SetAttribute(s, cells[jj + indice1_].Trim());
                                            }
                                        }
                                    }
                                    lin1 = sr.ReadLine();
                                    if (lin1 == null) { break; }
                                    if (cells == null) { break; }
                                    cells = lin1.Split('\t');
                                    if (cells.Length < 4) { break; }
                                    xTabella_add_row(nodex1, ref xmlInput, cells);
                                }
                            }
                            else
                            {
                                // For other kinds, the trimmed subtitle is stored as elementi. The
                                // materials stage looks criteria up by elementi 'CARATTERISTICHE
                                // DEL MATERIALE' and 'Criteri_SLU_SLE', so those texts must match
                                // exactly.
                                tTipo_Profilo = src.Trim();
                                ((XmlElement)nodex).SetAttribute("elementi", tTipo_Profilo);

                                lin1 = sr.ReadLine();
                                cells1 = lin1.Split('\t');
                                xTabella_add_row(nodex1, ref xmlInput, cells1);

                                lin1 = sr.ReadLine();
                                cells = lin1.Split('\t');
                                xTabella_add_row(nodex1, ref xmlInput, cells);

                                // When the second header row is not a dashed rule, each name
                                // except those containing mod, gamma or elem gets the cell below
                                // it as a suffix, and %, "--", dots and "/cmq" are cleaned out.
                                // The materials stage reads Classe_CLS, Classe_Acciaio, Crit_Nro,
                                // Cri, fck and fyk from these criteria, so the merged names must
                                // come out in that form.
                                if (!lin1.Contains("-----------") && tTipo_Profilo != "OPENSEES")
                                {
                                    for (ii = 0; ii < Math.Min(cells1.Length, cells.Length); ii++)
                                    {
                                        if (!cells1[ii].ToLower().Contains("mod") && !cells1[ii].ToLower().Contains("gamma") && !cells1[ii].ToLower().Contains("elem"))
                                            cells1[ii] = cells1[ii].Trim() + "_" + cells[ii].Trim();
                                        cells1[ii] = cells1[ii].Replace("%", "perc");
                                        cells1[ii] = cells1[ii].Replace("--", "");
                                        cells1[ii] = cells1[ii].Replace(".", "");
                                        cells1[ii] = cells1[ii].Replace("/cmq", "");
                                        if (cells[ii].Contains("N/")) src = cells[ii];
                                        if (cells[ii].Contains("kg/cmq")) src = cells[ii];
                                    }
                                }
                                // OpenSees tables use 26 fixed names instead of their printed
                                // headers. Columns beyond these are not stored, since the loop
                                // stops at the shorter of names and cells.
                                if (tTipo_Profilo == "OPENSEES")
                                {
                                    cells1 = new string[26];

                                    cells1[0] = "Crit_Nro";
                                    cells1[1] = "Tipo_Elem";
                                    cells1[2] = "tipo_CLS";
                                    cells1[3] = "Tipo_Acc";
                                    cells1[4] = "fcm";
                                    cells1[5] = "fcr";
                                    cells1[6] = "fct";
                                    cells1[7] = "fct0";
                                    cells1[8] = "fsm";
                                    cells1[9] = "Ect";
                                    cells1[10] = "Es";
                                    cells1[11] = "ec0";
                                    cells1[12] = "ecu";
                                    cells1[13] = "ect0";
                                    cells1[14] = "ectu";
                                    cells1[15] = "eyu";
                                    cells1[16] = "Lamda";
                                    cells1[17] = "Beta";
                                    cells1[18] = "Cincr_b";
                                    cells1[19] = "Cincr_a1";
                                    cells1[20] = "Cincr_a2";
                                    cells1[21] = "Cincr_a3";
                                    cells1[22] = "Cincr_a4";
                                    cells1[23] = "Par_R0";
                                    cells1[24] = "Param_cR1";
                                    cells1[25] = "Param_cR2";

                                }

                                // The units come from the second header row. The checks run
                                // kg/cmq, then daN/cmq, then N/mmq, and the last match wins. With
                                // no match, src keeps the last value it was given above.
                                if (lin1.Contains("kg/cmq")) src = "kg/cmq";
                                if (lin1.Contains("daN/cmq")) src = "daN/cmq";
                                if (lin1.Contains("N/mmq")) src = "N/mmq";
                                ((XmlElement)nodex).SetAttribute("UM", src.Trim());

                                lin1 = sr.ReadLine();
                                cells = lin1.Split('\t');
                                xTabella_add_row(nodex1, ref xmlInput, cells);

                                indice = 0; if (cells[0].Trim() == "") indice = 1;
                                ((XmlElement)nodex1).SetAttribute("fincatura", indice.ToString());
                                while (true)
                                {
                                    indice1_ = indice;
                                    nodex1 = xmlInput.CreateElement("criterio"); nodex.AppendChild(nodex1);
                                    jj1 = 0;
                                    // Each data row becomes one criterio. Columns run to the
                                    // shorter of names and cells, and blank names or values are
                                    // skipped.
                                    for (ii = indice; ii < Math.Min(cells1.Length, cells.Length); ii++)
                                    {
                                        jj1 = 0;
                                        s = cells1[ii - jj1].Trim();
                                        if (s.Trim() == "") { }
                                        else
                                        {
                                            s = s.Replace(".", "");
                                            s = s.Replace(" ", "_");
                                            s = s.Replace("/", "");
                                            s = s.Replace(",", "");
                                            s = s.Replace("'", "");
                                            s = s.Replace("*", "");
                                            // Parentheses are removed and & becomes e, because
                                            // neither may appear in an XML name and SetAttribute
                                            // would otherwise throw and end the table.
                                            s = s.Replace("(", "");
                                            s = s.Replace(")", "");
                                            s = s.Replace("&", "e");

                                            if (s != "" && cells[ii].Trim() != "") ((XmlElement)nodex1).SetAttribute(s, cells[ii].Trim());
                                        }
                                    }

                                    lin1 = sr.ReadLine();
                                    if (cells == null) { break; }
                                    cells = lin1.Split('\t');
                                    // The row is copied to the report before the length test, so
                                    // the short line that ends the table also appears as the
                                    // report's last row.
                                    xTabella_add_row(nodex1, ref xmlInput, cells);
                                    if (cells.Length < 4) { break; }
                                }
                            }
                        }
                    }
                    catch (Exception wh_er)
                    {
                        MessageBox.Show("Impossibile leggere i dati di input criteri di progetto\n" + wh_er.Message);
                    }
                    #endregion

                    #region "MATERIALE ELEMENTI SHELL in c.a."
                    try
                    {
                        // Reinforced-concrete shell materials. The subtitle on the next line
                        // chooses between a characteristics table and a calculation-criteria
                        // table.
                        if (lin1.Contains("MATERIALI SHELL IN C.A."))
                        {
                            if (DebugMode) MessageBox.Show(lin1);
                            nodex1 = xmlInput.CreateElement("tabella"); rootNode1.AppendChild(nodex1);
                            ((XmlElement)nodex1).SetAttribute("tipo", "criteri di progetto");
                            s = lin1.Replace("\t", "").Trim();
                            ((XmlElement)nodex1).SetAttribute("titolo", s);

                            // This element is not attached to INPUT; each subtable below creates
                            // and attaches its own element.
                            nodex = xmlInput.CreateElement("Archivio_Materiali_Shells_CA");
                            lin1 = sr.ReadLine();

                            cells = lin1.Split('\t');
                            xTabella_add_row(nodex1, ref xmlInput, cells);

                            // Characteristics table: a names row, a second row with units, then
                            // data rows that become materiale elements under
                            // Archivio_Materiali_Shells_CA_caratterisiche.
                            if (lin1.Contains("CARATTERISTICHE"))
                            {
                                ((XmlElement)nodex1).SetAttribute("tipotab", "shell_caratteristiche");
                                ((XmlElement)nodex1).SetAttribute("autofit", "page");
                                nodex = xmlInput.CreateElement("Archivio_Materiali_Shells_CA_caratterisiche"); rootNode.AppendChild(nodex);

                                lin1 = sr.ReadLine();

                                cells1 = lin1.Split('\t');
                                xTabella_add_row(nodex1, ref xmlInput, cells1);

                                lin1 = sr.ReadLine();

                                cells = lin1.Split('\t');
                                xTabella_add_row(nodex1, ref xmlInput, cells);

                                indice = 0; if (cells[0].Trim() == "") indice = 1;
                                ((XmlElement)nodex1).SetAttribute("fincatura", indice.ToString());
                                // UM is the fifth cell after the offset in the second header row.
                                s = cells[indice + 4];
                                s = s.Trim();
                                ((XmlElement)nodex).SetAttribute("UM", s);

                                // Names get the cell below as a suffix, except where that cell
                                // holds the unit or "(cm)". Any name containing Mat becomes
                                // numero. The wall, plate and shell lookups after the loop find
                                // materiale[@numero] here and read Classe_CLS, Classe_Acciaio,
                                // Tipo_Ambiente, Tipo_Armatura, Setti and Piastre.
                                for (ii = 0; ii < Math.Min(cells1.Length, cells.Length); ii++)
                                {
                                    if (!cells[ii].Contains(s) && !cells[ii].Contains("(cm)")) cells1[ii] = cells1[ii].Trim() + "_" + cells[ii].Trim();
                                    if (cells1[ii].Contains("Mat")) cells1[ii] = "numero";
                                }
                                lin1 = sr.ReadLine();

                                cells = lin1.Split('\t');
                                xTabella_add_row(nodex1, ref xmlInput, cells);
                                while (true)
                                {
                                    indice1_ = indice;
                                    nodex1 = xmlInput.CreateElement("materiale"); nodex.AppendChild(nodex1);
                                    jj1 = 0;
                                    for (ii = indice; ii < cells.Length; ii++)
                                    {
                                        s = cells1[ii - jj1].Trim();
                                        s = s.Replace(".", "");
                                        s = s.Replace(" ", "_");
                                        s = s.Replace("/", "");
                                        s = s.Replace("-", "");
                                        s = s.Replace(",", "");
                                        s = s.Replace("'", "");
                                        s = s.Replace("*", "");
                                        if (cells[ii].Trim().ToLower() == "SHela") cells[ii] = "SHELL";
                                        if (s.ToLower() == "materiale") s = "numero";
                                        if (s != "" && cells[ii].Trim() != "") ((XmlElement)nodex1).SetAttribute(s, cells[ii].Trim());
                                    }
                                    lin1 = sr.ReadLine();

                                    if (cells == null) { break; }
                                    cells = lin1.Split('\t');
                                    if (cells.Length < 4) { break; }
                                    xTabella_add_row(nodex1, ref xmlInput, cells);
                                }
                            }
                            // Criteria table. It is reached either straight from the subtitle or
                            // from the line that ended the characteristics table above.
                            if (lin1.Contains("C R I T E R I   P E R   I L   C A L C O L O "))
                            {
                                try
                                {
                                    ((XmlElement)nodex1).SetAttribute("tipotab", "shell_criteri");
                                    nodex = xmlInput.CreateElement("Archivio_Materiali_Shells_CA_Criteri_SLU_SLE"); rootNode.AppendChild(nodex);

                                    lin1 = sr.ReadLine();

                                    cells1 = lin1.Split('\t');
                                    xTabella_add_row(nodex1, ref xmlInput, cells1);

                                    lin1 = sr.ReadLine();

                                    cells = lin1.Split('\t');
                                    xTabella_add_row(nodex1, ref xmlInput, cells);

                                    indice = 0; if (cells[0].Trim() == "") indice = 1;
                                    ((XmlElement)nodex1).SetAttribute("fincatura", indice.ToString());
                                    // UM is the third cell after the offset in the second header
                                    // row, with dashes removed.
                                    s = cells[indice + 2];
                                    s = s.Replace("-", "");
                                    s = s.Trim();
                                    ((XmlElement)nodex).SetAttribute("UM", s);

                                    jj1 = 0;
                                    // Columns named exactly Spo are renamed in order Spo_rar,
                                    // Spo_fre, Spo_per and Spo_vis; At and Mt become At_Ac and
                                    // Mt_Mtu. A fifth Spo column would index past the four
                                    // suffixes, and the inner catch would end this table.
                                    cells = new string[4];
                                    cells[0] = "rar"; cells[1] = "fre"; cells[2] = "per"; cells[3] = "vis";

                                    for (ii = 0; ii < cells1.Length; ii++)
                                    {
                                        if (cells1[ii] == "Spo") cells1[ii] = cells1[ii].Trim() + "_" + cells[jj1++].Trim();
                                        if (cells1[ii] == "At") cells1[ii] = "At_Ac";
                                        if (cells1[ii] == "Mt") cells1[ii] = "Mt_Mtu";
                                    }

                                    lin1 = sr.ReadLine();

                                    cells = lin1.Split('\t');
                                    xTabella_add_row(nodex1, ref xmlInput, cells);

                                    while (true)
                                    {
                                        indice1_ = indice;
                                        nodex1 = xmlInput.CreateElement("materiale"); nodex.AppendChild(nodex1);
                                        jj1 = 0;
                                        for (ii = indice; ii < cells.Length; ii++)
                                        {
                                            s = cells1[ii - jj1].Trim();
                                            s = s.Replace(".", "");
                                            s = s.Replace(" ", "_");
                                            s = s.Replace("/", "");
                                            s = s.Replace(",", "");
                                            s = s.Replace("'", "");
                                            s = s.Replace("*", "");
                                            // sezione becomes numero. The lookups after the loop
                                            // find rows here by the Cri column and read fck and
                                            // fyk.
                                            if (s.ToLower() == "sezione") s = "numero";
                                            if (cells[ii].Trim().ToLower() == "SHela") cells[ii] = "SHELL";
                                            if (s != "" && cells[ii].Trim() != "") ((XmlElement)nodex1).SetAttribute(s, cells[ii].Trim());
                                        }
                                        lin1 = sr.ReadLine();
                                        if (cells == null) { break; }
                                        cells = lin1.Split('\t');
                                        if (cells.Length < 4) { break; }
                                        xTabella_add_row(nodex1, ref xmlInput, cells);
                                    }

                                }
                                catch (Exception wh_er)
                                {
                                    MessageBox.Show("Impossibile leggere i dati di input archivio materiali shells c.a. : Criteri CALCOLO \n" + wh_er.Message);
                                }
                            }

                        }
                    }
                    catch (Exception wh_er)
                    {
                        MessageBox.Show("Impossibile leggere i dati di input archivio materiali shells c.a.\n" + wh_er.Message);
                    }
                    #endregion

                    #region MURATURE
                    try
                    {
                        // First masonry data table, titled 1/2 or 1/3: a skipped line, a names row
                        // (cells), a units row whose cell 3 becomes UM, then data rows in cells1.
                        if (lin1.Contains("DATI MASCHI MURARI 1/2") || lin1.Contains("DATI MASCHI MURARI 1/3"))
                        {
                            if (DebugMode) MessageBox.Show(lin1);

                            nodex = xmlInput.CreateElement("Dati_Maschi_Murari_1"); rootNode.AppendChild(nodex);
                            lin1 = sr.ReadLine();
                            lin1 = sr.ReadLine();

                            cells = lin1.Split('\t');
                            lin1 = sr.ReadLine();
                            cells1 = lin1.Split('\t');
                            s = cells1[3]; ((XmlElement)nodex).SetAttribute("UM", s.Trim());

                            lin1 = sr.ReadLine();
                            cells1 = lin1.Split('\t');
                            indice = 0; if (cells1[0].Trim() == "") indice = 1;

                            while (true)
                            {
                                indice1_ = indice;
                                nodex1 = xmlInput.CreateElement("muratura"); nodex.AppendChild(nodex1);
                                jj1 = 0;
                                for (ii = indice; ii < cells1.Length; ii++)
                                {
                                    jj1 = 0;
                                    s = cells[ii - jj1].Trim();
                                    s = s.Replace(".", "");
                                    s = s.Replace(" ", "_");
                                    s = s.Replace("/", "");
                                    s = s.Replace(",", "");
                                    s = s.Replace("'", "");
                                    s = s.Replace(":", "");
                                    s = s.Replace("*", "");
                                    // Short header words are mapped to names with prefixes, frp_
                                    // and cam_ for the two reinforcement groups. mat becomes
                                    // numero, the key used by every masonry lookup after the loop.
                                    if (s.ToLower() == "mat") s = "numero";
                                    if (s.ToLower() == "re") s = "frp_rete";
                                    if (s.ToLower() == "eul") s = "frp_eul_perc";
                                    if (s.ToLower() == "descrizione") s = "frp_descrizione";
                                    if (s.ToLower() == "tipofibra") s = "frp_tipofibra";
                                    if (s.ToLower() == "gram") s = "frp_gram";
                                    if (s.ToLower() == "magl") s = "frp_magl";
                                    if (s.ToLower() == "traz") s = "frp_traz";
                                    if (s.ToLower() == "sner") s = "cam_sner";
                                    if (s.ToLower() == "rott") s = "cam_rott";
                                    if (s.ToLower() == "nm") s = "cam_nmp";
                                    if (s.ToLower() == "sp") s = "cam_sp";
                                    if (s.ToLower() == "larg") s = "cam_larg";
                                    if (s.ToLower() == "intx") s = "cam_intX";
                                    if (s.ToLower() == "inty") s = "cam_intY";
                                    if (s != "") ((XmlElement)nodex1).SetAttribute(s, cells1[ii].Trim());
                                }
                                lin1 = sr.ReadLine();
                                if (cells1 == null) { break; }
                                cells1 = lin1.Split('\t');
                                if (cells1.Length < 4) { break; }
                            }
                        }
                    }
                    catch (Exception wh_er)
                    {
                        MessageBox.Show("Impossibile leggere i dati di input - dati maschi murati 1/2.\n" + wh_er.Message);
                    }

                    try
                    {
                        // Middle masonry table (2/3), the correction coefficients. It yields both
                        // muratura data elements and a report tabella named
                        // archivio_materiali_muratura_23 with a fixed title.
                        if (lin1.Contains("DATI MASCHI MURARI 2/3"))
                        {
                            if (DebugMode) MessageBox.Show(lin1);

                            nodex = xmlInput.CreateElement("Dati_Maschi_Murari_2_3"); rootNode.AppendChild(nodex);

                            nodex1 = xmlInput.CreateElement("tabella"); rootNode1.AppendChild(nodex1);
                            s = lin1.Replace("\t", "");
                            ((XmlElement)nodex1).SetAttribute("tipo", "archivio_materiali_muratura");
                            ((XmlElement)nodex1).SetAttribute("nome", "archivio_materiali_muratura_23");

                            ((XmlElement)nodex1).SetAttribute("titolo", "COEFFICIENTI CORRETTIVI DEL MATERIALE DI BASE DI MURATURE ESISTENTI ");
                            nodex2 = xmlInput.CreateElement("tr"); nodex1.AppendChild(nodex2);
                            nodex3 = xmlInput.CreateElement("td"); nodex2.AppendChild(nodex3);
                            // The first report row is one bold cell holding the title line, merged
                            // across the row.
                            nodex3.InnerText = s; ((XmlElement)nodex3).SetAttribute("font", "bold"); ((XmlElement)nodex3).SetAttribute("size", "12"); ((XmlElement)nodex3).SetAttribute("merge", "100");

                            lin1 = sr.ReadLine();
                            cells1 = lin1.Split('\t');
                            cells = lin1.Split('\t');

                            indice = 0; if (cells1[0].Trim() == "") indice = 1;
                            ((XmlElement)nodex1).SetAttribute("fincatura", indice.ToString());
                            nodex2 = xmlInput.CreateElement("tr"); nodex1.AppendChild(nodex2);
                            // The line after the title becomes a report row made of its non-blank
                            // cells. The last cell created then gets merge 100; if no cell was
                            // created, the title cell gets it.
                            for (jj1 = indice; jj1 < cells1.Length; jj1++)
                            {
                                if (cells1[jj1].Trim() != "")
                                {
                                    nodex3 = xmlInput.CreateElement("td"); nodex2.AppendChild(nodex3);
                                    nodex3.InnerText = cells1[jj1].Trim();
                                }
                            }
                            ((XmlElement)nodex3).SetAttribute("merge", "100");

                            // One or two more header lines are read: two when the row offset is 0,
                            // one when it is 1. The first of them gives the base names (cells),
                            // and each line is also added to the report.
                            for (jj = indice; jj < 2; jj++)
                            {
                                lin1 = sr.ReadLine(); if (lin1 == null) { break; }
                                if (jj == indice)
                                {
                                    cells = lin1.Split('\t');
                                }
                                cells1 = lin1.Split('\t');

                                nodex2 = xmlInput.CreateElement("tr"); nodex1.AppendChild(nodex2);
                                for (jj1 = indice; jj1 < cells1.Length; jj1++)
                                {
                                    if (cells1[jj1].Trim() != "")
                                    {
                                        nodex3 = xmlInput.CreateElement("td"); nodex2.AppendChild(nodex3);
                                        nodex3.InnerText = cells1[jj1].Trim();
                                    }
                                }
                            }
                            // When the last header line read contains "Mat.", one more line is
                            // read, and that line becomes the second name row.
                            if (lin1.Contains("Mat.")) lin1 = sr.ReadLine();
                            cells1 = lin1.Split('\t');

                            indice = 0; if (cells1[0].Trim() == "") indice = 1;

                            // Base names are joined with the cell below and cleaned. For example,
                            // "Malta" over "Buona" gives Malta_Buona, which the coefficient
                            // summary table reads. "(" becomes "_", ")" and colons vanish, and any
                            // name starting with mat_ becomes numero.
                            for (jj2 = indice; jj2 < cells.Length; jj2++)
                            {
                                if (cells[jj2].Trim() != "" && cells[jj2].Trim() != ":")
                                {
                                    cells[jj2] = cells[jj2].Trim() + "_" + cells1[jj2].Trim();
                                    cells[jj2] = cells[jj2].Replace(".", "");
                                    cells[jj2] = cells[jj2].Replace("(", "_");
                                    cells[jj2] = cells[jj2].Replace(")", "");
                                    cells[jj2] = cells[jj2].Replace(":", "");
                                    if (cells[jj2].ToLower().StartsWith("mat_")) cells[jj2] = "numero";
                                }
                            }

                            lin1 = sr.ReadLine(); if (cells1 == null) { break; }
                            cells1 = lin1.Split('\t');
                            while (true)
                            {
                                nodex2 = xmlInput.CreateElement("tr"); nodex1.AppendChild(nodex2);
                                nodex5 = xmlInput.CreateElement("muratura"); nodex.AppendChild(nodex5);
                                for (jj1 = 0; jj1 < cells1.Length; jj1++)
                                {
                                    // Columns whose joined name is longer than 20 characters are
                                    // left out of both the report row and the data element.
                                    if (cells[jj1].Length > 20) { }
                                    else
                                    {
                                        if (cells1[jj1].Trim() != "" && cells1[jj1].Trim() != ":")
                                        {
                                            nodex3 = xmlInput.CreateElement("td"); nodex2.AppendChild(nodex3);
                                            // Slashes in values become dashes, in the report cell
                                            // and in the attribute alike. Blank and ":" cells are
                                            // skipped.
                                            nodex3.InnerText = cells1[jj1].Replace("/", "-").Trim();

                                        }

                                        // Attribute names come from the joined headers with spaces
                                        // turned into "_". A value is stored only when its name is
                                        // neither blank nor ":".
                                        if (cells[jj1].Trim() != "" && cells[jj1].Trim() != ":") ((XmlElement)nodex5).SetAttribute(cells[jj1].Trim().Replace(" ", "_"), cells1[jj1].Replace("/", "-").Trim());

                                    }
                                }
                                indice1_ = indice;
                                jj1 = 0;
                                lin1 = sr.ReadLine();
                                if (cells1 == null) break;
                                cells1 = lin1.Split('\t');
                                if (cells1.Length < 4) break;
                            }
                        }
                    }
                    catch (Exception wh_er)
                    {
                        MessageBox.Show("Impossibile leggere i dati di input - dati maschi murati 2/3.\n" + wh_er.Message);
                    }

                    try
                    {
                        // Last masonry table (2/2 or 3/3): reinforcement and mechanical data, laid
                        // out like the first table.
                        if (lin1.Contains("DATI MASCHI MURARI 2/2") || lin1.Contains("DATI MASCHI MURARI 3/3"))
                        {
                            if (DebugMode) MessageBox.Show(lin1);

                            nodex = xmlInput.CreateElement("Dati_Maschi_Murari_3"); rootNode.AppendChild(nodex);
                            lin1 = sr.ReadLine();
                            lin1 = sr.ReadLine();

                            cells = lin1.Split('\t');
                            lin1 = sr.ReadLine();
                            cells1 = lin1.Split('\t');

                            // UM is kg/cmq when the units row contains it, else N/mmq when that is
                            // present, else empty.
                            s = "";
                            if (lin1.Contains("N/mmq")) s = "N/mmq";
                            if (lin1.Contains("kg/cmq")) s = "kg/cmq"; ((XmlElement)nodex).SetAttribute("UM", s.Trim());

                            // Names containing classe get the cell below as a suffix, so two class
                            // columns stay distinct.
                            for (ii = 0; ii < cells1.Length; ii++)
                            {
                                if (cells[ii].ToLower().Contains("classe")) cells[ii] = cells[ii].Trim() + "_" + cells1[ii].Trim();
                            }

                            lin1 = sr.ReadLine();
                            cells1 = lin1.Split('\t');
                            indice = 0; if (cells1[0].Trim() == "") indice = 1;

                            while (true)
                            {
                                indice1_ = indice;
                                nodex1 = xmlInput.CreateElement("muratura"); nodex.AppendChild(nodex1);
                                jj1 = 0;
                                for (ii = indice; ii < cells1.Length; ii++)
                                {
                                    jj1 = 0;
                                    s = cells[ii - jj1].Trim();
                                    s = s.Replace(".", "");
                                    s = s.Replace(" ", "_");
                                    s = s.Replace("/", "");
                                    s = s.Replace(",", "");
                                    s = s.Replace("'", "");
                                    s = s.Replace(":", "");
                                    s = s.Replace("*", "");
                                    if (s.ToLower() == "mat") s = "numero";
                                    // Short names get the prefixes that the summary tables read:
                                    // rete_acciaio_ for the steel mesh, tirante_rd and precomp_
                                    // for tie rods, and mecc_ for the resulting mechanical values.
                                    if (s.ToLower() == "re") s = "rete_acciaio";
                                    if (s.ToLower() == "fi") s = "rete_acciaio_fi";
                                    if (s.ToLower() == "pas") s = "rete_acciaio_passo";
                                    if (s.ToLower() == "spsx") s = "rete_acciaio_spsx";
                                    if (s.ToLower() == "spdx") s = "rete_acciaio_spdx";
                                    if (s.ToLower() == "rd") s = "tirante_rd";
                                    if (s.ToLower() == "sforz") s = "precomp_sforzo";
                                    if (s.ToLower() == "pass") s = "precomp_passo";
                                    // A bare classe name is resolved by its neighbours: Classe_CLS
                                    // when the next name also holds classe, Classe_Fe when the
                                    // previous name holds classe_cls.
                                    if (s.ToLower() == "classe")
                                    {
                                        if (cells[ii - jj1 + 1].Trim().ToLower().Contains("classe")) s = "Classe_CLS";
                                        if (cells[ii - jj1 - 1].Trim().ToLower().Contains("classe_cls")) s = "Classe_Fe";
                                    }

                                    if (s.ToLower() == "gamma") s = "mecc_gamma";
                                    if (s.ToLower() == "fk") s = "mecc_fk";
                                    if (s.ToLower() == "fkv") s = "mecc_fkv";
                                    if (s.ToLower() == "fkf") s = "mecc_fkf";
                                    if (s.ToLower() == "fkvf") s = "mecc_fkvf";
                                    if (s.ToLower() == "mode") s = "mecc_E";
                                    if (s.ToLower() == "modg") s = "mecc_G";

                                    if (s.ToLower() == "mat") s = "numero";

                                    if (s != "") ((XmlElement)nodex1).SetAttribute(s, cells1[ii].Trim());
                                }
                                lin1 = sr.ReadLine();
                                if (cells1 == null) { break; }
                                cells1 = lin1.Split('\t');
                                if (cells1.Length < 4) { break; }
                            }
                        }
                    }
                    catch (Exception wh_er)
                    {
                        MessageBox.Show("Impossibile leggere i dati di input - dati maschi murati 2/2.\n" + wh_er.Message);
                    }
                    #endregion

                    #region "DATI GENERALI"
                    try
                    {
                        // General structure data. A loop over sub-blocks tests them in a fixed
                        // order on each pass: structure data, seismic parameters, spectrum per
                        // limit state, construction system, safety coefficients, wind and snow.
                        // Values go both into DATI_GENERALI elements and into DatiGenerali fields.
                        if (lin1.Contains("DATI GENERALI DI STRUTTURA"))
                        {
                            if (DebugMode) MessageBox.Show(lin1);

                            nodex = xmlInput.CreateElement("DATI_GENERALI"); rootNode.AppendChild(nodex);
                            // This placeholder element is never attached; each sub-block creates
                            // its own.
                            nodex1 = xmlInput.CreateElement("XXX_DATI_GEN");

                            lin1 = sr.ReadLine(); cells = lin1.Split('\t');
                            if (cells == null) { break; }
                            // A break directly inside this loop ends it, not the main loop; the
                            // main loop then tests the line left in lin1.
                            while (true)
                            {
                                indice1_ = indice;
                                // The spaced-out structure-data title opens two lines: MaxDimX and
                                // Hmax on the first, MaxDimY and DeltaT on the second.
                                if (lin1.Contains("D A T I    G E N E R A L I    D I    S T R U T T U R A"))
                                {
                                    nodex1 = xmlInput.CreateElement("DATI_GENERALI_STRUTTURA"); nodex.AppendChild(nodex1);
                                    lin1 = sr.ReadLine(); if (lin1 == null) { break; }
                                    cells = lin1.Split('\t');
                                    if (cells == null) { break; }
                                    indice = 0; if (cells[0].Trim() == "") indice = 1;

                                    // Each line holds two label/value pairs: a label at indice
                                    // with its value at indice + 1, then a label at indice + 2
                                    // with its value at indice + 3. The value becomes the element
                                    // text and the label its descrizione.
                                    nodex2 = xmlInput.CreateElement("Max_dim_X"); nodex1.AppendChild(nodex2);
                                    nodex2.InnerText = cells[indice + 1].Trim(); ((XmlElement)nodex2).SetAttribute("descrizione", cells[indice].Trim());
                                    DatiGenerali.MaxDimX = cells[indice + 1].Trim();

                                    nodex2 = xmlInput.CreateElement("H_edif"); nodex1.AppendChild(nodex2);
                                    nodex2.InnerText = cells[indice + 3].Trim(); ((XmlElement)nodex2).SetAttribute("descrizione", cells[indice + 2].Trim());
                                    DatiGenerali.Hmax = cells[indice + 3].Trim();

                                    lin1 = sr.ReadLine(); if (lin1 == null) { break; }
                                    cells = lin1.Split('\t');
                                    if (cells == null) { break; }

                                    nodex2 = xmlInput.CreateElement("Max_dim_Y"); nodex1.AppendChild(nodex2);
                                    nodex2.InnerText = cells[indice + 1].Trim(); ((XmlElement)nodex2).SetAttribute("descrizione", cells[indice].Trim());
                                    DatiGenerali.MaxDimY = cells[indice + 1].Trim();

                                    nodex2 = xmlInput.CreateElement("delta_T"); nodex1.AppendChild(nodex2);
                                    nodex2.InnerText = cells[indice + 3].Trim(); ((XmlElement)nodex2).SetAttribute("descrizione", cells[indice + 2].Trim());
                                    DatiGenerali.DeltaT = cells[indice + 3].Trim();

                                    // One more line is read, so the checks that follow test the
                                    // line after this sub-block.
                                    lin1 = sr.ReadLine(); if (lin1 == null) { break; }
                                }

                                // Seismic parameters: six lines of two pairs each. Unlike the
                                // sub-block above, no extra line is read at the end, so lin1 stays
                                // on the last pair line.
                                if (lin1.Contains("P A R A M E T R I    S I S M I C I"))
                                {
                                    nodex1 = xmlInput.CreateElement("PARAMETRI_SISMICI"); nodex.AppendChild(nodex1);

                                    lin1 = sr.ReadLine(); if (lin1 == null) { break; }

                                    cells = lin1.Split('\t');
                                    if (cells == null) { break; }
                                    indice = 0; if (cells[0].Trim() == "") indice = 1;
                                    nodex2 = xmlInput.CreateElement("Vn"); nodex1.AppendChild(nodex2);
                                    nodex2.InnerText = cells[indice + 1].Trim(); ((XmlElement)nodex2).SetAttribute("descrizione", cells[indice].Trim());
                                    DatiGenerali.Vn = cells[indice + 1].Trim();
                                    nodex2 = xmlInput.CreateElement("Cluso"); nodex1.AppendChild(nodex2);
                                    nodex2.InnerText = cells[indice + 3].Trim(); ((XmlElement)nodex2).SetAttribute("descrizione", cells[indice + 2].Trim());
                                    DatiGenerali.Cluso = cells[indice + 3].Trim();

                                    lin1 = sr.ReadLine(); if (lin1 == null) { break; }
                                    cells = lin1.Split('\t');
                                    if (cells == null) { break; }
                                    nodex2 = xmlInput.CreateElement("Coord_longE"); nodex1.AppendChild(nodex2);
                                    nodex2.InnerText = cells[indice + 1].Trim(); ((XmlElement)nodex2).SetAttribute("descrizione", cells[indice].Trim());
                                    DatiGenerali.Coord_longE = cells[indice + 1].Trim();
                                    nodex2 = xmlInput.CreateElement("Coord_latN"); nodex1.AppendChild(nodex2);
                                    nodex2.InnerText = cells[indice + 3].Trim(); ((XmlElement)nodex2).SetAttribute("descrizione", cells[indice + 2].Trim());
                                    DatiGenerali.Coord_latN = cells[indice + 3].Trim();

                                    lin1 = sr.ReadLine(); if (lin1 == null) { break; }
                                    cells = lin1.Split('\t');
                                    if (cells == null) { break; }
                                    nodex2 = xmlInput.CreateElement("CatSuolo"); nodex1.AppendChild(nodex2);
                                    nodex2.InnerText = cells[indice + 1].Trim(); ((XmlElement)nodex2).SetAttribute("descrizione", cells[indice].Trim());
                                    DatiGenerali.CatSuolo = cells[indice + 1].Trim();
                                    nodex2 = xmlInput.CreateElement("CTopog"); nodex1.AppendChild(nodex2);
                                    nodex2.InnerText = cells[indice + 3].Trim(); ((XmlElement)nodex2).SetAttribute("descrizione", cells[indice + 2].Trim());
                                    DatiGenerali.CTopog = cells[indice + 3].Trim();

                                    lin1 = sr.ReadLine(); if (lin1 == null) { break; }
                                    cells = lin1.Split('\t');
                                    if (cells == null) { break; }
                                    nodex2 = xmlInput.CreateElement("SisCostr_X"); nodex1.AppendChild(nodex2);
                                    nodex2.InnerText = cells[indice + 1].Trim(); ((XmlElement)nodex2).SetAttribute("descrizione", cells[indice].Trim());
                                    DatiGenerali.SisCostr_X = cells[indice + 1].Trim();
                                    nodex2 = xmlInput.CreateElement("SisCostr_Y"); nodex1.AppendChild(nodex2);
                                    nodex2.InnerText = cells[indice + 3].Trim(); ((XmlElement)nodex2).SetAttribute("descrizione", cells[indice + 2].Trim());
                                    DatiGenerali.SisCostr_Y = cells[indice + 3].Trim();

                                    lin1 = sr.ReadLine(); if (lin1 == null) { break; }
                                    cells = lin1.Split('\t');
                                    if (cells == null) { break; }
                                    nodex2 = xmlInput.CreateElement("Reg_H"); nodex1.AppendChild(nodex2);
                                    nodex2.InnerText = cells[indice + 1].Trim(); ((XmlElement)nodex2).SetAttribute("descrizione", cells[indice].Trim());
                                    DatiGenerali.Reg_H = cells[indice + 1].Trim();
                                    nodex2 = xmlInput.CreateElement("Reg_Pianta"); nodex1.AppendChild(nodex2);
                                    nodex2.InnerText = cells[indice + 3].Trim(); ((XmlElement)nodex2).SetAttribute("descrizione", cells[indice + 2].Trim());
                                    DatiGenerali.Reg_Pianta = cells[indice + 3].Trim();

                                    lin1 = sr.ReadLine(); if (lin1 == null) { break; }
                                    cells = lin1.Split('\t');
                                    if (cells == null) { break; }
                                    nodex2 = xmlInput.CreateElement("DirSis_1"); nodex1.AppendChild(nodex2);
                                    nodex2.InnerText = cells[indice + 1].Trim(); ((XmlElement)nodex2).SetAttribute("descrizione", cells[indice].Trim());
                                    DatiGenerali.DirSis_1 = cells[indice + 1].Trim();
                                    s = cells[indice + 1].Trim();
                                    // DirSis_2 is the number that func_converti_string_to_db
                                    // returns for DirSis_1, plus 90, stored as text; a return of
                                    // 30 gives "120".
                                    DatiGenerali.DirSis_2 = (func_converti_string_to_db(s) + 90d).ToString();
                                    nodex2 = xmlInput.CreateElement("Sis_vert"); nodex1.AppendChild(nodex2);
                                    nodex2.InnerText = cells[indice + 3].Trim(); ((XmlElement)nodex2).SetAttribute("descrizione", cells[indice + 2].Trim());
                                    DatiGenerali.Sis_vert = cells[indice + 3].Trim();
                                }

                                // One spectrum block per limit state. The text after the title
                                // prefix, with dots removed, is stored as SL.
                                if (lin1.Contains("PARAMETRI SPETTRO ELASTICO"))
                                {
                                    nodex1 = xmlInput.CreateElement("PARAMETRI_SPETTRO_ELASTICO"); nodex.AppendChild(nodex1);
                                    s = lin1.Replace("\t", "");
                                    s = s.Trim();
                                    s = s.Replace("PARAMETRI SPETTRO ELASTICO - SISMA ", "");
                                    s = s.Replace(".", "").Trim();
                                    ((XmlElement)nodex1).SetAttribute("SL", s);
                                    // i1 picks the limit-state slot from letters in the
                                    // lower-cased SL. The letters are checked in the order o, d,
                                    // v, c, and the last match wins: "SLO" gives 0, "SLD" 1, "SLV"
                                    // 2, "SLC" 3. Text with none of them leaves i1 at -1, and the
                                    // first array write then throws into the general-data catch.
                                    i1 = -1;
                                    if (s.ToLower().Contains("o")) i1 = 0;
                                    if (s.ToLower().Contains("d")) i1 = 1;
                                    if (s.ToLower().Contains("v")) i1 = 2;
                                    if (s.ToLower().Contains("c")) i1 = 3;
                                    if (i1 == 0) DatiGenerali.Stati_Limite[i1] = "SLO";
                                    if (i1 == 1) DatiGenerali.Stati_Limite[i1] = "SLD";
                                    if (i1 == 2) DatiGenerali.Stati_Limite[i1] = "SLV";
                                    if (i1 == 3) DatiGenerali.Stati_Limite[i1] = "SLC";

                                    lin1 = sr.ReadLine(); if (lin1 == null) { break; }
                                    // A line holding Accelerazione is a one-value layout: only the
                                    // acceleration is stored, in s_Agg of the slot. Otherwise,
                                    // five lines of pairs fill Pvr, Tr, Agg, T1c, Fo, Fv, Ss, Tb,
                                    // Tc and Td for the slot.
                                    if (lin1.Contains("Accelerazione"))
                                    {
                                        cells = lin1.Split('\t');
                                        if (cells == null) { break; }
                                        nodex2 = xmlInput.CreateElement("Accelerazione"); nodex1.AppendChild(nodex2);
                                        nodex2.InnerText = cells[indice + 1].Trim();
                                        ((XmlElement)nodex2).SetAttribute("descrizione", cells[indice].Trim());
                                        DatiGenerali.s_Agg[i1] = cells[indice + 1].Trim();
                                        s = cells[indice + 1].Trim();
                                        // Any value other than 0.03, with either decimal
                                        // separator, brings up a warning to check the coefficient;
                                        // the value is stored either way.
                                        if (s != "0.03" && s != "0,03") { MessageBox.Show("Attenzione! Se la struttura è stata progettata in classe IV verificare il coeff. di intensità sismica Ag/g = " + s + "\n Il grado si sismicità previsto per la zona IV è \n S = 5 \n Ag/g = (S-2)/100 = 0.03g"); }
                                    }
                                    else
                                    {
                                        // The full layout recomputes the offset from its first
                                        // line and fills the slot's values two per line.
                                        cells = lin1.Split('\t');
                                        if (cells == null) { break; }
                                        indice = 0; if (cells[0].Trim() == "") indice = 1;
                                        nodex2 = xmlInput.CreateElement("s_Pvr"); nodex1.AppendChild(nodex2);
                                        nodex2.InnerText = cells[indice + 1].Trim(); ((XmlElement)nodex2).SetAttribute("descrizione", cells[indice].Trim());
                                        DatiGenerali.s_Pvr[i1] = cells[indice + 1].Trim();
                                        nodex2 = xmlInput.CreateElement("s_Tr"); nodex1.AppendChild(nodex2);
                                        nodex2.InnerText = cells[indice + 3].Trim(); ((XmlElement)nodex2).SetAttribute("descrizione", cells[indice + 2].Trim());
                                        DatiGenerali.s_Tr[i1] = cells[indice + 3].Trim();

                                        lin1 = sr.ReadLine(); if (lin1 == null) { break; }
                                        cells = lin1.Split('\t');
                                        if (cells == null) { break; }
                                        nodex2 = xmlInput.CreateElement("s_Agg"); nodex1.AppendChild(nodex2);
                                        nodex2.InnerText = cells[indice + 1].Trim(); ((XmlElement)nodex2).SetAttribute("descrizione", cells[indice].Trim());
                                        DatiGenerali.s_Agg[i1] = cells[indice + 1].Trim();
                                        nodex2 = xmlInput.CreateElement("s_T1c"); nodex1.AppendChild(nodex2);
                                        nodex2.InnerText = cells[indice + 3].Trim(); ((XmlElement)nodex2).SetAttribute("descrizione", cells[indice + 2].Trim());
                                        DatiGenerali.s_T1c[i1] = cells[indice + 3].Trim();

                                        lin1 = sr.ReadLine(); if (lin1 == null) { break; }
                                        cells = lin1.Split('\t');
                                        if (cells == null) { break; }
                                        nodex2 = xmlInput.CreateElement("s_Fo"); nodex1.AppendChild(nodex2);
                                        nodex2.InnerText = cells[indice + 1].Trim(); ((XmlElement)nodex2).SetAttribute("descrizione", cells[indice].Trim());
                                        DatiGenerali.s_Fo[i1] = cells[indice + 1].Trim();
                                        nodex2 = xmlInput.CreateElement("s_Fv"); nodex1.AppendChild(nodex2);
                                        nodex2.InnerText = cells[indice + 3].Trim(); ((XmlElement)nodex2).SetAttribute("descrizione", cells[indice + 2].Trim());
                                        DatiGenerali.s_Fv[i1] = cells[indice + 3].Trim();

                                        lin1 = sr.ReadLine(); if (lin1 == null) { break; }
                                        cells = lin1.Split('\t');
                                        if (cells == null) { break; }
                                        nodex2 = xmlInput.CreateElement("s_Ss"); nodex1.AppendChild(nodex2);
                                        nodex2.InnerText = cells[indice + 1].Trim(); ((XmlElement)nodex2).SetAttribute("descrizione", cells[indice].Trim());
                                        DatiGenerali.s_Ss[i1] = cells[indice + 1].Trim();
                                        nodex2 = xmlInput.CreateElement("s_Tb"); nodex1.AppendChild(nodex2);
                                        nodex2.InnerText = cells[indice + 3].Trim(); ((XmlElement)nodex2).SetAttribute("descrizione", cells[indice + 2].Trim());
                                        DatiGenerali.s_Tb[i1] = cells[indice + 3].Trim();

                                        lin1 = sr.ReadLine(); if (lin1 == null) { break; }
                                        cells = lin1.Split('\t');
                                        if (cells == null) { break; }
                                        nodex2 = xmlInput.CreateElement("s_Tc"); nodex1.AppendChild(nodex2);
                                        nodex2.InnerText = cells[indice + 1].Trim(); ((XmlElement)nodex2).SetAttribute("descrizione", cells[indice].Trim());
                                        DatiGenerali.s_Tc[i1] = cells[indice + 1].Trim();
                                        nodex2 = xmlInput.CreateElement("s_Td"); nodex1.AppendChild(nodex2);
                                        nodex2.InnerText = cells[indice + 3].Trim(); ((XmlElement)nodex2).SetAttribute("descrizione", cells[indice + 2].Trim());
                                        DatiGenerali.s_Td[i1] = cells[indice + 3].Trim();

                                    }

                                }

                                // Handles one or more consecutive construction-system blocks. When
                                // another such title is found, altroSistema is set and continue
                                // restarts with that line; otherwise the single break below leaves
                                // this inner loop.
                                while (true)
                                {

                                    if (lin1.Contains("P A R A M E T R I   S I S T E M A   C O S T R U T T I V O") || lin1.Contains("PARAMETRI SISTEMA COSTRUTTIVO"))
                                    {
                                        nodex1 = xmlInput.CreateElement("PARAMETRI_SISTEMA_COSTRUTTIVO"); nodex.AppendChild(nodex1);

                                        // DIR is "2" when the title contains any '2', "1" when it
                                        // contains a '1' but no '2', and "" otherwise. indice1
                                        // becomes 1 for direction 2 and 0 otherwise, and indexes
                                        // the dutt_ arrays of DatiGenerali.
                                        s = "";
                                        indice1 = 0;
                                        if (lin1.Contains("1")) s = "1";
                                        if (lin1.Contains("2")) { indice1 = 1; s = "2"; }
                                        ((XmlElement)nodex1).SetAttribute("DIR", s);
                                        // The system type is looked for in the title with spaces
                                        // removed. The checks run esplicito, muratura, c.a.,
                                        // acciaio, isolato, and the last match wins.
                                        tTipo_Profilo = "";
                                        s1 = lin1.Replace(" ", "");
                                        if (s1.Contains("ESPLICITO")) tTipo_Profilo = "esplicito";
                                        if (s1.Contains("MURATURA")) tTipo_Profilo = "muratura";
                                        if (s1.Contains("C.A.")) tTipo_Profilo = "c.a.";
                                        if (s1.Contains("acciaio")) tTipo_Profilo = "acciaio";
                                        if (s1.Contains("isolato")) tTipo_Profilo = "isolato";
                                        ((XmlElement)nodex1).SetAttribute("sistema_costruttivo", tTipo_Profilo);

                                        // The five dutt_ placeholders are created first, so the
                                        // values below fill existing elements found by
                                        // SelectSingleNode instead of adding duplicates.
                                        nodex2 = xmlInput.CreateElement("dutt_classe"); nodex1.AppendChild(nodex2);
                                        ((XmlElement)nodex2).SetAttribute("descrizione", "classe di duttilità");

                                        nodex2 = xmlInput.CreateElement("dutt_substr"); nodex1.AppendChild(nodex2);
                                        ((XmlElement)nodex2).SetAttribute("descrizione", "");

                                        nodex2 = xmlInput.CreateElement("dutt_aua1"); nodex1.AppendChild(nodex2);
                                        ((XmlElement)nodex2).SetAttribute("descrizione", "");

                                        nodex2 = xmlInput.CreateElement("dutt_kw"); nodex1.AppendChild(nodex2);
                                        ((XmlElement)nodex2).SetAttribute("descrizione", "kw");

                                        nodex2 = xmlInput.CreateElement("dutt_q"); nodex1.AppendChild(nodex2);
                                        ((XmlElement)nodex2).SetAttribute("descrizione", "");

                                        // The first line after the title sets the offset for every
                                        // label scan of this block.
                                        lin1 = sr.ReadLine(); if (lin1 == null) { break; }
                                        cells = lin1.Split('\t');
                                        indice = 0; if (cells[0].Trim() == "") indice = 1;
                                        altroSistema = false;
                                        while (true)
                                        {
                                            // Every non-blank cell is tested for a known label,
                                            // and the value is the cell after it. Stopping at
                                            // cells.Length - 1 keeps ii + 1 inside the row.
                                            for (ii = indice; ii < cells.Length - 1; ii++)
                                            {
                                                s = cells[ii].Trim(); if (s == "") { continue; }
                                                if (cells[ii].Contains("Classe Duttilita'"))
                                                {
                                                    nodex2 = nodex1.SelectSingleNode("dutt_classe");
                                                    if (nodex2 == null)
                                                    {
                                                        nodex2 = xmlInput.CreateElement("dutt_classe"); nodex1.AppendChild(nodex2);
                                                        ((XmlElement)nodex2).SetAttribute("descrizione", "classe di duttilità");
                                                    }
                                                    nodex2.InnerText = cells[ii + 1].Trim();
                                                    DatiGenerali.dutt_classe[indice1] = nodex2.InnerText;
                                                }
                                                if (cells[ii].Contains("Sotto-Sistema Strutturale"))
                                                {
                                                    nodex2 = nodex1.SelectSingleNode("dutt_substr");
                                                    if (nodex2 == null)
                                                    {
                                                        nodex2 = xmlInput.CreateElement("dutt_substr"); nodex1.AppendChild(nodex2);
                                                    }
                                                    nodex2.InnerText = cells[ii + 1].Trim();
                                                    DatiGenerali.dutt_substr[indice1] = nodex2.InnerText;
                                                    ((XmlElement)nodex2).SetAttribute("descrizione", cells[ii].Trim());
                                                }
                                                if (cells[ii].Contains("AlfaU/Alfa1"))
                                                {
                                                    nodex2 = nodex1.SelectSingleNode("dutt_aua1");
                                                    if (nodex2 == null)
                                                    {
                                                        nodex2 = xmlInput.CreateElement("dutt_aua1"); nodex1.AppendChild(nodex2);
                                                    }

                                                    nodex2.InnerText = cells[ii + 1].Trim();
                                                    DatiGenerali.dutt_aua1[indice1] = nodex2.InnerText;
                                                    ((XmlElement)nodex2).SetAttribute("descrizione", cells[ii].Trim());
                                                }
                                                if (cells[ii].Contains("KW"))
                                                {
                                                    nodex2 = nodex1.SelectSingleNode("dutt_kw");
                                                    if (nodex2 == null)
                                                    {
                                                        nodex2 = xmlInput.CreateElement("dutt_kw"); nodex1.AppendChild(nodex2);
                                                    }

                                                    nodex2.InnerText = cells[ii + 1].Trim();
                                                    DatiGenerali.dutt_kw[indice1] = nodex2.InnerText;
                                                    ((XmlElement)nodex2).SetAttribute("descrizione", cells[ii].Trim());
                                                }
                                                if (cells[ii].Contains("Fattore di struttura 'q'"))
                                                {
                                                    nodex2 = nodex1.SelectSingleNode("dutt_q");
                                                    if (nodex2 == null)
                                                    {
                                                        nodex2 = xmlInput.CreateElement("dutt_q"); nodex1.AppendChild(nodex2);
                                                    }

                                                    nodex2.InnerText = cells[ii + 1].Trim();
                                                    DatiGenerali.dutt_q[indice1] = nodex2.InnerText;
                                                    ((XmlElement)nodex2).SetAttribute("descrizione", cells[ii].Trim());
                                                }
                                            }
                                            // The block ends at another system title, at end of
                                            // file, or at a line with fewer than 4 + indice cells.
                                            lin1 = sr.ReadLine(); if (cells == null) { break; }
                                            if (lin1.Contains("P A R A M E T R I   S I S T E M A   C O S T R U T T I V O") || lin1.Contains("PARAMETRI SISTEMA COSTRUTTIVO"))
                                            {
                                                altroSistema = true; break;
                                            }
                                            if (lin1 == null) break;
                                            cells = lin1.Split('\t');
                                            if (cells.Length < 4 + indice) break;

                                        }
                                        if (altroSistema) continue;
                                    }
                                    break;
                                }

                                // Partial safety coefficients. A new element is added under INPUT
                                // and nodex now points to it, so any sub-block read after it in
                                // this loop, such as wind or snow, is attached under it.
                                if (lin1.Contains("COEFFICIENTI DI SICUREZZA PARZIALI DEI MATERIALI"))
                                {
                                    nodex = xmlInput.CreateElement("COEFFICIENTI_SICUREZZA_PARZIALI_MATERIALI"); rootNode.AppendChild(nodex);

                                    lin1 = sr.ReadLine(); if (lin1 == null) { break; }
                                    cells = lin1.Split('\t');
                                    indice = 0; if (cells[0].Trim() == "") indice = 1;
                                    while (true)
                                    {
                                        // Each line has up to two label/value pairs. The label,
                                        // with spaces turned into "_" and apostrophes, dots,
                                        // slashes and colons dropped, becomes the element name,
                                        // and the value becomes its text.
                                        s = cells[indice].Trim();
                                        if (s != "")
                                        {
                                            s1 = s.Replace(" ", "_");
                                            s1 = s1.Replace("'", "");
                                            s1 = s1.Replace(".", "");
                                            s1 = s1.Replace("/", "");
                                            s1 = s1.Replace(":", "");
                                            nodex1 = xmlInput.CreateElement(s1); nodex.AppendChild(nodex1);
                                            nodex1.InnerText = cells[indice + 1].Trim(); ((XmlElement)nodex1).SetAttribute("descrizione", cells[indice].Trim());
                                            // The coefficient whose name contains conoscenza is
                                            // also stored as DatiGenerali.LC.
                                            if (s1.ToLower().Contains("conoscenza")) DatiGenerali.LC = cells[indice + 1].Trim();
                                        }
                                        s = cells[indice + 2].Trim();
                                        if (s != "")
                                        {
                                            s1 = s.Replace(" ", "_");
                                            s1 = s1.Replace("'", "");
                                            s1 = s1.Replace(".", "");
                                            s1 = s1.Replace("/", "");
                                            s1 = s1.Replace(":", "");
                                            nodex1 = xmlInput.CreateElement(s1); nodex.AppendChild(nodex1);
                                            nodex1.InnerText = cells[indice + 3].Trim(); ((XmlElement)nodex1).SetAttribute("descrizione", cells[indice + 2].Trim());
                                            if (s1.ToLower().Contains("conoscenza")) DatiGenerali.LC = cells[indice + 3].Trim();
                                        }
                                        lin1 = sr.ReadLine(); if (lin1 == null) { break; }
                                        cells = lin1.Split('\t');
                                        // The table ends at end of file, at a line shorter than
                                        // five characters, or at a row whose joined cells are
                                        // blank.
                                        if (cells == null || lin1.Length < 5) { break; }
                                        if (func_Array_to_string(cells).Trim() == "") { break; }

                                    }

                                }

                                // Wind data: six lines of pairs plus a three-line text for the
                                // openings class.
                                if (lin1.Replace(" ", "").Contains("AZIONEVENTO"))
                                {
                                    nodex1 = xmlInput.CreateElement("DATI_CALCOLO_VENTO"); ((XmlElement)nodex1).SetAttribute("esiste", "1");
                                    nodex.AppendChild(nodex1);

                                    lin1 = sr.ReadLine(); if (lin1 == null) { break; }
                                    cells = lin1.Split('\t');

                                    if (cells == null) { break; }
                                    indice = 0; if (cells[0].Trim() == "") indice = 1;
                                    nodex2 = xmlInput.CreateElement("zona"); nodex1.AppendChild(nodex2);
                                    nodex2.InnerText = cells[indice + 1].Trim(); ((XmlElement)nodex2).SetAttribute("descrizione", cells[indice].Trim());
                                    s = cells[indice + 1].Replace("zona", "").Trim();
                                    // The zone is the value with "zona" removed, parsed as an int.
                                    // Text that is not a whole number throws, and the catch ends
                                    // the general-data block.
                                    DatiGenerali.vento_zona = int.Parse(s);
                                    nodex2 = xmlInput.CreateElement("z"); nodex1.AppendChild(nodex2);
                                    nodex2.InnerText = cells[indice + 3].Trim(); ((XmlElement)nodex2).SetAttribute("descrizione", cells[indice + 2].Trim());
                                    s = cells[indice + 3].Trim();
                                    DatiGenerali.vento_z_slm = func_converti_string_to_db(s);

                                    lin1 = sr.ReadLine(); if (lin1 == null) { break; }
                                    cells = lin1.Split('\t');
                                    if (cells == null) { break; }
                                    nodex2 = xmlInput.CreateElement("dist_costa"); nodex1.AppendChild(nodex2);
                                    nodex2.InnerText = cells[indice + 1].Trim(); ((XmlElement)nodex2).SetAttribute("descrizione", cells[indice].Trim());
                                    s = cells[indice + 1].Trim();
                                    DatiGenerali.vento_dist_costa = func_converti_string_to_db(s);
                                    nodex2 = xmlInput.CreateElement("Tr_vento"); nodex1.AppendChild(nodex2);
                                    nodex2.InnerText = cells[indice + 3].Trim(); ((XmlElement)nodex2).SetAttribute("descrizione", cells[indice + 2].Trim());
                                    s = cells[indice + 3].Trim();
                                    DatiGenerali.vento_Tempo_rit = func_converti_string_to_db(s);

                                    lin1 = sr.ReadLine(); if (lin1 == null) { break; }
                                    cells = lin1.Split('\t');
                                    if (cells == null) { break; }
                                    nodex2 = xmlInput.CreateElement("cl_rugosita"); nodex1.AppendChild(nodex2);
                                    nodex2.InnerText = cells[indice + 1].Trim(); ((XmlElement)nodex2).SetAttribute("descrizione", cells[indice].Trim());
                                    s = cells[indice + 1].Trim();
                                    // The roughness class is the 1-based position of the exact
                                    // text in vento_classi_rug, so a match at index 2 gives class
                                    // 3. No match leaves the previous class.
                                    for (ii = 0; ii < DatiGenerali.vento_classi_rug.Length; ii++)
                                    {
                                        if (s == DatiGenerali.vento_classi_rug[ii]) DatiGenerali.vento_classe_rug = ii + 1;
                                    }

                                    nodex2 = xmlInput.CreateElement("coeff_topog"); nodex1.AppendChild(nodex2);
                                    nodex2.InnerText = cells[indice + 3].Trim(); ((XmlElement)nodex2).SetAttribute("descrizione", cells[indice + 2].Trim());
                                    s = cells[indice + 3].Trim();
                                    DatiGenerali.vento_ct = func_converti_string_to_db(s);

                                    lin1 = sr.ReadLine(); if (lin1 == null) { break; }
                                    cells = lin1.Split('\t');
                                    if (cells == null) { break; }
                                    nodex2 = xmlInput.CreateElement("coeff_dinam"); nodex1.AppendChild(nodex2);
                                    nodex2.InnerText = cells[indice + 1].Trim(); ((XmlElement)nodex2).SetAttribute("descrizione", cells[indice].Trim());
                                    s = cells[indice + 1].Trim();
                                    DatiGenerali.vento_cdinam = func_converti_string_to_db(s);

                                    nodex2 = xmlInput.CreateElement("coeff_attrito"); nodex1.AppendChild(nodex2);
                                    nodex2.InnerText = cells[indice + 3].Trim(); ((XmlElement)nodex2).SetAttribute("descrizione", cells[indice + 2].Trim());
                                    s = cells[indice + 3].Trim();
                                    // The friction coefficient, and below it the exposure
                                    // category, are matched the same way against their own arrays
                                    // and stored as 1-based positions.
                                    for (ii = 0; ii < DatiGenerali.vento_coeff_attrito_arr.Length; ii++)
                                    {
                                        if (s == DatiGenerali.vento_coeff_attrito_arr[ii]) DatiGenerali.vento_coeff_attrito = ii + 1;
                                    }

                                    lin1 = sr.ReadLine(); if (lin1 == null) { break; }
                                    cells = lin1.Split('\t');
                                    if (cells == null) { break; }
                                    nodex2 = xmlInput.CreateElement("vrif"); nodex1.AppendChild(nodex2);
                                    nodex2.InnerText = cells[indice + 1].Trim(); ((XmlElement)nodex2).SetAttribute("descrizione", cells[indice].Trim());
                                    s = cells[indice + 1].Trim();
                                    DatiGenerali.vento_velocita_rif_vb = func_converti_string_to_db(s);
                                    nodex2 = xmlInput.CreateElement("p0rif"); nodex1.AppendChild(nodex2);
                                    nodex2.InnerText = cells[indice + 3].Trim(); ((XmlElement)nodex2).SetAttribute("descrizione", cells[indice + 2].Trim());
                                    s = cells[indice + 3].Trim();
                                    DatiGenerali.vento_pressione = func_converti_string_to_db(s);

                                    lin1 = sr.ReadLine(); if (lin1 == null) { break; }
                                    cells = lin1.Split('\t');
                                    if (cells == null) { break; }
                                    nodex2 = xmlInput.CreateElement("cat_esposizione"); nodex1.AppendChild(nodex2);
                                    nodex2.InnerText = cells[indice + 1].Trim(); ((XmlElement)nodex2).SetAttribute("descrizione", cells[indice].Trim());
                                    s = cells[indice + 1].Trim();
                                    for (ii = 0; ii < DatiGenerali.vento_categorie_esposizione.Length; ii++)
                                    {
                                        if (s == DatiGenerali.vento_categorie_esposizione[ii]) DatiGenerali.vento_categoria_esposizione = ii + 1;
                                    }

                                    lin1 = sr.ReadLine(); if (lin1 == null) { break; }
                                    cells = lin1.Split('\t');
                                    if (cells == null) { break; }
                                    nodex2 = xmlInput.CreateElement("Classe_aperture"); nodex1.AppendChild(nodex2);
                                    nodex2.InnerText = cells[indice + 1].Trim(); ((XmlElement)nodex2).SetAttribute("descrizione", "classe aperture");
                                    // The openings class is read from this line and the next two,
                                    // joined with spaces. The tests run "minore di 1/3", "non
                                    // minore di 1/3", "reti opposte" in order; since "non minore
                                    // di 1/3" also contains "minore di 1/3", it overrides that
                                    // match to 2.
                                    s1 = lin1.Replace("\t", "").Trim();
                                    lin1 = sr.ReadLine(); if (lin1 == null) { break; }
                                    s1 = s1 + " " + lin1.Replace("\t", "").Trim();
                                    lin1 = sr.ReadLine(); if (lin1 == null) { break; }
                                    s1 = s1 + " " + lin1.Replace("\t", "").Trim();
                                    if (s1.Contains("minore di 1/3")) DatiGenerali.vento_classe_aperture = 1;
                                    if (s1.Contains("non minore di 1/3")) DatiGenerali.vento_classe_aperture = 2;
                                    if (s1.Contains("reti opposte")) DatiGenerali.vento_classe_aperture = 3;
                                    ((XmlElement)nodex2).SetAttribute("valore", s1);
                                    // The element text becomes the label at that class in
                                    // vento_classi_aperture, while the full joined text is kept in
                                    // valore.
                                    nodex2.InnerText = DatiGenerali.vento_classi_aperture[DatiGenerali.vento_classe_aperture - 1];

                                    cells = lin1.Split('\t');
                                    if (cells == null) { break; }
                                }

                                // Snow data: four lines of pairs.
                                if (lin1.Replace(" ", "").Contains("AZIONENEVE") || lin1.Contains("A Z I O N E    N E V E"))
                                {
                                    nodex1 = xmlInput.CreateElement("DATI_CALCOLO_NEVE"); ((XmlElement)nodex1).SetAttribute("esiste", "1"); nodex.AppendChild(nodex1);

                                    lin1 = sr.ReadLine(); if (lin1 == null) { break; }
                                    cells = lin1.Split('\t');
                                    if (cells == null) { break; }
                                    indice = 0; if (cells[0].Trim() == "") indice = 1;
                                    nodex2 = xmlInput.CreateElement("zona"); nodex1.AppendChild(nodex2);
                                    nodex2.InnerText = cells[indice + 1].Trim(); ((XmlElement)nodex2).SetAttribute("descrizione", cells[indice].Trim());
                                    // The zone is matched after removing the lower-case word
                                    // "zona" and upper-casing: ALPI gives 1, MEDIT 2, II 3, III 4.
                                    // III also contains II, so checking III last makes "III" give
                                    // 4.
                                    s = cells[indice + 1].Replace("zona", "").Trim().ToUpper();
                                    if (s.Contains("ALPI")) DatiGenerali.neve_zona = 1;
                                    if (s.Contains("MEDIT")) DatiGenerali.neve_zona = 2;
                                    if (s.Contains("II")) DatiGenerali.neve_zona = 3;
                                    if (s.Contains("III")) DatiGenerali.neve_zona = 4;
                                    nodex2 = xmlInput.CreateElement("coeff_term"); nodex1.AppendChild(nodex2);
                                    nodex2.InnerText = cells[indice + 3].Trim(); ((XmlElement)nodex2).SetAttribute("descrizione", cells[indice + 2].Trim());
                                    s = cells[indice + 3].Trim();
                                    DatiGenerali.neve_ct = func_converti_string_to_db(s);

                                    lin1 = sr.ReadLine(); if (lin1 == null) { break; }
                                    cells = lin1.Split('\t');
                                    if (cells == null) { break; }
                                    nodex2 = xmlInput.CreateElement("altitudine"); nodex1.AppendChild(nodex2);
                                    nodex2.InnerText = cells[indice + 1].Trim(); ((XmlElement)nodex2).SetAttribute("descrizione", cells[indice].Trim());
                                    s = cells[indice + 1].Trim();
                                    DatiGenerali.neve_z_slm = func_converti_string_to_db(s);
                                    nodex2 = xmlInput.CreateElement("cf"); nodex1.AppendChild(nodex2);
                                    nodex2.InnerText = cells[indice + 3].Trim(); ((XmlElement)nodex2).SetAttribute("descrizione", cells[indice + 2].Trim());
                                    s = cells[indice + 3].Trim();
                                    DatiGenerali.neve_cf = func_converti_string_to_db(s);

                                    lin1 = sr.ReadLine(); if (lin1 == null) { break; }
                                    cells = lin1.Split('\t');
                                    if (cells == null) { break; }
                                    nodex2 = xmlInput.CreateElement("esposizione_tipo"); nodex1.AppendChild(nodex2);
                                    nodex2.InnerText = cells[indice + 1].Trim(); ((XmlElement)nodex2).SetAttribute("descrizione", cells[indice].Trim());
                                    s = cells[indice + 1].Trim();
                                    // The exposure type is matched against neve_esposizione_tipi
                                    // without regard to case, and its 1-based position is stored.
                                    for (ii = 0; ii < DatiGenerali.neve_esposizione_tipi.Length; ii++)
                                    {
                                        if (s.ToLower() == DatiGenerali.neve_esposizione_tipi[ii].ToLower()) DatiGenerali.neve_esposizione_tipo = ii + 1;
                                    }
                                    nodex2 = xmlInput.CreateElement("ce"); nodex1.AppendChild(nodex2);
                                    nodex2.InnerText = cells[indice + 3].Trim(); ((XmlElement)nodex2).SetAttribute("descrizione", cells[indice + 2].Trim());
                                    s = cells[indice + 3].Trim();
                                    DatiGenerali.neve_ce = func_converti_string_to_db(s);

                                    lin1 = sr.ReadLine(); if (lin1 == null) { break; }
                                    cells = lin1.Split('\t');
                                    if (cells == null) { break; }
                                    nodex2 = xmlInput.CreateElement("qsk"); nodex1.AppendChild(nodex2);
                                    nodex2.InnerText = cells[indice + 1].Trim(); ((XmlElement)nodex2).SetAttribute("descrizione", cells[indice].Trim());
                                    // Both snow loads take the unit kg/mq when the qsk cell
                                    // mentions it, and kN/mq otherwise.
                                    mx = "kN/mq";
                                    if (cells[indice + 1].ToLower().Contains("kg/mq")) mx = "kg/mq";
                                    ((XmlElement)nodex2).SetAttribute("UM", mx);
                                    s = cells[indice + 1].Trim();
                                    DatiGenerali.neve_qsk = func_converti_string_to_db(s);

                                    nodex2 = xmlInput.CreateElement("qs"); nodex1.AppendChild(nodex2);
                                    nodex2.InnerText = cells[indice + 3].Trim(); ((XmlElement)nodex2).SetAttribute("descrizione", cells[indice + 2].Trim());
                                    ((XmlElement)nodex2).SetAttribute("UM", mx);
                                    s = cells[indice + 3].Trim();
                                    DatiGenerali.neve_qs = func_converti_string_to_db(s);

                                    lin1 = sr.ReadLine(); if (lin1 == null) { break; }
                                    cells = lin1.Split('\t');
                                    if (cells == null) { break; }
                                }
                                // A line under two characters ends the general-data loop.
                                // Otherwise the next line is read, and the loop also ends when
                                // that line is blank or has no tab at all.
                                if (lin1.Length < 2) break;

                                lin1 = sr.ReadLine(); if (lin1 == null) { break; }
                                cells = lin1.Split('\t');
                                if (func_Array_to_string(cells).Trim() == "") { break; }
                                if (cells.Length < 2) { break; }

                            }
                        }
                    }
                    catch (Exception wh_er)
                    {
                        MessageBox.Show("Impossibile leggere i dati di input - dati generali.\n" + wh_er.Message);
                    }
                    #endregion

                    #region "COORDINATE E TIPOLOGIA FILI FISSI"
                    try
                    {
                        // Fixed-point coordinates: three lines are skipped, then each row holds
                        // two points side by side.
                        if (lin1.Contains("COORDINATE E TIPOLOGIA FILI FISSI"))
                        {
                            if (DebugMode) MessageBox.Show(lin1);

                            nodex = xmlInput.CreateElement("FILI_FISSI"); rootNode.AppendChild(nodex);
                            indice1 = 2;
                            lin1 = sr.ReadLine();
                            lin1 = sr.ReadLine();
                            lin1 = sr.ReadLine();
                            cells = lin1.Split('\t');
                            indice = 0; if (cells[0].Trim() == "") indice = 1;

                            // Each point is number, X and Y followed by one spacer cell, and each
                            // is written only when its first cell is filled. With offset 1, the
                            // points use cells 1-3 and 5-7.
                            while (true)
                            {
                                indice1_ = indice;
                                if (cells[indice1_].Trim() != "")
                                {
                                    nodex1 = xmlInput.CreateElement("filofisso"); nodex.AppendChild(nodex1);
                                    ((XmlElement)nodex1).SetAttribute("numero", cells[indice1_++].Trim());
                                    ((XmlElement)nodex1).SetAttribute("X", cells[indice1_++].Trim());
                                    ((XmlElement)nodex1).SetAttribute("Y", cells[indice1_++].Trim());
                                    indice1_++;
                                }

                                if (cells[indice1_].Trim() != "")
                                {
                                    nodex1 = xmlInput.CreateElement("filofisso"); nodex.AppendChild(nodex1);
                                    ((XmlElement)nodex1).SetAttribute("numero", cells[indice1_++].Trim());
                                    ((XmlElement)nodex1).SetAttribute("X", cells[indice1_++].Trim());
                                    ((XmlElement)nodex1).SetAttribute("Y", cells[indice1_++].Trim());
                                    indice1_++;
                                }

                                lin1 = sr.ReadLine();
                                if (cells == null) { break; }
                                cells = lin1.Split('\t');
                                if (cells.Length < 4) { break; }
                            }
                        }
                    }
                    catch (Exception wh_er)
                    {
                        MessageBox.Show("Impossibile leggere i dati dei fili fissi.\n" + wh_er.Message);
                    }
                    #endregion

                    #region "COORDINATE DEI NODI"
                    try
                    {
                        // Node coordinates. The names row is read and cleaned, but each data row
                        // is written as one nodo with seven fixed names taken by position.
                        if (lin1.Contains("COORDINATE DEI NODI"))
                        {
                            if (DebugMode) MessageBox.Show(lin1);

                            nodex = xmlInput.CreateElement("NODI_SPAZIALE"); rootNode.AppendChild(nodex);
                            indice1 = 2;
                            lin1 = sr.ReadLine();
                            lin1 = sr.ReadLine();
                            cells1 = lin1.Split('\t');
                            for (jj = 0; jj < cells1.Length; jj++)
                            {
                                cells1[jj] = cells1[jj].Replace(".", "").Trim();
                                cells1[jj] = cells1[jj].Replace(@"Piano", "Piano_sism").Trim();
                            }
                            lin1 = sr.ReadLine();
                            lin1 = sr.ReadLine();
                            cells = lin1.Split('\t');
                            indice = 0; if (cells[0].Trim() == "") indice = 1;
                            while (true)
                            {
                                indice1_ = indice;
                                if (cells[indice1_].Trim() != "")
                                {
                                    nodex1 = xmlInput.CreateElement("nodo"); nodex.AppendChild(nodex1);
                                    ((XmlElement)nodex1).SetAttribute("numero", cells[indice1_++].Trim());
                                    ((XmlElement)nodex1).SetAttribute("X", cells[indice1_++].Trim());
                                    ((XmlElement)nodex1).SetAttribute("Y", cells[indice1_++].Trim());
                                    ((XmlElement)nodex1).SetAttribute("Z", cells[indice1_++].Trim());
                                    ((XmlElement)nodex1).SetAttribute("filo", cells[indice1_++].Trim());
                                    ((XmlElement)nodex1).SetAttribute("piano_sism", cells[indice1_++].Trim());
                                    ((XmlElement)nodex1).SetAttribute("peso", cells[indice1_++].Trim());
                                    indice1_++;
                                }
                                lin1 = sr.ReadLine();
                                if (cells == null) { break; }
                                cells = lin1.Split('\t');
                                if (cells.Length < 4) { break; }
                            }
                        }
                    }
                    catch (Exception wh_er)
                    {
                        MessageBox.Show("Impossibile leggere i dati dei nodi.\n" + wh_er.Message);
                    }
                    #endregion

                    #region "QUOTE PIANI SISMICI ED INTERPIANI"
                    try
                    {
                        // Storey levels: two records per row of number, height and type, plus two
                        // irregularity fields when the row has more than nine cells, with a spacer
                        // cell after each record. With nine cells or fewer and offset 0, the
                        // records use cells 0-2 and 4-6.
                        if (lin1.Contains("QUOTE PIANI SISMICI ED INTERPIANI"))
                        {
                            if (DebugMode) MessageBox.Show(lin1);

                            nodex = xmlInput.CreateElement("QUOTE_PIANI"); rootNode.AppendChild(nodex);
                            indice1 = 2;
                            lin1 = sr.ReadLine();
                            lin1 = sr.ReadLine();
                            lin1 = sr.ReadLine();
                            cells = lin1.Split('\t');
                            indice = 0; if (cells[0].Trim() == "") indice = 1;
                            while (true)
                            {
                                indice1_ = indice;
                                if (cells[indice1_].Trim() != "")
                                {
                                    nodex1 = xmlInput.CreateElement("quota"); nodex.AppendChild(nodex1);
                                    ((XmlElement)nodex1).SetAttribute("numero", cells[indice1_++].Trim());
                                    ((XmlElement)nodex1).SetAttribute("h", cells[indice1_++].Trim());
                                    ((XmlElement)nodex1).SetAttribute("tipo", cells[indice1_++].Trim());
                                    if (cells.Length > 9)
                                    {
                                        ((XmlElement)nodex1).SetAttribute("irreg_tamp_XY", cells[indice1_++].Trim());
                                        ((XmlElement)nodex1).SetAttribute("Irreg_tamp_alt", cells[indice1_++].Trim());
                                    }
                                    indice1_++;
                                }

                                if (cells[indice1_].Trim() != "")
                                {
                                    nodex1 = xmlInput.CreateElement("quota"); nodex.AppendChild(nodex1);
                                    ((XmlElement)nodex1).SetAttribute("numero", cells[indice1_++].Trim());
                                    ((XmlElement)nodex1).SetAttribute("h", cells[indice1_++].Trim());
                                    ((XmlElement)nodex1).SetAttribute("tipo", cells[indice1_++].Trim());
                                    if (cells.Length > 9)
                                    {
                                        ((XmlElement)nodex1).SetAttribute("irreg_tamp_XY", cells[indice1_++].Trim());
                                        ((XmlElement)nodex1).SetAttribute("Irreg_tamp_alt", cells[indice1_++].Trim());
                                    }
                                    indice1_++;
                                }

                                lin1 = sr.ReadLine();
                                if (cells == null) { break; }
                                cells = lin1.Split('\t');
                                if (cells.Length < 4) { break; }
                            }
                        }
                    }
                    catch (Exception wh_er)
                    {
                        MessageBox.Show("Impossibile leggere i dati dei piani.\n" + wh_er.Message);
                    }
                    #endregion

                    #region "PILASTRI IN C.A."
                    try
                    {
                        // Concrete columns at one level. The level is the first non-empty of the
                        // first two title cells with the prefix removed, stored as quota; three
                        // lines are skipped to reach the data.
                        if (lin1.Contains("PILASTRI IN C.A."))
                        {
                            if (DebugMode) MessageBox.Show(lin1);

                            nodex = xmlInput.CreateElement("PILASTRI_CA"); rootNode.AppendChild(nodex);
                            cells = lin1.Split('\t');
                            s = cells[0].Trim(); if (s == "") s = cells[1].Trim();
                            s = s.Replace("PILASTRI IN C.A. QUOTA", "").Trim();
                            ((XmlElement)nodex).SetAttribute("quota", s);
                            indice1 = 1;
                            lin1 = sr.ReadLine();
                            lin1 = sr.ReadLine();
                            lin1 = sr.ReadLine();
                            cells = lin1.Split('\t');
                            indice = 0; if (cells[0].Trim() == "") indice = 1;
                            while (true)
                            {
                                indice1_ = indice;
                                if (cells[indice1_].Trim() != "")
                                {
                                    nodex1 = xmlInput.CreateElement("pilastro"); nodex.AppendChild(nodex1);
                                    ((XmlElement)nodex1).SetAttribute("filo", cells[indice1_++].Trim());
                                    ((XmlElement)nodex1).SetAttribute("sez_n", cells[indice1_++].Trim());
                                    // The type spans four cells: the first, a space, then the
                                    // other three joined; for example, "R", "30", "x", "50" gives
                                    // "R 30x50".
                                    s = cells[indice1_++].Trim() + " " + cells[indice1_++].Trim() + cells[indice1_++].Trim() + cells[indice1_++].Trim();

                                    ((XmlElement)nodex1).SetAttribute("tipologia", s.Trim());
                                    ((XmlElement)nodex1).SetAttribute("magrone", cells[indice1_++].Trim());
                                    ((XmlElement)nodex1).SetAttribute("ang", cells[indice1_++].Trim());
                                    ((XmlElement)nodex1).SetAttribute("cod", cells[indice1_++].Trim());
                                    ((XmlElement)nodex1).SetAttribute("dx", cells[indice1_++].Trim());
                                    ((XmlElement)nodex1).SetAttribute("dy", cells[indice1_++].Trim());
                                    // The criterion number (crit) is kept in s before the index
                                    // moves on. Each new criterion becomes a c.a. "pilastro"
                                    // material keyed by crit_progetto, which the materials stage
                                    // resolves against the design criteria.
                                    s = cells[indice1_].Trim();
                                    ((XmlElement)nodex1).SetAttribute("crit", cells[indice1_++].Trim());
                                    ((XmlElement)nodex1).SetAttribute("tipo_elemento", cells[indice1_++].Trim());
                                    indice1_++;

                                    locMat = clFunctionGen.find_materiale_asta_ca("pilastro", s, "", ref Materiali);
                                    if (locMat == null)
                                    {
                                        locMat = new clMateriale();
                                        locMat.crit_progetto = s;
                                        locMat.elemento = "pilastro";
                                        locMat.tipo = "c.a.";
                                        Materiali.Add(locMat);
                                    }
                                }
                                lin1 = sr.ReadLine();
                                if (cells == null) { break; }
                                cells = lin1.Split('\t');
                                if (cells.Length < 4) { break; }
                            }
                        }
                    }
                    catch (Exception wh_er)
                    {
                        MessageBox.Show("Impossibile leggere i dati dei pilastri in c.a.\n" + wh_er.Message);
                    }
                    #endregion

                    #region "PILASTRI IN ACCIAIO"
                    try
                    {
                        // Steel columns at one level. The layout is like the concrete columns, but
                        // with a one-cell type and no magrone.
                        if (lin1.Contains("PILASTRI IN ACCIAIO QUOTA"))
                        {
                            if (DebugMode) MessageBox.Show(lin1);

                            nodex = xmlInput.CreateElement("PILASTRI_ACCIAIO"); rootNode.AppendChild(nodex);
                            cells = lin1.Split('\t');
                            s = cells[0].Trim(); if (s == "") s = cells[1].Trim();
                            s = s.Replace("PILASTRI IN ACCIAIO QUOTA", "").Trim();
                            ((XmlElement)nodex).SetAttribute("quota", s);
                            indice1 = 1;
                            lin1 = sr.ReadLine();
                            lin1 = sr.ReadLine();
                            lin1 = sr.ReadLine();
                            cells = lin1.Split('\t');
                            indice = 0; if (cells[0].Trim() == "") indice = 1;
                            while (true)
                            {
                                indice1_ = indice;
                                if (cells[indice1_].Trim() != "")
                                {
                                    nodex1 = xmlInput.CreateElement("pilastro"); nodex.AppendChild(nodex1);
                                    ((XmlElement)nodex1).SetAttribute("filo", cells[indice1_++].Trim());
                                    ((XmlElement)nodex1).SetAttribute("sez_n", cells[indice1_++].Trim());
                                    ((XmlElement)nodex1).SetAttribute("tipologia", cells[indice1_++].Trim());
                                    ((XmlElement)nodex1).SetAttribute("ang", cells[indice1_++].Trim());
                                    ((XmlElement)nodex1).SetAttribute("cod", cells[indice1_++].Trim());
                                    ((XmlElement)nodex1).SetAttribute("dx", cells[indice1_++].Trim());
                                    ((XmlElement)nodex1).SetAttribute("dy", cells[indice1_++].Trim());
                                    s = cells[indice1_].Trim();
                                    ((XmlElement)nodex1).SetAttribute("crit", cells[indice1_++].Trim());
                                    ((XmlElement)nodex1).SetAttribute("tipo_elemento", cells[indice1_++].Trim());
                                    indice1_++;
                                    // Section numbers from 1001 to 9999 are added to
                                    // trave_piano_list and trave_colonna_list. A number that does
                                    // not parse counts as 0 and is skipped.
                                    s = nodex1.Attributes.GetNamedItem("sez_n").Value;
                                    int wh = 0;
                                    try
                                    {
                                        wh = int.Parse(s.Trim());
                                    }
                                    catch { }
                                    if (wh > 1000 && wh < 10000)
                                    {
                                        if (!trave_piano_list.Contains(s)) trave_piano_list = trave_piano_list + s + "|";
                                        if (!trave_colonna_list.Contains(s)) trave_colonna_list = trave_colonna_list + s + "|";
                                    }
                                }
                                lin1 = sr.ReadLine();
                                if (cells == null) { break; }
                                cells = lin1.Split('\t');
                                if (cells.Length < 4) { break; }
                            }
                        }
                    }
                    catch (Exception wh_er)
                    {
                        MessageBox.Show("Impossibile leggere i dati dei pilastri in acciaio.\n" + wh_er.Message);
                    }
                    #endregion

                    #region "TRAVI IN CA"
                    try
                    {
                        // Concrete beams at one level. quota is the title text after the prefix
                        // with every 'm' removed.
                        if (lin1.Contains("TRAVI IN C.A."))
                        {
                            if (DebugMode) MessageBox.Show(lin1);
                            nodex = xmlInput.CreateElement("TRAVI_CA"); rootNode.AppendChild(nodex);
                            cells = lin1.Split('\t');
                            s = cells[0].Trim(); if (s == "") s = cells[1].Trim();
                            s = s.Replace("TRAVI IN C.A. ALLA QUOTA", "").Trim();
                            s = s.Replace("m", "");
                            s = s.Trim();
                            ((XmlElement)nodex).SetAttribute("quota", s);

                            indice1 = 1;
                            lin1 = sr.ReadLine();
                            lin1 = sr.ReadLine();
                            cells1 = lin1.Split('\t');
                            lin1 = sr.ReadLine();
                            cells = lin1.Split('\t');
                            // UM is cell 16 of the second header row, counted without the offset.
                            s = cells[16];
                            ((XmlElement)nodex).SetAttribute("UM", s);

                            indice = 0; if (cells[0].Trim() == "") indice = 1;

                            // The first column named fil becomes fil_in, and the column after it
                            // becomes fil_fin.
                            for (ii = 0; ii < cells1.Length; ii++)
                            {
                                if (cells1[ii].ToLower().Trim() == "fil")
                                {
                                    cells1[ii] = "fil_in";
                                    cells1[ii + 1] = "fil_fin";
                                    break;
                                }
                            }

                            // All names are cleaned once here: dots, slashes and asterisks are
                            // removed and spaces become "_".
                            for (ii = 0; ii < cells1.Length; ii++)
                            {
                                s = cells1[ii].Trim();
                                s = s.Replace(".", "");
                                s = s.Replace(" ", "_");
                                s = s.Replace("/", "");
                                s = s.Replace("*", "");
                                cells1[ii] = s;
                            }

                            lin1 = sr.ReadLine();
                            cells = lin1.Split('\t');
                            while (true)
                            {
                                indice1_ = indice;
                                nodex1 = xmlInput.CreateElement("trave"); nodex.AppendChild(nodex1);

                                // Attributes are written for the shorter of the data row and the
                                // names row.
                                for (ii = indice; ii < Math.Min(cells.Length, cells1.Length); ii++)
                                {
                                    s = cells1[ii];
                                    if (cells1[ii].Trim() != "") ((XmlElement)nodex1).SetAttribute(s.Trim(), cells[ii].Trim());
                                }

                                // The design criterion sits at offset + 23, and each new one
                                // becomes a c.a. "trave" material.
                                matTemp = clFunctionGen.find_materiale_asta_ca("trave", cells[indice + 23].Trim(), "", ref Materiali);
                                if (matTemp == null)
                                {
                                    matTemp = new clMateriale();
                                    matTemp.crit_progetto = cells[indice + 23].Trim();
                                    matTemp.elemento = "trave";
                                    matTemp.tipo = "c.a.";
                                    Materiali.Add(matTemp);
                                }
                                lin1 = sr.ReadLine();
                                if (lin1 == null) { break; }
                                cells = lin1.Split('\t');
                                if (cells.Length < 4) { break; }
                            }
                        }
                        // At end of file this break leaves the main loop.
                        if (lin1 == null) { break; }
                    }
                    catch (Exception wh_er)
                    {
                        MessageBox.Show("Impossibile leggere i dati delle travi in c.a..\n" + wh_er.Message);
                    }
                    #endregion

                    #region "TRAVI IN ACCIAIO"
                    try
                    {
                        // Steel or steel/timber beams at one level. quota is the title text
                        // without the prefix and with every 'm' removed.
                        if (lin1.Contains("TRAVI IN ACCIAIO ALLA QUOTA") || lin1.Contains("TRAVI IN ACCIAIO/LEGNO ALLA QUOTA"))
                        {
                            if (DebugMode) MessageBox.Show(lin1);
                            nodex = xmlInput.CreateElement("TRAVI_ACCIAIO_IMPALCATI"); rootNode.AppendChild(nodex);
                            cells = lin1.Split('\t');
                            s = cells[0].Trim(); if (s == "") s = cells[1].Trim();
                            s = s.Replace("TRAVI IN ACCIAIO ALLA QUOTA", "").Trim();
                            s = s.Replace("TRAVI IN ACCIAIO/LEGNO ALLA QUOTA", "").Trim();
                            s = s.Replace("m", "").Trim();
                            ((XmlElement)nodex).SetAttribute("quota", s);
                            indice1 = 1;
                            lin1 = sr.ReadLine();
                            lin1 = sr.ReadLine();
                            cells1 = lin1.Split('\t');
                            lin1 = sr.ReadLine();
                            cells = lin1.Split('\t');
                            // As for concrete beams, UM is cell 16 of the second header row, and
                            // the names at offset + 4 and offset + 5 are set to fil_in and
                            // fil_fin.
                            s = cells[16]; ((XmlElement)nodex).SetAttribute("UM", s);
                            indice = 0; if (cells[0].Trim() == "") indice = 1;
                            cells1[4 + indice] = "fil_in";
                            cells1[5 + indice] = "fil_fin";
                            for (ii = 0; ii < cells1.Length; ii++)
                            {
                                s = cells1[ii].Trim();
                                s = s.Replace(".", "");
                                s = s.Replace(" ", "_");
                                s = s.Replace("/", "");
                                cells1[ii] = s;
                            }

                            lin1 = sr.ReadLine();
                            cells = lin1.Split('\t');
                            while (true)
                            {
                                indice1_ = indice;
                                nodex1 = xmlInput.CreateElement("trave"); nodex.AppendChild(nodex1);
                                for (ii = indice; ii < cells.Length; ii++)
                                {
                                    if (cells1[ii].Trim() != "") ((XmlElement)nodex1).SetAttribute(cells1[ii].Trim(), cells[ii].Trim());
                                    // Any column whose name contains sez and whose value is
                                    // between 1001 and 9999 adds that value to trave_trave_list
                                    // and trave_colonna_list, which feed the steel lookup after
                                    // the loop.
                                    if (cells1[ii].ToLower().Contains("sez"))
                                    {
                                        int wh = 0; try { wh = int.Parse(cells[ii]); }
                                        catch { }
                                        if (wh > 1000 && wh < 10000)
                                        {
                                            if (!trave_trave_list.Contains(cells[ii])) trave_trave_list = trave_trave_list + cells[ii].Trim() + "|";
                                            if (!trave_colonna_list.Contains(cells[ii])) trave_colonna_list = trave_colonna_list + cells[ii].Trim() + "|";
                                        }
                                    }
                                }

                                lin1 = sr.ReadLine();
                                if (cells == null) { break; }
                                cells = lin1.Split('\t');
                                if (cells.Length < 4) { break; }
                            }
                        }
                    }
                    catch (Exception wh_er)
                    {
                        MessageBox.Show("Impossibile leggere i dati delle travi in acciaio.\n" + wh_er.Message);
                    }
                    // Past the beam blocks, end of file leaves the main loop before the remaining
                    // blocks test lin1.
                    if (lin1 == null) { break; }
                    #endregion

                    #region "DATI ASTE SPAZIALI"
                    try
                    {
                        // Space bars: two lines lead to the names row, and two more to the first
                        // data row.
                        if (lin1.Contains("DATI ASTE SPAZIALI"))
                        {
                            if (DebugMode) MessageBox.Show(lin1);
                            nodex = xmlInput.CreateElement("DATI_ASTE_SPAZIALI"); rootNode.AppendChild(nodex);

                            indice1 = 1;
                            lin1 = sr.ReadLine();
                            lin1 = sr.ReadLine();
                            cells1 = lin1.Split('\t');
                            lin1 = sr.ReadLine();
                            lin1 = sr.ReadLine();
                            cells = lin1.Split('\t');
                            indice = 0; if (cells[0].Trim() == "") indice = 1;

                            // Fixed names overwrite the header by position from the offset,
                            // skipping some positions: 0-2 are numero, filo_in and filo_fin; 5-7
                            // are nodo_in, nodo_fin and crit_prog; 12-18 are dx_in to dz_fin and
                            // crit_geo. Names the lookups after the loop read, such as Sez and
                            // Tipo_Elemento, must come from header columns outside the overwritten
                            // positions.
                            ii = indice;
                            cells1[ii++] = "numero";
                            cells1[ii++] = "filo_in";
                            cells1[ii++] = "filo_fin";
                            ii++; ii++;
                            cells1[ii++] = "nodo_in";
                            cells1[ii++] = "nodo_fin";
                            cells1[ii++] = "crit_prog";
                            ii++; ii++; ii++; ii++;
                            cells1[ii++] = "dx_in";
                            cells1[ii++] = "dy_in";
                            cells1[ii++] = "dz_in";
                            cells1[ii++] = "dx_fin";
                            cells1[ii++] = "dy_fin";
                            cells1[ii++] = "dz_fin";
                            cells1[ii++] = "crit_geo";
                            for (ii = 0; ii < cells1.Length; ii++)
                            {
                                s = cells1[ii].Trim();
                                s = s.Replace(".", "");
                                s = s.Replace(" ", "_");
                                s = s.Replace("/", "");
                                cells1[ii] = s;
                            }

                            while (true)
                            {
                                indice1_ = indice;
                                nodex1 = xmlInput.CreateElement("asta"); nodex.AppendChild(nodex1);
                                for (ii = indice; ii < cells.Length; ii++)
                                {

                                    if (cells1[ii].Trim() != "") ((XmlElement)nodex1).SetAttribute(cells1[ii].Trim(), cells[ii].Trim());
                                    // For section columns, the number sets materiale: above 1000
                                    // it is acciaio, and the first use adds it to both beam lists;
                                    // 1 to 200 is c.a.; anything else, including text that fails
                                    // to parse, is err.
                                    if (cells1[ii].ToLower().Contains("sez"))
                                    {
                                        int wh1 = 0;
                                        try { wh1 = int.Parse(cells[ii].Trim()); } catch { }
                                        s = "err";

                                        if (wh1 > 1000)
                                        {
                                            if (!trave_trave_list.Contains(cells[ii]))
                                            {
                                                trave_trave_list = trave_trave_list + cells[ii].Trim() + "|";
                                                trave_colonna_list = trave_colonna_list + cells[ii].Trim() + "|";
                                            }
                                            s = "acciaio";
                                        }
                                        if (wh1 > 0 && wh1 < 201) s = "c.a.";

                                        ((XmlElement)nodex1).SetAttribute("materiale", s);
                                    }
                                }

                                lin1 = sr.ReadLine();
                                if (cells == null) { break; }
                                cells = lin1.Split('\t');
                                if (cells.Length < 4) { break; }
                            }
                            if (cells == null) { break; }
                        }
                    }
                    catch (Exception wh_er)
                    {
                        MessageBox.Show("Impossibile leggere i dati delle aste spaziali.\n" + wh_er.Message);
                    }
                    if (lin1 == null) { break; }
                    #endregion

                    #region "ARCHIVIO SEZIONI ASTE IN MURATURA : XX"
                    try
                    {
                        // Masonry bar archive with two header rows. Each column whose name
                        // contains mater and whose value is neither "" nor "0" registers that
                        // masonry material.
                        if (lin1.Contains("ARCHIVIO SEZIONI ASTE IN MURATURA XX"))
                        {
                            if (DebugMode) MessageBox.Show(lin1);

                            nodex = xmlInput.CreateElement("ARCHIVIO_SEZIONI_ASTE_MURATURA"); rootNode.AppendChild(nodex);

                            lin1 = sr.ReadLine();
                            lin1 = sr.ReadLine();

                            cells1 = lin1.Split('\t');
                            lin1 = sr.ReadLine();

                            cells = lin1.Split('\t');
                            indice = 0; if (cells[0].Trim() == "") indice = 1;

                            // Names are joined with the cell below for as many cells as both rows
                            // have; for example, "Mater" over "Inf" gives "Mater_Inf".
                            for (ii = 0; ii < Math.Min(cells.Length, cells1.Length); ii++)
                            {
                                cells1[ii] = cells1[ii] + "_" + cells[ii];
                            }

                            for (ii = 0; ii < cells1.Length; ii++)
                            {
                                s = cells1[ii].Trim();
                                s = s.Replace(".", "");
                                s = s.Replace(" ", "_");
                                s = s.Replace("/", "");
                                cells1[ii] = s;
                            }

                            lin1 = sr.ReadLine(); if (lin1 == null) { break; }
                            cells = lin1.Split('\t');

                            if (cells.Length < 4) { break; }
                            while (true)
                            {
                                indice1_ = indice;
                                nodex1 = xmlInput.CreateElement("asta"); nodex.AppendChild(nodex1);
                                for (ii = indice; ii < cells.Length; ii++)
                                {
                                    if (cells1[ii].Trim() != "")
                                        ((XmlElement)nodex1).SetAttribute(cells1[ii].Trim(), cells[ii].Trim());

                                    if (cells1[ii].ToLower().Contains("mater") && cells[ii].Trim() != "0" && cells[ii].Trim() != "")
                                    {
                                        s = cells[ii].Trim();
                                        matMurTemp = clFunctionGen.find_materiale_muratura("", s, ref MaterialiMuratura);
                                        if (matMurTemp == null)
                                        {
                                            matMurTemp = new clMaterialeMuratura();
                                            matMurTemp.numero_archivio_CDS = s;
                                            MaterialiMuratura.Add(matMurTemp);
                                        }
                                    }
                                }

                                lin1 = sr.ReadLine();
                                if (lin1 == null) { break; }
                                cells = lin1.Split('\t');
                                if (cells.Length < 4) { break; }
                            }
                            if (cells == null) { break; }
                        }
                    }
                    catch (Exception wh_er)
                    {
                        MessageBox.Show("Impossibile leggere i dati aste in muratura.\n" + wh_er.Message);
                    }
                    if (lin1 == null) { break; }
                    #endregion

                    #region "CARICHI ASTE SPAZIALI"
                    try
                    {
                        // Distributed loads on bars. The line after the title carries the load
                        // condition and the seismic share.
                        if (lin1.Contains("CARICHI DISTRIBUITI ASTE"))
                        {
                            if (DebugMode) MessageBox.Show(lin1);
                            nodex = xmlInput.CreateElement("CARICHI_ASTE_SPAZIALI"); rootNode.AppendChild(nodex);
                            indice1 = 1;
                            lin1 = sr.ReadLine();
                            // Tabs are removed and the line is split on ':'. The first word of the
                            // second part is the condition, and the whole third part is the share.
                            // "Cond: 2 perm : 0.30" gives condition "2" and share " 0.30", stored
                            // untrimmed.
                            cells = lin1.Replace("\t", "").Trim().Split(':');
                            src = cells[1].Trim().Split(' ')[0];
                            s1 = cells[2];
                            ((XmlElement)nodex).SetAttribute("condizione_carico", src);
                            ((XmlElement)nodex).SetAttribute("aliquota_sismica", s1);

                            lin1 = sr.ReadLine();
                            lin1 = sr.ReadLine();

                            cells1 = lin1.Split('\t');
                            lin1 = sr.ReadLine();

                            cells = lin1.Split('\t');
                            // UM is cell 4 of the second header row. Ten fixed names then replace
                            // the header from the offset: asta, riferimento, six Q columns, Mt and
                            // Pretens.
                            s = cells[4].Trim(); ((XmlElement)nodex).SetAttribute("UM", s);

                            indice = 0; if (cells[0].Trim() == "") indice = 1;

                            ii = indice;
                            cells1[ii++] = "asta";
                            cells1[ii++] = "riferimento";
                            cells1[ii++] = "Qx_in";
                            cells1[ii++] = "Qy_in";
                            cells1[ii++] = "Qz_in";
                            cells1[ii++] = "Qi_fin";
                            cells1[ii++] = "Qy_fin";
                            cells1[ii++] = "Qz_fin";
                            cells1[ii++] = "Mt";
                            cells1[ii++] = "Pretens";

                            for (ii = 0; ii < cells1.Length; ii++)
                            {
                                s = cells1[ii].Trim();
                                s = s.Replace(".", "");
                                s = s.Replace(" ", "_");
                                s = s.Replace("/", "");
                                cells1[ii] = s;
                            }

                            lin1 = sr.ReadLine(); if (cells == null) { break; }
                            cells = lin1.Split('\t');
                            if (cells.Length < 4) { break; }

                            while (true)
                            {
                                indice1_ = indice;
                                nodex1 = xmlInput.CreateElement("asta"); nodex.AppendChild(nodex1);
                                for (ii = indice; ii < cells.Length; ii++)
                                {

                                    if (cells1[ii].Trim() != "") ((XmlElement)nodex1).SetAttribute(cells1[ii].Trim(), cells[ii].Trim());
                                }

                                lin1 = sr.ReadLine();
                                if (cells == null) { break; }
                                cells = lin1.Split('\t');
                                if (cells.Length < 4) { break; }
                            }
                        }
                    }
                    catch (Exception wh_er)
                    {
                        MessageBox.Show("Impossibile leggere i carichi aste spaziali.\n" + wh_er.Message);
                    }
                    if (lin1 == null) { break; }
                    #endregion

                    #region "SETTI IMPALCATI"
                    try
                    {
                        // Walls at one level. Titles that also mention FORI or CARICHI belong to
                        // other tables and are not read here.
                        if (lin1.Contains("SETTI ALLA QUOTA") && !lin1.Contains("FORI") && !lin1.Contains("CARICHI"))
                        {
                            if (DebugMode) MessageBox.Show(lin1);
                            nodex = xmlInput.CreateElement("SETTI_IMPALCATI"); rootNode.AppendChild(nodex);
                            cells = lin1.Split('\t');
                            s = cells[0].Trim(); if (s == "") s = cells[1].Trim();
                            s = s.Replace("SETTI ALLA QUOTA ", "").Trim();
                            ((XmlElement)nodex).SetAttribute("quota", s.Trim());
                            indice1 = 1;
                            lin1 = sr.ReadLine();
                            lin1 = sr.ReadLine();
                            cells1 = lin1.Split('\t');
                            lin1 = sr.ReadLine();
                            cells = lin1.Split('\t');
                            s = cells[16]; ((XmlElement)nodex).SetAttribute("UM", s);
                            indice = 0; if (cells[0].Trim() == "") indice = 1;

                            // numero, fil_in and fil_fin are forced at offsets 0, 3 and 4. A
                            // column named Mat and the two after it become Mat_rinf_mur,
                            // Mat_rinf_mur_In and Mat_rinf_mur_Fin.
                            cells1[indice] = "numero";
                            cells1[indice + 3] = "fil_in";
                            cells1[indice + 4] = "fil_fin";
                            for (ii = 0; ii < cells1.Length; ii++)
                            {
                                if (cells1[ii].Trim() == "Mat")
                                {
                                    cells1[ii] = "Mat_rinf_mur";
                                    cells1[ii + 1] = "Mat_rinf_mur_In";
                                    cells1[ii + 2] = "Mat_rinf_mur_Fin";
                                }
                                s = cells1[ii].Trim();
                                s = s.Replace(".", "");
                                s = s.Replace(" ", "_");
                                s = s.Replace("/", "");
                                cells1[ii] = s;
                            }

                            lin1 = sr.ReadLine();
                            cells = lin1.Split('\t');
                            while (true)
                            {
                                indice1_ = indice;
                                nodex1 = xmlInput.CreateElement("setto"); nodex.AppendChild(nodex1);
                                for (ii = indice; ii < cells.Length; ii++)
                                {
                                    if (cells1[ii].Trim() != "") ((XmlElement)nodex1).SetAttribute(cells1[ii].Trim(), cells[ii].Trim());
                                }
                                // The second data cell is added to setti_list once. After the loop
                                // it is looked up as the numero of a shell section to find the
                                // wall's material.
                                s = cells[indice + 1].Trim();

                                if (!("|" + setti_list).Contains("|" + s + "|"))
                                    setti_list = setti_list + s + "|";

                                lin1 = sr.ReadLine();
                                if (cells == null) { break; }
                                cells = lin1.Split('\t');
                                if (cells.Length < 4) { break; }
                            }

                        }
                    }
                    catch (Exception wh_er)
                    {
                        MessageBox.Show("Impossibile leggere i dati dei setti.\n" + wh_er.Message);
                    }
                    if (lin1 == null) { break; }
                    #endregion

                    #region "MEGAPIASTRE IN C.A."
                    try
                    {
                        // Mega-plates at one level. The first six names after the offset are
                        // fixed, and UM is cell offset + 4 of the units row.
                        if (lin1.Contains("GEOMETRIA MEGA-PIASTRE "))
                        {
                            if (DebugMode) MessageBox.Show(lin1);
                            nodex = xmlInput.CreateElement("GEOMETRIA_MEGA_PIASTRE"); rootNode.AppendChild(nodex);
                            cells = lin1.Split('\t');
                            s = cells[0].Trim(); if (s == "") s = cells[1].Trim();
                            s = s.Replace("GEOMETRIA MEGA-PIASTRE ALLA QUOTA", "").Trim();
                            s = s.Replace("m", "").Trim();
                            ((XmlElement)nodex).SetAttribute("quota", s);
                            indice1 = 1;
                            lin1 = sr.ReadLine();
                            cells1 = lin1.Split('\t');
                            indice = 0; if (cells1[0].Trim() == "") indice = 1;
                            cells1[indice] = "numero";
                            cells1[indice + 1] = "tipo_carico";
                            cells1[indice + 2] = "tipo_sez";
                            cells1[indice + 3] = "spessore";
                            cells1[indice + 4] = "Kwinkler";
                            cells1[indice + 5] = "Mat";

                            for (ii = 0; ii < cells1.Length; ii++)
                            {
                                s = cells1[ii].Trim();
                                s = s.Replace(".", "");
                                s = s.Replace(" ", "_");
                                s = s.Replace("/", "");
                                cells1[ii] = s;
                            }

                            lin1 = sr.ReadLine();
                            cells = lin1.Split('\t');
                            s = cells[indice + 4];
                            ((XmlElement)nodex).SetAttribute("UM", s);
                            lin1 = sr.ReadLine();
                            cells = lin1.Split('\t');
                            // The offset is recomputed on the first data row, since it can differ
                            // from the names row.
                            indice = 0; if (cells[0].Trim() == "") indice = 1;
                            while (true)
                            {
                                indice1_ = indice;
                                s = cells[indice].Trim();
                                if (s != "")
                                {
                                    nodex1 = xmlInput.CreateElement("megapiastra"); nodex.AppendChild(nodex1);
                                    for (ii = indice; ii < cells.Length; ii++)
                                    {
                                        if (cells1[ii].Trim() != "") ((XmlElement)nodex1).SetAttribute(cells1[ii].Trim(), cells[ii].Trim());
                                    }
                                    s = "elevazione";
                                    // A plate counts as foundation when func_converti_string_to_db
                                    // gives more than 0 for its Kwinkler cell (offset + 4), or
                                    // when that cell reads exactly "0,0"; otherwise it counts as
                                    // elevation.
                                    if (func_converti_string_to_db(cells[indice + 4]) > 0 || cells[indice + 4] == "0,0") { s = "fondazione"; }
                                    s = cells[indice + 2].Trim() + "_" + s + "_" + cells[indice + 5].Trim(); // cpe_elevazione_143
                                    // The key joins section type, elevazione or fondazione, and
                                    // material number with "_", and enters piastre_list once. The
                                    // plates stage after the loop splits it on "_", taking part 1
                                    // as extra and part 2 as the material.
                                    if (!("|" + piastre_list).Contains("|" + s + "|")) piastre_list = piastre_list + s + "|";
                                }

                                lin1 = sr.ReadLine();
                                if (cells == null) { break; }
                                cells = lin1.Split('\t');
                                if (cells.Length < 4) { break; }
                            }
                        }
                    }
                    catch (Exception wh_er)
                    {
                        MessageBox.Show("Impossibile leggere i dati delle megapiastre.\n" + wh_er.Message);
                    }
                    if (lin1 == null) { break; }
                    #endregion

                    #region "PIASTRE"
                    try
                    {
                        // Plates at one level. quota is the title text without the prefix and with
                        // every 'm' removed.
                        if (lin1.Contains("GEOMETRIA PIASTRE"))
                        {
                            if (DebugMode) MessageBox.Show(lin1);
                            nodex = xmlInput.CreateElement("GEOMETRIA_PIASTRE"); rootNode.AppendChild(nodex);
                            cells = lin1.Split('\t');
                            s = cells[0].Trim(); if (s == "") s = cells[1].Trim();
                            s = s.Replace("GEOMETRIA PIASTRE ALLA QUOTA", "").Trim();
                            s = s.Replace("m", "").Trim();
                            ((XmlElement)nodex).SetAttribute("quota", s);

                            indice1 = 1;
                            lin1 = sr.ReadLine();
                            cells1 = lin1.Split('\t');
                            indice = 0; if (cells1[0].Trim() == "") indice = 1;

                            lin1 = sr.ReadLine();
                            cells = lin1.Split('\t');
                            // Names are joined with the cell of the units row below. The Kwinkl
                            // column keeps its name and passes its unit to UM.
                            for (ii = 0; ii < cells1.Length; ii++)
                            {
                                if (cells1[ii].Contains("Kwinkl"))
                                {
                                    ((XmlElement)nodex).SetAttribute("UM", cells[ii].Trim());
                                }
                                else
                                {
                                    cells1[ii] = cells1[ii].Trim() + "_" + cells[ii].Trim();
                                }
                                s = cells1[ii].Trim();
                                s = s.Replace(".", "");
                                s = s.Replace(" ", "_");
                                s = s.Replace("/", "");
                                cells1[ii] = s;

                            }

                            lin1 = sr.ReadLine();
                            cells = lin1.Split('\t');
                            indice = 0; if (cells[0].Trim() == "") indice = 1;
                            while (true)
                            {
                                indice1_ = indice;
                                nodex1 = xmlInput.CreateElement("piastra"); nodex.AppendChild(nodex1);
                                for (ii = indice; ii < cells1.Length; ii++)
                                {
                                    // When a data row has more cells than names, each cell after
                                    // the first is replaced by its right neighbour before being
                                    // stored, which drops the cell right after the offset.
                                    if (cells.Length > cells1.Length)
                                    {
                                        if (ii > indice)
                                        {
                                            cells[ii] = cells[ii + 1].Trim();
                                        }
                                    }
                                    if (cells1[ii].Trim() != "") ((XmlElement)nodex1).SetAttribute(cells1[ii].Trim(), cells[ii].Trim());
                                }

                                // Type, Kwinkler and material are then read at offsets 10, 12 and
                                // 13 of the shifted row, building the same kind of key as for
                                // mega-plates.
                                s = "elevazione";
                                if (func_converti_string_to_db(cells[indice + 12]) > 0) { s = "fondazione"; }
                                s = cells[indice + 10].Trim() + "_" + s + "_" + cells[indice + 13]; // cpe_elevazione_143
                                if (!("|" + piastre_list).Contains("|" + s + "|")) piastre_list = piastre_list + s + "|";

                                lin1 = sr.ReadLine();
                                if (cells == null) { break; }
                                cells = lin1.Split('\t');
                                if (cells.Length < 4) { break; }

                            }
                        }
                    }
                    catch (Exception wh_er)
                    {
                        MessageBox.Show("Impossibile leggere i dati delle piastre c.a. (impalcati).\n" + wh_er.Message);
                    }
                    if (lin1 == null) { break; }
                    #endregion

                    #region "SHELL SPAZIALI"
                    try
                    {
                        // Space shells: a names row, a units row whose cell 16 is UM, then data
                        // rows.
                        if (lin1.Contains("DATI SHELL SPAZIALI"))
                        {
                            if (DebugMode) MessageBox.Show(lin1);
                            nodex = xmlInput.CreateElement("SHELL_SPAZIALI"); rootNode.AppendChild(nodex);
                            indice1 = 1;
                            lin1 = sr.ReadLine();
                            lin1 = sr.ReadLine();
                            cells1 = lin1.Split('\t');
                            lin1 = sr.ReadLine();
                            cells = lin1.Split('\t');
                            s = cells[16]; ((XmlElement)nodex).SetAttribute("UM", s);
                            indice = 0; if (cells[0].Trim() == "") indice = 1;

                            cells1[indice] = "numero";
                            // Filo and Nodo3d names get the cell below as a suffix; Shell becomes
                            // numero and Tipo becomes Mat.
                            for (ii = 0; ii < cells1.Length; ii++)
                            {
                                if (cells1[ii].Contains("Filo") || cells1[ii].Contains("Nodo3d"))
                                    cells1[ii] = cells1[ii].Trim() + "_" + cells[ii].Trim();
                                if (cells1[ii].Contains("Shell")) cells1[ii] = "numero";
                                if (cells1[ii].Contains("Tipo")) cells1[ii] = "Mat";
                                s = cells1[ii].Trim();
                                s = s.Replace(".", "");
                                s = s.Replace(" ", "_");
                                s = s.Replace("/", "");
                                cells1[ii] = s;
                            }

                            lin1 = sr.ReadLine();
                            cells = lin1.Split('\t');
                            while (true)
                            {
                                indice1_ = indice;
                                nodex1 = xmlInput.CreateElement("shell"); nodex.AppendChild(nodex1);
                                for (ii = indice; ii < cells.Length; ii++)
                                {
                                    if (cells1[ii].Trim() != "") ((XmlElement)nodex1).SetAttribute(cells1[ii].Trim(), cells[ii].Trim());
                                }
                                // The cell at offset 15 decides foundation (when it converts to
                                // more than 0) or elevation, and the next cell holds the material
                                // number. Each new material becomes an element "shell" with that
                                // word as extra; its c.a. details are filled after the loop.
                                i3 = indice + 15;
                                s = "elevazione";
                                if (func_converti_string_to_db(cells[i3++]) > 0) s = "fondazione";
                                locMat = clFunctionGen.find_materiale("shell", cells[i3].Trim(), s, "", ref Materiali);
                                if (locMat == null)
                                {
                                    locMat = new clMateriale();
                                    locMat.num_archivio = cells[i3].Trim();
                                    locMat.elemento = "shell";
                                    locMat.extra = s;
                                    Materiali.Add(locMat);
                                }

                                lin1 = sr.ReadLine();
                                if (cells == null) { break; }
                                cells = lin1.Split('\t');
                                if (cells.Length < 4) { break; }
                            }
                        }
                    }
                    catch (Exception wh_er)
                    {
                        MessageBox.Show("Impossibile leggere i dati shell spaziali.\n" + wh_er.Message);
                    }
                    if (lin1 == null) { break; }
                    #endregion

                    #region "COMBINAZIONI DI CARICO"
                    try
                    {
                        // Load combinations. The title text after the prefix, with dots removed,
                        // is stored as SL.
                        if (lin1.Contains("COMBINAZIONI CARICHI"))
                        {
                            if (DebugMode) MessageBox.Show(lin1);
                            nodex = xmlInput.CreateElement("COMBINAZIONI_CARICHI"); rootNode.AppendChild(nodex);
                            cells1 = lin1.Split('\t');
                            // SL comes from the first cell only, so a title line that starts with
                            // a tab gives an empty SL.
                            s = cells1[0];
                            s = s.Replace("COMBINAZIONI CARICHI", "").Trim();
                            s = s.Replace("COMBINAZIONI CARICHI", "").Trim();
                            s = s.Replace(".", "");
                            ((XmlElement)nodex).SetAttribute("SL", s);

                            indice1 = 1;
                            lin1 = sr.ReadLine();
                            cells1 = lin1.Split('\t');
                            indice = 0; if (cells[0].Trim() == "") indice = 1;
                            cells1[indice] = "numero";
                            indice1 = 0;
                            // Names are cleaned. Non-blank names under three characters are
                            // counted as combination columns into num_comb; numero, forced at the
                            // offset, is not counted.
                            for (ii = 0; ii < cells1.Length; ii++)
                            {
                                s = cells1[ii].Trim();
                                s = s.Replace(".", "");
                                s = s.Replace(" ", "_");
                                s = s.Replace("/", "");
                                cells1[ii] = s;
                                if (cells1[ii].Trim() != "" && cells1[ii].Trim().Length < 3) indice1++;
                                // Names starting with a digit get a "c" prefix, because an XML
                                // name cannot begin with a digit: "12" becomes "c12".
                                if (cells1[ii].StartsWith("1") || cells1[ii].StartsWith("2") || cells1[ii].StartsWith("3") || cells1[ii].StartsWith("4") || cells1[ii].StartsWith("5"))
                                    cells1[ii] = "c" + cells1[ii];
                                if (cells1[ii].StartsWith("6") || cells1[ii].StartsWith("7") || cells1[ii].StartsWith("8") || cells1[ii].StartsWith("9") || cells1[ii].StartsWith("0"))
                                    cells1[ii] = "c" + cells1[ii];
                            }
                            ((XmlElement)nodex).SetAttribute("num_comb", indice1.ToString());

                            lin1 = sr.ReadLine();
                            cells = lin1.Split('\t');
                            // indice1 is now how many more cells a data row has than the names
                            // row. When it is positive, columns past index 1 take their value one
                            // cell to the right. With 10 names and 11 data cells, column 2 reads
                            // cell 3, and the last column read is 9, which takes cell 10.
                            indice1 = cells.Length - cells1.Length;
                            while (true)
                            {
                                nodex1 = xmlInput.CreateElement("carico"); nodex.AppendChild(nodex1);

                                for (ii = indice; ii < cells.Length - indice1; ii++)
                                {
                                    s = cells[ii]; if (indice1 > 0 && ii > 1) s = cells[ii + 1];
                                    if (cells1[ii].Trim() != "") ((XmlElement)nodex1).SetAttribute(cells1[ii].Trim(), s.Trim());
                                }

                                lin1 = sr.ReadLine();
                                if (cells == null) { break; }
                                cells = lin1.Split('\t');
                                if (cells.Length < 4) { break; }
                            }
                        }
                    }
                    catch (Exception wh_er)
                    {
                        MessageBox.Show("Impossibile leggere le combinazioni di carico.\n" + wh_er.Message);
                    }
                    if (lin1 == null) { break; }
                    #endregion

                    #region "COMBINAZIONI SLE"
                    try
                    {
                        // Other combination tables, whose title has COMBINAZIONI but not CARICHI,
                        // are read the same way into COMBINAZIONI_SLE.
                        if (lin1.Contains("COMBINAZIONI") && !lin1.Contains("CARICHI"))
                        {
                            if (DebugMode) MessageBox.Show(lin1);
                            nodex = xmlInput.CreateElement("COMBINAZIONI_SLE"); rootNode.AppendChild(nodex);
                            cells1 = lin1.Split('\t');
                            s = cells1[0];

                            s = s.Replace("COMBINAZIONI ", "").Trim();
                            s = s.Replace("COMBINAZIONI ", "").Trim();
                            s = s.Replace(".", "");
                            ((XmlElement)nodex).SetAttribute("SL", s);

                            indice1 = 1;

                            lin1 = sr.ReadLine();
                            cells1 = lin1.Split('\t');
                            indice = 0; if (cells[0].Trim() == "") indice = 1;
                            cells1[indice] = "numero";
                            indice1 = 0;
                            for (ii = 0; ii < cells1.Length; ii++)
                            {
                                s = cells1[ii].Trim();
                                s = s.Replace(".", "");
                                s = s.Replace(" ", "_");
                                s = s.Replace("/", "");
                                cells1[ii] = s;
                                if (cells1[ii].Trim() != "" && cells1[ii].Trim().Length < 3) indice1++;

                                if (cells1[ii].StartsWith("1") || cells1[ii].StartsWith("2") || cells1[ii].StartsWith("3") || cells1[ii].StartsWith("4") || cells1[ii].StartsWith("5"))
                                    cells1[ii] = "c" + cells1[ii];
                                if (cells1[ii].StartsWith("6") || cells1[ii].StartsWith("7") || cells1[ii].StartsWith("8") || cells1[ii].StartsWith("9") || cells1[ii].StartsWith("0"))
                                    cells1[ii] = "c" + cells1[ii];
                            }
                            ((XmlElement)nodex).SetAttribute("num_comb", indice1.ToString());

                            lin1 = sr.ReadLine();

                            cells = lin1.Split('\t');

                            indice1 = cells.Length - cells1.Length;
                            while (true)
                            {

                                nodex1 = xmlInput.CreateElement("carico"); nodex.AppendChild(nodex1);
                                for (ii = indice; ii < cells.Length - indice1; ii++)
                                {
                                    s = cells[ii];
                                    if (indice1 > 0 && ii > 1) s = cells[ii + 1];
                                    if (cells1[ii].Trim() != "") ((XmlElement)nodex1).SetAttribute(cells1[ii].Trim(), s.Trim());
                                }

                                lin1 = sr.ReadLine();
                                if (lin1 == null) { break; }
                                cells = lin1.Split('\t');
                                if (cells == null) { break; }
                                if (cells.Length < 4) { break; }
                            }
                        }
                    }
                    catch (Exception wh_er)
                    {
                        MessageBox.Show("Impossibile leggere le combinazioni SLE.\n" + wh_er.Message);
                    }
                    if (lin1 == null) { break; }
                    #endregion

                    // This reads the line for the next pass; end of file ends the import loop.
                    lin1 = sr.ReadLine();
                    if (lin1 == null) { break; }
                    if (cells == null) { break; }
                }

                if (AccodaTutto) MessageBox.Show("end while: ");

                #region "XML COMBINAZIONI"
                // A summary of the load conditions is built from the first COMBINAZIONI_CARICHI
                // table only. Each of its rows with a DESCRIZIONI attribute becomes a carico whose
                // text is that description.
                list = rootNode.SelectNodes("COMBINAZIONI_CARICHI");
                nodex = xmlInput.CreateElement("COMBINAZIONI_CARICHI_SUNTO"); rootNode.AppendChild(nodex);

                indice = 0;
                indice1 = 0;
                // num_comb_tot sums num_comb over all combination tables; for example, 12 and 8
                // give 20.
                foreach (XmlNode xmlnode in list) { if (xmlnode.Attributes.GetNamedItem("num_comb") != null) indice += int.Parse(xmlnode.Attributes.GetNamedItem("num_comb").Value); }
                if (list.Count > 0)
                {
                    nodex1 = list[0];
                    foreach (XmlNode xmlnode in nodex1.ChildNodes)
                    {
                        if (xmlnode.Attributes.GetNamedItem("DESCRIZIONI") != null)
                        {
                            s = xmlnode.Attributes.GetNamedItem("DESCRIZIONI").Value;
                            nodex1 = xmlInput.CreateElement("carico");
                            nodex1.InnerText = s;
                            nodex.AppendChild(nodex1);
                            // A description containing vento marks wind as present and is appended
                            // once to the pipe list vento_condizioni_carico.
                            if (s.ToLower().Contains("vento"))
                            {
                                DatiGenerali.vento_esiste = 1;
                                if (!DatiGenerali.vento_condizioni_carico.Contains(s))
                                    DatiGenerali.vento_condizioni_carico = DatiGenerali.vento_condizioni_carico + s + "|";
                            }
                        }
                    }
                }
                ((XmlElement)nodex).SetAttribute("num_comb_tot", indice.ToString());
                if (AccodaTutto) MessageBox.Show("cb tot: ");
                #endregion

                mat_mur = ""; mat_FC = ""; mat_Vm = ""; mat_filaretture = ""; mat_filadestre = ""; filo_inf = ""; filo_fin = ""; filo_tmp = "";
                // After the loop, the material keys gathered in the pipe lists are resolved
                // against the archive tables now under INPUT.
                nodex = xmlInput.CreateElement("MATERIALI"); rootNode.AppendChild(nodex);

                // setti
                s = setti_list;
                // Split leaves an empty last entry, so "12|" gives two entries and an empty list
                // gives one; v.Length > 1 therefore means at least one key. Empty entries are
                // skipped.
                v = s.Split('|');
                if (v.Length > 1)
                {
                    for (ii = 0; ii < v.Length; ii++)
                    {
                        mx = v[ii].Trim();
                        if (mx != "")
                        {
                            // A wall's shell section gives its material number (Mat). That number
                            // is looked up first among concrete shell materials and, failing that,
                            // among masonry materials.
                            node_CAS1 = rootNode.SelectSingleNode("descendant::Archivio_Sezioni_Shells/sezione[@numero='" + mx + "']");
                            if (node_CAS1 != null)
                            {
                                if (node_CAS1.Attributes.GetNamedItem("Mat") != null)
                                {
                                    num_mat = node_CAS1.Attributes.GetNamedItem("Mat").Value;
                                    node_SezCLS = rootNode.SelectSingleNode("descendant::Archivio_Materiali_Shells_CA_caratterisiche/materiale[@numero='" + num_mat + "']");

                                    if (node_SezCLS != null)
                                    {
                                        mat_mur = ""; mat_Vm = "";
                                        if (node_SezCLS.Attributes.GetNamedItem("Classe_CLS") != null) mat_mur = node_SezCLS.Attributes.GetNamedItem("Classe_CLS").Value;
                                        if (node_SezCLS.Attributes.GetNamedItem("Classe_Acciaio") != null) mat_Vm = node_SezCLS.Attributes.GetNamedItem("Classe_Acciaio").Value;
                                        // Only a material with both classes becomes a c.a. "setti"
                                        // entry, and only when find_materiale knows none with the
                                        // same classes.
                                        if (mat_mur != "" && mat_Vm != "")
                                        {
                                            locMat = clFunctionGen.find_materiale("setti", mat_mur, mat_Vm, "", ref Materiali);

                                            if (locMat == null)
                                            {
                                                locMat = new clMateriale();
                                                locMat.tipo = "c.a.";
                                                locMat.classe_fe_ca = mat_Vm;
                                                locMat.classe = mat_mur;
                                                locMat.elemento = "setti";
                                                // The ambient, reinforcement type and the Setti
                                                // column (stored as Copr_ferr) come from the same
                                                // characteristics row.
                                                mat_Vm = ""; if (node_SezCLS.Attributes.GetNamedItem("Tipo_Ambiente") != null) mat_Vm = node_SezCLS.Attributes.GetNamedItem("Tipo_Ambiente").Value;
                                                locMat.Tipo_Ambiente = mat_Vm;
                                                mat_Vm = ""; if (node_SezCLS.Attributes.GetNamedItem("Tipo_Armatura") != null) mat_Vm = node_SezCLS.Attributes.GetNamedItem("Tipo_Armatura").Value;
                                                locMat.Tipo_Armatura = mat_Vm;
                                                mat_Vm = ""; if (node_SezCLS.Attributes.GetNamedItem("Setti") != null) mat_Vm = node_SezCLS.Attributes.GetNamedItem("Setti").Value;
                                                locMat.Copr_ferr = mat_Vm;
                                                // fyk and fck come from the criteria row whose Cri
                                                // equals the material number, looked for first as
                                                // materiale and then as criterio.
                                                node_CAS1 = rootNode.SelectSingleNode("descendant::Archivio_Materiali_Shells_CA_Criteri_SLU_SLE/materiale[@Cri='" + num_mat + "']");
                                                if (node_CAS1 == null) node_CAS1 = rootNode.SelectSingleNode("descendant::Archivio_Materiali_Shells_CA_Criteri_SLU_SLE/criterio[@Cri='" + num_mat + "']");
                                                if (node_CAS1 != null)
                                                {
                                                    mat_Vm = ""; if (node_CAS1.Attributes.GetNamedItem("fyk") != null) mat_Vm = node_CAS1.Attributes.GetNamedItem("fyk").Value;
                                                    locMat.fyk = mat_Vm;
                                                    mat_Vm = ""; if (node_CAS1.Attributes.GetNamedItem("fck") != null) mat_Vm = node_CAS1.Attributes.GetNamedItem("fck").Value;
                                                    locMat.fck = mat_Vm;
                                                }
                                                Materiali.Add(locMat);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // A number not found among concrete shell materials but
                                        // present in the first masonry table becomes a
                                        // MaterialiMuratura entry.
                                        node_SezCLS = rootNode.SelectSingleNode("descendant::Dati_Maschi_Murari_1/muratura[@numero='" + num_mat + "']");
                                        if (node_SezCLS != null)
                                        {
                                            mat_Vm = ""; if (node_SezCLS.Attributes.GetNamedItem("Descrizione_Estesa") != null) mat_Vm = node_SezCLS.Attributes.GetNamedItem("Descrizione_Estesa").Value;

                                            matMurTemp = clFunctionGen.find_materiale_muratura("", num_mat, ref MaterialiMuratura);
                                            if (matMurTemp == null)
                                            {
                                                matMurTemp = new clMaterialeMuratura();
                                                matMurTemp.numero_archivio_CDS = num_mat;
                                                MaterialiMuratura.Add(matMurTemp);
                                            }

                                        }
                                    }
                                }
                            }
                        }

                    }
                }

                // piastre
                s = piastre_list;
                // Plate keys are resolved the same way as walls, but the material number comes
                // from the key itself.
                v = s.Split('|');

                if (v.Length > 1)
                {
                    for (ii = 0; ii < v.Length; ii++)
                    {
                        num_mat = "";
                        // A key splits on "_" into type, elevazione or fondazione, and material
                        // number; keys with fewer than three parts are skipped.
                        stmp = v[ii].Split('_');

                        if (stmp.Length > 2) num_mat = stmp[2];
                        mx = v[ii].Trim();
                        if (num_mat != "")
                        {
                            node_SezCLS = rootNode.SelectSingleNode("descendant::Archivio_Materiali_Shells_CA_caratterisiche/materiale[@numero='" + num_mat + "']");
                            if (node_SezCLS != null)
                            {
                                mat_Vm = "";
                                mat_FC = "";
                                if (node_SezCLS.Attributes.GetNamedItem("Classe_CLS") != null) mat_Vm = node_SezCLS.Attributes.GetNamedItem("Classe_CLS").Value;
                                mat_FC = "";
                                if (node_SezCLS.Attributes.GetNamedItem("Classe_Acciaio") != null) mat_FC = node_SezCLS.Attributes.GetNamedItem("Classe_Acciaio").Value;
                                if (mat_Vm != "" && mat_FC != "")
                                {
                                    // As for walls, only a material with both classes becomes a
                                    // c.a. "piastre" entry. Its extra is the elevazione/fondazione
                                    // part of the key, and Copr_ferr comes from the Piastre
                                    // column.
                                    locMat = clFunctionGen.find_materiale("piastre", mat_Vm, mat_FC, "", ref Materiali);

                                    if (locMat == null)
                                    {
                                        locMat = new clMateriale();
                                        locMat.tipo = "c.a.";
                                        locMat.classe_fe_ca = mat_FC;
                                        locMat.classe = mat_Vm;
                                        if (node_SezCLS.Attributes.GetNamedItem("Tipo_Ambiente") != null) locMat.Tipo_Ambiente = node_SezCLS.Attributes.GetNamedItem("Tipo_Ambiente").Value;
                                        if (node_SezCLS.Attributes.GetNamedItem("Tipo_Armatura") != null) locMat.Tipo_Armatura = node_SezCLS.Attributes.GetNamedItem("Tipo_Armatura").Value;
                                        locMat.elemento = "piastre";
                                        if (stmp.Length > 1) locMat.extra = stmp[1];
                                        mat_Vm = ""; if (node_SezCLS.Attributes.GetNamedItem("Piastre") != null) mat_Vm = node_SezCLS.Attributes.GetNamedItem("Piastre").Value;
                                        locMat.Copr_ferr = mat_Vm;

                                        node_CAS1 = rootNode.SelectSingleNode("descendant::Archivio_Materiali_Shells_CA_Criteri_SLU_SLE/materiale[@Cri='" + num_mat + "']");
                                        if (node_CAS1 != null)
                                        {
                                            mat_Vm = ""; if (node_CAS1.Attributes.GetNamedItem("fyk") != null) mat_Vm = node_CAS1.Attributes.GetNamedItem("fyk").Value;
                                            locMat.fyk = mat_Vm;
                                            mat_Vm = ""; if (node_CAS1.Attributes.GetNamedItem("fck") != null) mat_Vm = node_CAS1.Attributes.GetNamedItem("fck").Value;
                                            locMat.fck = mat_Vm;
                                        }

                                        Materiali.Add(locMat);

                                    }
                                }
                            }
                        }
                    }
                }

                // aste
                s = trave_trave_list;
                // v keeps only the last split, so the steel lookup further down works on
                // trave_colonna_list.
                v = s.Split('|');
                s = trave_piano_list;
                v = s.Split('|');
                s = trave_colonna_list;
                v = s.Split('|');

                // Every space bar whose section is between 1 and 200 registers a c.a. material by
                // its crit_prog. Bars whose Tipo_Elemento mentions pilastr count as pilastro, and
                // all others as trave. A missing or unparsable Sez gives 0, so the bar is skipped.
                node_CAS1 = rootNode.SelectSingleNode("DATI_ASTE_SPAZIALI");
                if (node_CAS1 != null)
                {
                    foreach (XmlNode node_trave in node_CAS1.SelectNodes("asta"))
                    {
                        ll = 0;
                        if (node_trave.Attributes.GetNamedItem("Sez") != null)
                        {
                            try
                            {
                                ll = int.Parse(node_trave.Attributes.GetNamedItem("Sez").Value.Trim());
                            }
                            catch { }
                        }
                        if (ll < 1 || ll > 200) { continue; }
                        mat_Vm = ""; if (node_trave.Attributes.GetNamedItem("Tipo_Elemento") != null)
                            mat_Vm = node_trave.Attributes.GetNamedItem("Tipo_Elemento").Value.Trim();
                        tTipo_Profilo = "trave";
                        if (mat_Vm.ToLower().Contains("pilastr")) tTipo_Profilo = "pilastro";
                        loc_Mat = ""; if (node_trave.Attributes.GetNamedItem("crit_prog") != null)
                            loc_Mat = node_trave.Attributes.GetNamedItem("crit_prog").Value.Trim();
                        matTemp = clFunctionGen.find_materiale_asta_ca(tTipo_Profilo, loc_Mat, "", ref Materiali);
                        if (matTemp == null)
                        {
                            matTemp = new clMateriale();
                            matTemp.crit_progetto = loc_Mat;
                            matTemp.elemento = tTipo_Profilo;
                            matTemp.tipo = "c.a.";
                            Materiali.Add(matTemp);
                        }
                    }
                }

                // Each steel section number is looked up in the steel archive, and its Mat decides
                // the material. Numbers 1 to 100 are steel, whose class comes from classe_Fe on
                // the materials page; numbers 201 to 299 are timber, whose class comes from the
                // timber table. Other numbers register nothing.
                if (v.Length > 1)
                {
                    for (ii = 0; ii < v.Length; ii++)
                    {
                        mx = v[ii].Trim();
                        if (mx != "")
                        {
                            // The steel archive rows need a column named Sez for this lookup; Mat
                            // then gives the material number.
                            node_CAS1 = rootNode.SelectSingleNode("descendant::Archivio_Sezioni_Acciaio/sezione[@Sez='" + mx + "']");
                            if (node_CAS1 != null)
                            {
                                mat_Vm = "";
                                mat_FC = "";
                                num_mat = "";
                                if (node_CAS1.Attributes.GetNamedItem("Mat") != null) num_mat = node_CAS1.Attributes.GetNamedItem("Mat").Value;
                                ll = 0;
                                try
                                {
                                    ll = int.Parse(num_mat);
                                }
                                catch { }
                                // For 1 to 100, the materials-page row with the same Mat supplies
                                // classe_Fe, and an unknown class becomes tipo acciaio with extra
                                // carpenteria.
                                if (ll > 0 && ll < 101)
                                {
                                    // acciaio carp.
                                    node_CAS1 = rootNode.SelectSingleNode("descendant::Archivio_Sezioni_Acciaio/materiale[@Mat='" + num_mat + "']");
                                    if (node_CAS1 != null)
                                    {
                                        if (node_CAS1.Attributes.GetNamedItem("classe_Fe") != null)
                                        {
                                            mat_Vm = node_CAS1.Attributes.GetNamedItem("classe_Fe").Value;

                                            locMat = clFunctionGen.find_materiale_acciaio(mat_Vm, "acciaio", ref Materiali);

                                            if (locMat == null)
                                            {
                                                locMat = new clMateriale();
                                                locMat.classe = mat_Vm;
                                                locMat.tipo = "acciaio";
                                                locMat.extra = "carpenteria";
                                                locMat.num_archivio = num_mat;

                                                Materiali.Add(locMat);
                                            }
                                        }
                                    }
                                }
                                // For 201 to 299, the timber row with the same Mat supplies
                                // classe, which is registered as tipo legno.
                                if (ll > 200 && ll < 300)
                                {
                                    // legno
                                    node_CAS1 = rootNode.SelectSingleNode("descendant::Caratteristiche_Materiale_Legno/materiale[@Mat='" + num_mat + "']");
                                    if (node_CAS1 != null)
                                    {
                                        if (node_CAS1.Attributes.GetNamedItem("classe") != null)
                                        {
                                            mat_Vm = node_CAS1.Attributes.GetNamedItem("classe").Value;
                                            locMat = clFunctionGen.find_materiale_acciaio(mat_Vm, "legno", ref Materiali);

                                            if (locMat == null)
                                            {
                                                locMat = new clMateriale();
                                                locMat.classe = mat_Vm;
                                                locMat.tipo = "legno";
                                                locMat.extra = "carpenteria";
                                                locMat.num_archivio = num_mat;

                                                Materiali.Add(locMat);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // finale
                listMatCA = new List<clMateriale>();
                try
                {
                    listMatCA = new List<clMateriale>();
                    // The loop runs over a copy, because a masonry entry can be removed from
                    // Materiali inside it; removing from the list being enumerated would throw.
                    foreach (clMateriale mCA1 in Materiali.ToArray())
                    {
                        // Only shell materials are completed here.
                        if (mCA1.elemento != "shell") continue;

                        num_mat = mCA1.num_archivio;

                        node_CAS1 = rootNode.SelectSingleNode("descendant::Archivio_Materiali_Shells_CA_caratterisiche/materiale[@numero='" + num_mat + "']");

                        if (node_CAS1 != null)
                        {
                            mat_Vm = "";
                            mat_FC = "";
                            if (node_CAS1.Attributes.GetNamedItem("Classe_CLS") != null) mat_Vm = node_CAS1.Attributes.GetNamedItem("Classe_CLS").Value;
                            if (node_CAS1.Attributes.GetNamedItem("Classe_Acciaio") != null) mat_FC = node_CAS1.Attributes.GetNamedItem("Classe_Acciaio").Value;
                            // A shell material found among the concrete shell characteristics with
                            // both classes becomes tipo c.a., with ambient, reinforcement and
                            // Setti cover. fyk and fck come from the criteria row with a matching
                            // Cri.
                            if (mat_Vm != "" && mat_FC != "")
                            {
                                mCA1.tipo = "c.a.";
                                mCA1.classe_fe_ca = mat_FC;
                                mCA1.classe = mat_Vm;
                                mCA1.elemento = "shell";
                                mat_Vm = "";
                                if (node_CAS1.Attributes.GetNamedItem("Tipo_Ambiente") != null) mat_Vm = node_CAS1.Attributes.GetNamedItem("Tipo_Ambiente").Value;
                                mCA1.Tipo_Ambiente = mat_Vm;
                                mat_Vm = "";
                                if (node_CAS1.Attributes.GetNamedItem("Tipo_Armatura") != null) mat_Vm = node_CAS1.Attributes.GetNamedItem("Tipo_Armatura").Value;
                                mCA1.Tipo_Armatura = mat_Vm;
                                mat_Vm = "";
                                if (node_CAS1.Attributes.GetNamedItem("Setti") != null) mat_Vm = node_CAS1.Attributes.GetNamedItem("Setti").Value;
                                mCA1.Copr_ferr = mat_Vm;

                                node_CAS1 = rootNode.SelectSingleNode("descendant::Archivio_Materiali_Shells_CA_Criteri_SLU_SLE/materiale[@Cri='" + num_mat + "']");
                                if (node_CAS1 != null)
                                {
                                    mat_Vm = ""; if (node_CAS1.Attributes.GetNamedItem("fyk") != null) mat_Vm = node_CAS1.Attributes.GetNamedItem("fyk").Value;
                                    mCA1.fyk = mat_Vm;
                                    mat_Vm = ""; if (node_CAS1.Attributes.GetNamedItem("fck") != null) mat_Vm = node_CAS1.Attributes.GetNamedItem("fck").Value;
                                    mCA1.fck = mat_Vm;
                                }
                            }
                        }
                        else
                        {
                            // A shell number found only in the first masonry table is masonry. It
                            // is added to MaterialiMuratura and, when newly added, removed from
                            // Materiali.
                            node_CAS1 = rootNode.SelectSingleNode("descendant::Dati_Maschi_Murari_1/muratura[@numero='" + num_mat + "']");
                            if (node_CAS1 != null)
                            {
                                mat_Vm = ""; if (node_CAS1.Attributes.GetNamedItem("Descrizione_Estesa") != null) mat_Vm = node_CAS1.Attributes.GetNamedItem("Descrizione_Estesa").Value;

                                matMurTemp = clFunctionGen.find_materiale_muratura("", num_mat, ref MaterialiMuratura);
                                if (matMurTemp == null)
                                {
                                    matMurTemp = new clMaterialeMuratura();
                                    matMurTemp.numero_archivio_CDS = num_mat;
                                    MaterialiMuratura.Add(matMurTemp);
                                    // rimuovi materiale
                                    Materiali.Remove(mCA1);
                                }

                            }
                        }
                    }
                }
                catch (Exception wh_err)
                {
                    MessageBox.Show("Impossibile creare l'archivio materiali shells c.a.\n" + wh_err.Message);
                }

                #region "Materiali C.A."
                // The remaining stages need the data file fileXML_Dati to exist. When it is
                // missing, a message is shown and nothing after it runs, including the saves.
                xmlDocMat = new XmlDocument();
                xmlDocMat.XmlResolver = null;
                if (!File.Exists(fileXML_Dati)) { MessageBox.Show("Impossibile leggere il file dati"); }
                else
                {
                    xmlDocMat.Load(fileXML_Dati);
                    // The last top-level node of the data file must exist, or the import returns;
                    // xNode_Mat1 is reassigned before its next use.
                    xNode_Mat1 = xmlDocMat.ChildNodes[xmlDocMat.ChildNodes.Count - 1];
                    if (xNode_Mat1 == null) { MessageBox.Show("Impossibile leggere il file dati/2"); return; }
                    listMatCA = new List<clMateriale>();
                    // Concrete materials are written first: one materiale under INPUT/MATERIALI/CA
                    // for each, and one item under a new c.a. category in the PG document.
                    foreach (clMateriale mCA in Materiali) { if (mCA.tipo == "c.a.") listMatCA.Add(mCA); }

                    if (listMatCA.Count > 0)
                    {
                        // func_crea_nodo_xml adds a node under the PG Materiali category and
                        // returns it. Each material then adds an Elemento item below it with a
                        // title, mat_Fe as description, and a class text.
                        xNode_Mat1 = func_crea_nodo_xml(xmlDocPG, node_PG_Materiali, "materiali_CA", "categ", "Elementi in C.A.", "c.a.", "");

                        xNode_Mat = xmlInput.CreateElement("CA"); nodex.AppendChild(xNode_Mat);
                        // mat_Fe is the same description for every concrete item.
                        mat_Fe = "Classe del calcestruzzo e dell'acciaio";
                        foreach (clMateriale mCA in listMatCA)
                        {
                            mat_Vm = ""; mat_FC = "";
                            xNode_Mat2 = xmlInput.CreateElement("materiale"); xNode_Mat.AppendChild(xNode_Mat2);
                            ((XmlElement)xNode_Mat2).SetAttribute("elemento", mCA.elemento);
                            ((XmlElement)xNode_Mat2).SetAttribute("crit_prog", mCA.crit_progetto);
                            ((XmlElement)xNode_Mat2).SetAttribute("num_archivio", mCA.num_archivio);

                            if (mCA.elemento == "pilastro" || mCA.elemento == "trave")
                            {
                                // Columns and beams take their classes and covers from the
                                // criterio whose Crit_Nro equals the material's crit_progetto.
                                // That criterio must be in the criteria table whose elementi is
                                // exactly 'CARATTERISTICHE DEL MATERIALE'.
                                node_CAS1 = rootNode.SelectSingleNode("descendant::Criteri_Progetto[@elementi='CARATTERISTICHE DEL MATERIALE']");
                                if (node_CAS1 != null)
                                {
                                    node_CAS2 = node_CAS1.SelectSingleNode("descendant::criterio[@Crit_Nro='" + mCA.crit_progetto.Trim() + "']");
                                    if (node_CAS2 != null)
                                    {
                                        if (node_CAS2.Attributes.GetNamedItem("Classe_CLS") != null)
                                        {
                                            mat_Vm = node_CAS2.Attributes.GetNamedItem("Classe_CLS").Value;
                                            ((XmlElement)xNode_Mat2).SetAttribute("Classe_CLS", node_CAS2.Attributes.GetNamedItem("Classe_CLS").Value);
                                        }
                                        if (node_CAS2.Attributes.GetNamedItem("Classe_Acciaio") != null)
                                        {
                                            mat_FC = node_CAS2.Attributes.GetNamedItem("Classe_Acciaio").Value;
                                            ((XmlElement)xNode_Mat2).SetAttribute("Classe_Acciaio", node_CAS2.Attributes.GetNamedItem("Classe_Acciaio").Value);
                                        }
                                        if (node_CAS2.Attributes.GetNamedItem("Tipo_Ambiente") != null)
                                        {
                                            ((XmlElement)xNode_Mat2).SetAttribute("Tipo_Ambiente", node_CAS2.Attributes.GetNamedItem("Tipo_Ambiente").Value);
                                        }
                                        if (node_CAS2.Attributes.GetNamedItem("Tipo_Armatura") != null)
                                        {
                                            ((XmlElement)xNode_Mat2).SetAttribute("Tipo_Armatura", node_CAS2.Attributes.GetNamedItem("Tipo_Armatura").Value);
                                        }
                                        if (node_CAS2.Attributes.GetNamedItem("Copr_staf") != null)
                                        {
                                            ((XmlElement)xNode_Mat2).SetAttribute("Copr_staf", node_CAS2.Attributes.GetNamedItem("Copr_staf").Value);
                                        }
                                        if (node_CAS2.Attributes.GetNamedItem("Copr_ferr") != null)
                                        {
                                            ((XmlElement)xNode_Mat2).SetAttribute("Copr_ferr", node_CAS2.Attributes.GetNamedItem("Copr_ferr").Value);
                                        }
                                        // The item text joins both classes; for example, "C25/30"
                                        // and "B450C" give "C25/30 - B450C". With only the
                                        // concrete class known, that class alone is shown; with no
                                        // concrete class, the text is empty.
                                        if (mat_Vm != "" && mat_FC != "") mat_Vm = mat_Vm + " - " + mat_FC;
                                        mat_FC = "";
                                        // For beams, the criterion's Elem value is kept in mat_FC
                                        // to name the beam group.
                                        if (mCA.elemento == "trave" && node_CAS2.Attributes.GetNamedItem("Elem") != null)
                                        {
                                            mat_FC = node_CAS2.Attributes.GetNamedItem("Elem").Value;
                                            ((XmlElement)xNode_Mat2).SetAttribute("Elem", mat_FC);
                                        }
                                    }
                                }

                                // fck and fyk come from the Criteri_SLU_SLE criteria row whose Cri
                                // equals crit_progetto.
                                node_CAS1 = rootNode.SelectSingleNode("descendant::Criteri_Progetto[@elementi='Criteri_SLU_SLE']");
                                if (node_CAS1 != null)
                                {
                                    node_CAS2 = node_CAS1.SelectSingleNode("descendant::criterio[@Cri='" + mCA.crit_progetto.Trim() + "']");
                                    if (node_CAS2 != null)
                                    {
                                        if (node_CAS2.Attributes.GetNamedItem("fck") != null)
                                        {
                                            ((XmlElement)xNode_Mat2).SetAttribute("fck", node_CAS2.Attributes.GetNamedItem("fck").Value);

                                        }
                                        if (node_CAS2.Attributes.GetNamedItem("fyk") != null)
                                        {
                                            ((XmlElement)xNode_Mat2).SetAttribute("fyk", node_CAS2.Attributes.GetNamedItem("fyk").Value);

                                        }

                                    }
                                }

                                // Titles are PILASTRI for columns, and "TRAVI " plus the
                                // upper-cased Elem for beams; for example, an Elem of "fond" gives
                                // "TRAVI FOND".
                                if (mCA.elemento == "pilastro") mat_mur = "PILASTRI";
                                if (mCA.elemento == "trave") mat_mur = "TRAVI " + mat_FC.ToUpper();
                                func_crea_nodo_xml(xmlDocPG, xNode_Mat1, "Elemento", "item", mat_mur, mat_Fe, mat_Vm);
                            }

                            // Shell, plate and wall materials use the values already stored on the
                            // clMateriale instead of a criteria lookup. mat_FC is empty for them
                            // here, so their titles start with PIASTRE, SETTI or "SHELL ".
                            if (mCA.elemento.Contains("shell") || mCA.elemento.Contains("piastr") || mCA.elemento.Contains("sett"))
                            {
                                if (mCA.elemento.Contains("piastr")) mat_mur = "PIASTRE" + mat_FC.ToUpper();
                                if (mCA.elemento.Contains("sett")) mat_mur = "SETTI" + mat_FC.ToUpper();
                                if (mCA.elemento == "shell") mat_mur = "SHELL " + mat_FC.ToUpper();
                                // A foundation or elevation extra adds " FOND." or " ELEV."; for
                                // example, a plate key with "fondazione" gives "PIASTRE FOND.".
                                if (mCA.extra.ToLower().Contains("fond")) mat_mur += " FOND.";
                                if (mCA.extra.ToLower().Contains("elev")) mat_mur += " ELEV.";
                                mat_Vm = mCA.classe + " - " + mCA.classe_fe_ca;
                                func_crea_nodo_xml(xmlDocPG, xNode_Mat1, "Elemento", "item", mat_mur, mat_Fe, mat_Vm);
                                ((XmlElement)xNode_Mat2).SetAttribute("elemento", mCA.elemento);
                                ((XmlElement)xNode_Mat2).SetAttribute("crit_prog", mCA.crit_progetto);
                                ((XmlElement)xNode_Mat2).SetAttribute("Classe_CLS", mCA.classe);
                                ((XmlElement)xNode_Mat2).SetAttribute("Classe_Acciaio", mCA.classe_fe_ca);
                                ((XmlElement)xNode_Mat2).SetAttribute("fyk", mCA.fyk);
                                ((XmlElement)xNode_Mat2).SetAttribute("fck", mCA.fck);
                                ((XmlElement)xNode_Mat2).SetAttribute("Tipo_Armatura", mCA.Tipo_Armatura);
                                ((XmlElement)xNode_Mat2).SetAttribute("Tipo_Ambiente", mCA.Tipo_Ambiente);
                                ((XmlElement)xNode_Mat2).SetAttribute("Copr_staf", mCA.Copr_staff);
                                ((XmlElement)xNode_Mat2).SetAttribute("Copr_ferr", mCA.Copr_ferr);
                                // Elem is FOND. when extra mentions fond, and ELEV. otherwise.
                                mat_Vm = "ELEV.";
                                if (mCA.extra.ToLower().Contains("fond")) mat_Vm = "FOND.";
                                ((XmlElement)xNode_Mat2).SetAttribute("Elem", mat_Vm);
                            }
                        }

                    }
                    // murature
                    if (MaterialiMuratura.Count > 0)
                    {
                        // Masonry: each MaterialiMuratura entry becomes a muratura element that
                        // merges its rows from all three masonry tables.
                        xNode_Mat1 = func_crea_nodo_xml(xmlDocPG, node_PG_Materiali, "materiali_Muratura", "categ", "MURATURE", "MURATURA", "");
                        xNode_Mat = xmlInput.CreateElement("MURATURA"); nodex.AppendChild(xNode_Mat);

                        mat_Fe = "descrizione della muratura";

                        // Each material is looked up by numero in the three tables. A table that
                        // lacks it is simply not merged.
                        foreach (clMaterialeMuratura mmc in MaterialiMuratura)
                        {
                            num_mat = mmc.numero_archivio_CDS;
                            node_CAS1 = rootNode.SelectSingleNode("descendant::Dati_Maschi_Murari_1/muratura[@numero='" + num_mat + "']");
                            node_CAS2 = rootNode.SelectSingleNode("descendant::Dati_Maschi_Murari_2_3/muratura[@numero='" + num_mat + "']");
                            node_PGrif = rootNode.SelectSingleNode("descendant::Dati_Maschi_Murari_3/muratura[@numero='" + num_mat + "']");

                            xNode_Mat2 = xmlInput.CreateElement("muratura"); xNode_Mat.AppendChild(xNode_Mat2);
                            if (node_CAS1 != null)
                            {
                                // Attributes of the three tables are copied in order, so when
                                // tables share a name, the value from the later table is kept. The
                                // parent's attributes, such as UM, go onto the MURATURA element
                                // with suffix _1, _2 or _3 by table; UM of the first table becomes
                                // UM_1.
                                foreach (XmlAttribute ax in node_CAS1.Attributes) { ((XmlElement)xNode_Mat2).SetAttribute(ax.Name, ax.Value); }
                                foreach (XmlAttribute ax in node_CAS1.ParentNode.Attributes) { mat_Vm = ax.Name + "_1"; ((XmlElement)xNode_Mat).SetAttribute(mat_Vm, ax.Value); }
                            }

                            if (node_CAS2 != null)
                            {
                                foreach (XmlAttribute ax in node_CAS2.Attributes) { ((XmlElement)xNode_Mat2).SetAttribute(ax.Name, ax.Value); }
                                foreach (XmlAttribute ax in node_CAS2.ParentNode.Attributes) { mat_Vm = ax.Name + "_2"; ((XmlElement)xNode_Mat).SetAttribute(mat_Vm, ax.Value); }
                            }

                            if (node_PGrif != null)
                            {
                                foreach (XmlAttribute ax in node_PGrif.Attributes) { ((XmlElement)xNode_Mat2).SetAttribute(ax.Name, ax.Value); }
                                foreach (XmlAttribute ax in node_PGrif.ParentNode.Attributes) { mat_Vm = ax.Name + "_3"; ((XmlElement)xNode_Mat).SetAttribute(mat_Vm, ax.Value); }
                            }
                            // The merged values fill the clMaterialeMuratura: the description, fm,
                            // tau0, and ModE and ModG as Ebase and Gbase.
                            if (xNode_Mat2.Attributes.GetNamedItem("Descrizione_Estesa") != null) mmc.descrizione_estesa = xNode_Mat2.Attributes.GetNamedItem("Descrizione_Estesa").Value;
                            if (xNode_Mat2.Attributes.GetNamedItem("fm") != null) mmc.fm = xNode_Mat2.Attributes.GetNamedItem("fm").Value;
                            if (xNode_Mat2.Attributes.GetNamedItem("tau0") != null) mmc.tau0 = xNode_Mat2.Attributes.GetNamedItem("tau0").Value;
                            if (xNode_Mat2.Attributes.GetNamedItem("tau0") != null) mmc.tau0 = xNode_Mat2.Attributes.GetNamedItem("tau0").Value;
                            if (xNode_Mat2.Attributes.GetNamedItem("ModE") != null) mmc.Ebase = xNode_Mat2.Attributes.GetNamedItem("ModE").Value;
                            if (xNode_Mat2.Attributes.GetNamedItem("ModG") != null) mmc.Gbase = xNode_Mat2.Attributes.GetNamedItem("ModG").Value;
                        }
                        // node_CAS2 now holds the MURATURA element; the four summary tables find
                        // each material in it by numero.
                        node_CAS2 = xNode_Mat;
                        if (node_CAS2 != null) { mat_filadestre = ""; if (node_CAS2.Attributes.GetNamedItem("UM_1") != null) mat_filadestre = node_CAS2.Attributes.GetNamedItem("UM_1").Value; }
                        // Summary table 1 covers the base material. rows counts the materials plus
                        // the title, header and unit rows.
                        nodex1 = xmlInput.CreateElement("tabella"); rootNode1.AppendChild(nodex1);
                        nRows = MaterialiMuratura.Count + 3;
                        nCols = 8;
                        ((XmlElement)nodex1).SetAttribute("nome", "Muratura_Tabella_sintesi_1");
                        ((XmlElement)nodex1).SetAttribute("rows", nRows.ToString());
                        ((XmlElement)nodex1).SetAttribute("align", "center");
                        ((XmlElement)nodex1).SetAttribute("titolo", "Tabella di sintesi dei materiali muratura utilizzati");
                        ((XmlElement)nodex1).SetAttribute("rndname", rndObj.Next().ToString());

                        nodex2 = xmlInput.CreateElement("tr"); nodex1.AppendChild(nodex2);
                        // The title is a single bold cell merged across the row.
                        nodex2.InnerXml = "<td font=\"bold\" merge=\"100\" align=\"center\" size=\"14\">Murature - caratteristiche materiale base</td>";
                        nodex2 = xmlInput.CreateElement("tr"); nodex1.AppendChild(nodex2);
                        ((XmlElement)nodex2).SetAttribute("font", "bold");
                        ((XmlElement)nodex2).SetAttribute("align", "center");
                        mat_mur = "";
                        // mat_FC ends empty, so the header cells carry bare names and the units
                        // appear in the row below.
                        if (node_CAS2.Attributes.GetNamedItem("UM") != null) mat_FC = node_CAS2.Attributes.GetNamedItem("UM").Value;
                        mat_FC = " " + mat_FC;
                        mat_FC = "";
                        mat_mur = "<td>" + "descrizione" + "</td>";
                        mat_mur += "<td>" + "mat." + "</td>";
                        mat_mur = mat_mur + "<td>" + "fk" + mat_FC + "</td>";
                        mat_mur = mat_mur + "<td>" + "fkv" + mat_FC + "</td>";
                        mat_mur = mat_mur + "<td>" + "E" + mat_FC + "</td>";
                        mat_mur = mat_mur + "<td>" + "G" + mat_FC + "</td>";
                        mat_mur += "<td>" + "w" + "</td>";
                        nodex2.InnerXml = mat_mur;

                        nodex2 = xmlInput.CreateElement("tr"); nodex1.AppendChild(nodex2);
                        ((XmlElement)nodex2).SetAttribute("size", "8");
                        ((XmlElement)nodex2).SetAttribute("align", "center");
                        // Unit row: UM_1 in brackets for the four strength and modulus columns,
                        // and UM_3 for w. A missing unit shows as "[]".
                        mat_mur = "";
                        if (node_CAS2.Attributes.GetNamedItem("UM_1") != null) mat_FC = node_CAS2.Attributes.GetNamedItem("UM_1").Value;
                        mat_FC = "[" + mat_FC + "]";
                        mat_filaretture = "";
                        if (node_CAS2.Attributes.GetNamedItem("UM_3") != null) mat_filaretture = node_CAS2.Attributes.GetNamedItem("UM_3").Value;
                        mat_filaretture = "[" + mat_filaretture + "]";
                        mat_mur = "<td>" + "" + "</td>";
                        mat_mur += "<td>" + "n." + "</td>";
                        mat_mur = mat_mur + "<td>" + mat_FC + "</td>";
                        mat_mur = mat_mur + "<td>" + mat_FC + "</td>";
                        mat_mur = mat_mur + "<td>" + mat_FC + "</td>";
                        mat_mur = mat_mur + "<td>" + mat_FC + "</td>";
                        mat_mur = mat_mur + "<td>" + mat_filaretture + "</td>";
                        mat_mur += "<td>" + "" + "</td>";
                        nodex2.InnerXml = mat_mur;

                        // Every material with a number gets a row. When the material is not found
                        // under MURATURA, the row stays without cells.
                        foreach (clMaterialeMuratura mmc in MaterialiMuratura)
                        {
                            num_mat = mmc.numero_archivio_CDS;
                            if (num_mat != "")
                            {
                                node_PGrif = node_CAS2.SelectSingleNode("muratura[@numero='" + num_mat + "']");

                                mat_mur = "";
                                nodex2 = xmlInput.CreateElement("tr"); nodex1.AppendChild(nodex2);

                                ((XmlElement)nodex2).SetAttribute("align", "center");
                                if (node_PGrif != null)
                                {
                                    mat_mur = "";
                                    elemTabella = xmlInput.CreateElement("td");
                                    if (node_PGrif.Attributes.GetNamedItem("Descrizione_Estesa") != null) mat_mur = node_PGrif.Attributes.GetNamedItem("Descrizione_Estesa").Value;
                                    elemTabella.InnerText = mat_mur;
                                    ((XmlElement)elemTabella).SetAttribute("align", "left");
                                    ((XmlElement)elemTabella).SetAttribute("font", "bold");
                                    nodex2.AppendChild(elemTabella);
                                    mat_mur = "";
                                    elemTabella = xmlInput.CreateElement("td");
                                    if (node_PGrif.Attributes.GetNamedItem("numero") != null) mat_mur = node_PGrif.Attributes.GetNamedItem("numero").Value;
                                    elemTabella.InnerText = mat_mur;
                                    nodex2.AppendChild(elemTabella);
                                    mat_mur = "";
                                    elemTabella = xmlInput.CreateElement("td");
                                    // The fk column shows fm and the fkv column shows tau0; E, G
                                    // and w show ModE, ModG and Peso.
                                    if (node_PGrif.Attributes.GetNamedItem("fm") != null) mat_mur = node_PGrif.Attributes.GetNamedItem("fm").Value;
                                    elemTabella.InnerText = mat_mur;
                                    nodex2.AppendChild(elemTabella);
                                    mat_mur = "";
                                    elemTabella = xmlInput.CreateElement("td");
                                    if (node_PGrif.Attributes.GetNamedItem("tau0") != null) mat_mur = node_PGrif.Attributes.GetNamedItem("tau0").Value;
                                    elemTabella.InnerText = mat_mur;
                                    nodex2.AppendChild(elemTabella);
                                    mat_mur = "";
                                    elemTabella = xmlInput.CreateElement("td");
                                    if (node_PGrif.Attributes.GetNamedItem("ModE") != null) mat_mur = node_PGrif.Attributes.GetNamedItem("ModE").Value;
                                    elemTabella.InnerText = mat_mur;
                                    nodex2.AppendChild(elemTabella);
                                    mat_mur = "";
                                    elemTabella = xmlInput.CreateElement("td");
                                    if (node_PGrif.Attributes.GetNamedItem("ModG") != null) mat_mur = node_PGrif.Attributes.GetNamedItem("ModG").Value;
                                    elemTabella.InnerText = mat_mur;
                                    nodex2.AppendChild(elemTabella);
                                    mat_mur = "";
                                    elemTabella = xmlInput.CreateElement("td");
                                    if (node_PGrif.Attributes.GetNamedItem("Peso") != null) mat_mur = node_PGrif.Attributes.GetNamedItem("Peso").Value;
                                    elemTabella.InnerText = mat_mur;
                                    nodex2.AppendChild(elemTabella);
                                }
                            }
                        }

                        // Tabella 2
                        nodex1 = xmlInput.CreateElement("tabella"); rootNode1.AppendChild(nodex1);
                        // Summary table 2 shows the correction coefficients from the middle
                        // masonry table, one column per coefficient.
                        nRows = MaterialiMuratura.Count + 3;
                        nCols = 9;
                        ((XmlElement)nodex1).SetAttribute("nome", "Muratura_Tabella_sintesi_2");
                        ((XmlElement)nodex1).SetAttribute("rows", nRows.ToString());
                        ((XmlElement)nodex1).SetAttribute("align", "center");
                        ((XmlElement)nodex1).SetAttribute("titolo", "Tabella di sintesi dei materiali muratura utilizzati");
                        ((XmlElement)nodex1).SetAttribute("rndname", rndObj.Next().ToString());

                        nodex2 = xmlInput.CreateElement("tr"); nodex1.AppendChild(nodex2);
                        nodex2.InnerXml = "<td font=\"bold\" merge=\"100\" align=\"center\" size=\"14\">Murature - coefficienti correttivi</td>";
                        nodex2 = xmlInput.CreateElement("tr"); nodex1.AppendChild(nodex2);
                        ((XmlElement)nodex2).SetAttribute("font", "bold");
                        ((XmlElement)nodex2).SetAttribute("align", "center");
                        mat_mur = "";
                        if (node_CAS2.Attributes.GetNamedItem("UM") != null) mat_FC = node_CAS2.Attributes.GetNamedItem("UM").Value;
                        mat_FC = " " + mat_FC;
                        mat_FC = "";
                        mat_mur = "<td>" + "descrizione" + "</td>";
                        mat_mur += "<td>" + "mat." + "</td>";
                        mat_mur += "<td>" + "malta buona " + "</td>";
                        mat_mur += "<td>" + "giunti sottili" + "</td>";
                        mat_mur += "<td>" + "ricorsi listat." + "</td>";
                        mat_mur += "<td>" + "conness. trasv." + "</td>";
                        mat_mur += "<td>" + "nucleo scadente" + "</td>";
                        mat_mur += "<td>" + "iniezioni leganti" + "</td>";
                        mat_mur += "<td>" + "intonaco armato" + "</td>";
                        nodex2.InnerXml = mat_mur;

                        // Rows follow the same order and the same missing-material rule as table
                        // 1.
                        foreach (clMaterialeMuratura mmc in MaterialiMuratura)
                        {
                            num_mat = mmc.numero_archivio_CDS;
                            if (num_mat != "")
                            {
                                node_PGrif = node_CAS2.SelectSingleNode("muratura[@numero='" + num_mat + "']");

                                mat_mur = "";
                                nodex2 = xmlInput.CreateElement("tr"); nodex1.AppendChild(nodex2);

                                ((XmlElement)nodex2).SetAttribute("align", "center");
                                if (node_PGrif != null)
                                {
                                    mat_mur = "";
                                    elemTabella = xmlInput.CreateElement("td");
                                    if (node_PGrif.Attributes.GetNamedItem("Descrizione_Estesa") != null) mat_mur = node_PGrif.Attributes.GetNamedItem("Descrizione_Estesa").Value;
                                    elemTabella.InnerText = mat_mur;
                                    ((XmlElement)elemTabella).SetAttribute("align", "left");
                                    ((XmlElement)elemTabella).SetAttribute("font", "bold");
                                    nodex2.AppendChild(elemTabella);
                                    mat_mur = "";
                                    elemTabella = xmlInput.CreateElement("td");
                                    if (node_PGrif.Attributes.GetNamedItem("numero") != null) mat_mur = node_PGrif.Attributes.GetNamedItem("numero").Value;
                                    elemTabella.InnerText = mat_mur;
                                    nodex2.AppendChild(elemTabella);
                                    mat_mur = "";
                                    elemTabella = xmlInput.CreateElement("td");
                                    // Attribute names such as Malta_Buona come from the joined
                                    // headers of the middle masonry table.
                                    if (node_PGrif.Attributes.GetNamedItem("Malta_Buona") != null) mat_mur = node_PGrif.Attributes.GetNamedItem("Malta_Buona").Value;
                                    elemTabella.InnerText = mat_mur;
                                    nodex2.AppendChild(elemTabella);
                                    mat_mur = "";
                                    elemTabella = xmlInput.CreateElement("td");
                                    if (node_PGrif.Attributes.GetNamedItem("Giunti_Sottili") != null) mat_mur = node_PGrif.Attributes.GetNamedItem("Giunti_Sottili").Value;
                                    elemTabella.InnerText = mat_mur;
                                    nodex2.AppendChild(elemTabella);
                                    mat_mur = "";
                                    elemTabella = xmlInput.CreateElement("td");
                                    if (node_PGrif.Attributes.GetNamedItem("Ricorsi_Listat") != null) mat_mur = node_PGrif.Attributes.GetNamedItem("Ricorsi_Listat").Value;
                                    elemTabella.InnerText = mat_mur;
                                    nodex2.AppendChild(elemTabella);
                                    mat_mur = "";
                                    elemTabella = xmlInput.CreateElement("td");
                                    if (node_PGrif.Attributes.GetNamedItem("Conness_Trasvers") != null) mat_mur = node_PGrif.Attributes.GetNamedItem("Conness_Trasvers").Value;
                                    elemTabella.InnerText = mat_mur;
                                    nodex2.AppendChild(elemTabella);
                                    mat_mur = "";
                                    elemTabella = xmlInput.CreateElement("td");
                                    if (node_PGrif.Attributes.GetNamedItem("Nucleo_Scadente") != null) mat_mur = node_PGrif.Attributes.GetNamedItem("Nucleo_Scadente").Value;
                                    elemTabella.InnerText = mat_mur;
                                    nodex2.AppendChild(elemTabella);
                                    mat_mur = "";
                                    elemTabella = xmlInput.CreateElement("td");
                                    if (node_PGrif.Attributes.GetNamedItem("Iniezion_Leganti") != null) mat_mur = node_PGrif.Attributes.GetNamedItem("Iniezion_Leganti").Value;
                                    elemTabella.InnerText = mat_mur;
                                    nodex2.AppendChild(elemTabella);
                                    mat_mur = "";
                                    elemTabella = xmlInput.CreateElement("td");
                                    if (node_PGrif.Attributes.GetNamedItem("Intonaco_Armato") != null) mat_mur = node_PGrif.Attributes.GetNamedItem("Intonaco_Armato").Value;
                                    elemTabella.InnerText = mat_mur;
                                    nodex2.AppendChild(elemTabella);
                                }
                            }
                        }

                        // Tabella 3
                        nodex1 = xmlInput.CreateElement("tabella"); rootNode1.AppendChild(nodex1);
                        // Summary table 3 covers the reinforcements. rows counts the materials
                        // plus the title and header rows, and cols is 6.
                        nRows = MaterialiMuratura.Count + 2;
                        nCols = 6;
                        ((XmlElement)nodex1).SetAttribute("nome", "Muratura_Tabella_sintesi_3");
                        ((XmlElement)nodex1).SetAttribute("rows", nRows.ToString());
                        ((XmlElement)nodex1).SetAttribute("cols", nCols.ToString());
                        ((XmlElement)nodex1).SetAttribute("align", "center");
                        ((XmlElement)nodex1).SetAttribute("titolo", "Tabella di sintesi dei materiali muratura utilizzati");
                        ((XmlElement)nodex1).SetAttribute("rndname", rndObj.Next().ToString());
                        ((XmlElement)nodex1).SetAttribute("autofit", "content");

                        nodex2 = xmlInput.CreateElement("tr"); nodex1.AppendChild(nodex2);
                        nodex2.InnerXml = "<td font=\"bold\" merge=\"100\" align=\"center\" size=\"14\">Murature - RINFORZI</td>";
                        nodex2 = xmlInput.CreateElement("tr"); nodex1.AppendChild(nodex2);
                        ((XmlElement)nodex2).SetAttribute("font", "bold");
                        ((XmlElement)nodex2).SetAttribute("align", "center");
                        mat_mur = "";
                        if (node_CAS2.Attributes.GetNamedItem("UM") != null) mat_FC = node_CAS2.Attributes.GetNamedItem("UM").Value;
                        mat_FC = " " + mat_FC;
                        mat_FC = "";
                        mat_mur = "<td>" + "descrizione" + "</td>";
                        mat_mur += "<td>" + "mat." + "</td>";
                        mat_mur += "<td>" + "rete FRP" + "</td>";
                        mat_mur += "<td>" + "Nastri Metallici Pretesi" + "</td>";
                        mat_mur += "<td>" + "Tiranti" + "</td>";
                        mat_mur += "<td>" + "Rete acciaio" + "</td>";
                        nodex2.InnerXml = mat_mur;

                        // Rows follow the same order and the same missing-material rule as table
                        // 1.
                        foreach (clMaterialeMuratura mmc in MaterialiMuratura)
                        {
                            num_mat = mmc.numero_archivio_CDS;
                            if (num_mat != "")
                            {
                                node_PGrif = node_CAS2.SelectSingleNode("muratura[@numero='" + num_mat + "']");

                                mat_mur = "";
                                nodex2 = xmlInput.CreateElement("tr"); nodex1.AppendChild(nodex2);

                                ((XmlElement)nodex2).SetAttribute("align", "center");
                                if (node_PGrif != null)
                                {
                                    mat_mur = "";
                                    elemTabella = xmlInput.CreateElement("td");
                                    if (node_PGrif.Attributes.GetNamedItem("Descrizione_Estesa") != null) mat_mur = node_PGrif.Attributes.GetNamedItem("Descrizione_Estesa").Value;
                                    elemTabella.InnerText = mat_mur;
                                    ((XmlElement)elemTabella).SetAttribute("align", "left");
                                    ((XmlElement)elemTabella).SetAttribute("font", "bold");
                                    nodex2.AppendChild(elemTabella);
                                    mat_mur = "";
                                    elemTabella = xmlInput.CreateElement("td");
                                    if (node_PGrif.Attributes.GetNamedItem("numero") != null) mat_mur = node_PGrif.Attributes.GetNamedItem("numero").Value;
                                    elemTabella.InnerText = mat_mur;
                                    nodex2.AppendChild(elemTabella);

                                    mat_mur = "";
                                    elemTabella = xmlInput.CreateElement("td");
                                    // A value of "NO" is shown as an empty cell.
                                    if (node_PGrif.Attributes.GetNamedItem("frp_rete") != null) mat_mur = node_PGrif.Attributes.GetNamedItem("frp_rete").Value;
                                    if (mat_mur == "NO") { mat_mur = ""; }
                                    elemTabella.InnerText = mat_mur;
                                    nodex2.AppendChild(elemTabella);

                                    mat_mur = "";
                                    elemTabella = xmlInput.CreateElement("td");
                                    if (node_PGrif.Attributes.GetNamedItem("cam_nmp") != null) mat_mur = node_PGrif.Attributes.GetNamedItem("cam_nmp").Value;
                                    if (mat_mur == "NO") { mat_mur = ""; }
                                    elemTabella.InnerText = mat_mur;
                                    nodex2.AppendChild(elemTabella);
                                    mat_mur = "";
                                    mat_FC = "";
                                    elemTabella = xmlInput.CreateElement("td");
                                    // Tie rods are described in one cell. tirante_rd "2",
                                    // precomp_sforzo "5" and precomp_passo "1.5" give "2 t
                                    // complessivi per maschio murario con precompressione 5 t/1.5
                                    // m". Without precomp_sforzo, the text ends "senza
                                    // precompressione"; without tirante_rd, the cell is empty.
                                    if (node_PGrif.Attributes.GetNamedItem("tirante_rd") != null) mat_mur = node_PGrif.Attributes.GetNamedItem("tirante_rd").Value;
                                    if (mat_mur != "")
                                    {
                                        mat_FC = mat_mur + " t complessivi per maschio murario";
                                        mat_filadestre = " senza precompressione";
                                        if (node_PGrif.Attributes.GetNamedItem("precomp_sforzo") != null)
                                        {
                                            mat_filadestre = "con precompressione " + node_PGrif.Attributes.GetNamedItem("precomp_sforzo").Value + " t";
                                            if (node_PGrif.Attributes.GetNamedItem("precomp_passo") != null) mat_filadestre = mat_filadestre + "/" + node_PGrif.Attributes.GetNamedItem("precomp_passo").Value + " m";

                                        }
                                        mat_FC = mat_FC + " " + mat_filadestre;
                                    }

                                    elemTabella.InnerText = mat_FC;
                                    nodex2.AppendChild(elemTabella);
                                    mat_mur = "";
                                    elemTabella = xmlInput.CreateElement("td");
                                    // The steel-mesh cell is built only when rete_acciaio is set
                                    // and not "NO" and rete_acciaio_fi exists. fi 6 and passo 10
                                    // start the text "rete: fi 6/10 cm", followed by Classe_Acc
                                    // and, when Classe_CLS exists, a new line with that class and
                                    // the two thicknesses.
                                    if (node_PGrif.Attributes.GetNamedItem("rete_acciaio") != null) mat_mur = node_PGrif.Attributes.GetNamedItem("rete_acciaio").Value;
                                    if (mat_mur == "NO") { mat_mur = ""; }
                                    mat_filaretture = "";
                                    if (mat_mur != "")
                                    {
                                        if (node_PGrif.Attributes.GetNamedItem("rete_acciaio_fi") != null)
                                        {
                                            mat_filaretture = "rete: fi " + node_PGrif.Attributes.GetNamedItem("rete_acciaio_fi").Value + "/";
                                            if (node_PGrif.Attributes.GetNamedItem("rete_acciaio_passo") != null) mat_filaretture = mat_filaretture + node_PGrif.Attributes.GetNamedItem("rete_acciaio_passo").Value + " cm";
                                            if (node_PGrif.Attributes.GetNamedItem("Classe_Acc") != null) mat_filaretture = mat_filaretture + " " + node_PGrif.Attributes.GetNamedItem("Classe_Acc").Value;
                                            if (node_PGrif.Attributes.GetNamedItem("Classe_CLS") != null)
                                            {
                                                mat_filaretture = mat_filaretture + " \n pareti: " + node_PGrif.Attributes.GetNamedItem("Classe_CLS").Value;
                                                if (node_PGrif.Attributes.GetNamedItem("rete_acciaio_spsx") != null) mat_filaretture = mat_filaretture + " " + node_PGrif.Attributes.GetNamedItem("rete_acciaio_spsx").Value;
                                                if (node_PGrif.Attributes.GetNamedItem("rete_acciaio_spdx") != null) mat_filaretture = mat_filaretture + "+" + node_PGrif.Attributes.GetNamedItem("rete_acciaio_spdx").Value + " cm";
                                            }
                                        }
                                    }
                                    elemTabella.InnerText = mat_filaretture;
                                    nodex2.AppendChild(elemTabella);
                                }
                            }
                        }

                        // Tabella 4
                        nodex1 = xmlInput.CreateElement("tabella"); rootNode1.AppendChild(nodex1);
                        // Summary table 4 shows the resulting mechanical values, with the same
                        // kind of unit row as table 1 spread over six columns.
                        nRows = MaterialiMuratura.Count + 3;
                        nCols = 10;
                        ((XmlElement)nodex1).SetAttribute("nome", "Muratura_Tabella_sintesi_4");
                        ((XmlElement)nodex1).SetAttribute("rows", nRows.ToString());
                        ((XmlElement)nodex1).SetAttribute("align", "center");
                        ((XmlElement)nodex1).SetAttribute("titolo", "Tabella di sintesi dei materiali muratura utilizzati");
                        ((XmlElement)nodex1).SetAttribute("rndname", rndObj.Next().ToString());
                        ((XmlElement)nodex1).SetAttribute("autofit", "page");

                        nodex2 = xmlInput.CreateElement("tr"); nodex1.AppendChild(nodex2);
                        nodex2.InnerXml = "<td font=\"bold\" merge=\"100\" align=\"center\" size=\"14\">Murature - caratteristiche materiale risultante</td>";
                        nodex2 = xmlInput.CreateElement("tr"); nodex1.AppendChild(nodex2);
                        ((XmlElement)nodex2).SetAttribute("font", "bold");
                        ((XmlElement)nodex2).SetAttribute("align", "center");
                        mat_mur = "";
                        if (node_CAS2.Attributes.GetNamedItem("UM") != null) mat_FC = node_CAS2.Attributes.GetNamedItem("UM").Value;
                        mat_FC = " " + mat_FC;
                        mat_FC = "";
                        mat_mur = "<td>" + "descrizione" + "</td>";
                        mat_mur += "<td>" + "mat." + "</td>";
                        mat_mur = mat_mur + "<td>" + "fk" + mat_FC + "</td>";
                        mat_mur = mat_mur + "<td>" + "fkv0" + mat_FC + "</td>";
                        mat_mur = mat_mur + "<td>" + "fk/FC" + mat_FC + "</td>";
                        mat_mur = mat_mur + "<td>" + "fkv0/FC" + mat_FC + "</td>";
                        mat_mur = mat_mur + "<td>" + "E" + mat_FC + "</td>";
                        mat_mur = mat_mur + "<td>" + "G" + mat_FC + "</td>";
                        mat_mur += "<td>" + "w" + "</td>";
                        nodex2.InnerXml = mat_mur;

                        nodex2 = xmlInput.CreateElement("tr"); nodex1.AppendChild(nodex2);
                        ((XmlElement)nodex2).SetAttribute("size", "10");
                        ((XmlElement)nodex2).SetAttribute("align", "center");
                        mat_mur = "";
                        if (node_CAS2.Attributes.GetNamedItem("UM_1") != null) mat_FC = node_CAS2.Attributes.GetNamedItem("UM_1").Value;
                        mat_FC = "[" + mat_FC + "]";
                        mat_filaretture = "";
                        if (node_CAS2.Attributes.GetNamedItem("UM_3") != null) mat_filaretture = node_CAS2.Attributes.GetNamedItem("UM_3").Value;
                        mat_filaretture = "[" + mat_filaretture + "]";
                        mat_mur = "<td>" + "" + "</td>";
                        mat_mur += "<td>" + "n." + "</td>";
                        mat_mur = mat_mur + "<td>" + mat_FC + "</td>";
                        mat_mur = mat_mur + "<td>" + mat_FC + "</td>";
                        mat_mur = mat_mur + "<td>" + mat_FC + "</td>";
                        mat_mur = mat_mur + "<td>" + mat_FC + "</td>";
                        mat_mur = mat_mur + "<td>" + mat_FC + "</td>";
                        mat_mur = mat_mur + "<td>" + mat_FC + "</td>";
                        mat_mur = mat_mur + "<td>" + mat_filaretture + "</td>";
                        mat_mur += "<td>" + "" + "</td>";
                        nodex2.InnerXml = mat_mur;

                        // Rows follow the same order and the same missing-material rule as table
                        // 1.
                        foreach (clMaterialeMuratura mmc in MaterialiMuratura)
                        {
                            num_mat = mmc.numero_archivio_CDS;
                            if (num_mat != "")
                            {
                                node_PGrif = node_CAS2.SelectSingleNode("muratura[@numero='" + num_mat + "']");

                                mat_mur = "";
                                nodex2 = xmlInput.CreateElement("tr"); nodex1.AppendChild(nodex2);

                                ((XmlElement)nodex2).SetAttribute("align", "center");
                                if (node_PGrif != null)
                                {
                                    mat_mur = "";
                                    elemTabella = xmlInput.CreateElement("td");
                                    if (node_PGrif.Attributes.GetNamedItem("Descrizione_Estesa") != null) mat_mur = node_PGrif.Attributes.GetNamedItem("Descrizione_Estesa").Value;
                                    elemTabella.InnerText = mat_mur;
                                    ((XmlElement)elemTabella).SetAttribute("align", "left");
                                    ((XmlElement)elemTabella).SetAttribute("font", "bold");
                                    nodex2.AppendChild(elemTabella);
                                    mat_mur = "";
                                    elemTabella = xmlInput.CreateElement("td");
                                    if (node_PGrif.Attributes.GetNamedItem("numero") != null) mat_mur = node_PGrif.Attributes.GetNamedItem("numero").Value;
                                    elemTabella.InnerText = mat_mur;
                                    nodex2.AppendChild(elemTabella);
                                    mat_mur = "";
                                    elemTabella = xmlInput.CreateElement("td");
                                    // The columns show the mecc_ values of the last masonry table,
                                    // then Peso.
                                    if (node_PGrif.Attributes.GetNamedItem("mecc_fk") != null) mat_mur = node_PGrif.Attributes.GetNamedItem("mecc_fk").Value;
                                    elemTabella.InnerText = mat_mur;
                                    nodex2.AppendChild(elemTabella);
                                    mat_mur = "";
                                    elemTabella = xmlInput.CreateElement("td");
                                    if (node_PGrif.Attributes.GetNamedItem("mecc_fkv") != null) mat_mur = node_PGrif.Attributes.GetNamedItem("mecc_fkv").Value;
                                    elemTabella.InnerText = mat_mur;
                                    nodex2.AppendChild(elemTabella);
                                    mat_mur = "";
                                    elemTabella = xmlInput.CreateElement("td");
                                    if (node_PGrif.Attributes.GetNamedItem("mecc_fkf") != null) mat_mur = node_PGrif.Attributes.GetNamedItem("mecc_fkf").Value;
                                    elemTabella.InnerText = mat_mur;
                                    nodex2.AppendChild(elemTabella);
                                    mat_mur = "";
                                    elemTabella = xmlInput.CreateElement("td");
                                    if (node_PGrif.Attributes.GetNamedItem("mecc_fkvf") != null) mat_mur = node_PGrif.Attributes.GetNamedItem("mecc_fkvf").Value;
                                    elemTabella.InnerText = mat_mur;
                                    nodex2.AppendChild(elemTabella);
                                    mat_mur = "";
                                    elemTabella = xmlInput.CreateElement("td");
                                    if (node_PGrif.Attributes.GetNamedItem("mecc_E") != null) mat_mur = node_PGrif.Attributes.GetNamedItem("mecc_E").Value;
                                    elemTabella.InnerText = mat_mur;
                                    nodex2.AppendChild(elemTabella);
                                    mat_mur = "";
                                    elemTabella = xmlInput.CreateElement("td");
                                    if (node_PGrif.Attributes.GetNamedItem("mecc_G") != null) mat_mur = node_PGrif.Attributes.GetNamedItem("mecc_G").Value;
                                    elemTabella.InnerText = mat_mur;
                                    nodex2.AppendChild(elemTabella);
                                    mat_mur = "";
                                    elemTabella = xmlInput.CreateElement("td");
                                    if (node_PGrif.Attributes.GetNamedItem("Peso") != null) mat_mur = node_PGrif.Attributes.GetNamedItem("Peso").Value;
                                    elemTabella.InnerText = mat_mur;
                                    nodex2.AppendChild(elemTabella);
                                }
                            }
                        }
                    }
                    #endregion

                    #region "Materiali Acciaio"
                    // Steel materials: one materiale per entry under INPUT/MATERIALI/ACCIAIO, and
                    // one item in a steel category of the PG document.
                    listMatCA = new List<clMateriale>();
                    foreach (clMateriale mCA in Materiali)
                    {
                        if (mCA.tipo == "acciaio")
                        {
                            listMatCA.Add(mCA);
                        }
                    }
                    // MATERIALI was created before the material stages, so this check passes on
                    // the normal path.
                    node_PGrif = rootNode.SelectSingleNode("MATERIALI"); if (node_PGrif == null) return;
                    if (listMatCA.Count > 0)
                    {
                        // The PG category "ACCIAIO Carp. Met." is created only when steel
                        // materials exist.
                        xNode_Mat1 = func_crea_nodo_xml(xmlDocPG, node_PG_Materiali, "Acciaio_Carpenteria", "categ", "ACCIAIO Carp. Met.", "acciaio", "");
                        xNode_Mat = xmlInput.CreateElement("ACCIAIO"); node_PGrif.AppendChild(xNode_Mat);
                        mat_Fe = "Classe dell'acciaio da carpenteria metallica";
                        foreach (clMateriale mCA in listMatCA)
                        {
                            mat_Vm = ""; mat_FC = "";
                            xNode_Mat2 = xmlInput.CreateElement("materiale"); xNode_Mat.AppendChild(xNode_Mat2);
                            ((XmlElement)xNode_Mat2).SetAttribute("elemento", mCA.elemento);
                            ((XmlElement)xNode_Mat2).SetAttribute("classe", mCA.classe);
                            ((XmlElement)xNode_Mat2).SetAttribute("num_archivio", mCA.num_archivio);
                            // Each steel material adds one PG item with the fixed title travi/pil
                            // and its class.
                            func_crea_nodo_xml(xmlDocPG, xNode_Mat1, "Elemento", "item", @"travi/pil", mat_Fe, mCA.classe);

                            // Full properties are copied from the materials page of the steel
                            // archive, found through a tipologia of 'CARATTERISTICHE MATERIALE'
                            // and the entry's num_archivio as Mat. That page's own attributes are
                            // copied onto ACCIAIO.
                            node_PGrif = rootNode.SelectSingleNode("Archivio_Sezioni_Acciaio[@tipologia='CARATTERISTICHE MATERIALE']");
                            if (node_PGrif != null)
                            {
                                node_PGrif = node_PGrif.SelectSingleNode("materiale[@Mat='" + mCA.num_archivio + "']");
                            }
                            if (node_PGrif != null)
                            {
                                foreach (XmlAttribute ax in node_PGrif.Attributes) { ((XmlElement)xNode_Mat2).SetAttribute(ax.Name, ax.Value); }
                                foreach (XmlAttribute ax in node_PGrif.ParentNode.Attributes) { ((XmlElement)xNode_Mat2.ParentNode).SetAttribute(ax.Name, ax.Value); }
                            }
                        }
                    }
                    #endregion

                    #region legno
                    // Timber materials follow the same pattern as steel.
                    listMatCA = new List<clMateriale>();
                    foreach (clMateriale mCA in Materiali)
                    {
                        if (mCA.tipo == "legno")
                        {
                            listMatCA.Add(mCA);
                        }
                    }
                    node_PGrif = rootNode.SelectSingleNode("MATERIALI"); if (node_PGrif == null) return;
                    if (listMatCA.Count > 0)
                    {
                        // The PG category and the LEGNO element are created only when timber
                        // materials exist.
                        xNode_Mat1 = func_crea_nodo_xml(xmlDocPG, node_PG_Materiali, "Legno_Carpenteria", "categ", "Legno", "legno", "");
                        xNode_Mat = xmlInput.CreateElement("LEGNO"); node_PGrif.AppendChild(xNode_Mat);
                        mat_Fe = "Classe legno (EC5)";
                        // ArchivioLegnoCDS is replaced by an empty list whenever timber materials
                        // exist.
                        ArchivioLegnoCDS = new List<clMaterialeLegno>();
                        clMaterialeLegno ml = new clMaterialeLegno();
                        foreach (clMateriale mCA in listMatCA)
                        {
                            mat_Vm = ""; mat_FC = "";
                            xNode_Mat2 = xmlInput.CreateElement("materiale"); xNode_Mat.AppendChild(xNode_Mat2);
                            ((XmlElement)xNode_Mat2).SetAttribute("elemento", mCA.elemento);
                            ((XmlElement)xNode_Mat2).SetAttribute("classe", mCA.classe);
                            ((XmlElement)xNode_Mat2).SetAttribute("num_archivio", mCA.num_archivio);
                            func_crea_nodo_xml(xmlDocPG, xNode_Mat1, "Elemento", "item", @"travi/pil", mat_Fe, mCA.classe);

                            // Timber properties are copied from the row with the same Mat, and
                            // that table's unit attributes are copied onto LEGNO.
                            node_PGrif = rootNode.SelectSingleNode("Caratteristiche_Materiale_Legno/materiale[@Mat='" + mCA.num_archivio + "']");
                            if (node_PGrif != null)
                            {
                                foreach (XmlAttribute ax in node_PGrif.Attributes) { ((XmlElement)xNode_Mat2).SetAttribute(ax.Name, ax.Value); }
                                foreach (XmlAttribute ax in node_PGrif.ParentNode.Attributes) { ((XmlElement)xNode_Mat2.ParentNode).SetAttribute(ax.Name, ax.Value); }
                            }
                        }
                    }
                    #endregion

                    if (AccodaTutto) MessageBox.Show("30: ");

                    #region "Sist. costruttivo"
                    // This runs when both directions name the same system and the text is longer
                    // than two characters. Progetto_SistemaSismoResistente then becomes the index
                    // of the exact lower-case match in Progetto_SistemiSismoResistente; with
                    // several matches the last wins, and with none it is unchanged.
                    if (DatiGenerali.SisCostr_X == DatiGenerali.SisCostr_Y && DatiGenerali.SisCostr_X.Length > 2)
                    { // se è definito
                        for (ii = 0; ii < Progetto.Progetto_SistemiSismoResistente.Length; ii++)
                        {
                            if (DatiGenerali.SisCostr_X.Trim().ToLower() == Progetto.Progetto_SistemiSismoResistente[ii])
                                Progetto.Progetto_SistemaSismoResistente = ii;
                        }
                    }
                    #endregion

                    #region "Dati Generali"
                    // The PG Dati_Generali category gets the two maximum dimensions read in the
                    // structure-data sub-block.
                    node_CAS2 = func_crea_nodo_xml(xmlDocPG, node_PG_DatiGen, "Dati_Generali", "categ", "Dati Generali", "Dati Generali", "");
                    node_CAS1 = func_crea_nodo_xml(xmlDocPG, node_CAS2, "Max_Dim_X", "item", "Max. Dim. X", "Massima dimensione della struttura nella direzione X", DatiGenerali.MaxDimX.ToString());
                    node_CAS1 = func_crea_nodo_xml(xmlDocPG, node_CAS2, "Max_Dim_Y", "item", "Max. Dim. Y", "Massima dimensione della struttura nella direzione Y", DatiGenerali.MaxDimY.ToString());
                    #endregion

                    if (AccodaTutto) MessageBox.Show("40: ");
                    // The text reader is released before saving.
                    sr.Close();
                    sr.Dispose();
                    try
                    {
                        // Each save has its own catch, so a failure writing the input XML still
                        // lets the PG file be saved.
                        xmlInput.Save(fileCDSxml_Input);
                        if (AccodaTutto) MessageBox.Show("salvato : " + fileCDSxml_Input);
                    }
                    catch (Exception hk)
                    {
                        MessageBox.Show("Impossibile salvare il file di input \n" + hk.Message);
                    }
                    try
                    {
                        // The PG document is saved with the rebuilt CDS_INPUT and its material
                        // categories.
                        xmlDocPG.Save(fileXML_PG);
                    }
                    catch (Exception hk)
                    {
                        MessageBox.Show("Impossibile salvare il file PG \n" + hk.Message);
                    }

                    // PG1_compila runs after both saves, with "Input_DatiGenerali".
                    PG1_compila("Input_DatiGenerali");
                }
            }
        }
    }
}
