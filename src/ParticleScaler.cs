using UnityEngine;

/// <summary>
/// Scales the particle systems under this object: their start size and start speed follow
/// _ParticleScale relative to the sizes the prefab was made with. Setting ParticleScale applies at
/// once; setting _ParticleScale applies on the next frame.
/// </summary>
public class ParticleScaler : MonoBehaviour
{
    public float _ParticleScale = 1f;

    private float _AppliedScale = 1f;

    public float ParticleScale
    {
        get
        {
            return _ParticleScale;
        }
        set
        {
            _ParticleScale = value;
            ApplyScale();
        }
    }

    void Start()
    {
        ApplyScale();
    }

    void Update()
    {
        if (_ParticleScale != _AppliedScale)
        {
            ApplyScale();
        }
    }

    void ApplyScale()
    {
        if (_AppliedScale == 0f)
        {
            _AppliedScale = 1f;
        }
        float rate = _ParticleScale / _AppliedScale;
        foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true))
        {
            ps.startSize *= rate;
            ps.startSpeed *= rate;
        }
        _AppliedScale = _ParticleScale;
    }
}
