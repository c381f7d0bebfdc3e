/*
 * Turns the CDS XML print files into printable report nodes: design-criteria tables, load-type
 * archive tables, a sentence naming the seismic analysis type, and load-combination tables. Each
 * method creates its own fresh XmlDocument and loads fileCDSxml_Input into it. xTipoAnalisiSvolta
 * is the exception: it reads no input file and only checks fileCDSxml_output. The methods read
 * source tables from the document's last top-level node and copy them into new tabella elements.
 * They then add layout attributes such as size, merge, font, rows, cols, border and nome. Three
 * methods return a list that starts with a MESSAGGI element, which collects messaggio notes about
 * missing files or sections, followed by the generated nodes; xTabCombCarichi returns only tables.
 */
using System;
using System.IO;
using System.Xml;
using System.Management;
using System.Windows.Forms;
using System.Collections.Generic;
using VDProLib5;


namespace briraDor
{
	public partial class frmMain : Form
	{

		/// <summary>
		/// Gathers the reinforced-concrete materials into pipe-separated lists by element kind. It
		/// then copies every 'criteri di progetto' table and reshapes its header row according to
		/// tipotab. It blanks column rows with no match, adds a title row, and keeps a table only
		/// when the list for its element kind is non-empty. The result is MESSAGGI followed by the
		/// kept tables; an early return leaves only MESSAGGI.
		/// </summary>
		private List<XmlNode> xTabCritProgetto()
		{
			XmlDocument xCds_stampe=new XmlDocument();
            List<XmlNode> vtestiTab = new List<XmlNode>();

            // MESSAGGI goes into the list before any check, so callers always find it at index 0,
            // even after an early return; notes are appended to it as children, not to the list.
            XmlNode xMessaggio = xCds_stampe.CreateElement("MESSAGGI");
            vtestiTab.Add(xMessaggio);


            int i, j = 0, jj=0;

			// Without the input file the method stops here, and the list holds only MESSAGGI with
			// one messaggio.
			if(!System.IO.File.Exists(fileCDSxml_Input))
			{
                XmlNode xMess = xCds_stampe.CreateElement("messaggio");

                xMessaggio.AppendChild(xMess);
                xMess.InnerText = "File input CDS inesistente o non caricato";
                

                return vtestiTab;
				
			}
			xCds_stampe.Load(fileCDSxml_Input);

			// The last top-level child of the loaded document serves as the print-data root; the
			// MATERIALI/CA and TABELLE/tabella paths below are relative to it.
			XmlNode xPrintData =xCds_stampe.ChildNodes[xCds_stampe.ChildNodes.Count -1];
			if(xPrintData==null)
			{
                XmlNode xMess = xCds_stampe.CreateElement("messaggio");
                xMessaggio.AppendChild(xMess);
                xMess.InnerText = "Nelle stampe di Input CDS mancano i criteri di progetto";
				return vtestiTab;
			}

			// A missing MATERIALI/CA section adds a note but does not stop processing; the four
			// lists then stay empty, so no table passes the print check at the end.
			XmlNode xMaterials=xPrintData.SelectSingleNode("MATERIALI/CA");


			// vPil, vTrE, vTrF and vSetti each collect values followed by "|". For example, two
			// columns with crit_prog 1 and 4 give vPil = "1|4|". The list lengths later decide
			// which tables are printed, and vPil's content decides which column rows keep their
			// text.
			string vPil="";
			string vTrE="";
			string vTrF="";
			string vSetti="";
			string vElem;
			string vctrl;
			string vElemArchivio;

            
			if(xMaterials == null)
			{
                XmlNode xMess = xCds_stampe.CreateElement("messaggio");
                xMessaggio.AppendChild(xMess);
                xMess.InnerText = "Nessun elemento in c.a.";

			}
			else
			{
			foreach ( XmlNode xMat in xMaterials.SelectNodes("materiale"))
			{
				// A materiale node without an elemento attribute is ignored.
				if(xMat.Attributes.GetNamedItem("elemento")!=null)
				{
					vElem= xMat.Attributes.GetNamedItem("elemento").Value;
					vctrl="";
					vElemArchivio="";

                    // For columns and beams the recorded value is crit_prog; when that attribute
                    // is missing, an empty value is still appended, leaving a bare "|".
                    if (vElem == "pilastro" || vElem == "trave")
					{
						if(xMat.Attributes.GetNamedItem("crit_prog")!=null)
						{
                            vctrl = xMat.Attributes.GetNamedItem("crit_prog").Value;
						}

                        if (xMat.Attributes.GetNamedItem("Elem") != null)
                        {
                            vElemArchivio = xMat.Attributes.GetNamedItem("Elem").Value;
                        }

                        if (vElem == "pilastro") vPil = vPil + vctrl + "|";
                        // Beams are split by their Elem attribute: "FOND." goes to the foundation
                        // list and "ELEV." to the elevation list. A beam with any other Elem
                        // value, or none, is not recorded.
                        if (vElem == "trave" && vElemArchivio == "FOND.") vTrF = vTrF + vctrl + "|";
                        if (vElem == "trave" && vElemArchivio == "ELEV.") vTrE = vTrE + vctrl + "|";
                    }

                    // Walls, plates and shells are recorded by num_archivio instead of crit_prog,
                    // all into the single vSetti list.
                    if (vElem == "setti" || vElem == "piastre" || vElem == "shell")
					{
                        vctrl = "";
                        if (xMat.Attributes.GetNamedItem("num_archivio") != null)
                        {
                            vctrl = xMat.Attributes.GetNamedItem("num_archivio").Value;
                        }
                        vSetti = vSetti + vctrl + "|";
                    }

					if(xMat.Attributes.GetNamedItem("crit_prog")!=null)
					{
                        vctrl = xMat.Attributes.GetNamedItem("crit_prog").Value;
					}

					

				}
			
			}
			}


			string vspec;
			int vnr=0;
            int vnrm = 0;
            int vnrg = 0;
            string vfincatura = "0";
            string vtipotab;
            string velementi;
			// Only tabella elements whose tipo is exactly 'criteri di progetto' are processed; if
			// there are none, the method returns with whatever messages were collected so far.
			XmlNodeList xTecNimiAll= xCds_stampe.ChildNodes[xCds_stampe.ChildNodes.Count-1].SelectNodes("TABELLE/tabella[@tipo='criteri di progetto']");
			if(xTecNimiAll.Count==0)return vtestiTab;
            
            
			j=0;

			foreach(XmlNode xTecNimi in xTecNimiAll)
			{
                // vnrg numbers the tables from 1. vnrm is reset because the column count is
                // measured separately for each table.
                vnrg = vnrg +1;
                vnrm = 0;

                j++;
                     
				// The table is rebuilt from the source's InnerXml and attributes, so edits below
				// never touch the loaded source table. Size 7 is a starting value that is replaced
				// by 9 near the end of the loop.
				XmlNode xTabRes=  xCds_stampe.CreateElement("tabella");        
				xTabRes.InnerXml=xTecNimi.InnerXml;
                foreach (XmlAttribute ux in xTecNimi.Attributes)
				{
                    ((XmlElement)xTabRes).SetAttribute(ux.Name, ux.Value);
                }

                
				((XmlElement)xTabRes).SetAttribute("size", "7");

                vfincatura = "";
                velementi = "";
                vtipotab = "";

                
				vspec="";
                // tipotab, elementi and fincatura are trimmed and default to empty. A table with
                // no tipotab matches none of the branches below and only receives the common title
                // and attributes.
                if (xTecNimi.Attributes.GetNamedItem("tipotab") != null) vtipotab = xTecNimi.Attributes.GetNamedItem("tipotab").Value.Trim();
                if (xTecNimi.Attributes.GetNamedItem("elementi") != null) velementi = xTecNimi.Attributes.GetNamedItem("elementi").Value.Trim();
				if(xTecNimi.Attributes.GetNamedItem("fincatura")!=null) vfincatura = xTecNimi.Attributes.GetNamedItem("fincatura").Value.Trim();




                // With fincatura "1" the rows carry border cells. A row consisting of a single
                // empty td is removed. Any other row with two or more cells loses its first and
                // last cell, so 7 cells become 5.
                if (vfincatura == "1")
                {
                    foreach (XmlNode uxRow in xTabRes.SelectNodes("tr"))
                    {
                        XmlNode tr = uxRow;
                        if (tr.InnerXml == "<td></td>")
                        {
                            
                            xTabRes.RemoveChild(tr);
                        }
                        else
                        {
                            if (tr.ChildNodes.Count > 1)
                            {   
                                tr.RemoveChild(tr.ChildNodes[tr.ChildNodes.Count -  1]);
                                tr.RemoveChild(tr.ChildNodes[0]);
                            }
                        }
                    }
                }

                // vnrm becomes the td count of the widest row after trimming; it feeds the merge
                // spans and the cols attribute.
                foreach (XmlNode uxRow in xTabRes.SelectNodes("tr"))
                {

                    XmlNode tr = uxRow;

                    if (tr.SelectNodes("td").Count > vnrm) vnrm = tr.SelectNodes("td").Count;

                }


                XmlNode xsCell;
                XmlNode xSrowDati;
                // xSrow is the first tr, the header row, which the branches below reshape. Each
                // tipotab test is independent, so more than one branch can apply to the same
                // table.
                XmlNode xSrow = xTabRes.SelectSingleNode("tr");
                if (xSrow != null)
                {
                    // Elevation and foundation beam tables stretch the second header cell across
                    // the remaining columns; for example, vnrm 8 gives merge 7.
                    if (vtipotab.ToUpper().Contains("ASTE ELEVAZIONE"))
                    {
                        xsCell = xSrow.ChildNodes[1];
                        if (xsCell != null)
                        {
                            ((XmlElement)xsCell).SetAttribute("size", "10");
                            ((XmlElement)xsCell).SetAttribute("merge", (vnrm-1).ToString());
                        }
                    }
                    
                    
                    if (vtipotab.ToUpper().Contains("ASTE FONDAZIONE"))
                    {
                        xsCell = xSrow.ChildNodes[1];
                        if (xsCell != null)
                        {
                            ((XmlElement)xsCell).SetAttribute("size", "10");
                            ((XmlElement)xsCell).SetAttribute("merge", (vnrm - 1).ToString());
                        }
                    }

                    xsCell = xCds_stampe.CreateElement("td");
                    // Column tables rebuild the header as 9 cells: original cells 0 and 1, three
                    // blanks, original cell 3 at index 5, original cell 4 at index 6, then two
                    // blanks. Original cell 2 is dropped. The header needs at least 5 cells for
                    // the index reads to succeed.
                    if (vtipotab.ToUpper().Contains("PILASTRI"))
                    {
                        vspec =  "<td>" + xSrow.ChildNodes[0].InnerText + "</td>";

                        vspec = vspec + "<td>" + xSrow.ChildNodes[1].InnerText + "</td><td></td><td></td><td/>";

                        vspec = vspec + "<td>" + xSrow.ChildNodes[3].InnerText + "</td>";
                        vspec = vspec + "<td>" + xSrow.ChildNodes[4].InnerText + "</td><td></td><td/>";
                        xSrow.InnerXml = vspec;

                        // Cells 6 and 1 of the rebuilt header each span 3 columns at size 10.
                        xsCell = xSrow.ChildNodes[6];
                        if (xsCell != null)
                        {
                            ((XmlElement)xsCell).SetAttribute("size", "10");
                            ((XmlElement)xsCell).SetAttribute("merge", "3");
                        }
                        xsCell = xSrow.ChildNodes[1];
                        if (xsCell != null)
                        {
                            ((XmlElement)xsCell).SetAttribute("size", "10");
                            ((XmlElement)xsCell).SetAttribute("merge", "3");
                        }

                    }


                    // Material tables rebuild the header into 19 cells, with the five original
                    // texts at indices 0, 2, 9, 12 and 17. Each text then merges over the blanks
                    // after it: 0 spans 2, 2 spans 7, 9 spans 3, 12 spans 5 and 17 spans 2,
                    // together covering indices 0 to 18. The table size drops to 8.
                    if (vtipotab.ToUpper().Contains("CARATTERISTICHE DEL MATERIALE"))
                    {
                        vspec = "<td>" + xSrow.ChildNodes[0].InnerText + "</td><td/>";
                        vspec = vspec + "<td>" + xSrow.ChildNodes[1].InnerText + "</td><td/><td/><td/><td/><td/><td/>";
                        vspec = vspec + "<td>" + xSrow.ChildNodes[2].InnerText + "</td><td/><td/>";
                        vspec = vspec + "<td>" + xSrow.ChildNodes[3].InnerText + "</td><td/><td/><td/><td/>";
                        vspec = vspec + "<td>" + xSrow.ChildNodes[4].InnerText + "</td><td/>";
                        xSrow.InnerXml = vspec;
                        ((XmlElement)xTabRes).SetAttribute("size", "8");

                        xsCell = xSrow.ChildNodes[17]; if (xsCell != null) { ((XmlElement)xsCell).SetAttribute("merge", "2"); }
                        xsCell = xSrow.ChildNodes[12]; if (xsCell != null) { ((XmlElement)xsCell).SetAttribute("merge", "5"); }
                        xsCell = xSrow.ChildNodes[9]; if (xsCell != null) { ((XmlElement)xsCell).SetAttribute("merge", "3"); }
                       
                        xsCell = xSrow.ChildNodes[2];      if (xsCell != null) { ((XmlElement)xsCell).SetAttribute("merge", "7"); }

                        xsCell = xSrow.ChildNodes[0];
                        if (xsCell != null)
                        {
                            ((XmlElement)xsCell).SetAttribute("merge", "2");
                        }

                    }

                    // For SLU/SLE criteria the header's first cell spans all vnrm columns. The
                    // third row (index 2, since no title row exists yet) is then widened to line
                    // up with it.
                    if (vtipotab.Contains("Criteri_SLU_SLE"))
                    {

                        xsCell = xSrow.ChildNodes[0];
                        if (xsCell != null)
                        {
                            ((XmlElement)xsCell).SetAttribute("merge", vnrm.ToString());
                        }

                        if (xTabRes.ChildNodes.Count > 2)
                        {
                            xSrowDati = xTabRes.ChildNodes[2];
                            ((XmlElement)xSrow).SetAttribute("size", "7");
                            xsCell = xCds_stampe.CreateElement("td");
                            
                            // The data row gets five blank cells after cell 2, or six when the
                            // second row's text contains "ftk". Each is inserted right after index
                            // 2, so they stack at indices 3 onward. Two more blanks follow cell
                            // 17. If the row then has more than 17 cells, cell 2 spans 7 and cell
                            // 17 spans 3.
                            i = 5;
                            if(xTabRes.ChildNodes[1].InnerText.Contains("ftk"))i = 6;
                            for (j = 0; j < i; j++)
                            {
                                xsCell = xCds_stampe.CreateElement("td");
                                xSrowDati.InsertAfter(xsCell, xSrowDati.ChildNodes[2]);
                            }

                            for (j = 0; j < 2; j++)
                            {
                                xsCell = xCds_stampe.CreateElement("td");
                                xSrowDati.InsertAfter(xsCell, xSrowDati.ChildNodes[17]);
                            }

                            if(xSrowDati.ChildNodes.Count>17)
                            {
                                xsCell = xSrowDati.ChildNodes[2];
                                if (xsCell != null)
                                {
                                    ((XmlElement)xsCell).SetAttribute("merge", "7");
                                }

                                xsCell = xSrowDati.ChildNodes[17];
                                if (xsCell != null)
                                {
                                    ((XmlElement)xsCell).SetAttribute("merge", "3");
                                }
                            }
                       



                        }
                      }

                    //Tipo Terreno
                    if (vtipotab.Contains("geotecnica"))
                    {
                        // Soil tables get one blank cell after index 2 and another after index 6,
                        // counted after the first insert, so they land at indices 3 and 7. Cells
                        // 1, 5 and 9 then each span 2 columns.
                        xsCell = xCds_stampe.CreateElement("td");
                        xSrow.InsertAfter(xsCell, xSrow.ChildNodes[2]);
                        xsCell = xCds_stampe.CreateElement("td");
                        xSrow.InsertAfter(xsCell, xSrow.ChildNodes[6]);

                        xsCell = xSrow.ChildNodes[1];
                        if (xsCell != null)
                        {
                            ((XmlElement)xsCell).SetAttribute("merge", "2");
                        }

                        xsCell = xSrow.ChildNodes[5];
                        if (xsCell != null)
                        {
                            ((XmlElement)xsCell).SetAttribute("merge", "2");
                        }

                        xsCell = xSrow.ChildNodes[9];
                        if (xsCell != null)
                        {
                            ((XmlElement)xsCell).SetAttribute("merge", "2");
                        }
                    }






                    if (vtipotab.Contains("shell_caratteristiche"))
                    {
                        // Shell-property headers get four blanks after cell 1 (indices 2 to 5),
                        // two after index 6 (indices 7 and 8) and one after index 10 (index 11).
                        // Then cell 2 spans 5, cell 7 spans 3 and cell 10 spans 2.
                        for (j = 0; j < 4; j++)
                        {
                            xsCell = xCds_stampe.CreateElement("td");
                            xSrow.InsertAfter(xsCell, xSrow.ChildNodes[1]);
                        }

                        for (j = 0; j < 2; j++)
                        {
                            xsCell = xCds_stampe.CreateElement("td");
                            xSrow.InsertAfter(xsCell, xSrow.ChildNodes[6]);
                        }

                        xsCell = xCds_stampe.CreateElement("td");
                        xSrow.InsertAfter(xsCell, xSrow.ChildNodes[10]);


                        xsCell = xSrow.ChildNodes[2]; 
                        if (xsCell != null)
                        {
                            ((XmlElement)xsCell).SetAttribute("merge", "5");
                        }

                        xsCell = xSrow.ChildNodes[7]; 
                        if (xsCell != null)
                        {
                            ((XmlElement)xsCell).SetAttribute("merge", "3");
                        }

                        xsCell = xSrow.ChildNodes[10]; 
                        if (xsCell != null)
                        {
                            ((XmlElement)xsCell).SetAttribute("merge", "2");
                        }

                    }

                    // shell_criteri tables get the same treatment as Criteri_SLU_SLE: full-width
                    // first header cell, size 7 header, and the five-or-six blank rule driven by
                    // "ftk" in the second row.
                    if (vtipotab.Contains("shell_criteri"))
                    {
                        xsCell = xSrow.ChildNodes[0];
                        if (xsCell != null)
                        {
                            ((XmlElement)xsCell).SetAttribute("merge", vnrm.ToString());
                        }

                        if (xTabRes.ChildNodes.Count > 2)
                        {
                            xSrowDati = xTabRes.ChildNodes[2];
                            ((XmlElement)xSrow).SetAttribute("size", "7");


                            i = 5;
                            if (xTabRes.ChildNodes[1].InnerText.Contains("ftk")) i = 6;




                            xsCell = xCds_stampe.CreateElement("td");

                            for (j = 0; j < i; j++)
                            {
                                xsCell = xCds_stampe.CreateElement("td");
                                xSrowDati.InsertAfter(xsCell, xSrowDati.ChildNodes[2]);
                            }


                          

                            for (j = 0; j < 2; j++)
                            {
                                xsCell = xCds_stampe.CreateElement("td");
                                xSrowDati.InsertAfter(xsCell, xSrowDati.ChildNodes[17]);
                            }

                            if(xSrowDati.ChildNodes.Count>17)
                            {
                                xsCell = xSrowDati.ChildNodes[2];
                                if (xsCell != null)
                                {
                                    ((XmlElement)xsCell).SetAttribute("merge", "7");
                                }

                                xsCell = xSrowDati.ChildNodes[17];
                                if (xsCell != null)
                                {
                                    ((XmlElement)xsCell).SetAttribute("merge", "3");
                                }
                            }



                        }

                    }




                }

				
				
				
				
				
				// Header formatting runs after reshaping so it also covers rebuilt rows. Index 0
				// is still the header here because the title row is inserted later.
				xSrow = xTabRes.ChildNodes[0];
                ((XmlElement)xSrow).SetAttribute("size", "10");
                ((XmlElement)xSrow).SetAttribute("font", "bold");
				// In material tables, every row between the header and the last row gets size 9;
				// the last row keeps the table default.
				if(vtipotab.ToUpper().Contains("CARATTERISTICHE DEL MATERIALE"))
				{
					for (j=1; j<xTabRes.ChildNodes.Count - 1; j++)
					{
						xSrow = xTabRes.ChildNodes[j];
						((XmlElement)xSrow).SetAttribute("size", "9");
					}
				}




                // In criteria tables, every row after the header, including the last one, gets
                // size 7.
                if (vtipotab.Contains("Criteri_SLU_SLE")||vtipotab.Contains("shell_criteri"))
                {
                    for (j = 1; j < xTabRes.ChildNodes.Count; j++)
                    {
                        xSrow = xTabRes.ChildNodes[j];
                        ((XmlElement)xSrow).SetAttribute("size", "7");
                    }
                }


                // vStartCbEscl is the index of the first data row; rows 0 to 2 are treated as
                // header rows and skipped by the row loops below.
                int vStartCbEscl;
                vStartCbEscl = 100;
                if (vtipotab.ToUpper().Contains("ASTE ELEVAZIONE") || vtipotab.ToUpper().Contains("ASTE FONDAZIONE"))
                {
                    vStartCbEscl = 3;
                    for (j = vStartCbEscl; j < xTabRes.SelectNodes("tr").Count; j++)
                    {

                        xSrow = xTabRes.ChildNodes[j];
                        if (!vTrE.Contains(xSrow.ChildNodes[0].InnerText) && !vTrF.Contains(xSrow.ChildNodes[0].InnerText))
                        {
                        }
                    }
                }
                // In column tables each data row holds two groups of four cells, starting at
                // indices 0 and 5. A group whose first cell text is not found in vPil has its text
                // cleared. Matching is by substring, so a cell "2" is also found in "12|". Each
                // row needs at least 9 cells.
                if (vtipotab.ToUpper().Contains("PILASTRI"))
                {
                    vStartCbEscl = 3;

                    for (j = vStartCbEscl; j < xTabRes.SelectNodes("tr").Count; j++)
                    {
                        
                        xSrow = xTabRes.ChildNodes[j];
                       
                        xsCell = xSrow.ChildNodes[0];
                        if (!vPil.Contains(xsCell.InnerText))
                        {
                            for (i = 0; i < 4; i++)
                            {
                                xSrow.ChildNodes[i].InnerText = "";
                            }
                        }
                        xsCell = xSrow.ChildNodes[5];
                        if (!vPil.Contains(xsCell.InnerText))
                        {
                            for (i = 0; i < 4; i++)
                            {
                                xSrow.ChildNodes[5+i].InnerText = "";
                            }
                        }
                       
                    }
                }



                if (vtipotab.ToUpper().Contains("CARATTERISTICHE DEL MATERIALE"))
                {
                    vStartCbEscl = 3;
                    for (j = vStartCbEscl; j < xTabRes.SelectNodes("tr").Count; j++)
                    {

                        xSrow = xTabRes.ChildNodes[j];
                        if (!vTrE.Contains(xSrow.ChildNodes[0].InnerText) && !vTrF.Contains(xSrow.ChildNodes[0].InnerText) && !vPil.Contains(xSrow.ChildNodes[0].InnerText))
                        {
                        }
                    }
                }


                if (vtipotab.ToUpper().Contains("Criteri_SLU_SLE"))
                {
                    vStartCbEscl = 3;
                    for (j = vStartCbEscl; j < xTabRes.SelectNodes("tr").Count; j++)
                    {

                        xSrow = xTabRes.ChildNodes[j];
                        if (!vTrE.Contains(xSrow.ChildNodes[0].InnerText) && !vTrF.Contains(xSrow.ChildNodes[0].InnerText) && !vPil.Contains(xSrow.ChildNodes[0].InnerText))
                        {
                        }
                    }
                }


                if (vtipotab.Contains("shell_caratteristiche") || vtipotab.Contains("shell_criteri"))
                {
                    vStartCbEscl = 3;
                    for (j = vStartCbEscl; j < xTabRes.SelectNodes("tr").Count; j++)
                    {

                        xSrow = xTabRes.ChildNodes[j];
                        if (!vSetti.Contains(xSrow.ChildNodes[0].InnerText))
                        {
                        }
                    }
                }



				// The titolo attribute, copied from the source table, becomes the text of a new
				// first row; without it the title cell is empty.
				int xSpan=0;
				vspec="";
				if (xTabRes.Attributes.GetNamedItem("titolo") != null)
				{



					vspec =  xTabRes.Attributes.GetNamedItem("titolo").Value.Trim();
				}



                // The title row is inserted only now, because the header indices used above assume
                // the header is at position 0. Its single cell spans vnrm columns and is centred,
                // bold and size 12.
                xSrow = xCds_stampe.CreateElement("tr");
				xTabRes.InsertBefore(xSrow, xTabRes.ChildNodes[0]);

				xsCell = xCds_stampe.CreateElement("td");
				xSrow.AppendChild(xsCell);
                ((XmlElement)xsCell).SetAttribute("size", "12");
                ((XmlElement)xsCell).SetAttribute("align", "center");
                ((XmlElement)xsCell).SetAttribute("font", "bold");
				((XmlElement)xsCell).SetAttribute("merge", vnrm.ToString());
				xsCell.InnerText = vspec;

				vspec = "criteri di progetto " + vnrg.ToString()+"/"+xTecNimiAll.Count.ToString();


				// rows counts the source table's tr elements plus one for the title row. It is
				// taken from the untouched source, so rows removed by the fincatura trimming are
				// still counted.
				xSpan =  xTecNimi.SelectNodes("tr").Count +1;

                ((XmlElement)xTabRes).SetAttribute("rows", xSpan.ToString());
                ((XmlElement)xTabRes).SetAttribute("cols", vnrm.ToString());
                ((XmlElement)xTabRes).SetAttribute("border", "2|1");
                ((XmlElement)xTabRes).SetAttribute("colsw", "");
                ((XmlElement)xTabRes).SetAttribute("nome", "Tab_critProg_" + j.ToString());
                ((XmlElement)xTabRes).SetAttribute("outlineborder", "2");
                ((XmlElement)xTabRes).SetAttribute("size", "9");



                // A table is kept only when the list for its element kind has more than one
                // character, so a single empty entry "|" is not enough. For example, one column
                // with crit_prog "3" gives vPil = "3|" (length 2), so the PILASTRI table is kept.
                // Criteria and material tables accept any of the beam or column lists.
                bool vstampa = false;
                if (vtipotab.Contains("Criteri_SLU_SLE") && (vTrE.Length>1 || vTrF.Length > 1 || vPil.Length > 1)) vstampa = true;
                if (vtipotab.ToUpper().Contains("CARATTERISTICHE DEL MATERIALE") && (vTrE.Length > 1 || vTrF.Length > 1 || vPil.Length > 1)) vstampa = true;
                if (vtipotab.ToUpper().Contains("ASTE ELEVAZIONE") && (vTrE.Length > 1 )) vstampa = true;
                if (vtipotab.ToUpper().Contains("ASTE FONDAZIONE") && (vTrF.Length > 1 )) vstampa = true;
                if (vtipotab.ToUpper().Contains("PILASTRI") && vPil.Length > 1) vstampa = true;
                if (vtipotab.Contains("shell_caratteristiche") && vSetti.Length > 1) vstampa = true;

                if (vtipotab.Contains("shell_criteri") && vSetti.Length > 1) vstampa = true;
                



                if (vstampa) vtestiTab.Add(xTabRes);
            }
		
			return vtestiTab;
		}
		



