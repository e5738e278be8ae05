/*
 * Defines the first migration, which creates five independent tables and drops them all on
 * rollback. None of the tables declares a foreign key, so columns that hold other records' ids,
 * such as BranchSecondaryPrinterId or DeviceId, are plain values the database never checks. This
 * class carries its DbContext and Migration attributes itself. Its migration id sorts before the
 * one on BranchTemplateOptionalLabels, so EF Core applies it earlier.
 */
using EldeRex.Persistence;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace EldeRex.Persistence.Migrations
{
    /// <summary>
    /// The first schema: branch, physical printers, tenant, device and server tables, as
    /// AddTemplate's target model shows them before the tenant's logo path was added.
    /// </summary>
    [DbContext(typeof(LanleriaPrintAgentDbContext))]
    [Migration("20250901000000_InitialCreate")]
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The integer Id is generated locally by SQLite and is separate from the
            // EncryptedBranchId text. All four text columns are required.
            migrationBuilder.CreateTable(
                name: "Branches",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    EncryptedBranchId = table.Column<string>(type: "TEXT", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: false),
                    Phone = table.Column<string>(type: "TEXT", nullable: false),
                    Address = table.Column<string>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Branches", x => x.Id);
                });

            // Each printer row carries two integer ids and a DeviceId string next to its own
            // generated Id. No constraint ties them to other tables, so a row may name a device
            // that has no TenantDevices row.
            migrationBuilder.CreateTable(
                name: "PhysicalSecondaryPrinters",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    PhysicalSecondaryPrinterId = table.Column<int>(type: "INTEGER", nullable: false),
                    BranchSecondaryPrinterId = table.Column<int>(type: "INTEGER", nullable: false),
                    PhysicalPrinterName = table.Column<string>(type: "TEXT", nullable: false),
                    DeviceId = table.Column<string>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_PhysicalSecondaryPrinters", x => x.Id);
                });

            // Logo is the only Tenants column allowed to be null. Every other value, including the
            // encrypted connection string and host IP, must be present whenever a tenant row is
            // written.
            migrationBuilder.CreateTable(
                name: "Tenants",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    EncryptedCompanyId = table.Column<string>(type: "TEXT", nullable: false),
                    EncryptedLanleriaConnectionString = table.Column<string>(type: "TEXT", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: false),
                    Logo = table.Column<string>(type: "TEXT", nullable: true),
                    EncryptedFirstHostIP = table.Column<string>(type: "TEXT", nullable: false),
                    StaticAssetsFolderName = table.Column<string>(type: "TEXT", nullable: false),
                    ShowAlertInNewOrder = table.Column<bool>(type: "INTEGER", nullable: false),
                    AllowMultipleCashDrawers = table.Column<bool>(type: "INTEGER", nullable: false),
                    TenantKey = table.Column<string>(type: "TEXT", nullable: false),
                    BranchCode = table.Column<string>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Tenants", x => x.Id);
                });

            // DeviceConfigJson is nullable, so a device row may exist without any configuration.
            // IsActive is a required 0 or 1 value.
            migrationBuilder.CreateTable(
                name: "TenantDevices",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    DeviceName = table.Column<string>(type: "TEXT", nullable: false),
                    DeviceId = table.Column<string>(type: "TEXT", nullable: false),
                    IsActive = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeviceConfigJson = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_TenantDevices", x => x.Id);
                });

            // TenantServers has just the generated key and one required encrypted URL column.
            migrationBuilder.CreateTable(
                name: "TenantServers",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    EncryptedServerUrl = table.Column<string>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_TenantServers", x => x.Id);
                });

            // The unique index makes an insert fail when the same EncryptedServerUrl text is
            // already stored. SQLite compares the text with its default binary collation, so
            // values that differ only in letter case count as distinct.
            migrationBuilder.CreateIndex(
                name: "IX_TenantServers_EncryptedServerUrl",
                table: "TenantServers",
                column: "EncryptedServerUrl",
                unique: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The drops run in the order the tables were created. With no foreign keys between
            // them any order works, and dropping TenantServers also removes its unique index.
            migrationBuilder.DropTable(
                name: "Branches");

            migrationBuilder.DropTable(
                name: "PhysicalSecondaryPrinters");

            migrationBuilder.DropTable(
                name: "Tenants");

            migrationBuilder.DropTable(
                name: "TenantDevices");

            migrationBuilder.DropTable(
                name: "TenantServers");
        }
    }
}
