public enum ECraftAnim
{
}