		/// <summary>
		/// Copies every 'archivio tipologie di carico' table from the input print file, optionally
		/// trims border cells, spans the first header cell and adds size, row, column and border
		/// attributes. Unlike the criteria tables, every copied table is returned after MESSAGGI,
		/// and no title row is added.
		/// </summary>
		private List<XmlNode> xTabArchivioCarichi()
		{



            XmlDocument xCds_stampe = new XmlDocument();
            List<XmlNode> vtestiTab = new List<XmlNode>();

            XmlNode xMessaggio =  xCds_stampe.CreateElement("MESSAGGI");
			vtestiTab.Add(xMessaggio);



            int i, j = 0;
            if (!System.IO.File.Exists(fileCDSxml_Input))
			{
				
                XmlNode xMess =  xCds_stampe.CreateElement("messaggio");
                xMessaggio.AppendChild(xMess);
                xMess.InnerText = "File input CDS inesistente o non caricato";


                return vtestiTab;
				
			}
			xCds_stampe.Load(fileCDSxml_Input);

			string vctrl;
			string vspec="";
			string vspecbis="";
			string vsec="";
			int vnr=0;
            int vnrm = 0;
            int vnrg = 0;
            string vfincatura = "0";
			
			// Uses the same last-top-level-node root as xTabCritProgetto and selects the tables by
			// the exact tipo value.
			XmlNodeList xTecniAll= xCds_stampe.ChildNodes[xCds_stampe.ChildNodes.Count-1].SelectNodes("TABELLE/tabella[@tipo='archivio tipologie di carico']");


			// A missing archive section is reported with request="1" on the message, and the
			// method returns without any table.
			if(xTecniAll.Count==0)
            {
                XmlNode xMess = xCds_stampe.CreateElement("messaggio");
                xMessaggio.AppendChild(xMess);
                xMess.InnerText = "Nelle stampe di input CDS manca l'archivio delle tipologie di carico";
                ((XmlElement)xMess).SetAttribute("request", "1");
                return vtestiTab;
			}
            
            
			j=0;

			foreach(XmlNode xTecNimi in xTecniAll)
			{
                vnrg = vnrg + 1;
                vnrm = 0;
                j++;
				// Rebuilding from InnerXml and attributes keeps the loaded source table unchanged;
				// size 10 is replaced by 9 at the end of the loop.
				XmlNode xTabRes=  xCds_stampe.CreateElement("tabella");        
				xTabRes.InnerXml=xTecNimi.InnerXml;
                foreach (XmlAttribute ux in xTecNimi.Attributes)
				{
                    ((XmlElement)xTabRes).SetAttribute(ux.Name, ux.Value);
                }
				((XmlElement)xTabRes).SetAttribute("size", "10");
				

				vspec="";
				if(xTecNimi.Attributes.GetNamedItem("fincatura")!=null)vspec = xTecNimi.Attributes.GetNamedItem("fincatura").Value.Trim();
				// Trimming differs from the criteria tables: the last cell of each multi-cell row
				// is always removed, but the first only when its text is empty. For example, "",
				// A, B, "" becomes A, B, while X, A, "" becomes X, A.
				if(vspec=="1")
				{
 


                    foreach (XmlNode uxRow in xTabRes.SelectNodes("tr"))
                    {
                        XmlNode tr = uxRow;
                        if (tr.InnerXml == "<td></td>")
                        {
                            
                            xTabRes.RemoveChild(tr);
                        }
                        else
                        {
                            if (tr.ChildNodes.Count > 1)
                            {
                                tr.RemoveChild(tr.ChildNodes[tr.ChildNodes.Count - 1]);
                                if(tr.ChildNodes[0].InnerText=="")tr.RemoveChild(tr.ChildNodes[0]);
                            }
                        }
                    }




                    
				}
                

                // vnrm is the widest row's td count after trimming, and it is used for the header
                // span and the cols attribute.
                foreach (XmlNode uxRow in xTabRes.SelectNodes("tr"))
                {

                    XmlNode tr = uxRow;

                    if (tr.SelectNodes("td").Count > vnrm) vnrm = tr.SelectNodes("td").Count;

                }



                XmlNode xSrow = xTabRes.SelectSingleNode("tr");
                if(xSrow!=null)
                {
                    // The header's first cell spans vnrm-1 columns; for example, 6 columns give
                    // merge 5.
                    XmlNode xsCell = xSrow.ChildNodes[0];
                    if (xsCell != null)
                    {
                        ((XmlElement)xsCell).SetAttribute("size", "10");
                        ((XmlElement)xsCell).SetAttribute("merge", (vnrm-1).ToString());
                    }
                }

                // With more than three rows, the second and third rows get border_bottom 0; tables
                // with three rows or fewer leave all rows as they are.
                if(xTabRes.ChildNodes.Count>3)
                {
                    xSrow = xTabRes.ChildNodes[1];
                    ((XmlElement)xSrow).SetAttribute("border_bottom", "0");
                    xSrow = xTabRes.ChildNodes[2];
                    ((XmlElement)xSrow).SetAttribute("border_bottom", "0");

                }


                xSrow = xTabRes.ChildNodes[0];
				((XmlElement) xSrow).SetAttribute("size", "10");
                ((XmlElement) xSrow).SetAttribute("font", "bold");


                int vStartCbEscl;
				vspec="";
				if (xTabRes.Attributes.GetNamedItem("titolo") != null)
				{
					vspec =  xTabRes.Attributes.GetNamedItem("titolo").Value.Trim();
				}

				// rows is the source table's tr count plus one, taken before any trimming.
				vnr =  xTecNimi.SelectNodes("tr").Count + 1;

                ((XmlElement)xTabRes).SetAttribute("rows", vnr.ToString());
                ((XmlElement)xTabRes).SetAttribute("cols", vnrm.ToString());
                ((XmlElement)xTabRes).SetAttribute("border", "2|1");
                ((XmlElement)xTabRes).SetAttribute("colsw", "");
                ((XmlElement)xTabRes).SetAttribute("nome", "Tab_ArchivioCarichi");
                ((XmlElement)xTabRes).SetAttribute("outlineborder", "2");
                ((XmlElement)xTabRes).SetAttribute("size", "9");


				// Every table is added regardless of its content or of the element lists used by
				// the criteria tables.
				vtestiTab.Add(xTabRes);

			}
			return vtestiTab;
		}



