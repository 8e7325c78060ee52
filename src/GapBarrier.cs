/*
 * Once per enable, stops the scroll when the player touches the barrier while their current
 * control reports them dead. The flag is cleared in OnEnable.
 */
using UnityEngine;

public class GapBarrier : MonoBehaviour 
{		
	bool stoppedPlayer = false;

    void OnEnable()
    {
        stoppedPlayer = false;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
		if (stoppedPlayer)
		{
			return;
		}
		
		if(col.CompareTag("Player")) 
		{
			if ( GameController.Instance.Player.GetComponent<StateSwitcher>().GetCurrentControl().playerDead )
			{
				GameController.Instance.ScrollController.SetScrollSpeed(0, false, false);
				stoppedPlayer = true;
			}
		}
	}
}
