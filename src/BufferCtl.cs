/*
 * Keeps a pool of BufferParams records for one character and applies the effects that the Buffers
 * table defines. AddBuffer fills a free record from the table row, and any caller string that is
 * non-empty and not "-1" overrides one of the three parameters; it then dispatches on EffectType
 * through AddBufferProcess to one ProcessBuffer method. Effects that leave a record Working keep
 * it out of reuse and set _HaveBuffer, which lets LateUpdate tick them in round-robin batches
 * through BufferProcessing. RemoveBuffer clears Working and asks the scene to drop the effect,
 * after which GetFreeBufferParams can hand the record out again.
 */
using UnityEngine;
using System.Collections.Generic;

public class BufferCtl : MonoBehaviour
{
    /// <summary>
    /// Round-robin cursor into _BufferList that persists across frames, so each LateUpdate resumes
    /// where the previous one stopped.
    /// </summary>
    private int _index;
    private BufferParams _CurrBufferParams;

    /// <summary>
    /// Lets LateUpdate return at once when nothing is Working; each pass recomputes it, and
    /// AddBuffer sets it again when a new record stays Working.
    /// </summary>
    private bool _HaveBuffer;
    /// <summary>
    /// Scratch reference to the record that AddBuffer is filling; it is overwritten on every call.
    /// </summary>
    private BufferParams _NewBuffer;
    private List<BufferParams> _BufferList = new List<BufferParams>();
    /// <summary>
    /// Upper limit on Working records that are ticked in one LateUpdate.
    /// </summary>
    private int _ProcessMaxCount = 20;
    
    private PlayerCtl _PlayerCtl;
    /// <summary>
    /// Looks up the PlayerCtl on the same GameObject on first use and caches it.
    /// </summary>
    public PlayerCtl PlayerCtrl
    {
        get
        {
            if (_PlayerCtl == null)
            {
                _PlayerCtl = GetComponent<PlayerCtl>();
            }
            return _PlayerCtl;
        }
    }

    /// <summary>
    /// Only type 2 has per-frame work; types 3, 4 and 5 are listed but do nothing here, and other
    /// types are ignored.
    /// </summary>
    private void BufferProcessing(BufferParams buffer, float deltaTime)
    {
        if (buffer == null)
        {
            return;
        }
        switch (buffer.EffectType)
        { 
            case 2:
                ProcessingBuffer2(buffer, deltaTime);
                break;
            case 3:
                break;
            case 4:
                break;
            case 5:
                break;
        }
    }

    //冰冻
    private void ProcessingBuffer2(BufferParams buffer, float deltaTime)
    {
        if (buffer.EffectType != 2)
        {
            return;
        }
        // BufferParams1 is read as the freeze duration. RunTime accumulates elapsed time, and
        // Working is cleared once the duration is reached.
        buffer.RunTime += deltaTime;
        // BufferParams1 is parsed again on every frame. Example: "1.5" ends the freeze once the
        // summed deltaTime reaches 1.5 s, which is about 90 frames at 60 fps, because AddBuffer
        // resets RunTime to 0.
        if (buffer.RunTime >= float.Parse(buffer.BufferParams1))
        {
            PlayerCtrl.FrozenCancel();
            buffer.Working = false;
        }
    }

    /// <summary>
    /// Runs after Update, so effects started during this frame's Update are ticked in the same
    /// frame.
    /// </summary>
    private void LateUpdate()
    {
        if (!_HaveBuffer)
        {
            return;
        }
        float delta = Time.deltaTime;
        int proces = 0;
        int checkedCount = 0;
        _HaveBuffer = false;
        // Inspects at most Count entries and processes at most 20 Working ones. Example: with 30
        // Working records, one frame ticks indexes 0–19 and the next frame ticks 20–29 and then
        // 0–9.
        while (proces < _ProcessMaxCount && checkedCount < _BufferList.Count)
        {
            // Wraps the cursor, which also covers a list that shrank or a cursor left at the end.
            if (_index >= _BufferList.Count)
            {
                _index = 0;
            }
            _CurrBufferParams = _BufferList[_index];
            if (_CurrBufferParams != null && _CurrBufferParams.Working)
            {
                BufferProcessing(_CurrBufferParams, delta);
                proces++;
                _HaveBuffer = true;
            }
            _index++;
            checkedCount++;
        }        
    }

