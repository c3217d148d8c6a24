/*
 * Holds a mission entry's UI references, including sprites, labels, icons and a button, as public
 * fields with no behavior.
 */
using UnityEngine;

namespace me.load.unity.cosmo {
public class MissionBlock : MonoBehaviour 
{
	public GameObject icon;
	
	public UISprite missionClose;
	public UISprite star;
	public UISprite Path;
	
	public UILabel mission;
	public UILabel black;
	
	public UILabel number;
	public UILabel x;
	
	
	public GameObject activeIcon;
	public UIButtonClick passiveIcon;
}

}
