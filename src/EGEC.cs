public enum EGEC
{
}
