/*
 * The host's part, to try the plug-in: an MDI menu window whose commands start, reset and stop
 * one account's plug-in.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Obsalin;

static class Program
{
	[STAThread]
	static void Main()
	{
		var menu = new Form { IsMdiContainer = true, ClientSize = new Size(1000, 700) };
		var plugin = new AppPlugin(new Account { Id = 1, Code = "DEMO", Name = "Demo account" }, menu);
		var bar = new MenuStrip();
		bar.Items.Add("Start", null, async (s, e) => await plugin.Start());
		bar.Items.Add("Reset count", null, (s, e) => plugin.ResetCount());
		bar.Items.Add("Stop", null, (s, e) => plugin.Stop());
		menu.Controls.Add(bar);
		menu.MainMenuStrip = bar;
		menu.Text = plugin.Name();
		menu.Shown += (s, e) => plugin.PluginForm().Show();
		Application.Run(menu);
	}
}
