/*
 * Asset holding parallel lists of top and bottom numbers for a domino set.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "DominoSet", menuName = "ScriptableObjects/DominoSet", order = 1)]
public class DominoSet : ScriptableObject {
    [HideInInspector]
    public List<int> tops;
    [HideInInspector]
    public List<int> bots;
    /// <summary>
    /// Count of tops as a float, 0 when the list is null.
    /// </summary>
    public float size { 
        get { 
            if (tops == null) {
                return 0;
            }
            return tops.Count; 
        } 
    }
}
