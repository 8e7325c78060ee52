/*
 * Sends mouse presses, by object name, to the root's NewMenuButton.
 */
using UnityEngine;

public class NewMenuButtonClick : MonoBehaviour
{
    void OnMouseDown()
    {
        transform.root.GetComponent<NewMenuButton>().OnClick(gameObject.name);
    }

}
