public enum EIT
{
}
