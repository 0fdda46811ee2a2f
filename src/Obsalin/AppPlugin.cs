/*
 * The host reaches the account's working window through these calls: Start and ResetCount pass
 * straight to it, and Stop closes it.
 */
using System.Threading.Tasks;

namespace Obsalin
{
	public class AppPlugin : IPlugin2
	{
		public readonly Account Account;

		public readonly FrmWelroVik FrmPlugin;

		public readonly FrmTemplate FrmTemplate;

		public AppPlugin(Account account, object frmMenu)
		{
			Account = account;
			FrmPlugin = new FrmWelroVik(account, (dynamic)frmMenu);
			// The working window must be built first, because the template window takes it as an
			// argument.
			FrmTemplate = new FrmTemplate(account, (dynamic)frmMenu, FrmPlugin);
		}

		public string Name()
		{
			return Account.Code + Module1.SERT("騂", 975870511) + Account.Id;
		}

		public FrmTemplate PluginForm()
		{
			return FrmTemplate;
		}

		public void Stop()
		{
			FrmPlugin.Close();
		}

		public void ResetCount()
		{
			FrmPlugin.ResetCount();
		}

		/// <summary>
		/// Nothing is awaited, so the window starts synchronously and the task is already complete
		/// when returned.
		/// </summary>
		public async Task Start()
		{
			FrmPlugin.Start();
		}
	}
}
