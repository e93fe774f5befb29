public enum SCENE_EFFECT
{
}
