/// <summary>
/// The menus' sound effects, by tag ("menuEnter") or by the tag's hash. No audio plays here.
/// </summary>
public class GameFXManager
{
    static GameFXManager instance;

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

    public void Play(string soundTag)
    {
        Play(soundTag.GetHashCode());
    }

    public void Play(int soundTagHash)
    {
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
