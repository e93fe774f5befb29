public enum ECAR_EFFECT_TYPE
{
}
