/*
 * Builds a header document for a report by filling the Word template Testatina.doc with project
 * and report data through Word automation. The method saves the result under the temporary folder
 * and returns its path, or an empty string when there is no report, no template, or the save
 * fails. Each placeholder is replaced through a helper that does one replace-all over the whole
 * document body.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Word = Microsoft.Office.Interop.Word;

namespace briraDor
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Returns the saved path only if that file exists at the end, so callers can treat an
        /// empty string as "no header produced". The ref parameter is only read here.
        /// </summary>
        private string Relazione_crea_Testatina(ref clRelazione relazione)
        {
            // Stays empty unless the save completes; File.Exists("") is false, so every failure
            // path ends by returning "".
            string stringa_ritorno = "";

			if (relazione == null)
		   	   return "";

			/////// personalizza file "testatina.doc", ricercando se presenti le seguenti sequenze...
            string origin = DirFile_ext + "\\Testatina.doc";

            // Checking for the template here means Word is never started when there is nothing to
            // open.
            if (!File.Exists(origin))
                return "";


               // nome file destinazione
                string dest = DirTmp + "/Testatina_" + relazione.nome + ".doc";

                // sostituzioni e salvataggio
                Word.Application oWord = new Word.Application();
                // Word runs hidden so the automation opens no window for the user.
                oWord.Visible = false;

                // Missing.Value fills the optional COM arguments, which the interop signatures
                // take by ref.
                object oMissing = System.Reflection.Missing.Value;
                object oFalse = false;
                // Held as object because Open and SaveAs need ref object; the same variable is
                // later pointed at the destination path.
                object _file = origin;

                try 
                {
                    Word.Document oDoc = oWord.Documents.Open(
                        ref _file, ref oMissing, ref oMissing,
                        ref oMissing, ref oMissing, ref oMissing,
                        ref oMissing, ref oMissing, ref oMissing,
                        ref oMissing, ref oMissing, ref oMissing,
                        ref oMissing, ref oMissing, ref oMissing, ref oMissing);

                    oDoc.Activate();

                    // <pr>
                    WordFindAndReplace(ref oDoc, "<pr>", "pr");

                    // <comune>
                    WordFindAndReplace(ref oDoc, "<comune>", "comune");

                    // <descrizione progetto>
                    WordFindAndReplace(ref oDoc, "<descrizione progetto>", Progetto.descrizione_sintetica);

                    // <descrizione riferimenti normativi>
                    WordFindAndReplace(ref oDoc, "<descrizione riferimenti normativi>", "rif norm");

                    // <relazione>
                    WordFindAndReplace(ref oDoc, "<relazione>", relazione.titolo);

                    // <R>
                    WordFindAndReplace(ref oDoc, "<R>", relazione.nome.ToUpper());

                    // <committente>
                    WordFindAndReplace(ref oDoc, "<committente>", Progetto.nome_committente);

                    // <Progettista 1>
                    WordFindAndReplace(ref oDoc, "<Progettista 1>", Progetto.nome_progettista_1);

                    // <prog & dir lav arch>
                    WordFindAndReplace(ref oDoc, "<prog & dir lav arch>", Progetto.nome_progettista_2);

                    // indirizzo committente
                    WordFindAndReplace(ref oDoc, "<indirizzo comm>", "");

                    // indirizzo prog 1
                    WordFindAndReplace(ref oDoc, "<indirizzo prog 1>", "");

                    // indirizzo prog & dir lav arc
                    WordFindAndReplace(ref oDoc, "<indirizzo prog e dirlav arch>", "");

                    // indirizzo prog & dir lav str
                    WordFindAndReplace(ref oDoc, "<indirizzo prog e dirlav str>", "");


                    // salvataggio file con nuovo nome
                    _file = dest;
                    // Writes to dest instead of the template, so the template keeps its
                    // placeholders; oFalse in the fifth position is AddToRecentFiles.
                    oDoc.SaveAs(ref _file, ref oMissing, ref oMissing,
                            ref oMissing, ref oFalse, ref oMissing, ref oMissing,
                            ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                            ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing);


                    // chiusura word
                    oDoc.Close(ref oMissing, ref oMissing, ref oMissing);
                    oWord.Quit(ref oMissing, ref oMissing, ref oMissing);

                    // Set only after save and close succeed, so an exception on any earlier step
                    // leaves the result empty.
                    stringa_ritorno = dest;
                }
                catch (Exception e)
                {
                    // The exception is only reported to the user; the method still goes on to the
                    // existence check and returns "".
                    MessageBox.Show("Impossibile caricare il file della testatina.\n " + e.Message);
                }

                if (!File.Exists(stringa_ritorno))
                    return "";
                else
                    return stringa_ritorno;
            
        }


        /// <summary>
        /// Replaces every literal, case-insensitive occurrence of findText in the document body,
        /// for example "&lt;R&gt;" with the upper-cased report name "A1".
        /// </summary>
        private void WordFindAndReplace(ref Word.Document oDoc, object findText, object replaceText)
        {
            object matchCase = false;
            object matchWholeWord = false;
            object matchWildCards = false;
            object matchSoundsLike = false;
            object matchAllWordForms = false;
            object forward = true;
            object wrap = Word.WdFindWrap.wdFindContinue;
            object format = false;
            object replace = Word.WdReplace.wdReplaceAll;

            format = true;


            // With replace-all and wrap continue, one call covers the whole content wherever the
            // search starts; wildcards are off, so the angle brackets are matched as plain
            // characters.
            bool result = oDoc.Content.Find.ExecuteOld(ref findText, ref matchCase, ref matchWholeWord, ref matchWildCards, ref matchSoundsLike,
                                ref matchAllWordForms, ref forward, ref wrap, ref format, ref replaceText, ref replace);
        }

    }
}
