/*
 * Rebuilds the PG1 property grid for the currently selected beam, which is either a
 * reinforced-concrete beam or a timber beam as chosen by tipo_elemento. It first reads the floor
 * levels from the CDS input XML file. It then fills the grid in sections: search data, geometry
 * and material, load analysis, check results, CDS printout search and print options. Each section
 * reads the matching trave_ca or trave_legno object. The mode argument decides which sections
 * appear.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using XtremePropertyGrid;

namespace briraDor
{
    public partial class frmR102 : Form
    {
        /// <summary>
        /// Clears PG1 and fills it again from the XML file named by FileCDSxml_input and from the
        /// current element objects. mode "" or "datielemento" builds every section. mode
        /// "verifiche" skips the search, geometry and material part. Any other mode still builds
        /// the load section when the element has a number, plus the print section. auxstr is not
        /// read here.
        /// </summary>
        private void PG1_compila(string mode = "", string auxstr = "")
        {
            // The splitter holding the grid is shown and its second panel expanded before any
            // check, so these stay visible even when the method returns early below.
            splitContainerTVPG.Visible = true;
            splitCMain.Panel2Collapsed = false;

            XtremePropertyGrid.PropertyGridItem categoria1, dati, datiEL;

            string NP = "";
            string quota, s, testo;
            int k;
            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            System.Xml.XmlNode Nodo;

           
            // When the input file is missing the method returns after the message and before PG1
            // is cleared, so the grid keeps whatever it showed before.
            if (!System.IO.File.Exists(FileCDSxml_input))
            {
                s = "Attenzione! non è stato caricato il file dei dati di input CDS";
                System.Windows.Forms.MessageBox.Show(s);
                return;
            }

            // XmlDocument.Load throws if the file is not well-formed XML; nothing here catches
            // that.
            xmlDoc.Load(FileCDSxml_input);
            // A document with no top-level nodes means nothing was read from the file, so the user
            // is asked to load the CDS report again.
            if (xmlDoc.ChildNodes.Count < 1)
            {
                s = "Attenzione! Non sono stati letti i dati di input CDS. \n Ricarica la relazione CDS";
                System.Windows.Forms.MessageBox.Show(s);
                return;
            }

            // Uses the last top-level node. An XML declaration or a leading comment comes before
            // the root element, so the root is normally the last node.
            System.Xml.XmlNode input = xmlDoc.ChildNodes[xmlDoc.ChildNodes.Count - 1];
            Nodo = input.SelectSingleNode("QUOTE_PIANI");
            List<string> lista_piani = new List<string>();

            if (Nodo != null)
            {
                // Each quota element becomes a floor label made from its numero and h attributes.
                // For example numero "3" and h "6.20" give "3 - 6.20 m". The label is kept only
                // when both attributes are present and non-empty.
                foreach (System.Xml.XmlNode s_nodo in Nodo.SelectNodes("quota"))
                {
    
                    s="";if(s_nodo.Attributes.GetNamedItem("numero") != null) s = s_nodo.Attributes.GetNamedItem("numero").Value;
                    testo = "";if(s_nodo.Attributes.GetNamedItem("h") != null) testo=s_nodo.Attributes.GetNamedItem("h").Value;
                    quota = s + " - " + testo + " m";
                    if (testo != "" && s != "")
                    {
                        lista_piani.Add(quota);
                    }
                }
            }


            PG1.Verbs.Clear();
            PG1.Categories.Clear();
            PG1.HelpVisible = true;

            PG1.Verbs.Clear();
            PG1.Categories.Clear();
            PG1.HelpVisible = true;

            
            // NP stays empty unless the element type is one of the two known kinds. An empty NP
            // hides the geometry and material section below.
            if (tipo_elemento == "trave_ca") NP = trave_ca.numero;
            if (tipo_elemento == "trave_legno") NP = trave_legno.numero;
          
            if (mode.ToLower() =="datielemento" || mode == "")
            {
                PG1.Tag = "ricerca elemento";
                //--------------------------------------------
                categoria1 = PG1.AddCategory("dati di verifica");
                categoria1.Description = "dati di ricerca dell'elemento";
                // The combobox lists every element type by its description, with the array index
                // as the item value. It preselects the index whose code matches tipo_elemento.
                // When nothing matches, no value is set.
                dati = categoria1.AddChildItem(XtremePropertyGrid.PropertyItemType.PROPERTY_ITEM_COMBOBOX, "tipo elemento", "");
                for (k = 0; k < tipi_elemento.Length; k++) {
                    dati.Constraints.Add(tipi_elemento_descr[k], k);
                    if (tipo_elemento == tipi_elemento[k]) dati.Value = k;
                }
                dati.Tag = "tipo_elemento";
                dati.Description = "tipo di elemento da verificare";
                // lista_piani only controls whether the floor combobox appears. Its options and
                // its selected index are copied from cboPiani, with each option's value being its
                // position in that list.
                if(lista_piani.Count>0){
                    dati = categoria1.AddChildItem(XtremePropertyGrid.PropertyItemType.PROPERTY_ITEM_COMBOBOX, "piano", "");
                    for (k = 0; k < cboPiani.Items.Count; k++) {
                        dati.Constraints.Add(cboPiani.Items[k].ToString(), k);
                    }
                    dati.Tag = "piano";
                    dati.Description = "piano al quale si trova la trave. \n Dato necessario solo per stampe INPUT da spaziale";
                    dati.Value = cboPiani.SelectedIndex;
                }

                dati = categoria1.AddChildItem(PropertyItemType.PROPERTY_ITEM_EDIT, "numero elemento", NP);
                dati.Tag = "Nelem";
                dati.Description = "numero dell'asta da ricercare";
                // The value shown is the stored initial level plus delta_QuotaIn. For example
                // quoatIn 3.2 and delta_QuotaIn 0.5 show "3.7". Any element type other than
                // trave_ca reads from trave_legno.
                dati = categoria1.AddChildItem(PropertyItemType.PROPERTY_ITEM_EDIT, "quota iniziale [m]", ((tipo_elemento == "trave_ca" ? trave_ca.quoatIn : trave_legno.quoatIn) + delta_QuotaIn).ToString());
                dati.Tag = "quoatIn";
                dati.Description = "quota iniziale della trave (come riportato nel tabulato di verifica CDS)";
                dati = categoria1.AddChildItem(PropertyItemType.PROPERTY_ITEM_EDIT, "quota finale [m]", ((tipo_elemento == "trave_ca" ? trave_ca.quotaFin : trave_legno.quotaFin)+delta_QuotaFin).ToString());
                dati.Tag = "quotaFin";
                dati.Description = "quota finale  (come riportato nel tabulato di verifica CDS)";
                categoria1.Expanded = true;
                //--------------------------------------------
                if (NP != "") {
                    categoria1 = PG1.AddCategory("geometria e materiale");
                    categoria1.Description = "geometria dell'elemento";
                    if (tipo_elemento == "trave_ca") { 
                        //--------------------------------------------
                        quota = trave_ca.b.ToString() + "x" + trave_ca.h.ToString();
                        dati = categoria1.AddChildItem(PropertyItemType.PROPERTY_ITEM_EDIT, "sezione", quota);
                        dati.Tag = "NO";
                        dati.Description = "sezione dell'asta";
                        // L is converted to centimetres and rounded to a whole number. For example
                        // 4.257 becomes 426.
                        dati = categoria1.AddChildItem(PropertyItemType.PROPERTY_ITEM_EDIT, "lunghezza [cm]", (Math.Round(trave_ca.L*100, 0)).ToString());
                        dati.Tag = "trave_L";
                        dati.Description = "lunghezza della trave [cm].\n Di default viene proposta la distanza tra i fili iniziale e finale.\n" +
                                    "Tale valore può essere modificato manualmente per tener conto delle eventuali spuntature.";
                        dati = categoria1.AddChildItem(PropertyItemType.PROPERTY_ITEM_EDIT, "classe cls",trave_ca.classe_cls);
                        dati.Tag = "trave_classe_cls";
                        dati.Description = "classe del calcestruzzo";
                        dati = categoria1.AddChildItem(PropertyItemType.PROPERTY_ITEM_EDIT, "classe acc", trave_ca.classe_Fe);
                        dati.Tag = "trave_classe_Fe";
                        dati.Description = "classe del'acciaio";
                        categoria1.Expanded = true;
                    }
                    if (tipo_elemento == "trave_legno") { 
                        //--------------------------------------------
                        quota = trave_legno.b.ToString() + "x" + trave_legno.h.ToString();
                        dati = categoria1.AddChildItem(PropertyItemType.PROPERTY_ITEM_EDIT, "sezione", quota);
                        dati.Tag = "NO";
                        dati.Description = "sezione dell'asta [mm]";
                        // The b and h children sit under the combined section row, so each
                        // dimension can be edited on its own while the parent shows both.
                        datiEL = dati.AddChildItem(PropertyItemType.PROPERTY_ITEM_EDIT, "b [mm]", trave_legno.b.ToString());
                        datiEL.Tag = "sez_b";
                        datiEL.Description = "base della sezione [mm]";
                        datiEL = dati.AddChildItem(PropertyItemType.PROPERTY_ITEM_EDIT, "h [mm]", trave_legno.h.ToString());
                        datiEL.Tag = "sez_h";
                        datiEL.Description = "altezza della sezione [mm]";
                        //--------------------------------------------
                        dati = categoria1.AddChildItem(PropertyItemType.PROPERTY_ITEM_EDIT, "lunghezza [cm]", (Math.Round(trave_legno.L * 100, 0)).ToString());
                        dati.Tag = "trave_L";
                        dati.Description = "lunghezza della trave [cm].\n Di default viene proposta la distanza tra i fili iniziale e finale.\n" +
                                    "Tale valore può essere modificato manualmente per tener conto delle eventuali spuntature.";
                        //--------------------------------------------
                        dati = categoria1.AddChildItem(PropertyItemType.PROPERTY_ITEM_EDIT, "classe legno",trave_legno.legno.classe);
                        dati.Tag = "trave_classe_legno";
                        dati.Description = "classe del legno";
                        dati = categoria1.AddChildItem(PropertyItemType.PROPERTY_ITEM_EDIT, "classe servizio", trave_legno.legno.classe_servizio.ToString());
                        dati.Tag = "trave_classe_servizio";
                        dati.Description = "classe di servizio del legno";
                        //----------------------------------------------------------------
                        dati = categoria1.AddChildItem(PropertyItemType.PROPERTY_ITEM_COMBOBOX, "durata carico min.", trave_legno.idurata_carico_min);
                        dati.Tag = "trave_idurata_carico_min_imposta";
                        dati.Description = "durata del carico minima per la combinazione di verifica.\n" +
                                       " Automat.: calcolata in base ai carichi";
                        dati.Constraints.Add("automatica", -1);
                        for (k = 0; k < trave_legno.Arr_durate_carico.Length; k++)
                        {
                            dati.Constraints.Add(trave_legno.Arr_durate_carico[k], k);
                           
                        }
                        dati.Value = trave_legno.idurata_carico_min_imposta;
                        //----------------------------------------------------------------
                        dati = categoria1.AddChildItem(PropertyItemType.PROPERTY_ITEM_COMBOBOX, "tipo combin.", trave_legno.tipo_combinazione);
                        dati.Tag = "trave_tipo_combinazione";
                        dati.Description = "Tipo di combinazione di carico ai fini del calcolo del coeff. parziale di sicurezza del materiale";
                        for (k = 0; k < trave_legno.tipi_combinazione.Length; k++)
                        {
                            dati.Constraints.Add(trave_legno.tipi_combinazione[k], k);
                          
                        }
                        // Sets the value again after the constraints exist, so the combobox
                        // selects the index stored in tipo_combinazione.
                        dati.Value = trave_legno.tipo_combinazione;
                        //----------------------------------------------------------------
                        dati = categoria1.AddChildItem(PropertyItemType.PROPERTY_ITEM_COMBOBOX, "tipo verifica", trave_legno.tipo_verifica);
                        dati.Tag = "trave_tipo_verifica";
                        dati.Description = "Normativa seguita per la verifica della trave";
                        // The preselected check type is found by substring match, not exact match.
                        // If the stored type contains "ec5", the first option containing "ec5" is
                        // chosen. If it contains "08", the first option containing "08" is chosen.
                        // When both apply, the "08" match wins for the later index.
                        for (k = 0; k < trave_legno.tipi_verifica.Length; k++)
                        {
                            dati.Constraints.Add(trave_legno.tipi_verifica[k], k);
                            if (trave_legno.tipo_verifica.ToLower().Contains("ec5") && trave_legno.tipi_verifica[k].ToLower().Contains("ec5")) dati.Value = k;
                            if (trave_legno.tipo_verifica.ToLower().Contains("08") && trave_legno.tipi_verifica[k].ToLower().Contains("08")) dati.Value = k;
                        }
                        //----------------------------------------------------------------
                        trave_legno.calcola_Kmod();
                        dati = categoria1.AddChildItem(PropertyItemType.PROPERTY_ITEM_EDIT, "kmod", trave_legno.legno.kMod.ToString());
                        dati.Tag = "trave_kMod";
                        dati.Description = "coeff. kmod";
                        dati = categoria1.AddChildItem(PropertyItemType.PROPERTY_ITEM_EDIT, "kdef", trave_legno.legno.kdef.ToString());
                        dati.Tag = "trave_kdef";
                        dati.Description = "coeff. kdef";
                        //----------------------------------------------------------------
                        categoria1.Expanded = true;
                    }
                }

            }


            //ANALISI DEI CARICHI//-----------------------------------------------
            List<string[]> carichi = new List<string[]>();
            // The load section is built only when the element has a non-empty number. This check
            // does not depend on mode.
            bool loadpage = false;
            string s_um_carichi = "";


            if (tipo_elemento == "trave_ca") { 
                carichi = trave_ca.AnalisiCarichi;
                if (trave_ca.numero != "") loadpage = true;
                s_um_carichi = trave_ca.UMcarichi; 
            }
            if (tipo_elemento == "trave_legno") { 
                carichi = trave_legno.AnalisiCarichi;
                if (trave_legno.numero != "") loadpage = true;
                s_um_carichi = trave_legno.UMcarichi; 
            }


            if (loadpage)
            {
                categoria1 = PG1.AddCategory("Analisi dei carichi");
                categoria1.Description = "Analisi dei carichi";
                // The count shown is the number of entries in AnalisiCarichi, the load conditions
                // listed below.
                dati = categoria1.AddChildItem(PropertyItemType.PROPERTY_ITEM_EDIT, "numero carichi", carichi.Count);
                dati.Tag = "NumeroCarichi";
                dati.Description = "numero condizioni di carico oltre al peso proprio dell'elemento (calcolato in automatico). \n" +
                                   " Tutti i carichi sono considerati nella combinazione fondamentale con coeff. 1,5 (SL) o 1 (TA)";
                dati = categoria1.AddChildItem(PropertyItemType.PROPERTY_ITEM_COMBOBOX, "unità misura", s_um_carichi);
                // Each unit option uses the unit text itself as its value. Setting Value to
                // s_um_carichi therefore selects "kg/m" or "kN/m" directly.
                dati.Constraints.Add("kg/m", "kg/m");
                dati.Constraints.Add("kN/m", "kN/m");
                dati.Value = s_um_carichi;
                dati.Tag = "UM";
                dati.Description = "Unità di misura per i carichi distribuiti sull'asta, per metro lineare";

                // quota is reused here to hold the total load text, q, for the current element
                // type.
                quota = "";
                if (tipo_elemento == "trave_ca") quota = trave_ca.q;
                if (tipo_elemento == "trave_legno") quota = trave_legno.q;

                dati = categoria1.AddChildItem(PropertyItemType.PROPERTY_ITEM_EDIT, "carico TOT.", quota);
                dati.Tag = "CaricoTOT";
                dati.Description = "Carico totale sulla trave [" + s_um_carichi + "]";
                quota="";
                // qd is the design total load shown next to q.
                if (tipo_elemento == "trave_ca") quota = trave_ca.qd;
                if (tipo_elemento == "trave_legno") quota = trave_legno.qd;
                dati = categoria1.AddChildItem(PropertyItemType.PROPERTY_ITEM_EDIT, "carico TOT. prog.", quota);
                dati.Tag = "CaricoTOTProg";
                dati.Description = "Carico totale sulla trave [" + s_um_carichi + "] di progetto per la combinazione fondamentale di verifica agli Stati Limite. Si assume gamma perm e var = 1,5";
                int ci;
                // Each load row is a string array. Index 0 is the description and index 1 is the
                // value. For timber beams, index 2 is the duration index and index 3 is the
                // combination coefficient.
                for (ci = 0; ci < carichi.Count; ci++)
                { 
                    
                    quota=carichi[ci][0];
                    // A load with an empty description is labelled by its position. For example
                    // the first such load is shown as "carico n.0".
                    if (quota == "") quota="carico n." + ci.ToString();
                        dati = categoria1.AddChildItem(PropertyItemType.PROPERTY_ITEM_EDIT, quota, carichi[ci][1]);
                        // The parent row and its "carico" child share the same tag. The number
                        // after "|" is the load's index in AnalisiCarichi.
                        dati.Tag = "carico_valore|" + ci.ToString();
                        dati.Description = "carico distribuito sull'asta ";
                        
                        datiEL = dati.AddChildItem(PropertyItemType.PROPERTY_ITEM_EDIT, "descrizione", carichi[ci][0]);
                        datiEL.Tag = "carico_descrizione|" + ci.ToString();
                        datiEL.Description = "descrizione carico distribuito sull'asta";
                        datiEL = dati.AddChildItem(PropertyItemType.PROPERTY_ITEM_EDIT, "carico", carichi[ci][1]);
                        datiEL.Tag = "carico_valore|" + ci.ToString();
                        datiEL.Description = "valore del carico distribuito sull'asta in " + s_um_carichi;
                        if (tipo_elemento == "trave_legno")
                        {
                            // Only timber loads get a duration and a coefficient. These read
                            // indices 2 and 3, so timber rows must have at least four entries.
                            datiEL = dati.AddChildItem(PropertyItemType.PROPERTY_ITEM_COMBOBOX, "durata carico", carichi[ci][2]);
                            for (int j = 0; j < trave_legno.Arr_durate_carico.Length; j++)
                            {
                                datiEL.Constraints.Add(trave_legno.Arr_durate_carico[j], j);
                            }
                            // int.Parse throws when the stored duration is not an integer string.
                            // The parsed number selects the duration with that index.
                            datiEL.Value = int.Parse(carichi[ci][2]);
                            datiEL.Tag = "carico_durata|" + ci.ToString();
                            datiEL.Description = "durata del carico distribuito sull'asta \n" +
                                                 "per la definizione di kmod e kdef";
                            datiEL = dati.AddChildItem(PropertyItemType.PROPERTY_ITEM_EDIT, "coeff. combin.", carichi[ci][3]);
                            datiEL.Tag = "carico_psi|" + ci.ToString();
                            datiEL.Description = "coeff. di combinazione del carico";
                        }
                        // Each load row starts collapsed, so only its label and value show until
                        // it is expanded.
                        dati.Expanded = false;
                 }

                categoria1.Expanded = true;
            }

            //------------------------------------------------------------------
            List<msg_verifca> msgs;
            // The results section is built for modes "verifiche", "" and "datielemento". The
            // "verifiche" compare ignores case, but "datielemento" here must match exactly.
            if (mode.ToLower() == "verifiche" || mode == "" || mode=="datielemento")
            {
                categoria1 = PG1.AddCategory("RISULTATI VERIFICHE");

                msgs = new List<msg_verifca>();
                if (tipo_elemento == "trave_ca") msgs = trave_ca.Verifiche_msg;
                if (tipo_elemento == "trave_legno") msgs = trave_legno.Verifiche_msg;
                // Messages are applied in order. A "categ" message opens a new category, and the
                // "item" messages after it go into that category. Items that come before any
                // "categ" land in "RISULTATI VERIFICHE". Messages with any other level are
                // ignored.
                foreach (msg_verifca msg in msgs)
                {
                 
                    if (msg.level == "categ")
                    {
                        categoria1 = PG1.AddCategory(msg.titolo);
                        categoria1.Description = msg.descrizione;
                        categoria1.Expanded = true;
                    }
                    if (msg.level == "item")
                    {
                        dati = categoria1.AddChildItem(PropertyItemType.PROPERTY_ITEM_EDIT, msg.titolo, msg.valore);
                        dati.Tag = msg.tag;
                        dati.Description = msg.descrizione;
                    }
                }

                categoria1 = PG1.AddCategory("Tabulato CDS");
                // SI carries value 1 and NO carries 0. No value is set, so the combobox starts
                // with no selection.
                dati = categoria1.AddChildItem(PropertyItemType.PROPERTY_ITEM_COMBOBOX, "cerca tabulato", "");
                dati.Constraints.Add("SI", 1);
                dati.Constraints.Add("NO", 0);
                dati.Tag = "tabulatoCDS";
                dati.Description = "cerca il tabulato di verifica dell'elemento nelle stampe di output CDS.\n";
                dati.Description += "Per velocizzare la procedura si consiglia di attivare la ricerca solo al termine \n";
                categoria1.Expanded = true;
            }

            //------------------------------------------------------------------
           
            categoria1 = PG1.AddCategory("stampa");
            // The print section is added in every mode, as the last category of the grid.
            dati = categoria1.AddChildItem(PropertyItemType.PROPERTY_ITEM_COMBOBOX, "colore immagine", "");
            dati.Constraints.Add("bianco e nero", 0);
            dati.Constraints.Add("colori", 1);
            dati.Tag = "bmp_colore";
            dati.Description = "Stampa l'immagine del diagramma in bianco e nero o a colori.\n";
            // stampa_img_colori selects the entry by value: 0 is black and white, 1 is colour.
            dati.Value = stampa_img_colori;
            categoria1.Expanded = true;

        }

    }
}
