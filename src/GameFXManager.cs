using System.Collections.Generic;

/// <summary>
/// The menus' sound effects, by tag ("menuEnter") or by the tag's hash. No audio plays here: each
/// sound is recorded, as its tag hash, in the order played.
/// </summary>
public class GameFXManager
{
    static GameFXManager instance;

    readonly List<int> played = new List<int>();

    public static GameFXManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameFXManager();
            }
            return instance;
        }
    }

    public List<int> Played { get { return played; } }

    public void Play(string soundTag)
    {
        Play(soundTag.GetHashCode());
    }

    public void Play(int soundTagHash)
    {
        played.Add(soundTagHash);
    }

    public void PlayButtonClick()
    {
        Play("click");
    }

    public void PlayHidePopUp()
    {
        Play("popupOut");
    }
}
