/*
 * Only stores a level tag and an entrance number for other code; it has no behaviour.
 */
using UnityEngine;

public class Cave_effect : MonoBehaviour 
{
    public string level_tag;
    public int entrance;
}