        //ANALISI
        private List<XmlNode> xTipoAnalisiSvolta()
		{

            // Builds one underlined text node naming the seismic analysis type selected in
            // Progetto and returns it after MESSAGGI. For dynamic and pushover analyses it also
            // checks that the output file exists and records a message if it does not.
            XmlDocument xCds_stampe = new XmlDocument();

            List<XmlNode> vtestiTab = new List<XmlNode>();

            XmlNode xMessaggio = xCds_stampe.CreateElement("MESSAGGI");

            vtestiTab.Add(xMessaggio);

            int i, j = 0;


			string vspec="";
			string vspecbis="";
			string vsec="";
			int vnr=0;
            int vnrm = 0;
            int vnrg = 0;
            string vfincatura = "0";

		 
            // nome gets a random non-negative integer suffix, so text elements from separate calls
            // almost always differ in name.
            Random rnd = new Random();


            XmlNode xt = xCds_stampe.CreateElement("testo");


            ((XmlElement)xt).SetAttribute("nome", "testo_analisi_svolta_01_" + rnd.Next().ToString());
            ((XmlElement)xt).SetAttribute("stampa", "1");
            ((XmlElement)xt).SetAttribute("reftesti", "testo_tipo_analisi_svolta_01");


            xt = xCds_stampe.CreateElement("testo");

          
            ((XmlElement)xt).SetAttribute("nome", "testo_analisi_svolta_02_" + rnd.Next().ToString());
            ((XmlElement)xt).SetAttribute("stampa", "1");


            vspec = "";
            vspecbis = "";


            // The analysis name is looked up in Progetto.Calcolo_TipiAnalisi at index
            // Progetto.Calcolo_TipoAnalisi and compared with six literal names. A name matching
            // none of them leaves vsec empty, so the sentence ends after its fixed prefix.
            vspecbis = Progetto.Calcolo_TipiAnalisi[Progetto.Calcolo_TipoAnalisi];


            vsec = "";
            vspec = "Per l’analisi sismica è stata effettuata una analisi ";

            if (vspecbis == "pushover")
            {
                vsec = "Analisi sismica statica non lineare (PUSHOVER)";
            }
            if (vspecbis == "dinamica non lineare") vsec = "Analisi sismica dinamica non lineare";
            if (vspecbis == "statica") vsec = "Analisi sismica statica lineare";
            if (vspecbis == "dinamica") vsec = "Analisi sismica dinamica lineare";
            if (vspecbis == "statica nodale") vsec = "Analisi sismica statica lineare a masse concentrate (nodale)";
            if (vspecbis == "dinamica nodale") vsec = "Analisi sismica dinamica a lineare masse concentrate (nodale)";



            ((XmlElement)xt).SetAttribute("font", "underline");
            // The phrase is upper-cased before joining, so "statica" yields the prefix followed by
            // "ANALISI SISMICA STATICA LINEARE".
            xt.InnerText = vspec + vsec.ToUpper();

            vtestiTab.Add(xt);


            // Only pushover, dinamica nodale and dinamica rely on frequency data from the output
            // file. If that file is missing, a messaggio is added, but the text node is still
            // returned.
            if (vspecbis == "pushover" || vspecbis == "dinamica nodale" || vspecbis == "dinamica")
            {


                if (!System.IO.File.Exists(fileCDSxml_output))
                {

                    XmlNode xMess = xCds_stampe.CreateElement("messaggio");

                    xMessaggio.AppendChild(xMess);
                    xMess.InnerText = "File output CDS inesistente o non caricato. Impossibile leggere i dati delle frequenze";
                }
                else
                {
                    xCds_stampe.Load(fileCDSxml_output);
                }
            }

            return vtestiTab;

		}


