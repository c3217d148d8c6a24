/*
 * Plain data for one mission entry, filled by the constructor: scene name, display name,
 * description, unit count, awailable and required stars. Mission uses sceneName as the key for
 * stored states.
 */
using UnityEngine;

namespace me.load.unity.cosmo {
public class MissionInfo
{
	public string sceneName;
	public string name;
	public string description;
	public int unitsCount;
	
	public int[] awailable;
	public int requireStars;
	
	public MissionInfo(string pSceneName, string pName, string pDescription, int pUnitsCount, int[] pAwailable, int pRequireStars)
	{
		sceneName = pSceneName;
		name= pName;
		description= pDescription;
		unitsCount= pUnitsCount;
		awailable = pAwailable;
		requireStars = pRequireStars;
	}
}

}
