/*
 * On click, calls Button_Play on the MainMenu_Normal object's Panel_IngameMenu.
 */
using UnityEngine;

public class TapToStart : MonoBehaviour {

    void OnClick()
    {
        GameObject.Find("MainMenu_Normal").GetComponent<Panel_IngameMenu>().Button_Play();
    }
}
