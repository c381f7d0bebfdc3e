/*
 * A form whose code only runs InitializeComponent and has no handlers of its own.
 */
using System.Windows.Forms;

namespace briraDor
{
	public partial class frmImgList : Form
	{
        public frmImgList()
		{
			InitializeComponent();
		}
	}
}
