/*
 * Exercises the licence, registration, help, download, attachment and test-menu handlers of the
 * main form by calling them through the Programma helper and inspecting the windows and message
 * boxes they produce. Most tests start a menu handler by name through Apre, which compares
 * Application.OpenForms before and after the call to find the newly opened window of the requested
 * type, check its fields and then close it. Private fields and handlers are reached by reflection
 * with the Tutti flags, and the internal NorvaVio.clCripta class is created afresh for each call
 * through Cripta. Some tests set or check the program-wide Auth value, so they share state held by
 * the running program.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace briraDor.Tests
{
    /// <summary>licenza e registrazione, aiuto e sito, allegati, utilita' del menu test (lavori 19-21, 23)</summary>
    public class LicenzaTests
    {
        /// <summary>
        /// Temporary folder for the fixture files written by the licence and attachment tests;
        /// tests call Directory.CreateDirectory before writing, which does nothing if the folder
        /// already exists.
        /// </summary>
        static readonly string Dir = Path.Combine(Path.GetTempPath(), "p12_licenza");
        /// <summary>
        /// Public and non-public instance members, so Campo and the DragDrop call can reach private
        /// fields and handlers of the forms.
        /// </summary>
        const BindingFlags Tutti = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        // esegue a e pompa i messaggi finche' non sono comparsi attesi MessageBox (al massimo 20 s);
        // risponde No a ogni MessageBox e ne restituisce i testi
        static List<string> Messaggi(Action a, int attesi = 0) { return Programma.Messaggi(a, DialogResult.No, attesi); }

        // chiama il gestore del menu e restituisce la finestra T che ha aperto
        static T Apre<T>(string gestore) where T : Form
        {
            // Snapshot taken before the call so that Except drops any T already open, for example
            // one left by another test; Single then fails if the handler opened no new T or more
            // than one.
            var prima = Application.OpenForms.OfType<T>().ToList();
            Programma.Call(gestore, null, EventArgs.Empty);
            return Application.OpenForms.OfType<T>().Except(prima).Single();
        }

        /// <summary>
        /// Looks the field up on the runtime type of o; GetField returns null for an unknown name,
        /// so a mistyped name ends in a NullReferenceException.
        /// </summary>
        static object Campo(object o, string nome) { return o.GetType().GetField(nome, Tutti).GetValue(o); }

        // NorvaVio.clCripta (interna al programma)
        static object Cripta(string metodo, params object[] args)
        {
            // Found by name in the assembly that holds frmMain, since the type is internal to the
            // program and cannot be named directly here.
            var t = typeof(frmMain).Assembly.GetType("NorvaVio.clCripta");
            // A new instance is made for every call, so no instance state carries over; unwrapping
            // TargetInvocationException lets the test see the exception the method itself threw.
            try { return t.GetMethod(metodo).Invoke(Activator.CreateInstance(t), args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        [Fact]
        public void AcquistoEOfferteApronoIlSitoConRichiestaECodiceMacchina()
        {
            // Reset to 0 so that the final check shows none of the three handlers changed Auth.
            Programma.Set("Auth", 0);
            // Machine code that the first two cases expect after the pipe; the third case expects
            // nothing after it.
            string cpu = (string)Cripta("func_get_CPU_number");
            // Each pair is a handler name and the expected frmWeb.modo.
            foreach (var g in new[] { new[] { "acquistaLicenzaDusoToolStripMenuItem_Click", "req|" + cpu },
                                      new[] { "richiediLicenzaOFFLINEToolStripMenuItem_Click", "reqprevoffline|" + cpu },
                                      new[] { "richiediLicenzaOFFLINEToolStripMenuItem1_Click", "reqAttLicoffline|" } })
            {
                var web = Apre<frmWeb>(g[0]);
                Assert.Equal(g[1], web.modo);
                // Only the part before the pipe goes into the URL: for "reqprevoffline|" plus the
                // CPU code, indirizzo() must contain "mode=reqprevoffline".
                Assert.Contains("mode=" + g[1].Split('|')[0], web.indirizzo());
                web.Close();
            }
            Assert.Equal(0, Programma.Get<int>("Auth"));
        }

        [Fact]
        public void RegistratiELoginApronoIlLoginSenzaAutenticare()
        {
            Programma.Set("Auth", 0);
            var reg = Apre<frmLogin>("registratiToolStripMenuItem_Click");
            // Registration opens the login form in "registrazione" mode, while plain login leaves
            // mode empty.
            Assert.Equal("registrazione", reg.mode);
            reg.Close();
            var login = Apre<frmLogin>("loginToolStripMenuItem_Click");
            Assert.Equal("", login.mode);
            login.Close();
            Assert.Equal(0, Programma.Get<int>("Auth"));
            // The main title still shows "light/demo", so opening either form did not activate a
            // licence.
            Assert.Contains("light/demo", Programma.Main.Text);
        }

        [Fact]
        public void LicenzaConContenutoErratoRifiutata()
        {
            // ogni rifiuto di un file esistente passa da un MessageBox: nessun ramo di leggi_licenza rifiuta in silenzio
            Directory.CreateDirectory(Dir);
            string lic = Path.Combine(Dir, "licenzakip_relazioni.lic");
            // Arbitrary text, so leggi_licenza finds an existing file that fails the content check
            // rather than a missing one.
            File.WriteAllText(lic, "questa non e' una licenza");
            int esito = -1;
            // Run inside Messaggi so the rejection MessageBox is answered and captured instead of
            // blocking the test thread.
            var msg = Messaggi(() => esito = (int)Cripta("leggi_licenza", lic, "relazioni"));
            Assert.Equal(0, esito);
            Assert.Contains(msg, m => m.StartsWith("La licenza non corrisponde al software"));
            Assert.Equal(0, Programma.Get<int>("Auth"));
        }

        [Fact]
        public void CifraturaTestoAndataERitorno()
        {
            // The inputs cover letters, an 8-digit date string, and text with spaces and a
            // non-ASCII letter.
            foreach (string testo in new[] { "abcdefghilmnopqrst", "20251210", "verifica è ok" })
            {
                // The boolean picks the direction: false encrypts and true decrypts, which the
                // round trip below relies on.
                string cifrato = (string)Programma.Call("func_encrypt_text", testo, false);
                Assert.NotEqual(testo, cifrato);
                Assert.Equal(testo, Programma.Call("func_encrypt_text", cifrato, true));
            }
        }

        [Fact]
        public void TestEncryptMetteLaDataDopoIPrimi200Caratteri()
        {
            var f = Apre<frmTest>("teToolStripMenuItem_Click");
            // Today in yyyyMMdd form, 8 characters long, which is the 8 used in the length check.
            string oggi = DateTime.Now.ToString("yyyyMMdd");
            Assert.Equal(oggi, f.textdata.Text);
            // Expected layout is 200 leading characters, the 8-character date, the CPU text, then
            // 100 more; with a 16-character CPU code the total is 200 + 8 + 16 + 100 = 324.
            Assert.Equal(200 + 8 + f.textcpu.Text.Length + 100, f.textlic.Text.Length);
            // The date occupies indexes 200 to 207, right after the first 200 characters.
            Assert.Equal(oggi, f.textlic.Text.Substring(200, 8));
            f.Close();
        }

        [Fact]
        public void SitoEAssistenza()
        {
            var web = Apre<frmWeb>("softwareSiteToolStripMenuItem_Click");
            // The software site page is requested with mode homesw.
            Assert.Contains("mode=homesw", web.indirizzo());
            web.Close();
            // help\ non c'e': il messaggio dell'assistenza
            var msg = Messaggi(() => Programma.Call("manualePDFToolStripMenuItem_Click", null, EventArgs.Empty));
            // Single also checks that the handler shows exactly one message when the manual cannot
            // be opened.
            Assert.StartsWith("Impossibile avviare l'applicazione", Assert.Single(msg));
        }

        [Fact]
        public void DownloadLibrerieWordSenzaReteAvvisa()
        {
            // Folder under the application directory that the handler creates before downloading;
            // it must exist even though the download fails.
            string tmp = Path.Combine(Application.StartupPath, "tmpdownload");
            // attesi = 1 makes Messaggi wait until one MessageBox has appeared, up to its time
            // limit, before returning.
            var msg = Messaggi(() => Programma.Call("downloadLibrerieOfficeWordToolStripMenuItem_Click", null, EventArgs.Empty), 1);
            Assert.True(Directory.Exists(tmp));
            Assert.StartsWith("Impossibile effettuare il download delle Librerie", Assert.Single(msg));
        }

        [Fact]
        public void GestioneAllegatiMostraGliAllegatiDelProgetto()
        {
            Directory.CreateDirectory(Dir);
            string krel = Path.Combine(Dir, "allegati.krel");
            // Minimal project: DirPrjCDS points to the temp folder, and the RTI report holds one
            // attachment whose nome and titolo the list is expected to show.
            File.WriteAllText(krel, "<?xml version='1.0' encoding='utf-8'?><Progetto><Dati_Progetto><DirPrjCDS>" + Dir + "</DirPrjCDS></Dati_Progetto>"
                + "<RELAZIONI><RTI><titolo>RELAZIONE TECNICA</titolo><ALLEGATI><allegato file='" + Path.Combine(Dir, "pilastri.pdf")
                + "' nome='pilastri.pdf' relazione='RTI' titolo='Tabulato pilastri' includi='1' id='a1' /></ALLEGATI></RTI></RELAZIONI></Progetto>");
            // Any prompts raised while opening are answered No, and their texts are ignored.
            Messaggi(() => Programma.Call("file_apri_progetto", krel));
            var f = Apre<frmAllegati>("gestioneAllegatiToolStripMenuItem_Click");
            var lista = (ListView)Campo(f, "listView_allegati");
            // Exactly one row: the Text of each row is the attachment's nome, and subitem 1 is its
            // titolo.
            var voce = Assert.Single(lista.Items.Cast<ListViewItem>());
            Assert.Equal("pilastri.pdf", voce.Text);
            Assert.Equal("Tabulato pilastri", voce.SubItems[1].Text);
            f.Close();
        }

        [Fact]
        public void MenuTestApreLeSueFinestre()
        {
            // un file lasciato sulla finestra DeD e' elencato
            var ded = Apre<frmTestDeD>("deDToolStripMenuItem_Click");
            // In-memory file-drop payload carrying a single path.
            var dati = new DataObject(DataFormats.FileDrop, new[] { "/tmp/pianta.png" });
            // The DragDrop handler is private, so it is invoked by reflection with the form as
            // sender and Copy as both the allowed and the chosen effect.
            ded.GetType().GetMethod("frmTestDeD_DragDrop", Tutti).Invoke(ded, new object[] { ded, new DragEventArgs(dati, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) });
            Assert.Equal("/tmp/pianta.png", Assert.Single(((ListBox)Campo(ded, "lstDrop")).Items.Cast<object>()));
            ded.Close();
            var film = Apre<frmFilmati>("toolStripMenuItem1_Click");
            // The videos window is expected to stay on top and to hold a single WebBrowser
            // control.
            Assert.True(film.TopMost);
            Assert.IsType<WebBrowser>(Assert.Single(film.Controls.Cast<Control>()));   // la pagina dei filmati (qui senza motore web resta vuota)
            film.Close();
            // Only checks that this menu item opens exactly one new frmAllegati.
            Apre<frmAllegati>("elencoAllegatiToolStripMenuItem_Click").Close();
        }
    }
}
