/*
 * Handles edits made in the property grid PG1 for the current beam, either a concrete beam
 * ("trave_ca") or a timber beam ("trave_legno"). Each edit updates the form's beam state, reruns
 * the search or verification, and rebuilds the grid with PG1_compila. The file also fills the data
 * tree TV1 and writes section F of report R102: the children of the temporary nodes
 * "dati_elemento" and "Tabella_CDS" are copied into a new XML document, with an optional image in
 * between, and saved to Filexml102_F. Menu and button handlers call these routines. Saving
 * requires that the temporary file Filexml102_temp already exists.
 */
using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;


namespace briraDor
{
    public partial class frmR102 : System.Windows.Forms.Form
    {

      #region Eventi PG1
        /// <summary>
        /// The item tag has the form "key|index". The first segment picks the branch and the
        /// second, used only by the load rows, picks the row in AnalisiCarichi. For example, the
        /// tag "carico_valore|2" edits row 2. Items with no tag are ignored. The branches are
        /// separate ifs rather than else-ifs, so every condition is tested on each edit.
        /// </summary>
        private void PG1_ValueChanged(object sender, AxXtremePropertyGrid._DPropertyGridEvents_ValueChangedEvent e)
        {
            if (e.item.Tag == null) return;
            string tag = e.item.Tag.ToString();
            int int_temp = 0;
            string[] ss = tag.Split('|');
            string test = ss[0];
            // The floor code is the text before the first '-' in cboPiani, trimmed. For example,
            // "3 - Primo" gives "3". It is passed to the lookup overloads that take a floor and an
            // element number.
            string piano_corrente = cboPiani.Text.Split('-')[0].Trim();
            double db_temp = 0;
            butt_null.Focus();

            // The grid value is an index into tipi_elemento. Changing the element type clears both
            // elevation offsets, so offsets from the previous type are not carried over.
            if (test == "tipo_elemento")
            {
                tipo_elemento = tipi_elemento[int.Parse(e.item.Value.ToString())];
                delta_QuotaIn = 0;
                delta_QuotaFin = 0;
            }

            if (test == "bmp_colore")
            {
                stampa_img_colori = int.Parse(e.item.Value.ToString());
            }

            // The new element number goes into txtElNum, which the lookup reads. The offsets are
            // cleared before the element is looked up again and the grid is rebuilt.
            if (test == "Nelem")
            {
                txtElNum.Text = e.item.Value.ToString();
                delta_QuotaIn = 0;
                delta_QuotaFin = 0;   
                cerca_elemento();
                PG1_compila();
            }

            if (test == "quoatIn")
            {
                if (tipo_elemento == "trave_ca")
                { }

                if (tipo_elemento == "trave_legno")
               { }
                // Only the difference from the stored start elevation is kept, rounded to 2
                // decimals. For example, entering "3.50" against a stored 3.20 gives an offset of
                // 0.3. Any type other than "trave_ca" is measured against the timber beam's value.
                delta_QuotaIn = Math.Round(func_converti_string_to_db( e.item.Value.ToString()) - (tipo_elemento == "trave_ca" ? trave_ca.quoatIn : trave_legno.quoatIn), 2);
                cerca_elemento();
                PG1_compila();
            }

            if (test == "quotaFin")
            {
                if (tipo_elemento == "trave_ca")
                { }

                if (tipo_elemento == "trave_legno")
                { }
                // This mirrors the start elevation for the end elevation. For example, entering
                // 6.00 against a stored 6.25 gives an offset of -0.25.
                delta_QuotaFin = Math.Round(func_converti_string_to_db(e.item.Value.ToString()) - (tipo_elemento == "trave_ca" ? trave_ca.quotaFin : trave_legno.quotaFin), 2);
                cerca_elemento();
                PG1_compila();
            }
            if (test == "piano")
            {
                // The grid value is the combo index of the floor. The drawing for that floor is
                // loaded into VD1 only if it exists, for example QUOTA2.dxf in DirPrjCDS for index
                // 2, and then zoomed with the "E" command.
                cboPiani.SelectedIndex = int.Parse(e.item.Value.ToString());
                 if (File.Exists(frmMain.DirPrjCDS + "\\QUOTA" + cboPiani.SelectedIndex + ".dxf"))
                {
                    VD1.ActiveDocument.Open(frmMain.DirPrjCDS + "\\QUOTA" +cboPiani.SelectedIndex + ".dxf", 0, 0);
                    VD1.CommandAction.Zoom("E");
                }
            }
            if (test == "trave_classe_servizio")
            {
                // The timber settings in this branch and the next three arrive as integer indices
                // from the grid. Each is stored on trave_legno before the timber beam is looked up
                // and verified again.
                trave_legno.legno.classe_servizio = int.Parse(e.item.Value.ToString());
                cerca_trave_legno();
                PG1_compila();
            }
            if (test == "trave_tipo_combinazione")
            {
                trave_legno.tipo_combinazione = int.Parse(e.item.Value.ToString());
                cerca_trave_legno();
                PG1_compila();
            }
            if (test == "trave_tipo_verifica")
            {
                trave_legno.tipo_verifica = trave_legno.tipi_verifica[int.Parse(e.item.Value.ToString())];
                cerca_trave_legno();
                PG1_compila();
            }
            if (test == "trave_idurata_carico_min_imposta")
            {
                trave_legno.idurata_carico_min_imposta = int.Parse(e.item.Value.ToString());
                cerca_trave_legno();
                PG1_compila();
            }
            if (test == "trave_L")
            {
                // The entered length is divided by 100 before it is stored, so 450 becomes 4.5. A
                // value of zero or less keeps the previous length. Parse errors are swallowed, so
                // the beam keeps its last valid length.
                if (tipo_elemento == "trave_ca")
                {
                    db_temp = 0;
                    try
                    {
                        db_temp = func_converti_string_to_db( e.item.Value.ToString());
                        if(db_temp >0) trave_ca.L = db_temp / 100;
                        
                        // For a concrete beam the length change is verified and redrawn directly,
                        // without a new lookup.
                        verifica_trave_ca();
                        disegna_trave_ca();
                        PG1_compila();
                    }
                    catch
                    {}
                }
                if (tipo_elemento == "trave_legno")
                {
                    db_temp = 0;
                    try
                    {
                        db_temp = func_converti_string_to_db(e.item.Value.ToString());
                        // For a timber beam the same scaling is applied, but the recalculation
                        // goes through cerca_trave_legno instead of a direct verification.
                        if (db_temp > 0) trave_legno.L = db_temp / 100;
                        cerca_trave_legno();
                        PG1_compila();
                    }
                    catch{}
                }
            }
            if (test == "sez_b")
            {
                
                if (tipo_elemento == "trave_legno")
                {
                    // Width and height are stored as entered, with no division by 100. A value of
                    // zero or less, or text that fails to parse, leaves the section unchanged.
                    db_temp = trave_legno.b;
                try
                {
                    db_temp = func_converti_string_to_db(e.item.Value.ToString());
                    if (db_temp > 0) trave_legno.b = db_temp;
                    cerca_trave_legno();
                    PG1_compila();
                }
                catch { }
                }
            }//if (test == "sez_b") 
            if (test == "sez_h")
            {
                if (tipo_elemento == "trave_legno")
                {
                    db_temp = trave_legno.h;
                    try
                    {
                        db_temp = func_converti_string_to_db(e.item.Value.ToString());
                        if (db_temp > 0) trave_legno.h = db_temp;
                        cerca_trave_legno();
                        PG1_compila();
                    }
                    catch { }
                }
            }
            // The material factor gm is replaced only by a positive value. This branch uses the
            // lookup overload with the current floor and element number.
            if (tipo_elemento == "trave_legno" && test == "gammaM_legno")
            {
                db_temp = 0;
                try
                {
                    db_temp = func_converti_string_to_db(e.item.Value.ToString());
                    if(db_temp >0) trave_legno.legno.gm = db_temp;
                    cerca_trave_legno(piano_corrente, txtElNum.Text);
                    PG1_compila();
                }
                catch { }
            }
            if (tipo_elemento == "trave_legno" && test == "trave_tipo_verifica")
            {
                db_temp = 0;
                try
                {
                    trave_legno.tipo_verifica = trave_legno.tipi_verifica[int.Parse(e.item.Value.ToString())];
                    cerca_trave_legno(piano_corrente, txtElNum.Text);
                    PG1_compila();
                }
                catch { }
            }

            if (test == "carico_valore")
            {
                // The row index comes from the second tag segment. An index at or beyond the row
                // count is ignored. Column 1 of a row holds the load value.
                int_temp = int.Parse(ss[1]);
            
                if (tipo_elemento == "trave_ca")
                {

                    if (int_temp < trave_ca.AnalisiCarichi.Count)
                    {
                            trave_ca.AnalisiCarichi[int_temp][1] = e.item.Value.ToString();
                            cerca_trave_ca(piano_corrente, txtElNum.Text);
                            PG1_compila();
                    }
                }
                if (tipo_elemento == "trave_legno")
                {
                    // Row 0 of a timber beam is the self weight computed automatically, so the
                    // edit is rejected and the handler exits. calcola_q_qd then recomputes the
                    // loads from the rows before the beam is verified again.
                    if (int_temp == 0) { MessageBox.Show("Impossibile modificare il carico 1 perchè rappresenta il peso proprio calcolato in automatico"); return; }                    

                    if (int_temp < trave_legno.AnalisiCarichi.Count)
                    {
                        trave_legno.AnalisiCarichi[int_temp][1] = e.item.Value.ToString();
                        trave_legno.calcola_q_qd();
                        cerca_trave_legno();
                        PG1_compila();
                    }
                }
            }
            if (test == "carico_descrizione")
            {
                // Column 0 holds the description. For a timber beam only the grid is rebuilt,
                // because the text takes no part in the calculation.
                int_temp = int.Parse(ss[1]);

                if (tipo_elemento == "trave_ca")
                {
                    if (int_temp < trave_ca.AnalisiCarichi.Count)
                    {
                        trave_ca.AnalisiCarichi[int_temp][0] = e.item.Value.ToString();
                        cerca_trave_ca(piano_corrente, txtElNum.Text);
                        PG1_compila();
                    }
                }
                if (tipo_elemento == "trave_legno")
                {
                    if (int_temp < trave_legno.AnalisiCarichi.Count)
                    {
                        trave_legno.AnalisiCarichi[int_temp][0] = e.item.Value.ToString();
                        PG1_compila();
                    }
                }
            }
            if (test == "carico_durata")
            {
                int_temp = int.Parse(ss[1]);

                // This row 0 guard runs before the element type is checked, so it also rejects the
                // edit for a concrete beam.
                if (int_temp == 0) { MessageBox.Show("Impossibile modificare il carico uno perchè rappresenta il peso proprio  calcolato in automatico"); return; }                    
               
                if (tipo_elemento == "trave_legno")
                {
                    
                    if (int_temp < trave_legno.AnalisiCarichi.Count)
                    {
                        // Column 2 holds the load duration. It is stored as text and the load
                        // totals are recomputed with calcola_q_qd.
                        trave_legno.AnalisiCarichi[int_temp][2] = e.item.Value.ToString();
                        trave_legno.calcola_q_qd();
                        cerca_trave_legno();
                        PG1_compila();
                    }
                }
            }
            if (test == "carico_psi")
            {
                int_temp = int.Parse(ss[1]);
                
                if (tipo_elemento == "trave_legno")
                {
                    if (int_temp < trave_legno.AnalisiCarichi.Count)
                    {
                        // Column 3 holds the combination coefficient. Unlike the value and
                        // duration columns, this branch has no guard for row 0.
                        trave_legno.AnalisiCarichi[int_temp][3] = e.item.Value.ToString();
                        cerca_trave_legno();
                        PG1_compila();
                    }
                }
            }
            // Resizes AnalisiCarichi to the requested count. For example, going from 5 rows to 3
            // removes index 3 twice. Each iteration removes at the target index, so the rows left
            // at the end are the ones dropped.
            if (test == "NumeroCarichi")
            {
                string[] x;
                if (tipo_elemento == "trave_ca")
                {
                    x = new string[]{ "", "" };
                    string[] n = x;
                    int_temp = int.Parse(e.item.Value.ToString());
                    //cancello i carichi superflui
                    for (int t = trave_ca.AnalisiCarichi.Count; t > int_temp; t--)
                    {
                        x = new string[] { "", "", "" };
                        n = x;
                        trave_ca.AnalisiCarichi.RemoveAt(int_temp);
                        cerca_trave_ca(piano_corrente, txtElNum.Text);
                        PG1_compila();
                    }
                    // New concrete rows hold three empty strings. The grid is rebuilt after each
                    // row is added.
                    for (int t = trave_ca.AnalisiCarichi.Count; t < int_temp; t++)
                    {
                        x = new string[] { "", "", "" };
                        n = x;
                        trave_ca.AnalisiCarichi.Add(n);
                        PG1_compila();
                    }
                }
                if (tipo_elemento == "trave_legno")
                {
                    x = new string[] { "", "" };
                    string[] n = x;

                    int_temp = int.Parse(e.item.Value.ToString());
                    //cancello i carichi superflui
                    for (int t = trave_legno.AnalisiCarichi.Count; t > int_temp; t--)
                    {
                        x = new string[] { "", "", "","" };
                        n = x;
                        trave_legno.AnalisiCarichi.RemoveAt(int_temp);
                        cerca_trave_legno();
                        PG1_compila();
                    }
                    for (int t = trave_legno.AnalisiCarichi.Count; t < int_temp; t++)
                    {
                        // New timber rows get a numbered description and default values. For
                        // example, growing from 2 rows to 4 adds "carico 3" and "carico 4", each
                        // with "0", "0" and "1.5".
                        x = new string[] { "carico " + (t+1).ToString(), "0", "0","1.5" };
                        n = x;
                        trave_legno.AnalisiCarichi.Add(n);
                        PG1_compila();
                    }
                }
            }

            if (test == "tabulatoCDS")
            {
                // A value of 1 checks chkTabulato and 0 clears it; any other value leaves it
                // unchanged. The current beam is then looked up again, with whatever the checkbox
                // now shows.
                if ((int)e.item.Value == 1) chkTabulato.Checked = true;
                if ((int)e.item.Value == 0) chkTabulato.Checked = false;
                if (tipo_elemento == "trave_ca") cerca_trave_ca(piano_corrente, txtElNum.Text);
                if (tipo_elemento == "trave_legno") cerca_trave_legno(piano_corrente, txtElNum.Text);
                PG1_compila();
            }
        } //end sub

