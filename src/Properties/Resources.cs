namespace briraDor.Properties
{
    // risorse del programma: zip_blank e' un'immagine vuota (segnaposto)
    internal class Resources
    {
        internal static System.Drawing.Bitmap zip_blank
        {
            get { return new System.Drawing.Bitmap(16, 16); }
        }
    }
}
