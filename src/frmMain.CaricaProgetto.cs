/*
 * Loads project data into the main form and builds XML pieces for report tables. Relation sections
 * read from a project node are written to per-type XML files and registered in Relazioni. General
 * structure and seismic data are copied from the CDS input XML into DatiGenerali, and each read
 * step is logged through func_addreport under an increasing code. Helper methods build pushover
 * result tables as standalone XML elements whose rows are appended as markup text, copy and search
 * nodes, quote XPath literals, and edit fileXML_Temp and fileXML_Auxtesti on disk, which act as
 * state shared between calls.
 */
using System;

using System.Collections.Generic;
using System.Linq;

using System.Xml;
using System.IO;

using System.Globalization;
using System.Management;


using System.Windows.Forms;


using System.Drawing.Imaging;

namespace briraDor
{
    public partial class frmMain : Form
    {
        #region dichiarazioni variabili e delegate functions
        /// <summary>
        /// Copies one relation section from a project node into its own XML file and registers it
        /// in Relazioni. The node name picks the target path: RTI, RM, RGF, R102 and R8 each map to
        /// their own file, while both TC and RCDS map to the RCDS file. An existing entry with the
        /// same nome is reused, so loading the same section twice updates one entry instead of
        /// adding a second.
        /// </summary>
        private void file_carica_relazioni_da_progetto(ref XmlNode xNode)
        {
            XmlDocument xDoc = new XmlDocument();
            clRelazione tipo = new clRelazione();
            string tipoR = xNode.Name;
            string xmlf = "";
            if (tipoR == "RTI") xmlf = Relazione_Xml_RTI;
            if (tipoR == "RM") xmlf = Relazione_Xml_RM;
            if (tipoR == "RGF") xmlf = Relazione_Xml_RGF;
            if (tipoR == "TC" || tipoR == "RCDS") xmlf = Relazione_Xml_RCDS;
            if (tipoR == "R102") xmlf = Relazione_Xml_R102;
            if (tipoR == "R8") xmlf = Relazione_Xml_R8;

            if (xNode != null)
            {
                // The match is on nome, which here is the element name such as RTI or TC; a miss
                // returns null and marks the entry as new.
                tipo = Relazioni.Find(delegate(clRelazione rel) { return (rel.nome == tipoR); });
                bool nuova = tipo == null;
                if (nuova) { tipo = new clRelazione(); Relazioni.Add(tipo); }
                tipo.nome = tipoR;
                xDoc = new XmlDocument();
                // The copy gets a fresh root element with the source's name and inner XML.
                // Attributes on the source node itself are not carried over. The standalone
                // document lets the section be saved as a file of its own.
                XmlNode newFirst = xDoc.CreateElement(xNode.Name);
                xDoc.AppendChild(newFirst);
                newFirst.InnerXml = xNode.InnerXml;
                tipo.XmlFile = xmlf;
                // XmlDocument.Save overwrites any file already at this path.
                xDoc.Save(tipo.XmlFile);
                // The title is read from a titolo child only for entries created in this call, so
                // an existing entry keeps the title it already had.
                if (nuova && xNode.SelectSingleNode("titolo") != null)
                    tipo.titolo = xNode.SelectSingleNode("titolo").InnerText;
            }
            xDoc = null;
        }
        /// <summary>
        /// Reads general structure and seismic parameters from the CDS input XML into DatiGenerali
        /// as raw strings, reporting each step to func_addreport with a code, a message, a level
        /// and a failure flag as the last argument. Codes follow the steps actually taken. With
        /// every group present, DATI_GENERALI is 1001, the structure group is 1002, its four fields
        /// are 1003 to 1006, the seismic group is 1007 and its twelve fields are 1008 to 1019. A
        /// missing group skips its fields, and later codes shift down.
        /// </summary>
        private void file_carica_dati_progetto()
        {
            // Runs before the file check, so it happens even when the input file is missing.
            imposta_form("");

            // A missing input file ends the load with no report entry.
            if (!File.Exists(fileCDSxml_Input)) return;

            // x is the running report code, raised by one before each step. str and t are assigned
            // only on failure, so a success report passes whatever message and level the latest
            // failure left, or the initial empty string and "1".
            int x = 1000;
            string t = "1";
            string str = "";
            XmlDocument xDocinput = new XmlDocument();
            xDocinput.Load(fileCDSxml_Input);
            // The last top-level node is used as root, so a leading XML declaration is skipped.
            XmlNode xRoot = xDocinput.ChildNodes[xDocinput.ChildNodes.Count - 1];
            if (xRoot == null) return;

            XmlNode xNodeDatiG, xNod;
            // Fields are looked up by element name under each group, so the expected layout is
            // DATI_GENERALI holding DATI_GENERALI_STRUTTURA and PARAMETRI_SISMICI.
            XmlNode xNodeDatiGr = xRoot.SelectSingleNode("DATI_GENERALI");
            x++;
            if (xNodeDatiGr == null)
            {
                t = "1";
                str = "Nella stampa di input CDS mancano i 'Dati Generali'";
                func_addreport(x.ToString(), str, t, "", "", true);
            }
            else
            {
                // A found group is still logged under its code, with the last argument false.
                func_addreport(x.ToString(), str, t, "", "", false);
                xNodeDatiG = xNodeDatiGr.SelectSingleNode("DATI_GENERALI_STRUTTURA");
                x++;
                if (xNodeDatiG == null)
                {
                    t = "1";
                    str = "Dalle stampe di input CDS è impossibile leggere i 'Dati Generali Struttura'";
                    func_addreport(x.ToString(), str, t, "", "", true);
                }
                else
                {
                    func_addreport(x.ToString(), str, t, "", "", false);

                    x++;
                    xNod = xNodeDatiG.SelectSingleNode("Max_dim_X");
                    if (xNod == null)
                    {
                        t = "1";
                        str = "Impossibile leggere la Max dim X (Dati Generali - Stampe Input)";
                        func_addreport(x.ToString(), str, t, "", "", true);
                    }
                    else
                    {
                        // Values are stored as the raw inner text, without parsing, so text such
                        // as "12,50" keeps its comma.
                        DatiGenerali.MaxDimX = xNod.InnerText;
                        func_addreport(x.ToString(), str, t, "", "", false);
                    }
                    x++;
                    xNod = xNodeDatiG.SelectSingleNode("Max_dim_Y");
                    if (xNod == null)
                    {
                        t = "1";
                        str = "Impossibile leggere la Max dim Y (Dati Generali - Stampe Input)";
                        func_addreport(x.ToString(), str, t, "", "", true);
                    }
                    else
                    {
                        DatiGenerali.MaxDimY = xNod.InnerText;
                        func_addreport(x.ToString(), str, t, "", "", false);
                    }
                    x++;
                    xNod = xNodeDatiG.SelectSingleNode("H_edif");
                    if (xNod == null)
                    {
                        t = "1";
                        str = "Impossibile leggere la H edif (Dati Generali - Stampe Input)";
                        func_addreport(x.ToString(), str, t, "", "", true);
                    }
                    else
                    {
                        DatiGenerali.Hmax = xNod.InnerText;
                        func_addreport(x.ToString(), str, t, "", "", false);
                    }
                    x++;
                    xNod = xNodeDatiG.SelectSingleNode("delta_T");
                    if (xNod == null)
                    {
                        // delta_T failures are reported with level "0" instead of "1", as are
                        // DirSis_1 failures.
                        t = "0";
                        str = "Impossibile leggere il delta Termico (Dati Generali - Stampe Input)";
                        func_addreport(x.ToString(), str, t, "", "", true);
                    }
                    else
                    {
                        DatiGenerali.DeltaT = xNod.InnerText;
                        func_addreport(x.ToString(), str, t, "", "", false);
                    }
                }
                // The seismic group is read even when the structure group was missing, so its code
                // is 1007 when the structure group is present and 1003 when it is absent.
                xNodeDatiG = xNodeDatiGr.SelectSingleNode("PARAMETRI_SISMICI");
                x++;
                if (xNodeDatiG == null)
                {
                    t = "1";
                    str = "Dalle stampe di input CDS è impossibile leggere i 'Parametri Sismici'. Verificare di aver stampato i 'Dati Generali'";
                    func_addreport(x.ToString(), str, t, "", "", true);
                }
                else
                {
                    func_addreport(x.ToString(), str, t, "", "", false);
                    x++;
                    xNod = xNodeDatiG.SelectSingleNode("Vn");
                    if (xNod == null)
                    {
                        t = "1";
                        str = "Impossibile leggere la Vita Nominale Vn (Dati Generali - Stampe Input)";
                        func_addreport(x.ToString(), str, t, "", "", true);
                    }
                    else
                    {
                        DatiGenerali.Vn = xNod.InnerText;
                        func_addreport(x.ToString(), str, t, "", "", false);
                    }
                    x++;
                    xNod = xNodeDatiG.SelectSingleNode("Cluso");
                    if (xNod == null)
                    {
                        t = "1";
                        str = "Impossibile leggere la Classe d'uso della struttura (Dati Generali - Stampe Input)";
                        func_addreport(x.ToString(), str, t, "", "", true);
                    }
                    else
                    {
                        DatiGenerali.Cluso = xNod.InnerText;
                        func_addreport(x.ToString(), str, t, "", "", false);
                    }
                    x++;
                    xNod = xNodeDatiG.SelectSingleNode("Coord_latN");
                    if (xNod == null)
                    {
                        t = "1";
                        str = "Impossibile leggere la Coord lat. Nord (Dati Generali - Stampe Input)";
                        func_addreport(x.ToString(), str, t, "", "", true);
                    }
                    else
                    {
                        DatiGenerali.Coord_latN = xNod.InnerText;
                        func_addreport(x.ToString(), str, t, "", "", false);
                    }
                    x++;
                    xNod = xNodeDatiG.SelectSingleNode("Coord_longE");
                    if (xNod == null)
                    {
                        t = "1";
                        str = "Impossibile leggere la Coord long. Est (Dati Generali - Stampe Input)";
                        func_addreport(x.ToString(), str, t, "", "", true);
                    }
                    else
                    {
                        DatiGenerali.Coord_longE = xNod.InnerText;
                        func_addreport(x.ToString(), str, t, "", "", false);
                    }
                    x++;
                    xNod = xNodeDatiG.SelectSingleNode("CatSuolo");
                    if (xNod == null)
                    {
                        t = "1";
                        str = "Impossibile leggere la Cat. Suolo (Dati Generali - Stampe Input)";
                        func_addreport(x.ToString(), str, t, "", "", true);
                    }
                    else
                    {
                        DatiGenerali.CatSuolo = xNod.InnerText;
                        func_addreport(x.ToString(), str, t, "", "", false);
                    }
                    x++;
                    xNod = xNodeDatiG.SelectSingleNode("CTopog");
                    if (xNod == null)
                    {
                        t = "1";
                        str = "Impossibile leggere il Coeff. Topografico (Dati Generali - Stampe Input)";
                        func_addreport(x.ToString(), str, t, "", "", true);
                    }
                    else
                    {
                        DatiGenerali.CTopog = xNod.InnerText;
                        func_addreport(x.ToString(), str, t, "", "", false);
                    }
                    x++;
                    xNod = xNodeDatiG.SelectSingleNode("SisCostr_X");
                    if (xNod == null)
                    {
                        t = "1";
                        str = "Impossibile leggere Sistema Costruttivo in dir. X (Dati Generali - Stampe Input)";
                        func_addreport(x.ToString(), str, t, "", "", true);
                    }
                    else
                    {
                        DatiGenerali.SisCostr_X = xNod.InnerText;
                        func_addreport(x.ToString(), str, t, "", "", false);
                    }

                    x++;
                    xNod = xNodeDatiG.SelectSingleNode("SisCostr_Y");
                    if (xNod == null)
                    {
                        t = "1";
                        str = "Impossibile leggere il Sist. Costruttivo sismo res. in dir Y (Dati Generali - Stampe Input)";
                        func_addreport(x.ToString(), str, t, "", "", true);
                    }
                    else
                    {
                        DatiGenerali.SisCostr_Y = xNod.InnerText;
                        func_addreport(x.ToString(), str, t, "", "", false);
                    }
                    x++;
                    xNod = xNodeDatiG.SelectSingleNode("Reg_H");
                    if (xNod == null)
                    {
                        t = "1";
                        str = "Impossibile leggere la Regolarità in altezza della struttura (Dati Generali - Stampe Input)";
                        func_addreport(x.ToString(), str, t, "", "", true);
                    }
                    else
                    {
                        DatiGenerali.Reg_H = xNod.InnerText;
                        func_addreport(x.ToString(), str, t, "", "", false);
                    }
                    x++;
                    xNod = xNodeDatiG.SelectSingleNode("Reg_Pianta");
                    if (xNod == null)
                    {
                        t = "1";
                        str = "Impossibile leggere la Regolarità in pianta della struttura (Dati Generali - Stampe Input)";
                        func_addreport(x.ToString(), str, t, "", "", true);
                    }
                    else
                    {
                        DatiGenerali.Reg_Pianta = xNod.InnerText;
                        func_addreport(x.ToString(), str, t, "", "", false);
                    }
                    x++;
                    xNod = xNodeDatiG.SelectSingleNode("DirSis_1");
                    if (xNod == null)
                    {
                        t = "0";
                        str = "Impossibile leggere la direzione del sisma 1 (Dati Generali - Stampe Input)";
                        func_addreport(x.ToString(), str, t, "", "", true);
                    }
                    else
                    {
                        DatiGenerali.DirSis_1 = xNod.InnerText;
                        func_addreport(x.ToString(), str, t, "", "", false);
                    }
                    x++;
                    xNod = xNodeDatiG.SelectSingleNode("Sis_vert");
                    if (xNod == null)
                    {
                        t = "1";
                        str = "Impossibile leggere la presenza di sisma verticale (Dati Generali - Stampe Input)";
                        func_addreport(x.ToString(), str, t, "", "", true);
                    }
                    else
                    {
                        DatiGenerali.Sis_vert = xNod.InnerText;
                        func_addreport(x.ToString(), str, t, "", "", false);
                    }
                }
            }


        }
        /// <summary>
        /// Checks a relation type name and resolves its entry. The name is upper-cased and checked
        /// against the tipi list of a fresh clRelazione, so "rti" and "RTI" are treated the same,
        /// and an unknown name shows a message and stops. The lookup here matches on tipo, whereas
        /// file_carica_relazioni_da_progetto matches on nome. Further work happens only for RTI.
        /// </summary>
        private void relazione_carica_da_progetto(string tipo)
        {
            clRelazione rel = new clRelazione();
            if (!rel.tipi.Contains(tipo.ToUpper()))
            {
                MessageBox.Show("Relazione " + tipo + " sconosciuta");
                return;
            }

            rel = Relazioni.Find(r => r.tipo == tipo.ToUpper());
            // A miss creates a new object, which is not added to Relazioni.
            if (rel == null) rel = new clRelazione();
            rel.tipo = tipo.ToUpper();

            XmlDocument xDoc = new XmlDocument();

            #region Relazione trsmissibile
            if (tipo.ToUpper() == "RTI")
            {

                // RTI is a member separate from the local rel. Its XmlFile is reset to the default
                // path only when the stored path has no file, and the second check shows a warning
                // when that default is missing too.
                if (!File.Exists(RTI.XmlFile)) RTI.XmlFile = Relazione_Xml_RTI;
                if (!File.Exists(RTI.XmlFile))
                {
                    MessageBox.Show("attenzione! impossibile generare il file " + RTI.XmlFile + ". err 23677");
                    return;
                }

            }
            #endregion

        }
        #endregion


