/*
 * Pulses the alpha of a textured mesh: Awake caches the material, InitTx sets the texture, pulse
 * rate and lifetime, and Update fades it and destroys the object when its time runs out.
 */
using System;
using UnityEngine;

public class WorldLightEffect : MonoBehaviour {
	Material mat;
	
	private float t;
	private float param1;
	private float param2;
	
	private bool desWhenOver = true;//结束时自动销毁
	
	void Awake () 
	{
		mat = GetComponent<MeshRenderer>().material;
		t = 0;
	}

    public void InitTx(Texture Tx2d, bool desWhenOver = true, WorldLightEffectSpeed speed = WorldLightEffectSpeed.FAST)
    {
		mat.mainTexture = Tx2d;
		this.desWhenOver = desWhenOver;
		
		// FAST gives 8 and 0.25: alpha climbs to 1 by 0.125 s, falls back to 0 at 0.25 s, and the
		// object is then destroyed.
		if(speed == WorldLightEffectSpeed.FAST)
		{
			this.param1 = 8f;
			this.param2 = 0.25f;
		}
		else if(speed == WorldLightEffectSpeed.MIDDLE)
		{
			this.param1 = 4f;
			this.param2 = 0.5f;
		}
		else if(speed == WorldLightEffectSpeed.SLOW)
		{
			this.param1 = 2f;
			this.param2 = 1f;
		}
		else if(speed == WorldLightEffectSpeed.VERY_SLOW)
		{
			this.param1 = 1f;
			this.param2 = 0.5f;
		}
		else if(speed == WorldLightEffectSpeed.BLINK)
		{
			this.param1 = 2f;
			this.param2 = 3f;
		}
	}
	
	void Update () 
	{
		t += Time.deltaTime;

		float s = Mathf.PingPong( t*param1, 1);
		Color col = new Color(1, 1, 1, s);
		mat.SetColor("_Color", col);
		
		if(t >= param2 && desWhenOver)
		{
			UnityEngine.Object.Destroy(this.gameObject);
		}
	}
}
