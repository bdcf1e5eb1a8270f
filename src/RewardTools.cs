/*
 * Static helpers that turn a PBReward into display data: icon path, name, count and a
 * "name:amount" line. Types RwCoin, RwFood, RwExp, RwHonnor, RwMetal, RwOil, RwPower and RwElec
 * carry their amount in arg1, while RwGoods carries an item id in arg1 and its quantity in arg2.
 * Hero item types are always counted as one and named through GetItemName with arg2. Types not
 * listed give an empty string or 0.
 */
using System.Collections.Generic;
using net_pb;

public class RewardTools
{
    /// <summary>
    /// 得到奖励图片路径
    /// </summary>
    public static string GetRewardIconPath(PBReward reward)
    {
        // Listed currency types map to fixed texture paths and goods to the item's resource; any
        // other type falls through to string.Empty.
        switch (reward.type)
        {
            case (byte)EPBRewardType.RwCoin:
                return "Textures/CommonIcons/ANicom-jinbi";
            case (byte)EPBRewardType.RwFood:
                return "Textures/CommonIcons/TY-liangshi-da";
            case (byte)EPBRewardType.RwExp:
                return "Textures/CommonIcons/HeroXP";
            case (byte)EPBRewardType.RwGoods:
                string path = ExlField_Item.GetItemRes((int)reward.arg1);
                return path;
            case (byte)EPBRewardType.RwHonnor:
                return "Textures/AllianceIcon/LM-rongyudian";
            case (byte)EPBRewardType.RwMetal:
                return "Textures/CommonIcons/TY-tiekuang-da";
            case (byte)EPBRewardType.RwOil:
                return "Textures/Item/ICON-DJ-you";
            case (byte)EPBRewardType.RwPower:
                return "Textures/Item/ICON-DJ-shiyou";
            case (byte)EPBRewardType.RwElec:
                return "Textures/Item/ICON-DJ-dianli";
        }
        return string.Empty;
    }
    /// <summary>
    /// Dispatches on the ItemType of item row arg1: type 38 reads name and Res from the Material
    /// table and 39 from the Gem table, both by the same id. Any other type, including 0 from a
    /// missing item row, returns string.Empty with an empty name. Only the material name is
    /// translated, and Res comes back null if it is not a string, since as yields null.
    /// </summary>
    public static string GetRewardIconPathByArgs(PBReward reward,out  string name)
    {
        name = string.Empty;
        // Looks up the item row by arg1 whatever reward.type is.
        ExlRow row = ExlDataMgr.Item.GetRowById((int)reward.arg1);
        int type = 0;
        if (row != null)
        {
            type = (int)row.GetRowField(ExlField_Item.ItemType);
        }
        switch (type)
        {
            case 38:
                name = ExlDataMgr.GetTranslation(ExlDataMgr.Material.GetRowById((int)reward.arg1).GetRowField(ExlField_Material.Name).ToString());
                return ExlDataMgr.Material.GetRowById((int)reward.arg1).GetRowField(ExlField_Material.Res) as string;
            case 39:
                name = ExlDataMgr.Gem.GetRowById((int)reward.arg1).GetRowField(ExlField_EquipGem.Name).ToString();
                return ExlDataMgr.Gem.GetRowById((int)reward.arg1).GetRowField(ExlField_EquipGem.Res) as string;
        }
        return string.Empty;
    }
    /// <summary>
    /// Uses the same dispatch as GetRewardIconPathByArgs but returns only the name; the material
    /// name goes through as string before translation.
    /// </summary>
    public static string GetRewardName(PBReward reward)
    {
        // A missing item row leaves type 0, as in GetRewardIconPathByArgs.
        ExlRow row = ExlDataMgr.Item.GetRowById((int)reward.arg1);
        int type = row != null ? (int)row.GetRowField(ExlField_Item.ItemType) : 0;
        switch (type)
        {
            case 38:
                return ExlDataMgr.GetTranslation(ExlDataMgr.Material.GetRowById((int)reward.arg1).GetRowField(ExlField_Material.Name) as string);
            case 39:
                return ExlDataMgr.Gem.GetRowById((int)reward.arg1).GetRowField(ExlField_EquipGem.Name) as string;
        }
        return string.Empty;
    }

