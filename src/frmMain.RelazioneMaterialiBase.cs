/*
 * Builds the materials report (RM) as an XML document by merging a report template with the
 * structural input data. The template supplies the settings, the title, the summary and one
 * paragraph per material family. The input file's MATERIALI and TABELLE sections decide which
 * paragraphs appear and fill their placeholders. Relazione_crea_RM_base_xml reads both files,
 * copies template nodes into a fresh document through func_xml_copia_nodo, and writes the result
 * to the path held by the RM entry of Relazioni. It then hands the result to
 * Relazione_verifica_formatoXML and TV1_compila. xmlReplaceTexttabella is a separate helper that
 * substitutes text two levels below a given node.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using Word = Microsoft.Office.Interop.Word;
using System.Management;
using Ionic.Zip;

namespace briraDor
{
    public partial class frmMain : Form
    {
        #region riempimento dei campi testo della relazione xmlfico

        /// <summary>
        /// Replaces each occurrence of orig with strnew in the text of every grandchild of xNodo,
        /// meaning the children of each of its children. Nodes deeper down are reached only through
        /// the grandchild's combined InnerText, and the node passed in is never reassigned.
        /// </summary>
        void xmlReplaceTexttabella(ref XmlNode xNodo, string orig, string strnew) 
        {
            foreach (XmlNode n in xNodo) 
            {
                foreach (XmlNode n1 in n.ChildNodes) 
                {
                    // Only grandchildren whose combined text contains orig are rewritten, so every
                    // other node keeps its child markup untouched.
                    if (n1.InnerText.Contains(orig)) 
                    {
                        string valIni_new=n1.InnerText;
                        valIni_new=valIni_new.Replace(orig,strnew);
                        // Assigning InnerText replaces all child nodes of n1 with a single text
                        // node, so formatting elements below it are flattened. Example: orig
                        // '%%X%%' and strnew '5' turn the text 'a %%X%% b' into 'a 5 b'.
                        n1.InnerText=valIni_new;
                    }
                }
            }
        }
        #endregion

        #region Relazione sui materiali

        /// <summary>
        /// Crea la relazione RM da template XML 
        /// </summary>
        void Relazione_crea_RM_base_xml()
        {
            // Template and phrase files live under the application's startup folder, and the XML
            // folder is the default.
            string nomefile_xml_base = Application.StartupPath + "\\XML\\XmlRM_base.xml";
            string nomefile_testo_xml = Application.StartupPath + "\\XML\\Testi.xml";
            // A Norma of 0 switches both files to the XML_2008 folder, so the two paths always
            // come from the same folder.
            if (Progetto.Norma == 0)
            {
                nomefile_xml_base = Application.StartupPath + "\\XML_2008\\XmlRM_base.xml";
                nomefile_testo_xml = Application.StartupPath + "\\XML_2008\\Testi.xml";
            }
            // Doc is the report being built and Doc1 holds the template it is copied from; nodes
            // of Doc1 are never appended to Doc directly, only recreated or copied.
            XmlDocument Doc = new XmlDocument();
            XmlDocument Doc1 = new XmlDocument();


            // The report needs an entry named RM in Relazioni, because its XmlFile is the path
            // where the result is saved at the end.
            clRelazione RM1 = Relazioni.Find(r => r.nome == "RM");
            if (RM1 == null)
            {
                MessageBox.Show("Impossibile generare la relazione. RM inesistente");
                return;
            }

            // xmlfile is read now but used only by the final save, so an RM entry with an unusable
            // path fails there, inside the try.
            string xmlfile = RM1.XmlFile;


            bool esisteRM = false;
            clImg img = new clImg();

            // A missing template leaves esisteRM false and leads to the warning below. A loaded
            // template with no top-level nodes returns at once, without any message.
            if ( File.Exists(nomefile_xml_base) ) 
            {
                esisteRM = true;
                Doc1.Load(nomefile_xml_base);
                if ( Doc1.ChildNodes.Count > 0 )
                {
                }
                else
                {
                    esisteRM = false;
                    return;
                }
            }

            //rigenera la relazione da file base xml
            if (!esisteRM)
            {
                MessageBox.Show("Attenzione! Impossibile creare la relazione sui materiali (RM).\n Manca il file base xml");
                return;
            }
            // From here on esisteRM is true, so every later test of esisteRM passes and only the
            // presence of template and input nodes decides what is written.
            Doc1.Load(nomefile_xml_base);
            if ( Doc1.ChildNodes.Count < 1 ) return;

            // The last top-level node of the template is taken as its root, which passes over an
            // XML declaration or comments placed before the root element. The report root is a
            // new, empty element with the same name.
            XmlNode xn1 = Doc1.ChildNodes[Doc1.ChildNodes.Count - 1];
            XmlNode xn = Doc.CreateElement(xn1.Name);
            Doc.AppendChild(xn);

            if (xn == null) 
            {
                xn = Doc.CreateElement("RM");
                Doc.AppendChild(xn);
            }

            string testo = "";

            // Doct is loaded from the phrase file only when that file exists; a missing phrase
            // file does not stop generation.
            XmlDocument Doct = new XmlDocument();
            if (File.Exists(nomefile_testo_xml)) Doct.Load(nomefile_testo_xml);

            // fileCDSxml_Input is the input-data export the material classes are read from, and
            // without it nothing is generated or saved.
            if (!File.Exists(fileCDSxml_Input))
            {
                MessageBox.Show("Attenzione! Impossibile creare la relazione sui materiali (RM).\n Mancano i dati di input del CDS da cui leggere le caratteristiche dei materiali");
                return;
            }

            XmlDocument Doc_input = new XmlDocument();
            Doc_input.Load(fileCDSxml_Input);
            // The input root is looked up as an INPUT element. If there is none, the first
            // top-level node of the input document is used instead.
            XmlNode xn_input = Doc_input.SelectSingleNode("INPUT");
            if (xn_input == null && Doc_input.ChildNodes.Count > 0) xn_input = Doc_input.ChildNodes[0];
            if (xn_input == null)
            {
                MessageBox.Show("Attenzione! Impossibile creare la relazione sui materiali (RM).\n Non sono stati caricati i dati di input CDS");
                return;
            }
            // MATERIALI decides which paragraphs are emitted and TABELLE supplies the masonry
            // summary tables. Each must be present, or the method stops with a message before
            // anything is saved.
            XmlNode xn_materiali = xn_input.SelectSingleNode("MATERIALI");
            if (xn_materiali == null)
            {
                MessageBox.Show("Attenzione! Impossibile creare la relazione sui materiali (RM).\n Non c'è nessuna indicazione sui materiali nelle stampe di input CDS");
                return;
            }

            XmlNode xn_tabelle_dati = xn_input.SelectSingleNode("TABELLE");
            if (xn_tabelle_dati == null)
            {
                MessageBox.Show("Attenzione! Impossibile creare la relazione sui materiali (RM).\n Mancano le tabelle dati");
                return;
            }

            XmlNode xnew;

            //settings
            XmlNode settings = Doc.CreateElement("settings");
            if (esisteRM == true) 
            {
                xnew = xn1.SelectSingleNode("settings");
                if (xnew != null) 
                {
                    settings = Doc.CreateElement(xnew.Name);
                    settings.InnerXml = xnew.InnerXml;
                }
            }
            xn.AppendChild(settings);

            // The title falls back to this fixed text when the template has no titolo; only its
            // text is kept, not any markup inside it.
            testo = "RELAZIONE SUI MATERIALI";
            if (esisteRM == true) 
            {
                xnew = xn1.SelectSingleNode("titolo");
                if (xnew != null) testo = xnew.InnerText;
            }
            settings = Doc.CreateElement("titolo");
            settings.InnerText = testo;
            xn.AppendChild(settings);


            // The summary follows the settings pattern: an empty element unless the template has
            // one, in which case its inner XML is carried over.
            settings = Doc.CreateElement("sommario");
            if (esisteRM == true) 
            {
                xnew = xn1.SelectSingleNode("sommario");
                if (xnew != null) 
                {
                    settings = Doc.CreateElement(xnew.Name);
                    settings.InnerXml = xnew.InnerXml;
                }
            }
            xn.AppendChild(settings);


            XmlNode xn_tabelle;

            #region acciai C.A.
            // The reinforced concrete paragraph is built only when the input has MATERIALI/CA and
            // the template has paragrafo par_CA_01. Its texts are then taken from that template
            // paragraph by their nome attribute.
            xn_tabelle = xn_materiali.SelectSingleNode("CA");
            if (xn_tabelle != null) 
            {
                //copia i paragrafi presenti nell'xml di origine, potrebbero esserci delle personalizzazioni
                if (esisteRM == true) 
                {
                    xnew = xn1.SelectSingleNode("paragrafo[@nome='par_CA_01']");
                    if (xnew != null) 
                    {
                        // A new element with the template paragraph's name and attributes is
                        // created instead of a deep copy, so that only the texts selected below
                        // end up inside it.
                        XmlNode xnuovo = Doc.CreateElement(xnew.Name);
                        foreach (XmlAttribute a in xnew.Attributes) 
                        {
                            ((XmlElement)xnuovo).SetAttribute(a.Name,a.Value);
                        }
                        // The paragraph is appended before it is filled, so the fixed order CA,
                        // ACCIAIO, LEGNO, MURATURA of the sections below sets their order in the
                        // report, whatever their order in the template.
                        xn.AppendChild(xnuovo);

                        //copia il titolo
                        XmlNode xn_titolo = xnew.SelectSingleNode("titolo");
                        if ( xn_titolo != null )
                        {
                            XmlNode xn_latitle = func_xml_copia_nodo(Doc, xn_titolo.Name, xn_titolo, true, true, true, "");
                            xnuovo.AppendChild(xn_latitle);
                        }

                        //copia i subparagrafi
                        xn_titolo = xnew.SelectSingleNode("subparagrafi");
                        XmlNode xn_subparagrafi;
                        if (xn_titolo != null) 
                        {
                            // The subparagrafi container is copied with different flags from those
                            // used for texts. If the template lacks it, an empty one is created,
                            // so later appends always have a target.
                            xn_subparagrafi = func_xml_copia_nodo(Doc, xn_titolo.Name, xn_titolo, true, false, false, "");
                            xnuovo.AppendChild(xn_subparagrafi);
                        }
                        else 
                        {
                            xn_subparagrafi = Doc.CreateElement("subparagrafi");
                            xnuovo.AppendChild(xn_subparagrafi);
                        }

                        //conglomerato cementizio
                        xn_titolo = xnew.SelectSingleNode("subparagrafi/testo[@nome='par_CA_01_testo_00_conglomcem']");
                        if (xn_titolo != null) 
                        {
                            XmlNode xn_cop = func_xml_copia_nodo(Doc, xn_titolo.Name, xn_titolo, true, true, true, "");
                            // Carriage returns are stripped from this text; the placeholder texts
                            // further down also strip line feeds.
                            xn_cop.InnerText = xn_cop.InnerText.Replace("\r","");
                            xn_subparagrafi.AppendChild(xn_cop);
                        }

                        //fondazione
                        XmlNodeList xel = xn_materiali.SelectNodes("CA/materiale[@Elem='FOND.']");
                        if (xel.Count > 0) 
                        {
                            xn_titolo = xnew.SelectSingleNode("subparagrafi/testo[@nome='par_CA_01_testo_00_magrone']");
                            if (xn_titolo != null) 
                            {
                                XmlNode xn_cop = func_xml_copia_nodo(Doc, xn_titolo.Name, xn_titolo, true, true, true, "");
                                xn_cop.InnerText = xn_cop.InnerText.Replace("\n", "");
                                xn_cop.InnerText = xn_cop.InnerText.Replace("\r", "");
                                xn_subparagrafi.AppendChild(xn_cop);
                            }
                        }

                        //testo fondazioni
                        string aclasse = "";
                        string arck = "";
                        string atmp = "";
                        foreach (XmlNode xel1 in xel)
                        {
                            if (xel1.Attributes.GetNamedItem("Classe_CLS") != null) atmp = xel1.Attributes.GetNamedItem("Classe_CLS").Value;
                            if ( ! aclasse.Contains(atmp) && atmp != "" ) aclasse += atmp + "|";
                            if (xel1.Attributes.GetNamedItem("Classe_Acciaio") != null) atmp = xel1.Attributes.GetNamedItem("Classe_Acciaio").Value;
                            if ( ! arck.Contains(atmp) && atmp != "" ) arck += atmp + "|";
                        }
                        // The trailing separator is removed; the array feeds the Rck loop, and the
                        // text shown to the reader uses commas. Example: 'C25/30|C28/35|' becomes
                        // 'C25/30, C28/35'.
                        if ((aclasse.EndsWith("|"))) aclasse = aclasse.Substring(0, aclasse.Length - 1);
                        string[] ss=aclasse.Split('|');
                        aclasse=aclasse.Replace("|",", ");
                        arck = "";
                        // Each class yields an Rck value from the part after '/', trimmed, with
                        // '0' appended: 'C25/30' gives 'Rck 300', so two classes give 'Rck 300,
                        // Rck 350'. A class without '/' adds nothing, yet ', ' still follows it
                        // unless it is last. An empty list splits into one empty entry, and arck
                        // stays empty.
                        for (int i = 0; i < ss.Length; i++)
                        {
                            atmp=ss[i];
                            string[] s1 = atmp.Split('/');
                            if (s1.Length > 1) { atmp = s1[1].Trim() + "0"; arck += "Rck " + atmp; }
                            if (i < ss.Length - 1) arck += ", ";
                        }
  
                        if (xel.Count > 0) 
                        {
                            // The foundation text gets the class list in %%CLASSE_CA%% and the Rck
                            // list in %%Rck%%, then loses its line breaks so it reads as one
                            // paragraph.
                            xn_titolo = xnew.SelectSingleNode("subparagrafi/testo[@nome='par_CA_01_testo_00_fondazione']");
                            if (xn_titolo != null) 
                            {
                                XmlNode xn_cop = func_xml_copia_nodo(Doc, xn_titolo.Name, xn_titolo, true, true, true, "");
                                xn_cop.InnerText = xn_cop.InnerText.Replace("%%CLASSE_CA%%",aclasse);
                                xn_cop.InnerText = xn_cop.InnerText.Replace("%%Rck%%", arck);
                                xn_cop.InnerText = xn_cop.InnerText.Replace("\n", "");
                                xn_cop.InnerText = xn_cop.InnerText.Replace("\r", "");
                                xn_subparagrafi.AppendChild(xn_cop);
                            }
                        }

                        //elevazione
                        xel = xn_materiali.SelectNodes("CA/materiale[@Elem='ELEV.']");
                        aclasse = "";
                        arck = "";
                        atmp = "";
                        foreach (XmlNode xel1 in xel)
                        {
                            if (xel1.Attributes.GetNamedItem("Classe_CLS") != null) atmp = xel1.Attributes.GetNamedItem("Classe_CLS").Value;
                            if (!aclasse.Contains( atmp ) && atmp!="") aclasse += atmp + "|";
                            if (xel1.Attributes.GetNamedItem("Classe_Acciaio") != null) atmp = xel1.Attributes.GetNamedItem("Classe_Acciaio").Value;
                            if (!arck.Contains(atmp) && atmp != "") arck += atmp + "|";
                        }
                        if ((aclasse.EndsWith("|"))) aclasse = aclasse.Substring(0, aclasse.Length - 1);
                        ss = aclasse.Split('|');
                        aclasse=aclasse.Replace("|", ", ");
                        arck = "";
                        for (int i = 0; i < ss.Length; i++)
                        {
                            atmp=ss[i];
                            string[] s1 = atmp.Split('/');
                            if (s1.Length > 1) { atmp = s1[1].Trim() + "0"; arck += "Rck " + atmp; }
                            if (i < ss.Length - 1) arck += ", ";
                        }
                        // As with foundations, the elevation text is added only when at least one
                        // elevation material exists and the template has the text.
                        if (xel.Count > 0) 
                        {
                            xn_titolo = xnew.SelectSingleNode("subparagrafi/testo[@nome='par_CA_01_testo_00_elevazione']");
                            if (xn_titolo != null) 
                            {
                                XmlNode xn_cop = func_xml_copia_nodo(Doc, xn_titolo.Name, xn_titolo, true, true, true, "");
                                xn_cop.InnerText = xn_cop.InnerText.Replace("%%CLASSE_CA%%", aclasse);
                                xn_cop.InnerText = xn_cop.InnerText.Replace("%%Rck%%", arck);
                                xn_cop.InnerText = xn_cop.InnerText.Replace("\n", "");
                                xn_cop.InnerText = xn_cop.InnerText.Replace("\r", "");
                                xn_subparagrafi.AppendChild(xn_cop);
                            }
                        }

                        //setti
                        xel = xn_materiali.SelectNodes("CA/materiale[@elemento='setti']");
                        aclasse = "";
                        arck = "";
                        atmp = "";
                        foreach (XmlNode xel1 in xel)
                        {
                            if (xel1.Attributes.GetNamedItem("Classe_CLS") != null) atmp = xel1.Attributes.GetNamedItem("Classe_CLS").Value;
                            if (!aclasse.Contains( atmp ) && atmp!="") aclasse += atmp + "|";
                            if (xel1.Attributes.GetNamedItem("Classe_Acciaio") != null) atmp = xel1.Attributes.GetNamedItem("Classe_Acciaio").Value;
                            if (!arck.Contains(atmp) && atmp != "") arck += atmp + "|";
                        }
                        if ((aclasse.EndsWith("|"))) aclasse = aclasse.Substring(0, aclasse.Length - 1);
                        ss = aclasse.Split('|');
                        aclasse=aclasse.Replace("|", ", ");
                        arck = "";
                        for (int i = 0; i < ss.Length; i++)
                        {
                            atmp=ss[i];
                            string[] s1 = atmp.Split('/');
                            if (s1.Length > 1) { atmp = s1[1].Trim() + "0"; arck += "Rck " + atmp; }
                            if (i < ss.Length - 1) arck += ", ";
                        }
                        if (xel.Count > 0) 
                        {
                            xn_titolo = xnew.SelectSingleNode("subparagrafi/testo[@nome='par_CA_01_testo_00_setti']");
                            if (xn_titolo != null) 
                            {
                                XmlNode xn_cop = func_xml_copia_nodo(Doc, xn_titolo.Name, xn_titolo, true, true, true, "");
                                xn_cop.InnerText = xn_cop.InnerText.Replace("%%CLASSE_CA%%", aclasse);
                                xn_cop.InnerText = xn_cop.InnerText.Replace("%%Rck%%", arck);
                                xn_cop.InnerText = xn_cop.InnerText.Replace("\n", "");
                                xn_cop.InnerText = xn_cop.InnerText.Replace("\r", "");
                                xn_subparagrafi.AppendChild(xn_cop);
                            }
                        }

                        //ferri
                        xn_titolo = xnew.SelectSingleNode("subparagrafi/testo[@nome='par_CA_01_testo_01_acciaio']");
                        if ( xn_titolo != null) 
                        {
                            XmlNode xn_cop = func_xml_copia_nodo(Doc, xn_titolo.Name, xn_titolo, true, true, true, "");
                            xn_cop.InnerText = xn_cop.InnerText.Replace("\r","");
                            xn_subparagrafi.AppendChild(xn_cop);
                        }


                        //fe acciaio ca testo
                        xel = xn_materiali.SelectNodes("CA/materiale[@Classe_Acciaio]");
                        aclasse = "";
                        arck = "";
                        atmp = "";
                        foreach (XmlNode xel1 in xel)
                        {
                            if (xel1.Attributes.GetNamedItem("Classe_Acciaio") != null) atmp = xel1.Attributes.GetNamedItem("Classe_Acciaio").Value;
                            if (!aclasse.Contains( atmp ) && atmp!="")
                            {
                                aclasse += atmp + "|";
                            }
                        }
                        if ((aclasse.EndsWith("|"))) aclasse = aclasse.Substring(0, aclasse.Length - 1);
                        ss = aclasse.Split('|');
                        aclasse=aclasse.Replace("|", ", ");
                        
                        if (xel.Count > 0) 
                        {
                            xn_titolo = xnew.SelectSingleNode("subparagrafi/testo[@nome='par_CA_01_testo_01_acciaio_ca']");
                            if (xn_titolo != null) 
                            {
                                XmlNode xn_cop = func_xml_copia_nodo(Doc, xn_titolo.Name, xn_titolo, true, true, true, "");
                                xn_cop.InnerText = xn_cop.InnerText.Replace("%%Fe%%", aclasse);
                                xn_cop.InnerText = xn_cop.InnerText.Replace("\n", "");
                                xn_cop.InnerText = xn_cop.InnerText.Replace("\r", "");
                                xn_subparagrafi.AppendChild(xn_cop);
                            }
                        }
                    }
                }
            }
            #endregion

            #region acciai carpenteria

            // The structural steel paragraph follows the CA pattern: it is built only when
            // MATERIALI/ACCIAIO and the template paragrafo par_ACCIAIO_01 both exist.
            xn_tabelle = xn_materiali.SelectSingleNode("ACCIAIO");
            if (xn_tabelle != null) 
            {
                if (esisteRM == true) 
                {
                    xnew = xn1.SelectSingleNode("paragrafo[@nome='par_ACCIAIO_01']");
                    if (xnew != null) 
                    {
                        XmlNode xnuovo = Doc.CreateElement(xnew.Name);
                        foreach (XmlAttribute a in xnew.Attributes) 
                        {
                            ((XmlElement)xnuovo).SetAttribute(a.Name,a.Value);
                        }
                        xn.AppendChild(xnuovo);

                        //copia il titolo
                        XmlNode xn_titolo = xnew.SelectSingleNode("titolo");
                        if (xn_titolo != null) 
                        {
                            XmlNode xn_latitle = func_xml_copia_nodo(Doc, xn_titolo.Name, xn_titolo, true, true, true, "");
                            xnuovo.AppendChild(xn_latitle);
                        }


                        xn_titolo = xnew.SelectSingleNode("subparagrafi");
                        XmlNode xn_subparagrafi;
                        if (xn_titolo != null) 
                        {
                            xn_subparagrafi = func_xml_copia_nodo(Doc, xn_titolo.Name, xn_titolo, true, false, false, "");
                            xnuovo.AppendChild(xn_subparagrafi);
                        }
                        else 
                        {
                            xn_subparagrafi = Doc.CreateElement("subparagrafi");
                            xnuovo.AppendChild(xn_subparagrafi);
                        }

                        // Distinct steel grades come from each ACCIAIO material's classe
                        // attribute, with the same substring-based skipping used for the concrete
                        // classes.
                        XmlNodeList xel = xn_materiali.SelectNodes("ACCIAIO/materiale[@classe]");
                        string aclasse = ""; string atmp="";
                        foreach (XmlNode xel1 in xel)
                        {
                            if (xel1.Attributes.GetNamedItem("classe") != null) atmp = xel1.Attributes.GetNamedItem("classe").Value;
                            if (!aclasse.Contains(atmp) && atmp!="") aclasse += atmp + "|";
                        }
                        if ((aclasse.EndsWith("|"))) aclasse = aclasse.Substring(0, aclasse.Length - 1);
                        string [] ss=aclasse.Split('|');
                        aclasse=aclasse.Replace("|", ", ");

                        //testo fe acciaio carpenteria
                        if (xel.Count > 0) 
                        {
                            // Text variant _1 is used for a single material and _2 for more. The
                            // count is of material nodes, not of distinct grades, so two materials
                            // of the same grade still pick _2.
                            atmp = "subparagrafi/testo[@nome='par_Acciaio_01_testo_01_acciaio_carpenteria_1']";
                            if (xel.Count > 1) atmp = "subparagrafi/testo[@nome='par_Acciaio_01_testo_01_acciaio_carpenteria_2']";
                            xn_titolo = xnew.SelectSingleNode(atmp);
                            if (xn_titolo != null) 
                            {
                                XmlNode xn_cop = func_xml_copia_nodo(Doc, xn_titolo.Name, xn_titolo, true, true, true, "");
                                // The grade list replaces %%Classe_Fe%%, and only carriage returns
                                // are removed, so line feeds in this text are kept.
                                xn_cop.InnerText = xn_cop.InnerText.Replace("%%Classe_Fe%%",aclasse);
                                xn_cop.InnerText = xn_cop.InnerText.Replace("\r", "");
                                xn_subparagrafi.AppendChild(xn_cop);
                            }
                        }
                    }
                }
            }
            #endregion

            #region mat legno

            // The timber paragraph is built only when MATERIALI/LEGNO and the template paragrafo
            // par_LEGNO_01 both exist.
            xn_tabelle = xn_materiali.SelectSingleNode("LEGNO");
            if (xn_tabelle != null) 
            {
                if (esisteRM == true) 
                {
                    xnew = xn1.SelectSingleNode("paragrafo[@nome='par_LEGNO_01']");
                    if (xnew != null) 
                    {
                        XmlNode xnuovo = Doc.CreateElement(xnew.Name);
                        foreach (XmlAttribute a in xnew.Attributes) 
                        {
                            ((XmlElement)xnuovo).SetAttribute(a.Name, a.Value);
                        }
                        xn.AppendChild(xnuovo);

                        //copia il titolo
                        XmlNode xn_titolo = xnew.SelectSingleNode("titolo");
                        if (xn_titolo != null) 
                        {
                            XmlNode xn_latitle = func_xml_copia_nodo(Doc, xn_titolo.Name, xn_titolo, true, true, true, "");
                            xnuovo.AppendChild(xn_latitle);
                        }

                        //copia i subparagrafi
                        xn_titolo = xnew.SelectSingleNode("subparagrafi");
                        XmlNode xn_subparagrafi;
                        if (xn_titolo != null) 
                        {
                            xn_subparagrafi = func_xml_copia_nodo( Doc, xn_titolo.Name, xn_titolo, true, false, false, "");
                            xnuovo.AppendChild(xn_subparagrafi);
                        }
                        else 
                        {
                            xn_subparagrafi = Doc.CreateElement("subparagrafi");
                            xnuovo.AppendChild(xn_subparagrafi);
                        }

                        //modifica il testo 01
                        XmlNodeList xel2 = xn_materiali.SelectNodes("LEGNO/materiale[@classe]");
                        string aclasse = ""; string atmp = "";
                        foreach ( XmlNode xel1 in xel2)
                        {

                            if (xel1.Attributes.GetNamedItem("classe") != null) atmp = xel1.Attributes.GetNamedItem("classe").Value;
                            if (!aclasse.Contains(atmp) && atmp != "" ) 
                            {
                                aclasse += atmp + "|";
                            }
                        }
                        if ((aclasse.EndsWith("|"))) aclasse = aclasse.Substring(0, aclasse.Length - 1);
                        string [] ss = aclasse.Split('|');
                        aclasse = aclasse.Replace("|", ", ");
                        if (xel2.Count > 0) 
                        {
                            atmp = "subparagrafi/testo[@nome='par_Legno_01_testo_01_legno_C_1']";
                            if (xel2.Count > 1) atmp = "subparagrafi/testo[@nome='par_Legno_01_testo_01_legno_C_2']";
                            //se ci sono due legni testo2 se ce ne solo 1 testo1
                            xn_titolo = xnew.SelectSingleNode(atmp);
                            if (xn_titolo != null) 
                            {
                                XmlNode xn_cop = func_xml_copia_nodo(Doc, xn_titolo.Name, xn_titolo, true, true, true, "");
                                // Unlike the other sections, the substitutions here run on
                                // InnerXml, so markup inside the timber text survives the
                                // replacement.
                                xn_cop.InnerXml = xn_cop.InnerXml.Replace("%%Classe_legno%%", aclasse);
                                xn_cop.InnerXml = xn_cop.InnerXml.Replace("\r", "");
                                xn_subparagrafi.AppendChild(xn_cop);
                            }
                            #region inserimento delle tabelle
                            // Class tables are chosen by case-sensitive substring tests on the
                            // whole joined list, so one list can add several images, in the order
                            // C, D, LL_h, LL_c. Example: 'C24, GL24h' adds the C table and,
                            // because it contains both GL and h, the LL_h table.
                            atmp = "";
                            if (aclasse.Contains("C")) 
                            {
                                atmp = "subparagrafi/immagine[@nome='tab_legno_classe_C']";
                                xn_titolo = xnew.SelectSingleNode(atmp);
                                if (xn_titolo != null) 
                                {
                                    XmlNode xn_cop = func_xml_copia_nodo(Doc, xn_titolo.Name, xn_titolo, true, true, true, "");
                                    xn_subparagrafi.AppendChild(xn_cop);
                                }
                            }
                            if (aclasse.Contains("D")) 
                            {
                                atmp = "subparagrafi/immagine[@nome='tab_legno_classe_D']";
                                xn_titolo = xnew.SelectSingleNode(atmp);
                                if (xn_titolo != null) 
                                {
                                    XmlNode xn_cop = func_xml_copia_nodo(Doc, xn_titolo.Name, xn_titolo, true, true, true, "");
                                    xn_subparagrafi.AppendChild(xn_cop);
                                }
                            }
                            // GL and the suffix letter are tested separately on the joined list,
                            // so they may come from different classes in it.
                            if (aclasse.Contains("GL") && aclasse.Contains("h")) 
                            {
                                atmp = "subparagrafi/immagine[@nome='tab_legno_classe_LL_h']";
                                xn_titolo = xnew.SelectSingleNode(atmp);
                                if (xn_titolo != null) 
                                {
                                    XmlNode xn_cop = func_xml_copia_nodo(Doc, xn_titolo.Name, xn_titolo, true, true, true, "");
                                    xn_subparagrafi.AppendChild(xn_cop);
                                }
                            }
                            if (aclasse.Contains("GL") && aclasse.Contains("c"))
                            {
                                atmp = "subparagrafi/immagine[@nome='tab_legno_classe_LL_c']";
                                xn_titolo = xnew.SelectSingleNode(atmp);
                                if (xn_titolo != null)
                                {
                                    XmlNode xn_cop = func_xml_copia_nodo(Doc, xn_titolo.Name, xn_titolo, true, true, true, "");
                                    xn_subparagrafi.AppendChild(xn_cop);
                                }
                            }
                            #endregion
                        }
                    }
                }
            }
            #endregion

            #region muratura
            // The masonry paragraph is built only when MATERIALI/MURATURA and the template
            // paragrafo par_MURATURA_01 both exist.
            xn_tabelle = xn_materiali.SelectSingleNode("MURATURA");
            if (xn_tabelle != null) 
            {
                if (esisteRM == true) 
                {
                    xnew = xn1.SelectSingleNode("paragrafo[@nome='par_MURATURA_01']");
                    if (xnew != null) 
                    {
                        XmlNode xnuovo = Doc.CreateElement(xnew.Name);
                        foreach (XmlAttribute a in xnew.Attributes) 
                        {
                            ((XmlElement)xnuovo).SetAttribute(a.Name,a.Value);
                        }
                        xn.AppendChild(xnuovo);

                        //copia il titolo
                        XmlNode xn_titolo = xnew.SelectSingleNode("titolo");
                        if (xn_titolo != null) 
                        {
                            XmlNode xn_latitle = func_xml_copia_nodo(Doc, xn_titolo.Name, xn_titolo, true, true, true, "");
                            xnuovo.AppendChild(xn_latitle);
                        }


                        xn_titolo = xnew.SelectSingleNode("subparagrafi");
                        XmlNode xn_subparagrafi;
                        if (xn_titolo != null) 
                        {
                            xn_subparagrafi = func_xml_copia_nodo(Doc, xn_titolo.Name, xn_titolo, true, false, false, "");
                            xnuovo.AppendChild(xn_subparagrafi);
                        }
                        else 
                        {
                            xn_subparagrafi = Doc.CreateElement("subparagrafi");
                            xnuovo.AppendChild(xn_subparagrafi);
                        }

                        // Any masonry material triggers the whole block; none of its attributes is
                        // read.
                        XmlNodeList xel = xn_materiali.SelectNodes("MURATURA/materiale");
                        string atmp = "";
                        if (xel.Count > 0) 
                        {
                            // The two texts on existing masonry are copied with only carriage
                            // returns removed.
                            atmp = "subparagrafi/testo[@nome='par_Muratura_01_testo_01_esistente']";
                            xn_titolo = xnew.SelectSingleNode(atmp);
                            if (xn_titolo != null) 
                            {
                                XmlNode xn_cop = func_xml_copia_nodo(Doc, xn_titolo.Name, xn_titolo, true, true, true, "");
                                xn_cop.InnerText = xn_cop.InnerText.Replace("\r", "");
                                xn_subparagrafi.AppendChild(xn_cop);
                            }

                            atmp = "subparagrafi/testo[@nome='par_Muratura_01_testo_02_esistente']";
                            xn_titolo = xnew.SelectSingleNode(atmp);
                            if (xn_titolo != null) 
                            {
                                XmlNode xn_cop = func_xml_copia_nodo(Doc, xn_titolo.Name, xn_titolo, true, true, true, "");
                                xn_cop.InnerText = xn_cop.InnerText.Replace("\r", "");
                                xn_subparagrafi.AppendChild(xn_cop);
                            }

                            // %%LC%% and %%FC%% are filled from DatiGenerali.LC and
                            // DatiGenerali.FC. No Replace strips line breaks from this text.
                            atmp = "subparagrafi/testo[@nome='par_Muratura_01_testo_03_LC']";
                            xn_titolo = xnew.SelectSingleNode(atmp);
                            if (xn_titolo != null) 
                            {
                                XmlNode xn_cop = func_xml_copia_nodo(Doc, xn_titolo.Name, xn_titolo, true, true, true, "");
                                xn_cop.InnerText = xn_cop.InnerText.Replace("%%LC%%", DatiGenerali.LC);
                                xn_cop.InnerText = xn_cop.InnerText.Replace("%%FC%%", DatiGenerali.FC.ToString());
                                xn_subparagrafi.AppendChild(xn_cop);
                            }

                            //tabella
                            XmlNode xn_tab = xn_tabelle_dati.SelectSingleNode("tabella[@nome='Muratura_Tabella_sintesi_1']");
                            if (xn_tab != null) 
                            {
                                XmlNode xn_cop = func_xml_copia_nodo(Doc, xn_tab.Name, xn_tab, true, true, true, "");
                                xn_subparagrafi.AppendChild(xn_cop);
                                ((XmlElement)xn_cop).SetAttribute("autofit","page");
                            }
                            xn_tab = xn_tabelle_dati.SelectSingleNode("tabella[@nome='Muratura_Tabella_sintesi_2']");
                            if (xn_tab != null)
                            {
                                XmlNode xn_cop = func_xml_copia_nodo(Doc, xn_tab.Name, xn_tab, true, true, true, "");
                                xn_subparagrafi.AppendChild(xn_cop);
                                ((XmlElement)xn_cop).SetAttribute("autofit", "page");
                            }
                            xn_tab = xn_tabelle_dati.SelectSingleNode("tabella[@nome='Muratura_Tabella_sintesi_3']");
                            if (xn_tab != null)
                            {
                                XmlNode xn_cop = func_xml_copia_nodo(Doc, xn_tab.Name, xn_tab, true, true, true, "");
                                xn_subparagrafi.AppendChild(xn_cop);
                                ((XmlElement)xn_cop).SetAttribute("autofit", "page");
                            }
                            xn_tab = xn_tabelle_dati.SelectSingleNode("tabella[@nome='Muratura_Tabella_sintesi_4']");
                            if (xn_tab != null)
                            {
                                XmlNode xn_cop = func_xml_copia_nodo(Doc, xn_tab.Name, xn_tab, true, true, true, "");
                                xn_subparagrafi.AppendChild(xn_cop);
                                ((XmlElement)xn_cop).SetAttribute("autofit", "page");
                            }

                            #region inserimento delle tabelle passo 04

                            // The closing masonry text is copied unchanged, after the tables.
                            atmp = "subparagrafi/testo[@nome='testo_par_Muratura_01_testo_03_esistente']";
                            xn_titolo = xnew.SelectSingleNode(atmp);
                            if (xn_titolo != null) 
                            {
                                XmlNode xn_cop = func_xml_copia_nodo(Doc, xn_titolo.Name, xn_titolo, true, true, true, "");
                                xn_subparagrafi.AppendChild(xn_cop);
                            }
                            #endregion
                        }
                    }
                }
            }
            #endregion
            // The report is saved to the RM entry's XmlFile and then checked by
            // Relazione_verifica_formatoXML with the root name. Any exception from either shows
            // the coded message and skips TV1_compila.
            try 
            {
                Doc.Save(xmlfile);
                Relazione_verifica_formatoXML(xmlfile, xn.Name);
            }
            catch 
            {
                MessageBox.Show("Attenzione! impossibile creare la relazione RM! \n cod. 65479");
                return;
            }
            // TV1_compila runs only after both the save and the format check have finished without
            // an exception.
            TV1_compila("");
        }

        #endregion
    }
}
