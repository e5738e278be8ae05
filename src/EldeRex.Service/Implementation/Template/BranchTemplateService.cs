/*
 * Stores branch templates, each holding secondary printers that in turn hold printer categories. A
 * single read loads that whole graph, while the list read loads templates only. Saving wipes all
 * three tables and inserts the given templates in one transaction.
 */
using EldeRex.Domain.Entities;
using EldeRex.Persistence;
using EldeRex.Service.Contract.Template;
using Microsoft.EntityFrameworkCore;

namespace EldeRex.Service.Implementation.Template
{
    public class BranchTemplateService : IBranchTemplateService
    {
        private readonly ILanleriaPrintAgentDbContext _context;

        public BranchTemplateService(ILanleriaPrintAgentDbContext context)
        {
            _context = context;
        }


        public async Task<BranchTemplate?> GetTemplateAsync(int id)
        {
            // AsSplitQuery issues a separate SQL query for each included collection, instead of
            // one joined result that repeats each template row for every child.
            return await _context.BranchTemplates
            .Include(s => s.TemplateSecondaryPrinters)
            .ThenInclude(s => s.TemplatePrinterCategories)
            .AsNoTracking()
            .AsSplitQuery()
            .FirstOrDefaultAsync(s => s.Id == id);
        }
        public async Task<List<BranchTemplate>> GetTemplatesAsync()
        {
            return await _context.BranchTemplates.AsNoTracking().ToListAsync();
        }
        public async Task<bool> HasTemplatesAsync()
        {
            return await _context.BranchTemplates.AsNoTracking().AnyAsync();
        }
        public async Task<List<BranchTemplate>> CreateUpdateTemplatesAsync(List<BranchTemplate> templates)
        {
            // Detaches everything this context tracks, so entities loaded earlier cannot clash
            // with keys in the incoming graph.
            _context.ChangeTracker.Clear();

            await using var transaction = await _context.Database.BeginTransactionAsync();
            await _context.BranchTemplates.ExecuteDeleteAsync();
            await _context.TemplateSecondaryPrinters.ExecuteDeleteAsync();
            await _context.TemplatePrinterCategories.ExecuteDeleteAsync();
            if (templates.Count > 0)
            {
                // AddRange also adds the printers and categories reachable from each template,
                // which refills all three tables.
                await _context.BranchTemplates.AddRangeAsync(templates);
            }
            await _context.SaveChangesAsync();
            await transaction.CommitAsync();
            return templates;
        }
    }
}
