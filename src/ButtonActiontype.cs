public enum ButtonActiontype
{
}
