public enum EDIT_TYPE
{
}
