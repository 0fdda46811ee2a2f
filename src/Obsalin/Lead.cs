/*
 * One seller found by a run: the profile's id, name, phone and kind, and the listing's url.
 */
namespace Obsalin
{
	public class Lead
	{
		public int Id { get; set; }
		public string Name { get; set; }
		public string Phone { get; set; }
		public bool IsBusiness { get; set; }
		public string Url { get; set; }
	}
}
