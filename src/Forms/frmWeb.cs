using System;
using System.Windows.Forms;

namespace briraDor
{
	/// <summary>
	/// Pagine del sito del produttore (sito software, aggiornamenti, commenti, richieste,
	/// segnalazione errori, acquisto e licenze off-line), una per modo.
	/// </summary>
	public partial class frmWeb : Form
	{
        // indirizzo dell'applicazione web del produttore (come in chk_update)
        private const string indirizzo_sito = "https://www.updates.example/sw/app/index.php?sw=relazioni";

        public string modo = "";

        public frmWeb()
		{
			InitializeComponent();
		}

        private void frmWeb_Load(object sender, EventArgs e)
        {
            try
            {
                wB1.Navigate(indirizzo());
            }
            catch (Exception ex)
            {
                MessageBox.Show("Impossibile aprire la pagina:\n" + ex.Message);
            }
        }

        /// <summary>
        /// indirizzo della pagina per il modo: "modo" oppure "modo|dati" (dati passati come parametro)
        /// </summary>
        public string indirizzo()
        {
            string[] parti = (modo ?? "").Split(new char[] { '|' }, 2);
            string url = indirizzo_sito + "&mode=" + Uri.EscapeDataString(parti[0]);
            if (parti.Length > 1 && parti[1] != "") url += "&dati=" + Uri.EscapeDataString(parti[1]);
            return url;
        }
	}
}
