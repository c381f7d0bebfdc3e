
/*
 * Holds one message and composes its display text from the text, suggestion and reference fields.
 */
namespace briraDor
{
    public class clMessaggio
    {
        public int numero = 0;
        public string testo = "";
        public string suggest = "";
        public string Rif_sw = "";
        public string value = "";

        public string full_msg
        {
            get { string s = testo;
                // The suggestion and the reference are each added on a new line only when the text
                // built so far is non-empty, so an empty testo yields an empty message.
                if (suggest.Length > 0) { if (s.Length > 0) s = s + " \n " + suggest; }

                if (Rif_sw.Length > 0)
                {
                    if (s.Length > 0) s = s + " \n " + Rif_sw;
                }
                return s;
            }
            set
            {

            }
        }
    }

}
