/*
 * Drives an opening cutscene as a chain of timed Invoke calls. A guide character appears, and a
 * click through HideGuide starts a search shot, then a world-attack camera pan, then a cloud
 * transition into the city, then a second guide prompt, and finally a fade to black that loads the
 * Loading scene with the city as the next scene. Scene pieces are prefabs loaded asynchronously
 * from Resources and parented under Parent, then destroyed and unloaded when their shot ends. The
 * flags StartGuide, HideGuideOverEnd, Closed and EnterGame keep stages from repeating, and Update
 * eases the two world cameras' orthographic size toward targets set by SetScale.
 */
using UnityEngine;
using System.Collections;

public class StartAnimationControl : MonoBehaviour 
{
    public GameObject Parent;
    public GameObject Clouds;

    public GameObject Guideman;
    public UILabel GuideDes;
    public GameObject GuideFinger;

    /// <summary>
    /// Cloud tweens in two groups: the first three entries close the view in CloseClouds and the
    /// rest open it in OpenClouds, so the array needs at least three entries.
    /// </summary>
    public TweenPosition[] CloudsTPS;

    public GameObject HeiPian;
    /// <summary>
    /// Seconds left for Update to keep easing the camera sizes; zero stops the easing, and
    /// OpenClouds sets it to zero to cancel an ease in progress.
    /// </summary>
    float ScaleCountDown = 0;


    public Camera WorldWaterCamera; public Camera WorldCamera;

    /// <summary>
    /// End values are the targets from SetScale, Start values are the camera sizes captured by
    /// ResetCamera, and WorldRange and WorldWaterRange are End minus Start, used as the change per
    /// second in Update.
    /// </summary>
    private float EndWorldRange, EndWorldWaterRange;
    private float StartWorldRange, StartWorldWaterRange;
    private float WorldRange, WorldWaterRange;


    private float EndCityRange, EndCityWaterRange;
    private float StartCityRange, StartCityWaterRange;
    private float CityRange, CityWaterRange;

    bool EnterGame = false;

    public float EndFirstGuideCountDown = 0.7f;
    public float ChangeScenceCountDown = 1.5f;
    public float EnterGameCountDown = 3f;
    public float AttackOverCountDown = 1.8f;

    public StartAnimationCity AnimationCity;
    public GameObject CityObj;
    public GameObject WorldObj;
    public GameObject WorldAttackObj;
    public GameObject SearchObj;
    bool _IsPlayAttackCtiyObj;

    /// <summary>
    /// True while the world view is shown; ChangeScence flips it and shows CityObj or WorldObj to
    /// match.
    /// </summary>
    bool IsInworld = true;
    /// <summary>
    /// True until the first HideGuideOver; it picks the first or second guide text and decides
    /// whether hiding the guide continues the cutscene or exits the scene.
    /// </summary>
    bool StartGuide = true;

    bool Closed = false;
    bool HideGuideOverEnd = false;
    GameObject _CityPrefab;

    public delegate void OnFinishLoadPrefab(GameObject obj);
    /// <summary>
    /// Single pending load callback shared by every LoadAsyncPrefab call; each call replaces it,
    /// and loadAsynPrefab clears it after invoking it once.
    /// </summary>
    OnFinishLoadPrefab ty;

    public event OnFinishLoadPrefab FinishLoadPrefabEvt
    {
        add { ty += value; }
        remove { ty -= value; }
    }


    /// <summary>
    /// Hides the clouds, guide, finger and black cover and shows the world, so nothing from later
    /// stages is visible before Start schedules the first guide.
    /// </summary>
    void Awake()
    {
        IsInworld = true;

        Clouds.SetActive(false);

        Guideman.SetActive(false);
        EnterGame = false;
        StartGuide = true;

        if (WorldObj != null)
        {
            WorldObj.SetActive(IsInworld);
        }

        if (GuideFinger != null)
        {
            GuideFinger.SetActive(false);
        }

        if(HeiPian!=null)
        {
            HeiPian.SetActive(false);
        }
    }

