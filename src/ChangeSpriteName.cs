public enum ChangeSpriteName  {
        
    /// <summary>
    /// Values start at 1; 0 matches no sprite.
    /// </summary>
    Huise= 1,  //"pic_talent_lock_grey",
    Lvse = 2,  //"pic_talent_lock_edge",
    Lanse= 3,  //"pic_talent_l_1_blue",
    Zise = 4,  //"pic_talent_l_1_p",
    Chengse = 5,//"pic_talent_l_1_orange",
}
