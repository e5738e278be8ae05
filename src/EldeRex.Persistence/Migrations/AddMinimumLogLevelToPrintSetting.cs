/*
 * Adds a non-nullable integer MinimumLogLevel column to PrintSettings when applied, and drops it
 * when the migration is reverted.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace EldeRex.Persistence.Migrations
{
    /// <inheritdoc />
    public partial class AddMinimumLogLevelToPrintSetting : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The default of 0 fills rows that already exist, since a non-nullable column cannot
            // leave them empty.
            migrationBuilder.AddColumn<int>(
                name: "MinimumLogLevel",
                table: "PrintSettings",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Reverting discards any stored MinimumLogLevel values.
            migrationBuilder.DropColumn(
                name: "MinimumLogLevel",
                table: "PrintSettings");
        }
    }
}
