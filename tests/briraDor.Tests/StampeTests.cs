/*
 * Tests for report printing and file conversion. Most tests wrap their calls in Stampa, which
 * writes a small sample relation XML with an image and registers it in frmMain.Relazioni. It also
 * sets the named frmMain fields and the print format, and restores all of them in a finally block.
 * Messaggi closes any message box the routines open and returns its text. The tests then inspect
 * the RTF, the ODT zip, the Word copy, the PDF forms filled via iTextSharp XFA data, and the text
 * files the program writes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Ionic.Zip;
using Xunit;

namespace briraDor.Tests
{
    /// <summary>stampe: RTF, ODT, testatina Word, Allegato B in pdf, lettura pdf, conversione RTF in txt</summary>
    public class StampeTests
    {
        /// <summary>
        /// Created once when the class is first used. The tests still call CreateDirectory again
        /// before writing.
        /// </summary>
        static readonly string Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "p10_stampe")).FullName;

        // esegue a chiudendo i MessageBox che apre (su questa macchina nessun programma apre .rtf/.odt/.pdf) e ne restituisce i testi
        static List<string> Messaggi(Action a) { return Programma.Messaggi(a, DialogResult.Cancel); }

        /// <summary>
        /// Returns the path, so a file can be written inline where a field value is expected.
        /// </summary>
        static string Scrivi(string p, string testo) { File.WriteAllText(p, testo); return p; }

        // (temp e doc accanto al programma sono quelle dell'host dei test, comuni a tutti: qui si usa Dir)
        // relazione rel come i modelli di XML/ (due capitoli, testo e immagine in subparagrafi, una tabella), registrata tra le relazioni;
        // esegue a con i campi di frmMain indicati ("campo", valore, ...) e il formato di stampa, poi li rimette com'erano
        static void Stampa(string rel, int formato, Action a, params object[] campi)
        {
            var m = Programma.Main;
            Directory.CreateDirectory(Dir);
            // A 120×80 blue JPEG for the image subparagraph. The RTF test checks for a JPEG
            // picture block.
            string img = Path.Combine(Dir, "pianta.jpg");
            using (var b = new Bitmap(120, 80))
            {
                using (var g = Graphics.FromImage(b)) g.Clear(Color.Blue);
                b.Save(img, System.Drawing.Imaging.ImageFormat.Jpeg);
            }
            // The relation has two chapters, plus a third paragraph directly under the root
            // outside any chapter. The empty settings, header and footer nodes are present as
            // well.
            string f = Scrivi(Path.Combine(Dir, rel + "xml.xml"), "<" + rel + "><settings><header/><footer/><parametri_stampa/></settings>"
                + "<titolo>RELAZIONE DI PROVA</titolo><sommario/>"
                + "<capitolo nome='cap_01'><titolo>DESCRIZIONE DELL'OPERA</titolo><paragrafi>"
                + "<paragrafo nome='par_01'><titolo>Descrizione della struttura</titolo><subparagrafi>"
                + "<testo nome='t1'>Edificio in cemento armato di tre piani.</testo>"
                + "<immagine nome='img1' fullfilename='" + img + "' titolo='Pianta del piano terra'/></subparagrafi></paragrafo>"
                + "</paragrafi></capitolo>"
                + "<capitolo nome='cap_02'><titolo>AZIONI SULLA COSTRUZIONE</titolo><paragrafi>"
                + "<paragrafo nome='par_02'><titolo>Azione sismica</titolo><testo nome='t2'>Probabilita' di superamento.</testo>"
                + "<tabella nome='tab1'><tr><td>Stato limite</td><td>Pvr</td></tr><tr><td>SLV</td><td>10%</td></tr><tr><td>SLC</td><td>5%</td></tr></tabella>"
                + "<subparagrafi/></paragrafo></paragrafi></capitolo>"
                + "<paragrafo nome='par_03'><titolo>Conclusioni</titolo><testo nome='t3'>Struttura verificata.</testo></paragrafo></" + rel + ">");
            // A copy of the list, put back in full in the finally block.
            var relazioni0 = frmMain.Relazioni.ToList();
            // Removes any relation with the same name, so exactly one entry for rel is registered.
            frmMain.Relazioni.RemoveAll(r => r.nome == rel);
            frmMain.Relazioni.Add(new clRelazione { nome = rel, titolo = "RELAZIONE DI PROVA", XmlFile = f });

            // Pairs of field name and value. The defaults come first and the caller's pairs are
            // appended after them.
            var tutti = new object[] { "DirPrjCDS", Dir, "DirDoc", Dir, "DirTmp", Dir,
                "Progetto", new clProgetto { titolo = "Scuola media Verdi", descrizione_sintetica = "Scuola media Verdi", nome_committente = "Comune di Prova", nome_progettista_1 = "Ing. Rossi" } }.Concat(campi).ToArray();
            var prima = new List<object>();
            // Saves each field's current value before setting the new one. prima[i / 2] pairs the
            // saved value with its name again on restore.
            for (int i = 0; i < tutti.Length; i += 2) { prima.Add(Programma.Get<object>((string)tutti[i])); Programma.Set((string)tutti[i], tutti[i + 1]); }
            int formato0 = frmMain.StampaSetting_Gen.formato;
            frmMain.StampaSetting_Gen.formato = formato;
            // The finally block restores the format, the relations and the fields even when a
            // throws or an assertion inside it fails.
            try { a(); }
            finally
            {
                frmMain.StampaSetting_Gen.formato = formato0;
                frmMain.Relazioni.Clear();
                frmMain.Relazioni.AddRange(relazioni0);
                for (int i = 0; i < tutti.Length; i += 2) Programma.Set((string)tutti[i], prima[i / 2]);
            }
        }

        [Fact]
        public void StampaRTF_TitoliTestiTabellaImmagineIntestazione()
        {
            // The RTF is written under the melriTor folder inside Dir. Deleting it first means the
            // read below sees only this run's output.
            string rtf = Path.Combine(Directory.CreateDirectory(Path.Combine(Dir, "melriTor")).FullName, "RelazioneRTI.rtf");   // nella cartella del progetto
            File.Delete(rtf);

            // Format 1 is used by the RTF tests; the ODT test uses 0.
            Stampa("RTI", 1, () => Messaggi(() => Programma.Call("stampa_relazione_DOC", "", "RTI")));

            string s = File.ReadAllText(rtf);
            Assert.Contains(@"{\header", s);
            Assert.Contains("Scuola media Verdi", s);
            Assert.Contains(@"{\footer", s);
            Assert.Contains("AZIONI SULLA COSTRUZIONE", s);
            Assert.Contains("Edificio in cemento armato di tre piani.", s);   // testo dentro subparagrafi
            Assert.Contains(@"\pict\jpegblip", s);
            // The table cell text with its paragraph and font codes, from the third row of the
            // sample table.
            Assert.Contains(@"\intbl\ql\f3\fs20 10%\cell", s);
            // The paragraph outside the chapters is titled by its own title.
            Assert.Contains(@"Conclusioni\par", s);   // paragrafo fuori dai capitoli: per titolo il suo titolo, non tutto il testo
        }

        [Fact]
        public void AnteprimaRTF_DelFileDiLavoro()
        {
            string rtf = Path.Combine(Directory.CreateDirectory(Path.Combine(Dir, "melriTor")).FullName, "Relazione.rtf");
            File.Delete(rtf);

            Stampa("RTI", 1, () =>
            {
                // The sample is copied to the working file, which the fileXML_Temp pair below
                // places in Dir. Nothing registered is used.
                File.Copy(Path.Combine(Dir, "RTIxml.xml"), frmMain.fileXML_Temp, true);   // file di lavoro, non tra le relazioni
                Messaggi(() => Programma.Call("burRelSaveStd_Click", null, EventArgs.Empty));
            }, "fileXML_Temp", Path.Combine(Dir, "TempXml.xml"));

            Assert.Contains("RELAZIONE DI PROVA", File.ReadAllText(rtf));
        }

        [Fact]
        public void StampaODT_InDocConGliStiliDellaRelazione()
        {
            string odt = Path.Combine(Dir, "RTI.odt");
            File.Delete(odt);
            var bw = Programma.Get<System.ComponentModel.BackgroundWorker>("backgroundWorker1");

            Stampa("RTI", 0, () =>
            {
                string rel = Path.Combine(Dir, "RTIxml.xml");   // firma: testo sotto la radice, come in XmlRM.xml
                // Adds a signature text under the root of the relation before printing.
                File.WriteAllText(rel, File.ReadAllText(rel).Replace("</RTI>", "<testo nome='firma'>Il progettista: Ing. Rossi</testo></RTI>"));
                Programma.Call("stampa_relazione_DOC", "", "RTI");
                // Waits up to 600 × 50 ms = 30 s for the background worker. It pumps the message
                // loop so that work posted back to this thread can run.
                for (int i = 0; i < 600 && bw.IsBusy; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(50); }
            }, "fileXML_DatiProgetto", Scrivi(Path.Combine(Dir, "DatiProgetto.xml"), "<Dati_Progetto><RELAZIONI genera='RTI' anteoperam='0'><RTI header='Scuola|RTI'/></RELAZIONI></Dati_Progetto>"));

            using (var z = ZipFile.Read(odt))
            {
                // The ODT is a zip, and the document body is its content.xml.
                string content = new StreamReader(z["content.xml"].OpenReader()).ReadToEnd();
                // Chapter 2's title is numbered and uses the Heading 1 style.
                Assert.Contains("Heading_20_1\">2. AZIONI SULLA COSTRUZIONE", content);
                Assert.Contains("Edificio in cemento armato di tre piani.", content);
                Assert.Contains("Il progettista: Ing. Rossi", content);
                Assert.Contains("<text:span text:style-name=\"aT2\">10%</text:span>", content);
                Assert.Contains("Heading_20_3", new StreamReader(z["styles.xml"].OpenReader()).ReadToEnd());   // stili di OOstyles.odt
            }
        }

        [Fact]
        public void StampaSenzaRelazioneGenerata_Messaggio()
        {
            var msg = new List<string>();
            Stampa("RTI", 1, () =>
            {
                // Removes RM, so both print paths find no RM relation and report the same message.
                frmMain.Relazioni.RemoveAll(r => r.nome == "RM");
                msg.AddRange(Messaggi(() => Programma.Call("stampa_relazione_DOC", "", "RM")));
                // stampa_OO_relazione takes no argument, so the relation name goes in a field.
                Programma.Set("stampa_relazione", "RM");
                msg.AddRange(Messaggi(() => Programma.Call("stampa_OO_relazione")));
            });
            Assert.Equal(new[] { "impossibile trovare il file RM", "impossibile trovare il file RM" }, msg);
        }

        [Fact]
        public void Testatina_CopiaConIDatiDelProgetto_OriginaleIntatto()
        {
            var rti = new clRelazione { nome = "RTI", titolo = "RELAZIONE TECNICA ILLUSTRATIVA" };
            string copia = "", test = "";
            Stampa("RTI", 1, () =>
            {
                Assert.NotEqual("none", Programma.Call("GetOfficeVersion"));   // Word risponde
                // Returns the path of the filled copy of the header template.
                copia = (string)Programma.Call("Relazione_crea_Testatina", rti);
                // The testword routine opens a single message, which reports whether the
                // placeholder is present.
                test = Messaggi(() => Programma.Call("testword", "leggi_tabella")).Single();
            });

            Assert.EndsWith("Testatina_RTI.doc", copia);
            string s = File.ReadAllText(copia.Replace('\\', '/'));
            Assert.Contains("RTI - RELAZIONE TECNICA ILLUSTRATIVA", s);
            Assert.Contains("Committente: Comune di Prova", s);
            Assert.Contains("Progettista: Ing. Rossi", s);
            Assert.Contains("Scuola media Verdi", s);
            // In the copy the placeholder is replaced by the committente's name.
            Assert.DoesNotContain("<committente>", s);
            // The message still reports "<committente>" as present, so the template itself is
            // unchanged.
            Assert.Contains("<committente>: presente", test);
        }

        [Fact]
        public void TestStampeWord_SenzaTestatina_Messaggio()
        {
            var msg = new List<string>();
            // With DirFile_ext set to Dir there is no header template, and one message reports
            // that the test document cannot be created.
            Stampa("RTI", 1, () => msg = Messaggi(() => Programma.Call("TEST_STAMPE_WORD")), "DirFile_ext", Dir);
            Assert.StartsWith("Impossibile creare il documento di test", msg.Single());
        }

        /// <summary>
        /// Returns the inner text of every TextField1 node in the PDF's XFA datasets, in document
        /// order. The reader is closed even if reading fails.
        /// </summary>
        static string[] DatiXfa(string pdf)
        {
            var r = new iTextSharp.text.pdf.PdfReader(pdf);
            try { return new iTextSharp.text.pdf.XfaForm(r).DatasetsNode.SelectNodes("//TextField1").Cast<System.Xml.XmlNode>().Select(n => n.InnerText).ToArray(); }
            finally { r.Close(); }
        }

        [Fact]
        public void AllegatoB_PdfCompilatiConIDatiDelProgetto()
        {
            // Deleting both PDFs means the checks below read files produced by this run.
            foreach (string f in new[] { "Allegato_B.pdf", "Allegato_B_old.pdf" }) File.Delete(Path.Combine(Dir, f));

            // il resoconto riga per riga in RTB1: con la finestra visibile Mono lo rimisura tutto ad ogni riga (minuti)
            bool visibile = Programma.Main.Visible;
            Programma.Main.Hide();
            // The native handle of RTB1 is destroyed through Control's non-public DestroyHandle
            // method.
            typeof(Control).GetMethod("DestroyHandle", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Programma.Get<RichTextBox>("RTB1"), null);
            Stampa("RTI", 1, () =>
            {
                Messaggi(() => Programma.Call("relazione_crea_allegatoB_Lazio_old"));
                Messaggi(() => Programma.Call("relazione_crea_allegatoB_Lazio"));
                // The main window is shown again only if it was visible before and both calls
                // returned.
                if (visibile) Programma.Main.Show();
            }, "fileCDGxml", Path.Combine(Dir, "nessunCDG.xml"),
               "fileCDSxml_output", Scrivi(Path.Combine(Dir, "CDSoutput.xml"), "<ROOT><VERIFICHE/></ROOT>"),
               "fileXML_DatiProgetto", Scrivi(Path.Combine(Dir, "DatiProgetto.xml"), "<Dati_Progetto><Committente>Comune di Prova</Committente><Descrizione_sintetica>Scuola media</Descrizione_sintetica><Progettista1>Ing. Rossi</Progettista1></Dati_Progetto>"),
               "fileCDSxml_Input", Scrivi(Path.Combine(Dir, "CDSinput.xml"), "<INPUT><DATI_GENERALI><PARAMETRI_SISMICI><Coord_latN>41,903</Coord_latN><Coord_longE>12,496</Coord_longE><Vn>50</Vn><CTopog>1,20</CTopog></PARAMETRI_SISMICI></DATI_GENERALI></INPUT>"));

            string[] old = DatiXfa(Path.Combine(Dir, "Allegato_B_old.pdf"));
            // The first three fields hold the committente, the short description and the designer.
            Assert.Equal(new[] { "Comune di Prova", "Scuola media", "Ing. Rossi" }, old.Take(3));
            // Fields 7 to 9 hold longitude, latitude and nominal life from the input XML.
            Assert.Equal(new[] { "12,496", "41,903", "50" }, old.Skip(6).Take(3));
            // The newer form also carries the topographic coefficient.
            Assert.Contains("1,20", DatiXfa(Path.Combine(Dir, "Allegato_B.pdf")));
        }

        [Fact]
        public void AllegatoB_SenzaDatiDiInput_MessaggioNessunPdf()
        {
            // Deleted first, so the final check proves no PDF was written by this call.
            File.Delete(Path.Combine(Dir, "Allegato_B_old.pdf"));
            var msg = new List<string>();
            // The input XML path points to a file that does not exist.
            Stampa("RTI", 1, () => msg = Messaggi(() => Programma.Call("relazione_crea_allegatoB_Lazio_old")),
                "fileCDSxml_Input", Path.Combine(Dir, "manca.xml"),
                "fileXML_DatiProgetto", Scrivi(Path.Combine(Dir, "DatiProgetto.xml"), "<Dati_Progetto/>"));
            Assert.StartsWith("Attenzione! Impossibile leggere i dati di input.", msg.Single());
            Assert.False(File.Exists(Path.Combine(Dir, "Allegato_B_old.pdf")));
        }

        [Fact]
        public void LeggiPdf_ScriveIlTestoInTemp()
        {
            Directory.CreateDirectory(Dir);
            string pdf = Path.Combine(Dir, "prova.pdf");
            using (var fs = new FileStream(pdf, FileMode.Create))
            {
                var doc = new iTextSharp.text.Document();
                iTextSharp.text.pdf.PdfWriter.GetInstance(doc, fs);
                doc.Open();
                doc.Add(new iTextSharp.text.Paragraph("Relazione geotecnica"));
                doc.Close();
            }
            string txt = Path.Combine(Dir, "filepdf.txt");

            // Returns true and writes the page text to txt. It returns false for a PDF that does
            // not exist.
            Assert.True((bool)Programma.Call("ExtractText", pdf, txt));
            Assert.Contains("Relazione geotecnica", File.ReadAllText(txt));
            Assert.False((bool)Programma.Call("ExtractText", Path.Combine(Dir, "manca.pdf"), txt));
        }

        [Fact]
        public void ConvertiRTFInTxt()
        {
            Directory.CreateDirectory(Dir);
            // Two paragraphs, the second with a tab, so the text output must turn \par into line
            // breaks and \tab into a tab character.
            string rtf = Scrivi(Path.Combine(Dir, "stampa.rtf"), @"{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}RELAZIONE\par SLV\tab 10%\par}");
            string txt = Path.Combine(Dir, "stampa.txt");

            Assert.True((bool)Programma.Call("file_RTF_txt", rtf, txt));
            // Blank lines are dropped before comparing, since only the two text lines matter.
            Assert.Equal(new[] { "RELAZIONE", "SLV\t10%" }, File.ReadAllLines(txt).Where(l => l != "").ToArray());
            // A missing RTF gives false.
            Assert.False((bool)Programma.Call("file_RTF_txt", Path.Combine(Dir, "manca.rtf"), txt));
        }
    }
}
