/*
 * Changes the PrintSettings table: Up renames CurrencySymbol to CurrencyEn and adds a required
 * CurrencyAr text column, and Down reverses both.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace EldeRex.Persistence.Migrations
{
    /// <inheritdoc />
    public partial class updatePrintSettingCurrencyAr : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Renaming rather than dropping keeps each row's existing currency value, now read as
            // CurrencyEn.
            migrationBuilder.RenameColumn(
                name: "CurrencySymbol",
                table: "PrintSettings",
                newName: "CurrencyEn");

            // Existing rows get an empty string, so the non-null constraint holds without a
            // backfill.
            migrationBuilder.AddColumn<string>(
                name: "CurrencyAr",
                table: "PrintSettings",
                type: "TEXT",
                nullable: false,
                defaultValue: "");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Any values stored in CurrencyAr are lost when rolling back.
            migrationBuilder.DropColumn(
                name: "CurrencyAr",
                table: "PrintSettings");

            migrationBuilder.RenameColumn(
                name: "CurrencyEn",
                table: "PrintSettings",
                newName: "CurrencySymbol");
        }
    }
}
