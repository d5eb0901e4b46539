/*
 * Walks up the parents and enables the child light only when some ancestor carries PlayerScript,
 * so a torch placed anywhere else stays dark.
 */
using UnityEngine;

public class TorchScript : MonoBehaviour 
{
    public bool enable_once;

    void Start ()
    {
        if (enable_once)
        {
            GetComponentInChildren<Light>().enabled = true;
            enable_once = false;
        }

        bool enable = false;
        Transform current = transform.parent;
        while (current != null)
        {
            enable = current.GetComponent<PlayerScript>() != null;
            if (enable)
                break;
            current = current.parent;
        }

        GetComponentInChildren<Light>().enabled = enable;
    }		
}
