/*
 * Reads a CDG synthetic report and turns it into two XML results: a new document rooted at CDG,
 * and a summary of checks inside the CDG node of the PG file. The report is passed through
 * file_RTF_txt into a randomly named .dat file in DirTmp, and that file is read line by line with
 * each line split on tabs. One main loop tests each line against a fixed sequence of section
 * titles. Each recognised section is parsed with fixed column offsets into the CDG document, and
 * its outcome is written into a pre-filled item of the PG summary. At the end the PG summary is
 * copied into the CDG document and both files are saved.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Text;
using System.Runtime.InteropServices;
using System.Management;
using System.Data.OleDb;


namespace briraDor
{
    public partial class frmMain : Form
    {

		/// <summary>
		/// Takes no parameters and returns nothing. The input path comes from fileCDG and the
		/// outputs go to fileCDGxml and fileXML_PG. Every problem is reported to the user through a
		/// message box rather than returned to the caller.
		/// </summary>
		private void file_carica_dati_CDG()
		{
			// questa funzione è eseguita per leggere il report della relazione sintetica del CDGWin ...................
			imposta_form("");
			// The temporary name is assigned three times and only the last assignment is used.
			// Random.Next gives a non-negative int, so the path has a form like
			// DirTmp\\123456789.dat; a new name on each call keeps an earlier run's file from
			// being read.
			string filein = fileCDG;
			string ff = filetxt_temp;
			ff = DirTmp + "\\cdg.dat";
			Random caso = new Random();
			ff = DirTmp + "\\" + caso.Next().ToString() + ".dat";
			// When the conversion reports false, the method returns before any XML file is opened
			// or changed.
			if (!file_RTF_txt(filein, ff))
				return;
			string f = ff;
			string s = "";
			int pos = 0, nrec = 0;
			string n = "";
			StreamReader sr = null;
			// If the converted file is absent, only a warning is shown. All parsing and saving sit
			// in the else branch, so neither output file is written in that case.
			if (!System.IO.File.Exists(f))
			{
				MessageBox.Show("Impossibile leggere il file " + f, "warning");
			}
			else
			{
				using (sr = new StreamReader(f))
				{
					sr.Close();
				}
				try
				{
					// This reader is the one consumed by the main loop below and closed in the
					// finally block after the scan.
					sr = new StreamReader(f);
				}
				catch (Exception e)
				{
					MessageBox.Show("impossibile aprire il temp per dati CDG. \n" + e.Message);
				}
				string r = "";
				// Scratch doubles shared by every section. Each section resets them before its
				// loop and then uses them as a running minimum (starting at 100, 1000 or 10000) or
				// a running maximum (starting at 0).
				double db, db_Qfond, db_Qpal, DB_Amin;
				// parole holds the current line split on tabs. parole1 holds a header line split
				// on tabs, whose cleaned cells become XML attribute names.
				string[] parole, parole1;
				string stringa;
				// ind is a moving column cursor within a row. idum is 0 or 1 and shifts every
				// fixed offset by one when rows start with an empty or single-space first cell.
				int ind, i, ii;
				bool OK;
				int idum;
				// The parsing loops run on exit_loop but end through break statements. Each
				// section sets exit_loop back to true before its own loop.
				bool exit_loop;
				// doc is the new CDG document built from scratch and saved to fileCDGxml. DOC_aux
				// holds the texts-and-tables file.
				XmlDocument doc = new XmlDocument();
				string filexmlCDG = fileCDGxml;
				XmlDocument DOC_aux = new XmlDocument();
				string file_XmlAux_Testi = fileXML_Auxtesti;
				XmlNode Xn, Xn1, Xn2;
				// A missing texts-and-tables file only shows a warning. Everything else in the
				// method is inside the else branch, so no CDG data is read and nothing is saved.
				if (!System.IO.File.Exists(file_XmlAux_Testi))
				{
					MessageBox.Show("Attenzione! File Testi e Tabelle non caricato! \n rif. 102 G");
				}
				else
				{
					DOC_aux.Load(file_XmlAux_Testi);
					// A loaded document with no child nodes stops the method with a message.
					if (DOC_aux.ChildNodes.Count < 1)
					{
						MessageBox.Show("File xTabelle non corretto. \nImpossibile proseguire con al lettura dei dati CDG.");
						return;
					}
					// The last top-level child is taken as the root, so an XML declaration placed
					// first is skipped. A TABELLE child is created under it in memory when absent.
					Xn = DOC_aux.ChildNodes[DOC_aux.ChildNodes.Count - 1];
					Xn1 = Xn.SelectSingleNode("TABELLE");
					if (Xn1 == null)
					{
						Xn1 = DOC_aux.CreateElement("TABELLE");
						Xn.AppendChild(Xn1);
					}
					XmlDocument DOCPG = new XmlDocument();
					string file_XmlPG = fileXML_PG;
					// If the PG file does not exist, inizializza_crea_XmlPG is asked to create it,
					// and existence is tested again. If the file is still missing, only a warning
					// is shown and nothing is parsed.
					if (!System.IO.File.Exists(file_XmlPG)) inizializza_crea_XmlPG();
					if (!System.IO.File.Exists(file_XmlPG))
					{
						MessageBox.Show("Attenzione! File PG non caricato! \n rif. 103 G");
					}
					else
					{
						DOCPG.Load(file_XmlPG);
						XmlNode XnPG, XnPG1;
						// PG and its child CDG are created when absent, so the rest of the method
						// can assume both exist.
						XnPG = DOCPG.SelectSingleNode("PG");
						if (XnPG == null)
						{
							XnPG = DOCPG.CreateElement("PG");
							DOCPG.AppendChild(XnPG);
						}
						XnPG1 = XnPG.SelectSingleNode("CDG");
						if (XnPG1 == null)
						{
							XnPG1 = DOCPG.CreateElement("CDG");
							XnPG.AppendChild(XnPG1);
						}
						// Emptying the CDG node discards the results of any earlier import, so
						// each run rebuilds the summary from nothing.
						XnPG1.InnerXml = "";
						XmlNode Xn_Verifiche_P, Xn_Verifiche;
						// Xn_Verifiche_P keeps the PG CDG node so that, after parsing, its whole
						// inner XML can be copied into the Sintesi_Verifiche node of the new
						// document.
						Xn_Verifiche_P = XnPG1;
						// The summary uses a three-level scheme kept in the level attribute: this
						// VERIFICHE node is categ, each check below is item, and the details
						// attached after parsing are subitem.
						Xn_Verifiche = DOCPG.CreateElement("VERIFICHE");
						XnPG1.AppendChild(Xn_Verifiche);
						((XmlElement)Xn_Verifiche).SetAttribute("level", "categ");
						((XmlElement)Xn_Verifiche).SetAttribute("nome", "Risultati Verifiche CDG");
						((XmlElement)Xn_Verifiche).SetAttribute("descrizione", "Risultati delle Verifiche CDG");
						// The new document gets an XML declaration, then a CDG root with
						// Dati_Generali, VERIFICHE and STRATIGRAFIE. Parsed check results are
						// appended to Dati_Generali, and layer tables go to STRATIGRAFIE.
						XmlDeclaration xmldecl = doc.CreateXmlDeclaration("1.0", Encoding.UTF8.WebName, null);
						doc.AppendChild(xmldecl);
						XmlNode root = doc.CreateElement("CDG");
						doc.AppendChild(root);
						XmlNode Xn_dati_generali = doc.CreateElement("Dati_Generali");
						root.AppendChild(Xn_dati_generali);
						XmlNode Xn_Verifiche_XML = doc.CreateElement("VERIFICHE");
						root.AppendChild(Xn_Verifiche_XML);
						XmlNode Xn_Stratigrafie = doc.CreateElement("STRATIGRAFIE");
						root.AppendChild(Xn_Stratigrafie);
						{
							// Twelve summary items start with valore set to "Verifica NON
							// effettuata", so a check absent from the report keeps that value.
							// Sections found later look these nodes up by element name and cast
							// the result to XmlElement. Only the non-drained sliding and plinth
							// sections handle a missing node, so the names created here must match
							// those lookups.
							string INIT_Verif_res = "Verifica NON effettuata";
							XmlNode Xn_Verifica2;
							Xn_Verifica2 = DOCPG.CreateElement("VERIFICA_ALLO_SCORRIMENTO_CONDIZIONI_DRENATE");
							Xn_Verifiche.AppendChild(Xn_Verifica2);
							((XmlElement)Xn_Verifica2).SetAttribute("nome", "Verif. scorr. drenate");
							((XmlElement)Xn_Verifica2).SetAttribute("descrizione", "Verifiche allo scorrimento in condizioni drenate");
							((XmlElement)Xn_Verifica2).SetAttribute("level", "item");
							((XmlElement)Xn_Verifica2).SetAttribute("valore", INIT_Verif_res);
							Xn_Verifica2 = DOCPG.CreateElement("VERIFICA_ALLO_SCORRIMENTO_CONDIZIONI_NONDRENATE");
							Xn_Verifiche.AppendChild(Xn_Verifica2);
							((XmlElement)Xn_Verifica2).SetAttribute("nome", "Verif. scorr. non drenate");
							((XmlElement)Xn_Verifica2).SetAttribute("descrizione", "Verifiche allo scorrimento in condizioni non drenate");
							((XmlElement)Xn_Verifica2).SetAttribute("level", "item");
							((XmlElement)Xn_Verifica2).SetAttribute("valore", INIT_Verif_res);
							Xn_Verifica2 = DOCPG.CreateElement("PORTANZA_GLOBALE");
							Xn_Verifiche.AppendChild(Xn_Verifica2);
							((XmlElement)Xn_Verifica2).SetAttribute("nome", "Verif. Portanza Globale");
							((XmlElement)Xn_Verifica2).SetAttribute("descrizione", "Verifiche PORTANZA GLOBALE - MOLTIPLICATORI DI COLLASSO");
							((XmlElement)Xn_Verifica2).SetAttribute("level", "item");
							((XmlElement)Xn_Verifica2).SetAttribute("valore", INIT_Verif_res);
							Xn_Verifica2 = DOCPG.CreateElement("PORTANZA_GLOBALE_ABBASSAMENTI");
							Xn_Verifiche.AppendChild(Xn_Verifica2);
							((XmlElement)Xn_Verifica2).SetAttribute("nome", "Verif. Port. Gl. Abbass.");
							((XmlElement)Xn_Verifica2).SetAttribute("descrizione", "Verifiche PORTANZA GLOBALE - ABBASSAMENTI");
							((XmlElement)Xn_Verifica2).SetAttribute("level", "item");
							((XmlElement)Xn_Verifica2).SetAttribute("valore", INIT_Verif_res);
							Xn_Verifica2 = DOCPG.CreateElement("CEDIMENTI");
							Xn_Verifiche.AppendChild(Xn_Verifica2);
							((XmlElement)Xn_Verifica2).SetAttribute("nome", "Cedimenti El/Edom");
							((XmlElement)Xn_Verifica2).SetAttribute("descrizione", "Cedimenti elastici ed edometrici [cm]");
							((XmlElement)Xn_Verifica2).SetAttribute("level", "item");
							((XmlElement)Xn_Verifica2).SetAttribute("valore", INIT_Verif_res);
							Xn_Verifica2 = DOCPG.CreateElement("PORTANZA_TRAVI_WINKLER");
							Xn_Verifiche.AppendChild(Xn_Verifica2);
							((XmlElement)Xn_Verifica2).SetAttribute("nome", "PORTANZA_TRAVI_WINKLER");
							((XmlElement)Xn_Verifica2).SetAttribute("descrizione", "PORTANZA TRAVI WINKLER");
							((XmlElement)Xn_Verifica2).SetAttribute("level", "item");
							((XmlElement)Xn_Verifica2).SetAttribute("valore", INIT_Verif_res);
							Xn_Verifica2 = DOCPG.CreateElement("CARICO_LIMITE_TRAVI_WINKLER");
							Xn_Verifiche.AppendChild(Xn_Verifica2);
							((XmlElement)Xn_Verifica2).SetAttribute("nome", "CARICO_LIMITE_TRAVI_WINKLER");
							((XmlElement)Xn_Verifica2).SetAttribute("descrizione", "CARICO LIMITE TRAVI WINKLER");
							((XmlElement)Xn_Verifica2).SetAttribute("level", "item");
							((XmlElement)Xn_Verifica2).SetAttribute("valore", INIT_Verif_res);
							Xn_Verifica2 = DOCPG.CreateElement("CARICO_LIMITE_PIASTRE_WINKLER");
							Xn_Verifiche.AppendChild(Xn_Verifica2);
							((XmlElement)Xn_Verifica2).SetAttribute("nome", "CARICO_LIMITE_PIASTRE_WINKLER");
							((XmlElement)Xn_Verifica2).SetAttribute("descrizione", "CARICO LIMITE PIASTRE WINKLER");
							((XmlElement)Xn_Verifica2).SetAttribute("level", "item");
							((XmlElement)Xn_Verifica2).SetAttribute("valore", INIT_Verif_res);
							Xn_Verifica2 = DOCPG.CreateElement("PORTANZA_GLOBALE_PIASTRE_MOLTIPLICATORI_COLLASSO");
							Xn_Verifiche.AppendChild(Xn_Verifica2);
							((XmlElement)Xn_Verifica2).SetAttribute("nome", "PORTANZA_GLOBALE_PIASTRE_MOLTIPLICATORI_COLLASSO");
							((XmlElement)Xn_Verifica2).SetAttribute("descrizione", "PORTANZA GLOBALE PIASTRE");
							((XmlElement)Xn_Verifica2).SetAttribute("level", "item");
							((XmlElement)Xn_Verifica2).SetAttribute("valore", INIT_Verif_res);
							Xn_Verifica2 = DOCPG.CreateElement("PORTANZA_PALI_CONDIZIONI_DRENATE");
							Xn_Verifiche.AppendChild(Xn_Verifica2);
							((XmlElement)Xn_Verifica2).SetAttribute("nome", "PORTANZA_PALI_CONDIZIONI_DRENATE");
							((XmlElement)Xn_Verifica2).SetAttribute("descrizione", "PORTANZA PALI CONDIZIONI DRENATE");
							((XmlElement)Xn_Verifica2).SetAttribute("level", "item");
							((XmlElement)Xn_Verifica2).SetAttribute("valore", INIT_Verif_res);
							Xn_Verifica2 = DOCPG.CreateElement("PORTANZA_PALI_CONDIZIONI_NON_DRENATE");
							Xn_Verifiche.AppendChild(Xn_Verifica2);
							((XmlElement)Xn_Verifica2).SetAttribute("nome", "PORTANZA_PALI_CONDIZIONI_NON_DRENATE");
							((XmlElement)Xn_Verifica2).SetAttribute("descrizione", "PORTANZA PALI CONDIZIONI NON DRENATE");
							((XmlElement)Xn_Verifica2).SetAttribute("level", "item");
							((XmlElement)Xn_Verifica2).SetAttribute("valore", INIT_Verif_res);
							Xn_Verifica2 = DOCPG.CreateElement("PORTANZA_PALI_CARICO_ORTOGONALE");
							Xn_Verifiche.AppendChild(Xn_Verifica2);
							((XmlElement)Xn_Verifica2).SetAttribute("nome", "PORTANZA_PALI_CARICO_ORTOGONALE");
							((XmlElement)Xn_Verifica2).SetAttribute("descrizione", "PORTANZA PALI CARICO ORTOGONALE");
							((XmlElement)Xn_Verifica2).SetAttribute("level", "item");
							((XmlElement)Xn_Verifica2).SetAttribute("valore", INIT_Verif_res);
						}
						// Counters and result strings shared by the check sections. Each section
						// resets nelem_NO_ver and nelem_tot before counting.
						string verif_res, verif_res2;
						int nelem_NO_ver, nelem_tot;
						verif_res = "";
						nelem_NO_ver = 0;
						nelem_tot = 0;

						// The wait cursor is restored only at the very end, after both files have
						// been saved.
						this.Cursor = Cursors.WaitCursor;

						// Any exception raised while parsing, such as an index beyond a short row,
						// is caught by the handler below. Execution then continues to the summary
						// copy and the saves, so partial results are still written.
						try
						{
							// Each pass tests the current line against the section titles in a
							// fixed order. A section parser leaves r on the first line after its
							// table, so a title on that line can still match a later test in the
							// same pass.
							r = sr.ReadLine();
							while (r != null)
							{
								// Reaching the soil stress-state table ends the whole scan. The
								// results gathered so far are still copied and saved after the
								// loop.
								if (r.Contains("STATO TENSIONALE NEL TERRENO - COMBINAZIONE"))
								{
									MessageBox.Show("Lettura dei dati CDG interrotta.\nProvare a ristampare la relazione CDG senza la tabella dello stato tensionale del terreno");
									break;
								}
								if (r.Contains("DATI GENERALI"))
								{
									// The line right after DATI GENERALI must be the geotechnical
									// partial-coefficient heading; otherwise the block is skipped
									// and only the checks below run.
									r = sr.ReadLine();
									if (r.Contains("C O E F F I C I E N T I    P A R Z I A L I    G E O T E C N I C A"))
									{
										XmlNode Xn_dati;
										Xn_dati = doc.CreateElement("Coeff_Parz_Geotecnica");
										Xn_dati_generali.AppendChild(Xn_dati);
										// The line after the heading is read and split, but that
										// split is replaced by the next read before it is used.
										r = sr.ReadLine();
										string tmp = r;
										parole = (tmp.Split('\t'));
										XmlNode Xn_Matrice;
										Xn_Matrice = doc.CreateElement("Tabella_M1M2");
										Xn_dati.AppendChild(Xn_Matrice);
										((XmlElement)Xn_Matrice).SetAttribute("descrizione", "TABELLA M1-M2");
										r = sr.ReadLine();
										tmp = r;
										parole = (tmp.Split('\t'));
										idum = 0;
										// A first cell that is empty or a single space means rows
										// begin with a tab. idum becomes 1, so the description
										// sits in cell 1 and the M1 and M2 values in cells 2 and
										// 3.
										if ((parole[0] == "") | (parole[0] == " ")) idum = 1;
										exit_loop = true;
										while (exit_loop)
										{
											ind = idum;
											s = parole[ind++].Trim();
											// The description becomes an element name: spaces turn
											// into underscores, and dots, brackets and apostrophes
											// are dropped. For example, "Coesione efficace (c')"
											// becomes Coesione_efficace_c. A name that is still
											// invalid for XML makes CreateElement throw, which the
											// outer handler catches.
											stringa = s.Replace(" ", "_");
											stringa = stringa.Replace(".", "");
											stringa = stringa.Replace("(", "");
											stringa = stringa.Replace(")", "");
											stringa = stringa.Replace("'", "");
											XmlNode Xn_param;
											Xn_param = doc.CreateElement(stringa);
											Xn_Matrice.AppendChild(Xn_param);
											((XmlElement)Xn_param).SetAttribute("descrizione", s);
											// The values are inserted as markup through InnerXml,
											// so a value containing < or & would make the
											// assignment throw.
											s = "<M1>" + parole[ind++].Trim() + "</M1>";
											s = s + "<M2>" + parole[ind++].Trim() + "</M2>";
											Xn_param.InnerXml = s;
											r = sr.ReadLine();
											// The M1-M2 table ends at end of file, at the
											// COEFFICIENTE R1 heading, or at a row with fewer than
											// 2+2*idum cells. With idum 1, that means fewer than 4
											// cells.
											if (r == null)
												break;
											if (r.Contains("COEFFICIENTE R1"))
												break;
											string tmp2 = r;
											parole = (tmp2.Split('\t'));
											if (parole.Length < 2 + 2 * idum)
												break;
										}
										// The R table element is always created, even when no R1
										// heading follows and it stays empty.
										Xn_Matrice = doc.CreateElement("Tabella_Coeff_R");
										Xn_dati.AppendChild(Xn_Matrice);
										((XmlElement)Xn_Matrice).SetAttribute("descrizione", "TABELLA Coeff. R1-R2-R3");
										if ((parole.Length > 1) & (r.Contains("R1")))
										{
											r = sr.ReadLine();
											while (exit_loop)
											{
												string tmp1 = r;
												parole = (tmp1.Split('\t'));
												ind = idum;
												s = parole[ind++].Trim();
												stringa = s.Replace(" ", "_");
												stringa = stringa.Replace("(", "");
												stringa = stringa.Replace(")", "");
												stringa = stringa.Replace("'", "");
												XmlNode Xn_param;
												Xn_param = doc.CreateElement(stringa);
												Xn_Matrice.AppendChild(Xn_param);
												((XmlElement)Xn_param).SetAttribute("descrizione", s);
												// The CSI correlation row carries one value, while
												// every other row carries three values, R1, R2 and
												// R3.
												if (r.Contains(" Fattore di correlazione CSI per il calcolo di Rk pali "))
												{
													s = "<CSI>" + parole[ind++].Trim() + "</CSI>";
												}
												else
												{
													s = "<R1>" + parole[ind++].Trim() + "</R1>";
													s = s + "<R2>" + parole[ind++].Trim() + "</R2>";
													s = s + "<R3>" + parole[ind++].Trim() + "</R3>";
												}
												Xn_param.InnerXml = s;
												r = sr.ReadLine();
												if (r == null)
													break;
												// The R table ends at end of file, at the
												// kinematic-effects heading, or at a line shorter
												// than 10 characters.
												if (r.Contains("PARAMETRI PER IL CALCOLO DEGLI EFFETTI CINEMATICI"))
													break;
												if (r.Length < 10)
													break;
											}
										}
										if (r == null)
											break;
										// Each kinematic row holds two parameters, at cells idum
										// and idum+2. Their text is cleaned into element names;
										// for example "a/g (-):" becomes a_g. A cell that cleans
										// to an empty string is skipped.
										if (r.Contains("PARAMETRI PER IL CALCOLO DEGLI EFFETTI CINEMATICI"))
										{
											Xn_Matrice = doc.CreateElement("Tabella_param_cinematici");
											Xn_dati.AppendChild(Xn_Matrice);
											((XmlElement)Xn_Matrice).SetAttribute("descrizione", "TABELLA PARAM. EFFETTI CINEMATICI");
											r = sr.ReadLine();
											while (exit_loop)
											{
												string tmp1 = r;
												parole = (tmp1.Split('\t'));
												ind = idum;
												for (i = 0; i < 2; i++)
												{
													ind = idum + i * 2;
													s = parole[idum + i * 2].Trim();
													stringa = s.Replace(" ", "");
													stringa = stringa.Replace("(", "");
													stringa = stringa.Replace(")", "");
													stringa = stringa.Replace("'", "");
													stringa = stringa.Replace("/", "_");
													stringa = stringa.Replace(".", "");
													stringa = stringa.Replace("-", "");
													stringa = stringa.Replace(":", "");
													if (stringa.Trim() != "")
													{
														XmlNode Xn_param;
														Xn_param = doc.CreateElement(stringa);
														Xn_Matrice.AppendChild(Xn_param);
														((XmlElement)Xn_param).SetAttribute("descrizione", s);
														((XmlElement)Xn_param).SetAttribute("valore", parole[ind++].Trim());
													}
												}
												r = sr.ReadLine();
												if (r == null)
													break;
												if (r.Length < 10)
													break;
											}
										}
									}
									if (r == null)
										break;
									// The line that ended the general data is split, and exit_loop
									// is cleared when it has fewer than 5 cells. Every later
									// section sets exit_loop back to true before using it.
									string tmp3 = r;
									parole = (tmp3.Split('\t'));
									exit_loop = true;
									string tmp4 = r;
									parole = (tmp4.Split('\t'));
									if (parole.Length < 5)
										exit_loop = false;
									if (r == null)
										break;
								}



								if (r == null)
									break;
								// For Winkler beam stratigraphy, the header line supplies the
								// attribute names. The unit line supplies UM: the default is N,
								// then daN if it contains daN, and kg wins if it contains kg.
								if (r.Contains("STRATIGRAFIA TRAVI WINKLER"))
								{
									XmlNode Xn_strat;
									Xn_strat = doc.CreateElement("STRATIGRAFIA");
									((XmlElement)Xn_strat).SetAttribute("tipo", "travi");
									Xn_Stratigrafie.AppendChild(Xn_strat);

									r = sr.ReadLine();
									string tmp = r;
									parole1 = (tmp.Split('\t'));
									idum = 0;
									if (parole1[0].Trim() == "") idum = 1;

									for (i = idum; i < parole1.Length; i++)
									{
										// Header cleaning drops dots, turns apostrophes into 1 and
										// spaces into underscores. For example, "Fi'" becomes Fi1,
										// so a primed column stays distinct from an unprimed one.
										parole1[i] = parole1[i].Trim();
										parole1[i] = parole1[i].Replace(".", "");
										parole1[i] = parole1[i].Replace("'", "1");
										parole1[i] = parole1[i].Replace(" ", "_");
										parole1[i] = parole1[i].Trim();

									}

									r = sr.ReadLine();
									s = "N";
									if (r.Contains("daN"))
										s = "daN";
									if (r.Contains("kg"))
										s = "kg";

									exit_loop = true;
									r = sr.ReadLine();
									((XmlElement)Xn_strat).SetAttribute("UM", s);

									while (exit_loop)
									{
										if (r == null)
											break;
										// A line with fewer than 3 visible characters once tabs
										// are removed ends the beam stratigraphy. A row with fewer
										// than 6 cells also ends it.
										if (r.Replace("\t", "").Trim().Length < 3)
											break;
										string tmp1 = r;
										parole = (tmp1.Split('\t'));

										if (parole.Length < 6)
											break;
										// A non-empty first data cell starts a new trave element
										// numbered with that cell. The inner loop then adds one
										// strato element for each following row that belongs to
										// that beam.
										if (parole[idum].Trim() != "")
										{
											Xn2 = doc.CreateElement("trave");
											Xn_strat.AppendChild(Xn2);
											((XmlElement)Xn2).SetAttribute("numero", parole[idum].Trim());

											while (exit_loop)
											{
												ind = idum + 1;
												string tmp3 = r;
												parole = (tmp3.Split('\t'));
												// A row counts as a layer only when its
												// second-to-last cell is filled.
												if (parole[parole.Length - 2].Trim() != "")
												{
													s = "";
													Xn = doc.CreateElement("strato");
													Xn2.AppendChild(Xn);

													// Each layer attribute pairs a header name with the
													// cell in the same column. Columns beyond the
													// shorter of the two arrays are ignored, and empty
													// header names are skipped.
													for (i = idum; i < Math.Min(parole.Length, parole1.Length); i++)
													{
														s = parole1[i].Trim();
														stringa = parole[i].Trim();
														if (s != "") ((XmlElement)Xn).SetAttribute(s, stringa);
													}
												}
												r = sr.ReadLine();
												if (r == null)
													break;
												// A line shorter than 10 characters after trimming
												// closes the current beam. The line after it is read
												// at once, so the outer loop resumes on the next
												// beam's first row.
												if (r.Trim().Length < 10)
												{
													r = sr.ReadLine();
													break;
												}
												string tmp2 = r;
												parole = (tmp2.Split('\t'));
												if (parole.Length < 6)
													break;
												if (parole[parole.Length - 2].Trim() == "")
													break;
												if (r.Replace("\t", "").Trim().Length < 3)
													break;
											}
										}
									}
								}
								if (r == null)
									break;
								// Raft stratigraphy uses the same header and unit handling, but
								// its layers go directly under STRATIGRAFIA without a per-element
								// grouping.
								if (r.Contains("STRATIGRAFIA PLATEA"))
								{
									XmlNode Xn_strat;
									Xn_strat = doc.CreateElement("STRATIGRAFIA");
									((XmlElement)Xn_strat).SetAttribute("tipo", "platea");
									Xn_Stratigrafie.AppendChild(Xn_strat);
									r = sr.ReadLine();
									string tmp = r;
									parole1 = (tmp.Split('\t'));
									idum = 0;
									if (parole1[0].Trim() == "") idum = 1;

									for (i = idum; i < parole1.Length; i++)
									{
										parole1[i] = parole1[i].Trim();
										parole1[i] = parole1[i].Replace(".", "");
										parole1[i] = parole1[i].Replace("'", "1");
										parole1[i] = parole1[i].Replace(" ", "_");
										parole1[i] = parole1[i].Trim();
									}
									r = sr.ReadLine();
									s = "N";
									if (r.Contains("daN"))
										s = "daN";
									if (r.Contains("kg"))
										s = "kg";

									exit_loop = true;
									r = sr.ReadLine();
									((XmlElement)Xn_strat).SetAttribute("UM", s);

									while (exit_loop)
									{
										ind = idum + 1;
										string tmp1 = r;
										parole = (tmp1.Split('\t'));
										if (parole[parole.Length - 2].Trim() != "")
										{
											s = "";
											Xn1 = doc.CreateElement("strato");
											Xn_strat.AppendChild(Xn1);

											for (i = idum; i < Math.Min(parole.Length, parole1.Length); i++)
											{
												s = parole1[i].Trim();
												stringa = parole[i].Trim();
												if (s != "") ((XmlElement)Xn1).SetAttribute(s, stringa);
											}
										}
										r = sr.ReadLine();
										if (r == null)
											break;
										// The raft table ends at end of file, at a line shorter
										// than 10 characters, at a row with fewer than 6 cells, or
										// at a row whose second-to-last cell is empty.
										if (r.Trim().Length < 10)
											break;
										string tmp2 = r;
										parole = (tmp2.Split('\t'));

										if (parole.Length < 6)
											break;
										if (parole[parole.Length - 2].Trim() == "")
											break;
									}
								}
								if (r == null)
									break;
								// Plinth stratigraphy works like the beam one, with plinto
								// elements grouping the layers.
								if (r.Contains("STRATIGRAFIA PLINTI"))
								{
									XmlNode Xn_strat;
									Xn_strat = doc.CreateElement("STRATIGRAFIA");
									((XmlElement)Xn_strat).SetAttribute("tipo", "plinti");
									Xn_Stratigrafie.AppendChild(Xn_strat);

									r = sr.ReadLine();
									string tmp = r;
									parole1 = (tmp.Split('\t'));
									idum = 0;
									if (parole1[0].Trim() == "") idum = 1;

									for (i = idum; i < parole1.Length; i++)
									{
										parole1[i] = parole1[i].Trim();
										// "Coeff." is replaced by Lambe before dots are removed,
										// so that word survives cleaning. For example, "Coeff. k"
										// becomes Lambe_k.
										parole1[i] = parole1[i].Replace("Coeff.", "Lambe");
										parole1[i] = parole1[i].Replace(".", "");
										parole1[i] = parole1[i].Replace("'", "1");
										parole1[i] = parole1[i].Replace(" ", "_");
										parole1[i] = parole1[i].Trim();

									}

									r = sr.ReadLine();
									s = "N";
									if (r.Contains("daN"))
										s = "daN";
									if (r.Contains("kg"))
										s = "kg";

									exit_loop = true;
									r = sr.ReadLine();
									((XmlElement)Xn_strat).SetAttribute("UM", s);

									while (exit_loop)
									{
										if (r == null)
											break;
										if (r.Replace("\t", "").Trim().Length < 3)
											break;
										string tmp1 = r;
										parole = (tmp1.Split('\t'));

										if (parole.Length < 6)
											break;
										if (parole[idum].Trim() != "")
										{
											Xn2 = doc.CreateElement("plinto");
											Xn_strat.AppendChild(Xn2);
											((XmlElement)Xn2).SetAttribute("numero", parole[idum].Trim());

											while (exit_loop)
											{
												ind = idum + 1;
												string tmp3 = r;
												parole = (tmp3.Split('\t'));
												if (parole[parole.Length - 2].Trim() != "")
												{
													s = "";
													Xn = doc.CreateElement("strato");
													Xn2.AppendChild(Xn);

													for (i = idum; i < Math.Min(parole.Length, parole1.Length); i++)
													{
														s = parole1[i].Trim();
														stringa = parole[i].Trim();
														if (s != "") ((XmlElement)Xn).SetAttribute(s, stringa);
													}
												}
												r = sr.ReadLine();
												if (r == null)
													break;
												if (r.Trim().Length < 10)
												{
													r = sr.ReadLine();
													break;
												}
												string tmp2 = r;
												parole = (tmp2.Split('\t'));
												if (parole.Length < 6)
													break;
												if (parole[parole.Length - 2].Trim() == "")
													break;
												if (r.Replace("\t", "").Trim().Length < 3)
													break;
											}
										}
									}
								}
								if (r == null)
									break;
								// Drained sliding check. The four reads move from the title to the
								// first data row.
								if (r.Contains("VERIFICA ALLO SCORRIMENTO - CONDIZIONI DRENATE"))
								{
									XmlNode Xn_Verifica;
									Xn_Verifica = doc.CreateElement("VERIFICA_ALLO_SCORRIMENTO_CONDIZIONI_DRENATE");
									Xn_dati_generali.AppendChild(Xn_Verifica);
									r = sr.ReadLine();
									r = sr.ReadLine();
									r = sr.ReadLine();
									r = sr.ReadLine();

									string tmp = r;
									parole = (tmp.Split('\t'));
									idum = 0;
									if (parole[0] == " ") idum = 1;
									exit_loop = true;
									nelem_NO_ver = 0;
									nelem_tot = 0;
									verif_res = "";

									while (exit_loop)
									{
										nelem_tot++;
										// Cell idum+9 holds the per-element status. Any value
										// other than OK, SLITTAM. or empty counts as not verified.
										// Every row adds to the total, including rows with an
										// empty status.
										ind = idum + 9;
										s = parole[ind].Trim();
										if ((s != "OK") && (s != "SLITTAM.") && (s != ""))
											nelem_NO_ver++;
										// Cell idum+12 is overwritten on every row, so after the
										// loop it holds the last row's overall result. A value
										// containing NOVER also counts as a failure and is
										// cleared.
										verif_res = parole[ind + 3].Trim();
										if (verif_res.ToUpper().Contains("NOVER"))
										{
											verif_res = "";
											nelem_NO_ver++;
										}

										r = sr.ReadLine();
										if (r == null)
											break;
										if (r.Length < 10)
											break;
										string tmp1 = r;
										parole = (tmp1.Split('\t'));
									}

									s = "<verifica>VERIFICA</verifica>";
									if ((nelem_NO_ver > 0) & (nelem_tot > 0))
									{
										s = "<verifica>NON VERIF.</verifica>";
									}
									// The overall outcome depends on that last value alone.
									// Suppose 10 rows have 2 local failures and the last value is
									// OK: the result is VERIFICA, and a warning reports the 2
									// local failures.
									if (verif_res == "OK")
									{
										s = "<verifica>VERIFICA</verifica>";
										if ((nelem_NO_ver > 0) & (nelem_tot > 0))
										{
											MessageBox.Show("Attenzione! ci sono " + nelem_NO_ver.ToString() + " travi di fondazione che risultano non verificate allo scorrimento in condizioni drenate localmente \n mentre il risoltato globale della verifica è positivo. \nControllare nella stampa dei tabulati CDG l'esito della verifica");
										}
									}
									else
									{
										s = "<verifica>NON VERIF.</verifica>";
									}
									s = s + "<nelem_tot>" + nelem_tot.ToString() + "</nelem_tot>";
									s = s + "<nelem_NoVer>" + nelem_NO_ver.ToString() + "</nelem_NoVer>";

									Xn_Verifica.InnerXml = s;
									// The PG item applies the same rule, VERIFICA only when the
									// last overall value is OK. A subitem records the failures
									// against the total, for example "2 su 10".
									Xn2 = Xn_Verifiche.SelectSingleNode("VERIFICA_ALLO_SCORRIMENTO_CONDIZIONI_DRENATE");
									s = "VERIFICA";
									if (verif_res != "OK")
										s = "NON VERIF.";
									((XmlElement)Xn2).SetAttribute("valore", s);
									Xn = DOCPG.CreateElement("n_elem_No_ver");
									Xn2.AppendChild(Xn);
									((XmlElement)Xn).SetAttribute("nome", "num. elem NO Ver.");
									((XmlElement)Xn).SetAttribute("level", "subitem");
									((XmlElement)Xn).SetAttribute("descrizione", "numero di elementi non verificati sul totale delle travi");
									s = nelem_NO_ver.ToString() + " su " + nelem_tot.ToString();
									((XmlElement)Xn).SetAttribute("valore", s);
								}

								if (r == null)
									break;
								// Non-drained sliding check. A row fails when cell idum+9 is
								// neither OK nor empty. It also fails when that cell is OK but
								// cell idum+12 is filled and not OK, so each row adds at most one
								// failure.
								if (r.Contains("VERIFICA ALLO SCORRIMENTO - CONDIZIONI NON DRENATE"))
								{
									XmlNode Xn_Verifica;
									Xn_Verifica = doc.CreateElement("VERIFICA_ALLO_SCORRIMENTO_CONDIZIONI_NONDRENATE");
									Xn_dati_generali.AppendChild(Xn_Verifica);
									r = sr.ReadLine();
									r = sr.ReadLine();
									r = sr.ReadLine();
									r = sr.ReadLine();

									string tmp = r;
									parole = (tmp.Split('\t'));
									idum = 0;
									if (parole[0] == " ") idum = 1;
									exit_loop = true;
									nelem_NO_ver = 0;
									nelem_tot = 0;
									while (exit_loop)
									{
										nelem_tot++;
										ind = idum + 9;
										s = parole[ind].Trim();
										if ((s != "OK") && (s != ""))
											nelem_NO_ver++;
										verif_res2 = parole[ind + 3].Trim();
										if ((verif_res2 != "OK") && (s == "OK") && (verif_res2 != ""))
											nelem_NO_ver++;
										r = sr.ReadLine();
										if (r == null)
											break;
										if (r.Length < 10)
											break;
										string tmp1 = r;
										parole = (tmp1.Split('\t'));
									}
									s = "<verifica>VERIFICA</verifica>";
									// Unlike the drained check, any counted failure makes the
									// result NON VERIF.
									if ((nelem_NO_ver > 0) & (nelem_tot > 0))
									{
										s = "<verifica>NON VERIF.</verifica>";
									}

									s = s + "<nelem_tot>" + nelem_tot.ToString() + "</nelem_tot>";
									s = s + "<nelem_NoVer>" + nelem_NO_ver.ToString() + "</nelem_NoVer>";
									Xn_Verifica.InnerXml = s;
									Xn2 = Xn_Verifiche.SelectSingleNode("VERIFICA_ALLO_SCORRIMENTO_CONDIZIONI_NONDRENATE");

									s = "VERIFICA";
									// When the PG item is missing, it is created here and then
									// updated like a pre-filled one.
									if (Xn2 == null)
									{
										Xn2 = DOCPG.CreateElement("VERIFICA_ALLO_SCORRIMENTO_CONDIZIONI_NONDRENATE");
										Xn_Verifiche.AppendChild(Xn2);
										((XmlElement)Xn2).SetAttribute("nome", "Verif. scorr. drenate");
										((XmlElement)Xn2).SetAttribute("descrizione", "Verifiche allo scorrimento in condizioni drenate");
										((XmlElement)Xn2).SetAttribute("level", "item");
										((XmlElement)Xn2).SetAttribute("valore", s);
									}
									if ((nelem_NO_ver > 0) & (nelem_tot > 0))
										s = "NON VERIF.";
									((XmlElement)Xn2).SetAttribute("valore", s);
									Xn = DOCPG.CreateElement("n_elem_No_ver");
									Xn2.AppendChild(Xn);
									((XmlElement)Xn).SetAttribute("nome", "num. elem NO Ver.");
									((XmlElement)Xn).SetAttribute("level", "subitem");
									((XmlElement)Xn).SetAttribute("descrizione", "numero di elementi non verificati sul totale");
									s = nelem_NO_ver.ToString() + " su " + nelem_tot.ToString();
									((XmlElement)Xn).SetAttribute("valore", s);
								}
								if (r == null)
									break;
								// Global bearing check with collapse multipliers. Every row is one
								// combination.
								if (r.Contains("PORTANZA GLOBALE - MOLTIPLICATORI DI COLLASSO"))
								{
									XmlNode Xn_Verifica;
									Xn_Verifica = doc.CreateElement("PORTANZA_GLOBALE");
									Xn_dati_generali.AppendChild(Xn_Verifica);
									r = sr.ReadLine();
									r = sr.ReadLine();
									r = sr.ReadLine();
									r = sr.ReadLine();

									string tmp = r;
									parole = (tmp.Split('\t'));
									idum = 0;
									if (parole[0] == " ") idum = 1;
									exit_loop = true;
									nelem_NO_ver = 0;
									nelem_tot = 0;
									verif_res2 = "";
									while (exit_loop)
									{
										nelem_tot++;
										ind = idum + 9;
										// Cell idum+9 keeps the last non-empty value as the
										// minimum multiplier. Cell idum+10 counts the combination
										// as failed whenever it is not exactly OK, including when
										// it is empty.
										verif_res = parole[ind++].Trim();
										if (verif_res != "") verif_res2 = verif_res;
										verif_res = parole[ind++].Trim();
										if (verif_res != "OK") nelem_NO_ver++;
										r = sr.ReadLine();
										if (r == null)
											break;
										if (r.Length < 10)
											break;
										string tmp1 = r;
										parole = (tmp1.Split('\t'));
									}
									s = "<verifica>VERIFICA</verifica>";
									if ((nelem_NO_ver > 0) & (nelem_tot > 0))
									{
										s = "<verifica>NON VERIF.</verifica>";
									}

									// The minimum multiplier and the two combination counts go
									// into the CDG node. The same values become subitems of the PG
									// item.
									s = s + "<moltipl_min>" + verif_res2 + "</moltipl_min>";
									s = s + "<ncomb_tot>" + nelem_tot.ToString() + "</ncomb_tot>";
									s = s + "<ncomb_nover>" + nelem_NO_ver.ToString() + "</ncomb_nover>";

									Xn_Verifica.InnerXml = s;
									Xn2 = Xn_Verifiche.SelectSingleNode("PORTANZA_GLOBALE");
									verif_res = "VERIFICA";

									if ((nelem_NO_ver > 0) & (nelem_tot > 0))
										verif_res = "NON VERIF.";
									((XmlElement)Xn2).SetAttribute("valore", verif_res);
									Xn = DOCPG.CreateElement("moltipl_min");
									Xn2.AppendChild(Xn);
									((XmlElement)Xn).SetAttribute("nome", "moltipl. coll. minimo");
									((XmlElement)Xn).SetAttribute("level", "subitem");
									((XmlElement)Xn).SetAttribute("descrizione", "Minimo moltiplicatore a collasso");
									((XmlElement)Xn).SetAttribute("valore", verif_res2);
									Xn = DOCPG.CreateElement("ncomb_No_Ver");
									Xn2.AppendChild(Xn);
									((XmlElement)Xn).SetAttribute("nome", "num. comb. Non Ver.");
									((XmlElement)Xn).SetAttribute("level", "subitem");
									((XmlElement)Xn).SetAttribute("descrizione", "numero di combinazioni non verificate sul totale");
									verif_res = nelem_NO_ver.ToString() + " su " + nelem_tot.ToString() + " totali";
									((XmlElement)Xn).SetAttribute("valore", verif_res);
								}

								if (r == null)
									break;
								// Global bearing settlements. Drained values are taken from cells
								// idum+1, idum+7 and idum+13 and non-drained values from idum+3,
								// idum+9 and idum+15, each kept as a running minimum.
								if (r.Contains("PORTANZA GLOBALE - ABBASSAMENTI COMBINAZ"))
								{
									XmlNode Xn_Verifica;
									Xn_Verifica = doc.CreateElement("PORTANZA_GLOBALE_ABBASSAMENTI");
									Xn_dati_generali.AppendChild(Xn_Verifica);
									r = sr.ReadLine();
									r = sr.ReadLine();
									r = sr.ReadLine();
									r = sr.ReadLine();

									string tmp = r;
									parole = (tmp.Split('\t'));
									idum = 0;
									if (parole[0] == " ") idum = 1;
									exit_loop = true;
									nelem_NO_ver = 0;
									nelem_tot = 0;
									verif_res2 = "";
									// Both minima start at 100, so only values below 100 are
									// taken. Values at or below -10000 are ignored.
									db = 100.0;
									db_Qfond = 100.0;
									db_Qpal = 100.0;
									while (exit_loop)
									{
										nelem_tot++;
										ind = idum + 1;
										verif_res = parole[idum + 1].Trim();
										if (verif_res != "")
										{
											DB_Amin = func_converti_string_to_db(verif_res);
											if ((DB_Amin < db_Qfond) & (DB_Amin > -10000.0))
											{
												db_Qfond = DB_Amin;
												// The label of a new minimum comes from cell idum,
												// or from cell idum+6 for the values at idum+7 and
												// idum+13.
												verif_res2 = parole[idum].Trim();
											}
										}
										verif_res = parole[idum + 3].Trim();
										if (verif_res != "")
										{
											DB_Amin = func_converti_string_to_db(verif_res);
											if ((DB_Amin < db_Qpal) & (DB_Amin > -10000.0))
											{
												db_Qpal = DB_Amin;
												verif_res2 = parole[idum].Trim();
											}
										}
										verif_res = parole[idum + 7].Trim();
										if (verif_res != "")
										{
											DB_Amin = func_converti_string_to_db(verif_res);
											if ((DB_Amin < db_Qfond) & (DB_Amin > -10000.0))
											{
												db_Qfond = DB_Amin;
												verif_res2 = parole[idum + 6].Trim();
											}
										}
										verif_res = parole[idum + 9].Trim();
										if (verif_res != "")
										{
											DB_Amin = func_converti_string_to_db(verif_res);
											if ((DB_Amin < db_Qpal) & (DB_Amin > -10000.0))
											{
												db_Qpal = DB_Amin;
												verif_res2 = parole[idum].Trim();
											}
										}
										verif_res = parole[idum + 13].Trim();
										if (verif_res != "")
										{
											DB_Amin = func_converti_string_to_db(verif_res);
											if ((DB_Amin < db_Qfond) & (DB_Amin > -10000.0))
											{
												db_Qfond = DB_Amin;
												verif_res2 = parole[idum + 6].Trim();
											}
										}
										verif_res = parole[idum + 15].Trim();
										if (verif_res != "")
										{
											DB_Amin = func_converti_string_to_db(verif_res);
											if ((DB_Amin < db_Qpal) & (DB_Amin > -10000.0))
											{
												db_Qpal = DB_Amin;
												verif_res2 = parole[idum].Trim();
											}
										}
										r = sr.ReadLine();
										if (r == null)
											break;
										if (r.Length < 10)
											break;
										string tmp1 = r;
										parole = (tmp1.Split('\t'));
									}
									// The reported value is the smaller of the two minima, and the
									// suffix names the condition that produced it. For example,
									// drained -1.2 against non-drained -0.8 gives -1.2 with
									// "(cond. dren.)". A tie also takes the drained suffix.
									db = Math.Min(db_Qfond, db_Qpal);
									s = "<SpostZ_min>" + db.ToString() + "</SpostZ_min>";
									if (db_Qpal < db_Qfond)
									{
										verif_res2 = verif_res2 + " (cond. non dren.)";
									}
									else
									{
										verif_res2 = verif_res2 + " (cond. dren.)";
									}
									s = s + "<comb>" + verif_res2 + "</comb>";

									Xn_Verifica.InnerXml = s;
									// In the PG item valore is cleared, and the value and
									// combination are attached as subitems.
									Xn2 = Xn_Verifiche.SelectSingleNode("PORTANZA_GLOBALE_ABBASSAMENTI");
									((XmlElement)Xn2).SetAttribute("valore", "");
									Xn = DOCPG.CreateElement("SpostZ_max");
									Xn2.AppendChild(Xn);
									((XmlElement)Xn).SetAttribute("nome", "Spost. Z max. [cm]");
									((XmlElement)Xn).SetAttribute("level", "subitem");
									((XmlElement)Xn).SetAttribute("descrizione", "abbassamento massimo [cm]");
									((XmlElement)Xn).SetAttribute("valore", db.ToString());
									Xn = DOCPG.CreateElement("comb");
									Xn2.AppendChild(Xn);
									((XmlElement)Xn).SetAttribute("nome", "comb. max.");
									((XmlElement)Xn).SetAttribute("level", "subitem");
									((XmlElement)Xn).SetAttribute("descrizione", "combinazione di calcolo per cui si ha l'abbassamento massimo");
									((XmlElement)Xn).SetAttribute("valore", verif_res2);
								}

								if (r == null)
									break;
								// Elastic and oedometric settlements. Three reads reach the first
								// data row.
								if (r.Contains("CEDIMENTI ELASTICI ED EDOMETRICI"))
								{
									XmlNode Xn_Verifica;
									Xn_Verifica = doc.CreateElement("CEDIMENTI_ELASTICI_ED_EDOMETRICI");
									Xn_dati_generali.AppendChild(Xn_Verifica);
									r = sr.ReadLine();
									r = sr.ReadLine();
									r = sr.ReadLine();
									string tmp = r;
									parole = (tmp.Split('\t'));
									idum = 0;
									if (parole[0] == " ") idum = 1;
									exit_loop = true;
									nelem_NO_ver = 0;
									nelem_tot = 0;
									verif_res = "";
									db = 0.0;
									db_Qfond = 0.0;
									while (exit_loop)
									{
										nelem_tot++;
										ind = idum + 1;
										// Only rows whose first label cell contains "max." are
										// used. Up to four five-cell groups are scanned: labels at
										// idum+1, +6, +11 and +16, the elastic value one cell
										// after each label and the oedometric value two cells
										// after. Such rows therefore need at least idum+19 cells.
										if (parole[idum + 1].ToLower().Contains("max."))
										{
											for (i = 0; i < 4; i++)
											{
												if (parole[idum + 1 + i * 5].ToLower().Contains("max."))
												{
													verif_res = parole[idum + 2 + i * 5].Trim();
													DB_Amin = func_converti_string_to_db(verif_res);
													// Both values are running maxima starting from 0, so
													// a table holding only negative or zero values
													// reports 0.
													if (DB_Amin > db)
													{
														db = DB_Amin;
													}
													verif_res = parole[idum + 3 + i * 5].Trim();
													DB_Amin = func_converti_string_to_db(verif_res);
													if (DB_Amin > db_Qfond)
													{
														db_Qfond = DB_Amin;
													}
												}
											}
										}
										r = sr.ReadLine();
										// A line shorter than 10 characters is skipped by reading
										// the next one. A line under 2 characters after trimming,
										// or the end of file, ends the table.
										if (r != null && r.Length < 10)
											r = sr.ReadLine();
										if (r == null)
											break;
										if (r.Trim().Length < 2)
											break;
										string tmp1 = r;
										parole = (tmp1.Split('\t'));
									}

									s = "<cedimento_elastico_min um=\"cm\">" + db.ToString() + "</cedimento_elastico_min>";
									s = s + "<cedimento_edom_min um=\"cm\">" + db_Qfond.ToString() + "</cedimento_edom_min>";
									s = s + "<UM>" + db_Qfond.ToString() + "</UM>";
									Xn_Verifica.InnerXml = s;
									Xn2 = Xn_Verifiche.SelectSingleNode("CEDIMENTI");

									((XmlElement)Xn2).SetAttribute("valore", "");
									Xn = DOCPG.CreateElement("cedimento_elastico_max");
									Xn2.AppendChild(Xn);
									((XmlElement)Xn).SetAttribute("nome", "Cedim. Elast. max. [cm]");
									((XmlElement)Xn).SetAttribute("level", "subitem");
									((XmlElement)Xn).SetAttribute("descrizione", "cedimento elastico massimo [cm]");
									((XmlElement)Xn).SetAttribute("valore", db.ToString());
									Xn = DOCPG.CreateElement("cedimento_edom_max");
									Xn2.AppendChild(Xn);
									((XmlElement)Xn).SetAttribute("nome", "Cedim. Edom. max. [cm]");
									((XmlElement)Xn).SetAttribute("level", "subitem");
									((XmlElement)Xn).SetAttribute("descrizione", "cedimento edometrico massimo [cm]");
									((XmlElement)Xn).SetAttribute("valore", db_Qfond.ToString());

								}

								if (r == null)
									break;
								// Winkler beam bearing check. Titles that also contain
								// "COEFFICIENTI DI " are excluded, so a coefficient table with a
								// similar title is not parsed here.
								if ((r.Contains("PORTANZA TRAVI WINKLER")) & (!r.Contains("COEFFICIENTI DI ")))
								{
									XmlNode Xn_Verifica;
									Xn_Verifica = doc.CreateElement("PORTANZA_TRAVI_WINKLER");
									Xn_dati_generali.AppendChild(Xn_Verifica);
									r = sr.ReadLine();
									r = sr.ReadLine();
									r = sr.ReadLine();
									r = sr.ReadLine();

									string tmp = r;
									parole = (tmp.Split('\t'));
									idum = 0;
									if (parole[0] == " ") idum = 1;
									exit_loop = true;
									nelem_NO_ver = 0;
									nelem_tot = 0;
									verif_res = "";
									db = 100.0;
									db_Qfond = 100.0;
									while (exit_loop)
									{
										ind = idum + 1;
										// A filled first cell starts a beam block. The inner loop
										// checks up to five rows, reading a new line after each
										// and stopping early at a row with fewer than 10 cells.
										if (parole[idum].Trim() != "")
										{
											OK = true;
											s = parole[idum].Trim();
											nelem_tot++;
											for (i = 0; i < 5; i++)
											{
												if (parole[idum + 11].Trim() != "")
												{
													// Cell idum+11 is the safety coefficient. Any value
													// below 1 marks the beam as failed, and smaller
													// values update the running minimum, which starts at
													// 100.
													DB_Amin = func_converti_string_to_db(parole[idum + 11].Trim());
													if (DB_Amin < 1.0)
														OK = false;
													if (DB_Amin < db)
													{
														// A zero coefficient whose cell idum+15 contains
														// DECOMPR does not become the minimum. It still
														// marks the beam as failed, since 0 is below 1.
														if ((DB_Amin == 0) && parole[idum + 15].Trim().Contains("DECOMPR"))
														{
															//nothing
														}
														else
														{
															db = DB_Amin;
															verif_res = parole[idum].Trim();
														}
													}
												}
												r = sr.ReadLine();
												if (r == null)
													break;
												string tmp1 = r;
												parole = (tmp1.Split('\t'));
												if (parole.Length < 10)
													break;
											}
											if (!OK)
												nelem_NO_ver++;
										}
										// After a block one more line is read, so the row that
										// stopped the inner loop is consumed without being parsed.
										// A blank line ends the section.
										r = sr.ReadLine();
										if (r == null)
											break;
										if (r.Trim() == "")
											break;
										string tmp2 = r;
										parole = (tmp2.Split('\t'));
									}
									s = "<coeff_sic_minimo>" + db.ToString() + "</coeff_sic_minimo>";
									s = s + "<n_travi_tot>" + nelem_tot.ToString() + "</n_travi_tot>";
									s = s + "<n_travi_NOVER>" + nelem_NO_ver.ToString() + "</n_travi_NOVER>";

									Xn_Verifica.InnerXml = s;
									Xn2 = Xn_Verifiche.SelectSingleNode("PORTANZA_TRAVI_WINKLER");
									verif_res = "VERIFICA";

									// The PG outcome depends on the minimum coefficient, not on
									// the count. A minimum of 0.85 gives NON VERIFICA, while the
									// subitem still reports the count, for example "2 su 14".
									if (db < 1.0) verif_res = "NON VERIFICA";

									((XmlElement)Xn2).SetAttribute("valore", verif_res);
									Xn = DOCPG.CreateElement("coeff_sic_minimo");
									Xn2.AppendChild(Xn);
									((XmlElement)Xn).SetAttribute("nome", "coeff. sic. minimo");
									((XmlElement)Xn).SetAttribute("level", "subitem");
									((XmlElement)Xn).SetAttribute("descrizione", "coefficiente di sicurezza minimo");
									((XmlElement)Xn).SetAttribute("valore", db.ToString());
									Xn = DOCPG.CreateElement("n_travi_no_ver");
									Xn2.AppendChild(Xn);
									((XmlElement)Xn).SetAttribute("nome", "num travi NO VER");
									((XmlElement)Xn).SetAttribute("level", "subitem");
									((XmlElement)Xn).SetAttribute("descrizione", "numero di travi non verificate sul totale delle travi");
									verif_res = nelem_NO_ver.ToString() + " su " + nelem_tot.ToString();
									((XmlElement)Xn).SetAttribute("valore", verif_res);
								}



								if (r == null)
									break;
								// n stays empty until some row has a filled status cell. An empty
								// n later turns the outcome into "Non effettuata".
								n = "";
								if (r.Contains("CARICO LIMITE TRAVI WINKLER"))
								{
									XmlNode Xn_Verifica;
									Xn_Verifica = doc.CreateElement("CARICO_LIMITE_TRAVI_WINKLER");
									Xn_dati_generali.AppendChild(Xn_Verifica);
									r = sr.ReadLine();
									// The second line after the title is the header. The line
									// after it is a unit row, and the unit under the first header
									// cell containing GamEf is stored as UM. Setting i to 100 ends
									// that search at the first match.
									r = sr.ReadLine();

									string tmp = r;
									parole1 = (tmp.Split('\t'));
									idum = 0;
									if (parole1[0].Trim() == "") idum = 1;

									r = sr.ReadLine();
									string tmp1 = r;
									parole = (tmp1.Split('\t'));
									verif_res = "";
									for (i = 0; i < parole1.Length; i++)
									{
										if (parole1[i].Contains("GamEf"))
										{
											verif_res = parole[i].Trim();
											i = 100;
										}
									}


									((XmlElement)Xn_Verifica).SetAttribute("UM", verif_res);
									r = sr.ReadLine();
									string tmp2 = r;
									parole = (tmp2.Split('\t'));
									idum = 0;
									if (parole[0].Trim() == "") idum = 1;
									exit_loop = true;
									nelem_NO_ver = 0;
									nelem_tot = 0;
									verif_res = "";
									db = 100.0;
									((XmlElement)Xn_Verifica).SetAttribute("CsicMin", "");
									((XmlElement)Xn_Verifica).SetAttribute("Comb_CsicMin", "");
									string trave = "", asta3d = "";
									OK = false;
									int nresults = 0;

									while (exit_loop)
									{
										ind = idum;
										// Rows whose first two cells are both "0" produce a
										// warning naming the last beam and element seen, and they
										// are left out of the results.
										if (parole[idum].Trim() == "0" & parole[idum + 1].Trim() == "0")
										{
											string mess_err = "Attenzione! nel tabulato del carico limite delle travi winkler (asta " + asta3d + " / trave " + trave + ")";
											mess_err += " ci sono righe con valori nulli.\n Tale riga verrà ignorata ai fini della sintesi della verifica del carico limite.\n";
											mess_err += "Probabilmente questa riga nel tabulato indica che non è soddisfatta la verifica a scorrimento ma non è stato stampato il relativo tabulato";
											MessageBox.Show(mess_err);
										}
										else
										{
											if (r.Length < 5)
												break;
											XmlNode Xn_d;
											Xn_d = doc.CreateElement("combinazione");
											Xn_Verifica.AppendChild(Xn_d);
											// An empty beam or element cell means the row
											// continues the previous one, so trave and asta3d
											// carry over. A beam is counted only on the row that
											// names it.
											s = parole[ind++].Trim();
											if (s != "")
											{
												trave = s;
												nelem_tot++;
											}
											((XmlElement)Xn_d).SetAttribute("trave", trave);
											s = parole[ind++].Trim();
											if (s != "") asta3d = s;
											((XmlElement)Xn_d).SetAttribute("Asta3d", asta3d);
											// One cell is skipped before the combination cell,
											// whose value s is kept for the minimum record.
											s = parole[ind++].Trim();
											s = parole[ind++].Trim();
											((XmlElement)Xn_d).SetAttribute("comb", s);
											((XmlElement)Xn_d).SetAttribute("Bx", parole[ind++].Trim());
											((XmlElement)Xn_d).SetAttribute("By", parole[ind++].Trim());
											((XmlElement)Xn_d).SetAttribute("GamEf_dren", parole[ind++].Trim());
											((XmlElement)Xn_d).SetAttribute("QlimV_dren", parole[ind++].Trim());
											((XmlElement)Xn_d).SetAttribute("GamEf_nondren", parole[ind++].Trim());
											((XmlElement)Xn_d).SetAttribute("QlimV_nondren", parole[ind++].Trim());
											((XmlElement)Xn_d).SetAttribute("N", parole[ind++].Trim());
											((XmlElement)Xn_d).SetAttribute("csic", parole[ind++].Trim());
											// The cell after csic feeds the running minimum, which
											// starts at 100. Each new minimum records its value,
											// combination, beam and element on the section node.
											verif_res = parole[ind++].Trim();

											if (verif_res != "")
											{
												DB_Amin = func_converti_string_to_db(verif_res);
												if (DB_Amin < db)
												{
													db = DB_Amin;
													((XmlElement)Xn_Verifica).SetAttribute("CsicMin", db.ToString());
													((XmlElement)Xn_Verifica).SetAttribute("Comb_CsicMin", s);
													((XmlElement)Xn_Verifica).SetAttribute("trave_CsicMin", trave);
													((XmlElement)Xn_Verifica).SetAttribute("asta3d_CsicMin", asta3d);
												}
											}
											verif_res = parole[ind++].Trim();
											((XmlElement)Xn_d).SetAttribute("N_Ar", verif_res);
											verif_res = parole[ind++].Trim();
											((XmlElement)Xn_d).SetAttribute("QLim_Ar", verif_res);
											verif_res = parole[ind++].Trim();
											// A status containing NONVERIF counts the beam as
											// failed once. The OK flag blocks further counts until
											// it is cleared at the next blank line.
											if ((verif_res.ToUpper().Contains("VERIFKOaa") || verif_res.ToUpper().Contains("NONVERIF")) && verif_res.Trim().Length > 0 && !OK)
											{
												nelem_NO_ver++;
												OK = true;
											}
											// Statuses containing VERIFKO are counted separately
											// for the warning shown after the loop.
											if (verif_res.ToUpper().Contains("VERIFKO")) nresults++;
											if (verif_res.Trim().Length > 0) n = "effettuata";
										}
										r = sr.ReadLine();
										if (r == null)
											break;
										// A blank line separates beams. The following line is
										// read, and a line with fewer than 2 cells ends the
										// section.
										if (r.Trim() == "")
										{
											verif_res = r.Trim();
											r = sr.ReadLine();
											if (r == null)
												break;
											tmp2 = r;
											parole = (tmp2.Split('\t'));
											if (parole.Length < 2)
												break;
											OK = false;
										}
										string tmp3 = r;
										parole = (tmp3.Split('\t'));
									}

									((XmlElement)Xn_Verifica).SetAttribute("NumTraviTot", nelem_tot.ToString());
									((XmlElement)Xn_Verifica).SetAttribute("NumTraviNoVer", nelem_NO_ver.ToString());
									verif_res = "VERIFICA";
									// An empty n overrides the count, so a table without any
									// status reads "Non effettuata".
									if (nelem_NO_ver > 0) verif_res = "NON VERIFICATO";
									if (n == "") verif_res = "Non effettuata";
									((XmlElement)Xn_Verifica).SetAttribute("verifica", verif_res);


									if (nresults > 0)
									{

										string mess = "Attenzione! Nel tabulato del carico limite travi winkler risultano ";
										mess = mess + nresults.ToString() + " verifiche impossibili perche’ non si sono potuti calcolare i coefficienti geotecnici (vedi pre-relazione -> esito verifica = verifKO)\n";
										mess += "Queste verifiche non sono state prese in considerazione ai fini del risultato finale ma si consiglia di controllare il tabulato e il calcolo";
										mess += "\n\n Nota: per le strutture in muratura è consigliabile effettuare il calcolo della portanza su un modello a SHELLS.";


										MessageBox.Show(mess, "warning dati CDG", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
									}


									Xn2 = Xn_Verifiche.SelectSingleNode("CARICO_LIMITE_TRAVI_WINKLER");
									verif_res = "VERIFICA";
									if (nelem_NO_ver > 0) verif_res = "NON VERIFICA";
									if (n == "") verif_res = "Non effettuata";
									((XmlElement)Xn2).SetAttribute("valore", verif_res);
									Xn = DOCPG.CreateElement("coeff_sic_minimo");
									Xn2.AppendChild(Xn);
									((XmlElement)Xn).SetAttribute("nome", "coeff. sic. minimo");
									((XmlElement)Xn).SetAttribute("level", "subitem");
									((XmlElement)Xn).SetAttribute("descrizione", "coefficiente di sicurezza minimo");
									// The PG subitems copy the minimum and its combination back
									// from the section node's attributes.
									verif_res = Xn_Verifica.Attributes.GetNamedItem("CsicMin").Value;
									((XmlElement)Xn).SetAttribute("valore", verif_res);
									Xn = DOCPG.CreateElement("comb_coeff_sic_minimo");
									Xn2.AppendChild(Xn);
									((XmlElement)Xn).SetAttribute("nome", "comb. coeff. min.");
									((XmlElement)Xn).SetAttribute("level", "subitem");
									((XmlElement)Xn).SetAttribute("descrizione", "combinazione per cui si ha il coeff. di sicurezza minimo");
									verif_res = Xn_Verifica.Attributes.GetNamedItem("Comb_CsicMin").Value;
									((XmlElement)Xn).SetAttribute("valore", verif_res);
									Xn = DOCPG.CreateElement("num_nover_numTot");
									Xn2.AppendChild(Xn);
									((XmlElement)Xn).SetAttribute("nome", "Num. travi No Verif.");
									((XmlElement)Xn).SetAttribute("level", "subitem");
									((XmlElement)Xn).SetAttribute("descrizione", "numero travi non verificate sul totale");
									s = nelem_NO_ver.ToString() + " su " + nelem_tot.ToString();
									((XmlElement)Xn).SetAttribute("valore", s);
									Xn_Verifica = Xn_Verifiche.SelectSingleNode("AAAAAAAAAA");

								}

								if (r == null)
									break;
								// Winkler plate bearing limit check. It follows the beam layout,
								// with piastra and Nodo3d attributes.
								if (r.Contains("CARICO LIMITE PIASTRE WINKLER"))
								{
									n = "";
									XmlNode Xn_Verifica;
									Xn_Verifica = doc.CreateElement("CARICO_LIMITE_PIASTRE_WINKLER");
									Xn_dati_generali.AppendChild(Xn_Verifica);
									r = sr.ReadLine();
									r = sr.ReadLine();

									string tmp = r;
									parole1 = (tmp.Split('\t'));
									idum = 0;
									if (parole1[0].Trim() == "") idum = 1;

									r = sr.ReadLine();
									string tmp1 = r;
									parole = (tmp1.Split('\t'));
									verif_res = "";
									for (i = 0; i < parole1.Length; i++)
									{
										if (parole1[i].Contains("GamEf"))
										{
											verif_res = parole[i].Trim();
											i = 100;
										}
									}


									((XmlElement)Xn_Verifica).SetAttribute("UM", verif_res);
									r = sr.ReadLine();
									string tmp2 = r;
									parole = (tmp2.Split('\t'));
									idum = 0;
									if (parole[0].Trim() == "") idum = 1;
									exit_loop = true;
									nelem_NO_ver = 0;
									nelem_tot = 0;
									verif_res2 = "";
									int n_piastre = 0;
									db = 100.0;

									((XmlElement)Xn_Verifica).SetAttribute("CsicMin", "");
									((XmlElement)Xn_Verifica).SetAttribute("Comb_CsicMin", "");
									string trave = "", asta3d = "";
									verif_res2 = "";
									while (exit_loop)
									{
										ind = idum;
										if (r.Length > 2)
										{
											XmlNode Xn_d;
											Xn_d = doc.CreateElement("combinazione");
											Xn_Verifica.AppendChild(Xn_d);
											s = parole[ind++].Trim();
											if (s != "")
											{
												trave = s;
												// n_piastre counts rows that name a plate, while
												// nelem_tot counts every parsed row. Rows of 2
												// characters or fewer are skipped.
												n_piastre++;
											}
											((XmlElement)Xn_d).SetAttribute("piastra", trave);
											s = parole[ind++].Trim();
											if (s != "") asta3d = s;
											((XmlElement)Xn_d).SetAttribute("Nodo3d", asta3d);
											s = parole[ind++].Trim();
											s = parole[ind++].Trim();
											((XmlElement)Xn_d).SetAttribute("comb", s);
											((XmlElement)Xn_d).SetAttribute("Bx", parole[ind++].Trim());
											((XmlElement)Xn_d).SetAttribute("By", parole[ind++].Trim());
											((XmlElement)Xn_d).SetAttribute("GamEf_dren", parole[ind++].Trim());
											((XmlElement)Xn_d).SetAttribute("QlimV_dren", parole[ind++].Trim());
											((XmlElement)Xn_d).SetAttribute("GamEf_nondren", parole[ind++].Trim());
											((XmlElement)Xn_d).SetAttribute("QlimV_nondren", parole[ind++].Trim());
											((XmlElement)Xn_d).SetAttribute("N", parole[ind++].Trim());
											((XmlElement)Xn_d).SetAttribute("csic", parole[ind++].Trim());
											// No numeric comparison is made here. The last filled
											// cell after csic becomes CsicMin together with that
											// row's combination.
											verif_res2 = parole[ind++].Trim();
											if (verif_res2 != "")
											{
												((XmlElement)Xn_Verifica).SetAttribute("CsicMin", verif_res2);
												((XmlElement)Xn_Verifica).SetAttribute("Comb_CsicMin", s);
											}
											verif_res = parole[ind++].Trim();
											((XmlElement)Xn_d).SetAttribute("N_Ar", verif_res);
											verif_res = parole[ind++].Trim();
											((XmlElement)Xn_d).SetAttribute("QLim_Ar", verif_res);

											verif_res = parole[ind++].Trim();
											if (verif_res.Trim().Length > 0) n = "effettuata";
											// Each row whose filled status lacks "ok" in any case
											// counts as a failure. Failures are therefore counted
											// per row, not per plate.
											if ((!verif_res.ToLower().Contains("ok")) && (verif_res.Trim() != ""))
											{
												nelem_NO_ver++;
											}

											nelem_tot++;
										}
										r = sr.ReadLine();
										if (r == null)
											break;
										if (r.Trim() == "")
										{
											verif_res = r.Trim();
											r = sr.ReadLine();
											if (r == null)
												break;
											tmp2 = r;
											parole = (tmp2.Split('\t'));
											if (parole.Length < 2)
												break;
										}
										string tmp3 = r;
										parole = (tmp3.Split('\t'));
									}
									((XmlElement)Xn_Verifica).SetAttribute("NumPiastreNoVer", nelem_NO_ver.ToString());
									((XmlElement)Xn_Verifica).SetAttribute("NumPiastreTot", n_piastre.ToString());
									verif_res = "VERIFICA";
									if (nelem_NO_ver > 0) verif_res = "NON VERIFICATO";
									if (n == "") verif_res = "Non effettuata";
									((XmlElement)Xn_Verifica).SetAttribute("verifica", verif_res);

									Xn2 = Xn_Verifiche.SelectSingleNode("CARICO_LIMITE_PIASTRE_WINKLER");
									verif_res = "VERIFICA";
									if (nelem_NO_ver > 0) verif_res = "NON VERIFICA";
									// In the PG item, "Non effettuata" depends on whether the last
									// parsed row had a filled cell after csic. The section's own
									// verifica attribute depends on the n flag instead.
									if (verif_res2 == "") verif_res = "Non effettuata";
									((XmlElement)Xn2).SetAttribute("valore", verif_res);
									Xn = DOCPG.CreateElement("coeff_sic_minimo");
									Xn2.AppendChild(Xn);
									((XmlElement)Xn).SetAttribute("nome", "coeff. sic. minimo");
									((XmlElement)Xn).SetAttribute("level", "subitem");
									((XmlElement)Xn).SetAttribute("descrizione", "coefficiente di sicurezza minimo");
									verif_res = Xn_Verifica.Attributes.GetNamedItem("CsicMin").Value;
									((XmlElement)Xn).SetAttribute("valore", verif_res);
									Xn = DOCPG.CreateElement("comb_coeff_sic_minimo");
									Xn2.AppendChild(Xn);
									((XmlElement)Xn).SetAttribute("nome", "comb. coeff. min.");
									((XmlElement)Xn).SetAttribute("level", "subitem");
									((XmlElement)Xn).SetAttribute("descrizione", "combinazione per cui si ha il coeff. di sicurezza minimo");
									verif_res = Xn_Verifica.Attributes.GetNamedItem("Comb_CsicMin").Value;
									((XmlElement)Xn).SetAttribute("valore", verif_res);
									Xn = DOCPG.CreateElement("num_nover_numTot");
									Xn2.AppendChild(Xn);
									((XmlElement)Xn).SetAttribute("nome", "Num. piastre No Verif.");
									((XmlElement)Xn).SetAttribute("level", "subitem");
									((XmlElement)Xn).SetAttribute("descrizione", "numero piastre non verificate sul totale");
									s = nelem_NO_ver.ToString() + " su " + n_piastre.ToString();
									((XmlElement)Xn).SetAttribute("valore", s);
									Xn_Verifica = Xn_Verifiche.SelectSingleNode("AAAAAAAAAA");
								}
								if (r == null)
									break;
								// Plinth bearing limit check. It uses the plate layout with plinto
								// and Nodo3d attributes.
								if (r.Contains("CARICO LIMITE PLINTI"))
								{
									n = "";
									XmlNode Xn_Verifica;
									Xn_Verifica = doc.CreateElement("CARICO_LIMITE_PLINTI");
									Xn_dati_generali.AppendChild(Xn_Verifica);
									r = sr.ReadLine();
									r = sr.ReadLine();

									string tmp = r;
									parole1 = (tmp.Split('\t'));
									idum = 0;
									if (parole1[0].Trim() == "") idum = 1;

									r = sr.ReadLine();
									string tmp1 = r;
									parole = (tmp1.Split('\t'));
									verif_res = "";
									for (i = 0; i < parole1.Length; i++)
									{
										if (parole1[i].Contains("GamEf"))
										{
											verif_res = parole[i].Trim();
											i = 100;
										}
									}


									((XmlElement)Xn_Verifica).SetAttribute("UM", verif_res);
									r = sr.ReadLine();
									string tmp2 = r;
									parole = (tmp2.Split('\t'));
									idum = 0;
									if (parole[0].Trim() == "") idum = 1;
									exit_loop = true;
									nelem_NO_ver = 0;
									nelem_tot = 0;
									verif_res = "";
									int n_plinti = 0;
									db = 100.0;
									((XmlElement)Xn_Verifica).SetAttribute("CsicMin", "");
									((XmlElement)Xn_Verifica).SetAttribute("Comb_CsicMin", "");
									string trave = "", asta3d = "";
									verif_res = "";
									while (exit_loop)
									{
										ind = idum;
										if (r.Length > 2)
										{
											XmlNode Xn_d;
											Xn_d = doc.CreateElement("combinazione");
											Xn_Verifica.AppendChild(Xn_d);
											s = parole[ind++].Trim();
											if (s != "")
											{
												trave = s;
												n_plinti++;
											}
											((XmlElement)Xn_d).SetAttribute("plinto", trave);
											s = parole[ind++].Trim();
											if (s != "") asta3d = s;
											((XmlElement)Xn_d).SetAttribute("Nodo3d", asta3d);
											s = parole[ind++].Trim();
											s = parole[ind++].Trim();
											((XmlElement)Xn_d).SetAttribute("comb", s);
											((XmlElement)Xn_d).SetAttribute("Bx", parole[ind++].Trim());
											((XmlElement)Xn_d).SetAttribute("By", parole[ind++].Trim());
											((XmlElement)Xn_d).SetAttribute("GamEf_dren", parole[ind++].Trim());
											((XmlElement)Xn_d).SetAttribute("QlimV_dren", parole[ind++].Trim());
											((XmlElement)Xn_d).SetAttribute("GamEf_nondren", parole[ind++].Trim());
											((XmlElement)Xn_d).SetAttribute("QlimV_nondren", parole[ind++].Trim());
											((XmlElement)Xn_d).SetAttribute("N", parole[ind++].Trim());
											verif_res = parole[ind++].Trim();

											// The value starts at 1000 before conversion. If the
											// conversion throws, it stays 1000 and can never beat
											// the running minimum, which starts at 100.
											db_Qfond = 1000.0;
											try
											{
												db_Qfond = func_converti_string_to_db(verif_res);
											}
											catch
											{
												//nohing
											}

											((XmlElement)Xn_d).SetAttribute("csic", verif_res);
											// The cell after the coefficient is read and then
											// replaced by the next read without being stored.
											verif_res = parole[ind++].Trim();
											if (db_Qfond < db)
											{
												db = db_Qfond;
												((XmlElement)Xn_Verifica).SetAttribute("CsicMin", db.ToString());
												((XmlElement)Xn_Verifica).SetAttribute("Comb_CsicMin", s);
											}
											verif_res = parole[ind++].Trim();
											((XmlElement)Xn_d).SetAttribute("N_Ar", verif_res);
											verif_res = parole[ind++].Trim();
											((XmlElement)Xn_d).SetAttribute("QLim_Ar", verif_res);

											verif_res = parole[ind++].Trim();
											if (verif_res.Trim().Length > 0) n = "effettuata";
											if ((!verif_res.ToLower().Contains("ok")) && (verif_res.Trim() != ""))
											{
												nelem_NO_ver++;
											}

											nelem_tot++;
										}
										r = sr.ReadLine();
										if (r == null)
											break;
										if (r.Trim() == "")
										{
											verif_res = r.Trim();
											r = sr.ReadLine();
											if (r == null)
												break;
											tmp2 = r;
											parole = (tmp2.Split('\t'));
											if (parole.Length < 2)
												break;
										}
										string tmp3 = r;
										parole = (tmp3.Split('\t'));
									}
									((XmlElement)Xn_Verifica).SetAttribute("NumPlintiNoVer", nelem_NO_ver.ToString());
									((XmlElement)Xn_Verifica).SetAttribute("NumPlintiTot", n_plinti.ToString());
									verif_res = "VERIFICA";
									if (nelem_NO_ver > 0) verif_res = "NON VERIFICATO";
									if (n == "") verif_res = "Non effettuata";
									((XmlElement)Xn_Verifica).SetAttribute("verifica", verif_res);

									Xn2 = Xn_Verifiche.SelectSingleNode("CARICO_LIMITE_PLINTI");
									// No CARICO_LIMITE_PLINTI item is pre-filled, so it is created
									// on first use. It gets only valore and its subitems, with no
									// nome, descrizione or level attributes.
									if (Xn2 == null)
									{
										Xn2 = DOCPG.CreateElement("CARICO_LIMITE_PLINTI");
										Xn_Verifiche.AppendChild(Xn2);
									}
									verif_res = "VERIFICA";
									if (nelem_NO_ver > 0) verif_res = "NON VERIFICA";
									if (n == "") verif_res = "Non effettuata";
									((XmlElement)Xn2).SetAttribute("valore", verif_res);
									Xn = DOCPG.CreateElement("coeff_sic_minimo");
									Xn2.AppendChild(Xn);
									((XmlElement)Xn).SetAttribute("nome", "coeff. sic. minimo");
									((XmlElement)Xn).SetAttribute("level", "subitem");
									((XmlElement)Xn).SetAttribute("descrizione", "coefficiente di sicurezza minimo");
									verif_res = Xn_Verifica.Attributes.GetNamedItem("CsicMin").Value;
									((XmlElement)Xn).SetAttribute("valore", verif_res);
									Xn = DOCPG.CreateElement("comb_coeff_sic_minimo");
									Xn2.AppendChild(Xn);
									((XmlElement)Xn).SetAttribute("nome", "comb. coeff. min.");
									((XmlElement)Xn).SetAttribute("level", "subitem");
									((XmlElement)Xn).SetAttribute("descrizione", "combinazione per cui si ha il coeff. di sicurezza minimo");
									verif_res = Xn_Verifica.Attributes.GetNamedItem("Comb_CsicMin").Value;
									((XmlElement)Xn).SetAttribute("valore", verif_res);
									Xn = DOCPG.CreateElement("num_nover_numTot");
									Xn2.AppendChild(Xn);
									((XmlElement)Xn).SetAttribute("nome", "Num. plinti No Verif.");
									((XmlElement)Xn).SetAttribute("level", "subitem");
									((XmlElement)Xn).SetAttribute("descrizione", "numero plinti non verificati sul totale");
									s = nelem_NO_ver.ToString() + " su " + n_plinti.ToString();
									((XmlElement)Xn).SetAttribute("valore", s);
									Xn_Verifica = Xn_Verifiche.SelectSingleNode("AAAAAAAAAA");
								}
								if (r == null)
									break;
								// Global plate bearing check with collapse multipliers. The header
								// and unit lines are combined cell by cell into "name_unit|"
								// pairs, for example "Ris_kN|". Pairs where both cells are empty
								// give just "_" and are dropped.
								if (r.Contains("PORTANZA GLOBALE PIASTRE - MOLTIPLICATORI DI COLLASSO"))
								{
									XmlNode Xn_Verifica;
									Xn_Verifica = doc.CreateElement("PORTANZA_GLOBALE_PIASTRE_MOLTIPLICATORI_COLLASSO");
									Xn_dati_generali.AppendChild(Xn_Verifica);
									r = sr.ReadLine();
									r = sr.ReadLine();

									string tmp = r;
									parole1 = (tmp.Split('\t'));

									r = sr.ReadLine();
									string tmp1 = r;
									parole = (tmp1.Split('\t'));
									verif_res = "";
									for (i = 0; i < Math.Min(parole1.Length, parole.Length); i++)
									{
										s = parole1[i].Trim() + "_" + parole[i].Trim();
										if (s.Length > 1) verif_res = verif_res + s + "|";
									}

									((XmlElement)Xn_Verifica).SetAttribute("UM", verif_res);
									r = sr.ReadLine();
									string tmp2 = r;
									parole = (tmp2.Split('\t'));
									idum = 0;
									if (parole[0] == " ") idum = 1;
									exit_loop = true;
									nelem_NO_ver = 0;
									nelem_tot = 0;
									verif_res = "";
									db = 100.0;
									((XmlElement)Xn_Verifica).SetAttribute("MoltCollMin", "");
									((XmlElement)Xn_Verifica).SetAttribute("Comb_MoltCollMin", "");
									while (exit_loop)
									{
										ind = idum;
										if (r.Length < 5)
											break;
										XmlNode Xn_d;
										Xn_d = doc.CreateElement("combinazione");
										Xn_Verifica.AppendChild(Xn_d);
										// Each row is one combination: its number, eight values
										// stored as attributes, the multiplier cell, then the
										// status.
										s = parole[ind++].Trim();
										((XmlElement)Xn_d).SetAttribute("numero", s);
										((XmlElement)Xn_d).SetAttribute("Ris_dren", parole[ind++].Trim());
										((XmlElement)Xn_d).SetAttribute("Resist_dren", parole[ind++].Trim());
										((XmlElement)Xn_d).SetAttribute("MoltColl_dren", parole[ind++].Trim());
										((XmlElement)Xn_d).SetAttribute("PlMoll_dren", parole[ind++].Trim());
										((XmlElement)Xn_d).SetAttribute("Ris_nondren", parole[ind++].Trim());
										((XmlElement)Xn_d).SetAttribute("Resist_nondren", parole[ind++].Trim());
										((XmlElement)Xn_d).SetAttribute("MoltColl_nondren", parole[ind++].Trim());
										((XmlElement)Xn_d).SetAttribute("PlMoll_nondren", parole[ind++].Trim());
										// The last filled multiplier cell becomes MoltCollMin
										// together with that row's combination number. No numeric
										// comparison is made.
										verif_res = parole[ind++].Trim();
										if (verif_res != "")
										{
											((XmlElement)Xn_Verifica).SetAttribute("MoltCollMin", verif_res);
											((XmlElement)Xn_Verifica).SetAttribute("Comb_MoltCollMin", s);
										}
										verif_res = parole[ind++].Trim();
										((XmlElement)Xn_d).SetAttribute("verifica", verif_res);
										// A status containing "nover" in any case counts the
										// combination as failed.
										if (verif_res.ToLower().Contains("nover")) nelem_NO_ver++;

										nelem_tot++;
										r = sr.ReadLine();

										if (r == null)
											break;
										// The table ends at end of file or at a line shorter than
										// 10 characters. The loop also stops first thing on a line
										// shorter than 5 characters.
										if (r.Length < 10)
											break;
										string tmp3 = r;
										parole = (tmp3.Split('\t'));
									}
									((XmlElement)Xn_Verifica).SetAttribute("NumCombTot", nelem_tot.ToString());
									((XmlElement)Xn_Verifica).SetAttribute("NumCombNoVer", nelem_NO_ver.ToString());
									verif_res = "VERIFICA";
									if (nelem_NO_ver > 0) verif_res = "NON VERIFICATO";
									((XmlElement)Xn_Verifica).SetAttribute("verifica", verif_res);

									Xn2 = Xn_Verifiche.SelectSingleNode("PORTANZA_GLOBALE_PIASTRE_MOLTIPLICATORI_COLLASSO");
									verif_res = "VERIFICA";
									if (nelem_NO_ver > 0) verif_res = "NON VERIFICA";
									((XmlElement)Xn2).SetAttribute("valore", verif_res);
									Xn = DOCPG.CreateElement("coeff_sic_minimo");
									Xn2.AppendChild(Xn);
									((XmlElement)Xn).SetAttribute("nome", "coeff. sic. minimo");
									((XmlElement)Xn).SetAttribute("level", "subitem");
									((XmlElement)Xn).SetAttribute("descrizione", "coefficiente di sicurezza minimo");
									verif_res = Xn_Verifica.Attributes.GetNamedItem("MoltCollMin").Value;
									((XmlElement)Xn).SetAttribute("valore", verif_res);
									Xn = DOCPG.CreateElement("comb_coeff_sic_minimo");
									Xn2.AppendChild(Xn);
									((XmlElement)Xn).SetAttribute("nome", "comb. coeff. min.");
									((XmlElement)Xn).SetAttribute("level", "subitem");
									((XmlElement)Xn).SetAttribute("descrizione", "combinazione per cui si ha il coeff. di sicurezza minimo");
									verif_res = Xn_Verifica.Attributes.GetNamedItem("Comb_MoltCollMin").Value;
									((XmlElement)Xn).SetAttribute("valore", verif_res);
									Xn = DOCPG.CreateElement("num_nover_numTot");
									Xn2.AppendChild(Xn);
									((XmlElement)Xn).SetAttribute("nome", "Num. comb. No Verif.");
									((XmlElement)Xn).SetAttribute("level", "subitem");
									((XmlElement)Xn).SetAttribute("descrizione", "numero di combinazioni non verificate sul totale");
									// The PG count subitem is rebuilt from the NumCombNoVer and
									// NumCombTot attributes just written on the section node.
									verif_res = Xn_Verifica.Attributes.GetNamedItem("NumCombNoVer").Value;
									verif_res = verif_res + " su " + Xn_Verifica.Attributes.GetNamedItem("NumCombTot").Value;
									((XmlElement)Xn).SetAttribute("valore", verif_res);
									Xn_Verifica = Xn_Verifiche.SelectSingleNode("AAAAAAAAAA");

								}
								if (r == null)
									break;
								// Drained pile bearing check. The title match needs the trailing
								// space.
								if (r.Contains("PORTANZA PALI IN CONDIZIONI DRENATE "))
								{
									XmlNode Xn_Verifica;
									Xn_Verifica = doc.CreateElement("PORTANZA_PALI_CONDIZIONI_DRENATE");
									Xn_dati_generali.AppendChild(Xn_Verifica);
									r = sr.ReadLine();
									r = sr.ReadLine();
									r = sr.ReadLine();
									r = sr.ReadLine();

									string tmp = r;
									parole = (tmp.Split('\t'));
									idum = 0;
									if (parole[0] == " ") idum = 1;
									exit_loop = true;
									nelem_NO_ver = 0;
									nelem_tot = 0;
									verif_res = "";
									n = "";
									db = 100.0;
									db_Qfond = 100.0;
									while (exit_loop)
									{
										ind = idum + 1;
										if (parole[idum].Trim() != "")
										{
											OK = true;
											stringa = parole[idum].Trim();
											for (i = 0; i < 5; i++)
											{
												// Within each pile block of up to five rows, a
												// filled cell idum+21 counts as one result and fails
												// unless it is OK. nelem_tot therefore counts result
												// cells, not piles.
												if (parole[idum + 21].Trim() != "")
												{
													verif_res = parole[idum + 21].Trim();
													if (verif_res != "OK") nelem_NO_ver++;
													nelem_tot++;
												}
												r = sr.ReadLine();
												if (r == null)
													break;
												string tmp1 = r;
												parole = (tmp1.Split('\t'));
												if (parole.Length < 10)
													break;
											}
										}
										if (r == null)
											break;
										// As in the beam check, one extra line is read after each
										// block, and a blank line ends the section.
										r = sr.ReadLine();
										if (r == null)
											break;
										if (r.Trim() == "")
											break;
										string tmp2 = r;
										parole = (tmp2.Split('\t'));

									}
									s = "VERIFICA";
									if (nelem_NO_ver > 0) s = "NON VERIFICA";
									// With no result cell found at all, the outcome becomes
									// "Verifica non effettuata", which overrides the other two.
									if (nelem_tot == 0) s = "Verifica non effettuata";

									verif_res = "<verifica>" + s + "</verifica>";
									verif_res = verif_res + "<n_pali_tot>" + nelem_tot.ToString() + "</n_pali_tot>";
									verif_res = verif_res + "<n_pali_NOVER>" + nelem_NO_ver.ToString() + "</n_pali_NOVER>";
									Xn_Verifica.InnerXml = verif_res;
									Xn2 = Xn_Verifiche.SelectSingleNode("PORTANZA_PALI_CONDIZIONI_DRENATE");
									((XmlElement)Xn2).SetAttribute("valore", s);
									Xn = DOCPG.CreateElement("n_pali_no_ver");
									Xn2.AppendChild(Xn);
									((XmlElement)Xn).SetAttribute("nome", "num pali NO VER");
									((XmlElement)Xn).SetAttribute("level", "subitem");
									((XmlElement)Xn).SetAttribute("descrizione", "numero di pali non verificati sul totale");
									s = nelem_NO_ver.ToString() + " su " + nelem_tot.ToString();
									((XmlElement)Xn).SetAttribute("valore", s);
								}
								if (r == null)
									break;
								// Non-drained pile bearing check. It works like the drained one
								// but reads results from cell idum+15.
								if (r.Contains("PORTANZA PALI IN CONDIZIONI NON DRENATE "))
								{
									XmlNode Xn_Verifica;
									Xn_Verifica = doc.CreateElement("PORTANZA_PALI_CONDIZIONI_NON_DRENATE");
									Xn_dati_generali.AppendChild(Xn_Verifica);
									r = sr.ReadLine();
									r = sr.ReadLine();
									r = sr.ReadLine();
									r = sr.ReadLine();

									string tmp = r;
									parole = (tmp.Split('\t'));
									idum = 0;
									if (parole[0] == " ") idum = 1;
									exit_loop = true;
									nelem_NO_ver = 0;
									nelem_tot = 0;
									verif_res = "";
									n = "";
									db = 100.0;
									db_Qfond = 100.0;
									while (exit_loop)
									{
										ind = idum + 1;
										if (parole[idum].Trim() != "")
										{
											OK = true;
											stringa = parole[idum].Trim();

											for (i = 0; i < 5; i++)
											{
												if (parole[idum + 15].Trim() != "")
												{
													verif_res = parole[idum + 15].Trim();
													if (verif_res != "OK") nelem_NO_ver++;
													nelem_tot++;
												}
												r = sr.ReadLine();
												if (r == null)
													break;
												string tmp1 = r;
												parole = (tmp1.Split('\t'));
												if (parole.Length < 10)
													break;

											}

										}
										if (r == null)
											break;
										r = sr.ReadLine();
										if (r == null)
											break;
										if (r.Trim() == "")
											break;
										string tmp2 = r;
										parole = (tmp2.Split('\t'));

									}
									s = "VERIFICA";
									if (nelem_NO_ver > 0) s = "NON VERIFICA";
									if (nelem_tot == 0) s = "verifica non effettuata";

									verif_res = "<verifica>" + s + "</verifica>";
									verif_res = verif_res + "<n_pali_tot>" + nelem_tot.ToString() + "</n_pali_tot>";
									verif_res = verif_res + "<n_pali_NOVER>" + nelem_NO_ver.ToString() + "</n_pali_NOVER>";
									Xn_Verifica.InnerXml = verif_res;
									Xn2 = Xn_Verifiche.SelectSingleNode("PORTANZA_PALI_CONDIZIONI_NON_DRENATE");
									((XmlElement)Xn2).SetAttribute("valore", s);
									Xn = DOCPG.CreateElement("n_pali_no_ver");
									Xn2.AppendChild(Xn);
									((XmlElement)Xn).SetAttribute("nome", "num pali NO VER");
									((XmlElement)Xn).SetAttribute("level", "subitem");
									((XmlElement)Xn).SetAttribute("descrizione", "numero di pali non verificati sul totale");
									s = nelem_NO_ver.ToString() + " su " + nelem_tot.ToString();
									((XmlElement)Xn).SetAttribute("valore", s);

								}
								if (r == null)
									break;
								// Pile check under orthogonal load. Each row has two groups:
								// coefficient at idum+7 with status at idum+8, and coefficient at
								// idum+17 with status at idum+18.
								if (r.Contains("PORTANZA PALI A CARICO ORTOGONALE"))
								{
									XmlNode Xn_Verifica;
									Xn_Verifica = doc.CreateElement("PORTANZA_PALI_CARICO_ORTOGONALE");
									Xn_dati_generali.AppendChild(Xn_Verifica);
									r = sr.ReadLine();
									r = sr.ReadLine();
									r = sr.ReadLine();
									r = sr.ReadLine();

									string tmp = r;
									parole = (tmp.Split('\t'));
									idum = 0;
									if (parole[0] == " ") idum = 1;
									exit_loop = true;
									nelem_NO_ver = 0;
									nelem_tot = 0;
									verif_res = "";
									n = "";
									db = 1000.0;
									db_Qfond = 10000.0;
									while (exit_loop)
									{
										ind = idum + 1;
										if (parole[idum].Trim() != "")
										{
											OK = true;

											for (i = 0; i < 2; i++)
											{
												// Each filled coefficient adds one result and
												// updates the minimum, which starts at 1000. For
												// example, 2.4 and 1.9 give 1.9. A status other than
												// OK counts as a failure.
												if (parole[idum + 7 + i * 10].Trim() != "")
												{
													verif_res = parole[idum + 7 + i * 10].Trim();
													db_Qfond = func_converti_string_to_db(verif_res.Trim());
													if (db_Qfond < db) db = db_Qfond;
													verif_res = parole[idum + 8 + i * 10].Trim();
													if (verif_res != "OK") nelem_NO_ver++;
													nelem_tot++;
												}
											}

										}
										r = sr.ReadLine();
										if (r == null)
											break;
										// The table ends at end of file, at a blank line, or at a
										// line shorter than 10 characters.
										if (r.Trim() == "")
											break;
										if (r.Length < 10)
											break;
										string tmp1 = r;
										parole = (tmp1.Split('\t'));

									}
									s = "VERIFICA";
									if (nelem_NO_ver > 0) s = "NON VERIFICA";
									if (nelem_tot == 0) s = "verifica non effettuata";

									verif_res = "<verifica>" + s + "</verifica>";
									verif_res = verif_res + "<coeff_sic_minimo>" + db.ToString() + "</coeff_sic_minimo>";
									verif_res = verif_res + "<n_pali_tot>" + nelem_tot.ToString() + "</n_pali_tot>";
									verif_res = verif_res + "<n_pali_NOVER>" + nelem_NO_ver.ToString() + "</n_pali_NOVER>";
									Xn_Verifica.InnerXml = verif_res;
									Xn2 = Xn_Verifiche.SelectSingleNode("PORTANZA_PALI_CARICO_ORTOGONALE");
									((XmlElement)Xn2).SetAttribute("valore", s);
									Xn = DOCPG.CreateElement("coeff_sic_minimo");
									Xn2.AppendChild(Xn);
									((XmlElement)Xn).SetAttribute("nome", "coeff_sic_minimo");
									((XmlElement)Xn).SetAttribute("level", "subitem");
									((XmlElement)Xn).SetAttribute("descrizione", "coeff. sicurezza minimo");
									((XmlElement)Xn).SetAttribute("valore", db.ToString());
									Xn = DOCPG.CreateElement("n_pali_no_ver");
									Xn2.AppendChild(Xn);
									((XmlElement)Xn).SetAttribute("nome", "num pali NO VER");
									((XmlElement)Xn).SetAttribute("level", "subitem");
									((XmlElement)Xn).SetAttribute("descrizione", "numero di pali non verificati sul totale");
									s = nelem_NO_ver.ToString() + " su " + nelem_tot.ToString();
									((XmlElement)Xn).SetAttribute("valore", s);
								}

								if (r == null)
									break;
								// Every pass ends by reading one more line, so a line that matched
								// no title is consumed here. A title on a section's last stopping
								// line that was already tested earlier in the order is skipped.
								r = sr.ReadLine();
								if (r == null)
									break;
							}
						}
						catch (Exception ee)
						{
							// The message carries the code G7854 and the exception text. Execution
							// continues below so the partial results are still saved.
							MessageBox.Show("Errore nella lettura dei dati CDG. \n Err code: G7854\n" + ee.Message);
						}
						finally
						{
							// The reader is closed whether the scan ended normally, by a break or
							// through an exception.
							sr.Close();
							sr.Dispose();
						}
						XmlNode Xn11;
						Xn11 = doc.CreateElement("Sintesi_Verifiche");
						root.AppendChild(Xn11);
						// The PG summary is copied into the new document through its InnerXml
						// markup, which is re-parsed under doc. The attributes are then copied
						// from the PG root element, not from its CDG child.
						Xn11.InnerXml = Xn_Verifiche_P.InnerXml;
						foreach (XmlAttribute a in XnPG.Attributes)
						{
							((XmlElement)Xn11).SetAttribute(a.Name, a.Value);
						}
						try
						{
							// Each save is guarded separately, so a failure to write the CDG
							// document still lets the PG file be saved.
							doc.Save(filexmlCDG);
						}
						catch
						{
							MessageBox.Show("Impossibile salvare il file dei tabulati CDG");
						}
						try
						{
							DOCPG.Save(file_XmlPG);
						}
						catch
						{
							MessageBox.Show("Impossibile salvare il file PG con i dati dei tabulati CDG");
						}
						// The normal cursor is restored only on this path, after both save
						// attempts.
						this.Cursor = Cursors.Default;
					}
				}
			}
		}
	}
}
