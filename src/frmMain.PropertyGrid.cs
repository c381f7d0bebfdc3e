/*
 * Fills the PG1 property grid for one display mode, chosen by a string key, and rebuilds the grid
 * from empty on every call. Some modes build their rows directly from project and general-data
 * values, and some hand off to other PG1_compila_* methods. Others read XML, either from a results
 * file on disk or from a subtree of the PG document in fileXML_PG. Control runs through a switch
 * that either builds inline and breaks, or jumps with goto to a labelled block. Every path except
 * the early returns ends at finepg1_carica, which draws whatever node nodePGChild points to as a
 * three-level tree of categories, rows and nested rows.
 */
using System;
using System.Linq;
using System.Xml;
using System.Windows.Forms;
using System.IO;
using System.Management;

namespace briraDor
{
    public partial class frmMain : Form
    {
        #region functEtichette
        /// <summary>
        /// Rebuilds PG1 for the given mode. An unrecognised mode leaves the grid cleared and empty,
        /// because opzioneDefault falls through to the final block with nodePGChild still null.
        /// </summary>
        private void PG1_compila(string mode)
        {
            // Working references reused by every branch: category is the current top-level group,
            // child is a row inside it and childChild is a nested row beneath child.
            XtremePropertyGrid.PropertyGridItem category, child,childChild;
            XtremePropertyGrid.IPropertyGridItem item;XtremePropertyGrid.IPropertyGridInplaceButton btnRis;
            // Holds a results file, either pushover or masonry checks, loaded on demand by the two
            // results branches.
            XmlDocument docOutput = new XmlDocument();

            // Reused for three jobs depending on the branch: the results file path, a multi-line
            // message text, and the display text of each file or directory row.
            string XMLoutputFile_x = ""; 
            string tag, tag2, cellText, desc;
            string[] buff;
            int k;
            XmlNode nodeItem;
            // When the PG file does not exist, an empty <PG/> document is used instead. nodePG is
            // still found, and every child path looked up on it returns null, so the data-driven
            // modes show their "not loaded" message.
            XmlDocument docpg = new XmlDocument();

            if (File.Exists(fileXML_PG)) docpg.Load(fileXML_PG);
            else docpg.LoadXml("<PG/>");
            XmlNode nodePG = docpg.SelectSingleNode("PG");
            // Set only by the branches that read from the PG document. It is the single hand-off
            // between those branches and the generic renderer at finepg1_carica.
            XmlNode nodePGChild = null;

            // Verbs and categories are cleared first so that no rows from a previous mode survive.
            // As a result, the early returns below leave an empty grid.
            PG1.Verbs.Clear();
            PG1.Categories.Clear();
            PG1.HelpVisible = true;
            // Cases that build inline or call a helper end with break and reach finepg1_carica
            // through the goto after the switch. The other cases jump straight to their labelled
            // block.
            switch (mode)
            {
                case "Input_CDS_DatiGenerali":
                    goto buildPGinputCDS_datiGenerali;
                case "Input_CDS_ParametriSismici":
                    goto buildPGinputCDS_parSismici;
                case "Progetto_ParametriCalcolo":
                    PG1_compila_Progetto_ParametriCalcolo();
                    break;
                case "Input_DatiGenerali":
                    PG1_compila_input_DatiGenerali();
                    break;
                case "Progetto_Materiali":
                    PG1_compila_Progetto_Materiali();
                    break;
                case "Progetto_DatiCDS":
                    goto buildPGprogettoDatiCDS;
                case "Progetto_DatiGenerali":
                    // PG1.Tag records which page is shown. Each child Tag holds the name of the
                    // Progetto field its row displays, for example "nome_committente", so a row
                    // can be matched back to its field by that string.
                    PG1.Tag = "Progetto_DatiGenerali";
                    category = PG1.AddCategory("Dati Generali");
                    category.Description = "Dati generali";
                    child = category.AddChildItem(XtremePropertyGrid.PropertyItemType.Text,
                                                    "descrizione", Progetto.descrizione);
                    child.Tag = "descrizione";
                    child.Description = "descrizione del progetto";
                    category.Expanded = true;

                    category = PG1.AddCategory("Progettisti e firme");
                    category.Caption = "Progettisti e firme";
                    child = category.AddChildItem(XtremePropertyGrid.PropertyItemType.Text,
                                                "Progettista n.1", Progetto.nome_progettista_1);
                    child.Tag = "nome_progettista_1";
                    child.Description = "nome del progettista n.1 ";
                    child = category.AddChildItem(XtremePropertyGrid.PropertyItemType.Text,
                                                "Progettista n.2", Progetto.nome_progettista_2);
                    child.Tag = "nome_progettista_2";
                    child.Description = "nome del progettista n.2 ";
                    child = category.AddChildItem(XtremePropertyGrid.PropertyItemType.Text,
                                                "Committente", Progetto.nome_committente);
                    child.Tag = "nome_committente";
                    child.Description = "nome del pommittente ";
                    child = category.AddChildItem(XtremePropertyGrid.PropertyItemType.Text,
                                                "Geologo", Progetto.nome_geologo);
                    child.Tag = "nome_geologo";
                    child.Description = "nome del geologo ";
                    category.Expanded = true;

                    break;
                // Both results modes check for their file before anything is drawn. If the file is
                // missing, the user is told and the method returns with the grid already cleared.
                case "RisultatiPO":
                    XMLoutputFile_x = fileCDSxml_RisPO;
                    if (!File.Exists(XMLoutputFile_x)) {
                        MessageBox.Show("Dati pushover non presenti o non caricati");
                        return;
                    }
                    goto buildPG_RisultatiPO;
                case "RisultatiMurature":
                    XMLoutputFile_x = fileCDSxml_murature;
                    if (!File.Exists(XMLoutputFile_x)) {
                        MessageBox.Show("Dati verifiche murature non presenti o non caricati");
                        return;
                    }
                    goto buildPG_RisMurature;
                case "CDG":
                    goto buildPG_verifiche_CDG;
                case "CDS_OUTPUT":
                    goto buildPG_verifiche_CDS;
                case "CDS_input_materiali":
                    goto buildPG_input_materiali;
                case "DatiInpuVento":
                    // Builds the wind page as two categories: the first holds the inputs, the
                    // second the reference speed and pressure values. Each row's Tag is the
                    // DatiGenerali member name.
                    PG1.Tag = "DatiInpuVento";
                    category = PG1.AddCategory("Dati Vento");
                    category.Description = "Dati carico vento";
                    // Yes/no picklist where NO maps to 0 and SI maps to 1, so the row's value is
                    // the stored integer.
                    child = category.AddChildItem(XtremePropertyGrid.PropertyItemType.Picklist,
                                                    "esiste", DatiGenerali.vento_esiste);
                    child.Constraints.Add("NO", 0);
                    child.Constraints.Add("SI", 1);
                    child.Tag = "vento_esiste";
                    child.Description = "descrizione del progetto";

                    child = category.AddChildItem(XtremePropertyGrid.PropertyItemType.Picklist,
                                                "zona geografica", DatiGenerali.vento_zona);
                    // Adds a blank entry at 0, then zones 1 to 9, each with a value equal to its
                    // number. The loop bound of 10 is exclusive.
                    child.Constraints.Add("", 0);
                    for (k = 1; k < 10; k++) child.Constraints.Add(k.ToString(), k);
                    child.Tag = "vento_zona";
                    child.Description = "zona geografica";
                    PG1.HelpVisible = true;
                    // Adds a verb link to the grid. Its numeric argument is an identifier passed
                    // to the control, not a count.
                    PG1.Verbs.Add("Zone geografiche vento Tab. 3.3.I", 6452145);

                    child = category.AddChildItem(XtremePropertyGrid.PropertyItemType.Text,
                                                "altezza SLM [m]", DatiGenerali.vento_z_slm);
                    child.Tag = "vento_z_slm";
                    child.Description = "altitudine [m.s.l.m.]";

                    child = category.AddChildItem(XtremePropertyGrid.PropertyItemType.Text,
                                                "dist. dalla costa [km]", DatiGenerali.vento_dist_costa);
                    child.Tag = "vento_dist_costa";
                    child.Description = "distanza dalla costa";

                    child = category.AddChildItem(XtremePropertyGrid.PropertyItemType.Text,
                                                "tempo di ritorno [anni]", DatiGenerali.vento_Tempo_rit);
                    child.Tag = "vento_Tempo_rit";
                    child.Description = "Periodo di ritorno in anni ([3.3.3] Circolare 21/01/2019)";

                    child = category.AddChildItem(XtremePropertyGrid.PropertyItemType.Picklist,
                                                "classe di rugosità", DatiGenerali.vento_classe_rug);
                    // Picklists built from an array reserve value 0 for the blank entry and shift
                    // each array index up by one. With three classes the values are 0 (blank), 1,
                    // 2 and 3, and a stored value of k+1 points at array element k.
                    child.Constraints.Add("", 0);
                    for (k = 0; k < DatiGenerali.vento_classi_rug.Length; k++)
                        child.Constraints.Add(DatiGenerali.vento_classi_rug[k], k + 1);
                    child.Tag = "vento_classe_rug";
                    // Norme is indexed by Progetto.Norma, so the name of the standard in the help
                    // text follows the project's selected standard.
                    child.Description = "classe di rugosità (Tabella 3.3.III " + Progetto.Norme[Progetto.Norma] + ")";

                    child = category.AddChildItem(XtremePropertyGrid.PropertyItemType.Picklist,
                                                "classe aperture", DatiGenerali.vento_classe_aperture);
                    child.Constraints.Add("", 0);
                    for (k = 0; k < DatiGenerali.vento_classi_aperture.Length; k++)
                        child.Constraints.Add(DatiGenerali.vento_classi_aperture[k], k + 1);
                    // The value is assigned again here, after the constraint list has been filled.
                    child.Value = DatiGenerali.vento_classe_aperture;
                    child.Tag = "vento_classe_aperture";
                    child.Description = "classe delle aperture (Pto C3.3.8 Circolare 21/01/2019)";

                    child = category.AddChildItem(XtremePropertyGrid.PropertyItemType.Double,
                                                "coeff. topografico", DatiGenerali.vento_ct);
                    child.Tag = "vento_ct";
                    child.Description = "Coeff. topografico: normalmente pari a 1 (Pto 3.3.7 " + Progetto.Norme[Progetto.Norma] + ")";

                    child = category.AddChildItem(XtremePropertyGrid.PropertyItemType.Text,
                                                "coeff. dinamico", DatiGenerali.vento_cdinam);
                    child.Tag = "vento_cdinam";
                    child.Description = "Coeff. dinamico: normalmente pari a 1 (Pto 3.3.8 " + Progetto.Norme[Progetto.Norma] + ")";

                    child = category.AddChildItem(XtremePropertyGrid.PropertyItemType.Picklist,
                                                "coeff. attrito", DatiGenerali.vento_coeff_attrito);
                    child.Constraints.Add("", 0);
                    for (k = 0; k < DatiGenerali.vento_coeff_attrito_arr.Length; k++)
                        child.Constraints.Add(DatiGenerali.vento_coeff_attrito_arr[k], k + 1);
                    child.Tag = "vento_coeff_attrito";
                    child.Description = "Coeff. di attrito (Pto C3.3.11 Circolare 21/01/2019)";
                    category.Expanded = true;

                    // Second wind category. The reference pressure is the only row whose value
                    // comes from a method call; the other rows read stored DatiGenerali values.
                    category = PG1.AddCategory("Carico Vento ");
                    category.Description = "Dati carico vento";
                    child = category.AddChildItem(XtremePropertyGrid.PropertyItemType.Double,
                                                "velocità di riferim. (m/s)", DatiGenerali.vento_velocita_rif_vb);
                    child.Tag = "vento_velocita_rif_vb";
                    child.Description = "Velocità di riferimento vb (Pto. 3.3.2. " + Progetto.Norme[Progetto.Norma] + ")";

                    child = category.AddChildItem(XtremePropertyGrid.PropertyItemType.Double,
                                                "pressione di riferim", DatiGenerali.vento_pressione_rif());
                    child.Tag = "NO";
                    child.Description = "pressione di riferimento qb (Pto. 3.3.4. " + Progetto.Norme[Progetto.Norma] + ")";

                    child = category.AddChildItem(XtremePropertyGrid.PropertyItemType.Double,
                                                "velocità (m/s)", DatiGenerali.vento_velocita);
                    child.Tag = "vento_velocita";
                    child.Description = "Velocità di riferimento vb (Pto. 3.3.2. " + Progetto.Norme[Progetto.Norma] + ")";

                    child = category.AddChildItem(XtremePropertyGrid.PropertyItemType.Double,
                                                "pressione", DatiGenerali.vento_pressione);
                    child.Tag = "vento_pressione";
                    child.Description = "pressione p (Pto. 3.3.4. " + Progetto.Norme[Progetto.Norma] + ")";

                    child = category.AddChildItem(XtremePropertyGrid.PropertyItemType.Picklist,
                                                "categ. esposizione", DatiGenerali.vento_categoria_esposizione);
                    child.Constraints.Add("", 0);
                    for (k = 0; k < DatiGenerali.vento_categorie_esposizione.Length; k++)
                        child.Constraints.Add(DatiGenerali.vento_categorie_esposizione[k], k + 1);
                    child.Tag = "vento_categoria_esposizione";
                    child.Description = "categoria di esposizione (Pto. 3.3.2. DM 2008)";
                    // A Norma of 1 replaces the default description, giving "Pto. 3.3.1. ntc
                    // 2018". Any other value keeps the first text.
                    if (Progetto.Norma == 1)
                        child.Description = "categoria di esposizione (Pto. 3.3.1. ntc 2018)";
                    category.Expanded = true;

                    break;
                case "DatiInputNeve":
                    // Snow page, built on the same pattern as wind: each Tag holds the
                    // DatiGenerali member name, and picklists reserve 0 for the blank entry.
                    PG1.Tag = "DatiInputNeve";

                    category = PG1.AddCategory("Dati Carico Neve");
                    category.Description = "Dati carico neve";
                    child = category.AddChildItem(XtremePropertyGrid.PropertyItemType.Picklist,
                                                    "esiste", DatiGenerali.neve_esiste);
                    child.Constraints.Add("NO", 0);
                    child.Constraints.Add("SI", 1);
                    child.Tag = "neve_esiste";
                    child.Description = "carico neve presente sulla struttura";

                    child = category.AddChildItem(XtremePropertyGrid.PropertyItemType.Picklist,
                                                "zona geografica", DatiGenerali.neve_zona);
                    child.Constraints.Add("", 0);
                    // Zone captions come from neve_zona_elenco for k = 1 to 4, each stored with
                    // value k. The bound of 5 is exclusive.
                    for (k = 1; k < 5; k++) child.Constraints.Add(DatiGenerali.neve_zona_elenco(k), k);
                    child.Tag = "neve_zona";
                    child.Description = "zona geografica";
                    child.Value = DatiGenerali.neve_zona;

                    child = category.AddChildItem(XtremePropertyGrid.PropertyItemType.Text,
                                                "altezza SLM [m]", DatiGenerali.neve_z_slm);
                    child.Tag = "neve_z_slm";
                    child.Description = "altitudine [m.s.l.m.]";

                    child = category.AddChildItem(XtremePropertyGrid.PropertyItemType.Picklist,
                                                "esposizione", DatiGenerali.neve_esposizione_tipo);
                    child.Constraints.Add("", 0);
                    for (k = 0; k < DatiGenerali.neve_esposizione_tipi.Length; k++)
                        child.Constraints.Add(DatiGenerali.neve_esposizione_tipi[k], k + 1);
                    child.Value = DatiGenerali.neve_esposizione_tipo;
                    child.Tag = "neve_esposizione_tipo";
                    child.Description = "classe di esposizione neve";

                    child = category.AddChildItem(XtremePropertyGrid.PropertyItemType.Text,
                                                "coeff. termico", DatiGenerali.neve_coeff_termico);
                    child.Tag = "neve_coeff_termico";
                    child.Description = "coeff. termico (vedi 3.4.4 DM 2008 \n Normalmente = 1";
                    // Same override as above: with Norma 1 the description switches to the DM 2018
                    // reference.
                    if (Progetto.Norma == 1)
                        child.Description = "coeff. termico (vedi 3.4.5 DM 2018 \n Normalmente = 1";

                    child = category.AddChildItem(XtremePropertyGrid.PropertyItemType.Text,
                        "coeff. forma", DatiGenerali.neve_coeff_forma);
                    child.Tag = "neve_coeff_forma";
                    child.Description = "coeff. di forma (vedi 3.4.5 " + Progetto.Norme[Progetto.Norma] + " \n default = 0.8";
                    if (Progetto.Norma == 1)
                        child.Description = "coeff. di forma (vedi 3.4.3 DM 2018 \n default = 0.8";
                    category.Expanded = true;
                    // The exposure coefficient row and the two load rows below carry Tag "no"
                    // instead of a member name. The two loads are turned into text with ToString.
                    child = category.AddChildItem(XtremePropertyGrid.PropertyItemType.Text,
                        "coeff. esposizione", DatiGenerali.neve_ce);
                    child.Tag = "no";
                    child.Description = "coeff. di esposizione calcolato in automatico in base al tipo di esposizione, i base a Tab 3.4.I e 3.4.II";

                    child = category.AddChildItem(XtremePropertyGrid.PropertyItemType.Text,
                        "Q rif. [kg/mq]", DatiGenerali.neve_qsk.ToString());
                    child.Tag = "no";
                    child.Description = "Valore caratteristico di riferimento della neve al suolo per un periodo di ritorno = 50 anni.\n 3.4.1 " + Progetto.Norme[Progetto.Norma];

                    child = category.AddChildItem(XtremePropertyGrid.PropertyItemType.Text,
                        "Q neve [kg/mq]", DatiGenerali.neve_qs.ToString());
                    child.Tag = "no";
                    child.Description = "Carico della neve sulla copertura.\n 3.4.1 " + Progetto.Norme[Progetto.Norma];

                    break;
                case "Progetto_ParametriStampa":
                    // Print settings page: a single picklist where 0 is Word format and 1 is RTF.
                    PG1.Tag = "Progetto_ParametriStampa";
                    category = PG1.AddCategory("parametri di stampa");
                    child = category.AddChildItem(XtremePropertyGrid.PropertyItemType.Picklist,
                                                    "formato stampe", StampaSetting_Gen.formato);
                    child.Constraints.Add(".doc (Word)", 0);
                    child.Constraints.Add("RTF", 1);
                    child.Tag = "formato";
                    child.Description = "formato in cui verranno stampare le relazioni.";
                    child.Value = StampaSetting_Gen.formato;
                    category.Expanded = true;
                    break;
                default:
                    goto opzioneDefault;
            }
            goto finepg1_carica;

            buildPGinputCDS_datiGenerali:
            {
                // The message appears when the Dati_Generali node is absent or has no children.
                // When the node has content, finepg1_carica draws it.
                nodePGChild = nodePG.SelectSingleNode("DATI_INPUT/Dati_Generali");
                cellText = "Dati Generali non caricati. \n Provare a Ricaricare la relazione di input:\n";
                cellText += "menu \"File CDS-> carica dati relazioni->Input\"";
                if (nodePGChild != null) { if (nodePGChild.ChildNodes.Count < 1) MessageBox.Show(cellText); }
                else MessageBox.Show(cellText);
            }
            goto finepg1_carica;

            buildPGinputCDS_parSismici:
            {
                // Here XMLoutputFile_x holds a message text, not a path.
                XMLoutputFile_x = "Per visualizzare i parametri sismici generare la relazione RTI e stampare il paragrafo \n";
                XMLoutputFile_x += "'Azioni sulla costruzione' ->'Spettri di progetto e parametri di pericolosità sismica' \n";
                XMLoutputFile_x += "per visualizzare la sintesi dei parametri";
                // Same absent-or-empty check as the general data block. Any content found is drawn
                // by the final block.
                nodePGChild = nodePG.SelectSingleNode("DATI_INPUT/Parametri_Sismici");
                if (nodePGChild != null) { if (nodePGChild.ChildNodes.Count < 1) MessageBox.Show(XMLoutputFile_x); }
                else MessageBox.Show(XMLoutputFile_x);
            }
            goto finepg1_carica;

            buildPGprogettoDatiCDS:
            {
                PG1.Tag = "Progetto_DatiCDS";
                category = PG1.AddCategory("Progetto CDS");
                XMLoutputFile_x = "non selezionata";
                // The folder path is shown only if the folder exists; otherwise the row reads "non
                // selezionata".
                if (Directory.Exists(DirPrjCDS)) XMLoutputFile_x = DirPrjCDS;
                // This row uses the interface type item so that an in-place button captioned "..."
                // can be attached. The numbers passed to AddInplaceButton are button identifiers
                // and are reused across rows.
                item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.Text,
                    "Progetto CDSWin", XMLoutputFile_x);
                item.Tag = "CDSDir";
                item.Description = "Directory del progetto CDS da cui leggere i dati";
                btnRis = item.AddInplaceButton(102);
                btnRis.Caption = "...";
                category.Expanded = true;
                category = PG1.AddCategory("File relazioni CDS");
                XMLoutputFile_x = "non selezionato";
                // Each file row shows the path only when the file exists on disk; otherwise it
                // shows the placeholder "non selezionato".
                if (File.Exists(fileCDS_input)) XMLoutputFile_x = fileCDS_input;
                child = category.AddChildItem(XtremePropertyGrid.PropertyItemType.Text,
                                                "Relazione Dati di Input", XMLoutputFile_x);
                child.Tag = "CDS_relazione_file_input";
                child.Description = "File di stampa della relazione di input CDS da cui leggere i dati";
                child.AddInplaceButton(0);
                XMLoutputFile_x = "non selezionato";
                if (File.Exists(fileCDS_output)) XMLoutputFile_x = fileCDS_output;
                child = category.AddChildItem(XtremePropertyGrid.PropertyItemType.Text,
                                                "Relazione Dati di Output", XMLoutputFile_x);
                child.Tag = "CDS_relazione_file_output";
                child.Description = "File di stampa della relazione di output CDS da cui leggere i dati";
                child.AddInplaceButton(1);

                // The pushover report row is added only when Calcolo_TipoAnalisi equals 5.
                if (Progetto.Calcolo_TipoAnalisi == 5)
                {
                    XMLoutputFile_x = "non selezionato";
                    if (File.Exists(fileCDS_outputPO)) XMLoutputFile_x = fileCDS_outputPO;
                    child = category.AddChildItem(XtremePropertyGrid.PropertyItemType.Text,
                                                    "Relazione Risultati Pushover", XMLoutputFile_x);
                    child.Tag = "CDS_relazione_file_outputPO";
                    child.Description = 
                        "File di stampa della relazione di output CDS dei risultati PUSHOVER da cui leggere i dati \n" +
                        "Solo nei casi in cui sia stata effettuata una anlisi pushover";
                    child.AddInplaceButton(1);
                }

                // The ante-operam row needs both Calcolo_TipoAnalisi 5 and a Progetto_Tipo of 3 or
                // 4. For example, type 4 with analysis 5 adds the row, while type 2 with analysis
                // 5 does not.
                if ((Progetto.Calcolo_TipoAnalisi == 5)&& (Progetto.Progetto_Tipo == 3||Progetto.Progetto_Tipo ==4))
                {
                    XMLoutputFile_x = "non selezionato";
                    if (File.Exists(fileKipRelazioni_anteoperam)) XMLoutputFile_x = fileKipRelazioni_anteoperam;
                    child = category.AddChildItem(XtremePropertyGrid.PropertyItemType.Text,
                                                    "Relazione Ris. Pushover Ante-Operam", XMLoutputFile_x);
                    child.Tag = "fileKipRelazioni_anteoperam";
                    child.Description = "File 'Relazioni' delle verifiche ANTE-OPERAM \n Nel caso di adeguamento o miglioramento sismico";
                    child.AddInplaceButton(2);
                }

                XMLoutputFile_x = "non selezionato";
                if (File.Exists(fileCDS_frequenze)) XMLoutputFile_x = fileCDS_frequenze;
                child = category.AddChildItem(XtremePropertyGrid.PropertyItemType.Text,
                                                "Relazione Risultati frequenze", XMLoutputFile_x);
                child.Tag = "CDS_relazione_file_frequenze";
                child.Description = "File di stampa CDS delle frequenze. \n Se contiene tabulati diversi da quelli presenti nella stampa risultati output CDS. \n Consiglio: " +
                           "si consiglia di effettuare una analisi dinamica nodale e stampare i risultati di output CDS" +
                           " salvando il file come \"frequenze.rtf\"";
                child.AddInplaceButton(2);

                XMLoutputFile_x = "non selezionato";
                if (File.Exists(fileCDS_murature)) XMLoutputFile_x = fileCDS_murature;
                child = category.AddChildItem(XtremePropertyGrid.PropertyItemType.Text,
                                                "Relazione verifiche muratura", XMLoutputFile_x);
                child.Tag = "CDS_relazione_file_murature";
                child.Description = "File di stampa CDS delle verifiche murature.\n (ad eccezione delle verifiche globali pushover nel caso di analisi non lineare)";
                child.AddInplaceButton(2);
                category.Expanded = true;

                XMLoutputFile_x = "non selezionato";
                if (File.Exists(fileCDS_setti)) XMLoutputFile_x = fileCDS_setti;
                child = category.AddChildItem(XtremePropertyGrid.PropertyItemType.Text,
                    "Relazione verifiche muri a tglio/mur. arm", XMLoutputFile_x);
                child.Tag = "CDS_relazione_file_murtag";
                child.Description = "File di stampa CDS delle verifiche muri a taglio e/o murature armate.";
                child.AddInplaceButton(2);
                category.Expanded = true;

                XMLoutputFile_x = "non selezionato";
                if (File.Exists(fileCDG)) XMLoutputFile_x = fileCDG;
                child = category.AddChildItem(XtremePropertyGrid.PropertyItemType.Text,
                                                "Relazione portanza fond CDG", XMLoutputFile_x);
                child.Tag = "CDS_relazione_file_CDG";
                child.Description = "File di stampa CDG delle verifiche di portanza della fondazione)";
                child.AddInplaceButton(2);
                category.Expanded = true;

                category = PG1.AddCategory("Directory immagini");
                // Adds one row per stored image directory, tagged "DirIMG-" plus the path, so the
                // tag alone identifies which directory the row stands for.
                for (int i1 = 0; i1 < Progetto.DirImmaginiList.Count; i1++)
                {
                    XMLoutputFile_x = Progetto.DirImmaginiList[i1];
                    child = category.AddChildItem(XtremePropertyGrid.PropertyItemType.Text,
                                                    "Dir. img.", XMLoutputFile_x);
                    child.Tag = "DirIMG-" + Progetto.DirImmaginiList[i1];
                    child.Description = "Directory immagini";
                    child.AddInplaceButton(2);
                }
                // The extra row tagged "DirIMG-add" starts with empty text and is used to add a
                // new directory.
                XMLoutputFile_x = "";
                child = category.AddChildItem(XtremePropertyGrid.PropertyItemType.Text,
                                                "aggiungi directory", XMLoutputFile_x);
                child.Tag = "DirIMG-add";
                child.Description = "Aggiungi una directory di immagini al progetto";
                child.AddInplaceButton(2);
                category.Expanded = true;

            }
            goto finepg1_carica;

