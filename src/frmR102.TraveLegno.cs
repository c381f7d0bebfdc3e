/*
 * Recomputes the check of one timber beam held in the form field trave_legno. The result goes both
 * to the RTBtop text box and to a table in a temporary XML report. When the beam has no number
 * yet, trave_legno is first rebuilt from the CDS input XML: element, section, material, partial
 * factor, end coordinates and loads. The beam is then treated as simply supported under the design
 * load qd. Midspan moment and support shear become bending and shear stresses, compared with fmk
 * and fvk times kMod over gm. Results are stored back on trave_legno, then the beam is redrawn.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop;
using System.IO;
using System.Xml;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using System.Data.SqlClient;
using Font = System.Drawing.Font;
using System.Xml.XPath;
using System.ComponentModel.Design.Serialization;
namespace briraDor
{
	public partial class frmR102 : Form
	{

        // ricalcola la trave corrente
        private bool cerca_trave_legno() { return cerca_trave_legno(trave_legno.piano, trave_legno.numero); }

        /// <summary>
        /// Takes the floor number and the element number as text. When trave_legno.numero is not
        /// empty, that stored number replaces Nelem and the whole XML lookup block is skipped, so
        /// only the stress calculation and the reporting run, on the values already held by
        /// trave_legno. Every failure shows a MessageBox and returns at once, which leaves the
        /// status label showing its search text and butTabCDS hidden.
        /// </summary>
        private bool cerca_trave_legno(string piano, string Nelem)
        {
            
            XmlDocument datiTempCDS = new XmlDocument();

            XmlDocument datiTempPARAM = new XmlDocument();


            XmlNode ROOT, nodo1, nodo, nodo2;
            bool Err = false;
            // The status text and the hidden tabulation button mark the search as running; both
            // are restored only at the very end of a completed run.
            statusLabel1.Text = "cerca trave in legno ...";
            butTabCDS.Visible = false;
            string msg = "";
            string S1, S2;
            int cont=0;
            
            // XFin starts as the stored length so that the stored path, which never reads
            // coordinates, still has a span for the moment and shear formulas. On the lookup path
            // XFin and YFin are reused as scratch holders for single coordinates, and XFin is
            // finally overwritten with the computed length.
            double XFin = trave_legno.L, YFin = 0;

            string filoin = trave_legno.FiloIn;
            string filofin = trave_legno.FiloFin;
            string piano_slezionato = trave_legno.piano;

            string sez = "";
            string xml_sezione_b = "";
            string xml_sezione_h = "";
            string xml_quotaFin = "";
            string xml_nodoFin = "";
            string xml_critsismopenult = "";
            string xml_nodoIn = "";
            string xml_quotaIn = "";
            string UMpbKgCm = "";
            string xml_pbtot = "";
            string xml_b = ""; // larghezza sezione trave
            string xml_s = ""; // spessore sezione trave
            string subfase = "";
            double delta_b = 0;

            
            // Section and quota strings are seeded from the current trave_legno before that object
            // is replaced further down. These defaults therefore come from the previous beam, and
            // any matching attribute found in the XML overwrites them.
            xml_b = trave_legno.b.ToString();
            xml_s = trave_legno.h.ToString();
            xml_sezione_b = xml_b;
            xml_sezione_h = xml_s;
            
            xml_quotaIn = trave_legno.quoatIn.ToString();
            xml_quotaFin = trave_legno.quotaFin.ToString();

            // A beam that already has a number is always recomputed under that number, whatever
            // Nelem the caller passed.
            if (trave_legno.numero != "")
                Nelem = trave_legno.numero;

            // Default material partial factor: 1.3 when the stored verification type contains ec5
            // in any letter case, otherwise 1.5. On the lookup path it is replaced by the value
            // read from the XML. On the stored path it is carried into gmLegno_11 unless the
            // combination type is slu.
            double gmLegnoQuasiPerm = 1.5;
            if (trave_legno.tipo_verifica.ToLower().Contains("ec5"))
                gmLegnoQuasiPerm = 1.3;
            // gm_11 is the factor used instead when tipo_combinazione is slu; see the check right
            // after the lookup block.
            double gm_11 = 1;
           
            double gmLegno_11 = gmLegnoQuasiPerm;


            // This block runs only for a beam with no number yet, and it is the only place where
            // trave_legno is rebuilt from the CDS input file.
            if (trave_legno.numero == "")
            {
                
                // FileCDSxml_input must name an existing file. XmlDocument.Load below throws on
                // malformed XML, and that exception is not caught in this method.
                if (!File.Exists(FileCDSxml_input))
                {
                    msg = "Attenzione! non è stato caricato il file dei dati di input CDS";
                    MessageBox.Show(msg);
                    return (Err);
                }

                //Lettura file temp
                datiTempCDS.Load(FileCDSxml_input);

                // A document with no top-level nodes at all has nothing to search, so the user is
                // asked to reload the CDS report.
                if (datiTempCDS.ChildNodes.Count < 1)
                {
                    msg = "Attenzione! Non sono stati letti i dati di input CDS. \n Ricarica la relazione CDS";
                    MessageBox.Show(msg);
                    return (Err);
                }

                // The last top-level child is used as the root. That skips a leading XML
                // declaration and lands on the document element as long as nothing follows it.
                // Every later XPath query in the block is relative to this node.
                nodo1 = datiTempCDS.ChildNodes[datiTempCDS.ChildNodes.Count - 1];

                //L'utente ha forzato il filo in cui si trova la trave
                filoin = txt_filoIn.Text;
                filofin = txt_filoFin.Text;
                // piano_slezionato is cleared so that, when no floor is given, messages and the
                // report show an empty quota instead of the previous beam's.
                piano_slezionato = "";

                // A fresh clTraveLegno replaces the previous beam. Any value not re-read below,
                // such as a disassamenti slot whose attributes are absent, keeps the new object's
                // default. The fili typed by the user are copied on at once and may still be
                // overridden by attributes of the element node.
                trave_legno = new clTraveLegno();
                trave_legno.FiloFin = filofin;
                trave_legno.FiloIn = filoin;

                // Validation depends on the input mode. Floor-based mode (impalcati) needs both
                // floor and element number, while the spatial model needs only the element number.
                // With any other value of tipo_input neither check runs.
                if (tipo_input == "impalcati")
                {
                    if (piano.Trim() == "" | Nelem == "")
                    {
                        msg = "Attenzione! indicare piano e numero dell'elemento";
                        MessageBox.Show(msg);
                        return (Err);
                    }
                }
                if (tipo_input == "spaziale")
                {
                    if (Nelem == "")
                    {
                        msg = "Attenzione! indicare il numero dell'elemento";
                        MessageBox.Show(msg);
                        return (Err);
                    }
                }

                double quota = 0;
                string ncar2 = "";

                // With a floor given, its height is read from QUOTE_PIANI/quota[@numero=piano],
                // attribute h. piano_slezionato then holds that height as text, used in messages
                // and in the report, and a missing table, floor or attribute each aborts with its
                // own message.
                if (piano != "")
                {
                    nodo = nodo1.SelectSingleNode("QUOTE_PIANI");
                    if (nodo == null)
                    {
                        msg = "Nella stampa dei dati di Input CDS manca le stampa delle quote/piani. Impossibile procedere con la ricerca.";
                        MessageBox.Show(msg);
                        return (Err);
                    }
                    nodo2 = nodo.SelectSingleNode("quota[@numero='" + piano + "']");
                    if (nodo2 == null)
                    {
                        msg = "Piano " + piano + " non trovato. Impossibile procedere con la ricerca.";
                        MessageBox.Show(msg);
                        return (Err);
                    }
                    if (nodo2.Attributes.GetNamedItem("h") != null) //quota piano
                    {
                        piano_slezionato = nodo2.Attributes.GetNamedItem("h").Value;// attributo del nodo
                    }
                    else
                    {
                        msg = "Quota piano " + piano + " non trovata. Impossibile procedere con la ricerca.";
                        MessageBox.Show(msg);
                        return (Err);
                    }
                    quota = func_converti_string_to_db(piano_slezionato);
                    // The height text is put into the form used by the XPath filter below, which
                    // compares text literally. The comma becomes a dot, and each pass drops one
                    // trailing zero. Once a trailing dot appears it is dropped too, and cont is
                    // set to 100 to end the loop. At most five passes run. Example: 3,500 gives
                    // 3.500, then 3.50, then 3.5, which stays. 3,00 gives 3.0, then 3. and finally
                    // 3 in the same pass.
                    ncar2 = piano_slezionato.Replace(",", ".");
                    cont = 0;
                    while (1 == 1)
                    {
                        if (ncar2.EndsWith("0"))
                            ncar2 = ncar2.Substring(0, ncar2.Length - 1);

                        if (ncar2.EndsWith("."))
                        {
                            ncar2 = ncar2.Substring(0, ncar2.Length - 1);
                            cont = 100;
                        }

                        cont = cont + 1;

                        if (cont >= 5)
                            break;
                    }
                }
                string query1 = "";

                // A non-blank floor combo forces floor-based mode even if tipo_input said
                // otherwise. This happens after the mode-specific validation above, so that
                // validation used the earlier mode.
                if (cboPiani.Text.Trim() != "")
                    tipo_input = "impalcati";

                if (tipo_input == "" && cboPiani.Text.Trim() != null)
                    tipo_input = "impalcati";
                if (tipo_input == "" && cboPiani.Text.Trim() == null)
                    tipo_input = "spaziale";

                // Floor mode selects the block of beams stored at the normalised height and picks
                // the single beam by its Trav attribute further down. Spatial mode selects the
                // member directly by number, so the node found here is already the element.
                if (tipo_input == "impalcati")
                    query1 = "TRAVI_ACCIAIO_IMPALCATI[@quota='" + ncar2 + "']";

                if (tipo_input == "spaziale")
                    query1 = "DATI_ASTE_SPAZIALI/asta[@numero='" + Nelem.Trim() + "']";

                nodo = nodo1.SelectSingleNode(query1);
                if (nodo == null)
                {
                    msg = "Non è stata trovata nessuna trave in legno al piano " + piano + " / quota " + piano_slezionato + "\n";
                    if (tipo_input == "spaziale")
                        msg = "Non è stata trovata l'asta " + Nelem + " nelle stampe di input (dati aste spaziali)";

                    MessageBox.Show(msg);
                    return (Err);
                }

                //unita di misura
                if (nodo.Attributes.GetNamedItem("UM") != null)
                    UMpbKgCm = nodo.Attributes.GetNamedItem("UM").Value.Replace(" ", "").Trim();
                // Keeping the unit on the beam lets it be read back after the block, so both the
                // lookup and the stored path label loads with the same unit.
                trave_legno.UMcarichi = UMpbKgCm;
        
                XmlNode nodo0 = nodo;
                if (tipo_input == "impalcati")
                    nodo0 = nodo.SelectSingleNode("trave[@Trav='" + Nelem + "']");

                // In floor mode the beam inside the level block is picked by Trav, and a missing
                // one aborts. In spatial mode nodo0 is the member node already checked above, so
                // this test cannot fail there.
                if (nodo0 == null)
                {
                    msg = "Non è presente nessuna trave in legno numero " + Nelem + " al piano " + piano + " / quota " + piano_slezionato + "\n";
                    if (tipo_input == "spaziale")
                        msg = "Non è stata trovata l'asta " + Nelem + " nelle stampe di input (dati aste spaziali)";
                    MessageBox.Show(msg);
                    return (Err);
                }

                //disassamenti
                if (nodo0.Attributes.GetNamedItem("Dxi") != null)
                    trave_legno.disassamenti[0] = func_converti_string_to_db(nodo0.Attributes.GetNamedItem("Dxi").Value) /100;
                if (nodo0.Attributes.GetNamedItem("Dyi") != null)
                    trave_legno.disassamenti[1] = func_converti_string_to_db(nodo0.Attributes.GetNamedItem("Dyi").Value) / 100;
                if (nodo0.Attributes.GetNamedItem("Dzi") != null)
                    trave_legno.disassamenti[2] = func_converti_string_to_db(nodo0.Attributes.GetNamedItem("Dzi").Value) / 100;
                if (nodo0.Attributes.GetNamedItem("Dxf") != null)
                    trave_legno.disassamenti[3] = func_converti_string_to_db(nodo0.Attributes.GetNamedItem("Dxf").Value) / 100;
                if (nodo0.Attributes.GetNamedItem("Dyf") != null)
                    trave_legno.disassamenti[4] = func_converti_string_to_db(nodo0.Attributes.GetNamedItem("Dyf").Value) / 100;
                if (nodo0.Attributes.GetNamedItem("Dzf") != null)
                    trave_legno.disassamenti[5] = func_converti_string_to_db(nodo0.Attributes.GetNamedItem("Dzf").Value) / 100;

                if (nodo0.Attributes.GetNamedItem("dx_in") != null)
                    trave_legno.disassamenti[0] = func_converti_string_to_db(nodo0.Attributes.GetNamedItem("dx_in").Value)/100;
                if (nodo0.Attributes.GetNamedItem("dy_in") != null)
                    trave_legno.disassamenti[1] = func_converti_string_to_db(nodo0.Attributes.GetNamedItem("dy_in").Value)/100;
                if (nodo0.Attributes.GetNamedItem("dz_in") != null)
                    trave_legno.disassamenti[2] = func_converti_string_to_db(nodo0.Attributes.GetNamedItem("dz_in").Value)/100;
                if (nodo0.Attributes.GetNamedItem("dx_fin") != null)
                    trave_legno.disassamenti[3] = func_converti_string_to_db(nodo0.Attributes.GetNamedItem("dx_fin").Value)/100;
                if (nodo0.Attributes.GetNamedItem("dy_fin") != null)
                    trave_legno.disassamenti[4] = func_converti_string_to_db(nodo0.Attributes.GetNamedItem("dy_fin").Value)/100;
                if (nodo0.Attributes.GetNamedItem("dz_fin") != null)
                    trave_legno.disassamenti[5] = func_converti_string_to_db(nodo0.Attributes.GetNamedItem("dz_fin").Value)/100;

                //tipo elemento (lt = longitudinale)
                if (nodo0.Attributes.GetNamedItem("Tipo_Elemento") != null)
                    trave_legno.tipo_elemento = nodo0.Attributes.GetNamedItem("Tipo_Elemento").Value;

                // Several attribute spellings feed the same value, and the last one read wins.
                // fil_in is overridden by filo_in below, and Q_in by Qiniz. For the end height the
                // order is Qfin, then Q_fin, then Qfin again, so Qfin takes precedence when both
                // exist.
                if (nodo0.Attributes.GetNamedItem("fil_in") != null)
                    filoin = nodo0.Attributes.GetNamedItem("fil_in").Value;
                if (nodo0.Attributes.GetNamedItem("fil_fin") != null)
                    filofin = nodo0.Attributes.GetNamedItem("fil_fin").Value;
                if (nodo0.Attributes.GetNamedItem("Q_in") != null)
                    xml_quotaIn = nodo0.Attributes.GetNamedItem("Q_in").Value;
                if (nodo0.Attributes.GetNamedItem("Qfin") != null)
                    xml_quotaFin = nodo0.Attributes.GetNamedItem("Qfin").Value;
                if (nodo0.Attributes.GetNamedItem("Q_fin") != null)
                    xml_quotaFin = nodo0.Attributes.GetNamedItem("Q_fin").Value;

                // Sez is the section number used to find the section in the archive, and it is one
                // of the five values that must be present for the geometry to be accepted.
                if (nodo0.Attributes.GetNamedItem("Sez") != null)
                    sez = nodo0.Attributes.GetNamedItem("Sez").Value;

                if (nodo0.Attributes.GetNamedItem("sez_b") != null)
                    xml_sezione_b = nodo0.Attributes.GetNamedItem("sez_b").Value;
                if (nodo0.Attributes.GetNamedItem("sez_h") != null)
                    xml_sezione_h = nodo0.Attributes.GetNamedItem("sez_h").Value;

                if (nodo0.Attributes.GetNamedItem("Crit") != null)
                    xml_critsismopenult = nodo0.Attributes.GetNamedItem("Crit").Value;

                if (nodo0.Attributes.GetNamedItem("Cr") != null)
                    xml_critsismopenult = nodo0.Attributes.GetNamedItem("Cr").Value;

                if (nodo0.Attributes.GetNamedItem("nodo_in") != null)
                    xml_nodoIn = nodo0.Attributes.GetNamedItem("nodo_in").Value;
                if (nodo0.Attributes.GetNamedItem("nodo_fin") != null)
                    xml_nodoFin = nodo0.Attributes.GetNamedItem("nodo_fin").Value;

                //dati aste spaziali
                if (nodo0.Attributes.GetNamedItem("filo_in") != null)
                    filoin = nodo0.Attributes.GetNamedItem("filo_in").Value;
                if (nodo0.Attributes.GetNamedItem("filo_fin") != null)
                    filofin = nodo0.Attributes.GetNamedItem("filo_fin").Value;

                if (nodo0.Attributes.GetNamedItem("Qiniz") != null)//dati asta spaziali
                    xml_quotaIn = nodo0.Attributes.GetNamedItem("Qiniz").Value;
                if (nodo0.Attributes.GetNamedItem("Qfin") != null)//dati asta spaziali
                    xml_quotaFin = nodo0.Attributes.GetNamedItem("Qfin").Value;

                if (nodo0.Attributes.GetNamedItem("crit_prog") != null)
                    xml_critsismopenult = nodo0.Attributes.GetNamedItem("crit_prog").Value;

                //aste variabili
                string sigla_sez = "";

                if (nodo0.Attributes.GetNamedItem("Sigla_Sezione") != null)
                    sigla_sez = nodo0.Attributes.GetNamedItem("Sigla_Sezione").Value;

                // All five strings must be non-empty or the geometry is rejected. Both quota
                // strings are parsed into trave_legno right after this check.
                if (xml_quotaFin == "" | xml_quotaIn == "" | filoin == "" | filofin == "" | sez == "")
                {
                    msg = "Impossibile determinare la geometria della trave. Verificare i dati di stampa";
                    MessageBox.Show(msg);
                    return (Err);
                }
                trave_legno.quoatIn = clFunctionGen.func_converti_string_to_db(xml_quotaIn);
                trave_legno.quotaFin = clFunctionGen.func_converti_string_to_db(xml_quotaFin);
               
                // profili laminati
                bool Ifound = false;
                string materiale = "";

                // Piatti
                query1 = "Archivio_Sezioni_Acciaio[@tipologia='PIATTI UNI']/sezione[@Sez='" + sez + "']";

                // The section is looked up only among flat plates (PIATTI UNI), by section number,
                // so a section defined under any other typology is reported as missing. Attribute
                // b gives the width, s the depth and Mat the material number. MatTip is used only
                // when Mat is absent or empty.
                nodo = nodo1.SelectSingleNode(query1);
                if (nodo == null)
                {
                    msg = "La sezione della trave (num. " + sez + ") non è stata trovata in archivio \n";
                    msg += "Assicurarsi di aver stampato l'Archivio sezioni in stampe Input CDS \n e di aver definito la sezione come PIATTO";
                    MessageBox.Show(msg);
                    return (Err);
                }

                if (nodo != null)
                {
                    if (nodo.Attributes.GetNamedItem("b") != null)
                        xml_b = nodo.Attributes.GetNamedItem("b").Value;
                    if (nodo.Attributes.GetNamedItem("s") != null)
                        xml_s = nodo.Attributes.GetNamedItem("s").Value;
                    if (nodo.Attributes.GetNamedItem("Mat") != null)
                        materiale = nodo.Attributes.GetNamedItem("Mat").Value;
                    if (nodo.Attributes.GetNamedItem("MatTip") != null && materiale == "")
                        materiale = nodo.Attributes.GetNamedItem("MatTip").Value;
                }
                
                if (xml_b == "" && xml_s == "")
                {
                    msg = "La sezione della trave (num. " + sez + ") non è stata trovata in archivio \n";
                    msg += "Assicurarsi di aver stampato l'Archivio sezioni in stampe Input CDS";
                    MessageBox.Show(msg);
                    return (Err);
                }
                // Width and depth are parsed from the archive strings. These same strings are
                // parsed into b and h again at the end of the block.
                trave_legno.b = clFunctionGen.func_converti_string_to_db(xml_b);
                trave_legno.h = clFunctionGen.func_converti_string_to_db(xml_s);

                // Without a material number the strengths cannot be looked up, so the run stops
                // here.
                if (materiale == "")
                {
                    msg = "Non è stato possibile determinare il materiale della trave \n";
                    msg += "Assicurarsi di aver stampato l'Archivio sezioni in stampe Input CDS";
                    MessageBox.Show(msg);
                    return (Err);
                }

                //carico il materiale
                query1 = "Caratteristiche_Materiale_Legno/materiale[@Mat='" + materiale + "']";
                // Material properties come from the entry whose Mat matches the section's
                // material. Missing attributes leave the new object's defaults in place.
                nodo = nodo1.SelectSingleNode(query1);
                if (nodo == null)
                {
                    msg = "Non è stato possibile determinare il materiale della trave (n. " + materiale + ")\n";
                    msg += "Assicurarsi di aver stampato l'Archivio sezioni in stampe Input CDS";
                    MessageBox.Show(msg);
                    return (Err);
                }
                
                // The unit of the strengths is an attribute of the parent collection, not of the
                // single material entry.
                if (nodo.ParentNode.Attributes.GetNamedItem("UM_resist") != null)
                    trave_legno.legno.UM = nodo.ParentNode.Attributes.GetNamedItem("UM_resist").Value;


                if (nodo.Attributes.GetNamedItem("classe") != null)
                    trave_legno.legno.classe = nodo.Attributes.GetNamedItem("classe").Value;
                if (nodo.Attributes.GetNamedItem("fmk") != null)
                    trave_legno.legno.fmk = clFunctionGen.func_converti_string_to_db(nodo.Attributes.GetNamedItem("fmk").Value);

                if (nodo.Attributes.GetNamedItem("ft0k") != null)
                    trave_legno.legno.ft0k = clFunctionGen.func_converti_string_to_db(nodo.Attributes.GetNamedItem("ft0k").Value);

                if (nodo.Attributes.GetNamedItem("fc0k") != null)
                    trave_legno.legno.fc0k = clFunctionGen.func_converti_string_to_db(nodo.Attributes.GetNamedItem("fc0k").Value);

                if (nodo.Attributes.GetNamedItem("fvk") != null)
                    trave_legno.legno.fvk = clFunctionGen.func_converti_string_to_db(nodo.Attributes.GetNamedItem("fvk").Value);

                if (nodo.Attributes.GetNamedItem("E0") != null)
                    trave_legno.legno.E0 = clFunctionGen.func_converti_string_to_db(nodo.Attributes.GetNamedItem("E0").Value);

                if (nodo.Attributes.GetNamedItem("E005") != null)
                    trave_legno.legno.E005 = clFunctionGen.func_converti_string_to_db(nodo.Attributes.GetNamedItem("E005").Value);

                if (nodo.Attributes.GetNamedItem("G") != null)
                    trave_legno.legno.G = clFunctionGen.func_converti_string_to_db(nodo.Attributes.GetNamedItem("G").Value);
                
                // Both Gamma and gamma are accepted. When both exist, the lower-case one, read
                // second, wins. gamma is the unit weight later used for self-weight.
                if (nodo.Attributes.GetNamedItem("Gamma") != null)
                    trave_legno.legno.gamma = clFunctionGen.func_converti_string_to_db(nodo.Attributes.GetNamedItem("Gamma").Value);
                if (nodo.Attributes.GetNamedItem("gamma") != null)
                    trave_legno.legno.gamma = clFunctionGen.func_converti_string_to_db(nodo.Attributes.GetNamedItem("gamma").Value);
                
                // The service class goes through int.Parse, so non-integer text throws a
                // FormatException that this method does not catch.
                if (nodo.Attributes.GetNamedItem("classe_serv") != null)
                    trave_legno.legno.classe_servizio = int.Parse(nodo.Attributes.GetNamedItem("classe_serv").Value);

                if (nodo.Attributes.GetNamedItem("Kdef") != null)
                    trave_legno.legno.kdef = clFunctionGen.func_converti_string_to_db(nodo.Attributes.GetNamedItem("Kdef").Value);
                if (nodo.Attributes.GetNamedItem("R_L_spl") != null)
                    trave_legno.legno.Lsplim = clFunctionGen.func_converti_string_to_db(nodo.Attributes.GetNamedItem("R_L_spl").Value);

                // The partial factor for fundamental combinations is the inner text of this node.
                // When the node is missing, the user is told and 1.5 is used.
                query1 = "COEFFICIENTI_SICUREZZA_PARZIALI_MATERIALI/Legno_per_comb_fondament";
                nodo = nodo1.SelectSingleNode(query1);
                if (nodo == null)
                {
                    msg = "Impossibile leggere il coeff. di sicurezza parziale del materiale legno per combinazioni fondamentali \n";
                    msg += "Verrà assunto il valore 1.5 previsto dalle NTC 2008";
                    MessageBox.Show(msg);
                    gmLegnoQuasiPerm = 1.5; //valore previsto dalle NTC per combinazioni fondamentali
                }
                else
                    gmLegnoQuasiPerm = func_converti_string_to_db(nodo.InnerText);

                // The factor read from the file sets both the material gm and gmLegno_11. An exact
                // 1.3 or 1.5 selects the first or second entry of tipi_verifica, and any other
                // value leaves tipo_verifica as the new object has it.
                trave_legno.legno.gm = gmLegnoQuasiPerm;
                gmLegno_11 = gmLegnoQuasiPerm;

                if(gmLegnoQuasiPerm == 1.3)
                    trave_legno.tipo_verifica = trave_legno.tipi_verifica[0];
                if (gmLegnoQuasiPerm == 1.5)
                    trave_legno.tipo_verifica = trave_legno.tipi_verifica[1];

                //coordinate trave
                double[] cordIn = new double[3];
                double[] cordFin = new double[3];

                // Prendo le Y del primo fillo, mi servira' per la quota
                query1 = "FILI_FISSI/filofisso[@numero='" + filoin + "']";
                // Floor mode finds the start point through the fixed grid line (filofisso) number,
                // which gives X and Y, with Z taken from the start quota. Spatial mode finds the
                // start node by nodo_in and later takes Z from the node itself.
                if (tipo_input == "spaziale")
                    query1 = "NODI_SPAZIALE/nodo[@numero='" + xml_nodoIn + "']";

                nodo = nodo1.SelectSingleNode(query1);
                if (nodo == null)
                {
                    msg = "Impossibile determinare le coordinate dei fili fissi \n";
                    msg += "Assicurarsi di aver stampato la tabella dei Fili Fissi in stampe Input CDS";
                    if (tipo_input == "spaziale")
                        msg = "Impossibile determinare le coordinate dei nodi.\n Assicurarsi di aver stampato la tabella dei nodi spaziali (Stampe input)";
                    MessageBox.Show(msg);
                    return (Err);
                }

                // S1 is reset before each attribute read so that a missing attribute shows up as
                // an empty string, not as the previous coordinate.
                S1 = "";
                if (nodo.Attributes.GetNamedItem("X") != null)
                    S1 = nodo.Attributes.GetNamedItem("X").Value;

                if (S1 == "")
                {
                    msg = "Impossibile determinare le coordinate dei filo fisso " + filoin + " \n";
                    msg += "Assicurarsi di aver stampato la tabella dei Fili Fissi in stampe Input CDS";
                    if(tipo_input == "spaziale")
                        msg = "Impossibile determinare le coordinate dei nodi.\n Assicurarsi di aver stampato la tabella dei nodi spaziali (Stampe input)";
                    MessageBox.Show(msg);
                    return (Err);
                }

                XFin = func_converti_string_to_db(S1);
                cordIn[0] = XFin;

                S1 = "";
                if (nodo.Attributes.GetNamedItem("Y") != null)
                    S1 = nodo.Attributes.GetNamedItem("Y").Value;

                if (S1 == "")
                {
                    msg = "Impossibile determinare le coordinate dei filo fisso " + filoin + " \n";
                    msg += "Assicurarsi di aver stampato la tabella dei Fili Fissi in stampe Input CDS";
                    if (tipo_input == "spaziale")
                        msg = "Impossibile determinare le coordinate dei nodi.\n Assicurarsi di aver stampato la tabella dei nodi spaziali (Stampe input)";

                    MessageBox.Show(msg);
                    return (Err);
                }

                YFin = func_converti_string_to_db(S1);
                cordIn[1] = YFin;
                // The start Z defaults to the quota string, which must parse as a number here.
                cordIn[2] = func_converti_string_to_db(xml_quotaIn);

                // In spatial mode the node's own Z replaces the quota, and a node without Z
                // aborts.
                if (tipo_input == "spaziale")
                {
                    S1 = "";
                    if (nodo.Attributes.GetNamedItem("Z") != null)
                        S1 = nodo.Attributes.GetNamedItem("Z").Value;

                    if (S1 == "")
                    {
                        msg = "Impossibile determinare le coordinate dei nodi.\n Assicurarsi di aver stampato la tabella dei nodi spaziali (Stampe input)";
                        MessageBox.Show(msg);
                        return (Err);
                    }

                    YFin = func_converti_string_to_db(S1);
                   cordIn[2] = YFin;
                }
                // Prendo le coordinate dell'ultimo
                query1 = "FILI_FISSI/filofisso[@numero='" + filofin + "']";
                // The end point repeats the same lookup with filofin or nodo_fin, filling cordFin
                // the same way.
                if (tipo_input == "spaziale")
                    query1 = "NODI_SPAZIALE/nodo[@numero='" + xml_nodoFin + "']";

                nodo = nodo1.SelectSingleNode(query1);
                if (nodo == null)
                {
                    msg = "Impossibile determinare le coordinate dei fili fissi \n";
                    msg += "Assicurarsi di aver stampato la tabella dei Fili Fissi in stampe Input CDS";
                    msg = "Impossibile determinare le coordinate dei nodi.\n Assicurarsi di aver stampato la tabella dei nodi spaziali (Stampe input)";
                    MessageBox.Show(msg);
                    return (Err);
                }

                S1 = "";
                if (nodo.Attributes.GetNamedItem("X") != null)
                    S1 = nodo.Attributes.GetNamedItem("X").Value;

                if (S1 == "")
                {
                    msg = "Impossibile determinare le coordinate dei filo fisso " + filofin + " \n";
                    msg += "Assicurarsi di aver stampato la tabella dei Fili Fissi in stampe Input CDS";
                    msg = "Impossibile determinare le coordinate dei nodi.\n Assicurarsi di aver stampato la tabella dei nodi spaziali (Stampe input)";
                    MessageBox.Show(msg);
                    return (Err);
                }

                XFin = func_converti_string_to_db(S1);
                cordFin[0] = XFin;

                S1 = "";
                if (nodo.Attributes.GetNamedItem("Y") != null)
                    S1 = nodo.Attributes.GetNamedItem("Y").Value;

                if (S1 == "")
                {
                    msg = "Impossibile determinare le coordinate dei filo fisso " + filofin + " \n";
                    msg += "Assicurarsi di aver stampato la tabella dei Fili Fissi in stampe Input CDS";
                    msg = "Impossibile determinare le coordinate dei nodi.\n Assicurarsi di aver stampato la tabella dei nodi spaziali (Stampe input)";
                    MessageBox.Show(msg);
                    return (Err);
                }

                YFin = func_converti_string_to_db(S1);
                cordFin[1] = YFin;
                cordFin[2] = func_converti_string_to_db(xml_quotaFin);

                if (tipo_input == "spaziale")
                {
                    S1 = "";
                    if (nodo.Attributes.GetNamedItem("Z") != null)
                        S1 = nodo.Attributes.GetNamedItem("Z").Value;

                    if (S1 == "")
                    {
                        msg = "Impossibile determinare le coordinate dei nodi.\n Assicurarsi di aver stampato la tabella dei nodi spaziali (Stampe input)";
                        MessageBox.Show(msg);
                        return (Err);
                    }

                    YFin = func_converti_string_to_db(S1);
                    cordFin[2] =YFin;
                }

                // VD1.Utility.geomDistance receives both three-component points, and its result
                // becomes the beam length. A result of exactly zero aborts before any load or
                // stress is computed.
                XFin = VD1.Utility.geomDistance(cordIn, cordFin);
                if (XFin == 0)
                {
                    msg = "Trave di lunghezza nulla \n";
                    MessageBox.Show(msg);
                    return (Err);
                }
               
                trave_legno.L = XFin;


                string pbpaptravetemp = "0";
                string pbtamptravetemp = "0";
                string pbbaltravetemp = "0";
                string pbesptravetemp = "0";
                string pbansptravetemp = "0";
                xml_pbtot = "0";

                // Self-weight per unit length is area times unit weight. With b and h in mm, as
                // the report labels them, b*h/1e6 is the area in m². So 100 x 200 mm and gamma 5
                // give 0.02 * 5 = 0.1. The value is recomputed with unit conversion after the
                // block, so here it only seeds the first load row.
                delta_b = trave_legno.b * trave_legno.h / 1000000.0 * trave_legno.legno.gamma;

                // Each load row is a four-string array: description, value, index into
                // Arr_durate_carico, and the factor printed as psi. Self-weight uses duration
                // index 0 and factor 1.3.
                string[] param = new string[] { "peso proprio" , delta_b.ToString(), "0" , "1.3" };
                // The list is rebuilt only when it has no rows, so rows already present, edited
                // values included, survive a reload. Each of Pann, Tamp, Ball and Espl adds a row
                // with factor 1.5 only when its attribute exists, so a list rebuilt here ends with
                // one to five rows.
                if (trave_legno.AnalisiCarichi.Count < 1)
                {

                    trave_legno.AnalisiCarichi = new List<string[]>();
                    trave_legno.AnalisiCarichi.Add(param);

                    if (nodo0.Attributes.GetNamedItem("Pann") != null)
                    {
                        pbpaptravetemp = nodo0.Attributes.GetNamedItem("Pann").Value;
                        param = new string[] { "solai" , pbpaptravetemp ,"0", "1.5" };
                        trave_legno.AnalisiCarichi.Add(param);

                    }
                    if (nodo0.Attributes.GetNamedItem("Tamp") != null)
                    {
                        pbtamptravetemp = nodo0.Attributes.GetNamedItem("Tamp").Value;
                        param = new string[] { "tamponature", pbtamptravetemp, "0", "1.5" };
                        trave_legno.AnalisiCarichi.Add(param);
                    }
                    if (nodo0.Attributes.GetNamedItem("Ball") != null)
                    {
                        pbbaltravetemp = nodo0.Attributes.GetNamedItem("Ball").Value;
                        param = new string[] { "ballatoi", pbbaltravetemp, "0", "1.5" };
                        trave_legno.AnalisiCarichi.Add(param);
                    }
                    if (nodo0.Attributes.GetNamedItem("Espl") != null)
                    {
                        pbesptravetemp = nodo0.Attributes.GetNamedItem("Espl").Value;
                        param = new string[] { "espliciti", pbesptravetemp, "0", "1.5" };
                        trave_legno.AnalisiCarichi.Add(param);
                    }

                }//endif

                if (nodo0.Attributes.GetNamedItem("Tot") != null)
                {
                    xml_pbtot = nodo0.Attributes.GetNamedItem("Tot").Value;
                }

                if (xml_quotaFin == "" | xml_quotaIn == "" | filoin == "" | filofin == "" | sez == "")
                {
                    msg = "Impossibile determinare i carichi della trave. Verificare i dati di stampa";
                    MessageBox.Show(msg);
                    return (Err);
                }

                // Prelevo l'andamento delle forze dalle combinazioni
                query1 = "COMBINAZIONI_CARICHI";
                nodo = nodo1.SelectSingleNode(query1);
                if (nodo == null && tipo_input == "spaziale")
                {
                    msg = "Impossibile determinare i carichi della trave. Assicurarsi di aver stampato i 'carichi distribuiti' nelle stampe INPUT (spaziale)";
                    MessageBox.Show(msg);
                    return (Err);
                }
                List<string> sismaOrg = new List<string>();
                if (nodo != null)
                {
                    for (int I = 0; I < nodo.ChildNodes.Count; I++)
                    {
                        msg = "";
                        sez = "";
                        nodo2 = nodo.ChildNodes[I];

                        if (nodo2.Attributes.GetNamedItem("DESCRIZIONI") != null)
                            msg = nodo2.Attributes.GetNamedItem("DESCRIZIONI").Value;

                        if (nodo2.Attributes.GetNamedItem("c1") != null)
                            sez = nodo2.Attributes.GetNamedItem("c1").Value;

                        if (msg != "" && sez != "" && !msg.Contains("SISMA DIREZ.") && sez != "0,00")
                        {
                            sismaOrg.Add(msg);
                        }
                    }
                }

                // Calcolo le caratteristiche della sezione
                trave_legno.b = func_converti_string_to_db(xml_b);
                trave_legno.h = func_converti_string_to_db(xml_s);

            }//endif

          
            // For combination type slu the material factor becomes gm_11, that is 1. Otherwise it
            // keeps the value chosen above. The chosen factor is written into legno.gm before
            // calcola_Kmod runs and before any design strength divides by it.
            if (trave_legno.tipo_combinazione == clStrutturaTrave.Tipocombinazione.slu)
                gmLegno_11 = gm_11;

            trave_legno.legno.gm = gmLegno_11;
            double B = trave_legno.b;
            double H = trave_legno.h;
            // A is the cross-section area in the units of b and h. It is used for self-weight and
            // for the shear stress.
            double A = B * H;
            

            // kMod must be set before the design strengths below, which read legno.kMod.
            trave_legno.calcola_Kmod();
            
            // Peso proprio della trave (peso specifico * area)
            delta_b = trave_legno.legno.gamma * A / 1000000.0; 
            
            // Self-weight is rescaled to the load unit by substring tests. A unit containing n but
            // not dan is multiplied by 10, and one containing kn is then divided by 1000. So kN/m
            // gives a net factor of 10/1000 = 1/100 (0.1 becomes 0.001). daN/m leaves the value
            // unchanged, and kg/m, with no n, is also unchanged. On the stored path UMpbKgCm is
            // still empty here, so no factor is applied.
            if (UMpbKgCm.Trim().ToLower().Contains("n") && !UMpbKgCm.Trim().ToLower().Contains("dan"))
                delta_b = delta_b * 10.0;

            if (UMpbKgCm.ToLower().Contains("kn"))
                delta_b = delta_b / 1000.0;
            
            
            // The first row is treated as self-weight. Its text and value are rewritten on every
            // run that gets here, its duration is reset to index 0, and a blank factor is filled
            // with 1.3. The list must already hold a row; on the lookup path the block above
            // ensures it.
            trave_legno.AnalisiCarichi[0][0] = "peso proprio trave";
            trave_legno.AnalisiCarichi[0][1] = delta_b.ToString();
            trave_legno.AnalisiCarichi[0][2] = "0";

            if (trave_legno.AnalisiCarichi[0][3] == "")
                trave_legno.AnalisiCarichi[0][3] = "1.3";

            // calcola_q_qd runs only after the self-weight row is refreshed. Its results come back
            // as the strings q and qd and are parsed to numbers here.
            trave_legno.calcola_q_qd();

            double q1= clFunctionGen.func_converti_string_to_db(trave_legno.q);
            double qd = clFunctionGen.func_converti_string_to_db(trave_legno.qd);

            // carico forze distribuite
            double q = 0;
            xml_pbtot = q1.ToString();
            
            
            // The total shown in both the text and the table is qd rounded to a whole number with
            // Math.Round's default midpoint rule. So 187.6 gives 188, and 186.5 gives 186.
            xml_pbtot = Math.Round(qd, 0).ToString();
            // From here on both paths use the unit kept on trave_legno for labels and stress
            // scaling.
            UMpbKgCm = trave_legno.UMcarichi;


            //Momenti



            double Mm = qd * XFin * XFin / 8;
            // Simply supported span: the midspan moment just above is qd·L²/8, and the support
            // moment Ma is zero. With qd = 200 and L = 4, Mm = 200·16/8 = 400, and the shear below
            // is 200·4/2 = 400.
            double Ma = 0;
            
            // Taglio

            double V = qd * XFin / 2;
            
            //unita di misura momenti
            string sigla_uls = UMpbKgCm.Replace("/", "") + "m";
            // sigla_taglio is the load unit without /m, so kg/m gives kg. sigla_uls drops the
            // slash and appends m. sigla_tensioni replaces each m with cmq and appends /cmq. Its
            // kg test also decides the extra display factor applied to stresses and strengths
            // further on.
            string temp = UMpbKgCm.Replace("/m", "");
            string sigla_taglio = temp;
            string sigla_tensioni = UMpbKgCm.Replace("m", "cmq");
            sigla_tensioni = sigla_tensioni + "/cmq";

            //calcolo tensioni
            double Jzx = B * H * H * H / 12.0;
            double sigmaM = Mm * H / (Jzx / 2 / 1000000.0);

            // Sy_max = 2J/H = B·H²/6 is the elastic section modulus, and the stress used is
            // 1000·Mm/Sy_max, which replaces the value given to sigmaM just above. For example B =
            // 100 and H = 200 give J ≈ 66,666,667 and Sy_max ≈ 666,667, so Mm = 400 yields 0.6.
            double Sy_max = 2 * Jzx / H;
            sigmaM = 1000 * Mm / Sy_max;

            // The stress is then scaled by the load unit: ×10 for kg-based units and ×1000 for
            // kN-based ones. The 0.6 above becomes 6 or 600, and other units are left unscaled.
            if (UMpbKgCm.Trim().ToLower().Contains("kg"))
                sigmaM = sigmaM * 10.0;

            if (UMpbKgCm.ToLower().Contains("kn"))
                sigmaM = sigmaM * 1000.0;

            //verifiche
            double tau = 1.5 * V / A;
            // Shear stress uses the rectangular-section peak 1.5·V/A, with the same unit scaling
            // as bending. V = 400 on A = 20,000 gives 0.03, then 0.3 for kg or 30 for kN.
            if (UMpbKgCm.Trim().ToLower().Contains("kg"))
                tau = tau * 10;

            if (UMpbKgCm.ToLower().Contains("kn"))
                tau = tau * 1000;


            double sigmaM_ver = 1 * sigmaM;
            double tau_ver = 1 * tau;
            // Design strengths are characteristic value × kMod / gm. With fmk = 24, kMod = 0.8 and
            // gm = 1.5 this gives fmd = 19.2 / 1.5 = 12.8.
            double sigmaM_d = trave_legno.legno.fmk * trave_legno.legno.kMod / trave_legno.legno.gm;
            double tau_d = trave_legno.legno.fvk * trave_legno.legno.kMod / trave_legno.legno.gm;

            // When the stress label contains kg, all four compared and printed values are
            // multiplied by 10. Each verdict is unchanged and only the printed magnitudes move.
            if (sigla_tensioni.ToLower().Contains("kg"))
            {
                sigmaM_ver = sigmaM_ver * 10.0;
                tau_ver = tau_ver * 10;
                sigmaM_d = sigmaM_d * 10;
                tau_d = tau_d * 10;
            }
            


            //stampa relazione

            XmlNode nodoDatiElem = xml_Get_NodoTemp("dati_elemento");
            // The report node comes from xml_Get_NodoTemp. Without it nothing is written, and the
            // method stops after the numbered error message.
            if (nodoDatiElem == null)
            {
                MessageBox.Show("impossibile salvare i dati! Err 9800");
                return (Err);
            }

            // Emptying the node first means a rerun replaces the previous table instead of adding
            // a second one.
            nodoDatiElem.InnerXml = ""; //svuoto il nodo

            //stampo i dati
            XmlNode tabNode = nodoDatiElem.OwnerDocument.CreateElement("tabella");
            // The report is one table built from tr rows of td cells. A title cell carries a merge
            // count and is followed by empty placeholder cells, so this header row holds five
            // cells. The beam-data title sits in column 1, the loads title in column 4, and column
            // 3 is a spacer.
            nodoDatiElem.AppendChild(tabNode);
            ((XmlElement)tabNode).SetAttribute("align", "left");
            
            XmlNode trNode = nodoDatiElem.OwnerDocument.CreateElement("tr");
            tabNode.AppendChild(trNode);
            XmlNode tdNode = nodoDatiElem.OwnerDocument.CreateElement("td");
            trNode.AppendChild(tdNode);
            tdNode.InnerText = "Dati trave legno";
            ((XmlElement)tdNode).SetAttribute("merge", "2");
            ((XmlElement)tdNode).SetAttribute("font", "bold");
            tdNode = nodoDatiElem.OwnerDocument.CreateElement("td");
            trNode.AppendChild(tdNode);

           
            tdNode = nodoDatiElem.OwnerDocument.CreateElement("td");
            trNode.AppendChild(tdNode);
            tdNode = nodoDatiElem.OwnerDocument.CreateElement("td");
            trNode.AppendChild(tdNode);

            tdNode.InnerText = "Carichi trave";
            ((XmlElement)tdNode).SetAttribute("merge", "2");
            ((XmlElement)tdNode).SetAttribute("font", "bold");

            tdNode = nodoDatiElem.OwnerDocument.CreateElement("td");
            trNode.AppendChild(tdNode);


            // The text box is rebuilt from scratch on each run. Printed quotas add the end z
            // offsets, disassamenti slots 2 and 5, together with delta_QuotaIn or delta_QuotaFin,
            // to the stored quotas.
            RTBtop.Text = "";
            RTBtop.Text = RTBtop.Text + "Trave legno numero: " + Nelem + " al piano " + trave_legno.piano + " / quota " + piano_slezionato + " m \n";
            RTBtop.Text = RTBtop.Text + "filo in. " + filoin + " | filo fin " + filofin + "\n";
            RTBtop.Text = RTBtop.Text + "quota in. " + (trave_legno.quoatIn + trave_legno.disassamenti[2]+delta_QuotaIn) + " | quota fin " + (trave_legno.quotaFin + trave_legno.disassamenti[5] + delta_QuotaFin) + "\n";
            RTBtop.Text = RTBtop.Text + "sezione rettangolare : " + B + " x " + H + "\n";
            RTBtop.Text = RTBtop.Text + "lunghezza trave " + XFin + " m \n";
          
            
            RTBtop.Text = RTBtop.Text + "classe materiale: " + trave_legno.legno.classe + "\n\n";
            RTBtop.Text += "-----------------------------------\n";
            RTBtop.Text += "CARICHI: \n";
            // Each load row prints its description and value with the load unit, the duration
            // label, and the psi factor. The duration label is found by parsing column 2 as an
            // index into Arr_durate_carico, so a non-integer or out-of-range index throws.
            for (int i = 0; i < trave_legno.AnalisiCarichi.Count; i++)
            {
                string[] param = trave_legno.AnalisiCarichi[i];
                msg = param[0] + " : " + param[1] + " " + UMpbKgCm + " | " +
                    trave_legno.Arr_durate_carico[int.Parse(param[2])] +" | " +
                    "psi : " + param[3];
                RTBtop.Text = RTBtop.Text + msg + "\n";
            }
            RTBtop.Text += "-----------------------------------\n";
            RTBtop.Text = RTBtop.Text + "TOT: " + xml_pbtot + " " + UMpbKgCm + "\n\r";
            RTBtop.Text += "-----------------------------------\n";

            //////riga 1
            trNode = nodoDatiElem.OwnerDocument.CreateElement("tr");
            // Rows 1 to 5 pair a fixed beam datum on the left with load rows 0 to 4 on the right.
            // When there are fewer loads, the right-hand cells stay empty.
            tabNode.AppendChild(trNode);
            
            msg = "";
            S2 = "";
            S1 = "";
            if (trave_legno.AnalisiCarichi.Count > 0)
            {
                msg = trave_legno.AnalisiCarichi[0][0] + " : ";
                // Only the first load is shown as value*factor, with the unit appended directly.
                // The following rows show value and unit separated by a space.
                S2 = trave_legno.AnalisiCarichi[0][1] + "*"+ trave_legno.AnalisiCarichi[0][3]+UMpbKgCm;
                S1 = trave_legno.Arr_durate_carico[int.Parse(trave_legno.AnalisiCarichi[0][2])];

            }
            string[] items1 = new string[] {"numero:", Nelem, "", msg, S2};
            foreach (string s in items1)
            {
                tdNode = nodoDatiElem.OwnerDocument.CreateElement("td");
                trNode.AppendChild(tdNode);
                tdNode.InnerText = s;
            }

            //riga2
            trNode = nodoDatiElem.OwnerDocument.CreateElement("tr");
            tabNode.AppendChild(trNode);
            msg = "";
            S1 = "";
            if (trave_legno.AnalisiCarichi.Count > 1)
            {
                msg = trave_legno.AnalisiCarichi[1][0] + " : ";
                S1 = trave_legno.AnalisiCarichi[1][1]+" "+UMpbKgCm;
            }
            string[] items2 = new string[] { "piano/quota:", trave_legno.piano + " / " + piano_slezionato+ " m", "", msg, S1} ;
            foreach (string s in items2)
            {
                tdNode = nodoDatiElem.OwnerDocument.CreateElement("td");
                trNode.AppendChild(tdNode);
                tdNode.InnerText = s;
            }


            //riga3
            trNode = nodoDatiElem.OwnerDocument.CreateElement("tr");
            tabNode.AppendChild(trNode);

            msg = "";
            S1 = "";
            if (trave_legno.AnalisiCarichi.Count > 2)
            {
                msg = trave_legno.AnalisiCarichi[2][0] + " : ";
                S1 = trave_legno.AnalisiCarichi[2][1] + " " + UMpbKgCm;
            }
            string[] items3 = new string[] { "fili in./fin:", filoin + " / " + filofin, "", msg, S1 };
            foreach (string s in items3)
            {
                tdNode = nodoDatiElem.OwnerDocument.CreateElement("td");
                trNode.AppendChild(tdNode);
                tdNode.InnerText = s;
            }


            //riga4
            trNode = nodoDatiElem.OwnerDocument.CreateElement("tr");
            tabNode.AppendChild(trNode);
            msg = "";
            S1 = "";
            if (trave_legno.AnalisiCarichi.Count > 3)
            {
                msg = trave_legno.AnalisiCarichi[3][0] + " : ";
                S1 = trave_legno.AnalisiCarichi[3][1] + " " + UMpbKgCm;
            }
            string[] items4 = new string[] { "quota in./fin:", xml_quotaIn + " / " + xml_quotaFin+" m", "", msg, S1 };
            foreach (string s in items4)
            {
                tdNode = nodoDatiElem.OwnerDocument.CreateElement("td");
                trNode.AppendChild(tdNode);
                tdNode.InnerText = s;
            }


            //riga5
            trNode = nodoDatiElem.OwnerDocument.CreateElement("tr");
            tabNode.AppendChild(trNode);
            msg = "";
            S1 = "";
            if (trave_legno.AnalisiCarichi.Count > 4)
            {
                msg = trave_legno.AnalisiCarichi[4][0] + " : ";
                S1 = trave_legno.AnalisiCarichi[4][1] + " " + UMpbKgCm;
            }
            // The section row prints the numeric b and h from trave_legno, labelled in mm.
            string[] items5 = new string[] { "sezione:", subfase + ": " + trave_legno.b.ToString() + " x " + trave_legno.h.ToString()+ " mm", "", msg, S1 };
            foreach (string s in items5)
            {
                tdNode = nodoDatiElem.OwnerDocument.CreateElement("td");
                trNode.AppendChild(tdNode);
                tdNode.InnerText = s;
            }


            // Loads beyond the fifth get rows of their own with the three left cells blank, so the
            // table grows with the load list.
            for (int i = 5; i < trave_legno.AnalisiCarichi.Count; i++)
            {
                trNode = nodoDatiElem.OwnerDocument.CreateElement("tr");
                tabNode.AppendChild(trNode);
                msg = trave_legno.AnalisiCarichi[i][0] + " : ";
                S1 = trave_legno.AnalisiCarichi[i][1] + " " + UMpbKgCm;
                string[] items6 = new string[] { "", "", "", msg, S1 };
                foreach (string s in items6)
                {
                    tdNode = nodoDatiElem.OwnerDocument.CreateElement("td");
                    trNode.AppendChild(tdNode);
                    tdNode.InnerText = s;
                }
            }


            ///riga6
            trNode = nodoDatiElem.OwnerDocument.CreateElement("tr");
            tabNode.AppendChild(trNode);
            // The totals row pairs the span with the rounded design load qd, not with a sum of the
            // listed values.
            string[] items7 = new string[] { "lunghezza:", XFin + " m", "", "TOTALE:", xml_pbtot + " " + UMpbKgCm };
            foreach (string s in items7)
            {
                tdNode = nodoDatiElem.OwnerDocument.CreateElement("td");
                trNode.AppendChild(tdNode);
                tdNode.InnerText = s;
            }


            //riga7
            trNode = nodoDatiElem.OwnerDocument.CreateElement("tr");
            tabNode.AppendChild(trNode);
            // The material title carries merge 5 and is followed by four empty cells, keeping the
            // row at five cells like the rows above.
            tdNode = nodoDatiElem.OwnerDocument.CreateElement("td");
            trNode.AppendChild(tdNode);
            tdNode.InnerText = "Dati materiale";
            ((XmlElement)tdNode).SetAttribute("merge", "5");
            ((XmlElement)tdNode).SetAttribute("font", "bold");
            tdNode = nodoDatiElem.OwnerDocument.CreateElement("td");
            trNode.AppendChild(tdNode);
            tdNode = nodoDatiElem.OwnerDocument.CreateElement("td");
            trNode.AppendChild(tdNode);
            tdNode = nodoDatiElem.OwnerDocument.CreateElement("td");
            trNode.AppendChild(tdNode);
            tdNode = nodoDatiElem.OwnerDocument.CreateElement("td");
            trNode.AppendChild(tdNode);

            //riga8
            trNode = nodoDatiElem.OwnerDocument.CreateElement("tr");
            tabNode.AppendChild(trNode);

            
            // Material rows pair class with kdef, the partial factor actually used with kMod, and
            // fmk with fvk. Strengths are labelled N/mm2 whatever the load unit.
            string[] items8 = new string[] { "classe legno", trave_legno.legno.classe, "", "kdef", trave_legno.legno.kdef.ToString() };
            foreach (string s in items8)
            {
                tdNode = nodoDatiElem.OwnerDocument.CreateElement("td");
                trNode.AppendChild(tdNode);
                tdNode.InnerText = s;
            }

            //riga9
            trNode = nodoDatiElem.OwnerDocument.CreateElement("tr");
            tabNode.AppendChild(trNode);
            string[] items9 = new string[] { "c. parz. mat.", trave_legno.legno.gm.ToString(), "", "kmod", trave_legno.legno.kMod.ToString() };
            foreach (string s in items9)
            {
                tdNode = nodoDatiElem.OwnerDocument.CreateElement("td");
                trNode.AppendChild(tdNode);
                tdNode.InnerText = s;
            }

            //riga10
            trNode = nodoDatiElem.OwnerDocument.CreateElement("tr");
            tabNode.AppendChild(trNode);

            string[] items10 = new string[] { "fmk", trave_legno.legno.fmk.ToString()+" N/mm2", "", "fvk", trave_legno.legno.fvk.ToString() + " N/mm2" };
            foreach (string s in items10)
            {
                tdNode = nodoDatiElem.OwnerDocument.CreateElement("td");
                trNode.AppendChild(tdNode);
                tdNode.InnerText = s;
            }

            //riga11
            trNode = nodoDatiElem.OwnerDocument.CreateElement("tr");
            tabNode.AppendChild(trNode);

            // A single cell with merge 100 opens the internal-forces section.
            tdNode = nodoDatiElem.OwnerDocument.CreateElement("td");
            trNode.AppendChild(tdNode);
            tdNode.InnerText = "Sollecitazioni (trave appoggiata agli estremi)";
            ((XmlElement)tdNode).SetAttribute("merge", "100");
            ((XmlElement)tdNode).SetAttribute("font", "bold");


            RTBtop.Text += "-----------------------------------\n";
            RTBtop.Text += "SOLLECITAZIONI (trave appoggiata agli estremi): \n";
            RTBtop.Text = RTBtop.Text + "M campata = " + Math.Round(Mm,2) + " " + sigla_uls + " (momento in campata)\n";
            RTBtop.Text = RTBtop.Text + "V app = " + Math.Round(V,2) + " " + sigla_taglio + " (taglio massimo agli appoggi)\n";
            RTBtop.Text += "-----------------------------------\n\r";
            RTBtop.Text += "-----------------------------------\n";
            RTBtop.Text += "VERIFICHE \n\n";

            // A check fails only when the stress strictly exceeds the design strength, so equality
            // counts as verified. The text, the message list and the table rows all follow this
            // rule.
            msg = "VERIFICATO";
            if (sigmaM_ver > sigmaM_d)
                msg = "NON VERIFICATO";
           
            RTBtop.Text = RTBtop.Text + "VERIFICA A FLESSIONE (pura) : " + msg + " \n";
            RTBtop.Text = RTBtop.Text + "sigmam : " + Math.Round(sigmaM_ver,2) + " " + sigla_tensioni + " \n";
            RTBtop.Text = RTBtop.Text + "fmd : " + Math.Round(sigmaM_d,2) + " " + sigla_tensioni + " \n\n";

            msg = "VERIFICATO";
            if (tau_ver > tau_d)
                msg = "NON VERIFICATO";

            RTBtop.Text = RTBtop.Text + "VERIFICA  A TAGLIO : " + msg + " \n";
            RTBtop.Text = RTBtop.Text + "tauv : " + Math.Round(tau_ver,2) + " " + sigla_tensioni + " \n";
            RTBtop.Text = RTBtop.Text + "fvd : " + Math.Round(tau_d,2) + " " + sigla_tensioni + " \n\n";
            
            //stampa dati utente
            trave_legno.Verifiche_msg.Clear();
            // Verifiche_msg is cleared and then refilled with msg_verifca entries in display
            // order. Three entries are marked level categ: material, bending results and shear
            // results. Each following entry carries its shown value with its unit in valore, and
            // the gammaM entry is tagged gammaM_legno.
            msg_verifca mr = new msg_verifca();
            mr.titolo = "param calcolo";
            mr.descrizione = "parametri di calcolo";
            trave_legno.Verifiche_msg.Add(mr);

            mr = new msg_verifca();
            mr.titolo = "instab. fles.";
            mr.descrizione = "verifica instabilità flessionale";
            mr.valore = "NO";
            trave_legno.Verifiche_msg.Add(mr);

            mr = new msg_verifca();
            mr.titolo = "Materiale";
            mr.descrizione = "caratteristicge materiale";
            mr.level = "categ";
            trave_legno.Verifiche_msg.Add(mr);

            mr = new msg_verifca();
            mr.titolo = "gammaM";
            mr.descrizione = "coeff. sicurezza materiale";
            mr.valore = trave_legno.legno.gm.ToString();
            mr.tag = "gammaM_legno";
            trave_legno.Verifiche_msg.Add(mr);

            mr = new msg_verifca();
            mr.titolo = "fmk";
            mr.descrizione = "resistenza caratteristica a flessione";
            // Characteristic and design strengths in the list are multiplied by 10 when the stress
            // label contains kg, the same display scaling used for the text verdicts.
            double R = trave_legno.legno.fmk;
            if (sigla_tensioni.ToLower().Contains("kg"))
                R = R * 10;
            mr.valore = (Math.Round(R, 2)).ToString() + " " + sigla_tensioni;
            trave_legno.Verifiche_msg.Add(mr);

            mr = new msg_verifca();
            mr.titolo = "fm,yd";
            mr.descrizione = "resistenza a flessione di progetto (fmk/gm*kmod)";
            R = trave_legno.legno.fmk * trave_legno.legno.kMod / trave_legno.legno.gm;
            if (sigla_tensioni.ToLower().Contains("kg"))
                R = R * 10;
            mr.valore = (Math.Round(R,2)).ToString() + " " + sigla_tensioni;
            trave_legno.Verifiche_msg.Add(mr);

            mr = new msg_verifca();
            mr.titolo = "fvk";
            mr.descrizione = "resistenza caratteristica a taglio";
            R = trave_legno.legno.fvk;
            if (sigla_tensioni.ToLower().Contains("kg"))
                R = R * 10;
            mr.valore = (Math.Round(R, 2)).ToString() + " " + sigla_tensioni;
            trave_legno.Verifiche_msg.Add(mr);

            mr = new msg_verifca();
            mr.titolo = "fvd";
            mr.descrizione = "resistenza a taglio di progetto (fvk/gm*kmod)";
            R = trave_legno.legno.fvk * trave_legno.legno.kMod / trave_legno.legno.gm;
            if (sigla_tensioni.ToLower().Contains("kg"))
                R = R *10;
            mr.valore = (Math.Round(R,2)).ToString() + " " + sigla_tensioni;
            trave_legno.Verifiche_msg.Add(mr);

            mr = new msg_verifca();
            mr.titolo = "Verifica a flessione";
            mr.descrizione = "risultati verifica a flessione";
            mr.level = "categ";
            trave_legno.Verifiche_msg.Add(mr);

            mr = new msg_verifca();
            mr.titolo = "M camp";
            mr.descrizione = "Momento in campata (trave appoggiata agli estremi)";
            mr.valore = Math.Round(Mm, 2).ToString() + " " + sigla_uls;
            trave_legno.Verifiche_msg.Add(mr);

            // The bending verdict for the list compares fmd with sigmaM before any display
            // scaling. The same msg text is then stored in the status entry after the two value
            // entries.
            R = trave_legno.legno.fmk * trave_legno.legno.kMod / trave_legno.legno.gm;
            msg = "VERIFICATO";
            if (R < sigmaM)
                msg = "NON VERIFICATO";
            mr = new msg_verifca();
            mr.titolo = "sigma m,y";
            mr.descrizione = "tensione massima per flessione";
            R = sigmaM;
            if (sigla_tensioni.Contains("kg"))
                R = 10 * sigmaM;
            mr.valore = Math.Round(R, 2).ToString() + " " + sigla_tensioni;
            trave_legno.Verifiche_msg.Add(mr);

            mr = new msg_verifca();
            mr.titolo = "fm,yd";
            mr.descrizione = "resistenza a flessione di progetto (fmk/gm*kmod)";
            R = trave_legno.legno.fmk * trave_legno.legno.kMod / trave_legno.legno.gm;
            if (sigla_tensioni.Contains("kg"))
                R = 10 * R;
            mr.valore = (Math.Round(R, 2)).ToString() + " " + sigla_tensioni;
            trave_legno.Verifiche_msg.Add(mr);

            mr = new msg_verifca();
            mr.titolo = "status";
            mr.descrizione = "esito della verifica";
            mr.valore = msg;
            trave_legno.Verifiche_msg.Add(mr);

            mr = new msg_verifca();
            mr.titolo = "Verifica a taglio";
            mr.descrizione = "risultati verifica a taglio";
            mr.level = "categ";
            trave_legno.Verifiche_msg.Add(mr);

            mr = new msg_verifca();
            mr.titolo = "Vmax";
            mr.descrizione = "Taglio massimo agli estremi";
            // Vmax is rounded to whole units, unlike the two-decimal values in the text box and
            // the table.
            mr.valore = Math.Round(V, 0).ToString() + " " + sigla_taglio;
            trave_legno.Verifiche_msg.Add(mr);

            mr = new msg_verifca();
            mr.titolo = "tau";
            mr.descrizione = "tensione massima per taglio";
            // The shear verdict is decided before R is reused for the displayed stress, and it is
            // carried to the final status entry.
            R = trave_legno.legno.fvk * trave_legno.legno.kMod / trave_legno.legno.gm;
            msg = "NON VERIFICATO";
            if (tau <= R)
                msg = "VERIFICATO";
            R = tau;
            if (sigla_tensioni.ToLower().Contains("kg"))
                R = 10 * tau;
            mr.valore = Math.Round(R, 2).ToString() + " " + sigla_tensioni;
            trave_legno.Verifiche_msg.Add(mr);

            mr = new msg_verifca();
            mr.titolo = "fvd";
            mr.descrizione = "resistenza a taglio di progetto (fvk/gm*kmod)";
            R = trave_legno.legno.fvk * trave_legno.legno.kMod / trave_legno.legno.gm;
            if (sigla_tensioni.ToLower().Contains("kg"))
                R = 10 * R;
            mr.valore = (Math.Round(R, 2)).ToString() + " " + sigla_tensioni;
            trave_legno.Verifiche_msg.Add(mr);

            mr = new msg_verifca();
            mr.titolo = "status verifica";
            mr.descrizione = "status verifica";
            mr.valore = msg;
            trave_legno.Verifiche_msg.Add(mr);

            //riga12
            trNode = nodoDatiElem.OwnerDocument.CreateElement("tr");
            // Rows 12 to 14 list support moment, midspan moment and support shear in three cells
            // each, with merge 100 set on the last cell of each row.
            tabNode.AppendChild(trNode);
            string[] items11 = new string[] { "M appoggio:", System.Math.Round(Ma, 2).ToString() + " " + sigla_uls, "(momento alle estremità)" };
            foreach (string s in items11)
            {
                tdNode = nodoDatiElem.OwnerDocument.CreateElement("td");
                trNode.AppendChild(tdNode);
                tdNode.InnerText = s;
            }
            ((XmlElement)tdNode).SetAttribute("merge", "100");

            //riga 13
            trNode = nodoDatiElem.OwnerDocument.CreateElement("tr");
            tabNode.AppendChild(trNode);
            string[] items12 = new string[] { "M campata:", System.Math.Round(Mm, 2).ToString() + " " + sigla_uls, "(momento in campata)" };
            foreach (string s in items12)
            {
                tdNode = nodoDatiElem.OwnerDocument.CreateElement("td");
                trNode.AppendChild(tdNode);
                tdNode.InnerText = s;
            }
            ((XmlElement)tdNode).SetAttribute("merge", "100");

            //riga14
            trNode = nodoDatiElem.OwnerDocument.CreateElement("tr");
            tabNode.AppendChild(trNode);
            string[] items13 = new string[] { "V appoggio:", System.Math.Round(V, 2).ToString() + " " + sigla_taglio, "(taglio massimo alle estremità)" };
            foreach (string s in items13)
            {
                tdNode = nodoDatiElem.OwnerDocument.CreateElement("td");
                trNode.AppendChild(tdNode);
                tdNode.InnerText = s;
            }
            ((XmlElement)tdNode).SetAttribute("merge", "100");

            //riga15
            trNode = nodoDatiElem.OwnerDocument.CreateElement("tr");
            tabNode.AppendChild(trNode);
             // An empty row with a single merged cell separates the internal forces from the
             // checks.
             tdNode = nodoDatiElem.OwnerDocument.CreateElement("td");
                trNode.AppendChild(tdNode);
            ((XmlElement)tdNode).SetAttribute("merge", "100");

            //riga16
            trNode = nodoDatiElem.OwnerDocument.CreateElement("tr");
            tabNode.AppendChild(trNode);
            tdNode = nodoDatiElem.OwnerDocument.CreateElement("td");
            trNode.AppendChild(tdNode);
            tdNode.InnerText = "VERIFICHE";
            ((XmlElement)tdNode).SetAttribute("merge", "100");
            ((XmlElement)tdNode).SetAttribute("font", "bold");

            //riga17
            trNode = nodoDatiElem.OwnerDocument.CreateElement("tr");
            // The verification rows use six cells. Bending takes columns 1 and 2, shear columns 4
            // and 5, and columns 3 and 6 stay empty.
            tabNode.AppendChild(trNode);
            tdNode = nodoDatiElem.OwnerDocument.CreateElement("td");
            trNode.AppendChild(tdNode);
            tdNode.InnerText = "Verifica a flessione (pura)";
            ((XmlElement)tdNode).SetAttribute("merge", "2");
            ((XmlElement)tdNode).SetAttribute("font", "bold");
            tdNode = nodoDatiElem.OwnerDocument.CreateElement("td");
            trNode.AppendChild(tdNode);
            tdNode = nodoDatiElem.OwnerDocument.CreateElement("td");
            trNode.AppendChild(tdNode);
            tdNode = nodoDatiElem.OwnerDocument.CreateElement("td");
            trNode.AppendChild(tdNode);
            tdNode.InnerText = "Verifica a taglio";
            ((XmlElement)tdNode).SetAttribute("merge", "2");
            ((XmlElement)tdNode).SetAttribute("font", "bold");
            tdNode = nodoDatiElem.OwnerDocument.CreateElement("td");
            trNode.AppendChild(tdNode);
            tdNode = nodoDatiElem.OwnerDocument.CreateElement("td");
            trNode.AppendChild(tdNode);

            //riga18
            trNode = nodoDatiElem.OwnerDocument.CreateElement("tr");
            tabNode.AppendChild(trNode);
            // Each value cell gets its text before being appended, which leaves the layout
            // unchanged; the next two rows follow the same six-cell pattern for design strengths
            // and verdicts.
            tdNode = nodoDatiElem.OwnerDocument.CreateElement("td");
            trNode.AppendChild(tdNode);
            tdNode.InnerText = "sigma m";
            tdNode = nodoDatiElem.OwnerDocument.CreateElement("td");
            tdNode.InnerText = System.Math.Round(sigmaM_ver,2)+ " " + sigla_tensioni;
            trNode.AppendChild(tdNode);
            tdNode = nodoDatiElem.OwnerDocument.CreateElement("td");
            trNode.AppendChild(tdNode);
            tdNode = nodoDatiElem.OwnerDocument.CreateElement("td");
            trNode.AppendChild(tdNode);
            tdNode.InnerText = "tau v";
            tdNode = nodoDatiElem.OwnerDocument.CreateElement("td");
            tdNode.InnerText = System.Math.Round(tau_ver,2)+ " " + sigla_tensioni;
            trNode.AppendChild(tdNode);
            tdNode = nodoDatiElem.OwnerDocument.CreateElement("td");
            trNode.AppendChild(tdNode);

            //riga19
            trNode = nodoDatiElem.OwnerDocument.CreateElement("tr");
            tabNode.AppendChild(trNode);
            tdNode = nodoDatiElem.OwnerDocument.CreateElement("td");
            trNode.AppendChild(tdNode);
            tdNode.InnerText = "fmd";
            tdNode = nodoDatiElem.OwnerDocument.CreateElement("td");
                       tdNode.InnerText = System.Math.Round(sigmaM_d,2)+ " " + sigla_tensioni;
            trNode.AppendChild(tdNode);
            tdNode = nodoDatiElem.OwnerDocument.CreateElement("td");
            trNode.AppendChild(tdNode);
            tdNode = nodoDatiElem.OwnerDocument.CreateElement("td");
            trNode.AppendChild(tdNode);
            tdNode.InnerText = "fvd";
            tdNode = nodoDatiElem.OwnerDocument.CreateElement("td");
            tdNode.InnerText = System.Math.Round(tau_d,2)+ " " + sigla_tensioni;
            trNode.AppendChild(tdNode);
            tdNode = nodoDatiElem.OwnerDocument.CreateElement("td");
            trNode.AppendChild(tdNode);

            //riga20
            trNode = nodoDatiElem.OwnerDocument.CreateElement("tr");
            tabNode.AppendChild(trNode);
            tdNode = nodoDatiElem.OwnerDocument.CreateElement("td");
            trNode.AppendChild(tdNode);
            tdNode.InnerText = "";
            tdNode = nodoDatiElem.OwnerDocument.CreateElement("td");
            msg = "VERIFICATO";
            if (sigmaM_d < sigmaM_ver)
                msg = "NON VERIFICATO";
            tdNode.InnerText = msg;
            trNode.AppendChild(tdNode);
            tdNode = nodoDatiElem.OwnerDocument.CreateElement("td");
            trNode.AppendChild(tdNode);
            tdNode = nodoDatiElem.OwnerDocument.CreateElement("td");
            trNode.AppendChild(tdNode);
            tdNode.InnerText = "";
            tdNode = nodoDatiElem.OwnerDocument.CreateElement("td");
            msg = "VERIFICATO";
            if (tau_d < tau_ver)
                msg = "NON VERIFICATO";
            tdNode.InnerText = msg;
            trNode.AppendChild(tdNode);
            trNode.AppendChild(tdNode);
            tdNode = nodoDatiElem.OwnerDocument.CreateElement("td");
            trNode.AppendChild(tdNode);

            //salvataggio
            nodoDatiElem.OwnerDocument.Save(Filexml102_temp);


            // The whole owner document of the report node is saved to Filexml102_temp before the
            // results are copied back. Setting trave_legno.numero means the next call through the
            // parameterless overload skips the XML lookup and recomputes from these stored values.
            trave_legno.numero = Nelem;
            trave_legno.piano = piano;
            trave_legno.FiloIn = filoin;
            trave_legno.FiloFin = filofin;
            trave_legno.b = B;
            trave_legno.h = H;
            trave_legno.L = XFin;
            trave_legno.Ma = Ma;
            trave_legno.Mm = Mm;
            // q keeps the rounded total followed by the unit, such as 188 daN/m.
            trave_legno.q = xml_pbtot + " " + UMpbKgCm;
            trave_legno.V = V;

            // Drawing is called only after the results have been copied back onto trave_legno.
            disegna_trave_legno_acciaio();

            statusLabel1.Text = "";
            
            // The CDS tabulation search runs only when the checkbox is ticked.
            if(chkTabulato.Checked)
                cerca_tabCDS_trave_legno();

            // butTabCDS, hidden at the start, is shown again only on this completed path; any
            // early return leaves it hidden.
            butTabCDS.Visible = true;

            return (Err);
        }
        
    }
        }
