/*
 * Renames the PrintSettings flag column from EnableHealthCheck to EnablePrintersHealthCheck in Up,
 * and back in Down.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using EldeRex.Persistence;

namespace EldeRex.Persistence.Migrations
{
    public partial class updatePrintSettingEnablePrintersHealthCheck : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Renaming in place keeps each row's stored flag value, whereas dropping and re-adding
            // the column would reset it.
            migrationBuilder.RenameColumn(
                name: "EnableHealthCheck",
                table: "PrintSettings",
                newName: "EnablePrintersHealthCheck");


        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down is the exact inverse of Up, so applying and then reverting leaves the column
            // unchanged.
            migrationBuilder.RenameColumn(
                name: "EnablePrintersHealthCheck",
                table: "PrintSettings",
                newName: "EnableHealthCheck"
            );
        }
    }
}
