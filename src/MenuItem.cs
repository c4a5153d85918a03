/*
 * One menu entry: its caption, icon path, and page type to create.
 */
using System;

namespace IxraTia
{
	public class MenuItem
	{
		public MenuItem()
		{
		}

		public string Title { get; set; }

		public string IconSource { get; set; }

		public Type TargetType { get; set; }
	}
}
