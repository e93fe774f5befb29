public enum EActvActionType
{
}
