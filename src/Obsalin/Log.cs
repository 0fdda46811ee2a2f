/*
 * One step of a run, as the working window lists it.
 */
using System;

namespace Obsalin
{
	public class Log
	{
		public DateTime Time { get; set; }
		public string Type { get; set; }
		public string Text { get; set; }
	}
}