      #endregion
        #region Compila Albero dei dati
        /// <summary>
        /// The tree is cleared and rebuilt on every call. Only a concrete beam adds nodes: a root
        /// with three children, each tagged with a section key.
        /// </summary>
        private void TV1_compila(string mode)
        {
            TV1.Nodes.Clear();
            if (tipo_elemento == "trave_ca")
            {
                // This overload takes the node key first and the displayed text second.
                TreeNode NodoRadice = TV1.Nodes.Add("Dati trave c.a.", "dati trave c.a.");

                TreeNode NodoGeometria = NodoRadice.Nodes.Add("geometria");
                NodoGeometria.Tag = "geometria";

                TreeNode NodoAnalisi = NodoRadice.Nodes.Add("analisi dei carichi");
                NodoAnalisi.Tag = "analisi_carichi";
                               
                TreeNode nodoVerifiche = NodoRadice.Nodes.Add("verifiche");
                nodoVerifiche.Tag = "verifiche";
            }

            TV1.ExpandAll();

        }//end sub
        #endregion

        #region Salva Punto F della Relazione R102
        private void salva_R102()
        {
            XmlDocument xmlDocR102 = new XmlDocument();
            XmlDocument xmlTemp = new XmlDocument();

            //controllo se esite il file temporaneo
            //il file temporaneo deve esiste perchè ho salvato il file xml sorgente sul file temporaneo direttamente su dati modificati
            if (!File.Exists(Filexml102_temp) )
            {
                MessageBox.Show("Impossibile salvare i dati. Err. 9000");
                return;
            }

            // The temporary file must be loaded before xml_Get_NodoTemp reads nodes from it.
            xmlTemp.Load(Filexml102_temp);

            //Predispongo la radice del documento xml
            XmlNode nodoParagrafi = xmlDocR102.CreateElement("paragrafo");
            // "paragrafo" is the single root. Every copied node and the image node are appended
            // under it, in document order.
            xmlDocR102.AppendChild(nodoParagrafi);

            XmlNode nodoTesto = xmlDocR102.CreateElement("testo");

             // The element data is copied first, so it comes before the image and the table in the
             // saved file.
             XmlNode nodoForm = xml_Get_NodoTemp("dati_elemento");            
            XmlNode nodoIT;
            XmlNode nodoIT2;
            XmlAttribute attrLST;

           

            foreach (XmlNode nodoForms in nodoForm.ChildNodes)
            {
                nodoIT=nodoForms;
                // A node from another XmlDocument cannot be appended directly. It is rebuilt here
                // with the same name, with its inner XML copied as text and its attributes copied
                // one by one.
                nodoIT2 = xmlDocR102.CreateElement(nodoIT.Name);
                nodoParagrafi.AppendChild(nodoIT2);

                nodoIT2.InnerXml = nodoIT.InnerXml;

                //trasferisco gli attributi
                foreach (XmlAttribute att1 in nodoIT.Attributes)
                {
                    attrLST = (XmlAttribute)att1; 
                    //attribuisce gli attributi custom ;=)
                    ((XmlElement)nodoIT2).SetAttribute(attrLST.Name, attrLST.Value);
                }
            }
            //AGGIUNGO L'IMMAGINE
            if (File.Exists(file_jpg))
            {
                // The saved image goes into the "doc" folder that sits beside "temp". For example,
                // C:\prj\temp\a.jpg is copied to C:\prj\doc\a.jpg, overwriting any existing file.
                string file_R102_F_jpg = file_jpg.Replace(Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar, Path.DirectorySeparatorChar + "doc" + Path.DirectorySeparatorChar);
                File.Copy(file_jpg, file_R102_F_jpg, true);

                //creo il nodo che contiene le immagini
                //<immagine fullfilename="" titolo="" nome="R102_F_immagine_01" />
                nodoIT = xmlDocR102.CreateElement("immagine");
                ((XmlElement)nodoIT).SetAttribute("fullfilename", file_R102_F_jpg);
                ((XmlElement)nodoIT).SetAttribute("titolo", "");
                ((XmlElement)nodoIT).SetAttribute("nome", "R102_F_immagine_01");
                // The image element is appended between the element data and the table rows.
                nodoParagrafi.AppendChild(nodoIT);
            }
            //trasferisco i dati sul file xml al netto del nodo temporaneo
            nodoForm = xml_Get_NodoTemp("Tabella_CDS");
            // The table rows are copied by the same name, inner XML and attribute method as the
            // element data.
            foreach (XmlNode nodoForms in nodoForm.ChildNodes)
            {
                nodoIT = nodoForms;
                nodoIT2 = xmlDocR102.CreateElement(nodoIT.Name);
                nodoParagrafi.AppendChild(nodoIT2);

                nodoIT2.InnerXml = nodoIT.InnerXml;

                //trasferisco gli attributi
                foreach (XmlAttribute att1 in nodoIT.Attributes)
                {
                    attrLST = (XmlAttribute)att1;
                    //attribuisce gli attributi custom ;=)
                    ((XmlElement)nodoIT2).SetAttribute(attrLST.Name, attrLST.Value);
                }
            }

           

            // The output file is written from scratch each time, replacing any earlier section F.
            xmlDocR102.Save(Filexml102_F);

            string msg="Punto F della Relazione 10.2 salvato correttamente";
            System.Windows.Forms.MessageBox.Show(msg, "");

        }//end sub
        #endregion
        #region Eventi ToolStrip 
        //Salva la verifica 
        private void salvaVerifica102ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            salva_R102();
        }

