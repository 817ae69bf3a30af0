/*
 * Points to win-scene settings; CupAnimData is marked Serializable so Unity can store its hand,
 * prefab and instance fields inline, as WonAnimSettingParam.cupData does.
 */
using UnityEngine;

public class WonCupSettingParam : BaseCommandParam {

	public enum Hand {
		Left,
		Right
	}
	[System.Serializable]
	public class CupAnimData {
		public Hand playerHand;
		public GameObject prefab;
		public GameObject instance;

		public CupAnimData ()
		{

		}
	}
	
	public WonAnimSettingParam wonCupSceneSettings;
    
    public static WonCupSettingParam Create()
    {
        return ScriptableObject.CreateInstance<WonCupSettingParam>();
    }
}
