using System.Collections.Generic;

namespace briraDor 
{
    public class clTesto
    {
        public int numero = 0;
        public string testo = "";
    }
    public class clMateriale
    {
        public int numero = 0;
        /// <summary> tipo : c.a. o c.a.p </summary>
        public string tipo = "c.a.";
        /// <summary>
        /// Every text field starts empty rather than null, so string calls work on a new instance.
        /// </summary>
        public string classe = "";
        public string classe_fe_ca = "";
        public string num_archivio = "";
        public string elemento = "";
        public string crit_progetto = "";
        public string extra = "";
        public string classe_esposizione = "";
        public string classe_esposizione_gruppo = "";
        public string classe_esposizione_descr = "";
        public string classe_esposizione_esempio = "";
        public string classe_consistenza = "";
        public string classe_consistenza_descr = "";
        public string condizioni_ambientali = "";
        public string Tipo_Armatura = "";
        public string Tipo_Ambiente = "";
        public string magrone = "";
        public string Copr_staff = "";
        public string Copr_ferr = "";
        public string copriferro = "";
        public string tipo_cemento = "";
        public string rapporto_max_AC = "";
        //Il rapporto acqua/cemento non dovrà eccedere il valore indicato in tabella  , 
        //Il contenuto minimo di cemento per ogni metro cubo di calcestruzzo non dovrà essere inferiore al valore indicato in tabella ,
        public string contenuto_min_cemento = "";
        public string classe_resistenza_minima = "";
        //dmax : dimensione massima inerti
        public string dmax_inerti = "";
        public string tipo_strutturale = "";
        /// <summary>
        /// Starts as an empty list, so it can be enumerated without a null check unless something
        /// assigns null to it.
        /// </summary>
        public List<string> lista_elementi = new List<string>();
        /// <summary>
        /// fyk and fck are held as text, so arithmetic needs a parse first, and the empty default
        /// does not parse as a number.
        /// </summary>
        public string fyk = "";
        public string fck = "";
        public string origine = "cds";
    }
}
