/*
 * Opens the main form through Programma.Main, then checks that the trees TV1 and TVleft, the grid
 * PG1 and a top menu with a "file" entry exist, and that the title contains "light/demo".
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace briraDor.Tests
{
    public class AvvioTests
    {
        [Fact]
        public void FinestraPrincipaleHaMenuEControlli()
        {
            var f = Programma.Main;
            Assert.NotNull(Programma.Get<TreeView>("TV1"));
            Assert.NotNull(Programma.Get<TreeView>("TVleft"));
            Assert.NotNull(Programma.Get<AxXtremePropertyGrid.AxPropertyGrid>("PG1"));
            var menu = Programma.Get<MenuStrip>("menuStrip_Top");
            Assert.Contains(menu.Items.Cast<ToolStripItem>(), i => i.Text == "file");
            Assert.Contains("light/demo", f.Text);
        }
    }
}
