/*
 * Keeps its object, with the chosen wordgroup, alive across scene loads.
 */
using UnityEngine;

public class PreservedWordgroupInfo : MonoBehaviour
{
    public Wordgroup CurrentWordgroup;
    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }
}