        #region general functions x external files
        /// <summary>
        /// Parses a number that may use a comma or a dot as the decimal separator by turning commas
        /// into the invariant "." before parsing. An empty string returns -10000, while unparsable
        /// text returns 0, so callers can tell an empty field from a bad one. For example, "3,25"
        /// gives 3.25, "abc" gives 0, and "1,234.5" becomes "1.234.5" and gives 0. A null argument
        /// fails the "" test, and the Replace call inside the try then throws, so null also gives
        /// 0.
        /// </summary>
        public static double func_converti_string_to_db(string str)
        {
            if (str == "") return -10000;

            NumberFormatInfo nfi = NumberFormatInfo.InvariantInfo;
            double x = 0;
            try
            {
                x = Convert.ToDouble(str.Replace(",", nfi.NumberDecimalSeparator), nfi);
            }
            catch { }

            return x;
        }
        private string func_converti_txt_xml(string testo)  // NON E' IMPLEMENTATO O UTILIZZATO metto a return 
        {
            return "";
        }
        /// <summary>
        /// Joins the trimmed elements with no separator, so {" a ", "b "} gives "ab" and an empty
        /// array gives "".
        /// </summary>
        private string func_Array_to_string(string[] Arr)
        {
            string ua = "";
            for (int i = 0; i < Arr.Length; i++)
            {
                ua += Arr[i].Trim();
            }
            return ua;
        }
        /// <summary>
        /// Creates an element named nome, appends it to xParent, then sets four attributes, with
        /// the XML attribute "nome" taking nomeA. xDoc must own xParent, or AppendChild throws.
        /// </summary>
        private XmlNode func_crea_nodo_xml(XmlDocument xDoc, XmlNode xParent, string nome,string level, string nomeA, string descrizione, string valore)
        {
            XmlNode xval = xDoc.CreateElement(nome);
            xParent.AppendChild(xval);
            ((XmlElement)xval).SetAttribute("level", level);
            ((XmlElement)xval).SetAttribute("nome", nomeA);
            ((XmlElement)xval).SetAttribute("descrizione", descrizione);
            ((XmlElement)xval).SetAttribute("valore", valore);
            return xval;
        }
        /// <summary>
        /// Builds the pushover summary table as a standalone element whose rows are markup text.
        /// Size and column names come from cerca_PushOver_minimi, and one data row per string array
        /// comes from cerca_PushOver_valori, one cell per value, lower-cased. For example, with
        /// element 5 "4" and element 6 "A B", the table gets rows 7 and cols 6.
        /// </summary>
        private XmlNode func_crea_tabella_RisultatiGenerali_PO_sintesi()
        {
            Random randNum = new Random();
            string[] POMinimi;
            POMinimi = cerca_PushOver_minimi("");
            string ua;
            string tablex;
            string[] spPOn;
            int ub, uc;

            // Rows are element 5 plus three header rows, so "4" gives 7; int.Parse throws if the
            // text is not an integer.
            int simR = int.Parse(POMinimi[5]) + 3;
            int rowsheadf = 2; // pga, Isic, riga iniziale
            int simbREf = 2; // numero di intestazioni per ogni punto in cui ho fatto le PO
            string strPO = POMinimi[6].Trim();
            // Two header columns plus two per space-separated name. Split(' ') keeps empty
            // entries, so a double space inside the list counts as an extra name. "A B" gives 2 +
            // 2*2 = 6.
            int simC = rowsheadf + simbREf * strPO.Split(' ').Count() ;


            XmlDocument xDoc1 = new XmlDocument();
            XmlNode xOut = xDoc1.CreateElement("RisultatiGeneraliPO");
            xOut = xDoc1.AppendChild(xOut);

            ((XmlElement)xOut).SetAttribute("rows", simR.ToString());
            ((XmlElement)xOut).SetAttribute("cols", simC.ToString());
            ((XmlElement)xOut).SetAttribute("titolo", "Risultati generali dell'analisi pushover");
            ((XmlElement)xOut).SetAttribute("rndname", randNum.Next().ToString());
            
            // colsw joins widths with "|": 40 for the first column, then one width per column of
            // each name pair (60 when there are at most two names, 40 when there are more), then
            // 200 for the last column. "A B" gives "40|60|60|60|60|200".
            string colss = "40|";
            spPOn = POMinimi[6].Trim().Split(' ');
            ub = 0;
            for (; ub < 2 * spPOn.Length; ub++)
            {
                if (spPOn.Length <= 2) colss += "60|";
                if (spPOn.Length > 2) colss += "40|";
            }
            colss += "200";
            ((XmlElement)xOut).SetAttribute("colsw", colss);
            ((XmlElement)xOut).SetAttribute("align", "center");

            // Rows are built as one string and parsed once by the InnerXml assignment, so every
            // tag here must be well formed or that assignment throws.
            ua = "<tr bgcolor=\"grey\">";
            ua += "<td font=\"bold\" merge=\"100\" align=\"center\">Riassunto risultati analisi pushover</td>";
            ua += "</tr>";

            ua += "<tr>";
            ua += "<td></td>";
            ub = 0;
            for (; ub < spPOn.Length; ub++)
            {
                // Each name cell is followed by an empty cell, giving two cells per name to line
                // up with the PGA/g and Isic pair in the next row.
                ua += "<td merge=\"2\" align=\"center\">" + spPOn[ub] + "</td>";
                ua += "<td></td>";
            }
            ua += "</tr>";


            ua += "<tr font=\"bold\">";
            ua += "<td>PO n.</td>";
            ub = 0;
            while (ub < spPOn.Length)
            {
                tablex = "PGA/g";
                ua += "<td>" + tablex + "</td>";
                tablex = "Isic";
                ua += "<td>" + tablex + "</td>";
                ub++;
            }
            ua += "<td>percorso di carico</td>";
            ua += "</tr>";
           
            List<string[]> lPO = new List<string[]>();
            lPO = cerca_PushOver_valori("");
            ub = 0;
            foreach (string[] x in lPO)
            {
                ua += "<tr>";
                ub++;
                for (uc = 0; uc < x.Length; uc++)
                {
                    ua += "<td size=\"8\">" + x[uc].ToLower() +"</td>";
                }
                ua += "</tr>";
            }
            // Appending through += reparses the existing children together with the new rows.
            xOut.InnerXml += ua;
            return xOut;
        }
        /// <summary>
        /// Builds a fixed three-row, five-column table of the minimum pushover results, all from
        /// cerca_PushOver_minimi. Element 0 goes under pushover n., 1 under Pga with " g" appended,
        /// 2 under Isic,sism, 3 under q and 4 under stato limite, while element 7 is placed inside
        /// the Isic,sism header. The same minima are also exposed as the attributes Ismin, PGAmin
        /// and SLmin, and SL carries element 6 with spaces turned into "|".
        /// </summary>
        private XmlNode func_crea_tabella_RisultatiGenerali_PO_minimi()
        {
            XmlDocument xCDSin = new XmlDocument();
            Random randNum = new Random();
            string[] POMinimi;
            POMinimi = cerca_PushOver_minimi("");

            string ua;
            string[] ub;
            int uc, ud;
            int simR = 3;
            int simC = 5;
            XmlDocument xDoc1 = new XmlDocument();
            XmlNode xOut = xDoc1.CreateElement("MinimiRisultatiPO");
            xOut = xDoc1.AppendChild(xOut);

            ((XmlElement)xOut).SetAttribute("rows", simR.ToString());
            ((XmlElement)xOut).SetAttribute("cols", simC.ToString());
            ((XmlElement)xOut).SetAttribute("colsw", "80|60|100|50|80");
            ((XmlElement)xOut).SetAttribute("titolo", "Coeff. sic. minimi dall'analisi pushover");
            ((XmlElement)xOut).SetAttribute("rndname", randNum.Next().ToString());
            ((XmlElement)xOut).SetAttribute("nome", "MinimiRisultatiPO");

            ((XmlElement)xOut).SetAttribute("SL", POMinimi[6].Replace(" ","|"));
            ((XmlElement)xOut).SetAttribute("Ismin", POMinimi[2].Trim());
            ((XmlElement)xOut).SetAttribute("PGAmin", POMinimi[1].Trim());
            ((XmlElement)xOut).SetAttribute("SLmin", POMinimi[4].Trim());
            ua = "<tr bgcolor=\"grey\">";
            ua += "<td font=\"bold\" merge=\"100\">Valori minimi dall'analisi pushover</td>";
            ua += "</tr>";

            ua += "<tr font=\"bold\">";
            ua += "<td>pushover n.</td>";
            ua += "<td>Pga</td>";
            ua += "<td>Isic,sism (" + POMinimi[7] + ")</td>";
            ua += "<td>q</td>";
            ua += "<td>stato limite</td>";
            ua += "</tr>";

            ua += "<tr font=\"bold\">";
            ua += "<td>" + POMinimi[0] + "</td>";
            ua += "<td>" + POMinimi[1] + " g</td>";
            ua += "<td>" + POMinimi[2] + "</td>";
            ua += "<td>" + POMinimi[3] + "</td>";
            ua += "<td>" + POMinimi[4] + "</td>";
            ua += "</tr>";

            xOut.InnerXml += ua;
            return xOut;
        }
        /// <summary>
        /// Builds the same three-row minima table from cerca_PushOver_minimi as
        /// func_crea_tabella_RisultatiGenerali_PO_minimi. It differs only in its titolo, in having
        /// no nome or minima attributes, and in a colsw whose widths are joined by "-" instead of
        /// "|".
        /// </summary>
        private XmlNode func_crea_tabella_da_nodo(string[,] Arr, string titolo)
        {
            XmlDocument xCDSin = new XmlDocument();
            Random randNum = new Random();
            string[] POMinimi;
            POMinimi = cerca_PushOver_minimi("");

            string ua;
            string[] ub;
            int uc, ud;
 
            int simR = 3;
            int simC = 5;
            XmlDocument xDoc1 = new XmlDocument();
            XmlNode xOut = xDoc1.CreateElement("MinimiRisultatiPO");
            xOut = xDoc1.AppendChild(xOut);
            
            ((XmlElement)xOut).SetAttribute("rows", simR.ToString());
            ((XmlElement)xOut).SetAttribute("cols", simC.ToString());
            ((XmlElement)xOut).SetAttribute("colsw", "80-60-100-50-80");
            ((XmlElement)xOut).SetAttribute("titolo", "Sintesi risultati dell'analisi pushover");
            ((XmlElement)xOut).SetAttribute("rndname", randNum.Next().ToString());


            ua = "<tr bgcolor=\"grey\">";
            ua += "<td font=\"bold\" merge=\"100\">Valori minimi dall'analisi pushover</td>";
            ua += "</tr>";


            ua += "<tr font=\"bold\">";
            ua += "<td>pushover n.</td>";
            ua += "<td>Pga</td>";
            ua += "<td>Isic,sism (" + POMinimi[7] + ")</td>";
            ua += "<td>q</td>";
            ua += "<td>stato limite</td>";
            ua += "</tr>";


            ua += "<tr font=\"bold\">";
            ua += "<td>" + POMinimi[0] + "</td>";
            ua += "<td>" + POMinimi[1] + " g</td>";
            ua += "<td>" + POMinimi[2] + "</td>";
            ua += "<td>" + POMinimi[3] + "</td>";
            ua += "<td>" + POMinimi[4] + "</td>";
            ua += "</tr>";


            xOut.InnerXml += ua;

            return xOut;
        }

