/// <summary>
/// Each frame, while it has children, moves this object to just below DesBg.
/// </summary>
public class SetQueueListHeight : UnityEngine.MonoBehaviour
{
    public UISprite DesBg;
    private UnityEngine.Vector3 temp;
    private int height;

    // Update is called once per frame
    public void Update()
    {
        SetHeight();
    }

    private void SetHeight()
    {
        if (this.gameObject.transform.childCount == 0)
        {
            return;
        }

        if (DesBg != null)
        {
            this.gameObject.transform.position = DesBg.gameObject.transform.position;
            temp = this.gameObject.transform.localPosition;
            height = DesBg.height;

            // For example, an aligned local y of 100 and a height of 81 give y = 100 - 40 - 39 =
            // 21, because height / 2 is integer division.
            this.gameObject.transform.localPosition = new UnityEngine.Vector3(-7, temp.y - height / 2 - 39, 0);
        }
    }
}
