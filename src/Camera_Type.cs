public enum Camera_Type
{
}
