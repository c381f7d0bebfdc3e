/*
 * Loads the project input XML with external resolution turned off, returning quietly when the file
 * is absent. Output loading runs on a worker thread; after four minutes the user is asked whether
 * to keep going, and the call then waits for the thread to finish.
 */
using System.IO;
using System.Windows.Forms;
using System.Xml;
namespace briraDor
{
    public partial class frmMain : Form
    {
        void file_carica_dati_input_neve_vento_da_Dati_Generali()
        {
            XmlDocument xXml = new XmlDocument();
            xXml.XmlResolver = null;
            if (!System.IO.File.Exists(fileCDSxml_Input)) return;
            xXml.Load(fileCDSxml_Input);
        }
        void file_carica_dati_output_thread()
        {
            imposta_form("");
            System.Threading.Thread t1 = new System.Threading.Thread(new System.Threading.ThreadStart(file_carica_dati_output));
            t1.Start();
            // 240000 ms is four minutes, the wait before the user is first asked whether to keep
            // waiting.
            int time = 240000;
            if (!t1.Join(time))
            {
             DialogResult res =   MessageBox.Show("La lettura dei dati di output sta richiedendo molto tempo.\n Vuoi continuare la lettura?","warning",MessageBoxButtons.YesNo);
             if (res == DialogResult.No)
             {
                 t1.Suspend();
                 t1.Resume();
             }

            }
            // Whatever the answer, this second Join has no limit, so the call returns only after
            // file_carica_dati_output has ended.
            t1.Join();
        }
    }

}
