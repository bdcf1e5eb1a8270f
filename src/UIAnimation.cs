/*
 * Animates a UI widget (sprite, texture or label) and, optionally, a particle system from a time
 * value supplied by the caller. It uses one AnimationCurve per channel plus a list of key structs
 * ordered by time. OnUpdate reads in one direction: it finds the key struct in effect, swaps the
 * sprite or texture when that struct changes, evaluates the curves into cached transform and
 * colour fields, and writes them back. The Set* methods write in the other direction, recording
 * current or given values as flat-tangent keys; SetKeyStruct and CopyPasteKey are built on them.
 * The cached _LocalPos, _LocalScale, _LocalRotation and _Color are shared by both directions, so
 * the setters that take no value key whatever the most recent snapshot holds.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIAnimation : ComponentBase
{
    /// <summary>
    /// Chooses which widget OnUpdate reads colour from and writes colour and height to, and whether
    /// the particle curves run (EParticle). This is separate from the _ComponentType carried by
    /// each key struct, which decides whether the sprite or the texture is swapped.
    /// </summary>
    public EUIComponentType _ComponentType = EUIComponentType.EUISpite;

    /// <summary>
    /// When these are left null, the properties near the end of the class look the components up on
    /// first use and cache them here.
    /// </summary>
    public UISprite _UISprite = null;
    public UITexture _UITexture = null;
    public UILabel _UILabel = null;
    public ParticleScaler _ParticleScaler = null;
    public ParticleSystem _ParticleSystem = null;

    /// <summary>
    /// When true, OnUpdate still tracks which key struct is in effect but never calls SetSprite or
    /// SetTexture.
    /// </summary>
    public bool NoSetStruct = false;

    /// <summary>
    /// During OnUpdate, a null or keyless curve leaves its channel at the value currently on the
    /// transform or widget.
    /// </summary>
    [SerializeField]
    public AnimationCurve _CurveLocalPosX = null;
    [SerializeField]
    public AnimationCurve _CurveLocalPosY = null;
    [SerializeField]
    public AnimationCurve _CurveScaleX = null;
    [SerializeField]
    public AnimationCurve _CurveScaleY = null;
    [SerializeField]
    public AnimationCurve _CurveRotationX = null;
    [SerializeField]
    public AnimationCurve _CurveRotationY = null;
    [SerializeField]
    public AnimationCurve _CurveRotationZ = null;
    [SerializeField]
    public AnimationCurve _CurveColorR = null;
    [SerializeField]
    public AnimationCurve _CurveColorG = null;
    [SerializeField]
    public AnimationCurve _CurveColorB = null;
    [SerializeField]
    public AnimationCurve _CurveColorA = null;

    /// <summary>
    /// Used as a switch: an evaluated value of 1 or more means playing, and anything lower means
    /// stopped.
    /// </summary>
    public AnimationCurve _ParcaleSystem = null;
    /// <summary>
    /// Uses the same threshold of 1 as _ParcaleSystem, but drives pause and resume instead of play
    /// and stop.
    /// </summary>
    public AnimationCurve _ParcaleSystemPause = null;
    /// <summary>
    /// Multiplies the base height in _WidgetHeight; its values are a scale factor, not pixels.
    /// </summary>
    public AnimationCurve _CurveWidgetHeight = null;

    /// <summary>
    /// Base widget size, captured by SetTotalTime from the drawing rectangle of the sprite or
    /// texture. Until then both values stay 1, so the height curve effectively gives the height in
    /// pixels.
    /// </summary>
    float _WidgetHeight = 1.0f;
    float _WidgetWidth = 1.0f;
    /// <summary>
    /// Maps each key time to its key struct. NoPlay rebuilds it from UIKeyStructList.
    /// </summary>
    Dictionary<float, UIKeyStruct> _UIKeyStructList = null;

    [HideInInspector]
    public UIKeyStruct _CurrKeyStruct = null;
    [HideInInspector]
    public List<UIKeyStruct> UIKeyStructList;

    /// <summary>
    /// Edge-detection state for the two particle curves. Both start true, so the first frame with a
    /// value below 1 issues a Stop, or a resume Play, respectively.
    /// </summary>
    bool _ParticlePlaying = true;
    bool _ParticlePauseing = true;

    /// <summary>
    /// Skips only the colour curves. The colour read from the widget is still written back on each
    /// update.
    /// </summary>
    public bool NoChangeColor = false;

    /// <summary>
    /// Working copies filled from the transform and widget. The curves change them, and the setters
    /// that take no value write them into keys.
    /// </summary>
    Vector3 _LocalPos = Vector3.zero;
    Vector3 _LocalScale = Vector3.zero;
    Vector3 _LocalRotation = Vector3.zero;
    Color _Color;

    Transform _trans;

    /// <summary>
    /// Stored by SetKeyStruct(int, int, float). _TotalKey is a float, so the spacing division there
    /// is done in floating point.
    /// </summary>
    float _TotalTime = 0.0f;
    float _TotalKey = 0;

    /// <summary>
    /// Last key struct applied to the widget. It is compared by reference, so a swap happens only
    /// when a different struct comes into effect.
    /// </summary>
    UIKeyStruct _OldKeyStruct = null;
    /// <summary>
    /// Depth offset set by SetDepth and added to each key struct's depth when a sprite or texture
    /// is applied.
    /// </summary>
    private int _Depth = 0;

    /// <summary>
    /// Builds the key-time map once, when the component starts.
    /// </summary>
    void Start()
    {
        NoPlay();
    }

    /// <summary>
    /// Rebuilds the key-time map from UIKeyStructList. If the list is null, this only logs, and the
    /// map keeps its previous contents (empty on the first call).
    /// </summary>
    void NoPlay()
    {
        if (_UIKeyStructList == null)
        {
            _UIKeyStructList = new Dictionary<float, UIKeyStruct>();
        }

        if (UIKeyStructList != null)
        {
            // The map is cleared first so that entries removed from the list do not linger;
            // OnUpdate calls this on every editor update.
            _UIKeyStructList.Clear();
            foreach (UIKeyStruct keyStruct in UIKeyStructList)
            {
                // When several structs share a keys value, the later one in the list overwrites
                // the earlier one, instead of Add throwing.
                if (_UIKeyStructList.ContainsKey(keyStruct.keys))
                {
                    _UIKeyStructList[keyStruct.keys] = keyStruct;
                }
                else
                {
                    _UIKeyStructList.Add(keyStruct.keys, keyStruct);
                }
            }
        }
        else
        {
            Debug.Log("UIKeyStructList is null");
        }
    }

    /// <summary>
    /// Caches the Transform on first access, because every update reads and writes it several
    /// times.
    /// </summary>
    Transform Trans
    {
        get
        {
            if (_trans == null)
            {
                _trans = transform;
            }
            return _trans;
        }
    }

    /// <summary>
    /// Returns the key that sits exactly at time. It returns a (-1, -1) sentinel when the curve is
    /// null or empty, when time is past the last key, or when no key matches exactly. Callers
    /// detect the sentinel with time &lt; 0. Matching uses exact float equality, so a time must be
    /// computed the same way as the stored key time to hit it.
    /// </summary>
    Keyframe GetKeyFrame(AnimationCurve curve, float time)
    {
        if (curve == null || curve.keys.Length == 0)
        {
            return new Keyframe(-1, -1);
        }
        else
        {
            // A time past the last key cannot match any key, so the scan is skipped.
            if (time > curve.keys[curve.keys.Length - 1].time)
            {
                return new Keyframe(-1, -1);
            }
            else
            {
                for (int i = 0; i < curve.keys.Length; i++)
                {
                    Keyframe key = curve.keys[i];
                    if (key.time == time)
                    {
                        return key;
                    }
                }
            }
        }
        return new Keyframe(-1, -1);
    }

    /// <summary>
    /// Snapshots the transform and the colour of the current key struct's widget, then keys every
    /// transform and colour channel at the time of frame key on an evenly spaced grid. totalKey
    /// must be non-zero for that time to be finite.
    /// </summary>
    public void SetKeyStruct(int key, int totalKey, float totalTime)
    {
        _TotalTime = totalTime;
        _TotalKey = totalKey;

        float spaceTime = _TotalTime / _TotalKey;
        // Example: key 3, totalKey 10 and totalTime 2 give a spacing of 0.2 and a time of 0.6.
        float time = key * spaceTime;

        _LocalPos = Trans.localPosition;
        _LocalScale = Trans.localScale;
        _LocalRotation = Trans.localEulerAngles;
        // The colour comes from the widget type named by _CurrKeyStruct, not by _ComponentType.
        // For any other type, _Color keeps its previous value.
        if (_CurrKeyStruct._ComponentType == EUIComponentType.EUISpite)
        { 
            _Color = UIAnimSprite.color;    
        }
        else if (_CurrKeyStruct._ComponentType == EUIComponentType.EUITexture)
        {          
            _Color = UIAnimTexture.color;           
        }
        else if (_CurrKeyStruct._ComponentType == EUIComponentType.EUILabel)
        {
            _Color = UIAnimLabel.color;
        }

        // Each setter adds a key only when none sits exactly at this time, and each ignores a
        // negative time.
        SetLocalPosX(time);
        SetLocalPosY(time);

        SetLocalScaleX(time);
        SetLocalScaleY(time);

        SetLocalRotationX(time);
        SetLocalRotationY(time);
        SetLocalRotationZ(time);

        SetLocalColorR(time);
        SetLocalColorG(time);
        SetLocalColorB(time);
        SetLocalColorA(time);
        
    }

    /// <summary>
    /// Keys every channel with the cached values as they stand, without re-reading the transform or
    /// widget. It therefore records whatever the last OnUpdate or SetKeyStruct(int, int, float)
    /// left in the cache.
    /// </summary>
    public void SetKeyStruct(float time)
    {
        SetLocalPosX(time);
        SetLocalPosY(time);

        SetLocalScaleX(time);
        SetLocalScaleY(time);

        SetLocalRotationX(time);
        SetLocalRotationY(time);
        SetLocalRotationZ(time);

        SetLocalColorR(time);
        SetLocalColorG(time);
        SetLocalColorB(time);
        SetLocalColorA(time);
    }

    /// <summary>
    /// Moves the last key of each non-empty curve to totalTime, keeping that key's value and
    /// flattening its tangents. Earlier keys stay where they are. It then captures the widget's
    /// base size for the height curve.
    /// </summary>
    public void SetTotalTime(float totalTime)
    {
        if (_CurveLocalPosX != null && _CurveLocalPosX.keys.Length > 0)
        {
            // Keyframe is a struct, so the copy is edited and then swapped in: the old last key is
            // removed and the copy is added, and AddKey places it by time. Example: keys at 0, 0.5
            // and 1 with totalTime 2 become keys at 0, 0.5 and 2.
            Keyframe key = _CurveLocalPosX.keys[_CurveLocalPosX.keys.Length - 1];
            key.time = totalTime;
            key.inTangent = 0;
            key.outTangent = 0;
            key.tangentMode = 0;
            _CurveLocalPosX.RemoveKey(_CurveLocalPosX.keys.Length - 1);
            _CurveLocalPosX.AddKey(key);
        }

        if (_CurveLocalPosY != null && _CurveLocalPosY.keys.Length > 0)
        {
            Keyframe key = _CurveLocalPosY.keys[_CurveLocalPosY.keys.Length - 1];
            key.time = totalTime;
            key.inTangent = 0;
            key.outTangent = 0;
            key.tangentMode = 0;
            _CurveLocalPosY.RemoveKey(_CurveLocalPosY.keys.Length - 1);
            _CurveLocalPosY.AddKey(key);
        }

        if (_CurveScaleX != null && _CurveScaleX.keys.Length > 0)
        {
            Keyframe key = _CurveScaleX.keys[_CurveScaleX.keys.Length - 1];
            key.time = totalTime;
            key.inTangent = 0;
            key.outTangent = 0;
            key.tangentMode = 0;
            _CurveScaleX.RemoveKey(_CurveScaleX.keys.Length - 1);
            _CurveScaleX.AddKey(key);
        }

        if (_CurveScaleY != null && _CurveScaleY.keys.Length > 0)
        {
            Keyframe key = _CurveScaleY.keys[_CurveScaleY.keys.Length - 1];
            key.time = totalTime;
            key.inTangent = 0;
            key.outTangent = 0;
            key.tangentMode = 0;
            _CurveScaleY.RemoveKey(_CurveScaleY.keys.Length - 1);
            _CurveScaleY.AddKey(key);
        }

        if (_CurveRotationX != null && _CurveRotationX.keys.Length > 0)
        {
            Keyframe key = _CurveRotationX.keys[_CurveRotationX.keys.Length - 1];
            key.time = totalTime;
            key.inTangent = 0;
            key.outTangent = 0;
            key.tangentMode = 0;
            _CurveRotationX.RemoveKey(_CurveRotationX.keys.Length - 1);
            _CurveRotationX.AddKey(key);
        }

        if (_CurveRotationY != null && _CurveRotationY.keys.Length > 0)
        {
            Keyframe key = _CurveRotationY.keys[_CurveRotationY.keys.Length - 1];
            key.time = totalTime;
            key.inTangent = 0;
            key.outTangent = 0;
            key.tangentMode = 0;
            _CurveRotationY.RemoveKey(_CurveRotationY.keys.Length - 1);
            _CurveRotationY.AddKey(key);
        }

        if (_CurveRotationZ != null && _CurveRotationZ.keys.Length > 0)
        {
            Keyframe key = _CurveRotationZ.keys[_CurveRotationZ.keys.Length - 1];
            key.time = totalTime;
            key.inTangent = 0;
            key.outTangent = 0;
            key.tangentMode = 0;
            _CurveRotationZ.RemoveKey(_CurveRotationZ.keys.Length - 1);
            _CurveRotationZ.AddKey(key);
        }

        if (_CurveColorR != null && _CurveColorR.keys.Length > 0)
        {
            Keyframe key = _CurveColorR.keys[_CurveColorR.keys.Length - 1];
            key.time = totalTime;
            key.inTangent = 0;
            key.outTangent = 0;
            key.tangentMode = 0;
            _CurveColorR.RemoveKey(_CurveColorR.keys.Length - 1);
            _CurveColorR.AddKey(key);
        }

        if (_CurveColorG != null && _CurveColorG.keys.Length > 0)
        {
            Keyframe key = _CurveColorG.keys[_CurveColorG.keys.Length - 1];
            key.time = totalTime;
            key.inTangent = 0;
            key.outTangent = 0;
            key.tangentMode = 0;
            _CurveColorG.RemoveKey(_CurveColorG.keys.Length - 1);
            _CurveColorG.AddKey(key);
        }

        if (_CurveColorB != null && _CurveColorB.keys.Length > 0)
        {
            Keyframe key = _CurveColorB.keys[_CurveColorB.keys.Length - 1];
            key.time = totalTime;
            key.inTangent = 0;
            key.outTangent = 0;
            key.tangentMode = 0;
            _CurveColorB.RemoveKey(_CurveColorB.keys.Length - 1);
            _CurveColorB.AddKey(key);
        }

        if (_CurveColorA != null && _CurveColorA.keys.Length > 0)
        {
            Keyframe key = _CurveColorA.keys[_CurveColorA.keys.Length - 1];
            key.time = totalTime;
            key.inTangent = 0;
            key.outTangent = 0;
            key.tangentMode = 0;
            _CurveColorA.RemoveKey(_CurveColorA.keys.Length - 1);
            _CurveColorA.AddKey(key);
        }

        if (_ParcaleSystem != null && _ParcaleSystem.keys.Length > 0)
        {
            Keyframe key = _ParcaleSystem.keys[_ParcaleSystem.keys.Length - 1];
            key.time = totalTime;
            key.inTangent = 0;
            key.outTangent = 0;
            key.tangentMode = 0;
            _ParcaleSystem.RemoveKey(_ParcaleSystem.keys.Length - 1);
            _ParcaleSystem.AddKey(key);
        }

        if (_ParcaleSystemPause != null && _ParcaleSystemPause.keys.Length > 0)
        {
            Keyframe key = _ParcaleSystemPause.keys[_ParcaleSystemPause.keys.Length - 1];
            key.time = totalTime;
            key.inTangent = 0;
            key.outTangent = 0;
            key.tangentMode = 0;
            _ParcaleSystemPause.RemoveKey(_ParcaleSystemPause.keys.Length - 1);
            _ParcaleSystemPause.AddKey(key);
        }

        if (_CurveWidgetHeight != null && _CurveWidgetHeight.keys.Length > 0)
        {
            Keyframe key = _CurveWidgetHeight.keys[_CurveWidgetHeight.keys.Length - 1];
            key.time = totalTime;
            key.inTangent = 0;
            key.outTangent = 0;
            key.tangentMode = 0;
            _CurveWidgetHeight.RemoveKey(_CurveWidgetHeight.keys.Length - 1);
            _CurveWidgetHeight.AddKey(key);
        }

        // drawingDimensions holds left, bottom, right and top, so w - y is the height and z - x is
        // the width. Labels are not measured here, so for a label the base size keeps its previous
        // value.
        if (_ComponentType == EUIComponentType.EUISpite && UIAnimSprite != null)
        {
            _WidgetHeight = UIAnimSprite.drawingDimensions.w - UIAnimSprite.drawingDimensions.y;
            _WidgetWidth = UIAnimSprite.drawingDimensions.z - UIAnimSprite.drawingDimensions.x;
        }
        else if (_ComponentType == EUIComponentType.EUITexture && UIAnimTexture != null)
        {
            _WidgetHeight = UIAnimTexture.drawingDimensions.w - UIAnimTexture.drawingDimensions.y;
            _WidgetWidth = UIAnimTexture.drawingDimensions.z - UIAnimTexture.drawingDimensions.x;
        }
    }

    /// <summary>
    /// Returns the last struct whose keys value is at or before time, by walking the ascending list
    /// until the first later entry. Example: with keys 0, 0.5 and 1, time 0.7 returns the 0.5
    /// struct and time 3 returns the 1 struct. A time before the first key, a negative time or a
    /// null list returns null.
    /// </summary>
    UIKeyStruct GetUIKeyStruct(float time)
    {
        if (time < 0 || UIKeyStructList == null)
        {
            return null;
        }

        UIKeyStruct nearlyKeyStruct = null;

        for (int i = 0; i < UIKeyStructList.Count; i++)
        {
            if (time < UIKeyStructList[i].keys)
            {
                return nearlyKeyStruct;
            }
          
            nearlyKeyStruct = UIKeyStructList[i];
        }

        return nearlyKeyStruct;
    }

    /// <summary>
    /// Callers supply the time; nothing here advances it. Order matters: the key struct is applied
    /// before the colour is read, so a newly applied struct's colour becomes the base that the
    /// colour curves then override channel by channel.
    /// </summary>
    public void OnUpdate(float time)
    {
        // Outside play mode, the map is rebuilt on every call so that edits to UIKeyStructList
        // take effect at once.
        if (!Application.isPlaying)
        {
            NoPlay();
        }

        _CurrKeyStruct = GetUIKeyStruct(time);
        if (!NoSetStruct && _CurrKeyStruct != null)
        {
            // A struct whose type is label is recorded as applied, but nothing is swapped for it.
            if (_OldKeyStruct != _CurrKeyStruct)
            {
                if (_CurrKeyStruct._ComponentType == EUIComponentType.EUISpite)
                {
                    SetSprite(_CurrKeyStruct);
                }
                else if (_CurrKeyStruct._ComponentType == EUIComponentType.EUITexture)
                {
                    SetTexture(_CurrKeyStruct);
                }

                _OldKeyStruct = _CurrKeyStruct;
            }
        }
       

        // If the widget chosen by _ComponentType is missing, _Color keeps the value from the last
        // call.
        if (_ComponentType == EUIComponentType.EUISpite && UIAnimSprite != null)
        {
            _Color = UIAnimSprite.color;
        }
        else if (_ComponentType == EUIComponentType.EUITexture && UIAnimTexture != null)
        {
            _Color = UIAnimTexture.color;
        }
        else if (_ComponentType == EUIComponentType.EUILabel && UIAnimLabel != null)
        {
            _Color = UIAnimLabel.color;
        }

        // Starting from the live transform means channels without curves keep whatever is
        // currently set on it.
        _LocalPos = Trans.localPosition;
        _LocalScale = Trans.localScale;
        _LocalRotation = Trans.localEulerAngles;

        OnUpdateLocalPosX(time);
        OnUpdateLocalPosY(time);
        OnUpdateLocalScaleX(time);
        OnUpdateLocalScaleY(time);
        OnUpdateLocalRotationX(time);
        OnUpdateLocalRotationY(time);
        OnUpdateLocalRotationZ(time);

        if (!NoChangeColor)
        {
            OnUpdateColorR(time);
            OnUpdateColorG(time);
            OnUpdateColorB(time);
            OnUpdateColorA(time);
        }

        Trans.localPosition = _LocalPos;
        Trans.localScale = _LocalScale;
        Trans.localEulerAngles = _LocalRotation;

        // The colour is pushed to the widget named by the key struct, and again below to the one
        // named by _ComponentType. When both name the same widget, it is simply written twice.
        if (_CurrKeyStruct != null)
        {
            if (_CurrKeyStruct._ComponentType == EUIComponentType.EUISpite && UIAnimSprite != null)
            {
                UIAnimSprite.color = _Color;
            }
            else if (_CurrKeyStruct._ComponentType == EUIComponentType.EUITexture && UIAnimTexture != null)
            {
                UIAnimTexture.color = _Color;
            }
            else if (_CurrKeyStruct._ComponentType == EUIComponentType.EUILabel && UIAnimLabel != null)
            {            
                UIAnimLabel.color = _Color;
            }
        }

        if (_ComponentType == EUIComponentType.EUISpite && UIAnimSprite != null)
        {
            UIAnimSprite.color = _Color;
               // Height scaling follows _ComponentType, so it also applies to labels, whose base
               // size SetTotalTime does not capture.
               OnUpdateUIWidgetHeight(UIAnimSprite, time);
           
        }
        else if (_ComponentType == EUIComponentType.EUITexture && UIAnimTexture != null)
        {
            UIAnimTexture.color = _Color;
            OnUpdateUIWidgetHeight(UIAnimTexture, time);
        }
        else if (_ComponentType == EUIComponentType.EUILabel && UIAnimLabel != null)
        {
            UIAnimLabel.color = _Color;
            OnUpdateUIWidgetHeight(UIAnimLabel, time);
        }
        // The play curve is handled before the pause curve, so the pause logic sees this frame's
        // playing state.
        if (_ComponentType == EUIComponentType.EParticle && ParticleMgr != null)
        {
            OnUpdateParticlePlay(time);
            OnUpdateParticlePause(time);
        }
    }

    /// <summary>
    /// Copies the key struct in effect at fromTime onto the one in effect at toTime, including its
    /// keys time. If none is in effect at toTime, a new UIKeyStruct receives the fields and is
    /// inserted into the list just after the source. After
    /// that, every transform and colour curve is keyed at toTime with its own current value there.
    /// These curves must be non-null at this point, or Evaluate throws.
    /// </summary>
    public void CopyPasteKey(float fromTime, float toTime)
    {
        UIKeyStruct fromStruct = GetUIKeyStruct(fromTime);
        if (fromStruct != null)
        {
            // When both times fall within the same struct's span, toStruct is fromStruct and the
            // copy below changes nothing. For example, with keys 0 and 1, fromTime 0.2 and toTime
            // 0.6 both resolve to the struct at 0.
            UIKeyStruct toStruct = GetUIKeyStruct(toTime);
            if (toStruct  == null)
            {
                toStruct = new UIKeyStruct();
                // IndexOf finds the source by reference. Inserting right after it keeps the list
                // sorted, because the copy takes the source's keys value.
                UIKeyStructList.Insert(UIKeyStructList.IndexOf(fromStruct) + 1, toStruct);
            }

            toStruct.Frame = fromStruct.Frame;
            toStruct.keys = fromStruct.keys;
            toStruct._Color = fromStruct._Color;
            toStruct._ComponentType = fromStruct._ComponentType;
            toStruct._Depth = fromStruct._Depth;
            toStruct._Pivot = fromStruct._Pivot;
            toStruct._Size = fromStruct._Size;
            toStruct._SpriteName = fromStruct._SpriteName;
            toStruct._Texture = fromStruct._Texture;
            toStruct._Transform = fromStruct._Transform;
            toStruct._Type = fromStruct._Type;
            toStruct._UIAtlas = fromStruct._UIAtlas;

        }

        // This runs whether or not a source struct was found. Evaluating before keying gives each
        // new key the value the curve already had at toTime. Where a key already sits at toTime,
        // nothing is added.
        SetLocalPosX(toTime, _CurveLocalPosX.Evaluate(toTime));
        SetLocalPosY(toTime, _CurveLocalPosY.Evaluate(toTime));
        SetLocalScaleX(toTime, _CurveScaleX.Evaluate(toTime));
        SetLocalScaleY(toTime, _CurveScaleY.Evaluate(toTime));
        SetLocalRotationX(toTime,_CurveRotationX.Evaluate(toTime));
        SetLocalRotationY(toTime,_CurveRotationY.Evaluate(toTime));
        SetLocalRotationZ(toTime,_CurveRotationZ.Evaluate(toTime));
        SetLocalColorR(toTime, _CurveColorR.Evaluate(toTime));
        SetLocalColorG(toTime, _CurveColorG.Evaluate(toTime));
        SetLocalColorB(toTime, _CurveColorB.Evaluate(toTime));
        SetLocalColorA(toTime, _CurveColorA.Evaluate(toTime));
        
    }

    /// <summary>
    /// Only the cached x is written. OnUpdate assigns the cache to the transform afterwards, so
    /// calling this method on its own has no visible effect.
    /// </summary>
    public void OnUpdateLocalPosX(float time)
    {
        if (_CurveLocalPosX != null && _CurveLocalPosX.length > 0)
        {
            _LocalPos.x = _CurveLocalPosX.Evaluate(time);
        }
    }

    public void OnUpdateLocalPosY(float time)
    {
        if (_CurveLocalPosY != null && _CurveLocalPosY.length > 0)
        {
            _LocalPos.y = _CurveLocalPosY.Evaluate(time);
        }
    }

    public void OnUpdateLocalScaleX(float time)
    {
        if (_CurveScaleX != null && _CurveScaleX.length > 0)
        {
            _LocalScale.x = _CurveScaleX.Evaluate(time);
        }
    }

    public void OnUpdateLocalScaleY(float time)
    {
        if (_CurveScaleY == null || _CurveScaleY.length <= 0)
        {
            return;
        }
        _LocalScale.y = _CurveScaleY.Evaluate(time);
    }

    /// <summary>
    /// Rotation curves hold Euler angles in degrees, matching the localEulerAngles value that
    /// OnUpdate assigns.
    /// </summary>
    public void OnUpdateLocalRotationX(float time)
    {
        if (_CurveRotationX == null || _CurveRotationX.length <= 0)
        {
            return;
        }
        _LocalRotation.x = _CurveRotationX.Evaluate(time);
    }

    public void OnUpdateLocalRotationY(float time)
    {
        if (_CurveRotationY == null || _CurveRotationY.length <= 0)
        {
            return;
        }
        _LocalRotation.y = _CurveRotationY.Evaluate(time);
    }

    public void OnUpdateLocalRotationZ(float time)
    {
        if (_CurveRotationZ == null || _CurveRotationZ.length <= 0)
        {
            return;
        }
        _LocalRotation.z = _CurveRotationZ.Evaluate(time);
    }

    /// <summary>
    /// Colour channels are set one at a time, so a channel without a curve keeps the value read
    /// from the widget.
    /// </summary>
    public void OnUpdateColorR(float time)
    {
        if (_CurveColorR == null || _CurveColorR.length <= 0)
        {
            return;
        }
        _Color.r = _CurveColorR.Evaluate(time);
    }

    public void OnUpdateColorG(float time)
    {
        if (_CurveColorG == null || _CurveColorG.length <= 0)
        {
            return;
        }
        _Color.g = _CurveColorG.Evaluate(time);
    }

    public void OnUpdateColorB(float time)
    {
        if (_CurveColorB == null || _CurveColorB.length <= 0)
        {
            return;
        }
        _Color.b = _CurveColorB.Evaluate(time);
    }

    public void OnUpdateColorA(float time)
    {
        if (_CurveColorA == null || _CurveColorA.length <= 0)
        {
            return;
        }
        _Color.a = _CurveColorA.Evaluate(time);
    }

    /// <summary>
    /// Acts only when the on/off state changes. Turning on clears, stops and plays the system with
    /// its children, restarting it from empty; turning off stops it with its children. Example:
    /// values 0, 0 and 1 over three frames give a Stop on the first frame and a restart on the
    /// third.
    /// </summary>
    public void OnUpdateParticlePlay(float time)
    {
        if (_ParcaleSystem == null || _ParcaleSystem.length <= 0)
        {
            return;
        }

        float val = _ParcaleSystem.Evaluate(time);
        if (val >= 1.0f)
        {
            if (!_ParticlePlaying)
            {
                ParticleMgr.Clear(true);
                ParticleMgr.Stop(true);
                ParticleMgr.Play(true);
                _ParticlePlaying = true;
            }
        }
        else
        {
            if (_ParticlePlaying)
            {
                ParticleMgr.Stop(true);
                _ParticlePlaying = false;
            }
        }
    }

    /// <summary>
    /// Pauses only while the system is playing. Leaving the pause calls Play, which resumes the
    /// system. _ParticlePauseing also starts as true, so the first value below 1 issues a Play
    /// when the system is meant to be playing.
    /// </summary>
    public void OnUpdateParticlePause(float time)
    {
        if (_ParcaleSystemPause == null || _ParcaleSystemPause.length <= 0)
        {
            return;
        }

        float val = _ParcaleSystemPause.Evaluate(time);
        if (val >= 1.0f)
        {
            if (!_ParticlePauseing)
            {
                // While the system is not playing, the pause is skipped and _ParticlePauseing
                // stays false. The pause is therefore retried on every frame the value stays at 1
                // or more, and takes effect once playback starts.
                if (_ParticlePlaying)
                {
                    ParticleMgr.Pause(true);
                    _ParticlePauseing = true;
                }
            }
        }
        else
        {
            if (_ParticlePauseing)
            {
                _ParticlePauseing = false;
                if (_ParticlePlaying)
                {
                    ParticleMgr.Play(true);
                }
            }
        }
    }
    

    /// <summary>
    /// Keeps the width at the captured base width and sets the height to the curve value times the
    /// base height, truncating both to int. Example: a base size of 200 by 100 and a curve value of
    /// 0.5 give 200 by 50. Values of zero or below leave the size unchanged.
    /// </summary>
    public void OnUpdateUIWidgetHeight(UIWidget widget, float time)
    {
        if (_CurveWidgetHeight == null || widget == null || _CurveWidgetHeight.length <= 0)
        {
            return;
        }

        if (_CurveWidgetHeight.Evaluate(time) <= 0)
        {
            return;
        }

        widget.SetDimensions((int)_WidgetWidth, (int)(_CurveWidgetHeight.Evaluate(time) * _WidgetHeight));    
    }

    /// <summary>
    /// Records the cached x position as a flat key at time. On first use, the curve is created with
    /// a key at 0 holding that same value. For time 0 that is the only key; for time 1.5, a second
    /// key is added at 1.5.
    /// </summary>
    public void SetLocalPosX(float time)
    {
        if (time < 0)
        {
            return;
        }

        if (_CurveLocalPosX == null)
        {
            _CurveLocalPosX = new AnimationCurve();
            Keyframe key = new Keyframe();
            key.time = 0;
            key.value = _LocalPos.x;
            key.inTangent = 0;
            key.outTangent = 0;
            key.tangentMode = 0;
            _CurveLocalPosX.AddKey(key);
        }

        // A key is added only when GetKeyFrame returns its sentinel, meaning no key sits exactly
        // at time.
        Keyframe key1 = GetKeyFrame(_CurveLocalPosX, time);
        bool addKey = false;
        if (key1.time < 0)
        {
            addKey = true;
        }
        key1.time = time;
        key1.value = _LocalPos.x;
        key1.inTangent = 0;
        key1.outTangent = 0;
        key1.tangentMode = 0;
        if (addKey)
        {
            _CurveLocalPosX.AddKey(key1);
        }
    }

    /// <summary>
    /// Same as the overload above, but keys a value passed in by the caller, as CopyPasteKey does.
    /// A newly created curve also starts with that value at 0.
    /// </summary>
    public void SetLocalPosX(float time, float val)
    {
        if (time < 0)
        {
            return;
        }

        if (_CurveLocalPosX == null)
        {
            _CurveLocalPosX = new AnimationCurve();
            Keyframe key = new Keyframe();
            key.inTangent = 0;
            key.outTangent = 0;
            key.tangentMode = 0;
            key.time = 0;
            key.value = val;
            _CurveLocalPosX.AddKey(key);
        }

        Keyframe key1 = GetKeyFrame(_CurveLocalPosX, time);
        bool addKey = false;
        if (key1.time < 0)
        {
            addKey = true;
        }
        key1.time = time;
        key1.value = val;
        key1.inTangent = 0;
        key1.outTangent = 0;
        key1.tangentMode = 0;
        if (addKey)
        {
            _CurveLocalPosX.AddKey(key1);
        }
    }

    /// <summary>
    /// The y counterpart of SetLocalPosX(float), reading the cached y.
    /// </summary>
    public void SetLocalPosY(float time)
    {
        if (time < 0)
        {
            return;
        }

        if (_CurveLocalPosY == null)
        {
            _CurveLocalPosY = new AnimationCurve();
            Keyframe key = new Keyframe();
            key.time = 0;
            key.value = _LocalPos.y;
            key.inTangent = 0;
            key.outTangent = 0;
            key.tangentMode = 0;
            _CurveLocalPosY.AddKey(key);
        }

        Keyframe key1 = GetKeyFrame(_CurveLocalPosY, time);
        
        bool addKey = false;
        if (key1.time < 0)
        {
            addKey = true;
        }
        key1.time = time;
        key1.value = _LocalPos.y;
        key1.inTangent = 0;
        key1.outTangent = 0;
        key1.tangentMode = 0;
        if (addKey)
        {
            _CurveLocalPosY.AddKey(key1);
        }
    }

    /// <summary>
    /// Keys val at time. With a null curve and time 2, the curve ends up with val at both 0 and 2,
    /// so it stays flat up to the new key.
    /// </summary>
    public void SetLocalPosY(float time, float val)
    {
        if (time < 0)
        {
            return;
        }

        if (_CurveLocalPosY == null)
        {
            _CurveLocalPosY = new AnimationCurve();
            Keyframe key = new Keyframe();
            key.time = 0;
            key.value = val ;
            key.inTangent = 0;
            key.outTangent = 0;
            key.tangentMode = 0;
            _CurveLocalPosY.AddKey(key);
        }

        Keyframe key1 = GetKeyFrame(_CurveLocalPosY, time);

        bool addKey = false;
        if (key1.time < 0)
        {
            addKey = true;
        }
        key1.time = time;
        key1.value = val;
        key1.inTangent = 0;
        key1.outTangent = 0;
        key1.tangentMode = 0;

        if (addKey)
        {
            _CurveLocalPosY.AddKey(key1);
        }
    }

    /// <summary>
    /// Keys the cached x scale. Because the first key at 0 takes the same value, a new curve
    /// evaluates flat at that scale until more keys are added.
    /// </summary>
    public void SetLocalScaleX(float time)
    {
        if (time < 0)
        {
            return;
        }

        if (_CurveScaleX == null)
        {
            _CurveScaleX = new AnimationCurve();
            Keyframe key = new Keyframe();
            key.time = 0;
            key.value = _LocalScale.x;
            key.inTangent = 0;
            key.outTangent = 0;
            key.tangentMode = 0;
            _CurveScaleX.AddKey(key);
        }

        Keyframe key1 = GetKeyFrame(_CurveScaleX, time);
        bool addKey = false;
        if (key1.time < 0)
        {
            addKey = true;
        }
        key1.time = time;
        key1.value = _LocalScale.x;
        key1.inTangent = 0;
        key1.outTangent = 0;
        key1.tangentMode = 0;
        if (addKey)
        {
            _CurveScaleX.AddKey(key1);
        }
    }

    /// <summary>
    /// Value-taking variant for x scale; CopyPasteKey passes the curve's own evaluated value here.
    /// </summary>
    public void SetLocalScaleX(float time, float val)
    {
        if (time < 0)
        {
            return;
        }

        if (_CurveScaleX == null)
        {
            _CurveScaleX = new AnimationCurve();
            Keyframe key = new Keyframe();
            key.time = 0;
            key.value = val;
            key.inTangent = 0;
            key.outTangent = 0;
            key.tangentMode = 0;
            _CurveScaleX.AddKey(key);
        }

        Keyframe key1 = GetKeyFrame(_CurveScaleX, time);
        bool addKey = false;
        if (key1.time < 0)
        {
            addKey = true;
        }
        key1.time = time;
        key1.value = val;
        key1.inTangent = 0;
        key1.outTangent = 0;
        key1.tangentMode = 0;
        if (addKey)
        {
            _CurveScaleX.AddKey(key1);
        }
    }

    /// <summary>
    /// Keys the cached y scale, following the same first-key rule as the x scale.
    /// </summary>
    public void SetLocalScaleY(float time)
    {
        if (time < 0)
        {
            return;
        }

        if (_CurveScaleY == null)
        {
            _CurveScaleY = new AnimationCurve();
            Keyframe key = new Keyframe();
            key.time = 0;
            key.value = _LocalScale.y;
            key.inTangent = 0;
            key.outTangent = 0;
            key.tangentMode = 0;
            _CurveScaleY.AddKey(key);
        }

        Keyframe key1 = GetKeyFrame(_CurveScaleY, time);
        bool addKey = false;
        if (key1.time < 0)
        {
            addKey = true;
        }
        key1.time = time;
        key1.value = _LocalScale.y;
        key1.inTangent = 0;
        key1.outTangent = 0;
        key1.tangentMode = 0;
        if (addKey)
        {
            _CurveScaleY.AddKey(key1);
        }
    }

    /// <summary>
    /// Value-taking variant for y scale.
    /// </summary>
    public void SetLocalScaleY(float time, float val)
    {
        if (time < 0)
        {
            return;
        }

        if (_CurveScaleY == null)
        {
            _CurveScaleY = new AnimationCurve();
            Keyframe key = new Keyframe();
            key.time = 0;
            key.value = val;
            key.inTangent = 0;
            key.outTangent = 0;
            key.tangentMode = 0;
            _CurveScaleY.AddKey(key);
        }

        Keyframe key1 = GetKeyFrame(_CurveScaleY, time);

        bool addKey = false;
        if (key1.time < 0)
        {
            addKey = true;
        }
        key1.time = time;
        key1.value = val;
        key1.inTangent = 0;
        key1.outTangent = 0;
        key1.tangentMode = 0;
        if (addKey)
        {
            _CurveScaleY.AddKey(key1);
        }
    }

    /// <summary>
    /// Keys the cached Euler x angle. It was read from localEulerAngles, so it is stored in the 0
    /// to 360 range that property reports.
    /// </summary>
    public void SetLocalRotationX(float time)
    {
        if (time < 0)
        {
            return;
        }

        if (_CurveRotationX == null)
        {
            _CurveRotationX = new AnimationCurve();
            Keyframe key = new Keyframe();
            key.time = 0;        
            key.value = _LocalRotation.x;
            key.inTangent = 0;
            key.outTangent = 0;
            key.tangentMode = 0;
            _CurveRotationX.AddKey(key);
        }

        Keyframe key1 = GetKeyFrame(_CurveRotationX, time);
        bool addKey = false;
        if (key1.time < 0)
        {
            addKey = true;
        }
        key1.time = time;
        key1.value = _LocalRotation.x;
        key1.inTangent = 0;
        key1.outTangent = 0;
        key1.tangentMode = 0;
        if (addKey)
        {
            _CurveRotationX.AddKey(key1);
        }
    }

    /// <summary>
    /// Value-taking variant for the x angle.
    /// </summary>
    public void SetLocalRotationX(float time, float val)
    {
        if (time < 0)
        {
            return;
        }

        if (_CurveRotationX == null)
        {
            _CurveRotationX = new AnimationCurve();
            Keyframe key = new Keyframe();
            key.time = 0;
            key.value = val ;
            key.inTangent = 0;
            key.outTangent = 0;
            key.tangentMode = 0;
            _CurveRotationX.AddKey(key);
        }

        Keyframe key1 = GetKeyFrame(_CurveRotationX, time);
        bool addKey = false;
        if (key1.time < 0)
        {
            addKey = true;
        }
        key1.time = time;
        key1.value = val;
        key1.inTangent = 0;
        key1.outTangent = 0;
        key1.tangentMode = 0;
        if (addKey)
        {
            _CurveRotationX.AddKey(key1);
        }
    }

    /// <summary>
    /// Keys the cached Euler y angle at time.
    /// </summary>
    public void SetLocalRotationY(float time)
    {
        if (_CurveRotationY == null)
        {
            _CurveRotationY = new AnimationCurve();
            Keyframe key = new Keyframe();
            key.time = 0;
            key.value = _LocalRotation.y;
            key.inTangent = 0;
            key.outTangent = 0;
            key.tangentMode = 0;
            _CurveRotationY.AddKey(key);
        }

        Keyframe key1 = GetKeyFrame(_CurveRotationY, time);
        bool addKey = false;
        if (key1.time < 0)
        {
            addKey = true;
        }
        key1.time = time;
        key1.value = _LocalRotation.y;
        key1.inTangent = 0;
        key1.outTangent = 0;
        key1.tangentMode = 0;
        if (addKey)
        {
            _CurveRotationY.AddKey(key1);
        }
    }

    public void SetLocalRotationY(float time, float val)
    {
        if (_CurveRotationY == null)
        {
            _CurveRotationY = new AnimationCurve();
            Keyframe key = new Keyframe();
            key.time = 0;
            key.value = val;
            key.inTangent = 0;
            key.outTangent = 0;
            key.tangentMode = 0;
            _CurveRotationY.AddKey(key);
        }

        Keyframe key1 = GetKeyFrame(_CurveRotationY, time);
        bool addKey = false;
        if (key1.time < 0)
        {
            addKey = true;
        }
        key1.time = time;
        key1.value = val;
        key1.inTangent = 0;
        key1.outTangent = 0;
        key1.tangentMode = 0;
        if (addKey)
        {
            _CurveRotationY.AddKey(key1);
        }
    }

    /// <summary>
    /// Keys the cached Euler z angle, the usual rotation axis for a flat UI element.
    /// </summary>
    public void SetLocalRotationZ(float time)
    {
        if (time < 0)
        {
            return;
        }

        if (_CurveRotationZ == null)
        {
            _CurveRotationZ = new AnimationCurve();
            Keyframe key = new Keyframe();
            key.time = 0;
            key.value = _LocalRotation.z;
            key.inTangent = 0;
            key.outTangent = 0;
            key.tangentMode = 0;
            _CurveRotationZ.AddKey(key);
        }

        Keyframe key1 = GetKeyFrame(_CurveRotationZ, time);
        bool addKey = false;
        if (key1.time < 0)
        {
            addKey = true;
        }
        key1.time = time;
        key1.value = _LocalRotation.z;
        key1.inTangent = 0;
        key1.outTangent = 0;
        key1.tangentMode = 0;
        if (addKey)
        {
            _CurveRotationZ.AddKey(key1);
        }
    }

    public void SetLocalRotationZ(float time, float val)
    {
        if (time < 0)
        {
            return;
        }

        if (_CurveRotationZ == null)
        {
            _CurveRotationZ = new AnimationCurve();
            Keyframe key = new Keyframe();
            key.time = 0;
            key.value = val;
            key.inTangent = 0;
            key.outTangent = 0;
            key.tangentMode = 0;
            _CurveRotationZ.AddKey(key);
        }

        Keyframe key1 = GetKeyFrame(_CurveRotationZ, time);
        bool addKey = false;
        if (key1.time < 0)
        {
            addKey = true;
        }
        key1.time = time;
        key1.value = val;
        key1.inTangent = 0;
        key1.outTangent = 0;
        key1.tangentMode = 0;
        if (addKey)
        {
            _CurveRotationZ.AddKey(key1);
        }
    }


    /// <summary>
    /// Keys the cached red channel. For SetKeyStruct(int, int, float) this is the widget colour
    /// read just before; for SetKeyStruct(float) it is whatever the last update left in the cache.
    /// </summary>
    public void SetLocalColorR(float time)
    {
        if (time < 0)
        {
            return;
        }

        if (_CurveColorR == null)
        {
            _CurveColorR = new AnimationCurve();
            Keyframe key = new Keyframe();
            key.time = 0;
            key.value = _Color.r;
            key.inTangent = 0;
            key.outTangent = 0;
            key.tangentMode = 0;
            _CurveColorR.AddKey(key);
        }

        Keyframe key1 = GetKeyFrame(_CurveColorR, time);
        bool addKey = false;
        if (key1.time < 0)
        {
            addKey = true;
        }
        key1.time = time;
        key1.value = _Color.r;
        key1.inTangent = 0;
        key1.outTangent = 0;
        key1.tangentMode = 0;
        if (addKey)
        {
            _CurveColorR.AddKey(key1);
        }
    }

    public void SetLocalColorR(float time, float val)
    {
        if (time < 0)
        {
            return;
        }

        if (_CurveColorR == null)
        {
            _CurveColorR = new AnimationCurve();
            Keyframe key = new Keyframe();
            key.time = 0;
            key.value = val;
            key.inTangent = 0;
            key.outTangent = 0;
            key.tangentMode = 0;
            _CurveColorR.AddKey(key);
        }

        Keyframe key1 = GetKeyFrame(_CurveColorR, time);
        bool addKey = false;
        if (key1.time < 0)
        {
            addKey = true;
        }
        key1.time = time;
        key1.value = val;
        key1.inTangent = 0;
        key1.outTangent = 0;
        key1.tangentMode = 0;
        if (addKey)
        {
            _CurveColorR.AddKey(key1);
        }
    }

    /// <summary>
    /// Keys the cached green channel, following the red channel's rules.
    /// </summary>
    public void SetLocalColorG(float time)
    {
        if (time < 0)
        {
            return;
        }

        if (_CurveColorG == null)
        {
            _CurveColorG = new AnimationCurve();
            Keyframe key = new Keyframe();
            key.time = 0;
            key.value = _Color.g;
            key.inTangent = 0;
            key.outTangent = 0;
            key.tangentMode = 0;
            _CurveColorG.AddKey(key);
        }

        Keyframe key1 = GetKeyFrame(_CurveColorG, time);
        bool addKey = false;
        if (key1.time < 0)
        {
            addKey = true;
        }
        key1.time = time;
        key1.value = _Color.g;
        key1.inTangent = 0;
        key1.outTangent = 0;
        key1.tangentMode = 0;
        if (addKey)
        {
            _CurveColorG.AddKey(key1);
        }
    }

    public void SetLocalColorG(float time, float val)
    {
        if (time < 0)
        {
            return;
        }

        if (_CurveColorG == null)
        {
            _CurveColorG = new AnimationCurve();
            Keyframe key = new Keyframe();
            key.time = 0;
            key.value = val;
            key.inTangent = 0;
            key.outTangent = 0;
            key.tangentMode = 0;
            _CurveColorG.AddKey(key);
        }

        Keyframe key1 = GetKeyFrame(_CurveColorG, time);
        bool addKey = false;
        if (key1.time < 0)
        {
            addKey = true;
        }
        key1.time = time;
        key1.value = val;
        key1.inTangent = 0;
        key1.outTangent = 0;
        key1.tangentMode = 0;

        if (addKey)
        {
            _CurveColorG.AddKey(key1);
        }
    }

    /// <summary>
    /// Keys the cached blue channel.
    /// </summary>
    public void SetLocalColorB(float time)
    {
        if (time < 0)
        {
            return;
        }

        if (_CurveColorB == null)
        {
            _CurveColorB = new AnimationCurve();
            Keyframe key = new Keyframe();
            key.time = 0;
            key.value = _Color.b;
            key.inTangent = 0;
            key.outTangent = 0;
            key.tangentMode = 0;
            _CurveColorB.AddKey(key);
        }

        Keyframe key1 = GetKeyFrame(_CurveColorB, time);
        bool addKey = false;
        if (key1.time < 0)
        {
            addKey = true;
        }
        key1.time = time;
        key1.value = _Color.b;
        key1.inTangent = 0;
        key1.outTangent = 0;
        key1.tangentMode = 0;
        if (addKey)
        {
            _CurveColorB.AddKey(key1);
        }
    }

    public void SetLocalColorB(float time, float val)
    {
        if (time < 0)
        {
            return;
        }

        if (_CurveColorB == null)
        {
            _CurveColorB = new AnimationCurve();
            Keyframe key = new Keyframe();
            key.time = 0;
            key.value = val;
            key.inTangent = 0;
            key.outTangent = 0;
            key.tangentMode = 0;
            _CurveColorB.AddKey(key);
        }

        Keyframe key1 = GetKeyFrame(_CurveColorB, time);
        bool addKey = false;
        if (key1.time < 0)
        {
            addKey = true;
        }
        key1.time = time;
        key1.value = val;
        key1.inTangent = 0;
        key1.outTangent = 0;
        key1.tangentMode = 0;
        if (addKey)
        {
            _CurveColorB.AddKey(key1);
        }
    }

    /// <summary>
    /// Keys the cached alpha, so a fade can be recorded by changing the widget's alpha and keying
    /// it.
    /// </summary>
    public void SetLocalColorA(float time)
    {
        if (time < 0)
        {
            return;
        }

        if (_CurveColorA == null)
        {
            _CurveColorA = new AnimationCurve();
            Keyframe key = new Keyframe();
            key.time = 0;
            key.value = _Color.a;
            key.inTangent = 0;
            key.outTangent = 0;
            key.tangentMode = 0;
            _CurveColorA.AddKey(key);
        }

        Keyframe key1 = GetKeyFrame(_CurveColorA, time);
        bool addKey = false;
        if (key1.time < 0)
        {
            addKey = true;
        }
        key1.time = time;
        key1.value = _Color.a;
        key1.inTangent = 0;
        key1.outTangent = 0;
        key1.tangentMode = 0;
        if (addKey)
        {
            _CurveColorA.AddKey(key1);
        }
    }

    public void SetLocalColorA(float time, float val)
    {
        if (time < 0)
        {
            return;
        }

        if (_CurveColorA == null)
        {
            _CurveColorA = new AnimationCurve();
            Keyframe key = new Keyframe();
            key.time = 0;
            key.value = val;
            key.inTangent = 0;
            key.outTangent = 0;
            key.tangentMode = 0;
            _CurveColorA.AddKey(key);
        }

        Keyframe key1 = GetKeyFrame(_CurveColorA, time);
        bool addKey = false;
        if (key1.time < 0)
        {
            addKey = true;
        }
        key1.time = time;
        key1.value = val;
        key1.inTangent = 0;
        key1.outTangent = 0;
        key1.tangentMode = 0;
        if (addKey)
        {
            _CurveColorA.AddKey(key1);
        }
    }


    /// <summary>
    /// Applies a key struct's atlas, sprite name, type, depth, colour, pivot and size to the
    /// sprite, and shows the sprite in place of the texture. Nothing happens when the sprite name
    /// already matches, so a struct that differs from the current sprite only in depth, colour or
    /// size is not applied.
    /// </summary>
    public void SetSprite(UIKeyStruct keyStruct)
    {
        if (keyStruct == null || UIAnimSprite == null)
        {
            return;
        }

        if (UIAnimSprite.spriteName == keyStruct._SpriteName)
        {
            return;
        }

        // Tests the field rather than the property, so a texture that was never looked up is not
        // searched for just to hide it.
        if (_UITexture != null)
        {
            UIAnimTexture.enabled = false;
        }
        UIAnimSprite.enabled = true;
        UIAnimSprite.atlas = keyStruct._UIAtlas;
        UIAnimSprite.spriteName = keyStruct._SpriteName;
        UIAnimSprite.type = keyStruct._Type;

        // Key depth plus the SetDepth offset; for example, a key depth of 3 with an offset of 10
        // gives 13.
        UIAnimSprite.depth = keyStruct._Depth + _Depth;
        UIAnimSprite.color = keyStruct._Color;
        UIAnimSprite.pivot = keyStruct._Pivot;
        // Size is truncated to whole pixels.
        UIAnimSprite.SetDimensions((int)keyStruct._Size.x, (int)keyStruct._Size.y);
    }

    /// <summary>
    /// Looks the sprite up on this GameObject on first use and caches it. While none exists, every
    /// access repeats the lookup.
    /// </summary>
    public UISprite UIAnimSprite
    {
        get
        {
            if (_UISprite == null)
            {
                _UISprite = transform.GetComponent<UISprite>();
            }

            return _UISprite;
        }
    }

    /// <summary>
    /// Cached lookup in the same way as UIAnimSprite.
    /// </summary>
    public ParticleScaler ParticleScaler
    {
        get
        {
            if (_ParticleScaler == null)
            {
                _ParticleScaler = transform.GetComponent<ParticleScaler>();
            }

            return _ParticleScaler;
        }
    }
   
    /// <summary>
    /// The new offset takes effect the next time SetSprite or SetTexture actually applies a struct.
    /// </summary>
    public void SetDepth(int depth)
    {
        _Depth = depth;
    }
    /// <summary>
    /// Texture counterpart of SetSprite. Textures are compared by name, and a struct is applied
    /// only when no texture is assigned or the assigned one has a different name.
    /// </summary>
    public void SetTexture(UIKeyStruct keyStruct)
    {
        if (UIAnimTexture == null)
        {
            return;
        }

        // keyStruct._Texture is read for the comparison only when a texture is already assigned.
        if (UIAnimTexture.mainTexture != null && UIAnimTexture.mainTexture.name == keyStruct._Texture.name)
        {
            return;
        }

        if (_UISprite != null)
        {
            UIAnimSprite.enabled = false;
        }
        UIAnimTexture.enabled = true;

        UIAnimTexture.mainTexture = keyStruct._Texture;
        UIAnimTexture.type = keyStruct._Type;
        UIAnimTexture.depth = keyStruct._Depth + _Depth;
        UIAnimTexture.color = keyStruct._Color;
        UIAnimTexture.pivot = keyStruct._Pivot;
        UIAnimTexture.SetDimensions((int)keyStruct._Size.x, (int)keyStruct._Size.y);
    }

    public UITexture UIAnimTexture
    {
        get
        {
            if (_UITexture == null)
            {
                _UITexture = transform.GetComponent<UITexture>();
            }

            return _UITexture;
        }
    }

    public UILabel UIAnimLabel
    {
        get
        {
            if (_UILabel == null)
            {
                _UILabel = transform.GetComponent<UILabel>();
            }

            return _UILabel;
        }
    }

    /// <summary>
    /// Found with GetComponentInChild and cached. OnUpdate skips the particle curves while this
    /// returns null.
    /// </summary>
    public ParticleSystem ParticleMgr
    {
        get
        {
            if (_ParticleSystem == null)
            {
                _ParticleSystem = GetComponentInChild<ParticleSystem>(gameObject);
            }

            return _ParticleSystem;
        }
    }
}
