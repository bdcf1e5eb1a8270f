/*
 * Fades one textured animal in and out on a real-time timer while it drifts in a straight line.
 * AddAnimation picks a random ExlField_SeaAnimal id, loads that row's texture, timings, speed,
 * angle and direction range, and places the object at a random viewport point. Update counts
 * CountDown down through fade-in, shown and fade-out phases and calls AddAnimation at zero. Every
 * other frame it also respawns the object just off-screen if it has left the extended view.
 */
using System;
using System.Runtime;
using UnityEngine;

public class SeaUnderWaterAnimals : MonoBehaviour
{
    public GameObject child;

    private Vector3 Speed;

    private bool Move;

    private bool TweenShow;

    private bool TweenHide;

    private Vector3 CamV2;

    private float PositionX;

    private float PositionY;

    private Camera Cam;

    private float CountDown;

    private int tweentime;

    private Material Mat;

    private Texture Tx2d;

    private int ShowTime;

    private int Direction;

    private int Angle;

    private float speed;

    private int Cycle;

    private bool RefreshPosition;

    private void Awake()
    {
        // Mat is the renderer's material instance, whose colour and texture are set by Update and
        // AddAnimation.
        Mat = gameObject.GetComponentInChildren<MeshRenderer>().material;
    }

    public void InitSeaUnderWaterAnimals(Camera cam)
    {
        Cam = cam;
    }

    private void Start()
    {
        AddAnimation();
        Move = true;
        tweentime = 10;
        // This overrides the Cycle value set by AddAnimation so the first fade starts after a
        // random delay. For example, ShowTime 30, tweentime 10 and Cycle 60 give 50 plus up to 60
        // seconds.
        CountDown = ShowTime + tweentime + tweentime + (int)(UnityEngine.Random.value * (float)Cycle);
    }

    private void Update()
    {
        if (CountDown > 0f)
        {
            CountDown -= RealTime.deltaTime;
            // With tweentime 10 and ShowTime 30, the object fades in from 50 to 40, stays shown
            // from 40 to 10 and fades out from 10 to 0. Above 50 no branch matches, so both flags
            // keep their last values.
            if (CountDown <= (float)(ShowTime + tweentime + tweentime) && CountDown > (float)(ShowTime + tweentime))
            {
                TweenShow = true;
                TweenHide = false;
            }
            else if (CountDown <= (float)(ShowTime + tweentime) && CountDown > (float)tweentime)
            {
                TweenShow = false;
                TweenHide = false;
            }
            else if (CountDown <= (float)tweentime)
            {
                TweenShow = false;
                TweenHide = true;
            }
        }
        else
        {
            // At zero the renderer is hidden and AddAnimation restarts CountDown at Cycle. The
            // object stays hidden until CountDown drops into the fade-in window.
            TweenShow = false;
            TweenHide = false;
            gameObject.GetComponentInChildren<MeshRenderer>().enabled = false;
            AddAnimation();
        }
        if (TweenShow || TweenHide)
        {
            if (TweenShow)
            {
                if (!gameObject.GetComponentInChildren<MeshRenderer>().enabled)
                {
                    gameObject.GetComponentInChildren<MeshRenderer>().enabled = true;
                }
                // Alpha rises from 0 at ShowTime + 2 * tweentime to 1 at ShowTime + tweentime. For
                // example, CountDown 45 gives (50 - 45) / 10 = 0.5.
                Color color = new Color(1f, 1f, 1f, ((float)(ShowTime + tweentime + tweentime) - CountDown) / (float)tweentime);
                Mat.SetColor("_Color", color);
            }
            else
            {
                // Fade-out alpha falls from 1 to 0 as CountDown goes from tweentime to 0.
                Color color2 = new Color(1f, 1f, 1f, CountDown / (float)tweentime);
                Mat.SetColor("_Color", color2);
            }
        }
        if (Move)
        {
            gameObject.transform.localPosition += Speed;
        }
        // Toggling this flag limits the viewport check to every other frame.
        RefreshPosition = !RefreshPosition;
        if (RefreshPosition)
        {
            CamV2 = Cam.WorldToViewportPoint(gameObject.transform.position);
            PositionX = CamV2.x;
            PositionY = CamV2.y;
            if (PositionX < -0.5f || PositionX > 1.5f || PositionY < -0.5f || PositionY > 1.5f)
            {
                PositionX = UnityEngine.Random.value;
                // Values below 0.5 become -0.6 to -0.1 and the rest become 1.1 to 1.6, which puts
                // the respawn just outside the view.
                PositionX = ((!(PositionX < 0.5f)) ? (PositionX + 0.6f) : (PositionX - 0.6f));
                PositionY = UnityEngine.Random.value;
                PositionY = ((!(PositionY < 0.5f)) ? (PositionY + 0.6f) : (PositionY - 0.6f));
                gameObject.transform.position = Cam.ViewportToWorldPoint(new Vector3(PositionX, PositionY, 0f));
                gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, 680f);
            }
        }
    }

    private void AddAnimation()
    {
        // Scaling Random.value by 4 gives id 1 below 0.25, id 2 below 0.5, and so on.
        int byID = (int)(UnityEngine.Random.value * 4f) + 1;
        string resByID = ExlField_SeaAnimal.GetResByID(byID);
        Tx2d = GameAssetCache.LoadTexture(resByID, true, true, true);
        Mat.mainTexture = Tx2d;
        // The child is sized from the texture, so a 200 by 100 texture gives a scale of (10, 1,
        // 5).
        child.transform.localScale = new Vector3((float)Tx2d.width / 20f, 1f, (float)Tx2d.height / 20f);
        int miniTimeByID = ExlField_SeaAnimal.GetMiniTimeByID(byID);
        int maxTimeByID = ExlField_SeaAnimal.GetMaxTimeByID(byID);
        ShowTime = (int)(UnityEngine.Random.value * (float)(maxTimeByID - miniTimeByID)) + miniTimeByID;
        speed = ExlField_SeaAnimal.GetSpeedByID(byID);
        Cycle = ExlField_SeaAnimal.GetCycleByID(byID);
        CountDown = Cycle;
        Angle = ExlField_SeaAnimal.GetAngleByID(byID);
        int miniDirectionByID = ExlField_SeaAnimal.GetMiniDirectionByID(byID);
        int maxDirectionByID = ExlField_SeaAnimal.GetMaxDirectionByID(byID);
        float num = UnityEngine.Random.value * (float)(maxDirectionByID - miniDirectionByID) + (float)miniDirectionByID;
        PositionX = UnityEngine.Random.value * 2f - 0.5f;
        PositionY = UnityEngine.Random.value * 2f - 0.5f;
        gameObject.transform.position = Cam.ViewportToWorldPoint(new Vector3(PositionX, PositionY, 0f));
        gameObject.transform.localEulerAngles = new Vector3(0f, 0f, (float)Angle + num);
        gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, 680f);
        // The step follows direction num in degrees: 0 gives (0, -speed) and 90 gives (speed, 0).
        Speed = new Vector3(Mathf.Sin(num / 180f * (float)Math.PI) * speed, (0f - Mathf.Cos(num / 180f * (float)Math.PI)) * speed, 0f);
        if (gameObject.GetComponentInChildren<MeshRenderer>().enabled)
        {
            gameObject.GetComponentInChildren<MeshRenderer>().enabled = false;
        }
    }
}
