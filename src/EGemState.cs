public enum EGemState
{
}
