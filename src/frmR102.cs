/*
 * Searches CDS input data, exported as XML, for a structural element and passes the lookup to
 * routines for each element type. cerca_elemento loads FileCDSxml_input and chooses between
 * floor-based and spatial lookup. It then validates the floor and element number taken from the
 * controls, resets the trave_ca and trave_legno holders, dispatches on the form's tipo_elemento
 * and finally refreshes the tree view. imposta_form sets which split panels are visible. Messages
 * to the owning window go out through CommunicateEvent, wrapped by fp.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using Word = Microsoft.Office.Interop.Word;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.ComponentModel;

namespace briraDor
{
    public partial class frmR102 : Form
    {
        public delegate void Communicate(string action, string tag, object obj);
        public event Communicate CommunicateEvent;
        private Action<string> fp; // richiama frmMain tramite CommunicateEvent
        //
        public string FileCDSxml_input = "";
        public string FileCDSxml_output = "";
        public string FileCDSxml_murature = "";
        public string FileCDS_output = "";
        public string Filexml102_F;  // file xml di output
        /// <summary>
        /// Resolved once, when the field initializes, from the executable's folder, giving
        /// &lt;startup folder&gt;\temp\R102xml_temp.xml.
        /// </summary>
        public string Filexml102_temp = Application.StartupPath + @"\temp\R102xml_temp.xml";
        public string file_jpg = "F102_tmp.jpg";
        public string tipo_elemento = "";
        public string tipo_input = "";
        //
        public string[] tipi_elemento = { "", "trave_ca", "trave_legno" };
        public string[] tipi_elemento_descr = new string[] { "", "trave in c.a.", "trave in legno" };
        //
        public clTraveCA trave_ca = new clTraveCA();
        public clTraveLegno trave_legno = new clTraveLegno();
        //
        public double delta_QuotaIn=0;
        public double delta_QuotaFin = 0;
        public int stampa_img_colori = 0;
        //
        private IContainer components = null;
        private MenuStrip menuStrip1;
        private StatusStrip statusStrip1;
        private SplitContainer splitCMain;
        private ToolStripMenuItem impostazioniToolStripMenuItem;
        private SplitContainer splitC_Impostazioni;
        private GroupBox gp2;
        private Label label1;
        private GroupBox gp1;
        private RadioButton rbEStraveca;
        private RadioButton rbESacciaio;
        private RadioButton rbESlegno;
        private RadioButton rbESmur;
        private Button button1;
        private TextBox txt_filoFin;
        private Label label3;
        private TextBox txt_filoIn;
        private Label label2;
        private SplitContainer spliC_RtbVdpro;
        private RichTextBox RTBtop;
        private AxVDProLib5.AxVDPro VDPro;
        private TextBox txtElNum;
        private Label label7;
        private ComboBox cboPiani;
        private GroupBox gpArmature;
        private ComboBox cbdlong;
        private Label label9;
        private RichTextBox RTB2;
        private ToolStripMenuItem salvaVerifica102ToolStripMenuItem;
        private ToolStripProgressBar statusProgressBar;
        private Label label10;
        private ComboBox cbdstaffe;
        private Label label12;
        private TextBox txtcoprif;
        private Label label11;
        private TextBox txtnw;
        private Label label14;
        private ToolStripMenuItem importaVerificaNellaRelazioneR102ToolStripMenuItem;
        private GroupBox gpTraveCA_esplicito;
        private TextBox txt_sezh;
        private Label label13;
        private TextBox txt_sezb;
        private Label label16;
        private Label label15;
        private SplitContainer splitContainerTVPG;
        private TextBox txt_lunghezza;
        private Label label17;
        private ComboBox comboBox1;
        private Label label;
        private Label label8;
        private CheckBox chkTabulato;
        private AxXtremePropertyGrid.AxPropertyGrid PG1;
        private GroupBox groupBox1;
        private Button button2;
        private TreeView TV1;
        private Button butTabCDS;
        private SplitContainer splitContainerVDRB;
        private SplitContainer splitContainerGB1_PG;
        private Button butt_null;
        private ToolStripStatusLabel statusLabel1;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem guidaToolStripMenuItem;
        private AxVDProLib5.AxVDPro VD1;
        private ToolStripMenuItem salvaBitmapToolStripMenuItem;
        //
        public frmR102()
        {
            InitializeComponent();
            // fp forwards only the action, with an empty tag and a null payload. A handler must be
            // attached to CommunicateEvent before fp runs, because invoking the null event throws
            // NullReferenceException.
            fp = action => CommunicateEvent(action, "", null);
        }
        private void imposta_form(string mode)
        {
            // The settings panel is hidden in every mode. The main form's second panel is shown
            // only for the two known modes, and any other mode leaves it as it was.
            splitC_Impostazioni.Panel1Collapsed = true;
            if (mode == "seleziona_elemento")
            {
                splitCMain.Panel2Collapsed = false;
            }
            if (mode == "analisi_carichi")
            {
                splitCMain.Panel2Collapsed = false;
            }
        }
        private void cerca_elemento()
        {
            XmlDocument DocX = new XmlDocument();
            XmlDocument docCDS = new XmlDocument();
            XmlNode nodeList;
            XmlNode n,nn;

            string msg="";
            //
            if (!File.Exists(FileCDSxml_input))
            {
                msg = "Attenzione! non è stato caricato il file dei dati di input CDS";
                MessageBox.Show(msg);
                return;
            }
            DocX.Load(FileCDSxml_input);
            if (DocX.ChildNodes.Count < 1)
            {
                msg = "Attenzione! Non sono stati letti i dati di input CDS. \n Ricarica la relazione CDS";
                MessageBox.Show(msg);
                return;
            }
            // The last top-level node is taken as the data root, which skips an XML declaration or
            // other leading nodes.
            nodeList = DocX.ChildNodes[DocX.ChildNodes.Count - 1];
            //
            tipo_input = "impalcati";
            // Floor-based lookup is the default. An empty floor selection, or any
            // DATI_ASTE_SPAZIALI child under the root, switches to spatial lookup, which needs no
            // floor.
            if (cboPiani.Text == "") tipo_input = "spaziale";
            if(nodeList.SelectNodes("DATI_ASTE_SPAZIALI").Count>0)tipo_input = "spaziale";
            //
            trave_ca = new clTraveCA();
            trave_legno = new clTraveLegno();
            //
            msg = cboPiani.Text.Trim();
            // The floor id is the trimmed text before the first hyphen, so "2 - first floor" gives
            // "2"; text without a hyphen is kept whole.
            msg = msg.Split(new char[]{'-'})[0].Trim();
            string piano = msg;
            string filoI = txt_filoIn.Text;
            string filoF = txt_filoFin.Text;
            string nelemento = txtElNum.Text;
            string lista_elementi = "";
            string rtfInput = "";
            string tipo_elemento = "";
            if (rbESlegno.Checked) tipo_elemento = "trave_legno";
            if (rbESmur.Checked) tipo_elemento = "muratura";
            if (rbESacciaio.Checked) tipo_elemento = "trave_acciaio";
            if (rbEStraveca.Checked) tipo_elemento = "trave_ca";
            // The type dispatched on below is the form's tipo_elemento field, which replaces the
            // value just taken from the radio buttons.
            tipo_elemento = this.tipo_elemento;
            //
            if (tipo_input == "impalcati")
            {
                // Floor-based lookup needs both a floor and an element number, while spatial
                // lookup needs only the number.
                if (piano.Trim() == "" || nelemento == "")
                {
                    msg = "Attenzione! indicare piano e numero dell'elemento";
                    MessageBox.Show(msg);
                    return;
                }
            }
            //
            if (tipo_input == "spaziale")
            {
                if (nelemento == "")
                {
                    msg = "Attenzione! indicare il numero dell'elemento";
                    MessageBox.Show(msg);
                    return;
                }
            }
            //
            string out_msg = "";
            // Only the two beam types start a search; any other type goes straight on to the tree
            // refresh.
            if (tipo_elemento == "trave_ca")
            {
                clTraveCA tr = new clTraveCA();
                cerca_trave_ca(piano, nelemento);
            }
            out_msg = "";
            if (tipo_elemento == "trave_legno")
            {
                cerca_trave_legno( piano,  nelemento);
            }

            // Runs once the inputs pass validation, so the tree is rebuilt even when no search was
            // started.
            TV1_compila("");

        }
    }
}
