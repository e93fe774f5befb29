public enum ECpPassStatus
{
}