    /// <summary>
    /// Reuses the first record that is not Working and otherwise appends a new one, so the pool
    /// grows only while every record is busy. A new record starts with Working false.
    /// </summary>
    private BufferParams GetFreeBufferParams()
    {
        BufferParams buffer = null;
        if (_BufferList.Count > 0)
        {
            foreach (BufferParams item in _BufferList)
            {
                if (!item.Working)
                {
                    return item;
                }
            }
        }
        buffer = new BufferParams();
        _BufferList.Add(buffer);
        return buffer;
    }

    //查看是否包含BufferCtrl
    public bool ContainBuffer(int bufferId)
    {
        if (bufferId <= 0 || _BufferList == null)
        {
            return false;
        }
        foreach (BufferParams item in _BufferList)
        {
            // Records that are not Working count as absent even if they still carry the id.
            if (item.BufferId == bufferId && item.Working)
            {
                return true;
            }
        }
        return false;
    }

    //1伤害
    private bool ProcessBuffer1(BufferParams buffer)
    {
        if (buffer.EffectType != 1)
        {
            return false;
        }

        // Does not set Working, so the record stays free for the next AddBuffer. Types 3 and 5
        // behave the same way.
        PlayerCtrl.Hit(int.Parse(buffer.Resource), float.Parse(buffer.BufferParams1), float.Parse(buffer.BufferParams2), float.Parse(buffer.BufferParams3));

        return true;
    }
    //2 冰冻
    private bool ProcessBuffer2(BufferParams buffer)
    {
        if (buffer.EffectType != 2)
        {
            return false;
        }

        PlayerCtrl.FrozenProcess(int.Parse(buffer.Resource), float.Parse(buffer.BufferParams1), float.Parse(buffer.BufferParams2), float.Parse(buffer.BufferParams3));
        // Kept Working so LateUpdate can later end the freeze through FrozenCancel; slow and blood
        // effects stay Working until RemoveBuffer.
        buffer.Working = true;

        return true;
    }
    //3震动
    private bool ProcessBuffer3(BufferParams buffer)
    { 
        if (buffer.EffectType != 3)
        {
            return false;
        }
        BattleSceneCtl.Instance.ScreenShake(buffer.Resource);
        return true;
    }
    //4减速
    private bool ProcessBuffer4(BufferParams buffer)
    {
        // The switch sends type 4 here.
        if (buffer.EffectType != 4)
        {
            return false;
        }

        // Takes the same FrozenProcess path and argument layout as type 2, but LateUpdate never
        // ticks type 4, so the record stays Working until RemoveBuffer.
        PlayerCtrl.FrozenProcess(int.Parse(buffer.Resource), float.Parse(buffer.BufferParams1), float.Parse(buffer.BufferParams2), float.Parse(buffer.BufferParams3));
        buffer.Working = true;

        return true;
    }
    //5目标抖动
    private bool ProcessBuffer5(BufferParams buffer)
    {
        if (buffer.EffectType != 5)
        {
            return false;
        }

        PlayerCtrl.Shake(buffer.Resource);
        return true;
    }
    //10播放血液特效
    private bool ProcessBuffer10(BufferParams buffer)
    {
        if (buffer.EffectType != 10)
        {
            return false;
        }
        // The record being filled is not Working yet, so this finds only another active blood
        // effect with the same id. In that case nothing plays, false is returned and the slot
        // stays free.
        if (ContainBuffer(buffer.BufferId)) //已经存在特效
        {
            return false;
        }
        // BufferParams1 is the effect's run time and BufferParams2 its offset as a vector string.
        BattleSceneCtl.Instance.GetFreeEffect().PlayeEffect(int.Parse(buffer.Resource), (int)BattleSceneCtl.Instance._PlayerDepth, float.Parse(buffer.BufferParams1), transform, FString.GetVector(buffer.BufferParams2));
        buffer.Working = true;
        return true;
    }

