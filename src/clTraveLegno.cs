/*
 * Holds the input for one timber beam, its load-analysis rows and the check messages. calcola_Kmod
 * first calls calcola_idurata_carico_min to find a load-duration index from the rows, then sets
 * legno.kMod from a table indexed by service class and that index. calcola_q_qd totals the loads
 * the same way as the steel member does.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace briraDor
{
    public class clTraveLegno
    {
        int i = 0;
        public string numero = "";
        public string piano = "";
        public double quoatIn = 0;
        public double quotaFin = 0;
        public string FiloIn = "";
        public string FiloFin = "";
        
        public double L = 0;

        public double[] disassamenti = new double[6];

        public List<string[]> AnalisiCarichi = new List<string[]>();

        /// <summary>
        /// The order of these names matches the columns of the kMod table and the duration codes
        /// read from column 2 of the load rows.
        /// </summary>
        public string[] Arr_durate_carico ={"permanente","lunga durata","media durata","brave durata","istantaneo"};
        public int idurata_carico_min = 0;
        public int idurata_carico_min_imposta = -1;

        public string UMcarichi = "kN/m";

        public string[] tipi_combinazione = { "SLU/fondam.","eccez./Sisma" };
        public string[] tipi_verifica = { "EC5", "NTC 2008" };

        public int tipo_combinazione = 0;
        public string tipo_verifica="EC5";
        
        public double Ma = 0;
        public double Mm = 0;
        public double V = 0;

        public string q = "";
        public string qd = "";

        public clMaterialeLegno legno = new clMaterialeLegno();

        public double b = 0;
        public double h = 0;

        public string tipo_elemento = "";

        public List<msg_verifca> Verifiche_msg = new List<msg_verifca>();

        public void calcola_Kmod()
        {
            // Rows are service classes 1 to 3 and columns are duration indices 0 to 4; for
            // example, class 2 with index 3 gives 0.9.
            double[,] kMod = {{0.6,0.7,0.8,0.9,1.1},
                              {0.6,0.7,0.8,0.9,1.1},
                              {0.5,0.55,0.65,0.7,0.9}};

            calcola_idurata_carico_min();
            int i = 0;
            i = idurata_carico_min;
            // A non-negative imposed index overrides the computed one.
            if (idurata_carico_min_imposta > -1) i = idurata_carico_min_imposta;
            // A class or index out of range leaves legno.kMod unchanged.
            if (legno.classe_servizio < 4 && legno.classe_servizio > 0 && i < 5)
                legno.kMod = kMod[legno.classe_servizio - 1, i];
        }

        public void calcola_idurata_carico_min()
        {
            int i = 0;
            int q = 0;
            int max = 0;
            double kf = 0;
            // Keeps the largest duration code among rows that have more than two columns and a
            // nonzero load in column 1; when no row qualifies, the result is 0.
            for (i = 0; i < AnalisiCarichi.Count; i++)
            {
                q = 0;
                if (AnalisiCarichi[i].Length > 2)
                {
                    try
                    {
                        // Unlike kf_str_to_db, these parses use the current culture and do not
                        // turn commas into dots.
                        q = int.Parse(AnalisiCarichi[i][2]);
                        kf = double.Parse(AnalisiCarichi[i][1]);
                    }
                    catch { }
                    if (q > max && kf != 0) max = q;
                }
            }
            idurata_carico_min = max;
        }

        public void calcola_q_qd()
        {
            double q = 0;
            double qd = 0;
            foreach (string[] a in AnalisiCarichi)
            {
                try
                {
                    double qa = clTraveLegno.kf_str_to_db(a[1]);
                    // A row that is too short or fails to parse throws before the sums change, so
                    // the whole row is skipped.
                    double qda = qa * clTraveLegno.kf_str_to_db(a[3]);
                    q += qa;
                    qd += qda;
                }
                catch { };
            }
            this.q = q.ToString();
            this.qd = qd.ToString();
        }
        public static double kf_str_to_db(string instr)
        {
            double i = double.Parse(instr.Replace(',', '.'), CultureInfo.InvariantCulture);
            return i;
        }
    }
}
