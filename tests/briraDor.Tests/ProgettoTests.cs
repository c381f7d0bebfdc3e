/*
 * Tests the project lifecycle of the main form: new, open, save, recent projects, zip export and
 * reading a CDS folder. Progetto writes fixture .krel files under a temp folder together with a
 * cds folder of dummy images and STAMPA prints, and the tests open them through file_apri_progetto
 * while Risposte answers any modal prompts. Assertions read the result from the static
 * frmMain.Progetto (through Prj), from static frmMain fields, and from controls fetched by name
 * such as TV1. Because this state lives in statics shared across tests, xUnit's call to Dispose
 * after each test resets Relazioni_impostate_ask, and Nuovo closes the settings window left open
 * by nuovo_progetto.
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
    /// <summary>lavori sul progetto: nuovo, apri, salva, progetti recenti, esporta zip, cartella CDS</summary>
    public class ProgettoTests : IDisposable
    {
        static readonly string Dir = Path.Combine(Path.GetTempPath(), "p7_progetto");
        /// <summary>
        /// CDS folder for the fixture prints and images; the tests expect it to exist on disk
        /// whenever a fixture project is opened.
        /// </summary>
        static readonly string Cds = Path.Combine(Dir, "cds");

        // risponde ai MessageBox e ai dialoghi modali aperti durante a (timer sul thread del test):
        // ai MessageBox con risposta, ai dialoghi file con nomeFile; restituisce i testi dei MessageBox
        static List<string> Risposte(Action a, DialogResult risposta, string nomeFile = null) { return Programma.Messaggi(a, risposta, 0, true, nomeFile); }

        // progetto .krel con tre immagini, due relazioni, dati CDS, PG e report; la cartella CDS esiste
        static string Progetto(string nome, string descrizione)
        {
            // Creating sol also creates Cds and Dir, so Progetto can be called before anything
            // else exists.
            Directory.CreateDirectory(Path.Combine(Cds, "sol"));
            // Each dummy file contains its own name; only its presence matters to the program.
            foreach (string f in new[] { "pianta.png", "prospetto.jpg", "sezione.png", "STAMPA1.rtf", "STAMPA2.rtf" })
                File.WriteAllText(Path.Combine(Cds, f), f);
            string img = "";
            // Three images with their titles, all under Cds and marked autonum, which the tree
            // later numbers 1 to 3 in this order.
            foreach (string[] i in new[] { new[] { "pianta.png", "Pianta piano terra" }, new[] { "prospetto.jpg", "Prospetto nord" }, new[] { "sezione.png", "Sezione A-A" } })
                img += "<immagine nome='" + Path.GetFileNameWithoutExtension(i[0]) + "' fullfilename='" + Path.Combine(Cds, i[0]) + "' autonum='True'><filename>" + i[0]
                    + "</filename><titolo>" + i[1] + "</titolo><tipo>modello2d</tipo><dir>" + Cds + "</dir></immagine>";
            string file = Path.Combine(Dir, nome + ".krel");
            // Holds the values the round-trip test reads back: Norma 1, Calcolo_TipoAnalisi 2,
            // Progetto_Tipo 3, Max_dim_X 24.5, a PG voce and report id 1001.
            File.WriteAllText(file, "<?xml version='1.0' encoding='utf-8'?><Progetto>"
                + "<Dati_Progetto><DirPrjCDS NomeStampaCDS='STAMPA'>" + Cds + "</DirPrjCDS><Descrizione>" + descrizione + "</Descrizione>"
                + "<Progettista1>Ing. Rossi</Progettista1><Committente>Comune di Prova</Committente><Norma>1</Norma>"
                + "<Calcolo_TipoAnalisi>2</Calcolo_TipoAnalisi><Progetto_Tipo>3</Progetto_Tipo></Dati_Progetto>"
                + "<Files><RelazioniCDS><RelazioneCDS_input>" + Path.Combine(Cds, "STAMPA1.rtf") + "</RelazioneCDS_input><RelazioneCDS_output>"
                + Path.Combine(Cds, "STAMPA2.rtf") + "</RelazioneCDS_output></RelazioniCDS></Files>"
                + "<Immagini><DirImmaginiList><dir>" + Cds + "</dir></DirImmaginiList><ImmaginiList>" + img + "</ImmaginiList></Immagini>"
                + "<DatiCDS><INPUT><DATI_GENERALI><DATI_GENERALI_STRUTTURA><Max_dim_X>24.5</Max_dim_X></DATI_GENERALI_STRUTTURA></DATI_GENERALI></INPUT></DatiCDS>"
                + "<RELAZIONI><RTI><titolo>RELAZIONE TECNICA</titolo><capitolo nome='premessa'><titolo>Premessa</titolo><paragrafi>"
                + "<paragrafo nome='oggetto'><titolo>Oggetto</titolo></paragrafo></paragrafi></capitolo></RTI>"
                + "<RM><titolo>RELAZIONE SUI MATERIALI</titolo><capitolo nome='cls'><titolo>Calcestruzzo</titolo></capitolo></RM></RELAZIONI>"
                + "<PG><Progetto_DatiCDS><voce nome='dir'>x</voce></Progetto_DatiCDS></PG>"
                + "<REPORT><REPORT_RELAZIONI_CDS><r id='1001'>ok</r></REPORT_RELAZIONI_CDS></REPORT></Progetto>");
            return file;
        }

        /// <summary>
        /// Read on each access, not cached, so it always follows the object frmMain.Progetto holds
        /// at that moment.
        /// </summary>
        static clProgetto Prj { get { return frmMain.Progetto; } }

        // nuovo e apri rifanno il progetto (Relazioni_impostate_ask = true): lo stato atteso dagli altri test
        public void Dispose() { frmMain.Progetto.Controlli.Relazioni_impostate_ask = false; }

        // apre il progetto rispondendo No alle domande sui dati mancanti (il progetto aperto ha Relazioni_impostate_ask = true)
        static List<string> Apri(string file) { return Risposte(() => Programma.Call("file_apri_progetto", file), DialogResult.No); }

        // nuovo progetto senza domanda; chiude frmSettings1 che nuovo_progetto apre
        static void Nuovo()
        {
            Programma.Call("nuovo_progetto", false);
            // ToList copies the matches first because closing a form changes Application.OpenForms
            // while it is being enumerated.
            Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "frmSettings1").ToList().ForEach(f => f.Close());
        }

        [Fact]
        public void NuovoProgettoSvuotaEApreImpostazioni()
        {
            Apri(Progetto("vecchio", "Vecchio"));
            // Called directly instead of through Nuovo, because this test checks that frmSettings1
            // was opened.
            Programma.Call("nuovo_progetto", false);
            // "XXX" is the file name a new project holds before it is saved.
            Assert.Equal("XXX", Prj.filename);
            Assert.Empty(Prj.Immagini);
            Assert.Equal("", frmMain.DirPrjCDS);
            var tv = Programma.Get<TreeView>("TV1");
            // The tree goes back to its two root nodes, with nothing under RELAZIONI.
            Assert.Equal(new[] { "RELAZIONI", "IMMAGINI" }, tv.Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Empty(tv.Nodes[0].Nodes);
            Form set = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "frmSettings1");
            Assert.NotNull(set);
            set.Close();
        }

        [Fact]
        public void SalvaPoiApriRidaIlProgetto()
        {
            string krel = Progetto("scuola", "Ampliamento scuola"), sol = Path.Combine(Cds, "sol");
            // Adds a Relazioni element before Norma listing RTI and RM, so the reopened project
            // yields these two reports in this order.
            File.WriteAllText(krel, File.ReadAllText(krel).Replace("<Norma>", "<Relazioni genera='RTI RM' anteoperam='0'><RTI titolo='RELAZIONE TECNICA'/><RM/></Relazioni><Norma>"));
            Apri(krel);
            frmMain.DirPrjCDS = sol;   // scelta dal menu File CDS, come file_apri_dirCDS
            Prj.Progetto_LimiteMiglioramento = 0.7;
            string copia = Path.Combine(Dir, "copia.krel");
            // File.Delete does nothing if the file is missing, and removing it makes sure the
            // checks read a file written by this save.
            File.Delete(copia);
            Programma.Call("Salva_progetto", copia);
            // Clears the project so that everything checked after reopening comes from the saved
            // copy only.
            Nuovo();

            Apri(copia);
            Assert.Equal(copia, Prj.filename);
            Assert.Equal("Ampliamento scuola", Prj.descrizione);
            Assert.Equal("Ing. Rossi", Prj.nome_progettista_1);
            Assert.Equal(new[] { 1, 2, 3 }, new[] { Prj.Norma, Prj.Calcolo_TipoAnalisi, Prj.Progetto_Tipo });
            Assert.Equal(sol, frmMain.DirPrjCDS);
            Assert.Equal(0.7, Prj.Progetto_LimiteMiglioramento);
            Assert.Equal(Path.Combine(Cds, "STAMPA2.rtf"), frmMain.fileCDS_output);
            Assert.Equal(new[] { "Pianta piano terra", "Prospetto nord", "Sezione A-A" }, Prj.Immagini.Select(i => i.titolo));
            Assert.Equal(new[] { "RTI", "RM" }, frmMain.Relazioni.Select(r => r.nome));
            Assert.Equal(new[] { "RELAZIONE TECNICA", "RELAZIONE SUI MATERIALI" }, frmMain.Relazioni.Select(r => r.titolo));
            // The CDS input, PG and report sections are written to separate files whose paths sit
            // in main-form fields, and their contents show that each section survived the save and
            // reload.
            Assert.Contains("24.5", File.ReadAllText(Programma.Get<string>("fileCDSxml_Input")));
            Assert.Contains("voce", File.ReadAllText(Programma.Get<string>("fileXML_PG")));
            Assert.Contains("1001", File.ReadAllText(Programma.Get<string>("fileXML_Report")));

            var tv = Programma.Get<TreeView>("TV1");
            // RTI and RM each become a node under RELAZIONI; the first chapter of RTI is Premessa.
            Assert.Equal(2, tv.Nodes[0].Nodes.Count);
            Assert.Equal("Premessa", tv.Nodes[0].Nodes[0].Nodes[0].Text);
            // Image tags take the form "immagine|0|n", with n counted from 1 in document order.
            Assert.Equal(new[] { "immagine|0|1", "immagine|0|2", "immagine|0|3" }, tv.Nodes[1].Nodes.Cast<TreeNode>().Select(n => (string)n.Tag));
            Assert.Contains("dati in: " + sol, Programma.Main.Text);
            Assert.Contains("light/demo", Programma.Main.Text);
        }

        [Fact]
        public void ProgettiRecentiDopoDueAperture()
        {
            // Both projects go into the same Dir, and each call rewrites the shared dummy files
            // under Cds.
            string a = Progetto("a", "Progetto A"), b = Progetto("b", "Progetto B");
            Apri(a);
            Apri(b);
            var voci = Programma.Get<ToolStripMenuItem>("progettiRecentiToolStripMenuItem").DropDownItems;
            // The most recently opened project comes first: Tag holds "ProgettoRecente-" plus the
            // path, and Text holds the path alone.
            Assert.Equal("ProgettoRecente-" + b, voci[0].Tag);
            Assert.Equal(a, voci[1].Text);

            // Clicking the second entry, passed as sender, reopens A and moves it to the top, so
            // the two entries swap places.
            Risposte(() => Programma.Call("progetto2ToolStripMenuItem_Click", voci[1], EventArgs.Empty), DialogResult.No);
            Assert.Equal("Progetto A", Prj.descrizione);
            Assert.Equal("ProgettoRecente-" + a, voci[0].Tag);
            Assert.Equal("ProgettoRecente-" + b, voci[1].Tag);
        }

        [Fact]
        public void EsportaZipConKrelImmaginiEStampe()
        {
            string krel = Progetto("export", "Export");
            Apri(krel);
            // A print in sol with the same name as the top-level input, to check that the zip
            // keeps both under different paths.
            File.WriteAllText(Path.Combine(Cds, "sol", "STAMPA1.rtf"), "solai");
            frmMain.fileCDF = Path.Combine(Cds, "sol", "STAMPA1.rtf");   // stesso nome dell'input CDS
            string zip = Path.Combine(Dir, "export.zip");
            File.Delete(zip);

            // Yes answers both prompts and zip fills the save dialog; exactly two MessageBoxes are
            // expected.
            var msg = Risposte(() => Programma.Call("salva_zip", ""), DialogResult.Yes, zip);
            Assert.Equal(2, msg.Count);
            // The krel sits at the zip root, images go under img, and prints go under stampeCDS
            // with the sol subfolder kept; an ordinal sort gives the listed order.
            using (var z = Ionic.Zip.ZipFile.Read(zip))
                Assert.Equal(new[] { "export.krel", "img/pianta.png", "img/prospetto.jpg", "img/sezione.png", "stampeCDS/STAMPA1.rtf", "stampeCDS/STAMPA2.rtf", "stampeCDS/sol/STAMPA1.rtf" },
                    z.EntryFileNames.OrderBy(n => n, StringComparer.Ordinal));
        }

        [Fact]
        public void ApreSoloFileDiProgetto()
        {
            string testo = Path.Combine(Dir, "note.txt"), xml = Path.Combine(Dir, "altro.xml");
            Directory.CreateDirectory(Dir);
            File.WriteAllText(testo, "non sono un progetto");
            File.WriteAllText(xml, "<config><progetti_recenti/></config>");
            // Three failure cases (plain text, XML without a project root, a missing .krel), each
            // expected to show one message containing the given fragment.
            foreach (var caso in new[] { new[] { testo, "Impossibile caricare il file del progetto" }, new[] { xml, "Err 86958" },
                new[] { Path.Combine(Dir, "manca.krel"), "spostato o eliminato" } })
            {
                var msg = Apri(caso[0]);
                Assert.Contains(caso[1], Assert.Single(msg));
                // A file that fails to open must not become the top entry of the recent projects
                // list.
                Assert.NotEqual("ProgettoRecente-" + caso[0], Programma.Get<ToolStripMenuItem>("progettiRecentiToolStripMenuItem").DropDownItems[0].Tag);
            }
        }

        [Fact]
        public void CartellaCDSTrovaLeStampe()
        {
            string dir = Path.Combine(Dir, "cartellaCDS"), vuota = Path.Combine(Dir, "vuota");
            Directory.CreateDirectory(Path.Combine(dir, "sol"));
            Directory.CreateDirectory(vuota);
            // Prints numbered 1, 2, 6, 9 and 19, a second STAMPA1 in sol, and one image.
            foreach (string f in new[] { "STAMPA1.rtf", "STAMPA2.rtf", "STAMPA6.rtf", "STAMPA9.rtf", "STAMPA19.rtf", "sol/STAMPA1.rtf", "modello.png" })
                File.WriteAllText(Path.Combine(dir, f), f);
            Nuovo();

            frmMain.DirPrjCDS = dir;
            Risposte(() => Programma.Call("file_leggi_dirCDS"), DialogResult.Yes);
            // Paths are expected with backslash separators, as the program builds them.
            string s = dir + "\\STAMPA";
            // Mapping checked: STAMPA1 is input, 2 output, 6 murature, 9 Dutt_ca, 19 fileCDG, and
            // sol\STAMPA1 fileCDF.
            Assert.Equal(new[] { s + "1.rtf", s + "2.rtf", s + "6.rtf", s + "9.rtf", s + "19.rtf", dir + "\\sol\\STAMPA1.rtf" },
                new[] { frmMain.fileCDS_input, frmMain.fileCDS_output, frmMain.fileCDS_murature, frmMain.fileCDS_Dutt_ca, frmMain.fileCDG, frmMain.fileCDF });
            // The png is picked up as the only image, named without its extension.
            Assert.Equal("modello", Assert.Single(Prj.Immagini).nome);

            Nuovo();
            frmMain.DirPrjCDS = vuota;
            // An empty folder shows a message about the missing CDS INPUT prints and leaves the
            // input path empty.
            var msg = Risposte(() => Programma.Call("file_leggi_dirCDS"), DialogResult.No);
            Assert.Contains(msg, m => m.Contains("stampe di INPUT CDS"));
            Assert.Equal("", frmMain.fileCDS_input);
        }
    }
}