	void Start()
    {
        // The search prefab load at 0.4s and ShowGuide at 0.5s are the first two steps of the
        // timed chain.
        Invoke("ShowGuide", 0.5f);
        if (SearchObj == null)
        {
            Invoke("AddSearchObj",0.4f);
        }

        WorldCamera.gameObject.transform.localPosition = Vector3.zero;
    }

    void AddCityObj()
    {
        LoadAsyncPrefab("StartAnimation/Kaichang_jingtou_03", LoadCityObj);
    }

    void LoadCityObj(GameObject Child)
    {
        // Keeps the loaded prefab so InstanceCityObj, which may also run on its own timer, can
        // instantiate it.
        _CityPrefab = Child;
        InstanceCityObj();
    }

    /// <summary>
    /// Runs on a timer and again when the city load finishes; it does nothing while _CityPrefab is
    /// still null.
    /// </summary>
    void InstanceCityObj()
    {
        if(Parent==null || _CityPrefab==null)
        {
            return;
        }

        // If ShowCityAttack already ran before the prefab arrived, _IsPlayAttackCtiyObj makes the
        // attack play right after instantiation.
        CityObj = NGUITools.AddChild(Parent, _CityPrefab);
        AnimationCity = CityObj.GetComponent<StartAnimationCity>();

        if (AnimationCity != null)
        {
            AnimationCity.InitStartAnimationCity();
            if (_IsPlayAttackCtiyObj)
            {
                ShowCityAttack();
            }
        }

        // Clearing the prefab makes a later InstanceCityObj call return at once, so one load
        // produces one city object.
        _CityPrefab = null;
    }

    void AddSearchObj()
    {
        LoadAsyncPrefab("StartAnimation/Kaichang_jingtou_04", LoadSearchObj);
    }

    void LoadSearchObj(GameObject Child)
    {
        if (Parent == null || Child==null)
        {
            return;
        }

        SearchObj = NGUITools.AddChild(Parent, Child);
        // Kept hidden until HideGuideOver shows it.
        SearchObj.SetActive(false);
    }

    void AddWorldAttackObj()
    {
        LoadAsyncPrefab("StartAnimation/Kaichang_jingtou_02", LoadWorldAttackObj);
    }

    void LoadWorldAttackObj(GameObject Child)
    {
        if (Parent == null || Child == null)
        {
            return;
        }

        WorldAttackObj = NGUITools.AddChild(Parent, Child);
        // Kept hidden until PlayWorldAttackObj shows it.
        WorldAttackObj.SetActive(false);
    }



    /// <summary>
    /// Starts the load and always returns null; the loaded GameObject reaches the caller only
    /// through the callback.
    /// </summary>
    public Object LoadAsyncPrefab(string path, OnFinishLoadPrefab OnFinishLoadPrefabEvt = null)
    {
        ty = OnFinishLoadPrefabEvt;
        StartCoroutine(loadAsynPrefab(path));
        return null;
    }

    IEnumerator loadAsynPrefab(string path)
    {
        if (!string.IsNullOrEmpty(path))
        {
            ResourceRequest resRequest = Resources.LoadAsync<GameObject>(path);
            yield return resRequest;
            // The callback gets null when the asset is missing or is not a GameObject, and the
            // handlers test for that before instantiating.
            if (resRequest.isDone)
            {
                if (ty != null)
                    ty(resRequest.asset as GameObject);

                ty = null;
            }
        }
    }

