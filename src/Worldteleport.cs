/*
 * Teleport-placement overlay: four tile quads snap to a staggered diamond grid under a draggable
 * Target, each tile is tinted green or red by whether its land cell may be entered, and the OK
 * button is enabled only when every tile passes. InitWorldteleport seeds the start cell, textures
 * and panels. Each frame, SetPosition reruns Move (grid snap plus land coordinates) and SetColor
 * (checks) when Target moves, while MoveTheWorld scrolls the map during a press. Move fills land,
 * Leftland, Rightland and Upland, which SetColor reads; SetColor2 also sets isinAbyss, which
 * ClickTeleport2 reads. Confirming sends land, the Down tile's cell, and destroys the overlay.
 */
using System;
using UnityEngine;

public class Worldteleport : MonoBehaviour
{
    /// <summary>
    /// Last instance to run Awake; there is no guard against several instances.
    /// </summary>
    public static Worldteleport Instance;
    public GameObject Left;
    public GameObject Right;
    public GameObject Up;
    public GameObject Down;
    public GameObject MainCity;
    public GameObject Target;
    public UIButton OkBtn;
    public GameObject TransObj;
    public UILabel TransOwnTitle;
    public UILabel TransOwnNum;
    public GameObject BuyUseObj;
    public UITexture OKItem;
    public UILabel BuyUseTitleLab;
    public UILabel BuyUseItemNum;
    public UISprite OkGold;

    /// <summary>
    /// Item id looked up in the player's inventory and in the item table for its gold cost.
    /// </summary>
    private const int TeleportPro_Item = 34;

    private Material TeleportMat;
    private Texture TeleportTx2d;
    private Camera WorldCamera;
    private WorldUnit unit = new WorldUnit();
    private bool Canmove = false;
    /// <summary>
    /// Half the horizontal and vertical tile spacing in pixels; neighbouring tile centres sit one
    /// of these apart along each axis.
    /// </summary>
    private int xdistance = 128;
    private int ydistance = 64;

    private WorldUnit land = new WorldUnit();
    private WorldUnit Upland = new WorldUnit();
    private WorldUnit Leftland = new WorldUnit();
    private WorldUnit Rightland = new WorldUnit();

