public enum PhysicsLayerType
{
}
