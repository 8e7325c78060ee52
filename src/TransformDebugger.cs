using UnityEngine;

public class TransformDebugger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        // Logs every frame in which the y rotation is not zero, with the parent animator's
        // normalized time.
        if (transform.eulerAngles.y != 0)
        {
            Debug.Log(Time.time + " y is not null: y=" + transform.eulerAngles.y);
            Debug.Log(transform.parent.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime.ToString());
        }
	}
}