	void Update()
    {
        // Runs only while the countdown is positive, counting down with RealTime.deltaTime, NGUI's
        // unscaled frame time.
        if(ScaleCountDown>0)
        {
            ScaleCountDown = ScaleCountDown - RealTime.deltaTime;


            

            if (WorldCamera != null && WorldCamera.gameObject.activeSelf)
            {
                // The direction of the change picks the comparison. WorldRange is the whole
                // difference per second, so the target is reached after about one second whatever
                // CountDown is. For example, from 0.8 to 0.2 the size drops by 0.6 per second, and
                // the else branch snaps any overshoot back to 0.2.
                if (StartWorldRange > EndWorldRange)
                {
                    if (WorldCamera.orthographicSize > EndWorldRange)
                    {
                        WorldCamera.orthographicSize = WorldCamera.orthographicSize + WorldRange * RealTime.deltaTime;
                    }
                    else if (WorldCamera.orthographicSize != EndWorldRange)
                    {
                        WorldCamera.orthographicSize = EndWorldRange;
                    }
                }
                else
                {
                    if (WorldCamera.orthographicSize < EndWorldRange)
                    {
                        WorldCamera.orthographicSize = WorldCamera.orthographicSize + WorldRange * RealTime.deltaTime;
                    }
                    else if (WorldCamera.orthographicSize != EndWorldRange)
                    {
                        WorldCamera.orthographicSize = EndWorldRange;
                    }
                }

                
            }

            if (WorldWaterCamera != null && WorldWaterCamera.gameObject.activeSelf)
            {
                // Same easing for the water camera, from StartWorldWaterRange to
                // EndWorldWaterRange.
                if (StartWorldWaterRange > EndWorldWaterRange)
                {
                    if (WorldWaterCamera.orthographicSize > EndWorldWaterRange)
                    {

                        WorldWaterCamera.orthographicSize = WorldWaterCamera.orthographicSize + WorldWaterRange * RealTime.deltaTime;
                    }
                    else if (WorldWaterCamera.orthographicSize != EndWorldWaterRange)
                    {

                        WorldWaterCamera.orthographicSize = EndWorldWaterRange;
                    }
                }
                else
                {
                    if (WorldWaterCamera.orthographicSize < EndWorldWaterRange)
                    {
                        
                        WorldWaterCamera.orthographicSize = WorldWaterCamera.orthographicSize + WorldWaterRange * RealTime.deltaTime;
                    }
                    else if (WorldWaterCamera.orthographicSize != EndWorldWaterRange)
                    {

                        WorldWaterCamera.orthographicSize = EndWorldWaterRange;
                    }
                }

                
            }

        }

    }


    /// <summary>
    /// Reuses the camera's TweenPosition or adds one, then restarts it from start to end over
    /// countdown seconds.
    /// </summary>
    void SetMove(Vector3 start, Vector3 end, float countdown,Camera cc)
    {
        if (cc != null)
        {
            TweenPosition tsc = cc.gameObject.GetComponent<TweenPosition>();

            if (tsc == null)
            {
                tsc = cc.gameObject.AddComponent<TweenPosition>();
            }

            if (tsc != null)
            {
                tsc.from = start;
                tsc.to = end;
                tsc.duration = countdown;
                tsc.ResetToBeginning();
                tsc.PlayForward();
            }
        }
    }



    /// <summary>
    /// Sets the easing targets and duration, then captures the current sizes as start values;
    /// calling it again mid-ease restarts from wherever the cameras are.
    /// </summary>
    public void SetScale(float EndWorldWater, float EndWorld,
        float CityWater,float City,float CountDown)
    {
        ScaleCountDown = CountDown;

        EndWorldWaterRange = EndWorldWater; EndWorldRange = EndWorld;

        CityWaterRange = CityWater; EndCityRange = City;

        ResetCamera();
    }


    void ResetCamera()
    {
        if (WorldCamera != null)
        {
            StartWorldRange = WorldCamera.orthographicSize;
            WorldRange = EndWorldRange - StartWorldRange;
        }


        if (WorldWaterCamera != null)
        {
            StartWorldWaterRange = WorldWaterCamera.orthographicSize;
            WorldWaterRange = EndWorldWaterRange - StartWorldWaterRange;
        }
    }


