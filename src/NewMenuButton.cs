/*
 * Switches between the option and pause objects: the "Options_button" name shows pause and hides
 * option, and any other name does the reverse.
 */
using System;
using UnityEngine;

public class NewMenuButton : MonoBehaviour {

    [SerializeField]
    private GameObject option;

    [SerializeField]
    private GameObject pause;
    
    public void OnClick(String buttonName)
    {
        if (buttonName == "Options_button")
        {
            option.SetActive(false);
            pause.SetActive(true);
        }
        else // resume_button
        {
            option.SetActive(true);
            pause.SetActive(false);
        }
    }
}
