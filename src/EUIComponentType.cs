/// <summary>
/// UI component kinds count from ENone at zero up to EUILabel at four.
/// </summary>
public enum EUIComponentType
{
	ENone,
	EUISpite,
	EUITexture,
	EParticle,
	EUILabel
}
