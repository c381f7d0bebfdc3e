/*
 * Reads and writes a one-line licence string encrypted with Rijndael, and checks that licence
 * against the running machine. The key and IV are the UTF-8 bytes of two string fields.
 * leggi_licenza drives the check: it resolves the licence path, gets the processor ID and
 * baseboard serial through WMI, and decrypts the file with DecryptTextFromFile. It then reads a
 * yyyyMMdd expiry at offset CharIni, followed by the stored CPU and board values, and rejects
 * expired, wrong-product or wrong-machine licences. Failures while reading are shown in message
 * boxes and returned as null or 0 rather than thrown.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Xml.XPath;
using System.Xml.Schema;
using System.Text;
using System.IO;
using System.Management;
using System.Security.Cryptography;

namespace NorvaVio 
{
    /// <summary>
    /// Licence helper; its methods share only the key, IV and offset fields below.
    /// </summary>
    class clCripta
    {
        /// <summary>
        /// Default licence path beside the executable; the methods below receive their path as a
        /// parameter.
        /// </summary>
        public string filename = Application.StartupPath + "/test.lic";
        //Enter a 256 bit (32 bytes) key
        public string keystr = "PLACEHOLDER_KEY_0123456789ABCDEF";       // chiave di cifratura per leggere dati da file
        /// <summary>
        /// Each method converts these with UTF-8; Rijndael's default 128-bit block needs a 16-byte
        /// IV, and the key must come to 16, 24 or 32 bytes.
        /// </summary>
        public string IVstr = "PLACEHOLDER_IV16";                // chiave di cifratura per leggere dati da file

        /// <summary>
        /// Offset in the decrypted licence where the eight-character expiry date begins; the stored
        /// CPU ID starts right after it, at 208 with this value.
        /// </summary>
        public int CharIni = 200;

        /// <summary>
        /// Used only as a minimum tail length: the CPU and board fields are read only when the
        /// licence is longer than CharIni + 8 + CharFin, which is 308 characters with these
        /// defaults.
        /// </summary>
        public int CharFin = 100;

        /// <summary>
        /// Questa funzione decifra una stringa salvata in un file (tale 
        /// stringa è quella codificata dalla prima parte del programma.
        /// </summary>
        /// <param name="FileName">File di input</param>
        /// <returns></returns>
        public string DecryptTextFromFile(string FileName)
        {

            //Setting up the encoding
            UTF8Encoding textConverter = new UTF8Encoding();

            //Converting key and IV to byte array
            byte[] keyinbytes = textConverter.GetBytes(keystr);
            byte[] ivinbytes = textConverter.GetBytes(IVstr);

            FileStream fsIn;
            Rijndael rijn;
            CryptoStream decStream;
            StreamReader srIn;

            string outstr;              // Stringa di uscita (DATA DECODIFICATA).

            //Opening file for reading the encrypted data
            try
            {
                // OpenOrCreate creates a missing file empty instead of raising
                // FileNotFoundException, and it asks for read/write access, which is why a
                // read-only file raises UnauthorizedAccessException below.
                fsIn = File.Open(FileName, FileMode.OpenOrCreate);
                rijn = Rijndael.Create();
                // Zero padding skips any padding check on the last block; since only the first
                // line is read, bytes after the line break written by EncryptTextToFile are not
                // returned.
                rijn.Padding = PaddingMode.Zeros;
                decStream = new CryptoStream(fsIn, rijn.CreateDecryptor(keyinbytes, ivinbytes), CryptoStreamMode.Read);
                srIn = new StreamReader(decStream);

                string Data;
                Data = null;

                // A read error is shown, but Data stays null and the finally block still closes
                // the streams from the outermost reader inward.
                try
                {
                    //Decrypt data from the stream 
                    Data = srIn.ReadLine();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Errore nella lettura della licenza (1) \n " + ex.Message);
                }
                finally
                {
                    //Closing the streams
                    srIn.Close();
                    decStream.Close();
                    fsIn.Close();
                }

                outstr = Data;

            }

            catch (CryptographicException cEx)
            {
                MessageBox.Show("Impossibile eseguire la lettura della licenza.\n Contattare la meltania engineering per assistenza tecnica. \n" + cEx.Message);
                outstr = null;
            }

            catch (UnauthorizedAccessException UAEx)
            {
                string aaa;
                aaa = "Errore nella lettura della licenza. (3) \n" + UAEx.Message;
                aaa = aaa + "\n\nVerifica che il file non sia in sola lettura. \n Procedura:\n";
                aaa = aaa + "- selezionare il file della licenza \n";
                aaa = aaa + "- tasto destro -> Proprietà\n";
                aaa = aaa + "- assicurarsi che l'opzione 'sola lettura' non sia selezionata'";
                MessageBox.Show(aaa);
                outstr = null;
            }

            // Null after any handled failure; leggi_licenza turns null into an empty string.
            return outstr;

        }

        /// <summary>
        /// Writes Data and a line terminator through Rijndael with its default padding, using the
        /// same key and IV as the reader; OpenOrCreate writes from the start of an existing file
        /// without truncating it, and every handled failure is silent.
        /// </summary>
        public void EncryptTextToFile(string Data, string FileName)
        {


            //Setting up the encoding
            UTF8Encoding textConverter = new UTF8Encoding();

            //Converting key and IV to byte array
            byte[] keyinbytes = textConverter.GetBytes(keystr);
            byte[] ivinbytes = textConverter.GetBytes(IVstr);

            //Opening file for writing the encrypted data
            try
            {
                FileStream fsOut = File.Open(FileName, FileMode.OpenOrCreate);
                Rijndael rijn = Rijndael.Create();
                CryptoStream encStream = new CryptoStream(fsOut, rijn.CreateEncryptor(keyinbytes, ivinbytes), CryptoStreamMode.Write);
                StreamWriter srOut = new StreamWriter(encStream);

                try
                {
                    srOut.WriteLine(Data);
                }
                catch (Exception)
                {
                }
                finally
                {
                    //Closing the streams
                    srOut.Close();
                    encStream.Close();
                    fsOut.Close();
                }
            }
            catch (CryptographicException)
            {
            }

            catch (UnauthorizedAccessException)
            {
            }
        }


        /// <summary> Restituisce il valore dell'ID della prima CPU</summary>
        public string func_get_CPU_number()
        {
            // Holds the ProcessorID of the first Win32_Processor instance; stays empty if WMI
            // fails or the property is null, because the catch below absorbs the error.
            string procId = string.Empty;

            try
            {
                string cpuInfo = "";
                ManagementClass mc = new ManagementClass("win32_processor");
                ManagementObjectCollection moc = mc.GetInstances();
                foreach (ManagementObject mo in moc)
                {
                    if (procId == "")
                    {
                        procId = mo.Properties["ProcessorID"].Value.ToString();
                        break;
                    }
                }

                string str = "";
                ManagementObjectSearcher mbsList = new ManagementObjectSearcher("Select * From Win32_BaseBoard");
                foreach (ManagementObject mbo in mbsList.Get())
                {
                    ManagementObject wmi = (ManagementObject)mbo;
                    str = wmi["SerialNumber"].ToString();
                }

            }
            catch { }

            return procId;
        }

        /// <summary>
        /// Returns the Win32_BaseBoard SerialNumber; with several instances the last one wins, and
        /// any WMI error gives an empty string.
        /// </summary>
        public string func_get_SerialNumber()
        {
            string SerialNumber = "";

            try
            {
                ManagementObjectSearcher mbsList;
                mbsList = new ManagementObjectSearcher("Select * From Win32_BaseBoard");
                foreach (ManagementObject mbo in mbsList.Get())
                {
                    SerialNumber = mbo["SerialNumber"].ToString();
                }
            }
            catch { }


            return SerialNumber;
        }



        /// <summary>
        /// Returns 1 when the licence decrypts, names the product soft, is not expired and matches
        /// this machine; otherwise 0, usually after a message box.
        /// </summary>
        public int leggi_licenza(string filelic, string soft)
        {
            int leggi_licenza;
            leggi_licenza = 0;

            // File.Exists("") is false, so an empty name also falls back; for soft "meccanismi"
            // the path becomes StartupPath + "/jalvoria_meccanismi.lic".
            if (!File.Exists(filelic) || filelic == "") filelic = Application.StartupPath + "/jalvoria_" + soft + ".lic";

            string tmp = "";

            byte[] ivinbytes = System.Text.Encoding.UTF8.GetBytes(IVstr);

            string sCPU = func_get_CPU_number();
            string sHDD = func_get_SerialNumber();


            string FingerPrint = sCPU  +"-"+sHDD;

            // If even the fallback file is missing, 0 is returned with no message.
            if (File.Exists(filelic))           // File licenza esiste
            {

                string Licenza = DecryptTextFromFile(filelic);
                if (Licenza == null) Licenza = "";
                // The product tag is searched only in the first 50 characters.
                string inizio = Licenza.Length > 50 ? Licenza.Substring(0, 50) : Licenza;

                string softletto = "";
                // "rekazioni" is accepted as a spelling of "relazioni"; the "relazioni" test runs
                // last, so it decides when both words appear.
                if (inizio.Contains("meccanismi")) softletto = "meccanismi";
                if (inizio.Contains("rekazioni")) softletto = "relazioni";
                if (inizio.Contains("relazioni")) softletto = "relazioni"; ;


                // A "relazioni" licence must contain "210408" unless it uses the "rekazioni"
                // spelling; otherwise it is rejected with a request for a new offline activation.
                if (!Licenza.Contains("210408") && softletto=="relazioni" && !Licenza.Contains("rekazioni"))
                {
                    tmp = "Attenzione! Con questa versione è necessario richiedere l'attivazione di una nuova licenza OFF-LINE.\n\n";
                    MessageBox.Show(tmp, "attivazione software", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return 0;               // Licenza non valida;
                }


                string data_new_str;
                data_new_str = "";
                // The expiry is read from characters 200 to 207 with the default CharIni; if the
                // licence is too short, the empty string makes int.Parse fail below.
                if (Licenza.Length > CharIni + 8) data_new_str = Licenza.Substring(CharIni, 8);

                string cpunum, HDnum;
                cpunum = "";
                HDnum = "";

                int iii;
                iii = 0;

                // Slice lengths come from this machine's own values: with a 16-character sCPU,
                // cpunum is characters 208–223, one separator character is skipped, and HDnum
                // starts at 225.
                if (Licenza.Length > CharIni + 8 + CharFin)
                {
                    iii = CharIni + 8;
                    cpunum = Licenza.Substring(iii, sCPU.Length);
                    iii = iii + sCPU.Length + 1;
                    HDnum = Licenza.Substring(iii, sHDD.Length);
                }

                int data_da_test, data_new;
                data_da_test = 0;
                data_new = 0;


                // yyyyMMdd strings parsed as integers compare in calendar order, because year,
                // month and day run from the most to the least significant digits.
                string data = string.Format("{0:yyyyMMdd}", DateTime.Now);

                // data_new is parsed first, so a bad date leaves both values at 0; the expiry test
                // then passes, but the final data_da_test > 0 check returns 0.
                try
                {
                    data_new = int.Parse(data_new_str);
                    data_da_test = int.Parse(data);
                }
                catch
                {
                    MessageBox.Show("Errore nella lettura della licenza. \n Codice: d24");
                }

                // The expiry day itself is still valid, since only a strictly earlier date is
                // rejected.
                if (data_new < data_da_test)
                {
                    MessageBox.Show("La licenza OFF-LINE è scaduta. \n contatatre la meltania engineering per il rinnovo. \n www.support.example  info@support.example \n tel 00 0000 0000");
                    return 0;               // Licenza scaduta!
                }

                if (softletto != soft)
                {
                    MessageBox.Show("La licenza non corrisponde al software. \n contattare la meltania engineering per il rinnovo. \n www.support.example  info@support.example \n tel 00 0000 0000");
                    return 0;
                }

                // verifica se il numero del pc è quello che è stato passato in ingresso
                bool bCPUok = false;
                if (sHDD.Trim() == HDnum.Trim()) bCPUok = true;
                if(sHDD.Trim().Length==0) bCPUok = true;

                bool bOK = false;
                // The machine matches when both stored slices equal this machine's values, or when
                // the licence contains the Security.FingerPrint value anywhere.
                if (sCPU == cpunum && sHDD == HDnum) bOK = true;
                Security.FingerPrint FP = new Security.FingerPrint();
                if (Licenza.Contains(FP.Value() )) bOK = true;

                // The message lists each mismatch and shows the fingerprint, which is also put on
                // the clipboard for an activation request.
                if (!bOK)
                {
                    string stmperr = "";
                    if (sCPU.Trim() != cpunum.Trim()) stmperr += "err. 2452aa \n " + sCPU.Trim();
                    if (sHDD.Trim() != HDnum.Trim()) stmperr += "err. 2452ab" + sHDD.Trim() + "\n";
                    if (sHDD.Trim() != HDnum.Trim()) stmperr += "err. 2452ab" + sHDD.Trim() + "\n";

                    tmp = "Computer non abilitato o licenza non corrispondente al computer \n(codice errore : " + stmperr + ".\n";
                    tmp += "Contattare la meltania engineering per il rinnovo. \n www.support.example  info@support.example \n tel 00 0000 0000 \n\n";
                    tmp += "codice attivazione : " + FP.Value() + "\n\n(nota: il codice attivazione è stato copiato negli appunti)";
                    MessageBox.Show(tmp, "warning licenza", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    Clipboard.SetDataObject(FP.Value());

                    return 0;               // Licenza non valida;
                }

                // Reaching here already means bOK and a valid date, but the date and bOK are
                // checked again before 1 is returned.
                if (data_da_test > 0)
                {
                    if (data_da_test <= data_new)
                        if (bOK== true) leggi_licenza = 1;
                }


            }
            return leggi_licenza;
        }


    }

}
