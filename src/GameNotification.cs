using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameNotification : MonoBehaviour {
    #region singleton
    public static GameNotification instance = null;
    /// <summary>
    /// Extra copies destroy themselves, so only the first notification object survives scene loads.
    /// </summary>
    void Singleton()
    {
        StopAllCoroutines();

        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);

        }
        else
        {
            Destroy(this.gameObject);
        }
    }
    #endregion

    private TweenOffset tween;
    private float timer;
    /// <summary>
    /// State 1 means ready to show the next message, and state 2 means a message is sliding in or
    /// showing.
    /// </summary>
    private int state;
    private Queue<string> queue;
	private UILabel description;

	void Awake()
	{
		Singleton();
	}

    // Use this for initialization
	void Start () 
    {
	    tween = GetComponent<TweenOffset>();
        queue = new Queue<string>();
		description = transform.Find("Description").GetComponent<UILabel>();
        timer = -1f;
        state = 1;
	}
	

	public void Show (string message)
	{
		queue.Enqueue(message);

		PlayNoti();
	}

    void PlayNoti()
    {
        // While a message is showing, new ones wait in the queue; TweenDone later plays them.
        if (queue.Count > 0 && state == 1)
        {
            state = 2;
            // A tween that is nearly finished is pulled back to 0.74, so the slide-in stays
            // visible.
            if (tween.tweenFactor >= 0.95)
            {
                tween.tweenFactor = 0.74f;
            }
            tween.to = new Vector2 (tween.to.x, -0.22f); 
            tween.PlayForward();
			description.text = queue.Peek();
            queue.Dequeue();
            
        }
    }

	// Update is called once per frame
	void Update () 
    {
		// A timer of -1 means no slide-out is pending.
		if (timer != -1 && Time.time > timer)
        {
            tween.PlayReverse();
            timer = -1;
            state = 1;
        }
	}

    /// <summary>
    /// Expected to be called when the tween finishes. After the slide-in, it schedules the
    /// slide-out for 2 seconds later, when the next message may show; after the slide-out, it
    /// shows the next queued message.
    /// </summary>
    public void TweenDone()
    {
        if (state == 2)
        {
            timer = Time.time + 2f;
        }
        else if (state == 1)
        {
            PlayNoti();
        }
    }
}
