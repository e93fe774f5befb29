public enum ETotalAlign_V
{
}
