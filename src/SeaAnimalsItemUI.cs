/*
 * Moves one animal sprite in a straight line across the camera view and respawns it off-screen
 * when it drifts too far. AddCloud runs from Start and on each respawn: it picks a random heading
 * and an off-screen viewport position, then sets the sprite, flip, depth and a unit step from that
 * heading. Update alternates frames, using one to check the viewport position and the next to
 * apply the step. InitSeaAnimalsItemUI must supply the camera before Start runs.
 */
using System;
using System.Runtime;
using UnityEngine;

public class SeaAnimalsItemUI : MonoBehaviour
{
    public Vector3 Speed;

    public bool Move;

    /// <summary>
    /// Limit on the absolute viewport x and y; beyond it the sprite respawns.
    /// </summary>
    public float ShowPositionRange = 1.5f;

    private Vector3 CamV2;

    private float PositionX;

    private float PositionY;

    private Camera Cam;

    private UISprite AnimalTexture;

    private int CountDown;

    private float Scale;

    private float ShowRange1;

    private float ShowRange2;

    private void Awake()
    {
        // The visible window is the viewport widened by 0.2 on each side, giving (-0.2, 1.2) on
        // both axes.
        ShowRange1 = -0.2f;
        ShowRange2 = 1.2f;
        Speed = new Vector3(-0.1f, -1f, 0f);
        AnimalTexture = gameObject.GetComponent<UISprite>();
    }

    public void InitSeaAnimalsItemUI(Camera cam)
    {
        Cam = cam;
    }

    private void Start()
    {
        AddCloud();
        Move = true;
    }

    private void Update()
    {
        if (CountDown > 0)
        {
            CountDown--;
        }
        else
        {
            // CountDown toggles between 1 and 0. The viewport check runs on one frame and the step
            // on the next, so the first Update checks and the second moves.
            CountDown = 1;
            CamV2 = Cam.WorldToViewportPoint(gameObject.transform.position);
            PositionX = CamV2.x;
            PositionY = CamV2.y;
            // Only absolute values are tested, so with the default of 1.5 the allowed area is -1.5
            // to 1.5 on each axis.
            if (Mathf.Abs(PositionX) > ShowPositionRange || Mathf.Abs(PositionY) > ShowPositionRange)
            {
                AddCloud();
                return;
            }
            if (PositionX < ShowRange2 && PositionX > ShowRange1 && PositionY < ShowRange2 && PositionY > ShowRange1)
            {
                AnimalTexture.enabled = true;
            }
            else
            {
                AnimalTexture.enabled = false;
            }
        }
        if (CountDown == 0 && Move)
        {
            gameObject.transform.localPosition += Speed;
        }
    }

    private void AddCloud()
    {
        float num = UnityEngine.Random.value * 360f;
        // Positions are drawn uniformly in [-ShowPositionRange, ShowPositionRange] and redrawn
        // while they fall inside the visible window, so the sprite always starts hidden. For
        // example, (0.5, 0.5) is rejected and (-0.7, 0.3) is kept.
        PositionX = UnityEngine.Random.value * (ShowPositionRange * 2f) - ShowPositionRange;
        PositionY = UnityEngine.Random.value * (ShowPositionRange * 2f) - ShowPositionRange;
        while (PositionX < ShowRange2 && PositionX > ShowRange1 && PositionY < ShowRange2 && PositionY > ShowRange1)
        {
            PositionX = UnityEngine.Random.value * (ShowPositionRange * 2f) - ShowPositionRange;
            PositionY = UnityEngine.Random.value * (ShowPositionRange * 2f) - ShowPositionRange;
        }
        gameObject.transform.position = Cam.ViewportToWorldPoint(new Vector3(PositionX, PositionY, 0f));
        if (num > 0f && num < 0f)
        {
            AnimalTexture.spriteName = string.Empty;
        }
        else if (num >= 0f && num <= 11.25f)
        {
            AnimalTexture.spriteName = "haiou_x";
        }
        else if (num > 11.25f && num <= 33.75f)
        {
            AnimalTexture.spriteName = "haiou_zxx";
        }
        else if (num > 33.75f && num <= 56.25f)
        {
            AnimalTexture.spriteName = "haiou_zx";
        }
        else if (num > 56.25f && num <= 78.75f)
        {
            AnimalTexture.spriteName = "haiou_zzx";
        }
        else if (num > 78.75f && num <= 101.25f)
        {
            AnimalTexture.spriteName = "haiou_zz";
        }
        else if (num > 101.25f && num <= 123.75f)
        {
            AnimalTexture.spriteName = "haiou_zzs";
        }
        else if (num > 123.75f && num <= 146.25f)
        {
            AnimalTexture.spriteName = "haiou_zs";
        }
        else if (num > 146.25f && num <= 168.75f)
        {
            AnimalTexture.spriteName = "haiou_zss";
        }
        else if (num > 168.75f && num <= 191.25f)
        {
            AnimalTexture.spriteName = "haiou_s";
        }
        else if (num > 191.25f && num <= 213.75f)
        {
            AnimalTexture.spriteName = "haiou_zss";
        }
        else if (num > 213.75f && num <= 236.25f)
        {
            AnimalTexture.spriteName = "haiou_zs";
        }
        else if (num > 236.25f && num <= 258.75f)
        {
            AnimalTexture.spriteName = "haiou_zzs";
        }
        else if (num > 258.75f && num <= 281.25f)
        {
            AnimalTexture.spriteName = "haiou_zz";
        }
        else if (num > 281.25f && num <= 303.75f)
        {
            AnimalTexture.spriteName = "haiou_zzx";
        }
        else if (num > 303.75f && num <= 326.25f)
        {
            AnimalTexture.spriteName = "haiou_zx";
        }
        else if (num > 326.25f && num <= 348.75f)
        {
            AnimalTexture.spriteName = "haiou_zxx";
        }
        else if (num > 348.75f && num <= 360f)
        {
            AnimalTexture.spriteName = "haiou_x";
        }
        gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, 110f);
        // The unit step follows the heading: 0 degrees gives (0, -1), 90 gives (1, 0) and 180
        // gives (0, 1).
        Speed = new Vector3(Mathf.Sin(num / 180f * (float)Math.PI), 0f - Mathf.Cos(num / 180f * (float)Math.PI), 0f);
        AnimalTexture.MakePixelPerfect();
        // Headings up to 180 step toward positive x and get a negative x scale, which mirrors the
        // sprite shared with the opposite heading.
        if (num <= 180f)
        {
            gameObject.transform.localScale = new Vector3(-0.5f, 0.5f, 0.5f);
        }
        else
        {
            gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        }
        AnimalTexture.color = new Color(1f, 1f, 1f);
    }
}
