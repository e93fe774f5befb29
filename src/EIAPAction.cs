public enum EIAPAction
{
}
