namespace Intuit.Spc.Foundations.Portability
{
    /// <summary>
    /// The folders that <see cref="SpcfSystem.GetCommonDirectory"/> knows.
    /// </summary>
    public enum SpcfCommonDirectoryEnum
    {
        Temporary
    }
}
