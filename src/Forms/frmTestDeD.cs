using System.Windows.Forms;

namespace briraDor
{
	public partial class frmTestDeD : Form
	{
        public frmTestDeD()
		{
			InitializeComponent();
		}
	}
}
