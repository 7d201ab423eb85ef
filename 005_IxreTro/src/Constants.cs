namespace IxreTro
{
    /// <summary>
    /// This type has no members beyond its empty constructor.
    /// </summary>
    public class Constants
    {
        public Constants()
        {
        }
    }
} // End of namespace
