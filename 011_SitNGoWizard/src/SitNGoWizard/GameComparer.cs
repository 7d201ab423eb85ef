/*
 * Sorts games by start time when both times are set, then numerically by name when both names
 * parse as integers, and otherwise by string comparison of the names.
 */
using System;
using System.Collections;

namespace SitNGoWizard
{
	public class GameComparer : IComparer
	{
		int IComparer.Compare(Object x, Object y)
		{
			Game gameX = x as Game;
			Game gameY = y as Game;
			// Unset times (zero ticks) or equal times fall through to the name comparisons below.
			if (0 < gameX.StartTime.Ticks && 0 < gameY.StartTime.Ticks)
			{
				if (gameX.StartTime.Ticks < gameY.StartTime.Ticks)
				{
					return -1;
				}
				else if (gameX.StartTime.Ticks > gameY.StartTime.Ticks)
				{
					return 1;
				}
			}

			// next sort by file name
			int numberX = 0;
			int numberY = 0;
			if (int.TryParse(gameX.Name, out numberX) && int.TryParse(gameY.Name, out numberY))
			{
				if (numberX < numberY) return -1;
				if (numberX > numberY) return 1;
			}

			return gameX.Name.CompareTo(gameY.Name);
		}
	}
}