    /// <summary>
    /// Runs 0.1s after ExitScence, once the world objects are gone. It destroys the city and frees
    /// unused assets, and, guarded by EnterGame so this happens once, sets the city scene as
    /// LoadingMgr's next scene and loads the Loading scene.
    /// </summary>
    public void ExitScenceEnd()
    {
        AnimationCity = null;
        if (CityObj != null)
        {
            DestroyImmediate(CityObj);
            CityObj = null;
        }

        Resources.UnloadUnusedAssets();


        BackSoundMgr.Instance.SoundRes.enabled = false;

        if (!EnterGame)
        {
            

            if(Guideman.activeSelf)
            {
                Guideman.SetActive(false);
            }

            EnterGame = true;

            LoadingMgr.Instance.NextScene = GamePlayerConfig.CitySceneName;
            Game.Instance.IsCityScene = true;
            BackSoundMgr.Instance.SoundRes.enabled = true;
            UnityEngine.Application.LoadLevel("Loading");
        }
    }

    public void ExitScence()
    {
        if(HeiPian!=null)
        {
            HeiPian.SetActive(true);
            TweenAlpha TA = HeiPian.GetComponentInChildren<TweenAlpha>();
            if (TA != null)
            {
                if (!TA.enabled)
                {
                    TA.enabled = true;
                }

                // Fades the black cover from half to full opacity in 0.06s while the scene objects
                // are destroyed under it.
                TA.from = 0.5f;
                TA.to = 1;
                TA.duration = 0.06f;
                TA.ResetToBeginning();
                TA.Play();
            }
        }





        if(WorldObj!=null)
        {
            DestroyImmediate(WorldObj);
            WorldObj = null;
        }

        if (WorldAttackObj != null)
        {
            DestroyImmediate(WorldAttackObj);
            WorldAttackObj = null;
        }

        if(SearchObj!=null)
        {
            DestroyImmediate(SearchObj);
            SearchObj = null;
        }



        Invoke("ExitScenceEnd", 0.1f);
    }

    public void CloseClouds()
    {
        // Closed makes the cloud transition run only once.
        if (Closed)
        {
            return;
        }

        Closed = true;

        Clouds.SetActive(true);

        // Plays the first three cloud tweens to close the view, and hides the rest until
        // OpenClouds.
        for(int i=0;i<3;i++)
        {
            CloudsTPS[i].gameObject.SetActive(true);
            CloudsTPS[i].ResetToBeginning();
            CloudsTPS[i].PlayForward();

        }

        for (int i = 3; i < CloudsTPS.Length; i++)
        {
            CloudsTPS[i].gameObject.SetActive(false);
        }

        Invoke("OpenClouds", 1f);
    }

    void ScaleInCity()
    {
        // Eases the world camera toward 0.2 and the water camera toward 0.6 while the clouds
        // close.
        SetScale(0.6f, 0.2f,
            0, 0, 1);
    }


    void OpenClouds()
    {
       // While the view is covered, cancels the easing and jumps the cameras to fixed sizes and
       // position, then opens the clouds and switches to the city.
       WorldCamera.orthographicSize = 0.8f;
       WorldWaterCamera.orthographicSize = 2.4f;
       ScaleCountDown = 0;


       WorldCamera.transform.localPosition = new Vector3(163, -33, 0);

        for (int i = 3; i < CloudsTPS.Length; i++)
        {
            CloudsTPS[i].gameObject.SetActive(true);
            CloudsTPS[i].ResetToBeginning();
            CloudsTPS[i].PlayForward();

        }

        // The closing clouds are hidden 0.05s after the opening ones start.
        Invoke("SetCloud1False", 0.05f);


        ChangeScence();

        

        Invoke("MoveInCity", 1f);

        


        // With AttackOverCountDown at its default of 1.8s, the second guide prompt comes 0.8s
        // after MoveInCity starts.
        Invoke("ShowGuide", AttackOverCountDown);
    }

    void SetCloud1False()
    {
        for (int i = 0; i < 3; i++)
        {
            CloudsTPS[i].gameObject.SetActive(false);
        }
    }

