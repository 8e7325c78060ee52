/*
 * Writes the given distance plus "m" into the child Score Text mesh.
 */
using UnityEngine;

public class HighscoreSign : MonoBehaviour 
{
	private TextMesh ScoreTextMesh;

	
	public void Init(string distance)
    {
        ScoreTextMesh = transform.Find("Score Text").GetComponent<TextMesh>();
        ScoreTextMesh.text = distance + "m";
	}

}
