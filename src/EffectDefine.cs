public enum EffectDefine
{
}
