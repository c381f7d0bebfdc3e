using System.Windows.Forms;

namespace briraDor
{
	public partial class frmFilmati : Form
	{
        public frmFilmati()
		{
			InitializeComponent();
		}
	}
}
