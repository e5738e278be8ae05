/*
 * Adds three SQLite tables chained parent to child: BranchTemplates holds one row of print
 * settings per template, TemplateSecondaryPrinters rows point at a template, and
 * TemplatePrinterCategories rows point at a secondary printer. Up creates them parent first,
 * because each foreign key needs its principal table to exist already, and then indexes both
 * foreign key columns. Down drops them in the reverse order. Deleting a template cascades through
 * both child levels.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace EldeRex.Persistence.Migrations
{
    /// <inheritdoc />
    public partial class AddTemplate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Every column is NOT NULL. The text columns must therefore hold a value, even an
            // empty string. The bool columns are stored as INTEGER 0 or 1. TemplateType and
            // PrinterDriverType are plain integers. CompanyBranchId gets no foreign key constraint
            // here, so the database does not check it against any table.
            migrationBuilder.CreateTable(
                name: "BranchTemplates",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    TemplateType = table.Column<int>(type: "INTEGER", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: false),
                    TitleLabel = table.Column<string>(type: "TEXT", nullable: false),
                    CustomerLabel = table.Column<string>(type: "TEXT", nullable: false),
                    TableNameLabel = table.Column<string>(type: "TEXT", nullable: false),
                    InvoiceNumberLabel = table.Column<string>(type: "TEXT", nullable: false),
                    ShowHeader = table.Column<bool>(type: "INTEGER", nullable: false),
                    ShowLogo = table.Column<bool>(type: "INTEGER", nullable: false),
                    PrintLarger = table.Column<bool>(type: "INTEGER", nullable: false),
                    ShowBreakdown = table.Column<bool>(type: "INTEGER", nullable: false),
                    ShowOrderNote = table.Column<bool>(type: "INTEGER", nullable: false),
                    ShowPrice = table.Column<bool>(type: "INTEGER", nullable: false),
                    ShowDriver = table.Column<bool>(type: "INTEGER", nullable: false),
                    ShowDeliveryAddress = table.Column<bool>(type: "INTEGER", nullable: false),
                    ShowDeliveryCharge = table.Column<bool>(type: "INTEGER", nullable: false),
                    ShowFooter = table.Column<bool>(type: "INTEGER", nullable: false),
                    ServiceLabel = table.Column<string>(type: "TEXT", nullable: false),
                    DriverLabel = table.Column<string>(type: "TEXT", nullable: false),
                    QuantityLabel = table.Column<string>(type: "TEXT", nullable: false),
                    PriceLabel = table.Column<string>(type: "TEXT", nullable: false),
                    OrderNoteLabel = table.Column<string>(type: "TEXT", nullable: false),
                    SubTotalLabel = table.Column<string>(type: "TEXT", nullable: false),
                    ItemLabel = table.Column<string>(type: "TEXT", nullable: false),
                    DeliveryChargeLabel = table.Column<string>(type: "TEXT", nullable: false),
                    TaxLabel = table.Column<string>(type: "TEXT", nullable: false),
                    ShowQRCode = table.Column<bool>(type: "INTEGER", nullable: false),
                    FooterLabel = table.Column<string>(type: "TEXT", nullable: false),
                    ShowModifiersItemsAndNotes = table.Column<bool>(type: "INTEGER", nullable: false),
                    ToPayLabel = table.Column<string>(type: "TEXT", nullable: false),
                    CashLabel = table.Column<string>(type: "TEXT", nullable: false),
                    KNetLabel = table.Column<string>(type: "TEXT", nullable: false),
                    CompanyBranchId = table.Column<int>(type: "INTEGER", nullable: false),
                    VisaLabel = table.Column<string>(type: "TEXT", nullable: false),
                    MasterCardLabel = table.Column<string>(type: "TEXT", nullable: false),
                    HeaderLabel = table.Column<string>(type: "TEXT", nullable: false),
                    ChangeLabel = table.Column<string>(type: "TEXT", nullable: false),
                    PrinterDriverType = table.Column<int>(type: "INTEGER", nullable: false),
                    IsNotCachedButOtherTemplatesCached = table.Column<bool>(type: "INTEGER", nullable: false),
                    ServedByLabel = table.Column<string>(type: "TEXT", nullable: false),
                    ShowModifiedItems = table.Column<bool>(type: "INTEGER", nullable: false),
                    PrintOnlyNewItems = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The Autoincrement annotation on Id makes SQLite emit AUTOINCREMENT. New ids
                    // then keep rising and never reuse the id of a deleted row.
                    table.PrimaryKey("PK_BranchTemplates", x => x.Id);
                });

            // Must run after BranchTemplates is created, since its foreign key references that
            // table. BranchSecondaryPrinterId and SystemModuleId are bare integers with no
            // constraint.
            migrationBuilder.CreateTable(
                name: "TemplateSecondaryPrinters",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    BranchSecondaryPrinterId = table.Column<int>(type: "INTEGER", nullable: false),
                    BranchTemplateId = table.Column<int>(type: "INTEGER", nullable: false),
                    SystemModuleId = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Each row is identified by its own autoincrement Id. Several rows may
                    // therefore point at the same template, which makes this a one-to-many link.
                    table.PrimaryKey("PK_TemplateSecondaryPrinters", x => x.Id);
                    // Cascade means deleting a template also deletes every row here with that
                    // BranchTemplateId. Inserting a BranchTemplateId that matches no template is
                    // rejected while SQLite foreign key enforcement is on.
                    table.ForeignKey(
                        name: "FK_TemplateSecondaryPrinters_BranchTemplates_BranchTemplateId",
                        column: x => x.BranchTemplateId,
                        principalTable: "BranchTemplates",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Created last because it references TemplateSecondaryPrinters. CompanyCategoryId is
            // an unconstrained integer. One secondary printer can therefore list many category
            // ids, and the same id can appear under several printers.
            migrationBuilder.CreateTable(
                name: "TemplatePrinterCategories",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CompanyCategoryId = table.Column<int>(type: "INTEGER", nullable: false),
                    TemplateSecondaryPrinterId = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // As with the middle table, the surrogate Id allows duplicate pairs of
                    // category and printer.
                    table.PrimaryKey("PK_TemplatePrinterCategories", x => x.Id);
                    // Second cascade level. Deleting a secondary printer row, directly or through
                    // its template's cascade, removes all of its category rows. For example, a
                    // template with 2 printers holding 3 categories each loses 1 + 2 + 6 = 9 rows
                    // when it is deleted.
                    table.ForeignKey(
                        name: "FK_TemplatePrinterCategories_TemplateSecondaryPrinters_TemplateSecondaryPrinterId",
                        column: x => x.TemplateSecondaryPrinterId,
                        principalTable: "TemplateSecondaryPrinters",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // SQLite does not index foreign key columns on its own. This index lets both child
            // lookups by printer and the cascade delete find matching rows without a full table
            // scan.
            migrationBuilder.CreateIndex(
                name: "IX_TemplatePrinterCategories_TemplateSecondaryPrinterId",
                table: "TemplatePrinterCategories",
                column: "TemplateSecondaryPrinterId");

            // The same reason applies to the template-to-printer link.
            migrationBuilder.CreateIndex(
                name: "IX_TemplateSecondaryPrinters_BranchTemplateId",
                table: "TemplateSecondaryPrinters",
                column: "BranchTemplateId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The leaf table is dropped first, so that no remaining table references one that is
            // already gone.
            migrationBuilder.DropTable(
                name: "TemplatePrinterCategories");

            // The middle table can go once its category rows are removed.
            migrationBuilder.DropTable(
                name: "TemplateSecondaryPrinters");

            // The root table is dropped last. This undoes Up exactly, and all stored template data
            // is lost.
            migrationBuilder.DropTable(
                name: "BranchTemplates");
        }
    }
}
