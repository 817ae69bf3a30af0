/*
 * Bundles win-celebration settings: an effect ID, player, keeper and mate clips with their wrap
 * modes, a camera clip, particle prefabs with an instance list, and cup data. Unlike its sibling
 * params, it derives directly from ScriptableObject.
 */
using System.Collections.Generic;
using UnityEngine;

public class WonAnimSettingParam : ScriptableObject
{
	public string sceneEffectID;
	public AnimationClip[] mateAnimations;

	public AnimationClip keeperAnimation;

	public AnimationClip playerAnimation;

	public WrapMode playerWrapMode;
	public WrapMode keeperWrapMode;
	public WrapMode[] mateWrapMode;

	public AnimationClip cameraAnim;

	public GameObject[] particles;
	public List<GameObject> particlesInstnce; 


	public WonCupSettingParam.CupAnimData cupData;
	
	public static WonAnimSettingParam Create()
    {
        return ScriptableObject.CreateInstance<WonAnimSettingParam>();
    }
}
