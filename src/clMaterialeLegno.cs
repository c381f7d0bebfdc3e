namespace briraDor
{
    public class clMaterialeLegno
    {
        public string classe = "";
        public string tipo = "";   // C, D, GL
        public string tipo2 = "";  // GL: h (omogeneo), C (combinato)
        public string UM = "";     // unità di misura resistenze
        /// <summary>
        /// Only 1 to 3 select a row in clTraveLegno.calcola_Kmod. Other values leave kMod
        /// unchanged.
        /// </summary>
        public int classe_servizio = 1;
        public double fmk = 0;
        public double ft0k = 0;
        public double fc0k = 0;
        public double fvk = 0;
        public double E0 = 0;
        public double E005 = 0;
        public double G = 0;
        public double gamma = 0;  // peso specifico
        public double gm = 0;     // coeff. parziale di sicurezza
        public double kMod = 0;
        public double kdef = 0;
        public double Lsplim = 0;
    }
}