        /// <summary>
        /// Queries the WMI class Win32_Processor and returns the processorID property of the first
        /// instance, or an empty string when there is none.
        /// </summary>
        private string func_get_CPU_number()
        {
            string cpuInfo = string.Empty;
            string temp = "";
            ManagementClass mc = new ManagementClass("win32_processor");
            ManagementObjectCollection moc = mc.GetInstances();

            foreach (ManagementObject mo in moc)
            {
                if (cpuInfo == "")
                {
                    //Get only the first CPU's ID
                    cpuInfo = mo.Properties["processorID"].Value.ToString();
                    break;
                }
            }

            return cpuInfo;
        }
        /// <summary>
        /// Formats the current local time by tipo, matched after lower-casing: "lts" gives the long
        /// time, "lds" the long date and "dt" the default ToString, all in the current culture.
        /// With encrypt true, the chosen text is passed through func_encrypt_text before it is
        /// returned.
        /// </summary>
        private string func_get_datatime_now(string tipo, bool encrypt)
        {
            DateTime dateValue;
            dateValue = new DateTime();
            dateValue = DateTime.Now;
            dateValue.ToLongTimeString();
            string str = "";

           str += dateValue.ToString() + "\n" + dateValue.ToLongTimeString() + "\n" + dateValue.ToLongDateString();
            str += "\n long: " + dateValue.Ticks;
            switch (tipo.ToLower())
            {
                case "lts":
                    str = dateValue.ToLongTimeString();
                    break;
                case "lds":
                    str = dateValue.ToLongDateString();
                    break;
                case "dt":
                    str = dateValue.ToString();
                    break;
                case "MMddyyyy":
                    string.Format("{0:ddMMyyyy}", dateValue);
                    break;
                default:
                    // Any tipo not matched above, including "", returns the Ticks count as a digit
                    // string.
                    str = dateValue.Ticks.ToString();
                    break;
            }           
            if (encrypt) str = func_encrypt_text(str, false);
            return str;
        }

