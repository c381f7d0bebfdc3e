/*
 * Fills the shared property grid PG1 with one of several pages: general structure data,
 * calculation parameters or materials. Every page builder first clears PG1's verbs and categories,
 * turns on the help pane and stores a page key in PG1.Tag. It then adds categories and string,
 * enum or number items from the DatiGenerali and Progetto data. Items that need a picker carry a
 * Tag naming that action. An inplace button click goes from PG1_InplaceButtonDown to
 * PG1_InplaceButtonAction, which stores the chosen path in a form field and passes PG1.Tag back to
 * PG1_compila. A verb click turns one verb id into a help key for showHelp.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using XtremePropertyGrid;

namespace briraDor
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Builds the "Input_DatiGenerali" page in five categories: structure data, seismic
        /// parameters, one node per limit state, ductility per direction, and partial material
        /// coefficients. Top-level items get a Tag equal to their DatiGenerali field name; nested
        /// child items get no Tag.
        /// </summary>
        private void PG1_compila_input_DatiGenerali()
        {
            PropertyGridItem category;
            PropertyGridItem item_root;
            PropertyGridItem item;

            int i = 0;
            string v = "";

            // Clearing verbs and categories first leaves only this page's rows, and the key in
            // PG1.Tag is what PG1_InplaceButtonAction hands back to PG1_compila after a picker
            // closes.
            PG1.Verbs.Clear();
            PG1.Categories.Clear();
            PG1.HelpVisible = true;
            PG1.Tag = "Input_DatiGenerali";

            //project
            category = PG1.AddCategory("DATI GENERALI DI STRUTTURA");

            // The path appears only if the file is on disk; otherwise the row reads "non
            // selezionato".
            v = "non selezionato";
            if (File.Exists(fileCDS_input)) v = fileCDS_input;

            // The Tag "CDSInputRTF" matches a case in PG1_InplaceButtonAction, so the inplace
            // button added below leads to the CDS report picker and then stores the result in
            // fileCDS_input.
            item_root = category.AddChildItem(PropertyItemType.PropertyItemString, "File Stampa CDS Input", v);
            item_root.Tag = "CDSInputRTF";
            item_root.Description = "File CDS della stampa dei dati di input da cui leggere i dati";
            item_root.AddInplaceButton(1);

            // DatiGenerali values go in unchanged as the item value of string-typed rows, with no
            // unit conversion or formatting here.
            item_root = category.AddChildItem(PropertyItemType.PropertyItemString, "Max. Dim. dir X", DatiGenerali.MaxDimX);
            item_root.Tag = "MaxDimX";
            item_root.Description = "Massima dimens. dir. X (m)";

            item_root = category.AddChildItem(PropertyItemType.PropertyItemString, "Max. Dim. dir Y", DatiGenerali.MaxDimY);
            item_root.Tag = "MaxDimY";
            item_root.Description = "Massima dimens. dir. Y (m)";

            item_root = category.AddChildItem(PropertyItemType.PropertyItemString, " Altezza edificio (m)", DatiGenerali.Hmax);
            item_root.Tag = "Hmax";
            item_root.Description = " Altezza edificio (m)";

            item_root = category.AddChildItem(PropertyItemType.PropertyItemString, "Diff. temp. (°C)", DatiGenerali.DeltaT);
            item_root.Tag = "DeltaT";
            item_root.Description = "Differenza temperatura(°C)";

            category.Expanded = true;

            //sisma
            category = PG1.AddCategory("PARAMETRI SISMICI");

            item_root = category.AddChildItem(PropertyItemType.PropertyItemString, "Vn (anni)", DatiGenerali.Vn);
            item_root.Tag = "Vn";
            item_root.Description = "Vita nominale (anni)";

            item_root = category.AddChildItem(PropertyItemType.PropertyItemString, "Classe uso", DatiGenerali.Cluso);
            item_root.Tag = "Cluso";
            item_root.Description = "Classe d'uso";

            item_root = category.AddChildItem(PropertyItemType.PropertyItemString, "Long. Est (°)", DatiGenerali.Coord_longE);
            item_root.Tag = "Coord_longE";
            item_root.Description = "Longitudine Est [°]";

            item_root = category.AddChildItem(PropertyItemType.PropertyItemString, "Lat. Nord (°)", DatiGenerali.Coord_latN);
            item_root.Tag = "Coord_latN";
            item_root.Description = "Latitudine Nord [°]";

            item_root = category.AddChildItem(PropertyItemType.PropertyItemString, "Cat. suolo", DatiGenerali.CatSuolo);
            item_root.Tag = "CatSuolo";
            item_root.Description = "Categoria suolo";

            item_root = category.AddChildItem(PropertyItemType.PropertyItemString, "Coeff. Condiz. Topogr.", DatiGenerali.CTopog);
            item_root.Tag = "CTopog";
            item_root.Description = "Coeff. Condizioni Topografiche";

            item_root = category.AddChildItem(PropertyItemType.PropertyItemString, "Sist. Costr. Dir. 1", DatiGenerali.SisCostr_X);
            item_root.Tag = "SisCostr_X";
            item_root.Description = "Sistema costruttivo sismoresistente in Direzione 1";

            item_root = category.AddChildItem(PropertyItemType.PropertyItemString, "Sist. Costr. Dir. 2", DatiGenerali.SisCostr_Y);
            item_root.Tag = "SisCostr_Y";
            item_root.Description = "Sistema costruttivo sismoresistente in Direzione 2";

            item_root = category.AddChildItem(PropertyItemType.PropertyItemString, "Reg. altezza", DatiGenerali.Reg_H);
            item_root.Tag = "Reg_H";
            item_root.Description = "Regolarità in altezza";

            item_root = category.AddChildItem(PropertyItemType.PropertyItemString, "Coeff. Kr: reg alt", DatiGenerali.Kr);
            item_root.Tag = "Kr";
            item_root.Description = "Regolarità in altezza: Kr";

            item_root = category.AddChildItem(PropertyItemType.PropertyItemString, "Reg. pianta", DatiGenerali.Reg_Pianta);
            item_root.Tag = "Reg_Pianta";
            item_root.Description = "Regolarità in pianta";

            item_root = category.AddChildItem(PropertyItemType.PropertyItemString, "Dir. sisma [°]", DatiGenerali.DirSis_1);
            item_root.Tag = "DirSis_1";
            item_root.Description = "Direzione sisma 1 [°]";

            item_root = category.AddChildItem(PropertyItemType.PropertyItemString, "Sisma verticale", DatiGenerali.Sis_vert);
            item_root.Tag = "Sis_vert";
            item_root.Description = "Presenza di sisma verticale";

            category.Expanded = true;

            //p.l.
            category = PG1.AddCategory("PARAMETRI STATI LIMITE SISMA");
            // Index i runs 0 to 3 and addresses the same position in s_Agg, s_Pvr, s_Tr and the
            // other per-state arrays, so each of these arrays needs at least four entries in SLO,
            // SLD, SLV, SLC order.
            string[] SLs = new string[] { "SLO", "SLD", "SLV", "SLC" };
            for (i = 0; i < 4; i++)
            {
                item_root = category.AddChildItem(PropertyItemType.PropertyItemString, SLs[i], "");
                item_root.Expanded = false;
                // An empty Ag/g string marks the limit state as inactive: the row shows "N/A" and
                // gets no children. For example, s_Agg[2] == "" makes SLV read "N/A", while a
                // filled s_Agg[0] makes SLO read "ATTIVO" with ten child rows.
                if (DatiGenerali.s_Agg[i] == "") item_root.Value = "N/A";
                else
                {
                    item_root.Value = "ATTIVO";
                    // The children are added in a fixed order: Pvr, Tr, Ag/g, T'c, Fo, Fv, Ss, Tb,
                    // Tc, Td. They have no Tag, so the button handler cannot tell them apart.
                    item = item_root.AddChildItem(PropertyItemType.PropertyItemString, "Pvr", DatiGenerali.s_Pvr[i]);
                    item = item_root.AddChildItem(PropertyItemType.PropertyItemString, "Tr", DatiGenerali.s_Tr[i]);
                    item = item_root.AddChildItem(PropertyItemType.PropertyItemString, "Ag/g", DatiGenerali.s_Agg[i]);
                    item = item_root.AddChildItem(PropertyItemType.PropertyItemString, "T'c", DatiGenerali.s_T1c[i]);
                    item = item_root.AddChildItem(PropertyItemType.PropertyItemString, "Fo", DatiGenerali.s_Fo[i]);
                    item = item_root.AddChildItem(PropertyItemType.PropertyItemString, "Fv", DatiGenerali.s_Fv[i]);
                    item = item_root.AddChildItem(PropertyItemType.PropertyItemString, "Ss", DatiGenerali.s_Ss[i]);
                    item = item_root.AddChildItem(PropertyItemType.PropertyItemString, "Tb", DatiGenerali.s_Tb[i]);
                    item = item_root.AddChildItem(PropertyItemType.PropertyItemString, "Tc", DatiGenerali.s_Tc[i]);
                    item = item_root.AddChildItem(PropertyItemType.PropertyItemString, "Td", DatiGenerali.s_Td[i]);
                }//if attivo
            }//end for i ps stati limite

            category.Expanded = true;

            //theta x
            category = PG1.AddCategory("PARAMETRI SISTEMA COSTRUTTIVO");
            // Index 0 of the dutt_* arrays feeds direction 1 (X) and index 1 feeds direction 2
            // (Y), so each array needs at least two entries.
            item_root = category.AddChildItem(PropertyItemType.PropertyItemString, "Dir. 1 (X)", "");
            item = item_root.AddChildItem(PropertyItemType.PropertyItemString, "classe di duttilità", DatiGenerali.dutt_classe[0]);
            item = item_root.AddChildItem(PropertyItemType.PropertyItemString, "Sub. sist. strutt.", DatiGenerali.dutt_substr[0]);
            item = item_root.AddChildItem(PropertyItemType.PropertyItemString, "alfau/alfa1", DatiGenerali.dutt_aua1[0]);
            item = item_root.AddChildItem(PropertyItemType.PropertyItemString, "fatt. str. q", DatiGenerali.dutt_q[0]);
            item_root.Expanded = true;
            //theta y
            item_root = category.AddChildItem(PropertyItemType.PropertyItemString, "Dir. 2 (Y)", "");
            item = item_root.AddChildItem(PropertyItemType.PropertyItemString, "classe di duttilità", DatiGenerali.dutt_classe[1]);
            item = item_root.AddChildItem(PropertyItemType.PropertyItemString, "Sub. sist. strutt.", DatiGenerali.dutt_substr[1]);
            item = item_root.AddChildItem(PropertyItemType.PropertyItemString, "alfau/alfa1", DatiGenerali.dutt_aua1[1]);
            item = item_root.AddChildItem(PropertyItemType.PropertyItemString, "fatt. str. q", DatiGenerali.dutt_q[1]);
            item_root.Expanded = true;

            category.Expanded = true;

            //coeff parziale mat....
            category = PG1.AddCategory("COEFF. SIC. PARZ. MATERIALI ");

            item_root = category.AddChildItem(PropertyItemType.PropertyItemString, "Livello di Conoscenza", DatiGenerali.LC);
            item_root.Tag = "LC";
            item_root.Description = "Livello di conoscenza";

            item_root = category.AddChildItem(PropertyItemType.PropertyItemString, "Acciaio per carpenteria", DatiGenerali.gamma_m_fe_carp);
            item_root.Tag = "gamma_m_fe_carp";
            item_root.Description = "Acciaio per carpenteria";

            item_root = category.AddChildItem(PropertyItemType.PropertyItemString, "Verif.Instabilita' acciaio", DatiGenerali.gamma_m_fe_inst);
            item_root.Tag = "gamma_m_fe_inst";
            item_root.Description = "Verif.Instabilita' acciaio";

            item_root = category.AddChildItem(PropertyItemType.PropertyItemString, "Acciaio per CLS armato", DatiGenerali.gamma_m_fe_ca);
            item_root.Tag = "gamma_m_fe_ca";
            item_root.Description = "Acciaio per CLS armato";

            item_root = category.AddChildItem(PropertyItemType.PropertyItemString, "Calcestruzzo CLS armato", DatiGenerali.gamma_m_cls_ca);
            item_root.Tag = "gamma_m_cls_ca";
            item_root.Description = "Calcestruzzo CLS armato";

            item_root = category.AddChildItem(PropertyItemType.PropertyItemString, "Legno per comb. eccez.", DatiGenerali.gamma_m_legno_ecc);
            item_root.Tag = "gamma_m_legno_ecc";
            item_root.Description = "Legno per comb. eccez.";

            item_root = category.AddChildItem(PropertyItemType.PropertyItemString, "Legno per comb. fond.", DatiGenerali.gamma_m_legno_fond);
            item_root.Tag = "gamma_m_legno_fond";
            item_root.Description = "Legno per comb. fond.";

            // The FRP parent row has an empty value and description and only groups the seven FRP
            // coefficients below it.
            item_root = category.AddChildItem(PropertyItemType.PropertyItemString, "FRP", "");
            item_root.Tag = "gamma_FRP";
            item_root.Description = "";
            item = item_root.AddChildItem(PropertyItemType.PropertyItemString, "collasso tipo 'A'", DatiGenerali.gamma_m_FRP_collA);
            item = item_root.AddChildItem(PropertyItemType.PropertyItemString, "delamin. tipo 'A'", DatiGenerali.gamma_m_FRP_delamA);
            item = item_root.AddChildItem(PropertyItemType.PropertyItemString, "collasso tipo 'B'", DatiGenerali.gamma_m_FRP_collB);
            item = item_root.AddChildItem(PropertyItemType.PropertyItemString, "delamin. tipo 'B'", DatiGenerali.gamma_m_FRP_delamB);
            item = item_root.AddChildItem(PropertyItemType.PropertyItemString, "Resist. Press/Fless", DatiGenerali.gamma_m_FRP_pf);
            item = item_root.AddChildItem(PropertyItemType.PropertyItemString, "Resist. Taglio/Torsione", DatiGenerali.gamma_m_FRP_vt);
            item = item_root.AddChildItem(PropertyItemType.PropertyItemString, "Resist. Confinamento", DatiGenerali.gamma_m_FRP_conf);
        }

        /// <summary>
        /// Builds the "Progetto_ParametriCalcolo" page: enum rows for code, project type, analysis
        /// type and seismic-resistant system, then read-only floor counts followed by a per-floor
        /// listing.
        /// </summary>
        private void PG1_compila_Progetto_ParametriCalcolo()
        {
            PropertyGridItem category;
            PropertyGridItem item_root;

            int i = 0;

            PG1.Verbs.Clear();
            PG1.Categories.Clear();
            PG1.HelpVisible = true;
            PG1.Tag = "Progetto_ParametriCalcolo";

            category = PG1.AddCategory("Dati di calcolo");

            // Each enum constraint pairs a label with a stored number. "NTC 2018" maps to 1 and
            // "NTC 2008" to 0, so Progetto.Norma holds 1 or 0.
            item_root = category.AddChildItem(PropertyItemType.PropertyItemEnum, "Norma", Progetto.Norma);
            item_root.Tag = "Norma";
            item_root.Constraints.Add("NTC 2018", 1);
            item_root.Constraints.Add("NTC 2008", 0);
            item_root.Value = Progetto.Norma;
            item_root.Description = "normativa di riferimento";

            item_root = category.AddChildItem(PropertyItemType.PropertyItemEnum, "Tipo di progetto", Progetto.Progetto_Tipo);
            item_root.Tag = "Progetto_Tipo";
            // Every entry of Progetto_Tipi is added with its own index as value, which makes
            // Progetto.Progetto_Tipo an index into Progetto_Tipi.
            for (i = 0; i < Progetto.Progetto_Tipi.GetLength(0); i++)
            {
                item_root.Constraints.Add(Progetto.Progetto_Tipi[i], i);
            }
            item_root.Value = Progetto.Progetto_Tipo;
            item_root.Description = "Tipologia di progetto";

            // The same index picks the label here, so Progetto_Tipo must be within the array. The
            // improvement-level row appears only when that label contains "miglioramento".
            // Contains is case-sensitive, so "Miglioramento" would not match.
            if (Progetto.Progetto_Tipi[Progetto.Progetto_Tipo].Contains("miglioramento"))
            {
                item_root = category.AddChildItem(PropertyItemType.PropertyItemDouble, "Livello miglioramento di rif.", Progetto.Progetto_LimiteMiglioramento);
                item_root.Tag = "Progetto_LimiteMiglioramento";
                item_root.Description = "Valore del livello di miglioramento sismico di riferimento";
            }

            // Like the project type, the analysis type and the seismic-resistant system below
            // store the index of the chosen array entry.
            item_root = category.AddChildItem(PropertyItemType.PropertyItemEnum, "Tipo di analisi svolta", Progetto.Calcolo_TipoAnalisi);
            item_root.Tag = "Calcolo_TipoAnalisi";
            for (i = 0; i < Progetto.Calcolo_TipiAnalisi.GetLength(0); i++)
            {
                item_root.Constraints.Add(Progetto.Calcolo_TipiAnalisi[i], i);
            }
            item_root.Description = "Tipo di analisi svolta";
            item_root.Value = Progetto.Calcolo_TipoAnalisi;

            item_root = category.AddChildItem(PropertyItemType.PropertyItemEnum, "Sistema sismo-resistente", Progetto.Progetto_SistemaSismoResistente);
            item_root.Tag = "Progetto_SistemaSismoResistente";
            for (i = 0; i < Progetto.Progetto_SistemiSismoResistente.Length; i++)
            {
                item_root.Constraints.Add(Progetto.Progetto_SistemiSismoResistente[i], i);
            }
            item_root.Description = "Sistema sismo-resistente";
            item_root.Value = Progetto.Progetto_SistemaSismoResistente;

            category.Expanded = true;

            // The count comes from Progetto.Piani and is read-only, so it cannot be edited from
            // the grid.
            item_root = category.AddChildItem(PropertyItemType.PropertyItemNumber, "n. piani", Progetto.Piani.Count);
            item_root.Tag = "Piani";
            item_root.Description = "numero di piani della struttura";
            item_root.ReadOnly = true;

            // Counts floors whose sismico flag equals 1; floors with any other value are left out
            // of this count.
            var L = Progetto.Piani.FindAll(p => p.sismico == 1);
            // This row also becomes the parent of the per-floor rows added in the loop below, so
            // all floor details hang under "presenza di piani sismici".
            item_root = category.AddChildItem(PropertyItemType.PropertyItemNumber, "presenza di piani sismici", L.Count);
            item_root.Tag = "piani";
            item_root.Description = "numero di piani sismici della struttura";
            item_root.ReadOnly = true;

            // Indexed directly by p.sismico, so each floor's sismico must be 0 ("interpiano") or 1
            // ("sismico").
            string[] deltag = new string[2] { "interpiano", "sismico" };

            PropertyGridItem item_fg;
            // Each floor adds three read-only sibling rows in list order. For example, floor 2
            // with h 3.2 and sismico 1 gives "piano n." = "2", "h" = "3.2" and "tipo" = "sismico".
            // The h text follows the current culture, so a comma decimal separator is possible.
            foreach (clPiano p in Progetto.Piani)
            {
                item_fg = item_root.AddChildItem(PropertyItemType.PropertyItemString, "piano n.", p.numero.ToString());
                item_fg.ReadOnly = true;

                item_fg = item_root.AddChildItem(PropertyItemType.PropertyItemString, "h", p.h.ToString());
                item_fg.ReadOnly = true;

                item_fg = item_root.AddChildItem(PropertyItemType.PropertyItemString, "tipo", deltag[p.sismico]);
                item_fg.ReadOnly = true;
            }
        }

        /// <summary>
        /// Builds the "Progetto_Materiali" page: an empty "Materiali" heading category, then a
        /// "c.a." category listing each matching material with its elements, concrete class and
        /// steel class.
        /// </summary>
        private void PG1_compila_Progetto_Materiali()
        {
            PropertyGridItem category;
            PropertyGridItem item_root;
            PropertyGridItem item;

            PG1.Verbs.Clear();
            PG1.Categories.Clear();
            PG1.HelpVisible = true;
            PG1.Tag = "Progetto_Materiali";

            category = PG1.AddCategory("Materiali");

            // Exact string match on tipo; the "c.a." category is added only when at least one
            // material matches, so otherwise the page holds just the heading.
            var L = Progetto.Materiali.FindAll(m => m.tipo == "c.a.");
            if (L.Count > 0)
            {
                category = PG1.AddCategory("c.a.");
                foreach (clMateriale m in L)
                {
                    // One expanded parent row per material, with the material number as its value
                    // and three string child rows.
                    item_root = category.AddChildItem(PropertyItemType.PropertyItemString, "materiale n.", m.numero);

                    item = item_root.AddChildItem(PropertyItemType.PropertyItemString, "elementi", m.elemento);

                    item = item_root.AddChildItem(PropertyItemType.PropertyItemString, "classe c.a.", m.classe);

                    item = item_root.AddChildItem(PropertyItemType.PropertyItemString, "classe fe", m.classe_fe_ca);

                    item_root.Expanded = true;
                }
                category.Expanded = true;
            }//end c.A
        }

        private void PG1_compila_input_IMG()
        {

        }

        /// <summary>
        /// Only verb id 6452145 maps to a help key. Any other id calls showHelp with the initial
        /// values of ipg and help.
        /// </summary>
        private void PG1_VerbClick(object sender, AxXtremePropertyGrid._DPropertyGridEvents_VerbClickEvent e)
        {
            string ipg = "";
            string help = "";
            int id = 0;

            id = e.verb.Id;
            if ( id == 6452145) ipg = "NTC2008_vento";
            showHelp(ipg , help);
        }

        /// <summary>
        /// Carries out the action named by an item Tag. Folder tags are handled first, then known
        /// file tags each open a picker and assign a form field. Every path ends by passing PG1.Tag
        /// back to PG1_compila.
        /// </summary>
        private void PG1_InplaceButtonAction(string tipo)
        {
            string[] ar;
            string ipg = "";
            bool torna = true;
            string fldFile = "";
            // Tags containing "DirIMG-" are split on '-', and the second piece is passed to
            // file_apri_Dir as the folder argument along with "immagini".
            if (tipo.Contains("DirIMG-"))
            {
                ar = tipo.Split('-');
                if (ar.Length > 1)
                {
                    fldFile = file_apri_Dir("immagini", ar[1]);
                    // The returned path is recorded in Progetto.DirImmaginiList only if the folder
                    // exists and Find returns null for the second piece of the tag.
                    if (Directory.Exists(fldFile))
                    {
                        var aa = Progetto.DirImmaginiList.Find(f => f == ar[1]);
                        if (aa == null)
                        {
                            Progetto.DirImmaginiList.Add(fldFile);
                        }
                    }
                }
                // Rebuilds the page and returns early, so a folder tag never reaches the file
                // switch below.
                PG1_compila(PG1.Tag.ToString());
                return;
            }

            // Every case except "CDSDir" calls file_apri_relazioniCDS with the tag and DirPrjCDS,
            // and assigns the returned path only if that file exists. A result that is not an
            // existing file leaves the field unchanged.
            switch (tipo)
            {
                case "CDSDir":
                    // torna is true unless DirPrjCDS already exists, and that flag is all
                    // file_apri_dirCDS receives.
                    if (Directory.Exists(DirPrjCDS)) torna = false;
                    file_apri_dirCDS(torna);
                    break;
                case "CDSInputRTF":
                // Both tags fall through to the same body, so either one sets fileCDS_input;
                // "CDSInputRTF" is the tag given to the input file row on the general data page.
                case "CDS_relazione_file_input":
                    ipg = file_apri_relazioniCDS(tipo, DirPrjCDS);
                    if (File.Exists(ipg)) {
                        fileCDS_input = ipg;
                    }
                    break;
                case "CDS_relazione_file_output":
                    ipg = file_apri_relazioniCDS(tipo, DirPrjCDS);
                    if (File.Exists(ipg))
                    {
                        fileCDS_output = ipg;
                    }
                    break;
                case "CDS_relazione_file_outputPO":
                    ipg = file_apri_relazioniCDS(tipo, DirPrjCDS);
                    if (File.Exists(ipg))
                    {
                        fileCDS_outputPO = ipg;
                    }
                    break;
                case "fileKipRelazioni_anteoperam":
                    ipg = file_apri_relazioniCDS(tipo, DirPrjCDS);
                    if (File.Exists(ipg))
                    {
                        fileKipRelazioni_anteoperam = ipg;
                    }
                    break;
                case "CDS_relazione_file_frequenze":
                    ipg = file_apri_relazioniCDS(tipo, DirPrjCDS);
                    if (File.Exists(ipg))
                    {
                        fileCDS_frequenze = ipg;
                    }
                    break;
                case "CDS_relazione_file_murature":
                    ipg = file_apri_relazioniCDS(tipo, DirPrjCDS);
                    if (File.Exists(ipg)) fileCDS_murature = ipg;
                    break;
                // The "murtag" tag stores its path in fileCDS_setti, not in a field with a
                // matching name.
                case "CDS_relazione_file_murtag":
                    ipg = file_apri_relazioniCDS(tipo, DirPrjCDS);
                    if (File.Exists(ipg)) fileCDS_setti = ipg;
                    break;
                case "CDS_relazione_file_CDG":
                    ipg = file_apri_relazioniCDS(tipo, DirPrjCDS);
                    if (File.Exists(ipg)) fileCDG = ipg;
                    break;
                default: 
                    break;
            }//end switch
            // Runs after every switch case, including unknown tags. If PG1.Tag was never set,
            // ToString throws here; when the call came from PG1_InplaceButtonDown, that exception
            // lands in its catch.
            PG1_compila(PG1.Tag.ToString());
        }

        /// <summary>
        /// Entry point for grid inplace buttons. It reads the clicked item's Tag as the action name
        /// and ignores items without a Tag.
        /// </summary>
        private void PG1_InplaceButtonDown(object sender, AxXtremePropertyGrid._DPropertyGridEvents_InplaceButtonDownEvent e)
        {
            try
            {
                if (e.button.Item.Tag == null) return;
                if (e.button == null) return;

                var tipo = e.button.Item.Tag.ToString();
                PG1_InplaceButtonAction(tipo);
            }
            catch (Exception AA) { MessageBox.Show(AA.Message + " - " + AA.StackTrace); }
        }
    }
}
