/*
 * Plays a three-second battle effect and then destroys its own GameObject. One of the two Init
 * methods must run first: each resets the timer, hides the Air and AirAttack objects and the three
 * plane slots, and then fills the slots either from a march or from a pirate data row. Update then
 * counts real time down from 3, shows Air when 2 seconds remain, shows AirAttack when 1 second
 * remains (only if a plane slot was filled), and destroys the object below 0. PlaySound, set
 * during Init, controls both the one-shot clip and the particle sound components under Bullet.
 */
using UnityEngine;
using net_pb;

/// <summary>
/// 战斗动画播放
/// </summary>
public class BattleAnimation : MonoBehaviour
{
    public GameObject Air;
    public GameObject AirAttack;
    public GameObject Bullet;
    public GameObject AirAndBullets;

    public UITexture Air1;
    public UITexture Air2;
    public UITexture Air3;
    /// <summary>
    /// Becomes true only when a plane slot is filled on the march path. Update shows AirAttack only
    /// while this is true.
    /// </summary>
    private bool IfShowAirAttack;
    /// <summary>
    /// Update compares these thresholds against the remaining CountDown, not the elapsed time.
    /// Starting from 3, Air appears after about 1 second and AirAttack after about 2.
    /// </summary>
    private float ShowAir = 2f;
    private float ShowAirAttack = 1f;
    private float CountDown = 3f;//动画播放时长
    /// <summary>
    /// Controls both PlayAirSound and the enabled state of every PlayMusicParticle under Bullet, so
    /// a muted effect stays fully silent.
    /// </summary>
    private bool PlaySound;

