public enum EANIM_BOX_TYPE
{
}
