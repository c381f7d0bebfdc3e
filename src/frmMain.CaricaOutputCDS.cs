/*
 * Converts a tab-separated text report, produced from fileCDS_output by file_RTF_txt into a
 * temporary file, into two XML documents. One is a detailed ROOT tree saved to fileCDSxml_output;
 * the other is a pass/fail summary in the CDS_OUTPUT branch of the PG document at fileXML_PG,
 * which is rebuilt on every call. A single StreamReader walks the report line by line. Each
 * recognised banner line hands control to a block that consumes its own header and data rows,
 * while running minima and seismic directions carry over from block to block. After the scan,
 * shell, plate and member sections are counted and summarised into PG, both files are saved, and
 * the setti and ductility loaders run when their input files exist.
 */
namespace briraDor
{
    using System;
    using System.IO;
    using System.Management;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml;

    public partial class frmMain : Form
    {
        /// <summary>
        /// Touches Cursor and shows message boxes, so it belongs on the form's thread. It reads the
        /// form fields DirTmp, fileCDS_output, fileCDSxml_output, fileXML_Auxtesti and fileXML_PG,
        /// and later fileCDS_setti and fileCDS_Dutt_ca. Most failures end in a message box.
        /// testiDoc.Load and pgDoc.Load sit outside any try, so a malformed texts or PG file sends
        /// its exception straight to the caller. Nothing is returned: the results exist only as the
        /// saved XML files, the DatiGenerali.Stati_Limite slots and any entry added to
        /// Verifiche_msg.
        /// </summary>
        private void file_carica_dati_output()
        {
            string filename = fileCDS_output;
            // The intermediate text always goes to outputcds.dat in DirTmp. A copy left by an
            // earlier run is deleted first, so that the File.Exists check after the conversion
            // reflects this run. A failed delete, for example on a locked file, is swallowed and
            // the old file stays in place.
            string path = DirTmp + @"\outputcds.dat";
            if (File.Exists(path))
            {
                try
                {
                    File.Delete(path);
                }
                catch
                {
                }
            }
            // file_RTF_txt is given the report name and the temporary path, and all later reading
            // uses only the temporary path. A false return ends the load at once, and this method
            // shows no message of its own for that case.
            if (!file_RTF_txt(filename, path))
            {
                return;
            }
            string txtPath = path;
            // Even after a successful return from the conversion, the temporary file may be
            // absent. That case is reported with a warning here, and nothing is parsed or saved.
            if (!File.Exists(txtPath))
            {
                MessageBox.Show("Impossibile leggere il file " + txtPath, "warning");
            }
            else
            {
                using (StreamReader reader = new StreamReader(txtPath))
                {
                    reader.Close();
                    reader.Dispose();
                }
                StreamReader objReader = new StreamReader(txtPath);
                try
                {
                    objReader = new StreamReader(txtPath);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("impossibile aprire il temp per dati output CDS. \n" + ex.Message);
                }
                // These parser variables are shared by every block below. col walks the columns
                // inside one row. offset becomes 1 when a row starts with an empty or blank tab
                // field, so the data begins one column later. reading is never set to false: each
                // inner while loop exits only through a break on end of file, a short line or a
                // blank line.
                string line = "";
                string unitMeasure = "";
                int col = 0;
                bool reading = true;
                int offset = 0;
                // outDoc receives the detailed tree and is saved only at the end, to the path
                // captured in outputXmlPath, even when the scan stops on an exception part way
                // through.
                XmlDocument outDoc = new XmlDocument();
                string outputXmlPath = fileCDSxml_output;
                XmlDocument testiDoc = new XmlDocument();
                string xmlPath = fileXML_Auxtesti;
                // The texts-and-tables document has to exist and contain at least one node before
                // PG is even opened. When it is missing or empty, the method stops after the
                // message and writes neither output file.
                if (!File.Exists(xmlPath))
                {
                    MessageBox.Show("Attenzione! File Testi e Tabelle non caricato! \n rif. 105u");
                }
                else
                {
                    testiDoc.Load(xmlPath);
                    if (testiDoc.ChildNodes.Count < 1)
                    {
                        MessageBox.Show("Attenzione. Il file di Testi è danneggiato.\n Impossibile proseguire con la lettura dei dati di output CDS.");
                    }
                    else
                    {
                        // The last top-level child is used as the root. When the file starts with
                        // an XML declaration or a comment, that node is skipped and the real
                        // element is picked up.
                        XmlNode testiRoot = testiDoc.ChildNodes[testiDoc.ChildNodes.Count - 1];
                        // A TABELLE element is added to the in-memory texts document when it is
                        // missing. testiDoc is not saved anywhere in this method, so the added
                        // element does not reach the disk from here.
                        XmlNode tabelleNode = testiRoot.SelectSingleNode("TABELLE");
                        if (tabelleNode == null)
                        {
                            tabelleNode = testiDoc.CreateElement("TABELLE");
                            testiRoot.AppendChild(tabelleNode);
                        }
                        XmlDocument pgDoc = new XmlDocument();
                        xmlPath = fileXML_PG;
                        if (!File.Exists(xmlPath))
                        {
                            // When the PG file is absent, inizializza_crea_XmlPG is called to
                            // create it. The second existence check then decides whether the load
                            // can go on.
                            inizializza_crea_XmlPG();
                        }
                        if (!File.Exists(xmlPath))
                        {
                            MessageBox.Show("Attenzione! File PG non caricato! \n rif. 106u");
                        }
                        else
                        {
                            pgDoc.Load(xmlPath);
                            // A PG file without a PG root, or without a CDS_OUTPUT child, still
                            // gets both created in memory. The rest of the method can therefore
                            // assume the full path exists.
                            XmlNode pgNode = pgDoc.SelectSingleNode("PG");
                            if (pgNode == null)
                            {
                                pgNode = pgDoc.CreateElement("PG");
                                pgDoc.AppendChild(pgNode);
                            }
                            XmlNode cdsOutputNode = pgNode.SelectSingleNode("CDS_OUTPUT");
                            if (cdsOutputNode == null)
                            {
                                cdsOutputNode = pgDoc.CreateElement("CDS_OUTPUT");
                                pgNode.AppendChild(cdsOutputNode);
                            }
                            // Clearing CDS_OUTPUT throws away every result from the previous load.
                            // Each call rebuilds the summary from scratch instead of merging new
                            // results into old ones.
                            cdsOutputNode.InnerXml = "";
                            // Every summary node carries a level attribute (categ, item or
                            // subitem) plus nome, descrizione and, where there is a result,
                            // valore. VERIFICHE collects pass/fail items. FREQUENZE holds the
                            // mass-ratio checks. DATI_GENERALI is added as a category header and
                            // receives no children in this method.
                            XmlNode verificheNode = pgDoc.CreateElement("VERIFICHE");
                            cdsOutputNode.AppendChild(verificheNode);
                            ((XmlElement)verificheNode).SetAttribute("level", "categ");
                            ((XmlElement)verificheNode).SetAttribute("nome", "Risultati Verifiche CDS");
                            ((XmlElement)verificheNode).SetAttribute("descrizione", "Risultati delle Verifiche CDS");
                            XmlNode frequenzeNode = pgDoc.CreateElement("FREQUENZE");
                            cdsOutputNode.AppendChild(frequenzeNode);
                            ((XmlElement)frequenzeNode).SetAttribute("level", "categ");
                            ((XmlElement)frequenzeNode).SetAttribute("nome", "Frequenze");
                            ((XmlElement)frequenzeNode).SetAttribute("descrizione", "Valori significativi frequenze");
                            ((XmlElement)frequenzeNode).SetAttribute("valore", "Non disponibile");
                            // Frequenze85 keeps the "Non disponibile" valore unless some modal
                            // block holds a Rapporto value. In that case its children are replaced
                            // with the six Verif_ subitems for the lowest ratio found.
                            XmlNode freq85Node = pgDoc.CreateElement("Frequenze85");
                            frequenzeNode.AppendChild(freq85Node);
                            ((XmlElement)freq85Node).SetAttribute("level", "item");
                            ((XmlElement)freq85Node).SetAttribute("nome", "Frequenze");
                            ((XmlElement)freq85Node).SetAttribute("descrizione", "Valori significativi frequenze");
                            ((XmlElement)freq85Node).SetAttribute("valore", "Non disponibile");
                            // meccMinNode stays "Non disponibile" until the first modal-factor
                            // block is parsed. At that point its valore is blanked, and
                            // Mecc_Rmin_0 and Mecc_Rmin_90 subitems carry the per-direction
                            // results.
                            XmlNode meccMinNode = pgDoc.CreateElement("Frequenze_MeccMin");
                            frequenzeNode.AppendChild(meccMinNode);
                            ((XmlElement)meccMinNode).SetAttribute("level", "item");
                            ((XmlElement)meccMinNode).SetAttribute("nome", "Frequenze fondamentali");
                            ((XmlElement)meccMinNode).SetAttribute("descrizione", "Minimo valore delle Masse eccitate per le frequenze fondamentali nelle due direzioni");
                            ((XmlElement)meccMinNode).SetAttribute("valore", "Non disponibile");
                            XmlNode datiGeneraliNode = pgDoc.CreateElement("DATI_GENERALI");
                            cdsOutputNode.AppendChild(datiGeneraliNode);
                            ((XmlElement)datiGeneraliNode).SetAttribute("level", "categ");
                            ((XmlElement)datiGeneraliNode).SetAttribute("nome", "Info Generali output CDS");
                            ((XmlElement)datiGeneraliNode).SetAttribute("descrizione", "Dati Generali di output CDS");
                            // The detailed document is laid out as a UTF-8 declaration followed by
                            // ROOT, with VERIFICHE and DATI_GENERALI under it. Every section the
                            // blocks build is attached under one of these two nodes.
                            XmlDeclaration declaration = outDoc.CreateXmlDeclaration("1.0", Encoding.UTF8.WebName, null);
                            outDoc.AppendChild(declaration);
                            XmlNode rootNode = outDoc.CreateElement("ROOT");
                            outDoc.AppendChild(rootNode);
                            XmlNode outVerificheNode = outDoc.CreateElement("VERIFICHE");
                            rootNode.AppendChild(outVerificheNode);
                            XmlNode outDatiGeneraliNode = outDoc.CreateElement("DATI_GENERALI");
                            rootNode.AppendChild(outDatiGeneraliNode);
                            string text = "";
                            string value = "";
                            string[] fields;
                            string[] header;
                            // counter and total are reused by every block and reset at each block
                            // start. counter counts modes, failing members or sections depending
                            // on the block, and total counts members.
                            int counter = 0;
                            int index = 0;
                            int total = 0;
                            double massEcc = 0.0;
                            double massTot = 0.0;
                            double ratio = 0.0;
                            // The three minima start at 10000 so that the first real ratio always
                            // replaces them. They are never reset during the scan, so the final
                            // values are minima over all limit states and directions found in the
                            // report.
                            double minRatio = 10000.0;
                            double minRatio0 = 10000.0;
                            double minRatio90 = 10000.0;
                            // firstDirection is fixed by the first modal-factor block.
                            // secondDirection is overwritten by every later direction that differs
                            // from the first, so with three directions in the report it holds the
                            // most recent one.
                            string firstDirection = "";
                            string secondDirection = "";
                            string limitState = "";
                            string elementType = "";
                            XmlNode itemNode;
                            XmlNode subNode;
                            XmlNode sectionNode;
                            XmlNode categNode;
                            XmlNode pgItemNode;
                            // The wait cursor stays on for the scan, the summaries and both saves.
                            // It is restored only just before the follow-up loaders are called.
                            Cursor = Cursors.WaitCursor;
                            // A failure in any block without its own try ends the whole scan: an
                            // index past the end of a short row, int.Parse on text, or a null line
                            // that reaches Split. The catch below shows a message, but the
                            // summaries and saves still run on whatever had been built so far.
                            try
                            {
                                // Each pass of the main loop tests the current line against every
                                // banner in a fixed order. A block that consumes rows leaves line
                                // on the first row it did not use, so later banner tests in the
                                // same pass see that row. The null checks between the tests stop
                                // the scan once a block has hit end of file.
                                line = objReader.ReadLine();
                                while (line != null)
                                {
                                    // Frequency summary block. It reads four rows after the
                                    // banner, treating the first and third as data and the second
                                    // and fourth as headers. Only the third row is searched for
                                    // values, and only when it has the same number of tab fields
                                    // as the fourth. line stays on the fourth row afterwards.
                                    if (line.Contains("FREQUENZE E MASSE ECCITATE"))
                                    {
                                        XmlNode genNode = outDoc.CreateElement("FREQUENZE");
                                        outDatiGeneraliNode.AppendChild(genNode);
                                        line = objReader.ReadLine();
                                        fields = line.Split(new char[] { '\t' });
                                        offset = 0;
                                        if (fields[0] == " ")
                                        {
                                            offset = 1;
                                        }
                                        line = objReader.ReadLine();
                                        header = line.Split(new char[] { '\t' });
                                        line = objReader.ReadLine();
                                        fields = line.Split(new char[] { '\t' });
                                        line = objReader.ReadLine();
                                        header = line.Split(new char[] { '\t' });
                                        counter = 1;
                                        if (fields.Length == header.Length)
                                        {
                                            index = 0;
                                            while (index < fields.Length)
                                            {
                                                // A field whose lower-case text starts with "ecci"
                                                // marks the start of six values, which are stored in
                                                // pairs. Example: the fields "Eccitata", "120",
                                                // "86", "118", "85", "40", "30" give Mecc1=120,
                                                // perc_1=86, Mecc2=118, perc_2=85, Mecc3=40 and
                                                // perc_3=30. When fewer than six fields follow, the
                                                // empty catch keeps the attributes already set. The
                                                // index++ after the pairs skips one more field
                                                // before the search resumes.
                                                if (fields[index].Trim() != "" && fields[index].ToLower().StartsWith("ecci"))
                                                {
                                                    index++;
                                                    try
                                                    {
                                                        ((XmlElement)genNode).SetAttribute("Mecc1", fields[index++].Trim());
                                                        ((XmlElement)genNode).SetAttribute("perc_1", fields[index++].Trim());
                                                        ((XmlElement)genNode).SetAttribute("Mecc2", fields[index++].Trim());
                                                        ((XmlElement)genNode).SetAttribute("perc_2", fields[index++].Trim());
                                                        ((XmlElement)genNode).SetAttribute("Mecc3", fields[index++].Trim());
                                                        ((XmlElement)genNode).SetAttribute("perc_3", fields[index++].Trim());
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }
                                                index++;
                                            }
                                        }
                                    }
                                    if (line == null)
                                    {
                                        break;
                                    }
                                    // Modes block. One row after the banner is read only to
                                    // compute offset, two more rows are skipped, and the rows
                                    // after that become modo elements. A row whose first data
                                    // field is blank is read but produces nothing. The block ends
                                    // at end of file or at a line shorter than five characters,
                                    // which is then tested against the remaining banners.
                                    if (line.Contains("PULSAZIONI E MODI DI VIBRAZIONE"))
                                    {
                                        XmlNode genNode = outDoc.CreateElement("PULSAZIONI");
                                        outDatiGeneraliNode.AppendChild(genNode);
                                        line = objReader.ReadLine();
                                        fields = line.Split(new char[] { '\t' });
                                        offset = 0;
                                        if (fields[0] == " ")
                                        {
                                            offset = 1;
                                        }
                                        line = objReader.ReadLine();
                                        line = objReader.ReadLine();
                                        fields = line.Split(new char[] { '\t' });
                                        reading = true;
                                        counter = 0;
                                        total = 0;
                                        while (reading)
                                        {
                                            if (fields[offset].Trim().Length > 0)
                                            {
                                                itemNode = outDoc.CreateElement("modo");
                                                col = offset;
                                                // Each modo gets eleven children in a fixed column
                                                // order: numero, pulsazione, periodo, smorz, then
                                                // one spectral value for each of SLO and SLD and an
                                                // x and y value for each of SLV and SLC. A row with
                                                // fewer columns throws and ends the whole scan.
                                                text = "<numero>" + fields[col++].Trim() + "</numero>";
                                                text = text + "<pulsazione UM=\"rad/sec\">" + fields[col++].Trim() + "</pulsazione>";
                                                text = text + "<periodo UM=\"sec\">" + fields[col++].Trim() + "</periodo>";
                                                text = text + "<smorz UM=\"%\">" + fields[col++].Trim() + "</smorz>";
                                                // When a spectral column holds more than one
                                                // non-blank character, the matching slot in
                                                // DatiGenerali.Stati_Limite (0 to 3) is set to its
                                                // tag. A one-character entry does not count. A slot
                                                // is never cleared here, so one populated row is
                                                // enough, and slots already set elsewhere survive
                                                // blank columns.
                                                if (fields[col].Trim().Length > 1)
                                                {
                                                    DatiGenerali.Stati_Limite[0] = "SLO|";
                                                }
                                                text = text + "<Sd_SLO>" + fields[col++] + "</Sd_SLO>";
                                                if (fields[col].Trim().Length > 1)
                                                {
                                                    DatiGenerali.Stati_Limite[1] = "SLD|";
                                                }
                                                text = text + "<Sd_SLD>" + fields[col++] + "</Sd_SLD>";
                                                if (fields[col].Trim().Length > 1)
                                                {
                                                    DatiGenerali.Stati_Limite[2] = "SLV|";
                                                }
                                                text = text + "<Sd_SLVx>" + fields[col++].Trim() + "</Sd_SLVx>";
                                                text = text + "<Sd_SLVy>" + fields[col++].Trim() + "</Sd_SLVy>";
                                                if (fields[col].Trim().Length > 1)
                                                {
                                                    DatiGenerali.Stati_Limite[3] = "SLC|";
                                                }
                                                text = text + "<Sd_SLCx>" + fields[col++].Trim() + "</Sd_SLCx>";
                                                text = text + "<Sd_SLCy>" + fields[col++].Trim() + "</Sd_SLCy>";
                                                // Field text is concatenated into markup without
                                                // escaping. A value containing "<" or "&" would
                                                // therefore make this InnerXml assignment throw and
                                                // end the scan.
                                                itemNode.InnerXml = text;
                                                genNode.AppendChild(itemNode);
                                            }
                                            line = objReader.ReadLine();
                                            if (line == null)
                                            {
                                                break;
                                            }
                                            if (line.Length < 5)
                                            {
                                                break;
                                            }
                                            fields = line.Split(new char[] { '\t' });
                                        }
                                    }
                                    if (line == null)
                                    {
                                        break;
                                    }
                                    // Modal-factor block. It can appear once per limit state and
                                    // direction. Every occurrence shares a single
                                    // FATTORI_FORZE_MODALI node, created on first use, and adds
                                    // its own FREQUENZA child to it.
                                    if (line.Contains("FATTORI E FORZE DI PIANO MODALI"))
                                    {
                                        XmlNode factorsNode = outDatiGeneraliNode.SelectSingleNode("FATTORI_FORZE_MODALI");
                                        if (factorsNode == null)
                                        {
                                            factorsNode = outDoc.CreateElement("FATTORI_FORZE_MODALI");
                                            outDatiGeneraliNode.AppendChild(factorsNode);
                                        }
                                        XmlNode freqNode = outDoc.CreateElement("FREQUENZA");
                                        factorsNode.AppendChild(freqNode);
                                        // The limit state comes from the banner line. Example:
                                        // "FATTORI E FORZE DI PIANO MODALI S.L.V." loses its tabs,
                                        // is trimmed, loses the banner text, and drops the dots,
                                        // leaving " SLV", which is stored trimmed as SL="SLV". The
                                        // untrimmed value is kept in limitState for Verif_SL.
                                        text = line.Replace("\t", "").Trim();
                                        text = text.Replace("FATTORI E FORZE DI PIANO MODALI", "");
                                        limitState = text.Replace(".", "");
                                        ((XmlElement)freqNode).SetAttribute("SL", limitState.Trim());
                                        line = objReader.ReadLine();
                                        // The direction line is stripped the same way. Example:
                                        // "SISMA DIREZIONE: 90°" becomes "SISMADIREZIONE:90°" once
                                        // spaces are removed, and then "90". The result is also
                                        // used as a suffix in attribute names such as Mecc90, so
                                        // it has to stay a valid XML name fragment or SetAttribute
                                        // throws.
                                        text = line.Replace("\t", "").Trim();
                                        text = text.Replace(" ", "");
                                        text = text.Replace("SISMADIREZIONE:", "");
                                        string direction = text.Replace("°", "");
                                        ((XmlElement)freqNode).SetAttribute("direzione", direction.Trim());
                                        if (firstDirection == "")
                                        {
                                            firstDirection = direction;
                                        }
                                        if (firstDirection != direction)
                                        {
                                            secondDirection = direction;
                                        }
                                        // In the masses line, double spaces are replaced by tabs
                                        // while the original tabs are kept. Each "label: value"
                                        // pair written with double-space separation therefore
                                        // becomes its own field for the label checks below.
                                        line = objReader.ReadLine();
                                        text = line.Replace("\t", "");
                                        text = line.Replace("  ", "\t");
                                        fields = text.Split(new char[] { '\t' });
                                        // The masses are reset for each block. A block with no
                                        // "Massa totale" label leaves massTot at 0, which later
                                        // turns off all ratio tracking for its modes.
                                        massEcc = 0.0;
                                        massTot = 0.0;
                                        for (index = 0; index < fields.Length; index++)
                                        {
                                            text = fields[index].Trim();
                                            // Mecc<dir> and Mtot<dir> are written on the shared
                                            // factors node, keyed by direction only. A later block
                                            // for the same direction, such as another limit state,
                                            // overwrites the values of the earlier one.
                                            if (text.Contains("Massa eccitata (t):"))
                                            {
                                                value = text.Replace("Massa eccitata (t):", "").Trim();
                                                massEcc = func_converti_string_to_db(value);
                                                ((XmlElement)factorsNode).SetAttribute("Mecc" + direction, massEcc.ToString());
                                            }
                                            if (text.Contains("Massa totale (t):"))
                                            {
                                                value = text.Replace("Massa totale (t):", "").Trim();
                                                massTot = func_converti_string_to_db(value);
                                                ((XmlElement)factorsNode).SetAttribute("Mtot" + direction, massTot.ToString());
                                            }
                                            // Rapporto triggers a rebuild of the Frequenze85
                                            // subitems only when its value is below every ratio
                                            // seen so far in this call. Example: blocks with 0.91
                                            // and then 0.83 rebuild twice, ending with "NON
                                            // VERIF." and 0.83. The Mecc and Mtot subitems use the
                                            // values parsed earlier in the same line, and they are
                                            // still 0 when their labels come after Rapporto.
                                            if (text.Contains("Rapporto:"))
                                            {
                                                value = text.Replace("Rapporto:", "");
                                                ratio = func_converti_string_to_db(value.Trim());
                                                if (ratio < minRatio)
                                                {
                                                    ((XmlElement)factorsNode).SetAttribute("perc_" + direction, ratio.ToString());
                                                    minRatio = ratio;
                                                    freq85Node.InnerXml = "";
                                                    itemNode = pgDoc.CreateElement("Verif_85");
                                                    freq85Node.AppendChild(itemNode);
                                                    ((XmlElement)itemNode).SetAttribute("level", "subitem");
                                                    ((XmlElement)itemNode).SetAttribute("nome", "Verifica 85% massa");
                                                    ((XmlElement)itemNode).SetAttribute("descrizione", "risultato verifica 85% della massa eccitata");
                                                    value = "VERIFICA";
                                                    // The threshold is inclusive: a minimum ratio of
                                                    // exactly 0.85 is reported as "VERIFICA", and
                                                    // anything lower as "NON VERIF.".
                                                    if (minRatio < 0.85)
                                                    {
                                                        value = "NON VERIF.";
                                                    }
                                                    ((XmlElement)itemNode).SetAttribute("valore", value);
                                                    itemNode = pgDoc.CreateElement("Verif_Rapporto");
                                                    freq85Node.AppendChild(itemNode);
                                                    ((XmlElement)itemNode).SetAttribute("level", "subitem");
                                                    ((XmlElement)itemNode).SetAttribute("nome", "Rammporto min.");
                                                    ((XmlElement)itemNode).SetAttribute("descrizione", "Valore del minimo rapporto Mecc/Mtot riscontrato nei tabulati");
                                                    ((XmlElement)itemNode).SetAttribute("valore", minRatio.ToString());
                                                    itemNode = pgDoc.CreateElement("Verif_Mecc");
                                                    freq85Node.AppendChild(itemNode);
                                                    ((XmlElement)itemNode).SetAttribute("level", "subitem");
                                                    ((XmlElement)itemNode).SetAttribute("nome", "Massa eccitata min.[t]");
                                                    ((XmlElement)itemNode).SetAttribute("descrizione", "Valore della massa eccitata minima riscontrata nei tabulati");
                                                    ((XmlElement)itemNode).SetAttribute("valore", massEcc.ToString());
                                                    itemNode = pgDoc.CreateElement("Verif_Mtot");
                                                    freq85Node.AppendChild(itemNode);
                                                    ((XmlElement)itemNode).SetAttribute("level", "subitem");
                                                    ((XmlElement)itemNode).SetAttribute("nome", "Massa totale [t]");
                                                    ((XmlElement)itemNode).SetAttribute("descrizione", "Valore della massa totale della struttura");
                                                    ((XmlElement)itemNode).SetAttribute("valore", massTot.ToString());
                                                    itemNode = pgDoc.CreateElement("Verif_SL");
                                                    freq85Node.AppendChild(itemNode);
                                                    ((XmlElement)itemNode).SetAttribute("level", "subitem");
                                                    ((XmlElement)itemNode).SetAttribute("nome", "Stato Limite");
                                                    ((XmlElement)itemNode).SetAttribute("descrizione", "Stato Limite per cui si ha il minimo della massa eccitata");
                                                    ((XmlElement)itemNode).SetAttribute("valore", limitState);
                                                    itemNode = pgDoc.CreateElement("Verif_dir");
                                                    freq85Node.AppendChild(itemNode);
                                                    ((XmlElement)itemNode).SetAttribute("level", "subitem");
                                                    ((XmlElement)itemNode).SetAttribute("nome", "direzione");
                                                    ((XmlElement)itemNode).SetAttribute("descrizione", "Direzione del sisma per cui si ha il minimo della massa eccitata");
                                                    ((XmlElement)itemNode).SetAttribute("valore", direction + "°");
                                                }
                                            }
                                        }
                                        // The column-header row decides whether the report has its
                                        // own Mmod/Mtot column. Without it, each ratio is computed
                                        // from the mass column and the block's total. Two further
                                        // rows are then skipped to reach the first mode row.
                                        line = objReader.ReadLine();
                                        bool hasRatioColumn = false;
                                        if (line.Contains("Mmod/Mtot"))
                                        {
                                            hasRatioColumn = true;
                                        }
                                        line = objReader.ReadLine();
                                        line = objReader.ReadLine();
                                        fields = line.Split(new char[] { '\t' });
                                        offset = 0;
                                        if (fields[0] == " ")
                                        {
                                            offset = 1;
                                        }
                                        reading = true;
                                        counter = 0;
                                        total = 0;
                                        ratio = 0.0;
                                        // These per-block maxima start at 0 for every block. Only
                                        // one of them can change, because the direction matches
                                        // either the first or the second direction, or neither.
                                        double maxRatio0 = 0.0;
                                        double maxRatio90 = 0.0;
                                        while (reading)
                                        {
                                            if (fields[offset].Trim().Length > 0)
                                            {
                                                itemNode = outDoc.CreateElement("modo");
                                                col = offset;
                                                // The mode number has to be an integer: int.Parse on
                                                // any other text throws and ends the whole scan,
                                                // unlike the text-only fields elsewhere.
                                                counter = int.Parse(fields[col++].Trim());
                                                text = "<numero>" + counter.ToString() + "</numero>";
                                                text = text + "<fattore_modale>" + fields[col++].Trim() + "</fattore_modale>";
                                                text = text + "<Fmod_Fmax>" + fields[col++].Trim() + "</Fmod_Fmax>";
                                                value = fields[col];
                                                massEcc = func_converti_string_to_db(value);
                                                // Ratios are tracked only when a total mass was
                                                // found. Example without a ratio column: a mass of
                                                // 450 against a total of 600 gives 0.75, and if that
                                                // beats the block's running maximum, the FREQUENZA
                                                // node records 0.75, the mode number and 450.
                                                if (massTot > 0.0)
                                                {
                                                    if (hasRatioColumn)
                                                    {
                                                        col++;
                                                        value = fields[col].Trim();
                                                        text = text + "<R_M_Mtot>" + value + "</R_M_Mtot>";
                                                        ratio = func_converti_string_to_db(value);
                                                    }
                                                    else
                                                    {
                                                        ratio = massEcc / massTot;
                                                    }
                                                    // Mecc_Rmax, Mecc_max_modo and Mecc_Mecc_max on the
                                                    // FREQUENZA node end up describing the mode with the
                                                    // highest ratio in this block. A later mode replaces
                                                    // them only when its ratio is strictly higher, so
                                                    // the first of two equal ratios is kept.
                                                    if (direction == firstDirection)
                                                    {
                                                        if (ratio > maxRatio0)
                                                        {
                                                            maxRatio0 = ratio;
                                                            ((XmlElement)freqNode).SetAttribute("Mecc_Rmax", ratio.ToString());
                                                            ((XmlElement)freqNode).SetAttribute("Mecc_max_modo", counter.ToString());
                                                            ((XmlElement)freqNode).SetAttribute("Mecc_Mecc_max", massEcc.ToString());
                                                        }
                                                    }
                                                    if (direction == secondDirection)
                                                    {
                                                        if (ratio > maxRatio90)
                                                        {
                                                            maxRatio90 = ratio;
                                                            ((XmlElement)freqNode).SetAttribute("Mecc_Rmax", ratio.ToString());
                                                            ((XmlElement)freqNode).SetAttribute("Mecc_max_modo", counter.ToString());
                                                            ((XmlElement)freqNode).SetAttribute("Mecc_Mecc_max", massEcc.ToString());
                                                        }
                                                    }
                                                }
                                                text = text + "<Massa_mod_eff UM=\"t\">" + fields[col++] + "</Massa_mod_eff>";
                                                itemNode.InnerXml = text;
                                                freqNode.AppendChild(itemNode);
                                            }
                                            line = objReader.ReadLine();
                                            if (line == null)
                                            {
                                                break;
                                            }
                                            if (line.Length < 5)
                                            {
                                                break;
                                            }
                                            fields = line.Split(new char[] { '\t' });
                                        }
                                        ((XmlElement)meccMinNode).SetAttribute("valore", "");
                                        // This keeps the smallest per-block maximum for each
                                        // direction. Example: SLV at 0° peaks at 0.62 and SLD at
                                        // 0° peaks at 0.58, so Mecc_Rmin_0 ends at 0.58. The
                                        // attribute and element names always use the suffixes 0
                                        // and 90, while nome shows the actual direction text.
                                        if (direction == firstDirection)
                                        {
                                            if (maxRatio0 < minRatio0)
                                            {
                                                minRatio0 = maxRatio0;
                                                ((XmlElement)factorsNode).SetAttribute("Mecc0_Rmax", ratio.ToString());
                                                ((XmlElement)factorsNode).SetAttribute("Mecc0_max_modo", counter.ToString());
                                                ((XmlElement)factorsNode).SetAttribute("Mecc0_Mecc_max", massEcc.ToString());
                                                // The subitem is looked up before it is created.
                                                // Appending a node that is already a child moves it
                                                // to the end instead of duplicating it, so each
                                                // direction keeps a single Mecc_Rmin entry.
                                                itemNode = meccMinNode.SelectSingleNode("Mecc_Rmin_0");
                                                if (itemNode == null)
                                                {
                                                    itemNode = pgDoc.CreateElement("Mecc_Rmin_0");
                                                }
                                                meccMinNode.AppendChild(itemNode);
                                                ((XmlElement)itemNode).SetAttribute("level", "subitem");
                                                ((XmlElement)itemNode).SetAttribute("nome", "% massa ecc. dir " + direction + "°");
                                                text = "Minimo valore della percentuale di massa eccitata del periodo fondamentale ";
                                                text = text + "della struttura nella direzione e per tutti gli stati limite considerati";
                                                ((XmlElement)itemNode).SetAttribute("descrizione", text);
                                                ((XmlElement)itemNode).SetAttribute("valore", minRatio0.ToString());
                                            }
                                        }
                                        if (direction == secondDirection)
                                        {
                                            if (maxRatio90 < minRatio90)
                                            {
                                                minRatio90 = maxRatio90;
                                                ((XmlElement)factorsNode).SetAttribute("Mecc90_Rmax", ratio.ToString());
                                                ((XmlElement)factorsNode).SetAttribute("Mecc90_max_modo", counter.ToString());
                                                ((XmlElement)factorsNode).SetAttribute("Mecc90_Mecc_max", massEcc.ToString());
                                                itemNode = meccMinNode.SelectSingleNode("Mecc_Rmin_90");
                                                if (itemNode == null)
                                                {
                                                    itemNode = pgDoc.CreateElement("Mecc_Rmin_90");
                                                }
                                                meccMinNode.AppendChild(itemNode);
                                                ((XmlElement)itemNode).SetAttribute("level", "subitem");
                                                ((XmlElement)itemNode).SetAttribute("nome", "% massa ecc. dir " + direction + "°");
                                                text = "Minimo valore della percentuale di massa eccitata del periodo fondamentale ";
                                                text = text + "della struttura nella direzione e per tutti gli stati limite considerati";
                                                ((XmlElement)itemNode).SetAttribute("descrizione", text);
                                                ((XmlElement)itemNode).SetAttribute("valore", minRatio90.ToString());
                                            }
                                        }
                                    }
                                    if (line == null)
                                    {
                                        break;
                                    }
                                    // Relative-displacement block. It has its own try, so a
                                    // failure inside shows a message and the scan carries on with
                                    // whatever line holds at that point. Each occurrence adds both
                                    // a SPOSTAMENTI_RELATIVI section to the detailed tree and a
                                    // category to the PG summary.
                                    if (line.Contains("SPOSTAMENTI SISMICI RELATIVI"))
                                    {
                                        try
                                        {
                                            XmlNode displacementNode = outDoc.CreateElement("SPOSTAMENTI_RELATIVI");
                                            outVerificheNode.AppendChild(displacementNode);
                                            categNode = pgDoc.CreateElement("Verifiche_spostamenti_relativi");
                                            verificheNode.AppendChild(categNode);
                                            ((XmlElement)categNode).SetAttribute("level", "categ");
                                            ((XmlElement)categNode).SetAttribute("nome", "Verifiche spostam. relativi");
                                            ((XmlElement)categNode).SetAttribute("descrizione", "Verifiche spostamenti relativi");
                                            line = objReader.ReadLine();
                                            // Two table layouts are told apart by the line after
                                            // the banner. The "VALORI CORRENTI" layout has a
                                            // single pass/fail column. The other layout has
                                            // separate SLD and SLO values and limits. Both skip
                                            // four more rows before the first data row.
                                            if (line.Contains("VALORI CORRENTI DEGLI SPOSTAMENTI"))
                                            {
                                                line = objReader.ReadLine();
                                                line = objReader.ReadLine();
                                                line = objReader.ReadLine();
                                                line = objReader.ReadLine();
                                                fields = line.Split(new char[] { '\t' });
                                                offset = 0;
                                                if (fields[0] == " ")
                                                {
                                                    offset = 1;
                                                }
                                                reading = true;
                                                counter = 0;
                                                total = 0;
                                                ratio = 0.0;
                                                // In this layout only status[1] is used. It starts
                                                // as "VERIFICATO" and switches permanently to "NON
                                                // VERIFICATO" when any recorded row has a different
                                                // status text. It is then stored as the section's
                                                // SLD result and as the PG item value.
                                                string[] status = new string[] { "VERIFICATO", "VERIFICATO" };
                                                status[1] = "VERIFICATO";
                                                while (reading)
                                                {
                                                    itemNode = outDoc.CreateElement("verifica");
                                                    col = offset;
                                                    // A row whose fourth field is blank is read but not
                                                    // recorded, whatever the offset. A recorded row
                                                    // needs at least eleven columns from the offset on,
                                                    // or the scan is interrupted.
                                                    if (fields[3].Trim() != "")
                                                    {
                                                        ((XmlElement)itemNode).SetAttribute("filo", fields[col++].Trim());
                                                        ((XmlElement)itemNode).SetAttribute("quota_in", fields[col++].Trim());
                                                        ((XmlElement)itemNode).SetAttribute("quota_fin", fields[col++].Trim());
                                                        ((XmlElement)itemNode).SetAttribute("nodo_inf", fields[col++].Trim());
                                                        ((XmlElement)itemNode).SetAttribute("nodo_sup", fields[col++].Trim());
                                                        ((XmlElement)itemNode).SetAttribute("sisma_num", fields[col++].Trim());
                                                        ((XmlElement)itemNode).SetAttribute("eta_lamda_9", fields[col++].Trim());
                                                        ((XmlElement)itemNode).SetAttribute("sisma_num_2", fields[col++].Trim());
                                                        ((XmlElement)itemNode).SetAttribute("eta_lamda_2", fields[col++].Trim());
                                                        ((XmlElement)itemNode).SetAttribute("eta_limite", fields[col++].Trim());
                                                        if (fields[col].ToUpper().Trim() == "VERIFICATO")
                                                        {
                                                            ((XmlElement)itemNode).SetAttribute("status", "verificato");
                                                        }
                                                        else
                                                        {
                                                            ((XmlElement)itemNode).SetAttribute("status", "non verificato");
                                                            status[1] = "NON VERIFICATO";
                                                        }
                                                        displacementNode.AppendChild(itemNode);
                                                    }
                                                    line = objReader.ReadLine();
                                                    if (line == null)
                                                    {
                                                        break;
                                                    }
                                                    if (line.Length < 5)
                                                    {
                                                        break;
                                                    }
                                                    fields = line.Split(new char[] { '\t' });
                                                }
                                                ((XmlElement)displacementNode).SetAttribute("SLD", status[1]);
                                                pgItemNode = pgDoc.CreateElement("SLD");
                                                categNode.AppendChild(pgItemNode);
                                                ((XmlElement)pgItemNode).SetAttribute("level", "item");
                                                ((XmlElement)pgItemNode).SetAttribute("nome", "Ver. sp. relativi");
                                                ((XmlElement)pgItemNode).SetAttribute("descrizione", "Verifiche spostamenti relativi");
                                                ((XmlElement)pgItemNode).SetAttribute("valore", status[1]);
                                            }
                                            else
                                            {
                                                int lastCol = 0;
                                                int hasComb = 0;
                                                line = objReader.ReadLine();
                                                line = objReader.ReadLine();
                                                line = objReader.ReadLine();
                                                line = objReader.ReadLine();
                                                fields = line.Split(new char[] { '\t' });
                                                offset = 0;
                                                if (fields[0] == " ")
                                                {
                                                    offset = 1;
                                                }
                                                reading = true;
                                                counter = 0;
                                                total = 0;
                                                ratio = 0.0;
                                                string[] status = new string[] { "VERIFICATO", "VERIFICATO" };
                                                // lastCol is the last non-blank column of the first
                                                // data row, found by stepping back once past a
                                                // trailing empty field. The status text is read from
                                                // it, and the SLD check column sits two places
                                                // before it. The same positions are reused for every
                                                // later row.
                                                lastCol = fields.Length - 1;
                                                if (fields[lastCol].Trim() == "")
                                                {
                                                    lastCol--;
                                                }
                                                int checkCol = lastCol - 2;
                                                // A first row with more than fourteen fields is
                                                // taken to carry combination-count columns. An extra
                                                // nComb attribute is then read after each of
                                                // sisma_SLD and sisma_SLO, which shifts the
                                                // remaining columns one place right.
                                                if (fields.Length > 14)
                                                {
                                                    hasComb = 1;
                                                }
                                                while (reading)
                                                {
                                                    itemNode = outDoc.CreateElement("verifica");
                                                    col = offset;
                                                    ((XmlElement)itemNode).SetAttribute("filo", fields[col++].Trim());
                                                    ((XmlElement)itemNode).SetAttribute("quota_in", fields[col++].Trim());
                                                    ((XmlElement)itemNode).SetAttribute("quota_fin", fields[col++].Trim());
                                                    ((XmlElement)itemNode).SetAttribute("nodo_inf", fields[col++].Trim());
                                                    ((XmlElement)itemNode).SetAttribute("nodo_sup", fields[col++].Trim());
                                                    ((XmlElement)itemNode).SetAttribute("sisma_SLD", fields[col++].Trim());
                                                    if (hasComb > 0)
                                                    {
                                                        ((XmlElement)itemNode).SetAttribute("sisma_SLD_nComb", fields[col++].Trim());
                                                    }
                                                    // Within a row, the status rules run in a fixed
                                                    // order, and across rows the last rule applied wins.
                                                    // Example: row 1 computes 0.004 against a limit of
                                                    // 0.003, so SLD becomes "NON VERIFICATO". If row 2
                                                    // has a blank check column, SLD is overwritten with
                                                    // "NON EFFETTUATO".
                                                    if (fields[checkCol].ToUpper().Trim() == "")
                                                    {
                                                        status[0] = "NON EFFETTUATO";
                                                    }
                                                    // A blank calculated or limit value stays 0. When
                                                    // both are missing the comparison 0 > 0 is false, so
                                                    // missing data never marks a row as failing.
                                                    double calcValue = 0.0;
                                                    double limitValue = 0.0;
                                                    if (fields[col].Trim() != "")
                                                    {
                                                        calcValue = func_converti_string_to_db(fields[col].Trim());
                                                    }
                                                    ((XmlElement)itemNode).SetAttribute("sp_calc_SLD", fields[col++].Trim());
                                                    if (fields[col].Trim() != "")
                                                    {
                                                        limitValue = func_converti_string_to_db(fields[col].Trim());
                                                    }
                                                    ((XmlElement)itemNode).SetAttribute("sp_lim_SLD", fields[col++].Trim());
                                                    if (calcValue > limitValue)
                                                    {
                                                        status[0] = "NON VERIFICATO";
                                                    }
                                                    ((XmlElement)itemNode).SetAttribute("sisma_SLO", fields[col++].Trim());
                                                    calcValue = 0.0;
                                                    limitValue = 0.0;
                                                    if (hasComb > 0)
                                                    {
                                                        ((XmlElement)itemNode).SetAttribute("sisma_SLO_nComb", fields[col++].Trim());
                                                    }
                                                    if (fields[col].Trim() != "")
                                                    {
                                                        calcValue = func_converti_string_to_db(fields[col].Trim());
                                                    }
                                                    ((XmlElement)itemNode).SetAttribute("sp_calc_SLO", fields[col++].Trim());
                                                    if (fields[col].Trim() != "")
                                                    {
                                                        limitValue = func_converti_string_to_db(fields[col].Trim());
                                                    }
                                                    if (calcValue > limitValue)
                                                    {
                                                        status[1] = "NON VERIFICATO";
                                                    }
                                                    ((XmlElement)itemNode).SetAttribute("sp_lim_SLO", fields[col++].Trim());
                                                    // For SLO the status text in the last column also
                                                    // counts: any text containing "NON" fails it. A
                                                    // blank status column marks the check as not
                                                    // performed, and that rule is applied after the
                                                    // failure rules.
                                                    if (fields[lastCol].ToUpper().Contains("NON"))
                                                    {
                                                        status[1] = "NON VERIFICATO";
                                                    }
                                                    if (fields[lastCol].ToUpper().Trim() == "")
                                                    {
                                                        status[1] = "NON EFFETTUATO";
                                                    }
                                                    ((XmlElement)itemNode).SetAttribute("status", fields[col++].Trim());
                                                    displacementNode.AppendChild(itemNode);
                                                    line = objReader.ReadLine();
                                                    if (line == null)
                                                    {
                                                        break;
                                                    }
                                                    if (line.Length < 5)
                                                    {
                                                        break;
                                                    }
                                                    fields = line.Split(new char[] { '\t' });
                                                }
                                                // fields still holds the last data row, because the
                                                // loop breaks before splitting the short terminating
                                                // line. When that row has an empty column ten places
                                                // after the offset and a filled column eleven places
                                                // after it, SLO is set to "NON EFFETTUATO" whatever
                                                // the earlier rows said.
                                                if ((fields[offset + 10].ToUpper().Trim() == "") && (fields[offset + 11].ToUpper().Trim() != ""))
                                                {
                                                    status[1] = "NON EFFETTUATO";
                                                }
                                                ((XmlElement)displacementNode).SetAttribute("SLD", status[0]);
                                                ((XmlElement)displacementNode).SetAttribute("SLO", status[1]);
                                                pgItemNode = pgDoc.CreateElement("SLD");
                                                categNode.AppendChild(pgItemNode);
                                                ((XmlElement)pgItemNode).SetAttribute("level", "item");
                                                ((XmlElement)pgItemNode).SetAttribute("nome", "Ver. sp. rel. SLD");
                                                ((XmlElement)pgItemNode).SetAttribute("descrizione", "Verifiche spostamenti relativi SLD");
                                                ((XmlElement)pgItemNode).SetAttribute("valore", status[0]);
                                                pgItemNode = pgDoc.CreateElement("SLO");
                                                categNode.AppendChild(pgItemNode);
                                                ((XmlElement)pgItemNode).SetAttribute("level", "item");
                                                ((XmlElement)pgItemNode).SetAttribute("nome", "Ver. sp. rel. SLO");
                                                ((XmlElement)pgItemNode).SetAttribute("descrizione", "Verifiche spostamenti relativi SLO");
                                                ((XmlElement)pgItemNode).SetAttribute("valore", status[1]);
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            MessageBox.Show("Errore nella lettura dei dati degli spostamenti relativi.\n" + ex.Message);
                                        }
                                    }
                                    if (line == null)
                                    {
                                        break;
                                    }
                                    // Centres-of-mass table. The banner has to contain a tab,
                                    // which separates a tabulated title from a plain-text mention
                                    // of the same words. An optional IDENTIFICATORE row is
                                    // skipped. If the next line is not the QUOTA/PESO/XG header,
                                    // the line after it is taken as the header, with lighter
                                    // cleaning.
                                    if (line.Contains("BARICENTRI MASSE E RIGIDEZZE") && line.Contains("\t"))
                                    {
                                        sectionNode = outDoc.CreateElement("BARICENTRI_MASSE_E_RIGIDEZZE");
                                        outVerificheNode.AppendChild(sectionNode);
                                        line = objReader.ReadLine();
                                        if (line.Contains("IDENTIFICATORE"))
                                        {
                                            line = objReader.ReadLine();
                                        }
                                        if (line == null)
                                        {
                                            break;
                                        }
                                        if (line.Contains("QUOTA") && line.Contains("PESO") && line.Contains("XG"))
                                        {
                                            // Header cells become attribute names. Example: "XG
                                            // (m)" becomes "XGm", "Ix/Iy" becomes "Ix_Iy", and a
                                            // superscript ² becomes 2. A cell that still is not a
                                            // valid XML name, such as one starting with a digit,
                                            // makes SetAttribute throw and ends the scan.
                                            line = line.Replace("/", "_");
                                            line = line.Replace(".", "");
                                            line = line.Replace(" ", "");
                                            line = line.Replace("(", "");
                                            line = line.Replace(")", "");
                                            line = line.Replace("²", "2");
                                            header = line.Split(new char[] { '\t' });
                                        }
                                        else
                                        {
                                            line = objReader.ReadLine();
                                            line = line.Replace("/", "_");
                                            line = line.Replace(".", "");
                                            line = line.Replace(" ", "");
                                            header = line.Split(new char[] { '\t' });
                                        }
                                        offset = 0;
                                        if (header[0].Trim() == "")
                                        {
                                            offset = 1;
                                        }
                                        line = objReader.ReadLine();
                                        fields = line.Split(new char[] { '\t' });
                                        // The row after the header holds the units. Its cells from
                                        // the offset on are joined with a trailing "|" and spaces
                                        // removed. Example: the cells "", "m", "t" with offset 1
                                        // give UM="m|t|".
                                        text = "";
                                        for (index = offset; index < fields.Length; index++)
                                        {
                                            text = text + fields[index] + "|";
                                        }
                                        ((XmlElement)sectionNode).SetAttribute("UM", text.Replace(" ", ""));
                                        line = objReader.ReadLine();
                                        fields = line.Split(new char[] { '\t' });
                                        reading = true;
                                        while (reading)
                                        {
                                            itemNode = outDoc.CreateElement("piano");
                                            // Each data row becomes one piano, with an attribute
                                            // for every non-empty header cell. A data row with
                                            // more fields than the header runs past the header
                                            // array and throws. The table ends at end of file or
                                            // at a line shorter than five characters.
                                            for (index = offset; index < fields.Length; index++)
                                            {
                                                if (header[index].Trim().Length > 0)
                                                {
                                                    ((XmlElement)itemNode).SetAttribute(header[index].Trim(), fields[index].Trim());
                                                }
                                            }
                                            sectionNode.AppendChild(itemNode);
                                            line = objReader.ReadLine();
                                            if (line == null)
                                            {
                                                break;
                                            }
                                            if (line.Length < 5)
                                            {
                                                break;
                                            }
                                            fields = line.Split(new char[] { '\t' });
                                        }
                                    }
                                    if (line == null)
                                    {
                                        break;
                                    }
                                    // Storey mass and stiffness variations use the same layout as
                                    // the centres-of-mass table. The differences are that exactly
                                    // one row is always skipped before the header, and that
                                    // parentheses and ² are not cleaned from header names.
                                    if (line.Contains("VARIAZIONI MASSE E RIGIDEZZE DI PIANO") && line.Contains("\t"))
                                    {
                                        sectionNode = outDoc.CreateElement("VARIAZIONI_MASSE_E_RIGIDEZZE_DI_PIANO");
                                        outVerificheNode.AppendChild(sectionNode);
                                        line = objReader.ReadLine();
                                        line = objReader.ReadLine();
                                        line = line.Replace("/", "_");
                                        line = line.Replace(".", "");
                                        line = line.Replace(" ", "");
                                        header = line.Split(new char[] { '\t' });
                                        offset = 0;
                                        if (header[0].Trim() == "")
                                        {
                                            offset = 1;
                                        }
                                        line = objReader.ReadLine();
                                        fields = line.Split(new char[] { '\t' });
                                        text = "";
                                        for (index = offset; index < fields.Length; index++)
                                        {
                                            text = text + fields[index] + "|";
                                        }
                                        ((XmlElement)sectionNode).SetAttribute("UM", text.Replace(" ", ""));
                                        line = objReader.ReadLine();
                                        fields = line.Split(new char[] { '\t' });
                                        reading = true;
                                        while (reading)
                                        {
                                            itemNode = outDoc.CreateElement("piano");
                                            for (index = offset; index < fields.Length; index++)
                                            {
                                                if (header[index].Trim().Length > 0)
                                                {
                                                    ((XmlElement)itemNode).SetAttribute(header[index].Trim(), fields[index].Trim());
                                                }
                                            }
                                            sectionNode.AppendChild(itemNode);
                                            line = objReader.ReadLine();
                                            if (line == null)
                                            {
                                                break;
                                            }
                                            if (line.Length < 5)
                                            {
                                                break;
                                            }
                                            fields = line.Split(new char[] { '\t' });
                                        }
                                    }
                                    if (line == null)
                                    {
                                        break;
                                    }
                                    // Member-design banner. The limit-state tests run in order
                                    // SLD, SLV, SLC, SLE, S.L.U., and the last match wins.
                                    // Example: a banner containing both "SLV" and "S.L.U." is
                                    // stored as SLU. S.L.U. is matched only in its dotted form.
                                    if (line.Contains("STAMPA PROGETTO") && line.Contains("\t"))
                                    {
                                        sectionNode = outDoc.CreateElement("VERIFICA_ASTE");
                                        limitState = "";
                                        if (line.Contains("S.L.D.") || line.Contains("SLD"))
                                        {
                                            limitState = "SLD";
                                        }
                                        if (line.Contains("S.L.V.") || line.Contains("SLV"))
                                        {
                                            limitState = "SLV";
                                        }
                                        if (line.Contains("S.L.C.") || line.Contains("SLC"))
                                        {
                                            limitState = "SLC";
                                        }
                                        if (line.Contains("S.L.E.") || line.Contains("SLE"))
                                        {
                                            limitState = "SLE";
                                        }
                                        if (line.Contains("S.L.U."))
                                        {
                                            limitState = "SLU";
                                        }
                                        ((XmlElement)sectionNode).SetAttribute("SL", limitState);
                                        // The element type is also decided by the last match, in
                                        // the order FONDAZIONE, ELEVAZIONE, PILASTRI, LEGNO,
                                        // ACCIAIO, slender elements. A section is attached to the
                                        // tree only inside one of the type branches below, so a
                                        // banner of any other type builds nothing that is saved.
                                        elementType = "";
                                        if (line.Contains("FONDAZIONE"))
                                        {
                                            elementType = "FONDAZIONE";
                                        }
                                        if (line.Contains("ELEVAZIONE"))
                                        {
                                            elementType = "ELEVAZIONE";
                                        }
                                        if (line.Contains("PILASTRI"))
                                        {
                                            elementType = "PILASTRI";
                                        }
                                        if (line.Contains("LEGNO"))
                                        {
                                            elementType = "LEGNO";
                                        }
                                        if (line.Contains("ACCIAIO"))
                                        {
                                            elementType = "ACCIAIO";
                                        }
                                        if (line.Contains("STABILITA' ELEMENTI SNELLI IN C.A."))
                                        {
                                            elementType = "STABILITA_ELEMENTI_SNELLI_CA";
                                        }
                                        ((XmlElement)sectionNode).SetAttribute("elementi", elementType);
                                        text = "";
                                        counter = 0;
                                        total = 0;
                                        if (elementType == "FONDAZIONE" || elementType == "ELEVAZIONE" || elementType == "PILASTRI")
                                        {
                                            outVerificheNode.AppendChild(sectionNode);
                                            // These are the attribute names for the data columns
                                            // of each beam row, starting at the fifth field after
                                            // the offset. The empty padding names are skipped.
                                            // Since indexes are taken from this array, a row with
                                            // more than 35 fields from the offset on throws and
                                            // ends the scan.
                                            string[] columns = new string[] { "concio", "cmb", "alfax", "MExd", "Ned", "x_d", "ef", "ec", "Afs", "Afi", "cmbV", "VExd", "VEyd", "Tsdu", "VRxd", "VRyd", "TRd", "TRld", "c_cls", "c_staffe",
                        "Alon", "staffe_p", "staffe_l", "staffe_fi", "", "", "", "", "", "", "", "", "", "",
                        ""
                     };
                                            // Five rows are read, and the fifth is the first data
                                            // row. Four rows of headings and units are therefore
                                            // assumed between the banner and the data.
                                            line = objReader.ReadLine();
                                            line = objReader.ReadLine();
                                            line = objReader.ReadLine();
                                            line = objReader.ReadLine();
                                            line = objReader.ReadLine();
                                            fields = line.Split(new char[] { '\t' });
                                            offset = 0;
                                            if (fields[0].Trim() == "")
                                            {
                                                offset = 1;
                                            }
                                            reading = true;
                                            counter = 0;
                                            while (reading)
                                            {
                                                // Each member (trave) spans three physical rows, one
                                                // sez for each. The first four columns hold member
                                                // data that changes meaning by row: start line, end
                                                // line and ctgTeta in the first column; q_in and
                                                // q_fin in the second; tratto in the third; section
                                                // number, width and height in the fourth.
                                                itemNode = outDoc.CreateElement("trave");
                                                total++;
                                                for (int section = 0; section < 3; section++)
                                                {
                                                    subNode = outDoc.CreateElement("sez");
                                                    ((XmlElement)subNode).SetAttribute("num", section.ToString());
                                                    itemNode.AppendChild(subNode);
                                                    for (index = offset; index < fields.Length; index++)
                                                    {
                                                        text = columns[index - offset];
                                                        if ((index == offset) && (section == 0))
                                                        {
                                                            ((XmlElement)itemNode).SetAttribute("filo_in", fields[index].Trim());
                                                        }
                                                        if ((index == offset) && (section == 1))
                                                        {
                                                            ((XmlElement)itemNode).SetAttribute("filo_fin", fields[index].Trim());
                                                        }
                                                        if ((index == offset) && (section == 2))
                                                        {
                                                            text = "ctgTeta";
                                                            // A member counts as failing when the first column
                                                            // of its third row contains "nover." in any case.
                                                            // Each such row adds one to counter, which later
                                                            // gives numNoVer.
                                                            if (fields[index].ToLower().Contains("nover."))
                                                            {
                                                                counter++;
                                                            }
                                                            ((XmlElement)itemNode).SetAttribute(text, fields[index].Trim());
                                                        }
                                                        if ((index == (offset + 1)) && (section == 0))
                                                        {
                                                            ((XmlElement)itemNode).SetAttribute("q_in", fields[index].Trim());
                                                        }
                                                        if ((index == (offset + 1)) && (section == 1))
                                                        {
                                                            ((XmlElement)itemNode).SetAttribute("q_fin", fields[index].Trim());
                                                        }
                                                        if ((index == (offset + 2)) && (section == 0))
                                                        {
                                                            ((XmlElement)subNode).SetAttribute("tratto", fields[index].Trim());
                                                        }
                                                        if ((index == (offset + 2)) && (section == 1))
                                                        {
                                                            ((XmlElement)subNode).SetAttribute("tratto", fields[index].Trim());
                                                        }
                                                        if ((index == (offset + 2)) && (section == 2))
                                                        {
                                                            ((XmlElement)subNode).SetAttribute("tratto", fields[index].Trim());
                                                        }
                                                        if ((index == (offset + 3)) && (section == 0))
                                                        {
                                                            text = "sez_num";
                                                            ((XmlElement)itemNode).SetAttribute(text, fields[index].Trim());
                                                        }
                                                        if ((index == (offset + 3)) && (section == 1))
                                                        {
                                                            text = "sez_b";
                                                            ((XmlElement)itemNode).SetAttribute(text, fields[index].Trim());
                                                        }
                                                        if ((index == (offset + 3)) && (section == 2))
                                                        {
                                                            text = "sez_h";
                                                            ((XmlElement)itemNode).SetAttribute(text, fields[index].Trim());
                                                        }
                                                        // From the fifth column on, the attribute name is
                                                        // columns[index - offset - 4]. Example with offset
                                                        // 1: field 5 is stored as "concio" and field 6 as
                                                        // "cmb", on the sez for the current row.
                                                        if (index > (3 + offset))
                                                        {
                                                            if (columns[index - 3 - offset - 1].Length > 0)
                                                            {
                                                                ((XmlElement)subNode).SetAttribute(columns[index - 3 - offset - 1].Trim(), fields[index].Trim());
                                                            }
                                                        }
                                                    }
                                                    // A blank line ends the member's rows early, and the
                                                    // partly filled member is still appended. A line
                                                    // shorter than five characters, such as a page mark,
                                                    // is skipped once. Two in a row end the section.
                                                    line = objReader.ReadLine();
                                                    if (line == null)
                                                    {
                                                        break;
                                                    }
                                                    if (line.Trim() == "")
                                                    {
                                                        break;
                                                    }
                                                    if (line.Length < 5)
                                                    {
                                                        line = objReader.ReadLine();
                                                        if (line == null)
                                                        {
                                                            break;
                                                        }
                                                        if (line.Trim() == "")
                                                        {
                                                            break;
                                                        }
                                                        if (line.Length < 5)
                                                        {
                                                            break;
                                                        }
                                                    }
                                                    fields = line.Split(new char[] { '\t' });
                                                }
                                                sectionNode.AppendChild(itemNode);
                                                if (line == null)
                                                {
                                                    break;
                                                }
                                                // Between members, one blank line is tolerated and
                                                // the following line is read. Two consecutive blank
                                                // lines, or end of file, end the section.
                                                if (line.Trim() == "")
                                                {
                                                    line = objReader.ReadLine();
                                                    if (line == null)
                                                    {
                                                        break;
                                                    }
                                                    if (line.Trim() == "")
                                                    {
                                                        break;
                                                    }
                                                }
                                                fields = line.Split(new char[] { '\t' });
                                            }
                                            // The section result is "VERIFICA" only when no member
                                            // was flagged. numNoVer and numTot are later combined
                                            // into the PG item text, for example "NON VERIFICA (3
                                            // su 40)".
                                            text = "VERIFICA";
                                            if (counter > 0)
                                            {
                                                text = "NON VERIFICA";
                                            }
                                            ((XmlElement)sectionNode).SetAttribute("verifica", text);
                                            ((XmlElement)sectionNode).SetAttribute("numNoVer", counter.ToString());
                                            ((XmlElement)sectionNode).SetAttribute("numTot", total.ToString());
                                            ((XmlElement)sectionNode).SetAttribute("csic_min", total.ToString());
                                        }
                                        // Slender-element table. Each data row becomes one asta,
                                        // whose attributes are named by position from this array.
                                        // Unlike the beam table there is no short-line check: only
                                        // a blank line or end of file ends the table.
                                        if (elementType == "STABILITA_ELEMENTI_SNELLI_CA")
                                        {
                                            counter = 0;
                                            total = 0;
                                            outVerificheNode.AppendChild(sectionNode);
                                            string[] columns = new string[] { "asta_3d", "filo_in", "quota_in", "filo_fin", "quota_fin", "lamda_elem", "lamda_min", "N", "EccEX", "EccAX", "Ecc2X", "EccEY", "EccAY", "Ecc2Y", "", "", "", "",
                        ""
                     };
                                            // Two rows are skipped, and the second of them is the
                                            // one inspected for the unit. The third row read is
                                            // the first data row. UM always ends up as "t".
                                            line = objReader.ReadLine();
                                            line = objReader.ReadLine();
                                            unitMeasure = "t";
                                            if (line.Contains("t"))
                                            {
                                                unitMeasure = "t";
                                            }
                                            ((XmlElement)sectionNode).SetAttribute("UM", unitMeasure);
                                            line = objReader.ReadLine();
                                            fields = line.Split(new char[] { '\t' });
                                            offset = 0;
                                            if (fields[0].Trim() == "")
                                            {
                                                offset = 1;
                                            }
                                            reading = true;
                                            while (reading)
                                            {
                                                itemNode = outDoc.CreateElement("asta");
                                                for (index = offset; index < fields.Length; index++)
                                                {
                                                    if (columns[index - offset].Trim().Length > 0)
                                                    {
                                                        ((XmlElement)itemNode).SetAttribute(columns[index - offset].Trim(), fields[index].Trim());
                                                    }
                                                }
                                                sectionNode.AppendChild(itemNode);
                                                line = objReader.ReadLine();
                                                if (line == null)
                                                {
                                                    break;
                                                }
                                                if (line.Trim() == "")
                                                {
                                                    break;
                                                }
                                                fields = line.Split(new char[] { '\t' });
                                            }
                                        }
                                        // For timber the banner must be followed by "VERIFICHE
                                        // ASTE IN LEGNO" to be parsed as a member table. Any other
                                        // line leads to the load-duration-class check instead.
                                        if (elementType == "LEGNO")
                                        {
                                            line = objReader.ReadLine();
                                            if (line.Contains("VERIFICHE ASTE IN LEGNO"))
                                            {
                                                outVerificheNode.AppendChild(sectionNode);
                                                counter = 0;
                                                total = 0;
                                                string[] columns = new string[] {
                           "tratto", "cmb", "Nsd", "MxSd", "MySd", "VxSd", "VySd", "Tsd", "sigma_n", "sigma_Mx", "sigma_My", "taux", "tauy", "tauMt", "Rfless", "Rtag",
                           "", "", "", "", "", "", "", "", "", "", ""
                        };
                                                line = objReader.ReadLine();
                                                line = objReader.ReadLine();
                                                // The unit is taken from the second row after the
                                                // title: "kg" when it contains kg, otherwise "N".
                                                unitMeasure = "N";
                                                if (line.Contains("kg"))
                                                {
                                                    unitMeasure = "kg";
                                                }
                                                ((XmlElement)sectionNode).SetAttribute("UM", unitMeasure);
                                                line = objReader.ReadLine();
                                                fields = line.Split(new char[] { '\t' });
                                                offset = 0;
                                                if (fields[0].Trim() == "")
                                                {
                                                    offset = 1;
                                                }
                                                reading = true;
                                                counter = 0;
                                                while (reading)
                                                {
                                                    // Each timber member takes four physical rows: three
                                                    // sez rows, then a summary row read after the third.
                                                    // The first rows provide SezN, verifica, sez_nome,
                                                    // qn, asta_3d and the start and end lines and levels
                                                    // from fixed columns.
                                                    itemNode = outDoc.CreateElement("asta");
                                                    total++;
                                                    for (int section = 0; section < 3; section++)
                                                    {
                                                        // On the middle row only, each value is read one
                                                        // column to the left of the column that names it.
                                                        // Example with offset 1: the middle row's field 5
                                                        // names "tratto" but the value comes from field 4.
                                                        int shift = 0;
                                                        if (section == 1)
                                                        {
                                                            shift = 1;
                                                        }
                                                        subNode = outDoc.CreateElement("sez");
                                                        ((XmlElement)subNode).SetAttribute("num", section.ToString());
                                                        itemNode.AppendChild(subNode);
                                                        for (index = offset; index < fields.Length; index++)
                                                        {
                                                            text = columns[index - offset];
                                                            if ((index == offset) && (section == 0))
                                                            {
                                                                text = "";
                                                                ((XmlElement)itemNode).SetAttribute("SezN", fields[index + 1].Trim());
                                                                text = "verifica";
                                                                // A member fails when the first field of its first
                                                                // row contains "Nover". Its verifica attribute then
                                                                // holds "Nover" instead of "verifica", and counter
                                                                // goes up by one.
                                                                if (fields[offset].Contains("Nover"))
                                                                {
                                                                    text = "Nover";
                                                                }
                                                                ((XmlElement)itemNode).SetAttribute("verifica", text);
                                                                if (text == "Nover")
                                                                {
                                                                    counter++;
                                                                }
                                                            }
                                                            if ((index == offset) && (section == 1))
                                                            {
                                                                ((XmlElement)itemNode).SetAttribute("sez_nome", fields[index].Trim());
                                                            }
                                                            if ((index == (offset + 1)) && (section == 2))
                                                            {
                                                                ((XmlElement)itemNode).SetAttribute("asta_3d", fields[index].Trim());
                                                            }
                                                            if ((index == (offset + 1)) && (section == 1))
                                                            {
                                                                ((XmlElement)itemNode).SetAttribute("qn", fields[index + 1].Trim());
                                                            }
                                                            if ((index == (offset + 2)) && (section == 0))
                                                            {
                                                                ((XmlElement)itemNode).SetAttribute("filo_in", fields[index].Trim());
                                                            }
                                                            if ((index == (offset + 2)) && (section == 2))
                                                            {
                                                                ((XmlElement)itemNode).SetAttribute("filo_fin", fields[index].Trim());
                                                            }
                                                            if ((index == (offset + 3)) && (section == 0))
                                                            {
                                                                ((XmlElement)itemNode).SetAttribute("q_in", fields[index].Trim());
                                                            }
                                                            if ((index == (offset + 3)) && (section == 2))
                                                            {
                                                                ((XmlElement)itemNode).SetAttribute("q_fin", fields[index].Trim());
                                                            }
                                                            if (index > (3 + offset))
                                                            {
                                                                if (columns[index - 3 - offset - 1].Length > 0)
                                                                {
                                                                    ((XmlElement)subNode).SetAttribute(columns[index - 3 - offset - 1].Trim(), fields[index - shift].Trim());
                                                                }
                                                            }
                                                        }
                                                        line = objReader.ReadLine();
                                                        if (line == null)
                                                        {
                                                            break;
                                                        }
                                                        if (line.Trim() == "")
                                                        {
                                                            break;
                                                        }
                                                        if (line.Length < 5)
                                                        {
                                                            line = objReader.ReadLine();
                                                            if (line == null)
                                                            {
                                                                break;
                                                            }
                                                            if (line.Trim() == "")
                                                            {
                                                                break;
                                                            }
                                                            if (line.Length < 5)
                                                            {
                                                                break;
                                                            }
                                                        }
                                                        fields = line.Split(new char[] { '\t' });
                                                    }
                                                    // fields now holds the fourth row of the member, the
                                                    // one read after the third sez row. Its values are
                                                    // picked at fixed positions from the offset: 1, 3 to
                                                    // 6, then every second column up to 14, then 16 to
                                                    // 18. A row shorter than that throws and ends the
                                                    // scan.
                                                    index = offset;
                                                    ((XmlElement)itemNode).SetAttribute("instab", fields[index + 1].Trim());
                                                    ((XmlElement)itemNode).SetAttribute("betal", fields[index + 3].Trim());
                                                    ((XmlElement)itemNode).SetAttribute("Nsd", fields[index + 4].Trim());
                                                    ((XmlElement)itemNode).SetAttribute("MxSd", fields[index + 5].Trim());
                                                    ((XmlElement)itemNode).SetAttribute("MySd", fields[index + 6].Trim());
                                                    ((XmlElement)itemNode).SetAttribute("KcC", fields[index + 8].Trim());
                                                    ((XmlElement)itemNode).SetAttribute("KcM", fields[index + 10].Trim());
                                                    ((XmlElement)itemNode).SetAttribute("Rx", fields[index + 12].Trim());
                                                    ((XmlElement)itemNode).SetAttribute("Ry", fields[index + 14].Trim());
                                                    ((XmlElement)itemNode).SetAttribute("wmax", fields[index + 16].Trim());
                                                    ((XmlElement)itemNode).SetAttribute("wrel", fields[index + 17].Trim());
                                                    ((XmlElement)itemNode).SetAttribute("wlim", fields[index + 18].Trim());
                                                    sectionNode.AppendChild(itemNode);
                                                    // After the summary row, the next line starts the
                                                    // next member. A line shorter than five characters
                                                    // is skipped once; a second short line, a blank line
                                                    // or end of file ends the table.
                                                    line = objReader.ReadLine();
                                                    if (line == null)
                                                    {
                                                        break;
                                                    }
                                                    if (line.Length < 5)
                                                    {
                                                        line = objReader.ReadLine();
                                                        if (line == null)
                                                        {
                                                            break;
                                                        }
                                                        if (line.Trim() == "")
                                                        {
                                                            break;
                                                        }
                                                        if (line.Length < 5)
                                                        {
                                                            break;
                                                        }
                                                    }
                                                    fields = line.Split(new char[] { '\t' });
                                                }
                                                // As with the beam tables, the section passes only
                                                // with zero flagged members. numTot counts members,
                                                // not rows.
                                                text = "VERIFICA";
                                                if (counter > 0)
                                                {
                                                    text = "NON VERIFICA";
                                                }
                                                ((XmlElement)sectionNode).SetAttribute("verifica", text);
                                                ((XmlElement)sectionNode).SetAttribute("numNoVer", counter.ToString());
                                                ((XmlElement)sectionNode).SetAttribute("numTot", total.ToString());
                                            }
                                            else
                                            {
                                                // Load-duration-class table for timber. The unit row
                                                // also sets offset. Each row carries a material
                                                // number in its first data field or leaves it blank.
                                                // A numbered row starts a new materiale, and each
                                                // row adds one combinazione with six values to the
                                                // current material.
                                                line = objReader.ReadLine();
                                                if (line.ToLower().Contains("classe durata"))
                                                {
                                                    outVerificheNode.AppendChild(sectionNode);
                                                    ((XmlElement)sectionNode).SetAttribute("tipo", "VERIFICA_CLASSE_DURATA_CARICO_LEGNO");
                                                    line = objReader.ReadLine();
                                                    unitMeasure = "N";
                                                    if (line.Contains("kg"))
                                                    {
                                                        unitMeasure = "kg";
                                                    }
                                                    ((XmlElement)sectionNode).SetAttribute("UM", unitMeasure);
                                                    fields = line.Split(new char[] { '\t' });
                                                    offset = 0;
                                                    if (fields[0].Trim() == "")
                                                    {
                                                        offset = 1;
                                                    }
                                                    line = objReader.ReadLine();
                                                    fields = line.Split(new char[] { '\t' });
                                                    // Rows before the first numbered one are added to
                                                    // this placeholder material, which is never attached
                                                    // to the section, so they do not appear in the
                                                    // output.
                                                    itemNode = outDoc.CreateElement("materiale");
                                                    // The table continues while rows have more than two
                                                    // tab fields. A row with a blank second data field
                                                    // causes the next row to be read. That row ends the
                                                    // table if it has fewer than nine fields, and is
                                                    // otherwise parsed in place of the blank one.
                                                    while (fields.Length > 2)
                                                    {
                                                        if (fields[offset + 1].Trim() == "")
                                                        {
                                                            line = objReader.ReadLine();
                                                            fields = line.Split(new char[] { '\t' });
                                                            if (fields.Length < 9)
                                                            {
                                                                break;
                                                            }
                                                        }
                                                        if (fields[offset].Trim().Length > 0)
                                                        {
                                                            itemNode = outDoc.CreateElement("materiale");
                                                            sectionNode.AppendChild(itemNode);
                                                            ((XmlElement)itemNode).SetAttribute("numero", fields[offset].Trim());
                                                        }
                                                        subNode = outDoc.CreateElement("combinazione");
                                                        itemNode.AppendChild(subNode);
                                                        index = offset + 1;
                                                        ((XmlElement)subNode).SetAttribute("numero", fields[index++].Trim());
                                                        ((XmlElement)subNode).SetAttribute("classe_durata", fields[index++].Trim());
                                                        ((XmlElement)subNode).SetAttribute("fmd", fields[index++].Trim());
                                                        ((XmlElement)subNode).SetAttribute("fcd", fields[index++].Trim());
                                                        ((XmlElement)subNode).SetAttribute("ftd", fields[index++].Trim());
                                                        ((XmlElement)subNode).SetAttribute("fvd", fields[index++].Trim());
                                                        line = objReader.ReadLine();
                                                        if (line == null)
                                                        {
                                                            break;
                                                        }
                                                        fields = line.Split(new char[] { '\t' });
                                                    }
                                                }
                                            }
                                        }
                                        // Steel members are parsed like timber ones: four physical
                                        // rows per member, with the middle row's values shifted
                                        // one column left. The fourth row gives cl, e, lmd, Rpf,
                                        // Rft and the three w values at fixed positions up to 20
                                        // after the offset.
                                        if (elementType == "ACCIAIO")
                                        {
                                            line = objReader.ReadLine();
                                            if (line.Contains("VERIFICHE ASTE IN ACCIAIO"))
                                            {
                                                outVerificheNode.AppendChild(sectionNode);
                                                string[] columns = new string[] {
                           "tratto", "cmb", "Nsd", "MxSd", "MySd", "VxSd", "VySd", "Tsd", "NRd", "MxVRd", "MyVRd", "VxplRd", "VyplRd", "TRd", "fyrid", "Rap",
                           "", "", "", "", "", "", "", "", "", "", ""
                        };
                                                line = objReader.ReadLine();
                                                line = objReader.ReadLine();
                                                unitMeasure = "N";
                                                if (line.Contains("kg"))
                                                {
                                                    unitMeasure = "kg";
                                                }
                                                ((XmlElement)sectionNode).SetAttribute("UM", unitMeasure);
                                                line = objReader.ReadLine();
                                                fields = line.Split(new char[] { '\t' });
                                                offset = 0;
                                                if (fields[0].Trim() == "")
                                                {
                                                    offset = 1;
                                                }
                                                reading = true;
                                                counter = 0;
                                                total = 0;
                                                while (reading)
                                                {
                                                    // Unlike the timber loop, total is reset together
                                                    // with counter, so numTot covers only this steel
                                                    // section. Inside a member, a short line is skipped
                                                    // once and only a second short line ends the table.
                                                    // A blank line of five or more characters is parsed
                                                    // as data.
                                                    itemNode = outDoc.CreateElement("asta");
                                                    total++;
                                                    for (int section = 0; section < 3; section++)
                                                    {
                                                        int shift = 0;
                                                        if (section == 1)
                                                        {
                                                            shift = 1;
                                                        }
                                                        subNode = outDoc.CreateElement("sez");
                                                        ((XmlElement)subNode).SetAttribute("num", section.ToString());
                                                        itemNode.AppendChild(subNode);
                                                        for (index = offset; index < fields.Length; index++)
                                                        {
                                                            text = columns[index - offset];
                                                            if ((index == offset) && (section == 0))
                                                            {
                                                                text = "";
                                                                ((XmlElement)itemNode).SetAttribute("SezN", fields[index + 1].Trim());
                                                                text = "verifica";
                                                                if (fields[offset].Contains("Nover"))
                                                                {
                                                                    text = "Nover";
                                                                }
                                                                ((XmlElement)itemNode).SetAttribute("verifica", text);
                                                                if (text == "Nover")
                                                                {
                                                                    counter++;
                                                                }
                                                            }
                                                            if ((index == offset) && (section == 1))
                                                            {
                                                                ((XmlElement)itemNode).SetAttribute("sez_nome", fields[index].Trim());
                                                            }
                                                            if ((index == (offset + 1)) && (section == 2))
                                                            {
                                                                ((XmlElement)itemNode).SetAttribute("asta_3d", fields[index].Trim());
                                                            }
                                                            if ((index == (offset + 1)) && (section == 1))
                                                            {
                                                                ((XmlElement)itemNode).SetAttribute("qn", fields[index + 1].Trim());
                                                            }
                                                            if ((index == (offset + 2)) && (section == 0))
                                                            {
                                                                ((XmlElement)itemNode).SetAttribute("filo_in", fields[index].Trim());
                                                            }
                                                            if ((index == (offset + 2)) && (section == 2))
                                                            {
                                                                ((XmlElement)itemNode).SetAttribute("filo_fin", fields[index].Trim());
                                                            }
                                                            if ((index == (offset + 3)) && (section == 0))
                                                            {
                                                                ((XmlElement)itemNode).SetAttribute("q_in", fields[index].Trim());
                                                            }
                                                            if ((index == (offset + 3)) && (section == 2))
                                                            {
                                                                ((XmlElement)itemNode).SetAttribute("q_fin", fields[index].Trim());
                                                            }
                                                            if (index > (3 + offset))
                                                            {
                                                                if (columns[index - 3 - offset - 1].Length > 0)
                                                                {
                                                                    ((XmlElement)subNode).SetAttribute(columns[index - 3 - offset - 1].Trim(), fields[index - shift].Trim());
                                                                }
                                                            }
                                                        }
                                                        line = objReader.ReadLine();
                                                        if (line == null)
                                                        {
                                                            break;
                                                        }
                                                        if (line.Length < 5)
                                                        {
                                                            line = objReader.ReadLine();
                                                            if (line == null)
                                                            {
                                                                break;
                                                            }
                                                            if (line.Length < 5)
                                                            {
                                                                break;
                                                            }
                                                        }
                                                        fields = line.Split(new char[] { '\t' });
                                                    }
                                                    index = offset;
                                                    ((XmlElement)itemNode).SetAttribute("instab", fields[index + 1].Trim());
                                                    ((XmlElement)itemNode).SetAttribute("betal", fields[index + 3].Trim());
                                                    ((XmlElement)itemNode).SetAttribute("Nsd", fields[index + 4].Trim());
                                                    ((XmlElement)itemNode).SetAttribute("MxSd", fields[index + 5].Trim());
                                                    ((XmlElement)itemNode).SetAttribute("MySd", fields[index + 6].Trim());
                                                    ((XmlElement)itemNode).SetAttribute("cl", fields[index + 8].Trim());
                                                    ((XmlElement)itemNode).SetAttribute("e", fields[index + 10].Trim());
                                                    ((XmlElement)itemNode).SetAttribute("lmd", fields[index + 12].Trim());
                                                    ((XmlElement)itemNode).SetAttribute("Rpf", fields[index + 14].Trim());
                                                    ((XmlElement)itemNode).SetAttribute("Rft", fields[index + 16].Trim());
                                                    ((XmlElement)itemNode).SetAttribute("wmax", fields[index + 18].Trim());
                                                    ((XmlElement)itemNode).SetAttribute("wrel", fields[index + 19].Trim());
                                                    ((XmlElement)itemNode).SetAttribute("wlim", fields[index + 20].Trim());
                                                    sectionNode.AppendChild(itemNode);
                                                    line = objReader.ReadLine();
                                                    if (line == null)
                                                    {
                                                        break;
                                                    }
                                                    // Between steel members, a short or blank line is
                                                    // skipped once, and the next line is parsed as the
                                                    // next member unless it is also short.
                                                    if ((line.Length < 5) || (line.Trim() == ""))
                                                    {
                                                        line = objReader.ReadLine();
                                                        if (line == null)
                                                        {
                                                            break;
                                                        }
                                                        if (line.Length < 5)
                                                        {
                                                            break;
                                                        }
                                                    }
                                                    fields = line.Split(new char[] { '\t' });
                                                }
                                                text = "VERIFICA";
                                                if (counter > 0)
                                                {
                                                    text = "NON VERIFICA";
                                                }
                                                ((XmlElement)sectionNode).SetAttribute("verifica", text);
                                                ((XmlElement)sectionNode).SetAttribute("numNoVer", counter.ToString());
                                                ((XmlElement)sectionNode).SetAttribute("numTot", total.ToString());
                                            }
                                        }
                                        if (line == null)
                                        {
                                            break;
                                        }
                                    }
                                    if (line == null)
                                    {
                                        break;
                                    }
                                    // Serviceability member banner. The limit state is always SLE,
                                    // and only foundation, elevation and column tables are parsed;
                                    // other element types produce nothing. The table layout is the
                                    // same as the beam table of the design banner.
                                    if (line.Contains("STAMPA VERIFICHE S.L.E.") && line.Contains("\t"))
                                    {
                                        sectionNode = outDoc.CreateElement("VERIFICA_ASTE");
                                        limitState = "SLE";
                                        ((XmlElement)sectionNode).SetAttribute("SL", limitState);
                                        elementType = "";
                                        if (line.Contains("FONDAZIONE"))
                                        {
                                            elementType = "FONDAZIONE";
                                        }
                                        if (line.Contains("ELEVAZIONE"))
                                        {
                                            elementType = "ELEVAZIONE";
                                        }
                                        if (line.Contains("PILASTRI"))
                                        {
                                            elementType = "PILASTRI";
                                        }
                                        ((XmlElement)sectionNode).SetAttribute("elementi", elementType);
                                        text = "";
                                        if (elementType == "FONDAZIONE" || elementType == "ELEVAZIONE" || elementType == "PILASTRI")
                                        {
                                            outVerificheNode.AppendChild(sectionNode);
                                            string[] columns = new string[] { "concio", "cmb", "alfax", "MExd", "Ned", "x_d", "ef", "ec", "Afs", "Afi", "cmbV", "VExd", "VEyd", "Tsdu", "VRxd", "VRyd", "TRd", "TRld", "c_cls", "c_staffe",
                        "Alon", "staffe_p", "staffe_l", "staffe_fi", "", "", "", "", "", "", "", "", "", "",
                        ""
                     };
                                            line = objReader.ReadLine();
                                            line = objReader.ReadLine();
                                            line = objReader.ReadLine();
                                            line = objReader.ReadLine();
                                            line = objReader.ReadLine();
                                            fields = line.Split(new char[] { '\t' });
                                            offset = 0;
                                            if (fields[0].Trim() == "")
                                            {
                                                offset = 1;
                                            }
                                            reading = true;
                                            counter = 0;
                                            total = 0;
                                            while (reading)
                                            {
                                                itemNode = outDoc.CreateElement("trave");
                                                total++;
                                                for (int section = 0; section < 3; section++)
                                                {
                                                    subNode = outDoc.CreateElement("sez");
                                                    ((XmlElement)subNode).SetAttribute("num", section.ToString());
                                                    itemNode.AppendChild(subNode);
                                                    for (index = offset; index < fields.Length; index++)
                                                    {
                                                        text = columns[index - offset];
                                                        if ((index == offset) && (section == 0))
                                                        {
                                                            ((XmlElement)itemNode).SetAttribute("filo_in", fields[index].Trim());
                                                        }
                                                        if ((index == offset) && (section == 1))
                                                        {
                                                            ((XmlElement)itemNode).SetAttribute("filo_fin", fields[index].Trim());
                                                        }
                                                        if ((index == offset) && (section == 2))
                                                        {
                                                            text = "ctgTeta";
                                                            if (fields[index].ToLower().Contains("nover."))
                                                            {
                                                                counter++;
                                                            }
                                                            ((XmlElement)itemNode).SetAttribute(text, fields[index].Trim());
                                                        }
                                                        if ((index == (offset + 1)) && (section == 0))
                                                        {
                                                            ((XmlElement)itemNode).SetAttribute("q_in", fields[index].Trim());
                                                        }
                                                        if ((index == (offset + 1)) && (section == 1))
                                                        {
                                                            ((XmlElement)itemNode).SetAttribute("q_fin", fields[index].Trim());
                                                        }
                                                        if ((index == (offset + 2)) && (section == 0))
                                                        {
                                                            ((XmlElement)subNode).SetAttribute("tratto", fields[index].Trim());
                                                        }
                                                        if ((index == (offset + 2)) && (section == 1))
                                                        {
                                                            ((XmlElement)subNode).SetAttribute("tratto", fields[index].Trim());
                                                        }
                                                        if ((index == (offset + 2)) && (section == 2))
                                                        {
                                                            ((XmlElement)subNode).SetAttribute("tratto", fields[index].Trim());
                                                        }
                                                        if ((index == (offset + 3)) && (section == 0))
                                                        {
                                                            text = "sez_num";
                                                            ((XmlElement)itemNode).SetAttribute(text, fields[index].Trim());
                                                        }
                                                        if ((index == (offset + 3)) && (section == 1))
                                                        {
                                                            text = "sez_b";
                                                            ((XmlElement)itemNode).SetAttribute(text, fields[index].Trim());
                                                        }
                                                        if ((index == (offset + 3)) && (section == 2))
                                                        {
                                                            text = "sez_h";
                                                            ((XmlElement)itemNode).SetAttribute(text, fields[index].Trim());
                                                        }
                                                        if (index > (3 + offset))
                                                        {
                                                            if (columns[index - 3 - offset - 1].Length > 0)
                                                            {
                                                                ((XmlElement)subNode).SetAttribute(columns[index - 3 - offset - 1].Trim(), fields[index].Trim());
                                                            }
                                                        }
                                                    }
                                                    line = objReader.ReadLine();
                                                    // Here a row that contains "NO VERIF", read after
                                                    // any of the three member rows, also adds to
                                                    // counter. counter can therefore grow more than once
                                                    // for one member, and numNoVer counts flagged rows.
                                                    if (line != null && line.Contains("NO VERIF"))
                                                    {
                                                        counter++;
                                                    }
                                                    if (line == null)
                                                    {
                                                        break;
                                                    }
                                                    if ((line.Length < 5) || (line.Trim() == ""))
                                                    {
                                                        line = objReader.ReadLine();
                                                        if (line == null)
                                                        {
                                                            break;
                                                        }
                                                        if (line.Trim() == "")
                                                        {
                                                            break;
                                                        }
                                                        if (line.Length < 5)
                                                        {
                                                            break;
                                                        }
                                                    }
                                                    fields = line.Split(new char[] { '\t' });
                                                }
                                                total++;
                                                sectionNode.AppendChild(itemNode);
                                                if (line == null)
                                                {
                                                    break;
                                                }
                                                // A blank line between members ends this table
                                                // directly. It does not get the single extra read
                                                // allowed in the design-banner beam table.
                                                if (line.Trim() == "")
                                                {
                                                    break;
                                                }
                                                fields = line.Split(new char[] { '\t' });
                                            }
                                            text = "VERIFICA";
                                            if (counter > 0)
                                            {
                                                text = "NON VERIFICA";
                                            }
                                            ((XmlElement)sectionNode).SetAttribute("verifica", text);
                                            ((XmlElement)sectionNode).SetAttribute("numNoVer", counter.ToString());
                                            ((XmlElement)sectionNode).SetAttribute("numTot", total.ToString());
                                        }
                                        if (line == null)
                                        {
                                            break;
                                        }
                                    }
                                    if (line == null)
                                    {
                                        break;
                                    }
                                    // Shell banners consume no rows: each one adds a single shell
                                    // to the VERIFICA_SHELLS section for its limit state. The
                                    // limit state is chosen with the same last-match order as for
                                    // members.
                                    if (line.Contains("VERIFICA SHELL") && line.Contains("QUOTA"))
                                    {
                                        limitState = "";
                                        if (line.Contains("S.L.D.") || line.Contains("SLD"))
                                        {
                                            limitState = "SLD";
                                        }
                                        if (line.Contains("S.L.V.") || line.Contains("SLV"))
                                        {
                                            limitState = "SLV";
                                        }
                                        if (line.Contains("S.L.C.") || line.Contains("SLC"))
                                        {
                                            limitState = "SLC";
                                        }
                                        if (line.Contains("S.L.E.") || line.Contains("SLE"))
                                        {
                                            limitState = "SLE";
                                        }
                                        if (line.Contains("S.L.U."))
                                        {
                                            limitState = "SLU";
                                        }
                                        // A section is reused when one with the same SL already
                                        // exists, so all shells of one limit state share a node.
                                        // SL is one of five fixed tags or empty, so the quoted
                                        // XPath literal always parses.
                                        sectionNode = outVerificheNode.SelectSingleNode("VERIFICA_SHELLS[@SL=\"" + limitState + "\"]");
                                        if (sectionNode == null)
                                        {
                                            sectionNode = outDoc.CreateElement("VERIFICA_SHELLS");
                                            outVerificheNode.AppendChild(sectionNode);
                                            ((XmlElement)sectionNode).SetAttribute("SL", limitState);
                                        }
                                        itemNode = outDoc.CreateElement("shell");
                                        fields = line.Split(new char[] { '\t' });
                                        offset = 0;
                                        if (fields[0].Trim() == "")
                                        {
                                            offset = 1;
                                        }
                                        // Level and element come from the last dash-separated
                                        // piece of the banner's first data field. Example: "QUOTA:
                                        // 3.20 ELEMENTO: 15" becomes "3.20  15" once the words and
                                        // colons are removed, then "3.20 15", which gives quota
                                        // 3.20 and elemento 15. With fewer than two tokens, no
                                        // shell is attached.
                                        text = fields[offset];
                                        fields = text.Split(new char[] { '-' });
                                        text = fields[fields.Length - 1].Trim();
                                        text = text.ToLower().Replace("quota", "");
                                        text = text.ToLower().Replace("elemento", "");
                                        text = text.ToLower().Replace(":", "").Trim();
                                        text = text.ToLower().Replace("  ", " ").Trim();
                                        fields = text.Split(new char[] { ' ' });
                                        if (fields.Length > 1)
                                        {
                                            sectionNode.AppendChild(itemNode);
                                            ((XmlElement)itemNode).SetAttribute("quota", fields[0].Trim());
                                            ((XmlElement)itemNode).SetAttribute("elemento", fields[1].Trim());
                                        }
                                    }
                                    if (line == null)
                                    {
                                        break;
                                    }
                                    // Plate banners are handled exactly like shell banners, but
                                    // they go into VERIFICA_PIASTRE sections keyed by limit state,
                                    // with one piastra per banner.
                                    if (line.Contains("VERIFICA PIASTRE") && line.Contains("QUOTA"))
                                    {
                                        limitState = "";
                                        if (line.Contains("S.L.D.") || line.Contains("SLD"))
                                        {
                                            limitState = "SLD";
                                        }
                                        if (line.Contains("S.L.V.") || line.Contains("SLV"))
                                        {
                                            limitState = "SLV";
                                        }
                                        if (line.Contains("S.L.C.") || line.Contains("SLC"))
                                        {
                                            limitState = "SLC";
                                        }
                                        if (line.Contains("S.L.E.") || line.Contains("SLE"))
                                        {
                                            limitState = "SLE";
                                        }
                                        if (line.Contains("S.L.U."))
                                        {
                                            limitState = "SLU";
                                        }
                                        sectionNode = outVerificheNode.SelectSingleNode("VERIFICA_PIASTRE[@SL=\"" + limitState + "\"]");
                                        if (sectionNode == null)
                                        {
                                            sectionNode = outDoc.CreateElement("VERIFICA_PIASTRE");
                                            outVerificheNode.AppendChild(sectionNode);
                                            ((XmlElement)sectionNode).SetAttribute("SL", limitState);
                                        }
                                        itemNode = outDoc.CreateElement("piastra");
                                        fields = line.Split(new char[] { '\t' });
                                        offset = 0;
                                        if (fields[0].Trim() == "")
                                        {
                                            offset = 1;
                                        }
                                        text = fields[offset];
                                        fields = text.Split(new char[] { '-' });
                                        text = fields[fields.Length - 1].Trim();
                                        text = text.ToLower().Replace("quota", "");
                                        text = text.ToLower().Replace("elemento", "");
                                        text = text.ToLower().Replace(":", "").Trim();
                                        text = text.ToLower().Replace("  ", " ").Trim();
                                        fields = text.Split(new char[] { ' ' });
                                        if (fields.Length > 1)
                                        {
                                            sectionNode.AppendChild(itemNode);
                                            ((XmlElement)itemNode).SetAttribute("quota", fields[0].Trim());
                                            ((XmlElement)itemNode).SetAttribute("elemento", fields[1].Trim());
                                        }
                                    }
                                    if (line == null)
                                    {
                                        break;
                                    }
                                    // Reaching here means no block ended at end of file. The next
                                    // line is read and the banner tests start again; a block's
                                    // trailing line that matched no banner is skipped.
                                    line = objReader.ReadLine();
                                    if (line == null)
                                    {
                                        break;
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show("Errore nella lettura dei dati di Output CDS. \n " + ex.Message);
                            }
                            finally
                            {
                                // The reader is closed whether the scan ended normally or by an
                                // exception, before any summary work.
                                objReader.Close();
                                objReader.Dispose();
                            }
                            // Each shell and plate section is given the count of its children.
                            // counter counts how many such sections exist. Any count above zero
                            // adds a warning to Verifiche_msg and shows it, because these results
                            // are always summarised as passed.
                            counter = 0;
                            foreach (XmlNode node in outVerificheNode.SelectNodes("VERIFICA_SHELLS"))
                            {
                                total = node.ChildNodes.Count;
                                ((XmlElement)node).SetAttribute("num_shells_tot", total.ToString());
                                counter++;
                            }
                            foreach (XmlNode node in outVerificheNode.SelectNodes("VERIFICA_PIASTRE"))
                            {
                                total = node.ChildNodes.Count;
                                ((XmlElement)node).SetAttribute("num_piastre_tot", total.ToString());
                                counter++;
                            }
                            if (counter > 0)
                            {
                                msg_verifca verifca = new msg_verifca();
                                verifca.descrizione = "verifica shells o piastre";
                                verifca.level = "item";
                                verifca.titolo = "Verifica shells e piastre";
                                verifca.valore = "ATTENZIONE! \n nei tabulati sono presenti verifiche di shells (pareti generiche in c.a.) e/o piastre \n";
                                verifca.valore = verifca.valore + "Non è possibile determinare in automatico lo status di verifica dalla lettura dei tabulati. \n";
                                verifca.valore = verifca.valore + "Controllare l'esito delle verifiche direttamente in CDS. \n";
                                verifca.valore = verifca.valore + "Nella sintesi dei risultati verrà indicato che le verifiche SONO SODDISFATTE. \n";
                                Verifiche_msg.Add(verifca);
                                MessageBox.Show(verifca.valore);
                            }
                            // The members category is attached to PG only when at least one member
                            // section exists. Each section becomes one item, for example nome
                            // "Ver. PILASTRI (SLV)" and valore "NON VERIFICA (3 su 40)". Missing
                            // attributes become empty strings.
                            XmlNodeList list = outVerificheNode.SelectNodes("VERIFICA_ASTE");
                            categNode = pgDoc.CreateElement("Verifiche_aste");
                            if (list.Count > 0)
                            {
                                verificheNode.AppendChild(categNode);
                            }
                            ((XmlElement)categNode).SetAttribute("level", "categ");
                            ((XmlElement)categNode).SetAttribute("nome", "Verifiche travi/pilastri");
                            ((XmlElement)categNode).SetAttribute("descrizione", "Verifiche travi e pilastri");
                            foreach (XmlNode node in list)
                            {
                                string nodeState = "";
                                string elements = "";
                                string result = "";
                                string numNoVer = "";
                                string numTot = "";
                                if (node.Attributes.GetNamedItem("SL") != null)
                                {
                                    nodeState = node.Attributes.GetNamedItem("SL").Value;
                                }
                                if (node.Attributes.GetNamedItem("elementi") != null)
                                {
                                    elements = node.Attributes.GetNamedItem("elementi").Value;
                                }
                                if (node.Attributes.GetNamedItem("verifica") != null)
                                {
                                    result = node.Attributes.GetNamedItem("verifica").Value;
                                }
                                if (node.Attributes.GetNamedItem("numNoVer") != null)
                                {
                                    numNoVer = node.Attributes.GetNamedItem("numNoVer").Value;
                                }
                                if (node.Attributes.GetNamedItem("numTot") != null)
                                {
                                    numTot = node.Attributes.GetNamedItem("numTot").Value;
                                }
                                result = string.Concat(new string[] { result, " (", numNoVer, " su ", numTot, ")" });
                                pgItemNode = pgDoc.CreateElement("Verifica");
                                categNode.AppendChild(pgItemNode);
                                ((XmlElement)pgItemNode).SetAttribute("level", "item");
                                ((XmlElement)pgItemNode).SetAttribute("nome", string.Concat(new string[] { "Ver. ", elements, " (", nodeState, ")" }));
                                ((XmlElement)pgItemNode).SetAttribute("descrizione", string.Concat(new string[] { "Ver. ", elements, " (", nodeState, ") \n (Numero NON Verif. / Num Totale elementi)" }));
                                ((XmlElement)pgItemNode).SetAttribute("valore", result);
                            }
                            // The shells category and its items always report "VERIFICA" followed
                            // by the shell count. Nothing in the parsed shell data affects the
                            // value.
                            list = outVerificheNode.SelectNodes("VERIFICA_SHELLS");
                            categNode = pgDoc.CreateElement("Verifiche_shells");
                            if (list.Count > 0)
                            {
                                verificheNode.AppendChild(categNode);
                            }
                            ((XmlElement)categNode).SetAttribute("level", "categ");
                            ((XmlElement)categNode).SetAttribute("nome", "Verifiche shells");
                            ((XmlElement)categNode).SetAttribute("descrizione", "Verifiche shells (pareti debolmente armate / pareti generiche. \n ATTENZIONE: Controllare in CDS se tutti gli elementi risultano verificati");
                            ((XmlElement)categNode).SetAttribute("valore", "VERIFICA (ver tab.)");
                            foreach (XmlNode node in list)
                            {
                                string nodeState = "";
                                string numShells = "";
                                if (node.Attributes.GetNamedItem("SL") != null)
                                {
                                    nodeState = node.Attributes.GetNamedItem("SL").Value;
                                }
                                if (node.Attributes.GetNamedItem("num_shells_tot") != null)
                                {
                                    numShells = node.Attributes.GetNamedItem("num_shells_tot").Value;
                                }
                                string result = "VERIFICA (" + numShells + " shells)";
                                pgItemNode = pgDoc.CreateElement("Verifica");
                                categNode.AppendChild(pgItemNode);
                                ((XmlElement)pgItemNode).SetAttribute("level", "item");
                                ((XmlElement)pgItemNode).SetAttribute("nome", "Ver. shells (" + nodeState + ")");
                                ((XmlElement)pgItemNode).SetAttribute("descrizione", "Ver. shells (" + nodeState + ") \n (Num Totale shells)");
                                ((XmlElement)pgItemNode).SetAttribute("valore", result);
                            }
                            // Plate items are built the same way, with valore "VERIFICA (n
                            // piastre)", and their category is attached only when plate sections
                            // exist.
                            list = outVerificheNode.SelectNodes("VERIFICA_PIASTRE");
                            categNode = pgDoc.CreateElement("Verifiche_piastre");
                            if (list.Count > 0)
                            {
                                verificheNode.AppendChild(categNode);
                            }
                            ((XmlElement)categNode).SetAttribute("level", "categ");
                            ((XmlElement)categNode).SetAttribute("nome", "Verifiche piastre c.a.");
                            ((XmlElement)categNode).SetAttribute("descrizione", "Verifiche piastre c.a. \n ATTENZIONE: Controllare in CDS se tutti gli elementi risultano verificati");
                            foreach (XmlNode node in list)
                            {
                                string nodeState = "";
                                string numPlates = "";
                                if (node.Attributes.GetNamedItem("SL") != null)
                                {
                                    nodeState = node.Attributes.GetNamedItem("SL").Value;
                                }
                                if (node.Attributes.GetNamedItem("num_piastre_tot") != null)
                                {
                                    numPlates = node.Attributes.GetNamedItem("num_piastre_tot").Value;
                                }
                                string result = "VERIFICA (" + numPlates + " piastre)";
                                pgItemNode = pgDoc.CreateElement("Verifica");
                                categNode.AppendChild(pgItemNode);
                                ((XmlElement)pgItemNode).SetAttribute("level", "item");
                                ((XmlElement)pgItemNode).SetAttribute("nome", "Ver. piastre (" + nodeState + ")");
                                ((XmlElement)pgItemNode).SetAttribute("descrizione", "Ver. piastre (" + nodeState + ") \n (Num piastre TOT)");
                                ((XmlElement)pgItemNode).SetAttribute("valore", result);
                            }
                            // The two saves are separate: a failure to write the detailed file is
                            // reported and does not stop the PG file from being saved.
                            try
                            {
                                outDoc.Save(outputXmlPath);
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show("Impossibile salvare il file Output CDS\n" + ex.Message);
                            }
                            try
                            {
                                pgDoc.Save(fileXML_PG);
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show("Impossibile salvare il file PG\n" + ex.Message);
                            }
                            Cursor = Cursors.Default;
                            // The follow-up loaders run only when their input files exist, and
                            // only after both saves. An exception from either one is shown in a
                            // message box, and the second loader still runs after the first fails.
                            if (File.Exists(fileCDS_setti))
                            {
                                try
                                {
                                    file_carica_dati_output_setti();
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show(ex.Message);
                                }
                            }
                            if (File.Exists(fileCDS_Dutt_ca))
                            {
                                try
                                {
                                    file_carica_dati_output_Dutt_ca();
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show(ex.Message);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
