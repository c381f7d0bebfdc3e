/*
 * Sets up the main form at startup and resets a project. inizializza runs from the constructor: it
 * prepares the working folders, reads the locale separators and the licence state, hides most of
 * the top menu and loads the recent-projects configuration. inizializza_crea_directory empties the
 * temp and doc folders, turns the bare file names held in the form's fields into full paths under
 * the startup folder, and writes new skeleton XML files for later code to fill. file_leggi_config
 * and file_salva_config share one XML file that holds the recent-project list and a trail of save
 * stamps. The remaining procedures reset the project model, switch menu and panel layouts by mode,
 * and check each report's data before setting it up.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Resources;

namespace briraDor
{
    public partial class frmMain : Form
    {
        #region procedures
        /// <summary>
        /// inizializza file di configurazione e verifica utenze
        /// </summary>
        private void inizializza()
        {
            // res stays 0 unless every step in the try block finishes; after the catch it decides
            // whether the installation warning, with the captured error text, is shown.
            var res = 0;
            var err = "";
            try
            {
                // Runs first because the path fields it builds are what file_leggi_config and the
                // rest of the program read and write.
                this.inizializza_crea_directory();
                modeTest = false;
                // Both separators come from the current culture and are stored in static fields
                // for the report parsers; when they are equal (for example both ".") numbers
                // cannot be split correctly, so the user is warned but startup still continues.
                virgoladecimale = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                virgolamigliaia = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator;
                if (virgoladecimale == virgolamigliaia)
                {
                    MessageBox.Show("ATTENZIONE!\n Verificare le impostazioni internazionali del sistema:\n la virgola decimale e il separatore di migliaia sono identico = \"" + virgolamigliaia + "\"\n\n Questo impedisce di leggere correttamente i dati delle relazioni", "WARNING", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                var officeversion = this.GetOfficeVersion();

                // At this point Auth still has its initial value, so the title shows the demo
                // state until it is rebuilt after the licence check.
                imposta_header("");

                #region lettura licenza
                modeTest = false;
                // A result of 1 from leggi_licenza marks the user as authenticated; any other
                // value, or an exception that only produces a message, leaves Auth unchanged.
                var kipCripta = new NorvaVio.clCripta();
                var rigalicenza = 0;
                try
                {
                    rigalicenza = kipCripta.leggi_licenza("", "relazioni");
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile leggere il file della licenza. \n Err: " + ex.Message);
                }
                if (rigalicenza == 1)
                {
                    Auth = 1; //autenticazione eseguita
                }
                this.testToolStripMenuItem.Visible = false;
                // A file named licca.txt beside the executable switches on test mode, whose only
                // effect here is to show the test menu.
                if (File.Exists(Application.StartupPath + "\\licca.txt"))
                    modeTest = true;
                if (modeTest)
                {
                    this.testToolStripMenuItem.Visible = true;
                }
                // Whatever the branches above did, the test menu's visibility ends up equal to
                // modeTest.
                this.testToolStripMenuItem.Visible = modeTest;

                #endregion

                // An empty mode selects the standard layout, and "inizializza" leaves only the
                // File and Help menus visible until a project is opened.
                imposta_form("");
                imposta_menuTop("inizializza");
                // If the configuration file does not exist yet, this call creates it before
                // reading the recent-project list.
                this.file_leggi_config();

                #region defintizioni tasti      

                // Called again so the title reflects the Auth value set by the licence check.
                imposta_header("");
                #endregion
                res = 1;
                err = "";
            }
            catch (System.Exception ex)
            {
                // Any exception leaves res at 0, so the user sees this raw message and then the
                // installation warning below with the same text.
                err = ex.Message + "\n Source : " + ex.Source;
                MessageBox.Show(err);
            }
            if (res == 0)
            {
                var msg = "Attenzione! verificare le impostazioni di installazione:\n codice errore :";
                msg = msg + "\n" + err;
                msg = msg + "\n\n contatatre il servizio di assistenza tecnica allo 06 5550 1000";
                MessageBox.Show(msg);
            }
        }

        /// <summary>
        /// Gathers five properties from CSharp411.OSInfo into one newline-separated text and shows
        /// it in a message box; the args parameter is never read.
        /// </summary>
        private static void read_SO(string[] args)
        {
            string cumulativestrings = "";
            cumulativestrings = cumulativestrings + "Name = " + CSharp411.OSInfo.Name + "\n";
            cumulativestrings = cumulativestrings + "Edition = " + CSharp411.OSInfo.Edition + "\n";
            cumulativestrings = cumulativestrings + "Service Pack = " + CSharp411.OSInfo.ServicePack + "\n";
            cumulativestrings = cumulativestrings + "Version = " + CSharp411.OSInfo.Version + "\n";
            cumulativestrings = cumulativestrings + "Bits = " + CSharp411.OSInfo.Bits + "\n";
            MessageBox.Show(cumulativestrings);
        }


        /// <summary>
        /// legge licenza vecchio metodo a 8 caratteri
        /// </summary>
        /// <returns></returns>
        private int leggi_licenza_old()
        {
            // Returns 1 only if the licence file exists and passes every check (CPU id, end date,
            // licence type); each failed check shows its own message and returns 0, and a missing
            // file returns 0 with no message.
            var ret = 0;
            var fileString = Application.StartupPath + "/licenzakip.lic";
            if (File.Exists(fileString))
            {
                var kipCripta = new NorvaVio.clCripta();
                string lastLine = kipCripta.DecryptTextFromFile(fileString);
                var tipo = "";
                // Precondition: the decrypted text must be at least 50 characters long, or
                // Substring throws; the type counts as "relazioni" when that word appears anywhere
                // in the first 50 characters.
                if (lastLine.Substring(0, 50).Contains("relazioni"))
                    tipo = "relazioni";
                var dataString = "";
                // The eight characters starting at CharIni hold the end date as yyyyMMdd; if the
                // text is not longer than CharIni + 8, dataString stays empty and the parse below
                // fails.
                if (lastLine.Length > kipCripta.CharIni + 8)
                    dataString = lastLine.Substring(kipCripta.CharIni, 8);

                var cpuid = kipCripta.func_get_CPU_number();
                var cpuLicenza = "";
                // The licence CPU id follows the date directly, and its length is taken from the
                // local cpuid; when the text is too short this block is skipped and cpuLicenza
                // stays empty, so the final check cannot pass.
                if (lastLine.Length > kipCripta.CharIni + 8 + kipCripta.CharFin)
                {
                    var d = kipCripta.CharIni + 8;
                    cpuLicenza = lastLine.Substring(d, cpuid.Length);
                    if (cpuLicenza != cpuid)
                    {
                        MessageBox.Show("Licenza d'uso non abilitata per questo computer. \n contatatre la meltania engineering per assistenza. \n www.brineren.example  info@brineren.example \n tel 06 5550 2000");
                        return 0;
                    }
                }

                int licenzadata = 0;
                int datafinelicenza = 0;
                // Both dates become yyyyMMdd integers, so their numeric order matches calendar
                // order; for example a value ending in 0131 is smaller than the next month's value
                // ending in 0201.
                string dataoggi = string.Format("{0:yyyyMMdd}", DateTime.Now);
                try
                {
                    // An empty or non-numeric date string throws here and is reported as an
                    // unreadable licence.
                    datafinelicenza = int.Parse(dataString);
                    licenzadata = int.Parse(dataoggi);
                }
                catch
                {
                    MessageBox.Show("Impossibile leggere la licenza d'uso. \n contatatre la meltania engineering per assistenza. \n www.brineren.example  info@brineren.example \n tel 06 5550 2000");
                    return 0;
                }

                // The end date itself is still valid: only an end date strictly earlier than today
                // counts as expired.
                if (datafinelicenza < licenzadata)
                {
                    MessageBox.Show("La licenza OFF-LINE è scaduta. \n contatatre la meltania engineering per il rinnovo. \n www.brineren.example  info@brineren.example \n tel 06 5550 2000");
                    return 0;
                }

                if (tipo != "relazioni")
                {
                    MessageBox.Show("La licenza OFF-LINE non è abilitata per questo software. \n contatatre la meltania engineering per assistenza. \n www.brineren.example  info@brineren.example \n tel 06 5550 2000");
                    return 0;
                }

                // Repeats the earlier tests as a single condition; the CPU comparison only holds
                // when the CPU block above actually ran.
                if (licenzadata > 0 && licenzadata <= datafinelicenza && cpuid == cpuLicenza)
                    ret = 1;
                //not expired!
            }
            return ret;
        }

        /// <summary>
        /// Decrypts the file with Rijndael using the caller's Key and IV and returns only its first
        /// line. The file is opened with FileMode.OpenOrCreate, so a missing path gets an empty
        /// file instead of throwing FileNotFoundException; other I/O exceptions are not caught and
        /// reach the caller.
        /// </summary>
        public static string DecryptTextFromFile(string FileName, byte[] Key, byte[] IV)
        {
            try
            {
                // Create or open the specified file. 
                FileStream fStream = File.Open(FileName, FileMode.OpenOrCreate);
                // Create a new Rijndael object 
                // to generate the encryptor.
                Rijndael RijndaelAlg = Rijndael.Create();

                // Create a CryptoStream using the FileStream 
                // and the passed key and initialization vector (IV). 
                CryptoStream cStream = new CryptoStream(fStream,
                    RijndaelAlg.CreateDecryptor(Key, IV),
                    CryptoStreamMode.Read);

                // Create a new StreamReader using the CryptoStream. 
                StreamReader sReader = new StreamReader(cStream);

                // Declare a string to hold the data 
                // read from the CryptoStream.
                string Val = null;

                // Read from the decrypting stream.
                try
                {
                    // Any failure while reading, such as a wrong key, is swallowed here and leaves
                    // Val null, so callers must treat null as "unreadable".
                    Val = sReader.ReadLine();
                }
                catch { }
                finally
                {
                    // Close both the 
                    // StreamReader and the CyrptoStream.
                    sReader.Close();
                    // Closing the StreamReader already closes the streams it wraps, so the two
                    // closes after it have no further effect.
                    cStream.Close();
                    // Close the FileStream.
                    fStream.Close();
                }

                // Return the string that was read from
                // the specified file.
                return Val;
            }
            // Catch any exceptions relating to
            // cryptographic errors.
            catch (CryptographicException)
            {
                // Cryptographic errors raised while setting up the decryptor, for example a key or
                // IV of the wrong size, give null rather than an exception.
                return null;
            }
            // Catch any exceptions related to access
            // to the specified file.
            catch (UnauthorizedAccessException)
            {
                // Lack of permission on the file also gives null, the same result as a decryption
                // failure.
                return null;
            }
        }

        /// <summary>
        /// effettua la preinizializzazione delle directory se necessario
        /// </summary>
        private void inizializza_crea_directory()
        {
            string destFile;
            // These three folders are rebuilt from the startup path on every call, so repeated
            // calls from inizializza_progetto always produce the same values.
            DirTmp = Application.StartupPath + @"\temp";
            DirDoc = Application.StartupPath + @"\doc";
            DirImg = Application.StartupPath + @"\img";

            // Must run before the next line because it combines the still-relative DirFile_ext;
            // with the defaults it gives StartupPath\file_ext\OOFiles, and the Contains guard
            // stops a second call from adding the prefix again.
            if (!OODirfile_ext.Contains(Application.StartupPath)) OODirfile_ext = Application.StartupPath + @"\"
                + DirFile_ext + @"\" + OODirfile_ext;

            // The same guard keeps DirFile_ext from being prefixed twice when this method runs
            // again.
            if (!DirFile_ext.Contains(Application.StartupPath)) DirFile_ext = Application.StartupPath + @"\" + DirFile_ext;

            #region eliminazione file vecchi
            // Every file directly inside temp is deleted on each call, and files that cannot be
            // deleted are skipped without notice; subfolders are left alone.
            if (Directory.Exists(DirTmp))
            { 
                var filetrovati = Directory.GetFiles(DirTmp);
                foreach (string fname in filetrovati)
                {
                    destFile = fname;
                    if (File.Exists(destFile))
                    {
                        try
                        {
                            File.Delete(destFile);
                        }
                        catch { }
                    }
                }
            }

            // doc is emptied as well, but a file that cannot be deleted, for example one still
            // open elsewhere, produces a message naming it and the loop goes on.
            if (Directory.Exists(DirDoc))
            {
                var filetrovati = Directory.GetFiles(DirDoc);
                foreach (string fname in filetrovati)
                {
                    destFile = fname;
                    try
                    {
                        if (File.Exists(destFile))
                        {
                            File.Delete(destFile);
                        }
                    }
                    catch (System.Exception ex)
                    {
                        MessageBox.Show("Imposibile eliminare il file " + destFile + "\n chiudere il file se in uso. \n " + ex.Message);
                    }
                }

            }
            #endregion eliminazione directory 
    
            #region creazione tree directory
            // The folders are created only after the cleanup above; CreateDirectory also creates
            // any missing parent folders.
            if (Directory.Exists(DirTmp) == false) Directory.CreateDirectory(DirTmp);
            if (Directory.Exists(DirDoc) == false) Directory.CreateDirectory(DirDoc);
            if (Directory.Exists(DirImg) == false) Directory.CreateDirectory(DirImg);
            if (Directory.Exists(DirFile_ext) == false) Directory.CreateDirectory(DirFile_ext);
            #endregion

            #region creazione filenames

            // The static fileCDSxml_Input acts as the marker: once it holds DirTmp, the whole
            // block is skipped, so each name here is prefixed only once per process, even when
            // this method is called again for a new project.
            if (fileCDSxml_Input.Contains(DirTmp) == false)
            {
                // The text files also get ExtensionCDS; with the defaults "input" becomes
                // StartupPath\temp\input.txt.
                this.filetxt_input = DirTmp + @"\" + this.filetxt_input + "." + ExtensionCDS;
                this.filetxt_output = DirTmp + @"\" + this.filetxt_output + "." + ExtensionCDS;
                this.filetxt_outputPO = DirTmp + @"\" + this.filetxt_outputPO + "." + ExtensionCDS;
                this.filetxt_temp = DirTmp + @"\" + this.filetxt_temp + "." + ExtensionCDS;

                this.fileCDSxml_frequenze = DirTmp + @"\" + this.fileCDSxml_frequenze;
                this.fileCDSxml_cdf = DirTmp + @"\" + this.fileCDSxml_cdf;
                this.fileCDSxml_cdp = DirTmp + @"\" + this.fileCDSxml_cdp;
                fileCDSxml_Input = DirTmp + @"\" + fileCDSxml_Input;
                this.fileCDSxml_murature = DirTmp + @"\" + this.fileCDSxml_murature;
                this.fileCDSxml_output = DirTmp + @"\" + this.fileCDSxml_output;
                this.fileCDSxml_RisPO = DirTmp + @"\" + this.fileCDSxml_RisPO;

                this.fileCDGxml = DirTmp + @"\" + this.fileCDGxml;
                this.fileXML_PG = DirTmp + @"\" + this.fileXML_PG;
                fileXML_DatiProgetto = DirTmp + @"\" + fileXML_DatiProgetto;

                this.fileXML_Report = DirTmp + @"\" + this.fileXML_Report;     //file per creazione Modalita CDS

                this.fileXML_Auxtesti = DirTmp + @"\" + this.fileXML_Auxtesti;      // file aux x ins testi e tab

                // DirXmlBase becomes absolute here and must do so before the fileXML_Dati and
                // filebase_* lines that use it; for example "XmlRTI.xml" becomes
                // StartupPath\XML\XmlRTI.xml.
                this.DirXmlBase = Application.StartupPath + @"\" + this.DirXmlBase;
                fileXML_Dati = DirXmlBase + @"\" + fileXML_Dati;        // dati relazioni
                fileXML_Temp = DirTmp + @"\" + fileXML_Temp;     // file lavoro composto
                fileXML_TempMateriali = DirTmp + @"\" + fileXML_TempMateriali;     // file lavoro materiali
                fileXML_Materiali = DirTmp + @"\" + fileXML_Materiali;     // file materiali

                
                this.filebase_R102 = DirXmlBase + @"\" + this.filebase_R102;
                this.filebase_RM = DirXmlBase + @"\" + this.filebase_RM;
                this.filebase_RTI = DirXmlBase + @"\" + this.filebase_RTI;
                this.filebase_RCDS = DirXmlBase + @"\" + this.filebase_RCDS;
                this.filebase_RGF = DirXmlBase + @"\" + this.filebase_RGF;
                this.filebase_R8 = DirXmlBase + @"\" + this.filebase_R8;

                // Report output files go under doc, the folder emptied above, so every session
                // starts without earlier outputs.
                this.Filexml102_F = DirDoc + @"\" + this.Filexml102_F;      // xml da convert in docx

                // Path.Combine gives the same result as the manual "\" joins used for the other
                // names.
                this.filebase_SintesiRisultati = Path.Combine(DirXmlBase, filebase_SintesiRisultati);

                Relazione_Xml_RTI = DirDoc + @"\" + Relazione_Xml_RTI;
                this.Relazione_Xml_RM = DirDoc + @"\" + this.Relazione_Xml_RM;
                this.Relazione_Xml_R102 = DirDoc + @"\" + this.Relazione_Xml_R102;
                this.Relazione_Xml_R8 = DirDoc + @"\" + this.Relazione_Xml_R8;
                this.Relazione_Xml_RGF = DirDoc + @"\" + this.Relazione_Xml_RGF;
                this.Relazione_Xml_RCDS = DirDoc + @"\" + this.Relazione_Xml_RCDS;
                this.Relazione_Xml_SintesiRisultati= Path.Combine(DirDoc, Relazione_Xml_SintesiRisultati);
            }
            #endregion

            #region XmlDatatxmlPG

            #region xml primo file temporaneo
            // Testi.xml is overwritten on each call with a ROOT element holding empty TESTI and
            // TABELLE groups, and without an XML declaration.
            var xmldocAux = new XmlDocument();
            string foin = fileXML_Auxtesti;
            var nodeRoot = xmldocAux.CreateElement("ROOT");
            var nodeTesti = xmldocAux.CreateElement("TESTI");
            var nodeTabelle = xmldocAux.CreateElement("TABELLE");

            xmldocAux.AppendChild(nodeRoot);
            nodeRoot.AppendChild(nodeTesti);
            nodeRoot.AppendChild(nodeTabelle);

            xmldocAux.Save(foin);
            // The PG file is reset to an empty PG element at the same time as the other working
            // files.
            inizializza_crea_XmlPG();
            #endregion

            //xml report da generare
            xmldocAux = new XmlDocument();
            // The report file gets a UTF-8 declaration and a ROOT with two empty groups,
            // REPORT_RELAZIONI_CDS and REPORT_CALCOLO, which later code fills.
            XmlDeclaration xmldecl = xmldocAux.CreateXmlDeclaration("1.0", Encoding.UTF8.WebName, null);
            xmldocAux.AppendChild(xmldecl);

            foin = fileXML_Report;
            nodeRoot = xmldocAux.CreateElement("ROOT");
            xmldocAux.AppendChild(nodeRoot);
            var nodeGruppo = xmldocAux.CreateElement("REPORT_RELAZIONI_CDS");
            nodeRoot.AppendChild(nodeGruppo);

            nodeGruppo = xmldocAux.CreateElement("REPORT_CALCOLO");
            nodeRoot.AppendChild(nodeGruppo);


            xmldocAux.Save(foin);
                   
            // Writes the current Progetto values into the project-data file, so Progetto must
            // already be assigned when this method runs.
            salva_Xml_DatiProgetto();
            #endregion
        }

        /// <summary>
        /// effettua la creazione del file xml PG di base
        /// </summary>
        private void inizializza_crea_XmlPG()
        {
            // Overwrites fileXML_PG with a UTF-8 declaration and an empty PG root; the field must
            // already hold its full path, so this runs from inizializza_crea_directory after the
            // paths are built.
            var doc = new XmlDocument();
            var dec = doc.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, null);
            doc.AppendChild(dec);

            var elementPG = doc.CreateElement("PG");
            doc.AppendChild(elementPG);
            
            doc.Save(fileXML_PG);

        }

        /// <summary>
        /// Merges the current Progetto values into fileXML_DatiProgetto. It loads the file if
        /// present, or else starts a DATI_PROGETTO root, then for each field finds the child
        /// element by name, creates it if absent, and overwrites its text; any other existing
        /// children are kept.
        /// </summary>
        private void salva_Xml_DatiProgetto()
        {
            XmlDocument doc = new XmlDocument();

            XmlDeclaration xmldecl = doc.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, null);
            doc.AppendChild(xmldecl);
            doc = new XmlDocument();
            XmlNode eleroot;
            if (System.IO.File.Exists(fileXML_DatiProgetto))
            {
                doc.Load(fileXML_DatiProgetto);
                // The root is the document's last child node, which skips a leading XML
                // declaration; selecting its name from the document returns that top element.
                eleroot = doc.SelectSingleNode(doc.ChildNodes[doc.ChildNodes.Count - 1].Name);
            }
            else {
                eleroot = doc.CreateElement("DATI_PROGETTO");
                doc.AppendChild(eleroot);
            }
            XmlNode node = null;

            string attr = "";
  
            //==============================================================               
            node = eleroot.SelectSingleNode("Descrizione_sintetica");
            if (node == null)
            {
                node = doc.CreateElement("Descrizione_sintetica");
                eleroot.AppendChild(node);
            }
            // InnerText replaces the whole content of the element, so older values never build up.
            node.InnerText = Progetto.descrizione_sintetica;
            
            node = eleroot.SelectSingleNode("Descrizione");
            if (node == null)
            {
                node = doc.CreateElement("Descrizione");
                eleroot.AppendChild(node);
            }
            node.InnerText = Progetto.descrizione;

            //==============================================================               
            node = eleroot.SelectSingleNode("Progettista1");
            if (node == null)
            {
                node = doc.CreateElement("Progettista1");
                eleroot.AppendChild(node);
            }
            node.InnerText = Progetto.nome_progettista_1;

            //==============================================================   
            node = eleroot.SelectSingleNode("Progettista2");
            if (node == null)
            {
                node = doc.CreateElement("Progettista2");
                eleroot.AppendChild(node);
            }
            node.InnerText = Progetto.nome_progettista_2;

            //==============================================================   
            node = eleroot.SelectSingleNode("Geologo");
            if (node == null)
            {
                node = doc.CreateElement("Geologo");
                eleroot.AppendChild(node);
            }
            node.InnerText = Progetto.nome_geologo;

            //==============================================================               
            node = eleroot.SelectSingleNode("Committente");
            if (node == null)
            {
                node = doc.CreateElement("Committente");
                eleroot.AppendChild(node);
            }
            node.InnerText = Progetto.nome_committente;

            // The impresa attribute on Committente is always written as "0".
            attr = "0";
            ((XmlElement)node).SetAttribute("impresa", attr);

            node = eleroot.SelectSingleNode("DirPrjCDS");
            if (node == null)
            {
                node = doc.CreateElement("DirPrjCDS");
                eleroot.AppendChild(node);
            }
            // DirPrjCDS is static, so the value saved is the one shared by every form instance.
            node.InnerText = DirPrjCDS;

            //==============================================================  
            attr = "";
            node = eleroot.SelectSingleNode("Progetto_Tipo");
            if (node == null)
            {
                node = doc.CreateElement("Progetto_Tipo");
                eleroot.AppendChild(node);
            }
            // The numeric type is saved as text, and the same value is used as an index into
            // Progetto_Tipi for the readable descrizione attribute, so it must be a valid index;
            // the next three blocks follow the same pattern.
            node.InnerText = Progetto.Progetto_Tipo.ToString();
            ((XmlElement)node).SetAttribute("miglioramento", Progetto.Progetto_LimiteMiglioramento.ToString());
            ((XmlElement)node).SetAttribute("descrizione", Progetto.Progetto_Tipi[Progetto.Progetto_Tipo]);
            //==============================================================  
            node = eleroot.SelectSingleNode("Calcolo_TipoAnalisi");
            if (node == null)
            {
                node = doc.CreateElement("Calcolo_TipoAnalisi");
                eleroot.AppendChild(node);
            }
            node.InnerText = Progetto.Calcolo_TipoAnalisi.ToString();
            ((XmlElement)node).SetAttribute("descrizione", Progetto.Calcolo_TipiAnalisi[Progetto.Calcolo_TipoAnalisi]);
            //==============================================================  
            node = eleroot.SelectSingleNode("Progetto_SistemaSismoResistente");
            if (node == null)
            {
                node = doc.CreateElement("Progetto_SistemaSismoResistente");
                eleroot.AppendChild(node);
            }
            node.InnerText = Progetto.Progetto_SistemaSismoResistente.ToString();
            ((XmlElement)node).SetAttribute("descrizione", Progetto.Progetto_SistemiSismoResistente[Progetto.Progetto_SistemaSismoResistente]);
            //==============================================================  
            node = eleroot.SelectSingleNode("Norma");
            if (node == null)
            {
                node = doc.CreateElement("Norma");
                eleroot.AppendChild(node);
            }
            node.InnerText = Progetto.Norma.ToString();
            ((XmlElement)node).SetAttribute("descrizione", Progetto.Norme[Progetto.Norma]);

            // The file is saved in place; on an existing file, children not handled above stay as
            // they were.
            doc.Save(fileXML_DatiProgetto);
        }

        #region Read e Write nel config
        /// <summary>
        /// Loads the configuration file from the startup folder and fills the recent-projects
        /// submenu from it; the file must have a config root containing progetti_recenti, or the
        /// lookups below fail with a null reference.
        /// </summary>
        private void file_leggi_config()
        {
            //modifica file di configurazione
            string foin = System.Windows.Forms.Application.StartupPath + "\\" + this.fileConfig;
            var doc = new XmlDocument();
            // file_salva_config(true) builds a new skeleton and also records the current
            // Progetto.filename, so a new configuration starts with that one entry.
            if (!System.IO.File.Exists(foin))
                file_salva_config(true);
            doc.Load(foin);

            XmlNode config, nodeDefAmb, nodeLivelli, nodeGruppi, nodeGruppoDefault, nodeBusta, nodeAmbientiLocali, nodeGruppo, nodeParagrafo, nodeAttributes, nodeColonneDir;
            XmlElement testoElement;
            XmlText testoText;
            XmlNodeList progettiRecenti;
            string filename;
            string id = "";
            string tipo = "", sottotipo = "", def = "", conf = "";
            int i = 0;
            doc.Load(foin);
            XmlNode nodeConfig = doc.SelectSingleNode(@"config");

            nodeGruppi = nodeConfig.SelectSingleNode(@"progetti_recenti");
            progettiRecenti = nodeGruppi.SelectNodes(@"progetto_recente");

            // All slots are hidden first so that entries from an earlier read do not remain
            // visible.
            foreach (ToolStripItem mnu in progettiRecentiToolStripMenuItem.DropDownItems)
            {
                mnu.Visible = false;
            }

            filename = "";
            int maxProgRecenti = 0;
            // nmax caps how many entries are shown (8 when the attribute is absent; a non-numeric
            // value makes int.Parse throw); with nmax 8 and three saved entries, Min gives 3
            // visible items.
            if (nodeGruppi.Attributes.GetNamedItem("nmax") != null)
            {
                maxProgRecenti = int.Parse(nodeGruppi.Attributes.GetNamedItem("nmax").Value);
            }
            else { maxProgRecenti = 8;}
            maxProgRecenti = Math.Min(progettiRecenti.Count, maxProgRecenti);
            i = 0;
            foreach (XmlNode nodeTesto in progettiRecenti)
            {
                if (i < maxProgRecenti)
                {
                    if (nodeTesto.Attributes.GetNamedItem("filename") != null)
                    {
                        filename = nodeTesto.Attributes.GetNamedItem("filename").Value;
                    }
                    // Submenu items are addressed by position, so entry i fills the i-th fixed
                    // slot.
                    progettiRecentiToolStripMenuItem.DropDownItems[i].Visible = true;
                    // The Tag holds the saved path after a fixed "ProgettoRecente-" prefix, while
                    // the visible text shows the path alone.
                    progettiRecentiToolStripMenuItem.DropDownItems[i].Tag = "ProgettoRecente-" + filename;
                    progettiRecentiToolStripMenuItem.DropDownItems[i].Text = filename;
                }
                i++;
            }

            
            // A missing dt element is treated as a damaged file: the user is warned, and
            // file_salva_config(false) adds the element on disk together with a new stamp.
            XmlNode nodeTesto2 = nodeConfig.SelectSingleNode(@"dt");
            if (nodeTesto2 == null)
            {
                nodeTesto2 = doc.CreateElement("dt");
                nodeConfig.AppendChild(nodeTesto2);
                MessageBox.Show("Attenzione! alcuni file risultano danneggiati.\n Err: A1253.\n Contattare il servizio di assistenza meltania (06 5550 1000)");
                file_salva_config(false);
            }
        }

        /// <summary>
        /// Puts the current Progetto.filename at the front of the recent list, removes duplicates
        /// and entries whose files no longer exist, and adds a timestamp to dt before saving;
        /// creanew true first replaces the file with an empty skeleton, which drops the old list.
        /// </summary>
        private void file_salva_config(bool creanew)
        {
            //modifica file di configurazione
            XmlDocument kdoc = new XmlDocument();

            XmlNode config, nodeDefAmb, n0s, nodeGruppi, nodeGruppoDefault, nodeBusta, nodeAmbientiLocali, nodeGruppo, nodeParagrafo, nodeAttributes;
            XmlElement testoElement;
            XmlText testoText;
            XmlNodeList progettiRecenti;
            XmlAttribute tesAttribute;
            string filenameold2;
            string foin = System.Windows.Forms.Application.StartupPath + "\\" + this.fileConfig;
            int i = 0;

            List<string> lista = new List<string> { };


            // When a new file is requested or none exists, a skeleton with config and an empty
            // progetti_recenti is written first so the load below always succeeds.
            if (creanew == true || System.IO.File.Exists(foin) == false)
            {
                        var doc = new XmlDocument();
                        XmlDeclaration xmldecl = doc.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, null);
                        doc.AppendChild(xmldecl);

                        var nodeConfig_ins = doc.CreateElement("config");
                        doc.AppendChild(nodeConfig_ins);
                        nodeGruppi = doc.CreateElement("progetti_recenti");
                        nodeConfig_ins.AppendChild(nodeGruppi);

                        doc.Save(foin);
            }

            kdoc.Load(foin);
            XmlNode nodeConfig = kdoc.SelectSingleNode(@"config");
            nodeGruppi = nodeConfig.SelectSingleNode(@"progetti_recenti");
            progettiRecenti = nodeGruppi.SelectNodes(@"progetto_recente");
            int npnodes = progettiRecenti.Count;
            int maxprogrecenti = 8;
            // If nmax is missing, the default "8" is written so later reads by file_leggi_config
            // find it.
            if (nodeGruppi.Attributes.GetNamedItem("nmax") == null) ((XmlElement)nodeGruppi).SetAttribute("nmax", "8");
            if (nodeGruppi.Attributes.GetNamedItem("nmax") != null) maxprogrecenti = int.Parse(nodeGruppi.Attributes.GetNamedItem("nmax").Value);

            XmlElement aggiungi = kdoc.CreateElement(@"progetto_recente");
            // The child text is escaped by hand because it is set through InnerXml, while
            // SetAttribute on the next line escapes the value itself.
            aggiungi.InnerXml = @"<filename>" + System.Security.SecurityElement.Escape(Progetto.filename) + "</filename>";
            aggiungi.InnerXml = aggiungi.InnerXml + @"<numero>" + i.ToString() + "</numero>";
            ((XmlElement)aggiungi).SetAttribute("filename", Progetto.filename);
            // Prepending puts the newest project first, which is the order file_leggi_config shows
            // them in.
            nodeGruppi.PrependChild(aggiungi);

            i = 0;
            // Scanning starts at index 1 so the entry just added is never compared with itself.
            i = 1;
            while (i < nodeGruppi.ChildNodes.Count)
            {
                nodeGruppo = nodeGruppi.ChildNodes[i];

                if (nodeGruppo.Attributes.GetNamedItem("filename") != null)
                {
                    filenameold2 = nodeGruppo.Attributes.GetNamedItem("filename").Value;
                    // i is not advanced after a removal because the next child moves into the same
                    // slot; for example [A new, B missing, A, C] becomes [A, C]. Children without
                    // a filename attribute are kept.
                    if (filenameold2 == Progetto.filename || System.IO.File.Exists(filenameold2) == false)
                    {
                        nodeGruppi.RemoveChild(nodeGruppo);
                        continue;
                    }
                }
                i++;
            }

            #region data modifica
            nodeBusta = nodeConfig.SelectSingleNode(@"dt");
            if (nodeBusta == null)
            {
                nodeBusta = kdoc.CreateElement("dt");
                nodeConfig.AppendChild(nodeBusta);
            }
            // Each save appends "|" and the current time to the existing dt text, so the element
            // grows with every save.
            nodeBusta.InnerText = nodeBusta.InnerText + "|" + func_get_datatime_now("", true);

            #endregion data modifica
            kdoc.Save(foin);
        }

        
        #endregion Read e Write nel config

        #endregion procedures

        #region procedure old relazioni

        /// <summary>
        /// da utilizzare in fase iniziale per imporre la struttura del menu di dettaglio
        /// </summary>
        private void inizializza_progetto()
        {
            // Replaces the project model with a new clProgetto and new empty lists, and reruns
            // inizializza_crea_directory, which empties temp and doc and rewrites the skeleton XML
            // files, including the project data from the new Progetto.
            Progetto = new clProgetto();
            Progetto.Inizializza();
            this.inizializza_crea_directory();
            // The placeholder file name is set after the directory call, so the project-data file
            // written there never sees it.
            Progetto.filename = "XXX";
            Progetto.Piani = new List<clPiano>();
            DatiGenerali = new clDatiGenerali();
            Progetto.Immagini = new List<clImg>();
            Relazioni = new List<clRelazione>();
            ArchivioAcciaioCDS = new List<clMaterialeAcciaio>();
            ArchivioLegnoCDS = new List<clMaterialeLegno>();
            // The static CDS source paths are cleared so that no earlier project's input files
            // carry over.
            DirPrjCDS = "";
            fileCDS_input = "";
            fileCDS_output = "";
            fileCDS_outputPO = "";
            fileKipRelazioni_anteoperam = "";
            fileCDS_frequenze = "";
            fileCDS_murature = "";
            fileCDG = "";
            fileCDS_calcoli_semplificati = "";
        }

        /// <summary>
        /// Mode "inizializza" hides every top menu item except File and Help and hides the
        /// right-hand menu; any other mode shows them all and shows the test menu only when the
        /// user is authenticated and test mode is on.
        /// </summary>
        private void imposta_menuTop(string mode)
        {
            ToolStripMenuItem casella;
            switch (mode)
            {
                case "inizializza":
                    foreach (var obj in this.menuStrip_Top.Items)
                    {
                        // Each item of menuStrip_Top is cast to ToolStripMenuItem, so the strip
                        // must hold only menu items; a separator or other item type would make the
                        // cast throw.
                        casella = (ToolStripMenuItem)obj;
                        casella.Visible = false;
                    }
                    fileToolStripMenuItem.Visible = true;
                    helpMenuTop.Visible = true;
                    menuStripRight.Visible = false;
                    break;
                default:

                    foreach (var obj in this.menuStrip_Top.Items)
                    {
                        casella = (ToolStripMenuItem)obj;
                        casella.Visible = true;
                    }
                    this.menuStripRight.Visible = true;

                    if (this.Auth > 0 && modeTest)
                        this.testToolStripMenuItem.Visible = true;
                    else
                        this.testToolStripMenuItem.Visible = false;

                    break;
            }
            // When not authenticated, the enabled state of the save, open and print commands is
            // left as it was; otherwise all five are enabled.
            if (this.Auth < 1)
            {
                // non authenticato non fare nulla
            }
            else
            {
                #region abilitazione tasti menu e barra

                this.salvaConnomeToolStripMenuItem.Enabled = true;
                this.apriProgettoToolStripMenuItem.Enabled = true;
                this.stampeToolStripMenuItem.Enabled = true;

                this.salvaToolStripButton.Enabled = true;
                this.apriToolStripButton.Enabled = true;
                #endregion
            }
        }

        /// <summary>
        /// Every call clears the editor text boxes and the dynamic file, image and message
        /// controls, then picks a layout by mode; an unknown mode only performs this reset.
        /// </summary>
        private void imposta_form(string mode) {
            this.but_copyfromText.Tag = null;
            // The copy button's Tag records paragraph mode, and it is cleared first so that any
            // other mode removes it.
            if (mode == "paragrafo") this.but_copyfromText.Tag = "visualizza_paragrafo";
            gp_msg.Controls.Clear();
            this.panel_gp_testo_files.Controls.Clear();
            this.gp_Testo_immagini.Controls.Clear();
            this.RTB1.Text = "";
            this.txt_testo.Text = "";
            this.txt_titolo.Visible = true;     // visualizza_testo la nasconde
            this.testo_add_img.Visible = this.testo_add_file.Visible = this.button_paragrafo_refresh.Visible = false;
            // An empty mode or "std" shows the full-width view panel with its first pane collapsed
            // and hides the report editor.
            if (mode == "" || mode == "std")
            {
                this.splitContainer2_VD.Visible = true;
                this.splitContainer2_VD.Panel1Collapsed = true;
                this.splitContainer4_rel.Visible = false;
                this.splitContainer4_rel.Width = 0;
                this.splitContainer2_VD.Dock = DockStyle.Fill;
            }
            // The report-editing modes swap to the report editor, with both of its panes open.
            if (mode == "relazione" || mode == "capitolo" || mode == "paragrafo" || mode == "testo" || mode == "immagine")
            {
                this.splitContainer2_VD.Visible = false;
                this.splitContainer2_VD.Width = 0;
                this.splitContainer4_rel.Visible = true;
                this.splitContainer4_rel.Dock = DockStyle.Fill;
                this.splitContainer5_Rel.Dock = DockStyle.Fill;
                this.splitContainer4_rel.Panel2Collapsed = false;

            }
            if (mode == "treeview2")
            {
                this.splitContainer2_VD.Visible = false;
                this.splitContainer2_VD.Width = 0;
                this.splitContainer4_rel.Visible = true;
                this.splitContainer4_rel.Dock = DockStyle.Fill;
                this.splitContainer5_Rel.Dock = DockStyle.Fill;
                this.splitContainer5_Rel.Panel2.Hide();
                this.splitContainer5_Rel.Panel1.Show();
                // Setting the splitter distance to the full width pushes the splitter to the right
                // edge, so only the tree pane remains visible.
                this.splitContainer5_Rel.SplitterDistance = this.splitContainer5_Rel.Width;   // imposta la visulizzazione di solo modello treeview
                
            }
            if (mode == "immagine")
            {
                // Image mode also collapses the editor's second pane, after the report-mode branch
                // above has opened it.
                this.splitContainer4_rel.Panel2Collapsed = true;
            }
        }

        /// <summary>
        /// With ask false the confirmation is skipped; if the user cancels, the project is kept but
        /// the form, tree and settings dialog are still reset by the calls after the branch.
        /// </summary>
        private void nuovo_progetto(bool ask)
        {
            DialogResult defRes = DialogResult.OK;
            if (ask)
            {
                defRes = MessageBox.Show("Sei sicuro di voler iniziare un nuovo progetto? \n tutti i file di lavoro attuali saranno cancellati",
                                                   "nuovo progetto",
                                                    MessageBoxButtons.OKCancel);
            }
            if (defRes == DialogResult.OK || ask == false)
            {
                Relazioni = new List<clRelazione> { };
                Progetto = new clProgetto();
                // inizializza_progetto empties the temp and doc folders, which is the loss of
                // working files the confirmation warns about.
                this.inizializza_progetto();
                // An empty mode shows the full top menu, which the startup mode had hidden.
                this.imposta_menuTop("");
                string[] filePaths = Directory.GetFiles(DirTmp);
            }
            this.imposta_form("");
            this.TV1_compila("");
            this.apri_frmSettings(0);
            
        }

        /// <summary>
        /// For each report whose code matches, case-insensitively, or for all of them in the order
        /// RTI, RM, TC, RGF, R102 when the code is empty, asks Relazioni_verifica_generabilita for
        /// missing data; a non-empty list is shown and that report is skipped, otherwise
        /// file_imposta_relazione runs.
        /// </summary>
        private void relazioni_imposta(string relazione)
        {
            string e = "";
            List<string> note = new List<string> { };
            if (relazione == "" || relazione.ToLower() == "rti")
            {
                note = this.Relazioni_verifica_generabilita("rti", "generazione");
                if (note.Count > 0)
                {
                    e = "Attenzione! Per generare la Relazione Tecnico Illustrativa occorrono i seguenti dati: \n\n";
                    foreach (string et in note)
                    {
                        string nota = et;
                        e = e + nota + " \n";
                    }
                    // Missing data only blocks this report; when the code is empty, the following
                    // reports are still checked.
                    MessageBox.Show(e);
                }
                else
                {
                    try
                    {
                        // An exception from setting up one report is shown and does not stop the
                        // reports after it.
                        this.file_imposta_relazione(@"RTI");
                    }
                    catch (System.Exception ex)
                    {
                        MessageBox.Show("Impossibile impostare la relazione RTI\n" + ex.Message);
                    }
                }
            }
            if (relazione == "" || relazione.ToLower() == "rm")
            {
                note = this.Relazioni_verifica_generabilita("rm", "generazione");
                if (note.Count > 0)
                {
                    e = "Attenzione! Per generare la Relazione sui materiali occorrono i seguenti dati: \n\n";
                    foreach (string yu in note)
                    {
                        string nota = yu;
                        e = e + nota + " \n";
                    }
                    MessageBox.Show(e);
                }
                else
                {
                    try
                    {
                        this.file_imposta_relazione(@"RM");
                    }
                    catch (System.Exception ex)
                    {
                        MessageBox.Show("Impossibile impostare la relazione RM\n" + ex.Message);
                    }
                }
            }
            if (relazione == "" || relazione.ToLower() == "tc")
            {
                // This report's code is passed upper-case to the check, while the other reports
                // pass theirs in lower case.
                note = this.Relazioni_verifica_generabilita("TC", "generazione");
                if (note.Count > 0)
                {
                    e = "Attenzione! Per generare i Tabulati di Calcolo occorrono i seguenti dati: \n\n";
                    foreach (string et in note)
                    {
                        string nota = et;
                        e = e + nota + " \n";
                    }
                    MessageBox.Show(e);
                }
                else
                {
                    try
                    {
                        this.file_imposta_relazione(@"TC");
                    }
                    catch (System.Exception ex)
                    {
                        MessageBox.Show("Impossibile impostare la relazione TC\n" + ex.Message);
                    }

                }
            }
            if (relazione == "" || relazione.ToLower() == "rgf")
            {
                note = this.Relazioni_verifica_generabilita("rgf", "generazione");
                if (note.Count > 0)
                {
                    e = "Attenzione! Per generare la relazione RGF occorrono i seguenti dati: \n\n";
                    foreach (string et in note)
                    {
                        string nota = et;
                        e = e + nota + " \n";
                    }
                    MessageBox.Show(e);
                }
                else
                {
                    try
                    {
                        this.file_imposta_relazione(@"RGF");
                    }
                    catch (System.Exception ex)
                    {
                        MessageBox.Show("Impossibile impostare la relazione RGF\n" + ex.Message);
                    }
                }
            }
            if (relazione == "" || relazione.ToLower() == "r102")
            {
                note = this.Relazioni_verifica_generabilita("r102", "generazione");
                if (note.Count > 0)
                {
                    e = "Attenzione! Per generare la relazione R102 occorrono i seguenti dati: \n\n";
                    foreach (string s in note)
                    {
                        string nota = s;
                        e = e + nota + " \n";
                    }
                    MessageBox.Show(e);
                }
                else
                {
                    try
                    {
                        this.file_imposta_relazione(@"R102");
                    }
                    catch (System.Exception ex)
                    {
                        MessageBox.Show("Impossibile impostare la relazione R102\n" + ex.Message);
                    }
                }
            }
        }

        #endregion procedure old relazioni
    }
}
