/*
 * Holds an integer and one string field, defaulting to zero and empty.
 */
namespace briraDor
{
    public class clFileRelazioni
    {

        public int numero = 0;
        public string Relazione_CDS_input_RTF = "";

    }
}