        private void funz_encrypt_file(string filename)
        {
        }
        /// <summary>
        /// Creates an element named nome in xDocDEst and copies the chosen parts of xFrom without
        /// attaching the result; the caller appends it. An empty nome returns null. When both
        /// innertext and innerxml are set, the inner XML wins because it is assigned second. For a
        /// tabella source, a missing rndname gets a random one, and a missing titolo is built from
        /// the first tr row by joining its td texts with spaces, so cells "A" and "B" give "A B";
        /// with no tr row, titolo is "". These checks read xFrom, not the copy.
        /// </summary>
        private XmlNode func_xml_copia_nodo(XmlDocument xDocDEst, string nome, XmlNode xFrom, bool attributes, bool innertext, bool innerxml, string extra)
        {
            if (nome == "") return null;
            string csValue = "";

            XmlNode xNodoIf = xDocDEst.CreateElement(nome);
            if (innertext) xNodoIf.InnerText = xFrom.InnerText;
            if (innerxml) xNodoIf.InnerXml = xFrom.InnerXml;
            if (attributes)
            {
                foreach (XmlAttribute bq in xFrom.Attributes)
                {
                    ((System.Xml.XmlElement)(xNodoIf)).SetAttribute(bq.Name, bq.Value);
                }
            }
            Random randNum;
            if (xFrom.Name == "tabella")
            {
                if (xFrom.Attributes.GetNamedItem("rndname") == null)
                {
                    randNum = new Random();
                    ((System.Xml.XmlElement)(xNodoIf)).SetAttribute("rndname", randNum.Next().ToString());
                }
                if (xFrom.Attributes.GetNamedItem("titolo") == null)
                {
                    XmlNode xN = xFrom.SelectSingleNode("tr");
                    if (xN != null)
                    {
                        csValue = "";
                        foreach (XmlNode xcell in xN.SelectNodes("td"))
                        {
                            csValue = csValue + xcell.InnerText + " ";
                        }
                        csValue = csValue.Trim();
                    }
                    ((System.Xml.XmlElement)(xNodoIf)).SetAttribute("titolo", csValue);
                }
            }
            return xNodoIf;
        }
        private XmlNode func_xml_cerca_childnode(XmlNode xRoot, string criteria, int levels)
        {
            XmlNode xout = null;
            string str = "";
            string cont = "";
            for (int i = 0; i < levels; i++)
            {
                cont = "descendant::" + str + criteria;
                xout = xRoot.SelectSingleNode(cont);
                if (xout != null) return xout;
                str += "*/";
            }
            return xout;
        }
        /// <summary>
        /// Quotes a string as an XPath 1.0 literal, which has no escape for quotes. Text with no
        /// apostrophe gets single quotes, text with an apostrophe but no double quote gets double
        /// quotes, and text with both is split into concat pieces: a'b"c becomes
        /// concat('a',"'",'b"c').
        /// </summary>
        internal static string func_xpath_literal(string s)
        {
            if (!s.Contains("'")) return "'" + s + "'";
            if (!s.Contains("\"")) return "\"" + s + "\"";
            return "concat('" + s.Replace("'", "',\"'\",'") + "')";
        }
        /// <summary>
        /// After user confirmation, removes one file name from the "|"-separated fileext list of
        /// the testo element whose nome equals nodename in fileXML_Temp, then saves the file. It
        /// does nothing unless temp is true, the file exists, the testo element is found and it has
        /// a fileext attribute.
        /// </summary>
        private void func_xml_elimina_file_from_testo(string nodename, bool temp, string filename)
        {
            XmlDocument xDn = new XmlDocument();
            if (!temp) return;
            if (!File.Exists(fileXML_Temp)) return;
            xDn.Load(fileXML_Temp);
            XmlNode xN = xDn.FirstChild;
            if (xN == null) return;
            XmlNode xTesto = null;
            string cs = "";
            for (int i = 0; i < 4; i++)
            {
                xTesto = xN.SelectSingleNode(cs + "testo[@nome=" + func_xpath_literal(nodename) + "]");
                if (xTesto != null)
                 {
                    break;
                }
                cs += "*/";
            }

            if (xTesto == null) return;
            if (xTesto.Attributes.GetNamedItem("fileext") == null) return;


            DialogResult scelta = MessageBox.Show("Sei sicuro di voler eliminare il file \n" + filename + "\n dal testo ?", "warning", MessageBoxButtons.OKCancel);
            if (scelta != DialogResult.OK) return;
            string[] sArr = ((XmlNode)(xTesto)).Attributes.GetNamedItem("fileext").Value.Split('|');
            string files = "";
            // Rebuilds the list from every non-blank entry that differs exactly from filename,
            // each followed by "|". Removing "a.pdf" from "a.pdf|b.pdf|" gives "b.pdf|". Every
            // copy of filename is dropped, and the comparison is case-sensitive.
            for (int i = 0; i < sArr.Length; i++)
            {
                if (sArr[i] != filename && sArr[i].Trim() != "") files += sArr[i] + "|";
            }
            ((XmlNode)(xTesto)).Attributes.GetNamedItem("fileext").Value = files;
            xDn.Save(fileXML_Temp);


        }
        /// <summary>
        /// Removes the first immagine element whose fullfilename equals filename, searching the
        /// root's children and up to three levels below, and saves fileXML_Temp without asking for
        /// confirmation. It does nothing unless temp is true and the file exists.
        /// </summary>
        private void func_xml_elimina_img_from_paragrafo(string nodename, bool temp, string filename)
        {
            XmlDocument xDn = new XmlDocument();
            if (!temp) return;
            if (!File.Exists(fileXML_Temp)) return;
            xDn.Load(fileXML_Temp);
            XmlNode xN = xDn.FirstChild;
            if (xN == null) return;
            XmlNode xIMG = null;
            string cs = "";
            for (int i = 0; i < 4; i++)
            {
                xIMG = xN.SelectSingleNode(cs + "immagine[@fullfilename=" + func_xpath_literal(filename) + "]");
                if (xIMG != null)
                {
                    break;
                }
                cs += "*/";
            }
         
            if (xIMG == null) return;
            xIMG.ParentNode.RemoveChild(xIMG);
            xDn.Save(fileXML_Temp);
            XmlNode xTesto = null;
            cs = "";
            for (int i = 0; i < 4; i++)
            {
                xTesto = xN.SelectSingleNode(cs + "testo[@nome=" + func_xpath_literal(nodename) + "]");
                if (xTesto != null)
                {
                    break;
                }
                cs += "*/";
            }
            
        }

