/*
 * Spawns a fixed set of cloud items under this object and makes this layer follow a parent's
 * movement. OnEnable subscribes to the game's land resource data event, and OnDisable unsubscribes
 * and clears MoveStart. The first event after enabling sets MoveStart and, if there are no
 * children yet, adds CloudCount items, each given the UI camera. LateUpdate then shifts this
 * object each frame by the parent's position change, scaled by speed.
 */
using System.Runtime;
using net_pb;
using UnityEngine;

public class CloudsUI : MonoBehaviour
{
    public GameObject Parent;

    public float speed;

    public Camera Cam;

    private int CloudCount;

    private Vector3 LastPosition;

    private Vector3 CurrentPosition;

    private GameObject CloudPrefab;

    private bool MoveStart;

    private void Awake()
    {
        speed = 1f;
        CloudCount = 8;
        if (Cam == null)
        {
            // When no camera is assigned, it is taken from the UICamera found among the parent's
            // children, so a missing parent or UICamera throws here.
            Cam = gameObject.transform.parent.GetComponentInChildren<UICamera>().gameObject.GetComponent<Camera>();
        }
        CloudPrefab = GameAssetCache.LoadPrefab("Prefabs/World/CloudItem", false, true, true) as GameObject;
        MoveStart = false;
    }

    private void Start()
    {
    }

    private void OnEnable()
    {
        Singleton<Game>.Instance.S2CWorldLandResDataEvt += RefreshBuildLandData;
    }

    private void OnDisable()
    {
        MoveStart = false;
        Singleton<Game>.Instance.S2CWorldLandResDataEvt -= RefreshBuildLandData;
    }

    private void RefreshBuildLandData(S2CRsses reses)
    {
        MoveStart = true;
        AddCloudList();
    }

    private void LateUpdate()
    {
        LastPosition = CurrentPosition;
        CurrentPosition = Parent.gameObject.transform.localPosition;
        // On the first frame LastPosition is still zero, so the shift is the parent's whole local
        // position. A horizontal change always moves the layer, while a vertical-only change moves
        // it only once MoveStart is set. With speed 1, a parent step of (10, 0) moves this object
        // by (10, 0).
        if (LastPosition.x != CurrentPosition.x || (LastPosition.y != CurrentPosition.y && MoveStart))
        {
            gameObject.transform.localPosition += speed * (CurrentPosition - LastPosition);
        }
    }

    private void AddCloudList()
    {
        // Existing children mean the clouds were already added, so repeated events do not add
        // duplicates.
        if (gameObject.transform.childCount > 0)
        {
            return;
        }
        GameObject cloud = null;
        for (int num = 0; num < CloudCount; num++)
        {
            cloud = NGUITools.AddChild(gameObject, CloudPrefab);
            cloud.GetComponent<CloudItemUI>().InitCloudItem(Cam);
        }
    }
}
