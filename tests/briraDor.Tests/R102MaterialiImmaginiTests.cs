/*
 * Tests of the R 10.2 point F wizard, the materials editor and the image manager, each run against
 * the single frmMain that Programma creates. Each test first writes the XML files the form works
 * from, then opens the form, hides it and plays the user's part by calling its private handlers
 * through reflection. It then checks the computed values, the tree contents or the XML the form
 * wrote back to disk. Modifica is the common path for edits: it sets a PG1 item and raises
 * PG1_ValueChanged, which is where the forms recompute and save. All tests share one form and one
 * set of files, and the assembly disables test parallelization.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using AxXtremePropertyGrid;
using Xunit;

namespace briraDor.Tests
{
    // R 10.2 punto F (frmR102), materiali (frmMateriali), immagini (frmImmagini), dal frmMain condiviso
    public class R102MaterialiImmaginiTests
    {
        // dati di input CDS come li scrive l'importazione delle stampe di input: una trave c.a. al piano 1, una in legno al piano 2
        const string InputCDS = @"<?xml version=""1.0"" encoding=""utf-8""?>
<INPUT><TABELLE />
  <QUOTE_PIANI><quota numero=""1"" h=""3,00"" /><quota numero=""2"" h=""6,00"" /></QUOTE_PIANI>
  <FILI_FISSI><filofisso numero=""1"" X=""0"" Y=""0"" /><filofisso numero=""2"" X=""5"" Y=""0"" /><filofisso numero=""3"" X=""5"" Y=""4"" /></FILI_FISSI>
  <Archivio_Sezioni_CAO tipologia=""Rettangolare""><sezione Sez=""1"" Base=""30"" Altezza=""50"" Magrone=""0"" /></Archivio_Sezioni_CAO>
  <Criteri_Progetto elementi=""CARATTERISTICHE DEL MATERIALE""><criterio Crit_Nro=""1"" Classe_CLS=""C25/30"" Classe_Acciaio=""B450C"" /></Criteri_Progetto>
  <Criteri_Progetto elementi=""Criteri_SLU_SLE""><criterio Cri=""1"" fck=""250"" /></Criteri_Progetto>
  <TRAVI_CA quota=""3"" UM=""daN/m""><trave Trav=""1"" fil_in=""1"" fil_fin=""2"" Q_in=""3"" Qfin=""3"" Sez=""1"" Crit=""1"" Pann=""1500"" Tamp=""500"" /></TRAVI_CA>
  <Archivio_Sezioni_Acciaio tipologia=""PIATTI UNI""><sezione Sez=""7"" b=""100"" s=""200"" Mat=""2"" /></Archivio_Sezioni_Acciaio>
  <Caratteristiche_Materiale_Legno UM_resist=""N/mmq""><materiale Mat=""2"" classe=""C24"" fmk=""24"" fvk=""4"" Gamma=""420"" classe_serv=""1"" /></Caratteristiche_Materiale_Legno>
  <COEFFICIENTI_SICUREZZA_PARZIALI_MATERIALI><Legno_per_comb_fondament>1.5</Legno_per_comb_fondament></COEFFICIENTI_SICUREZZA_PARZIALI_MATERIALI>
  <TRAVI_ACCIAIO_IMPALCATI quota=""6"" UM=""daN/m""><trave Trav=""4"" fil_in=""2"" fil_fin=""3"" Q_in=""6"" Qfin=""6"" Sez=""7"" Pann=""200"" /></TRAVI_ACCIAIO_IMPALCATI>
  <MATERIALI><CA>
    <materiale elemento=""trave"" crit_prog=""1"" Classe_CLS=""C25/30"" Classe_Acciaio=""B450C"" Tipo_Ambiente=""XC1"" Copr_ferr=""3"" Elem=""ELEV."" />
    <materiale elemento=""pilastro"" crit_prog=""2"" Classe_CLS=""C28/35"" Classe_Acciaio=""B450C"" Tipo_Ambiente=""XC2"" Copr_ferr=""4"" />
  </CA><LEGNO><materiale classe=""C24"" /></LEGNO></MATERIALI>
</INPUT>";

        /// <summary>
        /// Instance members only, public or not: Campo and Chiama cannot reach static members.
        /// </summary>
        const BindingFlags Tutti = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// GetField on the runtime type does not return private fields declared in a base class, so
        /// the name must be a field of the form's own class.
        /// </summary>
        static T Campo<T>(object o, string nome) => (T)o.GetType().GetField(nome, Tutti).GetValue(o);

        static object Chiama(object o, string nome, params object[] args)
        {
            // GetMethod looks the method up by name alone, so an overloaded name throws
            // AmbiguousMatchException. Unwrapping TargetInvocationException lets the test see the
            // form's own exception.
            try { return o.GetType().GetMethod(nome, Tutti).Invoke(o, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        // la modifica di una voce di PG1 come la fa l'utente: nuovo valore, poi ValueChanged al form
        static void Modifica(Form f, string voce, object valore)
        {
            var pg = Campo<AxPropertyGrid>(f, "PG1");
            var item = pg.FindItem(voce);
            // An unknown caption fails here with a clear assertion rather than a
            // NullReferenceException further on.
            Assert.NotNull(item);
            item.Value = valore;
            // The event object is built from the edited item and passed with PG1 as sender, so the
            // form handles it as if the grid had raised it.
            Chiama(f, "PG1_ValueChanged", pg, new _DPropertyGridEvents_ValueChangedEvent(item));
        }

        // apre la procedura guidata come il menu (form_102_f_show) e cerca l'elemento dal PG1
        static frmR102 ApriR102(int tipo, int piano, string numero)
        {
            // The first access creates frmMain and copies the XML data folders next to the
            // executable.
            var main = Programma.Main;
            // The input is written before the wizard opens, so what it reads at opening comes from
            // InputCDS.
            File.WriteAllText(frmMain.fileCDSxml_Input, InputCDS);
            Programma.Call("form_102_f_show");
            // Last picks the newest instance if an earlier one is still open.
            var f = Application.OpenForms.OfType<frmR102>().Last();
            f.Hide();
            // The order matters: type, then floor, then number. Piano is an index: 0 selects the
            // beams at quota 3 and 1 selects those at quota 6, as the two tests show.
            Modifica(f, "tipo elemento", tipo);
            Modifica(f, "piano", piano);
            Modifica(f, "numero elemento", numero);
            return f;
        }

        [Fact]
        public void R102_TraveCA_VerificaDisegnoEImportaNellaR102()
        {
            // Type 1, floor 0, number "1" is Trav 1 from wire 1 (0,0) to wire 2 (5,0), so L is 5.
            var f = ApriR102(1, 0, "1");

            // trave incastrata 5 m, q = 375 (peso proprio 2500*30*50/10000) + 1500 + 500 daN/m: Ma = qL²/12, Mm = qL²/24, V = qL/2
            Assert.Equal(5, f.trave_ca.L, 9);
            // q = 375 + 1500 + 500 = 2375, so Ma = 2375·25/12 = 4947.92, Mm = 2473.96 and V =
            // 5937.5.
            Assert.Equal(2375 * 25 / 12.0, f.trave_ca.Ma, 6);
            Assert.Equal(2375 * 25 / 24.0, f.trave_ca.Mm, 6);
            Assert.Equal(2375 * 5 / 2.0, f.trave_ca.V, 6);
            // Replacing the comma makes the check independent of the culture's decimal separator.
            Assert.Equal("4947.92 daNm", Convert.ToString(Campo<AxPropertyGrid>(f, "PG1").FindItem("M app").Value).Replace(',', '.'));

            // un carico modificato nel PG1 rifà la verifica
            Modifica(f, "solai", "1000");
            // The solai value 1000 replaces Pann 1500, so q = 375 + 1000 + 500 = 1875 and Ma =
            // 3906.25.
            Assert.Equal(1875 * 25 / 12.0, f.trave_ca.Ma, 6);

            // il disegno della trave in temp e, con salva immagine, come bitmap
            Assert.True(File.Exists(f.file_jpg));
            // il nome come lo propone salva immagine (cartella temp del programma, percorso Windows)
            string bmp = Application.StartupPath + "\\temp\\img_R102.bmp", salvato = Path.Combine(Application.StartupPath, "temp", "img_R102.bmp");
            // Deleting first ensures that the image read below is the one written by this call.
            File.Delete(salvato);
            // salva_bmp must return the proposed backslashed name unchanged. The file is then read
            // at its Path.Combine location.
            Assert.Equal(bmp, Chiama(f, "salva_bmp", bmp, false, "", false, false));
            using (var img = Image.FromFile(salvato)) Assert.Equal(650, img.Width);

            // importa: la verifica salvata (come salva_R102) passa a frmMain, che la mette nel paragrafo F della R102
            var temp = new XmlDocument();
            temp.Load(f.Filexml102_temp);
            // Dati_Elemento's content is wrapped in a paragrafo element in Filexml102_F, which is
            // what the import reads.
            File.WriteAllText(f.Filexml102_F, "<paragrafo>" + temp.SelectSingleNode("ROOT/Dati_Elemento").InnerXml + "</paragrafo>");
            string r102 = Programma.Get<string>("Relazione_Xml_R102");
            // A minimal R102 holding only the target paragraph, with a placeholder testo, gives
            // the import a place to write.
            File.WriteAllText(r102, "<relazione><capitolo><paragrafo nome='par_cap_F_infogen_elaborazioni_06_01'><testo>x</testo></paragrafo></capitolo></relazione>");
            // fp is the form's delegate towards frmMain. Calling it with "importa_R102F" sends the
            // same command the form would send.
            Campo<Action<string>>(f, "fp").Invoke("importa_R102F");
            var rel = new XmlDocument();
            rel.Load(r102);
            string par = rel.SelectSingleNode("//paragrafo[@nome='par_cap_F_infogen_elaborazioni_06_01']").InnerXml;
            Assert.Contains("Dati trave c.a.", par);
            // 1875 shows that the imported data carry the edited load, not the original 2375.
            Assert.Contains("1875 daN/m", par);
            f.Dispose();
        }

        [Fact]
        public void R102_TraveLegno_VerificaEClasseDiServizio()
        {
            // Type 2, floor 1, number "4" is Trav 4 from wire 2 (5,0) to wire 3 (5,4), so L is 4.
            // Section 7 uses wood material 2.
            var f = ApriR102(2, 1, "4");

            // appoggiata, 4 m, qd = 8.4*1.3 (peso proprio 420*100*200/1e6) + 200*1.5: Mm = qd L²/8, V = qd L/2
            double qd = 8.4 * 1.3 + 200 * 1.5;
            Assert.Equal(4, f.trave_legno.L, 9);
            // qd = 10.92 + 300 = 310.92, so Mm = 310.92·16/8 = 621.84 and V = 621.84.
            Assert.Equal(qd * 16 / 8, f.trave_legno.Mm, 6);
            Assert.Equal(qd * 4 / 2, f.trave_legno.V, 6);
            // Service class 1 from the input, with permanent loads.
            Assert.Equal(0.6, f.trave_legno.legno.kMod, 9);

            // classe di servizio 3, carichi permanenti: kmod 0.5
            Modifica(f, "classe servizio", "3");
            // Only the service class changed, and kMod follows it.
            Assert.Equal(0.5, f.trave_legno.legno.kMod, 9);
            // The grid shows the recomputed value as well as storing it.
            Assert.Equal("0.5", Convert.ToString(Campo<AxPropertyGrid>(f, "PG1").FindItem("kmod").Value).Replace(',', '.'));
            f.Dispose();
        }

        [Fact]
        public void Materiali_AlberoEModificaSalvata()
        {
            var main = Programma.Main;
            File.WriteAllText(frmMain.fileCDSxml_Input, InputCDS);
            // The project data enable only the RM report, with a sintetica report type.
            File.WriteAllText(frmMain.fileXML_DatiProgetto,
                "<DATI_PROGETTO><RELAZIONI genera='RM' anteoperam='0'><RM tipo_relazione='sintetica' /></RELAZIONI></DATI_PROGETTO>");
            // The same opener the menu uses, with an empty argument.
            Programma.Call("apri_frm_Materiali", "");
            var f = Application.OpenForms.OfType<frmMateriali>().Last();
            f.Hide();

            var tv = Campo<TreeView>(f, "TV");
            var ca = tv.Nodes[0].Nodes["CA"];
            // The input lists two c.a. materials, yet the tree shows three entries, the lean
            // concrete under the foundations first. The beam is therefore at index 1.
            Assert.Equal(new[] { "MAGRONE SOTTOFONDAZIONE FOND.", "TRAVI ELEV.", "PILASTRI ELEV" }, ca.Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Equal("C24", tv.Nodes[0].Nodes["LEGNO"].Nodes[0].Text);

            // la trave: classe di consistenza S5, scritta nel file dei materiali
            var trave = ca.Nodes[1];
            // Calling the handler loads the node into PG1 as a click would. Tag "mat|CA|1" matches
            // the beam's position among MATERIALI/CA/materiale in the temp file.
            Chiama(f, "TV_AfterSelect", tv, new TreeViewEventArgs(trave));
            Assert.Equal("mat|CA|1", trave.Tag);
            // The option at index 4 is written as S5.
            Modifica(f, "classe di consistenza", 4);
            var xd = new XmlDocument();
            xd.Load(frmMain.fileXML_TempMateriali);
            Assert.Equal("S5", xd.SelectNodes("MATERIALI/CA/materiale")[1].Attributes["classe_consistenza"].Value);
            // The column keeps S4: only the selected entry is rewritten.
            Assert.Equal("S4", xd.SelectNodes("MATERIALI/CA/materiale")[2].Attributes["classe_consistenza"].Value);

            // il legno mostra la sua classe
            Chiama(f, "TV_AfterSelect", tv, new TreeViewEventArgs(tv.Nodes[0].Nodes["LEGNO"].Nodes[0]));
            Assert.Equal("C24", Campo<AxPropertyGrid>(f, "PG1").FindItem("classe").Value);
            f.Dispose();
        }

        [Fact]
        public void Immagini_CartellaClassificataEImportataNelParagrafo()
        {
            var main = Programma.Main;
            // A fresh folder on each run, so no leftover files change the count.
            string dir = Path.Combine(Path.GetTempPath(), "p11_immagini");
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
            Directory.CreateDirectory(dir);
            var formati = new Dictionary<string, System.Drawing.Imaging.ImageFormat>
            {
                { "modello3D.bmp", System.Drawing.Imaging.ImageFormat.Bmp }, { "spettro.png", System.Drawing.Imaging.ImageFormat.Png },
                { "SPOSTAMENTI RELATIVI.gif", System.Drawing.Imaging.ImageFormat.Gif }, { "foto.jpg", System.Drawing.Imaging.ImageFormat.Jpeg }
            };
            foreach (var k in formati)
                using (var b = new Bitmap(20, 10)) b.Save(Path.Combine(dir, k.Key), k.Value);
            // A non-image file in the folder: the four-image count shows it is skipped.
            File.WriteAllText(Path.Combine(dir, "note.txt"), "non è un'immagine");
            // Emptying the list makes the count reflect only this folder.
            frmMain.Progetto.Immagini = new List<clImg>();
            // A paragraph with two texts, after which the imported images must land.
            File.WriteAllText(frmMain.fileXML_Temp, "<paragrafo><subparagrafi><testo nome='t0'>a</testo><testo nome='t1'>b</testo></subparagrafi></paragrafo>");

            // frmImmagini collegato a frmMain come nel menu; aggiungi directory manda file_carica_img_dir
            var f = new frmImmagini();
            // CreateDelegate binds frmMain's private ComminicateFrm to this instance. It throws if
            // the signatures do not match.
            f.CommunicateEvent += (frmImmagini.Communicate)Delegate.CreateDelegate(typeof(frmImmagini.Communicate), main, "ComminicateFrm");
            // The tag names the target: paragraph par1 of RTI.
            f.carica_Tag("paragrafo|RTI|par1|1");
            f.showmode = "";
            Programma.Call("ComminicateFrm", "file_carica_img_dir", dir, true);

            var imgs = frmMain.Progetto.Immagini;
            // The type and title come from the file name: "modello3D" gives prospettiva and
            // "modello 3D", while an unrecognised name such as foto gives an empty type.
            Assert.Equal(4, imgs.Count);
            Assert.Equal("prospettiva", imgs.Single(i => i.filename == "modello3D.bmp").tipo);
            Assert.Equal("modello 3D", imgs.Single(i => i.filename == "modello3D.bmp").titolo);
            Assert.Equal("spettro", imgs.Single(i => i.filename == "spettro.png").tipo);
            Assert.Equal("verifica spostamenti relativi", imgs.Single(i => i.filename == "SPOSTAMENTI RELATIVI.gif").tipo);
            Assert.Equal("", imgs.Single(i => i.filename == "foto.jpg").tipo);

            // l'albero del form, due immagini spuntate e importate dopo il secondo testo del paragrafo
            f.imposta_form();
            var tv = Campo<TreeView>(f, "TV1");
            var nodi = tv.Nodes["IMMAGINI"].Nodes;
            Assert.Equal(4, nodi.Count);
            nodi[0].Checked = true;
            nodi[2].Checked = true;
            // The form was never shown, so Visible would be false. Mostrato reads the flag set on
            // the control itself.
            Assert.True(Programma.Mostrato(Campo<MenuStrip>(f, "menuStrip_left")));   // "importa" mostrato
            Chiama(f, "importaToolStripMenuItem_Click", f, EventArgs.Empty);
            var xd = new XmlDocument();
            xd.Load(frmMain.fileXML_Temp);
            var sub = xd.SelectSingleNode("paragrafo/subparagrafi").ChildNodes.Cast<XmlNode>().Select(n => n.Name).ToArray();
            // The two checked images come after the two existing texts, not before them.
            Assert.Equal(new[] { "testo", "testo", "immagine", "immagine" }, sub);
            // The predicate counts images with a non-empty titolo child, so both carry a title.
            Assert.Equal(2, xd.SelectNodes("paragrafo/subparagrafi/immagine[titolo!='']").Count);
            f.Dispose();
        }
    }
}
