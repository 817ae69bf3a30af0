/*
 * Holds one lazily created GamePreloader; the private constructor forces every access through
 * Instance, which builds it on first read.
 */
using UnityEngine;

public class GamePreloader
{
    private GamePreloader()
    {
    }

    private static GamePreloader instance = null;

    public static GamePreloader Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GamePreloader();
            }
            return instance;
        }
    }

}
