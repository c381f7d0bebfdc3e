/*
 * Builds the XML for the results-summary report and saves it to Relazione_Xml_SintesiRisultati,
 * then calls TV1_compila(""). The new document gets an "SR" root holding "settings", "titolo" and
 * "sommario" elements. The summary subchapter is then copied from the RTI report's XML, and the
 * RTI report is generated first if its file is missing. If the RTI file or its subchapter can't be
 * found, only the three header elements are saved.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.IO;

using Ionic.Zip;



namespace briraDor
{
    partial class frmMain
    {
        // ------------------------------------------------------------- 10.2 R102 Relazione di sintesi dei risultati (Italiano)




        // -----------------------------------------------------------------------------------------

        private void Relazione_crea_Sintesi_Risultati_xml()
        {
            // questa funzione crea il file xml della relazione di sintesi dei risultati 10.2
            XmlDocument xRelSintesiRisultati = new XmlDocument();
            XmlDocument xRTI_file = new XmlDocument();


            string filename_RTI = Relazione_Xml_RTI;
            string Testi_filename = System.Windows.Forms.Application.StartupPath + "\\XML\\Testi.xml";
            string filename_calcoli_interni = filebase_SintesiRisultati;

            DialogResult dr;

            string relazione_di_sintesi_dei_risultati_filename = Relazione_Xml_SintesiRisultati;
            bool obsolete = false;
            clImg img = new clImg();

            string intestazione_color = "(232,232,232)";


            XmlNode xSR, xStampa, xRoot, x_settings, xParagrafi, xParagrafo, xParagrafo_X_O, xTabella, xTabellaDIV;
            XmlNode xSotto_paragrafi, xSottoParagrafo = null, x3;


            XmlAttribute xa;
            int itt, t2;
            string[] ss;
            string filename, nome_exe, file1;
            XmlDocument x_Dati_Esterni = new XmlDocument();
            XmlNode xEXT_Elaborazione, x_Dati_Esterni_root;
            XmlNodeList xtemp;
            int itx, itx3;
            string tipo_parametro;

            //------------------------
            string sio, sio1, pt1, paragrafoX_O, filename2;


            int xxi, iw;
            string str, str1, str_titolo;


            string s, s1, idd, idd1, v1, v2;

            Boolean inizio, text;

            inizio = true;
            // The root's name "SR" is passed to Relazione_verifica_formatoXML after saving.
            xSR = xRelSintesiRisultati.CreateElement("SR");
            xRelSintesiRisultati.AppendChild(xSR);


            sio = "";
            sio1 = "";
            pt1 = "";
            paragrafoX_O = "";
            filename2 = "";


            text = false;
            xxi = 0;

            str = "";
            idd = "";
          
         
          


            xStampa = xRelSintesiRisultati.CreateElement("settings");
            xSR.AppendChild(xStampa);



            str_titolo = "SINTESI DEI RISULTATI";
            // The title text is fixed, so it does not depend on any data.
            xStampa = xRelSintesiRisultati.CreateElement("titolo");
            xStampa.InnerText = str_titolo;
            xSR.AppendChild(xStampa);
  
           
            xTabella = xRelSintesiRisultati.CreateElement("sommario");
            xSR.AppendChild(xTabella);

           
          


            s = "";
            v1 = "";
            pt1 = "";





            // recupero dati da RTI


            bool ok = true;
            XmlDocument x_RTI = new XmlDocument();
           
            XmlNode xx_RTI;

            x_RTI = new XmlDocument();

            // When the RTI file is absent, the user is warned and relazioni_genera("RTI", true) is
            // asked to produce it.
            if (!File.Exists(Relazione_Xml_RTI))
                {
                string str19;
                str19 = "Attenzione! Per generare correttamente la relazione DI SINTESI DEI RISULTATI è " +
                    "necessario aver generato la RTI (Relazione Tecnico Illustrativa";
                dr = MessageBox.Show(str19, "warning 10.2", MessageBoxButtons.OK);
                relazioni_genera("RTI", true);
                }
            // This checks the file again, because generation may still have left no file, and
            // later steps rely on ok.
            if (!File.Exists(Relazione_Xml_RTI)) ok = false;
            


            xx_RTI =null;
            if (ok)
            {
                
                x_RTI.Load(Relazione_Xml_RTI);
                // The document's last child is taken as the RTI root, which skips an XML
                // declaration or other nodes placed before the root element.
                xx_RTI = x_RTI.ChildNodes[x_RTI.ChildNodes.Count - 1];
            }
            if (xx_RTI == null) ok=false;
            if (ok)
            {
                xParagrafo = null;
                sio = ""; itt = 0;
                for (; itt < 5; itt++)
                {
                    str1 = "descendant::" + sio + "*[@nome='cap_E_presentazione_risultati_05']";
                    // This looks in the report being built, not in the RTI.
                    xParagrafo = xSR.SelectSingleNode(str1);
                    if (xParagrafo != null) break;
                    sio += "*/";
                }


                x3 = null;
                sio = ""; itt = 0;
                for (; itt < 5; itt++)
                {
                    str1 = "descendant::" + sio + "*[@nome='subcapitolo_02_Sintesi_risultati_01']";
                    // The same widening search runs here, this time over the RTI root.
                    x3 = xx_RTI.SelectSingleNode(str1);
                    if (x3 != null) break;
                    sio += "*/";
                }
                if (x3 != null)
                {
                    // The copy is created in this report's document with the RTI node's element
                    // name, so the structure matches.
                    xTabella = xRelSintesiRisultati.CreateElement(x3.Name);

                    // If no target chapter is found, a "capitolo" is appended to the root and
                    // tagged with the subchapter's nome.
                    if (xParagrafo == null)
                    {
                        xParagrafo = xRelSintesiRisultati.CreateElement("capitolo");
                        xSR.AppendChild(xParagrafo);
                        ((XmlElement)xParagrafo).SetAttribute("nome", "subcapitolo_02_Sintesi_risultati_01");
                    }
                    xParagrafo.AppendChild(xTabella);

                    // Setting InnerXml re-parses the RTI children as markup into this document, so
                    // no node import is needed.
                    xTabella.InnerXml = x3.InnerXml;

                    // The RTI node's attributes, including nome, are copied onto the new element.
                    foreach (XmlAttribute xx3 in x3.Attributes) ((XmlElement)xTabella).SetAttribute(xx3.Name, xx3.Value);
                }
            }
           



            // Saving and format checking share one try block, so a failure in either shows code
            // 65479 and returns without calling TV1_compila.
            try
            {
                xRelSintesiRisultati.Save(relazione_di_sintesi_dei_risultati_filename);
                Relazione_verifica_formatoXML(relazione_di_sintesi_dei_risultati_filename, xSR.Name);

            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("Attenzione! impossibile creare la relazione R102! \n cod. 65479");
                return;
            }

            // This runs only after the report was saved and checked without error.
            TV1_compila("");
        }
    }
}
