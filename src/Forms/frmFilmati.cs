using System;
using System.Windows.Forms;

namespace briraDor
{
	/// <summary>filmati del programma: la pagina dei video sul sito del produttore (indirizzo come in frmWeb)</summary>
	public partial class frmFilmati : Form
	{
        public frmFilmati()
		{
			InitializeComponent();
		}

        private void frmFilmati_Load(object sender, EventArgs e)
        {
            try
            {
                wB1.Navigate(frmWeb.indirizzo_sito + "&mode=filmati");
            }
            catch (Exception ex)
            {
                MessageBox.Show("Impossibile aprire la pagina:\n" + ex.Message);
            }
        }
	}
}
