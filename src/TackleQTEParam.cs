/*
 * Holds tackle QTE data: player and ball objects, four animation names that default to their field
 * names, a status and two position vectors; Create instantiates it.
 */
using UnityEngine;

public class TackleQTEParam : BaseCommandParam 
{
	public GameObject player;
	public GameObject ball;
	public string interceptAnimName = "interceptAnimName";
	public string ballAnimName = "ballAnimName";
	public string fallAnimName = "fallAnimName";
	public string injuriesAnimName = "injuriesAnimName";
	public TackleQTEStatus status;
	public Vector3 originalPelvisPos;
	public Vector3 animationDisplace;   


	public static TackleQTEParam Create()
    {
        return ScriptableObject.CreateInstance<TackleQTEParam>();
    }
}
