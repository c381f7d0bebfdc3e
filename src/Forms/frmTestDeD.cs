/*
 * Lists whatever is dropped on the window in lstDrop. DragEnter allows a copy only when a file
 * list or text is present, and DragDrop adds each dropped path, or the text when no file list is
 * there.
 */
using System.Windows.Forms;

namespace briraDor
{
	/// <summary>test del drag and drop: elenca cio' che viene trascinato sulla finestra (file o testo)</summary>
	public partial class frmTestDeD : Form
	{
        public frmTestDeD()
		{
			InitializeComponent();
		}

        private void frmTestDeD_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop) || e.Data.GetDataPresent(DataFormats.Text)) e.Effect = DragDropEffects.Copy;
        }

        private void frmTestDeD_DragDrop(object sender, DragEventArgs e)
        {
            // File lists are checked first, so a drop that carries both file paths and text adds
            // only the paths.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                lstDrop.Items.AddRange((string[])e.Data.GetData(DataFormats.FileDrop));
            else if (e.Data.GetDataPresent(DataFormats.Text))
                lstDrop.Items.Add(e.Data.GetData(DataFormats.Text));
        }
	}
}