    //处理AddBuffer效果
    private bool AddBufferProcess(BufferParams buffer)
    {
        if (buffer == null)
        {
            return false;
        }

        switch (buffer.EffectType)
        { 
            case 1:
                //伤害
                return  ProcessBuffer1(buffer);
            case 2:
                //冰冻
                return ProcessBuffer2(buffer);
            case 3:
                //震动
                return ProcessBuffer3(buffer);
            case 4:
                //减速
                return ProcessBuffer4(buffer);
            case 5:
                //目标抖动
                return ProcessBuffer5(buffer);
            case 10:
                //血液特效
                return ProcessBuffer10(buffer);
        }
        // Types outside 1–5 and 10 apply nothing and report false.
        return false;
    }
    /// <summary>
    /// 给角色添加一个Buffer
    /// </summary>
    /// <param name="bufferId">Buffer的Id</param>
    /// <param name="params1">参数1</param>
    /// <param name="params2">参数2</param>
    /// <param name="params3">参数3</param>
    public bool AddBuffer(int bufferId, string params1, string params2, string params3)
    {
        if (bufferId <= 0)
        {
            return false;
        }

        // An unknown id returns false before any pool record is taken.
        ExlRow buffer = ExlDataMgr.Buffers.GetRowById(bufferId);
        if (buffer == null)
        {
            return false;
        }

        _NewBuffer = GetFreeBufferParams();
        _NewBuffer.BufferId = bufferId;
        // The table cell is converted to text and parsed, so a non-numeric cell makes int.Parse
        // throw after the record has already been taken from the pool.
        _NewBuffer.EffectType = int.Parse(buffer.GetRowField(ExlField_Buffers.EffectType).ToString());

        // Characters at positions 0–3 and 10–13 read the ResourceRole column; every other position
        // reads Resource.
        if (PlayerCtrl.Pos == 0 || PlayerCtrl.Pos == 1 || PlayerCtrl.Pos == 2 || PlayerCtrl.Pos == 3 || PlayerCtrl.Pos == 10 || PlayerCtrl.Pos == 11 || PlayerCtrl.Pos == 12 || PlayerCtrl.Pos == 13)
        {
            _NewBuffer.Resource = buffer.GetRowField(ExlField_Buffers.ResourceRole).ToString();
        }
        else
        {
            _NewBuffer.Resource = buffer.GetRowField(ExlField_Buffers.Resource).ToString();
        }
        // "-1" and empty both mean "use the table". Example: params1 "-1" takes BufferPamar1 from
        // the row, while params1 "2.5" is used as given.
        if (!string.IsNullOrEmpty(params1) && params1 != "-1")
        {
            _NewBuffer.BufferParams1 = params1;
        }
        else
        {
            _NewBuffer.BufferParams1 = buffer.GetRowField(ExlField_Buffers.BufferPamar1).ToString();
        }

        if (!string.IsNullOrEmpty(params2) && params2 != "-1")
        {
            _NewBuffer.BufferParams2 = params2;
        }
        else
        {
            _NewBuffer.BufferParams2 = buffer.GetRowField(ExlField_Buffers.BufferPamar2).ToString();
        }

        if (!string.IsNullOrEmpty(params3) && params3 != "-1")
        {
            _NewBuffer.BufferParams3 = params3;
        }
        else
        {
            _NewBuffer.BufferParams3 = buffer.GetRowField(ExlField_Buffers.BufferPamar3).ToString();
        }

        _NewBuffer.RunTime = 0;

        bool result = AddBufferProcess(_NewBuffer);

        // Only effects that stay active (types 2, 4 and a newly started 10) wake LateUpdate.
        if (_NewBuffer.Working)
        {
            _HaveBuffer = true;
        }

        //音效
        string soundResId = buffer.GetRowField(ExlField_Buffers.SoundRes).ToString();

        // The sound plays whether or not the effect was applied; empty, "-1" and "0" mean the row
        // has no sound.
        if (string.IsNullOrEmpty(soundResId) || soundResId == "-1" || soundResId == "0")
        {
            return result;
        }

        AudioClip clip = GameAssetCache.LoadAudioClip(soundResId, false, true, true);
        BackSoundMgr.Instance.SoundRes.PlayOneShot(clip);

        return result;
    }

    /// <summary>
    /// 从角色身上移除一个Buffer
    /// </summary>
    /// <param name="bufferId">Buffer的Id</param>
    public bool RemoveBuffer(int bufferId)
    {
        if (bufferId <= 0)
        {
            return false;
        }
        // Only the first matching Working record is cleared, and its Resource is parsed as the
        // effect id to remove. Types 3 and 5 are skipped; the shown code never leaves them
        // Working.
        foreach (BufferParams item in _BufferList)
        {
            if (item.BufferId == bufferId && item.Working && item.EffectType != 3 && item.EffectType != 5)
            {
                item.Working = false;
                BattleSceneCtl.Instance.RemoveEffect(int.Parse(item.Resource));
                return true;
            }
        }
        return false;
    }
}
