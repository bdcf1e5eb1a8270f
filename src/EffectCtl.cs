/*
 * Shows a one-shot visual effect that sits at a target's position plus a 2D offset and follows
 * that target each frame until its lifetime runs out. PlayeEffect sets the target, offset and
 * lifetime, loads the resource row and an optional sound, and switches Working on. Update counts
 * the lifetime down by frame time scaled by the battle play speed and then switches Working off,
 * which also hides the ResourceMgr and the game object.
 */
using net_pb;
using UnityEngine;

public class EffectCtl : MonoBehaviour
{
    public ResourceMgr _ResourceMgr;
    private bool _Working;
    private float _runTime = 0;
    private Transform _Target;
    private Transform _Trans;
    private Vector2 _CurrOffsetVect;
    private Vector3 _CurrPos = Vector3.zero;

    void Start()
    {

    }

    void Update()
    {
        if (!Working)
        {
            return;
        }

        // Example: a runTime of 1.5 at PlaySpeed 2 ends after about 0.75 real seconds.
        _runTime -= Time.deltaTime * BattleSceneCtl.Instance.PlaySpeed;
        if (_runTime < 0f)
        {
            Working = false;
        }

        if (_Target == null)
            return;

        _CurrPos.x = _Target.position.x + _CurrOffsetVect.x;
        _CurrPos.y = _Target.position.y + _CurrOffsetVect.y;
        // z is one depth unit less than the target's, matching the depth given to SetResAndInit.
        _CurrPos.z = _Target.position.z - BattleSceneCtl.Instance._DepthUnit;
        Trans.position = _CurrPos;
    }

    public Transform Trans
    {
        get
        {
            if (_Trans == null)
            {
                _Trans = transform;
            }
            return _Trans;
        }
    }

    public void PlayeEffect(int resId, int depth, float runTime, Transform target, Vector2 OffsetVect)
    {
        // A resId of zero or less returns before any state changes, so the effect stays inactive.
        if (resId <= 0)
        {
            return;
        }

        _CurrOffsetVect = OffsetVect;
        _runTime = runTime;
        _Target = target;

        _CurrPos.x = _Target.position.x + _CurrOffsetVect.x;
        _CurrPos.y = _Target.position.y + _CurrOffsetVect.y;
        _CurrPos.z = _Target.position.z - BattleSceneCtl.Instance._DepthUnit;
        Trans.position = _CurrPos;
        ExlRow row = ExlDataMgr.ResourcesData.GetRowById(resId);
      
        if (row != null)
        {
            Resource.SetResAndInit(row, (int)(target.position.z - BattleSceneCtl.Instance._DepthUnit), EResourceState.E_Normal);
            Working = true;

            string soundpath = row.GetRowField(ExlField_Resources.SoundRes).ToString();
            // An empty SoundRes, "-1" and "0" all mean the effect plays no sound.
            if (string.IsNullOrEmpty(soundpath) || soundpath == "-1" || soundpath == "0")
            {
                return;
            }
            AudioClip clip = GameAssetCache.LoadAudioClip(soundpath, false, true, true);
            BackSoundMgr.Instance.SoundRes.PlayOneShot(clip);
        }
    }

    public void SetDepth(int depth)
    {
        if (null == Resource)
        {
            return;
        }
        Resource.SetDepth(depth);
    }

    public void SetRotation(float rotation)
    {
        if (null == Resource)
        {
            return;
        }
        Resource.SetRotation(rotation);
    }

    public ResourceMgr Resource
    {
        get
        {
            if (_ResourceMgr == null)
            {
                _ResourceMgr = GetComponent<ResourceMgr>();
            }
            return _ResourceMgr;
        }
    }

    public bool Working
    {
        get
        {
            return _Working;
        }
        // Setting this toggles the resource and the whole object together.
        set
        {
            _Working = value;
            Resource.Active = value;
            gameObject.SetActive(value);
        }
    }
}
