// Quality class of the device the game runs on, lowest first (RuntimeQualityDetector sets it).
public enum EGAME_QUALITY
{
	POOR,
	EGAME_QUALITY_LOW,
	EGAME_QUALITY_HIGH,
}