        //Importa la verifica nella relazione R102
        private void importaVerificaNellaRelazioneR102ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The save runs first, so Filexml102_F has just been written when the import command
            // is invoked.
            salva_R102();

            fp.Invoke("importa_R102F");
        }
        #endregion
        #region Eventi Vari

        //bottone di cambio piano
        private void button2_Click(object sender, EventArgs e)
        {
            string mode = "impalcati";
            if (cboPiani.Text == "") mode = "spaziale";

            bool ok = true;
            
        }//EndSub 

             private void cercaElementoToolStripMenuItem_Click(object sender, EventArgs e)
        {
                     if (tipo_elemento == "trave_ca")
                     {
                     }

        }

             private void PG1_PropertySortChanged(object sender, EventArgs e)
             {

             }

        private void button2_Click_1(object sender, EventArgs e)
        {
            string mode = "impalcati";
            if (cboPiani.Text == "") mode = "spaziale";

            // The element is looked up again and the grid is rebuilt with the "datielemento" mode.
            // Focus then passes through TV1 and ends on butt_null.
            cerca_elemento();

            PG1_compila("datielemento");

            TV1.Focus();
            butt_null.Focus();
        }

        private void butTabCDS_Click(object sender, EventArgs e)
        {
            // Looks up the CDS table for the concrete beam.
            cerca_tabCDS_trave_ca();
        }
        #endregion


        #region Salva Immagine del DXF su BitMap ""
        private void salvaBitmapToolStripMenuItem_Click(object sender, EventArgs e)
        {// cerco di salvare un'immagine della prima verifica che viene effettuata
            //trasformo il dxf corrente in un file .jpg
        
            SaveFileDialog saveFileBitmap = new SaveFileDialog();
            // The dialog suggests "img_R102" as the file name. The filter offers JPEG first and
            // BMP second.
            saveFileBitmap.FileName = "img_R102";
            saveFileBitmap.DefaultExt = "jpg";
            saveFileBitmap.Filter = "immagine jpeg|*.jpg|immagine bitmap (*.bmp)|*.bmp";
            // The dialog opens in the "temp" folder under the application's startup path.
            saveFileBitmap.InitialDirectory = Application.StartupPath +"\\temp";
           
            // Cancelling the dialog writes nothing.
            if (saveFileBitmap.ShowDialog() != DialogResult.OK) return;
            string file_jpg_save = saveFileBitmap.FileName;
            // The chosen path is passed to salva_bmp along with fixed flag values.
            salva_bmp(file_jpg_save, false,"",true,false);

        }//end sub
        #endregion

        #region  Dispose
          /// Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {

            // Managed components are released only on an explicit dispose, not during
            // finalization, and the base form always disposes last.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
