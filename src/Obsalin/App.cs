/*
 * What the plug-in's windows share: the forms to translate, the debug trace and the
 * marketplace's address from the host program's config.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Windows.Forms;

namespace Obsalin
{
	public static class App
	{
		public static List<Form> TranslateForms = new List<Form>();

		public static string BaseUrl { get; set; } = ConfigurationManager.AppSettings["BaseUrl"];

		public static void Debug(string text, string type)
		{
			Trace.WriteLine(text, type);
		}
	}
}
