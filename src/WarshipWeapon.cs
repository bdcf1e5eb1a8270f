/*
 * Shows one ship weapon slot with a quality background, an icon, a collected/required patch count
 * and two particle effects. InitWeapon reads the weapon row and its unlock row into requirement
 * fields. Referch then checks them against the unlocked list and the patch counts to colour the
 * icon and label. While enabled, the slot listens on the game singleton: debris updates re-run
 * Referch, two effect events restart a looping glow once enough patches are held, and a matching
 * unlock activates the icon and plays a one-shot effect that is destroyed five seconds later.
 * Clicking opens an active or a locked detail window.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class WarshipWeapon : ComponentBase
{

    #region Setter
    ParticleSystem ParticleSys
    {
        get
        {
            // Created on first access. The prefab is instantiated under WeaponParticleParent,
            // moved to that parent's layer and given a ParticleScaler and a screen-effect sort
            // layer, and its first ParticleSystem is cached.
            if (_ParticleSys == null)
            {
                GameObject prefab = GameAssetCache.LoadPrefab("WSParticleEffect/t_jiemian_02", false, true, true) as GameObject;
                GameObject p1 = NGUITools.AddChild(WeaponParticleParent, prefab);
                SetGameObjectLayerInChild(p1.transform, WeaponParticleParent.layer);
                _ParticleSys = GetComponentInChild<ParticleSystem>(p1);
                ParticleScaler pscaler = p1.AddComponent<ParticleScaler>();
                pscaler.ParticleScale = WeaponParticleScale;
                ResourceSortLayer sortLayer = p1.AddComponent<ResourceSortLayer>();
                sortLayer.InitLayer(LayerTarget.ScreenEffect);
            }
            return _ParticleSys;
        }
        set
        {
            this._ParticleSys = value;
        }
    }

    ParticleSystem ParticleSysAlways
    {
        get
        {
            // Built lazily in the same way as ParticleSys, but under WeaponParticleParentAlways
            // and without a sort layer component.
            if (_ParticleSysAlways == null)
            {
                GameObject prefab = GameAssetCache.LoadPrefab("WSParticleEffect/t_huangseguangyun", false, true, true) as GameObject;
                GameObject p1 = NGUITools.AddChild(WeaponParticleParentAlways.gameObject, prefab);
                SetGameObjectLayerInChild(p1.transform, WeaponParticleParentAlways.gameObject.layer);
                _ParticleSysAlways = GetComponentInChild<ParticleSystem>(p1);
                ParticleScaler pscaler = p1.AddComponent<ParticleScaler>();
                pscaler.ParticleScale = WeaponParticleScaleAlways;
            }
            return _ParticleSysAlways;
        }
        set
        {
            this._ParticleSysAlways = value;
        }
    }

    private void DestoryParticle()
    {
        if (ParticleSys != null)
        {
            // The object is deactivated before the immediate destroy, and the cached reference is
            // cleared so a later access builds a fresh instance.
            ParticleSys.gameObject.SetActive(false);
            DestroyImmediate(ParticleSys.gameObject);
            ParticleSys = null;
        }
    }

    #endregion

    #region Func

    public int getNeedID()
    {
        return needId;
    }

    public void InitWeapon(ExlRow line, ExlRow shipline)
    {
        _weaponline = line;
        _shipline = shipline;
        int qul = int.Parse((line.GetRowField(ExlField_ShipWeapon.WeaponQua)).ToString());
        WeaponPinzhiBg.spriteName = Game.AirPlaneMgr.ShowQualBackgroundSpr(qul);
        // The slot starts locked (black) so that Referch, which only ever switches it to active,
        // decides the final state.
        SetIconActivite(false);
        unlockId = (int)line.GetRowField(ExlField_ShipWeapon.WeaponUnlockId);
        unlockLine = ExlDataMgr.Unlock.GetRowById(unlockId);
        // If the unlock row is missing, every requirement field keeps its previous value, which is
        // 0 on a fresh component.
        if (unlockLine != null)
        {
            string na = unlockLine.GetRowField(ExlField_Unlock.Res).ToString();
            WeaponIcon.mainTexture = GameAssetCache.LoadTexture(na, true, true, true);
            // needId/needNum and needPatchId/needPatchNum come from the same Necessary3 columns.
            // The first pair drives the label and the second pair drives CheckIsOk's owned-item
            // check.
            needId = int.Parse(unlockLine.GetRowField(ExlField_Unlock.Necessary3ID).ToString());
            needNum = int.Parse(unlockLine.GetRowField(ExlField_Unlock.Necessary3_Lv).ToString());

            needBuildID_1 = int.Parse(unlockLine.GetRowField(ExlField_Unlock.Necessary1ID).ToString());
            // -1 marks an absent requirement, and its level field is then not read and keeps its
            // previous value.
            if (needBuildID_1 != -1)
            {
                needBuildinglv_1 = int.Parse(unlockLine.GetRowField(ExlField_Unlock.Necessary1_Lv).ToString());
            }
            needUnlockId_2 = int.Parse(unlockLine.GetRowField(ExlField_Unlock.Necessary2ID).ToString());
            if (needUnlockId_2 != -1)
            {
                needUnlockLv_2 = int.Parse(unlockLine.GetRowField(ExlField_Unlock.Necessary2_Lv).ToString());
            }
            needPatchId = int.Parse(unlockLine.GetRowField(ExlField_Unlock.Necessary3ID).ToString());
            if (needPatchId != -1)
            {
                needPatchNum = int.Parse(unlockLine.GetRowField(ExlField_Unlock.Necessary3_Lv).ToString());
            }

        }

        Referch();
    }
    /// <summary>
    /// 刷新字段  和色彩表示
    /// </summary>
    public void Referch()
    {
        //解锁的priority高
        foreach (int per in Game.WarshipAcademyMgr.UnlockShipWeaponList)
        {
            if (per == unlockId)
            {
                SetIconActivite(true);
            }
        }
        foreach (KeyValuePair<int, int> per in Game.BarrackMgr.ShipWeaponPatchList)
        {
            // If needId has no entry in the patch list, curPaperNum keeps its previous value.
            if (per.Key == needId)
            {
                curPaperNum = per.Value;
            }
        }

        if (curPaperNum >= needNum)
        {
            // The shown count is capped at the requirement, so holding 12 of 10 shows "10/10".
            WeaponPatchNumLab.text = needNum + "/" + needNum;
            // The looping glow is replayed here only after PlayParticleSysAlways has succeeded at
            // least once.
            if (isEffectInit == true)
            {
                PlayParticleSysAlways(true);
            }
        }
        else
        {
            WeaponPatchNumLab.text = curPaperNum + "/" + needNum;
        }

        if (CheckIsOk())
        {
            WeaponPatchNumLab.color = Color.green;
        }
        else
        {
            WeaponPatchNumLab.color = Color.white;
        }
    }

    //一直会转得粒子
    void PlayParticleSysAlways(bool isCan)
    {
        // The glow plays only when enough patches are held, the argument is true, and the weapon
        // is not yet unlocked.
        if (curPaperNum < needNum) return;
        if (isCan == false) return;
        //已经解锁的priority高
        foreach (int per in Game.WarshipAcademyMgr.UnlockShipWeaponList)
        {
            if (per == unlockId)
            {
                return;
            }
        }

        if (ParticleSysAlways != null)
        {
            if (isCan == true)
            {
                //粒子效果
                ParticleSysAlways.Clear();
                ParticleSysAlways.Stop();
                ParticleSysAlways.Play();
                ParticleSysAlways.gameObject.SetActive(true);
                WeaponParticleParentAlways.ReUpdate();
                isEffectInit = true;
            }
        }
    }

    private bool CheckIsOk()
    {
        bool a = true;
        bool b = true;
        bool c = true;
        bool d = false;

        // Each requirement whose id is -1 counts as met, but the patch count d has no such
        // exemption. CheckWeaponPath counts owned items with ItemOwnCount, which is separate from
        // the patch list that sets curPaperNum.
        if (needBuildID_1 != -1)
            a = CityBuildNeedChecker.CheckNeedBuilding(needBuildID_1, needBuildinglv_1);

        if (needUnlockId_2 != -1)
            b = CityBuildNeedChecker.CheckNeedUnlock(needUnlockId_2);

        if (needPatchId != -1)
            c = CheckWeaponPath(needPatchId, needPatchNum);

        if (curPaperNum >= needNum)
        {
            d = true;
        }

        if (a && b && c && d)
            return true;
        return false;
    }

    private bool CheckWeaponPath(int id, int num)
    {
        bool isPath = false;
        int haveNum = Game.BarrackMgr.ItemOwnCount(id);
        if (haveNum >= num)
        {
            isPath = true;
        }
        return isPath;
    }

    //设置是否激活
    public void SetIconActivite(bool isActivite)
    {
        // Locked tints the icon and both quality sprites black and shows the patch label; active
        // restores white and hides the label.
        if (isActivite == false)
        {
            isActiviteFlag = false;
            WeaponIcon.color = Color.black;
            WeaponPinzhiBg.color = Color.black;
            WeaponPinzhiFg.color = Color.black;
            WeaponPatchNumLab.gameObject.SetActive(true);
        }
        else
        {
            isActiviteFlag = true;
            WeaponIcon.color = Color.white;
            WeaponPinzhiBg.color = Color.white;
            WeaponPinzhiFg.color = Color.white;
            WeaponPatchNumLab.gameObject.SetActive(false);
        }
    }

    //打开 详情
    public void OnClick()
    {
        ComponentBase com = null;
        if (isActiviteFlag == true)
        {
            com = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Shipyard/WarShipWeaponDetailActive", false);
        }
        else
        {
            com = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Shipyard/WarShipWeaponDetail", false);
        }
        // This is a direct cast, so the opened window's component must be a WarShipWeaponDetail.
        WarShipWeaponDetail w = (WarShipWeaponDetail)com;
        w.InitOneSkill(isActiviteFlag, unlockLine, _weaponline, _shipline, curPaperNum);
    }

    #endregion

    #region Player
    public UISprite WeaponPinzhiBg;
    public UISprite WeaponPinzhiFg;
    public UITexture WeaponIcon;
    public UILabel WeaponPatchNumLab;

    //===============================================
    public GameObject WeaponParticleParent;
    public float WeaponParticleScale;
    ParticleSystem _ParticleSys = null;
    public UISortBehavior WeaponParticleParentAlways;
    public float WeaponParticleScaleAlways;
    ParticleSystem _ParticleSysAlways = null;

    #endregion

    #region Data-field
    ExlRow _weaponline;
    ExlRow _shipline;
    //需要的解锁Exl
    private ExlRow unlockLine;

    private int unlockId;
    private int needId;
    private int needNum;
    private int curPaperNum;

    private bool isActiviteFlag = false;

    //unlockid 第一个到时建筑表里面找，第二个解锁科技表里面找，第三个物品表查找
    private int needBuildID_1;
    private int needBuildinglv_1;

    private int needUnlockId_2;
    private int needUnlockLv_2;

    private int needPatchId;
    private int needPatchNum;


    private bool isEffectInit = false;

    #endregion

    #region Unity

    void OnEnable()
    {
        // Each subscription is removed in OnDisable, so these handlers run only while the slot is
        // enabled.
        Singleton<Game>.Instance.UnlockOK += UnlockOK;
        Singleton<Game>.Instance.OnS2CWeaponDebrisEvent += Referch;
        Singleton<Game>.Instance.ShowWindowEffect += PlayParticleSysAlways;
        Singleton<Game>.Instance.ShowEffect += PlayParticleSysAlways;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.UnlockOK -= UnlockOK;
        Singleton<Game>.Instance.OnS2CWeaponDebrisEvent -= Referch;
        Singleton<Game>.Instance.ShowWindowEffect -= PlayParticleSysAlways;
        Singleton<Game>.Instance.ShowEffect -= PlayParticleSysAlways;
    }

    void UnlockOK(int id)
    {
        if (id == unlockId)
        {
            SetIconActivite(true);
            //解锁
            if (ParticleSys != null)
            {
                ParticleSys.Clear();
                ParticleSys.Stop();
                ParticleSys.Play();
                ParticleSys.gameObject.SetActive(true);
                // The one-shot effect is torn down five seconds after it starts playing.
                this.Invoke("DestoryParticle", 5f);
            }
            // After the unlock, the ship factory's weapon values are refreshed for its current
            // ship line.
            ShipFactoryWarShipUnLock.Intance.SetWeaponValue(ShipFactoryWarShipUnLock.Intance.CurrShipLine);
        }
    }

    #endregion
}
