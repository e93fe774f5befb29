public enum ETotalAlign_H
{
}
