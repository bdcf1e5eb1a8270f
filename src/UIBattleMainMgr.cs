/*
 * Unity component exposing a camera and UI root for assignment in the inspector.
 */
using UnityEngine;

public class UIBattleMainMgr : MonoBehaviour
{
    public Camera _MainCamera;  
    public GameObject _UIRoot;

}
