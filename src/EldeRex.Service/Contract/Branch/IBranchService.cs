using EldeRex.Domain.Entities;

namespace EldeRex.Service.Contract.Branch
{
    /// <summary>
    /// Interface for branch service providing business logic for data manipulation.
    /// </summary>
    public interface IBranchService
    {
        /// <summary>
        /// Creates a new branch or updates an existing one.
        /// </summary>
        /// <param name="branch">The branch to create or update.</param>
        /// <returns>The updated branch instance</returns>
        Task<Domain.Entities.Branch> CreateUpdateBranchAsync(Domain.Entities.Branch branch);
        /// <summary>
        /// Retrieves the current branch configuration.
        /// </summary>
        /// <returns>The current branch configuration.</returns>
        Task<Domain.Entities.Branch> GetBranchAsync();
    }
}
