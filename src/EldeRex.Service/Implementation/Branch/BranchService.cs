/*
 * Keeps the branch data as a single row. Reads return the first row untracked, and saves either
 * insert the given branch or copy its fields onto the first stored row.
 */
using EldeRex.Domain.Entities;
using EldeRex.Persistence;
using EldeRex.Service.Contract.Branch;

using Microsoft.EntityFrameworkCore;

namespace EldeRex.Service.Implementation.Branch
{
    public class BranchService : IBranchService
    {
        private ILanleriaPrintAgentDbContext _context;
        public BranchService(ILanleriaPrintAgentDbContext context)
        {
            _context = context;
        }
        public async Task<Domain.Entities.Branch?> GetBranchAsync()
        {
            // With no ordering, this returns whichever row the database yields first, or null when
            // the table is empty.
            return await _context.Branches.AsNoTracking().FirstOrDefaultAsync();
        }

        public async Task<Domain.Entities.Branch> CreateUpdateBranchAsync(Domain.Entities.Branch branch)
        {
            // Untracked existence check only; no entity is attached here.
            if (!(await _context.Branches.AsNoTracking().AnyAsync()))
                _context.Branches.Add(branch);
            else
            {
                // Loaded tracked so the field copies below are written by SaveChangesAsync.
                var existing = await _context.Branches.FirstAsync();
                existing.EncryptedBranchId = branch.EncryptedBranchId;
                existing.Name = branch.Name;
                existing.Phone = branch.Phone;
                existing.Address = branch.Address;
                _context.Branches.Update(existing);
            }
            await _context.SaveChangesAsync();
            // Returns the argument as passed, not the stored row.
            return branch;
        }
    }
}
