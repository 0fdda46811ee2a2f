/*
 * The working window's controls: keyword, limit and settings on top, the results, the log at the
 * foot.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Obsalin
{
	partial class FrmWelroVik
	{
		private IContainer components;
		private Timer SaveTimer;
		private Label LblKeyword;
		private TextBox Keyword;
		private Label LblLimit;
		private NumericUpDown Limit;
		private Button BtnSettings;
		private Label LblCounts;
		private DataGridView GridResults;
		private DataGridView GridLogs;

		private void InitializeComponent()
		{
			components = new Container();
			SaveTimer = new Timer(components) { Interval = 600000, Enabled = true };
			LblKeyword = new Label { Bounds = new Rectangle(8, 10, 70, 23) };
			Keyword = new TextBox { Bounds = new Rectangle(80, 8, 180, 23) };
			LblLimit = new Label { Bounds = new Rectangle(270, 10, 50, 23) };
			Limit = new NumericUpDown { Bounds = new Rectangle(320, 8, 70, 23), Maximum = 100000 };
			BtnSettings = new Button { Bounds = new Rectangle(400, 6, 100, 27) };
			LblCounts = new Label { Bounds = new Rectangle(510, 10, 400, 23) };
			var top = new Panel { Dock = DockStyle.Top, Height = 40 };
			top.Controls.AddRange(new Control[] { LblKeyword, Keyword, LblLimit, Limit, BtnSettings, LblCounts });
			GridResults = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true };
			GridLogs = new DataGridView { Dock = DockStyle.Bottom, Height = 180, ReadOnly = true };
			Controls.AddRange(new Control[] { GridResults, GridLogs, top });
			ClientSize = new Size(900, 600);

			SaveTimer.Tick += (s, e) => SaveCfg();
			BtnSettings.Click += BtnSettings_Click;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				Session.IsStopScroll = true;
				SaveCfg();
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
