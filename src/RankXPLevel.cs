using UnityEngine;

public class RankXPLevel
{
	
	/// <summary>
	/// Must stay ascending, because RankLevel stops at the first threshold not reached.
	/// </summary>
	static int[] rankLimits = { 0, 500, 1500, 3000, 5000, 7500, 10000, 11000, 12500, 14000,
				16000, 20000, 25000, 30000, 40000, 45000, 50000, 65000, 80000, 100000 };
	
	
	/// <summary>
	/// Returns the next rank's threshold. For example, 1200 XP is rank 2, giving 1500 here and 500
	/// from prevMaxRankXP. At the top rank it returns 100000.
	/// </summary>
	public static int currentMaxRankXP (int xp)
	{
		int rankLevel = RankLevel (xp);
		if (rankLevel < rankLimits.Length)
			return rankLimits [rankLevel];
		else
			return rankLimits [rankLevel - 1];
	}
	
	//Calcualtes The Max Limit Of XP Level From The Current XP
	public static int prevMaxRankXP (int xp)
	{
		int rankLevel = RankLevel (xp);
		if (rankLevel < rankLimits.Length)
			return rankLimits [rankLevel - 1];
		else
			return rankLimits [(rankLevel - 1)];			
	}
	
	//Calcualtes The Rank From The Current XP
	public static int RankLevel (int XPLevels)
	{
		// Ranks are 1-based, so XP below 0 still gives rank 1.
		int rank = 1;
		for (int i = 0; i < rankLimits.Length; i++) {
			if (XPLevels >= rankLimits [i])
				rank = i + 1;
			else
				break;
		}
		return rank;
	}
	
}
