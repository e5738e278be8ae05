/*
 * Switches twenty-two label columns and ShowHeader on BranchTemplates between nullable and NOT
 * NULL. Up and Down both delegate to SetOptional with opposite flags, so both directions touch
 * exactly the same columns.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace EldeRex.Persistence.Migrations
{
    /// <summary>
    /// Template labels and ShowHeader become optional, as the template entity allows; AddTemplate
    /// created them NOT NULL.
    /// </summary>
    public partial class BranchTemplateOptionalLabels : Migration
    {
        /// <summary>
        /// Each name must match a BranchTemplates column exactly, and the target model leaves every
        /// one of them without IsRequired.
        /// </summary>
        private static readonly string[] Labels =
        [
            "TitleLabel", "CustomerLabel", "TableNameLabel", "InvoiceNumberLabel", "ServiceLabel",
            "DriverLabel", "QuantityLabel", "PriceLabel", "OrderNoteLabel", "SubTotalLabel",
            "ItemLabel", "DeliveryChargeLabel", "TaxLabel", "FooterLabel", "ToPayLabel",
            "CashLabel", "KNetLabel", "VisaLabel", "MasterCardLabel", "HeaderLabel", "ChangeLabel",
            "ServedByLabel"
        ];

        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder) => SetOptional(migrationBuilder, true);

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder) => SetOptional(migrationBuilder, false);

        /// <summary>
        /// With optional set to true, each column goes from NOT NULL to nullable. With false, the
        /// old and new nullability swap, so Down states the exact reverse of Up.
        /// </summary>
        private static void SetOptional(MigrationBuilder migrationBuilder, bool optional)
        {
            foreach (var label in Labels)
            {
                migrationBuilder.AlterColumn<string>(
                    name: label,
                    table: "BranchTemplates",
                    type: "TEXT",
                    nullable: optional,
                    oldClrType: typeof(string),
                    oldType: "TEXT",
                    oldNullable: !optional);
            }

            // ShowHeader is altered on its own because it is a bool column stored as INTEGER, not
            // TEXT, and the target model maps it as bool?.
            migrationBuilder.AlterColumn<bool>(
                name: "ShowHeader",
                table: "BranchTemplates",
                type: "INTEGER",
                nullable: optional,
                oldClrType: typeof(bool),
                oldType: "INTEGER",
                oldNullable: !optional);
        }
    }
}
