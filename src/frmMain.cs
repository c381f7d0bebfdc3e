/*
 * Holds the main form's shared state and its top-level event flow. The fields keep working folder
 * and file names, which start as bare names and are turned into full paths by
 * inizializza_crea_directory, along with locale separators, the licence level (Auth), test mode
 * and the designer controls. The constructor builds the controls, runs inizializza and starts an
 * update check; closing asks whether to save; check_login runs protected actions only when
 * authenticated and opens the login form otherwise. imposta_header rebuilds the window title from
 * project and licence state, and the update check compares a date read from a web page with the
 * executable's write time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using Ionic.Zip;

using System.Linq.Expressions;

using Word = Microsoft.Office.Interop.Word;
using System.Diagnostics.Eventing.Reader;

namespace briraDor
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Added to SwTitle by imposta_header to form the start of the window title.
        /// </summary>
        public string SwRel = "2.24.0709";
        public string SwTitle = "Relazioni CDS NTC 2018 - rel. ";

        public string stampa_voci;
        public string stampa_relazione;

        public clRelazioniCDS RelazioniCDS = new clRelazioniCDS();
        /// <summary>
        /// A relative name until inizializza_crea_directory replaces it with a full path under the
        /// startup folder; the same applies to DirImg, DirXmlBase and DirFile_ext.
        /// </summary>
        public string DirDoc = "doc";
        public string DirImg = "";

        public string DirXmlBase = "XML";
        public string DirXmlBase_2008="XML_2008";
        public string DirXml = "";

        /// <summary>
        /// Besides becoming absolute itself, this name is placed before OODirfile_ext, so the two
        /// folders are nested.
        /// </summary>
        public string DirFile_ext = "file_ext";

        /// <summary>
        /// Bare names for the temp folder; inizializza_crea_directory adds the folder in front and
        /// ExtensionCDS after.
        /// </summary>
        public string filetxt_input = "input";
        public string filetxt_output = "output";
        public string filetxt_outputPO = "outputPO";
        public string filetxt_temp = "temp";



        /// <summary>
        /// Extension, without the dot, added to the four filetxt_* names.
        /// </summary>
        public string ExtensionCDS = "txt";//estensione
        public string KipExtension = "krel";


        public string filebase_SintesiRisultati = "XmlSR.xml";
        public string filebase_RTI = "XmlRTI.xml";
        public string filebase_RM = "XmlRM.xml";
        public string filebase_R102 = "XmlR102.xml";
        public string filebase_RCDS = "XmlRCDS.xml";
        public string filebase_RGF = "XmlRGF.xml";
        public string filebase_R8 = "XmlR8.xml";

        public string Filexml102_F = "R102xml_ptoF.xml";

        /// <summary>
        /// Ends up as a subfolder of DirFile_ext, for example StartupPath\file_ext\OOFiles with the
        /// defaults.
        /// </summary>
        public string OODirfile_ext = "OOFiles";
        public string fileCDSxml_RisPO = "CDSouputPOXml.xml";
        public string fileCDSxml_frequenze = "frequenzeCDSxml.xml";

        public string fileCDSxml_output = "CDSoutputXml.xml";
        public string fileCDSxml_cdp = "CDPXml.xml";
        public string fileCDSxml_cdf = "CDFXml.xml";
        public string fileCDSxml_murature = "CDSmuratureXml.xml";
        public string fileCDGxml = "CDGXml.xml";
        public string fileXML_Auxtesti = "Testi.xml";
        public string fileXML_PG = "PG.xml";
        public string Relazione_Xml_R102 = "R102xml.xml";
        public string Relazione_Xml_RGF = "RGFxml.xml";
        public string Relazione_Xml_RCDS = "RCDSxml.xml";
        public string Relazione_Xml_R8 = "R8xml.xml";
        public string Relazione_Xml_RBLazio = "RBLazioxml.xml";
        public string fileConfig = "config.xml";
        public string Relazione_Xml_RM = "RMxml.xml";
        public string Relazione_Xml_SintesiRisultati = "SRxml.xml";
        public string fileXML_Report = "ReportXml.xml";
        /// <summary>
        /// Static and used as the marker: once it contains DirTmp, inizializza_crea_directory skips
        /// prefixing every file name again.
        /// </summary>
        public static string fileCDSxml_Input = "CDSinputXml.xml";
        public static string fileXML_Dati = "XmlDati.xml";
        public static string fileXML_Temp = "TempXml.xml";
        public static string fileXML_TempMateriali = "TempMaterialiXml.xml";
        public static string fileXML_Materiali = "MaterialiXml.xml";

        /// <summary>
        /// Static relative name replaced by the absolute temp path; files in that folder are
        /// deleted each time the directories are set up.
        /// </summary>
        public static string DirTmp = "temp";
        public static string DirPrjCDS = "";
        public static string DirRelazioni = "";
        public string NomeStampaCDS = "STAMPA";
        /// <summary>
        /// Static paths to the CDS source files of the current project, all cleared to empty by
        /// inizializza_progetto.
        /// </summary>
        public static string fileCDS_input = "", fileCDS_output = "", fileCDS_outputPO = "", fileCDS_frequenze = "", fileCDS_murature = "", fileCDS_setti = "";
        public static string fileCDS_unioni_met = "", fileCDS_Dutt_ca = "", fileCDS_Dutt_acciaio = "", fileCDS_fuoco = "", fileCDS_tamponature = "", fileCDS_calcoli_semplificati = "";
        public static string fileCDG = "", fileCDP = "", fileCDF = "";
        public string fileKipRelazioni_anteoperam = "";
        public string Temp_XML = "";
        /// <summary>
        /// Defaults only; inizializza replaces both with the current culture's separators.
        /// </summary>
        public static string virgoladecimale = ",", virgolamigliaia = ".";
        /// <summary>
        /// 1 means full licence and 0 demo; imposta_header and check_login test for exactly 1,
        /// while imposta_menuTop treats any value above 0 as authenticated.
        /// </summary>
        public int Auth = 0;
        public clStampaSetting Stampa = new clStampaSetting();
        public List<clMateriale> Materiali = new List<clMateriale>();
        public List<clMaterialeMuratura> MaterialiMuratura = new List<clMaterialeMuratura>();
        public static clRelazione RM = new clRelazione();
        public static clRelazione R8 = new clRelazione();

        public clDatiGenerali DatiGenerali = new clDatiGenerali();

        public List<clMaterialeAcciaio> ArchivioAcciaioCDS = new List<clMaterialeAcciaio>();
        public List<clMaterialeLegno> ArchivioLegnoCDS = new List<clMaterialeLegno>();


        public List<msg_verifca> Verifiche_msg = new List<msg_verifca>();
        public int nLivXml = 5;

        /// <summary>
        /// Set by inizializza when the marker file is present; it controls only the test menu.
        /// </summary>
        public bool modeTest = false;

        /// <summary>
        /// Paragraph style names given by their Italian display names and held as object.
        /// </summary>
        public object styleHeading1 = "Titolo 1";
        public object styleHeading2 = "Titolo 2";
        public object styleHeading3 = "Titolo 3";
        public object styleNormal = "Normale";

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MenuStrip menuStrip_Top;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpMenuTop;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton nuovoToolStripButton;
        private System.Windows.Forms.ToolStripButton apriToolStripButton;
        private System.Windows.Forms.ToolStripButton salvaToolStripButton;
        private System.Windows.Forms.ToolStripButton stampaToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator;
        private System.Windows.Forms.ToolStripButton tagliaToolStripButton;
        private System.Windows.Forms.ToolStripButton copiaToolStripButton;
        private System.Windows.Forms.ToolStripButton incollaToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton ToolStripButton;
        private System.Windows.Forms.SplitContainer splitContainer1_main;
        private System.Windows.Forms.SplitContainer splitContainer2_VD;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private AxVDProLib5.AxVDPro VD1;
        private System.Windows.Forms.SplitContainer splitContainer3_TV;
        private AxXtremePropertyGrid.AxPropertyGrid PG1;
        private System.Windows.Forms.MenuStrip menuStripRight;
        private System.Windows.Forms.ToolStripMenuItem xXXToolStripMenuItem;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.RichTextBox RTB1;
        private System.Windows.Forms.MenuStrip menuStrip2;
        private System.Windows.Forms.ToolStripMenuItem apriFileToolStripMenuItem;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.ToolStripMenuItem fileCDSToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem inputToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem tXTToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem outputPushoverToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem rTFToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tXTToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem datiGeneraliToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem nuovoProgettoToolStripMenuItem;
        private System.Windows.Forms.TreeView TV1;
        private System.Windows.Forms.ToolStripMenuItem datiProgettoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem relazioniToolStripMenuItem;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.SplitContainer splitContainer4_rel;
        private System.Windows.Forms.SplitContainer splitContainer5_Rel;
        private System.Windows.Forms.Button button_paragrafo_refresh;
        private System.Windows.Forms.CheckBox chkRel_stampa;
        private System.Windows.Forms.Button bur_preview;
        private System.Windows.Forms.Button butRelSave;
        public System.Windows.Forms.Button but_copyfromText;
        private System.Windows.Forms.ToolStripMenuItem direcoryDiLavoroCDSToolStripMenuItem;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.ToolStripMenuItem testToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem convertiRTFInTxtToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem progettoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem parametriDiCalcoloToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem outputToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem risultatiPushoverToolStripMenuItem;
        /// <summary>
        /// Parent of the eight fixed slots below, which file_leggi_config fills by position with
        /// recent project paths.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem progettiRecentiToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem progetto1ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem progetto2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem progetto3ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem progetto4ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem progetto5ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem progetto6ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem progetto7ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem progetto8ToolStripMenuItem;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.ToolStripMenuItem creaRTIDaXmlToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem creaWordDocToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem generaRelazioniDaProgettoCDSToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem creRTIDocToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem apriFrmImgToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem immaginiToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem controlliToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip ContextMenu1;
        private System.Windows.Forms.ToolStripMenuItem ContextMenu1_item1;
        private System.Windows.Forms.ToolStripMenuItem ContextMenu1_item2;
        private System.Windows.Forms.ToolStripMenuItem ContextMenu1_item3;
        private System.Windows.Forms.Label labelHelp;
        private System.Windows.Forms.ToolStripMenuItem progettoCDSToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem relazioneRTIToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stampeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rTIToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem risultatiMuratureToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem verificheCDGToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem risultatiOutputCDSToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tutteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem inputToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem outputToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem muratureToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pushoverToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cDGToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem salvaConnomeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem apriProgettoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem numeroCPUToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem encryptTestoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dataToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem eliminaControlloParagrafoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deDToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importaDaTreeviewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem materialiToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem rMToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem settingFormToolStripMenuItem;
        private System.Windows.Forms.ImageList imageList_Stampe;
        private System.Windows.Forms.ToolStripMenuItem impostazioniProgettoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem settToolStripMenuItem;
        private System.Windows.Forms.SplitContainer spliContTV2;
        private System.Windows.Forms.TreeView TVleft;
        private System.Windows.Forms.GroupBox gpTVLeft_1_note;
        private System.Windows.Forms.GroupBox gpTVLeft_2_suggestion;
        private System.Windows.Forms.GroupBox gpTVLeft_2_Warning;
        private System.Windows.Forms.TextBox txt_testo_note;
        private System.Windows.Forms.TextBox txt_testo_2_warning;
        private System.Windows.Forms.TextBox txt_testo_3_avvisi;
        private System.Windows.Forms.Button testo_add_tabella;
        private System.Windows.Forms.Button testo_add_img;
        private System.Windows.Forms.SplitContainer splitContainetTesto_rel;
        private System.Windows.Forms.GroupBox gp_Testo_tabelle;
        private System.Windows.Forms.TextBox txt_testo;
        private System.Windows.Forms.TextBox txt_titolo;
        public System.Windows.Forms.GroupBox gp_Testo_immagini;
        private System.Windows.Forms.ComboBox cbo_Tabelle;
        private System.Windows.Forms.Button testo_add_file;
        private System.Windows.Forms.GroupBox gp_Testo_files;
        private System.Windows.Forms.Panel panel_gp_testo_files;
        private System.Windows.Forms.GroupBox gp_msg;
        private System.Windows.Forms.Label lblTag;
        private System.Windows.Forms.ToolStripMenuItem ventoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem creaLicToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem teToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rGFfondazToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem r102ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rPto8esistentiToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rCDStabulatiCalcoloToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem registratiToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem richiediLicenzaOFFLINEToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loginToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem softwareSiteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem controllaAggiornamentiToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem inToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem inviaUnCommentoToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem suggerimentiERichiesteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem acquistaLicenzaDusoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem generaRelazToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem relazioneGeneraleRTIToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem relazioneMaterialiRMToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tabulatiDiCalcoloToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem relazioneFondazioniRGFToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem relazionePto102ìR102ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem relazioneEsistentiR8ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tutteLeRelazioniToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem neveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem parSismiciToolStripMenuItem;
        private System.Windows.Forms.Panel panel_gp_testo_tabelle;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem pdfToolStripMenuItem;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem frm102ToolStripMenuItem;
        private System.Windows.Forms.Button butF102;
        private System.Windows.Forms.ToolStripMenuItem proceduraGuidataPuntoFRel102ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dettaglioMaterialiRMToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem testWordToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem creaNewDocToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem leggiIntestazioneEPièPaginaToolStripMenuItem;
        public System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ToolStripMenuItem elencoAllegatiToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem gestioneAllegatiToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cercaTabellaToolStripMenuItem;
        private System.Windows.Forms.ToolStripComboBox tsC_stampa_formato;
        private System.Windows.Forms.ToolStripMenuItem stampaODTToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem supportoInRemotoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem richiediUnaPresentazionePersonalizzataToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem manualePDFToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem delibera10Del14022012ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem effettuaUnTestDelleStampeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem richiediLicenzaOFFLINEToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem attivaLicenzaOFFLINEToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zipFilesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem salvaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem esportaProgettoToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ToolStripMenuItem muriATaglioMuraturaArmataToolStripMenuItem;
        /// <summary>
        /// Kept hidden and used by chk_update to load the update page.
        /// </summary>
        private System.Windows.Forms.WebBrowser webBrowser1;
        private System.Windows.Forms.ToolStripMenuItem leggiPdfToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem schedaTecnicaAllegatoBprecedenteToolStripMenuItem;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.ToolStripMenuItem soloSSintesiDeiRisultatiToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem downloadLibrerieOfficeWordToolStripMenuItem;

        /// <summary>
        /// InitializeComponent must run first because inizializza sets menus and panels; chk_update
        /// comes last and only starts a navigation whose result is handled later.
        /// </summary>
        public frmMain()
        {
            InitializeComponent();
            inizializza();
            chk_update();
        }

        /// <summary>
        /// Yes saves through Salva_progetto and then closes the project, No closes without saving,
        /// and Cancel, also returned when the dialog is dismissed, keeps the form open through
        /// e.Cancel; No is the default button.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {

          
            
            DialogResult q = MessageBox.Show("Vuoi salvare il progetto?", "chiudi applicazione?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            if (q == System.Windows.Forms.DialogResult.No)
            {
                chiudi_progetto(true);
            }
            if (q == DialogResult.Yes)
            {
                Salva_progetto("");
                chiudi_progetto(true);
            }
            if (q == DialogResult.Cancel)
                e.Cancel = true;


          
           
        }

        /// <summary>
        /// With Auth equal to 1 the action runs right away, with several print codes mapped to a
        /// report code for stampa_relazione_DOC; empty cases and unknown actions do nothing.
        /// Otherwise a login form opens without blocking, its result goes to ComminicateFrm, and
        /// the main form is hidden only for "inizializza".
        /// </summary>
        private void check_login(string action)
        {
            if (Auth == 1)
            {
                switch (action)
                {
                    case "stampa relazione":
                        break;
                    case "salva progetto":
                        // Saves to the current project's file name, while the two "con nome"
                        // actions below ask for a new one.
                        Salva_progetto(Progetto.filename);
                        break;
                    case "salva progetto con nome":
                    case "salva con nome":
                        salva_progetto_con_nome();
                        break;
                    case "stampa report":
                        break;
                    case "stampa_RM":
                        stampa_relazione_DOC("", "RM");
                        break;
                    case "stampa_RCDS":
                        // The calculation-output print code maps to the report code "TC", the same
                        // code relazioni_imposta uses for that report.
                        stampa_relazione_DOC("", "TC");
                        break;
                    case "stampa_RGF":
                        stampa_relazione_DOC("", "RGF");
                        break;
                    case "stampa_R102":
                        stampa_relazione_DOC("", "R102");
                        break;
                    case "stampa_R8":
                        stampa_relazione_DOC("", "R8");
                        break;
                    case "stampa_AllB":
                        relazione_crea_allegatoB_Lazio();
                        break;
                    case "stampa_AllB_old":
                        relazione_crea_allegatoB_Lazio_old();
                        break;
                    case "stampa_RTI":
                        stampa_relazione_DOC("", "RTI");
                        break;
                    case "stampa_Sintesi_Risultati":
                        stampa_relazione_DOC("", "Sintesi_Risultati");
                        break;
                }
            }
            else
            {
                frmLogin login = new frmLogin();
                login.CommunicateEvent += new frmLogin.Communicate(ComminicateFrm);
                login.Show();
                if (action == "inizializza") this.Hide();
            }
        }

        /// <summary>
        /// Builds the title as title and release, then the project name, the CDS data folder and
        /// the licence level, plus msg when it is not empty; with an empty titolo the dirCDS path
        /// stands in for the name.
        /// </summary>
        public  void imposta_header(string msg)
        {
            string testo = SwTitle + SwRel;
            string nomeprogetto = Progetto.titolo;
            if (Progetto.titolo == "") nomeprogetto = Progetto.dirCDS;

            string dava = testo + "| progetto: " + nomeprogetto + " | dati in: " + DirPrjCDS + " | versione ";
            // Only Auth values 1 and 0 add a label, so any other value leaves the licence part
            // after "versione" empty.
            if (Auth == 1) dava += " full";
            if (Auth == 0) dava += " light/demo";
            if (msg != "") dava += " " + msg;
                this.Text = dava;
        }

        //helpers
        private void chk_update()
        {
            // Exceptions, for example with no network, are ignored so that the update check can
            // never block startup.
            try
            {
            WebBrowser wc1 = new WebBrowser();
            string path = "https://www.updates.example/sw/app/index.php?sw=relazioni&mode=download&bol=rec";
             // Navigation is asynchronous; chk_update2 runs when the page has loaded.
             webBrowser1.Navigate(path);
             webBrowser1.DocumentCompleted += chk_update2;
    
        }
            catch { }
        }
        /// <summary>
        /// Reads the update date from the page element data_update as a yyyyMMdd number and offers
        /// the download when it is later than the executable's last write date; a missing page or
        /// element ends the check silently.
        /// </summary>
        void chk_update2(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            HtmlElement el_update = webBrowser1.Document == null ? null : webBrowser1.Document.GetElementById("data_update");
            if (el_update == null) return;
            string aa = el_update.InnerText;
            double n_update = func_converti_string_to_db(aa);
            System.IO.FileInfo fi = new System.IO.FileInfo(System.Windows.Forms.Application.ExecutablePath);
            DateTime d = fi.LastWriteTime;
             string m = "";
             string g = "";
             // Pads month and day to two digits so the string is yyyyMMdd; for example month 3 and
             // day 5 give the ending 0305.
             if (d.Month < 10) m = "0";
             if (d.Day < 10) g = "0";
            string data_sw = d.Year + m + d.Month + g + d.Day;
            double n_data_sw = func_converti_string_to_db(data_sw);

            string aa_visualizza = "";
            try
            {
                // Reorders the digits into dd/MM/yyyy for display; if the number has fewer than
                // eight digits, the text stays empty and the date is left out of the message.
                aa_visualizza = n_update.ToString().Substring(6, 2) + "/" +
                                n_update.ToString().Substring(4, 2) + "/" +
                                n_update.ToString().Substring(0, 4);
            }
            catch { }
            // Numeric yyyyMMdd comparison with a margin of one: a page date ending 0306 against an
            // executable ending 0305 gives no prompt, while 0307 does. Across a month boundary the
            // margin counts numbers, not calendar days.
            if (n_update > n_data_sw + 1)
            {
                    string msg2 = "E' disponibile una nuova versione del software";
                    if (aa_visualizza != "") msg2 += " del " + aa_visualizza;
                    msg2 += ".\n Vuoi scaricare adesso l'aggiornamento?";
                    DialogResult dialogResult1 = MessageBox.Show(msg2, "controllo aggiornamenti", MessageBoxButtons.YesNo);
                    if (dialogResult1 == System.Windows.Forms.DialogResult.Yes)
                    {
                        // Opens a separate browser on the installer address; the user is told to
                        // close the program and install once the download ends.
                        WebBrowser wc11 = new WebBrowser();
                        MessageBox.Show("Al termine del download chiudere il programma e installare la nuova versione");
                        wc11.Navigate("https://www.updates.example/sw/relazioni/download/melriTorSetup.exe");
                    }
             }
        }
    }
}
