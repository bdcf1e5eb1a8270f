/*
 * Keeps a 2 by 2 grid of water tiles around a camera by moving any tile that falls too far
 * off-screen to the far side of the grid. Awake registers the instance and allocates the grid.
 * Start runs once, or on demand, to record the screen size and build the tiles around the camera.
 * SetWaterPosByCamera recentres the grid, stores the camera position as the reference and enables
 * LateUpdate. LateUpdate then compares the camera with that reference and moves tiles across the
 * grid as needed.
 */
using System.Runtime;
using UnityEngine;

public class UpdateWaterControl : MonoBehaviour
{
    /// <summary>
    /// Margin added beyond half the screen on each side before a tile counts as out of view.
    /// </summary>
    private const float _AddDis = 2000f;

    private const int _CreateWaterListWidth = 2;

    private const int _CreateWaterListHeight = 2;

    public Camera WaterCamera;

    public float WaterScale = 5f;

    public float OneWaterWidth = 5000f;

    public float OneWaterHeight = 3886f;

    private float _ScreenWidth;

    private float _ScreenHeight;

    private GameObject[,] _WaterList;

    private static UpdateWaterControl _Intance;

    private Vector3 _CameraPos = Vector3.zero;

    private Vector3 _CurrPos = Vector3.zero;

    private Vector3 _CameraPosOld = Vector3.zero;

    private GameObject _CurrUnActiveGoj;

    private float _DirX;

    private float _DirY;

    private bool _UpdatePos;

    private bool isStart;

    public static UpdateWaterControl Intance
    {
        get
        {
            return _Intance;
        }
    }

    private void Awake()
    {
        // The most recently awakened instance becomes the one returned by Intance.
        _Intance = this;
        _WaterList = new GameObject[2, 2];
    }

    private void Start()
    {
        if (!isStart)
        {
            _ScreenWidth = Screen.width;
            _ScreenHeight = Screen.height;
            InitWater();
            isStart = true;
        }
    }

    private void LateUpdate()
    {
        if (_UpdatePos)
        {
            UpdateWater();
        }
    }

