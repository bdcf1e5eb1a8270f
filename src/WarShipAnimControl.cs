/*
 * Moves one spawned warship copy between two path points and removes it when the move ends.
 * WarShipAnim calls Init right after creating the object; Init places it at the first point and
 * stores both endpoints. WarShipAnim later calls BeginMove, which starts position and scale
 * tweens, and the position tween's finish message destroys the object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WarShipAnimControl : MonoBehaviour
{
    public Vector3 FromPos = Vector3.zero;

    public Vector3 ToPos = Vector3.zero;

    public float Speed;

    public Vector3 Scale;

    public Vector3 Rotation;

    public Vector3 Position;

    public int Type;

    private void Start()
    {
    }

    /// <summary>
    /// Only a list of exactly two points configures anything; with any other count the fields keep
    /// their defaults, so a later BeginMove tweens from zero to zero with duration 0.
    /// </summary>
    public void Init(List<AnimItemPlane> animItemList)
    {
        if (animItemList == null || animItemList.Count <= 0)
        {
            return;
        }
        if (animItemList.Count == 2)
        {
            base.gameObject.transform.localPosition = animItemList[0].Position;
            base.gameObject.transform.localScale = animItemList[0].Scale;
            base.gameObject.transform.localEulerAngles = animItemList[0].Rotation;
            this.FromPos = animItemList[0].Position;
            this.ToPos = animItemList[1].Position;
            this.Speed = animItemList[0].Speed;
            this.Scale = animItemList[0].Scale;
            this.Rotation = animItemList[0].Rotation;
        }
    }

    public void BeginMove()
    {
        float num = 0f;
        if (this.Speed != 0f)
        {
            // Duration is distance over speed: a distance of 500 at speed 100 gives 5 s, and a
            // speed of 0 leaves it at 0.
            num = FMath.GetDis2DXY(this.FromPos, this.ToPos) / this.Speed;
        }
        TweenPosition tweenPosition = UITweener.Begin<TweenPosition>(base.gameObject);
        tweenPosition.enabled = true;
        tweenPosition.from = this.FromPos;
        tweenPosition.to = this.ToPos;
        tweenPosition.duration = num;
        tweenPosition.eventReceiver = base.gameObject;
        tweenPosition.callWhenFinished = "TweenPosCallWhenFinished";
        tweenPosition.ResetToBeginning();
        TweenScale tweenScale = UITweener.Begin<TweenScale>(base.gameObject);
        tweenScale.enabled = true;
        // Scales from the current scale to Scale, which Init set to the same point-0 scale it
        // applied to the transform.
        tweenScale.from = base.gameObject.transform.localScale;
        tweenScale.to = this.Scale;
        tweenScale.duration = num;
        tweenScale.callWhenFinished = string.Empty;
        tweenScale.ResetToBeginning();
        tweenScale.eventReceiver = null;
        base.gameObject.transform.localEulerAngles = this.Rotation;
        base.gameObject.SetActive(true);
    }

    /// <summary>
    /// NGUI invokes this by name through eventReceiver and callWhenFinished when the position tween
    /// ends, so each copy is removed right after its move.
    /// </summary>
    private void TweenPosCallWhenFinished()
    {
        if (base.gameObject != null)
        {
            UnityEngine.Object.Destroy(base.gameObject);
        }
    }
}
