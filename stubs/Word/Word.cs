// Stands in for Microsoft Word through Microsoft.Office.Interop.Word: a document is its text;
// Open reads the file, Find/Replace works on that text, SaveAs writes it.
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Word
{
    public enum WdFindWrap { wdFindContinue = 1 }
    public enum WdReplace { wdReplaceAll = 2 }

    public class Application
    {
        public bool Visible { get; set; }
        // the stand-in's own version, not that of an installed Word
        public string Version { get { return "16.0"; } }
        public Documents Documents { get; } = new Documents();

        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument) { }
    }

    public class Documents
    {
        public Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
            ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
            ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible,
            ref object OpenAndRepair, ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform)
        {
            return new Document(File.ReadAllText((string)FileName, Document.Bytes));
        }
    }

    public class Document
    {
        // one char per byte: the parts of the file not replaced are written back as they were read
        internal static readonly Encoding Bytes = Encoding.GetEncoding("iso-8859-1");
        internal string Text;

        internal Document(string text) { Text = text; }

        public Range Content { get { return new Range(this); } }

        public void Activate() { }

        public void SaveAs(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password,
            ref object AddToRecentFiles, ref object WritePassword, ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts,
            ref object SaveNativePictureFormat, ref object SaveFormsData, ref object SaveAsAOCELetter, ref object Encoding,
            ref object InsertLineBreaks, ref object AllowSubstitutions, ref object LineEnding, ref object AddBiDiMarks)
        {
            File.WriteAllText((string)FileName, Text, Bytes);
        }

        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument) { }
    }

    public class Range
    {
        internal Range(Document document) { Find = new Find(document); }

        public Find Find { get; }
    }

    public class Find
    {
        readonly Document document;

        internal Find(Document document) { this.document = document; }

        // true when FindText is in the text; with Replace = wdReplaceAll every occurrence becomes ReplaceWith.
        // MatchCase is followed; the other options are not.
        public bool ExecuteOld(ref object FindText, ref object MatchCase, ref object MatchWholeWord, ref object MatchWildcards,
            ref object MatchSoundsLike, ref object MatchAllWordForms, ref object Forward, ref object Wrap, ref object Format,
            ref object ReplaceWith, ref object Replace)
        {
            Regex find = new Regex(Regex.Escape(Convert.ToString(FindText)), MatchCase is bool && (bool)MatchCase ? RegexOptions.None : RegexOptions.IgnoreCase);
            if (!find.IsMatch(document.Text)) return false;
            if (Replace is WdReplace && (WdReplace)Replace == WdReplace.wdReplaceAll)
            {
                string with = Convert.ToString(ReplaceWith);
                document.Text = find.Replace(document.Text, m => with);
            }
            return true;
        }
    }
}
