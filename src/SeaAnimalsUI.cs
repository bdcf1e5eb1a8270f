/*
 * Spawns animal items under this object once the game's land resource data event fires, and moves
 * this layer with a parent object. OnEnable and OnDisable subscribe and unsubscribe. The event
 * sets MoveStart and fills the layer only while it has no children. LateUpdate adds the parent's
 * per-frame position change multiplied by speed. Each item receives the UI camera found in Awake
 * when none is assigned.
 */
using System.Runtime;
using net_pb;
using UnityEngine;

public class SeaAnimalsUI : MonoBehaviour
{
    public GameObject Parent;

    public float speed;

    public Camera Cam;

    private int BirldsCount;

    private int FishCout;

    private Vector3 LastPosition;

    private Vector3 CurrentPosition;

    private GameObject AnimalPrefab;

    private GameObject UnderWaterAnimalPrefab;

    private bool MoveStart;

    private void Awake()
    {
        speed = 1f;
        BirldsCount = 10;
        // With FishCout at 0, the second loop in AddCloudList adds nothing, so only BirldsCount
        // (10) items are created.
        FishCout = 0;
        if (Cam == null)
        {
            Cam = gameObject.transform.parent.GetComponentInChildren<UICamera>().gameObject.GetComponent<Camera>();
        }
        AnimalPrefab = GameAssetCache.LoadPrefab("Prefabs/World/SeaAnimalsItemUI", false, true, true) as GameObject;
        UnderWaterAnimalPrefab = GameAssetCache.LoadPrefab("Prefabs/World/SeaUnderWaterAnimals", false, true, true) as GameObject;
        MoveStart = false;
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
        // On the first frame the shift equals the parent's whole local position, because
        // LastPosition starts at zero. Vertical-only changes count only after MoveStart is set.
        if (LastPosition.x != CurrentPosition.x || (LastPosition.y != CurrentPosition.y && MoveStart))
        {
            gameObject.transform.localPosition += speed * (CurrentPosition - LastPosition);
        }
    }

    private void AddCloudList()
    {
        if (gameObject.transform.childCount > 0)
        {
            return;
        }
        GameObject animal = null;
        for (int i = 0; i < BirldsCount; i++)
        {
            animal = NGUITools.AddChild(gameObject, AnimalPrefab);
            animal.GetComponent<SeaAnimalsItemUI>().InitSeaAnimalsItemUI(Cam);
        }
        for (int j = 0; j < FishCout; j++)
        {
            animal = NGUITools.AddChild(gameObject, UnderWaterAnimalPrefab);
            animal.GetComponent<SeaUnderWaterAnimals>().InitSeaUnderWaterAnimals(Cam);
        }
    }
}
