/*
 * Drives the world-map display of one march. WorldMarchExecute receives the march record, stores
 * it with two parent objects, and by march state either builds the moving army object and a route
 * line or destroys both. The army path starts from pixel endpoints, shifted by MoveDis for some
 * march types, and is then tested against a slowed zone: the circle of radius 30 around (XX, YY)
 * in unit coordinates. A route that misses the zone becomes one NGUI position tween; a route that
 * crosses it becomes a list of timed segments handed to WorldMarchItem. The same zone maths is
 * reused statically by GetMoveTotalTime to predict travel time, while Angle and LittleAngle are
 * instance state written while building the army and read when its item is initialised.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_pb;

//军队行为管理器
public class WorldMarchMgr
{
    /// <summary>
    /// Copies of the last march's type and state, made by WorldMarchExecute; MarchGotoPosition
    /// branches on marchState.
    /// </summary>
    public int marchType = 0;
    public int marchState = 0;
    /// <summary>
    /// Last march record passed to WorldMarchExecute; the position properties dereference it, so
    /// they need an earlier Execute call.
    /// </summary>
    public PBMarchInfo myMarch;

    /// <summary>
    /// Set on each WorldMarchExecute call; the route line sprite is added under LineParent and the
    /// army object under AnimationParent.
    /// </summary>
    private GameObject LineParent;
    private GameObject AnimationParent;

    /// <summary>
    /// Created lazily and reused across updates; UnDisplay destroys them and sets them to null, so
    /// the next moving state builds new ones.
    /// </summary>
    private GameObject moveLineAnimation;
    private GameObject moveArmAnimation;

    /// <summary>
    /// Set from outside to a march id; when ArmAnimationMove builds that march it clicks the item
    /// and resets this to 0, so the auto click fires a single time.
    /// </summary>
    public static int CurrentMarchID = 0;

    /// <summary>
    /// Direction of travel in degrees, 0 to 360, written by ArmAnimationMove and by LineAnimation;
    /// ArmAnimationMove hands it to the item before LineAnimation overwrites it with the line's own
    /// angle.
    /// </summary>
    private float Angle = 0;

    /// <summary>
    /// Signed offset of Angle from the nearest multiple of 22.5 degrees, from GetLittleAngle,
    /// passed to the item together with Angle.
    /// </summary>
    private float LittleAngle = 0;

    /// <summary>
    /// Pixel amount added to the y of a route end for the march types listed in the endpoint rules,
    /// so the line and the army do not start or stop exactly on the tile point.
    /// </summary>
    private int MoveDis = 64;

    public WorldMarchMgr()
    {

    }
    //圆心
    public static int XX = 513;
    /// <summary>
    /// Centre of the slowed zone in unit coordinates; GetSpeedDownPoint intersects routes with the
    /// circle of radius 30 around this point, using its square, 900, directly.
    /// </summary>
    public static int YY = 1025;

    public Vector3 MarchGotoPosition
    {
        get
        {
            // For states 1, 2, 3 and 6 the live army object's position wins. Without it, the
            // position is interpolated between the pixel endpoints at z -200. Any other state
            // reports the target tile at z 0.
            if (marchState == 1 || marchState == 2 || marchState == 3 || marchState == 6)
            {
                if (moveArmAnimation != null)
                {
                    return moveArmAnimation.transform.localPosition;
                }

                WorldUnit start = null;
                WorldUnit end = null;

                // Returning marches swap origin and target; this reads myMarch.state while the
                // branch above reads marchState, and both come from the same Execute call.
                if (myMarch.state == 6)
                {
                    start = World.TransformLandToPixel(myMarch.target.x, myMarch.target.y);
                    end = World.TransformLandToPixel(myMarch.origin.x, myMarch.origin.y);
                }
                else
                {
                    start = World.TransformLandToPixel(myMarch.origin.x, myMarch.origin.y);
                    end = World.TransformLandToPixel(myMarch.target.x, myMarch.target.y);
                }

                Vector3 v1 = new Vector3(start.x, start.y, -200f);
                Vector3 v2 = new Vector3(end.x, end.y, -200f);

                // Fraction of the trip done, e.g. curTime 30 of targetTime 120 gives 0.25, a
                // quarter of the way from start to end; Vector3.Lerp clamps the fraction to 0..1.
                float time = myMarch.curTime / myMarch.targetTime;

                return Vector3.Lerp(v1, v2, time);
            }

            WorldUnit p = World.TransformLandToPixel(myMarch.target.x, myMarch.target.y);
            return new Vector3(p.x, p.y, 0f);
        }
    }
    
    public Vector3 GetAnimationPosition()
    {
        if (moveArmAnimation != null)
        {
            return moveArmAnimation.transform.localPosition;
        }
        return Vector3.zero;
    }
    /// <summary>
    /// Unlike MarchGotoPosition this ignores state: it returns the army object's position if the
    /// object exists, otherwise the target tile at z 0.
    /// </summary>
    public Vector3 MarchCurrPosition
    {
        get
        {
            if (moveArmAnimation != null)
            {
                return moveArmAnimation.transform.localPosition;
            }
            WorldUnit p = World.TransformLandToPixel(myMarch.target.x, myMarch.target.y);
            return new Vector3(p.x, p.y, 0f);

        }
    }


    /// <summary>
    /// Forwards a click to the army object's WorldMarchItem; does nothing while no army object
    /// exists.
    /// </summary>
    public void ClickAnimation()
    {
        if (moveArmAnimation != null)
        {

            moveArmAnimation.GetComponent<WorldMarchItem>().OnClick();
        }
    }
    
    
    /// <summary>
    /// 是否存在动画对象
    /// </summary>
    /// <returns></returns>
    public bool HaveAnimation()
    {
        if (moveArmAnimation != null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    ///获取两点之间的角度
    /// </summary>
    /// <param name="position1">开始点</param>
    /// <param name="position2">结束点</param>
    /// <returns></returns>
    private float GetAngle(Vector3 position1, Vector3 position2)
    {
        // Direction is measured against the +x axis. Vector3.Angle only returns 0 to 180, so a
        // vector with negative y is mirrored to 360 minus the angle; e.g. (0, -1) gives 90, which
        // becomes 270, while (0, 1) stays 90.
        Vector3 from = position2 - position1;            //得到两向量
        Vector3 to = new Vector3(1f, 0f, 0f);            //我们参考的方向向量
        float angle = Vector3.Angle(from, to);  //得出角度

        if (from.y < 0)
        {
            angle = 360f - angle;
        }

        return angle;
    }

    /// <summary>
    /// 军队连线动画
    /// </summary>
    /// <param name="march"></param>
    private void LineAnimation(PBMarchInfo march)
    {
        // The line sprite is instantiated once from its prefab and afterwards only reactivated and
        // reshaped.
        if (moveLineAnimation == null)
        {
            moveLineAnimation = NGUITools.AddChild(LineParent,
                GameAssetCache.LoadPrefab("Prefabs/Animation/LineAniPrefab", false, true, true) as GameObject
                );
        }
        if (moveLineAnimation != null)
        {
            moveLineAnimation.SetActive(true);
        }

        WorldUnit start = null;
        WorldUnit end = null;

        // A returning march (state 6) draws the line from the target back to the origin. Its start
        // is march.pixelX/pixelY when either differs from -1e08, the value the code treats as
        // unset; otherwise it is the target tile, shifted by MoveDis for the listed types.
        if (march.state == 6)
        {
            if (march.pixelX != -1e08f || march.pixelY != -1e08f)
            {
                start = new WorldUnit();
                start.x = (int)march.pixelX;
                start.y = (int)march.pixelY;
            }
            else
            {
                start = World.TransformLandToPixel(march.target.x, march.target.y);
                // These type lists mirror the ones in ArmAnimationMove, which keeps the line and
                // the army on the same endpoints; changing one without the other makes them
                // diverge. Type 22 is shifted only when oldState is neither 11 nor 9.
                if (march.marchType == 3 || march.marchType == 6 || march.marchType == 7 || march.marchType == 10 || march.marchType == 12 || march.marchType == 25)
                {
                    start.y += MoveDis;
                }
                if (march.marchType == 22 && march.oldState != 11 && march.oldState != 9)
                {
                    start.y += MoveDis;
                }
            }
            // The scout rule sits outside the pixel check, so a type 11 march with scoutType 0 is
            // shifted even when its start came from pixelX/pixelY.
            if (march.marchType == 11 && march.scoutType == 0)
            {
                start.y += MoveDis;
            }
            // The origin end of a returning line is always shifted by MoveDis.
            end = World.TransformLandToPixel(march.origin.x, march.origin.y);
            end.y += MoveDis;
        }
        else
        {
            // Outgoing lines always shift the origin end; the target end is shifted only for the
            // listed types, which here include 22 with no oldState condition.
            start = World.TransformLandToPixel(march.origin.x, march.origin.y);
            end = World.TransformLandToPixel(march.target.x, march.target.y);

            start.y += MoveDis;
            if (march.marchType == 3 || march.marchType == 6 || march.marchType == 7 || march.marchType == 10 || march.marchType == 12 || march.marchType == 22 || march.marchType == 25)
            {
                end.y += MoveDis;
            }
            if (march.marchType == 11 && march.scoutType == 0)
            {
                end.y += MoveDis;
            }
        }

        // The sprite's width comes from World.GetDistance of the two pixel points, its z rotation
        // is the route angle and its position is the start point.
        float distance = World.GetDistance(start.x, start.y, end.x, end.y);

        moveLineAnimation.GetComponent<UISprite>().width = (int)distance;

        Vector3 v1 = new Vector3(start.x, start.y, -200f);
        Vector3 v2 = new Vector3(end.x, end.y, -200f);

        Angle = GetAngle(v1, v2);

        moveLineAnimation.transform.localEulerAngles = new Vector3(0, 0, Angle);
        moveLineAnimation.transform.localPosition = v1;

        // Colour is recomputed on every call because it depends on other marches at the same
        // target.
        SetLineColor(march);
    }

    public void SetLineColor(PBMarchInfo march)
    {
        // Returns without effect before LineAnimation has created the line.
        if (moveLineAnimation == null)
        {
            return;
        }
        //目标点是自己的城市.蓝色显示
        if (march.target.x == Game.Instance.ClientRoleInfo.point.x
            && march.target.y == Game.Instance.ClientRoleInfo.point.y
            && march.marchType != 12 && march.marchType != 10 && march.marchType != 7)
        {
            // Own-city targets of any type other than 12, 10 and 7 pass true as the third
            // argument; types 12, 10 and 7 aimed at the own city fall to the next branch and pass
            // false.
            Color color1 = World.Instance.GetWorldMarchLineColor(march.roleId, false, true);
            moveLineAnimation.GetComponent<UISprite>().color = color1;
        }
        else if (march.target.x == Game.Instance.ClientRoleInfo.point.x
         && march.target.y == Game.Instance.ClientRoleInfo.point.y)
        {
            Color color1 = World.Instance.GetWorldMarchLineColor(march.roleId, false, false);
            moveLineAnimation.GetComponent<UISprite>().color = color1;
        }
        else
        {
            // For any other target, the player's battle marches at that tile are looked up for
            // kinds 1, 2, 4 and 5. The third argument is true when kind 1 or 4 is in state 4, or
            // kind 2 or 5 is in state 5, and false otherwise, including when none are found.
            PBMarchInfo masterAtt = Game.MyMarchListMgr.GetBattleMarchByMarchType(march.target.x, march.target.y, 1, true);
            PBMarchInfo masterDef = Game.MyMarchListMgr.GetBattleMarchByMarchType(march.target.x, march.target.y, 2, true);
            PBMarchInfo guildAtt = Game.MyMarchListMgr.GetBattleMarchByMarchType(march.target.x, march.target.y, 4, true);
            PBMarchInfo powCityAtt = Game.MyMarchListMgr.GetBattleMarchByMarchType(march.target.x, march.target.y, 5, true);

            if ((masterAtt != null && masterAtt.state == 4) ||
                (guildAtt != null && guildAtt.state == 4) ||
                (masterDef != null && masterDef.state == 5) ||
                (powCityAtt != null && powCityAtt.state == 5))
            {
                Color color1 = World.Instance.GetWorldMarchLineColor(march.roleId, false, true);
                moveLineAnimation.GetComponent<UISprite>().color = color1;
            }
            else
            {
                Color color1 = World.Instance.GetWorldMarchLineColor(march.roleId, false, false);
                moveLineAnimation.GetComponent<UISprite>().color = color1;
            }
        }

    }

    /// <summary>
    /// 获取动画的路径
    /// </summary>
    /// <param name="march"></param>
    /// <param name="angle"></param>
    /// <returns></returns>
    private string GetAnimationRes(PBMarchInfo march, float angle)
    {
        // The resource is chosen by state, then by march type; most branches ask
        // ExlField_Direction for an angle-dependent resource of one animation kind, passing
        // airCraftId or the fixed 10001. States other than 1, 2, 5 and 6, such as 3, leave the
        // result empty.
        string res = string.Empty;

        if (march.state == 1)//行军中
        {
            if (march.marchType == 10)//运输
            {
                res = ExlField_Direction.GetAnimationRes(angle, WorldAnimationEnum.Yunshu, 10001, false);
            }
            else if (march.marchType == 22 || march.marchType == 12 || march.marchType == 7 || march.marchType == 999 || march.marchType == 15 || march.marchType == 9 || march.marchType == 23 || march.marchType == 24)//集结
            {
                res = ExlField_Direction.GetAnimationRes(angle, WorldAnimationEnum.Jijie, 10001, false);
            }
            else
            {
                // In state 1 an ordinary march passes airCraftId as given, while the returning
                // branch below substitutes 10001 when airCraftId is 10000 or less.
                res = ExlField_Direction.GetAnimationRes(angle, WorldAnimationEnum.Xingjun, march.airCraftId, false);
            }
        }
        else if (march.state == 2) //侦查
        {
            res = ExlField_Direction.GetAnimationRes(angle, WorldAnimationEnum.Zhencha, 10001, false);

        }
        else if (march.state == 5) //驻扎
        {
            // State 5 returns a fixed prefab path that does not depend on the angle.
            res = "Prefabs/Animation/WorldTeleport";

        }
        else if (march.state == 6) //返回中
        {
            if (march.marchType == 11) //侦查
            {
                res = ExlField_Direction.GetAnimationRes(angle, WorldAnimationEnum.Zhencha, 10001, false);
            }
            else if (march.marchType == 2 || march.marchType == 5) //驻扎
            {
                res = ExlField_Direction.GetAnimationRes(angle, WorldAnimationEnum.Xingjun, march.airCraftId, false);
            }
            else if (march.marchType == 10) //运输
            {
                res = ExlField_Direction.GetAnimationRes(angle, WorldAnimationEnum.Yunshu, 10001, false);
            }
            else if (march.marchType == 22 || march.marchType == 12 || march.marchType == 7 || march.marchType == 999 || march.marchType == 15 || march.marchType == 9 || march.marchType == 23 || march.marchType == 24)//集结
            {
                res = ExlField_Direction.GetAnimationRes(angle, WorldAnimationEnum.Jijie, 10001, false);
            }
            else
            {
                //行军
                if (march.airCraftId > 10000)
                {
                    res = ExlField_Direction.GetAnimationRes(angle, WorldAnimationEnum.Xingjun, march.airCraftId, false);
                }
                else
                {
                    res = ExlField_Direction.GetAnimationRes(angle, WorldAnimationEnum.Xingjun, 10001, false);

                }
            }
        }

        return res;
    }

    /// <summary>
    /// 军队总数
    /// </summary>
    /// <param name="troop"></param>
    /// <returns></returns>
    private int GetTroopCount(List<PBIntKeyValue> troop)
    {
        // Sums the values of all pairs; an empty list gives 0.
        int count = 0;
        foreach (PBIntKeyValue kv in troop)
        {
            count += kv.value;
        }
        return count;
    }

    /// <summary>
    /// 路线与圆心减速区域的交点
    /// </summary>
    public static void GetSpeedDownPoint(float x1, float y1, float x2, float y2, out Vector2 v1, out Vector2 v2)
    {
        // Intersects the infinite line through the two points with the circle (x - XX)² + (y -
        // YY)² = 900. A vertical line is solved for y directly; e.g. x1 = x2 = XX gives dy = 30
        // and points 30 above and below YY. When the line misses the circle the square root is
        // NaN, which JudgeThroughForest later reads as no crossing.
        if (x1 == x2)
        {
            float dy = Mathf.Sqrt(900f - (x1 - XX) * (x1 - XX));
            v1 = new Vector2(x1, dy + YY);
            v2 = new Vector2(x1, -dy + YY);
        }
        else if (y1 == y2)
        {
            // Horizontal line: same idea solved for x; y1 = YY gives XX + 30 and XX - 30.
            float dx = Mathf.Sqrt(900f - (y1 - YY) * (y1 - YY));
            v1 = new Vector2(dx + XX, y1);
            v2 = new Vector2(-dx + XX, y1);
        }
        else
        {
            // With slope m = (y1 - y2)/(x1 - x2), substituting y = m(x - x1) + y1 into the circle
            // gives qa·x² + qb·x + qc = 0, where qa = m² + 1, qb = -2·XX - 2·x1·m² + 2(y1 - YY)m
            // and qc = x1²m² - 2·x1(y1 - YY)m + (y1 - YY)² + XX² - 900.
            double qa = (y1 - y2) * (y1 - y2) / ((x1 - x2) * (x1 - x2)) + 1f;
            double qb = -(2 * XX) - 2f * x1 * ((y1 - y2) * (y1 - y2)) / ((x1 - x2) * (x1 - x2)) + 2f * (y1 - YY) * (y1 - y2) / (x1 - x2);
            double qc = x1 * x1 * ((y1 - y2) * (y1 - y2)) / ((x1 - x2) * (x1 - x2)) - 2f * x1 * (y1 - YY) * (y1 - y2) / (x1 - x2) + y1 * y1 - 2 * YY * y1 + YY * YY + XX * XX - 900f;
            // A negative delta means no intersection and makes both roots NaN. Because qa is
            // positive, v1 always holds the larger x, so the pair is ordered by x and not by
            // travel direction.
            double delta = qb * qb - 4d * qa * qc;
            double rootX1 = (-qb + Math.Sqrt(delta)) / (2d * qa);
            double rootX2 = (-qb - Math.Sqrt(delta)) / (2d * qa);
            // Each y is read back from the line equation at its x.
            double rootY1 = (rootX1 - x1) * (y1 - y2) / (x1 - x2) + y1;
            double rootY2 = (rootX2 - x1) * (y1 - y2) / (x1 - x2) + y1;
            v1 = new Vector2((float)rootX1, (float)rootY1);
            v2 = new Vector2((float)rootX2, (float)rootY2);
        }
    }

    /// <summary>
    /// 军队行军动画
    /// </summary>
    /// <param name="march"></param> 
    private void ArmAnimationMove(PBMarchInfo march)
    {
        // Pixel endpoints follow the same reversal and MoveDis rules as LineAnimation, except that
        // a returning army always starts at the target tile and never at pixelX/pixelY.
        WorldUnit start = null;
        WorldUnit end = null;

        //返回 目标点和初始点反转
        if (march.state == 6)
        {
            start = World.TransformLandToPixel(march.target.x, march.target.y);
            end = World.TransformLandToPixel(march.origin.x, march.origin.y);
            end.y += MoveDis;

            if (march.marchType == 3 || march.marchType == 6 || march.marchType == 7 || march.marchType == 10 || march.marchType == 12 || march.marchType == 25)
            {
                start.y += MoveDis;
            }
            if (march.marchType == 22 && march.oldState != 11 && march.oldState != 9)
            {
                start.y += MoveDis;
            }
            if (march.marchType == 11 && march.scoutType == 0)
            {
                start.y += MoveDis;
            }
        }
        else
        {
            start = World.TransformLandToPixel(march.origin.x, march.origin.y);
            end = World.TransformLandToPixel(march.target.x, march.target.y);
            start.y += MoveDis;
            if (march.marchType == 3 || march.marchType == 6 || march.marchType == 7 || march.marchType == 10 || march.marchType == 12 || march.marchType == 22 || march.marchType == 25)
            {
                end.y += MoveDis;
            }
            if (march.marchType == 11 && march.scoutType == 0)
            {
                end.y += MoveDis;
            }
        }


        // These z -200 vectors are only used to compute the angle.
        Vector3 v1 = new Vector3(start.x, start.y, -200f);
        Vector3 v2 = new Vector3(end.x, end.y, -200f);
        Vector2 vv1 = Vector2.zero;
        Vector2 vv2 = Vector2.zero;


        WorldUnit startUnit = null;
        // Unit coordinates come from Unitx/Unity when either is positive, otherwise from
        // converting the pixel point; the zone test and the depth values work in these unit
        // coordinates.
        if (start.Unitx > 0 || start.Unity > 0)
        {
            startUnit = new WorldUnit(start.Unitx, start.Unity);
        }
        else
        {
            startUnit = World.TransfromPixelToUnit(start.x, start.y);
        }

        WorldUnit endUnit = null;
        if (end.Unitx > 0 || end.Unity > 0)
        {
            endUnit = new WorldUnit(end.Unitx, end.Unity);
        }
        else
        {
            endUnit = World.TransfromPixelToUnit(end.x, end.y);
        }

        // The zone chord is computed in unit coordinates; vv1 and vv2 are NaN when the route line
        // misses the circle.
        GetSpeedDownPoint(startUnit.x, startUnit.y, endUnit.x, endUnit.y, out vv1, out vv2);

        Angle = GetAngle(v1, v2);
        // LittleAngle and the rotation flag are both derived from Angle and passed to the item
        // with it.
        LittleAngle = GetLittleAngle(Angle);

        bool isRotation = ExlField_Direction.GetRotation(Angle);

        string res = GetAnimationRes(march, Angle);
        // If the chosen resource does not load, the method returns before touching the army
        // object; the caller still draws the line.
        GameObject source = GameAssetCache.LoadPrefab(res, false, true, true) as GameObject;
        if (source == null)
        {
            return;
        }
        if (moveArmAnimation == null)
        {
            moveArmAnimation = NGUITools.AddChild(AnimationParent, source);
        }
        if (moveArmAnimation != null)
        {
            // Unity names instantiated copies after the prefab plus "(Clone)", so a matching name
            // means the existing object already uses this resource and is only reactivated; a
            // changed angle or state that selects another resource replaces it.
            if (moveArmAnimation.name == source.name + "(Clone)")
            {
                moveArmAnimation.SetActive(true);
            }
            else
            {
                // The old object is destroyed at once, before its replacement is added under the
                // same parent.
                GameObject.DestroyImmediate(moveArmAnimation);
                moveArmAnimation = NGUITools.AddChild(AnimationParent, source);
            }
        }

        WorldMarchItem item = moveArmAnimation.GetComponent<WorldMarchItem>();

       // A route whose box overlaps the zone's box gets timed segments; otherwise it gets a single
       // tween.
       bool hasForest = JudgeThroughForest(vv1, vv2, startUnit, endUnit);
        if (!hasForest)
        {
            NoThroughForesAnimationMove(march, item, start, end, startUnit, endUnit, isRotation);
        }
        else
        {
            ThroughForesAnimationMove(march, item, start, end, startUnit, endUnit, vv1, vv2, isRotation);
        }

        //如果是最后打开的军队，自动点击，打开操作按钮界面
        if (CurrentMarchID == march.marchId)
        {
            // Reset before OnClick so the auto click fires once per id.
            CurrentMarchID = 0;
            item.OnClick();
        }

    }

    public static float GetLittleAngle(float angel)
    {
        // Splits the circle into 22.5 degree sectors and returns the signed remainder to the
        // nearest sector line, in -11.25..11.25. E.g. 100 degrees gives 4.444 sectors, and 0.444 ×
        // 22.5 = 10; 110 degrees gives 4.889, whose remainder above 0.5 becomes -0.111, giving
        // -2.5. An exact half stays positive.
        float angle1 = angel / 22.5f;
        float angle2 = angle1 - (int)angle1;
        if (angle2 > 0.5)
        {
            angle2 = angle2 - 1;
        }
        GameDebug.Log(":::::" + angle2, "MyDebug=");
        angle2 = angle2 * 22.5f;
        return angle2;
    }
    /// <summary>
    /// 不经过树林动画路线
    /// </summary>
    /// <returns></returns>
    public void NoThroughForesAnimationMove(PBMarchInfo march, WorldMarchItem item, WorldUnit start, WorldUnit end, WorldUnit unitStart, WorldUnit unitEnd, bool isRotation)
    {
        float targetx = 0;
        float targety = 0;

        float progress = 0;
        // Fraction of the trip done; it stays 0 when targetTime is 0.
        if (march.targetTime != 0)
        {
            progress = march.curTime / march.targetTime;
        }

        //返程
        if (march.pixelX != -1e08f || march.pixelY != -1e08f)
        {
            // The current pixel position is march.pixelX/pixelY when either differs from -1e08;
            // otherwise it is interpolated, e.g. progress 0.25 from x 0 to 400 gives 100.
            targetx = march.pixelX;
            targety = march.pixelY;
        }
        else
        {
            targetx = (end.x - start.x) * progress + start.x;
            targety = (end.y - start.y) * progress + start.y;
        }

        // The item receives the march, the rotation flag and both angles; the tween lives on the
        // same army object.
        item.Init(march, isRotation, Angle, LittleAngle);


        TweenPosition tween = moveArmAnimation.GetComponent<TweenPosition>();

        // Depth from unit coordinates is y/10 + x/100, interpolated to the current progress and
        // applied negated as z. E.g. start (100,200) gives 21 and end (300,400) gives 43, so at
        // progress 0.5 the tween runs from z -32 to z -43.
        float temp1 = unitStart.y / 10f + 0.01f * unitStart.x;
        float temp2 = unitEnd.y / 10f + 0.01f * unitEnd.x;

        float temp3 = (temp2 - temp1) * progress + temp1;

        GameDebug.Log("z1:" + temp3 + " z2:" + temp2, "MyDebug=");
        if (march.marchType == 11)
        {
            // Type 11 is pushed 10 further into negative z at both ends.
            temp3 += 10f;
            temp2 += 10f;
        }

        Vector2 nStartPos = Vector2.zero;
        Vector2 nEndPos = Vector2.zero;

        // Radius in pixels of the circles used to trim the tween ends.
        float radius = 140;//(a格子内消失)

       Vector2 vv11 = Vector2.zero;
       Vector2 vv12 = Vector2.zero;
       Vector2 vv21 = Vector2.zero;
       Vector2 vv22 = Vector2.zero;

       // Pixel distance from the current position to the end; under 300 the march counts as
       // arriving and is held on one point instead of moving.
       float disEndToCenter = Vector2.Distance(new Vector2(end.x, end.y), new Vector2(targetx, targety));

        //返程
        bool isChangeStart = false;

        //未返回
        bool isChangeEnd = false;

        //距离中心点比较近
        bool isDipCenter = false;

        nStartPos.x = targetx;
        nStartPos.y = targety;

        nEndPos.x = end.x;
        nEndPos.y = end.y;

        float radiusResult = 1;

        if (disEndToCenter < 300)
        {
            isDipCenter = true;
        }

        //返回的时候线段上端开始
        if (march.state != 2)
        {
            // Trimming applies to every state except 2, which tweens the full segment. The start
            // is trimmed only when curTime is 0 or less, that is, for a march that has just set
            // out.
            isChangeEnd = true;
            if (march.curTime <= 0)
            {
                isChangeStart = true;
            }

            //到树林中心点
            if (isDipCenter)
            {
                //结束点修改
                if (LineInterCircle(new Vector2(targetx, targety), new Vector2(end.x, end.y), new Vector2(end.x, end.y), radius, ref vv21, ref vv22))
                {
                    // Near case: both tween ends collapse onto the point where the segment meets
                    // the circle of radius 140 around the end, so the army stands still. If the
                    // segment is shorter than 140, neither crossing is on it and both ends stay at
                    // the current position; if both crossings are valid, the second wins.
                    bool hasChange = false;
                    if (vv21.x != 65536f || vv21.y != 65536f)
                    {
                        hasChange = true;
                        nStartPos.x = nEndPos.x = vv21.x;
                        nStartPos.y = nEndPos.y = vv21.y;
                    }
                    if (vv22.x != 65536f || vv22.y != 65536f)
                    {
                        hasChange = true;
                        nStartPos.x = nEndPos.x = vv22.x;
                        nStartPos.y = nEndPos.y = vv22.y;
                    }
                    if (!hasChange)
                    {
                        nStartPos.x = nEndPos.x = targetx;
                        nStartPos.y = nEndPos.y = targety;
                    }
                }

            }
            else
            {
                // Far case with curTime 0: the start moves 140 along the segment; e.g. current
                // (0,0) toward end (400,0) starts the tween at (140,0), and the crossing at -140
                // is dropped.
                if (isChangeStart && (LineInterCircle(new Vector2(targetx, targety), new Vector2(end.x, end.y), new Vector2(targetx, targety), radius, ref vv11, ref vv12)))
                {
                    if (vv11.x != 65536f || vv11.y != 65536f)
                    {
                        nStartPos.x = vv11.x;
                        nStartPos.y = vv11.y;
                    }
                    if (vv12.x != 65536f || vv12.y != 65536f)
                    {
                        nStartPos.x = vv12.x;
                        nStartPos.y = vv12.y;
                    }
                }
                // The end is pulled back to the end circle: for (0,0) to (400,0) the crossing at
                // 260 gives (260,0), while the crossing at 540 lies past the end and stays at
                // 65536.
                if (LineInterCircle(new Vector2(targetx, targety), new Vector2(end.x, end.y), new Vector2(end.x, end.y), radius, ref vv21, ref vv22))
                {
                    if (vv21.x != 65536f || vv21.y != 65536f)
                    {
                        nEndPos.x = vv21.x;
                        nEndPos.y = vv21.y;
                    }
                    if (vv22.x != 65536f || vv22.y != 65536f)
                    {
                        nEndPos.x = vv22.x;
                        nEndPos.y = vv22.y;
                    }
                }
            }
            radiusResult = GetDistance(new Vector2(targetx, targety), new Vector2(end.x, end.y)) / GetDistance(nStartPos, nEndPos);
        }

        tween.from = new Vector3(nStartPos.x, nStartPos.y, -temp3);
        tween.to = new Vector3(nEndPos.x, nEndPos.y, -temp2);


        // The tween runs for the remaining time and restarts from its from position each time this
        // method runs.
        tween.duration = (march.targetTime - march.curTime);
        tween.ResetToBeginning();

        // The value passed to SetAnimationFrames is the whole route's unit length divided by the
        // remaining time, e.g. 600 units over 120 gives 5.
        float actTime = (GetDistance(new Vector2(unitStart.x, unitStart.y), new Vector2(unitEnd.x, unitEnd.y))) / tween.duration;

        item.SetAnimationFrames(actTime);

        tween.PlayForward();
    }

    /// <summary>
    /// 经过树林动画路线
    /// </summary>
    /// <returns></returns>
    public void ThroughForesAnimationMove(PBMarchInfo march, WorldMarchItem item, WorldUnit start, WorldUnit end, WorldUnit unitStart, WorldUnit unitEnd, Vector2 v1, Vector2 v2, bool isRotation)
    {
        WorldUnit unitStart1 = null;
        // Unit endpoints are rebuilt as in ArmAnimationMove. When Unitx/Unity are set, the land
        // and pixel fields are copied too, and ThroughForestMove reads Pixelx/Pixely from them.
        if (start.Unitx > 0 || start.Unity > 0)
        {
            unitStart1 = new WorldUnit(start.Unitx, start.Unity, start.Landx, start.Landy, start.Pixelx, start.Pixely, start.Unitx, start.Unity);
        }
        else
        {
            unitStart1 = World.TransfromPixelToUnit(start.x, start.y);
        }

        WorldUnit unitEnd1 = null;
        if (end.Unitx > 0 || end.Unity > 0)
        {
            unitEnd1 = new WorldUnit(end.Unitx, end.Unity, end.Landx, end.Landy, end.Pixelx, end.Pixely, end.Unitx, end.Unity);
        }
        else
        {
            unitEnd1 = World.TransfromPixelToUnit(end.x, end.y);
        }

        // The list is indexed at 0 and Count - 1 without a check; every return path of
        // ThroughForestMove adds at least one node first.
        List<WorldMarchItemNode> list = ThroughForestMove(march, v1, v2, unitStart1, unitEnd1);

        Vector2 nStartPos = list[0].from;
        Vector2 nEndPos = list[list.Count - 1].to;

        Vector2 vv11 = Vector2.zero;
        Vector2 vv12 = Vector2.zero;

        float radius = 140;//(a格子内消失)

        Vector2 vv21 = Vector2.zero;
        Vector2 vv22 = Vector2.zero;
        Vector2 vv31 = Vector2.zero;
        Vector2 vv32 = Vector2.zero;

        // Unlike the straight case, the near test measures the whole path, from the first node's
        // start to the last node's end.
        float disEndToCenter = Vector2.Distance(new Vector2(nEndPos.x, nEndPos.y), new Vector2(nStartPos.x, nStartPos.y));
            
        //返程
        bool isChangeStart = false;

        //未返回
        bool isChangeEnd = false;

        //距离中心点比较近
        bool isDipCenter = false;

        vv11.x = nStartPos.x;
        vv11.y = nStartPos.y;

        vv12.x = nEndPos.x;
        vv12.y = nEndPos.y;

        float radiusResult = 1;

        if (disEndToCenter < 300)
        {
            isDipCenter = true;
        }

        //返回的时候线段上端开始
        if (march.state != 2)
        {
            // Same trimming rules as the straight case, applied only to the first node's start and
            // the last node's end; here 65536 in both coordinates marks a missing crossing.
            isChangeEnd = true;
           
            if (march.curTime <= 0)
            {
                isChangeStart = true;
            }

            //到树林中心点
            if (isDipCenter)
            {
                if (LineInterCircle(new Vector2(nStartPos.x, nStartPos.y), new Vector2(nEndPos.x, nEndPos.y), new Vector2(nEndPos.x, nEndPos.y), radius, ref vv31, ref vv32))
                {
                    bool hasChange = false;
                    if (!(vv31.x == 65536f && vv31.y == 65536f))
                    {
                        hasChange = true;
                        vv11.x = vv12.x = vv31.x;
                        vv11.y = vv12.y = vv31.y;
                    }
                    if (!(vv32.x == 65536f && vv32.y == 65536f))
                    {
                        hasChange = true;
                        vv11.x = vv12.x = vv32.x;
                        vv11.y = vv12.y = vv32.y;
                    }
                    if (!hasChange)
                    {
                        vv11.x = vv12.x = nStartPos.x;
                        vv11.y = vv12.y = nStartPos.y;
                    }
                }
            }
            else
            {
                //开始处理-->十字路口
                if (isChangeStart && LineInterCircle(new Vector2(nStartPos.x, nStartPos.y), new Vector2(nEndPos.x, nEndPos.y), new Vector2(nStartPos.x, nStartPos.y), radius, ref vv21, ref vv22))
                {
                    if (!(vv21.x == 65536f && vv21.y == 65536f))
                    {
                        vv11.x = vv21.x;
                        vv11.y = vv21.y;
                    }
                    if (!(vv22.x == 65536f && vv22.y == 65536f))
                    {
                        vv11.x = vv22.x;
                        vv11.y = vv22.y;
                    }
                }
                //结束处理
                if (LineInterCircle(new Vector2(nStartPos.x, nStartPos.y), new Vector2(nEndPos.x, nEndPos.y), new Vector2(nEndPos.x, nEndPos.y), radius, ref vv21, ref vv22))
                {
                    if (!(vv21.x == 65536f && vv21.y == 65536f))
                    {
                        vv12.x = vv21.x;
                        vv12.y = vv21.y;
                    }
                    if (!(vv22.x == 65536f && vv22.y == 65536f))
                    {
                        vv12.x = vv22.x;
                        vv12.y = vv22.y;
                    }
                }
            }
        }

        // Trimmed ends are written back; in the near case vv11 equals vv12, so a single-node list
        // becomes a zero-length segment.
        list[0].from = vv11;
        list[list.Count - 1].to = vv12;


        if (isDipCenter)
        {
            // With several nodes, the near case parks every node on that same point.
            if (list.Count > 1)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i] != null)
                    {
                        list[i].from = list[i].to = vv11;
                    }
                }
            }
        }
        else
        {
            if (list.Count > 1)
            {
                // Otherwise a first or last node shorter than 250 pixels is folded to zero length,
                // and its neighbour is joined to the kept point. Returning marches check the last
                // node first and others check the first node first; with two nodes both edits
                // touch the shared joint, so the later check sees the earlier change.
                if (march.state == 6)
                {
                    float disChange1 = Vector2.Distance(list[list.Count - 1].from, list[list.Count - 1].to);
                    if (disChange1 < 250)
                    {
                        list[list.Count - 2].to = list[list.Count - 1].from = list[list.Count - 1].to;
                    }

                    float disChange2 = Vector2.Distance(list[0].from, list[0].to);
                    if (disChange2 < 250)
                    {
                        list[0].to = list[1].from = list[0].from;
                    }
                }
                else
                {
                    float disChange2 = Vector2.Distance(list[0].from, list[0].to);
                    if (disChange2 < 250)
                    {
                        list[0].to = list[1].from = list[0].from;
                    }

                    float disChange1 = Vector2.Distance(list[list.Count - 1].from, list[list.Count - 1].to);
                    if (disChange1 < 250)
                    {
                        list[list.Count - 2].to = list[list.Count - 1].from = list[list.Count - 1].to;
                    }
                }
            }
        }

        // The item receives the node list, the unit start and the chord points instead of a tween.
        item.Init(march, new Vector2(unitStart1.x, unitStart1.y), v1, v2, list, isRotation, Angle, LittleAngle);
    }

    /// <summary>
    /// 线段和圆交点
    /// </summary>
    /// <param name="ptStart">线段起点</param>
    /// <param name="ptEnd">线段终点</param>
    /// <param name="ptCenter">圆心</param>
    /// <param name="Radius2">半径</param>
    /// <param name="ptInter1">交点1</param>
    /// <param name="ptInter2">交点2</param>
    /// <returns></returns>
    protected bool LineInterCircle(Vector2 ptStart, Vector2 ptEnd, Vector2 ptCenter, float Radius2, ref Vector2 ptInter1, ref Vector2 ptInter2)
    {

        // Works on the segment start + s·u for s from 0 to its length R, with u the unit
        // direction. d is the projection of the centre onto the line and t2 the half-chord, so
        // crossings sit at s = d ± t2; 65536 in both coordinates marks a missing crossing.
        Radius2 = Radius2 * Radius2;

        ptInter1.x = ptInter2.x = 65536f;
        ptInter1.y = ptInter2.y = 65536f;

        float R = Mathf.Sqrt((ptEnd.x - ptStart.x) * (ptEnd.x - ptStart.x) + (ptEnd.y - ptStart.y) * (ptEnd.y - ptStart.y));

        //单位方向向量
        Vector2 u;
        u = new Vector2();
        u.x = (ptEnd.x - ptStart.x) / R;
        u.y = (ptEnd.y - ptStart.y) / R;

        Vector2 w;
        w = new Vector2();
        w.x = ptCenter.x - ptStart.x;
        w.y = ptCenter.y - ptStart.y;

        float d = w.x * u.x + w.y * u.y;

        float d2 = d * d;

        float wlen2 = w.x * w.x + w.y * w.y;

        float esp = 0.00001f;

        // Returns false only when the whole line misses the circle. True is returned even when
        // both crossings lie off the segment and both outputs stay at 65536. A zero-length segment
        // makes u NaN, so this test fails and the method returns true with both outputs at 65536.
        if (Radius2 - wlen2 + d2 < 0)
            return false;
        float t2 = Mathf.Sqrt(Radius2 - wlen2 + d2);


        // ptInter1 is the crossing nearer the start and ptInter2 the farther one; each is kept
        // only within esp of the segment range.
        float OutX1 = d - t2;
        if (OutX1 > -esp && (OutX1 - R) < esp)
        {
            ptInter1.x = ptStart.x + OutX1 * u.x;
            ptInter1.y = ptStart.y + OutX1 * u.y;
        }
        OutX1 = d + t2;
        if (OutX1 > -esp && (OutX1 - R) < esp)
        {
            ptInter2.x = ptStart.x + OutX1 * u.x;
            ptInter2.y = ptStart.y + OutX1 * u.y;
        }
        return true;
    }

    /// <summary>
    /// 路线的单元格子坐标
    /// </summary>
    private List<WorldMarchItemNode> ThroughForestMove(PBMarchInfo march, Vector2 v1, Vector2 v2, WorldUnit start, WorldUnit end)
    {
        //军队移动开始点路线
        int startNum = 0;

        //军队移动结束点路线
        int endNum = 0;

        // Pixel y offsets by type, expressed through WorldMarchEnum cases; a returning march
        // always offsets its end and an outgoing one always offsets its start.
        WorldMarchEnum type = (WorldMarchEnum)march.marchType;

        if (march.state == 6)
        {
            endNum = MoveDis;

            switch (type)
            {
                case WorldMarchEnum.AttackCity:
                case WorldMarchEnum.CityRally:
                case WorldMarchEnum.CityRallyJoin:
                case WorldMarchEnum.ResourceHelp:
                case WorldMarchEnum.Scout:
                case WorldMarchEnum.Reinforce:
                case WorldMarchEnum.LittleWonder:

                    startNum = MoveDis;
                    break;
            }
        }

        else
        {
            startNum = MoveDis;

            switch (type)
            {
                case WorldMarchEnum.AttackCity:
                case WorldMarchEnum.AttackRes:
                case WorldMarchEnum.CityRally:
                case WorldMarchEnum.CityRallyJoin:
                case WorldMarchEnum.ResourceHelp:
                case WorldMarchEnum.Scout:
                case WorldMarchEnum.Reinforce:
                case WorldMarchEnum.LittleWonder:

                    endNum = MoveDis;
                    break;
            }

        }



        List<WorldMarchItemNode> list = new List<WorldMarchItemNode>();

        float x = v2.x - v1.x;
        float y = v2.y - v1.y;

        WorldUnit nStart = null;
        // Pixel endpoints come from Pixelx/Pixely when either is positive, otherwise from
        // converting the unit point.
        if (start.Pixelx > 0 || start.Pixely > 0)
        {
            nStart = new WorldUnit(start.Pixelx, start.Pixely, start.Landx, start.Landy, start.Pixelx, start.Pixely, start.Unitx, start.Unity);
        }
        else
        {
            nStart = World.TransformUnitToPixel(start.x, start.y);
        }

        WorldUnit nEnd = null;

        if (end.Pixelx > 0 || end.Pixely > 0)
        {
            nEnd = new WorldUnit(end.Pixelx, end.Pixely, end.Landx, end.Landy, end.Pixelx, end.Pixely, end.Unitx, end.Unity);
        }
        else
        {
            nEnd = World.TransformUnitToPixel(end.x, end.y);
        }

        nStart.y += startNum;
        nEnd.y += endNum;

        WorldUnit vp1 = World.TransformUnitToPixel((int)v1.x, (int)v1.y);
        WorldUnit vp2 = World.TransformUnitToPixel((int)v2.x, (int)v2.y);
        // The zone's box is the axis-aligned rectangle with v1 and v2 as opposite corners; its
        // centre and half sizes drive the inside tests below.
        Vector2 center = new Vector2(v1.x + x / 2, v1.y + y / 2);

        float t = 0;
        float nx = 0;
        float ny = 0;
        float radius = 0;

        // Every distance below is divided by march.space, so a point on the route is nStart +
        // (nEnd - nStart) · distance / space; e.g. space 200 and distance 50 give a quarter of the
        // way along the pixel route.
        float maxsize = march.space;

        //终点和起点不在树林范围内
        if (start.x < center.x - Mathf.Abs(x / 2) || start.x > center.x + Mathf.Abs(x / 2) || start.y < center.y - Mathf.Abs(y / 2) || start.y > center.y + Mathf.Abs(y / 2))
        {
            // Start outside the box: d1 and d2 are unit distances from the start to the two chord
            // points.
            float d1 = GetDistance(new Vector2(start.x, start.y), v1);
            float d2 = GetDistance(new Vector2(start.x, start.y), v2);

            WorldUnit nstart = null;
            if (start.Pixelx > 0 || start.Pixely > 0)
            {
                nstart = new WorldUnit(start.Unitx, start.Unity, start.Landx, start.Landy, start.Pixelx, start.Pixely, start.Unitx, start.Unity);
            }
            else
            {
                nstart = World.TransformUnitToPixel(start.x, start.y);
            }

            float np1 = GetDistance(new Vector2(nstart.x, nstart.y), v1);
            float np2 = GetDistance(new Vector2(nstart.x, nstart.y), v2);

            // The chord points are reordered so v1 is the one nearer to nstart, with d1 and d2
            // swapped to match.
            if (np1 > np2)
            {
                Vector2 nV;
                nV = v1;
                v1 = v2;
                v2 = nV;

                float nP;
                nP = d1;
                d1 = d2;
                d2 = nP;
            }

            // Distance already covered at normal speed, and mod is the distance still left before
            // v1; e.g. speed 2, curTime 20 and d1 100 give 40 and 60.
            float speed = march.speed * march.curTime;
            float mod = d1 - speed;

            // End inside the box: the march enters the zone and stops there.
            if (end.x >= center.x - Mathf.Abs(x / 2) && end.x <= center.x + Mathf.Abs(x / 2) && end.y >= center.y - Mathf.Abs(y / 2) && end.y <= center.y + Mathf.Abs(y / 2))
            {
                if (mod > 0)
                {
                    //第一条线段
                    WorldMarchItemNode nItem1 = new WorldMarchItemNode();
                    // Still short of the zone: the first node runs from the covered point to the
                    // entry, lasting mod / speed, and the second runs from the entry to the end
                    // for the remaining time.
                    nItem1.time = mod / march.speed;

                    t = d1 / maxsize;
                    nx = (nEnd.x - nStart.x) * t + nStart.x;
                    ny = (nEnd.y - nStart.y) * t + nStart.y;
                    nItem1.to = new Vector2(nx, ny);

                    t = speed / maxsize;
                    nx = (nEnd.x - nStart.x) * t + nStart.x;
                    ny = (nEnd.y - nStart.y) * t + nStart.y;
                    nItem1.from = new Vector2(nx, ny);

                    list.Add(nItem1);

                    //第二条线段
                    WorldMarchItemNode nItem2 = new WorldMarchItemNode(nItem1.to, new Vector2(nEnd.x, nEnd.y), (march.targetTime - march.curTime) - nItem1.time);
                    list.Add(nItem2);
                }
                else//在树林外面
                {
                    WorldMarchItemNode nItem3 = new WorldMarchItemNode();
                    // Already past the entry: one node ends at the end point and starts where the
                    // remaining time at the slowed speed (march speed times config arg 48) places
                    // it back from the end; e.g. space 200, remaining 10 and slowed speed 1 give t
                    // = 0.95.
                    nItem3.time = (march.targetTime - march.curTime);
                    float speed1 = march.speed * float.Parse(ExlField_GameConfig.GetArg1(48).ToString());
                    float speed2 = nItem3.time * speed1;
                    nItem3.to = new Vector2(nEnd.x, nEnd.y);

                    t = (maxsize - speed2) / maxsize;
                    nx = (nEnd.x - nStart.x) * t + nStart.x;
                    ny = (nEnd.y - nStart.y) * t + nStart.y;

                    nItem3.from = new Vector2(nx, ny);
                    list.Add(nItem3);
                }
                return list;
            }

            //树林间距离
            float forestDistance = GetDistance(v1, v2);

            //进入树林时间
            float d1ToTime = d1 / march.speed;

            //进入树林前，当前已行走时间
            if (d1ToTime > march.curTime)
            {
                //第一条线段
                WorldMarchItemNode nItem1 = new WorldMarchItemNode();
                //剩余时间总距离
                nItem1.time = d1ToTime - march.curTime;

                // The route crosses the zone and the march has not reached it yet: three nodes, to
                // the entry, across the zone at the slowed speed, then to the end. E.g. speed 2,
                // arg 0.5, d1 100, d2 140 and curTime 20: entry at time 50, so the first node
                // lasts 30, the zone node 40 / 1 = 40, and the last gets the remaining time minus
                // 70.
                t = d1 / maxsize;
                nx = (nEnd.x - nStart.x) * t + nStart.x;
                ny = (nEnd.y - nStart.y) * t + nStart.y;
                nItem1.to = new Vector2(nx, ny);

                t = speed / maxsize;
                nx = (nEnd.x - nStart.x) * t + nStart.x;
                ny = (nEnd.y - nStart.y) * t + nStart.y;
                nItem1.from = new Vector2(nx, ny);

                list.Add(nItem1);

                //第二条线段
                WorldMarchItemNode nItem2 = new WorldMarchItemNode();
                //剩余时间总距离
                nItem2.time = forestDistance / (march.speed * float.Parse(ExlField_GameConfig.GetArg1(48).ToString()));

                nItem2.from = nItem1.to;
                t = d2 / maxsize;
                nx = (nEnd.x - nStart.x) * t + nStart.x;
                ny = (nEnd.y - nStart.y) * t + nStart.y;

                nItem2.to = new Vector2(nx, ny);
                list.Add(nItem2);

                //第三条线段
                WorldMarchItemNode nItem3 = new WorldMarchItemNode(nItem2.to, new Vector2(nEnd.x, nEnd.y), (march.targetTime - march.curTime) - nItem1.time - nItem2.time);
                list.Add(nItem3);
                return list;
            }

            //森林时间价格
            float mForestTime = forestDistance / (march.speed * float.Parse(ExlField_GameConfig.GetArg1(48)));
            //已经走完森林还没有到达终点
            if (d1ToTime + mForestTime > march.curTime)
            {
                //第一条线段
                WorldMarchItemNode nItem1 = new WorldMarchItemNode();
                // Inside the zone: the covered distance is d1 plus the time spent in the zone at
                // the slowed speed. The first node runs from there to the far chord point for the
                // rest of the zone time, and the second runs to the end.
                nItem1.time = mForestTime - (march.curTime - d1ToTime);

                t = d2 / maxsize;
                nx = (nEnd.x - nStart.x) * t + nStart.x;
                ny = (nEnd.y - nStart.y) * t + nStart.y;

                nItem1.to = new Vector2(nx, ny);

                speed = d1 + ((march.curTime - d1ToTime) * march.speed * float.Parse(ExlField_GameConfig.GetArg1(48).ToString()));

                t = speed / maxsize;
                nx = (nEnd.x - nStart.x) * t + nStart.x;
                ny = (nEnd.y - nStart.y) * t + nStart.y;

                nItem1.from = new Vector2(nx, ny);
                list.Add(nItem1);

                //第二条线段
                WorldMarchItemNode nItem2 = new WorldMarchItemNode(nItem1.to, new Vector2(nEnd.x, nEnd.y), (march.targetTime - march.curTime) - nItem1.time);
                list.Add(nItem2);
                return list;
            }

            //第一条线段
            WorldMarchItemNode nItem4 = new WorldMarchItemNode();
            // Past the zone: one node to the end, starting at pixelX/pixelY when set, otherwise at
            // space minus the remaining time at normal speed; a result above space, which needs a
            // negative remaining time, is replaced by space minus 64.
            nItem4.time = march.targetTime - march.curTime;

            if (march.pixelX != -1e08f || march.pixelY != -1e08f)
            {
                nx = march.pixelX;
                ny = march.pixelY;
            }
            else
            {
                speed = maxsize - (march.targetTime - march.curTime) * march.speed;
                if (speed > maxsize)
                {
                    speed = maxsize - 64;
                }

                t = speed / maxsize;
                nx = (nEnd.x - nStart.x) * t + nStart.x;
                ny = (nEnd.y - nStart.y) * t + nStart.y;
            }


            nItem4.from = new Vector2(nx, ny);
            nItem4.to = new Vector2(nEnd.x, nEnd.y);
            list.Add(nItem4);

        }
        else//起点在树林内
        {
            //终点在树林内：起点，树林内time不变，只需要到终点即可
            if ((end.x >= center.x - Mathf.Abs(x / 2) && end.x <= center.x + Mathf.Abs(x / 2)) && (end.y >= center.y - Mathf.Abs(y / 2) && end.y <= center.y + Mathf.Abs(y / 2)))
            {
                // Start and end both inside the box: one node, from the point reached at curTime /
                // targetTime to the end.
                WorldMarchItemNode nItem1 = new WorldMarchItemNode();
                nItem1.time = march.targetTime - march.curTime;

                t = march.curTime / march.targetTime;
                nx = (nEnd.x - nStart.x) * t + nStart.x;
                ny = (nEnd.y - nStart.y) * t + nStart.y;
                nItem1.from = new Vector2(nx, ny);
                nItem1.to = new Vector2(nEnd.x, nEnd.y);

                list.Add(nItem1);
                return list;
            }
            Vector2 nV;

            //做过修改
            if (start.x < end.x)
            {
                if (v1.x < v2.x)
                {
                    nV = v1;
                    v1 = v2;
                    v2 = v1;
                }
            }
            else if (start.x > end.x)
            {
                if (v1.x > v2.x)
                {
                    nV = v1;
                    v1 = v2;
                    v2 = v1;
                }

            }
            else if (start.y > end.y)
            {
                if (v1.y > v2.y)
                {
                    nV = v1;
                    v1 = v2;
                    v2 = v1;
                }
            }
            else if (start.y < end.y)
            {
                if (v1.y < v2.y)
                {
                    nV = v1;
                    v1 = v2;
                    v2 = v1;
                }
            }


            //大概需要时间
            float dtime = GetDistance(v1, new Vector2(start.x, start.y));
            // dtime is the unit distance from the start to v1, and dg is the time from v1 to the
            // end at normal speed.
            float dg = GetDistance(new Vector2(end.x, end.y), v1) / march.speed;
            if (dg < (march.targetTime - march.curTime))
            {
                //第一条线段
                WorldMarchItemNode nItem1 = new WorldMarchItemNode();
                // If dg fits in the remaining time, the first node covers the zone part for
                // targetTime - dg - curTime. It starts where curTime puts it at the average zone
                // rate dtime / (targetTime - dg), and the second node takes dg to reach the end.
                nItem1.time = ((march.targetTime - dg) - march.curTime);

                t = (march.curTime * (dtime / ((march.targetTime - dg)))) / maxsize;
                nx = (nEnd.x - nStart.x) * t + nStart.x;
                ny = (nEnd.y - nStart.y) * t + nStart.y;

                nItem1.from = new Vector2(nx, ny);

                t = dtime / maxsize;
                nx = (nEnd.x - nStart.x) * t + nStart.x;
                ny = (nEnd.y - nStart.y) * t + nStart.y;

                nItem1.to = new Vector2(nx, ny);
                list.Add(nItem1);

                //第二条线段
                WorldMarchItemNode nItem2 = new WorldMarchItemNode(nItem1.to, new Vector2(nEnd.x, nEnd.y), dg);
                list.Add(nItem2);
            }
            //到终点了
            else
            {
                //第一条线段
                WorldMarchItemNode nItem1 = new WorldMarchItemNode();
                // Otherwise a single node reaches the end, starting where the remaining time at
                // normal speed places it back from the end.
                nItem1.time = march.targetTime - march.curTime;
                nItem1.to = new Vector2(nEnd.x, nEnd.y);

                float sp = maxsize - nItem1.time * march.speed;
                t = sp / maxsize;
                nx = (nEnd.x - nStart.x) * t + nStart.x;
                ny = (nEnd.y - nStart.y) * t + nStart.y;

                nItem1.from = new Vector2(nx, ny);
                list.Add(nItem1);
            }

            return list;
        }
        // Reached after the single past-the-zone node is added.
        return list;
    }

    /// <summary>
    /// 获取军队到达目的地需要的时间
    /// </summary>
    /// <param name="unitStart"></param>
    /// <param name="unitEnd"></param>
    /// <param name="speed"></param>
    /// <returns></returns>
    public static float GetMoveTotalTime(Vector2 unitStart, Vector2 unitEnd, float speed)
    {
        // Rounds both unit points and converts them with World.TransformUnitToViewUnit before the
        // time calculation.
        WorldUnit nStart = World.TransformUnitToViewUnit(Mathf.RoundToInt(unitStart.x), Mathf.RoundToInt(unitStart.y));
        WorldUnit nEnd = World.TransformUnitToViewUnit(Mathf.RoundToInt(unitEnd.x), Mathf.RoundToInt(unitEnd.y));

        return GetMoveTotalTime2(new Vector2(nStart.x, nStart.y), new Vector2(nEnd.x, nEnd.y), speed);
    }

    public static float GetMoveTotalTime2(Vector2 unitStart, Vector2 unitEnd, float speed)
    {
        // Zero for a non-positive speed, equal points, or both points at the origin.
        if (speed <= 0 || (unitStart.x == unitEnd.x && unitStart.y == unitEnd.y) || (unitStart.x == 0 && unitStart.y == 0 && unitEnd.x == 0 && unitEnd.y == 0))
        {
            return 0;
        }

        Vector2 v1 = Vector2.zero;
        Vector2 v2 = Vector2.zero;

        GetSpeedDownPoint(unitStart.x, unitStart.y, unitEnd.x, unitEnd.y, out v1, out v2);

        // Distance is truncated to int; without a zone crossing the time is distance / speed, e.g.
        // 300 / 2 = 150.
        int dis = (int)GetDistance(unitStart, unitEnd);

        bool hasForest = JudgeThroughForest(v1, v2, new WorldUnit((int)unitStart.x, (int)unitStart.y), new WorldUnit((int)unitEnd.x, (int)unitEnd.y));

        if (!hasForest)
        {
            return dis / speed;
        }

        float x = v2.x - v1.x;
        float y = v2.y - v1.y;
        Vector2 center = new Vector2(v1.x + x / 2, v1.y + y / 2);

        //终点和起点不在树林范围内
        if (unitStart.x < center.x - Mathf.Abs(x / 2) || unitStart.x > center.x + Mathf.Abs(x / 2) || unitStart.y < center.y - Mathf.Abs(y / 2) || unitStart.y > center.y + Mathf.Abs(y / 2))
        {
            // Start outside the box, with v1 reordered to be the nearer chord point.
            float d1 = GetDistance(unitStart, v1);
            float d2 = GetDistance(unitStart, v2);

            if (d1 > d2)
            {
                Vector2 nV;
                nV = v1;
                v1 = v2;
                v2 = nV;

                float nP;
                nP = d1;
                d1 = d2;
                d2 = nP;
            }

            float xmin1 = center.x + Mathf.Abs(x / 2);
            float xmin2 = center.x - Mathf.Abs(x / 2);

            float ymin1 = center.y + Mathf.Abs(y / 2);
            float ymin2 = center.y - Mathf.Abs(y / 2);

            if (unitEnd.x >= xmin2 && unitEnd.x <= xmin1 && unitEnd.y >= ymin2 && unitEnd.y <= ymin1)
            {
                // End inside the box: the stretch from v1 to the end is slowed and the rest is at
                // normal speed; when the end is exactly v1, 0.5 is used as that stretch.
                float dis1 = GetDistance(v1, unitEnd);

                if (v1.x == unitEnd.x && v1.y == unitEnd.y)
                {
                    dis1 = 0.5f;
                }

                return (dis - dis1) / speed + dis1 / (speed * float.Parse(ExlField_GameConfig.GetArg1(48).ToString()));
            }

            // Crossing: the chord length is slowed and the rest is normal; e.g. distance 300,
            // chord 40, speed 2 and arg 0.5 give 260/2 + 40/1 = 170.
            float nForestDis = GetDistance(v1, v2);

            float nDis = dis - nForestDis;
            return nDis / speed + nForestDis / (speed * float.Parse(ExlField_GameConfig.GetArg1(48).ToString()));
        }

        float xmax1 = center.x + Mathf.Abs(x / 2);
        float xmax2 = center.x - Mathf.Abs(x / 2);

        float ymax1 = center.y + Mathf.Abs(y / 2);
        float ymax2 = center.y - Mathf.Abs(y / 2);

        if (unitEnd.x >= xmax2 && unitEnd.x <= xmax1 && unitEnd.y >= ymax2 && unitEnd.y <= ymax1)
        {
            // Both points inside the box: the whole distance is slowed.
            return dis / (speed * float.Parse(ExlField_GameConfig.GetArg1(48).ToString()));
        }
        else
        {
            Vector2 nV;

            //做过修改
            if (unitStart.x < unitEnd.x)
            {
                if (v1.x < v2.x)
                {
                    nV = v1;
                    v1 = v2;
                    v2 = v1;
                }
            }
            else if (unitStart.x > unitEnd.x)
            {
                if (v1.x > v2.x)
                {
                    nV = v1;
                    v1 = v2;
                    v2 = v1;
                }

            }
            else if (unitStart.y > unitEnd.y)
            {
                if (v1.y > v2.y)
                {
                    nV = v1;
                    v1 = v2;
                    v2 = v1;
                }
            }
            else if (unitStart.y < unitEnd.y)
            {
                if (v1.y < v2.y)
                {
                    nV = v1;
                    v1 = v2;
                    v2 = v1;
                }
            }
        }
        // Start inside, end outside: the part from the start to v1 is slowed and the rest is
        // normal.
        float dis2 = GetDistance(unitStart, v1);

        float difDis = dis - dis2;
        return difDis / speed + dis2 / (speed * float.Parse(ExlField_GameConfig.GetArg1(48).ToString()));
    }

    public static float GetDistance(Vector2 v1, Vector2 v2)
    {
        float x = v2.x - v1.x;
        float y = v2.y - v1.y;
        return Mathf.Sqrt(x * x + y * y);
    }

    public static bool JudgeThroughForest(Vector2 v1, Vector2 v2, WorldUnit start, WorldUnit end)
    {
        float min = float.MaxValue;
        float max = float.MinValue;

        // NaN or out-of-range chord points, as produced when the route line misses the circle,
        // mean no crossing.
        if (float.IsNaN(v1.x) || float.IsNaN(v1.y) || float.IsNaN(v2.x) || float.IsNaN(v2.y) ||
            v1.x < -1e08f || v1.x > 1e08f || v1.y < -1e08f || v1.y > 1e08f ||
            v2.x < -1e08f || v2.x > 1e08f || v2.y < -1e08f || v2.y > 1e08f)
        {
            return false;
        }

        float x = end.x - start.x;
        float y = end.y - start.y;

        float x1 = v2.x - v1.x;
        float y1 = v2.y - v1.y;

        // Compares the axis-aligned boxes of the route and of the chord; they overlap when, on
        // both axes, the gap between centres is at most the sum of the half sizes. E.g. route
        // (0,0)-(100,0) and chord (50,-10)-(50,10) share centre (50,0) and overlap, while a chord
        // centred at (200,0) is 150 away against a sum of 50 and does not.
        Vector2 ct = new Vector2(start.x + (x / 2), start.y + (y / 2));
        Vector2 center = new Vector2(v1.x + (x1 / 2), v1.y + (y1 / 2));


        float totalX = Mathf.Abs(center.x - ct.x);
        float totalY = Mathf.Abs(center.y - ct.y);


        float sx = Mathf.Abs(x / 2) + Mathf.Abs(x1 / 2);
        float sy = Mathf.Abs(y / 2) + Mathf.Abs(y1 / 2);

        if ((totalX == 0 && totalY > sy) || (totalY == 0 && totalX > sx))
        {
            return false;
        }
        if (totalX > sx || totalY > sy)
        {
            return false;
        }
        return true;
    }


    /// <summary>
    /// States 1, 2, 3 and 6 rebuild the army, then the line; the line is drawn even when the army's
    /// resource failed to load.
    /// </summary>
    private void RunState1(PBMarchInfo march)
    {
        ArmAnimationMove(march);
        LineAnimation(march);
    }

    private void RunState2(PBMarchInfo march)
    {
        ArmAnimationMove(march);
        LineAnimation(march);
    }

    private void RunState3(PBMarchInfo march)
    {
        ArmAnimationMove(march);
        LineAnimation(march);
    }

    /// <summary>
    /// States 4, 5 and 7 stop the march and states 8, 9 and 12 hide it; both groups end in
    /// UnDisplay.
    /// </summary>
    private void RunState4(PBMarchInfo march)
    {
        WolrdMarchStop();
    }

    private void RunState5(PBMarchInfo march)
    {
        WolrdMarchStop();
    }

    private void RunState6(PBMarchInfo march)
    {
        ArmAnimationMove(march);
        LineAnimation(march);
    }

    private void RunState7(PBMarchInfo march)
    {
        WolrdMarchStop();
    }

    private void RunState8(PBMarchInfo march)
    {
        UnDisplay();
    }

    private void RunState9(PBMarchInfo march)
    {
        UnDisplay();
    }

    private void RunState12(PBMarchInfo march)
    {
        UnDisplay();
    }

    public void WorldMarchExecute(GameObject lineparent, GameObject animationparent, PBMarchInfo march)
    {
        // Parents and march are stored before the dispatch because the drawing methods and
        // position properties read these fields.
        LineParent = lineparent;
        AnimationParent = animationparent;

        marchType = march.marchType;
        marchState = march.state;
        myMarch = march;

        //军队状态 
        //正常行军=1,侦查=2,扎营=3,撤退=4,驻扎=5,返回=6,
        //空闲=7,被消灭=8,死亡=9,采集完回城=10,移民城池=11,10秒倒计时=12,待出发=13

        switch (march.state)
        {
            // Unlisted states, such as 10, 11 and 13, only update the stored fields and leave
            // existing objects as they are.
            case 1:
                RunState1(march);
                break;
            case 2:
                RunState2(march);
                break;
            case 3:
                RunState3(march);
                break;
            case 4:
                RunState4(march);
                break;
            case 5:
                RunState5(march);
                break;
            case 6:
                RunState6(march);
                break;
            case 7:
                RunState7(march);
                break;
            case 8:
                RunState8(march);
                break;
            case 9:
                RunState9(march);
                break;
            case 12:
                RunState12(march);
                break;
        }
    }

    /// <summary>
    /// Forwards to the item; has no effect without an army object.
    /// </summary>
    public void PlayBattleAnimation()
    {
        if (moveArmAnimation != null)
        {
            moveArmAnimation.GetComponent<WorldMarchItem>().SetBattleAnimation();
        }
    }

    /// <summary>
    /// 战斗时，不提前显示军队动画和线路
    /// </summary>
    private void UnDisplay()
    {
        // Both objects are destroyed and their fields cleared, so the next moving state creates
        // them again rather than reactivating them.
        if (moveLineAnimation != null)
        {
            GameObject.Destroy(moveLineAnimation);
            moveLineAnimation = null;
        }
        if (moveArmAnimation != null)
        {
            GameObject.Destroy(moveArmAnimation);
            moveArmAnimation = null;
        }
    }

    /// <summary>
    /// Same effect as UnDisplay.
    /// </summary>
    public void WolrdMarchStop()
    {
        UnDisplay();
    }
}
