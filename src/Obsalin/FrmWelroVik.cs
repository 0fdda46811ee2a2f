/*
 * An account's working window: its session and settings, and the run that reads a keyword's
 * listings page by page and each new seller's profile into the session's leads.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Mapster;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static Module1;

namespace Obsalin
{
	public partial class FrmWelroVik : Form
	{
		/// <summary>
		/// The worker thread running Scrape and the UI thread both use this session, and Dispose
		/// sets its IsStopScroll so that a run ends with the window.
		/// </summary>
		public AppSession Session;
		/// <summary>
		/// The settings file is named after the account code and sits beside the program; the
		/// constructor reads it and SaveCfg rewrites it.
		/// </summary>
		private readonly string CfgFile;
		private readonly Random Rnd = new Random();

		public FrmWelroVik(Account account, Form menu)
		{
			InitializeComponent();
			CfgFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, account.Code + ".json");
			// When the file is missing, the window starts with default settings; an existing file
			// that is not valid JSON makes the constructor throw.
			var cfg = File.Exists(CfgFile) ? JsonConvert.DeserializeObject<AppSettings>(File.ReadAllText(CfgFile)) : new AppSettings();
			Session = new AppSession(account.Code, account.Name, cfg);
			Limit.Value = Session.TargetLimit;
			App.TranslateForms.Add(this);
			TranslateForm();
		}

		public void TranslateForm()
		{
			var texts = CT.Current;
			LblKeyword.Text = texts.Keyword;
			LblLimit.Text = texts.Limit;
			BtnSettings.Text = texts.Options;
			ShowData();
		}

		private void SaveCfg()
		{
			File.WriteAllText(CfgFile, JsonConvert.SerializeObject(Session.Cfg));
		}

		private void BtnSettings_Click(object sender, EventArgs e)
		{
			using (var frm = new FrmWelroVikSetting(Session))
				frm.ShowDialog(this);
			SaveCfg();
		}

		private void ShowData()
		{
			GridResults.DataSource = Session.Results.ToList();
			GridLogs.DataSource = Session.Logs.ToList();
			LblCounts.Text = string.Format(CT.Current.Counts, Session.JmlInsert, Session.JmlUpdate, Session.JmlIgnored);
		}

		private void Changed()
		{
			// Runs on the worker thread, so the refresh is posted to the UI thread. Nothing is
			// posted before the window has a handle or after it is disposed.
			if (IsHandleCreated && !IsDisposed) BeginInvoke((Action)ShowData);
		}

		public void ResetCount()
		{
			Session.JmlInsert = Session.JmlUpdate = Session.JmlIgnored = 0;
			ShowData();
		}

		public void Start()
		{
			// A second Start during a run does nothing. The keyword and limit are copied from the
			// controls here, on the UI thread, before the worker starts.
			if (Session.IsProcessing) return;
			Session.SearchKeyword = Keyword.Text;
			Session.TargetLimit = (int)Limit.Value;
			Session.IsProcessing = true;
			Session.IsStopScroll = false;
			Task.Run(() => Run());
		}

		private void AddLog(string type, string text)
		{
			Session.Logs.Add(new Log { Time = DateTime.Now, Type = type, Text = text });
			Changed();
		}

		private void Ignore(string text)
		{
			Session.JmlIgnored++;
			AddLog("Ignored", text);
		}

		private void Wait(int min, int max)
		{
			// The upper bound of Next is exclusive, hence max + 1: Wait(2, 5) sleeps 2, 3, 4 or 5
			// whole seconds, and Wait(0, 0) always sleeps 0.
			Thread.Sleep(Rnd.Next(min, max + 1) * 1000);
		}

		private string Halt()
		{
			// Gives the reason to end, or null to go on, and a stop request wins. Only inserts
			// count toward the limit, and they are not reset between runs, so with TargetLimit 0 a
			// run ends before its first page.
			return Session.IsStopScroll ? "stopped" : Session.JmlInsert >= Session.TargetLimit ? "limit reached" : null;
		}

		private void Run()
		{
			try
			{
				// Either Scrape's reason or the exception message becomes the last log.
				// IsProcessing is cleared afterwards in both cases, so Start works again.
				AddLog("Info", "End: " + Scrape());
			}
			catch (Exception ex)
			{
				AddLog("Error", ex.Message);
			}
			Session.SetData(Session.Results, Session.Logs);
			Session.IsProcessing = false;
		}

		private string Scrape()
		{
			var cfg = Session.Cfg;
			// The header is built only when a username is set. An empty password gives "user:",
			// and a stored password is decrypted before encoding.
			var auth = string.IsNullOrEmpty(cfg.Username) ? null : "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(cfg.Username + ":"
				+ (string.IsNullOrEmpty(cfg.Password) ? "" : cfg.Password.DecryptRSA(SERT("Ÿ࣒࣪ࣿ㟌", 1179096199)))));
			// GetBetween gives an empty prefix when the chosen format lacks the marks. The prefix
			// is put before each initial because the lead's digits are compared whole.
			var prefix = cfg.PhoneFormat.GetBetween(SERT("䐦", 1661944846), SERT("䱺", 1349274707));
			var initials = cfg.FilterPhoneInitial.Split(SERT("䓰", 606946507), StringSplitOptions.None).Select(i => prefix + i).ToList();
			// Each non-empty line is a substring; any listing whose URL contains one of them is
			// skipped.
			var blocked = cfg.FilterUrls.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
			var map = new TypeAdapterConfig();
			// With flexible matching, profile fields map onto Lead even when their names differ
			// only in casing or underscores.
			map.Default.NameMatchingStrategy(NameMatchingStrategy.Flexible);
			string Get(string path)
			{
				// A new client is made for each request, and the path resolves against App.BaseUrl
				// as it stands at that moment.
				using (var web = new WebClient { BaseAddress = App.BaseUrl, Encoding = Encoding.UTF8 })
				{
					if (auth != null) web.Headers[HttpRequestHeader.Authorization] = auth;
					return web.DownloadString(path);
				}
			}
			// Halt is checked before each page. After the first page, a pause comes before each
			// page request, and a list pause follows every page.
			for (Session.Page = 1; Halt() == null; Session.Page++)
			{
				if (Session.Page > 1) Wait(cfg.IntervalNextPageMin, cfg.IntervalNextPageMax);
				var items = JObject.Parse(Get("api/items?q=" + Uri.EscapeDataString(Session.SearchKeyword) + "&page=" + Session.Page))["data"].ToList();
				AddLog("Info", "Page " + Session.Page + ": " + items.Count + " listings");
				Wait(cfg.IntervalListMin, cfg.IntervalListMax);
				if (items.Count == 0) return "last page";
				// Halt is checked again before each listing, so a stop or a reached limit ends the
				// run in the middle of a page.
				foreach (var item in items.TakeWhile(i => Halt() == null))
				{
					var target = new LeadTarget { Id = (string)item["id"], UserId = (int)item["user_id"], Url = (string)item["url"] };
					// A listing already seen in this session is skipped without counting. Its id
					// is recorded before the block check, so a blocked URL is ignored only once.
					if (Session.ListIds.Contains(target.Id)) continue;
					Session.ListIds.Add(target.Id);
					var part = blocked.FirstOrDefault(target.Url.Contains);
					if (part != null)
					{
						Ignore(target.Url + ": blocked by " + part);
						continue;
					}
					Session.Targets.Add(target);
					var lead = JsonConvert.DeserializeObject<WelroVikUser>(Get("api/users/" + target.UserId)).data.Adapt<Lead>(map);
					lead.Url = target.Url;
					var digits = new string((lead.Phone ?? "").Where(char.IsDigit).ToArray());
					// Matching on the profile id means a seller met through a second listing
					// updates the earlier lead instead of adding it again.
					var index = Session.Results.FindIndex(r => r.Id == lead.Id);
					// The checks come in this order: no phone, then the initials (only when a
					// filter is set, using digits only), then update or insert.
					if (cfg.IsSaveOnlyHasPhone && string.IsNullOrEmpty(lead.Phone))
						Ignore(lead.Name + ": no phone");
					else if (!string.IsNullOrEmpty(cfg.FilterPhoneInitial) && !initials.Any(digits.StartsWith))
						Ignore(lead.Name + ": phone initial");
					else if (index >= 0)
					{
						Session.Results[index] = lead;
						Session.JmlUpdate++;
						AddLog("Updated", lead.Name);
					}
					else
					{
						Session.Results.Add(lead);
						Session.JmlInsert++;
						AddLog("Inserted", lead.Name);
					}
					// The detail pause follows every profile that was fetched, kept or ignored,
					// but not listings that were skipped or blocked.
					Wait(cfg.IntervalDetailMin, cfg.IntervalDetailMax);
				}
			}
			// This is reached only when the loop condition ends the run, so Halt gives the reason
			// again.
			return Halt();
		}
	}
}
