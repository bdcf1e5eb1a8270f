/*
 * Moves one map cloud and recycles it around a camera. InitCloudItem must supply the camera before
 * Start, because Start calls AddCloud, which places the cloud through that camera. Update
 * alternates frames: on one it moves the cloud by Speed, on the next it reads the cloud's viewport
 * position. It respawns the cloud if it has drifted beyond AddPositionRange, and otherwise shows
 * the cloud texture only while inside the ShowRange band. AddCloud picks a random texture and
 * scale, and a random position outside the band, so a new cloud first appears off-screen.
 */
using UnityEngine;

/// <summary>
/// 主地图云朵个体控制
/// </summary>
public class CloudItemUI : MonoBehaviour
{


    public UITexture CloudTexture;
    public UITexture ShadowTexture;
    /// <summary>
    /// AddCloud appends a number to this path to pick one of the numbered cloud textures.
    /// </summary>
    private string address = "Textures/Clouds/TY-yun_0";
    private Vector3 Speed; 
    /// <summary>
    /// The random scale falls from ScaleMin up to ScaleMin plus ScaleRange, about 0.45 to 0.81.
    /// </summary>
    private float ScaleMin = 0.45f;
    private float ScaleRange = 0.36f;
    private bool Move;  
    private Vector3 CamV2;
    private float PositionX;
    private float PositionY;
    private Camera Cam;
    /// <summary>
    /// Toggles between 1 and 0. The viewport check runs on the frames where it is 0 and resets it
    /// to 1, and movement runs on the frames where it has just dropped back to 0. Each of the two
    /// runs on every other frame.
    /// </summary>
    private int CountDown;
    private float Scale;
    /// <summary>
    /// The viewport band is (-1, 2) on both axes, wider than the visible 0 to 1. The texture is
    /// therefore switched on before the cloud reaches the screen edge.
    /// </summary>
    private float ShowRange1;
    private float ShowRange2;
    /// <summary>
    /// This serves both as the half-width of the spawn square and as the respawn threshold in
    /// viewport units.
    /// </summary>
    private float AddPositionRange = 2.5f;

    /// <summary>
    /// Awakes this instance.
    /// </summary>
    private void Awake()
    {
        ShowRange1 = -1f;
        ShowRange2 = 2f;
        // Applied as a local offset once per move frame, so clouds drift left and down.
        Speed = new Vector3(-0.2f, -0.1f,0f);
    }

    /// <summary>
    /// 单个云朵初始化
    /// </summary>
    public void InitCloudItem(Camera cam)
    {
        // Must be called before Start runs, since AddCloud and Update use Cam without a null
        // check.
        Cam = cam;       
    }

    /// <summary>
    /// Start this instance.
    /// </summary>
    private void Start()
    {    
        AddCloud();
        Move = true;       
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    private void Update()
    {
        if (this.gameObject.transform.parent.parent.localScale.x != Scale)
        {
            Scale = this.gameObject.transform.parent.parent.localScale.x;
        }

        if (CountDown > 0)
        {
            CountDown--;
        }
        else
        {
            CountDown = 1;
            CamV2 = Cam.WorldToViewportPoint(this.gameObject.transform.position);
            PositionX = CamV2.x;
            PositionY = CamV2.y;
            // A cloud more than 2.5 viewport units from the origin on either axis is recycled.
            // Returning skips movement, which would not run this frame anyway because CountDown is
            // now 1.
            if (Mathf.Abs(PositionX) > AddPositionRange || Mathf.Abs(PositionY) > AddPositionRange)
            {
                AddCloud();
                return;
            }
            // Disabling only the cloud texture hides it outside the band. The shadow texture is
            // not switched here.
            if (PositionX < ShowRange2 && PositionX > ShowRange1 && PositionY < ShowRange2 && PositionY > ShowRange1)
            {
                CloudTexture.enabled = true;
            }
            else
            {
                CloudTexture.enabled = false;
            }
        }        
        if (CountDown == 0 && Move)
        {
            this.gameObject.transform.localPosition = this.gameObject.transform.localPosition + Speed; 
        }               
    }

    /// <summary>
    /// Adds the cloud.往视角中添加云朵
    /// </summary>
    private void AddCloud()
    {
        // Keeps the spawn range at least 2.5, so the square always extends past the (-1, 2) band
        // and the rejection loop below can end.
        if (AddPositionRange < 2.5)
        {
            AddPositionRange = 2.5f;
        }
        int num = (int)(Random.value * 5f) + 1;
        float scale = Random.value * ScaleRange + ScaleMin;
        
        // Each coordinate is uniform in [-2.5, 2.5].
        PositionX = Random.value * AddPositionRange * 2f - AddPositionRange;
        PositionY = Random.value * AddPositionRange  * 2f - AddPositionRange;
        // Draws again while both coordinates fall inside the band. With the 2.5 range, each try
        // lands inside with probability (3/5)² = 0.36, so the loop usually ends within a few
        // tries.
        while(PositionX < ShowRange2 && PositionX > ShowRange1 && PositionY < ShowRange2 && PositionY > ShowRange1)
        {
            PositionX =  Random.value * AddPositionRange * 2f - AddPositionRange;
            PositionY =  Random.value * AddPositionRange  * 2f - AddPositionRange;
        }
        // Places the cloud at the viewport point in world space, then forces local z to 100 while
        // keeping the new local x and y.
        this.gameObject.transform.position = Cam.ViewportToWorldPoint(new Vector3(PositionX, PositionY, 0f));
        this.gameObject.transform.localPosition = new Vector3(this.gameObject.transform.localPosition.x,
             this.gameObject.transform.localPosition.y, 100f);

        CloudTexture.mainTexture = GameAssetCache.LoadTexture(address + num, true, true);
        CloudTexture.MakePixelPerfect();

        // The shadow uses the same texture at two-thirds scale, tinted near-black with alpha
        // 75/255.
        ShadowTexture.mainTexture = GameAssetCache.LoadTexture(address + num, true, true);
        ShadowTexture.MakePixelPerfect();
        ShadowTexture.gameObject.transform.localScale = new Vector3(0.66f, 0.66f, 0.66f);
        ShadowTexture.color = new Color(5f / 255f, 5f / 255f, 5f / 255f, 75f / 255f);

        this.gameObject.transform.localScale = new Vector3(scale, scale, scale);
    }
}
