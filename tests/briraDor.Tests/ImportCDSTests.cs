/*
 * Tests for the CDS import routines. Each test writes small RTF print files with Stampa and points
 * frmMain's file fields at them. It then runs the program's routines by name through
 * Programma.Call and reads back the XML files and PG1 grid items those routines fill. The tests
 * share the static fields of frmMain and the objects reached through Programma. Every test except
 * ModificaInPG1_ArrivaAiDati first calls Prepara, which points the CDS project folder at Dir and
 * empties the settings and ductility file names, so these do not carry over between tests.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using Xunit;

namespace briraDor.Tests
{
    /// <summary>import delle stampe CDS, viste della griglia PG1, impostazioni del progetto</summary>
    public class ImportCDSTests
    {
        /// <summary>
        /// One temp folder shared by all tests in this class. Stampa and Prepara both call
        /// CreateDirectory on it, which does nothing when the folder already exists.
        /// </summary>
        static readonly string Dir = Path.Combine(Path.GetTempPath(), "p8_cds");

        // stampa CDS in RTF: una riga per paragrafo, colonne separate da \tab (cio' che file_RTF_txt rende con tabulazioni)
        internal static string Stampa(string nome, params string[] righe)
        {
            // Creating the folder here lets Stampa be called before Prepara, as the tests for
            // walls and ductility do.
            Directory.CreateDirectory(Dir);
            string p = Path.Combine(Dir, nome);
            // The RTF has a one-font header, then each row with its tabs turned into "\tab " and
            // rows joined by "\par". For example "\t1\t30" becomes "\tab 1\tab 30\par". An empty
            // row gives an empty paragraph, which the sample prints use to close a section. The
            // closing "\par\n\par\n}" ends the last row and adds one blank paragraph.
            File.WriteAllText(p, "{\\rtf1\\ansi\\deff0{\\fonttbl{\\f0 Arial;}}\n"
                + string.Join("\\par\n", righe.Select(r => r.Replace("\t", "\\tab "))) + "\\par\n\\par\n}");
            return p;
        }

        /// <summary>
        /// Loads the XML file whose path is held in the field named campo. Backslashes become
        /// forward slashes, so a path built with Windows separators also opens where the separator
        /// is '/'.
        /// </summary>
        static XmlDocument Xml(string campo)
        {
            var d = new XmlDocument();
            d.Load(Programma.Get<string>(campo).Replace('\\', '/'));
            return d;
        }

        /// <summary>
        /// Uses the node's Value for attributes and text nodes. It falls back to InnerText for
        /// elements, whose Value is null. A missing node gives null, so Assert.Equal shows null
        /// rather than throwing.
        /// </summary>
        static string Val(XmlDocument d, string xpath) => d.SelectSingleNode(xpath)?.Value ?? d.SelectSingleNode(xpath)?.InnerText;

        /// <summary>
        /// Looked up again on every use, so each assertion reads the grid as it is at that moment.
        /// </summary>
        static AxXtremePropertyGrid.AxPropertyGrid PG1 => Programma.Get<AxXtremePropertyGrid.AxPropertyGrid>("PG1");

        static void Prepara()
        {
            var m = Programma.Main;
            Directory.CreateDirectory(Dir);
            // Import results and project files are written under the CDS project folder, here the
            // shared temp folder.
            frmMain.DirPrjCDS = Dir;
            // Empty names for the shear-wall and ductility prints, so a file set by an earlier
            // test is not read again.
            frmMain.fileCDS_setti = "";
            frmMain.fileCDS_Dutt_ca = "";
            // Analysis type back to 0, the value ModificaInPG1_ArrivaAiDati changes to 2.
            frmMain.Progetto.Calcolo_TipoAnalisi = 0;
        }

        [Fact]
        public void Input_SezioniCombinazioniDatiGenerali()
        {
            Prepara();
            // One print holding general data, seismic and wind parameters, a section archive with
            // three rectangular sections, and three SLU load combinations across three columns.
            frmMain.fileCDS_input = Stampa("STAMPA1.rtf",
                "DATI GENERALI DI STRUTTURA",
                "D A T I    G E N E R A L I    D I    S T R U T T U R A",
                "\tMassima dimensione dir. X (m)\t24,50\tAltezza edificio (m)\t12,30",
                "\tMassima dimensione dir. Y (m)\t18,20\tDifferenza temperatura (C)\t15",
                "P A R A M E T R I    S I S M I C I",
                "\tVita Nominale (Anni)\t50\tClasse d' Uso\tSECONDA",
                "\tLongitudine Est (Grd)\t12,496\tLatitudine Nord (Grd)\t41,903",
                "\tCategoria Suolo\tB\tCoeff. Condiz. Topogr.\t1,00",
                "\tSistema Costruttivo Dir.1\tC.A.\tSistema Costruttivo Dir.2\tC.A.",
                "\tRegolarita' in Altezza\tSI\tRegolarita' in Pianta\tSI",
                "\tDirezione Sisma (Grd)\t0\tSisma Verticale\tASSENTE",
                "\tA Z I O N E    V E N T O",
                "\tZona\tzona 3\tAltitudine (m)\t100",
                "\tDistanza dalla costa (km)\t20\tTempo di ritorno (anni)\t50",
                "\tClasse di rugosita'\tB\tCoeff. topografico\t1,00",
                "\tCoeff. dinamico\t1,00\tCoeff. di attrito\t0,02",
                "\tVelocita' di riferimento (m/s)\t27\tPressione cinetica (daN/mq)\t45,6",
                "\tCategoria di esposizione\tIII",
                "\tClasse aperture\tparete con aperture di superficie", "\tnon minore di 1/3", "\tdi quella totale",
                "",
                "ARCHIVIO SEZIONI ASTE IN C.A.O.",
                "\tTipologia RETTANGOLARE",
                "\tNum.\tBase\tAltezza\tArea",
                "\t\t(cm)\t(cm)\t(cmq)",
                "\t1\t30\t50\t1500",
                "\t2\t30\t60\t1800",
                "\t3\t40\t40\t1600",
                "",
                "COMBINAZIONI CARICHI S.L.U.",
                "Cmb\tDESCRIZIONI\t1\t2\t3",
                "1\tPeso Strutturale\t1,30\t1,30\t1,30",
                "2\tPermanente Portato\t1,50\t1,50\t0,00",
                "3\tVento X\t0,00\t0,90\t1,50",
                "");
            // Imports the print set as fileCDS_input. The outputs checked below are the XML in
            // fileCDSxml_Input, the general data object, the PG XML file and the grid.
            Programma.Call("file_carica_daCDS", "input", false);

            var x = Xml("fileCDSxml_Input");
            Assert.Equal(3, x.SelectNodes("INPUT/Archivio_Sezioni_CAO[@tipologia='RETTANGOLARE']/sezione").Count);
            Assert.Equal("40", Val(x, "INPUT/Archivio_Sezioni_CAO/sezione[3]/@Base"));
            // Three combination rows give num_comb 3.
            Assert.Equal("3", Val(x, "INPUT/COMBINAZIONI_CARICHI[@SL='SLU']/@num_comb"));
            // Column 3 of the "Vento X" row is 1,50, so the numbered columns become attributes
            // c1..c3.
            Assert.Equal("1,50", Val(x, "INPUT/COMBINAZIONI_CARICHI/carico[@DESCRIZIONI='Vento X']/@c3"));
            Assert.Equal("24,50", Val(x, "INPUT/DATI_GENERALI/DATI_GENERALI_STRUTTURA/Max_dim_X"));
            // The print contains a wind section, so the wind flag is 1.
            Assert.Equal(1, Programma.Get<clDatiGenerali>("DatiGenerali").vento_esiste);
            Assert.Equal(1, frmMain.Progetto.Progetto_SistemaSismoResistente);   // "C.A." nelle due direzioni
            // The same value also reaches the PG XML file, under the Dati Generali view.
            Assert.Equal("18,20", Val(Xml("fileXML_PG"), "PG/CDS_INPUT/Dati_Generali/Dati_Generali/Max_Dim_Y/@valore"));
            Assert.Equal("18,20", PG1.FindItem("Max. Dim. dir Y").Value);           // la vista Dati Generali dopo l'import
            // The grid shows the path of the print that was imported.
            Assert.Equal(frmMain.fileCDS_input, PG1.FindItem("File Stampa CDS Input").Value);

            // vento: classe delle aperture (B) come le altre scelte numerate da 1
            Assert.Equal("B", Val(x, "INPUT/DATI_GENERALI/DATI_CALCOLO_VENTO/Classe_aperture"));
            // Fills PG1 with the wind view.
            Programma.Call("PG1_compila", "DatiInpuVento");
            var aperture = PG1.FindItem("classe aperture");
            // Constraints are read with indexes 1..Count. The test finds the one whose Data equals
            // the item's value and checks that its caption is the letter B.
            Assert.Equal("B", Enumerable.Range(1, aperture.Constraints.Count).Select(i => aperture.Constraints[i]).Single(c => c.Data.Equals(aperture.Value)).Caption);
        }

        [Fact]
        public void Output_BaricentriVerificheAsteDuttilita_VistaRisultati()
        {
            Prepara();
            // Ductility print with two rows. It is read during the "output" import, and its rows
            // appear under DUTTILITA_CA.
            frmMain.fileCDS_Dutt_ca = Stampa("STAMPA9.rtf", "VERIFICHE DUTTILITA'", "\t1\tP1\t2,5", "\t2\tP2\t0,8", "");
            // Output print with four sections: centres of mass at three storeys, SLU pillar
            // checks, relative seismic drifts and vibration modes. In the pillar section each
            // pillar's block ends with a row marked "ver." or "NOVER.". Of the two blocks, the
            // second ends "NOVER.".
            frmMain.fileCDS_output = Stampa("STAMPA2.rtf",
                "\tBARICENTRI MASSE E RIGIDEZZE",
                "\tQUOTA\tPESO\tXG\tYG",
                "\t(m)\t(t)\t(m)\t(m)",
                "\t3,00\t120,5\t10,2\t8,1",
                "\t6,00\t118,0\t10,3\t8,0",
                "\t9,00\t95,4\t10,1\t8,2",
                "",
                "STAMPA PROGETTO S.L.U. PILASTRI\t",
                "\tintestazione 1", "\tintestazione 2", "\tintestazione 3", "\tintestazione 4",
                "\t1\t0,00\t1\t1\t1\t1,20\t10\t15",
                "\t2\t3,00\t2\t30\t1\t1,10\t12\t18",
                "\tver.\t\t3\t50\t1\t1,00\t11\t16",
                "\t2\t3,00\t1\t2\t1\t1,20\t10\t15",
                "\t3\t6,00\t2\t30\t1\t1,10\t12\t18",
                "\tNOVER.\t\t3\t50\t1\t1,00\t11\t16",
                "", "",
                "\tSPOSTAMENTI SISMICI RELATIVI", "\tintestazione", "\th1", "\th2", "\th3",
                "1\t0,00\t3,00\t1\t2\t1\t0,50\t1,00\t2\t0,80\t0,67\tNON VERIFICATO",   // SLD 0,50 <= 1,00; SLO 0,80 > 0,67
                "",
                "PULSAZIONI E MODI DI VIBRAZIONE", "Modo\tPulsaz.", "h1", "1\t10,5\t0,60\t5\t0,12\t0,15\t0,30\t0,31\t0,40\t0,41",
                "");
            Programma.Call("file_carica_daCDS", "output", false);

            var x = Xml("fileCDSxml_output");
            // Three storey rows give three piano nodes. Each storey's values become attributes
            // keyed by column heading.
            Assert.Equal(3, x.SelectNodes("ROOT/VERIFICHE/BARICENTRI_MASSE_E_RIGIDEZZE/piano").Count);
            Assert.Equal("118,0", Val(x, "ROOT/VERIFICHE/BARICENTRI_MASSE_E_RIGIDEZZE/piano[@QUOTA='6,00']/@PESO"));
            // Two pillar blocks give numTot 2.
            Assert.Equal("2", Val(x, "ROOT/VERIFICHE/VERIFICA_ASTE[@SL='SLU' and @elementi='PILASTRI']/@numTot"));
            // One failed pillar is enough for the whole group to be NON VERIFICA.
            Assert.Equal("NON VERIFICA", Val(x, "ROOT/VERIFICHE/VERIFICA_ASTE/@verifica"));
            // Both ductility rows are kept.
            Assert.Equal(2, x.SelectNodes("ROOT/DUTTILITA_CA/riga").Count);
            Assert.Equal("VERIFICATO", Val(x, "ROOT/VERIFICHE/SPOSTAMENTI_RELATIVI/@SLD"));
            Assert.Equal("NON VERIFICATO", Val(x, "ROOT/VERIFICHE/SPOSTAMENTI_RELATIVI/@SLO"));
            Assert.Equal(new[] { "SLO|", "SLD|", "SLV|", "SLC|" }, Programma.Get<clDatiGenerali>("DatiGenerali").Stati_Limite);   // spettri presenti nei modi

            // Fills PG1 with the output view, which reports failures as count over total.
            Programma.Call("PG1_compila", "CDS_OUTPUT");
            // One "NOVER." block out of two gives "1 su 2".
            Assert.Equal("NON VERIFICA (1 su 2)", PG1.FindItem("Ver. PILASTRI (SLU)").Value);
        }

        [Fact]
        public void MuriATaglio_LeggeIlFileSetti_EsitoPerStatoLimite()
        {
            Prepara();
            // Resets the output XML to an empty VERIFICHE node before the shear-wall import writes
            // into it.
            File.WriteAllText(Programma.Get<string>("fileCDSxml_output").Replace('\\', '/'), "<ROOT><VERIFICHE/></ROOT>");
            // Elements 5 and 7 at SLV each have a "NO" row. Element 5 at SLD has only "SI" rows.
            frmMain.fileCDS_setti = Stampa("STAMPA7.rtf",
                "VERIFICA S.L.V. - ELEMENTO Nro: 5 - GR. QUOTE: 1/2 - MEGA-ELEMENTO AZIONI", "", "\tNUM\tINCIDENZA\tVERIFICA", "\t---",
                "\t1\t0,20\tSI", "\t2\t1,30\tNO", "",
                "VERIFICA S.L.V. - ELEMENTO Nro: 7 - GR. QUOTE: 2/3 - MEGA-ELEMENTO AZIONI", "", "\tNUM\tINCIDENZA\tVERIFICA", "\t---",
                "\t1\t1,40\tNO", "",
                "VERIFICA S.L.D. - ELEMENTO Nro: 5 - GR. QUOTE: 1/2 - MEGA-ELEMENTO AZIONI", "", "\tNUM\tINCIDENZA\tVERIFICA", "\t---",
                "\t1\t0,20\tSI", "\t2\t0,30\tSI", "");
            Programma.Call("file_carica_daCDS", "murtag", false);
            Programma.Call("file_carica_daCDS", "murtag", false);   // rilettura: i risultati sostituiscono i precedenti

            var x = Xml("fileCDSxml_output");
            // After two reads there is still one group per limit state, SLV and SLD.
            Assert.Equal(2, x.SelectNodes("ROOT/VERIFICHE/VERIFICA_MurTag").Count);
            // Only one shear-wall node in the PG file after the second read.
            Assert.Single(Xml("fileXML_PG").SelectNodes("PG/CDS_OUTPUT/VERIFICHE/Verifiche_MurTag").Cast<XmlNode>());
            // Elements 5 and 7 give 2 walls at SLV.
            Assert.Equal("2", Val(x, "ROOT/VERIFICHE/VERIFICA_MurTag[@SL='SLV']/@num_muri_tot"));
            Assert.Equal("1/2", Val(x, "ROOT/VERIFICHE/VERIFICA_MurTag[@SL='SLV']/murtag[@elemento='5']/@gr_quote"));
            Assert.Equal("NON VERIFICA", Val(x, "ROOT/VERIFICHE/VERIFICA_MurTag[@SL='SLV']/@verifica"));   // nessun muro verificato
            // Every SLD row says "SI", so that group passes.
            Assert.Equal("VERIFICA", Val(x, "ROOT/VERIFICHE/VERIFICA_MurTag[@SL='SLD']/@verifica"));
            // The PG summary follows the failing SLV group.
            Assert.Equal("NON VERIFICA", Val(Xml("fileXML_PG"), "PG/CDS_OUTPUT/VERIFICHE/Verifiche_MurTag/@valore"));
        }

        [Fact]
        public void Murature_MaschiMurari_VistaMinimi_FileDiAltroTipoSenzaDati()
        {
            Prepara();
            // Three masonry piers at quota 1, plus one orthogonal-seismic frame 2 with a section
            // at quota 1,50.
            frmMain.fileCDS_murature = Stampa("STAMPA6.rtf",
                "VERIFICA SISMICA GLOBALE MASCHI MURARI - QUOTA N.ro: 1",
                "VERIFICA GLOBALE MASCHI MURARI",
                "\tIDENTIFICAZIONE\tasta\tCollasso",
                "\t\t(t)\t(t)",
                "\t12\tTaglio\t3\t1,85\t40\t12\t30\t-20\t6\t10\t0",
                "\t13\tPressoflessione\t2\t0,92\t38\t11\t28\t-22\t7\t12\t0",
                "\t14\tTaglio\t1\t2,10\t41\t13\t31\t-18\t5\t9\t0",
                "",
                "VERIFICA SISMA ORTOGONALE - TELAIO MURATURA: 2", "\tSezione\tQuota", "\th1", "\th2",
                "\t7\t1,50\t0\t4\t0,3\t1\t2,0\t15\t4,0\t16\t1\t0,8\t15\t0,5\t1,0\tver.",
                "");
            Programma.Call("file_carica_daCDS", "murature", false);

            var x = Xml("fileCDSxml_murature");
            Assert.Equal(3, x.SelectNodes("MURATURE/VERIFICA_SISMICA_SLU_aste/muro").Count);
            // Each pier records the quota number from its section heading.
            Assert.Equal("1", Val(x, "MURATURE/VERIFICA_SISMICA_SLU_aste/muro[numero='13']/quota"));
            // The MINIMI summary counts 1 failing pier out of 3.
            Assert.Equal("1 su 3", Val(x, "MURATURE/MINIMI/VERIFICA_SISMICA_SLU_aste/num_muri_NO_VER"));
            Assert.Equal("7", Val(x, "MURATURE/VERIFICA_SISMA_ORTOGONALE_shell/telaio[@numero='2']/sezione[quota='1,50']/numero"));
            // The grid is filled by the import itself; no PG1_compila call comes before this
            // check.
            Assert.StartsWith("NON Ver.", (string)PG1.FindItem("Ver. Sism. Globali SLU aste").Value);

            // A file holding only load combinations, read as masonry. The re-import leaves no
            // piers and marks the summary as absent, so the earlier piers are not kept.
            frmMain.fileCDS_murature = Stampa("altro.rtf", "COMBINAZIONI CARICHI S.L.U.", "Cmb\tDESCRIZIONI\t1", "1\tPeso\t1,30", "");
            Programma.Call("file_carica_daCDS", "murature", false);
            x = Xml("fileCDSxml_murature");
            Assert.Empty(x.SelectNodes("MURATURE/VERIFICA_SISMICA_SLU_aste/muro").Cast<XmlNode>());
            Assert.Equal("no", Val(x, "MURATURE/MINIMI/VERIFICA_SISMICA_SLU_aste/@esiste"));
        }

        [Fact]
        public void Pushover_DatiGeneraliEPerPushover_VistaRisultati()
        {
            Prepara();
            // Second pushover block, appended after the first. Its PGAc/PGAd of 0,950 is lower
            // than the first block's 1,120.
            string[] po2 = {
                "RISULTATI GENERALI PUSH-OVER",
                "\tPUSH-OVER N.ro\t2\tTipo\tModale",
                "\tAngolo Ingr. Sisma\t90\tFattore struttura\t2,80",
                "Stato Limite di Salvaguardia della Vita",
                "\tintestazione",
                "\tPGA/g\t0,180\tPGAc/PGAd\t0,950",
                "" };
            // Only the first block is preceded by the general options such as mechanisms and
            // P-Delta.
            frmMain.fileCDS_outputPO = Stampa("STAMPA8.rtf", new[] {
                "RISULTATI GENERALI PUSH-OVER",
                "\tDATI GENERALI",
                "\t- Analisi con meccanismi\tSI",
                "\tmodalita' di collasso considerata per il nodo in CLS\tDUTTILE",
                "\t- Collasso a taglio considerato su le aste in CLS\tSI",
                "\t- Collasso per ripresa di getto\tNO",
                "\t- Effetti P-Delta\tSI",
                "\tPUSH-OVER N.ro\t1\tTipo\tUniforme",
                "\tAngolo Ingr. Sisma\t0\tFattore struttura\t3,10",
                "Stato Limite di Salvaguardia della Vita",
                "\tintestazione",
                "\tPGA/g\t0,250\tPGAc/PGAd\t1,120",
                "" }.Concat(po2).ToArray());
            Programma.Call("file_carica_daCDS", "outputPO", false);

            var x = Xml("fileCDSxml_RisPO");
            Assert.Equal("SI", Val(x, "OUTPUT_PO/DatiPushOver/meccanismi"));
            // One PUSHOVER node per "PUSH-OVER N.ro" block.
            Assert.Equal(2, x.SelectNodes("OUTPUT_PO/RisultatiGeneraliPO/PUSHOVER").Count);
            Assert.Equal("0,950", Val(x, "OUTPUT_PO/RisultatiGeneraliPO/PUSHOVER[numero='2']/SLV/Pga_Pga"));
            Assert.Equal("Modale", Val(x, "OUTPUT_PO/RisultatiGeneraliPO/PUSHOVER[numero='2']/tipo"));
            // The grid shows each pushover's SLV PGAc/PGAd ratio.
            Assert.Equal("0,950", PG1.FindItem("Pushover n.2").Value);               // vista Risultati pushover dopo l'import
            // The minimum ratio is pushover 2's 0,950, below 1,120.
            Assert.Equal("2", PG1.FindItem("num PO Isic. minimo").Value);
        }

        [Fact]
        public void Frequenze_LeggeIlFileConvertito()
        {
            Prepara();
            frmMain.fileCDS_frequenze = Stampa("frequenze.rtf",
                "\tFREQUENZE E MASSE ECCITATE", "\tintestazione 0", "\tintestazione 1", "\tintestazione 2",
                "\tMassa Eccitata\t350,2\t92,5\t340,1\t89,9",
                "\tMassa Totale\t378,6\t\t378,6",
                "\tintestazione 3", "\tintestazione 4",
                "\t1\t12,5\t0,503\t5\t0,12\t0,08\t0,25\t0,24\t0,00\t0,31\t210,0\t55,4\t5,1\t1,3",
                "\t2\t14,1\t0,446\t5\t0,13\t0,09\t0,26\t0,25\t0,00\t0,32\t120,2\t31,7\t300,0\t79,2",
                "");
            // Takes no arguments; it reads the print named by fileCDS_frequenze.
            Programma.Call("file_carica_dati_frequenze");

            var x = Xml("fileCDSxml_frequenze");
            // First value of the "Massa Eccitata" row.
            Assert.Equal("350,2", Val(x, "DatiFrequenze/FREQUENZE_E_MASSE_ECCITATE/@MeccX"));
            // "Massa Totale" has an empty column between its two values, and the second, 378,6, is
            // taken for Y.
            Assert.Equal("378,6", Val(x, "DatiFrequenze/FREQUENZE_E_MASSE_ECCITATE/@MtotY"));
            // Mode 2's third column, 0,446, is stored as its period.
            Assert.Equal("0,446", Val(x, "DatiFrequenze/FREQUENZE_E_MASSE_ECCITATE/frequenza[numero='2']/periodo"));
        }

        [Fact]
        public void CDG_PortanzaGlobale_VistaVerifiche()
        {
            Prepara();
            // Three combinations: SLU with 3,20 OK, SLV with an empty multiplier OK, and SLV with
            // 0,85 NO.
            frmMain.fileCDG = Stampa("STAMPA19.rtf",
                "PORTANZA GLOBALE - MOLTIPLICATORI DI COLLASSO", "\tintestazione 1", "\tintestazione 2", "\tintestazione 3",
                "1\tSLU\t0\t0\t0\t0\t0\t0\t0\t3,20\tOK",
                "2\tSLV\t0\t0\t0\t0\t0\t0\t0\t\tOK",
                "3\tSLV\t0\t0\t0\t0\t0\t0\t0\t0,85\tNO",
                "");
            Programma.Call("file_carica_daCDS", "cdg", false);

            var x = Xml("fileCDGxml");
            // One "NO" row makes the global bearing check fail.
            Assert.Equal("NON VERIF.", Val(x, "CDG/Dati_Generali/PORTANZA_GLOBALE/verifica"));
            // The row with an empty multiplier still counts toward the total of 3.
            Assert.Equal("3", Val(x, "CDG/Dati_Generali/PORTANZA_GLOBALE/ncomb_tot"));
            // The minimum is 0,85. It is below 3,20, and the empty cell does not take its place.
            Assert.Equal("0,85", Val(x, "CDG/Dati_Generali/PORTANZA_GLOBALE/moltipl_min"));
            Assert.Equal("NON VERIF.", Val(Xml("fileXML_PG"), "PG/CDG/VERIFICHE/PORTANZA_GLOBALE/@valore"));

            Programma.Call("PG1_compila", "CDG");
            Assert.Equal("NON VERIF.", PG1.FindItem("Verif. Portanza Globale").Value);
            // One failing combination out of three.
            Assert.Equal("1 su 3 totali", PG1.FindItem("num. comb. Non Ver.").Value);
        }

        // una modifica nella griglia (selezione della voce, valore confermato) arriva al dato mostrato e alla vista seguente
        [Fact]
        public void ModificaInPG1_ArrivaAiDati()
        {
            var m = Programma.Main;
            var dg = Programma.Get<clDatiGenerali>("DatiGenerali");
            var grid = PG1;
            // The grid's non-public Edit and Commit methods are fetched by reflection, to act as a
            // user selecting an item and confirming a value.
            MethodInfo edit = grid.GetType().GetMethod("Edit", BindingFlags.Instance | BindingFlags.NonPublic);
            MethodInfo commit = grid.GetType().GetMethod("Commit", BindingFlags.Instance | BindingFlags.NonPublic);
            // Selects the item by caption, then commits the value, in that order.
            void Modifica(string voce, object valore)
            {
                edit.Invoke(grid, new object[] { grid.FindItem(voce) });
                commit.Invoke(grid, new[] { valore });
            }

            Programma.Call("PG1_compila", "DatiInpuVento");
            // Passed as text formatted with the current culture, while the two items below get
            // numbers.
            Modifica("coeff. topografico", (1.2).ToString());
            Modifica("categ. esposizione", 3);
            Modifica("zona geografica", 4);
            // The committed text ends up as the number 1.2 in the general data.
            Assert.Equal(1.2, dg.vento_ct);
            Assert.Equal(3, dg.vento_categoria_esposizione);
            Assert.Equal(4, dg.vento_zona);
            // Set directly on the data, not through the grid. The next fill of the view must show
            // it.
            dg.vento_velocita_rif_vb = 25;
            // Refilling the view keeps the committed values and recomputes the derived reference
            // pressure.
            Programma.Call("PG1_compila", "DatiInpuVento");
            Assert.Equal(1.2, grid.FindItem("coeff. topografico").Value);
            // With vb 25 this is 0.5 × 1.25 × 625 = 390.625.
            Assert.Equal(0.5 * 1.25 * 25 * 25, grid.FindItem("pressione di riferim").Value);   // qb = 1/2 rho vb^2

            // Switching to the project calculation view, whose analysis type item writes to
            // frmMain.Progetto.
            Programma.Call("PG1_compila_Progetto_ParametriCalcolo");
            Modifica("Tipo di analisi svolta", 2);
            Assert.Equal(2, frmMain.Progetto.Calcolo_TipoAnalisi);
        }

        // impostazioni progetto: cio' che frmSettings1 scrive e' letto da leggi_dati_setting e guida relazioni_genera
        [Fact]
        public void Impostazioni_SalvaLeggiGenera()
        {
            Prepara();
            // Saves project data with an empty short description, so the form's "Scuola media" is
            // a change that salva must persist.
            frmMain.Progetto.descrizione_sintetica = "";
            Programma.Call("salva_Xml_DatiProgetto");
            var f = new frmSettings1 { level = 3 };
            f.txtDescrizioneSintetica.Text = "Scuola media";
            f.cboProgettoTipo.SelectedIndex = 4;
            f.txtMiglioramento.Text = "0,8";
            f.chkGenera_RTI.Checked = false;
            f.chkGenera_RM.Checked = true;
            f.chkGenera_R8.Checked = false;
            f.txtTitolo_RM.Text = "MATERIALI DELLA SCUOLA";
            // Picks RM as the relation to print, with RM page and margin values below.
            f.cboStampaRelazione.SelectedItem = "RM";
            f.txtNpagIn.Text = "3";
            f.txtMargineT.Text = "25";
            f.cboFormato.SelectedIndex = 1;
            // salva reports success and applies the chosen format at once, before
            // leggi_dati_setting runs.
            Assert.True(f.salva());
            Assert.Equal(1, frmMain.StampaSetting_Gen.formato);
            // Reads the saved settings back into frmMain's objects.
            Programma.Call("leggi_dati_setting");

            Assert.Equal("Scuola media", frmMain.Progetto.descrizione_sintetica);
            Assert.Equal(4, frmMain.Progetto.Progetto_Tipo);
            // The text "0,8" comes back as the number 0.8.
            Assert.Equal(0.8, frmMain.Progetto.Progetto_LimiteMiglioramento);
            Assert.False(frmMain.RTI.genera);
            Assert.True(frmMain.RM.genera);
            Assert.Equal("MATERIALI DELLA SCUOLA", frmMain.RM.titolo);
            Assert.Equal(3, frmMain.RM.stampa_num_pagin);
            // The top margin entered in the form is the first entry of stampa_margini.
            Assert.Equal(25, frmMain.RM.stampa_margini[0]);

            // With R8 not enabled, generating it must not add it to the list.
            frmMain.Relazioni.RemoveAll(r => r.nome == "R8");
            Programma.Call("relazioni_genera", "R8", false);
            Assert.DoesNotContain(frmMain.Relazioni, r => r.nome == "R8");
            // A new form loads the saved settings, so the R8 box is still unchecked.
            f = new frmSettings1();
            Assert.False(f.chkGenera_R8.Checked);
            f.chkGenera_R8.Checked = true;
            f.txtTitolo_R8.Text = "STRUTTURA ESISTENTE";
            // After R8 is enabled and given a title, generation adds it with that title.
            f.salva();
            Programma.Call("relazioni_genera", "R8", false);
            Assert.Equal("STRUTTURA ESISTENTE", frmMain.Relazioni.Single(r => r.nome == "R8").titolo);
        }
    }
}
