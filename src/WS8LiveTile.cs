/*
 * Declares a MonoBehaviour whose one private method takes two byte arrays and has an empty body.
 */
using UnityEngine;

public class WS8LiveTile : MonoBehaviour
{
    private void UpdateTile(byte[] liveTile_medium, byte[] liveTile_wide)
    {         
    }
}
