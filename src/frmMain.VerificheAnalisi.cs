/*
 * Reads XML files built from the CDS printouts and boils them down to values for the checks. These
 * are the excited-mass percentage of the frequency analysis, the minimum pushover indices, the
 * lowest safety coefficient of the masonry shells and a row of values for each pushover analysis.
 * It also turns an RTF printout into plain text through the RTB1 rich text box. Each XML reader
 * takes its file path from a form field, walks fixed node names and parses numbers with
 * func_converti_string_to_db. When a file is missing, each reader returns early with a message,
 * null or a default result.
 */
using System;
using System.Windows.Forms;
using Word = Microsoft.Office.Interop.Word;
using Microsoft.Office.Interop.Word;


using Microsoft.Win32;

using System.Xml;//per leggere e scrivere file XML
using System.Xml.XPath;
using System.Xml.Xsl;

using System.Collections.Generic;//per uso di list

using System.IO;

using System.Security.Permissions;
using System.Security.AccessControl;

namespace briraDor
{
    public partial class frmMain : Form
    {
       
        /// <summary>
        /// Finds the first element equal to testo, ignoring case and surrounding blanks, and
        /// returns the element diff places after it, trimmed. The check i &lt; length - diff keeps
        /// i + diff inside the array, so a match too near the end is skipped. For example,
        /// {"Periodo", "0.52"} with testo " periodo" and diff 1 gives "0.52". Returns "" when
        /// nothing qualifies.
        /// </summary>
        string cerca_valore_inArray(string[] Arrstr, string testo, string tipo, int diff)
        {
            string str = "";

            for (int i = 0; i < Arrstr.GetLength(0); i++)
            {

                if (Arrstr[i].Trim().ToLower() == testo.Trim().ToLower() && i < Arrstr.GetLength(0) - diff)
                {
                    str = Arrstr[i + diff];
                    return str.Trim();

                }
            }
            return str;
        }
        
        
        
        /// <summary>
        /// Builds the messages for the frequency check. Callers must handle three outcomes: a list
        /// of messages, a single error message when the data can't be read, or null when the user
        /// cancels or the root node is missing.
        /// </summary>
        List<clMessaggio> Verifica_frequenze(double minimo_Perc, string mode)
        {


            List<clMessaggio> messaggi = new List<clMessaggio>();
            DialogResult dr;
            string str = "";
            clMessaggio m1 = new clMessaggio();
            string risultato = "";
            double valore_eccitato = 0;

            string fileXml = fileCDSxml_frequenze;


            // First tries to regenerate the frequency XML from the CDS report already known to the
            // form, before asking the user anything.
            if (!File.Exists(fileXml))//verifica se il file della relazione CDS è già stato creato
            {
                file_carica_dati_frequenze();
            }




            // Only if regeneration failed does the user get to pick the report. OK opens the
            // picker and parses again, and Cancel ends the check with null.
            if (!File.Exists(fileXml))//se il file della relazione ancora non esiste viene chiesto se aprirlo
            {

                str = "Attenzione! non è stato trovato nessun file della relazione CDS da cui leggrre le frequenze! \n";
                str += "Vuoi aprirlo ora?";
                dr = MessageBox.Show(str, "warning", MessageBoxButtons.OKCancel);

                if (dr == DialogResult.Cancel)
                    return null;

                if (dr == DialogResult.OK)
                {
                    fileCDS_frequenze = file_apri_relazioniCDS("frequenze", "");
                    file_carica_dati_frequenze();//rileggo il file frequenze.xml

                }


            }



            // The file is checked a third time, because the user may have closed the picker or
            // chosen a report without frequency tables.
            if (!File.Exists(fileXml))
            {
                m1 = new clMessaggio();
                m1.testo = "impossibile leggere i dati delle frequenze!";
                m1.suggest = "assicurarsi di aver stampato i relativi tabulati nelle stampe output CDS";
              
                m1.Rif_sw = "";
                messaggi.Add(m1);

                return messaggi;
            }

            XmlDocument xd = new XmlDocument();//definisco l'oggetto xml
            // With no resolver, Load does not fetch external resources such as DTDs or external
            // entities named in the file.
            xd.XmlResolver = null;
            xd.Load(fileXml);//carico il file xml



            XmlNode root = xd.SelectSingleNode("DatiFrequenze");
        
            XmlNode y;
            XmlNode y1;
            // A file without the DatiFrequenze root returns null, not an empty list.
            if (root == null) return null;

      
           
            XmlNode pulsazioni;
            XmlNode frequenze;
            XmlNodeList FermodalX;
            pulsazioni = root.SelectSingleNode("PULSAZIONI_E_MODI_DI_VIBRAZIONE");
            
            frequenze = root.SelectSingleNode("FREQUENZE_E_MASSE_ECCITATE");

            FermodalX = root.SelectNodes("FATTORI_E_FORZE_DI_PIANO_MODALI");



            if (frequenze != null)
            {
                // Only the PercX attribute becomes a message. Both testo and value keep the raw
                // attribute text, unparsed, so no number formatting is applied.
                if (frequenze.Attributes.GetNamedItem("PercX") != null)
                {
                    m1 = new clMessaggio();
                    

                    risultato = frequenze.Attributes.GetNamedItem("PercX").Value;
                    m1.testo = "% massa eccitata in direzione X: " + risultato;
                   
                    m1.value = risultato;
                    

                    messaggi.Add(m1);
                }
               
            }


            return messaggi;

        }

