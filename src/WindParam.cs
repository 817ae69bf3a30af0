/*
 * Holds a required level and minimum and maximum force vectors; Create instantiates it.
 */
using UnityEngine;

public class WindParam : BaseCommandParam 
{
	public int levelRequired;
    public Vector3 minForce;
	public Vector3 maxForce;
    
    public static WindParam Create()
    {
        return ScriptableObject.CreateInstance<WindParam>();
    }

}
