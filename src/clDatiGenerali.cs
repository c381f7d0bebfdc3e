/*
 * Holds a building's general structural and site data as public fields, mostly free-text strings,
 * together with wind and snow load parameters and partial safety factors. The wind path runs
 * through three steps: vento_zona selects a pipe-delimited record in vento_zona_elenco,
 * vento_velocita_calcola parses it into vento_velocita_rif_vb, and vento_pressione_rif turns that
 * stored speed into a pressure, so it must run after the calculation. vento_ce derives an exposure
 * coefficient from the exposure category, vento_z_slm and vento_ct. neve_calcola reads zone,
 * altitude, exposure type, roof pitch and neve_ct, then writes neve_qsk, neve_ce, neve_cf and
 * neve_qs in place. Calculations return early on an out-of-range zone and leave earlier results
 * untouched.
 */
using System;
using System.Globalization;

namespace briraDor
{
    public class clDatiGenerali
    {



        public string titolo = "DATI GENERALI DI STRUTTURA";
        public string MaxDimY = "";
        public string MaxDimX = "";
        public string Hmax = "";
        public string DeltaT = "";
        public string Vn = "0";

        public string Cluso = "";
        public string Coord_longE = "";
        public string Coord_latN = "";
        public string CatSuolo = "";
        public string CTopog = "";
        public string SisCostr_X = "";
        public string SisCostr_Y = "";
        public string Reg_H = "";
        public string Reg_Pianta = "";
        public string Kr = "";   //regolarita altezza-pianta.
        public string DirSis_1 = "";
        public string DirSis_2 = "";
        public string Sis_vert = "";

        public string[] Stati_Limite = { "", "", "", "" };
        public string UM = "kN";
        public string[] dutt_classe = { "", "" };
        public string[] dutt_substr = { "", "" };
        public string[] dutt_aua1 = { "", "" };
        public string[] dutt_q = { "", "" };
        public string[] dutt_kw = { "", "" };


        //NTC2018
        //VENTO
        public int vento_esiste = 0;
        public int vento_zona;
        public double vento_z_slm;
        public double vento_dist_costa;
        public int vento_classe_rug;
        public int vento_classe_aperture;
        public double vento_ct;
        public double vento_cdinam;
        public double vento_Tempo_rit = 50;
        public int vento_coeff_attrito;
        public string[] vento_classi_rug = { "A", "B", "C", "D" };
        public string[] vento_classi_aperture = { "A", "B", "C" };
        public string[] vento_coeff_attrito_arr = { "0,01", "0,02", "0,04" };
        public string[] vento_categorie_esposizione = { "I", "II", "III", "IV", "V" };

        public double vento_pressione;
        public double vento_velocita;
        public double vento_velocita_rif_vb;
        /// <summary>
        /// Used as a 1-based index into the six-entry tables of vento_ce, so only 1 to 5 are
        /// meaningful; below 1, vento_ce returns 0.
        /// </summary>
        public int vento_categoria_esposizione;
        public string vento_condizioni_carico = "";

        //NEVE
        public int neve_esiste = 0;
        public int neve_zona = 0;
        public double neve_z_slm = 0;
        public string neve_coeff_termico = "1";
        public string neve_coeff_forma = "0,8";
        public int neve_esposizione_tipo = 1;
        public string[] neve_esposizione_tipi = { "ventosa", "normale", "riparata" };

        public double neve_ce = 0;
        public double neve_ct = 1;
        public double neve_alfa_falda = 15;
        public double neve_cf = 0.8;
        public double neve_qsk = 0;
        public double neve_qs = 0;

        //NTC218 - 4.1.2.3.3 - Parametri per le verifiche di sicurezza NB
        public double gamma_m_fe_carp = 1.05;
        public double gamma_m_fe_inst = 1.05;
        public double gamma_m_fe_ca = 0;
        public double gamma_m_cls_ca = 0;
        public double gamma_m_legno_ecc = 0;
        public double gamma_m_legno_fond = 0;
        public double gamma_m_FRP_collA = 0;
        public double gamma_m_FRP_collB = 0;
        public double gamma_m_FRP_delamA = 0;
        public double gamma_m_FRP_delamB = 0;
        public double gamma_m_FRP_pf = 0;
        public double gamma_m_FRP_vt = 0;
        public double gamma_m_FRP_conf = 0;
        public double gamma_m_muratura_sism = 0;
        public double gamma_m_muratura_stat = 0;
        /// <summary>
        /// Derived only from LC: "LC1" gives 1.35, "LC2" gives 1.2, and "LC3" or any other text,
        /// including the empty default, gives 1.
        /// </summary>
        public double FC
        {
            get
            {
                switch (LC)
                {
                    case "LC3":
                        return 1;
                    case "LC2":
                        return 1.2;
                    case "LC1":
                        return 1.35;
                }
                return 1;
            }
            set { }
        }
        public string LC = "";

