/*
 * Only groups six public NGUI labels for one march entry row; it has no behaviour of its own.
 */
using UnityEngine;

public class WatchTowerDetailMarchTypeItem : MonoBehaviour {

    public UILabel posLable;
    public UILabel xiaHuaxian;
    public UILabel marchingType;
    public UILabel attackPurp;
    public UILabel playerName;
    public UILabel ShowTime;

}
