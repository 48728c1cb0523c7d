/*
 * Sets the level cap at 40 and the experience threshold for each level; level 1 needs 0 and level
 * 2 needs 300, and any level beyond 41 reads the last entry.
 */
using System;

public class NyankoLevelSettings : LevelSettings
{
	public override int maxLevel
	{
		get { return 40; }
	}
	
	public override int GetExpForLevel(int level)
	{
		int[] expTable = new []
		{
			0,     300,  450,  675,  900,  1125, 1350, 1575, 1650, 1800,
			2100,  2400, 2700, 3000, 3600, 4050, 4500, 4950, 5400, 5850,
			6600,  7200, 7800, 8400, 9000, 9600, 10800, 11700, 12600, 13500,
			14400, 15300, 16800, 18000, 19200, 20400, 21600, 22800, 24000, 25200,
			26400
		};
		return expTable[Math.Min(level -1, expTable.Length - 1)];
	}
}
