/*
 * Manages the attachments of the relations listed in frmMain.Relazioni and stores them in the
 * ALLEGATI node of each relation's xml file. On load, the combo is filled and a relation is
 * picked, which raises the combo's selection change. That handler sets rel_corrente, reads the
 * relation's file the first time its name is chosen, and then rebuilds the list from the in-memory
 * Allegati. Edits to the selected row, and each add or remove, change only those in-memory objects
 * until butSalva calls salva. salva rewrites the whole ALLEGATI node from the list. rel_corrente
 * is shared by every handler, and in_caricamento keeps dettaglio_Changed from writing back while
 * dettaglio_mostra fills the detail controls.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace briraDor
{
	/// <summary>
	/// Gestione degli allegati delle relazioni (clRelazione.Allegati), salvati nel nodo
	/// ALLEGATI/allegato del file xml della relazione, letto dalla stampa (stampa_OO_relazione).
	/// </summary>
	public partial class frmAllegati : Form
	{
        private clRelazione rel_corrente = null;
        /// <summary>
        /// Set only while dettaglio_mostra fills the detail controls; dettaglio_Changed returns at
        /// once while it is true, so programmatic filling never writes into an attachment.
        /// </summary>
        private bool in_caricamento = false;
        /// <summary>
        /// Holds the names whose file has already been read. A name is added before carica runs, so
        /// a read that throws is not retried, and later selections show only what is in memory.
        /// </summary>
        private System.Collections.Generic.List<string> relazioni_lette = new System.Collections.Generic.List<string>();

        public frmAllegati()
		{
			InitializeComponent();
		}

        private void frmAllegati_Load(object sender, EventArgs e)
        {
            cboRelazione.Items.Clear();
            // With no relations the combo stays empty and nothing is selected, so no attachment
            // list is built.
            if (frmMain.Relazioni == null) return;
            foreach (clRelazione r in frmMain.Relazioni) cboRelazione.Items.Add(r.nome);
            if (cboRelazione.Items.Count == 0) return;
            // Prefers the "TC" entry, for example items [A, TC] give index 1; without it the first
            // item is chosen. Setting SelectedIndex raises SelectedIndexChanged, which loads that
            // relation.
            int n = cboRelazione.Items.IndexOf("TC");
            cboRelazione.SelectedIndex = n < 0 ? 0 : n;
        }

        private void cboRelazione_SelectedIndexChanged(object sender, EventArgs e)
        {
            string nome = cboRelazione.Text;
            // Find returns the first relation with this name, so with duplicate names only the
            // first is used; with no match rel_corrente is null and the list ends up empty.
            rel_corrente = frmMain.Relazioni.Find(r => r.nome == nome);
            if (rel_corrente != null && !relazioni_lette.Contains(nome))
            {
                relazioni_lette.Add(nome);
                try { carica(rel_corrente); }
                catch (Exception ex) { MessageBox.Show("Impossibile leggere gli allegati della relazione " + nome + ":\n" + ex.Message); }
            }
            // The list is rebuilt on every selection from Allegati in memory, so unsaved edits to
            // a relation survive switching back and forth.
            lista_compila();
        }

        /// <summary>
        /// legge gli allegati della relazione dal suo file xml (nodo ALLEGATI)
        /// </summary>
        public void carica(clRelazione rel)
        {
            rel_corrente = rel;
            // When the file is missing, the relation's Allegati are left as they were.
            if (rel == null || !File.Exists(rel.XmlFile)) return;
            XmlDocument doc = new XmlDocument();
            doc.Load(rel.XmlFile);
            XmlNode xAll = doc.DocumentElement == null ? null : doc.DocumentElement.SelectSingleNode("ALLEGATI");
            // When the ALLEGATI node is missing, the list is also left untouched; it is cleared
            // only once the node exists, so an empty node gives an empty list.
            if (xAll == null) return;
            rel.Allegati.Clear();
            foreach (XmlNode x in xAll.SelectNodes("allegato"))
            {
                clAllegato a = new clAllegato();
                a.file = attributo(x, "file");
                a.nome = attributo(x, "nome");
                a.relazione = attributo(x, "relazione");
                a.titolo = attributo(x, "titolo");
                a.descrizione = attributo(x, "descrizione");
                a.id = attributo(x, "id");
                int inc;
                // includi is set only when the attribute parses as an integer; otherwise the new
                // object keeps its initial value.
                if (int.TryParse(attributo(x, "includi"), out inc)) a.includi = inc;
                rel.Allegati.Add(a);
            }
        }

        /// <summary>
        /// scrive gli allegati della relazione corrente nel suo file xml (nodo ALLEGATI)
        /// </summary>
        public bool salva()
        {
            if (rel_corrente == null) return false;
            if (!File.Exists(rel_corrente.XmlFile))
            {
                MessageBox.Show("Attenzione! Impossibile trovare il file della relazione " + rel_corrente.nome + ".\n Generare prima la relazione.");
                return false;
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(rel_corrente.XmlFile);
            XmlNode root = doc.DocumentElement;
            XmlNode xAll = root.SelectSingleNode("ALLEGATI");
            if (xAll == null)
            {
                xAll = doc.CreateElement("ALLEGATI");
                root.AppendChild(xAll);
            }
            // RemoveAll drops every child and attribute of ALLEGATI, so after the loop the node
            // mirrors the in-memory list exactly; an empty list leaves an empty node.
            xAll.RemoveAll();
            foreach (clAllegato a in rel_corrente.Allegati)
            {
                XmlElement x = doc.CreateElement("allegato");
                x.SetAttribute("file", a.file);
                x.SetAttribute("nome", a.nome);
                x.SetAttribute("relazione", a.relazione);
                x.SetAttribute("titolo", a.titolo);
                x.SetAttribute("descrizione", a.descrizione);
                // Written as integer text, which carica reads back with int.TryParse.
                x.SetAttribute("includi", a.includi.ToString());
                x.SetAttribute("id", a.id);
                xAll.AppendChild(x);
            }
            // The whole document is saved as loaded, so nodes other than ALLEGATI are kept.
            doc.Save(rel_corrente.XmlFile);
            return true;
        }

        private void lista_compila()
        {
            listView_allegati.Items.Clear();
            if (rel_corrente == null) return;
            foreach (clAllegato a in rel_corrente.Allegati)
            {
                // The columns are nome, titolo, si/no and file; the Tag keeps the object so that a
                // selected row leads back to it.
                ListViewItem it = new ListViewItem(new string[] { a.nome, a.titolo, a.includi == 1 ? "si" : "no", a.file });
                it.Tag = a;
                listView_allegati.Items.Add(it);
            }
            // After Clear no row is selected, so the detail fields are emptied and disabled.
            dettaglio_mostra();
        }

        private clAllegato allegato_selezionato()
        {
            if (listView_allegati.SelectedItems.Count == 0) return null;
            return (clAllegato)listView_allegati.SelectedItems[0].Tag;
        }

        private void dettaglio_mostra()
        {
            clAllegato a = allegato_selezionato();
            in_caricamento = true;
            txtTitolo.Text = a == null ? "" : a.titolo;
            txtDescrizione.Text = a == null ? "" : a.descrizione;
            chkIncludi.Checked = a != null && a.includi == 1;
            // The detail controls are editable only while a row is selected.
            txtTitolo.Enabled = txtDescrizione.Enabled = chkIncludi.Enabled = a != null;
            in_caricamento = false;
        }

        private void listView_allegati_SelectedIndexChanged(object sender, EventArgs e)
        {
            dettaglio_mostra();
        }

        private void dettaglio_Changed(object sender, EventArgs e)
        {
            if (in_caricamento) return;
            clAllegato a = allegato_selezionato();
            if (a == null) return;
            // All three fields are copied from the controls whichever one changed.
            a.titolo = txtTitolo.Text;
            a.descrizione = txtDescrizione.Text;
            a.includi = chkIncludi.Checked ? 1 : 0;
            // Only the titolo and si/no columns of the row are refreshed, since only those can be
            // edited here.
            ListViewItem it = listView_allegati.SelectedItems[0];
            it.SubItems[1].Text = a.titolo;
            it.SubItems[2].Text = a.includi == 1 ? "si" : "no";
        }

        private void butAggiungi_Click(object sender, EventArgs e)
        {
            if (rel_corrente == null) return;
            if (openFileDialog1.ShowDialog() != DialogResult.OK) return;
            // Each chosen file becomes its own attachment. nome keeps the extension and titolo
            // drops it, so C:\x\foto.jpg gives nome "foto.jpg" and titolo "foto". Choosing the
            // same file twice gives two entries.
            foreach (string f in openFileDialog1.FileNames)
            {
                clAllegato a = new clAllegato();
                a.file = f;
                a.nome = Path.GetFileName(f);
                a.titolo = Path.GetFileNameWithoutExtension(f);
                a.relazione = rel_corrente.nome;
                a.crea_unique_id();
                rel_corrente.Allegati.Add(a);
            }
            lista_compila();
        }

        private void butElimina_Click(object sender, EventArgs e)
        {
            clAllegato a = allegato_selezionato();
            if (a == null || rel_corrente == null) return;
            // List.Remove removes the first entry equal to the selected object; the file on disk
            // is not touched.
            rel_corrente.Allegati.Remove(a);
            lista_compila();
        }

        private void butSalva_Click(object sender, EventArgs e)
        {
            try
            {
                // A message appears only when salva returns true; when there is no relation, salva
                // returns false and nothing is shown.
                if (salva()) MessageBox.Show("Allegati salvati nella relazione " + rel_corrente.nome + ".");
            }
            catch (Exception ex)
            {
                MessageBox.Show("Impossibile salvare gli allegati:\n" + ex.Message);
            }
        }

        private void butChiudi_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private static string attributo(XmlNode x, string nome)
        {
            // A missing attribute gives an empty string, so carica never stores null for an absent
            // attribute.
            if (x.Attributes.GetNamedItem(nome) == null) return "";
            return x.Attributes.GetNamedItem(nome).Value;
        }
	}
}
