public enum EAnimCameraParam
{
}
