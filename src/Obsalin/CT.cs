/*
 * The captions of the windows, in English.
 */
namespace Obsalin
{
	/// <summary>
	/// Keeps every window caption as a settable English string, shared through one static instance
	/// that the forms read whenever they translate.
	/// </summary>
	public class CT
	{
		/// <summary>
		/// TranslateForm reads Current again on each call, so a form shows a replaced instance only
		/// after its TranslateForm runs once more.
		/// </summary>
		public static CT Current { get; set; } = new CT();

		public string Options { get; set; } = "Options";
		public string Filters { get; set; } = "Filters";
		public string Login { get; set; } = "Login";
		public string Username { get; set; } = "Username";
		public string Password { get; set; } = "Password";
		public string IsSaveOnlyHasPhone { get; set; } = "Save only leads with a phone";
		public string Interval { get; set; } = "Interval";
		public string GetList { get; set; } = "Get list";
		public string NextPage { get; set; } = "Next page";
		public string GetDetail { get; set; } = "Get detail";
		public string Seconds { get; set; } = "seconds";
		public string FilterBlockedUrls { get; set; } = "Blocked URLs, one part a line";
		public string ResetDefault { get; set; } = "Reset default";
		public string PhoneInitial { get; set; } = "phone initial";
		public string Keyword { get; set; } = "Keyword";
		public string Limit { get; set; } = "Limit";
		/// <summary>
		/// ShowData fills {0}, {1} and {2} with the inserted, updated and ignored totals, so any
		/// replacement text needs those three placeholders.
		/// </summary>
		public string Counts { get; set; } = "Inserted {0}, updated {1}, ignored {2}";
	}
}
