using System.Windows.Forms;

namespace briraDor
{
	/// <summary>filmati del programma: la pagina dei video sul sito del produttore, una pagina di frmWeb</summary>
	public partial class frmFilmati : frmWeb
	{
        public frmFilmati()
		{
			InitializeComponent();
			modo = "filmati";
		}
	}
}
