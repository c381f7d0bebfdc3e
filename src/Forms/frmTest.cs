using System.Windows.Forms;

namespace briraDor
{
	/// <summary>
	/// Test della licenza: numero CPU, data e stringa di licenza (riempiti da frmMain).
	/// </summary>
	public partial class frmTest : Form
	{
        public frmTest()
		{
			InitializeComponent();
		}
	}
}
