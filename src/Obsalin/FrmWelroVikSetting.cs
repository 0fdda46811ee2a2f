/*
 * Edits the session's AppSettings through a settings dialog. Load copies the config into the
 * controls and then sets SdhInit, so that later change events write each edited value straight
 * back into Session.Cfg. Reset refills the controls from a new AppSettings; because SdhInit is
 * already true by then, any change events those controls raise copy the new values into
 * Session.Cfg. The password is kept in Session.Cfg only in encrypted form and is decrypted when
 * loaded into the box. SetFilterPhoneInitial normalizes the phone-prefix filter and rebuilds a
 * preview label from it and the selected phone format.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Sunny.UI;
using Newtonsoft.Json.Linq;


using System.Security.Cryptography;
using Mapster;
using static Module1;

namespace Obsalin
{
	public partial class FrmWelroVikSetting : UIEditForm
	{
		private AppSession Session;
		/// <summary>
		/// Stays false through construction and the first SetCfg, so events raised while the
		/// controls are being filled neither overwrite Session.Cfg nor rebuild the preview; Load
		/// sets it after the fill.
		/// </summary>
		private bool SdhInit = false;

		private IContainer components = null;
		private UITabControl Tab1;
		private TabPage TabOptions;
		private TabPage TabFilters;
		private UITextBox FilterUrls;
		private UILabel LblFilterUrls;
		private UILabel LblSecond1;
		private UITextBox IntervalListMin;
		private UILabel LblIntervalList;
		private UILabel LblDash1;
		private UITextBox IntervalListMax;
		private UILabel LblDash2;
		private UITextBox IntervalNextPageMax;
		private UILabel LblSecond2;
		private UITextBox IntervalNextPageMin;
		private UILabel LblIntervalNextPage;
		private UILabel LblDash3;
		private UITextBox IntervalDetailMax;
		private UILabel LblSecond3;
		private UITextBox IntervalDetailMin;
		private UILabel LblIntervalDetail;
		private UISymbolButton BtnReset;
		private UITextBox Password;
		private UILabel LblPassword;
		private UITextBox Username;
		private UILabel LblUsername;
		private UILabel LblLogin;
		private UILabel LblInterval;
		private UILabel LblOptions;
		private UICheckBox IsSaveOnlyHasPhone;
		private UILabel FilterPhoneInitialInfo;
		private UITextBox FilterPhoneInitial;
		private UILabel LblPhoneFormat;
		private UILabel LblFilterPhoneInitial;
		private UIComboBox PhoneFormat;

		public FrmWelroVikSetting(AppSession session)
		{
			InitializeComponent();
			Session = session;

			TabOptions.BackColor = BackColor;
			TabFilters.BackColor = BackColor;

			// Adds the form to App.TranslateForms and applies the current language texts right
			// away.
			App.TranslateForms.Add(this);
			TranslateForm();
		}
		/// <summary>
		/// Unlike most handlers, the config write here is not gated by SdhInit; only the preview
		/// rebuild waits for Load.
		/// </summary>
		void PhoneFormat_SelectedIndexChanged(object sender, EventArgs e)
		{
			Session.Cfg.PhoneFormat = PhoneFormat.Text;
			if (SdhInit) SetFilterPhoneInitial();
		}

		private void FrmWelroVikSetting_Load(object sender, EventArgs e)
		{
			SetCfg(Session.Cfg);
			SdhInit = true;
			SetFilterPhoneInitial();
		}


		private void BtnReset_Click(object sender, EventArgs e)
		{
			var cfg = new AppSettings();
			SetCfg(cfg);
		}
		private void IsSaveOnlyHasPhone_CheckedChanged(object sender, EventArgs e)
		{
			Session.Cfg.IsSaveOnlyHasPhone = IsSaveOnlyHasPhone.Checked;
		}
		void FilterPhoneInitial_TextChanged(object sender, EventArgs e)
		{
			if(SdhInit) SetFilterPhoneInitial();
		}
		private void Username_TextChanged(object sender, EventArgs e)
		{
			if (SdhInit) Session.Cfg.Username = Username.Text;
		}
		private void Password_TextChanged(object sender, EventArgs e)
		{
			// Empty text is stored as "" instead of being encrypted, and SetCfg relies on that to
			// leave the box blank. Any other text is stored only as RSA ciphertext.
			if (SdhInit) Session.Cfg.Password = string.IsNullOrEmpty(Password.Text) ? "" : Password.Text.EncryptRSA(SERT("Ÿ࣒࣪ࣿ㟌", 1179096199));
		}
		private void FilterUrls_TextChanged(object sender, EventArgs e)
		{
			if (SdhInit) Session.Cfg.FilterUrls = FilterUrls.Text;
		}
		/// <summary>
		/// One handler shared by all six interval boxes, so every edit re-reads all six.
		/// </summary>
		private void Interval_TextChanged(object sender, EventArgs e)
		{
			if (!SdhInit) return;
			var cfg = Session.Cfg;
			cfg.IntervalListMin = Whole(IntervalListMin, cfg.IntervalListMin);
			cfg.IntervalListMax = Whole(IntervalListMax, cfg.IntervalListMax);
			cfg.IntervalNextPageMin = Whole(IntervalNextPageMin, cfg.IntervalNextPageMin);
			cfg.IntervalNextPageMax = Whole(IntervalNextPageMax, cfg.IntervalNextPageMax);
			cfg.IntervalDetailMin = Whole(IntervalDetailMin, cfg.IntervalDetailMin);
			cfg.IntervalDetailMax = Whole(IntervalDetailMax, cfg.IntervalDetailMax);
		}
		/// <summary>
		/// Text that does not parse keeps the previous value, e.g. "15" gives 15 while "" or "1a"
		/// leaves the old number in place.
		/// </summary>
		private static int Whole(UITextBox box, int old)
		{
			return int.TryParse(box.Text, out var n) ? n : old;
		}

		public void SetCfg(AppSettings cfg)
		{
			Username.Text = cfg.Username;
			// Cleared first so that an empty stored password shows an empty box rather than
			// whatever text was there before.
			Password.Text = "";
			FilterPhoneInitial.Text = cfg.FilterPhoneInitial;
			PhoneFormat.SelectedIndex = PhoneFormat.FindStringExact(cfg.PhoneFormat);

			if (!string.IsNullOrEmpty(cfg.Password))
				Password.Text = cfg.Password.DecryptRSA(SERT("Ÿ࣒࣪ࣿ㟌", 1179096199));
			IsSaveOnlyHasPhone.Checked = cfg.IsSaveOnlyHasPhone;
			IntervalListMin.Text = cfg.IntervalListMin.ToString();
			IntervalListMax.Text = cfg.IntervalListMax.ToString();
			IntervalNextPageMin.Text = cfg.IntervalNextPageMin.ToString();
			IntervalNextPageMax.Text = cfg.IntervalNextPageMax.ToString();
			IntervalDetailMin.Text = cfg.IntervalDetailMin.ToString();
			IntervalDetailMax.Text = cfg.IntervalDetailMax.ToString();
			FilterUrls.Text = cfg.FilterUrls;
		}

		public void TranslateForm()
		{
			var texts = CT.Current;
			Text = texts.Options;
			TabOptions.Text = texts.Options;
			TabFilters.Text = texts.Filters;
			LblLogin.Text = texts.Login;
			LblUsername.Text = texts.Username;
			LblPassword.Text = texts.Password;
			LblOptions.Text = texts.Options;
			IsSaveOnlyHasPhone.Text = texts.IsSaveOnlyHasPhone;
			LblInterval.Text = texts.Interval;
			LblIntervalList.Text = texts.GetList;
			LblIntervalNextPage.Text = texts.NextPage;
			LblIntervalDetail.Text = texts.GetDetail;
			LblSecond1.Text = texts.Seconds;
			LblSecond2.Text = texts.Seconds;
			LblSecond3.Text = texts.Seconds;
			LblFilterUrls.Text = texts.FilterBlockedUrls;
			
			BtnReset.Text = texts.ResetDefault;
		}
		/// <summary>
		/// Strips one character from the filter and saves the result to the config. When a phone
		/// format and a filter are both set, it takes the prefix between two markers in the format
		/// text, splits the filter on a separator and wraps each part, so parts a and b give
		/// prefix+a+suffix and prefix+b+suffix, which are then joined.
		/// </summary>
		public void SetFilterPhoneInitial()
		{
			var s = SERT("", 1270958518);
			try
			{
				FilterPhoneInitial.Text = FilterPhoneInitial.Text.Replace(SERT("摦", 629498945), "");
				Session.Cfg.FilterPhoneInitial = FilterPhoneInitial.Text;
				if (!string.IsNullOrEmpty(PhoneFormat.Text)
					&& !string.IsNullOrEmpty(FilterPhoneInitial.Text))
				{
					var prefix = PhoneFormat.Text.GetBetween(SERT("䐦", 1661944846), SERT("䱺", 1349274707));
					if (!string.IsNullOrEmpty(FilterPhoneInitial.Text))
					{
						var arr = FilterPhoneInitial.Text.Split(SERT("䓰", 606946507), StringSplitOptions.None);
						var li = new List<string>();
						foreach (var item in arr)
						{
							li.Add(prefix + item + SERT("突突", 771193593));
						}
						s = string.Join(SERT("\u07FC߰", 716900304), li);
					}
				}
			}
			catch (Exception ex)
			{
				// On an exception the error is logged and s keeps its starting value, so the label
				// below is still updated.
				App.Debug(SERT("ﺼﺊﺛﺩﺆﺃﺛﺊﺝﺿﺇﺀﺁﺊﺦﺁﺆﺛﺆﺎﺃﻕﻏ", 2026372847) + ex.Message, SERT("ކޱޱެޱ", 689506243));
			}
			FilterPhoneInitialInfo.Text = s + SERT("㠢㠬", 1053898764) + CT.Current.PhoneInitial;
		}

		/// <summary>
		/// Releases the designer's component container before the base form cleanup.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
