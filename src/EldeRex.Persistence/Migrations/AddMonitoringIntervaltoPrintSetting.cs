using EldeRex.Persistence;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace EldeRex.Persistence.Migrations
{
    [DbContext(typeof(LanleriaPrintAgentDbContext))]
    [Migration("20251130230326_Add-MonitoringInterval-to-PrintSetting")]
    public class AddMonitoringIntervaltoPrintSetting : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<int>(
                name: "MonitoringInterval",
                table: "PrintSettings",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "MonitoringInterval",
                table: "PrintSettings");
        }

        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder.HasAnnotation("ProductVersion", "8.0.19");

            modelBuilder.Entity("EldeRex.Domain.Entities.Branch", b =>
                {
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

            modelBuilder.Entity("EldeRex.Domain.Entities.TenantServer", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("EncryptedServerUrl")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("EncryptedServerUrl")
                        .IsUnique();

                    b.ToTable("TenantServers");
                });

            modelBuilder.Entity("EldeRex.Domain.Entities.TemplatePrinterCategory", b =>
                {
                    b.HasOne("EldeRex.Domain.Entities.TemplateSecondaryPrinter", null)
                        .WithMany("TemplatePrinterCategories")
                        .HasForeignKey("TemplateSecondaryPrinterId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("EldeRex.Domain.Entities.TemplateSecondaryPrinter", b =>
                {
                    b.HasOne("EldeRex.Domain.Entities.BranchTemplate", null)
                        .WithMany("TemplateSecondaryPrinters")
                        .HasForeignKey("BranchTemplateId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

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
