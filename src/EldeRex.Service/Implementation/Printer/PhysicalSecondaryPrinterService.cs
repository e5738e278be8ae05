/*
 * Stores the machine's list of secondary printers, which can be read untracked by id, as a full
 * list or as an existence check. Saving replaces the whole table: every row is deleted and the
 * given list is inserted inside one transaction.
 */
using EldeRex.Domain.Entities;
using EldeRex.Persistence;
using EldeRex.Service.Contract.Printer;
using Microsoft.EntityFrameworkCore;

namespace EldeRex.Service.Implementation.Printer
{
    public class PhysicalSecondaryPrinterService : IPhysicalSecondaryPrinterService
    {
        private readonly ILanleriaPrintAgentDbContext _context;

        public PhysicalSecondaryPrinterService(ILanleriaPrintAgentDbContext context)
        {
            _context = context;
        }

        public async Task<PhysicalSecondaryPrinter?> GetPhysicalSecondaryPrinterAsync(int id)
        {
            return await _context.PhysicalSecondaryPrinters.AsNoTracking().FirstOrDefaultAsync(s => s.PhysicalSecondaryPrinterId == id);
        }
        public async Task<List<PhysicalSecondaryPrinter>> GetPhysicalSecondaryPrintersAsync()
        {
            return await _context.PhysicalSecondaryPrinters.AsNoTracking().ToListAsync();
        }
        public async Task<bool> HasPhysicalSecondaryPrintersAsync()
        {
            return await _context.PhysicalSecondaryPrinters.AsNoTracking().AnyAsync();
        }
        public async Task<List<PhysicalSecondaryPrinter>> CreateUpdatePhysicalSecondaryPrintersAsync(List<PhysicalSecondaryPrinter> physicalSecondaryPrinters)
        {            
            await using var transaction = await _context.Database.BeginTransactionAsync();
            // ExecuteDeleteAsync runs straight against the database and bypasses the change
            // tracker. If SaveChanges below throws, the transaction is disposed uncommitted and
            // rolled back, which restores the deleted rows.
            await _context.PhysicalSecondaryPrinters.ExecuteDeleteAsync();           
            // An empty list leaves the table empty.
            if (physicalSecondaryPrinters.Count > 0)
            {
                await _context.PhysicalSecondaryPrinters.AddRangeAsync(physicalSecondaryPrinters);
            }

            await _context.SaveChangesAsync();
            await transaction.CommitAsync();
            // Returns the same list that was passed in.
            return physicalSecondaryPrinters;
        }       
    }
}
