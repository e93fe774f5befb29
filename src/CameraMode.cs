public enum CameraMode
{
}
