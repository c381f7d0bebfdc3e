/*
 * Reads the project data XML file and applies it in two ways. leggi_dati_setting copies project
 * descriptions, analysis choices, the existing-state section and per-report page settings into
 * Progetto and the six report objects. relazioni_genera walks a fixed list of report codes; for
 * each selected one it finds or adds the report in Relazioni, sets its template file, title,
 * headers and starting page, and hands it to relazioni_imposta. Both methods load
 * fileXML_DatiProgetto again on every call and take the document's last top-level node as the
 * project root, with a Relazioni or RELAZIONI element under it whose genera attribute lists the
 * reports to produce. The remaining methods open the web and materials forms or show a report,
 * chapter or subchapter by reading the report's own XmlFile, so a report must already be in
 * Relazioni with XmlFile set, as relazioni_genera leaves it, before they can show anything.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using Microsoft.Office.Interop.Word;

namespace briraDor
{
	public partial class frmMain : Form
	{
        /// <summary>
        /// Generates the report named by its code, such as RM, or every report when relazione is
        /// empty. With warning set, the user must first confirm that regeneration discards changes,
        /// and Cancel returns before anything is read. A code is processed when it matches the
        /// request and appears in the genera attribute. Missing project data ends the method,
        /// either silently or with a message. A missing per-report section also stops every report
        /// after it in the list.
        /// </summary>
        void relazioni_genera(string relazione, bool warning)
        {
            string mesg = "";
            if (warning)
            {
                mesg = "Attenzione! Con la generazione della relazione " + relazione.ToUpper();
                // An empty relazione means all reports, so the plural wording replaces the
                // sentence naming one report; both end with the same warning about lost edits.
                if (relazione == "") mesg = "Attenzione! Con la generazione delle relazioni";
                mesg += " tutte le modifiche già apportate andranno perdute.\n";
                DialogResult dr = System.Windows.Forms.MessageBox.Show(mesg, "generazione relazioni", MessageBoxButtons.OKCancel);
                if (dr == DialogResult.Cancel) return;


                // This message only informs and offers no cancel. It appears when the tabulation
                // report TC is requested alone or as part of all reports, and says that only its
                // structure with the paragraph summary is produced.
                if (relazione == "" || relazione.ToUpper() == "TC")
                {
                    mesg = "Attenzione! Date le dimensioni delle relazioni di calcolo \n per la Relazione Tabulati di Calcolo verrà generata ";
                    mesg += "solo la struttura con il sommario dei paragrafi.\n";
                    System.Windows.Forms.MessageBox.Show(mesg);
                }
            }


            //apertura file XML e lettura nodi

            XmlDocument xXML = new XmlDocument();
            XmlNode xNode;
            XmlNode xRel;
            if (File.Exists(fileXML_DatiProgetto))
            {
                xXML.Load(fileXML_DatiProgetto);
                // The last top-level child is used so that a leading XML declaration or comment is
                // skipped; its name is then selected again from the document to obtain the root
                // element.
                xNode = xXML.SelectSingleNode(xXML.ChildNodes[xXML.ChildNodes.Count - 1].Name);
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Attenzione! Impossibile leggere i dati del progetto. \n Err R45c");
                return;
            }
            if (xNode == null) { System.Windows.Forms.MessageBox.Show("Attenzione! File dei dati del progetto non corretto. \n Err R45d"); return; }

            XmlNode xRoot = xNode;
            // Mixed-case Relazioni is tried before all-caps RELAZIONI, and the first one found is
            // used.
            xNode = xRoot.SelectSingleNode("Relazioni"); if (xNode == null) xNode = xRoot.SelectSingleNode("RELAZIONI");
            // When neither element exists, an empty Relazioni element is added to the in-memory
            // document only, since nothing here saves it. The genera check below then returns,
            // because the new element has no attributes.
            if (xNode == null) { xNode = xXML.CreateElement("Relazioni"); xRoot.AppendChild(xNode); }
            if (xNode == null) { System.Windows.Forms.MessageBox.Show("Attenzione! File dei dati del progetto non corretto. \n Err R45e"); return; }

            string Relazioni_genera_v = "";
            // Both genera and anteoperam must be present. Without either one, the method returns
            // with no message and no report is generated.
            if (xNode.Attributes.GetNamedItem("genera") == null) return;
            Relazioni_genera_v = xNode.Attributes.GetNamedItem("genera").Value;

            string Relazioni_anteoperam_v = "";
            if (xNode.Attributes.GetNamedItem("anteoperam") == null) return;
            Relazioni_anteoperam_v = xNode.Attributes.GetNamedItem("anteoperam").Value;

            // CDP, CDF and NodMet are each an optional first|second pair split on '|'. Defaults
            // are "0" and "", and a value without '|' fills only the first slot: "3|2.1" gives {
            // "3", "2.1" }, while "3" gives { "3", "" }.
            string[] kdp = { "0", "" }; //capitolo, paragrafo

            if (xNode.Attributes.GetNamedItem("CDP") != null)
            {
                string nodeCDP = xNode.Attributes.GetNamedItem("CDP").Value;
                kdp[0] = nodeCDP.Split('|')[0];
                if (nodeCDP.Split('|').Length > 1) kdp[1] = nodeCDP.Split('|')[1];
            }
            string[] ktd = { "0", "" }; //capitolo, tab

            if (xNode.Attributes.GetNamedItem("CDF") != null)
            {
                string nodeCDF = xNode.Attributes.GetNamedItem("CDF").Value;
                ktd[0] = nodeCDF.Split('|')[0];
                if (nodeCDF.Split('|').Length > 1) ktd[1] = nodeCDF.Split('|')[1];
            }
            string[] knod = { "0", "" }; //capitolo, tab

            if (xNode.Attributes.GetNamedItem("NodMet") != null)
            {
                string nodeCDF = xNode.Attributes.GetNamedItem("NodMet").Value;
                knod[0] = nodeCDF.Split('|')[0];
                if (nodeCDF.Split('|').Length > 1) knod[1] = nodeCDF.Split('|')[1];
            }

            //se nel file di progetto è perisente RCDS lo cambia con TC
            Relazioni_genera_v = Relazioni_genera_v.Replace("RCDS", "TC");

            string result;
            // This is the order in which reports are produced when all are requested. RCDS in
            // genera was rewritten to TC just above, so a project that lists RCDS still selects
            // TC. Matching uses Contains, so genera can be any delimited list, e.g. "RTI|RM|TC"
            // selects RTI, RM and TC.
            string[] relazioni = { "RTI", "RM", "TC", "RGF", "R102" , "R8"};
            clRelazione progetto_rel = new clRelazione();
            for (int r = 0; r < relazioni.Length; r++)
            {
                result = relazioni[r];
                // The request is upper-cased before the comparison, so "rm" selects RM. An empty
                // request accepts every code that genera contains.
                if ((result == relazione.ToUpper() || relazione == "") && Relazioni_genera_v.Contains(result))
                {
                    //carica la relazione
                    progetto_rel = new clRelazione();
                    
                    // An existing entry with the same nome is reused and keeps its numero. A new
                    // entry is numbered after the current count and appended; for example, with
                    // two entries already in Relazioni it gets numero 3.
                    progetto_rel = Relazioni.Find(delegate(clRelazione rel) { return (rel.nome == result); });
                    if (progetto_rel == null)
                    {
                        progetto_rel = new clRelazione();
                        progetto_rel.nome = result;
                        progetto_rel.numero = Relazioni.Count + 1;
                        Relazioni.Add(progetto_rel);
                    }

                    //cerca la sezione del file xml dalla quale leggere i parametri progetto
                    xRel = xNode.SelectSingleNode(result);
                    // TC data may be stored under an RCDS element, which is tried only when no TC
                    // element exists.
                    if (result == "TC" && xRel == null) xRel = xNode.SelectSingleNode("RCDS");
                    // A missing section shows a message and returns from the whole method, so
                    // codes later in the list are not processed either.
                    if (xRel == null) {
                        System.Windows.Forms.MessageBox.Show("Attenzione! mancano i dati di progetto della relazione " + result);
                        return;
                    }

                    //determina il nome della relazione e il tempalte
                    string rel_titolo = result;
                    // Each code gets its template XmlFile and a default title. The default title
                    // is replaced by the section's titolo attribute when that attribute is
                    // present.
                    switch (result)
                    {
                        case "RTI":
                            progetto_rel.XmlFile = Relazione_Xml_RTI;
                            rel_titolo = "RELAZIONE TECNICO ILLUSTRATIVA E DICHIARAZIONE CONGIUNTA";
                            break;
                        case "RM":
                            progetto_rel.XmlFile = Relazione_Xml_RM;
                            rel_titolo = "RELAZIONE SUI MATERIALI";
                            break;
                        case "TC":
                            progetto_rel.XmlFile = Relazione_Xml_RCDS;
                            rel_titolo = "TABULATI DI CALCOLO";
                            break;
                        case "RGF":
                            progetto_rel.XmlFile = Relazione_Xml_RGF;
                            rel_titolo = "RELAZIONE GEOTECNICA E DELLE FONDAZIONI";
                            break;
                        case "R102":
                            progetto_rel.XmlFile = Relazione_Xml_R102;
                            rel_titolo = "RELAZIONE 10.2";
                            break;
                        case "R8":
                            progetto_rel.XmlFile = Relazione_Xml_R8;
                            // The R8 title includes the active norm name, so Progetto.Norma must
                            // be a valid index into Progetto.Norme.
                            rel_titolo = "RELAZIONE SULLA STRUTTURA ESISTENTE (cap. 8 " + Progetto.Norme[Progetto.Norma] + ")" ;
                            break;
                    }
                    //legge il titolo della relazione dal files di progetto
                    {
                        if (xRel.Attributes.GetNamedItem("titolo") != null) rel_titolo = xRel.Attributes.GetNamedItem("titolo").Value;
                        progetto_rel.titolo = rel_titolo;

                        // Header slot 1 receives the report code and slot 0 the project's short
                        // description, so stampa_header needs at least two entries; footer slot 0
                        // is cleared.
                        progetto_rel.stampa_header[1] = result; //riporta su secondo sotto-header il nome della relazione
                        progetto_rel.stampa_header[0] = Progetto.descrizione_sintetica;
                        progetto_rel.stampa_footer[0] = ("");

                        // The starting page number defaults to "1" when NpagIn is absent. A value
                        // that doesn't parse as an integer is ignored, and stampa_num_pagin keeps
                        // whatever it already held.
                        string mpi = "1";
                        if (xRel.Attributes.GetNamedItem("NpagIn") != null) mpi = xRel.Attributes.GetNamedItem("NpagIn").Value;
                        try
                        {
                            progetto_rel.stampa_num_pagin = int.Parse(mpi);
                        }
                        catch
                        {

                        }

                        // An exception from relazioni_imposta is shown together with the report
                        // code, and the loop goes on to the next code; this differs from the
                        // missing-section case above, which ends the method.
                        try
                        {
                            relazioni_imposta(result);
                        }
                        catch(Exception ex)
                        {
                            System.Windows.Forms.MessageBox.Show("Impossibile generare la relazione: " + result + "\n" + ex.Message);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Loads project settings from the project XML into Progetto and into the six report
        /// objects RTI, RM, RGF, RCDS, R8 and R102. Every element and attribute is optional and is
        /// applied only when found, so anything absent from the file keeps its current value.
        /// Integers that fail to parse keep their previous value, some with a message. A changed
        /// CDS directory triggers a reload of its data. The per-report page settings are skipped
        /// when the project has no Relazioni section.
        /// </summary>
        void leggi_dati_setting()
        {
            string str = "";
            string mesg = "";
            int num = 0;
            XmlDocument xXML = new XmlDocument();
            XmlNode xNode;
            if (File.Exists(fileXML_DatiProgetto))
            {
                xXML.Load(fileXML_DatiProgetto);
                xNode = xXML.SelectSingleNode(xXML.ChildNodes[xXML.ChildNodes.Count - 1].Name);
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Attenzione! Impossibile leggere i dati del progetto. \n Err R45b");
                return;
            }
            
            // Without a root node, nothing is changed and no message is shown.
            if (xNode == null) return;
            XmlNode xProg = xNode.SelectSingleNode("Descrizione_sintetica");
            if (xProg != null)
            {
                str = xProg.InnerText;
                Progetto.descrizione_sintetica = str;
            }

            xProg = xNode.SelectSingleNode("Descrizione");
            if (xProg != null) Progetto.descrizione = xProg.InnerText;

            xProg = xNode.SelectSingleNode("Progettista1");
            if (xProg != null) Progetto.nome_progettista_1 = xProg.InnerText;

            xProg = xNode.SelectSingleNode("Progettista2");
            if (xProg != null) Progetto.nome_progettista_2 = xProg.InnerText;

            xProg = xNode.SelectSingleNode("Committente");
            if (xProg != null) Progetto.nome_committente = xProg.InnerText;

            xProg = xNode.SelectSingleNode("Geologo");
            if (xProg != null) Progetto.nome_geologo = xProg.InnerText;
            
            // Norma is reset to 0 before reading, so a project without a Norma element ends with
            // norm 0 instead of keeping the value set by an earlier load.
            Progetto.Norma = 0;
            xProg = xNode.SelectSingleNode("Norma");
            if (xProg != null)  Progetto.Norma = clFunctionGen.func_converti_string_to_int(xProg.InnerText);
            

            // An unparseable Progetto_Tipo keeps the previous type and shows a message; the
            // miglioramento attribute is still read afterwards.
            xProg = xNode.SelectSingleNode("Progetto_Tipo");
            if (xProg != null)
            {
                try
                {
                    num = int.Parse(xProg.InnerText);
                    Progetto.Progetto_Tipo = num;
                }
                catch(Exception ex)
                { System.Windows.Forms.MessageBox.Show("Impossibile impostare il tipo di progetto selezionato.\n Err. 254. Verrà mantenuta la scelta precedente"); }

                if (xProg.Attributes.GetNamedItem("miglioramento") != null)
                {

                    str = xProg.Attributes.GetNamedItem("miglioramento").Value;
                    try
                    {
                        // The improvement limit is converted from text with
                        // func_converti_string_to_db, and any exception from that conversion falls
                        // to the catch below.
                        Progetto.Progetto_LimiteMiglioramento = func_converti_string_to_db(str);
                    }
                    catch
                    {
                        // When the limit can't be converted, it becomes 1 only if the current
                        // project type's name contains "miglioram"; for any other type the
                        // previous limit stays. The check uses Progetto_Tipo as it stands after
                        // the parse above, which is the old type if that parse failed, and
                        // Progetto_Tipo must index Progetto_Tipi.
                        if (Progetto.Progetto_Tipi[Progetto.Progetto_Tipo].Contains("miglioram"))
                        {
                            System.Windows.Forms.MessageBox.Show("Attenzione! il livello di miglioramento indicato non è corretto.\n Verrà assunto il valore 1 (adeguamento)");
                            Progetto.Progetto_LimiteMiglioramento = 1;
                        }
                    }
                }
            }

            // Follows the same pattern as the project type: if parsing fails, the previous
            // analysis type is kept and a message is shown.
            xProg = xNode.SelectSingleNode("Calcolo_TipoAnalisi");
            if (xProg != null)
            {
                try
                {
                    num = int.Parse(xProg.InnerText);
                    Progetto.Calcolo_TipoAnalisi = num;
                }
                catch (Exception ex)
                { System.Windows.Forms.MessageBox.Show("Impossibile impostare il tipo di analisi selezionato.\n Err. 254. Verrà mantenuta la scelta precedente"); }
            }

            // If parsing fails here, the previous seismic-resistant system value is kept without
            // any message.
            xProg = xNode.SelectSingleNode("Progetto_SistemaSismoResistente");
            if (xProg != null)
            {
                try
                {
                    num = int.Parse(xProg.InnerText);
                    Progetto.Progetto_SistemaSismoResistente = num;
                }
                catch (Exception ex)
                { }
            }

            xProg = xNode.SelectSingleNode("DirPrjCDS");
            if (xProg != null)
            {
                str = xProg.InnerText;
                // The reload runs only when the stored directory differs from the current
                // DirPrjCDS, so reading an unchanged project again doesn't reload. Both
                // Progetto.dirCDS and DirPrjCDS are updated before file_leggi_dirCDS and
                // file_carica_daCDS are called.
                if (str != DirPrjCDS)
                {
                    
                    Progetto.dirCDS = str;
                    DirPrjCDS = str;
                    file_leggi_dirCDS();
                    file_carica_daCDS("",false);

                }
            }

            str = "";
            // This is a second pass over Norma. Text that is exactly "1" or "0" sets it directly;
            // any other text leaves the value already produced by func_converti_string_to_int.
            xProg = xNode.SelectSingleNode("Norma");
            if (xProg != null)
            {
                str = xProg.InnerText;
                if (str == "1") Progetto.Norma = 1;
                if (str == "0") Progetto.Norma = 0;
            }

            str = "";
            xProg = xNode.SelectSingleNode("Esistente_anteoperam");
            num = Progetto.Anteoperam_Tipo;
            if (xProg != null)
            {
                // AO_Is indexes 0 to 3 hold the Is_SLO, Is_SLD, Is_SLV and Is_SLC attributes as
                // strings, and each is set only when its attribute exists.
                if (xProg.Attributes.GetNamedItem("Is_SLO") != null) Progetto.AO_Is[0] = xProg.Attributes.GetNamedItem("Is_SLO").Value;
                if (xProg.Attributes.GetNamedItem("Is_SLD") != null) Progetto.AO_Is[1] = xProg.Attributes.GetNamedItem("Is_SLD").Value;
                if (xProg.Attributes.GetNamedItem("Is_SLV") != null) Progetto.AO_Is[2] = xProg.Attributes.GetNamedItem("Is_SLV").Value;
                if (xProg.Attributes.GetNamedItem("Is_SLC") != null) Progetto.AO_Is[3] = xProg.Attributes.GetNamedItem("Is_SLC").Value;

                str = xProg.InnerText;
                // The element's text is matched exactly against every name in Anteoperam_Tipi, and
                // the matching index becomes Anteoperam_Tipo. With no match the type is unchanged;
                // if a name appears twice, the last match wins.
                num=0;
                for(;num<Progetto.Anteoperam_Tipi.Length;num++){
                    if(str==Progetto.Anteoperam_Tipi[num]) Progetto.Anteoperam_Tipo = num;
                }
                // Each file-path attribute of the existing-state section overwrites its Progetto
                // field only when present, and absent attributes keep the earlier paths.
                if (xProg.Attributes.GetNamedItem("FileAOKipRel") != null) Progetto.fileMelriTor_anteoperam = xProg.Attributes.GetNamedItem("FileAOKipRel").Value;
                if (xProg.Attributes.GetNamedItem("FileAOMecc") != null) Progetto.fileMeccanismi_anteoperam = xProg.Attributes.GetNamedItem("FileAOMecc").Value;
                if (xProg.Attributes.GetNamedItem("FileAOMeccTabulati") != null) Progetto.fileMeccanismi_anteoperamTabulati = xProg.Attributes.GetNamedItem("FileAOMeccTabulati").Value;
                if (xProg.Attributes.GetNamedItem("FileAOMeccTabulatiStampa") != null) Progetto.fileMeccanismi_anteoperamTabulatiStampa = xProg.Attributes.GetNamedItem("FileAOMeccTabulatiStampa").Value;
                if (xProg.Attributes.GetNamedItem("FileAOExt") != null) Progetto.fileExt_anteoperam = xProg.Attributes.GetNamedItem("FileAOExt").Value;

            }
           //cerca la sezione del file xml dalla quale leggere i parametri progetto

                XmlNode xRel = xNode.SelectSingleNode("Relazioni");
                // Uses the same two spellings as in relazioni_genera, but here a missing section
                // is not created.
                if (xRel == null) xRel = xNode.SelectSingleNode("RELAZIONI");
                if (xRel != null)
                {
                    if (xRel.Attributes.GetNamedItem("genera") != null)
                    {
                        
                        str = xRel.Attributes.GetNamedItem("genera").Value;
                        // All six flags are cleared and then set by substring match, so every
                        // report not named in genera is turned off. Either TC or RCDS enables the
                        // RCDS report. When genera is missing, the flags keep their earlier
                        // values.
                        RTI.genera = false;
                        RM.genera = false;
                        RGF.genera = false;
                        R102.genera = false;
                        RCDS.genera = false;
                        R8.genera = false;
                        if (str.Contains("RTI")) RTI.genera = true;
                        if (str.Contains("RM")) RM.genera = true;
                        if (str.Contains("RGF")) RGF.genera = true;
                        if (str.Contains("R102")) R102.genera = true;
                        if (str.Contains("R8")) R8.genera = true;
                        if (str.Contains("TC") || str.Contains("RCDS")) RCDS.genera = true;

                    }
                }
                // Without a Relazioni section the per-report settings below are skipped, while the
                // project settings above have already been applied.
                if (xRel == null) return;

                // Every report has the same block: the titolo, NpagIn, margini, header and footer
                // attributes of its element, each applied only when present.
                xProg = xRel.SelectSingleNode("RTI");
                if (xProg != null)
                {
                    //impostazioni di stampa pagina
                    if (xProg.Attributes.GetNamedItem("titolo") != null) RTI.titolo = xProg.Attributes.GetNamedItem("titolo").Value;

                    // An NpagIn value that doesn't parse is ignored, and the starting page number
                    // stays as it was.
                    if (xProg.Attributes.GetNamedItem("NpagIn") != null)
                    {
                        try
                        {
                            RTI.stampa_num_pagin = int.Parse(xProg.Attributes.GetNamedItem("NpagIn").Value);

                        }
                        catch
                        { }

                    }
                    if (xProg.Attributes.GetNamedItem("margini") != null)
                    {
                        str = xProg.Attributes.GetNamedItem("margini").Value;
                        // margini needs at least four '|'-separated integers; for example,
                        // "20|20|25|15" fills stampa_margini[0..3]. Pieces after the fourth are
                        // ignored, and fewer than four change nothing.
                        string[] margine = str.Split('|');
                        //margine = (aa)(aa-dx)|(aa)(aa-sx)|(aa)(aa-hi)|(aa)(aa-lo)
                        if (margine.Length > 3)
                        {
                            try
                            {
                                
                                // Values are assigned one at a time, so a piece that doesn't parse
                                // stops the rest while earlier ones stay set; for example,
                                // "20|x|25|15" changes only index 0.
                                RTI.stampa_margini[0] = int.Parse(margine[0]);
                                RTI.stampa_margini[1] = int.Parse(margine[1]);
                                RTI.stampa_margini[2] = int.Parse(margine[2]);
                                RTI.stampa_margini[3] = int.Parse(margine[3]);
                              
                            }
                            catch
                            { }
                        }
                    }
                    if (xProg.Attributes.GetNamedItem("header") != null)
                    {
                        str = xProg.Attributes.GetNamedItem("header").Value;
                        string[] mArray = str.Split('|');
                        // Copies no more pieces than the header array holds. With a two-slot
                        // header, "A|B|C" sets A and B, while "A" alone leaves slot 1 as it was.
                        for (num = 0; num < Math.Min(mArray.Length, RTI.stampa_header.Length); num++)
                        {
                            RTI.stampa_header[num] = mArray[num];
                        }
                    }
                    if (xProg.Attributes.GetNamedItem("footer") != null)
                    {
                        str = xProg.Attributes.GetNamedItem("footer").Value;
                        string[] mArray = str.Split('|');
                        // The footer follows the same rule as the header: extra pieces are
                        // dropped, and missing ones leave their slots unchanged.
                        for (num = 0; num < Math.Min(mArray.Length, RTI.stampa_footer.Length); num++)
                        {
                            RTI.stampa_footer[num] = mArray[num];
                        }
                    }
                }

                // Applies the same settings to RM as to RTI, with the same partial-update
                // behaviour for margins.
                xProg = xRel.SelectSingleNode("RM");
                if (xProg !=null)
                {
                    //impostazioni di stampa pagina
                    if (xProg.Attributes.GetNamedItem("titolo") != null) RM.titolo = xProg.Attributes.GetNamedItem("titolo").Value;

                    if (xProg.Attributes.GetNamedItem("NpagIn") != null)
                    {
                        try
                        {
                            RM.stampa_num_pagin = int.Parse(xProg.Attributes.GetNamedItem("NpagIn").Value);

                        }
                        catch
                        { }

                    }
                    if (xProg.Attributes.GetNamedItem("margini") != null)
                    {
                        str = xProg.Attributes.GetNamedItem("margini").Value;
                        string[] margine = str.Split('|');
                        //margine = (aa)(aa-dx)|(aa)(aa-sx)|(aa)(aa-hi)|(aa)(aa-lo)
                        if (margine.Length > 3)
                        {
                            try
                            {
                                RM.stampa_margini[0] = int.Parse(margine[0]);
                                RM.stampa_margini[1] = int.Parse(margine[1]);
                                RM.stampa_margini[2] = int.Parse(margine[2]);
                                RM.stampa_margini[3] = int.Parse(margine[3]);
                            }
                            catch
                            { }
                        }
                    }
                    if (xProg.Attributes.GetNamedItem("header") != null)
                    {
                        str = xProg.Attributes.GetNamedItem("header").Value;
                        string[] mArray = str.Split('|');
                        for (num = 0; num < Math.Min(mArray.Length, RM.stampa_header.Length); num++)
                        {
                            RM.stampa_header[num] = mArray[num];
                        }
                    }
                    if (xProg.Attributes.GetNamedItem("footer") != null)
                    {
                        str = xProg.Attributes.GetNamedItem("footer").Value;
                        string[] mArray = str.Split('|');
                        for (num = 0; num < Math.Min(mArray.Length, RM.stampa_footer.Length); num++)
                        {
                            RM.stampa_footer[num] = mArray[num];
                        }
                    }
                }
                // Applies the same settings to RGF as to RTI.
                xProg = xRel.SelectSingleNode("RGF");
                if (xProg != null)
                {
                    //impostazioni di stampa pagina
                    if (xProg.Attributes.GetNamedItem("titolo") != null) RGF.titolo = xProg.Attributes.GetNamedItem("titolo").Value;

                    if (xProg.Attributes.GetNamedItem("NpagIn") != null)
                    {
                        try
                        {
                            RGF.stampa_num_pagin = int.Parse(xProg.Attributes.GetNamedItem("NpagIn").Value);

                        }
                        catch
                        { }

                    }
                    if (xProg.Attributes.GetNamedItem("margini") != null)
                    {
                        str = xProg.Attributes.GetNamedItem("margini").Value;
                        string[] margine = str.Split('|');
                        //margine = (aa)(aa-dx)|(aa)(aa-sx)|(aa)(aa-hi)|(aa)(aa-lo)
                        if (margine.Length > 3)
                        {
                            try
                            {
                                RGF.stampa_margini[0] = int.Parse(margine[0]);
                                RGF.stampa_margini[1] = int.Parse(margine[1]);
                                RGF.stampa_margini[2] = int.Parse(margine[2]);
                                RGF.stampa_margini[3] = int.Parse(margine[3]);
                            }
                            catch
                            { }
                        }
                    }
                    if (xProg.Attributes.GetNamedItem("header") != null)
                    {
                        str = xProg.Attributes.GetNamedItem("header").Value;
                        string[] mArray = str.Split('|');
                        for (num = 0; num < Math.Min(mArray.Length, RGF.stampa_header.Length); num++)
                        {
                            RGF.stampa_header[num] = mArray[num];
                        }
                    }
                    if (xProg.Attributes.GetNamedItem("footer") != null)
                    {
                        str = xProg.Attributes.GetNamedItem("footer").Value;
                        string[] mArray = str.Split('|');
                        for (num = 0; num < Math.Min(mArray.Length, RGF.stampa_footer.Length); num++)
                        {
                            RGF.stampa_footer[num] = mArray[num];
                        }
                    }
                }
                // Only an element named TC is read here, and its values go to the RCDS report
                // object.
                xProg = xRel.SelectSingleNode("TC");
                if (xProg != null)
                {
                    //impostazioni di stampa pagina
                    if (xProg.Attributes.GetNamedItem("titolo") != null) RCDS.titolo = xProg.Attributes.GetNamedItem("titolo").Value;

                    if (xProg.Attributes.GetNamedItem("NpagIn") != null)
                    {
                        try
                        {
                            RCDS.stampa_num_pagin = int.Parse(xProg.Attributes.GetNamedItem("NpagIn").Value);

                        }
                        catch
                        { }

                    }
                    if (xProg.Attributes.GetNamedItem("margini") != null)
                    {
                        str = xProg.Attributes.GetNamedItem("margini").Value;
                        string[] margine = str.Split('|');
                        //margine = (aa)(aa-dx)|(aa)(aa-sx)|(aa)(aa-hi)|(aa)(aa-lo)
                        if (margine.Length > 3)
                        {
                            try
                            {
                                RCDS.stampa_margini[0] = int.Parse(margine[0]);
                                RCDS.stampa_margini[1] = int.Parse(margine[1]);
                                RCDS.stampa_margini[2] = int.Parse(margine[2]);
                                RCDS.stampa_margini[3] = int.Parse(margine[3]);
                            }
                            catch
                            { }
                        }
                    }
                    if (xProg.Attributes.GetNamedItem("header") != null)
                    {
                        str = xProg.Attributes.GetNamedItem("header").Value;
                        string[] mArray = str.Split('|');
                        for (num = 0; num < Math.Min(mArray.Length, RCDS.stampa_header.Length); num++)
                        {
                            RCDS.stampa_header[num] = mArray[num];
                        }
                    }
                    if (xProg.Attributes.GetNamedItem("footer") != null)
                    {
                        str = xProg.Attributes.GetNamedItem("footer").Value;
                        string[] mArray = str.Split('|');
                        for (num = 0; num < Math.Min(mArray.Length, RCDS.stampa_footer.Length); num++)
                        {
                            RCDS.stampa_footer[num] = mArray[num];
                        }
                    }
                }

                // Applies the same settings to R8 as to RTI.
                xProg = xRel.SelectSingleNode("R8");
                if (xProg != null)
                {
                    //impostazioni di stampa pagina
                    if (xProg.Attributes.GetNamedItem("titolo") != null) R8.titolo = xProg.Attributes.GetNamedItem("titolo").Value;

                    if (xProg.Attributes.GetNamedItem("NpagIn") != null)
                    {
                        try
                        {
                            R8.stampa_num_pagin = int.Parse(xProg.Attributes.GetNamedItem("NpagIn").Value);

                        }
                        catch
                        { }

                    }
                    if (xProg.Attributes.GetNamedItem("margini") != null)
                    {
                        str = xProg.Attributes.GetNamedItem("margini").Value;
                        string[] margine = str.Split('|');
                        //margine = (aa)(aa-dx)|(aa)(aa-sx)|(aa)(aa-hi)|(aa)(aa-lo)
                        if (margine.Length > 3)
                        {
                            try
                            {
                                R8.stampa_margini[0] = int.Parse(margine[0]);
                                R8.stampa_margini[1] = int.Parse(margine[1]);
                                R8.stampa_margini[2] = int.Parse(margine[2]);
                                R8.stampa_margini[3] = int.Parse(margine[3]);
                            }
                            catch
                            { }
                        }
                    }
                    if (xProg.Attributes.GetNamedItem("header") != null)
                    {
                        str = xProg.Attributes.GetNamedItem("header").Value;
                        string[] mArray = str.Split('|');
                        for (num = 0; num < Math.Min(mArray.Length, R8.stampa_header.Length); num++)
                        {
                            R8.stampa_header[num] = mArray[num];
                        }
                    }
                    if (xProg.Attributes.GetNamedItem("footer") != null)
                    {
                        str = xProg.Attributes.GetNamedItem("footer").Value;
                        string[] mArray = str.Split('|');
                        for (num = 0; num < Math.Min(mArray.Length, R8.stampa_footer.Length); num++)
                        {
                            R8.stampa_footer[num] = mArray[num];
                        }
                    }
                }

                // Applies the same settings to R102 as to RTI; this is the last block, and the
                // method ends after it.
                xProg = xRel.SelectSingleNode("R102");
                if (xProg != null)
                {
                    //impostazioni di stampa pagina
                    if (xProg.Attributes.GetNamedItem("titolo") != null) R102.titolo = xProg.Attributes.GetNamedItem("titolo").Value;

                    if (xProg.Attributes.GetNamedItem("NpagIn") != null)
                    {
                        try
                        {
                            R102.stampa_num_pagin = int.Parse(xProg.Attributes.GetNamedItem("NpagIn").Value);

                        }
                        catch
                        { }

                    }
                    if (xProg.Attributes.GetNamedItem("margini") != null)
                    {
                        str = xProg.Attributes.GetNamedItem("margini").Value;
                        string[] margine = str.Split('|');
                        //margine = (aa)(aa-dx)|(aa)(aa-sx)|(aa)(aa-hi)|(aa)(aa-lo)
                        if (margine.Length > 3)
                        {
                            try
                            {
                                R102.stampa_margini[0] = int.Parse(margine[0]);
                                R102.stampa_margini[1] = int.Parse(margine[1]);
                                R102.stampa_margini[2] = int.Parse(margine[2]);
                                R102.stampa_margini[3] = int.Parse(margine[3]);
                            }
                            catch
                            { }
                        }
                    }
                    if (xProg.Attributes.GetNamedItem("header") != null)
                    {
                        str = xProg.Attributes.GetNamedItem("header").Value;
                        string[] mArray = str.Split('|');
                        for (num = 0; num < Math.Min(mArray.Length, R102.stampa_header.Length); num++)
                        {
                            R102.stampa_header[num] = mArray[num];
                        }
                    }
                    if (xProg.Attributes.GetNamedItem("footer") != null)
                    {
                        str = xProg.Attributes.GetNamedItem("footer").Value;
                        string[] mArray = str.Split('|');
                        for (num = 0; num < Math.Min(mArray.Length, R102.stampa_footer.Length); num++)
                        {
                            R102.stampa_footer[num] = mArray[num];
                        }
                    }
                }
        }

        /// <summary>
        /// Opens a new non-modal frmWeb with the given modo; each call creates a separate window.
        /// </summary>
        void apri_formErb(string modo)
        {
            frmWeb fwb = new frmWeb();
            fwb.modo = modo;
            fwb.Show();
        }

        
        /// <summary>
        /// Creates frmMateriali, connects its CommunicateEvent to ComminicateFrm, sets mode and
        /// shows it. With mode "hide", the form is shown and then closed at once, so it goes
        /// through its load and close handling without staying on screen.
        /// </summary>
        void apri_frm_Materiali(string mode)
        {
            frmMateriali f1 = new frmMateriali();
            f1.CommunicateEvent += new frmMateriali.Communicate(ComminicateFrm);
            f1.mode = mode;
            f1.Show();
            if (mode == "hide") f1.Close();
        }


        /// <summary>
        /// Switches the main form to report view and shows the report's title; a code not found in
        /// Relazioni does nothing.
        /// </summary>
        void visualizza_relazione(string rel)
        {
            clRelazione relazione = Relazioni.Find(delegate(clRelazione l) { return (l.nome == rel); });
            if (relazione == null) return;

            imposta_form("relazione");
            txt_titolo.Text = relazione.titolo;
        }

        /// <summary>
        /// Shows one chapter of a report. It loads the report's XmlFile, finds the capitolo element
        /// whose nome matches, passes that element to func_xml_crea_FileXML_Temp, and fills the
        /// title, tree and text from it. Nothing happens when the report isn't in Relazioni, its
        /// file is missing, or no chapter matches.
        /// </summary>
        void visualizza_capitolo(string relazione, string capname)
        {
            //legge dal file xml della relazione
            //lew informazioni contenute in <capitolo nome="XXX">
            string result = "";
            //carica il capitolo dal file fisico xml
            clRelazione rel = Relazioni.Find(delegate(clRelazione l) { return (l.nome == relazione); });
            if (rel == null) return;
            if (!File.Exists(rel.XmlFile)) return;

            XmlDocument xXML = new XmlDocument();
            xXML.Load(rel.XmlFile);
            if (xXML.ChildNodes.Count < 1) return;

            // The last top-level node is taken as the report root, which skips a leading
            // declaration.
            XmlNode xNode = xXML.ChildNodes[xXML.ChildNodes.Count - 1];

            // The chapter is selected by an XPath predicate on its nome attribute; for example,
            // capname Intro gives capitolo[@nome='Intro'].
            string filtro = "capitolo[@nome='" + capname + "']";
            XmlNode xCap = func_xml_cerca_childnode(xNode, filtro, 5);
            if (xCap == null) return;
            func_xml_crea_FileXML_Temp(xCap);

            // Both tags store an action, the chapter name and the report code joined by '|', e.g.
            // savecap|Intro|RM, so the save and add-image buttons refer to this chapter.
            butRelSave.Tag = ("savecap|" + capname + "|" + relazione);
            testo_add_img.Tag = ("addimgcap|" + capname + "|" + relazione);

            //campo stampa
            if (xCap.Attributes.GetNamedItem("stampa") != null) {
                // Only stampa="0" clears the print checkbox; any other value, or no attribute,
                // leaves it as it was.
                if (xCap.Attributes.GetNamedItem("stampa").Value == "0")
                    chkRel_stampa.Checked = false;
            }


            //cerca il titolo nei child node di capitolo
            imposta_form("capitolo");
            result = "";
            // A titolo child element takes priority over a titolo attribute; with neither, the
            // title is empty.
            if (xCap.SelectSingleNode("titolo") != null) result = xCap.SelectSingleNode("titolo").InnerText;
            if (xCap.SelectSingleNode("titolo") == null && xCap.Attributes.GetNamedItem("titolo") != null) result = xCap.Attributes.GetNamedItem("titolo").Value;
            txt_titolo.Text = result;
            // Fills the left tree from the chapter. Every testo child is then appended to
            // txt_testo in document order, each followed by a newline, after whatever the box
            // already holds.
            TVleft_compila(xCap, relazione);

            //compila il testo
            foreach (XmlNode xx in xCap.SelectNodes("testo"))
                txt_testo.Text += xx.InnerText+"\n";
        }

        /// <summary>
        /// Works like visualizza_capitolo but matches a subcapitolo element by nome. The form is
        /// still set to chapter mode, and the tags still use the savecap and addimgcap actions, so
        /// a subchapter is edited and saved the same way as a chapter.
        /// </summary>
        void visualizza_subcapitolo(string relazione, string capname)
        {
            //legge dal file xml della relazione
            //lew informazioni contenute in <subcapitolo nome="XXX">
            string result = "";
            //carica il capitolo dal file fisico xml
            clRelazione rel = Relazioni.Find(delegate(clRelazione l) { return (l.nome == relazione); });
            if (rel == null) return;
            if (!File.Exists(rel.XmlFile)) return;

            XmlDocument xXML = new XmlDocument();
            xXML.Load(rel.XmlFile);
            if (xXML.ChildNodes.Count < 1) return;

            XmlNode xNode = xXML.ChildNodes[xXML.ChildNodes.Count - 1];

            // For example, capname 2.1 gives subcapitolo[@nome='2.1'], which is searched below the
            // report root.
            string filtro = "subcapitolo[@nome='" + capname + "']";
            XmlNode xCap = func_xml_cerca_childnode(xNode, filtro, 5);
            if (xCap == null) return;
            func_xml_crea_FileXML_Temp(xCap);

            butRelSave.Tag = ("savecap|" + capname + "|" + relazione);
            testo_add_img.Tag = ("addimgcap|" + capname + "|" + relazione);


            //campo stampa
            if (xCap.Attributes.GetNamedItem("stampa") != null) {
                if (xCap.Attributes.GetNamedItem("stampa").Value == "0")
                    chkRel_stampa.Checked = false;
            }

            //cerca il titolo nei child node di capitolo
            imposta_form("capitolo");
            result = "";
            if (xCap.SelectSingleNode("titolo") != null) result = xCap.SelectSingleNode("titolo").InnerText;
            if (xCap.SelectSingleNode("titolo") == null && xCap.Attributes.GetNamedItem("titolo") != null) result = xCap.Attributes.GetNamedItem("titolo").Value;
            txt_titolo.Text = result;
            TVleft_compila(xCap, relazione);

            //compila il testo
            foreach (XmlNode xx in xCap.SelectNodes("testo"))
                txt_testo.Text += xx.InnerText + "\n";
        }

    }
}