        //NTC2018 6.4.3.2 vulnerabilità degli elementi non strutturali
        public string[] s_Pvr = { "", "", "", "" };
        public string[] s_Tr = { "", "", "", "" };
        public string[] s_Agg = { "", "", "", "" };
        public string[] s_T1c = { "", "", "", "" };
        public string[] s_Fo = { "", "", "", "" };
        public string[] s_Fv = { "", "", "", "" };
        public string[] s_Ss = { "", "", "", "" };
        public string[] s_Tb = { "", "", "", "" };
        public string[] s_Tc = { "", "", "", "" };
        public string[] s_Td = { "", "", "", "" };
        /// <summary>
        /// Each record has the form "description|v_bref|as0|ka" and is split by
        /// vento_velocita_calcola; a zone outside 1 to 9 yields an empty string.
        /// </summary>
        public string vento_zona_elenco()
        {
            string ret = "";
            if (vento_zona == 1) ret = "Valle d’Aosta, Piemonte, Lombardia, Trentino Alto Adige, Veneto,Friuli Venezia Giulia (con l’eccezione della provincia di Trieste)|25|1000|0.010";
            else if (vento_zona == 2) ret = "Emilia Romagna|25|750|0.015";
            else if (vento_zona == 3) ret = "Toscana, Marche, Umbria, Lazio, Abruzzo, Molise, Puglia, Campania,Basilicata, Calabria (esclusa la provincia di Reggio Calabria)|27|500|0.020";
            else if (vento_zona == 4) ret = "Sicilia e provincia di Reggio Calabria|28|500|0.020";
            else if (vento_zona == 5) ret = "Sardegna (zona a oriente della retta congiungente Capo Teulada con l’Isola di Maddalena)|28|750|0.015";
            else if (vento_zona == 6) ret = "Sardegna (zona a occidente della retta congiungente Capo Teulada con l’Isola di Maddalena)|28|500|0.020";
            else if (vento_zona == 7) ret = "Liguria|28|1000|0.015";
            else if (vento_zona == 8) ret = "Provincia di Trieste|30|1500|0.010";
            else if (vento_zona == 9) ret = "Isole (con l’eccezione di Sicilia e Sardegna) e mare aperto|31|500|0.020";
            return ret;
        }
        /// <summary>
        /// Only 1, 2 and 3 produce a description; any other number returns an empty string.
        /// </summary>
        public string vento_classi_aperture_descrizione(int num)
        {
            string ret = "";
            if (num == 1) ret = "per costruzioni che hanno (o possono anche avere in condizioni eccezionali) una parete con aperture di superficie minore di 1/3 di quella totale: cpi = ± 0,2";
            else if (num == 2) ret = "per costruzioni che hanno (o possono anche avere in condizioni eccezionali) una parete con aperture di superficie non minore di 1/3 di quella totale: cpi = + 0,8 quando la parete aperta è sopravento, cpi = - 0,5 quando la parete aperta è sottovento o parallela al vento;";
            else if (num == 3) ret = "per costruzioni che presentano su due pareti opposte, normali alla direzione del vento, aperture di superficie non minore di 1/3 di quella totale: cpe + cpi = ± 1,2 per gli elementi normali alla direzione del vento, cpi = ± 0,2 per i rimanenti elementi.";
            return ret;
        }
        public void vento_velocita_calcola()
        {
            // An invalid zone leaves vento_velocita_rif_vb at its previous value, which is 0 if
            // nothing was computed before.
            if (vento_zona < 1 || vento_zona > 9) return;
            string[] ss = vento_zona_elenco().Split('|');
            if (ss.Length < 4) return;
            // The table uses '.' decimals, so InvariantCulture is needed; under a comma-decimal
            // culture the dot could be taken as a thousands separator.
            double v_bref = double.Parse(ss[1], CultureInfo.InvariantCulture);
            double as0 = double.Parse(ss[2], CultureInfo.InvariantCulture);
            double ka = double.Parse(ss[3], CultureInfo.InvariantCulture);

            // Above altitude as0 the speed grows linearly. For zone 3 (27, 500, 0.020) at 700 m:
            // 27 + 0.020 × 200 = 31; at 300 m it stays 27.
            if (vento_z_slm > as0)
            {
                vento_velocita_rif_vb = v_bref + ka * (vento_z_slm - as0);
            }
            else
            {
                vento_velocita_rif_vb = v_bref;
            }
        }
        public double vento_pressione_rif()
        {
            // Reads the stored speed, so it returns 0 until vento_velocita_calcola has run. With a
            // speed of 27: 0.5 × 1.25 × 729 = 455.625.
            double pb = 0.5 * 1.25 * vento_velocita_rif_vb * vento_velocita_rif_vb;
            return pb;
        }

