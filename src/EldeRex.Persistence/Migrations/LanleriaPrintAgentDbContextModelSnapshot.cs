/*
 * Records the last-applied shape of the print agent's database model: nine tables, their columns
 * with SQLite storage types, keys, indexes, and the foreign keys linking templates to secondary
 * printers and printer categories. When a new migration is added, EF Core tooling compares the
 * current model with this snapshot, and the difference becomes that migration's schema changes.
 * BuildModel works in three passes: it declares every entity with its properties and key, then
 * adds the two cascading relationships, then names the collection navigations on the parent side.
 * If this is edited without a matching migration, the next migration is diffed against a model the
 * database never had.
 */
using EldeRex.Persistence;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace EldeRex.Persistence.Migrations
{
    /// <summary>
    /// The attribute binds the snapshot to LanleriaPrintAgentDbContext, so migration commands that
    /// target that context read and rewrite this class.
    /// </summary>
    [DbContext(typeof(LanleriaPrintAgentDbContext))]
    internal class LanleriaPrintAgentDbContextModelSnapshot : ModelSnapshot
    {
        /// <summary>
        /// Describes the whole schema on the supplied builder in one pass; nothing here touches the
        /// database itself.
        /// </summary>
        protected override void BuildModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // Warnings 612 and 618, which flag obsolete members, are silenced above so the
            // model-building calls compile without noise; this annotation records the EF Core
            // version the snapshot was written with.
            modelBuilder.HasAnnotation("ProductVersion", "8.0.19");

            // Entities are named by full type-name strings rather than generic types, so the
            // snapshot does not bind to the entity classes as they currently stand. Branch has
            // four required text columns, which become NOT NULL, so saving a Branch with any of
            // them null fails at SaveChanges.
            modelBuilder.Entity("EldeRex.Domain.Entities.Branch", b =>
                {
                    // Every table uses an int Id key generated on add: a new row saved with Id 0
                    // receives the value SQLite assigns, and EF writes that value back into the
                    // entity after SaveChanges.
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Address")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("EncryptedBranchId")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("Phone")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("Branches");
                });

            // BranchTemplate is the widest table. Label strings without IsRequired stay nullable
            // TEXT, while the bool switches map to INTEGER holding 0 or 1, since SQLite has no
            // boolean type.
            modelBuilder.Entity("EldeRex.Domain.Entities.BranchTemplate", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("CashLabel")
                        .HasColumnType("TEXT");

                    b.Property<string>("ChangeLabel")
                        .HasColumnType("TEXT");

                    // CompanyBranchId is a plain integer column with no relationship to Branches,
                    // so the database does not check that the referenced branch exists.
                    b.Property<int>("CompanyBranchId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("CustomerLabel")
                        .HasColumnType("TEXT");

                    b.Property<string>("DeliveryChargeLabel")
                        .HasColumnType("TEXT");

                    b.Property<string>("DriverLabel")
                        .HasColumnType("TEXT");

                    b.Property<string>("FooterLabel")
                        .HasColumnType("TEXT");

                    b.Property<string>("HeaderLabel")
                        .HasColumnType("TEXT");

                    b.Property<string>("InvoiceNumberLabel")
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsNotCachedButOtherTemplatesCached")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ItemLabel")
                        .HasColumnType("TEXT");

                    b.Property<string>("KNetLabel")
                        .HasColumnType("TEXT");

                    b.Property<string>("MasterCardLabel")
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("OrderNoteLabel")
                        .HasColumnType("TEXT");

                    b.Property<string>("PriceLabel")
                        .HasColumnType("TEXT");

                    b.Property<bool>("PrintLarger")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("PrintOnlyNewItems")
                        .HasColumnType("INTEGER");

                    // PrinterDriverType and TemplateType are stored as plain integers with no
                    // range constraint, so the database accepts any int value here.
                    b.Property<int>("PrinterDriverType")
                        .HasColumnType("INTEGER");

                    b.Property<string>("QuantityLabel")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServedByLabel")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServiceLabel")
                        .HasColumnType("TEXT");

                    b.Property<bool>("ShowBreakdown")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("ShowDeliveryAddress")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("ShowDeliveryCharge")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("ShowDriver")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("ShowFooter")
                        .HasColumnType("INTEGER");

                    // ShowHeader is the only nullable switch in this table (bool?), so a row can
                    // hold NULL rather than true or false, and code reading it must handle the
                    // missing value.
                    b.Property<bool?>("ShowHeader")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("ShowLogo")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("ShowModifiedItems")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("ShowModifiersItemsAndNotes")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("ShowOrderNote")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("ShowPrice")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("ShowQRCode")
                        .HasColumnType("INTEGER");

                    b.Property<string>("SubTotalLabel")
                        .HasColumnType("TEXT");

                    b.Property<string>("TableNameLabel")
                        .HasColumnType("TEXT");

                    b.Property<string>("TaxLabel")
                        .HasColumnType("TEXT");

                    b.Property<int>("TemplateType")
                        .HasColumnType("INTEGER");

                    b.Property<string>("TitleLabel")
                        .HasColumnType("TEXT");

                    b.Property<string>("ToPayLabel")
                        .HasColumnType("TEXT");

                    b.Property<string>("VisaLabel")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("BranchTemplates");
                });

            // PhysicalSecondaryPrinter stands alone: BranchSecondaryPrinterId and
            // PhysicalSecondaryPrinterId are ordinary integers with no declared foreign key or
            // index. As a result, mismatched ids are not rejected, and lookups on these columns
            // scan the table.
            modelBuilder.Entity("EldeRex.Domain.Entities.PhysicalSecondaryPrinter", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int>("BranchSecondaryPrinterId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("DeviceId")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("PhysicalPrinterName")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<int>("PhysicalSecondaryPrinterId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("PhysicalSecondaryPrinters");
                });

            // PrintSetting holds print and logging values in a table with no relationships;
            // nothing in the model limits it to a single row.
            modelBuilder.Entity("EldeRex.Domain.Entities.PrintSetting", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<bool>("AutoStartWithWindows")
                        .HasColumnType("INTEGER");

                    b.Property<string>("BoldFontName")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    // Font sizes are float properties stored as SQLite REAL, so fractional sizes
                    // such as 10.5 round-trip unchanged.
                    b.Property<float>("BoldFontSize")
                        .HasColumnType("REAL");

                    b.Property<string>("CurrencyAr")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("CurrencyEn")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<bool>("EnablePrintersHealthCheck")
                        .HasColumnType("INTEGER");

                    // HealthCheckInterval, MonitoringInterval and PrinterHealthCheckInterval are
                    // separate columns, and the model gives none of them a unit or range, so zero
                    // or negative values are stored as given.
                    b.Property<int>("HealthCheckInterval")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ImageHeight")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ImageWidth")
                        .HasColumnType("INTEGER");

                    b.Property<string>("LogPath")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("LogoPath")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<int>("MinimumLogLevel")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MoneyDecimals")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MonitoringInterval")
                        .HasColumnType("INTEGER");

                    b.Property<string>("NormalFontName")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<float>("NormalFontSize")
                        .HasColumnType("REAL");

                    b.Property<int>("PrinterHealthCheckInterval")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ReceiptHeight")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ReceiptWidth")
                        .HasColumnType("INTEGER");

                    b.Property<int>("SectionSpacingY")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("PrintSettings");
                });

            // Each TemplatePrinterCategory row belongs to a TemplateSecondaryPrinter through
            // TemplateSecondaryPrinterId, while CompanyCategoryId is an unconstrained integer.
            modelBuilder.Entity("EldeRex.Domain.Entities.TemplatePrinterCategory", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int>("CompanyCategoryId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("TemplateSecondaryPrinterId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    // This index on the foreign-key column lets lookups of a printer's categories,
                    // and cascading deletes into this table, avoid scanning every row.
                    b.HasIndex("TemplateSecondaryPrinterId");

                    b.ToTable("TemplatePrinterCategories");
                });

            // TemplateSecondaryPrinter links a BranchTemplate to a secondary printer. Only
            // BranchTemplateId is a foreign key; BranchSecondaryPrinterId and SystemModuleId are
            // plain integers.
            modelBuilder.Entity("EldeRex.Domain.Entities.TemplateSecondaryPrinter", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int>("BranchSecondaryPrinterId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("BranchTemplateId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("SystemModuleId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    // This index backs the BranchTemplateId foreign key and is used both when
                    // loading a template's printers and when a template's deletion cascades.
                    b.HasIndex("BranchTemplateId");

                    b.ToTable("TemplateSecondaryPrinters");
                });

            // Tenant stores required identifying and connection text plus two feature flags; Logo
            // and TenantLogoPath are its only nullable columns.
            modelBuilder.Entity("EldeRex.Domain.Entities.Tenant", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<bool>("AllowMultipleCashDrawers")
                        .HasColumnType("INTEGER");

                    b.Property<string>("BranchCode")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("EncryptedCompanyId")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("EncryptedLanleriaConnectionString")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("EncryptedFirstHostIP")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("Logo")
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<bool>("ShowAlertInNewOrder")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StaticAssetsFolderName")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("TenantKey")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("TenantLogoPath")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("Tenants");
                });

            // TenantDevice has no index on DeviceId, so several rows may share the same DeviceId.
            // DeviceConfigJson is nullable TEXT, and its content is not validated at this level.
            modelBuilder.Entity("EldeRex.Domain.Entities.TenantDevice", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("DeviceConfigJson")
                        .HasColumnType("TEXT");

                    b.Property<string>("DeviceId")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("DeviceName")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsActive")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("TenantDevices");
                });

            // TenantServer has one required text column besides its key.
            modelBuilder.Entity("EldeRex.Domain.Entities.TenantServer", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("EncryptedServerUrl")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // The unique index makes SQLite reject a second row with an identical
                    // EncryptedServerUrl, so SaveChanges throws a DbUpdateException when a
                    // duplicate is inserted.
                    b.HasIndex("EncryptedServerUrl")
                        .IsUnique();

                    b.ToTable("TenantServers");
                });

            // Relationships are added only after every entity has been declared. Each
            // TemplatePrinterCategory requires a parent TemplateSecondaryPrinter, and the null
            // argument means the child has no navigation back to its parent, only the foreign-key
            // value.
            modelBuilder.Entity("EldeRex.Domain.Entities.TemplatePrinterCategory", b =>
                {
                    // With cascade, deleting a TemplateSecondaryPrinter also deletes its
                    // categories. IsRequired makes the foreign key NOT NULL, so a category cannot
                    // exist without a printer.
                    b.HasOne("EldeRex.Domain.Entities.TemplateSecondaryPrinter", null)
                        .WithMany("TemplatePrinterCategories")
                        .HasForeignKey("TemplateSecondaryPrinterId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // The same pattern one level up forms a chain: deleting one BranchTemplate that has 2
            // printers, each holding 3 categories, removes 1 + 2 + 6 = 9 rows.
            modelBuilder.Entity("EldeRex.Domain.Entities.TemplateSecondaryPrinter", b =>
                {
                    b.HasOne("EldeRex.Domain.Entities.BranchTemplate", null)
                        .WithMany("TemplateSecondaryPrinters")
                        .HasForeignKey("BranchTemplateId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // The parent-side collection navigations are named last, matching the WithMany names
            // above; these are the navigations that Include calls load.
            modelBuilder.Entity("EldeRex.Domain.Entities.BranchTemplate", b =>
                {
                    b.Navigation("TemplateSecondaryPrinters");
                });

            // TemplateSecondaryPrinter exposes its categories the same way, so a template can be
            // loaded together with its printers and their categories.
            modelBuilder.Entity("EldeRex.Domain.Entities.TemplateSecondaryPrinter", b =>
                {
                    b.Navigation("TemplatePrinterCategories");
                });
#pragma warning restore 612, 618
        }
    }
}
