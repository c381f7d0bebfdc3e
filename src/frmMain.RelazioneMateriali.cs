/*
 * Builds the extended materials report (RM) as an XML document. It loads a base template, chosen
 * by Progetto.Norma, and checks the CDS input, data and project data files. For a "sintetica"
 * report it hands off to Relazione_crea_RM_base_xml; otherwise it copies the materials file into
 * the template and fills it in. For each material family it finds the template section by its nome
 * attribute, then fills it from the materials data or removes it: concrete (CA), structural steel,
 * timber and masonry. Concrete entries with identical properties are grouped so that each group
 * becomes one table. The result is saved to the RM report's XmlFile, checked with
 * Relazione_verifica_formatoXML, and then the tree is refreshed with TV1_compila.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using System.Security.Principal;
using System.Security.Cryptography;
using System.Security.AccessControl;
using System.Xml;
using System.Management;
using System.Security;
using System.Linq;
using Word = Microsoft.Office.Interop.Word;

using iTextSharp.text.pdf;
using iTextSharp.text;
using AODL.Document;
using AODL.Document.Content;
using AODL.Document.Content.Tables;
using AODL.Document.Content.Text;
using AODL.Document.Styles;

using System.Runtime.CompilerServices;
namespace briraDor
{
	public partial  class frmMain : System.Windows.Forms.Form
	{

		/// <summary>
		/// Each validation failure shows a message box and returns before anything is written.
		/// Output goes only to the XmlFile of the "RM" entry in Relazioni, so that entry must exist
		/// before this is called.
		/// </summary>
		private void Relazione_crea_RM_xml()
		{
			var xml = new XmlDocument();
			var xmld = new XmlDocument();
			string _filepath = Application.StartupPath + @"\XML\XmlRM.xml";
			string _filepathD = Application.StartupPath + @"\XML\Testi.xml";
			// Norma 0 switches both the template and the texts file from the XML folder to the
			// XML_2008 folder.
			if (Progetto.Norma == 0)
			{
				
				_filepath = Application.StartupPath + @"\XML_2008\XmlRM_base.xml";
				_filepathD = Application.StartupPath + @"\XML_2008\Testi.xml";
			}
			// Find returns null when no report is named "RM". The entry's XmlFile is the path the
			// finished document is saved to.
			clRelazione r = Relazioni.Find(rel => rel.nome == "RM");
			
			if (r == null)
			{
				MessageBox.Show("Impossibile generare la relazione. RM inesistente");
				return;
			}
			

			string filename = r.XmlFile;

			bool bok = true;

			clImg img = new clImg();
		
			string colore = "(232,232,232)";
			bool bCA = false;

			// The template is read as text and assigned to InnerXml, which parses it. Malformed
			// template content throws an XmlException here, which is not caught.
			if (File.Exists(_filepath) == true)
			{
				bok = true;
				using (var sr = new StreamReader(_filepath))
				{
					xml.InnerXml = sr.ReadToEnd();
					sr.Close();
				}
			}
			else
			{
				MessageBox.Show("impossibile leggere il file base RM");
				return;
			}

			// The last top-level node is taken as the report root, which skips any declaration or
			// comment placed before the document element. If the lookup gives nothing, a new RM
			// element is created and appended.
			XmlNode nMain = xml.ChildNodes[xml.ChildNodes.Count - 1];

			if (nMain == null)
			{
				nMain = xml.CreateElement("RM");
				xml.AppendChild(nMain);
			}

			string lsTag, lsName, lsNameC;
			int li, li2, lk;
			string lsStr,lsTag2;
			string str = "";
			clMateriale materiale = null;
			XmlNode nCarr, nCarr2;

			XmlDocument xd = new XmlDocument();
			if (File.Exists(_filepathD) == true) xd.Load(_filepathD);
			XmlNode nd = xd.SelectSingleNode("DATI");
	
			string strtemp="";
			XmlNodeList nlist;
			bCA = true;
			// The CDS input file (fileCDSxml_Input) is mandatory, because the material families
			// and the masonry tables are read from it.
			if (File.Exists(fileCDSxml_Input) == false)
			{
				MessageBox.Show("Attenzione! Impossibile creare la relazione sui materiali (RM).\n Mancano i dati di input del CDS da cui leggere le caratteristiche dei materiali");
				return;
			}
			{
				// leggo nel CDS
				XmlDocument xdinp = new XmlDocument();
				xdinp.Load(fileCDSxml_Input);
				XmlNode nCDS = xdinp.SelectSingleNode("INPUT");
				
				// If there is no INPUT element, the first top-level node is used, so the CDS root
				// can have any name.
				if (nCDS == null && xdinp.ChildNodes.Count > 0) nCDS = xdinp.ChildNodes[0];

				if (nCDS == null)
				{
					MessageBox.Show("Attenzione! Impossibile creare la relazione sui materiali (RM).\n Non sono stati caricati i dati di input CDS");
					return;
				}

				// leggo nelle stampe di input del CDS
				XmlNode nMaterialiCDS = nCDS.SelectSingleNode("MATERIALI"); // tutte
										
				// Both MATERIALI and TABELLE must be present. TABELLE later supplies the
				// Muratura_Tabella_sintesi_N tables copied into the masonry section.
				if (nMaterialiCDS == null)
				{
					MessageBox.Show("Attenzione! Impossibile creare la relazione sui materiali (RM).\n Non c'è nessuna indicazione sui materiali nelle stampe di input CDS");
					return;
				}

				
				XmlNode nTabelleCDS = nCDS.SelectSingleNode("TABELLE"); // tutte
										
				if (nTabelleCDS == null)
				{
					MessageBox.Show("Attenzione! Impossibile creare la relazione sui materiali (RM).\n Non è stata trovata nessuna tabella");
					return;
				}

				// apro i dati XML
				if (File.Exists(fileXML_Dati) == false )
				{
					MessageBox.Show("Attenzione! Impossibile creare la relazione sui materiali (RM).\n File dati non trovato");
					return;
				}
				XmlDocument xmld2 = new XmlDocument();
				xmld2.Load(fileXML_Dati);
				XmlNode ndati= xmld2.ChildNodes[xmld2.ChildNodes.Count - 1] ;
				if (ndati == null )
				{
					MessageBox.Show("Attenzione! Impossibile creare la relazione sui materiali (RM).\n File dati vuoto");
					return;
				}
				
				if (File.Exists(fileXML_DatiProgetto) == false)
				{
					MessageBox.Show("Attenzione! Impossibile creare la relazione sui materiali (RM).\n File dati progetto non trovato");
					return;
				}
				// The project data root (ndatip) supplies the RELAZIONI/RM settings and the
				// Progettista1 name used for the signature.
				XmlDocument xmldp = new XmlDocument();
				xmldp.Load(fileXML_DatiProgetto);
				XmlNode ndatip = xmldp.ChildNodes[xmldp.ChildNodes.Count - 1];
				if (ndati == null)
				{
					MessageBox.Show("Attenzione! Impossibile creare la relazione sui materiali (RM).\n File dati progetto vuoto");
					return;
				}



				// The RM node carries the tipo_relazione and titolo attributes read below.
				XmlNode nRel = ndatip.SelectSingleNode("RELAZIONI/RM");
				if (nRel == null)
				{
					MessageBox.Show("Attenzione! Impossibile creare la relazione sui materiali (RM).\n dati progetto RM non trovati");
					return;
				}
			
				// A missing tipo_relazione counts as "sintetica".
				string tiporel = "sintetica";
				
				if (nRel.Attributes.GetNamedItem("tipo_relazione") != null)
				{
					tiporel = nRel.Attributes.GetNamedItem("tipo_relazione").Value;
				}

				// Unless modeTest is set, a sintetica report is built entirely by
				// Relazione_crea_RM_base_xml. Any exception it throws is swallowed, and nothing
				// below runs. With modeTest true, a sintetica report takes the extended path
				// instead.
				if (tiporel == "sintetica" &&  modeTest == false)
				{
					try
					{
						Relazione_crea_RM_base_xml();
					}
					catch { }
					return;
				}

				// MATERIALI_ESTESA is attached to the template root, so the full materials data is
				// saved inside the report.
				XmlNode nDatiExcel = xml.CreateElement("MATERIALI_ESTESA");
				nMain.AppendChild(nDatiExcel);

				// Without the materials file, the materials form opens and the user is asked to
				// check the data. Generation stops, so it has to be started again afterwards.
				if (File.Exists(fileXML_Materiali)== false  )
				{
					this.apri_frm_Materiali("");
					MessageBox.Show("Verificare i dettagli delle caratteristiche dei materiali.");
					return;
				}

					var xm = new XmlDocument();
					xm.Load(fileXML_Materiali);
				// The inner content of the materials file's root becomes the content of
				// MATERIALI_ESTESA.
				nDatiExcel.InnerXml = xm.ChildNodes[xm.ChildNodes.Count - 1].InnerXml;
				// Whether the CDS listed a CA node must be recorded before the next step
				// overwrites the CDS MATERIALI content with the materials file data. From then on,
				// every family check (CA, MURATURA, ACCIAIO, LEGNO) reads the materials file data,
				// not the original CDS entries.
				bool bCACDS = nMaterialiCDS.SelectSingleNode("CA") != null;
				nMaterialiCDS.InnerXml = nDatiExcel.InnerXml;



					XmlNode n;
					XmlNodeList ncol; lk = 0;
					XmlNodeList nlistElevazioni, nlistElevazioniTest;
					
					XmlElement el;
					XmlElement elcap;
					XmlNode nel;


					string strSett;
					XmlNode nSett = xml.CreateElement("settings");
					
					XmlNode nTesto;
					XmlNode nTesto1;
					XmlNode nTestoCap;
					XmlNode newel;
					XmlElement newelcap;
					clMateriale mt;
					string strtabs = "";

					string sttitolo = "RELAZIONE SUI MATERIALI";
					str = "";
					// An empty titolo attribute keeps the default title.
					if (nRel.Attributes.GetNamedItem("titolo") != null)
					{
						str = nRel.Attributes.GetNamedItem("titolo").Value;
						if (str != "") sttitolo = str;
					}
					// parti dell'opera
					strtemp = "";
					// CA
					
					nel = nMaterialiCDS.SelectSingleNode("CA");
					
					// The families present are listed one heading per line, in the fixed order CA,
					// masonry, steel, timber. With CA and LEGNO present, for example, the text
					// holds three lines: the two CA headings and then LEGNO.
					if (nel != null)
					{
						strtemp += "CALCESTRUZZI PER CEMENTI ARMATI \n ACCIAIO D’ARMATURA PER CEMENTI ARMATI \n";
					}
					// MURATURA
					
					nel = nMaterialiCDS.SelectSingleNode("MURATURA");
					
					if (nel != null) strtemp += "MURATURA \n";
					// ACCIAIO
					
					nel = nMaterialiCDS.SelectSingleNode("ACCIAIO");
					
					if (nel != null) strtemp += "ACCIAI PER STRUTTURE METALLICHE E PER STRUTTURE COMPOSTE (11.3.4)\n";
					// LEGNO
					
					nel = nMaterialiCDS.SelectSingleNode("LEGNO");
					
					if (nel != null) strtemp += "LEGNO \n";

					
					// scrivo elenco materiali della relazione
					str = "";
					XmlNode nparopera = null;
					for (li = 0;li<=4;li++)
					{
						lsTag = "descendant::" + str + "*[@nome='par_par_elenco_materiali_01_testo_01']";
						nparopera = nMain.SelectSingleNode(lsTag);
						if (nparopera != null)
						{
							break;
						}
						else
						{
							str += "*/";
						}
					}
					if (nparopera != null)
					{
						// Setting InnerText replaces the whole content of the paragraph, including
						// any child markup, with the heading list.
						nparopera.InnerText = strtemp;
					}

					// TABELLA CA
					nSett = null;
					str = "";
					XmlNode np1 = null;
					for (li = 0; li <= 4; li++)
					{
						lsTag = "descendant::" + str + "*[@nome='par_CA']";
						np1 = nMain.SelectSingleNode(lsTag);
						if (np1 != null)
						{
							break;
						}
						else
						{
							str += "*/";
						}
					}
					// A template without a par_CA section gets no concrete processing at all.
					if (np1 == null)
					{
						
					}
					else
					{
						
						string classencls, dosaggiocem, pari_max_ac, Rck, tipocem, classeAmbiente, diagi7, diagI30, diagI60, dragm, dragMetro;
						string Ac, Fs, Fc, ClasseFe, GruppoClasseAmbiente;
						classencls = "";
						dosaggiocem = "";
						pari_max_ac = "";
						Rck = "";
						tipocem = "";
						classeAmbiente = "";
						diagi7 = "";
						diagI30 = "";
						diagI60 = ""; dragm = ""; dragMetro = "";
						Ac = "";
						Fs = "";
						Fc = "";
						ClasseFe = "";
						GruppoClasseAmbiente = "";
						materiale = new clMateriale();
						mt = new clMateriale();
						// lmat holds one clMateriale per distinct concrete specification. The
						// lista_elementi of each entry collects the names of every element that
						// shares that specification.
						List<clMateriale> lmat = new List<clMateriale>();
						nel = nDatiExcel.SelectSingleNode("CA");
						// The CDS declared concrete, but the materials file has no CA details, so
						// the report cannot be built and generation aborts.
						if (nel == null && bCACDS)
						{
							// esiste tab CA in input CDS e lo stesso materiale non esiste nei dati XML
							MessageBox.Show("Attenzione! mancano i dettagli dei metariali c.a.. \n Err 25125. Contattare l'assistenza assistenza@support.example o 000 000 0000");
							return;
						}
						// With no concrete in either source, the CA section is removed from the
						// template.
						if (nel == null)
						{
							np1.ParentNode.RemoveChild(np1);
						}
						else
						{
							XmlNode nValoriCalcoloCA;
							// The magrone entry is looked up only when at least two materiale
							// nodes have Elem equal to FOND. It is added first, so it becomes the
							// first table. Its Classe_Acciaio, Tipo_Armatura and copriferro
							// attributes are not read.
							XmlNodeList nodev = nel.SelectNodes("materiale[@Elem='FOND.']");
							if (nodev.Count > 1)
							{
								// scrivo il magrone
								nValoriCalcoloCA = nel.SelectSingleNode("materiale[@elemento='magrone sottofondazione']");
								if ( nValoriCalcoloCA!=null )
								{
									materiale = new clMateriale();
									materiale.elemento = "magrone sottofondazione";
									if (nValoriCalcoloCA.Attributes.GetNamedItem("Classe_CLS") != null) materiale.classe = nValoriCalcoloCA.Attributes.GetNamedItem("Classe_CLS").Value;
									if (nValoriCalcoloCA.Attributes.GetNamedItem("tipo_cemento") != null) materiale.tipo_cemento = nValoriCalcoloCA.Attributes.GetNamedItem("tipo_cemento").Value;
									if (nValoriCalcoloCA.Attributes.GetNamedItem("Tipo_Ambiente") != null) materiale.Tipo_Ambiente = nValoriCalcoloCA.Attributes.GetNamedItem("Tipo_Ambiente").Value;
									if (nValoriCalcoloCA.Attributes.GetNamedItem("classe_consistenza") != null) materiale.classe_consistenza = nValoriCalcoloCA.Attributes.GetNamedItem("classe_consistenza").Value;
									if (nValoriCalcoloCA.Attributes.GetNamedItem("classe_consistenza_descr") != null) materiale.classe_consistenza_descr = nValoriCalcoloCA.Attributes.GetNamedItem("classe_consistenza_descr").Value;
									if (nValoriCalcoloCA.Attributes.GetNamedItem("rapporto_max_AC") != null) materiale.rapporto_max_AC = nValoriCalcoloCA.Attributes.GetNamedItem("rapporto_max_AC").Value;
									if (nValoriCalcoloCA.Attributes.GetNamedItem("contenuto_min_cemento") != null) materiale.contenuto_min_cemento = nValoriCalcoloCA.Attributes.GetNamedItem("contenuto_min_cemento").Value;
									if (nValoriCalcoloCA.Attributes.GetNamedItem("classe_resistenza_minima") != null) materiale.classe_resistenza_minima = nValoriCalcoloCA.Attributes.GetNamedItem("classe_resistenza_minima").Value;
									if (nValoriCalcoloCA.Attributes.GetNamedItem("dmax_inerti") != null) materiale.dmax_inerti = nValoriCalcoloCA.Attributes.GetNamedItem("dmax_inerti").Value;
									if (nValoriCalcoloCA.Attributes.GetNamedItem("classe_esposizione_gruppo") != null) materiale.classe_esposizione_gruppo = nValoriCalcoloCA.Attributes.GetNamedItem("classe_esposizione_gruppo").Value;
									if (nValoriCalcoloCA.Attributes.GetNamedItem("classe_esposizione_descr") != null) materiale.classe_esposizione_descr = nValoriCalcoloCA.Attributes.GetNamedItem("classe_esposizione_descr").Value;
									if (nValoriCalcoloCA.Attributes.GetNamedItem("classe_esposizione_esempio") != null) materiale.classe_esposizione_esempio = nValoriCalcoloCA.Attributes.GetNamedItem("classe_esposizione_esempio").Value;

									
									materiale.tipo_strutturale = "magrone";
									// The magrone entry goes straight into lmat without the
									// grouping search, so it always gets its own table.
									materiale.lista_elementi.Add(materiale.elemento);
									lmat.Add(materiale);
								}
								
							}
							// Attributes that are absent leave the clMateriale field at whatever
							// value its constructor gives.
							nlist = nel.SelectNodes("materiale[@tipo_strutturale='fondazione']");
							for (li = 0; li < nlist.Count; li++)
							{
								nValoriCalcoloCA = nlist[li];
								// leggiamo il materiale
								materiale = new clMateriale();
								if (nValoriCalcoloCA.Attributes.GetNamedItem("elemento") != null) materiale.elemento = nValoriCalcoloCA.Attributes.GetNamedItem("elemento").Value;
								if (nValoriCalcoloCA.Attributes.GetNamedItem("Classe_CLS") != null) materiale.classe = nValoriCalcoloCA.Attributes.GetNamedItem("Classe_CLS").Value;
								if (nValoriCalcoloCA.Attributes.GetNamedItem("tipo_cemento") != null) materiale.tipo_cemento = nValoriCalcoloCA.Attributes.GetNamedItem("tipo_cemento").Value;
								if (nValoriCalcoloCA.Attributes.GetNamedItem("Tipo_Ambiente") != null) materiale.Tipo_Ambiente = nValoriCalcoloCA.Attributes.GetNamedItem("Tipo_Ambiente").Value;
								if (nValoriCalcoloCA.Attributes.GetNamedItem("classe_consistenza") != null) materiale.classe_consistenza = nValoriCalcoloCA.Attributes.GetNamedItem("classe_consistenza").Value;
								if (nValoriCalcoloCA.Attributes.GetNamedItem("classe_consistenza_descr") != null) materiale.classe_consistenza_descr = nValoriCalcoloCA.Attributes.GetNamedItem("classe_consistenza_descr").Value;
								if (nValoriCalcoloCA.Attributes.GetNamedItem("rapporto_max_AC") != null) materiale.rapporto_max_AC = nValoriCalcoloCA.Attributes.GetNamedItem("rapporto_max_AC").Value;
								if (nValoriCalcoloCA.Attributes.GetNamedItem("contenuto_min_cemento") != null) materiale.contenuto_min_cemento = nValoriCalcoloCA.Attributes.GetNamedItem("contenuto_min_cemento").Value;
								if (nValoriCalcoloCA.Attributes.GetNamedItem("classe_resistenza_minima") != null) materiale.classe_resistenza_minima = nValoriCalcoloCA.Attributes.GetNamedItem("classe_resistenza_minima").Value;
								if (nValoriCalcoloCA.Attributes.GetNamedItem("dmax_inerti") != null) materiale.dmax_inerti = nValoriCalcoloCA.Attributes.GetNamedItem("dmax_inerti").Value;
								if (nValoriCalcoloCA.Attributes.GetNamedItem("classe_esposizione_gruppo") != null) materiale.classe_esposizione_gruppo = nValoriCalcoloCA.Attributes.GetNamedItem("classe_esposizione_gruppo").Value;
								if (nValoriCalcoloCA.Attributes.GetNamedItem("classe_esposizione_descr") != null) materiale.classe_esposizione_descr = nValoriCalcoloCA.Attributes.GetNamedItem("classe_esposizione_descr").Value;
								if (nValoriCalcoloCA.Attributes.GetNamedItem("classe_esposizione_esempio") != null) materiale.classe_esposizione_esempio = nValoriCalcoloCA.Attributes.GetNamedItem("classe_esposizione_esempio").Value;
								if (nValoriCalcoloCA.Attributes.GetNamedItem("Classe_Acciaio") != null) materiale.classe_fe_ca = nValoriCalcoloCA.Attributes.GetNamedItem("Classe_Acciaio").Value;
								if (nValoriCalcoloCA.Attributes.GetNamedItem("Tipo_Armatura") != null) materiale.Tipo_Armatura = nValoriCalcoloCA.Attributes.GetNamedItem("Tipo_Armatura").Value;
								if (nValoriCalcoloCA.Attributes.GetNamedItem("copriferro") != null) materiale.copriferro = nValoriCalcoloCA.Attributes.GetNamedItem("copriferro").Value;
								materiale.tipo_strutturale = "fondazione";
								// Grouping key: ten properties must all be equal (classe,
								// classe_consistenza, Tipo_Ambiente, rapporto_max_AC,
								// contenuto_min_cemento, dmax_inerti, classe_esposizione_gruppo,
								// copriferro, Tipo_Armatura and tipo_cemento). Every other field,
								// such as classe_fe_ca or the description texts, comes from the
								// first member of the group.
								mt = lmat.Find(m => m.classe == materiale.classe && m.classe_consistenza == materiale.classe_consistenza
									&& m.Tipo_Ambiente == materiale.Tipo_Ambiente && m.rapporto_max_AC == materiale.rapporto_max_AC
									&& m.contenuto_min_cemento == materiale.contenuto_min_cemento && m.dmax_inerti == materiale.dmax_inerti
									&& m.classe_esposizione_gruppo == materiale.classe_esposizione_gruppo
									&& m.copriferro == materiale.copriferro && m.Tipo_Armatura == materiale.Tipo_Armatura
									&& m.tipo_cemento==materiale.tipo_cemento
									
									);
								// A new specification starts a group. A match only adds this
								// element's name to the existing group's list.
								if (mt == null)
								{
									
										materiale.lista_elementi.Add(materiale.elemento);
										lmat.Add(materiale);
								}
								else
								{
									mt.lista_elementi.Add (materiale.elemento);
								}
							}
															
							// ELEVAZIONE
							nlist = nel.SelectNodes("materiale[@tipo_strutturale='elevazione']");
							for (li = 0; li < nlist.Count; li++)
							{
								nValoriCalcoloCA = nlist[li];
								// leggiamo il materiale
								materiale = new clMateriale();
								if (nValoriCalcoloCA.Attributes.GetNamedItem("elemento") != null) materiale.elemento = nValoriCalcoloCA.Attributes.GetNamedItem("elemento").Value;
								if (nValoriCalcoloCA.Attributes.GetNamedItem("Classe_CLS") != null) materiale.classe = nValoriCalcoloCA.Attributes.GetNamedItem("Classe_CLS").Value;
								if (nValoriCalcoloCA.Attributes.GetNamedItem("tipo_cemento") != null) materiale.tipo_cemento = nValoriCalcoloCA.Attributes.GetNamedItem("tipo_cemento").Value;
								if (nValoriCalcoloCA.Attributes.GetNamedItem("Tipo_Ambiente") != null) materiale.Tipo_Ambiente = nValoriCalcoloCA.Attributes.GetNamedItem("Tipo_Ambiente").Value;
								if (nValoriCalcoloCA.Attributes.GetNamedItem("classe_consistenza") != null) materiale.classe_consistenza = nValoriCalcoloCA.Attributes.GetNamedItem("classe_consistenza").Value;
								if (nValoriCalcoloCA.Attributes.GetNamedItem("classe_consistenza_descr") != null) materiale.classe_consistenza_descr = nValoriCalcoloCA.Attributes.GetNamedItem("classe_consistenza_descr").Value;
								if (nValoriCalcoloCA.Attributes.GetNamedItem("rapporto_max_AC") != null) materiale.rapporto_max_AC = nValoriCalcoloCA.Attributes.GetNamedItem("rapporto_max_AC").Value;
								if (nValoriCalcoloCA.Attributes.GetNamedItem("contenuto_min_cemento") != null) materiale.contenuto_min_cemento = nValoriCalcoloCA.Attributes.GetNamedItem("contenuto_min_cemento").Value;
								if (nValoriCalcoloCA.Attributes.GetNamedItem("classe_resistenza_minima") != null) materiale.classe_resistenza_minima = nValoriCalcoloCA.Attributes.GetNamedItem("classe_resistenza_minima").Value;
								if (nValoriCalcoloCA.Attributes.GetNamedItem("dmax_inerti") != null) materiale.dmax_inerti = nValoriCalcoloCA.Attributes.GetNamedItem("dmax_inerti").Value;
								if (nValoriCalcoloCA.Attributes.GetNamedItem("classe_esposizione_gruppo") != null) materiale.classe_esposizione_gruppo = nValoriCalcoloCA.Attributes.GetNamedItem("classe_esposizione_gruppo").Value;
								if (nValoriCalcoloCA.Attributes.GetNamedItem("classe_esposizione_descr") != null) materiale.classe_esposizione_descr = nValoriCalcoloCA.Attributes.GetNamedItem("classe_esposizione_descr").Value;
								if (nValoriCalcoloCA.Attributes.GetNamedItem("classe_esposizione_esempio") != null) materiale.classe_esposizione_esempio = nValoriCalcoloCA.Attributes.GetNamedItem("classe_esposizione_esempio").Value;
								if (nValoriCalcoloCA.Attributes.GetNamedItem("Classe_Acciaio") != null) materiale.classe_fe_ca = nValoriCalcoloCA.Attributes.GetNamedItem("Classe_Acciaio").Value;
								if (nValoriCalcoloCA.Attributes.GetNamedItem("Tipo_Armatura") != null) materiale.Tipo_Armatura = nValoriCalcoloCA.Attributes.GetNamedItem("Tipo_Armatura").Value;
								if (nValoriCalcoloCA.Attributes.GetNamedItem("copriferro") != null) materiale.copriferro = nValoriCalcoloCA.Attributes.GetNamedItem("copriferro").Value;

								materiale.tipo_strutturale = "elevazione";
								mt = lmat.Find(m => m.classe == materiale.classe && m.classe_consistenza == materiale.classe_consistenza
																	&& m.Tipo_Ambiente == materiale.Tipo_Ambiente && m.rapporto_max_AC == materiale.rapporto_max_AC
																	&& m.contenuto_min_cemento == materiale.contenuto_min_cemento && m.dmax_inerti == materiale.dmax_inerti
																	&& m.classe_esposizione_gruppo == materiale.classe_esposizione_gruppo
																	&& m.copriferro == materiale.copriferro && m.Tipo_Armatura == materiale.Tipo_Armatura
																	&& m.tipo_cemento == materiale.tipo_cemento
									
									);
								if (mt == null)
								{
									
									materiale.lista_elementi.Add(materiale.elemento);
									lmat.Add(materiale);
								}
								else
								{
									mt.lista_elementi.Add(materiale.elemento);
								}
							}
							// If neither foundation nor elevation entries exist, the CA section is
							// removed.
							if (lmat.Count == 0)
							{
								np1.ParentNode.RemoveChild(np1);
							}
							else
							{

								XmlNode npm = np1.SelectSingleNode("*[nome='subpar_par_valori_calcolo_ca']");
								npm = null;
								str = "";
								// The search runs from the report root, not from the CA section,
								// and takes the first subpar_par_valori_calcolo_ca anywhere in the
								// document.
								for (li = 0; li <= 4; li++)
								{
									lsTag = "descendant::" + str + "*[@nome='subpar_par_valori_calcolo_ca']";
									npm = nMain.SelectSingleNode(lsTag);
									if (npm != null)
									{
										break;
									}
									else
									{
										str += "*/";
									}
								}
								if (npm != null)
								{
									// et is a model table that is never inserted into the document
									// itself. Each group gets a new tabella with a copy of et's
									// rows and attributes, and then its %%...%% tokens are
									// replaced through xmlReplaceTexttabella. colsw gives two
									// values separated by "|".
									XmlElement et = xml.CreateElement("tabella");
									et.SetAttribute("colsw", "200|300");
									et.SetAttribute("titolo", "");
									et.SetAttribute("align", "left");
									XmlNode nrr = xml.CreateElement("tr");
									et.AppendChild(nrr);
									
									
									XmlElement nod = xml.CreateElement("td");
									nrr.AppendChild(nod);
									nod.InnerText = "Parte d’opera:";
									nod.SetAttribute("font", "bold");
									nod = xml.CreateElement("td");
									nrr.AppendChild(nod);
									nod.InnerText = "%%parte_opera%%";
									nod.SetAttribute("font", "bold");

									nrr = xml.CreateElement("tr");
									et.AppendChild(nrr);
									nod = xml.CreateElement("td");
									nrr.AppendChild(nod);
									nod.InnerText = "Caratteristiche del calcestruzzo";
									nod.SetAttribute("font", "bold");
									// The header cell carries merge="2" and is followed by an
									// empty td, so every row still has two cells.
									nod.SetAttribute("merge", "2");
									nod = xml.CreateElement("td");
									nrr.AppendChild(nod);


									nrr = xml.CreateElement("tr");
									et.AppendChild(nrr);
									nod = xml.CreateElement("td");
									nrr.AppendChild(nod);
									nod.InnerText = "Classe di resistenza:";
									nod = xml.CreateElement("td");
									nrr.AppendChild(nod);
									nod.InnerText = "%%classe_cls_str%%";
									
									nod.SetAttribute("font", "bold");

									
									nrr = xml.CreateElement("tr");
									et.AppendChild(nrr);
									nod = xml.CreateElement("td");
									nrr.AppendChild(nod);
									nod.InnerText = "Classe di esposizione (UNI EN 206-1:2006 – prospetto 1):";
									nod = xml.CreateElement("td");
									nrr.AppendChild(nod);
									nod.InnerText = "%%classe_esposizione%%";

									nrr = xml.CreateElement("tr");
									et.AppendChild(nrr);
									nod = xml.CreateElement("td");
									nrr.AppendChild(nod);
									nod.InnerText = "Tipo di cemento (legante):";
									nod = xml.CreateElement("td");
									nrr.AppendChild(nod);
									nod.InnerText = "%%tipo_cem%%";

									nrr = xml.CreateElement("tr");
									et.AppendChild(nrr);
									nod = xml.CreateElement("td");
									nrr.AppendChild(nod);
									nod.InnerText = "Contenuto minimo cemento [kg/mc] :";
									nod = xml.CreateElement("td");
									nrr.AppendChild(nod);
									nod.InnerText = "%%dosaggio_cem%%";

									nrr = xml.CreateElement("tr");
									et.AppendChild(nrr);
									nod = xml.CreateElement("td");
									nrr.AppendChild(nod);
									nod.InnerText = "Dosaggio (Rapp. massimo acqua/cemento) :";
									nod = xml.CreateElement("td");
									nrr.AppendChild(nod);
									nod.InnerText = "%%r_max_ac%%";
									
									nrr = xml.CreateElement("tr");
									et.AppendChild(nrr);
									nod = xml.CreateElement("td");
									nrr.AppendChild(nod);
									nod.InnerText = "Aggregati (inerti):";
									nod = xml.CreateElement("td");
									nrr.AppendChild(nod);
									nod.InnerText = "diametro massimo %%d_max_inerti%% mm";
									
									nrr = xml.CreateElement("tr");
									et.AppendChild(nrr);
									nod = xml.CreateElement("td");
									nrr.AppendChild(nod);
									nod.InnerText = "Classe di consistenza (UNI EN 206-1:2006-prospetto 3):";
									nod = xml.CreateElement("td");
									nrr.AppendChild(nod);
									nod.InnerText = "%%classe_consistenza%%";

									nrr = xml.CreateElement("tr");
									et.AppendChild(nrr);
									nod = xml.CreateElement("td");
									nrr.AppendChild(nod);
									nod.InnerText = "Caratteristiche armatura";
									nod.SetAttribute("font", "");
									nod.SetAttribute("merge", "2");
									nod = xml.CreateElement("td");
									nrr.AppendChild(nod);
									
									nrr = xml.CreateElement("tr");
									et.AppendChild(nrr);
									nod = xml.CreateElement("td");
									nrr.AppendChild(nod);
									nod.InnerText = "classe di resistenza acciaio:";
									nod = xml.CreateElement("td");
									nrr.AppendChild(nod);
									nod.InnerText = "%%classe_acciaio%%";

									nrr = xml.CreateElement("tr");
									et.AppendChild(nrr);
									nod = xml.CreateElement("td");
									nrr.AppendChild(nod);
									nod.InnerText = "copriferro minimo staffe/ferri long [cm]:";
									nod = xml.CreateElement("td");
									nrr.AppendChild(nod);
									nod.InnerText = "%%copriferro%%";

									nrr = xml.CreateElement("tr");
									et.AppendChild(nrr);
									nod = xml.CreateElement("td");
									nrr.AppendChild(nod);
									nod.InnerText = "tipo di armatura:";
									nod = xml.CreateElement("td");
									nrr.AppendChild(nod);
									nod.InnerText = "%%tipo_armatura%%";
									
									
									nrr = npm.SelectSingleNode("testo[@nome='par_par_elenco_materiali_01_testo_00']");
									if (nrr == null) nrr = npm.ChildNodes[npm.ChildNodes.Count - 1];
									// Tables are appended at the end of the section in lmat order:
									// magrone first, then groups in the order their first element
									// was met, foundations before elevations.
									foreach (clMateriale mt2 in lmat)
									{
										newel = xml.CreateElement("tabella");
										npm.AppendChild(newel);
										newel.InnerXml = et.InnerXml;
										foreach (XmlAttribute att in et.Attributes)
										{
											((XmlElement)newel).SetAttribute(att.Name, att.Value);
										}

										// Example label: a list of trave, trave, pilastro gives
										// "trave, pilastro, ". Trimming and the plural
										// replacements give "travi, pilastri,". The final comma is
										// dropped and the type is appended, giving "TRAVI,
										// PILASTRI ELEVAZIONE". Duplicates are skipped by a
										// substring test on the text built so far. A magrone label
										// gets no type.
										str = "";
										foreach ( string elem in mt2.lista_elementi )
										{
											if (!str.Contains(elem)) str +=  elem + ", " ; 
										}
										str = str.Trim();
										str = str.Replace("trave", "travi");
										str = str.Replace("pilastro", "pilastri");
										if (str.EndsWith(",")) str = str.Substring(0, str.Length - 1);
										strtabs = mt2.tipo_strutturale;
										if (!str.Contains("magrone"))   str = str + " " + strtabs; 
										this.xmlReplaceTexttabella(ref newel, "%%parte_opera%%", str.ToUpper());

										// The minimum Rck is the text after "/", so "C25/30"
										// becomes "C25/30 (Rck minima 30 N/mmq)". Any class
										// containing "prov", in any case, is shown as PROVINI with
										// the fck value instead.
										str = mt2.classe;
										if ( str.Contains("/") )
										{
											string[] spli = str.Split('/');
											str = "";
											if (spli.Length > 1) str = spli[1];
											if (str != "")
											{
												strtemp = mt2.classe + " (Rck minima " + str + " N/mmq)";
											}
										}
										if (mt2.classe.ToLower().Contains("prov")) strtemp = "PROVINI (fck = " + mt2.fck.ToString() + " N/mmq)";
										
										this.xmlReplaceTexttabella(ref newel, "%%classe_cls_str%%", strtemp);

										// For "prov" classes the aggregate size, cement type,
										// cement content and water/cement ratio cells are left
										// empty.
										str = "";
										if (mt2.dmax_inerti != "")  str = mt2.dmax_inerti ;
										if (mt2.classe.ToLower().Contains("prov"))  str = "";
										this.xmlReplaceTexttabella(ref newel, "%%d_max_inerti%%", str);
										
										str = mt2.classe_consistenza_descr;
										if (mt2.classe.ToLower().Contains("prov")) str = "";
										this.xmlReplaceTexttabella(ref newel, "%%classe_consistenza%%", mt2.classe_consistenza_descr);

										// Exposure text example: Tipo_Ambiente "XC2" with a group
										// and a description gives "XC2", a newline, "(group", a
										// newline, then the description, with ")" appended. The
										// closing bracket is added whenever the text contains "(",
										// including one inside Tipo_Ambiente.
										str = mt2.Tipo_Ambiente;
										if (mt2.classe_esposizione_gruppo != "") str += "\n (" + mt2.classe_esposizione_gruppo;
										if (mt2.classe_esposizione_descr != "") str += "\n " + mt2.classe_esposizione_descr;
										if (mt2.classe_esposizione_esempio != "") str += "\n esempio: " + mt2.classe_esposizione_esempio;
										if (str.Contains("(") ) str += ")";
										this.xmlReplaceTexttabella(ref newel, "%%classe_esposizione%%", str);
										
										str = mt2.tipo_cemento;
										if (mt2.classe.ToLower().Contains("prov")) str = "";
										this.xmlReplaceTexttabella(ref newel, "%%tipo_cem%%", str);
										
										str = mt2.contenuto_min_cemento;
										if (mt2.classe.ToLower().Contains("prov")) str = "";
										this.xmlReplaceTexttabella(ref newel, "%%dosaggio_cem%%", str);

										str = mt2.rapporto_max_AC;
										if (mt2.classe.ToLower().Contains("prov")) str = "";
										this.xmlReplaceTexttabella(ref newel, "%%r_max_ac%%", str);

										strtemp = "";
										str = mt2.classe_fe_ca;
										// The "prov" test on the steel class is case-sensitive,
										// unlike the concrete class tests above. A match shows
										// PROVINI with fyk.
										if (str.Contains("prov")) str = "PROVINI (fyk = " + mt2.fyk.ToString() + " N/mmq)";
										xmlReplaceTexttabella(ref newel, "%%classe_acciaio%%", str);

										xmlReplaceTexttabella(ref newel, "%%copriferro%%", mt2.copriferro);

										xmlReplaceTexttabella(ref newel, "%%tipo_armatura%%", mt2.Tipo_Armatura);
									}
								}
							}

						}

					}
					


					np1 = null;
					str = "";
					for (li = 0; li <= 4; li++)
					{
						lsTag = "descendant::" + str + "*[@nome='par_ACCIAIO_01']";
						np1 = nMain.SelectSingleNode(lsTag);
						if (np1 != null)
						{
							break;
						}
						else
						{
							str += "*/";
						}
					}
					if (np1 == null)
					{
						
					}
					else
					{
						nel = nMaterialiCDS.SelectSingleNode("ACCIAIO");
						
						if (nel != null)
						{
							if (bok == true)
							{
								// The section is found by the descendant search, but the text is
								// edited only if it is a capitolo element directly under the root.
								n = nMain.SelectSingleNode("capitolo[@nome='par_ACCIAIO_01']");
								if (n != null)
								{
									bCA = true;

									// Distinct steel classes are joined with "|" and then with
									// commas. For example, S275, S355, S275 gives "S275|S355|".
									// Trimming gives two classes, and the final text is "S275,
									// S355". Duplicates are skipped by a substring test.
									nlist = nMaterialiCDS.SelectNodes("ACCIAIO/materiale[@classe]");
									

									lsTag2 = "";lsTag = "";
									str = "";
									foreach (XmlNode ncur in nlist)
									{
										if (ncur.Attributes.GetNamedItem("classe") != null) str = ncur.Attributes.GetNamedItem("classe").Value;
										if (!lsTag2.Contains(str) && str != "") lsTag2 = lsTag2 + str + "|";
									}
									if (lsTag2.EndsWith("|")) lsTag2 = lsTag2.Substring(0, lsTag2.Length - 1);
									string[] ls =  lsTag2.Split('|'); 
									lsTag2 = lsTag2.Replace("|", ", ");

									// A single class keeps the carpenteria_1 text and removes _2.
									// Several classes keep _2 and remove _1. The kept text's
									// %%Classe_Fe%% is then replaced with the class list.
									str = "subparagrafi/testo[@nome='par_Acciaio_01_testo_01_acciaio_carpenteria_1']";
									lsTag = "subparagrafi/testo[@nome='par_Acciaio_01_testo_01_acciaio_carpenteria_2']";
									if (ls.Length > 1)
									{
										str = "subparagrafi/testo[@nome='par_Acciaio_01_testo_01_acciaio_carpenteria_2']";
										lsTag = "subparagrafi/testo[@nome='par_Acciaio_01_testo_01_acciaio_carpenteria_1']";
									}
									nCarr = n.SelectSingleNode(lsTag);
									if (nCarr != null) nCarr.ParentNode.RemoveChild(nCarr);
									nCarr = n.SelectSingleNode(str);
									nCarr.InnerText = nCarr.InnerText.Replace("%%Classe_Fe%%", lsTag2);
								}
							}

						}
						else
						{
							// No steel in the materials data removes the steel section.
							np1.ParentNode.RemoveChild(np1);
						}
					}


					// LEGNO
					np1 = null;
					str = "";
					for (li = 0; li <= 4; li++)
					{
						lsTag = "descendant::" + str + "*[@nome='cap_LEGNO_01']";
						np1 = nMain.SelectSingleNode(lsTag);
						if (np1 != null)
						{
							break;
						}
						else
						{
							str += "*/";
						}
					}
					if (np1 == null)
					{
						
					}
					else
					{
						nel = nMaterialiCDS.SelectSingleNode("LEGNO");
						
						if (nel != null)
						{
							if (bok == true)
							{
								// The existing subparagrafi holds every candidate text and image.
								// The selected ones are copied into the new subparagrafi nTesto,
								// and the original is removed at the end. The section ends up with
								// only the paragraphs that match the classes found.
								n = np1.SelectSingleNode("subparagrafi");
								if (n != null)
								{
									bCA = true;
									nTesto=xml.CreateElement("subparagrafi");
									np1.AppendChild(nTesto);
									nlist = nel.SelectNodes("materiale[@classe]");
									List<clMaterialeLegno> lmater = new List<clMaterialeLegno>();
									clMaterialeLegno mtLegno=new clMaterialeLegno ();
									foreach (XmlNode ncur in nlist)
									{ 
										str = "";
										// A classe attribute that is present but empty is replaced
										// by "classe non def. " and triggers a warning, so it
										// still gets listed.
										if (ncur.Attributes.GetNamedItem("classe") != null) str = ncur.Attributes.GetNamedItem("classe").Value;
										if (str == "" && ncur.Attributes.GetNamedItem("classe") != null)
										{
											str = "classe non def. ";
											MessageBox.Show("Attenzione! il materiale legno non ha una classe definita.\n Verificare il file delle stampe di input");
										}
										if (str != "")
										{
											// ArchivioLegnoCDS is a form field that is not cleared
											// here. A class is added only if it is not already
											// there, and the groups below read the whole archive,
											// including entries added before this call.
											if (ArchivioLegnoCDS.Find(m => m.classe == str ) == null)
											{
												
												mtLegno = new clMaterialeLegno();
												mtLegno.classe = str;
												lmater.Add(mtLegno);
												// The type comes from the upper-cased prefix and the
												// second type from the last letter. For example,
												// "GL24h" gives tipo GL with tipo2 "h", "GL24c"
												// gives tipo GL with tipo2 "C", and "C24" gives tipo
												// C.
												if (str.ToUpper().StartsWith( "C")) mtLegno.tipo = "C";
												if (str.ToUpper().StartsWith( "D")) mtLegno.tipo = "D";
												if (str.ToUpper().StartsWith( "GL")) mtLegno.tipo = "GL";
												if (str.ToUpper().EndsWith( "H")) mtLegno.tipo2 = "h" ;
												if (str.ToUpper().EndsWith( "C")) mtLegno.tipo2 = "C";
												ArchivioLegnoCDS.Add(mtLegno);
											}
										}
									}
									// Softwood group (tipo C). One class selects the _1 text and
									// more than one selects _2. %%Classe_legno%% becomes the
									// classes joined with ", ", keeping the separator after the
									// last one. Carriage returns are removed, and the class table
									// image is copied after the text.
									lmater = ArchivioLegnoCDS.FindAll (m=>m.tipo .ToUpper() =="C");
									str = "";
									if (lmater.Count > 0)
									{
										lsTag2 = "";
										foreach (clMaterialeLegno mat in lmater)
										{
											mtLegno = mat;
											lsTag2 += mtLegno.classe + ", ";
										}
										
										str = "testo[@nome='par_Legno_01_testo_01_legno_C_1']";
										if (lmater.Count > 1) str = "testo[@nome='par_Legno_01_testo_01_legno_C_2']";
										nCarr = n.SelectSingleNode(str);
										if (nCarr != null)
										{
											
											nCarr2 = func_xml_copia_nodo(xml, nCarr.Name, nCarr, true, true, true, "");
											lsTag2 = lsTag2.Replace("|", ", ");
											nCarr2.InnerXml = nCarr2.InnerXml.Replace("%%Classe_legno%%", lsTag2);
											nCarr2.InnerXml = nCarr2.InnerXml.Replace("\r", "");
											nTesto.AppendChild(nCarr2);
										}
										str = "immagine[@nome='tab_legno_classe_C']";
										nCarr = n.SelectSingleNode(str);
										if (nCarr != null)
										{
											nCarr2 = func_xml_copia_nodo(xml, nCarr.Name, nCarr, true, true, true, "");
											nTesto.AppendChild(nCarr2);
										}
									}
									// Hardwood group (tipo D), filled in the same way as the C
									// group.
									lmater = ArchivioLegnoCDS.FindAll (m=>m.tipo.ToUpper() =="D");
									str = "";
									if (lmater.Count > 0)
									{
										lsTag2 = "";
										foreach (clMaterialeLegno mat in lmater)
										{
											mtLegno = mat;
											lsTag2 += mtLegno.classe + ", ";
										}
										
										str = "testo[@nome='par_Legno_01_testo_01_legno_D_1']";
										if (lmater.Count > 1) str = "testo[@nome='par_Legno_01_testo_01_legno_D_2']";
										nCarr = n.SelectSingleNode(str);
										if (nCarr != null)
										{
											nCarr2 = func_xml_copia_nodo(xml, nCarr.Name, nCarr, true, true, true, "");
											lsTag2 = lsTag2.Replace("|", ", ");
											nCarr2.InnerXml = nCarr2.InnerXml.Replace("%%Classe_legno%%", lsTag2);
											nCarr2.InnerXml = nCarr2.InnerXml.Replace("\r", "");
											nTesto.AppendChild(nCarr2);
										}
										str = "immagine[@nome='tab_legno_classe_D']";
										nCarr = n.SelectSingleNode(str);
										if (nCarr != null)
										{
											nCarr2 = func_xml_copia_nodo(xml, nCarr.Name, nCarr, true, true, true, "");
											nTesto.AppendChild(nCarr2);
										}
									}
									// Glulam group whose second type is "c". The stored "C"
									// matches because the comparison lower-cases it.
									lmater = ArchivioLegnoCDS.FindAll (m=>m.tipo.ToUpper() =="GL" && m.tipo2.ToLower()=="c");
									str = "";
									if (lmater.Count > 0)
									{
										lsTag2 = "";
										foreach (clMaterialeLegno mat in lmater)
										{
											mtLegno = mat;
											lsTag2 += mtLegno.classe + ", ";
										}
										
										str = "testo[@nome='par_Legno_01_testo_01_legno_LL_c_1']";
										if (lmater.Count > 1) str = "testo[@nome='par_Legno_01_testo_01_legno_LL_c_2']";
										nCarr = n.SelectSingleNode(str);
										if (nCarr != null)
										{
											nCarr2 = func_xml_copia_nodo(xml, nCarr.Name, nCarr, true, true, true, "");
											lsTag2 = lsTag2.Replace("|", ", ");
											nCarr2.InnerXml = nCarr2.InnerXml.Replace("%%Classe_legno%%", lsTag2);
											nCarr2.InnerXml = nCarr2.InnerXml.Replace("\r", "");
											nTesto.AppendChild(nCarr2);
										}
										str = "immagine[@nome='tab_legno_classe_LL_c']";
										nCarr = n.SelectSingleNode(str);
										if (nCarr != null)
										{
											nCarr2 = func_xml_copia_nodo(xml, nCarr.Name, nCarr, true, true, true, "");
											nTesto.AppendChild(nCarr2);
										}
									}
									// Glulam group whose second type is "h".
									lmater = ArchivioLegnoCDS.FindAll (m=>m.tipo.ToUpper() =="GL" && m.tipo2.ToLower()=="h");
									str = "";
									if (lmater.Count > 0)
									{
										lsTag2 = "";
										foreach (clMaterialeLegno mat in lmater)
										{
											mtLegno = mat;
											lsTag2 += mtLegno.classe + ", ";
										}
										
										str = "testo[@nome='par_Legno_01_testo_01_legno_LL_h_1']";
										if (lmater.Count > 1) str = "testo[@nome='par_Legno_01_testo_01_legno_LL_h_2']";
										nCarr = n.SelectSingleNode(str);
										if (nCarr != null)
										{
											nCarr2 = func_xml_copia_nodo(xml, nCarr.Name, nCarr, true, true, true, "");
											lsTag2 = lsTag2.Replace("|", ", ");
											nCarr2.InnerXml = nCarr2.InnerXml.Replace("%%Classe_legno%%", lsTag2);
											nCarr2.InnerXml = nCarr2.InnerXml.Replace("\r", "");
											nTesto.AppendChild(nCarr2);
										}
										str = "immagine[@nome='tab_legno_classe_LL_h']";
										nCarr = n.SelectSingleNode(str);
										if (nCarr != null)
										{
											nCarr2 = func_xml_copia_nodo(xml, nCarr.Name, nCarr, true, true, true, "");
											nTesto.AppendChild(nCarr2);
										}
									}
									// Every class whose type is not GL, C or D falls into the
									// "altro" group.
									lmater = ArchivioLegnoCDS.FindAll (m=>m.tipo.ToUpper() !="GL" && m.tipo.ToUpper()!="C" && m.tipo.ToUpper()!="D");
									str = "";
									if (lmater.Count > 0)
									{
										lsTag2 = "";
										foreach (clMaterialeLegno mat in lmater)
										{
											mtLegno = mat;
											lsTag2 += mtLegno.classe + ", ";
										}
										
										str = "testo[@nome='par_Legno_01_testo_01_legno_altro_1']";
										if (lmater.Count > 1) str = "testo[@nome='par_Legno_01_testo_01_legno_altro_2']";
										nCarr = n.SelectSingleNode(str);
										if (nCarr != null)
										{
											nCarr2 = func_xml_copia_nodo(xml, nCarr.Name, nCarr, true, true, true, "");
											lsTag2 = lsTag2.Replace("|", ", ");
											nCarr2.InnerXml = nCarr2.InnerXml.Replace("%%Classe_legno%%", lsTag2);
											nCarr2.InnerXml = nCarr2.InnerXml.Replace("\r", "");
											nTesto.AppendChild(nCarr2);
										}
										str = "immagine[@nome='tab_legno_classe_altro']";
										nCarr = n.SelectSingleNode(str);
										if (nCarr != null)
										{
											nCarr2 = func_xml_copia_nodo(xml, nCarr.Name, nCarr, true, true, true, "");
											nTesto.AppendChild(nCarr2);
										}
									}
										
									
									// Removing the original subparagrafi leaves only the copies
									// appended to nTesto.
									n.ParentNode.RemoveChild(n);
								}
							}

						}
						else
						{
							np1.ParentNode.RemoveChild(np1);
						}
					}

					// MURATURA
					
					np1 = null;
					str = "";
					for (li = 0; li <= 4; li++)
					{
						lsTag = "descendant::" + str + "*[@nome='par_MURATURA_01']";
						np1 = nMain.SelectSingleNode(lsTag);
						if (np1 != null)
						{
							break;
						}
						else
						{
							str += "*/";
						}
					}
					if (np1 == null)
					{
						
					}
					else
					{
						nel = nMaterialiCDS.SelectSingleNode("MURATURA");
						
						if (nel != null)
						{
							if (bok == true)
							{
								// The edit only happens if the masonry section is a direct child
								// of the root, of any element name. A missing subparagrafi is
								// created.
								n = nMain.SelectSingleNode("*[@nome='par_MURATURA_01']");
								if (n != null)
								{
									nTesto = n.SelectSingleNode("subparagrafi");
									if (nTesto == null)
									{
										nTesto=xml.CreateElement("subparagrafi");
										n.AppendChild(nTesto);
									} 
									// The anchor for the copied tables is chosen in this order:
									// the summary table placeholder, then the LC text, then the
									// first child when there are at least two children. If none of
									// these exist, a new empty tabella is appended.
									XmlNode nT = nTesto.SelectSingleNode("tabella[@nome='par_Muratura_01_tabella_sintesi_01']");
									if (nT == null) nT = nTesto.SelectSingleNode("testo[@nome='par_Muratura_01_testo_03_LC']");
									if (nT == null && nTesto.ChildNodes.Count > 1) nT=nT = nTesto.FirstChild;
									
									if (nT == null)
									{
										nT = xml.CreateElement("tabella");
										nTesto.AppendChild(nT);
									}

									// Every table is inserted directly after the anchor, so
									// counting down gives ascending order. Inserting 4, then 3, 2
									// and 1 leaves the anchor followed by 1, 2, 3, 4. Each copy
									// gets autofit="page".
									for (li = 4; li >= 1; li--)
									{
										nCarr = nTabelleCDS.SelectSingleNode("tabella[@nome='Muratura_Tabella_sintesi_" + li.ToString() +"']");
										if (nCarr != null)
										{
											nCarr2 = func_xml_copia_nodo(xml, nCarr.Name, nCarr, true, true, true, "");
											nTesto.InsertAfter(nCarr2, nT);
											((XmlElement)nCarr2).SetAttribute("autofit", "page");
										}
									}
										
									str = "testo[@nome='par_Muratura_01_testo_03_LC']";
									nCarr = nTesto.SelectSingleNode(str);
									if (nCarr != null)
									{
										// The knowledge level and the confidence factor from
										// DatiGenerali replace their placeholders in the LC text.
										nCarr.InnerText = nCarr.InnerText.Replace("%%LC%%",  DatiGenerali.LC );
										nCarr.InnerText = nCarr.InnerText.Replace("%%FC%%",  DatiGenerali.FC.ToString () );
									}
									// The anchor is removed after the insertions. When the anchor
									// was the LC text itself, that text is removed as well.
									nT.ParentNode.RemoveChild(nT);
								}
								


							}

						}
						else
						{
							np1.ParentNode.RemoveChild(np1);
						}
					}

					// The first designer's name comes from the project data and is empty when
					// Progettista1 is absent.
					str = "Progettista1";
					nCarr = ndatip.SelectSingleNode(str);
					strtemp = "";
					if (nCarr != null)
					{
						strtemp = nCarr.InnerText;
					}

					
					str = "testo[@nome='firma_progettista_nome']";
					// Only a signature text placed directly under the report root is filled in.
					nCarr = nMain.SelectSingleNode(str);
					if (nCarr != null)
					{
						nCarr.InnerText = nCarr.InnerText.Replace("%%PROGETTISTA1%%", strtemp);
						nCarr.InnerText = nCarr.InnerText.Replace("%%FC%%",  DatiGenerali.FC.ToString () );
					}

					

					// A failure while saving or checking the format shows a coded message and
					// returns before the tree is refreshed.
					try
					{
						xml.Save(filename);
						Relazione_verifica_formatoXML(filename, nMain.Name);
					}
					catch (Exception err2)
					{
						MessageBox.Show("Attenzione! impossibile creare la relazione RM! \n cod. 65479");
						return;
					}

					// The tree is refreshed only after a successful save.
					TV1_compila("");
					return;
				
			}
		}
	}
}
