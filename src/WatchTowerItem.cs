/*
 * One entry in the watch tower list. It shows either an incoming march or track record
 * (S2CWatchInfo) or a pirate (PirateAnimationData), and one of the two Init overloads must run
 * before Update reads that data each frame. Init picks an icon sprite, a red or green palette and
 * a description from the entry type and the watch tower level. From level 6 the description
 * includes the owner's or pirate's name. Update then drives the countdown label and progress bar.
 * OnClick opens RadarLevelDiffPanel with the same data, the type and the description.
 */
using UnityEngine;
using net_pb;

public class WatchTowerItem : MonoBehaviour
{
    public UITexture Tx;
    public UILabel Des;
    public UILabel Times;
    public UIProgressBar bar;
    const string GONGJI = "SJ-gongji";
    const string GONGJIk = "FJ-hongsejiao_01";
    const string LMJI  = "SJ-lianmengjijie";
    const string ZHENCHA =  "SJ-zhencha";
    const string ZHENCHAk = "FJ-hongsejiao_01";
    const string YUANZHU = "SJ-ziyuanzhiyuan";
    const string YUANZHUk = "FJ-lansejiao_01";
    const string ZJYUANZHU = "SJ-yuanjunzhiyuan";
    const string ZJANZHUk = "FJ-lansejiao_01";
    const string ZHUIZONG = "SJ-zhuizong";
    const string ZHUIZONGk = "FJ-lansejiao_01";
    /// <summary>
    /// Background sprites chosen by SetChangeColor: the first for palette 1, the second for any
    /// other palette.
    /// </summary>
    const string RedGongji = "TY-hongsebeigongjitishidi";
    const string GreenYuanzhu = "TY-lvseyuanzhutishidi";
    private GameObject go;
    private WatchTowerDetail detail;
    /// <summary>
    /// Description built by Init and copied into Des.text.
    /// </summary>
    public string _OnlyPlayName;
    /// <summary>
    /// Palette selector read by SetChangeColor: 1 means red, any other value means green.
    /// </summary>
    private int _changeColor = 1;
    private string _MonoInfo;
    public UISprite ldIcons;
	/// <summary>
	/// 放大镜背景.
	/// </summary>
    public UISprite ldBGK;
    public bool isCome_Pirate;
    private S2CWatchInfo watch;
    /// <summary>
    /// Both stay -1 until Init runs. level is the watch tower level. type is 1 to 4 for a march
    /// intent and 5 for a track entry.
    /// </summary>
    private int level = -1;
    private int type = -1;
    private PirateAnimationData pirate;
    /// <summary>
    /// True after the march/track Init and false after the pirate Init; OnClick uses it to pick
    /// which stored data to pass on.
    /// </summary>
    private bool isNormal = true;
    public UISprite _changeBgColor;
    public UISprite _jianTou;
    public UISprite _radarIconUp;
    public UISprite _radarIconDown;
    public void OnEnable() {
    

    }

