/*
 * Drives the button that opens the pirate search window: it decides whether the button is shown,
 * and while the CVBase level is below a configured level it blinks the Finger object on a timer
 * and may show Effect. Levels and timings are read from config row 100 in Awake, before the first
 * SetFingerAndGuideEffect call from OnEnable. SetFingerAndGuideEffect runs again whenever
 * MainCityDataEvt fires, Update flips the finger between shown and hidden phases, and a click
 * opens PirateFindUI and stops the blinking.
 */
using UnityEngine;

public class PirateFindBtn : MonoBehaviour
{
    public GameObject Finger;
    public GameObject Effect;

    /// <summary>
    /// Once set it stays true for this component's lifetime, so JudgeIfShowBtn never hides the
    /// button again after unlocking.
    /// </summary>
    private bool Unlocked = false;

    private float CountDown = 0f;
    private float AllTime = 0f;
    private float ShowTime = 0f;
    private int ShowLv = 0;
    private bool StartCountDown = false;
    private bool IfShowFinger = false;
    private PirateFindBtn Instance;

    void Awake()
    {
        Instance = this;
        // AllTime is the length of one full shown-plus-hidden cycle in seconds and ShowTime the
        // shown part; the finger guide runs only while the CVBase level is below ShowLv.
        AllTime = float.Parse(ExlField_GameConfig.GetArg2(100));
        ShowTime = float.Parse(ExlField_GameConfig.GetArg3(100));
        ShowLv = int.Parse(ExlField_GameConfig.GetArg1(100));
    }

    void Start()
    {
       
    }

    void Destroy() 
    {
    }

    void OnEnable()
    {
        SetFingerAndGuideEffect();
        Singleton<Game>.Instance.MainCityDataEvt += SetFingerAndGuideEffect;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.MainCityDataEvt -= SetFingerAndGuideEffect;
    }

    private void SetFingerAndGuideEffect()
    {
        // Both start hidden, so the early return during an exit guide leaves finger and effect off
        // without touching StartCountDown.
        Finger.SetActive(false);
        Effect.SetActive(false);
        if (UIGuideMgr.Instance != null)
        {
            if (UIGuideMgr.Instance.ISGuideforExit())
            {
                return;
            }
        }

        int CvBaseLv = Game.CityMgr.BuildLevel(BuildingType.CVBase);
        if (CvBaseLv < ShowLv)
        {
            StartCountDown = true;
            Finger.SetActive(true);
            WorldUIMain.Instance.SetGoHomWeakGuide(false);
            // The first phase lasts ShowTime, with the finger already shown.
            CountDown = ShowTime;
        }
        else
        {
            StartCountDown = false;
            return;
        }
        // Reached only below ShowLv; effect visibility is whatever AjustQuest.SetEffect returns.
        Effect.SetActive(AjustQuest.SetEffect());
    }

    void Update()
    {
        if (StartCountDown)
        {
            CountDown -= RealTime.deltaTime;
            if (CountDown < 0)
            {
                // Each time the countdown runs out the phase flips: shown lasts ShowTime and
                // hidden lasts AllTime - ShowTime. For example, AllTime 5 and ShowTime 2 give 2 s
                // shown and 3 s hidden. The timer keeps flipping, but the finger is only changed
                // when a guide manager exists and is not in its exit guide.
                IfShowFinger = !IfShowFinger;
                if (IfShowFinger)
                {
                    CountDown = ShowTime;
                }
                else
                {
                    CountDown = AllTime -ShowTime;
                }

                if (UIGuideMgr.Instance != null)
                {
                    if (!UIGuideMgr.Instance.ISGuideforExit())
                    {
                        Finger.SetActive(IfShowFinger);
                    }
                }
            }
        }
    }

    public void HideFingerAndEffect()
    {
        // Clearing the flag keeps Update from turning the finger back on.
        StartCountDown = false;
        Finger.SetActive(false);
        Effect.SetActive(false); 
    }

    public void JudgeIfShowBtn()
    {
        if (!Unlocked)
        {
            if (Game.QuestMgr.IfUnlockFindPirateBtn())
            {
                Unlocked = true;
            }
            // Either the quest check or reaching the CVBase level in config row 109, argument 4,
            // unlocks the button.
            if (Game.CityMgr.BuildLevel(BuildingType.CVBase) >= int.Parse(ExlField_GameConfig.GetArg4(109).ToString()))
            {
                Unlocked = true;
            }
        }
        gameObject.SetActive(Unlocked);
    }

    public void SetPirateBtnFalse()
    {
        this.gameObject.SetActive(false);
    }

    public void ClickFindPirate()
    {
        // The cast requires the window opened from this prefab path to be a PirateFindUI;
        // otherwise it throws.
        ComponentBase c = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Pirate/PirateFindUI", false);
        ((PirateFindUI)c).InitPirateFindUI();
        HideFingerAndEffect();
    }
}
