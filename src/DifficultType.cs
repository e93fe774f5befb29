public enum DifficultType
{
}
