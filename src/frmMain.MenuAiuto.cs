/*
 * Handlers for the main form's help, support, licence, export and tool menus. They open the
 * compiled help file, launch support files from a help folder under the startup path, open the
 * R102 form with the current CDS file paths, activate an offline licence, pack project files into
 * a zip, extract text from PDF pages, and download a library installer in the background. The
 * shared openFileDialog1 and saveFileDialog1 are reconfigured on each use, so no handler relies on
 * settings left by another. The download menu item's Tag carries the target path from the start of
 * a download to its completion handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using NorvaVio;
using System.Management;
using Ionic.Zip;

using System.Xml.Serialization;
using System.Xml.Schema;


using AODL.Document.TextDocuments;
using AODL.Document.Content.Text;
using AODL.Document.Content.Tables;
using AODL.Document.Content;
using AODL.Document.Collections;
using AODL.Document;

using System.Net;

namespace briraDor
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Opens helpRelazioni.chm from the startup folder at a fixed wind-load topic; if the file
        /// is missing, nothing is shown.
        /// </summary>
        private void helpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string dir = Application.StartupPath + @"\helpRelazioni.chm";
            if (File.Exists(dir))
            {
                Help.ShowHelp(this, dir, @"html\NTC2008\110-AppNTC_carico_vento_00.html");
            }
            HelpNavigator navigator = new HelpNavigator();
         }
        /// <summary>
        /// Maps a page key to a topic path inside helpRelazioni.chm; only "NTC2008_vento" is
        /// mapped, so any other key passes an empty topic string to ShowHelp.
        /// </summary>
        private void showHelp(string page, string extra)
        {
            string dir = Application.StartupPath + @"\helpRelazioni.chm";
            string file = "";
            if (page == "NTC2008_vento")
                file = @"html\NTC2008\110-AppNTC_carico_vento_00.html";

            if (File.Exists(dir))
            {
                Help.ShowHelp(this, dir, file);
            }
            HelpNavigator navigator = new HelpNavigator();
        }
        
        private void frm102ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            form_102_f_show();
            
            
        }

        /// <summary>
        /// Each call creates a new non-modal frmR102, so repeated clicks open separate instances.
        /// The paths are assigned before Show so the form already has them when it loads, and
        /// ComminicateFrm is subscribed so this form receives the child's CommunicateEvent.
        /// </summary>
        private void form_102_f_show()
        {
            frmR102 mio = new frmR102();
            mio.CommunicateEvent += new frmR102.Communicate(ComminicateFrm);
            mio.FileCDSxml_input = fileCDSxml_Input;
            mio.FileCDSxml_murature = fileCDSxml_murature;
            mio.FileCDSxml_output = fileCDSxml_output;
            mio.FileCDS_output = fileCDS_output;
            mio.Filexml102_F = Filexml102_F;

            
            mio.Show();
            
        }

        private void butF102_Click(object sender, EventArgs e)
        {
            form_102_f_show();

        }

        private void proceduraGuidataPuntoFRel102ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            form_102_f_show(); 
        }

        /// <summary>
        /// Passes the "stampa_R102" action key to check_login, as the other print and save entries
        /// below do with their own keys.
        /// </summary>
        private void r102ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            check_login("stampa_R102");
        }

        /// <summary>
        /// PG1_compila runs for the CDS input materials key before apri_frm_Materiali is called, so
        /// the materials form opens only after that step.
        /// </summary>
        private void dettaglioMaterialiRMToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PG1_compila("CDS_input_materiali");
            apri_frm_Materiali("");
        }

        /// <summary>
        /// Wraps the Word print test so that any exception is shown as a message box instead of
        /// leaving the handler; the handler at 264 calls the same method without this guard.
        /// </summary>
        private void creaNewDocToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                TEST_STAMPE_WORD();
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message);
            }
        }



        private void leggiIntestazioneEPièPaginaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            testword("leggi_footer");
        }

        private void elencoAllegatiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmAllegati mio = new frmAllegati();
            mio.Show();
        }

        private void gestioneAllegatiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            apri_gestione_Allegati();
        }

        /// <summary>
        /// Opens the attachments form non-modally, the same way the elencoAllegati handler does.
        /// </summary>
        private void apri_gestione_Allegati()
        {
            frmAllegati mio = new frmAllegati();
            mio.Show();
        }

        private void cercaTabellaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            testword("leggi_tabella");
        }
        
        /// <summary>
        /// Lets the user pick an XML report file, starting in the project's CDS folder, or in the
        /// startup folder when that path is empty. The dialog result is not read: FileName is reset
        /// to "" first, so a cancelled dialog leaves an empty name that File.Exists rejects.
        /// Multiselect is enabled, but only FileName, the first selection, is used.
        /// </summary>
        private void stampaODTToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string xfilter = "file xml(*.xml)|*.xml";
            openFileDialog1.DefaultExt = "*.xml"; // Default file extension 
            openFileDialog1.FileName = ""; // Default file name 
            openFileDialog1.Filter = xfilter; // Filter files by extension 
            openFileDialog1.RestoreDirectory = true;
            openFileDialog1.Multiselect = true;
            openFileDialog1.Title = "Inserisci file esterno";

            string myInitialD = Progetto.dirCDS;
            if (myInitialD == "")
                myInitialD = System.Windows.Forms.Application.StartupPath;

            openFileDialog1.InitialDirectory = myInitialD;
            openFileDialog1.ShowDialog();
            string filename = openFileDialog1.FileName;
            if (File.Exists(filename))
            {
                // stampa_relazione must be set before stampa_OO_relazione runs, because the chosen
                // file is handed over only through this field.
                stampa_relazione = openFileDialog1.FileName;
                stampa_OO_relazione();
            }
            return;
            string test;
            test = DirTmp + "\\testOO.odt";
            TextDocument doc = new TextDocument();
            doc.New();

            Table t = new Table(doc, "First", "tablefiirst");

            Cell c = t.CreateCell();
            Paragraph p = ParagraphBuilder.CreateStandardTextParagraph(doc);
            FormatedText ft = new FormatedText(doc, "T1", "testo formatted");

            p.TextContent.Add(ft);
            c.Content.Add(p);
            t.InsertCellAt(2, 3, c);

      


            doc.Content.Add(p);
            doc.Content.Add(p);

            doc.Content.Add(p);


            doc.SaveTo(test);

            Process.Start(test);
        }


        private static string PathConverter(string file)
        { // convert path with backslash to path with regolar slash
            try
            {
                file = file.Replace("\\", "/");
                return "file:///" + file;
            }
            catch (Exception e) { throw e; }
        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            frmFilmati mio = new frmFilmati();
            mio.Show();
            // TopMost is set after Show, so the video form stays above other windows once it is
            // visible.
            mio.TopMost = true;
        }

        private void supportoInRemotoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            remote_help("QS");
        }

        /// <summary>
        /// Maps a key to a file in the help subfolder of the startup path: "QS" and "QJ" select the
        /// two support executables and "Manuale_PDF" selects the manual. An unknown key leaves
        /// pathName empty, so File.Exists fails and the error message is shown.
        /// </summary>
        private void remote_help(string tipo) {
            string pathName="";
            if (tipo == "QS")
            {
                pathName = System.Windows.Forms.Application.StartupPath + @"\help\meltania_QS.exe";
            }

            if (tipo == "QJ")
            {
                pathName = System.Windows.Forms.Application.StartupPath + @"\help\meltania_QJ.exe";
            }

            if (tipo == "Manuale_PDF")
            {
                pathName = System.Windows.Forms.Application.StartupPath + @"\help\Manuale_Relazioni.pdf";
            }

            if (File.Exists(pathName))
            {
                // Process.Start goes through the shell, so the executables run and the PDF opens
                // in whatever viewer is associated with it.
                System.Diagnostics.Process.Start(pathName);
            }
            else
            {
                MessageBox.Show("Impossibile avviare l'applicazione.\nConttare l'assistenza meltania per informazioni:\n 00 00000 0000 / 0000 0000 \n email assistenza@assistenza.example");
            }

        
        }

        private void richiediUnaPresentazionePersonalizzataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            remote_help("QJ");
        }

        private void manualePDFToolStripMenuItem_Click(object sender, EventArgs e)
        {
            remote_help("Manuale_PDF");
            
        }

        private void delibera10Del14022012ToolStripMenuItem_Click(object sender, EventArgs e)
        {
                check_login("stampa_AllB");
        }

        private void testWordToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void effettuaUnTestDelleStampeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TEST_STAMPE_WORD();
        }

        private void richiediLicenzaOFFLINEToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            apri_formErb("reqAttLicoffline|");
        }

        /// <summary>
        /// Activates an offline licence: the user picks a .lic file, it is copied next to the
        /// executable under a fixed name, and clCripta then reads it back.
        /// </summary>
        private void attivaLicenzaOFFLINEToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string fileLicenza = "licenzakip_relazioni.lic";
            string xfilter = "file licenza meltania(*.lic)|*.lic";
            openFileDialog1.DefaultExt = "*.lic"; // Default file extension 
            openFileDialog1.FileName = fileLicenza; // Default file name 
            openFileDialog1.Filter = xfilter; // Filter files by extension 
            openFileDialog1.RestoreDirectory = true;
            openFileDialog1.Multiselect = false;
            openFileDialog1.Title = "Leggi la licenza";
            openFileDialog1.ShowDialog();


            // Returns without a message when the chosen path does not exist.
            if (File.Exists(openFileDialog1.FileName) == false) return;
            // The check is a substring test on the whole path, so "D:\x\licenzakip_relazioni.lic"
            // is accepted and "D:\x\altro.lic" is rejected.
            if (openFileDialog1.FileName.Contains(fileLicenza) == false) {
                MessageBox.Show("Il file selezionato non è un file di licenza valido");
            }
            else {
                fileLicenza = Application.StartupPath + @"\jalvoria_relazioni.lic";
                try
                {
                    // The copy overwrites any licence already at the destination. A failed copy is
                    // ignored, and the read below still runs on whatever file is there.
                    File.Copy(openFileDialog1.FileName, fileLicenza, true);
                }
                catch { }

                clCripta cr = new clCripta();
                int valLic = 0;
                try
                {
                    valLic = cr.leggi_licenza("","relazioni");
                    // Auth is set to 1 only when leggi_licenza returns 1; any other return value
                    // leaves Auth unchanged and shows no message.
                    if (valLic == 1)
                    {
                        MessageBox.Show("Licenza attivata correttamente!");
                        Auth = 1;
                    }
                }
                catch (Exception ey)
                {
                    MessageBox.Show("Impossibile leggere il file della licenza. \n Err: " + ey.Message);
                }

                // The header is refreshed after every read attempt, whether it succeeded, failed
                // or threw, but not when the chosen file was rejected above.
                imposta_header("");
            
            }
        }

        /// <summary>
        /// Saves the project first so the project file added at 360 holds the current state. Image
        /// files and CDS files are added only if they exist on disk.
        /// </summary>
        private void zipFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Salva_progetto(Progetto.filename);
            using (ZipFile zip = new ZipFile())
            {
                foreach (clImg img in Progetto.Immagini)
                {
                    if (File.Exists(img.filename))
                    {
                        // The single-argument AddFile keeps the file's directory path inside the
                        // archive. The calls with "" further down place their files at the archive
                        // root.
                        zip.AddFile(img.filename);
                    }
                    
                }
                string ff = "";
                ff = fileCDF;
                if (File.Exists(ff)) zip.AddFile(ff);
                ff = fileCDG;
                if (File.Exists(ff)) zip.AddFile(ff);
                ff = fileCDP;
                if (File.Exists(ff)) zip.AddFile(ff);
                ff = fileCDS_Dutt_acciaio;
                if (File.Exists(ff)) zip.AddFile(ff);
                ff = fileCDS_Dutt_ca;
                if (File.Exists(ff)) zip.AddFile(ff);
                ff = fileCDS_frequenze;
                if (File.Exists(ff)) zip.AddFile(ff);
                ff = fileCDS_fuoco;
                if (File.Exists(ff)) zip.AddFile(ff);
                ff = fileCDS_input;
                if (File.Exists(ff)) zip.AddFile(ff);
                ff = fileCDS_murature;
                if (File.Exists(ff)) zip.AddFile(ff);
                ff = fileCDS_outputPO;
                if (File.Exists(ff)) zip.AddFile(ff, "");
                ff = fileCDS_setti;
                if (File.Exists(ff)) zip.AddFile(ff, "");
                ff = fileCDS_tamponature;
                if (File.Exists(ff)) zip.AddFile(ff, "");
                ff = fileCDS_unioni_met;
                if (File.Exists(ff)) zip.AddFile(ff, "");
                // The project file is added without an existence check, unlike the files above.
                zip.AddFile(Progetto.filename);

                saveFileDialog1.FileName = "melriTor.zip";
                saveFileDialog1.InitialDirectory = DirPrjCDS + @"\" + DirRelazioni;
                saveFileDialog1.Filter = "file zip (*.zip)|*.zip";
                // If the user cancels, the method returns inside the using block, so the archive
                // is disposed without being written.
                if (saveFileDialog1.ShowDialog() != DialogResult.OK) return;

                zip.Save(saveFileDialog1.FileName);
                try
                {
                    FileInfo finfo = new FileInfo(saveFileDialog1.FileName);
                    // Opens the folder that holds the new zip; any failure here is ignored because
                    // the archive is already saved.
                    Process.Start(finfo.DirectoryName);
                }
                catch { }

            }
        
        }

        private void salvaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            check_login("salva progetto");
        }

        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            salva_zip("");
        }

        private void esportaProgettoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            salva_zip("");
        }

        private void muriATaglioMuraturaArmataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                file_carica_daCDS("murtag", false);
            }
            catch (Exception ex) {
                // Reports the message, the inner exception if there is one, and the source, so a
                // failure while loading the "murtag" CDS data can be traced.
                MessageBox.Show("Impossibile leggere i dati di verifica muri a taglio/murat. armata CDS. \n" + ex.Message + "\n" + (ex.InnerException != null ? ex.InnerException.ToString() : "") + "\n" + ex.Source);
            }
        }

        /// <summary>
        /// The dialog always starts in the startup folder. Text is written to filepdf.txt in
        /// DirTmp, which is replaced on each run, and the file is opened only when extraction
        /// succeeds.
        /// </summary>
        private void leggiPdfToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string xfilter = "file pdf(*.pdf)|*.pdf";
            openFileDialog1.DefaultExt = "pdf"; // Default file extension 
            openFileDialog1.FileName = ""; // Default file name 
            openFileDialog1.Filter = xfilter; // Filter files by extension 
            openFileDialog1.RestoreDirectory = true;
            openFileDialog1.Title = "apri file pdf";

            string myInitialD = "";
            if (myInitialD == "")
                myInitialD = System.Windows.Forms.Application.StartupPath;

            openFileDialog1.InitialDirectory = myInitialD;
            openFileDialog1.ShowDialog();
            string inFileNameP = openFileDialog1.FileName;
            string outFileName = DirTmp + "\\" + @"filepdf.txt";
            if (File.Exists(inFileNameP)) {
                if (ExtractText(inFileNameP, outFileName)) Process.Start(outFileName);
            }
           
        }

        /// <summary>
        /// Reads each page's raw content stream with iTextSharp's PdfReader, whose page numbers
        /// start at 1, and passes it to ExtractTextFromPDFBytes. The text is split into trimmed
        /// lines written as UTF-8. Returns false on any exception; lines already written stay in
        /// the file, and the writer is always closed in finally.
        /// </summary>
        public bool ExtractText(string inFileName, string outFileName)
        {
            List<string> pag = new List<string>();
            StreamWriter outFileStream = null;
            try
            {
                #region istanziazione del lettore e verifica di apertura
                iTextSharp.text.pdf.PdfReader reader = new iTextSharp.text.pdf.PdfReader(inFileName);
                #endregion
                #region lettura del contenuto del file pdf

                //Metodo di lettura riga per riga
                outFileStream = new StreamWriter(outFileName, false, System.Text.Encoding.UTF8);
                for (int i = 1; i <= reader.NumberOfPages; i++)
                {

                    string riga;
                    string[] arrRighe;
                    int j;

                    bool invio = false;
                    riga = "";
                    // The scanner emits "\n\r" for positioning operators; removing "\r" and
                    // splitting on '\n' turns that into one output line per segment.
                    riga = ExtractTextFromPDFBytes(reader.GetPageContent(i)) + " ";
                    riga = riga.Replace("\r", "");
                    arrRighe = riga.Split('\n');
                    for (j = 0; j < arrRighe.Length; j++)
                    {
                        pag.Add(arrRighe.GetValue(j).ToString().Trim());


                        outFileStream.Write(arrRighe.GetValue(j).ToString().Trim());
                        outFileStream.WriteLine();
                    }
                }
                #endregion

                return true;

            }
            catch
            {
                return false;
            }
            finally
            {
                if (outFileStream != null)
                    outFileStream.Close();
            }
        }
        /// <summary>
        /// Scans the content stream one byte at a time as a small state machine. It waits for the
        /// BT operator, collects characters inside parenthesised strings, adds line breaks or
        /// spaces for text operators, and stops collecting at ET. For "BT (Hi) Tj ET" the result is
        /// "Hi ".
        /// </summary>
        private string ExtractTextFromPDFBytes(byte[] input)
        {
            if (input == null || input.Length == 0) return "";
            else
            {
             int oo = input.Length;
            try
            {
                string resultString = "";
                // Flag showing if we are we currently inside a text object
                bool inTextObject = false;
                // Flag showing if the next character is literal 
                // e.g. '\\' to get a '\' character or '\(' to get '('
                bool nextLiteral = false;
                // () Bracket nesting level. Text appears inside ()
                int bracketDepth = 0;
                // Keep previous chars to get extract numbers etc.:
                int totlen = oo;
                // The window of recent characters is as long as the input and filled with spaces,
                // so the first tokens see whitespace before them. CheckToken reads only its last
                // four slots.
                char[] previousCharacters = new char[totlen];
                for (int j = 0; j < totlen; j++) previousCharacters[j] = ' ';

                for (int i = 0; i < input.Length; i++)
                {
                    char c = (char)input[i];

                    // Inside a text object, operators are checked before the current byte enters
                    // the window. A token such as "Td " is therefore recognised on the byte that
                    // follows its trailing whitespace.
                    if (inTextObject)
                    {
                        // Position the text
                        if (bracketDepth == 0)
                        {

                            // Td and TD move to a new line, so they add "\n\r"; ', T* and " add
                            // "\n"; Tj adds a space between shown strings.
                            if (CheckToken(new string[] { "TD", "Td" }, previousCharacters))
                            {
                                resultString += "\n\r";
                            }
                            else
                            {
                                if (CheckToken(new string[] { "'", "T*", "\"" }, previousCharacters))
                                {
                                    resultString += "\n";
                                }
                                else
                                {
                                    if (CheckToken(new string[] { "Tj" }, previousCharacters))
                                    {
                                        resultString += " ";
                                    }
                                }
                            }
                        }

                        // End of a text object.
                        if (bracketDepth == 0 &&
                           CheckToken(new string[] { "ET" }, previousCharacters))
                        {

                            inTextObject = false;
                            resultString += " ";
                             
                        }
                        else
                        {
                            // Start outputting text
                            if ((c == '(') && (bracketDepth == 0) && (!nextLiteral))
                                bracketDepth = 1;
                            else
                            {
                                // Stop outputting text
                                if ((c == ')') && (bracketDepth == 1) && (!nextLiteral))
                                    bracketDepth = 0;
                                else
                                {

                                    // Just a normal text character:
                                    if (bracketDepth == 1)
                                    {
                                        // Only print out next character no matter what. 
                                        // Do not interpret.
                                        if (c == '\\' && !nextLiteral)
                                            nextLiteral = true;
                                        else
                                        {
                                            // Keeps printable ASCII 32 to 126 and bytes 128 to
                                            // 254; other control bytes are dropped.
                                            if (((c >= ' ') && (c <= '~')) ||
                                            ((c >= 128) && (c < 255)))
                                                resultString += c.ToString();

                                            nextLiteral = false;
                                        }
                                    }
                                }
                            }
                           
                        }
                       
                    }

                    // Store the recent characters for 
                    // when we have to go back for a checking
                    for (int j = 0; j < totlen - 1; j++)
                        previousCharacters[j] = previousCharacters[j + 1];
                    // The window shifts left by one and the newest byte goes in the last slot. BT
                    // is tested after this update, so it sees the current byte.
                    previousCharacters[totlen-1] = c;
                    
                    // Start of a text object
                    if (!inTextObject && CheckToken(new string[] { "BT" }, previousCharacters))
                        {
                        inTextObject = true;
                }
                }
                return resultString;
            }
            catch
            {
                // Any exception gives an empty string, including index errors from CheckToken when
                // the window is shorter than four characters.
                return "";
            }
        }
    }

        /// <summary>
        /// Checks whether the end of the window holds one of the tokens as a separate word. A
        /// one-character token must sit in the second-to-last slot; a two-character token must fill
        /// the third- and second-to-last slots. The slot after the token and the slot before it
        /// must be a space, CR or LF, so "xTd " does not match "Td". Returns true on the first
        /// token that matches.
        /// </summary>
        private bool CheckToken(string[] tokens, char[] recent)
        {
        int len = recent.Length;
                foreach (string token in tokens)
            {
                if (token.Length == 1)
                {
                    if ((recent[len - 2] == token[0]) &&
                        ((recent[len - 1] == ' ') || (recent[len - 1] == '\r') || (recent[len - 1] == '\n')) &&
                        ((recent[len - 3] == ' ') || (recent[len - 3] == '\r') || (recent[len - 3] == '\n')))
                        return true;
                    continue;
                }
                if ((recent[len - 3] == token[0]) &&
                    (recent[len - 2] == token[1]) &&
                    ((recent[len - 1] == ' ') || (recent[len - 1] == '\r') || (recent[len - 1] == '\n')) &&
                    ((recent[len - 4] == ' ') || (recent[len - 4] == '\r') || (recent[len - 4] == '\n')))
                {
                    return true;
                }
            
            }
            return false;
        }

        private void schedaTecnicaAllegatoBprecedenteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            check_login("stampa_AllB_old");
        }

        /// <summary>
        /// Restores the default cursor and hides labelHelp once the background worker finishes.
        /// </summary>
        private void backgroundWorker1_WorkCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Default;
            labelHelp.Visible = false; 
        }

        private void soloSSintesiDeiRisultatiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            check_login("stampa_Sintesi_Risultati");
        }

        /// <summary>
        /// Starts an asynchronous download of the installer to a fixed file in a tmpdownload folder
        /// under the startup path, creating the folder if needed. The SaveFileDialog is never
        /// shown; it only builds the path. The wait cursor is restored as soon as the download
        /// starts, not when it ends.
        /// </summary>
        private void download_LibrerieO2010() {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            try
            {
                string http_filepm = "https://www.download.example/sw/download/o2010pia.msi";
                // The Tag is cleared before the download starts and set to the target path only
                // after DownloadFileAsync returns without throwing; post_downLoadLib reads it from
                // there.
                downloadLibrerieOfficeWordToolStripMenuItem.Tag = "";
                System.Net.WebClient wc = new WebClient();
                SaveFileDialog SFD = new SaveFileDialog();
                string tmp_dowload = System.IO.Path.Combine(Application.StartupPath, @"tmpdownload");
                if (!Directory.Exists(tmp_dowload)) Directory.CreateDirectory(tmp_dowload);
                SFD.InitialDirectory = tmp_dowload; 
                SFD.FileName = System.IO.Path.Combine(tmp_dowload, "o2010pia.msi");
                string filename = SFD.FileName;
                wc.DownloadFileCompleted += new AsyncCompletedEventHandler(post_downLoadLib);
                wc.DownloadFileAsync(new System.Uri(http_filepm), filename);
                downloadLibrerieOfficeWordToolStripMenuItem.Tag = filename;
            }
            catch (Exception e2) {
                MessageBox.Show("Impossibile effettuare il download delle Librerie:\n" + e2.Message, "download Lib Office 2010", MessageBoxButtons.OK);
            }

            this.Cursor = System.Windows.Forms.Cursors.Default;
        }
        private void downloadLibrerieOfficeWordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            download_LibrerieO2010();
            
        }

        /// <summary>
        /// Runs when the download ends. An error shows a message and returns. An empty Tag or a
        /// missing file returns silently. Otherwise it opens the download folder, shows
        /// installation instructions and clears the Tag so a later completion does not reuse the
        /// path.
        /// </summary>
        void post_downLoadLib(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show("Impossibile effettuare il download delle Librerie:\n" + e.Error.Message, "download Lib Office 2010", MessageBoxButtons.OK);
                return;
            }
            if (downloadLibrerieOfficeWordToolStripMenuItem.Tag == null) return;
            if (downloadLibrerieOfficeWordToolStripMenuItem.Tag == "") return;
            string myFilename = downloadLibrerieOfficeWordToolStripMenuItem.Tag.ToString();
            
            if (!File.Exists(myFilename)) return;
            FileInfo finfo = new FileInfo(myFilename);
            Process.Start(finfo.DirectoryName);

            string myMsg = "Per attivare le librerie Word 2010";
            myMsg = myMsg + " installare il file \n " + myFilename + "\n con diritti di amministratore (tasto destro -> esegui come amministratore)";
            DialogResult dr = MessageBox.Show(myMsg, "installazione librerie Word", MessageBoxButtons.OK);

            downloadLibrerieOfficeWordToolStripMenuItem.Tag = "";
        }

        /// <summary>
        /// Pulire le risorse in uso.
        /// </summary>
        /// <param name="disposing">ha valore true se le risorse gestite devono essere eliminate; false in caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer components container is disposed only when called with disposing true,
            // then the base form releases its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
