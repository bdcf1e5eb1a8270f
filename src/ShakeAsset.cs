/*
 * Data asset for one shake, holding the movement type, an offset curve over time whose last key
 * sets the duration, and a scale multiplier.
 */
using UnityEngine;

public class ShakeAsset : ScriptableObject
{
    public enum ShakeType
    {
        E_ST_RL = 0,
        E_ST_UD = 1,
        E_ST_FN = 2
    }
    public ShakeType m_ShakeType;
    public AnimationCurve m_Curve;
    public float m_fScale = 1f;
}
