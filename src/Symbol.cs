/*
 * Serializable holder for one sprite, so Symbol values can be edited in the Unity inspector.
 */
using UnityEngine;

[System.Serializable]
public class Symbol
{
    [SerializeField]
    public Sprite Image;

}
