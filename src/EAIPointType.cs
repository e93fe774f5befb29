// The AI path starts at AI checkpoint 0.
public enum EAIPointType
{
	EAIPt_Start = 0
}