    void MoveInCity()
    {

        CloudTweenOver();

        // Pans the world camera over 7.5s while SetScale eases the world camera toward 0.6 and the
        // water camera toward 1.8.
        SetMove(WorldCamera.gameObject.transform.localPosition, new Vector3(-358, 134.8f, 0), 7.5f,WorldCamera);

        SetScale(1.8f, 0.6f,
            0, 0, 7.5f);

    }


    void CloudTweenOver()
    {
        Clouds.SetActive(false);
    }


    public void ChangeScence()
    {
        // Each call flips between world and city. Entering the city schedules the attack, destroys
        // WorldAttackObj and frees assets; going back to the world restores the sizes captured by
        // the last ResetCamera.
        IsInworld = !IsInworld;

        if(CityObj!=null)
        {
            CityObj.SetActive(!IsInworld);
        }
       

        if (!IsInworld)
        {
            Invoke("ShowCityAttack", 1f);
        }

        if (WorldObj != null)
        {
            WorldObj.SetActive(IsInworld);
        }

        if (WorldAttackObj != null && !IsInworld)
        {
            DestroyImmediate(WorldAttackObj);
            WorldAttackObj = null;

            Resources.UnloadUnusedAssets();
        }



        if (IsInworld)
        {
            if (WorldCamera != null&&WorldWaterCamera!=null)
            {
                WorldCamera.orthographicSize = StartWorldRange;
                WorldWaterCamera.orthographicSize = StartWorldWaterRange;
            }
        }

    }

    void ShowCityAttack()
    {

        if (AnimationCity != null)
        {
            AnimationCity.ShowCityAttack();
        }

        // Set even when the city is not instantiated yet, so InstanceCityObj plays the attack once
        // it arrives.
        _IsPlayAttackCtiyObj = true;

        if(CityObj!=null)
        {
            CityObj.SetActive(true);
        }
    }

    /// <summary>
    /// Shown twice: first with text 2000250 while StartGuide is true, then with 2000251 after the
    /// first HideGuideOver, when it also stops the city attack. Resetting HideGuideOverEnd lets the
    /// next HideGuideOver run.
    /// </summary>
    public void ShowGuide()
    {
        Guideman.SetActive(true);

        TweenAlpha Tan = Guideman.GetComponent<TweenAlpha>();

        if(Tan!=null)
        {
            Tan.from = 0;
            Tan.to = 1;
            Tan.ResetToBeginning();
            Tan.PlayForward();
        }


        TweenScale TS = Guideman.GetComponentInChildren<TweenScale>();

        if(TS!=null)
        {
            TS.ResetToBeginning();
            TS.PlayForward();
        }

        if (StartGuide)
        {
            GuideDes.text = ExlDataMgr.GetText(2000250);
        }
        else
        {
            GuideDes.text = ExlDataMgr.GetText(2000251);

            if (AnimationCity != null)
            {
                AnimationCity.HideCityAttack();
            }
        }

        HideGuideOverEnd = false;

        Invoke("ShowGuideFinger", 2f);
    }

    void ShowGuideFinger()
    {
        if (GuideFinger != null)
        {
            GuideFinger.SetActive(true);
        }
    }


    public void HideGuide()
    {

        if (GuideFinger != null)
        {
            GuideFinger.SetActive(false);
        }

        AudioClip clip = GameAssetCache.LoadAudioClip("MusicClient/AnNiu/Ms_AN_02", false, true, true);
        if (null != clip)
            BackSoundMgr.Instance.SoundRes.PlayOneShot(clip);


        if (StartGuide)
        {
            TweenAlpha Tan = Guideman.GetComponent<TweenAlpha>();
            if (Tan != null)
            {
                // Returns while the fade tween is still enabled, so repeated clicks during the
                // fade do not reschedule the chain.
                if (Tan.enabled)
                {
                    return;
                }

                Tan.from = 1;
                Tan.to = 0;
                Tan.ResetToBeginning();
                Tan.PlayForward();
            }

            // With default values, the clouds close and the zoom starts 1.5s after the click,
            // HideGuideOver runs at 0.1s, and its world-attack shot starts at 4.7s.
            Invoke("CloseClouds", ChangeScenceCountDown);
            Invoke("ScaleInCity", ChangeScenceCountDown);

            Invoke("HideGuideOver", 0.1f);

            if (WorldAttackObj == null)
            {
                Invoke("AddWorldAttackObj", 3);
            }


            if (CityObj == null)
            {
                // The loads start at 3s and 6s. InstanceCityObj, scheduled at ChangeScenceCountDown,
                // also runs when the city load finishes.
                Invoke("AddCityObj", 6);
            }


            if (CityObj == null)
            {
                Invoke("InstanceCityObj", ChangeScenceCountDown);
            }
        }
        else
        {
            // On the second click this leads to ExitScence through HideGuideOver.
            HideGuideOver();
        }
    }