        /// <summary>
        /// Writes a copy of xOrig, with its attributes and inner XML, as the only root of
        /// fileXML_Temp, replacing the file. The removal helpers above then load and edit this
        /// copy, not the original node. A null node leaves the file as it was.
        /// </summary>
        private void func_xml_crea_FileXML_Temp(XmlNode xOrig)
        {
            if (xOrig == null) return;

            XmlDocument xDOut = new XmlDocument();
            XmlNode xOut = xDOut.CreateElement(xOrig.Name);
            xDOut.AppendChild(xOut);

            foreach (XmlAttribute xAtt in xOrig.Attributes)
            {
                ((System.Xml.XmlElement)xOut).SetAttribute(xAtt.Name, xAtt.Value);
            }
            xOut.InnerXml = xOrig.InnerXml;
            xDOut.Save(fileXML_Temp);
        }
        /// <summary>
        /// Stores a tabella element in the TABELLE section of fileXML_Auxtesti, keyed by its nome
        /// attribute. A matching entry has attributes set one by one and its inner XML replaced, so
        /// attributes it has that the new table lacks are kept; otherwise a new entry is appended.
        /// rndname is never copied. Null input or an element not named tabella is ignored, and a
        /// table without nome shows an error and nothing is saved.
        /// </summary>
        private void func_xml_carica_tabella_FileAux(XmlNode xTabella)
        {
            if (xTabella == null) return;
            if (xTabella.Name != "tabella") return;
            XmlDocument xDoc = new XmlDocument();
            XmlNode xtabs = null;
            XmlNode xroot = null;
            // A missing file is first written as a ROOT element holding empty TESTI and TABELLE
            // sections.
            if (!File.Exists(fileXML_Auxtesti))
            {
                xroot = xDoc.CreateElement("ROOT");
                XmlNode xTs = xDoc.CreateElement("TESTI");
                xtabs = xDoc.CreateElement("TABELLE");
                xDoc.AppendChild(xroot);
                xroot.AppendChild(xTs);
                xroot.AppendChild(xtabs);
                xDoc.Save(fileXML_Auxtesti);
            }
            // The file is loaded even right after being created, so both paths go on from its
            // on-disk content.
            xDoc.Load(fileXML_Auxtesti);
            if (xDoc.ChildNodes.Count < 1) return;
            // As in file_carica_dati_progetto, the last top-level node is taken as root; a TABELLE
            // section is added if that root lacks one.
            xroot = xDoc.ChildNodes[xDoc.ChildNodes.Count - 1];
            xtabs = xroot.SelectSingleNode("TABELLE");
            if (xtabs == null)
            {
                xtabs = xDoc.CreateElement("TABELLE");
                xroot.AppendChild(xtabs);
            }

            XmlNode xN;
            if (xTabella.Attributes.GetNamedItem("nome") == null)
            {
                MessageBox.Show("Attenzione! impossibile creare la tabella.\n Err. d11");
                return;
            }
            string nome = xTabella.Attributes.GetNamedItem("nome").Value;
            // The combo box text is titolo when present, otherwise nome.
            string titolen = nome;
            if (xTabella.Attributes.GetNamedItem("titolo") != null) titolen = xTabella.Attributes.GetNamedItem("titolo").Value;
            xN = xtabs.SelectSingleNode("tabella[@nome=" + func_xpath_literal(nome) + "]");
            if (xN == null)
            {
                xN = xDoc.CreateElement("tabella");
                xtabs.AppendChild(xN);
                string[] elements = { titolen, nome };
                // Only new entries add a combo item, so saving the same table again adds no second
                // item.
                cbo_Tabelle.Items.Add(titolen);
            }
            foreach (XmlAttribute xAtt in xTabella.Attributes)
            {
                if (xAtt.Name != "rndname") ((System.Xml.XmlElement)xN).SetAttribute(xAtt.Name, xAtt.Value);
            }
            xN.InnerXml = xTabella.InnerXml;
            xDoc.Save(fileXML_Auxtesti);
        }
        #endregion
      
    }
}
