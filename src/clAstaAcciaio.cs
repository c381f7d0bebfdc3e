/*
 * Holds the input and results for one steel member and reduces its load-analysis rows to two
 * totals. calcola_q_qd reads column 1 of each AnalisiCarichi row as a load and column 3 as its
 * factor, then stores the plain sum in q and the factored sum in qd as text, parsing every value
 * through kf_str_to_db.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace briraDor
{
    class clAstaAcciaio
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

        public string UMcarichi = "kN/m";
        public string tipo_verifica = "EC3";
        public double Ma = 0;
        public double Mm = 0;
        public double V = 0;


        public string q = "";
        public string qd = "";
        public clMaterialeAcciaio acciaio = new clMaterialeAcciaio();

        public string[] sezione_tipi = { "tubolare circolare", "tubolare rettangolare", "L" };
        public int sezione_tipo = 0;
        public double b = 0;
        public double h = 0;

        public string tipo_elemento = "";
        public List<msg_verifca> Verifiche_msg = new List<msg_verifca>();


        /// <summary>
        /// Example: the rows ("2", "1,3") and ("1.5", "1.5") give q = 3.5 and qd = 2.6 + 2.25 =
        /// 4.85.
        /// </summary>
        public void calcola_q_qd()
        {
            double q = 0;
            double qd = 0;
            foreach (string[] a in AnalisiCarichi)
            {
                try
                {
                    // A row that is too short or fails to parse throws before either sum changes,
                    // so the whole row is skipped.
                    double qa = clAstaAcciaio.kf_str_to_db(a[1]);
                    double qda = qa * clAstaAcciaio.kf_str_to_db(a[3]);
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
            // Commas become dots, so "1,5" and "1.5" both read as 1.5.
            double i = double.Parse(instr.Replace(',', '.'), CultureInfo.InvariantCulture);
            return i;
        }
    }
}
