/*
 * Defines one migration whose Up creates the PrintSettings table and whose Down drops it again.
 * Every column except the key is required and has no default, so each insert into this table must
 * supply all seventeen values.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace EldeRex.Persistence.Migrations
{
    /// <summary>
    /// Creates PrintSettings with the column names that the later migrations rename
    /// (CurrencySymbol, EnableHealthCheck, PrinterCheckInterval) and without the columns they add.
    /// </summary>
    public partial class AddPrintSetting : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The SQLite types follow the CLR types: int and bool become INTEGER, so a bool is
            // stored as 0 or 1, float becomes REAL and string becomes TEXT. The Autoincrement
            // annotation gives Id the SQLite AUTOINCREMENT keyword, so the keys of deleted rows
            // are not handed out again.
            migrationBuilder.CreateTable(
                name: "PrintSettings",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LogoPath = table.Column<string>(type: "TEXT", nullable: false),
                    ImageWidth = table.Column<int>(type: "INTEGER", nullable: false),
                    ImageHeight = table.Column<int>(type: "INTEGER", nullable: false),
                    NormalFontName = table.Column<string>(type: "TEXT", nullable: false),
                    NormalFontSize = table.Column<float>(type: "REAL", nullable: false),
                    BoldFontName = table.Column<string>(type: "TEXT", nullable: false),
                    BoldFontSize = table.Column<float>(type: "REAL", nullable: false),
                    ReceiptWidth = table.Column<int>(type: "INTEGER", nullable: false),
                    ReceiptHeight = table.Column<int>(type: "INTEGER", nullable: false),
                    SectionSpacingY = table.Column<int>(type: "INTEGER", nullable: false),
                    MoneyDecimals = table.Column<int>(type: "INTEGER", nullable: false),
                    CurrencySymbol = table.Column<string>(type: "TEXT", nullable: false),
                    AutoStartWithWindows = table.Column<bool>(type: "INTEGER", nullable: false),
                    EnableHealthCheck = table.Column<bool>(type: "INTEGER", nullable: false),
                    HealthCheckInterval = table.Column<int>(type: "INTEGER", nullable: false),
                    PrinterCheckInterval = table.Column<int>(type: "INTEGER", nullable: false),
                    LogPath = table.Column<string>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // Id alone is the key and nothing else in the table is unique, so several
                    // settings rows can exist side by side.
                    table.PrimaryKey("PK_PrintSettings", x => x.Id);
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table removes every stored setting with it, and rolling back this
            // migration keeps no row.
            migrationBuilder.DropTable(
                name: "PrintSettings");
        }
    }
}
