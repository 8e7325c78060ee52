using System;
using UnityEngine;

public class NewMenuButton : MonoBehaviour {

    [SerializeField]
    private GameObject option;

    [SerializeField]
    private GameObject pause;
    
    public void OnClick(String name)
    {
        // Any name other than Options_button acts as resume: options is shown and pause is hidden.
        if (name == "Options_button")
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
