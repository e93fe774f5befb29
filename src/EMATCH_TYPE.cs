public enum EMATCH_TYPE
{
}
