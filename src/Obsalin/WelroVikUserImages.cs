/*
 * Describes one profile picture; its id is a long, wider than the user's int id.
 */
using System.Diagnostics.CodeAnalysis;

namespace Obsalin
{
	[SuppressMessage("ReSharper", "InconsistentNaming")]
	public class WelroVikUserImages
	{
		public string external_id { get; set; }
		public int height { get; set; }
		public long id { get; set; }
		public string url { get; set; }
	}
}
