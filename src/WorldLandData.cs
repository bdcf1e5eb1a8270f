using UnityEngine;

/// <summary>
/// One tile of the world map: its unit indices, the static land layout (Data), the server's
/// resource or building on it (res, null for bare land), and the land object that draws it while it
/// is in view.
/// </summary>
public class WorldLandData
{
    public int xIndex = -1;

    public int yIndex = -1;

    public SWorldLandData Data = null;

    public net_pb.PBRss res = null;

    public WorldLandObj worldLandObj = null;

    /// <summary>
    /// Real time at which the pirate camp's fire ends; 0 when no fire is shown.
    /// </summary>
    private float PirateEffectEndTime = 0f;

    /// <summary>
    /// Called each frame by the land object. When the pirate fire runs out, the tile is redrawn
    /// without it.
    /// </summary>
    public void Update()
    {
        if (PirateEffectEndTime > 0f && Time.realtimeSinceStartup >= PirateEffectEndTime)
        {
            PirateEffectEndTime = 0f;
            if (worldLandObj != null)
            {
                worldLandObj.SetTexture(this);
            }
        }
    }

    /// <summary>
    /// Flashes the tile when a march fights on it.
    /// </summary>
    public void PlayAttackEffect()
    {
        if (worldLandObj != null)
        {
            worldLandObj.PlayClickEffect();
        }
    }

    /// <summary>
    /// Flashes the tile when a pirate camp is hit.
    /// </summary>
    public void PlayBombEffect()
    {
        if (worldLandObj != null)
        {
            worldLandObj.PlayClickEffect();
        }
    }

    /// <summary>
    /// Keeps the pirate camp's fire for the given seconds of countdown.
    /// </summary>
    public void SetPirateEffect(int time)
    {
        PirateEffectEndTime = Time.realtimeSinceStartup + time;
    }
}
