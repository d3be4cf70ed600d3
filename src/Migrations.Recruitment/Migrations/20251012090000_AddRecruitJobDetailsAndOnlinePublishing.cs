/*
 * Extends the recruitment schema in several ways. It adds English and Arabic name columns to some
 * lookup tables, adds contact, submission, description, online and audit columns to existing
 * tables, creates Education and Nationality lookups, and creates one join table per job link, with
 * cascading foreign keys to the job and to the lookup. Every new key is built with the earlier
 * migration's Identity helper. Down drops the join tables before the lookups they reference, then
 * removes the added columns.
 */
namespace Migrations.Recruitment.Migrations;

using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using DAL.Recruitment.ApplicationContext;

[DbContext(typeof(RecruitmentContext))]
[Migration("20251012090000_AddRecruitJobDetailsAndOnlinePublishing")]
public partial class AddRecruitJobDetailsAndOnlinePublishing : Migration
{
    /// <summary>
    /// Each of these tables gets nullable Name and Arabic_Name columns.
    /// </summary>
    private static readonly string[] NamedTables = { "Position", "Country", "DocumentsTypes", "PersonalInterviewStages", "ForeignerUser" };
    /// <summary>
    /// Pairs each join table with the lookup it links to RecruitJob. The lookup's key column is the
    /// lookup name plus Code, for example EducationCode.
    /// </summary>
    private static readonly (string Table, string Lookup)[] JobLinks = { ("RecruitJobEducation", "Education"), ("RecruitJobNationality", "Nationality"), ("RecruitJobPosition", "Position") };

    protected override void Up(MigrationBuilder migrationBuilder)
    {
        foreach (var table in NamedTables)
        {
            migrationBuilder.AddColumn<string>("Name", table, nullable: true);
            migrationBuilder.AddColumn<string>("Arabic_Name", table, nullable: true);
        }
        migrationBuilder.AddColumn<string>("Email", "ForeignerUser", nullable: true);
        migrationBuilder.AddColumn<string>("Mobile", "RecruitEmployee", nullable: true);
        migrationBuilder.AddColumn<bool>("IsSubmitted", "Rec_ApplyForJob", nullable: false, defaultValue: false);
        // The column is not nullable, so the default of 0 fills the rows that already exist.
        migrationBuilder.AddColumn<int>("RecruitJobCode", "RecruitJobOnlineColumn", nullable: false, defaultValue: 0);
        migrationBuilder.AddColumn<string>("ColumnName", "RecruitJobOnlineColumn", nullable: true);
        migrationBuilder.AddColumn<string>("JobDescription", "RecruitJob", nullable: true);
        migrationBuilder.AddColumn<bool>("IsOnline", "RecruitJob", nullable: false, defaultValue: false);
        migrationBuilder.AddColumn<int>("Audit_CreatedBy", "RecruitJob", nullable: true);
        migrationBuilder.AddColumn<DateTime>("Audit_CreationDate", "RecruitJob", nullable: true);
        migrationBuilder.AddColumn<int>("Audit_ModifiedBy", "RecruitJob", nullable: true);
        migrationBuilder.AddColumn<DateTime>("Audit_ModificationDate", "RecruitJob", nullable: true);
        // Education and Nationality have to exist before the join tables below reference them.
        // Position was already created by the earlier migration.
        foreach (var lookup in new[] { "Education", "Nationality" })
            migrationBuilder.CreateTable(lookup,
                t => new
                {
                    Key = AddRecruitJobAndRelatedTables.Identity(t, lookup + "Code"),
                    Name = t.Column<string>(nullable: true),
                    Arabic_Name = t.Column<string>(nullable: true)
                },
                constraints: t => t.PrimaryKey("PK_" + lookup, x => x.Key));
        foreach (var (table, lookup) in JobLinks)
            migrationBuilder.CreateTable(table,
                t => new
                {
                    Key = AddRecruitJobAndRelatedTables.Identity(t, table + "Code"),
                    RecruitJobCode = t.Column<int>(nullable: false),
                    LookupCode = t.Column<int>(name: lookup + "Code", nullable: false)
                },
                constraints: t =>
                {
                    t.PrimaryKey("PK_" + table, x => x.Key);
                    t.ForeignKey("FK_" + table + "_RecruitJob", x => x.RecruitJobCode, "RecruitJob", "RecruitJobCode", onDelete: ReferentialAction.Cascade);
                    // Deleting a lookup row, like deleting a job, deletes the join rows that point
                    // at it.
                    t.ForeignKey("FK_" + table + "_" + lookup, x => x.LookupCode, lookup, lookup + "Code", onDelete: ReferentialAction.Cascade);
                });
        // Only RecruitJobPosition gets an IsEnabled flag. It is added after its table is created
        // and defaults to false.
        migrationBuilder.AddColumn<bool>("IsEnabled", "RecruitJobPosition", nullable: false, defaultValue: false);
    }

    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Join tables are dropped before Nationality and Education, because their foreign keys
        // reference those lookups.
        foreach (var (table, _) in JobLinks)
            migrationBuilder.DropTable(table);
        migrationBuilder.DropTable("Nationality");
        migrationBuilder.DropTable("Education");
        foreach (var column in new[] { "JobDescription", "IsOnline", "Audit_CreatedBy", "Audit_CreationDate", "Audit_ModifiedBy", "Audit_ModificationDate" })
            migrationBuilder.DropColumn(column, "RecruitJob");
        migrationBuilder.DropColumn("RecruitJobCode", "RecruitJobOnlineColumn");
        migrationBuilder.DropColumn("ColumnName", "RecruitJobOnlineColumn");
        migrationBuilder.DropColumn("IsSubmitted", "Rec_ApplyForJob");
        migrationBuilder.DropColumn("Mobile", "RecruitEmployee");
        migrationBuilder.DropColumn("Email", "ForeignerUser");
        // The name columns are removed last, the reverse of Up, which adds them first.
        foreach (var table in NamedTables)
        {
            migrationBuilder.DropColumn("Name", table);
            migrationBuilder.DropColumn("Arabic_Name", table);
        }
    }
}
