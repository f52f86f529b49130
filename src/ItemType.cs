/*
 * The five kinds of reward that a store product can give.
 */
using UnityEngine;

public enum ItemType
{
    Gold,
    Cash,
    Pack,
    UnlockAll,
    RemoveAds
}
