/*
 * Builds an RTF calculation report from an XML print description, saves it and opens it.
 * stampa_relazione_RTF walks the hierarchical description (titolo, sommario, capitolo,
 * subcapitolo, paragrafo, testo, img, immagine, tabella, breakPage) and rebuilds it as one flat
 * working node, adding heading paragraphs and numbered summary entries as it goes. That working
 * node then goes to stampa_report_RTF. stampa_report_RTF creates an RtfDocument from the shared
 * StampaSetting_Gen settings, fills the header and footer, and renders each flat element in
 * document order. It then saves the file under the project folder and launches both the file and
 * its folder. A failure in a single element is reported in a message box and skipped, so the rest
 * of the report is still produced.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using DW.RtfWriter;
using System.Diagnostics;
using AxVDProLib5;
namespace briraDor
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Renders a flat print node into an RTF file: an optional "header" child fills the page
        /// header, and the other direct children are drawn in order. Children with unrecognised
        /// names are ignored, so the caller decides the structure by what it appends.
        /// </summary>
        private void stampa_report_RTF(string voci, XmlNode xStampa)
        {
            bool allins = false;
            XmlDocument xdoc = new XmlDocument();
            RtfDocument doc;
            FontDescriptor font_times, font_arial, font_courirer, font_calibri, font_verdana, font_gen;
            ColorDescriptor color_red, color_blue, color_black, color_grey;
            int margini = 10;
            string txtNull = "";
            string dirTemp = Application.StartupPath + @"\temp\";
            string[] staticImg = new string[2] { "tempimg", "jpg" };
            List<string> lstImg = new List<string>();
            string fileRel = "";
            string sommario = "";
            int i;
            double altezzaMin = 0;
            bool firstImg = true;
            int margin_L = 10;
            int margin_R = 10;
            int margin_T = 10;
            int margin_B = 200;
            int intLetter = 2;
            double intDelicColumns = 0;
            string[] arrInt = new string[4] { "", "BTLF", "", "" };
            int pageWidth = 600;
            int margin_l = 45;
            int margin_r = 45;
            int margin_top = 45;
            int margin_bot = 45;
            int larTesto = pageWidth - margin_l - margin_r;

            // The image width handed to Stampa is the text width worked out from the local page
            // numbers: 600 - 45 - 45 = 510.
            Stampa.Wimg = larTesto;
            // The document starts as A4 portrait with the Italian locale; page size and
            // orientation are fixed here, not taken from the XML.
            doc = new RtfDocument(PaperSize.A4, PaperOrientation.Portrait, Lcid.Italian);

            // doc is passed by ref, so the shared settings routine may change or replace the
            // instance. The font, colour and margin reads below come after it for that reason.
            StampaSetting_Gen.imposta_doc(ref doc);

            //inizializzo le variabili di default per la stampa rft (apportare eventuali modifiche quì)
            font_times = StampaSetting_Gen.font.times;
            font_arial = StampaSetting_Gen.font.arial;
            font_courirer = StampaSetting_Gen.font.courier;
            font_calibri = StampaSetting_Gen.font.calibri;
            font_verdana = StampaSetting_Gen.font.verdana;
            font_gen = StampaSetting_Gen.font.font;

            color_red = StampaSetting_Gen.color.red;
            color_blue = StampaSetting_Gen.color.blue;
            color_black = StampaSetting_Gen.color.nero;
            color_grey = StampaSetting_Gen.color.grey;

            fileRel = "";

            // The document margins come from StampaSetting_Gen, not from the local margin values
            // declared above.
            doc.Margins[Direction.Left] = StampaSetting_Gen.Margini_L;
            doc.Margins[Direction.Right] = StampaSetting_Gen.Margini_R;
            doc.Margins[Direction.Top] = StampaSetting_Gen.Margini_T;
            doc.Margins[Direction.Bottom] = StampaSetting_Gen.Margini_B;

            //intestazione testuale
            XmlNode xHeader = xStampa.SelectSingleNode("header");
            // When the description has a "header" element, its testo and tabella children are
            // rendered with the "header" target so they land in the page header. Otherwise a
            // default one-line title is built.
            if (xHeader != null)
            {
                foreach (XmlNode node in xHeader)
                {
                    if (node.Name == "testo")
                    {
                        try
                        {
                            // Each header element has its own try/catch, so a broken text or table
                            // shows a message and the remaining header items are still rendered.
                            stampa_rtf_insert_testo(node, ref doc, "header");
                        }
                        catch (Exception er)
                        {
                            MessageBox.Show("Impossibile stampare il testo \n" + er.Message);
                        }
                    }
                    if (node.Name == "tabella")
                    {
                        try
                        {
                            stampa_rtf_tabella(ref doc, node, font_gen, "header");
                        }
                        catch (Exception er)
                        {
                            MessageBox.Show("Impossibile stampare la tabella \n" + er.Message);
                        }
                    }
                }
            }
            else
            {
                RtfParagraph intestTitolo = doc.Header.addParagraph();
                // The long default text is kept only when the project title is empty. With a title
                // such as "Copertura", the header becomes just "Copertura".
                intestTitolo.Text = "Legno rel. " + SwRel + " - Relazione di calcolo - " + Progetto.titolo + " - ";
                if (Progetto.titolo.Length > 0)
                    intestTitolo.Text = Progetto.titolo;
                intestTitolo.Alignment = Align.Center;
                intestTitolo.DefaultCharFormat.FontSize = 10;
                intestTitolo.DefaultCharFormat.Font = font_gen;
            }

            // The footer is a single centred paragraph that holds the current page number and the
            // total page count.
            RtfParagraph intest = doc.Footer.addParagraph();
            intest.Text = "Meltania engineering / www.meltania.com - \n Pag.   /      ";
            intest.Alignment = Align.Center;

            // The field offsets are counted back from the end of the footer text. Editing the text
            // before "Pag." keeps them aligned, but changing the spacing around the slash moves
            // where the page and page-count fields fall.
            int lenPiede = intest.Text.Length;
            // The control words must be added after Text is final, because their positions come
            // from its length.
            intest.addControlWord(lenPiede - 9, RtfFieldControlWord.FieldType.Page);
            intest.addControlWord(lenPiede - 7, RtfFieldControlWord.FieldType.NumPages);
            intest.DefaultCharFormat.Font = font_gen;
            intest.DefaultCharFormat.FontSize = 10;


            // Main rendering pass over the direct children of the flat node; elements appear in
            // the RTF in the same order as in the XML.
            foreach (XmlNode stampa in xStampa)
            {
                if (stampa.Name == "breakPage")
                {
                    // A page break is an empty paragraph flagged StartNewPage, so the content that
                    // follows begins on a new page.
                    RtfParagraph breakPage_par = doc.addParagraph();
                    breakPage_par.StartNewPage = true;
                }

                if (stampa.Name == "testo")
                {
                    try
                    {
                        stampa_rtf_insert_testo(stampa, ref doc, "");
                    }
                    catch (Exception er)
                    {
                        MessageBox.Show("Impossibile stampare il testo \n" + er.Message);
                    }
                }
                if (stampa.Name == "img")
                {
                    try
                    {
                        //nome img
                        string img = "";
                        // The "img" attribute holds the image file path. A missing attribute or a
                        // file that does not exist is skipped without any message; existing files
                        // are inserted centred at width 500.
                        if (stampa.Attributes.GetNamedItem("img") != null)
                        {
                            img = stampa.Attributes.GetNamedItem("img").Value;
                            if (File.Exists(img))
                                stampa_rtf_insertImg(img, ref doc, 500, DW.RtfWriter.Align.Center);
                        }
                    }
                    catch (Exception er)
                    {
                        MessageBox.Show("Impossibile stampare il testo \n" + er.Message);
                    }
                }
                // Tables go into the body with the general font. Each table is rendered inside its
                // own try/catch, like the header tables.
                if (stampa.Name == "tabella")
                {
                    string nome = "";
                    if (stampa.Attributes.GetNamedItem("nome") != null)
                        nome = stampa.Attributes.GetNamedItem("nome").Value;
                    try
                    {
                        stampa_rtf_tabella(ref doc, stampa, font_gen, "");
                    }
                    catch (Exception er)
                    {
                        MessageBox.Show("Impossibile stampare la tabella \n" + er.Message);
                    }
                }
            }


            fileRel = "Relazione_legno.rtf";

            // The report is written into a "melriTor" subfolder of the project directory, which is
            // created on first use.
            string dirProj = Path.Combine(DirPrjCDS, "melriTor");
            if (!Directory.Exists(dirProj))
                Directory.CreateDirectory(dirProj);

            if (xStampa.Attributes.GetNamedItem("filename") != null)
                fileRel = xStampa.Attributes.GetNamedItem("filename").Value;
            // From here the path is dirProj\relazione.rtf unless a "relazione" attribute is
            // present. For example, relazione="2" gives dirProj\Relazione2.rtf.
            fileRel = Path.Combine(dirProj, "relazione.rtf");

            if (xStampa.Attributes.GetNamedItem("relazione") != null)
                fileRel = Path.Combine(dirProj, "Relazione" + xStampa.Attributes.GetNamedItem("relazione").Value + ".rtf");
            // This branch runs only when the project folder does not exist at this point. It shows
            // a file dialog, and when the chosen name is not an existing file the report falls
            // back to temp\Relazione_legno.rtf under the application folder.
            if (!Directory.Exists(dirProj))
            {
                string filterdoc = "file rtf (*.rtf)|*.rtf";
                openFileDialog1.DefaultExt = "*.rtf";
                openFileDialog1.FileName = fileRel;
                openFileDialog1.Filter = filterdoc;
                openFileDialog1.RestoreDirectory = true;
                openFileDialog1.Multiselect = false;
                openFileDialog1.Title = "relazione di calcolo";
                openFileDialog1.ShowDialog();

                if (!File.Exists(openFileDialog1.FileName))
                    fileRel = Application.StartupPath + @"\temp\Relazione_legno.rtf";

                var fi1 = new FileInfo(fileRel);
                dirProj = fi1.Directory.FullName;
            }
            Process process = new Process();
            try
            {
                // A failed save, typically because the file is already open in an editor, only
                // shows a message; execution still goes on to try opening the file.
                doc.save(fileRel);
            }
            catch (Exception er)
            {
                MessageBox.Show("Impossibile stampare la relazione.\n Assiscurarsi che il file non sia già aperto.\n\n" + er.Message);
            }
            try
            {
                // The saved file is started through Process with its path as the file name, and
                // then its containing folder is started too. Both calls share one try, so if the
                // first throws, the folder is not opened.
                process.StartInfo.FileName = fileRel;
                process.Start();
                var fi1 = new FileInfo(fileRel);

                Process.Start(fi1.Directory.FullName);
            }
            catch (Exception er)
            {
                MessageBox.Show("Impossibile aprire la relazione.\n Assiscurarsi che il file non sia già aperto.\n\n" + er.Message);
            }
        }
        /// <summary>
        /// Converts the hierarchical report description into the flat form that stampa_report_RTF
        /// understands, then renders it. Any exception not handled inside is shown as an error
        /// dialog, and no file is produced in that case.
        /// </summary>
        private void stampa_relazione_RTF(string voci, XmlNode xStampa)
        {
            int intLettera = 1;
            try
            {
                string foldRel = "";

                //inserisco varibili di stampa 
                string voceStampa = "";
                double berecheInput = 0;
                bool otwBool = true;

                int tmpIntRows = 10;
                int tmpIntCols = 10;
                int tmpIntGiunti = 10;
                int tmpIntviewW = 200;

                // pag set to 1 turns on numbering in the summary entries; otherwise chapter-level
                // entries get no prefix and section entries get a "-" bullet.
                int pag = 1;

                // cap counts chapters. scap counts subchapters and is reset at each chapter. par
                // counts paragraphs and is reset at each chapter and each subchapter, so numbering
                // restarts at every level.
                int cap = 0;
                int scap = 0;
                int par = 0;
                string txtApp;
                int intnumerateChap = 2;
                double nodTmpMaxH = 0;

                // The working node is created in the same XmlDocument as xStampa, so nodes built
                // or copied from it can be appended. It is never attached to the tree.
                XmlNode xNodeStampaTmp = xStampa.OwnerDocument.CreateElement("stampa_relazione_RTF");
                XmlNode xTmpNode = xStampa.OwnerDocument.CreateElement("testo");
                XmlNode xNodeTmpNode;
                XmlNode xTitolo;
                // Holds one testo node per titled chapter, subchapter or paragraph, carrying the
                // numbered summary text, in the order the titles are met.
                List<XmlNode> listaSommario = new List<XmlNode>();

                //devo recuperare l'header
                XmlNode xHeader = xStampa.SelectSingleNode("header");
                if (xHeader != null)
                {
                    // AppendChild moves the existing header node out of xStampa into the working
                    // node, where stampa_report_RTF looks for it.
                    xNodeStampaTmp.AppendChild(xHeader);
                }

                //Organizzo i dati e li inserisco in una stampa di lavoro che sarà passata alla 
                //funzione stampa_report_RTF.
                string dtR = Path.Combine(DirFile_ext, "DataRel.xml");
                XmlNode xDtRel = null;
                if (File.Exists(dtR))
                {
                    try
                    {
                        var xDoc = new XmlDocument();
                        xDoc.Load(dtR);
                        xDtRel = xDoc.FirstChild;
                    }
                    catch { }
                }
                // Image folder handed to the text processing step together with the data node.
                string imgTemp = Path.Combine(DirFile_ext, @"img");
                foreach (XmlNode xStampaTmp in xStampa.ChildNodes)
                {
                    if (xStampaTmp.Name == "breakPage")
                        xNodeStampaTmp.AppendChild(clFunctionGen.xmlNode_get_copy(xStampaTmp, xStampaTmp.OwnerDocument, "", true, false));

                    if (xStampaTmp.Name == "testo")
                    {
                        xNodeTmpNode = clFunctionGen.xmlNode_get_copy(xStampaTmp, xStampaTmp.OwnerDocument, "", true, false);
                        xNodeStampaTmp.AppendChild(xNodeTmpNode);
                        // The testo copy is appended first and then handed to
                        // xmlNodeTesto_setInnerText_rtf with the data node and image folder, so
                        // whatever that call changes ends up inside the working node.
                        clFunctionGen.xmlNodeTesto_setInnerText_rtf(xNodeTmpNode, xDtRel, imgTemp);

                    }
                    if (xStampaTmp.Name == "img")
                        xNodeStampaTmp.AppendChild(clFunctionGen.xmlNode_get_copy(xStampaTmp, xStampaTmp.OwnerDocument, "", true, false));
                    if (xStampaTmp.Name == "immagine")
                        clFunctionGen.xmlNode_get_img_node(xStampaTmp, xNodeStampaTmp, "img", true);

                    if (xStampaTmp.Name == "tabella")
                        xNodeStampaTmp.AppendChild(clFunctionGen.xmlNode_get_copy(xStampaTmp, xStampaTmp.OwnerDocument, "", true, true));

                    if (xStampaTmp.Name == "titolo")
                        xTmpNode = stampa_xml_addText(xStampaTmp.InnerText, ref xNodeStampaTmp, "", "H1", 16, "b", "c");
                    if (xStampaTmp.Name == "sommario")
                        xTmpNode = stampa_xml_addText("SOMMARIO", ref xNodeStampaTmp, "", "p", 12, "b");


                    if (xStampaTmp.Name == "capitolo")
                    {
                        if (pag == -1)
                            if (xStampaTmp.Attributes.GetNamedItem("numera") != null)
                            {
                                txtApp = xStampaTmp.Attributes.GetNamedItem("numera").Value;
                                if (txtApp == "1")
                                    pag = 1;
                                if (txtApp == "1")
                                    pag = 1;
                            }

                        // A new chapter advances cap and restarts both lower counters.
                        cap += 1;
                        scap = 0;
                        par = 0;
                        xTitolo = xStampaTmp.SelectSingleNode("titolo");
                        if (xTitolo != null)
                        {
                            xTmpNode = xStampa.OwnerDocument.CreateElement("testo");

                            txtApp = "";
                            if (pag == 1)
                                txtApp = cap.ToString() + scap.ToString() + " ";


                            xTmpNode.InnerText = txtApp + xTitolo.InnerText;

                            listaSommario.Add(xTmpNode);

                            // The chapter heading in the body is H1, size 14, bold, centred, and
                            // carries the bare title without the number prefix.
                            xTmpNode = stampa_xml_addText(xTitolo.InnerText, ref xNodeStampaTmp, "", "H1", 14, "b", "c");

                        }
                        // The XPath union selects the direct element children plus the children of
                        // a "paragrafi" wrapper, in document order. The chapter's own titolo child
                        // is also selected but matches no branch, so it is not printed twice.
                        foreach (XmlNode node in xStampaTmp.SelectNodes("*|paragrafi/*"))
                        {
                            if (node.Name == "breakPage")
                                xNodeStampaTmp.AppendChild(clFunctionGen.xmlNode_get_copy(node, node.OwnerDocument, "", true, true));
                            if (node.Name == "testo")
                            {
                                xNodeTmpNode = clFunctionGen.xmlNode_get_copy(node, node.OwnerDocument, "", true, false);
                                xNodeStampaTmp.AppendChild(xNodeTmpNode);
                                clFunctionGen.xmlNodeTesto_setInnerText_rtf(xNodeTmpNode, xDtRel, imgTemp);

                            }
                            if (node.Name == "img")
                                xNodeStampaTmp.AppendChild(clFunctionGen.xmlNode_get_copy(node, node.OwnerDocument, "", true, true));
                            if (node.Name == "immagine")
                                clFunctionGen.xmlNode_get_img_node(node, xNodeStampaTmp, "img", true);

                            if (node.Name == "tabella")
                                xNodeStampaTmp.AppendChild(clFunctionGen.xmlNode_get_copy(node, node.OwnerDocument, "", true, true));
                            if (node.Name == "paragrafo")
                            {
                                if (pag == -1)
                                    if (xStampaTmp.Attributes.GetNamedItem("numera") != null)
                                    {
                                        txtApp = xStampaTmp.Attributes.GetNamedItem("numera").Value;
                                        if (txtApp == "1")
                                            pag = 1;
                                        if (txtApp == "1")
                                            pag = 1;
                                    }
                                // Paragraphs directly under a chapter advance par, which the
                                // enclosing chapter has reset.
                                par += 1;

                                xTitolo = node.SelectSingleNode("titolo");
                                if (xTitolo != null)
                                {
                                    xTmpNode = xStampa.OwnerDocument.CreateElement("testo");

                                    txtApp = "     - ";
                                    if (pag == 1)
                                        txtApp = "   " + cap.ToString() + "." + par.ToString() + " ";

                                    xTmpNode.InnerText = txtApp + xTitolo.InnerText;

                                    listaSommario.Add(xTmpNode);

                                    // Paragraph headings are H2, size 12, bold, left as default
                                    // alignment.
                                    xTmpNode = stampa_xml_addText(xTitolo.InnerText, ref xNodeStampaTmp, "", "H2", 12, "b");

                                }

                                // Paragraph content is taken from direct children and from a
                                // "subparagrafi" wrapper, with the same element handling as at
                                // chapter level.
                                foreach (XmlNode nodefig in node.SelectNodes("*|subparagrafi/*"))
                                {
                                    if (nodefig.Name == "breakPage")
                                        xNodeStampaTmp.AppendChild(clFunctionGen.xmlNode_get_copy(nodefig, null, "", true, true));
                                    if (nodefig.Name == "testo")
                                    {
                                        xNodeTmpNode = clFunctionGen.xmlNode_get_copy(nodefig, nodefig.OwnerDocument, "", true, false);
                                        xNodeStampaTmp.AppendChild(xNodeTmpNode);
                                        clFunctionGen.xmlNodeTesto_setInnerText_rtf(xNodeTmpNode, xDtRel, imgTemp);

                                    }
                                    if (nodefig.Name == "img")
                                        xNodeStampaTmp.AppendChild(clFunctionGen.xmlNode_get_copy(nodefig, null, "", true, true));
                                    if (nodefig.Name == "immagine")
                                        clFunctionGen.xmlNode_get_img_node(nodefig, xNodeStampaTmp, "img", true);

                                    if (nodefig.Name == "tabella")
                                        xNodeStampaTmp.AppendChild(clFunctionGen.xmlNode_get_copy(nodefig, null, "", true, true));
                                }
                            }
                            if (node.Name == "subcapitolo")
                            {
                                if (pag == -1)
                                    if (xStampaTmp.Attributes.GetNamedItem("numera") != null)
                                    {
                                        txtApp = xStampaTmp.Attributes.GetNamedItem("numera").Value;
                                        if (txtApp == "1")
                                            pag = 1;
                                        if (txtApp == "1")
                                            pag = 1;
                                    }
                                // A subchapter advances scap and restarts par, so its paragraphs
                                // number from 1 again.
                                scap += 1;
                                par = 0;
                                xTitolo = node.SelectSingleNode("titolo");
                                if (xTitolo != null)
                                {
                                    xTmpNode = xStampa.OwnerDocument.CreateElement("testo");

                                    txtApp = "     - ";
                                    if (pag == 1)
                                        txtApp = "   " + cap.ToString() + "." + scap.ToString() + " ";

                                    xTmpNode.InnerText = txtApp + xTitolo.InnerText;

                                    listaSommario.Add(xTmpNode);

                                    // Subchapter headings use the same H1, size 14, centred style
                                    // as chapters.
                                    xTmpNode = stampa_xml_addText(xTitolo.InnerText, ref xNodeStampaTmp, "", "H1", 14, "b", "c");

                                }

                                // Subchapter content is read from direct children only. Its titolo
                                // is skipped because the heading has already been emitted above.
                                foreach (XmlNode nodefig in node.ChildNodes)
                                {
                                    if (nodefig.Name == "titolo")
                                    {
                                    }
                                    else
                                    {
                                        if (nodefig.Name == "breakPage")
                                            xNodeStampaTmp.AppendChild(clFunctionGen.xmlNode_get_copy(nodefig, null, "", true, true));
                                        if (nodefig.Name == "testo")
                                        {
                                            xNodeTmpNode = clFunctionGen.xmlNode_get_copy(nodefig, nodefig.OwnerDocument, "", true, false);
                                            xNodeStampaTmp.AppendChild(xNodeTmpNode);
                                            clFunctionGen.xmlNodeTesto_setInnerText_rtf(xNodeTmpNode, xDtRel, imgTemp);

                                        }
                                        if (nodefig.Name == "img")
                                            xNodeStampaTmp.AppendChild(clFunctionGen.xmlNode_get_copy(nodefig, null, "", true, true));
                                        if (nodefig.Name == "immagine")
                                            clFunctionGen.xmlNode_get_img_node(nodefig, xNodeStampaTmp, "img", true);

                                        if (nodefig.Name == "tabella")
                                            xNodeStampaTmp.AppendChild(clFunctionGen.xmlNode_get_copy(nodefig, null, "", true, true));
                                        if (nodefig.Name == "paragrafo")
                                        {
                                            // Paragraphs inside a subchapter use the subchapter's
                                            // par counter, so they continue from the last one in
                                            // the same subchapter.
                                            par += 1;
                                            xTitolo = nodefig.SelectSingleNode("titolo");
                                            if (xTitolo != null)
                                            {
                                                xTmpNode = xStampa.OwnerDocument.CreateElement("testo");

                                                txtApp = "     - ";
                                                if (pag == 1)
                                                    txtApp = "     " + cap.ToString() + "." + scap.ToString() + "." + par.ToString() + " ";

                                                xTmpNode.InnerText = txtApp + xTitolo.InnerText;

                                                listaSommario.Add(xTmpNode);

                                                xTmpNode = stampa_xml_addText(xTitolo.InnerText, ref xNodeStampaTmp, "", "H2", 12, "b");

                                            }
                                            // Nested paragraph content again accepts direct
                                            // children and a "subparagrafi" wrapper.
                                            foreach (XmlNode nodefigp in nodefig.SelectNodes("*|subparagrafi/*"))
                                            {
                                                if (nodefigp.Name == "breakPage")
                                                    xNodeStampaTmp.AppendChild(clFunctionGen.xmlNode_get_copy(nodefigp, null, "", true, true));

                                                if (nodefigp.Name == "testo")
                                                {
                                                    xNodeTmpNode = clFunctionGen.xmlNode_get_copy(nodefigp, nodefigp.OwnerDocument, "", true, false);
                                                    xNodeStampaTmp.AppendChild(xNodeTmpNode);
                                                    clFunctionGen.xmlNodeTesto_setInnerText_rtf(xNodeTmpNode, xDtRel, imgTemp);
                                                }

                                                if (nodefigp.Name == "img")
                                                    xNodeStampaTmp.AppendChild(clFunctionGen.xmlNode_get_copy(nodefigp, null, "", true, true));
                                                if (nodefigp.Name == "immagine")
                                                    clFunctionGen.xmlNode_get_img_node(nodefigp, xNodeStampaTmp, "img", true);

                                                if (nodefigp.Name == "tabella")
                                                    xNodeStampaTmp.AppendChild(clFunctionGen.xmlNode_get_copy(nodefigp, null, "", true, true));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // A paragrafo at top level gets a summary entry with its plain title and an H2
                    // heading. The chapter, subchapter and paragraph counters are left untouched.
                    if (xStampaTmp.Name == "paragrafo")
                    {
                        xTitolo = xStampaTmp.SelectSingleNode("titolo");
                        if (xTitolo != null)
                        {
                        xTmpNode = xStampa.OwnerDocument.CreateElement("testo");

                        xTmpNode.InnerText = xTitolo.InnerText;

                        listaSommario.Add(xTmpNode);

                        xTmpNode = stampa_xml_addText(xTitolo.InnerText, ref xNodeStampaTmp, "", "H2", 12, "b");
                        }

                        // Content of a top-level paragraph comes from its direct children. Here
                        // testo is copied without the xmlNodeTesto_setInnerText_rtf step applied
                        // at the other levels.
                        foreach (XmlNode nodefigp in xStampaTmp.ChildNodes)
                        {
                            if (nodefigp.Name == "breakPage")
                                xNodeStampaTmp.AppendChild(clFunctionGen.xmlNode_get_copy(nodefigp, null, "", true, true));
                            if (nodefigp.Name == "testo")
                                xNodeStampaTmp.AppendChild(clFunctionGen.xmlNode_get_copy(nodefigp, null, "", true, true));
                            if (nodefigp.Name == "img")
                                xNodeStampaTmp.AppendChild(clFunctionGen.xmlNode_get_copy(nodefigp, null, "", true, true));
                            if (nodefigp.Name == "immagine")
                                clFunctionGen.xmlNode_get_img_node(nodefigp, xNodeStampaTmp, "img", true);

                            if (nodefigp.Name == "tabella")
                                xNodeStampaTmp.AppendChild(clFunctionGen.xmlNode_get_copy(nodefigp, null, "", true, true));
                        }
                    }
                }

                // The "relazione" attribute is copied onto the working node, because
                // stampa_report_RTF reads it from the node it receives to choose the
                // RelazioneX.rtf file name.
                if (xStampa.Attributes.GetNamedItem("relazione") != null)
                    ((XmlElement)xNodeStampaTmp).SetAttribute("relazione", xStampa.Attributes.GetNamedItem("relazione").Value);


                //Genero la stampa in rtf
                stampa_report_RTF(voci, xNodeStampaTmp);

            }
            catch (Exception exc)
            {
                // Any exception from the flattening pass, or one that escapes rendering, ends the
                // whole report with this error dialog.
                MessageBox.Show("Impossibile stampare la relazione di calcolo:\n\n" + exc.Message,
                                            "stampa relazione rtf", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
