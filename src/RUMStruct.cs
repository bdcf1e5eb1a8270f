/// <summary>
/// Plain record of a key, begin time and parameter string; RUMCtrl is empty.
/// </summary>
public class RUMStruct
{
    public int key;

    public long BeginTime;

    public string Params;
}

public class RUMCtrl : UnityEngine.MonoBehaviour
{
}
