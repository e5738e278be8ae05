namespace EldeRex.Infrastructure.Api.Printing.Dtos;

    /// <summary>
    /// Represents a branch secondary printer DTO.
    /// 
    /// This DTO includes:
    /// - Branch name
    /// - Printer details such as id, name and company id
    /// </summary>
        public sealed record BranchSecondaryPrinterDto(
            int Id,
            string BranchName,
            string Name,
            int CompanyId
        );
