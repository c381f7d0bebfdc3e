/*
 * Builds an OpenDocument text report from an XML description and opens it with the program
 * associated with .odt files. stampa_OO_relazione finds the report's XML file and, for reports
 * registered in Relazioni, copies that report's attributes from the project data file into the
 * XML's settings element. It then reads margins and header/footer settings and loads a styles
 * template into an AODL TextDocument. Next it walks the XML tree up to four element levels deep,
 * passing each testo, tabella, immagine and file node to the matching stampa_OO_insert_* helper
 * and giving capitolo, subcapitolo and paragrafo nodes numbered titles. Finally it adds attachment
 * titles from ALLEGATI and saves the document.
 */
namespace briraDor
{
    using System;
    using System.IO;
    using System.Collections.Generic;
    using System.Linq;
    using System.Diagnostics;
    using System.Windows.Forms;
    using System.Xml;
    using XPG = XtremePropertyGrid;
    using WF = System.Windows.Forms;


    using Wd = Microsoft.Office.Interop.Word;
    using Ionic.Zip;

    using WMI = System.Management;

    using iTextSharp.text;
    using iTextSharp.text.pdf;

    using AODL;

    public partial class frmMain : WF.Form
    {
        /// <summary>
        /// Takes no parameters: the report name comes from this.stampa_relazione. Every early exit
        /// shows a message box except three: a missing root element and a missing genera or
        /// anteoperam attribute.
        /// </summary>
        private void stampa_OO_relazione()
        {
            string relazione = this.stampa_relazione;
            
            string voci = this.stampa_voci;

            List<string> Lstringhe= new List<string>{};
            
            XmlDocument xXML = new XmlDocument();

            string XMLFile = "";
            
            // The report name is first used as the XML path itself, so an unregistered name must
            // be a readable file path.
            XMLFile = relazione;

            clRelazione RelCur = Relazioni.Find(p => p.nome == relazione);
            
            // A registered report in Relazioni overrides the path with its XmlFile. For example, a
            // report named "RTI" with a matching entry loads that entry's XmlFile instead of a
            // file literally called "RTI".
            if (RelCur != null) XMLFile = RelCur.XmlFile;
            
            
            if (!File.Exists(XMLFile))
            {
                // The message shows the report name rather than the resolved path.
                MessageBox.Show("impossibile trovare il file " + relazione);
                return;
            }

            string[] Hd ={ "", "", "" };

            string[] Ht ={ "", "", "" };

            bool fntBld = true;
            bool fntIt = false;
            int Hs = 11;//dimensione header
            int Ts = 11;//dimensione footer
            
            int i;

            string metObj;
            
            string skt;
            string tmp;
        
            bool inTOC = false;
            string indtxt="";
            
            List<string> filestoStamp = new List<string> { };
            string tmpwfile = DirTmp;
            string[] tmpimgfile = { "tempimg", "jpg" };
            List<string> tmpimgfilelist = new List<string> { };
            string imgfilename = ""; double imgdxy;
            bool titcentrato = true;
            
            int W_img_max = 10; // larghezza massima delle immagini : dipende dai margini
            int H_img_max = 10; // altezza massima delle immagini : dipende dai margini
            int tW_p = 200; // larghezza della pagina  
            int tH_p = 0; // altezza della pagina
            bool isTRI = false;
            int mT = 0;int mB = 0;int mR = 0;int mL = 0;
            int cps = 0;int crs = 0;int cfs = 0;
            
             string nomeproprietari="";
             string dpropr = "";
            
            imgfilename="";
            // No exception handling surrounds the load, so malformed XML ends the method with an
            // exception.
            xXML.Load (XMLFile);


            // The XPath "*" selects the document element.
            XmlNode nRoot = xXML.SelectSingleNode("*");
            if(nRoot==null) return;

            XmlNode nSettings= nRoot.SelectSingleNode("settings");
            // A missing settings element is created and appended in memory only, so later steps
            // can write attributes into it. The XML file on disk is not saved by this method.
            if (nSettings == null)
            {
                nSettings = xXML.CreateElement("settings");
                XmlElement root = xXML.CreateElement("settings");
                nRoot.AppendChild(nSettings);
             }


            // Project-wide data is merged only for registered reports. Unregistered reports rely
            // solely on their own settings element.
            if (RelCur != null)
            {
                //elementi xml condivisi tra i vari doc
                //dati del progetto
                XmlDocument XMLDP=new XmlDocument();
                XmlNode rDP;
                if (File.Exists(fileXML_DatiProgetto))
                {
                    XMLDP.Load(fileXML_DatiProgetto);
                    // Selects the last top-level node by its name, which targets the root element
                    // when it follows an XML declaration. rDP stays null when that name matches
                    // nothing.
                    rDP = XMLDP.SelectSingleNode(XMLDP.ChildNodes[XMLDP.ChildNodes.Count-1].Name );
                }
                else
                {
                    MessageBox.Show("Attenzione! Impossibile leggere i dati del progetto. \n Err R45d");
                    return;
                }
                if (rDP == null)
                {
                    MessageBox.Show("Attenzione! File dei dati del progetto non corretto. \n Err R45e");
                    return;
                }

                XmlNode nRoot_Rel = rDP.SelectSingleNode("RELAZIONI");
                // Both the upper-case and the mixed-case spelling of the container element are
                // accepted.
                if (nRoot_Rel == null) nRoot_Rel = rDP.SelectSingleNode("Relazioni");
                if (nRoot_Rel == null)
                {
                    MessageBox.Show("Attenzione! File dei dati del progetto non corretto. \n Err R45f");
                    return;
                }
                string Gen_Doc = "";
                // A missing genera attribute stops the method silently, with no message.
                if (nRoot_Rel.Attributes.GetNamedItem("genera") ==null) return;
                if (nRoot_Rel.Attributes.GetNamedItem("genera")!=null)
                {
                    Gen_Doc = nRoot_Rel.Attributes.GetNamedItem("genera").Value;
                }

                string aom = "";
                // A missing anteoperam attribute also stops the method silently.
                if (nRoot_Rel.Attributes.GetNamedItem("anteoperam")==null) return;
                if (nRoot_Rel.Attributes.GetNamedItem("anteoperam") != null)
                {
                    aom = nRoot_Rel.Attributes.GetNamedItem("anteoperam").Value;
                }

                // CDP, CDF and NodMet hold "value|text" pairs. For example, "1|abc" gives
                // {"1","abc"}, "1" gives {"1",""}, and a missing attribute keeps the default
                // {"0",""}.
                string[] CDP={"0",""};
                if (nRoot_Rel.Attributes.GetNamedItem("CDP") != null)
                {
                    metObj = nRoot_Rel.Attributes.GetNamedItem("CDP").Value;
                    CDP[0] = metObj.Split('|')[0];
                    if (metObj.Split('|').Length > 1) CDP[1] = metObj.Split('|')[1];
                }

                string[] CDF= { "0", "" };
                if(nRoot_Rel.Attributes.GetNamedItem("CDF") != null)
                {
                    metObj = nRoot_Rel.Attributes.GetNamedItem("CDF").Value;
                    CDF[0] = metObj.Split('|')[0];
                    if (metObj.Split('|').Length > 1) CDF[1] = metObj.Split('|')[1];
                }
                string [] NM = { "0", "" };
                if (nRoot_Rel.Attributes.GetNamedItem("NodMet") != null)
                {
                    metObj = nRoot_Rel.Attributes.GetNamedItem("NodMet").Value;
                    NM[0] = metObj.Split('|')[0];
                    if (metObj.Split('|').Length > 1) NM[1] = metObj.Split('|')[1];
                }

                // The report's own element is looked up under the upper-cased report name, so a
                // report named "rti" reads element RTI.
                XmlNode nRel=nRoot_Rel.SelectSingleNode(relazione.ToUpper());
                if (nRel == null)
                {
                    MessageBox.Show("Attenzione! File dei dati del progetto non corretto. \n Err R45f");
                    return;
                }

                // footer_gen supplies the text that replaces the general-footer placeholder. It is
                // empty when the attribute is absent.
                string footer_rep = "";
                if(nRoot_Rel.Attributes.GetNamedItem("footer_gen") !=null)
                {
                    footer_rep = nRoot_Rel.Attributes.GetNamedItem("footer_gen").Value;
                }
                // Each attribute of the report element is copied onto settings after placeholder
                // substitution, overwriting any same-named attribute already there. For example,
                // header="%%descrizione_sintetica_progetto%%|x" becomes the project's short
                // description followed by "|x".
                foreach(XmlAttribute atts in nRel.Attributes)
                {
                    tmp = atts.Value;
                    tmp = tmp.Replace("%%descrizione_sintetica_progetto%%", Progetto.descrizione_sintetica);
                    tmp = tmp.Replace("%%pie_pagina_generale%%", footer_rep);
                    ((XmlElement)nSettings).SetAttribute(atts.Name , tmp);
                }
            }


            // The chapter, subchapter and paragraph counters start at 1 here and are reset before
            // the walk begins.
            int acount=1; int scount=1; int pcount=1;

            // Page settings are looked up first under "RTI", then "default". If neither exists, a
            // new clStampaSetting is created and added to Progetto.StampaSettings, so later calls
            // find it.
            clStampaSetting sto= Progetto.StampaSettings.Find(s => s.relazione == "RTI");
            if (sto == null)
            {
                sto = Progetto.StampaSettings.Find(s => s.relazione == "default");
                if (sto == null)
                {
                    sto= new clStampaSetting();
                    Progetto.StampaSettings.Add(sto);
                }
            }
            int interlinea = 2;
            double w_usabile = 0;

            string[] hds = { "", "BTLF", "", "" };
            int formato = sto.page_W;
            double mL0 = sto.Margini_L;
            double mR0 = sto.Margini_R;
            double mT0 = sto.Margini_T;
            double mB0 = sto.Margini_B;
            // The usable width is page width minus the left and right margins. For example, 210 -
            // 20 - 20 = 170, which is stored in Wimg; the int cast drops any fraction, so 170.5
            // becomes 170.
            double wus0 = formato - mL0 - mR0;
            sto.Wimg = (int)wus0;
            XmlNode nHeader = null;
            nSettings = nRoot.SelectSingleNode("settings");
            if (nSettings != null)
            {
                nHeader = nSettings.SelectSingleNode("parametri_stampa");
                if (nHeader != null)
                {
                    // Margins from parametri_stampa override the stored ones. A value int.Parse
                    // rejects, such as "12.5", is ignored and the previous margin is kept.
                    if (nHeader.Attributes.GetNamedItem("mT") != null)
                    {
                        try { mT0 = int.Parse(nHeader.Attributes.GetNamedItem("mT").Value); }
                        catch { }
                    }

                    if (nHeader.Attributes.GetNamedItem("mB") != null)
                    {
                        try { mB0 = int.Parse(nHeader.Attributes.GetNamedItem("mB").Value); }
                        catch { }
                    }
                    if (nHeader.Attributes.GetNamedItem("mL") != null)
                    {
                        try { mL0 = int.Parse(nHeader.Attributes.GetNamedItem("mL").Value); }
                        catch { }
                    }
                    if (nHeader.Attributes.GetNamedItem("mR") != null)
                    {
                        try { mR0 = int.Parse(nHeader.Attributes.GetNamedItem("mR").Value); }
                        catch { }
                    }
                }
            }

            AODL.Document.TextDocuments.TextDocument oOO_MyDocument;

            oOO_MyDocument = new AODL.Document.TextDocuments.TextDocument();

            // New starts an empty text document, which is saved at once so the output file exists
            // before the template is applied.
            oOO_MyDocument.New();

            // This .odt path under DirPrjCDS is replaced by the DirTmp or DirDoc path below before
            // anything is saved.
            string oOO_FileName = DirPrjCDS + "\\" + relazione + ".odt";


            string nomerel = "Relazione";
            if (RelCur != null) nomerel = RelCur.nome;
            // An empty report name falls back to "relazione" for the file name.
            if (nomerel == "") nomerel = "relazione";

            oOO_FileName = DirTmp + "\\" + nomerel + ".odt";

            // Registered reports are written under DirDoc and unregistered ones under DirTmp.
            if (RelCur != null) oOO_FileName = DirDoc + @"\" + nomerel + ".odt";
                    
            oOO_MyDocument.SaveTo(oOO_FileName);

            string tmpstyle = OODirfile_ext + "\\OOstyles.odt";

            if (File.Exists(tmpstyle))
            {
                // Loading the template replaces the document, so the report starts from the
                // template's styles. Saving it back to the output path keeps later saves targeting
                // that path.
                oOO_MyDocument.Load(tmpstyle);

                oOO_MyDocument.SaveTo(oOO_FileName); 

                tmp = "";

                // Collects the template's common style names into tmp, one per line.
                foreach(AODL.Document.Styles.IStyle oOOt in oOO_MyDocument.CommonStyles)
                {
                    tmp = tmp + oOOt.StyleName + "\n";
                }
            }
            else
            {
                // Without the styles template nothing is generated.
                MessageBox.Show("Attenzione! impossibile caricare il file style.odt\n contattare l'assistenza 06 0000 0000 o assistenza@support.example");
                return;
            }

  

            nRoot = xXML.SelectSingleNode("*");
            // The margini attribute is "top|right|bottom|left" and needs at least four parts. For
            // example, "20|15|20|25" gives top 20, right 15, bottom 20, left 25. If a conversion
            // throws, the margins converted before it keep their new values.
            if (nSettings.Attributes.GetNamedItem("margini") != null)
            {
                metObj = nSettings.Attributes.GetNamedItem("margini").Value;
                hds = metObj.Split('|');
                if (hds.Length > 3)
                {
                    try { mT0 = func_converti_string_to_db(hds[0]);
                        mR0 = func_converti_string_to_db(hds[1]);
                        mB0 = func_converti_string_to_db(hds[2]);
                        mL0 = func_converti_string_to_db(hds[3]);
                    }
                    catch { }
                }

            }
            // settings is fetched again from the root; it exists because it was either found or
            // created earlier.
            nSettings = nRoot.SelectSingleNode("settings");


            XmlNode nHeader1 = nSettings.SelectSingleNode("parametri_stampa");
            bool soloopenoffice = true==true;

            double tsizeoo = 2.83464567;

            // The header element's text fills the first header slot. Its size must parse as an int
            // or an exception is thrown, and a value below 1 becomes 12.
            Hs = 11; nHeader = nSettings.SelectSingleNode("header");
            if (nHeader != null)
            {
                Ht[0] = nHeader.InnerText;
                if (nHeader.Attributes.GetNamedItem("size") != null) Hs = int.Parse(nHeader.Attributes.GetNamedItem("size").Value);
                if (Hs < 1) Hs = 12;
            }
            // The footer element's text fills the first footer slot.
            nHeader = nSettings.SelectSingleNode("footer");
            if (nHeader != null)
            {
                Hd[0] = nHeader.InnerText;

                if (nHeader.Attributes.GetNamedItem("numpag") != null)
                {
                    if (nHeader.Attributes.GetNamedItem("numpag").Value == "1")
                    {
                        fntBld = true;
                    }


                    // The footer size is read only when the footer element also carries numpag.
                    // Values below 1 become 12.
                    if (nHeader.Attributes.GetNamedItem("size") != null) Ts = int.Parse(nHeader.Attributes.GetNamedItem("size").Value);
                    if (Ts < 1) Ts = 12;
                }
            }
            // The header attribute is split on '|' into at most three slots, and extra parts are
            // ignored. For example, "A|B" sets slots 0 and 1 and leaves slot 2 unchanged.
            if (nSettings.Attributes.GetNamedItem("header") != null)
            {
                metObj =nSettings.Attributes.GetNamedItem("header").Value;
                hds = metObj.Split('|');
                for (i = 0; i < Math.Min(hds.Length, Ht.Length); i++)
                {
                    Ht[i] = hds[i];
                }
            }
            // The footer attribute fills the footer slots in the same way, up to three parts.
            if (nSettings.Attributes.GetNamedItem("footer") != null)
            {
                metObj = nSettings.Attributes.GetNamedItem("footer").Value;
                hds = metObj.Split('|');
                for (i = 0; i < Math.Min(hds.Length, Hd.Length); i++)
                {
                    Hd[i] = hds[i];
                }
            }

            soloopenoffice = true == true;

            //*******************************
            //1 - stampa parte iniziale della relazione

            XmlNode nPartInit = xXML.SelectSingleNode("*");

            // The titolo element becomes the first content paragraph, in style T1, bold, with size
            // 24 unless a size attribute gives another integer.
            nHeader = nPartInit.SelectSingleNode("titolo");
            if (nHeader != null)
            {
                skt = nHeader.InnerText;
                Ts = 24;
                if (nHeader.Attributes.GetNamedItem("size") != null) Ts = int.Parse(nHeader.Attributes.GetNamedItem("size").Value);

                AODL.Document.Content.Text.FormatedText oCN = new AODL.Document.Content.Text.FormatedText(oOO_MyDocument, "T1", skt);
                oCN.TextStyle.TextProperties.FontSize =Ts.ToString();
                oCN.TextStyle.TextProperties.Bold = "bold";
                oOO_MyDocument.Content.Add(oCN);
            }
            // sommario with stampa="1" sets inTOC. Any other value leaves it false.
            nHeader = nPartInit.SelectSingleNode("sommario");
            if (nHeader != null)
            {
                if (nHeader.Attributes.GetNamedItem("stampa") != null) tmp =nHeader.Attributes.GetNamedItem("stampa").Value;
                if (tmp == "1") inTOC = true;
            }




            // acount is the chapter number and pcount the next subchapter number within it. For
            // example, capitolo, subcapitolo, subcapitolo produces the titles "1", "1.1", "1.2".
            acount = 0;
            pcount = 1;

            // Top-level walk. Titles at this level ignore the stampa attribute; only the deeper
            // levels check it.
            foreach (XmlNode xCap in nRoot.ChildNodes)
            {
                scount = 1;

                // A testo node is written first, then its direct tabella and immagine children, so
                // they appear right after the text they belong to.
                if (xCap.Name == "testo")
                {
                    stampa_OO_insert_testo(xCap, ref oOO_MyDocument);
                    foreach (XmlNode x in xCap.ChildNodes)
                    {
                        if (x.Name == "tabella") stampa_OO_insert_tabella(x, ref oOO_MyDocument);
                        if (x.Name == "immagine") stampa_OO_insert_immagine(x, ref oOO_MyDocument);
                    }
                }

                if (xCap.Name == "tabella") stampa_OO_insert_tabella(xCap, ref oOO_MyDocument);
                if (xCap.Name == "immagine") stampa_OO_insert_immagine(xCap, ref oOO_MyDocument);

                // file nodes are inserted with an empty third argument at every level.
                if (xCap.Name== "file") stampa_OO_insert_file(xCap, ref oOO_MyDocument, "");
                // A new chapter advances acount and resets both lower counters, so its first
                // subchapter is numbered acount.1.
                if (xCap.Name == "capitolo")
                {
                    acount = acount + 1;
                    scount = 1;
                    pcount = 1;
                    stampa_OO_insert_titolo(xCap, ref oOO_MyDocument, acount.ToString());
                }
                if (xCap.Name == "subcapitolo")
                {
                    scount = 1;
                    metObj = acount + "." + pcount;
                    stampa_OO_insert_titolo(xCap, ref oOO_MyDocument, metObj);
                    pcount++;
                }
                if (xCap.Name == "paragrafo")
                {
                    tmp = acount + "." + pcount + "." + scount;
                    stampa_OO_insert_titolo(xCap, ref oOO_MyDocument, tmp);
                    scount++;
                }
                // The children of a testo node were already handled, and skipping them prevents
                // writing them twice.
                if (xCap.Name == "testo") continue;
                // Second level: the same dispatch as the top level, but each title can be
                // suppressed.
                foreach (XmlNode xSub in xCap.ChildNodes)
                {

                    if (xSub.Name == "testo")
                    {
                        stampa_OO_insert_testo(xSub,ref oOO_MyDocument);
                        
                        foreach (XmlNode x in xSub.ChildNodes)
                        {
                            if (x.Name == "tabella") stampa_OO_insert_tabella(x, ref oOO_MyDocument);
                            if (x.Name == "immagine") stampa_OO_insert_immagine(x, ref oOO_MyDocument);
                        }
                    }
                    
                    if (xSub.Name == "tabella") stampa_OO_insert_tabella(xSub, ref oOO_MyDocument);
                    if (xSub.Name == "immagine") stampa_OO_insert_immagine(xSub, ref oOO_MyDocument);
                    
                    if (xSub.Name== "file") stampa_OO_insert_file(xSub, ref oOO_MyDocument, "");
                    if (xSub.Name == "capitolo")
                    {
                        // stampa="0" suppresses the title and leaves the counters unchanged. The
                        // node's children are still walked below.
                        isTRI = true;
                        if (xSub.Attributes.GetNamedItem("stampa") != null) if (xSub.Attributes.GetNamedItem("stampa").Value == "0") isTRI = false;
                        if (isTRI)
                        {
                            acount = acount + 1;
                            scount = 1;
                            pcount = 1;
                            stampa_OO_insert_titolo(xSub, ref oOO_MyDocument, acount.ToString());
                        }
                    }
                    // A printed subchapter takes the current pcount, then increments it and resets
                    // scount.
                    if (xSub.Name == "subcapitolo")
                    {
                        isTRI = true;
                        if (xSub.Attributes.GetNamedItem("stampa") != null) if (xSub.Attributes.GetNamedItem("stampa").Value == "0") isTRI = false;
                        if (isTRI)
                        {
                            metObj = acount + "." + pcount;
                            stampa_OO_insert_titolo(xSub, ref oOO_MyDocument, metObj);
                            pcount = pcount + 1;
                            scount = 1;
                        }
                    }
                    // A printed paragraph uses all three counters and then increments scount only.
                    if (xSub.Name == "paragrafo")
                    {
                        isTRI = true;
                        if (xSub.Attributes.GetNamedItem("stampa") != null) if (xSub.Attributes.GetNamedItem("stampa").Value == "0") isTRI = false;
                        if (isTRI)
                        {
                            tmp = acount + "." + pcount + "." + scount;
                            stampa_OO_insert_titolo(xSub, ref oOO_MyDocument, tmp);
                            scount++;
                        }
                    }

                    // testo children were already emitted above, so the walk does not descend into
                    // them.
                    if (xSub.Name == "testo") continue;
                    // Third level, with the same dispatch and stampa rule.
                    foreach (XmlNode xpar in xSub.ChildNodes)
                    {

                        if (xpar.Name == "testo")
                        {
                            stampa_OO_insert_testo(xpar, ref oOO_MyDocument);

                            foreach (XmlNode x in xpar.ChildNodes)
                            {
                                if (x.Name == "tabella") stampa_OO_insert_tabella(x, ref oOO_MyDocument);
                                if (x.Name == "immagine") stampa_OO_insert_immagine(x, ref oOO_MyDocument);
                            }
                        }
                        
                        if (xpar.Name == "tabella") stampa_OO_insert_tabella(xpar, ref oOO_MyDocument);
                        if (xpar.Name == "immagine") stampa_OO_insert_immagine(xpar, ref oOO_MyDocument);
                        
                        if (xpar.Name== "file") stampa_OO_insert_file(xpar, ref oOO_MyDocument, "");
                        if (xpar.Name == "capitolo")
                        {
                            isTRI = true;
                            if (xpar.Attributes.GetNamedItem("stampa") != null) if (xpar.Attributes.GetNamedItem("stampa").Value == "0") isTRI = false;
                            if (isTRI)
                            {
                                acount = acount + 1;
                                scount = 1;
                                pcount = 1;

                                stampa_OO_insert_titolo(xpar, ref oOO_MyDocument, acount.ToString());
                            }
                        }
                        if (xpar.Name == "subcapitolo")
                        {
                            isTRI = true;
                            if (xpar.Attributes.GetNamedItem("stampa") != null) if (xpar.Attributes.GetNamedItem("stampa").Value == "0") isTRI = false;
                            if (isTRI)
                            {
                                scount = 1;

                                metObj = acount + "." + pcount;
                                stampa_OO_insert_titolo(xpar, ref oOO_MyDocument, metObj);
                                pcount = pcount + 1;
                            }
                        }
                        if (xpar.Name == "paragrafo")
                        {
                            isTRI = true;
                            if (xpar.Attributes.GetNamedItem("stampa") != null) if (xpar.Attributes.GetNamedItem("stampa").Value == "0") isTRI = false;
                            if (isTRI)
                            {
                                tmp = acount + "." + pcount + "." + scount; stampa_OO_insert_titolo(xpar, ref oOO_MyDocument, tmp); scount++;
                            }
                        }






                        // Skipping testo here keeps its tabella and immagine children from being
                        // emitted twice.
                        if (xpar.Name == "testo") continue;
                        foreach (XmlNode xpar1 in xpar.SelectNodes("*|subparagrafi/*"))
                        {

                            if (xpar1.Name == "testo")
                            {
                                stampa_OO_insert_testo(xpar1, ref oOO_MyDocument);

                                foreach (XmlNode x in xpar1.ChildNodes)
                                {
                                    if (x.Name == "tabella") stampa_OO_insert_tabella(x, ref oOO_MyDocument);
                                    if (x.Name == "immagine") stampa_OO_insert_immagine(x, ref oOO_MyDocument);
                                }
                            }
                            
                            if (xpar1.Name == "tabella") stampa_OO_insert_tabella(xpar1, ref oOO_MyDocument);
                            if (xpar1.Name == "immagine") stampa_OO_insert_immagine(xpar1, ref oOO_MyDocument);

                            if (xpar1.Name== "file") stampa_OO_insert_file(xpar1, ref oOO_MyDocument, "");
                            if (xpar1.Name == "capitolo")
                            {
                                isTRI = true;
                                if (xpar1.Attributes.GetNamedItem("stampa") != null) if (xpar1.Attributes.GetNamedItem("stampa").Value == "0") isTRI = false;
                                if (isTRI)
                                {
                                    scount = 1;
                                    pcount = 1;

                                    stampa_OO_insert_titolo(xpar1, ref oOO_MyDocument, acount.ToString());
                                    acount = acount + 1;
                                }
                            }
                            if (xpar1.Name == "subcapitolo")
                            {
                                isTRI = true;
                                if (xpar1.Attributes.GetNamedItem("stampa") != null) if (xpar1.Attributes.GetNamedItem("stampa").Value == "0") isTRI = false;
                                if (isTRI)
                                {
                                    scount = 1;

                                    metObj = acount + "." + pcount;
                                    stampa_OO_insert_titolo(xpar1, ref oOO_MyDocument, metObj);
                                    pcount = pcount + 1;
                                }
                            }
                            // Paragraph titles at this level follow the same acount.pcount.scount
                            // format as the levels above.
                            if (xpar1.Name == "paragrafo")
                            {
                                isTRI = true;
                                if (xpar1.Attributes.GetNamedItem("stampa") != null) if (xpar1.Attributes.GetNamedItem("stampa").Value == "0") isTRI = false;
                                if (isTRI)
                                {
                                    tmp = acount + "." + pcount + "." + scount; stampa_OO_insert_titolo(xpar1, ref oOO_MyDocument, tmp); scount++;
                                }
                            }





                        }

                    }
                }
            }







            //*******************************
            //3 - allegati
            
            // ciclo tra gli allegati
            
            isTRI = true;;

            // nomerel is reused here to hold each attachment's includi value.
            nomerel = "";
            // When ALLEGATI exists without a cap_allegati element, a capitolo element is inserted
            // before ALLEGATI in the in-memory XML only. The chapter walk has already finished at
            // this point.
            XmlNode capall = nPartInit.SelectSingleNode("cap_allegati");
            nHeader = nPartInit.SelectSingleNode("ALLEGATI");//allegati
            if (nHeader != null)
            {
                if (capall == null)
                {
                    capall = xXML.CreateElement("capitolo");
                    nPartInit.InsertBefore(capall, nHeader);
                    ((XmlElement)capall).SetAttribute("nome", "cap_allegati");
                    ((XmlElement)capall).SetAttribute("stampa", "1");
                    ((XmlElement)capall).SetAttribute("numera", "1");
                    ((XmlElement)capall).SetAttribute("titolo", "ALLEGATI");
                }

                tmp = "";
                string tmp_a = "";
                string tmp_c = "";

                // Each allegato gets a title from titolo, or from nome when titolo is absent or
                // empty.
                foreach (XmlNode x in nHeader.SelectNodes("allegato"))
                {
                    if (x.Attributes.GetNamedItem("includi") != null) nomerel = x.Attributes.GetNamedItem("includi").Value; else nomerel = "";
                    skt = "";

                    if (x.Attributes.GetNamedItem("titolo") != null) skt = x.Attributes.GetNamedItem("titolo").Value;

                    if (x.Attributes.GetNamedItem("nome") != null && skt == "") skt = x.Attributes.GetNamedItem("nome").Value;
                    stampa_OO_titolo_string(skt,ref oOO_MyDocument,null,2, 24, "page", "c");
                    // The attachment content is inserted only when includi is "0". Any other
                    // value, or a missing attribute, prints the title alone.
                    if (nomerel == "0")
                    {
                        stampa_OO_insert_allegato(ref oOO_MyDocument, x, "", false);
                    }
                }
            }

            // The output path is rebuilt with the same rules as before, so this save overwrites
            // the file written earlier.
            filestoStamp.Clear();
            oOO_FileName = DirPrjCDS + "\\" + relazione + ".doc";


            nomerel = "Relazione";
            if (RelCur != null) nomerel = RelCur.nome;
            if (nomerel == "") nomerel = "relazione";

            oOO_FileName = DirTmp + "\\" + nomerel + ".odt";
            if (RelCur != null) oOO_FileName = DirDoc + @"\" + nomerel + ".odt";

            oOO_MyDocument.SaveTo(oOO_FileName.ToString());

            // Process.Start hands the .odt path to the shell, which opens it with the associated
            // application.
            Process.Start(oOO_FileName.ToString());

        }
    }
}
