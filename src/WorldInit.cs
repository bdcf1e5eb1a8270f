using UnityEngine;

/// <summary>
/// Root of the world scene: holds the world and 2D city scene roots and the followers that keep the
/// parallax layers and the water in step with the camera.
/// </summary>
public class WorldInit : MonoBehaviour
{
    private static WorldInit _Instance = null;

    public static WorldInit Instance
    {
        get
        {
            return _Instance;
        }
    }

    public GameObject MyWorldSceneMainObj = null;

    public GameObject My2DCitySceneMainObj = null;

    public GameObject obj_f1 = null;

    public GameObject obj_f2 = null;

    public UpdateWorldPosByTarget WorldUpdatePosByTarget = null;

    public UpdateWaterControl WorldUpdateWaterControl = null;

    void Awake()
    {
        _Instance = this;
    }

    void OnDestroy()
    {
        if (_Instance == this)
        {
            _Instance = null;
        }
    }
}
