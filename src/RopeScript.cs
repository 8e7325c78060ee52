/*
 * Declares an empty component with only an empty public constructor.
 */
using UnityEngine;

public class RopeScript : MonoBehaviour {

	public RopeScript()
	{}

}
