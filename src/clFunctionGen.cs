/*
 * Static helpers that parse numbers written with either '.' or ',' and with exponent notation,
 * search material and image lists, show a modal text prompt and copy XML nodes.
 * func_converti_string_to_db sends strings containing an "e" to func_converti_stringE_to_db, which
 * parses the mantissa by calling back into func_converti_string_to_db. Both rely on
 * kf_format_str_number to normalise separators, and bad input gives 0 rather than an exception.
 * The material finders run their conditions in sequence, so a later matching condition replaces an
 * earlier result. xmlNodeTesto_setInnerText_rtf uses xmlNode_get_copy to pull "sezione" children
 * from an external XML node in beside a text node.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Drawing;
using System.Drawing.Imaging;
using System.Xml.XPath;
using System.Xml.Schema;
using NorvaVio;

namespace briraDor {
    class clFunctionGen
    {
        /// <summary>
        /// Read once when the type is initialised, so a later change of the current culture is not
        /// reflected.
        /// </summary>
        public static string Virgoladecimale = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

        public static double func_converti_string_to_db(string str)
        {

            if (str == "")
                return 0;

            // Any 'e' or 'E' sends the string to the exponent parser, which calls back here only
            // for the part before the exponent.
            if (str.ToLower().Contains("e"))
                return func_converti_stringE_to_db(str);

            System.Globalization.NumberFormatInfo ni = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;
            double tmp = 0;
            string decsep = ni.NumberDecimalSeparator;
            string grupsep = ni.NumberGroupSeparator;
            
            try
            {

                // With ',' as the culture separator, "1.234,5" becomes "1234,5" and parses to
                // 1234.5; a parse failure leaves 0.
                str = kf_format_str_number(str);

                tmp = System.Convert.ToDouble(str, ni);
            }
            catch 
            { 
            }

            return tmp;
        }
        /// <summary>
        /// Cuts at the first '.' or ',', so "12.7" gives 12 and "1.234" gives 1; text that still
        /// fails int.Parse returns 0.
        /// </summary>
        public static int func_converti_string_to_int(string str)
        {
            if (str == "")
                return 0;

            int tmp = 0;

            try
            {
                if (str.Contains("."))
                    str = str.Split('.')[0];

                if (str.Contains(","))
                    str = str.Split(',')[0];

                tmp = int.Parse(str);
                return tmp;
            }
            catch
            {
                return tmp;
            }

        }

        /// <summary>
        /// Trace for "1,5E-03": lowered and split into "1,5" and "-03", segno -1, leading zero
        /// removed to give exponent 3, mantissa 1.5, result 1.5 × 10^-3 = 0.0015.
        /// </summary>
        public static double func_converti_stringE_to_db(string str)
        {
            if (str == "")
                return 0;

            str= str.ToLower();

            string[] strart = str.Split(new char[] { 'e' });
            System.Globalization.NumberFormatInfo ni = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;
            double tmp = 0;
            double tmp2 = 0;
            int segno = 1;
            if (strart.Length> 1)
            {
                if (strart[1].StartsWith("-")) segno = -1;
                if (strart[1].StartsWith("+")) segno = 1;
            }

            double ddd = 1;

            // Without an exponent part only the mantissa is parsed; if the first conversion
            // throws, the result stays 0.
            if (strart.Length == 1)
            {
                try
                {
                    string tmpxx = strart[0].Replace(".", ",");
                    tmp = System.Convert.ToDouble(tmpxx.Replace(",", ni.NumberDecimalSeparator), ni);
                    tmp = func_converti_string_to_db(strart[0]);

                }
                catch
                {
                }
            }
            else
            {
                try
                {

                    string strs = strart[1].Replace("-", "");
                    strs = strs.Replace("+", "");

                    // Strips up to ten leading zeros from the exponent digits; setting i to 100
                    // ends the loop at the first non-zero character.
                    for (int i = 0; i < 10; i++)
                    {
                        if (strs.StartsWith("0"))
                        {
                            strs = strs.Substring(1, strs.Length - 1);
                            // continua
                        }
                        else
                        {
                            i = 100; // exit
                        }
                    }
                    // These conversions act as a check: if the mantissa fails here, the catch
                    // skips the scaling and 0 is returned, and a successful value is replaced on
                    // the next lines.
                    tmp = System.Convert.ToDouble(strart[0].Replace(",", Virgoladecimale).Replace(".", Virgoladecimale), ni);
                    tmp2 = System.Convert.ToDouble(strs.Replace(",", ni.NumberDecimalSeparator).Replace(".", Virgoladecimale), ni);

                    tmp = func_converti_string_to_db(strart[0]);
                    tmp = tmp * Math.Pow(10, segno * tmp2);
                }
                catch
                {
                }
            }
            return tmp;
        }

        /// <summary>
        /// Turns every '.' and ',' into the culture separator, then keeps only the last one as the
        /// decimal mark: with ',' "1.234.567,89" becomes "1234567,89", and with '.' "1.234" stays
        /// 1.234.
        /// </summary>
        public static string kf_format_str_number(string instr)
        {

            string str = instr;
            str = str.Replace(".", Virgoladecimale);
            str = str.Replace(",", Virgoladecimale);
            char sep = '.';
            if (Virgoladecimale == ",") sep = ',';
            if (str.Split(sep).Length > 1)
            {
                string[] strs = str.Split(sep);
                string tmp = strs[0];
                try
                {
                    for (int i = 1; i < strs.Length; i++)
                    {
                        if (i == strs.Length - 1) tmp += Virgoladecimale;
                        tmp += strs[i];
                    }
                }
                catch { }
                str = tmp;
            }
            return str;
        }

        /// <summary>
        /// Each condition below is checked in turn, and any that holds replaces fMat; for tipo
        /// "setti" with a classe_fe_ca, the tipo/num search is overridden by the elemento/num/class
        /// search. The result is null when the last applicable search finds nothing, even if an
        /// earlier one matched.
        /// </summary>
        public static clMateriale find_materiale(string tipo, string num, string classe_fe_ca, string extra, ref List<clMateriale> ArchivioMateriale)
        {
            clMateriale fMat = null;
            if (tipo != "" && extra == "") fMat = ArchivioMateriale.Find(m => m.tipo == tipo && m.num_archivio == num);
            if (tipo == "") fMat = ArchivioMateriale.Find(m => m.num_archivio == num);
            if (tipo == "shell") fMat = ArchivioMateriale.Find(m => m.num_archivio == num && m.elemento == tipo);
            if (tipo != "" && extra != "") fMat = ArchivioMateriale.Find(m => m.tipo == tipo && m.num_archivio == num && m.extra == extra);
            if (tipo == "setti" && classe_fe_ca != "") fMat = ArchivioMateriale.Find(m => m.elemento == tipo && m.num_archivio == num && m.classe_fe_ca == classe_fe_ca);
            if (tipo == "piastre" && classe_fe_ca != "") fMat = ArchivioMateriale.Find(m => m.elemento == tipo && m.num_archivio == num && m.classe_fe_ca == classe_fe_ca);
            return fMat;
        }
        /// <summary>
        /// Tries each '|'-separated term in order and returns the first image whose lowercased,
        /// space-free file name contains the lowercased term; the predicate is built once but reads
        /// the shared loop variable i, so each pass uses the current term.
        /// </summary>
        public static clImg find_immagine(string nomi_conteins, ref List<clImg> List)
        {
            clImg ss = null;
            if (nomi_conteins == "") return null;
            string[] ArrS = nomi_conteins.Split('|');
            Predicate<clImg> predImg = null;
            for (int i = 0; i < ArrS.Length; i++)
            {
                if (predImg == null) predImg = imgxx => imgxx.filename.ToLower().Replace(" ", "").Contains(ArrS[i].ToLower());
                ss = List.Find(predImg);
                if (ss != null) return ss;
            }

            return ss;
        }
        /// <summary>
        /// Conditions depend on which of the three arguments are empty, and a later true condition
        /// replaces the earlier result; with all three empty, no search runs and null is returned.
        /// </summary>
        public static clMateriale find_materiale_asta_ca(string elemento, string critprog, string num, ref List<clMateriale> ArchivioMateriale)
        {
            clMateriale fMat = null;
            if (elemento != "" && critprog != "" && num != "") fMat = ArchivioMateriale.Find(m => m.elemento == elemento && m.num_archivio == num && m.crit_progetto == critprog);
            if (elemento == "" && critprog == "" && num != "") fMat = ArchivioMateriale.Find(m => m.num_archivio == num);
            if (elemento == "" && critprog != "" && num != "") fMat = ArchivioMateriale.Find(m => m.num_archivio == num && m.crit_progetto == critprog);
            if (elemento != "" && critprog == "") fMat = ArchivioMateriale.Find(m => m.elemento == elemento && m.num_archivio == num);
            if (elemento != "" && critprog != "" && num == "") fMat = ArchivioMateriale.Find(m => m.elemento == elemento && m.crit_progetto == critprog);
            return fMat;
        }

        /// <summary>
        /// classe must always match; tipo is also compared only when it is not empty.
        /// </summary>
        public static clMateriale find_materiale_acciaio(string classe, string tipo, ref List<clMateriale> ArchivioMateriale)
        {
            clMateriale fMat = null;
            if (tipo != "") fMat = ArchivioMateriale.Find(m => m.classe == classe && m.tipo == tipo );
            if (tipo == "") fMat = ArchivioMateriale.Find(m => m.classe == classe);
            return fMat;
        }
        /// <summary>
        /// Matching uses num_archivio_CDS alone; an empty value returns null without searching.
        /// </summary>
        public static clMaterialeMuratura find_materiale_muratura(string tipo, string num_archivio_CDS, ref List<clMaterialeMuratura> ArchivioMateriale)
        {
            clMaterialeMuratura fMat = null;
            if(num_archivio_CDS != "") fMat = ArchivioMateriale.Find(m => m.numero_archivio_CDS == num_archivio_CDS);
            return fMat;
        }
        /// <summary>
        /// Shows a modal prompt; value brings the initial text in and always carries the box's
        /// final text out, whether OK or Cancel was pressed.
        /// </summary>
        public static DialogResult InputBox(string title, string promptText, ref string value)
        {
            Form form = new Form();
            Label label = new Label();
            TextBox textBox = new TextBox();
            Button buttonOk = new Button();
            Button buttonCancel = new Button();

            form.Text = title;
            label.Text = promptText;
            textBox.Text = value;

            buttonOk.Text = "OK";
            buttonCancel.Text = "Cancel";
            buttonOk.DialogResult = DialogResult.OK;
            buttonCancel.DialogResult = DialogResult.Cancel;

            label.SetBounds(9, 20, 372, 13);
            textBox.SetBounds(12, 36, 372, 20);
            buttonOk.SetBounds(228, 72, 75, 23);
            buttonCancel.SetBounds(309, 72, 75, 23);

            label.AutoSize = true;
            textBox.Anchor = textBox.Anchor | AnchorStyles.Right;
            buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            form.ClientSize = new Size(396, 107);
            form.Controls.AddRange(new Control[] { label, textBox, buttonOk, buttonCancel });
            // Set after the controls are added so that the auto-sized label width is known; the
            // form is at least 300 pixels wide.
            form.ClientSize = new Size(Math.Max(300, label.Right + 10), form.ClientSize.Height);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            form.AcceptButton = buttonOk;
            form.CancelButton = buttonCancel;

            DialogResult dialogResult = form.ShowDialog();
            value = textBox.Text;
            return dialogResult;
        }
        /// <summary> copia il nodo xOrig</summary>
        /// <param name="xOrig">nodo da copiare</param>
        /// <param name="xDoc">definizione documento del nodo destinazione. se null vale quella del nodo originale</param>
        /// <param name="battr">copia anche attributi</param>
        /// <returns></returns>
        public static XmlNode xmlNode_get_copy(XmlNode xOrig, XmlDocument xDoc, string newname, bool battr, bool bchilds)
        {
            // Non-element nodes are deep-imported into xDoc whatever the flags; the returned node
            // is not attached to any parent.
            if (xOrig == null)
                return null;

            if (xDoc == null) xDoc = xOrig.OwnerDocument;
            if (xOrig.NodeType != XmlNodeType.Element) return xDoc.ImportNode(xOrig, true);
            if (newname == "") newname = xOrig.Name;

            XmlNode xTarg = xDoc.CreateElement(newname);
            bool _hasChild = xOrig.HasChildNodes;
            bool istesto = false;

            // Children are first flattened to their text, and replaced by the original inner XML
            // only when battr and bchilds are both true, so bchilds alone has no effect.
            xTarg.InnerText = xOrig.InnerText;
            if (battr && bchilds ) xTarg.InnerXml = xOrig.InnerXml;
                      
            if (battr)
            {
                foreach (XmlAttribute xAttr in xOrig.Attributes)
                {
                    ((XmlElement)xTarg).SetAttribute(xAttr.Name, xAttr.Value); 
                }
            }

            return xTarg;
        }


        /// <summary>
        /// copia un nodo img con eventuale titolo (è una logica un pò specifica)
        /// </summary>
        /// <param name="xOrig">nodo</param>
        /// <param name="xParent">nodo Parent eventuale</param>
        /// <param name="btitolo">copia il titolo img?</param>
        /// <returns></returns>
        public static List<XmlNode> xmlNode_get_img_node(XmlNode xOrig, XmlNode xParent, string newname, bool btitolo)
        {
            // Returns one or two new nodes, appended to xParent when one is given: an element
            // named newname, or "img" by default, carrying fullfilename as its "img" attribute,
            // and a centred "testo" element when a title exists and btitolo is true.
            if (xOrig == null)
                return null;

            XmlDocument xDoc = null;
            if (xParent != null) xDoc = xParent.OwnerDocument;
            if (xDoc == null) xDoc = xOrig.OwnerDocument;
            if (newname == "") newname = "img";
            List<XmlNode> rlist = new List<XmlNode>();

            XmlNode xTarg = xDoc.CreateElement(newname);

            string value;
            if (xOrig.Attributes.GetNamedItem("fullfilename") != null)
            {
                value = xOrig.Attributes.GetNamedItem("fullfilename").Value;
                ((XmlElement)xTarg).SetAttribute("img", value);
            }

            rlist.Add(xTarg);
            if(xParent!=null) xParent.AppendChild(xTarg);
            
            if (xOrig.Attributes.GetNamedItem("titolo") != null && btitolo)
            {
                value = xOrig.Attributes.GetNamedItem("titolo").Value;
                xTarg = xDoc.CreateElement("testo");

                ((XmlElement)xTarg).SetAttribute("class", "p");
                ((XmlElement)xTarg).SetAttribute("align", "c");
                xTarg.InnerText= value;
                rlist.Add(xTarg);

                if (xParent != null) xParent.AppendChild(xTarg);
            }


            // xTarg is now the last node created, so the original attributes go onto the "testo"
            // element when a title was added, overwriting its "class" or "align" if the original
            // has them, and onto the img element otherwise.
            bool istesto = false;
            foreach (XmlAttribute xAttr in xOrig.Attributes)
            {
                ((XmlElement)xTarg).SetAttribute(xAttr.Name, xAttr.Value);
            }

            return rlist;
        }

        /// <summary>
        /// formatta un nodo xml per essere in rtf
        /// </summary>
        /// <param name="xTesto">nodo Xml del testo</param>
        /// <param name="xDataExt">nodo xml del Testo dei documenti</param>
        public static void xmlNodeTesto_setInnerText_rtf(XmlNode xTesto, XmlNode xDataExt, string imgDir)
        {
            // Returns without changes unless xTesto has "fileext" or "reftesti" and xDataExt is
            // given.
            if (xTesto == null) return;
            if (xTesto.Attributes.GetNamedItem("fileext") == null && xTesto.Attributes.GetNamedItem("reftesti") == null ) return;
            if (xDataExt == null) return;

            string[] referenze = new string[] { "", "BTLF", "", "" };


            XmlNode x, xn;
            // For "intro.doc|note" the ids "intro" and "note" are looked up in turn; the children
            // of each matching sezione are copied with attributes and flattened text and appended
            // at the end of xTesto's parent. Names that are blank or have no match are skipped.
            if (xTesto.Attributes.GetNamedItem("fileext") != null)
            {
                string value = xTesto.Attributes.GetNamedItem("fileext").Value;

                string[] arr = value.Split('|');
                string test = "";
                foreach (string ss in arr)
                {
                    value = ss;
                    test = value.Replace(".doc", "");
                    if (test.Trim() == "") continue;

                    x = xDataExt.SelectSingleNode("sezione[@id='" + test + "']");
                    if (x == null) continue;

                    foreach (XmlNode xnn in x.ChildNodes)
                    {
                        xn = xmlNode_get_copy(xnn, xTesto.OwnerDocument, "", true, false);
                        xTesto.ParentNode.AppendChild(xn);
                    }
                }
            }
            // Handled after "fileext", so these sections follow its copies in the parent.
            if (xTesto.Attributes.GetNamedItem("reftesti") != null)
            {
                string value = xTesto.Attributes.GetNamedItem("reftesti").Value;

                string[] arr = value.Split('|');
                string test = "";
                foreach (string ss in arr)
                {
                    value = ss;
                    test = value.Replace(".doc", "");
                    if (test.Trim() == "") continue;

                    x = xDataExt.SelectSingleNode("sezione[@id='" + test + "']");
                    if (x == null) continue;

                    foreach (XmlNode xnn in x.ChildNodes)
                    {
                        xn = xmlNode_get_copy(xnn, xTesto.OwnerDocument, "", true, false);
                        xTesto.ParentNode.AppendChild(xn);
                    }
                }
            }
        }


    }
}