            buildPG_RisultatiPO:
            {
                PG1.Tag = "RisultatiPO";
                // carico il file risultatiPO.
                docOutput.Load(XMLoutputFile_x);
                // Expected layout: a root OUTPUT_PO containing a DatiPushOver section and a
                // RisultatiGeneraliPO section that holds PUSHOVER elements.
                XmlNode nodeOutputPO = docOutput.SelectSingleNode("OUTPUT_PO");
                // DATI GENERALI
                category = PG1.AddCategory("DATI GENERALI");
                XmlNode nodeRisPO_Gen = nodeOutputPO.SelectSingleNode("DatiPushOver");
                if (nodeRisPO_Gen != null)
                {
                    // Every child element of DatiPushOver becomes one text row. Its caption is the
                    // element name and its value is the element's inner text.
                    foreach (var prop in nodeRisPO_Gen.ChildNodes)
                    {
                        nodeItem = prop as XmlNode;
                        tag = nodeItem.Name;
                        child = category.AddChildItem(XtremePropertyGrid.PropertyItemType.Text,
                                                        tag, nodeItem.InnerText);

                    }
                }
                else {
                    // Shown when DatiPushOver is absent. The DATI GENERALI category is still added
                    // and expanded, just empty.
                    tag = "Risultati pushover non caricati. \n Provare a Ricaricare la relazione CDS:\n";
                    tag += "menu \"File CDS-> carica dati relazioni->Pushover\"";
                    MessageBox.Show(tag);
                }
                category.Expanded = true;

                // VALORI MINIMI

                category = PG1.AddCategory("VALORI MINIMI PUSHOVER");
                // Stays null when RisultatiGeneraliPO is absent, in which case the per-pushover
                // category below stays empty.
                XmlNodeList pushOver_list = null;
                nodeRisPO_Gen = nodeOutputPO.SelectSingleNode("RisultatiGeneraliPO");
                if (nodeRisPO_Gen != null)
                {
                    pushOver_list = nodeRisPO_Gen.SelectNodes("PUSHOVER");
                   
                }

                // The minimum values come from cerca_PushOver_minimi, not from the file loaded
                // here. Indices 0 to 6 are read, so the returned array must have at least seven
                // elements. Index 2 is shown with index 4 in brackets, and index 1 gets a "g"
                // suffix.
                buff = cerca_PushOver_minimi("");
                child = category.AddChildItem(XtremePropertyGrid.PropertyItemType.Text,
                    "Isic. minimo", buff[2] + " (" + buff[4] + ")");
                child = category.AddChildItem(XtremePropertyGrid.PropertyItemType.Text,
                                                "num PO Isic. minimo", buff[0]);
                child = category.AddChildItem(XtremePropertyGrid.PropertyItemType.Text,
                                                "Pga min.", buff[1]+"g");
                child = category.AddChildItem(XtremePropertyGrid.PropertyItemType.Text,
                                                "q min.", buff[3]);
                child = category.AddChildItem(XtremePropertyGrid.PropertyItemType.Text,
                                                "n. pushover totali", buff[5]);
                // Trimming and then replacing spaces turns space-separated limit states into a
                // dashed list, so " SLV SLD " becomes "SLV-SLD".
                child = category.AddChildItem(XtremePropertyGrid.PropertyItemType.Text,
                                                "Stati limite considerati", buff[6].Trim().Replace(' ','-'));
                category.Expanded = true;

                // DATI SPECIFICI

                category = PG1.AddCategory("RISULTATI GENERALI PUSHOVER");
                XmlNode nodeGenPushOver;
                if (pushOver_list != null)
                foreach (XmlNode pushOver_i in pushOver_list)
                {
                    nodeGenPushOver = pushOver_i.SelectSingleNode("numero");
                    tag = nodeGenPushOver.InnerText;
                    child = category.AddChildItem(XtremePropertyGrid.PropertyItemType.Text,
                                                    "Pushover n." + tag, "");
                    nodeGenPushOver = pushOver_i.SelectSingleNode("SLV");
                    if (nodeGenPushOver != null)
                    {
                        // Because the catch is empty, a missing Pga_g, Pga_Pga, Pga_Pga_str or
                        // Fattore_struttura element stops adding sub-rows for that pushover only.
                        // Rows already added stay, and the loop moves on to the next pushover.
                        try
                        {
                            XmlNode node2;
                            node2 = nodeGenPushOver.SelectSingleNode("Pga_g");
                            tag = node2.InnerText + " g";
                            childChild = child.AddChildItem(XtremePropertyGrid.PropertyItemType.Text,
                                                                "PGAslv", tag);
                            node2 = nodeGenPushOver.SelectSingleNode("Pga_Pga");
                            tag = node2.InnerText;
                            node2 = nodeGenPushOver.SelectSingleNode("Pga_Pga_str");
                            tag2 = node2.InnerText;
                            // This sub-row's caption is the text of Pga_Pga_str and its value is
                            // Pga_Pga. The same value is copied to the parent row so it is visible
                            // without expanding.
                            childChild = child.AddChildItem(XtremePropertyGrid.PropertyItemType.Text,
                                                                tag2, tag);
                            child.Value = tag;
                            // Fattore_struttura is read from the PUSHOVER element itself, not from
                            // its SLV child.
                            nodeGenPushOver = pushOver_i.SelectSingleNode("Fattore_struttura");
                            tag = nodeGenPushOver.InnerText;
                            childChild = child.AddChildItem(XtremePropertyGrid.PropertyItemType.Text,
                                                                "fattore di comportamento", tag);
                        }
                        catch { }
                    }
                }
                category.Expanded = true;
                // fine dati Pushover da Risultati PO-CDS
            }
            goto finepg1_carica;

