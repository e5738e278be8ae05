using EldeRex.Persistence;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace EldeRex.Persistence.Migrations
{
    [DbContext(typeof(LanleriaPrintAgentDbContext))]
    [Migration("20251122120217_Add-MinimumLogLevel-To-PrintSetting")]
    partial class AddMinimumLogLevelToPrintSetting
    {
        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // This model mirrors the schema after this migration, and EF Core compares the next
            // migration against it, so it changes only together with a new migration.
            modelBuilder.HasAnnotation("ProductVersion", "8.0.19");

            modelBuilder.Entity("EldeRex.Domain.Entities.Branch", b =>
                {
                    // Every key is an INTEGER with ValueGeneratedOnAdd, so new rows get their Id
                    // from the database; the Id from an earlier insert is not reused by EF Core's
                    // own logic.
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

            modelBuilder.Entity("EldeRex.Domain.Entities.BranchTemplate", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("CashLabel")
                        .HasColumnType("TEXT");

                    b.Property<string>("ChangeLabel")
                        .HasColumnType("TEXT");

                    // CompanyBranchId has no foreign key to Branches in this model, so nothing in
                    // the database ties a template to an existing branch row.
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

                    // Each bool is stored as an INTEGER column, holding 0 or 1 when written
                    // through EF Core.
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

                    // ShowHeader is the only nullable flag on the template, so reading code must
                    // handle null as well as true and false.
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

            modelBuilder.Entity("EldeRex.Domain.Entities.PhysicalSecondaryPrinter", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // BranchSecondaryPrinterId and PhysicalSecondaryPrinterId are plain integers
                    // with no foreign key or index here; the database does not check that they
                    // point to existing rows.
                    b.Property<int>("BranchSecondaryPrinterId")
                        .HasColumnType("INTEGER");

                    // DeviceId is a required string with no relation to TenantDevices, so this
                    // table and TenantDevices are joined only by value, without database checks.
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

                    // Font sizes map to float and are stored as REAL, so they can hold fractional
                    // sizes such as 10.5.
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

                    // HealthCheckInterval and PrinterHealthCheckInterval are separate columns; the
                    // model puts no range or unit on either, so any int, including zero or
                    // negative, can be stored.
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

                    // Stored as a plain INTEGER with no default in the model; rows that existed
                    // before this migration hold 0 from the column default.
                    b.Property<int>("MinimumLogLevel")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MoneyDecimals")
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

                    // Indexes the foreign key so that loading or cascading a printer's categories
                    // does not scan the whole table.
                    b.HasIndex("TemplateSecondaryPrinterId");

                    b.ToTable("TemplatePrinterCategories");
                });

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

                    // Indexes the foreign key that the cascade from BranchTemplate follows.
                    b.HasIndex("BranchTemplateId");

                    b.ToTable("TemplateSecondaryPrinters");
                });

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

                    // Required means NOT NULL only; an empty string still passes, and the model
                    // puts no check on the stored format.
                    b.Property<string>("EncryptedLanleriaConnectionString")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("EncryptedFirstHostIP")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    // Logo and TenantLogoPath are nullable, unlike the other text columns on
                    // Tenant, so a tenant row can be saved without either.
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

            modelBuilder.Entity("EldeRex.Domain.Entities.TenantDevice", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // DeviceConfigJson is stored as unvalidated TEXT and may be null; the database
                    // does not check that it parses as JSON.
                    b.Property<string>("DeviceConfigJson")
                        .HasColumnType("TEXT");

                    b.Property<string>("DeviceId")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("DeviceName")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    // IsActive has no default in the model, so callers set it explicitly when
                    // inserting.
                    b.Property<bool>("IsActive")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("TenantDevices");
                });

            modelBuilder.Entity("EldeRex.Domain.Entities.TenantServer", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("EncryptedServerUrl")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // The unique index makes inserting a second server with an identical encrypted
                    // URL fail; two URLs that decrypt to the same value but are stored differently
                    // are not caught by this rule.
                    b.HasIndex("EncryptedServerUrl")
                        .IsUnique();

                    b.ToTable("TenantServers");
                });

            // Deleting a TemplateSecondaryPrinter also deletes its TemplatePrinterCategories, and
            // a category cannot exist without a printer row, because the foreign key is required.
            modelBuilder.Entity("EldeRex.Domain.Entities.TemplatePrinterCategory", b =>
                {
                    b.HasOne("EldeRex.Domain.Entities.TemplateSecondaryPrinter", null)
                        .WithMany("TemplatePrinterCategories")
                        .HasForeignKey("TemplateSecondaryPrinterId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // Deleting a BranchTemplate cascades to its TemplateSecondaryPrinters and, through the
            // rule above, on to their categories, so one template delete can remove two levels of
            // rows.
            modelBuilder.Entity("EldeRex.Domain.Entities.TemplateSecondaryPrinter", b =>
                {
                    b.HasOne("EldeRex.Domain.Entities.BranchTemplate", null)
                        .WithMany("TemplateSecondaryPrinters")
                        .HasForeignKey("BranchTemplateId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // The navigation entries register the collection sides of the two cascading
            // relationships configured above; without them the snapshot would not match a model
            // that exposes those collections.
            modelBuilder.Entity("EldeRex.Domain.Entities.BranchTemplate", b =>
                {
                    b.Navigation("TemplateSecondaryPrinters");
                });

            modelBuilder.Entity("EldeRex.Domain.Entities.TemplateSecondaryPrinter", b =>
                {
                    b.Navigation("TemplatePrinterCategories");
                });
#pragma warning restore 612, 618
        }
    }
}
