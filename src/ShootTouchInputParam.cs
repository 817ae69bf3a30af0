/*
 * Stores shot tuning values as a ScriptableObject-derived parameter asset; Create builds one in
 * code.
 */
using UnityEngine;

public class ShootTouchInputParam : BaseCommandParam 
{
	public float yMaxAirPositiveSpinFactor = 0.8f;
	public float spin_Y_Reduction = 3.0f;
	public float verticalSpinByForce = 0.2f;
	public float deadSpinZoneDelta = 0.25f;
	public float maxForceValue = 19.0f;
	public float maxSpinFactor = 1.0f;
	public float minForceValue = 10.0f;
	public float minSpinFactor = 0.25f;
	public float constYForceMagn = 4.0f;
	public float constDivisorFactorYForceMagn = 4.0f;
	public float minForceThreshForUpForce = 0.15f;
	public float maxForceThreshForUpForce = 0.7f;
	
	public static ShootTouchInputParam Create()
	{
		return ScriptableObject.CreateInstance<ShootTouchInputParam>();
	}

	public static float getParamInfluncedBySkill(float paramMinValue, float paramMaxValue,float skillValue){
		// This is a linear blend: with min 10, max 19 and skill 0.5 it gives 10 + 9 * 0.5 = 14.5.
		// Skill is not clamped, so a skill of 1.5 gives 23.5.
		float val = paramMinValue +  (paramMaxValue - paramMinValue) * skillValue;
		return val;
	}
}
