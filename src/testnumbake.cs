/*
 * A test button bakes a random shirt number with the name PLAYER into a texture and gives the
 * texture to the player configuration.
 */
using UnityEngine;
        
public class testnumbake : MonoBehaviour 
{
    public PlayerConfiguration playerConf;

    void OnGUI() 
    {
        if(GUI.Button(new Rect(0, Screen.height * 0.4f, 100, 50), "NUMBER"))
        {
            var bakeParams = new NameBakeParams("shirt_number");
            bakeParams.name = "PLAYER";
            // Integer Random.Range excludes its maximum, so numbers run from 0 to 98.
            bakeParams.number = UnityEngine.Random.Range(0, 99).ToString();

            SoccerBaker.Instance.Bake(bakeParams, OnNumberBaked);
        }
    }

    private void OnNumberBaked(BakeParams bakeParams, Texture2D texture)
    {
        playerConf.SetNumber(texture);
    }
}
