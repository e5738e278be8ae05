/*
 * Adds a nullable TEXT column, TenantLogoPath, to the Tenants table in Up and drops it in Down, so
 * the change can be applied or reverted.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace EldeRex.Persistence.Migrations
{
    /// <inheritdoc />
    public partial class TenantLogoPath : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing Tenants rows simply get NULL and need no default value.
            migrationBuilder.AddColumn<string>(
                name: "TenantLogoPath",
                table: "Tenants",
                type: "TEXT",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Reverting loses any logo paths already stored in this column.
            migrationBuilder.DropColumn(
                name: "TenantLogoPath",
                table: "Tenants");
        }
    }
}
