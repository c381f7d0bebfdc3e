/*
 * Keeps the name parts of a file and of its XML companion, and joins each set of parts into a full
 * path.
 */
using System.Windows.Forms;

namespace briraDor
{
    public class clFile
    {
        public string nome = "";
        public string filename = "";
        public string path = "";
        public string extension = "";

        public string xmlfilename = "";
        public string xmlpath="";
        public string xmlextension="xml";

        public string fullname
        {
            // For example, path dati, filename a and extension txt give dati\a.txt.
            get { return path + "\\" + filename +"." + extension; }
            // Assignments are discarded, because the value is always rebuilt from the parts.
            set { }
        }

        public string xmlfullname
        {
            get { return xmlpath + "\\" + xmlfilename + "." + xmlextension; }
            set { }
        }
    }
}
