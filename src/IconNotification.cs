/*
 * Notification marker: Activate shows the object and starts its animation, and Deactivate stops
 * the animation and hides the object.
 */
using UnityEngine;

public class IconNotification : MonoBehaviour
{
    [SerializeField]
    private Animation iconAnimation;

    private void Awake()
    {
        enabled = false;
    }

    public void Activate()
    {
        // Skipped while the animation is already playing, so repeated calls don't restart it.
        if(!iconAnimation.isPlaying)
        {
            gameObject.SetActive(true);
            iconAnimation.Play();
        }
    }

    public void Deactivate()
    {
        if(iconAnimation != null)
        {
            iconAnimation.Stop();
        }
        gameObject.SetActive(false);
    }
}
