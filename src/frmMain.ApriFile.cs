/*
 * Sorts project images by matching their file names against fixed substrings, setting nome, tipo
 * and titolo. It also sets up and shows the form's shared open-file and folder dialogs. The
 * classifier reads Progetto.Immagini to find an image that already holds a reserved name, and may
 * rename it after asking the user. file_apri shows its dialog without returning anything, so its
 * caller reads openFileDialog1.FileName afterwards. The other two helpers return the chosen path
 * directly.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace briraDor
{
    public partial class frmMain : Form
    {

        #region _____________________________________


        /// <summary>
        /// Checks run one after another with no else, so when a name matches several patterns the
        /// last matching check sets tipo. For example, "VERIF.FLESSIONE MOMENTO" first gets
        /// "verifica muratura" from the flexure check, then "sollecitazioni" from the MOMENTO
        /// check. The image's fields are changed in place.
        /// </summary>
        void file_verifica_img_primarie(clImg img)
        {
            clImg aux_img = new clImg();
            DialogResult r;
            string msg;

            // Exact and case-sensitive: only this precise name takes the capacity-curve role.
            if (img.filename == "CURVECAPACITAEMF.WMF")
            {
                // Excluding the same full path keeps a second check on the same image from
                // prompting about itself.
                aux_img = Progetto.Immagini.Find(m => m.nome == "CURVECAPACITA" && m.fullfilename != img.fullfilename);
                if (aux_img != null)
                {
                    msg = "ESiste già un file immagine delle curve di capacità : \n ";
                    msg = msg + aux_img.fullfilename + " \n\n";
                    msg = msg + "Vuoi sostituirlo con il nuovo file?";
                    r = MessageBox.Show(msg, "warning", MessageBoxButtons.YesNo);
                    if (r == DialogResult.Yes)
                    {
                        // Renaming the old image to "aux" frees the reserved name so only the new
                        // image holds it. If the user answers No, neither image is renamed here.
                        aux_img.nome = "aux";
                        img.nome = "CURVECAPACITA";
                        img.titolo = "CURVE DI CAPACITA";
                    }
                }
                else
                {
                    {
                        img.nome = "CURVECAPACITA";
                        img.titolo = "CURVE DI CAPACITA";
                    }
                }
            }
            // Ignores case and spaces, so "Modello 3D.png" becomes "modello3d.png" and matches.
            if (img.filename.ToLower().Replace(" ", "").Contains("modello3d"))
            {
                aux_img = Progetto.Immagini.Find(m => m.nome == "prospettiva" && m.fullfilename != img.fullfilename);
                if (aux_img != null)
                {
                    msg = "Esiste già un file immagine del modello 3D : \n ";
                    msg = msg + aux_img.fullfilename + " \n\n";
                    msg = msg + "Vuoi sostituirlo con il nuovo file?";
                    r = MessageBox.Show(msg, "warning", MessageBoxButtons.YesNo);
                    if (r == DialogResult.Yes)
                    {
                        // Only the old image's nome changes; its tipo and titolo stay as they
                        // were.
                        aux_img.nome = "prosp3D";
                        img.nome = "prospettiva";
                        img.tipo = "prospettiva";
                        img.titolo = "modello 3D";

                    }
                }
                else
                {
                    {
                        img.nome = "prospettiva";
                        img.tipo = "prospettiva";
                        img.titolo = "modello 3D";
                    }
                }
            }

            // A file named exactly prospettiva.bmp takes the perspective role with no prompt, even
            // if another image already has it.
            if (img.filename == "prospettiva.bmp")
            {
                aux_img = Progetto.Immagini.Find(m => m.nome == "prospettiva");
                if (true)
                {
                    img.nome = "prospettiva";
                    img.tipo = "prospettiva";
                    img.titolo = "modello 3D";
                }
            }

            // These upper-cased substring tests make the match ignore the case of the file name.
            if (img.filename.ToUpper().Contains("COEFFICIENTE DI SICUREZZA")) img.tipo = "verifica muratura";
            if (img.filename.ToUpper().Contains("VERIF.SISMA ORTOGONALE")) img.tipo = "verifica muratura";
            if (img.filename.ToUpper().Contains("VERIF.PRESSOFLESSIONE")) img.tipo = "verifica muratura";
            if (img.filename.ToUpper().Contains("VERIF.FLESSIONE")) img.tipo = "verifica muratura";
            if (img.filename.ToUpper().Contains("TIPO DI COLLASSO")) img.tipo = "verifica muratura";
            // Any case of "spettro" matches, and the display title is set as well.
            if (img.filename.ToUpper().ToLower().Contains("spettro"))
            {
                img.tipo = "spettro";
                img.titolo = "Spettro elastico e di progetto";
            }

            // Any name mentioning stresses, shear, axial force or moment is grouped under
            // "sollecitazioni".
            if (img.filename.ToUpper().Contains("TENS.")) img.tipo = "sollecitazioni";
            if (img.filename.ToUpper().Contains("TAGLIO")) img.tipo = "sollecitazioni";
            if (img.filename.ToUpper().Contains("SFORZO NORMALE")) img.tipo = "sollecitazioni";
            if (img.filename.ToUpper().Contains("MOMENTO")) img.tipo = "sollecitazioni";


            if (img.filename.ToUpper().ToUpper().Contains("SPOSTAMENTI RELATIVI")) img.tipo = "verifica spostamenti relativi";

            if (img.filename.ToUpper().Contains("VERIFICA ASTE")) img.tipo = "verifica struttura";
            if (img.filename.ToUpper().Contains("AREA FERRI")) img.tipo = "verifica struttura";
            // Also replaces the title, unlike the other structure checks.
            if (img.filename.ToUpper().Contains("SHELL NON VERIFICATI"))
            {
                img.tipo = "verifica struttura";
                img.titolo = "VERIFICA SHELLS";
            }
            if (img.filename.ToUpper().Contains("CLASSE SEZIONE")) img.tipo = "verifica struttura";
            if (img.filename.ToUpper().Contains("COE.INSTAB.")) img.tipo = "verifica struttura";
            if (img.filename.ToUpper().Contains("COEFF. PRESSO-FLESSIONE")) img.tipo = "verifica struttura";
            if (img.filename.ToUpper().Contains("SNELLEZZA ASTE")) img.tipo = "verifica struttura";
            if (img.filename.ToUpper().Contains("VERIF.SPOST.SLE")) img.tipo = "verifica struttura";


            // Foundation-result names, listed in several spellings, all map to the same tipo.
            if (img.filename.ToUpper().Contains("SPOSTZSPOSTEL")) img.tipo = "verifica fondazione";
            if (img.filename.ToUpper().Contains("SPOSTAMENTI Z")) img.tipo = "verifica fondazione";
            if (img.filename.ToUpper().Contains("CEDIMENTI")) img.tipo = "verifica fondazione";
            if (img.filename.ToUpper().Contains("PRESS.TERR.")) img.tipo = "verifica fondazione";
            if (img.filename.ToUpper().Contains("PRESSIONE TERRENO")) img.tipo = "verifica fondazione";

            if (img.filename.ToUpper().Contains("TENSIONI SUL TERRENO")) img.tipo = "verifica fondazione";
            if (img.filename.ToUpper().Contains("TENSIONI TERRENO")) img.tipo = "verifica fondazione";
            if (img.filename.ToUpper().Contains("CARICO LIMITE")) img.tipo = "verifica fondazione";

            if (img.filename.ToUpper().Contains("COEFF. DI SICUREZZA DRENATE")) img.tipo = "verifica fondazione";
            if (img.filename.ToUpper().Contains("COEFF. DI SICUREZZA CONDIZ. DRENATE")) img.tipo = "verifica fondazione";



            // Lower-cases the name, so this gives the same result as the earlier upper-case test
            // for relative displacements.
            if (img.filename.ToLower().Contains("spostamenti relativi")) img.tipo = "verifica spostamenti relativi";
            // Case-sensitive: only an upper-case "SPOSTAMENTI ASTE" in the name matches.
            if (img.filename.Contains("SPOSTAMENTI ASTE")) img.tipo = "deformata";

            // Either condition is enough, and the StartsWith test ignores case.
            if ((img.filename.Contains("CURVA DI")) || (img.filename.ToLower().StartsWith("push")))
                img.tipo = "curva di capacità pushover";
            // Runs after the previous check, so a name matching both gets the plural "curve" tipo.
            // This includes CURVECAPACITAEMF.WMF.
            if ((img.filename.Contains("CURVECAPACITA")))
                img.tipo = "curve di capacità pushover";

            // Only names beginning with this phrase, in any case, match.
            if (img.filename.ToLower().StartsWith("impegno plastico")) img.tipo = "deformata pushover";
            if (img.filename.ToUpper().Contains("MODI COLLASSO PUSH")) img.tipo = "modi di collasso push";



        }


        /// <summary>
        /// The generic filter comes from the extension: tipo "pdf" gives "PDF (*.pdf)|*.pdf" and
        /// the title "apri PDF". The checks below replace that filter for specific kinds of file.
        /// </summary>
        void file_apri(string tipo, string IniDir)
        {
            string aux;
            string dialogTitle;
            aux = tipo.ToUpper() + " (*." + tipo + ")|*." + tipo;
            dialogTitle = "apri " + tipo.ToUpper();
            if (tipo == "immagine")
            {
                aux = "immagini(*.bmp;*.jpeg;*.jpg;*.png;*.gif)|*.bmp;*.jpeg;*.jpg;*.png;*.gif";
            }
            if (tipo == "rtf")
            {
                aux = "testo (*.rtf)|*.rtf";
            }

            // Tested last, so the project extension's filter and title override anything set
            // above.
            if (tipo == KipExtension)
            {
                aux = "Progetto Relazioni (*." + KipExtension + ")|*." + KipExtension;
                dialogTitle = "apri progetto relazioni";
            }

            openFileDialog1.DefaultExt = tipo;
            // Clearing FileName stops a path from an earlier use of the shared dialog from showing
            // as the default.
            openFileDialog1.FileName = "";
            openFileDialog1.Filter = aux;
            openFileDialog1.RestoreDirectory = true;
            openFileDialog1.Title = dialogTitle;
            // An empty IniDir falls back to the application's startup folder.
            if (IniDir == "") IniDir = System.Windows.Forms.Application.StartupPath;
            openFileDialog1.InitialDirectory = IniDir;


            // The DialogResult is discarded; callers must read openFileDialog1.FileName
            // themselves.
            openFileDialog1.ShowDialog();


        }


        /// <summary>
        /// Always filters for .rtf whatever tipo is; tipo only feeds DefaultExt and the title.
        /// Returns the dialog's FileName directly.
        /// </summary>
        string file_apri_relazioniCDS(string tipo, string IniDir)
        {
            string filter = "relazioni (*.rtf)|*.rtf";
            openFileDialog1.DefaultExt = tipo;
            openFileDialog1.FileName = "";
            openFileDialog1.Filter = filter;
            openFileDialog1.RestoreDirectory = true;
            openFileDialog1.Title = "apri file relazioni CDS: " + tipo;
            if (IniDir == "") IniDir = System.Windows.Forms.Application.StartupPath;
            openFileDialog1.InitialDirectory = IniDir;


            openFileDialog1.ShowDialog();
            return openFileDialog1.FileName;
        }
        /// <summary>
        /// Falls back to DirPrjCDS when no folder is given. Returns SelectedPath no matter how the
        /// dialog was closed, so the dialog result is never checked.
        /// </summary>
        string file_apri_Dir(string tipo, string IniDir)
        {

            if (IniDir == "") IniDir = DirPrjCDS;
            folderBrowserDialog1.SelectedPath = IniDir;
            folderBrowserDialog1.Description = "Seleziona directory " + tipo;
            folderBrowserDialog1.ShowDialog();
            return folderBrowserDialog1.SelectedPath;
        }
        #endregion
    }
}