        List<clMessaggio> Verifica_analisi()
        {

            List<clMessaggio> messaggi = new List<clMessaggio>();
            clMessaggio m1 = new clMessaggio();

            return messaggi;

        }
     


        /// <summary>
        /// Scans every PUSHOVER analysis for the lowest Pga_Pga index over the chosen limit states.
        /// The eight strings returned are: [0] number of that analysis, [1] its Pga_g, [2] the
        /// lowest Pga_Pga, [3] the lowest structure or behaviour factor over all analyses, [4] the
        /// limit state holding the minimum, [5] the count of analyses, [6] the limit states
        /// examined, separated by spaces, [7] the Pga_Pga_str text.
        /// </summary>
        string[] cerca_PushOver_minimi(string sl)
        {
            string str = "";



            double valore = 0, vmin = 0, bmin = 0, fmin = 0, valore1 = 0;
            string fine = "", nodo2 = "";
            string[] val = new string[] { "", "", "", "", "", "", "", "" };
            int c = 0, d = 0;
            int b = 0;
            int a = 0;
            string res = "";
            bool flag = true;
            string primo_sl = "";
            string tipo_input = "";
            
            List<string> l1 = new List<string>();
            List<string> l2 = new List<string>();

            string finput = "";

            finput = fileCDSxml_RisPO;



            // A missing file or an empty result table returns the array of eight empty strings, so
            // callers can't tell these cases from each other by the result alone.
            if (!File.Exists(finput))
            {
                MessageBox.Show("impossibile leggere il file " + finput);

                return val;

            }

            XmlTextReader a1 = new XmlTextReader(finput);


            string tmp_predir = "";
            XmlDocument xd = new XmlDocument();//definisco l'oggetto xml
            xd.XmlResolver = null;
            xd.Load(finput);//carico il file xml


            XmlNode x3;
            XmlNode x;
            XmlNode x2;
            XmlNode output_po1 = xd.SelectSingleNode("OUTPUT_PO");
            x2 = output_po1.SelectSingleNode("RisultatiGeneraliPO");
           
            XmlNodeList elenco = x2.SelectNodes("PUSHOVER");

            if (elenco.Count < 1)
            {
                str = "Attenzione! Nella stampa dei risultati generali pushover non è presente nessun dato.";
                str += "\n Verificare che la stampa contenga le tabelle dei risultati generali.";
                str += "\n\nNota: se è stata effettuata una analisi pushover e non compaiono le tabelle dei risultati nel file \n " +fileCDS_outputPO + " \n provare a ristampare solo i risultati generali analisi pushover da 'stampe risultati'";
                MessageBox.Show(str);


                return val;
            }

           
            l1.Clear();
            // With no limit state given, the list is taken from the first analysis only, in the
            // fixed order SLO, SLD, SLV, SLC, and is then used for every analysis.
            if (sl == "")
            {
                x3 = elenco[0].SelectSingleNode("SLO");
                if (x3 != null) l1.Add("SLO");
                x3 = elenco[0].SelectSingleNode("SLD");
                if (x3 != null) l1.Add("SLD");
                x3 = elenco[0].SelectSingleNode("SLV");
                if (x3 != null) l1.Add("SLV");
                x3 = elenco[0].SelectSingleNode("SLC");
                if (x3 != null) l1.Add("SLC");
            }
            else
            {
                l1.Add(sl);

            }

            sl = sl.ToUpper();
           
            string tmpsl = "";
            foreach (XmlNode nod in elenco)
            {

                // Tries the structure factor node first and falls back to the behaviour factor
                // node.
                x3 = nod.SelectSingleNode("Fattore_struttura");
                if (x3 == null)
                    x3 = nod.SelectSingleNode("Fattore_comportamento");

                fine = x3.InnerText;
                valore1 = func_converti_string_to_db(fine);
                // Zero serves as "not yet set", so the first factor read seeds the minimum. For
                // factors 2.5, 1.8 and 3.0 the result is 1.8.
                if (vmin == 0 || valore1 < vmin)
                    vmin = valore1;


                foreach (string sl1 in l1)
                {

                    // An exception for one limit state of one analysis, such as a missing node or
                    // unparsable text, shows a message and the scan goes on with the next limit
                    // state.
                    try
                    {
                        x2 = nod.SelectSingleNode(sl1);
                       
                        x = x2.SelectSingleNode("Pga_Pga");

                        fine = x.InnerText;
                        valore = func_converti_string_to_db(fine);

                      

                        // The minimum is taken over all analyses and limit states together. Strict
                        // < keeps the first occurrence on ties, and the analysis number, Pga_g and
                        // Pga_Pga_str are captured from that same node.
                        if (fmin == 0 || valore < fmin)
                        {
                            fmin = valore;
                            x3 = nod.SelectSingleNode("numero");
                            b = int.Parse(x3.InnerText);

                            x3 = x2.SelectSingleNode("Pga_g");
                            bmin = func_converti_string_to_db(x3.InnerText);

                            x3 = x2.SelectSingleNode("Pga_Pga_str");
                            nodo2 = x3.InnerText;


                            tmpsl = sl1;
                            
                        }

                    }
                    catch (Exception)
                    {
                        MessageBox.Show("Errore in fase di elaborazione dati stampe analisi pushover.\n Contattare l'assistenza tecnica a info@assistenza-tecnica.example inviando il file di stampe pushover utilizzato:\n cordine errore PO sintesi 01");

                    }   

                }
                
            }
            
            
            // Lists the limit states examined, each followed by a space, for example "SLD SLV ".
            str = "";
            foreach (string sl1 in l1)
            {
                str = str + sl1 + " ";
            }
           





            // The numbers are turned into text with the current culture's ToString, so the decimal
            // separator follows the system settings.
            val[0] = b.ToString();
            val[1] = bmin.ToString();
            val[2] = fmin.ToString();
            val[3] = vmin.ToString();

            val[4] = tmpsl;
            val[5] = elenco.Count.ToString();
            val[6] = str;
            val[7] = nodo2;


            return val;

        }

