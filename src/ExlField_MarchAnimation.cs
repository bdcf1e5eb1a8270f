/// <summary>
/// Maps the march animation table's columns to indices and picks the animation resource for a hero
/// at a heading angle. The static constructor resolves each column name once, on the first touch of
/// the class, so ExlDataMgr.MarchAnimation must be loaded before then. If it is null at that
/// moment, every index stays 0 and is never re-read. GetAnimationRes hands the search to
/// getBattleLine and reads AnimationRes from the row it returns.
/// </summary>
public class ExlField_MarchAnimation
{
    public static readonly int ID;
    public static readonly int CVLimit;
    public static readonly int FromAngle;
    public static readonly int ToAngle;
    public static readonly int Rotation;
    public static readonly int AnimationRes;
    public static readonly int ShipColor;
    public static readonly int AtlasName;
    public static readonly int SpriteName;

    static ExlField_MarchAnimation()
    {
        ExlData d = ExlDataMgr.MarchAnimation;
        if (d != null)
        {
            d.GetFieldByName("ID", out ID);
            d.GetFieldByName("CVLimit", out CVLimit);
            d.GetFieldByName("FromAngle", out FromAngle);
            d.GetFieldByName("ToAngle", out ToAngle);
            d.GetFieldByName("Rotation", out Rotation);
            d.GetFieldByName("AnimationRes", out AnimationRes);
            d.GetFieldByName("ShipColor", out ShipColor);
            d.GetFieldByName("AtlasName", out AtlasName);
            d.GetFieldByName("SpriteName", out SpriteName);
        }
    }


    /// <summary>
        /// 根据角度 ，英雄ID  获取动画资源标识
        /// </summary>
        /// <param name="angle">角度</param>
        /// <param name="HeroID"></param>
        /// <returns>动画资源标识</returns>
        public static string GetAnimationRes(float angle,int HeroID = 10001)
        {
            string result = string.Empty;
            // getBattleLine scans rows in order and returns the first one whose CVLimit equals
            // HeroID and whose FromAngle..ToAngle range holds angle; with no match, the result
            // stays string.Empty.
            ExlRow tR_Table_Row = getBattleLine(angle, HeroID);
            if (tR_Table_Row!=null)
            {
                result = tR_Table_Row.GetRowField(AnimationRes).ToString();
            }
            return result;
        }

        /// <summary>
        /// 通过角度获取对应的数据
        /// </summary>
        /// <param name="angle"></param>
        /// <returns></returns>
        public static ExlRow getBattleLine(float angle,int HeroID = 10001)
        {
            for (int i = 0; i <= ExlDataMgr.MarchAnimation.GetRowCount(); i++)
            {
                ExlRow tR_Table_Row = ExlDataMgr.MarchAnimation.GetRowByIndex(i);
                if (tR_Table_Row!=null)
                {
                    // CVLimit is compared as the hero identifier, and rows for other heroes are
                    // skipped before any angle test.
                    int tempHeroID = (int)tR_Table_Row.GetRowField(CVLimit);
                    //判断是否为当前英雄的标识
                    if (HeroID != tempHeroID)
                        continue;
                    // Both bounds are inclusive, so on a shared edge the earlier row wins: with
                    // ranges 0–90 and 90–180 for the same hero, angle 90 returns the first row.
                    if ((float)tR_Table_Row.GetRowField(FromAngle) <= angle &&
                        (float)tR_Table_Row.GetRowField(ToAngle) >= angle)
                    {
                        return tR_Table_Row;
                    }
                }
            }
            // Null when no row matches, including when HeroID has no rows at all.
            return null;
        }
    }