            buildPG_RisMurature:
            {
                docOutput.Load(XMLoutputFile_x);
                // Expected layout: a root MURATURE with a MINIMI section whose children carry
                // nome, descrizione and valore attributes.
                XmlNode nodeMurature = docOutput.SelectSingleNode("MURATURE");
                XmlNode nodeMinimi = nodeMurature.SelectSingleNode("MINIMI");
                // If MINIMI is absent, the method returns before reaching finepg1_carica, so the
                // grid stays empty apart from the message.
                if (nodeMinimi == null)
                {
                    tag = "Dati Verifiche Murature non caricati. \n Provare a Ricaricare la relazione:\n";
                    tag += "menu \"File CDS-> carica dati relazioni->Murature\"";
                    if (nodePGChild == null || nodePGChild.ChildNodes.Count < 1) MessageBox.Show(tag);
                    return;
                }
                PG1.Tag = "VerificheMurature";
                category = PG1.AddCategory("VALORI MINIMI VERIFICHE MURATURE");
                // Each MINIMI child becomes one row. A missing attribute falls back to an empty
                // string for the caption, description or value.
                foreach (XmlNode item2 in nodeMinimi.ChildNodes)
                {
                    tag = "";
                    if (item2.Attributes.GetNamedItem("nome") != null)
                        tag = item2.Attributes.GetNamedItem("nome").Value;
                    desc = "";
                    if (item2.Attributes.GetNamedItem("descrizione") != null)
                        desc = item2.Attributes.GetNamedItem("descrizione").Value;
                    tag2 = "";
                    if (item2.Attributes.GetNamedItem("valore") != null)
                        tag2 = item2.Attributes.GetNamedItem("valore").Value;

                    child = category.AddChildItem(XtremePropertyGrid.PropertyItemType.Text,
                        tag, tag2);
                    child.Description = desc;
                    // Each child element becomes a nested row, with underscores in its name turned
                    // into spaces, so "sigma_max" shows as "sigma max". That caption also serves
                    // as the description unless a descrizione attribute is present.
                    foreach (XmlNode prop in item2.ChildNodes)
                    {
                        nodeItem = prop as XmlNode;
                        tag = nodeItem.Name.Replace("_", " ");
                        tag2 = nodeItem.InnerText;
                        childChild = child.AddChildItem(XtremePropertyGrid.PropertyItemType.Text,
                                                        tag, tag2);
                        desc = tag;
                        if (nodeItem.Attributes.GetNamedItem("descrizione") != null) 
                            desc = nodeItem.Attributes.GetNamedItem("descrizione").Value;
                        childChild.Description = desc;
                    }
                }
                category.Expanded = true;
            }
            goto finepg1_carica;

