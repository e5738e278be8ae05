namespace EldeRex.Service.Contract.Common
{
    /// <summary>
    /// Interface for database initialization services.
    /// </summary>
    public interface IDatabaseInitializer
    {
        /// <summary>
        /// Initializes the database and applies migrations.
        /// </summary>
        Task InitializeAsync();

        /// <summary>
        /// Seeds initial data into the database if required.
        /// </summary>
        Task SeedDataAsync();
    }
}
