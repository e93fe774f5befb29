public enum EUnityMouseBtn
{
}
