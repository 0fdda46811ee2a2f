/*
 * A listing whose seller is still to be read.
 */
namespace Obsalin
{
	public class LeadTarget
	{
		public string Id { get; set; }
		public int UserId { get; set; }
		public string Url { get; set; }
	}
}
