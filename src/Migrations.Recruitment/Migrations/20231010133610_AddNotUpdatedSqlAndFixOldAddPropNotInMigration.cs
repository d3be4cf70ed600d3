/*
 * Adds five columns across three tables and removes the same five when rolled back. Up adds three
 * non-nullable bool columns that default to false and two nullable string columns on JobOffer.
 * Down drops each one, table by table.
 */
using DAL.Recruitment.ApplicationContext;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Migrations.Recruitment.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(RecruitmentContext))]
    [Migration("20231010133610_AddNotUpdatedSqlAndFixOldAddPropNotInMigration")]
    public partial class AddNotUpdatedSqlAndFixOldAddPropNotInMigration : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Non-nullable columns need a default, so rows already in the table get false.
            migrationBuilder.AddColumn<bool>("HaveOffers", "Rec_ApplyForJob", nullable: false, defaultValue: false);
            migrationBuilder.AddColumn<bool>("SendToManger", "JobApplyingStages", nullable: false, defaultValue: false);
            migrationBuilder.AddColumn<bool>("SendEmail", "JobOffer", nullable: false, defaultValue: false);
            // Nullable, so existing JobOffer rows hold null here and in EmailContent until they
            // are written.
            migrationBuilder.AddColumn<string>("EmailSubject", "JobOffer", nullable: true);
            migrationBuilder.AddColumn<string>("EmailContent", "JobOffer", nullable: true);
        }

        /// <summary>
        /// Undoes Up column by column, which discards any values saved in these five columns.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn("HaveOffers", "Rec_ApplyForJob");
            migrationBuilder.DropColumn("SendToManger", "JobApplyingStages");
            migrationBuilder.DropColumn("SendEmail", "JobOffer");
            migrationBuilder.DropColumn("EmailSubject", "JobOffer");
            migrationBuilder.DropColumn("EmailContent", "JobOffer");
        }
    }
}