            buildPG_verifiche_CDG:
            {
                PG1.Tag = "VerificheCDG";
                // The CDG, CDS output and materials blocks only pick a PG subtree and warn when it
                // is absent or empty. The rows themselves are built by finepg1_carica.
                nodePGChild = nodePG.SelectSingleNode("CDG");
                cellText = "Dati Verifiche CDG non caricati. \n Provare a Ricaricare la relazione CDG:\n";
                cellText += "menu \"File CDS-> carica dati relazioni->CDG\"";
                if (nodePGChild != null) { if (nodePGChild.ChildNodes.Count < 1) MessageBox.Show(cellText); }
                else MessageBox.Show(cellText);
            }
            goto finepg1_carica;

            buildPG_verifiche_CDS:
            {
                PG1.Tag = "VerificheCDS";
                    nodePGChild = nodePG.SelectSingleNode("CDS_OUTPUT");
                    cellText = "Dati Verifiche CDS non caricati. \n Provare a Ricaricare la relazione di Output:\n";
                    cellText += "menu \"File CDS-> carica dati relazioni->Output\"";
                    if (nodePGChild != null) { if (nodePGChild.ChildNodes.Count < 1) MessageBox.Show(cellText); }
                    else MessageBox.Show(cellText);
            }
            goto finepg1_carica;