    /// <summary>
    /// Tile tints take the 0.5 alpha; Yellow is not used in this class.
    /// </summary>
    private Color Green = new Color(10f / 255f, 145f / 255f, 163f / 255f, 0.5f);
    private Color Red = new Color(158f / 255f, 27f / 255f, 27f / 255f, 0.5f);
    private Color Yellow = new Color(255f / 255f, 163f / 255f, 0f / 255f,1f);
    private int GoldCost;

    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        if (WorldCamera == null)
        {
            // Requires this object to sit at least four levels below an ancestor that contains a
            // camera named "Camera"; otherwise WorldCamera stays null and MoveTheWorld throws when
            // pressed.
            Camera[] obj = gameObject.transform.parent.parent.parent.parent.gameObject.GetComponentsInChildren<Camera>();
            for (int i = 0; i < obj.Length; i++)
            {
                if (obj[i].gameObject.name == "Camera")
                {
                    WorldCamera = obj[i];
                    break;
                }
            }
        }


    }
    public void PressDown()
    {
        // StartMove is read every frame by MoveTheWorld until PressUP clears it.
        StartMove = true;
    }
    public void PressUP()
    {
        StartMove = false;
    }
    void OnEnable()
    {


    }
    void OnDisable()
    {


    }

    // Update is called once per frame
    void Update()
    {
        SetPosition();
        MoveTheWorld();
    }
    public void InitWorldteleport(object obj)
    {
        // The argument must be a WorldUnit; any other type makes the cast throw.
        unit = (WorldUnit)obj;
        ResetLand();
        WorldUnit pixel = World.TransformLandToPixel(unit.x, unit.y);

        SetTexture(Left);
        SetTexture(Right);
        SetTexture(Up);
        SetTexture(Down);
        int citylevel = Game.CityMgr.BuildLevel(BuildingType.CVBase);
        string res = ExlField_WorldBuilding.GetBuildingResByTypeAndLevel(5, citylevel);
        SetTexture(MainCity, res);

        // TeleportTx2d holds the city texture here because SetTexture just loaded it, so the quad
        // is scaled to the texture's pixel size divided by 10.
        MainCity.transform.localScale = new Vector3(TeleportTx2d.width / 10f, 1, TeleportTx2d.height / 10f);


        // Z of -300 keeps the overlay in front of the map along the view axis.
        gameObject.transform.localPosition = new Vector3(pixel.x, pixel.y, -300);

        // Seeding the cached position and running Move and SetColor once means SetPosition skips
        // work until Target actually moves.
        PositionX = Target.transform.localPosition.x;
        PositionY = Target.transform.localPosition.y;
        Move();
        SetColor();

        // This overload only picks the owned-item or buy panel; SetColor has already set the
        // enabled state.
        SetOkBtn();
    }

    void SetOkBtn()
    {
        int num_have = 0;
        foreach (var item in Game.ItemsMgr.ItemAllList)
        {
            if (item.item_id == TeleportPro_Item)
            {
                num_have = item.num;
                break;
            }
        }
        // With no item, the buy panel shows the gold price from the item table, and ClickTeleport
        // checks gold against GoldCost.
        if (num_have == 0)
        {
            TransObj.SetActive(false);
            BuyUseObj.SetActive(true);

            ExlRow RadarTypeRow = ExlDataMgr.Item.GetRowById(TeleportPro_Item);
            if (RadarTypeRow != null)
            {
                GoldCost = (int)RadarTypeRow.GetRowField(ExlField_Item.Cost);
                BuyUseItemNum.text = GameCoinUtil.ToQianFenHaoString(GoldCost);
            }
            BuyUseTitleLab.text = ExlDataMgr.GetText(201);

        }
        else
        {
            TransObj.SetActive(true);
            BuyUseObj.SetActive(false);
            TransOwnNum.text = ExlDataMgr.GetText(1312) + num_have;
            TransOwnTitle.text = ExlDataMgr.GetText(3906);
        }
    }
    /// <summary>
    /// Derives the three neighbour cells from unit: Left and Right are one row up, Up is two rows
    /// up. On even rows Left moves one column left, and on odd rows Right moves one column right,
    /// since rows are staggered. Example: unit (10,20) gives Left (9,19), Right (10,19), Up
    /// (10,18).
    /// </summary>
    void ResetLand()
    {
        land.x = unit.x;
        land.y = unit.y;

        Leftland.x = unit.x;
        Leftland.y = unit.y;

        Rightland.x = unit.x;
        Rightland.y = unit.y;

        Upland.x = unit.x;
        Upland.y = unit.y;

        Leftland.y = Leftland.y - 1;
        Rightland.y = Rightland.y - 1;
        Upland.y = Upland.y - 2;
        if (land.y % 2 == 0)
        {
            Leftland.x = Leftland.x - 1;
        }
        else
        {
            Rightland.x = Rightland.x + 1;
        }
    }
    public void SetTexture(GameObject obj, string res = "Textures/WroldLand/BaseLand/SJ-qiancheng")
    {
        TeleportMat = obj.GetComponent<MeshRenderer>().material;
        TeleportTx2d = GameAssetCache.LoadTexture(res, true, true, true);
        TeleportMat.mainTexture = TeleportTx2d;
    }

    int MoveX;
    int MoveY;
    float PositionX;
    float PositionY;
    bool isinAbyss = false;
    private bool HaveItem = false;
    void SetPosition()
    {
        // Exact float comparison; any movement at all triggers a full recompute.
        if (Target.transform.localPosition.x == PositionX && Target.transform.localPosition.y == PositionY)
        {
            return;
        }
        PositionX = Target.transform.localPosition.x;
        PositionY = Target.transform.localPosition.y;
        Move();
        SetColor();


    }
    bool StartMove = false;
    void MoveTheWorld()
    {
        if (StartMove)
        {
            // Viewport coordinates run 0 to 1, so subtracting 0.5 gives the Target's offset from
            // screen centre.
            Vector3 hitPoint = WorldCamera.WorldToViewportPoint(Target.transform.position);
            moveworldX = hitPoint.x - 0.5f;
            moveworldY = hitPoint.y - 0.5f;
            // The map scrolls only outside a 0.2 viewport radius. Example: Target at (0.8, 0.5)
            // gives an offset of (0.3, 0), length 0.3, which scrolls x by 0.3 × 40 = 12.
            if (Mathf.Sqrt(moveworldX * moveworldX + moveworldY * moveworldY) > 0.2)
            {
                // Offsets the scroll by the negated local position of the grandparent, whose
                // position is taken to track the map scroll.
                World.Instance.GotoPixelPosition(moveworldX * MoveSpeed - gameObject.transform.parent.parent.localPosition.x, moveworldY * MoveSpeed - gameObject.transform.parent.parent.localPosition.y, false, false, false, false, 0.3f);
                Vector3 worldPos = WorldCamera.ViewportToWorldPoint(hitPoint);
                // Puts Target back at the same viewport point after the scroll, so it stays under
                // the pointer while the map slides; z is then fixed at -10.
                Target.transform.position = worldPos;
                Target.transform.localPosition = new Vector3(Target.transform.localPosition.x, Target.transform.localPosition.y, -10);
            }
        }

    }
    float XX;
    float YY;

    float moveworldX;
    float moveworldY;
    float MoveSpeed = 40f;
    int Sum;
    int Cut;
    public void Move()
    {
        // Converts the Target's pixel position to diamond-grid coordinates by rounding along both
        // diagonals. MoveX and MoveY are then the sum and difference of the two rounded values, so
        // they always share parity. Example: (300, 50) gives XX 1.17 and YY 0.39, Sum 2, Cut 1, so
        // MoveX 3 and MoveY 1.
        XX = PositionX / (xdistance * 2);
        YY = PositionY / (ydistance * 2);
        Sum = Mathf.RoundToInt(XX + YY);
        Cut = Mathf.RoundToInt(XX - YY);
        MoveX = Sum + Cut;
        MoveY = Sum - Cut;
        // With MoveX 3 and MoveY 1 the centre is (384, 64); Left is (256, 64), Right (512, 64), Up
        // (384, 128) and Down (384, 0).
        Left.transform.localPosition = new Vector3(MoveX * xdistance - xdistance, MoveY * ydistance, 0);
        Right.transform.localPosition = new Vector3(MoveX * xdistance + xdistance, MoveY * ydistance, 0);
        Up.transform.localPosition = new Vector3(MoveX * xdistance, MoveY * ydistance + ydistance, 0);
        Down.transform.localPosition = new Vector3(MoveX * xdistance, MoveY * ydistance - ydistance, 0);

        // Starts from the neighbours of the initial cell, then shifts every cell by the grid step.
        ResetLand();

        // Each pixel row up is one land row lower in y, because land y grows downward.
        Upland.y -= MoveY;
        Leftland.y -= MoveY;
        Rightland.y -= MoveY;

        land.y -= MoveY;

        // Integer division truncates toward zero, so the leftover half column of an odd MoveX is
        // applied below by row parity.
        Upland.x += MoveX / 2;
        Leftland.x += MoveX / 2;
        Rightland.x += MoveX / 2;

        land.x += MoveX / 2;


        // Example: unit (10,20) with MoveX 3 and MoveY 1 gives land (11,19), Left (10,18), Right
        // (11,18) and Up (11,17). Because land.y 19 is odd, Left and Right each gain one, giving
        // Left (11,18) and Right (12,18).
        if (MoveX % 2 != 0)
        {
            if (MoveX > 0)
            {
                if (land.y % 2 == 0)
                {

                    Upland.x++;
                    land.x++;
                }
                else
                {
                    Leftland.x++;
                    Rightland.x++;
                }

            }
            else
            {
                if (land.y % 2 == 0)
                {
                    Leftland.x--;
                    Rightland.x--;
                }
                else
                {
                    land.x--;
                    Upland.x--;
                }

            }

        }
    }

    void SetColor()
    {

        // Enables first; any failing tile then disables the button, and passing tiles never
        // re-enable it, so the result is enabled only if all four pass.
        isinAbyss = false;
        SetOkBtn(true);
        // Placing on the player's current cell turns all four tiles red and skips the per-tile
        // checks.
        if (land.x == Singleton<Game>.Instance.ClientRoleInfo.point.x && land.y == Singleton<Game>.Instance.ClientRoleInfo.point.y)
        {
            Left.GetComponent<MeshRenderer>().material.SetColor("_Color", Red);
            Right.GetComponent<MeshRenderer>().material.SetColor("_Color", Red);
            Up.GetComponent<MeshRenderer>().material.SetColor("_Color", Red);
            Down.GetComponent<MeshRenderer>().material.SetColor("_Color", Red);
            SetOkBtn(false);
            return;
        }

        SetColor2(Left, Leftland);
        SetColor2(Right, Rightland);
        SetColor2(Up, Upland);
        SetColor2(Down, land);
    }
    void SetColor2(GameObject obj, WorldUnit unit)
    {
        // Land coordinates are converted to unit-grid coordinates; the valid range is x 0–1024 and
        // y 0–2048 inclusive.
        WorldUnit a = World.TransformLandToUnit(unit.x, unit.y);
        TeleportMat = obj.GetComponent<MeshRenderer>().material;

        if (a.x >= 1025 || a.y >= 2049 || a.x < 0 || a.y < 0)
        {

            TeleportMat.SetColor("_Color", Red);
            SetOkBtn(false);
            return;
        }

        WorldLandData LandData = World.Instance.GetWorldLandData(a.x, a.y);

        //海边或者靠近海边  不允许
        if (LandData != null && LandData.res == null && LandData.Data != null && LandData.Data.landType >= 12 && LandData.Data.landType <= 25)
        {
            TeleportMat.SetColor("_Color", Red);
            SetOkBtn(false);
            return;
        }


        // A cell with no res passes unless its landType is 11, 3 or 4; it still fails when
        // ContainCity reports a foreign holding next to it.
        if (LandData != null && LandData.res == null && (LandData.Data == null || (LandData.Data.landType != 11 && LandData.Data.landType != 3 && LandData.Data.landType != 4)))
        {
            if (ContainCity(a))
            {
                TeleportMat.SetColor("_Color", Red);
                SetOkBtn(false);
                return;
            }
            // landType 2 is refused while the OTHER_UNABLEIN buff is active; otherwise it passes
            // and sets isinAbyss, which changes the confirmation text.
            if (LandData.Data != null && LandData.Data.landType == 2)
            {
                if (Game.BufferMgr.IsContainsBuff(BoostsEnum.OTHER_UNABLEIN))
                {
                    TeleportMat.SetColor("_Color", Red);
                    SetOkBtn(false);
                    return;
                }
                else
                    isinAbyss = true;
            }
            TeleportMat.SetColor("_Color", Green);
            return;

        }
        // A cell with res type 5 owned by the player's own role is allowed.
        if (LandData != null && LandData.res != null && LandData.res.type == 5 && LandData.res.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
        {
            TeleportMat.SetColor("_Color", Green);
            return;
        }

        // Every other case, including missing land data, is refused.
        SetOkBtn(false);
        TeleportMat.SetColor("_Color", Red);
    }

    /// <summary>
    /// Returns true when the cell is on or past the map edge, or when any of three cells below it
    /// (y+2, and two at y+1 chosen by x and y parity) holds a res of type 5 or 101 owned by another
    /// role. Example: (5,7) checks (5,9), (3,8) and (5,8); (4,7) checks (4,9), (4,8) and (6,8).
    /// </summary>
    bool ContainCity(WorldUnit unitland)
    {

        bool isContainCity = true;
        if (unitland.x <= 0 || unitland.x >= 1024 || unitland.y <= 0 || unitland.y >= 2048)
        {
            return isContainCity;
        }
        WorldLandData freeland = null; ;

        WorldLandData freelandRight = null;
        WorldLandData freelandLeft = null;
        if (unitland.y + 2 < 2049)
        {
            freeland = World.Instance.GetWorldLandData(unitland.x, unitland.y + 2);
        }
        else
        {
            freeland = null;
            return isContainCity;
        }


        // An odd-odd cell whose x-2 is negative falls through to the right-hand pair instead of
        // returning.
        if (unitland.x % 2 == 1 && unitland.y % 2 == 1 && unitland.x - 2 >= 0 && unitland.y + 1 < 2049)
        {

            freelandLeft = World.Instance.GetWorldLandData(unitland.x - 2, unitland.y + 1);
            freelandRight = World.Instance.GetWorldLandData(unitland.x, unitland.y + 1);
        }
        else if (unitland.x + 2 < 1025 && unitland.y + 1 < 2049)
        {

            freelandLeft = World.Instance.GetWorldLandData(unitland.x, unitland.y + 1);
            freelandRight = World.Instance.GetWorldLandData(unitland.x + 2, unitland.y + 1);
        }
        else
        {
            freelandLeft = null;
            freelandRight = null;
            return isContainCity;
        }

        if (freeland != null && freeland.res != null)
        {
            if (freeland.res.type == 5 || freeland.res.type == 101)
            {
                if (freeland.res.roleId != Singleton<Game>.Instance.ClientRoleInfo.role_id)
                {
                    isContainCity = true;

                    return isContainCity;
                }
            }
        }
        if (freelandLeft != null && freelandLeft.res != null)
        {
            if (freelandLeft.res.type == 5 || freelandLeft.res.type == 101)
            {
                if (freelandLeft.res.roleId != Singleton<Game>.Instance.ClientRoleInfo.role_id)
                {
                    isContainCity = true;

                    return isContainCity;
                }



            }
        }
        if (freelandRight != null && freelandRight.res != null)
        {
            if (freelandRight.res.type == 5 || freelandRight.res.type == 101)
            {
                if (freelandRight.res.roleId != Singleton<Game>.Instance.ClientRoleInfo.role_id)
                {
                    isContainCity = true;

                    return isContainCity;
                }


            }
        }
        // Reached only after all three looked-up cells pass; null data or null res counts as free.
        isContainCity = false;
        return isContainCity;

    }
    /// <summary>
    /// Only the enabled flag and the tints change; the visible panel is set by the other overload.
    /// </summary>
    public void SetOkBtn(bool temp)
    {
        if (temp)
        {
            OkBtn.isEnabled = true;
            OKItem.color = Color.white;
            BuyUseItemNum.color = Color.white;
            OkGold.color = Color.white;
            BuyUseTitleLab.color = Color.white;
            TransOwnTitle.color = Color.white;
           
        }
        else
        {
            OkBtn.isEnabled = false;
            OKItem.color = Color.black;
            BuyUseItemNum.color = Color.gray;
            OkGold.color = Color.black;
            BuyUseTitleLab.color = Color.gray;
            TransOwnTitle.color = Color.gray;
        }
    }

    public void ClickTeleport()
    {
        if (BuyUseObj.activeSelf)
        {
            // A failed gold check pushes a message and stops before any dialog.
            if (GoldCost > Singleton<Game>.Instance.ClientRoleInfo.gold)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-10100, false);
                return;
            }
            // When RoleData[209] is nonzero, the gold price is confirmed first; the ok callback
            // then continues to ClickTeleport2.
            if (Singleton<Game>.Instance.RoleData[209] != 0)
            {
                string str = String.Format(ExlDataMgr.GetText(222), GameCoinUtil.ToQianFenHaoString(GoldCost));
                MessageCase mc = new MessageCase();
                mc.Show(str, WorldUIMain.Instance.CenterCityUI, ClickTeleport2, null);
            }
            else
                ClickTeleport2(null);

            return;
        }
        else
        {
            ClickTeleport2(null);
        }
      
    }
    public void ClickTeleport2(object obj)
    {
        // Both branches show a confirmation that calls TeleportOK; only the text differs for
        // landType 2 cells.
        if (isinAbyss)
        {

            MessageCase mc = new MessageCase();
            mc.Show(ExlDataMgr.GetText(182), WorldUIMain.Instance.CenterCityUI, TeleportOK, null);
        }
        else
        {
            MessageCase mc = new MessageCase();
            mc.Show(ExlDataMgr.GetText(3907), WorldUIMain.Instance.CenterCityUI, TeleportOK, null);
        }
    }
    private void TeleportOK(System.Object data)
    {

        // The dialog's data is ignored; land is read when OK is pressed, so it reflects the
        // Target's position at that moment.
        ConfirmTeleport(land);
    }
    private void ConfirmTeleport(System.Object data)
    {
        WorldUnit a = (WorldUnit)data;
        // The cell from the march list manager is sent alongside the destination as the request's
        // second pair of coordinates.
        WorldUnit target = Game.MyMarchListMgr.getResBackUnit();
        GameSendMsg.C2STeleport(a.x, a.y, target.x, target.y);
        Close();

    }
    public void Close()
    {
        // Destroying the object ends the overlay, so a new one must be created and initialised for
        // another teleport.
        GameObject.Destroy(this.gameObject);
    }





}
