/// <summary>
/// Adds the login screen prefab as a child when InitLoginMain is called, and listens for the
/// server's enter-game event while enabled. On that event, when the play-animation setting is 1, it
/// reveals the description and skip labels and destroys the login screen; with any other setting
/// nothing changes.
/// </summary>
public class LoadStartMain : UnityEngine.MonoBehaviour
{
    public UILabel DesLab;
    public UILabel Skip;

    private UnityEngine.GameObject LoginMainObj;

    private void OnEnable()
    {
        Singleton<Game>.Instance.OnS2CEnterGameEvt += EnterGame;
    }

    public void InitLoginMain()
    {
        UnityEngine.GameObject loginMain = (UnityEngine.GameObject)GameAssetCache.LoadPrefab("Prefabs/LoginPrefab/LoginMain", false, true, true);
        this.LoginMainObj = NGUITools.AddChild(this.gameObject, loginMain);

        // Unreferenced assets are released after cloning, and the instance keeps its own copy.
        UnityEngine.Resources.UnloadUnusedAssets();
    }

    private void OnDisable()
    {
        Singleton<Game>.Instance.OnS2CEnterGameEvt -= this.EnterGame;
    }

    private void EnterGame()
    {
        if (GamePlayerConfig.IsPlayAnimation == 1)
        {
            DesLab.gameObject.SetActive(true);
            Skip.gameObject.SetActive(true);

            UnityEngine.Object.Destroy(this.LoginMainObj);
        }
    }
}
