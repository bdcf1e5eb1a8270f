/*
 * Counts down the time until the local player may chat again and shows it in EndTimeLab. OnEnable
 * takes next_talking_time minus server time divided by 1000; Update subtracts real frame time and,
 * on passing zero, clears the gag with RoleInfoGagUpdate(0) and hides the panel.
 */
using UnityEngine;

public class GagPanel : MonoBehaviour {

    public UILabel EndTimeLab;

    float time;

	void Start () 
    {
	    
	}
	
	void Update () 
    {
        if (time > 0)
        {
            time -= RealTime.deltaTime;
            if (time < 0)
            {
                time = 0;
                CloseGag();
            }
            if(EndTimeLab != null)
            {
                EndTimeLab.text = DateTimeExtend.ToSmartTimeFormatString((int)time);
            }
        }
	}

    void OnEnable()
    {
        UpdateTime();
    }

    void UpdateTime()
    {
        time = Game.Instance.ClientRoleInfo.next_talking_time - Game.GetServerTimeSeconds() / 1000;
    }

    void CloseGag()
    {
        Game.Instance.RoleInfoGagUpdate(0);
        this.gameObject.SetActive(false);
    }
}
