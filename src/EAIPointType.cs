public enum EAIPointType
{
}
