/*
 * Shows a level number over a backing plate on a world city. SetNum activates both, writes the
 * level, colours it orange for pirates or light blue otherwise, and sets the plate's texture.
 */
using UnityEngine;

public class WorldCityNumUI : MonoBehaviour {

    /// <summary>
    /// 等级背景图
    /// </summary>
    private const string NumTxPath = "Textures/CityNums/";
    

    public GameObject NumBack;
    public TextMesh Level;

    Color Blue = new Color(142f/255f,232f/255f,1f,1f);

    //银河海盗30级
    Color PirateColor = new Color(1, 108/255f, 0, 1f);


    /// <summary>
    /// 设置等级数字
    /// </summary>
    /// <param name="lvl">等级数字</param>
    public void SetNum(int lvl,bool isPirte = false)
    {
        Level.gameObject.SetActive(true);
        NumBack.SetActive(true);
        Level.text = lvl.ToString();
        if (isPirte)
        {
            Level.color = PirateColor;
        }
        else
        {
            Level.color = Blue;
        }

        // Reading .material gives this renderer its own material instance, so the texture change
        // affects only this plate.
        Material mat = NumBack.GetComponent<MeshRenderer>().material;
        Texture tex = Resources.Load("Textures/NewCommonIcons/SJ-mingchengdi") as Texture;
        mat.mainTexture = tex;
    }    
}
