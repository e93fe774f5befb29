public enum EffectElementOpType
{
}