    public void Init(WatchTowerMain main,S2CWatchInfo watch)
    {
        isNormal = true;
        this.watch = watch;       
        level = level = Game.CityMgr.GetWatchTowerLevel();
        // MARCH entries take the server intent as type, and TRACK entries are forced to 5. Any
        // other watch type keeps the previous type (-1 on first use), so no case matches and the
        // description keeps its previous value.
        if (watch.type == (int)WatchTowerMain.TYPE.MARCH) {
            type = watch.hint.target.intent;
        } else if (watch.type == (int)WatchTowerMain.TYPE.TRACK) {
            type = 5;
        }
        string _str = string.Empty;
        switch (type) {
            case 1:
                ldIcons.spriteName = GONGJI;
                _changeColor = 1;
             // "level < 6" and "level > 5" together cover every integer, so exactly one text is
             // chosen. From level 6 the next text id is formatted with the march owner; the other
             // cases below follow the same pattern.
             if(level < 6) {                  
                  _OnlyPlayName = ExlDataMgr.GetText(4304);
              }else if (level > 5) {
                _OnlyPlayName = string.Format(ExlDataMgr.GetText(4305),watch.hint.march.owner);           
                    }
               
                break;
            case 2:
                _changeColor = 2;
                ldIcons.spriteName = YUANZHU;
                if (level < 6) {
                    _OnlyPlayName = ExlDataMgr.GetText(4308);
                } else if (level > 5) {                
                    _OnlyPlayName = string.Format(ExlDataMgr.GetText(4309), watch.hint.march.owner);
                }

                break;
            case 3:
                _changeColor = 1;
                ldIcons.spriteName = ZHENCHA;
                if (level < 6) {

                    _OnlyPlayName = ExlDataMgr.GetText(4302);
                } else if (level > 5) {                
                    _OnlyPlayName = string.Format(ExlDataMgr.GetText(4303), watch.hint.march.owner);
                }
                break;
            case 4:
                _changeColor = 2;
                ldIcons.spriteName = ZJYUANZHU;
                if (level < 6) {
                    _OnlyPlayName = ExlDataMgr.GetText(4306);
                } else if (level > 5) {                  
                    _OnlyPlayName = string.Format(ExlDataMgr.GetText(4307), watch.hint.march.owner);
                }
                break;
            }
            if (type == 5) {
                _changeColor = 1;
            ldIcons.spriteName = ZHUIZONG;
            // With no alliance tag the text is text 4310 followed by the name. Otherwise it is
            // text 2201, the tag in parentheses, then the name; tag "X" and name "Y" give text +
            // "(X)Y".
            if (watch.track.allianceTag.Length == 0) {
                _OnlyPlayName = ExlDataMgr.GetText(4310) + watch.track.name;
            } else {
                _OnlyPlayName = ExlDataMgr.GetText(2201) + "(" + watch.track.allianceTag + ")" + watch.track.name;
            }
                _str = _OnlyPlayName;              
            } else {

                string monoInfo = WatchTowerMain.GetTitleText(type);
                _str = _OnlyPlayName;
            }

       
            // Must come after the switch, which sets _changeColor.
            SetChangeColor();
            Des.text = _OnlyPlayName;
            Tx.mainTexture = Resources.Load("Textures/CommonIcons/Scouted") as Texture;
            level = Game.CityMgr.GetWatchTowerLevel();
            // Non-track entries below level 6 hide the countdown and bar, and track entries always
            // show them. Non-track entries at level 6 or above leave both as they were.
            if (type != 5) {
                if (level < 6) {                  
                    Times.gameObject.SetActive(false);
                    bar.gameObject.SetActive(false);
                }
            } else {
                Times.gameObject.SetActive(true);
                bar.gameObject.SetActive(true);
            }
        }
    private PirateServiceRespData mPirateServiceRespData;
    /// <summary>
    /// 初始化通缉.
    /// </summary>
    /// <param name="main"></param>
    /// <param name="pirate"></param>
    public void Init(WatchTowerMain main,PirateAnimationData pirate) {
        // A pirate entry is always treated as type 1 with the GONGJI icon and the red palette.
        // Clearing isNormal routes OnClick to the pirate overload.
        isNormal = false;
        this.pirate = pirate;
        level = level = Game.CityMgr.GetWatchTowerLevel();
        type = 1;
        string _str = string.Empty;
        ldIcons.spriteName = GONGJI;
        _changeColor = 1;
        if (level < 6) {

            _OnlyPlayName = ExlDataMgr.GetText(4304);
        } else if (level > 5) {
            // The pirate name is looked up by PVEInfo.level + PVEInfo.num * 21; for example, level
            // 3 and num 2 give id 45.
            _OnlyPlayName = string.Format(ExlDataMgr.GetText(4305), ExlField_PirateData.GetPirateNameByID(pirate.PVEInfo.level+pirate.PVEInfo.num*21));
        }
        string monoInfo = WatchTowerMain.GetTitleText(type);
        _str = _OnlyPlayName;
        SetChangeColor();
        Des.text = _OnlyPlayName;
        Tx.mainTexture = Resources.Load("Textures/CommonIcons/Scouted") as Texture;
        level = Game.CityMgr.GetWatchTowerLevel();
        // type is always 1 here, so only the level decides: below 6 the countdown and bar are
        // hidden.
        if (type != 5) {
            if (level < 6) {
                Times.gameObject.SetActive(false);
                bar.gameObject.SetActive(false);
            }
        }
    }

