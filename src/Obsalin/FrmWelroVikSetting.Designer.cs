/*
 * The settings dialog's controls: login, options and intervals on one tab, blocked URLs on the
 * other.
 */
using System.Drawing;
using System.Windows.Forms;
using Sunny.UI;

namespace Obsalin
{
	partial class FrmWelroVikSetting
	{
		private void InitializeComponent()
		{
			Tab1 = new UITabControl { Dock = DockStyle.Fill };
			TabOptions = new TabPage();
			TabFilters = new TabPage();
			LblLogin = new UILabel { Bounds = new Rectangle(10, 10, 400, 23), Font = new Font(Font, FontStyle.Bold) };
			LblUsername = new UILabel { Bounds = new Rectangle(10, 40, 110, 23) };
			Username = new UITextBox { Bounds = new Rectangle(130, 40, 220, 23) };
			LblPassword = new UILabel { Bounds = new Rectangle(10, 70, 110, 23) };
			Password = new UITextBox { Bounds = new Rectangle(130, 70, 220, 23), PasswordChar = '*' };
			LblOptions = new UILabel { Bounds = new Rectangle(10, 105, 400, 23), Font = LblLogin.Font };
			IsSaveOnlyHasPhone = new UICheckBox { Bounds = new Rectangle(10, 135, 400, 23) };
			LblPhoneFormat = new UILabel { Bounds = new Rectangle(10, 165, 110, 23), Text = "Phone format" };
			PhoneFormat = new UIComboBox { Bounds = new Rectangle(130, 165, 220, 23), DropDownStyle = ComboBoxStyle.DropDownList };
			PhoneFormat.Items.AddRange(new object[] { "(62) 8xx-xxxx-xxxx", "(60) 1x-xxxx-xxxx", "(65) 8xxx-xxxx", "(1) xxx-xxx-xxxx", "(44) 7xxx-xxxxxx" });
			LblFilterPhoneInitial = new UILabel { Bounds = new Rectangle(10, 195, 110, 23), Text = "Phone initials" };
			FilterPhoneInitial = new UITextBox { Bounds = new Rectangle(130, 195, 220, 23) };
			FilterPhoneInitialInfo = new UILabel { Bounds = new Rectangle(130, 220, 320, 23) };
			LblInterval = new UILabel { Bounds = new Rectangle(10, 250, 400, 23), Font = LblLogin.Font };
			LblIntervalList = new UILabel { Bounds = new Rectangle(10, 280, 110, 23) };
			IntervalListMin = new UITextBox { Bounds = new Rectangle(130, 280, 50, 23) };
			LblDash1 = new UILabel { Bounds = new Rectangle(185, 280, 15, 23), Text = "-" };
			IntervalListMax = new UITextBox { Bounds = new Rectangle(205, 280, 50, 23) };
			LblSecond1 = new UILabel { Bounds = new Rectangle(265, 280, 100, 23) };
			LblIntervalNextPage = new UILabel { Bounds = new Rectangle(10, 310, 110, 23) };
			IntervalNextPageMin = new UITextBox { Bounds = new Rectangle(130, 310, 50, 23) };
			LblDash2 = new UILabel { Bounds = new Rectangle(185, 310, 15, 23), Text = "-" };
			IntervalNextPageMax = new UITextBox { Bounds = new Rectangle(205, 310, 50, 23) };
			LblSecond2 = new UILabel { Bounds = new Rectangle(265, 310, 100, 23) };
			LblIntervalDetail = new UILabel { Bounds = new Rectangle(10, 340, 110, 23) };
			IntervalDetailMin = new UITextBox { Bounds = new Rectangle(130, 340, 50, 23) };
			LblDash3 = new UILabel { Bounds = new Rectangle(185, 340, 15, 23), Text = "-" };
			IntervalDetailMax = new UITextBox { Bounds = new Rectangle(205, 340, 50, 23) };
			LblSecond3 = new UILabel { Bounds = new Rectangle(265, 340, 100, 23) };
			BtnReset = new UISymbolButton { Bounds = new Rectangle(10, 380, 160, 30) };
			LblFilterUrls = new UILabel { Dock = DockStyle.Top };
			FilterUrls = new UITextBox { Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Vertical };

			TabOptions.Controls.AddRange(new Control[] { LblLogin, LblUsername, Username, LblPassword, Password,
				LblOptions, IsSaveOnlyHasPhone, LblPhoneFormat, PhoneFormat, LblFilterPhoneInitial, FilterPhoneInitial,
				FilterPhoneInitialInfo, LblInterval, LblIntervalList, IntervalListMin, LblDash1, IntervalListMax,
				LblSecond1, LblIntervalNextPage, IntervalNextPageMin, LblDash2, IntervalNextPageMax, LblSecond2,
				LblIntervalDetail, IntervalDetailMin, LblDash3, IntervalDetailMax, LblSecond3, BtnReset });
			TabFilters.Controls.AddRange(new Control[] { FilterUrls, LblFilterUrls });
			Tab1.TabPages.AddRange(new[] { TabOptions, TabFilters });
			Controls.Add(Tab1);
			Tab1.BringToFront();
			ClientSize = new Size(470, 500);
			StartPosition = FormStartPosition.CenterParent;

			Load += FrmWelroVikSetting_Load;
			BtnReset.Click += BtnReset_Click;
			PhoneFormat.SelectedIndexChanged += PhoneFormat_SelectedIndexChanged;
			IsSaveOnlyHasPhone.CheckedChanged += IsSaveOnlyHasPhone_CheckedChanged;
			FilterPhoneInitial.TextChanged += FilterPhoneInitial_TextChanged;
			Username.TextChanged += Username_TextChanged;
			Password.TextChanged += Password_TextChanged;
			FilterUrls.TextChanged += FilterUrls_TextChanged;
			foreach (var box in new[] { IntervalListMin, IntervalListMax, IntervalNextPageMin, IntervalNextPageMax, IntervalDetailMin, IntervalDetailMax })
				box.TextChanged += Interval_TextChanged;
		}
	}
}