            buildPG_input_materiali:
            {
                // Reads the materials subtree under CDS_INPUT/Materiali. The message also reminds
                // the user to print the reinforced-concrete archive.
                PG1.Tag = "CDS_input_materiali";
                nodePGChild = nodePG.SelectSingleNode("CDS_INPUT/Materiali");
                cellText = "Dati Materiali non caricati. \n Provare a Ricaricare la relazione di INPUT CDS:\n";
                cellText += "menu \"File CDS-> carica dati relazioni->Input\" \n";
                cellText += "Nel caso di elementi in c.a. assiscurarsi di aver stampato l'archivio CA/... in stampe input CDS";
                if (nodePGChild != null) { if (nodePGChild.ChildNodes.Count < 1) MessageBox.Show(cellText); }
                else MessageBox.Show(cellText);
            }
            goto finepg1_carica;

            // Empty block that falls straight into finepg1_carica. nodePGChild is null on this
            // path, so nothing is drawn.
            opzioneDefault:
            {
            }
        
            // Generic renderer: each child of nodePGChild becomes a category, each of its children
            // a row, and each grandchild a nested row. The nome attribute overrides the element
            // name as caption, descrizione gives the help text and valore the shown value, each
            // with a default when absent.
            finepg1_carica:
            tag = "";
            tag2 = "";
            if (nodePGChild != null)
            {
                // With an empty subtree this loop does not run, which matches the message the
                // branch has already shown.
                foreach (XmlNode item2 in nodePGChild.ChildNodes)
                {
                    // livello dell'attributo
                    tag = "categ";
                    if (item2.Attributes.GetNamedItem("level") != null)
                        tag = item2.Attributes.GetNamedItem("level").Value;

                    // nome attributo
                    tag2 = item2.Name;
                    // The caption defaults to the element name, so an element with no attributes
                    // still produces a labelled category.
                    if (item2.Attributes.GetNamedItem("nome") != null)
                        tag2 = item2.Attributes.GetNamedItem("nome").Value;

                    // descrizione
                    desc = "";
                    if (item2.Attributes.GetNamedItem("descrizione") != null)
                        desc = item2.Attributes.GetNamedItem("descrizione").Value;

                            //valore:
                    cellText = "";
                    if (item2.Attributes.GetNamedItem("valore") != null)
                        desc = item2.Attributes.GetNamedItem("valore").Value;

                    // creo il nuovo elemento PropertyGrid
                    category = PG1.AddCategory(tag2);
                    category.Description = desc;
                    foreach (XmlNode itemchild2 in item2.ChildNodes)
                    {
                        // nome attributo
                        tag2 = itemchild2.Name;
                        if (itemchild2.Attributes.GetNamedItem("nome") != null)
                            tag2 = itemchild2.Attributes.GetNamedItem("nome").Value;
                        // descrizione
                        desc = "";
                        if (itemchild2.Attributes.GetNamedItem("descrizione") != null)
                            desc = itemchild2.Attributes.GetNamedItem("descrizione").Value;

                        //valore:
                        cellText = "";
                        if (itemchild2.Attributes.GetNamedItem("valore") != null)
                            cellText = itemchild2.Attributes.GetNamedItem("valore").Value;
                        child = category.AddChildItem(XtremePropertyGrid.PropertyItemType.Text,
                                                        tag2, cellText);
                        child.Description = desc;
                        foreach (XmlNode item3 in itemchild2.ChildNodes)
                        {
                            // nome attributo
                            tag2 = item3.Name;
                            if (item3.Attributes.GetNamedItem("nome") != null)
                                tag2 = item3.Attributes.GetNamedItem("nome").Value;
                            // descrizione
                            desc = "";
                            if (item3.Attributes.GetNamedItem("descrizione") != null)
                                desc = item3.Attributes.GetNamedItem("descrizione").Value;

                            //valore:
                            cellText = "";
                            if (item3.Attributes.GetNamedItem("valore") != null)
                                cellText = item3.Attributes.GetNamedItem("valore").Value;
                            childChild = child.AddChildItem(XtremePropertyGrid.PropertyItemType.Text,
                                                            tag2, cellText);
                            childChild.Description = desc;
                            // Because this runs inside the grandchild loop, the parent row is
                            // expanded only when it has at least one nested row.
                            child.Expanded = true;
                        }
                    }
                    
                    category.Expanded = true;
                }
            }

        }

        #endregion
    }
}
