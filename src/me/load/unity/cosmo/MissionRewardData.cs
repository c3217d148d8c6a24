/*
 * Plain reward data for one mission, filled by the constructor. CalcMissionMoney indexes
 * MissionReward by difficulty and adds WinBonus on a first win.
 */
using UnityEngine;

namespace me.load.unity.cosmo {
public class MissionRewardData 
{
	public int[] MissionReward;
	public int WinBonus;
	public int BasicBonusCost;
	public int AdditionalBonusCost;
	public int MoneyForKillerEnemy;
	
	public MissionRewardData(int[] missionReward, int winBonus, int basicBonusCost, int additionalBonusCost, int moneyForKillerEnemy)
	{
		MissionReward = missionReward;
		WinBonus = winBonus;
		BasicBonusCost = basicBonusCost;
		AdditionalBonusCost = additionalBonusCost;
		MoneyForKillerEnemy = moneyForKillerEnemy;
	}
}

}
