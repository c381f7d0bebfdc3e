using System;
using System.Windows.Forms;

namespace briraDor
{
	/// <summary>
	/// Login e registrazione presso il server di licenza del produttore.
	/// Il server di licenza non fa parte di questa build: ogni richiesta viene rifiutata,
	/// nessuna licenza viene scritta e frmMain.Auth non viene modificato.
	/// </summary>
	public partial class frmLogin : Form
	{
        #region Delegates
        public delegate void Communicate(string action, string tag, object obj);
        public event Communicate CommunicateEvent;
        #endregion

        public string mode = "";

        public frmLogin()
		{
			InitializeComponent();
		}

        /// <summary>
        /// mostra i campi per la registrazione di un nuovo utente
        /// </summary>
        public void form_registra()
        {
            mode = "registrazione";
            this.Text = "Registrazione";
            lblNome.Visible = txtNome.Visible = true;
            lblEmail.Visible = txtEmail.Visible = true;
            butAccedi.Text = "registra";
        }

        private void butAccedi_Click(object sender, EventArgs e)
        {
            string azione = mode == "registrazione" ? "registrazione" : "login";
            if (!richiesta_server(azione))
            {
                MessageBox.Show("Server di licenza non raggiungibile.\n Impossibile eseguire la " + azione + ".\n Il programma resta in modalità light/demo.",
                    this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// richiesta al server di licenza: il server non è disponibile, la richiesta è sempre rifiutata
        /// </summary>
        private bool richiesta_server(string azione)
        {
            return false;
        }

        private void frmLogin_FormClosed(object sender, FormClosedEventArgs e)
        {
            // frmMain torna visibile (se nascosto all'avvio) senza autenticazione
            if (CommunicateEvent != null) CommunicateEvent("post_login", "", null);
        }
	}
}