    public static long GetRewardCount(PBReward reward)
    {
        // Currency types count arg1; goods count 1 for the hero item types and arg2 otherwise, so
        // an item with arg2 of 500 counts 500 while a hero item with 500 counts 1.
        switch (reward.type)
        {
            case (byte)EPBRewardType.RwCoin:
            case (byte)EPBRewardType.RwFood:
            case (byte)EPBRewardType.RwExp:
            case (byte)EPBRewardType.RwHonnor:
            case (byte)EPBRewardType.RwMetal:
            case (byte)EPBRewardType.RwOil:
            case (byte)EPBRewardType.RwPower:
            case (byte)EPBRewardType.RwElec:
                return reward.arg1;
            case (byte)EPBRewardType.RwGoods:
                // The item type, not the reward type, picks between a fixed 1 and arg2.
                int type = ExlField_Item.GetItemType((int)reward.arg1);
                switch (type)
                {
                        //英雄这延用老方法
                    case (int)Utils.ItemType.HeroChip:
                    case (int)Utils.ItemType.HeroPiece:
                    case (int)Utils.ItemType.HeroPieceFragment:
                    case (int)Utils.ItemType.HeroConsume:
                    case (int)Utils.ItemType.HeroGift:
                    case (int)Utils.ItemType.HeroSeq:
                    case (int)Utils.ItemType.HeroTalent:
                    case (int)Utils.ItemType.HeroTeach:
                    case (int)Utils.ItemType.HeroSec:
                        return 1;

                    default:
                        return (long)reward.arg2;//道具数量
                }

        }
        return 0;
    }
    /// <summary>
    /// Gives the label alone: currency types use fixed text ids, hero goods use GetItemName with
    /// arg2, and other goods translate the item table's ItemName field.
    /// </summary>
    public static string GetRewardNameLab(PBReward reward)
    {
        switch (reward.type)
        {
            case (byte)EPBRewardType.RwCoin:
                return ExlDataMgr.GetText(1081);
            case (byte)EPBRewardType.RwFood:
                return ExlDataMgr.GetText(13);
            case (byte)EPBRewardType.RwExp:
                return ExlDataMgr.GetText(1124);
            case (byte)EPBRewardType.RwGoods:
                string str = string.Empty;
                int type = ExlField_Item.GetItemType((int)reward.arg1);
                switch (type)
                {
                    case (int)Utils.ItemType.HeroChip:
                    case (int)Utils.ItemType.HeroPiece:
                    case (int)Utils.ItemType.HeroPieceFragment:
                    case (int)Utils.ItemType.HeroConsume:
                    case (int)Utils.ItemType.HeroGift:
                    case (int)Utils.ItemType.HeroSeq:
                    case (int)Utils.ItemType.HeroTalent:
                    case (int)Utils.ItemType.HeroTeach:
                    case (int)Utils.ItemType.HeroSec:
                        // For hero items arg2 is passed to GetItemName along with the id instead
                        // of appearing as a count.
                        str = ExlField_Item.GetItemName((int)reward.arg1, reward.arg2);
                        break;
                    default:
                        str = ExlDataMgr.GetTranslation(ExlDataMgr.Item.GetField((int)reward.arg1, ExlField_Item.ItemName).ToString());
                        break;
                }
                

                return str;
            case (byte)EPBRewardType.RwHonnor:
                return ExlDataMgr.GetText(1125);
            case (byte)EPBRewardType.RwMetal:
                return ExlDataMgr.GetText(12);
            case (byte)EPBRewardType.RwOil:
                return ExlDataMgr.GetText(14);
            case (byte)EPBRewardType.RwPower:
                return ExlDataMgr.GetText(10);
            case (byte)EPBRewardType.RwElec:
                return ExlDataMgr.GetText(11);
        }
        return string.Empty;
    }

    /// <summary>
    /// Builds label, colon and amount with the same labels as GetRewardNameLab, formatting arg1, or
    /// arg2 for goods, with GameCoinUtil.ToQianFenHaoString; hero goods always end in ":1",
    /// matching GetRewardCount.
    /// </summary>
    public static string GetRewardText(PBReward reward)
    {
        switch (reward.type)
        {
            case (byte)EPBRewardType.RwCoin:
                return ExlDataMgr.GetText(1081) + ":" + GameCoinUtil.ToQianFenHaoString(reward.arg1);
            case (byte)EPBRewardType.RwFood:
                return ExlDataMgr.GetText(13) + ":" + GameCoinUtil.ToQianFenHaoString(reward.arg1);
            case (byte)EPBRewardType.RwExp:
                return ExlDataMgr.GetText(1124) + ":" + GameCoinUtil.ToQianFenHaoString(reward.arg1);
            case (byte)EPBRewardType.RwGoods:
                string name = string.Empty;
                int type = ExlField_Item.GetItemType((int)reward.arg1);
                switch (type)
                {
                    case (int)Utils.ItemType.HeroChip:
                    case (int)Utils.ItemType.HeroPiece:
                    case (int)Utils.ItemType.HeroPieceFragment:
                    case (int)Utils.ItemType.HeroConsume:
                    case (int)Utils.ItemType.HeroGift:
                    case (int)Utils.ItemType.HeroSeq:
                    case (int)Utils.ItemType.HeroTalent:
                    case (int)Utils.ItemType.HeroTeach:
                    case (int)Utils.ItemType.HeroSec:
                        name = ExlField_Item.GetItemName((int)reward.arg1, reward.arg2)+":1";
                        break;
                    default:
                        // Non-hero goods format arg2, the quantity, not arg1, the item id.
                        name = ExlDataMgr.GetTranslation(ExlDataMgr.Item.GetField((int)reward.arg1, ExlField_Item.ItemName).ToString()) + ":" + GameCoinUtil.ToQianFenHaoString(reward.arg2);
                        break;
                }


                return name;
            case (byte)EPBRewardType.RwHonnor:
                return ExlDataMgr.GetText(1125) + ":" + GameCoinUtil.ToQianFenHaoString(reward.arg1);
            case (byte)EPBRewardType.RwMetal:
                return ExlDataMgr.GetText(12) + ":" + GameCoinUtil.ToQianFenHaoString(reward.arg1);
            case (byte)EPBRewardType.RwOil:
                return ExlDataMgr.GetText(14) + ":" + GameCoinUtil.ToQianFenHaoString(reward.arg1);
            case (byte)EPBRewardType.RwPower:
                return ExlDataMgr.GetText(10) + ":" + GameCoinUtil.ToQianFenHaoString(reward.arg1);
            case (byte)EPBRewardType.RwElec:
                return ExlDataMgr.GetText(11) + ":" + GameCoinUtil.ToQianFenHaoString(reward.arg1);
        }

        return string.Empty;
    }

    /// <summary>
    /// Appends three spaces after every entry, the last included, so two rewards give "A:1   B:2
    /// "; an empty list gives string.Empty and a null list throws NullReferenceException in the
    /// foreach.
    /// </summary>
    public static string RewardInfoText(List<PBReward> rewardList)
    {
        string rewardText = string.Empty;
        foreach (PBReward reward in rewardList)
        {
            rewardText = rewardText + GetRewardText(reward) + "   ";
        }
        return rewardText;
    }
}
