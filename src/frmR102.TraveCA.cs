/*
 * Finds one reinforced-concrete beam in the CDS input XML and runs a simplified bending and shear
 * check on it. The beam is found either by floor and beam number ("impalcati") or by spatial
 * member number ("spaziale"). The method collects the beam's attributes, its two end points, its
 * loads, its section and its material criteria from sections under the document's last child node.
 * On each missing or invalid piece it shows a MessageBox and returns early. From span and load it
 * derives fixed-end moments and shear, steel areas, bar counts and stirrup spacing, then writes
 * them to RTBtop, to a table rebuilt under the temp node "dati_elemento" and saved to
 * Filexml102_temp, and to trave_ca, before calling the drawing and, optionally, the CDS table
 * search. trave_ca.AnalisiCarichi and trave_ca.classe_cls carry over between calls and change how
 * a later call behaves.
 */
using System.Windows.Forms;

namespace briraDor
{
    public partial class frmR102 : Form
    {
        private bool cerca_trave_ca(string piano, string Nelem)
        {
            // The CDS input document is loaded again on every call, so each search reads the
            // current content of FileCDSxml_input.
            System.Xml.XmlDocument docCDSinput = new System.Xml.XmlDocument();
            System.Xml.XmlNodeList nodeList;

            System.Xml.XmlNode node;
            System.Xml.XmlNode node1;
            System.Xml.XmlNode node2;
            System.Xml.XmlNode nodeTemp;
            bool ret = false;
            // The status text is set and butTabCDS is hidden for the whole search. Only the
            // successful path at the end clears the label and shows the button again, so any early
            // return leaves the button hidden and the label set.
            statusLabel1.Text = "cerca trave c.a. ...";
            butTabCDS.Visible = false;

            string msg;
            int i = 0;
            System.Xml.XmlNode np;

            string valore;
            string stringa;
            string valoreRef;
            double vald;
            System.Xml.XmlNode xnodes;
            string base_in, magnone_in;
            string Magr;
            double quotaMin = 0;
            // qq is reassigned to each load row while summing. iniz and fine hold X, Y and Z of
            // the start and end point, and together they give the beam length.
            string[] qq = new string[3];
            double[] iniz = new double[3];
            double[] fine = new double[3];
            double passo1;
            string Pann, Tamp, Ball, Espl, Tot, grandezza;
            double pp;
            // Each load row has the form {description, value, ""}. The self-weight row starts with
            // an empty value so that the computed self-weight can be written into it later.
            string[] carico = new string[3] { "peso proprio", "", "" };
            string @base, altezza;

            // FileCDSxml_input must name an existing file. Without it the method stops before
            // reading anything or touching trave_ca.
            if (System.IO.File.Exists(FileCDSxml_input) == false)
            {
                msg = "Attenzione! non è stato caricato il file dei dati di input CDS";
                MessageBox.Show(msg);
                return ret;
            }
            // XmlDocument.Load throws on a file that is not well-formed XML, and no exception
            // handling wraps the call here.
            docCDSinput.Load(FileCDSxml_input);
            if (docCDSinput.ChildNodes.Count < 1)
            {
                msg = "Attenzione! Non sono stati letti i dati di input CDS. \n Ricarica la relazione CDS";
                MessageBox.Show(msg);
                return ret;
            }
            // The last top-level child is taken as the data root, which skips an XML declaration
            // or leading comments placed before it. Every later XPath is relative to this node.
            node = docCDSinput.ChildNodes[docCDSinput.ChildNodes.Count - 1];

            // The textbox values are only defaults. The beam's fil_in/filo_in and fil_fin/filo_fin
            // attributes overwrite them further down, and the final values are stored on trave_ca
            // again at the end.
            string filoIn = txt_filoIn.Text;
            string filoFin = txt_filoFin.Text;
            string ss = "";
            string percorso = "";

            trave_ca.FiloFin = filoFin;
            trave_ca.FiloIn = filoIn;

            // The mode in tipo_input decides which inputs are mandatory: impalcati needs both
            // floor and element number, while spaziale needs only the element number.
            if (tipo_input == "impalcati")
            {
                if (piano.Trim() == "" || Nelem == "")
                {
                    msg = "Attenzione! indicare piano e numero dell'elemento";
                    MessageBox.Show(msg);
                    return ret;
                }
            }
            if (tipo_input == "spaziale")
            {
                if (Nelem == "")
                {
                    msg = "Attenzione! indicare il numero dell'elemento";
                    MessageBox.Show(msg);
                    return ret;
                }
            }
            double quota = 0;
            string quotaSTR = "";
            ss = "";
            // A floor number is turned into its height through QUOTE_PIANI. ss keeps the raw
            // height text for messages and report headings, quota keeps its numeric value, and
            // quotaSTR keeps a normalised form used to address TRAVI_CA.
            if (piano != "")
            {
                node1 = node.SelectSingleNode("QUOTE_PIANI");
                if (node1 == null)
                {
                    msg = "Nella stampa dei dati di Input CDS manca le stampa delle quote/piani. Impossibile procedere con la ricerca.";
                    MessageBox.Show(msg);
                    return ret;
                }
                // The floor must exist and carry an @h attribute. A missing floor and a missing
                // height each stop the search with their own message.
                node2 = node1.SelectSingleNode("quota[@numero='" + piano + "']");
                if (node2 == null)
                {
                    msg = "Piano " + piano + " non trovato. Impossibile procedere con la ricerca.";
                    MessageBox.Show(msg);
                    return ret;
                }
                if (node2.Attributes.GetNamedItem("h") != null)
                    ss = node2.Attributes.GetNamedItem("h").Value;
                else
                {
                    msg = "Quota piano " + piano + " non trovata. Impossibile procedere con la ricerca.";
                    MessageBox.Show(msg);
                    return ret;
                }
                quota = func_converti_string_to_db(ss);
                // The comma is turned into a point so the text can match the @quota attribute of
                // TRAVI_CA, which the impalcati path compares as text.
                quotaSTR = ss.Replace(",", ".");
                i = 0;
                // Each pass drops one trailing '0'. Once a trailing '.' appears it is removed too,
                // and i is set to 100 to end the loop, so at most five characters go. Example:
                // "6,00" becomes "6.00", then "6.0", then "6." and finally "6"; "3,50" becomes
                // "3.5" and stays so.
                for (; i < 5; i++)
                {
                    if (quotaSTR.EndsWith("0")) quotaSTR = quotaSTR.Substring(0, quotaSTR.Length - 1);
                    if (quotaSTR.EndsWith("."))
                    {
                        quotaSTR = quotaSTR.Substring(0, quotaSTR.Length - 1);
                        i = 100;
                    }
                }
            }

            // recupera dati elemento
            // ----------------------

            percorso = "";
            // A non-blank floor combo forces impalcati mode here, after the mandatory-input checks
            // above have already run for the previous mode.
            if (cboPiani.Text.Trim() != "") tipo_input = "impalcati";
            if (tipo_input == "" && cboPiani.Text.Trim() != null) tipo_input = "impalcati";
            if (tipo_input == "" && cboPiani.Text.Trim() == null) tipo_input = "spaziale";

            // tavole cds
            // ----------
            if (tipo_input == "impalcati") percorso = "TRAVI_CA[@quota='" + quotaSTR + "']";
            // In impalcati mode the floor's TRAVI_CA block is found by its @quota, and the beam
            // inside it is found next. In spaziale mode the member itself is found directly under
            // DATI_ASTE_SPAZIALI.
            if (tipo_input == "spaziale") percorso = "DATI_ASTE_SPAZIALI/asta[@numero='" + Nelem.Trim() + "']";

            node1 = node.SelectSingleNode(percorso);
            // The failure message names floor and height in impalcati mode and the member number
            // in spaziale mode.
            if (node1 == null)
            {
                msg = "Non è stata trovata nessuna trave in c.a. al piano " + piano + " / quota " + ss + "\n";
                if (tipo_input == "spaziale") msg = "Non è stata trovata l'asta " + Nelem + " nelle stampe di input (dati aste spaziali)";
                MessageBox.Show(msg);
                return ret;
            }
            // unità di misura --------------------
            grandezza = "";
            // The unit string found on this node, kept in grandezza, later scales the self-weight
            // and is reshaped into the moment, force and stress labels. An absent attribute leaves
            // it empty, so no scaling happens and the labels carry no unit.
            if (node1.Attributes.GetNamedItem("UM") != null)
                grandezza = node1.Attributes.GetNamedItem("UM").Value;

            // nodeTemp becomes the single beam element in both modes: the @Trav child of the floor
            // block for impalcati, or the member node itself for spaziale.
            nodeTemp = node1;
            if (tipo_input == "impalcati")
                nodeTemp = node1.SelectSingleNode("trave[@Trav='" + Nelem + "']");

            if (nodeTemp == null)
            {
                msg = "Non è presente nessuna trave in c.a. numero " + Nelem + " al piano " + piano + " / quota " + ss + "\n";
                if (tipo_input == "spaziale") msg = "Non è stata trovata l'asta " + Nelem + " nelle stampe di input (dati aste spaziali)";
                MessageBox.Show(msg);
                return ret;
            }

            // Offsets are read into disassamenti slots 0, 1, 3 and 4, each divided by 100. The
            // dx_in/dy_in/dx_fin/dy_fin names are read after Dxi/Dyi/Dxf/Dyf, so when both
            // spellings exist the second one wins. A missing attribute leaves the slot with
            // whatever trave_ca already held.
            if (nodeTemp.Attributes.GetNamedItem("Dxi") != null)
                trave_ca.disassamenti[0] = func_converti_string_to_db(nodeTemp.Attributes.GetNamedItem("Dxi").Value) / 100;
            if (nodeTemp.Attributes.GetNamedItem("Dyi") != null)
                trave_ca.disassamenti[1] = func_converti_string_to_db(nodeTemp.Attributes.GetNamedItem("Dyi").Value) / 100;
            if (nodeTemp.Attributes.GetNamedItem("Dxf") != null)
                trave_ca.disassamenti[3] = func_converti_string_to_db(nodeTemp.Attributes.GetNamedItem("Dxf").Value) / 100;
            if (nodeTemp.Attributes.GetNamedItem("Dyf") != null)
                trave_ca.disassamenti[4] = func_converti_string_to_db(nodeTemp.Attributes.GetNamedItem("Dyf").Value) / 100;


            if (nodeTemp.Attributes.GetNamedItem("dx_in") != null)
                trave_ca.disassamenti[0] = func_converti_string_to_db(nodeTemp.Attributes.GetNamedItem("dx_in").Value) / 100;
            if (nodeTemp.Attributes.GetNamedItem("dy_in") != null)
                trave_ca.disassamenti[1] = func_converti_string_to_db(nodeTemp.Attributes.GetNamedItem("dy_in").Value) / 100;
            if (nodeTemp.Attributes.GetNamedItem("dx_fin") != null)
                trave_ca.disassamenti[3] = func_converti_string_to_db(nodeTemp.Attributes.GetNamedItem("dx_fin").Value) / 100;
            if (nodeTemp.Attributes.GetNamedItem("dy_fin") != null)
                trave_ca.disassamenti[4] = func_converti_string_to_db(nodeTemp.Attributes.GetNamedItem("dy_fin").Value) / 100;


            if (nodeTemp.Attributes.GetNamedItem("crit_geo") != null)
                trave_ca.crit_geo = nodeTemp.Attributes.GetNamedItem("crit_geo").Value;

            if (nodeTemp.Attributes.GetNamedItem("Tipo_Elemento") != null)
                trave_ca.tipo_elemento = nodeTemp.Attributes.GetNamedItem("Tipo_Elemento").Value;


            // trave ca

            string Nsezione = "";
            string numNodoIn = "";
            string numNodoFin = "";
            string Qin = "";
            string Qfin = "";
            string crit_prog = "";
            string Magrone = "";

            // The section locals are reset so that the section fallback further down sees only
            // values from this beam.
            base_in = "";
            magnone_in = "";
            Magr = "";
            @base = "";
            altezza = "";


            // Each datum has two possible attribute spellings, and the one read later wins. For
            // the criterion, "crit_prog" overrides "Cr", which overrides "Crit". An attribute that
            // is absent keeps the earlier value, such as the textbox filo.
            if (nodeTemp.Attributes.GetNamedItem("fil_in") != null) filoIn = nodeTemp.Attributes.GetNamedItem("fil_in").Value;
            if (nodeTemp.Attributes.GetNamedItem("fil_fin") != null) filoFin = nodeTemp.Attributes.GetNamedItem("fil_fin").Value;
            if (nodeTemp.Attributes.GetNamedItem("Q_in") != null) Qin = nodeTemp.Attributes.GetNamedItem("Q_in").Value;
            if (nodeTemp.Attributes.GetNamedItem("Qfin") != null) Qfin = nodeTemp.Attributes.GetNamedItem("Qfin").Value;
            if (nodeTemp.Attributes.GetNamedItem("Sez") != null) Nsezione = nodeTemp.Attributes.GetNamedItem("Sez").Value;
            if (nodeTemp.Attributes.GetNamedItem("sez_b") != null) base_in = nodeTemp.Attributes.GetNamedItem("sez_b").Value;
            if (nodeTemp.Attributes.GetNamedItem("sez_h") != null) magnone_in = nodeTemp.Attributes.GetNamedItem("sez_h").Value;
            if (nodeTemp.Attributes.GetNamedItem("Crit") != null) crit_prog = nodeTemp.Attributes.GetNamedItem("Crit").Value;
            if (nodeTemp.Attributes.GetNamedItem("Cr") != null) crit_prog = nodeTemp.Attributes.GetNamedItem("Cr").Value;
            if (nodeTemp.Attributes.GetNamedItem("nodo_in") != null) numNodoIn = nodeTemp.Attributes.GetNamedItem("nodo_in").Value;
            if (nodeTemp.Attributes.GetNamedItem("nodo_fin") != null) numNodoFin = nodeTemp.Attributes.GetNamedItem("nodo_fin").Value;

            if (nodeTemp.Attributes.GetNamedItem("filo_in") != null) filoIn = nodeTemp.Attributes.GetNamedItem("filo_in").Value;
            if (nodeTemp.Attributes.GetNamedItem("filo_fin") != null) filoFin = nodeTemp.Attributes.GetNamedItem("filo_fin").Value;
            if (nodeTemp.Attributes.GetNamedItem("Qiniz") != null) Qin = nodeTemp.Attributes.GetNamedItem("Qiniz").Value;
            if (nodeTemp.Attributes.GetNamedItem("Qfin") != null) Qfin = nodeTemp.Attributes.GetNamedItem("Qfin").Value;
            if (nodeTemp.Attributes.GetNamedItem("crit_prog") != null) crit_prog = nodeTemp.Attributes.GetNamedItem("crit_prog").Value;
            if (nodeTemp.Attributes.GetNamedItem("Magr") != null) Magrone = nodeTemp.Attributes.GetNamedItem("Magr").Value;

            msg = "";
            // Sigla_Sezione, when present, must contain "Rett." (case-sensitive), otherwise the
            // search stops. The rest of the text is split on 'x' into base and height, overriding
            // sez_b/sez_h. Example: "Rett. 30 x 50" gives base_in "30" and magnone_in "50" because
            // each part is trimmed, while an uppercase "X" leaves a single part and stops the
            // search.
            if (nodeTemp.Attributes.GetNamedItem("Sigla_Sezione") != null) msg = nodeTemp.Attributes.GetNamedItem("Sigla_Sezione").Value;
            if (msg != "" && !msg.Contains("Rett."))
            {
                msg = "Attenzione! l'asta " + Nelem + " non è una sezione rettangolare in c.a.\n";
                MessageBox.Show(msg);
                return ret;
            }
            if (msg != "")
            {
                msg = msg.Replace("Rett.", "").Trim();
                if (msg.Split('x').Length < 2)
                {
                    msg = "Attenzione! I dati della sezione non sono corretti.\n";
                    MessageBox.Show(msg);
                    return ret;
                }
                base_in = msg.Split('x')[0].Trim();
                magnone_in = msg.Split('x')[1].Trim();
            }


            // Section number, both levels and both filo values must all be non-empty before
            // coordinates are looked up. This holds in spaziale mode too, even though that mode
            // locates the ends by node number.
            if (Nsezione == "" || Qin == "" || filoIn == "" || filoFin == "" || Qfin == "")
            {
                msg = "Impossibile determinare la geometria della trave. Verificare i dati di stampa";
                return ret;
            }
            // The end levels are stored as numbers on trave_ca. The report later prints them
            // together with disassamenti slots 2 and 5.
            trave_ca.quoatIn = clFunctionGen.func_converti_string_to_db(Qin);
            trave_ca.quotaFin = clFunctionGen.func_converti_string_to_db(Qfin);


            quotaMin = 0;
            iniz = new double[3];
            fine = new double[3];


            // --------------------------------------
            percorso = "FILI_FISSI/filofisso[@numero='" + filoIn + "']";
            // The start point comes from FILI_FISSI by filo number in impalcati mode, and from
            // NODI_SPAZIALE by nodo_in in spaziale mode. numNodoIn stays empty when the member has
            // no nodo_in, and then no node matches.
            if (tipo_input == "spaziale") percorso = "NODI_SPAZIALE/nodo[@numero='" + numNodoIn + "']";
            node1 = node.SelectSingleNode(percorso);
            if (node1 == null)
            {
                msg = "Impossibile determinare le coordinate dei fili fissi \n";
                msg += "Assicurarsi di aver stampato la tabella dei Fili Fissi in stampe Input CDS";
                if (tipo_input == "spaziale") msg = "Impossibile determinare le coordinate dei nodi.\n Assicurarsi di aver stampato la tabella dei nodi spaziali (Stampe input)";
                MessageBox.Show(msg);
                return ret;
            }
            msg = "";
            // X and Y must both be present and non-empty. quotaMin serves only as a scratch holder
            // for each parsed coordinate.
            if (node1.Attributes.GetNamedItem("X") != null) msg = node1.Attributes.GetNamedItem("X").Value;
            if (msg == "")
            {
                msg = "Impossibile determinare le coordinate dei filo fisso " + filoIn + " \n";
                msg += "Assicurarsi di aver stampato la tabella dei Fili Fissi in stampe Input CDS";
                if (tipo_input == "spaziale") msg = "Impossibile determinare le coordinate dei nodi.\n Assicurarsi di aver stampato la tabella dei nodi spaziali (Stampe input)";
                MessageBox.Show(msg);
                return ret;
            }
            quotaMin = func_converti_string_to_db(msg);
            iniz[0] = quotaMin;

            msg = "";
            if (node1.Attributes.GetNamedItem("Y") != null) msg = node1.Attributes.GetNamedItem("Y").Value;
            if (msg == "")
            {
                msg = "Impossibile determinare le coordinate dei filo fisso " + filoIn + " \n";
                msg += "Assicurarsi di aver stampato la tabella dei Fili Fissi in stampe Input CDS";
                if (tipo_input == "spaziale") msg = "Impossibile determinare le coordinate dei nodi.\n Assicurarsi di aver stampato la tabella dei nodi spaziali (Stampe input)";
                MessageBox.Show(msg);
                return ret;
            }
            quotaMin = func_converti_string_to_db(msg);
            iniz[1] = quotaMin;

            // Only X and Y are read from FILI_FISSI, so in impalcati mode the start Z is the
            // beam's start level Qin. Spatial nodes must supply their own Z, which replaces it.
            iniz[2] = func_converti_string_to_db(Qin);
            if (tipo_input == "spaziale")
            {
                msg = "";
                if (node1.Attributes.GetNamedItem("Z") != null) msg = node1.Attributes.GetNamedItem("Z").Value;
                if (msg == "")
                {
                    msg = "Impossibile determinare le coordinate dei nodi.\n Assicurarsi di aver stampato la tabella dei nodi spaziali (Stampe input)";
                    MessageBox.Show(msg);
                    return ret;
                }
                quotaMin = func_converti_string_to_db(msg);
                iniz[2] = quotaMin;
            }

            // The end point repeats the same lookups with filoFin or nodo_fin, and takes Z from
            // Qfin in impalcati mode.
            percorso = "FILI_FISSI/filofisso[@numero='" + filoFin + "']";
            if (tipo_input == "spaziale") percorso = "NODI_SPAZIALE/nodo[@numero='" + numNodoFin + "']";
            node1 = node.SelectSingleNode(percorso);
            if (node1 == null)
            {
                msg = "Impossibile determinare le coordinate dei fili fissi \n";
                msg += "Assicurarsi di aver stampato la tabella dei Fili Fissi in stampe Input CDS";
                msg = "Impossibile determinare le coordinate dei nodi.\n Assicurarsi di aver stampato la tabella dei nodi spaziali (Stampe input)";
                MessageBox.Show(msg);
                return ret;
            }
            msg = "";
            if (node1.Attributes.GetNamedItem("X") != null) msg = node1.Attributes.GetNamedItem("X").Value;
            if (msg == "")
            {
                msg = "Impossibile determinare le coordinate dei filo fisso " + filoFin + " \n";
                msg += "Assicurarsi di aver stampato la tabella dei Fili Fissi in stampe Input CDS";
                msg = "Impossibile determinare le coordinate dei nodi.\n Assicurarsi di aver stampato la tabella dei nodi spaziali (Stampe input)";
                MessageBox.Show(msg);
                return ret;
            }
            quotaMin = func_converti_string_to_db(msg);
            fine[0] = quotaMin;

            msg = "";
            if (node1.Attributes.GetNamedItem("Y") != null) msg = node1.Attributes.GetNamedItem("Y").Value;
            if (msg == "")
            {
                msg = "Impossibile determinare le coordinate dei filo fisso " + filoFin + " \n";
                msg += "Assicurarsi di aver stampato la tabella dei Fili Fissi in stampe Input CDS";
                msg = "Impossibile determinare le coordinate dei nodi.\n Assicurarsi di aver stampato la tabella dei nodi spaziali (Stampe input)";
                MessageBox.Show(msg);
                return ret;
            }
            quotaMin = func_converti_string_to_db(msg);
            fine[1] = quotaMin;

            fine[2] = func_converti_string_to_db(Qfin);
            if (tipo_input == "spaziale")
            {
                msg = "";
                if (node1.Attributes.GetNamedItem("Z") != null) msg = node1.Attributes.GetNamedItem("Z").Value;
                if (msg == "")
                {
                    msg = "Impossibile determinare le coordinate dei nodi.\n Assicurarsi di aver stampato la tabella dei nodi spaziali (Stampe input)";
                    MessageBox.Show(msg);
                    return ret;
                }
                quotaMin = func_converti_string_to_db(msg);
                fine[2] = quotaMin;
            }




            // calcola lunghezza trave
            // -----------------------

            passo1 = VD1.Utility.geomDistance(iniz, fine);
            // passo1, obtained from VD1.Utility.geomDistance on the two points, is used as the
            // span L in every later formula and is printed with "m". A zero span would make the
            // shear V zero, and the stirrup spacing divides by V, so a zero span is rejected here.
            if (passo1 == 0)
            {
                msg = "Trave di lunghezza nulla \n";
                MessageBox.Show(msg);
                return ret;
            }

            // legge carichi
            // --------------------------------------
            Pann = "0";
            // These defaults are never added to the load list by themselves. Only an attribute
            // that is present produces a row.
            Tamp = "0";
            Ball = "0";
            Espl = "0";
            Tot = "0";


            pp = 0;
            carico = new string[3] { "peso proprio", "", "" };
            // carichiNuovi must be computed before the list is rebuilt just below, because after
            // that the count is at least one. It lets spatial distributed loads be appended only
            // while the list is being built from scratch in spaziale mode.
            bool carichiNuovi = trave_ca.AnalisiCarichi.Count < 1 && tipo_input == "spaziale";
            // The load list is rebuilt only when it is empty. A list left over from an earlier
            // call is reused as it stands, self-weight value included, so checking another beam
            // without clearing AnalisiCarichi keeps the previous loads. When rebuilt, the
            // self-weight row comes first, and a solai, tamponature, ballatoi or espliciti row is
            // added only when the beam carries that attribute.
            if (trave_ca.AnalisiCarichi.Count < 1)
            {
                trave_ca.AnalisiCarichi = new System.Collections.Generic.List<string[]>();
                trave_ca.AnalisiCarichi.Add(carico);

                if (nodeTemp.Attributes.GetNamedItem("Pann") != null)
                {
                    Pann = nodeTemp.Attributes.GetNamedItem("Pann").Value;
                    carico = new string[3] { "solai", Pann, "" };
                    trave_ca.AnalisiCarichi.Add(carico);
                }
                if (nodeTemp.Attributes.GetNamedItem("Tamp") != null)
                {
                    Tamp = nodeTemp.Attributes.GetNamedItem("Tamp").Value;
                    carico = new string[3] { "tamponature", Tamp, "" };
                    trave_ca.AnalisiCarichi.Add(carico);
                }
                if (nodeTemp.Attributes.GetNamedItem("Ball") != null)
                {
                    Ball = nodeTemp.Attributes.GetNamedItem("Ball").Value;
                    carico = new string[3] { "ballatoi", Ball, "" };
                    trave_ca.AnalisiCarichi.Add(carico);
                }
                if (nodeTemp.Attributes.GetNamedItem("Espl") != null)
                {
                    Espl = nodeTemp.Attributes.GetNamedItem("Espl").Value;
                    carico = new string[3] { "espliciti", Espl, "" };
                    trave_ca.AnalisiCarichi.Add(carico);
                }
            }
            if (nodeTemp.Attributes.GetNamedItem("Tot") != null)
            {
                Tot = nodeTemp.Attributes.GetNamedItem("Tot").Value;
            }


            if (Nsezione == "" || Qin == "" || filoIn == "" || filoFin == "" || Qfin == "")
            {
                msg = "Impossibile determinare i carichi della trave. Verificare i dati di stampa";
                return ret;
            }
            // The distributed loads are all CARICHI_ASTE_SPAZIALI/asta entries whose @asta equals
            // Nelem. The same query runs in impalcati mode, but nothing is added there because
            // carichiNuovi is false, although the non-uniform warning can still appear.
            nodeList = node.SelectNodes("CARICHI_ASTE_SPAZIALI/asta[@asta='" + Nelem + "']");
            msg = "Attenzione! I carichi sulla trave devo essere inseriti manualmente";
            if (trave_ca.AnalisiCarichi.Count < 1) MessageBox.Show(msg);
            foreach (System.Xml.XmlNode nod in nodeList)
            {
                valore = "0";
                stringa = "0";
                // Entries without a riferimento attribute are skipped. riferimento "0" selects the
                // Qz pair, any other value selects the Qy pair, and a missing component reads as
                // "0".
                if (nod.Attributes.GetNamedItem("riferimento") != null)
                {
                    if (nod.Attributes.GetNamedItem("riferimento").Value == "0")
                    {
                        if (nod.Attributes.GetNamedItem("Qz_in") != null)
                            valore = nod.Attributes.GetNamedItem("Qz_in").Value;
                        if (nod.Attributes.GetNamedItem("Qz_fin") != null)
                            stringa = nod.Attributes.GetNamedItem("Qz_fin").Value;
                    }
                    else
                    {
                        if (nod.Attributes.GetNamedItem("Qy_in") != null)
                            valore = nod.Attributes.GetNamedItem("Qy_in").Value;
                        if (nod.Attributes.GetNamedItem("Qy_fin") != null)
                            stringa = nod.Attributes.GetNamedItem("Qy_fin").Value;
                    }
                    // Start and end values are compared as text. When they differ, a warning is
                    // shown and only the start value is used. Example: Qz_in "10" with Qz_fin "20"
                    // adds a row of 10, and "10" against "10,0" also counts as different.
                    if (valore != stringa)
                    {
                        msg = "Attenzione! presenza di carichi non uniformi.\n Ai fini della verifica verrà assunto un carico uniforme pari a quello iniziale";
                        MessageBox.Show(msg);
                        stringa = valore;
                    }
                    if (carichiNuovi) trave_ca.AnalisiCarichi.Add(new string[3] { "carico distribuito", valore, "" });
                    if (nodeTemp.Attributes.GetNamedItem("Tot") != null)
                    {
                        Tot = nodeTemp.Attributes.GetNamedItem("Tot").Value;
                    }
                }
            }

            // leggi combinazioni
            //
            // --------------------------------------

            node1 = node.SelectSingleNode("COMBINAZIONI_CARICHI");
            if (node1 == null && tipo_input == "spaziale")
            {
                msg = "Impossibile determinare i carichi della trave. Assicurarsi di aver stampato i 'carichi distribuiti' nelle stampe INPUT (spaziale)";
            }
            System.Collections.Generic.List<string> ln = new System.Collections.Generic.List<string>();
            if (node1 != null)
            {
                for (i = 0; i < node1.ChildNodes.Count; i++)  // carica i parametri
                {
                    msg = "";
                    stringa = "";
                    np = node1.ChildNodes[i];

                    if (np.Attributes.GetNamedItem("DESCRIZIONI") != null)
                        msg = np.Attributes.GetNamedItem("DESCRIZIONI").Value;
                    if (np.Attributes.GetNamedItem("c1") != null)
                        stringa = np.Attributes.GetNamedItem("c1").Value;
                    // A combination is kept when it has a non-empty DESCRIZIONI without "SISMA
                    // DIREZ." and a non-empty c1 that is not the text "0,00". The c1 test is
                    // textual, so "0.00" or "0" are kept.
                    if (msg != "" && stringa != "" && msg.Contains("SISMA DIREZ.") == false && stringa != "0,00")
                    {
                        ln.Add(msg);
                    }
                }
            }




            bool b = false;
            // cerca base e altezza
            //------------------------------------------------
            if (base_in != "" && magnone_in != "")
            {
                // Dimensions taken from sez_b/sez_h or from Sigla_Sezione mark the section as
                // rectangular from the start. A matching archive entry below overrides type, base
                // and height.
                Magr = "Rettangolare";
                @base = base_in;
                altezza = magnone_in;
                b = true;
            }
            //------------------------------------------------
            percorso = "Archivio_Sezioni_CAO/sezione[@Sez='" + Nsezione + "']";
            // For an archive lookup by section number, the parent's tipologia must be present and
            // exactly "Rettangolare". A Magrone not starting with "0" marks a foundation beam and
            // stops the check. An empty Magrone, found neither in the archive nor in the beam's
            // Magr attribute, also fails StartsWith("0") and is rejected the same way. When no
            // entry matches, the earlier dimensions stay as they are.
            node1 = node.SelectSingleNode(percorso);
            if (node1 != null)
            {
                if (node1.ParentNode.Attributes.GetNamedItem("tipologia") != null)
                    Magr = node1.ParentNode.Attributes.GetNamedItem("tipologia").Value;

                if (Magr == "")
                {
                    msg = "Impossibile determinare la tipologia della sezione " + Nsezione + " nell'archivio Travi CA \n";
                    MessageBox.Show(msg);
                    return ret;
                }
                if (Magr != "Rettangolare")
                {
                    msg = "Verifica per sezione " + Magr + " non disponibile (solo sezioni in c.a. rettangolari) \n";
                    MessageBox.Show(msg);
                    return ret;
                }

                if (node1.Attributes.GetNamedItem("Base") != null) @base = node1.Attributes.GetNamedItem("Base").Value;
                if (node1.Attributes.GetNamedItem("Altezza") != null) altezza = node1.Attributes.GetNamedItem("Altezza").Value;
                if (node1.Attributes.GetNamedItem("Magrone") != null) Magrone = node1.Attributes.GetNamedItem("Magrone").Value;


                if (Magrone.StartsWith("0") == false) // trave di fondazione
                {
                    msg = "La trave " + Nelem + " è una trave di fondazione. \n Selezionare una trave di elevazione \n";
                    MessageBox.Show(msg);
                    return ret;
                }
            }
            // Only both values missing counts as a missing section. A single empty value passes on
            // to parsing.
            if (@base == "" && altezza == "")
            {
                msg = "La sezione della trave (num. " + Nsezione + ") non è stata trovata in archivio \n";
                msg += "Assicurarsi di aver stampato l'Archivio CA/... in stampe Input CDS";
                MessageBox.Show(msg);
                return ret;
            }

            //------------------------------------------------
            percorso = "Criteri_Progetto[@elementi='CARATTERISTICHE DEL MATERIALE']";
            // Materials come in two steps under Criteri_Progetto, both keyed by the same
            // crit_prog. Concrete and steel classes come from the "CARATTERISTICHE DEL MATERIALE"
            // block by @Crit_Nro, then fck comes from the "Criteri_SLU_SLE" block by @Cri.
            node1 = node.SelectSingleNode(percorso);
            if (node1 == null)
            {
                msg = "Mancano i dati dei criteri di progetto delle ASTE ELEVAZIONE CA. \n Assicurarsi di aver stampato i crit. prog. in Stampe Input CDS";
                MessageBox.Show(msg);
                return ret;
            }

            string classeCLS_temp = "";
            string classeFe_temp = "";

            // Criterion "0" is replaced by "1". The warning appears only while trave_ca.classe_cls
            // is still empty, which lasts until a run reaches the end of this method and stores
            // the classes.
            if (crit_prog == "0")
            {
                crit_prog = "1";
                nodeTemp = node1.SelectSingleNode("criterio[@Crit_Nro='" + crit_prog + "']");
                if (nodeTemp != null)
                {
                    msg = "Attenzione! Criterio di progetto 0 dell'asta non valido.\n Verrà assunto il criterio di default n. 1 per le travi in c.a.";
                    if (trave_ca.classe_cls == "") MessageBox.Show(msg);
                }
            }
            // After any substitution the criterion must exist in this block, and both Classe_CLS
            // and Classe_Acciaio must be non-empty.
            nodeTemp = node1.SelectSingleNode("criterio[@Crit_Nro='" + crit_prog + "']");
            if (nodeTemp == null)
            {
                msg = "Criterio di progetto " + crit_prog + " non trovato.\n Assicurarsi di aver stampato i crit. prog. in Stampe Input CDS";
                MessageBox.Show(msg);
                return ret;
            }

            if (nodeTemp.Attributes.GetNamedItem("Classe_CLS") != null)
                classeCLS_temp = nodeTemp.Attributes.GetNamedItem("Classe_CLS").Value;
            if (nodeTemp.Attributes.GetNamedItem("Classe_Acciaio") != null)
                classeFe_temp = nodeTemp.Attributes.GetNamedItem("Classe_Acciaio").Value;

            if (classeFe_temp == "" || classeCLS_temp == "")
            {
                msg = "Impossibile determinare la classe del cls e dell'acciaio.\n";
                MessageBox.Show(msg);
                return ret;
            }
            //-------------------------------------------------------
            percorso = "Criteri_Progetto[@elementi='Criteri_SLU_SLE']";
            node1 = node.SelectSingleNode(percorso);
            if (node1 == null)
            {
                msg = "Mancano i dati dei criteri di progetto delle ASTE ELEVAZIONE CA. \n Assicurarsi di aver stampato i crit. prog. in Stampe Input CDS";
                MessageBox.Show(msg);
                return ret;
            }
            // The same number is looked up under @Cri here, so a criterion present in the material
            // block but missing from this one still stops the check.
            nodeTemp = node1.SelectSingleNode("criterio[@Cri='" + crit_prog + "']");
            if (nodeTemp == null)
            {
                msg = "Criterio di progetto " + crit_prog + " non trovato.\n Assicurarsi di aver stampato i crit. prog. in Stampe Input CDS";
                MessageBox.Show(msg);
                return ret;
            }
            valoreRef = "";
            // fck is the only value read from this block, and it must be present.
            if (nodeTemp.Attributes.GetNamedItem("fck") != null)
            {
                valoreRef = nodeTemp.Attributes.GetNamedItem("fck").Value;
            }
            else
            {
                msg = "Impossibile determinare la fck del calcestruzzo";
                MessageBox.Show(msg);
                return ret;
            }

            // verifica a flessione
            // ---------------------------------------
            double fck, b_d, h_d_d;
            // Base and height are the section sizes that the report prints with "cm". Example: b
            // 30 and h 50 give area 1500 and pp = 2500 * 1500 / 10000 = 375.
            fck = func_converti_string_to_db(valoreRef);
            b_d = func_converti_string_to_db(@base);
            h_d_d = func_converti_string_to_db(altezza);
            double area_trave = b_d * h_d_d;
            pp = 2500 * area_trave / 10000;

            // The self-weight is scaled by the unit text in lower case. A unit containing "n" but
            // not "dan" is multiplied by 10, and a unit containing "kn" is then also divided by
            // 1000. Example with pp 375: "kN/m" gives 3750 and then 3.75, "N/m" gives 3750, and
            // "daN/m" and "kg/m" keep 375.
            if (grandezza.ToLower().Contains("n") && grandezza.ToLower().Contains("dan") == false) pp = pp * 10;
            if (grandezza.ToLower().Contains("kn")) pp = pp / 1000;
            // The computed self-weight is written into the first row only when that value is
            // blank, so a value already there is kept.
            if (trave_ca.AnalisiCarichi[0][1] == "") trave_ca.AnalisiCarichi[0][1] = pp.ToString();
            double qM = 0, q = 0;


            // qM sums the value of every load row, self-weight included, and is stored as
            // trave_ca.q before factoring. Tot set from it here is replaced by the rounded design
            // load a few steps later.
            for (i = 0; i < trave_ca.AnalisiCarichi.Count; i++)
            {
                qq = trave_ca.AnalisiCarichi[i];
                vald = func_converti_string_to_db(qq[1]);
                qM = qM + vald;
            }
            Tot = qM.ToString();

            trave_ca.q = qM.ToString();
            q = qM;
            // With no tipo_verifica, the design load splits off the self-weight, factoring it by
            // 1.3 and the rest by 1.5. Example: pp 375 and rows summing to 2375 give q = 1.3 * 375
            // + 1.5 * 2000 = 3487.5. Any other tipo_verifica uses the unfactored sum.
            if (trave_ca.tipo_verifica == "")
            {
                q = qM - pp;
                q = 1.3 * pp + 1.5 * q; // calcola la q di progetto per le verifiche statiche
            }
            // qd holds the design load as text, factored or not depending on tipo_verifica.
            trave_ca.qd = q.ToString();
            // Tot becomes the design load rounded to a whole number, and this is what the report
            // totals and the final trave_ca.q show.
            Tot = System.Math.Round(q, 0).ToString();
            // Fixed-end beam formulas on span passo1. Example: q 3487.5 and L 5 give Ma = 3487.5 *
            // 25 / 12 = 7265.6, Mm = 3632.8 and V = 8718.75.
            double Ma = q * passo1 * passo1 / 12; // momento agli appoggi
            double Mm = q * passo1 * passo1 / 24; // momento in campata
            double V = q * passo1 / 2;

            // Unit labels are made from the load unit by text replacement: "daN/m" gives "daNm"
            // for moments, "daN" for shear and "daN/cmq" for stresses. Every "m" in the unit is
            // replaced in the stress label.
            string grandezzaFLE = grandezza.Replace("/", "");
            string grandezzaA = grandezza.Replace("/m", "");
            string grandezzaS = grandezza.Replace("m", "cmq");


            // Bending stress at the support uses Jx = b h³ / 12 and edge distance h / 2. Example:
            // b 30, h 50 and Ma 7265.6 give Jx = 312500, y = 25 and sigmac = 100 * 7265.6 * 25 /
            // 312500 = 58.1.
            double jx1 = b_d * h_d_d * h_d_d * h_d_d / 12;
            double ylocx = h_d_d / 2;
            double sigmac = 100 * Ma * ylocx / jx1;

            // The allowable concrete stress grows linearly with rckf, which comes from
            // Rck_from_fck. Example: rckf 300 gives scamm = 150 / 4 + 60 = 97.5, so the sigmac of
            // 58.1 above passes.
            double rckf = Rck_from_fck(fck);
            double scamm = (rckf - 150) / 4 + 60;

            // fd_fe, the longitudinal bar size read from cbdlong, enters only the shear lever arm
            // below.
            double fd_fe = func_converti_string_to_db(cbdlong.Text);
            double sigmafE_amm = 0;
            // The allowable steel stress is chosen by substring of the steel class, checked in
            // this order so that a later match overrides an earlier one: "44" gives 2600, "38"
            // gives 2200 and "450" gives 2600. A class matching none of them leaves 0.
            if (classeFe_temp.Contains("44")) sigmafE_amm = 2600;
            if (classeFe_temp.Contains("38")) sigmafE_amm = 2200;
            if (classeFe_temp.Contains("450")) sigmafE_amm = 2600;
            // func_SR is called twice, once for each of its first two values. A zero in either
            // stops the check before any steel area is computed.
            double sigmafE_S1 = func_SR(rckf, sigmafE_amm)[0];
            double sigmafE_S2 = func_SR(rckf, sigmafE_amm)[1];
            if (sigmafE_S1 == 0 || sigmafE_S2 == 0)
            {
                msg = "Caratteristiche dell'acciaio non disponibili \n";
                MessageBox.Show(msg);
                return ret;
            }

            // Top steel at the supports uses lever arm 0.9 * (h - copriferro). Example: h 50,
            // copriferro 3, Ma 7265.6 and sigma 2600 give As = 726560 / (0.9 * 47 * 2600) = 6.61.
            double z1 = h_d_d - trave_ca.copriferro;
            double As = 100 * Ma / (0.9 * z1 * sigmafE_amm);
            z1 = sigmafE_S2 * System.Math.Sqrt(100 * Mm / b_d);
            // Bottom steel at midspan uses a lever arm of h - 4 whatever copriferro is. Example:
            // Ai = 363280 / (0.9 * 46 * 2600) = 3.37.
            z1 = h_d_d - 4;
            double Ai = 100 * Mm / (0.9 * z1 * sigmafE_amm);
            // This is the area of one bar of diameter long_d, pi * d² / 400. Example: d 16 gives
            // 2.01.
            double afe = 3.141592653589793 * (trave_ca.long_d * trave_ca.long_d / 100 / 4);

            int As_tondini = 0;
            int Ai_tondini = 0;
            // Bar counts round up. With one bar of 2.01, As 6.61 gives ceil(3.29) = 4 bars and Ai
            // 3.37 gives ceil(1.68) = 2 bars.
            As_tondini = (int)System.Math.Ceiling(As / afe);
            Ai_tondini = (int)System.Math.Ceiling(Ai / afe);


            //--------------------------------------------------
            // verifica a taglio

            double tauc0 = 4 + (rckf - 150) / 75;
            // The shear limits rise linearly with rckf. For rckf 300, tauc0 = 4 + 150 / 75 = 6 and
            // tauc1 = 14 + 150 / 35 = 18.29. The beam passes shear while tauc stays below tauc1.
            double tauc1 = 14 + (rckf - 150) / 35;

            double tauf = 3 * tauc0;
            // The shear width d is taken as the section base.
            double d = b_d;
            double staffe_fi = func_converti_string_to_db(cbdstaffe.Text);
            // The branch count from txtnw goes through a double and its string form into
            // int.Parse, so an entry with a fractional part makes the parse throw.
            int branche = int.Parse(func_converti_string_to_db(txtnw.Text).ToString());

            double paratt = trave_ca.copriferro;
            // The shear lever arm is h - copriferro - fd_fe / 20. Example: h 50, cover 3 and bar
            // 16 give 46.2, so tauc = 8718.75 / (30 * 0.9 * 46.2) = 6.99.
            z1 = h_d_d - paratt - ((fd_fe) / 20);

            double tauc = V / (d * 0.9 * z1);
            int tauk = 1;
            if (tauc < tauc0) tauk = -1;
            if (tauc0 > tauc1) tauk = 100;

            // Af is the stirrup area over all branches, pi * fi² / 400 each. The spacing follows
            // as Af * 0.9 * z * sigma / V. Example: two branches of fi 8 give 1.005 and a spacing
            // of about 12.46.
            double Af = branche * 3.141592653589793 * (staffe_fi * staffe_fi / 400);
            double passoStaffe = Af * 0.9 * z1 * sigmafE_amm / V;

            // L1, printed as the raffittimenti length, grows with how far tauc exceeds tauc0 and
            // is clamped to zero when tauc is below tauc0. Example: 5 * 50 * (1 - 6 / 6.99) =
            // 35.4.
            double L1 = passo1 * 50 * (1 - tauc0 / tauc);
            if (L1 < 0) L1 = 0;

            // The report goes into the temp node "dati_elemento", and a null node stops the
            // method. Its content is wiped first, so each run replaces the previous beam's table.
            xnodes = xml_Get_NodoTemp("dati_elemento");

            if (xnodes == null)
            {
                MessageBox.Show("impossibile salvare i dati! Err 9800");
                return ret;
            }
            // stampa relazione
            // --------------------
            xnodes.InnerXml = "";
            System.Xml.XmlNode tab, tr, td;
            // Every row carries five cells: label and value, an empty spacer, then a load
            // description and its value. A cell with a merge count is still followed by the cells
            // it covers, so the column count stays at five.
            tab = xnodes.OwnerDocument.CreateElement("tabella");
            xnodes.AppendChild(tab);
            ((System.Xml.XmlElement)tab).SetAttribute("align", "left");

            // The header row holds two bold titles, each marked to cover two columns, with a blank
            // spacer between them.
            tr = xnodes.OwnerDocument.CreateElement("tr");
            tab.AppendChild(tr);
            td = xnodes.OwnerDocument.CreateElement("td");

            tr.AppendChild(td);
            td.InnerText = "Dati trave c.a.";
            ((System.Xml.XmlElement)td).SetAttribute("merge", "2");
            ((System.Xml.XmlElement)td).SetAttribute("font", "bold");
            td = xnodes.OwnerDocument.CreateElement("td");
            tr.AppendChild(td);
            td = xnodes.OwnerDocument.CreateElement("td");
            tr.AppendChild(td);
            td = xnodes.OwnerDocument.CreateElement("td");
            tr.AppendChild(td);
            td.InnerText = "Carichi trave";
            ((System.Xml.XmlElement)td).SetAttribute("merge", "2");
            ((System.Xml.XmlElement)td).SetAttribute("font", "bold");
            td = xnodes.OwnerDocument.CreateElement("td");
            tr.AppendChild(td);

            // RTBtop gets a plain-text version of the same report and is rebuilt from empty on
            // each run.
            RTBtop.Text = "";
            RTBtop.Text += "Trave c.a. numero: " + Nelem + " al piano " + piano + " / quota " + ss + " m \n";
            RTBtop.Text += "filo in. " + filoIn + " | filo fin " + filoFin + "\n";
            // The printed levels add disassamenti slots 2 and 5, which this method does not write,
            // to the stored start and end levels.
            RTBtop.Text += "quota in. " + (trave_ca.quoatIn + trave_ca.disassamenti[2]).ToString() + " | quota fin " + (trave_ca.quotaFin + trave_ca.disassamenti[5]).ToString() + "\n";
            RTBtop.Text += "sezione " + Magr + ": " + @base + " x " + altezza + "\n";
            RTBtop.Text += "lunghezza trave " + passo1.ToString() + " m \n";
            RTBtop.Text += "materiali: cls " + classeCLS_temp + " / acciaio " + classeFe_temp + "\n\n";
            RTBtop.Text += "-----------------------------------\n";
            RTBtop.Text += "CARICHI: \n";
            for (i = 0; i < trave_ca.AnalisiCarichi.Count; i++)
            {
                msg = trave_ca.AnalisiCarichi[i][0];
                RTBtop.Text += msg + " : " + trave_ca.AnalisiCarichi[i][1] + " " + grandezza + "\n";
            }
            RTBtop.Text += "-----------------------------------\n";
            RTBtop.Text += "TOT: " + Tot + " " + grandezza + "\n\r";
            RTBtop.Text += "-----------------------------------\n";

            // trave generalità
            //--------------------------------------
            tr = xnodes.OwnerDocument.CreateElement("tr");
            // The next five rows pair general data on the left with load rows 0 to 4 on the right.
            // A missing load row leaves its cells empty.
            tab.AppendChild(tr);

            valore = "";
            stringa = "";
            if (trave_ca.AnalisiCarichi.Count > 0)
            {
                valore = trave_ca.AnalisiCarichi[0][0] + " : ";
                stringa = trave_ca.AnalisiCarichi[0][1] + " " + grandezza;
            }

            string[] ss1 = {"numero:", Nelem,"",valore,stringa};
            for (i = 0; i < ss1.Length; i++)
            {
                td = xnodes.OwnerDocument.CreateElement("td");
                tr.AppendChild(td);
                td.InnerText = ss1[i];
            }

            // ---
            tr = xnodes.OwnerDocument.CreateElement("tr");
            tab.AppendChild(tr);

            valore = "";
            stringa = "";
            if (trave_ca.AnalisiCarichi.Count > 1)
            {
                valore = trave_ca.AnalisiCarichi[1][0] + " : ";
                stringa = trave_ca.AnalisiCarichi[1][1] + " " + grandezza;
            }

            string[] ss2 = { "piano/quota:", piano+" / "+ss + " m", "", valore, stringa };
            for (i = 0; i < ss2.Length; i++)
            {
                td = xnodes.OwnerDocument.CreateElement("td");
                tr.AppendChild(td);
                td.InnerText = ss2[i];
            }

            // ---
            tr = xnodes.OwnerDocument.CreateElement("tr");
            tab.AppendChild(tr);

            valore = "";
            stringa = "";
            if (trave_ca.AnalisiCarichi.Count > 2)
            {
                valore = trave_ca.AnalisiCarichi[2][0] + " : ";
                stringa = trave_ca.AnalisiCarichi[2][1] + " " + grandezza;
            }

            string[] ss3 = { "fili in./fin:", filoIn +" / "+ filoFin, "", valore, stringa };
            for (i = 0; i < ss3.Length; i++)
            {
                td = xnodes.OwnerDocument.CreateElement("td");
                tr.AppendChild(td);
                td.InnerText = ss3[i];
            }

            // ---
            tr = xnodes.OwnerDocument.CreateElement("tr");
            tab.AppendChild(tr);

            valore = "";
            stringa = "";
            if (trave_ca.AnalisiCarichi.Count > 3)
            {
                valore = trave_ca.AnalisiCarichi[3][0] + " : ";
                stringa = trave_ca.AnalisiCarichi[3][1] + " " + grandezza;
            }

            string[] ss4 = { "quota in./fin:", Qin + " / " + Qfin + " m", "", valore, stringa };
            for (i = 0; i < ss4.Length; i++)
            {
                td = xnodes.OwnerDocument.CreateElement("td");
                tr.AppendChild(td);
                td.InnerText = ss4[i];
            }

            // ---
            tr = xnodes.OwnerDocument.CreateElement("tr");
            tab.AppendChild(tr);

            valore = "";
            stringa = "";
            if (trave_ca.AnalisiCarichi.Count > 4)
            {
                valore = trave_ca.AnalisiCarichi[4][0] + " : ";
                stringa = trave_ca.AnalisiCarichi[4][1] + " " + grandezza;
            }

            string[] ss5 = { "sezione:", Magr + ": " + @base + " x " + altezza + " cm", "", valore, stringa };
            for (i = 0; i < ss5.Length; i++)
            {
                td = xnodes.OwnerDocument.CreateElement("td");
                tr.AppendChild(td);
                td.InnerText = ss5[i];
            }

            // Load rows from the sixth on get rows of their own, with empty left columns.
            for (i = 5; i < trave_ca.AnalisiCarichi.Count; i++)
            {
                tr = xnodes.OwnerDocument.CreateElement("tr");
                tab.AppendChild(tr);

                valore = trave_ca.AnalisiCarichi[i][0] + " : ";
                stringa = trave_ca.AnalisiCarichi[i][1] + " " + grandezza;

                ss5 = new string[5] { "", "", "", valore, stringa };
                for (int j = 0; j < ss5.Length; j++)
                {
                    td = xnodes.OwnerDocument.CreateElement("td");
                    tr.AppendChild(td);
                    td.InnerText = ss5[j];
                }
            }

            // The total shows the rounded design load Tot with the load unit, while the rows above
            // list the unfactored row values.
            tr = xnodes.OwnerDocument.CreateElement("tr");
            tab.AppendChild(tr);
            string[] ss6 = { "lunghezza:", passo1.ToString() +" m" ,"", "TOTALE:",Tot + " "+ grandezza};
            for (i = 0; i < ss6.Length; i++)
            {
                td = xnodes.OwnerDocument.CreateElement("td");
                tr.AppendChild(td);
                td.InnerText = ss6[i];
            }


            tr = xnodes.OwnerDocument.CreateElement("tr");
            tab.AppendChild(tr);
            // Concrete and steel class texts appear exactly as read from the criterion block.
            string[] ss7 = { "classe cls", classeCLS_temp, "", "", "" };
            for (i = 0; i < ss7.Length; i++)
            {
                td = xnodes.OwnerDocument.CreateElement("td");
                tr.AppendChild(td);
                td.InnerText = ss7[i];
            }

            tr = xnodes.OwnerDocument.CreateElement("tr");
            tab.AppendChild(tr);
            string[] ss8 = { "classe acciaio", classeFe_temp, "", "", "" };
            for (i = 0; i < ss8.Length; i++)
            {
                td = xnodes.OwnerDocument.CreateElement("td");
                tr.AppendChild(td);
                td.InnerText = ss8[i];
            }

            // The actions heading is marked with a merge count of 100 to span the whole row.
            tr = xnodes.OwnerDocument.CreateElement("tr");
            tab.AppendChild(tr);
            td = xnodes.OwnerDocument.CreateElement("td");
            tr.AppendChild(td);
            td.InnerText = "Sollecitazioni (trave incastrata agli estremi)";
            ((System.Xml.XmlElement)td).SetAttribute("merge", "100");
            ((System.Xml.XmlElement)td).SetAttribute("font", "bold");

            // The displayed stirrup spacing tau0 is the computed spacing capped at 30 and at the
            // section height. Example: 12.46 stays and prints as 12.
            double tau0 = passoStaffe;
            if (tau0 > 30) tau0 = 30;
            if (h_d_d < tau0) tau0 = h_d_d;

            RTBtop.Text += "-----------------------------------\n";
            RTBtop.Text += "SOLLECITAZIONI (trave incastrata agli estremi): \n";
            RTBtop.Text += "M appoggio = " + System.Math.Round(Ma, 2).ToString() + " " + grandezzaFLE + " (momento alle estremità)\n";
            RTBtop.Text += "M campata = " + System.Math.Round(Mm, 2).ToString() + " " + grandezzaFLE + " (momento in campata)\n";
            RTBtop.Text += "V app = " + System.Math.Round(V, 2).ToString() + " " + grandezzaA + " (taglio massimo agli appoggi)\n";
            RTBtop.Text += "-----------------------------------\n\r";
            RTBtop.Text += "-----------------------------------\n";

            RTBtop.Text += "VERIFICHE \n\n";

            RTBtop.Text += "VERIFICA A FLESSIONE (pura) \n";
            RTBtop.Text += "sigma cls app. = " + System.Math.Round(sigmac, 2).ToString() + " " + grandezzaS + " ";
            // A sigmac equal to scamm counts as not verified.
            if (sigmac < scamm) RTBtop.Text += " < " + System.Math.Round(scamm, 0).ToString() + " sigma amm. cls (VERIFICATO) \n";
            if (sigmac >= scamm) RTBtop.Text += " > " + System.Math.Round(scamm, 0).ToString() + " sigma amm. cls (NON VERIFICATO) \n";

            RTBtop.Text += "As = " + System.Math.Round(As, 2).ToString() + " cmq (armatura superiore in appoggio) \n";
            RTBtop.Text += "arm. longit. superiore : " + As_tondini.ToString() + " fi" + trave_ca.long_d.ToString() + " \n";
            RTBtop.Text += "Ai = " + System.Math.Round(Ai, 2).ToString() + " cmq (armatura inferiore in mezzeria) \n";
            RTBtop.Text += "arm. longit. inferiore : " + Ai_tondini.ToString() + " fi" + trave_ca.long_d.ToString() + " \n\n";

            msg = "NON VERIFICATO";
            if (tauc < tauc1) msg = "VERIFICATO";
            RTBtop.Text += "VERIFICA  A TAGLIO : " + msg + " \n";
            RTBtop.Text += "tauc0 : " + System.Math.Round(tauc0, 2).ToString() + " " + grandezzaS + " \n";
            RTBtop.Text += "tauc1 : " + System.Math.Round(tauc1, 2).ToString() + " " + grandezzaS + " \n";
            RTBtop.Text += "tauc,max : " + System.Math.Round(tauc, 2).ToString() + " " + grandezzaS + " \n";
            // The stirrup line shows the diameter over the capped spacing, then L1, both rounded
            // to whole numbers.
            RTBtop.Text += "staffe fi" + staffe_fi.ToString() + "/" + System.Math.Round(tau0, 0).ToString() + 
                " - raffittimenti L = " + System.Math.Round(L1, 0).ToString() + " cm \n";

            // messaggi
            // ---------
            trave_ca.Verifiche_msg.Clear();

            // Verifiche_msg is cleared and refilled on each run. Entries with level "categ" head a
            // group and carry no value.
            msg_verifca m1 = new msg_verifca();
            m1.titolo = "Verifica a flessione";
            m1.descrizione = "risultati verifica a flessione";
            m1.level = "categ";
            trave_ca.Verifiche_msg.Add(m1);

            m1 = new msg_verifca();
            m1.titolo = "M app";
            m1.descrizione = "Momento massimo agli estremi (trave incastrata agli estremi)";
            m1.valore = System.Math.Round(Ma, 2).ToString() + " " + grandezzaFLE;
            trave_ca.Verifiche_msg.Add(m1);

            m1 = new msg_verifca();
            m1.titolo = "As";
            m1.descrizione = "Area di ferro superiore (estremo)";
            m1.valore = System.Math.Round(As, 2).ToString() + " mm2";
            trave_ca.Verifiche_msg.Add(m1);

            m1 = new msg_verifca();
            m1.titolo = "armat. long sup.";
            m1.descrizione = "armatura longitudinale superiore minima (estremo)";
            m1.valore = As_tondini.ToString() + " fi" + trave_ca.long_d.ToString();
            trave_ca.Verifiche_msg.Add(m1);

            m1 = new msg_verifca();
            m1.titolo = "M camp";
            m1.descrizione = "Momento in campata (trave incastrata agli estremi)";
            m1.valore = System.Math.Round(Mm, 2).ToString() + " " + grandezzaFLE;
            trave_ca.Verifiche_msg.Add(m1);

            m1 = new msg_verifca();
            m1.titolo = "Ai";
            m1.descrizione = "Area di ferro inferiore (campata)";
            m1.valore = System.Math.Round(Ai, 2).ToString() + " mm2";
            trave_ca.Verifiche_msg.Add(m1);

            m1 = new msg_verifca();
            m1.titolo = "armat. long inf.";
            m1.descrizione = "armatura longitudinale inferiore minima in campata";
            m1.valore = Ai_tondini.ToString() + " fi" + trave_ca.long_d.ToString();
            trave_ca.Verifiche_msg.Add(m1);

            m1 = new msg_verifca();
            m1.titolo = "Verifica a taglio";
            m1.descrizione = "risultati verifica a taglio";
            m1.level = "categ";
            trave_ca.Verifiche_msg.Add(m1);

            // The shear status is decided by the same tauc < tauc1 test used for RTBtop, so both
            // outputs agree.
            msg = "NON VERIFICATO";
            if (tauc < tauc1) msg = "VERIFICATO";

            m1 = new msg_verifca();
            m1.titolo = "status verifica";
            m1.descrizione = "status verifica";
            m1.valore = msg;
            trave_ca.Verifiche_msg.Add(m1);

            m1 = new msg_verifca();
            m1.titolo = "Vmax";
            m1.descrizione = "Taglio massimo agli estremi";
            m1.valore = System.Math.Round(V, 0).ToString() + " " + grandezzaA;
            trave_ca.Verifiche_msg.Add(m1);

            m1 = new msg_verifca();
            m1.titolo = "tau,max";
            m1.descrizione = "tensione tangenziale massima";
            m1.valore = System.Math.Round(tauc, 0).ToString() + " " + grandezzaS;
            trave_ca.Verifiche_msg.Add(m1);

            m1 = new msg_verifca();
            m1.titolo = "tauc0 | tac1";
            m1.descrizione = "tensioni limite tauc0 e tauc1";
            // These messages round stresses to whole units, unlike RTBtop, which keeps two
            // decimals.
            m1.valore = System.Math.Round(tauc0, 0).ToString() + " | "+ System.Math.Round(tauc1, 0).ToString() +  " "+grandezzaS;
            trave_ca.Verifiche_msg.Add(m1);

            m1 = new msg_verifca();
            m1.titolo = "staffe";
            m1.descrizione = "staffe";
            m1.valore = "staffe fi"+ staffe_fi.ToString()+
                "/" + System.Math.Round(tau0, 0) + 
                " - L = " + System.Math.Round(L1, 0).ToString() + " cm";
            trave_ca.Verifiche_msg.Add(m1);




            // trave verifiche
            // -----------------------------------------------
            tr = xnodes.OwnerDocument.CreateElement("tr");
            tab.AppendChild(tr);
            ss = "";
            // The action rows have three cells each, and the last cell is marked to span the rest
            // of the row.
            string[] ss9 = { "M appoggio:", System.Math.Round(Ma, 2).ToString() + " " + grandezzaFLE, "(momento alle estremità)" };
            for (i = 0; i < ss9.Length; i++)
            {
                td = xnodes.OwnerDocument.CreateElement("td");
                tr.AppendChild(td);
                td.InnerText = ss9[i];
            }
            ((System.Xml.XmlElement)td).SetAttribute("merge", "100");

            tr = xnodes.OwnerDocument.CreateElement("tr");
            tab.AppendChild(tr);
            ss = "";
            string[] ss10 = { "M campata:", System.Math.Round(Mm, 2).ToString() + " " + grandezzaFLE, "(momento in campata)" };
            for (i = 0; i < ss10.Length; i++)
            {
                td = xnodes.OwnerDocument.CreateElement("td");
                tr.AppendChild(td);
                td.InnerText = ss10[i];
            }
            ((System.Xml.XmlElement)td).SetAttribute("merge", "100");

            tr = xnodes.OwnerDocument.CreateElement("tr");
            tab.AppendChild(tr);
            ss = "";
            string[] ss11 = {"V appoggio:", System.Math.Round(V, 2).ToString() + " "+grandezzaA,
                "(taglio massimo alle estremità)" };
            for (i = 0; i < ss11.Length; i++)
            {
                td = xnodes.OwnerDocument.CreateElement("td");
                tr.AppendChild(td);
                td.InnerText = ss11[i];
            }
            ((System.Xml.XmlElement)td).SetAttribute("merge", "100");

            // An empty spanning row separates the actions from the checks.
            tr = xnodes.OwnerDocument.CreateElement("tr");
            tab.AppendChild(tr);
            ss = "";
            td = xnodes.OwnerDocument.CreateElement("td");
            tr.AppendChild(td);
            ((System.Xml.XmlElement)td).SetAttribute("merge", "100");

            tr = xnodes.OwnerDocument.CreateElement("tr");
            tab.AppendChild(tr);
            ss = "";
            td = xnodes.OwnerDocument.CreateElement("td");
            tr.AppendChild(td);
            td.InnerText = "VERIFICHE";
            ((System.Xml.XmlElement)td).SetAttribute("merge", "100");
            ((System.Xml.XmlElement)td).SetAttribute("font", "bold");

            // The checks header repeats the header layout, with bending on the left pair of
            // columns and shear on the right pair.
            tr = xnodes.OwnerDocument.CreateElement("tr");
            tab.AppendChild(tr);
            td = xnodes.OwnerDocument.CreateElement("td");
            tr.AppendChild(td);
            td.InnerText = "Verifica a flessione (pura)";
            ((System.Xml.XmlElement)td).SetAttribute("merge", "2");
            ((System.Xml.XmlElement)td).SetAttribute("font", "bold");
            td = xnodes.OwnerDocument.CreateElement("td");
            tr.AppendChild(td);
            td = xnodes.OwnerDocument.CreateElement("td");
            tr.AppendChild(td);
            td = xnodes.OwnerDocument.CreateElement("td");
            tr.AppendChild(td);
            td.InnerText = "Verifica a taglio";
            ((System.Xml.XmlElement)td).SetAttribute("merge", "2");
            ((System.Xml.XmlElement)td).SetAttribute("font", "bold");
            td = xnodes.OwnerDocument.CreateElement("td");
            tr.AppendChild(td);
            td = xnodes.OwnerDocument.CreateElement("td");
            tr.AppendChild(td);

            tr = xnodes.OwnerDocument.CreateElement("tr");
            tab.AppendChild(tr);
            // The left columns hold the bending results and the right columns the shear results,
            // matching the header above.
            string[] ss12 = { "sigma cls max (app).", System.Math.Round(sigmac, 2).ToString() + " " + grandezzaS, "", "tau max", System.Math.Round(tauc, 2).ToString() + " " + grandezzaS };
            for (i = 0; i < ss12.Length; i++)
            {
                td = xnodes.OwnerDocument.CreateElement("td");
                tr.AppendChild(td);
                td.InnerText = ss12[i];
            }

            tr = xnodes.OwnerDocument.CreateElement("tr");
            tab.AppendChild(tr);
            string[] ss13 = { "sigma cls amm.", System.Math.Round(scamm, 2).ToString() + " " + grandezzaS, "", "tauc0", System.Math.Round(tauc0, 2).ToString() +" " + grandezzaS};
            for (i = 0; i < ss13.Length; i++)
            {
                td = xnodes.OwnerDocument.CreateElement("td");
                tr.AppendChild(td);
                td.InnerText = ss13[i];
            }

            tr = xnodes.OwnerDocument.CreateElement("tr");
            tab.AppendChild(tr);
            string[] ss14 = { "Af sup (app)", System.Math.Round(As, 2).ToString() + " cmq ", "", "tauc1", System.Math.Round(tauc1, 2).ToString() + " "+grandezzaS };
            for (i = 0; i < ss14.Length; i++)
            {
                td = xnodes.OwnerDocument.CreateElement("td");
                tr.AppendChild(td);
                td.InnerText = ss14[i];
            }

            tr = xnodes.OwnerDocument.CreateElement("tr");
            tab.AppendChild(tr);
            // The stirrup diameter is shown in mm as read from cbdstaffe.
            string[] ss15 = { "Af inf (camp)", System.Math.Round(Ai, 2).ToString() + " cmq ", "", "d staffe",staffe_fi+" mm" };
            for (i = 0; i < ss15.Length; i++)
            {
                td = xnodes.OwnerDocument.CreateElement("td");
                tr.AppendChild(td);
                td.InnerText = ss15[i];
            }

            tr = xnodes.OwnerDocument.CreateElement("tr");
            tab.AppendChild(tr);
            // The spacing shown is the capped tau0, not the raw computed spacing.
            string[] ss16 = {"","","","passo staffe",System.Math.Round(tau0, 0) + " cm" };
            for (i = 0; i < ss16.Length; i++)
            {
                td = xnodes.OwnerDocument.CreateElement("td");
                tr.AppendChild(td);
                td.InnerText = ss16[i];
            }

            tr = xnodes.OwnerDocument.CreateElement("tr");
            tab.AppendChild(tr);
            // L1 keeps one decimal here, while RTBtop and the message round it to a whole number.
            string[] ss17 = {"","","","L tratto staffe" ,System.Math.Round(L1, 1).ToString() + " cm" };
            for (i = 0; i < ss17.Length; i++)
            {
                td = xnodes.OwnerDocument.CreateElement("td");
                tr.AppendChild(td);
                td.InnerText = ss17[i];
            }


            // salva xml
            xnodes.OwnerDocument.Save(this.Filexml102_temp);

            // The save above writes the whole document that owns "dati_elemento" to
            // Filexml102_temp, not only this table. The final beam data is then copied onto
            // trave_ca before the drawing runs, and trave_ca.q is overwritten with the rounded
            // design load and its unit, replacing the unfactored sum stored earlier.
            trave_ca.numero = Nelem;
            trave_ca.piano = piano;
            trave_ca.FiloIn = filoIn;
            trave_ca.FiloFin = filoFin;
            trave_ca.Ai = Ai;
            trave_ca.As = As;
            trave_ca.b = b_d;
            trave_ca.classe_cls = classeCLS_temp;
            trave_ca.classe_Fe = classeFe_temp;
            trave_ca.h = h_d_d;
            trave_ca.L = passo1;
            trave_ca.Ma = Ma;
            trave_ca.Mm = Mm;
            trave_ca.q = Tot + " " + grandezza;
            trave_ca.sigma_c_amm = scamm;
            trave_ca.sigma_fe_amm = sigmafE_amm;
            trave_ca.V = V;

            // disegna trave
            // --------------
            disegna_trave_ca();

            // The label is cleared only after the drawing has run on the filled trave_ca.
            statusLabel1.Text = "";
            // The CDS table search runs only when chkTabulato is ticked, and butTabCDS is shown
            // again after it.
            if (chkTabulato.Checked) cerca_tabCDS_trave_ca();
            butTabCDS.Visible = true;
            return ret;
        }
    }
}
