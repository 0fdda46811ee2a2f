/*
 * A stand-in for the Sunny.UI controls that the forms use: plain WinForms controls, and an edit
 * dialog with OK and Cancel at its foot.
 */
using System.Windows.Forms;

namespace Sunny.UI
{
	public class UITabControl : TabControl { }
	public class UITextBox : TextBox { }
	public class UILabel : Label { }
	public class UISymbolButton : Button { }
	public class UICheckBox : CheckBox { }
	public class UIComboBox : ComboBox { }

	public class UIEditForm : Form
	{
		public bool IsOK { get; private set; }

		public UIEditForm()
		{
			var ok = new Button { Text = "OK" };
			var cancel = new Button { Text = "Cancel" };
			ok.Click += (s, e) => { IsOK = true; Close(); };
			cancel.Click += (s, e) => Close();
			var foot = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
			foot.Controls.AddRange(new Control[] { cancel, ok });
			Controls.Add(foot);
		}
	}
}
