public enum ESkillType
{
}
