/*
 * Holds one marketplace user's profile as plain settable properties, nesting the picture and
 * showroom types; nothing here validates or computes values.
 */
using System.Diagnostics.CodeAnalysis;

namespace Obsalin
{
	[SuppressMessage("ReSharper", "InconsistentNaming")]
	public class WelroVikUserData
	{
		public string about { get; set; }
		public bool anonymous { get; set; }
		public bool has_phone { get; set; }
		public int id { get; set; }
		public WelroVikUserImages[] images { get; set; }
		public bool is_banned { get; set; }
		public bool is_business { get; set; }
		public bool is_phone_visible { get; set; }
		public string lang { get; set; }
		/// <summary>
		/// Typed as object, so any value can be stored and callers must check its runtime type
		/// before using it.
		/// </summary>
		public object locations { get; set; }
		public string name { get; set; }
		public bool name_provided { get; set; }
		public string phone { get; set; }
		public WelroVikShowroomAddress showroom_address { get; set; }
		public string verification_status { get; set; }
	}
}