    /// <summary>
    /// Update this instance.
    /// </summary>
    private void Update()
    {
        // Subtracts NGUI's real-time frame delta each frame, so the three seconds are counted in
        // real time.
        CountDown -= RealTime.deltaTime;
        //当剩余2秒显示Air
        if (CountDown < ShowAir && Air.activeSelf == false)
        {
            Air.SetActive(true);
            PlayAirSound();
            
        }
        //当剩余1秒显示AirAttack
        if (CountDown < ShowAirAttack && AirAttack.activeSelf == false && IfShowAirAttack == true)
        {
            AirAttack.SetActive(true);
        }
        //战斗结束
        if (CountDown < 0f && this.gameObject != null)
        {
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Plaies the air sound.
    /// </summary>
    private void PlayAirSound()
    {
        if (PlaySound == false)
        {
            return;
        }
        // The clip is looked up again on each play. If it fails to load, the effect stays silent
        // instead of throwing.
        AudioClip ac = GameAssetCache.LoadAudioClip("Musics/zdmusic/Mu_zd_Zhandouji", false, true);
        if (ac != null)
        {
            BackSoundMgr.Instance.SoundRes.PlayOneShot(ac);
        }  
    }

    /// <summary>
    /// Inits the battle animation.
    /// </summary>
    /// <param name="march">March.</param>
    /// <param name="haveBullet">If set to <c>true</c> have bullet.</param>
    public void InitBattleAnimation(PBMarchInfo march, bool haveBullet)
    {
        // The sound is on only when the local role owns the march or is its target. A null march
        // is muted.
        if (march != null && (march.targetRoleId == Singleton<Game>.Instance._RoleID || march.roleId == Singleton<Game>.Instance._RoleID))
        {
            PlaySound = true;
        }
        else
        {
            PlaySound = false;
        }
        // Brings the particle sounds under Bullet into line with PlaySound before Bullet itself is
        // shown or hidden.
        PlayMusicParticle[] tParticles = Bullet.GetComponentsInChildren<PlayMusicParticle>();
        foreach (PlayMusicParticle curParticle in tParticles)
        {
            curParticle.enabled = PlaySound;
        }
        // These resets let the same instance be initialised again and start from a clean state
        // with the full 3 seconds.
        IfShowAirAttack = false;
        Air.SetActive(false);
        AirAttack.SetActive(false);
        if (Bullet != null)
        {
            Bullet.SetActive(haveBullet);
        }
        
        CountDown = 3f;
        //设置不显示飞机
        Air1.gameObject.SetActive(false);
        Air2.gameObject.SetActive(false);
        Air3.gameObject.SetActive(false);

        // With no march, the reset state is kept. No plane slot is filled, so only Air appears and
        // AirAttack never does.
        if (march == null)
        {
            return;
        }

        // During guide steps 11 and 12, a march with no planes takes three plane ids from config
        // arg 122, split on '|'. For example, "a|b|c" fills Air1, Air2 and Air3 in that order.
        // With fewer than three parts, no plane is shown. In both cases the march plane loop is
        // skipped.
        if (UIGuideMgr.Instance != null && (UIGuideMgr.Instance.GuideId == 11 || UIGuideMgr.Instance.GuideId == 12))
        {
            if (march.plane.Count == 0)
            {
                string str = ExlField_GameConfig.GetArg1(122);
                string[] strsplit = str.Split('|');
                if (strsplit.Length >= 3)
                {
                    Air1.gameObject.SetActive(true);
                    Air2.gameObject.SetActive(true);
                    Air3.gameObject.SetActive(true);
                    Air1.mainTexture = GameAssetCache.LoadTexture(ExlField_AirPlane.GetBattleRes(int.Parse(strsplit[0])), true, true);
                    Air2.mainTexture = GameAssetCache.LoadTexture(ExlField_AirPlane.GetBattleRes(int.Parse(strsplit[1])), true, true);
                    Air3.mainTexture = GameAssetCache.LoadTexture(ExlField_AirPlane.GetBattleRes(int.Parse(strsplit[2])), true, true);
                    IfShowAirAttack = true;
                }
                return;
            }
        }

        // Each plane entry with info marks the attack as shown and fills the slot matching its
        // gridId. Ids other than 1 to 3 fill no slot but still set IfShowAirAttack. A repeated
        // gridId overwrites the earlier texture.
        for (int i = 0; i < march.plane.Count; i++)
        {
            if (march.plane[i].info != null)
            {
                IfShowAirAttack = true;
                switch (march.plane[i].gridId)
                {
                    case 1:
                        Air1.gameObject.SetActive(true);
                        Air1.mainTexture = GameAssetCache.LoadTexture(ExlField_AirPlane.GetBattleRes(march.plane[i].info.plane_id), true, true);                        
                        break;

                    case 2:
                        Air2.gameObject.SetActive(true);
                        Air2.mainTexture = GameAssetCache.LoadTexture(ExlField_AirPlane.GetBattleRes(march.plane[i].info.plane_id), true, true);
                        break;

                    case 3:
                        Air3.gameObject.SetActive(true);
                        Air3.mainTexture = GameAssetCache.LoadTexture(ExlField_AirPlane.GetBattleRes(march.plane[i].info.plane_id), true, true);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Inits the battle animation for PVE.
    /// </summary>
    /// <param name="PirateID">Pirate I.</param>
    public void InitBattleAnimationForPVE(int PirateID,bool haveBullet = true)
    {
        // The PVE path always plays sound, with no check on the role.
        PlaySound = true;
        PlayMusicParticle[] tParticles = Bullet.GetComponentsInChildren<PlayMusicParticle>();
        foreach (PlayMusicParticle curParticle in tParticles)
        {
            curParticle.enabled = PlaySound;
        }
        IfShowAirAttack = false;
        Air.SetActive(false);
        AirAttack.SetActive(false);
        if (Bullet != null)
        {
            Bullet.SetActive(haveBullet);
        }
        
        CountDown = 3f;
        //设置不显示飞机
        Air1.gameObject.SetActive(false);
        Air2.gameObject.SetActive(false);
        Air3.gameObject.SetActive(false);
        // If no pirate row exists for the id, all three slots stay hidden.
        ExlRow Row = ExlDataMgr.PirateData.GetRowById(PirateID);
        if(Row != null)
        {
            // Column Cell[num] feeds slot num+1 (0 to Air1, 1 to Air2, 2 to Air3). A negative
            // value leaves that slot empty.
            for(int num = 0; num < 3; num ++)
            {
                int plane = (int)Row.GetRowField(ExlField_PirateData.Cell[num]);
                if(plane >=0)
                {
                    if(num == 0)
                    {
                        Air1.gameObject.SetActive(true);
                        Air1.mainTexture = GameAssetCache.LoadTexture(ExlField_AirPlane.GetBattleRes(plane), true, true);
                    }
                    if(num == 1)
                    {
                        Air2.gameObject.SetActive(true);
                        Air2.mainTexture = GameAssetCache.LoadTexture(ExlField_AirPlane.GetBattleRes(plane), true, true);
                    }
                    if(num == 2)
                    {
                        Air3.gameObject.SetActive(true);
                        Air3.mainTexture = GameAssetCache.LoadTexture(ExlField_AirPlane.GetBattleRes(plane), true, true);
                    }
                }
            }
        }
    }

}
