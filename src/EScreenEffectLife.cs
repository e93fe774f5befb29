public enum EScreenEffectLife
{
}
