/*
 * The window the host shows for a plug-in: an MDI child of its menu holding the working window.
 */
using System.Windows.Forms;

namespace Obsalin
{
	public class FrmTemplate : Form
	{
		public FrmTemplate(Account account, Form menu, Form plugin)
		{
			MdiParent = menu;
			Text = account.Code + " - " + account.Name;
			ClientSize = plugin.ClientSize;
			plugin.TopLevel = false;
			plugin.FormBorderStyle = FormBorderStyle.None;
			plugin.Dock = DockStyle.Fill;
			Controls.Add(plugin);
			plugin.Show();
		}
	}
}
