/*
 * The plug-in's jobs as the host joins them, against the marketplace stand-in, and the rules
 * they rest on.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;
using Obsalin;
using Xunit;

public class PluginTests
{
	static readonly string Market = Marketplace.Program.Serve(Url()).Prefixes.Single();

	static string Url()
	{
		// Port 0 lets the system pick a free port. It is released again, so the returned URL has
		// no listener, as StartLogsAnErrorWhenNothingListens needs.
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		var url = "http://localhost:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
		listener.Stop();
		return url;
	}

	static T Field<T>(object form, string name)
	{
		// Tests reach designer controls through their private fields by name. A wrong name gives a
		// null FieldInfo, and GetValue then throws.
		return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
	}

	static void Type(Form form, string box, string text)
	{
		// Setting Text raises TextChanged, so the form's handlers run as if a user had typed.
		Field<Control>(form, box).Text = text;
	}

	static AppPlugin Plugin(string code)
	{
		var menu = new Form { IsMdiContainer = true };
		// Both windows are shown so they get handles; without a handle, Changed posts no
		// refreshes.
		menu.Show();
		var plugin = new AppPlugin(new Account { Id = 7, Code = code, Name = "Test" }, menu);
		plugin.PluginForm().Show();
		return plugin;
	}

	static AppPlugin Fast()
	{
		var plugin = Plugin("RUN");
		// Zero intervals make every Wait sleep 0 seconds. Replacing Cfg also drops any settings
		// loaded from RUN.json.
		plugin.FrmPlugin.Session.Cfg = new AppSettings { IntervalListMin = 0, IntervalListMax = 0, IntervalNextPageMin = 0,
			IntervalNextPageMax = 0, IntervalDetailMin = 0, IntervalDetailMax = 0 };
		return plugin;
	}

	static FrmWelroVikSetting Dialog(AppSession session)
	{
		var dialog = new FrmWelroVikSetting(session);
		// Show returns at once, unlike ShowDialog, and raises Load, so the test can set the
		// controls while the dialog is open.
		dialog.Show();
		return dialog;
	}

	static AppSession Run(AppPlugin plugin, string keyword, int limit = 10, string url = null, Action started = null)
	{
		// App.BaseUrl is set before Start because each request reads it. Keyword and limit go
		// through the controls because Start copies them from there.
		App.BaseUrl = url ?? Market;
		Type(plugin.FrmPlugin, "Keyword", keyword);
		Field<NumericUpDown>(plugin.FrmPlugin, "Limit").Value = limit;
		plugin.Start();
		started?.Invoke();
		var session = plugin.FrmPlugin.Session;
		// Waits up to 20 seconds for the worker to clear IsProcessing. Refreshes posted meanwhile
		// wait, because no messages are pumped here.
		Assert.True(SpinWait.SpinUntil(() => !session.IsProcessing, 20000));
		return session;
	}

	static int[] Counts(AppSession session)
	{
		return new[] { session.JmlInsert, session.JmlUpdate, session.JmlIgnored };
	}

	[Fact]
	public void PluginOpensInTheMenuResetsAndStops()
	{
		var plugin = Plugin("JOB");
		// The name begins with the account code and ends with the account id.
		Assert.StartsWith("JOB", plugin.Name());
		Assert.EndsWith("7", plugin.Name());
		Assert.Contains(plugin.PluginForm(), plugin.PluginForm().MdiParent.MdiChildren);
		Assert.Same(plugin.PluginForm(), plugin.FrmPlugin.Parent);
		var session = plugin.FrmPlugin.Session;
		session.JmlInsert = session.JmlUpdate = session.JmlIgnored = 3;
		plugin.ResetCount();
		Assert.Equal(new[] { 0, 0, 0 }, Counts(session));
		plugin.Stop();
		Assert.True(plugin.FrmPlugin.IsDisposed);
	}

	[Fact]
	public void SettingsShowTheCfgAndThePhoneInitials()
	{
		var dialog = Dialog(new AppSession("S", "S", new AppSettings { Username = "ann", IntervalDetailMax = 9, FilterUrls = "/promo/", IsSaveOnlyHasPhone = true }));
		Assert.Equal(new[] { "ann", "9", "/promo/" }, new[] { "Username", "IntervalDetailMax", "FilterUrls" }.Select(n => Field<Control>(dialog, n).Text));
		Assert.True(Field<CheckBox>(dialog, "IsSaveOnlyHasPhone").Checked);
		var format = Field<ComboBox>(dialog, "PhoneFormat");
		format.SelectedIndex = 1;
		Type(dialog, "FilterPhoneInitial", "81");
		// Takes the country code inside the parentheses of the chosen format (60 for the second
		// item) and expects 6081 among the label's digits.
		var code = Regex.Match(format.Text, @"\((\d+)\)").Groups[1].Value;
		Assert.Contains(code + "81", Regex.Replace(Field<Control>(dialog, "FilterPhoneInitialInfo").Text, @"\D", ""));
	}

	[Fact]
	public void StartCollectsTheKeywordsLeads()
	{
		var session = Run(Fast(), "toyota");
		Assert.Equal(new[] { 1, 3, 5, 2 }, session.Results.Select(r => r.Id));
		Assert.Equal(new[] { 4, 1, 0 }, Counts(session));
		Assert.Equal("/item/104-toyota-rush", session.Results[0].Url);
		Assert.True(session.Results[0].IsBusiness);
		Assert.All(session.Results, r => Assert.Null(r.Phone));
	}

	[Fact]
	public void StartIgnoresNoPhoneOtherInitialsAndBlockedUrls()
	{
		var plugin = Fast();
		var dialog = Dialog(plugin.FrmPlugin.Session);
		Type(dialog, "Username", "demo");
		Type(dialog, "Password", "demo123");
		Field<CheckBox>(dialog, "IsSaveOnlyHasPhone").Checked = true;
		Field<ComboBox>(dialog, "PhoneFormat").SelectedIndex = 0;
		Type(dialog, "FilterPhoneInitial", "81");
		Type(dialog, "FilterUrls", "/promo/");
		dialog.Close();
		var session = Run(plugin, "");
		Assert.Equal(new[] { 1, 4, 6 }, session.Results.Select(r => r.Id));
		// Three leads are kept, one seller is updated, and four listings or leads are ignored for
		// a blocked URL, a missing phone or other initials.
		Assert.Equal(new[] { 3, 1, 4 }, Counts(session));
		Assert.Equal("+62 812-1111-2222", session.Results[0].Phone);
		Assert.Contains(session.Logs, l => l.Text == "Citra Cars: no phone");
		Assert.Contains(session.Logs, l => l.Text == "Budi: phone initial");
		Assert.Contains(session.Logs, l => l.Text == "/promo/106-toyota-yaris: blocked by /promo/");
	}

	[Fact]
	public void StartEndsAtTheLimitAndResetCountAllowsMore()
	{
		var plugin = Fast();
		// Limit 1 ends the run after the first insert. Without ResetCount the second run would end
		// at once; with it, seen listings are skipped and one new seller is added.
		var session = Run(plugin, "toyota", 1);
		Assert.Equal("End: limit reached", session.Logs.Last().Text);
		plugin.ResetCount();
		Run(plugin, "toyota", 1);
		Assert.Equal(new[] { 1, 3 }, session.Results.Select(r => r.Id));
	}

	[Fact]
	public void StopEndsTheRun()
	{
		var plugin = Fast();
		// A one-second detail pause lets Stop, called right after Start, take effect before more
		// than one lead is saved.
		plugin.FrmPlugin.Session.Cfg.IntervalDetailMax = 1;
		plugin.FrmPlugin.Session.Cfg.IntervalDetailMin = 1;
		var session = Run(plugin, "toyota", started: plugin.Stop);
		Assert.Equal("End: stopped", session.Logs.Last().Text);
		Assert.True(session.Results.Count <= 1);
	}

	[Fact]
	public void StartLogsAnErrorWhenNothingListens()
	{
		var session = Run(Fast(), "toyota", url: Url());
		Assert.Equal("Error", session.Logs.Last().Type);
	}

	[Fact]
	public void SettingsPersistForTheAccount()
	{
		// Deleting the account's file makes the first plug-in start from default settings.
		System.IO.File.Delete(AppDomain.CurrentDomain.BaseDirectory + "CFG.json");
		// PerformClick opens the dialog modally and blocks, so a UI timer that fires inside the
		// modal loop fills in the dialog and closes it; the click then saves CFG.json.
		var timer = new System.Windows.Forms.Timer { Interval = 200, Enabled = true };
		timer.Tick += (s, e) =>
		{
			timer.Stop();
			var dialog = Application.OpenForms.OfType<FrmWelroVikSetting>().Last();
			Type(dialog, "Username", "ann");
			Type(dialog, "Password", "secret");
			Type(dialog, "IntervalListMax", "9");
			Type(dialog, "FilterUrls", "/promo/");
			dialog.Close();
		};
		Field<Button>(Plugin("CFG").FrmPlugin, "BtnSettings").PerformClick();
		// A second plug-in for the same code reads the saved file. The password is stored in
		// another form, but the dialog shows it as typed.
		var session = Plugin("CFG").FrmPlugin.Session;
		Assert.NotEqual("secret", session.Cfg.Password);
		var shown = Dialog(session);
		Assert.Equal(new[] { "ann", "secret", "9", "/promo/" }, new[] { "Username", "Password", "IntervalListMax", "FilterUrls" }.Select(n => Field<Control>(shown, n).Text));
	}

	[Fact]
	public void SettingsKeepIntervalsOnTextAndResetStoresDefaults()
	{
		var session = new AppSession("R", "R", new AppSettings { Username = "ann" });
		var dialog = Dialog(session);
		Type(dialog, "IntervalListMin", "x");
		// A non-number leaves the interval at its default.
		Assert.Equal(1, session.Cfg.IntervalListMin);
		Type(dialog, "Password", "secret");
		Field<Button>(dialog, "BtnReset").PerformClick();
		// Reset replaces every setting, the login included, with the defaults.
		Assert.Equal(JsonConvert.SerializeObject(new AppSettings()), JsonConvert.SerializeObject(session.Cfg));
	}
}