	//update time
    private double time;
    private double totalTime;
    private float SvTime;
    void Update()
    {
        double _time = 0;
        double _totalTime = 0;
        // Pirate entries are handled here and always return, so the march/track code below never
        // runs for them.
        if (watch == null && pirate != null) {
            _time = pirate.GetCountDown();
            _totalTime = pirate.PVEInfo.endTime - pirate.PVEInfo.startTime;
            // A negative countdown asks the parent WatchTowerMain to remove an item by calling
            // RemoveWatchTowerItem with null; the rest of this frame still runs.
            if (_time < 0) {
                var main = this.GetComponentInParent<WatchTowerMain>();
                if (main != null) {

                    main.RemoveWatchTowerItem(null);
                }
            }
          
            // Here _time is the remaining time, so the bar shows the elapsed share. A total of 600
            // with 150 remaining gives 0.75, and the label shows the 150 remaining seconds.
            if (_time < _totalTime) {
                var currentPro = (float)((_totalTime - _time) / _totalTime);
                if (bar != null) {
                    bar.value = currentPro;
                }

                float currentTime = (float)_time;
                Times.text = DateTimeExtend.ToSmartTimeFormatString((int)(currentTime));
            }
            return;
        }
        
        if (watch.hint == null && watch.track ==null) {
            return;
        }


        // Each frame the latest record for this id and type is fetched so the times stay current;
        // if none is found, the last stored record is kept.
        var _watchInfo = Game.MyMarchListMgr.GetWatchTowerInfoByIdAndType(watch.id, watch.type);
        if (_watchInfo != null) {
            watch = _watchInfo;
        }
        // Marches use currTime as elapsed time against targetTime; all other types use the track's
        // time against totalTime.
        if (watch.type == (int)WatchTowerMain.TYPE.MARCH) {
            _time = watch.hint.march.currTime;
            _totalTime = watch.hint.march.targetTime;
        } else {
            _time = watch.track.time;
            _totalTime = watch.track.totalTime;
        }

        // Here _time is elapsed time. currTime 120 with targetTime 480 gives a bar of 0.25 and a
        // label of 360 seconds. Non-track entries update only at level 6 or above. Once elapsed
        // time reaches the total, neither bar nor label changes again, so the last values stay.
        if (type != 5) {
            if (level >= 6 && _time < _totalTime) {
                float currentPro = (float)(_time / _totalTime);
                if (bar != null) {
                    bar.value = currentPro;
                }

                float currentTime = (float)(_totalTime - _time);
                Times.text = DateTimeExtend.ToSmartTimeFormatString((int)(currentTime));
            }


        } else if (_time < _totalTime) {
            float currentPro = (float)(_time / _totalTime);
            if (bar != null) {
                bar.value = currentPro;
            }

            float currentTime = (float)(_totalTime - _time);
            Times.text = DateTimeExtend.ToSmartTimeFormatString((int)(currentTime));
        }
    }

    /// <summary>
    /// 更改背景颜色.
    /// </summary>
    private void SetChangeColor() {
        // Palette 1 paints the text, arrow and both radar icons red on the RedGongji background.
        // Any other value paints them green on GreenYuanzhu.
        if (_changeColor == 1) {
            Des.color = new Color(255/255f,227/255f,194/255f,255/255f);
            _changeBgColor.spriteName = RedGongji;
            _jianTou.color = new Color(1, 6 / 255f, 6 / 255f, 1);
            _radarIconUp.color = new Color(1, 6 / 255f, 6 / 255f, 1);
            _radarIconDown.color = new Color(1, 6 / 255f, 6 / 255f, 1);
        } else  {
            Des.color = new Color( 223/255f,1,194/255f,1);
            _jianTou.color = new Color(6 / 255f, 1, 18 / 255f, 1);
            _changeBgColor.spriteName = GreenYuanzhu;
            _radarIconUp.color = new Color(6 / 255f, 1, 18 / 255f, 1);
            _radarIconDown.color = new Color(6 / 255f, 1, 18 / 255f, 1);
        } 
    }
    
    /// <summary>
    /// NGUI calls OnClick when this object's collider is clicked. The panel opens on every click
    /// and is then initialised with either the watch or the pirate data, per isNormal, together
    /// with the type and the shown description.
    /// </summary>
    void OnClick()
    {
        RadarLevelDiffPanel info =
            (RadarLevelDiffPanel)WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Radar/RadarLevelDiffPanel", 0);
        if (isNormal) {
            if (watch != null) {
                info.RadarLevelDiffPanelInit(watch, type, Des.text);
            }
        } else {
            if (pirate != null) {
                info.RadarLevelDiffPanelInit(pirate,type,Des.text);
            }
        }
    }
}
