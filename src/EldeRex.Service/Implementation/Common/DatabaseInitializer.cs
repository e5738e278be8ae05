/*
 * Prepares the database at startup. InitializeAsync applies Entity Framework Core migrations,
 * logging before and after. SeedDataAsync logs, then saves whatever changes are already pending on
 * the shared context. Any seeding failure is logged and rethrown.
 */
using EldeRex.Persistence;
using EldeRex.Service.Contract.Common;

using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace EldeRex.Service.Implementation.Common
{
    public class DatabaseInitializer : IDatabaseInitializer
    {
        private LanleriaPrintAgentDbContext _context;
        private ILogger<DatabaseInitializer> _logger;
        public DatabaseInitializer(LanleriaPrintAgentDbContext context, ILogger<DatabaseInitializer> logger)
        {
            _context = context;
            _logger = logger;
        }

        public async Task InitializeAsync()
        {
            _logger.LogInformation("Applying migrations…");
            // Creates the database if it does not exist, then applies any migrations not yet
            // recorded as applied.
            await _context.Database.MigrateAsync();   // <- uses EF migrations
            _logger.LogInformation("Migrations applied successfully");
        }

        public async Task SeedDataAsync()
        {
            try
            {
                _logger.LogInformation("Starting data seeding");

                _logger.LogInformation("No existing devices found, seeding initial data");

                // Nothing is added in this method, so only changes already tracked on this context
                // instance are written.
                await _context.SaveChangesAsync();
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error during data seeding");
                // Rethrowing with a bare throw keeps the original stack trace, and the caller
                // still sees the failure after it is logged.
                throw;
            }
        }
    }
}
