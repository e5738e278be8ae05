/*
 * Entity Framework Core migration that renames the PrintSettings column PrinterCheckInterval to
 * PrinterHealthCheckInterval when applied and restores the old name on rollback.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace EldeRex.Persistence.Migrations
{
    /// <inheritdoc />
    public partial class updatePrintSettingPrinterHealthCheckInterval : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Renaming, rather than dropping and adding a column, keeps the stored interval
            // values.
            migrationBuilder.RenameColumn(
                name: "PrinterCheckInterval",
                table: "PrintSettings",
                newName: "PrinterHealthCheckInterval");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Mirrors Up exactly, so reverting leaves the original schema.
            migrationBuilder.RenameColumn(
                name: "PrinterHealthCheckInterval",
                table: "PrintSettings",
                newName: "PrinterCheckInterval");
        }
    }
}