        /// <summary>
        /// ricava il coefficiente di sicurezza minimo delle verifiche sismiche SLU shell
        /// dai risultati delle verifiche murature
        /// </summary>
        /// <returns></returns>
        string[,] cerca_VerMuratura_minimi()
        {
            string str = "";



            // minValue starts at 10000, so a coefficient of 10000 or more is never recorded.
            double valore = 0, vmin = 0, bmin = 0, fmin = 0, minValue = 10000;
            string fine = "", nodo2 = "";
            // Result table of key/value pairs. Row 0 collects error notes, each starting with "|",
            // and here only row 1 (GlobSLUShell) gets a value. The other keys stay empty.
            string[,] res = { {"extra",""},{"GlobSLUShell",""},{"GlobSLDShell",""},{"StatFlessShell",""},{"StatPressFlessShell",""},{"SismOrtShell",""},
                            {"GlobSLUAste",""},{"GlobSLDAste",""},{"StatFlessAste",""},{"SismOrtAste",""} };
            string telaio = "", sezione = "", primo_sl = "";
            bool flag = true;
            List<string> l1 = new List<string>();
            List<string> l2 = new List<string>();
            string finput = "";


            finput = fileCDSxml_murature;


            if (!File.Exists(finput))
            {
                MessageBox.Show("impossibile leggere il file " + finput);
                return res;
            }



            string tmp_predir = "";
            XmlDocument xd = new XmlDocument();//definisco l'oggetto xml
            xd.XmlResolver = null;
            xd.Load(finput);//carico il file xml


            XmlNode x, x3, x4;
            XmlNodeList x2, x5, x6;
            
            
            XmlNode output_po1 = xd.SelectSingleNode("MURATURE");
           
           


            // A missing shell seismic check node is only noted in row 0, and the rest of the table
            // stays empty.
            XmlNode geologia = output_po1.SelectSingleNode("VERIFICA_SISMICA_SLU_shell");

            if (geologia == null )
            {
                res[0, 1] += "|manca il nodo VERIFICA_SISMICA_SLU_shell";
            }
            else
            {

                x2 = geologia.SelectNodes("telaio");
                foreach (XmlNode n in x2)
                {
                    telaio = (n.Attributes.GetNamedItem("numero").Value);

                    x5 = n.SelectNodes("sezione");
                    foreach (XmlNode s in x5)
                    {
                                              
                        x3 = s.SelectSingleNode("coeff_sic");
                        valore = func_converti_string_to_db(x3.InnerText);

                        // Looks for the lowest coeff_sic over every section of every frame. Strict
                        // < keeps the first section reaching the minimum. For frame 3, section 7
                        // with 1.25 the value is "Isic:1.25|telaio:3|sez:7".
                        if (valore < minValue )
                        {
                            minValue = valore;

                            x = s.SelectSingleNode("numero");
                            sezione = x.InnerText;
                            
                            res[1,1] = "Isic:" + minValue.ToString() + "|telaio:"+telaio +"|sez:"+ sezione;
                        }
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// elabora i dati di un'analisi pushover
        /// </summary>
        /// <param name="sl"> Valore indice opzionale pari a SLO, SLD, SLV, SLC; se vuoto vengono usati tutti quelli presenti</param>
        /// <returns></returns>
        List<string[]> cerca_PushOver_valori(string sl)
        {
            string str = "";



            double valore = 0, vmin = 0, bmin = 0, fmin = 0, valore1 = 0;
            string fine = "", nodo2 = "", risposta="";
            string[] val = new string[] { "", "", "", "", "", "", "", "" };
            int c = 0, d = 0;
            int b = 0;
            int a = 0;
            string res = "";
            bool flag = true;
            string primo_sl = "";

            XmlNode x3;
            XmlNode x;
            XmlNode x1;
            XmlNode x2;

            List<string> l1 = new List<string>();
            List<string[]> l2 = new List<string[]>();

            string finput = "";

                finput = fileCDSxml_RisPO;

          

            if (!File.Exists(finput))
            {
                MessageBox.Show("impossibile leggere il file " + finput);

                return null;

            }

            XmlTextReader a1 = new XmlTextReader(finput);


            string tmp_predir = "";
            XmlDocument xd = new XmlDocument();//definisco l'oggetto xml
            xd.XmlResolver = null;
            xd.Load(finput);//carico il file xml
           


            XmlNode output_po1 = xd.SelectSingleNode("OUTPUT_PO");
            x2 = output_po1.SelectSingleNode("RisultatiGeneraliPO");
            XmlNodeList elenco = x2.SelectNodes("PUSHOVER");
           


                if (elenco.Count ==0)
                {
                    str = "Attenzione! Nella stampa dei risultati generali pushover non è presente nessun dato.";
                    str += "\n Verificare che la stampa contenga le tabelle dei risultati generali.";
                    str += "\n\nNota: se è stata effettuata una analisi pushover e non compaiono le tabelle dei risultati nel file \n " + fileCDS_outputPO + " \n provare a ristampare solo i risultati generali analisi pushover da 'stampe risultati'";
                    MessageBox.Show(str);


                    return l2;
                }


            l1.Clear();
            
            // The limit states are chosen as in cerca_PushOver_minimi, from the first analysis in
            // the order SLO, SLD, SLV, SLC.
            if (sl == "")
            {
                x = elenco[0].SelectSingleNode("SLO");
                if (x != null) l1.Add("SLO");
                x = elenco[0].SelectSingleNode("SLD");
                if (x != null) l1.Add("SLD");
                x = elenco[0].SelectSingleNode("SLV");
                if (x != null) l1.Add("SLV");
                x = elenco[0].SelectSingleNode("SLC");
                if (x != null) l1.Add("SLC");
            }
            else
            {
                l1.Add(sl);

            }
           
           
            sl = sl.ToUpper();
            str = "";
            
            a= 0;
            l2.Clear();
            string[] rows = new string[2*l1.Count];
                
            
            foreach (XmlNode nod in elenco)
            {
                c = 0;
                 // A new array for every analysis, so no two rows in l2 share storage. Its size is
                 // 2 × number of limit states + 2. With SLD and SLV: {numero, Pga_g SLD, Pga_Pga
                 // SLD, Pga_g SLV, Pga_Pga SLV, description}.
                 rows = new string[2*l1.Count+2];
                 x1 = nod.SelectSingleNode("numero");
                 rows[c++] = x1.InnerText;
                foreach (string sl1 in l1)
                {
                   
                       
                        // No try block here, so an analysis lacking one of the listed limit states
                        // throws to the caller.
                        x2 = nod.SelectSingleNode(sl1);
                        x = x2.SelectSingleNode("Pga_g");
                        rows[c++]= x.InnerText;
                        x = x2.SelectSingleNode("Pga_Pga");
                        rows[c++] = x.InnerText;
                }
                // Description is "tipo - dir.angolo°". If tipo is absent but angolo exists, it
                // starts with " - dir.", and with neither it is empty.
                x1 = nod.SelectSingleNode("tipo");
                risposta="";
                if (x1 != null)
                    risposta = x1.InnerText;
                x1 = nod.SelectSingleNode("angolo");
                if (x1 != null)
                    risposta = risposta +" - dir."+ x1.InnerText+"°";
                rows[c++] = risposta;
                l2.Add(rows);
            }
            return l2;

        }
        

       void test_word()
        {
           
            
        }
        /// <summary>
        /// Converts an RTF printout into plain text: the RTF is loaded into RTB1 and the control's
        /// Text is written over filetxt. Returns false when the RTF is missing or can't be loaded.
        /// </summary>
        bool file_RTF_txt(string fileRTF, string filetxt)
        {

            object locker = new object();
            lock (locker)
            {


                // The text file is created with a single blank line if absent, so it exists even
                // when the conversion stops early.
                if (!File.Exists(filetxt))
                {
                    using (StreamWriter sw2 = System.IO.File.CreateText(filetxt))
                    {
                        sw2.WriteLine("");
                        sw2.Close();
                        sw2.Dispose();
                    }

                }

                bool risultato = false;
                if (!File.Exists(fileRTF))
                {
                    //si tratta di un output da Design Dat che ancora non è stato creato
                    return false;

                }
                string sTemp = "";

           
                if (fileRTF == "" || !File.Exists(fileRTF))
                {



                    openFileDialog1.Filter = "RTF(*.rtf)|*.rtf";
                    openFileDialog1.ShowDialog();
                    openFileDialog1.FileName = "";

                    fileRTF = openFileDialog1.FileName;
                    if (fileRTF == "") return false;
                }

                if (!File.Exists(fileRTF))
                {
                    MessageBox.Show("File RTF " + fileRTF + " inesistente!"); 
                    return false;

                }

                try
                {

                    this.Cursor = Cursors.WaitCursor;
                    // LoadFile with only a path expects RTF content. A load failure, such as the
                    // file being open in another program, shows a message and returns false, and
                    // finally restores the cursor in every case.
                    RTB1.LoadFile(fileRTF);
                    risultato = true;
                }
                catch (Exception ez)
                {


                    MessageBox.Show("Attenzione! non è possibile caricare il file di stampe CDS. \n Chiudere il file (se aperto da un'altra applicazione) e riprovare");
                    return false;

                   
                }
                finally
                {
                    this.Cursor = Cursors.Default;

                }

               using (StreamReader sr2 = new StreamReader(filetxt))
                {
                 
                    sr2.Close();
                    sr2.Dispose();
                }

                try
                {
                    this.Cursor = Cursors.WaitCursor;
                    // false as the second argument overwrites filetxt instead of appending, so the
                    // text file always holds only the latest conversion.
                    using (StreamWriter sw1 = new StreamWriter(filetxt, false))
                    {
                        sw1.Write(RTB1.Text);

                        sw1.Close();
                        sw1.Dispose();
                    }
                    this.Cursor = Cursors.Default;
                    risultato = true;
                }

                catch (Exception es)
                {

                    MessageBox.Show(es.Message);
                }
                finally
                {
                    this.Cursor = Cursors.Default;

                }



                return risultato;
            }//fine lock

        }
        
    }
}
