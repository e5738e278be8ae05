/*
 * Contract for reading branch templates, either one by template id, which may be null, or all for
 * a branch as a read-only list.
 */
using EldeRex.Infrastructure.Api.Template.Dtos;

namespace EldeRex.Infrastructure.Api.Template;

public interface IBranchTemplateApi
{
	//#region Methods
	Task<BranchTemplateDto?> GetBranchTemplate(int branchTemplateId, CancellationToken cancellationToken);
	Task<IReadOnlyList<BranchTemplateDto>> GetBranchTemplates(int branchId, CancellationToken cancellationToken);

	//#endregion
}
