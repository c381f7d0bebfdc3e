/*
 * Tests of report generation from CDS and CDG data, of the report text editor and of the report
 * checks, all driven through the shared frmMain. Progetto starts a new project, saves the settings
 * through frmSettings1 and writes the input files to the paths held in frmMain's fields. Genera
 * calls a menu handler while Programma.Messaggi closes each message box with OK and collects its
 * text. The assertions read the XML written to disk with Xml and Val. State lives only in that
 * form and in those files, so every test begins by calling Progetto.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace briraDor.Tests
{
    /// <summary>generazione delle relazioni xml dai dati CDS, editor dei testi, controlli</summary>
    public class RelazioniTests
    {
        /// <summary>
        /// Reads a path field of frmMain and turns backslashes into slashes, so the path opens
        /// where the separator is "/".
        /// </summary>
        static string P(string campo) => Programma.Get<string>(campo).Replace('\\', '/');

        static XmlDocument Xml(string campo)
        {
            var d = new XmlDocument();
            d.Load(P(campo));
            return d;
        }

        // esegue azione chiudendo con OK i MessageBox che apre (Mono: finestre MessageBoxForm); ne restituisce i testi
        static List<string> Messaggi(Action azione) { return Programma.Messaggi(azione, DialogResult.OK); }

        // nuovo progetto, impostazioni scritte da frmSettings1.salva() (tipo progetto, analisi, sistema, relazioni), dati CDS in temp
        static void Progetto(int tipo, string descrizione, string relazioni, bool cds = true)
        {
            // Starts from a new project so no earlier test's data remain.
            Programma.Call("nuovo_progetto", false);
            var fs = new frmSettings1();
            fs.cboProgettoTipo.SelectedIndex = tipo;
            fs.cboTipoAnalisi.SelectedIndex = 2;                 // dinamica
            fs.cboSistemaSismoResistente.SelectedIndex = 1;      // c.a.
            fs.txtDescrizione.Text = descrizione;
            foreach (var c in new[] { fs.chkGenera_RTI, fs.chkGenera_RM, fs.chkGenera_TC, fs.chkGenera_RGF, fs.chkGenera_R102, fs.chkGenera_R8 })
                c.Checked = relazioni.Split(' ').Contains(c.Name.Substring(10));
            // salva must succeed. leggi_dati_setting then reloads the saved settings into frmMain.
            Assert.True(fs.salva());
            fs.Dispose();
            Programma.Call("leggi_dati_setting");
            // Written even without CDS data: R102_DallaRTIEDallaVerificaPuntoF expects this text
            // in paragraph F.
            File.WriteAllText(P("Filexml102_F"), "<R102F><testo nome='verifica_F'>Verifica manuale del taglio alla base: scarto 4%.</testo></R102F>");
            // Without CDS data the CDS and CDG files are not written, the case
            // Genera_DatiMancantiONonAbilitata_SoloMessaggio relies on.
            if (!cds) return;
            // Two c.a. materials (FOND. and ELEV.), Pvr 0,10 for SLV and 0,63 for SLD. No SLO is
            // given.
            File.WriteAllText(P("fileCDSxml_Input"), @"<INPUT><TABELLE/>
  <MATERIALI><CA><materiale Elem='FOND.' Classe_CLS='C25/30' Classe_Acciaio='B450C'/><materiale Elem='ELEV.' Classe_CLS='C28/35' Classe_Acciaio='B450C'/></CA></MATERIALI>
  <DATI_GENERALI><PARAMETRI_SISMICI><Vn descrizione='Vita Nominale'>50</Vn><Cluso descrizione='Classe uso'>SECONDA</Cluso></PARAMETRI_SISMICI>
    <PARAMETRI_SPETTRO_ELASTICO SL='SLV'><s_Pvr descrizione='Pvr'>0,10</s_Pvr></PARAMETRI_SPETTRO_ELASTICO>
    <PARAMETRI_SPETTRO_ELASTICO SL='SLD'><s_Pvr descrizione='Pvr'>0,63</s_Pvr></PARAMETRI_SPETTRO_ELASTICO></DATI_GENERALI></INPUT>");
            // Relative displacements at SLD do not pass: this is the NON VERIFICA the RTI summary
            // must show.
            File.WriteAllText(P("fileCDSxml_output"), "<ROOT><VERIFICHE><SPOSTAMENTI_RELATIVI SLD='NON VERIFICA'/></VERIFICHE></ROOT>");
            // Bearing capacity passes with 2,35. Settlements are marked as not performed.
            File.WriteAllText(P("fileCDGxml"), @"<CDG><Sintesi_Verifiche><VERIFICHE>
  <PORTANZA_GLOBALE descrizione='Portanza globale' valore='VERIFICATA'><coeff_sic_minimo descrizione='coeff. sicurezza minimo' valore='2,35'/></PORTANZA_GLOBALE>
  <CEDIMENTI descrizione='Cedimenti' valore='Verifica NON effettuata'/></VERIFICHE></Sintesi_Verifiche></CDG>");
        }

        /// <summary>
        /// Gives null when nothing matches, so Assert.Equal reports a mismatch instead of throwing.
        /// </summary>
        static string Val(XmlNode n, string xpath) => n.SelectSingleNode(xpath)?.InnerText;

        /// <summary>
        /// The menu handler gets a null sender and EventArgs.Empty. The texts of its message boxes
        /// are returned.
        /// </summary>
        static List<string> Genera(string menu) => Messaggi(() => Programma.Call(menu, null, EventArgs.Empty));

        [Fact]
        public void GeneraTutte_OgniRelazioneNelTreeView()
        {
            Progetto(1, "Edificio scolastico", "RTI RM TC RGF R102");
            var msg = Genera("tutteLeRelazioniToolStripMenuItem_Click");

            Assert.Contains(msg, m => m.StartsWith("Relazione dei Tabulati di Calcolo creata correttamente"));
            var relazioni = Programma.Get<TreeView>("TV1").Nodes["RELAZIONI"].Nodes.Cast<TreeNode>();
            // One node per enabled report, in the order RTI, RM, TC, RGF, R102.
            Assert.Equal(new[] { "relazione|RTI", "relazione|RM", "relazione|TC", "relazione|RGF", "relazione|R102" }, relazioni.Select(n => n.Tag.ToString()));
            Assert.All(relazioni, n => Assert.NotEmpty(n.Nodes));   // capitoli e paragrafi letti dal file in doc
        }

        [Fact]
        public void RTI_ParametriSismiciDescrizioneESintesi()
        {
            Progetto(1, "Edificio scolastico in via Roma", "RTI");
            Genera("relazioneGeneraleRTIToolStripMenuItem_Click");

            var x = Xml("Relazione_Xml_RTI");
            // Pvr 0,10 is shown as "10 %". SLO, missing from the data, shows "non considerato".
            Assert.Equal("10 %", Val(x, "//tabella[@nome='tabella_SL_considerati_01']/tr[td='SLV']/td[2]"));
            Assert.Equal("non considerato", Val(x, "//tabella[@nome='tabella_SL_considerati_01']/tr[td='SLO']/td[2]"));
            Assert.Equal("Edificio scolastico in via Roma", Val(x, "//testo[@nome='testo_par_DC_01_descrizione_generale_opera_01']"));
            Assert.Contains("DINAMICA LINEARE", Val(x, "//paragrafo[@nome='par_tipoanalisi_01']"));
            Assert.EndsWith("Testatina_RTI.doc", x.SelectSingleNode("RTI/file[@nome='testatina']/@fileext").Value);
            // The summary of results goes to its own file, separate from the RTI.
            Assert.Equal("NON VERIFICA", Val(Xml("Relazione_Xml_SintesiRisultati"), "//tabella[@nome='Tab_sintris_01_VerSpostamRelativi']/tr[2]/td[2]"));
        }

        [Fact]
        public void RM_ClassiDeiMaterialiCDS()
        {
            Progetto(1, "", "RM");
            Genera("relazioneMaterialiRMToolStripMenuItem_Click");

            var x = Xml("Relazione_Xml_RM");
            // Foundation and elevation classes come from the Elem of each CDS material.
            Assert.Contains("C25/30 (Rck 300)", Val(x, "//testo[@nome='par_CA_01_testo_00_fondazione']"));
            Assert.Contains("C28/35 (Rck 350)", Val(x, "//testo[@nome='par_CA_01_testo_00_elevazione']"));
            Assert.Contains("B450C", Val(x, "//testo[@nome='par_CA_01_testo_01_acciaio_ca']"));
        }

        [Fact]
        public void TC_TestiDiRiferimento()
        {
            Progetto(1, "", "TC");
            Genera("tabulatiDiCalcoloToolStripMenuItem_Click");
            Assert.Equal("Si allegano i tabulati di calcolo prodotti dal programma CDS.", Val(Xml("Relazione_Xml_RCDS"), "//testo[@nome='testo_TC_01']"));
        }

        [Fact]
        public void RGF_SintesiVerificheCDG()
        {
            Progetto(1, "", "RGF");
            Genera("relazioneFondazioniRGFToolStripMenuItem_Click");

            var tab = Xml("Relazione_Xml_RGF").SelectSingleNode("//paragrafo[@nome='par_subcap_02_risultati_01']/tabella[@nome='Tab_sintesi_CDG']");
            Assert.Equal("2,35", Val(tab, "tr[td='coeff. sicurezza minimo']/td[2]"));
            // The settlement row, marked as not performed, is not counted among the table's rows.
            Assert.Equal("3", tab.Attributes["rows"].Value);          // la verifica non effettuata resta fuori
        }

        [Fact]
        public void R102_DallaRTIEDallaVerificaPuntoF()
        {
            Progetto(1, "", "RTI R102");
            // The RTI is generated first. The R102 assertions find RTI paragraphs in chapters D
            // and E, and the text written by Progetto in paragraph F.
            Genera("relazioneGeneraleRTIToolStripMenuItem_Click");
            Genera("relazionePto102ìR102ToolStripMenuItem_Click");

            var x = Xml("Relazione_Xml_R102");
            Assert.Contains("DINAMICA LINEARE", Val(x, "//capitolo[@nome='cap_D_tipo_analisi_04']//paragrafo[@nome='par_tipoanalisi_01']"));
            Assert.Equal("NON VERIFICA", Val(x, "//capitolo[@nome='cap_E_presentazione_risultati_05']//tabella[@nome='Tab_sintris_01_VerSpostamRelativi']/tr[2]/td[2]"));
            Assert.Equal("Verifica manuale del taglio alla base: scarto 4%.", Val(x, "//paragrafo[@nome='par_cap_F_infogen_elaborazioni_06_01']/testo[@nome='verifica_F']"));
        }

        [Fact]
        public void Genera_DatiMancantiONonAbilitata_SoloMessaggio()
        {
            // Type 0 and no CDS data: both generations must stop with a message.
            Progetto(0, "", "RTI RM", cds: false);
            var msg = Genera("relazioneGeneraleRTIToolStripMenuItem_Click");
            Assert.Contains(msg, m => m.Contains("occorrono i seguenti dati") && m.Contains("Indicare il tipo di progetto"));
            msg = Genera("relazioneMaterialiRMToolStripMenuItem_Click");
            Assert.Contains(msg, m => m.Contains("Mancano i dati di input del CDS"));
            Assert.False(File.Exists(P("Relazione_Xml_RTI")) || File.Exists(P("Relazione_Xml_RM")));

            // RGF is not among "RTI RM", so nothing is written.
            Genera("relazioneFondazioniRGFToolStripMenuItem_Click");          // RGF non abilitata: nessuna relazione
            Assert.False(File.Exists(P("Relazione_Xml_RGF")));
            // R8 gives exactly one message.
            Assert.StartsWith("La relazione R8 non è disponibile", Assert.Single(Genera("relazioneEsistentiR8ToolStripMenuItem_Click")));
        }

        static TreeNode Nodo(TreeNodeCollection nodi, string tag) =>
            nodi.Cast<TreeNode>().Select(n => n.Tag?.ToString() == tag ? n : Nodo(n.Nodes, tag)).FirstOrDefault(n => n != null);

        // seleziona il paragrafo in TV1 e il suo primo testo in TVleft, come il click dell'utente
        static void ApriTesto(string paragrafo)
        {
            var tv1 = Programma.Get<TreeView>("TV1");
            // Sets SelectedNode and passes the same node to the handler in one expression.
            Programma.Call("TV1_AfterSelect", tv1, new TreeViewEventArgs(tv1.SelectedNode = Nodo(tv1.Nodes, paragrafo)));
            var left = Programma.Get<TreeView>("TVleft");
            // The first child of TVleft's first node is the paragraph's first text.
            Programma.Call("TVleft_AfterSelect", left, new TreeViewEventArgs(left.Nodes[0].Nodes[0]));
        }

        [Fact]
        public void Editor_DueParagrafiModificatiSalvatiERiletti()
        {
            Progetto(1, "", "RTI");
            Genera("relazioneGeneraleRTIToolStripMenuItem_Click");
            var testo = Programma.Get<TextBox>("txt_testo");

            ApriTesto("paragrafo|RTI|par_RC_AC_01_spettri_progetto|2");
            Assert.Equal(4, Programma.Get<Panel>("panel_gp_testo_tabelle").Controls.Count);   // tabelle del testo, mostrato due volte (Mono: EventClick)
            testo.Text = "Spettri di progetto secondo NTC 2018.";
            Programma.Call("butRelSave_Click", null, EventArgs.Empty);

            // A second paragraph is saved after the first. Both texts must survive in the file.
            ApriTesto("paragrafo|RTI|par_criteri_di_progetto_01|2");
            testo.Text = "Metodo semiprobabilistico agli stati limite.";
            Programma.Call("butRelSave_Click", null, EventArgs.Empty);

            var x = Xml("Relazione_Xml_RTI");
            Assert.Equal("Spettri di progetto secondo NTC 2018.", Val(x, "//testo[@nome='testo_par_RC_AC_01_spettri_progetto_01']"));
            Assert.Equal("Metodo semiprobabilistico agli stati limite.", Val(x, "//testo[@nome='testo_criteri_di_progetto_01']"));

            ApriTesto("paragrafo|RTI|par_RC_AC_01_spettri_progetto|2");
            Assert.Equal("Spettri di progetto secondo NTC 2018.", testo.Text);
            // Selecting a chapter shows its title and clears the text box.
            Programma.Call("TV1_AfterSelect", null, new TreeViewEventArgs(Nodo(Programma.Get<TreeView>("TV1").Nodes, "capitolo|RTI|cap_02_azioni_costruzione")));
            Assert.Equal("AZIONI SULLA COSTRUZIONE", Programma.Get<TextBox>("txt_titolo").Text);
            Assert.Equal("", testo.Text);
            Assert.False(Mostrato("testo_add_img") || Mostrato("button_paragrafo_refresh"));

            // titolo del capitolo salvato nella relazione e riletto
            Programma.Get<TextBox>("txt_titolo").Text = "AZIONI E CARICHI";
            // Saving a chapter title raises no message.
            Assert.Empty(Messaggi(() => Programma.Call("butRelSave_Click", null, EventArgs.Empty)));
            Assert.Equal("AZIONI E CARICHI", Val(Xml("Relazione_Xml_RTI"), "//capitolo[@nome='cap_02_azioni_costruzione']/titolo"));
            Programma.Get<TextBox>("txt_titolo").Text = "";
            // The text box is cleared first, so the title read back must come from the file.
            Programma.Call("TV1_AfterSelect", null, new TreeViewEventArgs(Nodo(Programma.Get<TreeView>("TV1").Nodes, "capitolo|RTI|cap_02_azioni_costruzione")));
            Assert.Equal("AZIONI E CARICHI", Programma.Get<TextBox>("txt_titolo").Text);
        }

        /// <summary>
        /// Visibility, by field name, of a frmMain control.
        /// </summary>
        static bool Mostrato(string nome) => Programma.Mostrato(Programma.Get<Control>(nome));

        [Fact]
        public void Editor_ImmagineEFileDelTestoSalvatiNellaRelazione()
        {
            Progetto(1, "", "RTI");
            Genera("relazioneGeneraleRTIToolStripMenuItem_Click");
            string dir = Path.Combine(Path.GetTempPath(), "p9_img");
            Directory.CreateDirectory(dir);
            string img = Path.Combine(dir, "pianta.png"), file = Path.Combine(dir, "calcolo_solaio.txt");
            // An 8×8 PNG and a text file in a temp folder as the attachments.
            using (var b = new System.Drawing.Bitmap(8, 8)) b.Save(img);
            File.WriteAllText(file, "solaio");
            // Loads the image into the project's list before the editor refers to it.
            Programma.Call("file_carica_img_file", img, false);

            ApriTesto("paragrafo|RTI|par_RC_04_Combinazioni_Calcolo|2");
            Assert.True(Mostrato("testo_add_img") && Mostrato("testo_add_file") && Mostrato("button_paragrafo_refresh"));
            // The add-image button's tag identifies the text. The same tag is used for the file.
            string tag = Programma.Get<Button>("testo_add_img").Tag.ToString();
            Programma.Call("ComminicateFrm", "add_img_testo", tag, new List<string> { "immagine|1|" + img });
            Programma.Call("add_file_testo", tag, file);
            // One image control in the text's group after the add.
            Assert.Single(Programma.Get<GroupBox>("gp_Testo_immagini").Controls.Cast<Control>());
            // importa nel paragrafo (il tag e' lblTag, come da button_Rel_addImg): l'editor resta
            Programma.Call("ComminicateFrm", "add_img_paragrafo", Programma.Get<Label>("lblTag").Text, new List<string> { "immagine|1|" + img });
            Assert.False(Programma.Get<TextBox>("txt_testo").IsDisposed);
            Programma.Call("butRelSave_Click", null, EventArgs.Empty);

            var par = Xml("Relazione_Xml_RTI").SelectSingleNode("//paragrafo[@nome='par_RC_04_Combinazioni_Calcolo']");
            // The image is recorded both at paragraph level and inside subparagrafi. The file goes
            // into the first text's fileext, followed by "|".
            Assert.Equal(img, par.SelectSingleNode("immagine/@fullfilename").Value);
            Assert.Equal(img, par.SelectSingleNode("subparagrafi/immagine/@fullfilename").Value);
            Assert.Equal(file + "|", par.SelectSingleNode("testo[1]/@fileext").Value);

            // "elimina file" dal menu dell'etichetta del file
            ApriTesto("paragrafo|RTI|par_RC_04_Combinazioni_Calcolo|2");
            // A right click on the first file label opens ContextMenu1, whose first item deletes
            // the file. The confirmation names it and is answered with OK.
            Programma.Call("lbl_gen_MouseClick", Programma.Get<Panel>("panel_gp_testo_files").Controls[0], new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0));
            var menu = Programma.Get<ContextMenuStrip>("ContextMenu1");
            Assert.Contains("calcolo_solaio.txt", Assert.Single(Messaggi(() => Programma.Call("ContextMenu1_item_Click", menu.Items[0], EventArgs.Empty))));
            Programma.Call("butRelSave_Click", null, EventArgs.Empty);
            Assert.DoesNotContain(file, Xml("Relazione_Xml_RTI").SelectSingleNode("//paragrafo[@nome='par_RC_04_Combinazioni_Calcolo']/testo[1]/@fileext").Value);
        }

        [Fact]
        public void ControlloRTI_SegnalaIlParagrafoIncompleto()
        {
            Progetto(1, "", "RTI");
            // Checking before generation reports only the missing RTI.
            Assert.Equal(new[] { "Attenzione! manca la relazione RTI" }, Genera("relazioneRTIToolStripMenuItem_Click"));

            // Progetto passed an empty description, so the description paragraph is incomplete.
            Genera("relazioneGeneraleRTIToolStripMenuItem_Click");                       // descrizione dell'opera vuota
            var msg = Genera("relazioneRTIToolStripMenuItem_Click");
            Assert.Single(msg);
            Assert.Contains("paragrafo : Descrizione della struttura è incompleto", msg[0]);
            Assert.Contains("Inserire la descrizione generale dell'opera.", msg[0]);
        }

        [Fact]
        public void ControlloProgettoCDS_RiportaLaMassaEccitata()
        {
            Progetto(1, "", "RTI");
            // nessun file delle frequenze: il controllo lo chiede e legge la stampa CDS scelta
            File.Delete(P("fileCDSxml_frequenze"));
            // With the file and the path removed, the check asks for a file. Messaggi answers the
            // file dialog with the RTF path.
            frmMain.fileCDS_frequenze = "";
            string rtf = ImportCDSTests.Stampa("frequenze.rtf", "\tFREQUENZE E MASSE ECCITATE", "\ta", "\tb", "\tc",
                "\tMassa Eccitata\t350,2\t92,5\t340,1\t89,9", "\tMassa Totale\t378,6\t\t378,6", "\td", "\te",
                "\t1\t12,5\t0,503\t5\t0,12\t0,08\t0,25\t0,24\t0,00\t0,31\t210,0\t55,4\t5,1\t1,3", "");
            var msg = Programma.Messaggi(() => Programma.Call("progettoCDSToolStripMenuItem_Click", null, EventArgs.Empty), DialogResult.OK, 0, true, rtf);
            Assert.StartsWith("Attenzione! non è stato trovato nessun file", msg[0]);
            // 92,5 is the second value of the Massa Eccitata row.
            Assert.Equal("% massa eccitata in direzione X: 92,5\n value: 92,5", msg.Last());
        }
    }
}