        //s. x pressione vento: https://ingenio-web.it/6585-analisi-dei-carichi-le-azioni-del-vento-su-una-costruzione#content

        public double vento_ce()
        {
            if (vento_categoria_esposizione < 1) return 0;
            double num1, num2, num3, ret;
            double[] aarr = { 0, 0.17, 0.19, 0.2, 0.22, 0.23 };
            double[] koarr = { 0, 0.01, 0.05, 0.1, 0.3, 0.7 };
            double[] ariarr = { 0, 2, 4, 5, 8, 12 };

            // Index 0 of each table is a placeholder, which keeps the category 1-based.
            num1 = aarr[vento_categoria_esposizione];
            num2 = koarr[vento_categoria_esposizione];
            num3 = ariarr[vento_categoria_esposizione];
            double z = vento_z_slm;
            // Heights below the category's minimum are raised to that minimum before the logarithm
            // is taken, which also keeps z/num2 away from zero.
            if (vento_z_slm < num3) z = num3;
            // For category 2 (0.19, 0.05, minimum 4), z = 10 and vento_ct = 1: ln(200) = 5.298, so
            // 0.0361 × 5.298 × 12.298 ≈ 2.35.
            ret = num1 * num1 * vento_ct * Math.Log(z / num2) * (7 + vento_ct * Math.Log(z / num2));
            return ret;
        }



        /// <summary>
        /// Uses the same 1-to-4 numbering as neve_zona in neve_calcola; any other value returns
        /// "non selezionata".
        /// </summary>
        public string neve_zona_elenco(int n)
        {
            string ret = "non selezionata";
            if (n == 1) ret = "I Alpina";
            else if (n == 2) ret = "I Mediterranea";
            else if (n == 3) ret = "II";
            else if (n == 4) ret = "III";
            return ret;
        }
        public void neve_calcola()
        {
            //determina quasi (carico neve caratteristico al suolo a quota z)
            //ce coeff esposiz
            //ct coeff termico
            //cf coeff forma
            if (neve_zona < 1 || neve_zona > 4) return;

            // Each zone has a flat value up to 200 m and a quadratic growth with altitude above
            // it. For zone 3 at 600 m: 0.85 × (1 + (600/481)²) ≈ 0.85 × 2.556 ≈ 2.17; at exactly
            // 200 m it stays 1.
            if (neve_zona == 1)
            {
                neve_qsk = 1.5;
                if (neve_z_slm > 200) neve_qsk = 1.39 * (1 + Math.Pow(neve_z_slm / 728, 2));

            }
            if (neve_zona == 2)
            {
                neve_qsk = 1.5;
                if (neve_z_slm > 200) neve_qsk = 1.35 * (1 + Math.Pow(neve_z_slm / 602, 2));
            }
            if (neve_zona == 3)
            {
                neve_qsk = 1;
                if (neve_z_slm > 200) neve_qsk = 0.85 * (1 + Math.Pow(neve_z_slm / 481, 2));
            }
            if (neve_zona == 4)
            {
                neve_qsk = 0.6;
                if (neve_z_slm > 200) neve_qsk = 0.51 * (1 + Math.Pow(neve_z_slm / 481, 2));
            }
            // Exposure types 1 to 3 follow the order of neve_esposizione_tipi. Any other value
            // keeps the previous neve_ce, which is 0 by default and would make neve_qs 0.
            if (neve_esposizione_tipo == 1) neve_ce = 0.9; //ventosa
            if (neve_esposizione_tipo == 2) neve_ce = 1; //normale
            if (neve_esposizione_tipo == 3) neve_ce = 1.1; //riparata

            // The shape coefficient is 0.8 up to 30°, falls linearly between 30° and 60°, and is 0
            // from 60° on. At 45°: 0.8 × 15 / 30 = 0.4.
            neve_cf = 0.8;
            if (neve_alfa_falda > 30) neve_cf = 0.8 * (60 - neve_alfa_falda) / 30;
            if (neve_alfa_falda >= 60) neve_cf = 0;

            // neve_ct is read as it stands, with a default of 1; this method does not set it and
            // does not read the string neve_coeff_termico. Zone 3 at 600 m, 45° and normal
            // exposure give 2.17 × 0.4 × 1 × 1 ≈ 0.87.
            neve_qs = neve_qsk * neve_cf * neve_ct * neve_ce;
        }



    }




}