    private void InitWater()
    {
        GameObject gameObject = GameAssetCache.LoadPrefab("Prefabs/World/BgWaterPrefab", false, true, true) as GameObject;
        GameObject gameObject2 = null;
        _CameraPos = WaterCamera.transform.localPosition;
        // Subtracting 2 * W / 2 and adding W / 2 leaves camera x minus W / 2, so the two columns
        // straddle the camera. With W 5000 and camera x 0, the tiles sit at -2500 and 2500; the
        // rows sit at -1943 and 1943.
        _CameraPos.x = WaterCamera.transform.localPosition.x - 2f * OneWaterWidth / 2f + OneWaterWidth / 2f;
        _CameraPos.y = WaterCamera.transform.localPosition.y - 2f * OneWaterHeight / 2f + OneWaterHeight / 2f;
        _CurrPos = _CameraPos;
        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < 2; j++)
            {
                gameObject2 = NGUITools.AddChild(base.gameObject, gameObject);
                _WaterList[i, j] = gameObject2;
                gameObject2.transform.localScale = new Vector3(WaterScale, WaterScale, WaterScale);
                _CurrPos = gameObject2.transform.localPosition;
                _CurrPos.x = _CameraPos.x + (float)i * OneWaterWidth;
                _CurrPos.y = _CameraPos.y + (float)j * OneWaterHeight;
                // Depth comes from the prefab's own local z, not from the camera.
                _CurrPos.z = gameObject.transform.localPosition.z;
                gameObject2.transform.localPosition = _CurrPos;
                // Each tile's name gets its column and row indices appended, joined by an
                // underscore.
                gameObject2.name = gameObject2.name + i + "_" + j;
            }
        }
    }

    public void SetWaterPosByCamera()
    {
        // Start may not have run yet when this is called from outside, so it runs here first to
        // build the grid.
        if (!isStart)
        {
            Start();
        }
        _CameraPos = WaterCamera.transform.localPosition;
        // The camera's current position becomes the reference that UpdateWater measures movement
        // against.
        _CameraPosOld = _CameraPos;
        _CameraPos.x = WaterCamera.transform.localPosition.x - 2f * OneWaterWidth / 2f + OneWaterWidth / 2f;
        _CameraPos.y = WaterCamera.transform.localPosition.y - 2f * OneWaterHeight / 2f + OneWaterHeight / 2f;
        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < 2; j++)
            {
                Vector3 localPosition = _WaterList[i, j].transform.localPosition;
                localPosition.x = _CameraPos.x + (float)i * OneWaterWidth;
                localPosition.y = _CameraPos.y + (float)j * OneWaterHeight;
                _WaterList[i, j].transform.localPosition = localPosition;
            }
        }
        _UpdatePos = true;
    }

    private void UpdateWater()
    {
        _CameraPos = WaterCamera.transform.localPosition;
        _DirX = _CameraPos.x - _CameraPosOld.x;
        _DirY = _CameraPos.y - _CameraPosOld.y;
        // When the camera has not moved, the reference is left as it was.
        if (_DirX == 0f && _DirY == 0f)
        {
            return;
        }
        // Only the sign of the movement is kept, and a zero change on an axis counts as positive.
        _DirX = ((!(_DirX < 0f)) ? 1 : (-1));
        _DirY = ((!(_DirY < 0f)) ? 1 : (-1));
        _CurrUnActiveGoj = null;
        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < 2; j++)
            {
                _CurrPos = _WaterList[i, j].transform.localPosition;
                // A tile whose whole width lies beyond the screen half-width plus 2000 is moved
                // one tile width past its neighbour column, in the direction of movement. Example:
                // with W 5000 and screen width 1920, a tile at x -2500 has its right edge at 0.
                // With the camera at x 4000, the left limit is 1040, which is past 0, so the tile
                // moves to 2500 + 5000 = 7500.
                if (_CurrPos.x + OneWaterWidth / 2f < _CameraPos.x - _ScreenWidth / 2f - 2000f || _CurrPos.x - OneWaterWidth / 2f > _CameraPos.x + _ScreenWidth / 2f + 2000f)
                {
                    // With two columns, wrapping to index 0 makes the neighbour always the other
                    // column.
                    _CurrPos = ((i + 1 >= 2) ? _WaterList[0, j].transform.localPosition : _WaterList[i + 1, j].transform.localPosition);
                    _CurrPos.x += _DirX * OneWaterWidth;
                    _WaterList[i, j].transform.localPosition = _CurrPos;
                }
                else if (_CurrPos.y + OneWaterHeight / 2f < _CameraPos.y - _ScreenHeight / 2f - 2000f || _CurrPos.y - OneWaterHeight / 2f > _CameraPos.y + _ScreenHeight / 2f + 2000f)
                {
                    // The vertical test runs only when the horizontal test fails, so a tile moves
                    // along at most one axis per frame.
                    _CurrPos = ((j + 1 >= 2) ? _WaterList[i, 0].transform.localPosition : _WaterList[i, j + 1].transform.localPosition);
                    _CurrPos.y += _DirY * OneWaterHeight;
                    _WaterList[i, j].transform.localPosition = _CurrPos;
                }
            }
        }
        _CameraPosOld = _CameraPos;
    }

    /// <summary>
    /// Reports whether the object's centre lies within the screen extent plus the 2000 margin, and
    /// returns false for a null object. It overwrites the shared _CameraPos and _CurrPos fields.
    /// </summary>
    private bool JudgeCameraContainGoj(GameObject goj)
    {
        if (goj == null)
        {
            return false;
        }
        _CameraPos = WaterCamera.transform.localPosition;
        _CurrPos = goj.transform.localPosition;
        if (_CurrPos.x < _CameraPos.x - _ScreenWidth / 2f - 2000f || _CurrPos.x > _CameraPos.x + _ScreenWidth / 2f + 2000f || _CurrPos.y < _CameraPos.y - _ScreenHeight / 2f - 2000f || _CurrPos.y > _CameraPos.y + _ScreenHeight / 2f + 2000f)
        {
            return false;
        }
        return true;
    }
}
