using UnityEngine;

/// <summary>
/// Sets every listed camera's field of view from the screen shape.
/// </summary>
public class AutoCameraView : MonoBehaviour
{	
	public Camera[] MainCamera;
	
	private static AutoCameraView _Intance;	
	public static AutoCameraView Intance
	{
		get
		{
			return _Intance;
		}
    }  

    /// <summary>
    /// 设置缩放比例系数
    /// </summary>
	public float Scale = 28.57f;
		
	void Awake()
	{
		// The first instance wins; later ones never replace it.
		if(_Intance == null)
		{
			_Intance = this;
		}
	}
	
	
	// Use this for initialization
	void Start () {
		
	}
	
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
    /// <summary>
    /// 设置视野深度
    /// </summary>
	public void AutoView()
	{
		float result=GetAutoView();
		if(MainCamera==null)
			return;
		for(int i=0;i<MainCamera.Length;i++)
		{
			MainCamera[i].fieldOfView=result;
		}
	}
	
	
	public float GetAutoView()
	{
		// Taller screens get a wider view: at 1.5 the result is 60, and at 16:9 portrait (1.778)
		// it is 60 + 0.278 * 28.57 ≈ 67.9.
		float result= 60 + ((float)Screen.height / Screen.width - 1.5f) * Scale;
        return result;
	}
}
