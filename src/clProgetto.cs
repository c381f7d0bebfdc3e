/*
 * Holds a building project's data in classes whose public fields carry default values: the project
 * itself, its floors, reinforced-concrete beams, masonry materials, attachments, images, print
 * settings and reports built from chapters and paragraphs. Several int fields of clProgetto are
 * positions into the string arrays declared just before them, so a number stored in a saved
 * project selects a text label. Inizializza empties the project's lists and leaves one default
 * print setting. imposta_relazioni appends three report definitions to the shared
 * frmMain.Relazioni list. clStampaSetting.imposta_doc must run on an RtfDocument before its
 * colour, font and size members are used, because they stay unset until then.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using AODL.Document;
using Ionic.Zip;
using Microsoft.Win32;


namespace briraDor
{
    //---------------------------------------------
    public class clProgetto
    {
        public string titolo = "";
        public string dirCDS = "";
        public string fileMelriTor_anteoperam = ""; // file di anteoperam
        public string fileMeccanismi_anteoperam = ""; // file di anteoperam
        public string fileMeccanismi_anteoperamTabulati = ""; // file di anteoperam
        public string fileMeccanismi_anteoperamTabulatiStampa = ""; // file di anteoperam
        public string fileExt_anteoperam = ""; // file di anteoperam
        public string filename = ""; // salvataggio progetto
        public string filepath = ""; // salvataggio progetto
        public string DirRelazioni = "";
        public string descrizione = "";
        public string descrizione_sintetica = "";
        public string nome_progettista_1 = "";
        public string nome_progettista_2 = "";
        public string nome_committente = "";
        public string nome_geologo = "";
        public DateTime data = new DateTime();
        public string[] Norme = new string[] { "NTC 2008", "NTC 2018" };
        /// <summary>
        /// Norma is a position in Norme, so the default 1 selects "NTC 2018"; any value outside
        /// 0..1 throws IndexOutOfRangeException when it is used to index Norme.
        /// </summary>
        public int Norma = 1;
        public string opera_caratteristiche = "";
        public string opera_descrizione = "";
        public string opera_intervento = "";
        /// <summary>
        /// Four entries, each starting as the text "0" rather than a number.
        /// </summary>
        public string[] AO_Is = new[] { "0", "0", "0", "0" };
        public List<clImg> Immagini = new List<clImg>();
        public List<string> DirImmaginiList = new List<string>();
        public string[] Anteoperam_Tipi = new[] { "ignora", "cds", "meccanismi", "ext" };
        /// <summary>
        /// Position in Anteoperam_Tipi (0..3); the default 0 selects "ignora".
        /// </summary>
        public int Anteoperam_Tipo = 0;
        public string[] Calcolo_TipiAnalisi = new string[] { "nessuna analisi selezionata", "statica", "dinamica","statica nodale","dinamica nodale", "pushover", "dinamica non lineare" };
        /// <summary>
        /// Position in Calcolo_TipiAnalisi (0..6); the default 0 is the "nessuna analisi
        /// selezionata" entry.
        /// </summary>
        public int Calcolo_TipoAnalisi = 0;
        public string[] Progetto_Tipi = new string[] { "tipo progetto non selez.", "nuova costruzione", "verifica esistente", "adeguamento sismico", "miglioramento sismico", "calcolo non sismico", "intervento locale" };
        /// <summary>
        /// Position in Progetto_Tipi (0..6); the default 0 is the "tipo progetto non selez." entry.
        /// </summary>
        public int Progetto_Tipo = 0;
        public double Progetto_LimiteMiglioramento = 0.6;
        public string[] Progetto_SistemiSismoResistente = new string[] { "non indicato", "c.a.", "muratura", "acciaio", "legno", "misto c.a.-muratura", "misto c.a.-acciaio", "isolato", "altro" };
        /// <summary>
        /// Position in Progetto_SistemiSismoResistente (0..8); the default 0 selects "non
        /// indicato".
        /// </summary>
        public int Progetto_SistemaSismoResistente = 0;
        /// <summary>
        /// Both two-element arrays start with null entries, not empty strings as most string fields
        /// here do.
        /// </summary>
        public string[] Vulnerabilita_AO = new string[2];
        public string[] Vulnerabilita_PO = new string[2]; // PO=OP
        public string ModelloMuratura = "";
        public List<clPiano> Piani = new List<clPiano>();
        public List<clMateriale> Materiali = new List<clMateriale>();
        public List<clStampaSetting> StampaSettings = new List<clStampaSetting>();
        public clControlli Controlli = new clControlli();
        //---------------------------------------------
        public void Inizializza()
        {
            // Clears Materiali, Piani, Immagini and StampaSettings. DirImmaginiList and all scalar
            // fields keep their current values.
            Materiali.Clear();
            Piani.Clear();
            Immagini.Clear();
            StampaSettings.Clear();
            // StampaSettings ends up with exactly one entry. Its size values stay 0 until
            // inizializza or imposta_doc is called on it.
            clStampaSetting stampa = new clStampaSetting();
            StampaSettings.Add(stampa);
        }
        public void imposta_relazioni()
        {
            // frmMain.Relazioni is reached through the type name and is not cleared here, so each
            // call appends three more reports. The entries are numbered 1, 2 and 3 with the tipo
            // codes "RTI", "RM" and "102".
            clRelazione rel;
            // =========================
            rel = new clRelazione();
            rel.titolo = "RELAZIONE TECNICA ILLUSTRATIVA";
            rel.numero = 1;
            rel.tipo = "RTI";
            frmMain.Relazioni.Add(rel);
            // =========================
            rel = new clRelazione();
            rel.titolo = "RELAZIONE SUI MATERIALI";
            rel.tipo = "RM";
            rel.numero = 2;
            frmMain.Relazioni.Add(rel);
            // =========================
            rel = new clRelazione();
            rel.titolo = "RELAZIONE 10.2";
            rel.tipo = "102";
            rel.numero = 3;
            frmMain.Relazioni.Add(rel);
        }
    }
    public class clControlli
    {
        /// <summary>
        /// Starts as true for every new clControlli.
        /// </summary>
        public bool Relazioni_impostate_ask = true;
    }
    public class clRelazioniCDS
    {
    }
    //---------------------------------
    // Elementi di Progetto originari
    //---------------------------------
    public class clPiano
    {
        public int numero = 0;
        /// <summary>
        /// An int flag that defaults to 1 for each new floor.
        /// </summary>
        public int sismico = 1;
        public double h = 0;
    }

    public class clTraveCA
    {
        public string numero = "";
        public string piano = "";
        public double quoatIn = 0;
        public double quotaFin = 0;
        public string FiloIn = "";
        public string FiloFin = "";
        public double L = 0;
        /// <summary>
        /// Six values, all starting at 0.
        /// </summary>
        public double[] disassamenti = new double[6];
        /// <summary>
        /// Each entry is a string array, so the load figures are held as text.
        /// </summary>
        public List<string[]> AnalisiCarichi = new List<string[]>();
        public string UMcarichi = "kN/m";
        public string tipo_verifica = "Tensioni Ammissibili";
        public double Ma = 0;
        public double Mm = 0;
        public double V = 0;
        public string q = "";
        public string qd = "";
        public string classe_cls = "";
        public string classe_Fe = "";
        public double sigma_c_amm = 0;
        public double sigma_fe_amm = 0;
        public string fcd = "";
        public string fyd = "";
        public double Ai = 0;
        public double As = 0;
        public double copriferro = 2;
        public int nfi = 0;
        public int nfs = 0;
        public string tipologia = "";
        public double b = 0;
        public double h = 0;
        public double staffe_d = 8;
        public double staffe_passo_a = 0;
        public double staffe_passo_m = 0;
        public double staffe_L_app = 0;
        public double long_d = 12;
        public string crit_geo = "";
        public string crit_prog = "";
        public string tipo_elemento = "";
        /// <summary>
        /// Collects the result messages for this beam; it starts empty.
        /// </summary>
        public List<msg_verifca> Verifiche_msg = new List<msg_verifca>();
    }

    // ----------------------------------------
    // verifiche
    // ----------------------------------------
    public class msg_verifca
    {
        public string titolo = "";
        public string valore = "";
        public string descrizione = "";
        public string tipo = "";
        /// <summary>
        /// Unless set otherwise, each message has level "item" and tag "NO".
        /// </summary>
        public string level = "item";
        public string tag = "NO";
    }

    // ------------------------
    // Clasdi Relazione
    // ------------------------
    public class clParagrafo
    {
        public int numero;
        public string titolo = "";
        public string descrizione = "";
        /// <summary>
        /// A paragraph carries its own images and texts. attiva is an int flag defaulting to 1,
        /// while clRelazione uses a bool for its own attiva.
        /// </summary>
        public List<clImg> ImgList = new List<clImg>();
        public List<clTesto> Testi = new List<clTesto>();
        public int attiva = 1;
    }
    //---------------------------------------------
    public class clCapitolo
    {
        public int numero = 0;
        public string titolo = "";
        public string descrizione = "";
        /// <summary>
        /// Reports nest as clRelazione, then Capitoli, then Paragrafi, each paragraph holding Testi
        /// and ImgList.
        /// </summary>
        public List<clParagrafo> Paragrafi = new List<clParagrafo>();
        public int attiva = 1;
    }
    // -------------------------   clMaterialeMuratura  ------------------------
    public class clMaterialeMuratura
    {
        public int numero;
        /// <summary>
        /// The string fields on this line, those named on the nome line, fk, fvk0 and the four
        /// arrays have no initializer, so they are null until assigned.
        /// </summary>
        public string numero_archivio_CDS;
        public string descrizione;
        public string descr2;
        public string descrizione_estesa = "";
        public VDProLib5.VdConstFill fillmode;
        public string hatchBlock = "BRICK";
        /// <summary>
        /// The pen colour is stored as text in "(r,g,b)" form, here with red component 153 and the
        /// other two 0.
        /// </summary>
        public string pencolor = "(153,0,0)";
        public string UM_resist = "kg/cmq";
        public string UM_peso = "kg/mc";
        public string nome, E, G, Ebase, Gbase;
        public bool carMecc_auto = true;
        public string gamma = "";
        public string fm = "";
        public string fk;
        public string fd = "";
        public string tau0 = "";
        public string gm = "";
        public string duT = "";
        public string duf = "";
        public string fvk0;
        /// <summary>
        /// Defaults to 2, while LC3 holds a separate text value that defaults to "a".
        /// </summary>
        public int LC = 2;
        public int n_tab11D = 0;
        public string LC3 = "a";
        public string[] fm_T8A21;
        public string[] t0_T8A21;
        public string[] E_T8A21;
        public string[] G_T8A21;
        public string FC = "";
        public int numT11D = 0;
        /// <summary>
        /// The seven T2_ fields are text flags that all start as "1".
        /// </summary>
        public string T2_malta_buona = "1";
        public string T2_giunti_sottili = "1";
        public string T2_ricorsi_listature = "1";
        public string T2_connessione_trasversale = "1";
        public string T2_nucleo_scadente = "1";
        public string T2_iniezioni_leganti = "1";
        public string T2_intonaco_armato = "1";
        /// <summary>
        /// FRP_rete is a text flag that defaults to "NO".
        /// </summary>
        public string FRP_rete = "NO";
        public string FRP_descrizione = "";
        public string FRP_Gram = "";
        public string FRP_Magl = "";
    }
    //-----------------  clAllegato -----------------------
    public class clAllegato
    {
        /// <summary>
        /// A single Random is shared by every clAllegato, so ids from all instances come from one
        /// sequence.
        /// </summary>
        private static readonly System.Random rnd = new System.Random();
        public string file = "";
        public string nome = "";
        public string relazione = "";
        public string titolo = "";
        public int includi = 1;
        public string id = "";
        public string filecopy = "";
        public string descrizione = "";
        //================================================
        private System.Xml.XmlNode xNodo()
        {
            System.Xml.XmlNode xElem;
            // Each call builds the element in a new XmlDocument and does not append it, so the
            // node belongs to that document; adding it to another document needs ImportNode. Only
            // file, nome, relazione and titolo are written as attributes.
            System.Xml.XmlDocument xDoc = new System.Xml.XmlDocument();
            xElem = xDoc.CreateElement("allegato");
            ((System.Xml.XmlElement)(xElem)).SetAttribute("file", @file);
            ((System.Xml.XmlElement)(xElem)).SetAttribute("nome", nome);
            ((System.Xml.XmlElement)(xElem)).SetAttribute("relazione", relazione);
            ((System.Xml.XmlElement)(xElem)).SetAttribute("titolo", titolo);
            return xElem;
        }
        //================================================
        public void crea_unique_id()
        {
            string cs = "";
            for (int i=0; i<10; ++i)
            {
                cs += rnd.Next().ToString();
            }
            // id becomes the decimal text of one non-negative int below int.MaxValue from the
            // shared Random, for example "1559595546".
            id = rnd.Next().ToString();
        }
    }

    // ------------
    // Relazione
    // ------------
    public class clStampaSetting
    {
        public struct sColor
        {
            public DW.RtfWriter.ColorDescriptor bck_1row;
            public DW.RtfWriter.ColorDescriptor grey;
            public DW.RtfWriter.ColorDescriptor nero;
            public DW.RtfWriter.ColorDescriptor red;
            public DW.RtfWriter.ColorDescriptor blue;
        }
        public struct sFont
        {
            public DW.RtfWriter.FontDescriptor times;
            public DW.RtfWriter.FontDescriptor arial;
            public DW.RtfWriter.FontDescriptor courier;
            public DW.RtfWriter.FontDescriptor calibri;
            public DW.RtfWriter.FontDescriptor verdana;
            public DW.RtfWriter.FontDescriptor font;
        }
        public struct sSize
        {
            public int p;
            public int H1;
            public int H2;
            public int table_1_row;
        }
        /// <summary>
        /// These struct fields hold default zero or null members until imposta_doc fills them.
        /// </summary>
        public sFont font;
        public sColor color;
        public sSize size;
        //-------------
        // default
        //-------------
        public string relazione = "default";
        public int Wimg = 580;
        public int page_W = 600;
        public int page_H = 848;
        /// <summary>
        /// Four margins of 20 each; clRelazione keeps its own margins in T, B, L, R order.
        /// </summary>
        public int Margini_T = 20, Margini_B = 20, Margini_L = 20, Margini_R = 20;
        public int formato = 0;
        public double r_punti_pixel = 0.75;
        /// <summary>
        /// Three widths that add up to 430.
        /// </summary>
        public double[] w_cell_intestazione = new double[] { 200, 180, 50 };
        public double w_cell_std = 100;
        public int cell_paddings = 2;
        public string tabella_borders = "1|-1";
        //----
        public bool resize_images = true;
        public int resize_ifbigger = 1;
        public int imgs_posizione = 1;
        public bool stampa_img_2D_bw = true;
        public double images_scala = 1;
        public string Nodo3D_name = "Nodo3D";
        public string Nodo2D_name = "Nodo2D";
        //----
        public string stampaPF_voci = "all";
        /// <summary>
        /// The default footer is placeholder text that contains a line break.
        /// </summary>
        public string footer_utente = "Studio xxxxx,\n Via xxxxxxxx";
        //----
        public string stampaU_voci = "all";
        public int stampa_num_max_verifiche = 1;

        //-------------
        public void inizializza()
        {
            // Sets the paragraph size to 10, heading sizes to 14 and 12, and the first-row size to
            // 12. imposta_doc calls this before it does anything else.
            size.p = 10;
            size.H1 = 14;
            size.H2 = 12;
            size.table_1_row = 12;
        }
        // -------------------------------
        public void imposta_doc(ref DW.RtfWriter.RtfDocument doc)
        {
            // The colours and fonts are created through the given document, so every new
            // RtfDocument needs its own call before these members are used for it. The document
            // itself is not replaced, even though it is passed by ref.
            inizializza();
            color.grey = doc.createColor(new DW.RtfWriter.Color(20, 20, 20));
            color.nero = doc.createColor(new DW.RtfWriter.Color(10, 10, 10));
            color.bck_1row = doc.createColor(new DW.RtfWriter.Color(50, 50, 50));
            // Red is given as a hex string, while the other colours use separate 0..255
            // components.
            color.red = doc.createColor(new DW.RtfWriter.Color("ff0000"));
            color.blue = doc.createColor(new DW.RtfWriter.Color(0, 0, 255));

            font.times = doc.createFont("Times New Roman");
            font.arial = doc.createFont("Arial");
            font.courier = doc.createFont("Courier New");
            font.calibri = doc.createFont("Calibri");
            font.verdana = doc.createFont("Verdana");
            // The font used by default is set to the Calibri descriptor made just above.
            font.font = font.calibri;
        }
    }
    // -----------------------------
    public class clRelazione
    {
        public int numero;
        public string tipo = "";
        public string nome = "";
        public string titolo = "";
        public string descrizione = "";
        public List<clCapitolo> Capitoli = new List<clCapitolo>();
        public string XmlFile = "";
        /// <summary>
        /// A hyphen-separated list of type codes, six by default.
        /// </summary>
        public string tipi = "RTI-RM-RGF-R102-R8-RCDS"; // capitoli attivi
        // NEW STAMPA
        public string[] stampa_header = new string[] { "%%Progetto%%", "Relazione sui materiali", "1" };
        public string[] stampa_footer = new string[] { "Studio XXX", "", "0" };
        /// <summary>
        /// This report's own margins, in top, bottom, left, right order, each defaulting to 20.
        /// </summary>
        public int[] stampa_margini = new int[] { 20, 20, 20, 20 }; // T, B, L, R
        public int stampa_num_pagin = 1;
        public bool attiva = true;
        public bool genera = true;
        /// <summary>
        /// Attachments start empty for each report.
        /// </summary>
        public List<clAllegato> Allegati = new List<clAllegato>();
    }
    //============ clImg =================
    public class clImg
    {
        public string nome = "";
        public string fullfilename = "";
        public string filename = "";
        public string titolo = "";
        public string relazione = "";
        public string capitolo = "";
        public int numero = 0;
        /// <summary>
        /// Each image starts with number 0 and autoNum set to true.
        /// </summary>
        public bool autoNum = true;
        public string dir = "";
        public string tipo = "";
    }
}
