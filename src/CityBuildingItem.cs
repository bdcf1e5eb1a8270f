/*
 * Plain data pairing a prefab with an animation id string.
 */
using UnityEngine;

public class CityBuildingItem
{
    public GameObject Prefab;
    public string AnimIds;
}
