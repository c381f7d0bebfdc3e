// Adds to iTextSharp.text.pdf.XfaForm (package iTextSharp.LGPLv2.Core) the one member briraDor calls that it lacks:
// FillXfaForm(Stream), which puts the given datasets XML into the form so that PdfStamper.Close() writes it.
using System.IO;
using System.Text;

namespace iTextSharp.text.pdf
{
    public static class XfaFormExtensions
    {
        // data: the content of the datasets node (the callers pass DatasetsNode.InnerXml, edited), as UTF-8 XML
        public static void FillXfaForm(this XfaForm xfa, Stream data)
        {
            StreamReader reader = new StreamReader(data, Encoding.UTF8);
            xfa.DatasetsNode.InnerXml = reader.ReadToEnd();
            xfa.Changed = true;
        }
    }
}
