/// <summary>
/// Resource kinds count from 2D animation at one to UI animation at eight.
/// </summary>
public enum EResourceType
{
	E_RES_2D_ANIMATION = 1,
	E_RES_2D_SPRITE,
	E_RES_ATLAS_SPRITE,
	E_RES_TEXTURE,
	E_RES_ANIMATION,
	E_RES_PARTICLE_EFFECT,
	E_RES_PLANE_TEXTURE,
	E_RES_UI_ANIMATION
}