    public void HideGuideOver()
    {
        // HideGuideOverEnd lets this run once per ShowGuide, however many times HideGuide
        // schedules or calls it.
        if (HideGuideOverEnd)
        {
            return;
        }

        HideGuideOverEnd = true;

        Guideman.SetActive(false);
        

        if (StartGuide)
        {
            StartGuide = false;

            if (SearchObj != null)
            {
                SearchObj.SetActive(true);
            }


            if (WorldCamera != null)
            {
                // The world camera stays off during the search shot and is turned back on by
                // PlayWorldAttackObj 4.6s later.
                WorldCamera.gameObject.SetActive(false);
            }

            Invoke("PlayWorldAttackObj", 4.6f);


            Invoke("DestroyAnimation01", .04f);

            Invoke("PlayMiaoZhunSound", 0.2f);
        }
        else
        {
            ExitScence();
        }
    }

    void DestroyAnimation01()
    {
        // Removes the opening world view 0.04s into the search shot and frees its assets.
        if (WorldObj != null)
        {
            WorldObj.gameObject.SetActive(false);

            DestroyImmediate(WorldObj);
            WorldObj = null;

            Resources.UnloadUnusedAssets();
        }
    }

    void PlayMiaoZhunSound()
    {
        AudioClip clip = GameAssetCache.LoadAudioClip("Musics/gnmusic/GongNeng/kaichangmiaozhun", false, true, true);
        if (null != clip)
            BackSoundMgr.Instance.SoundRes.PlayOneShot(clip);
    }

    void PlaySound()
    {
        AudioClip clip = GameAssetCache.LoadAudioClip("Musics/StartAnimationMusic/StartAnimationSound", false, true, true);
        if (null != clip)
            BackSoundMgr.Instance.SoundRes.PlayOneShot(clip);
    }

    void BecomeBiger()
    {
        // Scheduled 2s into the attack shot; eases the world camera toward 1 and the water camera
        // toward 3.
        SetScale(3, 1, 0, 0, 1);
    }



    void PlayWorldAttackObj()
    {
        // Ends the search shot by destroying it before the world-attack object is shown.
        if (SearchObj != null)
        {
            SearchObj.SetActive(false);

            DestroyImmediate(SearchObj);
            SearchObj = null;

            Resources.UnloadUnusedAssets();
        }


        if (WorldAttackObj != null)
        {
            WorldAttackObj.SetActive(true);
        }

        if (WorldCamera != null)
        {
            WorldCamera.gameObject.SetActive(true);

            // Starts close in at size 0.5 and pans for 3s; then Move2 pans to the origin over
            // 1.5s, while BecomeBiger widens the view from 2s.
            WorldCamera.gameObject.transform.localPosition = new Vector3(472, -146, 0);

            WorldCamera.orthographicSize = 0.5f;


            SetMove(WorldCamera.gameObject.transform.localPosition, new Vector3(362, -65.4f, 0),3, WorldCamera);


            Invoke("Move2", 3);


            Invoke("BecomeBiger", 2);

            Invoke("PlaySound", 4.7f);
        }
    }


    void Move2()
    {
        SetMove(WorldCamera.gameObject.transform.localPosition, Vector3.zero, 1.5f, WorldCamera);
    }
}
