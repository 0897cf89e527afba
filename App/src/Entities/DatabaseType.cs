namespace Entities
{
    public enum DatabaseType
    {
        PT4,
        HM2
    }
}
