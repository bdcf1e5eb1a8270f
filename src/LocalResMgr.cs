/*
 * Keeps per-second local accumulators for three neutral mine outputs, each held back by a capacity
 * boost, and reports the role's oil, electric and uranium totals clamped at zero. InitAdd must run
 * first: it turns hourly boost values into per-second steps and switches Update on. Update then
 * adds one step to each accumulator per elapsed second of frame time, unless the role's total plus
 * that accumulator would pass its capacity. The On*Update methods zero one accumulator each, and
 * the GetLocal* getters read ClientRoleInfo directly without using the accumulators.
 */
using UnityEngine;

public class LocalResMgr
{
    public long OldUraniumNum = 0;
    public long OldOilNum = 0;
    public long OldElectricNum = 0;
    public long OldGoldNum = 0;
    public long OldChipNum = 0;

    private float stone = 0;
    private float wood = 0;
    private float silver = 0;
    private float deductFood = 0;
    public bool IsMainCityResUpdate = true;

    private float stoneAdd = 0;
    private float woodAdd = 0;
    private float silverAdd = 0;

    private bool hasInit = false;

    /// <summary>
    /// Countdown to the next one-second tick; it starts at 1, so the first step comes a second
    /// after Update begins running.
    /// </summary>
    private float currentTime = 1.0f;

    /// <summary>
    /// Boost indexes for the capacity lookups below, filled lazily in Update while they are still
    /// 0.
    /// </summary>
    private int _otherUraniumCapacity;

    private int _otherOilCapacity;

    private int _otherEngryCapacity;

    public void InitAdd()
    {
        hasInit = true;
        // Boost values are per hour; dividing by 3600 gives the amount added per one-second tick,
        // e.g. 7200 per hour becomes 2 per tick.
        stoneAdd = Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)ExlBoost.ExlNameIndex.neutralOilMineOutput) / 3600f;

        woodAdd = Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)ExlBoost.ExlNameIndex.neutralEnergyMineOutput) / 3600f;

        silverAdd = Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)ExlBoost.ExlNameIndex.neutralUraniumMineOutput) / 3600f;

    }

    public void Update()
    {
        if (!hasInit)
        {
            return;
        }

        // Frame time is subtracted until the countdown reaches 0; a long frame still yields only
        // one step, because the countdown is reset to 1 rather than carrying over the excess.
        currentTime -= Time.deltaTime;
        if (currentTime <= 0)
        {
            if (_otherUraniumCapacity == 0)
            {
                _otherUraniumCapacity = (int)ExlBoost.ExlNameIndex.neutralUraniumCapacity;
            }
            if (_otherOilCapacity == 0)
            {
                _otherOilCapacity = (int)ExlBoost.ExlNameIndex.neutralOilCapacity;
            }
            if (_otherEngryCapacity == 0)
            {
                _otherEngryCapacity = (int)ExlBoost.ExlNameIndex.neutralEnergyCapacity;
            }

            float oldstone = stone;
            stone += stoneAdd;

            // If the role's oil plus the grown accumulator exceeds the capacity boost, this tick's
            // step is undone, so the accumulator keeps its last value that fit instead of being
            // clamped to the cap.
            if (Singleton<Game>.Instance.ClientRoleInfo.oil + stone > Game.RoleBoostsBufferMgr.CommonBufferBoosts(_otherOilCapacity))
            {
                stone = oldstone;
            }
            float oldwood = wood;
            wood += woodAdd;
            if (Singleton<Game>.Instance.ClientRoleInfo.electric + wood > Game.RoleBoostsBufferMgr.CommonBufferBoosts(_otherEngryCapacity))
            {
                wood = oldwood;
            }
            float oldsilver = silver;
            silver += silverAdd;
            if (Singleton<Game>.Instance.ClientRoleInfo.uranium + silver > Game.RoleBoostsBufferMgr.CommonBufferBoosts(_otherUraniumCapacity))
            {
                silver = oldsilver;
            }
            currentTime = 1.0f;
        }
    }

    public void OnSilverUpdate()
    {
        silver = 0;
    }

    public void OnWoodUpdate()
    {
        wood = 0;
    }

    public void OnStoneUpdate()
    {
        stone = 0;
    }

    public long GetLocalStone()
    {
        long f = 0;
        if (Singleton<Game>.Instance.ClientRoleInfo != null)
        {
            f = Singleton<Game>.Instance.ClientRoleInfo.oil;
        }
        // Negative totals from the role data read as 0, and a missing ClientRoleInfo also gives 0.
        if (f < 0)
        {
            f = 0;
        }
        return  f;
    }

    public long GetLocalWood()
    {
        long f = 0;
        if (Singleton<Game>.Instance.ClientRoleInfo != null)
        {
            f = Singleton<Game>.Instance.ClientRoleInfo.electric;
        }
        if (f < 0)
        {
            f = 0;
        }
        return f;
    }

    public long GetLocalSilver()
    {
        long f = 0;
        if (Singleton<Game>.Instance.ClientRoleInfo != null)
        {
            f = Singleton<Game>.Instance.ClientRoleInfo.uranium;
        }
        if (f < 0)
        {
            f = 0;
        }
        return f;
    }
}
