public enum ELastOperation
{
}
