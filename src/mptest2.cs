/*
 * Lets two test panels share one screen: Awake shows user1 and hides user2. A bottom-left button
 * then flips the active state of both objects and is labeled with the name of the hidden one.
 */
using UnityEngine;

public class mptest2 : MonoBehaviour{
    public mptest user1;
    public mptest user2;

    void Awake() {
        user1.gameObject.SetActive(true);
        user2.gameObject.SetActive(false);
    }

    void OnGUI() {
        if (UnityEngine.GUI.Button(new Rect( 0, Screen.height-50, 100, 50 ), "switch to\n"+(user1.gameObject.activeSelf == true ? user2.gameObject.name : user1.gameObject.name))) {
            bool active1 = user1.gameObject.activeSelf;
            bool active2 = user2.gameObject.activeSelf;

            user1.gameObject.SetActive(!active1);
            user2.gameObject.SetActive(!active2);
        }
    }
}