		/// <summary>
		/// Builds one table per COMBINAZIONI_CARICHI group: a title row spanning all columns, then
		/// one row per child node with one cell per attribute except numero, in attribute order. No
		/// MESSAGGI node is created, so a missing file or section yields an empty list.
		/// </summary>
		private List<XmlNode> xTabCombCarichi()
		{

            XmlDocument xCds_stampe = new XmlDocument();
            List<XmlNode> vtestiTab = new List<XmlNode>();



            if (!System.IO.File.Exists(fileCDSxml_Input)) return vtestiTab;

			xCds_stampe.Load(fileCDSxml_Input);
			string vnn="";
			string vtit="";
			int vnr=0;
            int vncols = 0;
			int i;

			XmlNodeList xNodelistAll= xCds_stampe.ChildNodes[xCds_stampe.ChildNodes.Count-1].SelectNodes("COMBINAZIONI_CARICHI");
			if(xNodelistAll.Count==0)
			{
		
				return vtestiTab;
			}


			XmlNode xrow; XmlNode xcell;
			int jj=0;
			foreach (XmlNode xNodelist in xNodelistAll)
			{
                jj = jj + 1;
				XmlNode xTabComb=  xCds_stampe.CreateElement("tabella");

				// The k/N numbering counts groups, and the SL attribute, when present, is appended
				// after a space, giving for example "Tabella combinazioni di carico 2/3 SLU".
				vtit="Tabella combinazioni di carico " + jj.ToString() + "/" + xNodelistAll.Count.ToString();
				if(xNodelist.Attributes.GetNamedItem("SL")!=null) vtit = vtit + " " + xNodelist.Attributes.GetNamedItem("SL").Value;
                ((XmlElement)xTabComb).SetAttribute("titolo", vtit);

				// The column count is num_comb + 1. A missing or non-numeric num_comb leaves
				// vncols at its previous value, which is the previous group's count, or 0 for the
				// first group.
				if(xNodelist.Attributes.GetNamedItem("num_comb")!=null)
				{
					vnn=  xNodelist.Attributes.GetNamedItem("num_comb").Value;
					try
                    {
                        vncols =  int.Parse(vnn) + 1;
					}
					catch
                    {
                    }
				}


                // rows counts only carico children plus the title row, while the data rows built
                // below come from every child node.
                vnr = xNodelist.SelectNodes("carico").Count + 1;
                ((XmlElement)xTabComb).SetAttribute("rows", vnr.ToString());
                ((XmlElement)xTabComb).SetAttribute("cols", vncols.ToString());
                ((XmlElement)xTabComb).SetAttribute("border", "2|1");
                // colsw is a width of 120 followed by 50 per column. For num_comb 4, vncols is 5
                // and colsw becomes "120|50|50|50|50|50|". After the loop i equals vncols, so the
                // name becomes Tab_combcarichi_5.
                vnn="120|";
                for (i=0; i<vncols; i++)
                {
                    vnn += "50|";
                }
                ((XmlElement)xTabComb).SetAttribute("colsw", vnn);
                ((XmlElement)xTabComb).SetAttribute("nome", "Tab_combcarichi_" + i.ToString());
                ((XmlElement)xTabComb).SetAttribute("outlineborder", "2");
                ((XmlElement)xTabComb).SetAttribute("size", "8");
                ((XmlElement)xTabComb).SetAttribute("autofit", "page");
                // The title row gets vncols cells with only the first filled, and merge vncols
                // makes it span them all; when vncols is 0 the row gets no cell.
                xrow = xCds_stampe.CreateElement("tr");
                xTabComb.AppendChild(xrow);
                for (i=0; i<vncols; i++)
                {
                    xcell = xCds_stampe.CreateElement("td");
                    xrow.AppendChild(xcell);
                    if(i==0)
                    {
                        // The title is assigned through InnerXml, so it is parsed as XML markup
                        // rather than stored as plain text.
                        xcell.InnerXml=vtit;
                        ((XmlElement)xcell).SetAttribute("merge", vncols.ToString());
                        ((XmlElement)xcell).SetAttribute("font", "bold");
                        ((XmlElement)xcell).SetAttribute("size", "12");
                    }
                }



                // The cell count of each data row is its attribute count minus numero, so a row's
                // width follows its own attributes rather than vncols.
                foreach (XmlNode xN in xNodelist.ChildNodes)
                {
                    xrow = xCds_stampe.CreateElement("tr");
                    xTabComb.AppendChild(xrow);

                    foreach (XmlAttribute xA in xN.Attributes)
                    {
                        if(xA.Name != "numero")
                        {

                            xcell = xCds_stampe.CreateElement("td");
                            xrow.AppendChild(xcell);
                            xcell.InnerText = xA.Value;
                        }

                    }

                }

			// Each group's table is appended as soon as it is complete, so the list order follows
			// the document order of the groups.
			vtestiTab.Add(xTabComb);
			}

		
		
		return vtestiTab;
	}
	
	}
}
