/*
 * Holds a showroom's postal address as plain strings.
 */
using System.Diagnostics.CodeAnalysis;

namespace Obsalin
{
	[SuppressMessage("ReSharper", "InconsistentNaming")]
	public class WelroVikShowroomAddress
	{
		public string Pincode { get; set; }
		public string addressLine1 { get; set; }
		public string addressLine2 { get; set; }
		public string locality { get; set; }
		public string city { get; set; }
		public string state { get; set; }
		/// <summary>
		/// Coordinates are kept as text, so callers must parse them before any numeric use.
		/// </summary>
		public string latitude { get; set; }
		public string longitude { get; set; }
	}
}
