/*
 * Upgrades the recruitment database schema for interview results, and reverses that upgrade. Up
 * adds Name and Arabic_Name to two lookup tables, adds further columns to existing tables, and
 * then creates six new tables. Down undoes the same changes in the opposite order: it drops the
 * new tables first, then the added columns, then the name columns. Down does not re-read Up. It
 * works from two static arrays, so those arrays must list exactly what Up adds.
 */
namespace Migrations.Recruitment.Migrations;

using DAL.Recruitment.ApplicationContext;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

[DbContext(typeof(RecruitmentContext))]
[Migration("20251101000000_AddInterviewResultFields")]
public partial class AddInterviewResultFields : Migration
{
    /// <summary>
    /// Tables that get the nullable Name and Arabic_Name string columns. Up and Down both loop over
    /// this array, so adding a table here changes both directions together.
    /// </summary>
    private static readonly string[] NamedTables = { "CompanyDomain", "EvaluationParameter" };

    /// <summary>
    /// Column and table pairs that Down drops. Down uses this array only. It lists the 23 columns
    /// added one by one in Up, in the same order. Any AddColumn call added to Up needs a matching
    /// entry here, or a rollback will leave that column behind.
    /// </summary>
    private static readonly (string Column, string Table)[] Columns =
    {
        ("Email", "SecurityUser"), ("EmployeeCode", "SecurityUser"), ("UserTypeCode", "SecurityUser"), ("NeedInvatition", "PersonalInterviewStages"),
        ("MaxValueDegree", "EvaluationParameter"), ("ParameterTypeCode", "EvaluationParameter"), ("IsActive", "EvaluationParameter"),
        ("EvaluationParameterCode", "EvaluationParameterChoice"), ("Description", "EvaluationParameterChoice"), ("IsTrue", "EvaluationParameterChoice"),
        ("EvaluationParameterCode", "EvaluationInterviewStage"), ("PersonalInterviewStageCode", "EvaluationInterviewStage"),
        ("CompanyDomainCode", "RecruitEmployeeExperiance"), ("PersonalInterviewStageCode", "Rec_ApplyForJob"), ("PassedStages", "Rec_ApplyForJob"),
        ("NotificationTypeCode", "Notification"), ("EntityCode", "Notification"), ("PersonalInterviewStageCode", "Notification"), ("Subject", "Notification"),
        ("Body", "Notification"), ("CreatedBy", "Notification"), ("CreationDate", "Notification"), ("NotificationUrl", "Notification")
    };

    /// <summary>
    /// Runs the steps in a fixed order: shared name columns, then per-table columns, then new
    /// tables. The new tables only point at each other, so only the order between
    /// JobApplyingStageDetail and JobApplyingStageEvaluation matters.
    /// </summary>
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Each named table gets both columns as nullable, so rows that already exist are left
        // holding null.
        foreach (var table in NamedTables)
        {
            migrationBuilder.AddColumn<string>("Name", table, nullable: true);
            migrationBuilder.AddColumn<string>("Arabic_Name", table, nullable: true);
        }
        migrationBuilder.AddColumn<string>("Email", "SecurityUser", nullable: true);
        migrationBuilder.AddColumn<int>("EmployeeCode", "SecurityUser", nullable: true);
        // Non-nullable columns added to tables that may already hold rows need a default. Existing
        // SecurityUser rows get UserTypeCode 0.
        migrationBuilder.AddColumn<int>("UserTypeCode", "SecurityUser", nullable: false, defaultValue: 0);
        // Existing interview stages start with NeedInvatition false, and every new bool flag below
        // starts false in the same way.
        migrationBuilder.AddColumn<bool>("NeedInvatition", "PersonalInterviewStages", nullable: false, defaultValue: false);
        migrationBuilder.AddColumn<int>("MaxValueDegree", "EvaluationParameter", nullable: true);
        migrationBuilder.AddColumn<int>("ParameterTypeCode", "EvaluationParameter", nullable: false, defaultValue: 0);
        migrationBuilder.AddColumn<bool>("IsActive", "EvaluationParameter", nullable: false, defaultValue: false);
        migrationBuilder.AddColumn<int>("EvaluationParameterCode", "EvaluationParameterChoice", nullable: false, defaultValue: 0);
        migrationBuilder.AddColumn<string>("Description", "EvaluationParameterChoice", nullable: true);
        migrationBuilder.AddColumn<bool>("IsTrue", "EvaluationParameterChoice", nullable: false, defaultValue: false);
        migrationBuilder.AddColumn<int>("EvaluationParameterCode", "EvaluationInterviewStage", nullable: false, defaultValue: 0);
        migrationBuilder.AddColumn<int>("PersonalInterviewStageCode", "EvaluationInterviewStage", nullable: false, defaultValue: 0);
        migrationBuilder.AddColumn<int>("CompanyDomainCode", "RecruitEmployeeExperiance", nullable: true);
        // Both Rec_ApplyForJob columns are nullable, so applications that already exist have no
        // stage or pass result until one is written.
        migrationBuilder.AddColumn<int>("PersonalInterviewStageCode", "Rec_ApplyForJob", nullable: true);
        migrationBuilder.AddColumn<bool>("PassedStages", "Rec_ApplyForJob", nullable: true);
        // The Notification columns that are non-nullable int all default to 0, including
        // CreatedBy. Existing notifications therefore show user 0 as their creator.
        migrationBuilder.AddColumn<int>("NotificationTypeCode", "Notification", nullable: false, defaultValue: 0);
        migrationBuilder.AddColumn<int>("EntityCode", "Notification", nullable: false, defaultValue: 0);
        migrationBuilder.AddColumn<int>("PersonalInterviewStageCode", "Notification", nullable: true);
        migrationBuilder.AddColumn<string>("Subject", "Notification", nullable: true);
        migrationBuilder.AddColumn<string>("Body", "Notification", nullable: true);
        migrationBuilder.AddColumn<int>("CreatedBy", "Notification", nullable: false, defaultValue: 0);
        // Existing notification rows get DateTime.MinValue as their creation date, because the
        // column is non-nullable.
        migrationBuilder.AddColumn<DateTime>("CreationDate", "Notification", nullable: false, defaultValue: DateTime.MinValue);
        migrationBuilder.AddColumn<string>("NotificationUrl", "Notification", nullable: true);

        // A key/value table whose primary key is the string ConfigKey itself. Inserting a
        // duplicate key is rejected by the key.
        migrationBuilder.CreateTable("ConfigParameter",
            t => new
            {
                ConfigKey = t.Column<string>(nullable: false),
                ConfigValue = t.Column<string>(nullable: true)
            },
            constraints: t => t.PrimaryKey("PK_ConfigParameter", x => x.ConfigKey));
        // This table and the four after it build their primary key column with the Identity helper
        // on AddRecruitJobAndRelatedTables.
        migrationBuilder.CreateTable("EmailTemplate",
            t => new
            {
                EmailTemplateCode = AddRecruitJobAndRelatedTables.Identity(t),
                EmailTemplateTypeCode = t.Column<int>(nullable: false),
                EmailTemplateLevelCode = t.Column<int>(nullable: true),
                GeneralTypeCode = t.Column<byte>(nullable: true),
                Subject = t.Column<string>(nullable: true),
                Body = t.Column<string>(nullable: true)
            },
            constraints: t => t.PrimaryKey("PK_EmailTemplate", x => x.EmailTemplateCode));
        migrationBuilder.CreateTable("ForeignerJobStages",
            t => new
            {
                ForeignerJobStageCode = AddRecruitJobAndRelatedTables.Identity(t),
                RecruitJobCode = t.Column<int>(nullable: false),
                ForeignerUserCode = t.Column<int>(nullable: false),
                PersonalInterviewStageCode = t.Column<int>(nullable: false),
                StepNumber = t.Column<int>(nullable: false),
                UserCodeResponsibleInterview = t.Column<string>(nullable: true)
            },
            constraints: t => t.PrimaryKey("PK_ForeignerJobStages", x => x.ForeignerJobStageCode));
        // Holds one row per interview result. The times are stored as TimeSpan, and the outcome
        // flags are small byte codes that can be null.
        migrationBuilder.CreateTable("JobApplyingStageDetail",
            t => new
            {
                JobApplyingStageDetailCode = AddRecruitJobAndRelatedTables.Identity(t),
                JobApplyingStageCode = t.Column<int>(nullable: false),
                FromTime = t.Column<TimeSpan>(nullable: true),
                AttendTime = t.Column<TimeSpan>(nullable: true),
                AttendInterview = t.Column<byte>(nullable: true),
                HasAnotherInterview = t.Column<byte>(nullable: true),
                ResultStatus = t.Column<byte>(nullable: true),
                ModifiedBy = t.Column<int>(nullable: true),
                ModificationDate = t.Column<DateTime>(nullable: true)
            },
            constraints: t => t.PrimaryKey("PK_JobApplyingStageDetail", x => x.JobApplyingStageDetailCode));
        // Must be created after JobApplyingStageDetail, because its foreign key refers to that
        // table.
        migrationBuilder.CreateTable("JobApplyingStageEvaluation",
            t => new
            {
                JobApplyingStageEvaluationCode = AddRecruitJobAndRelatedTables.Identity(t),
                JobApplyingStageDetailCode = t.Column<int>(nullable: false),
                EvaluationInterviewStageCode = t.Column<int>(nullable: false),
                ParameterValue = t.Column<string>(nullable: true)
            },
            constraints: t =>
            {
                t.PrimaryKey("PK_JobApplyingStageEvaluation", x => x.JobApplyingStageEvaluationCode);
                // Cascade delete: removing a JobApplyingStageDetail row also removes every
                // evaluation row that points to it.
                t.ForeignKey("FK_JobApplyingStageEvaluation_JobApplyingStageDetail", x => x.JobApplyingStageDetailCode, "JobApplyingStageDetail", "JobApplyingStageDetailCode", onDelete: ReferentialAction.Cascade);
            });
        // JobApplyingStageCode here is a plain int column with no foreign key declared.
        migrationBuilder.CreateTable("Rec_JobApplyingStageFiles",
            t => new
            {
                JobApplyingStageFileCode = AddRecruitJobAndRelatedTables.Identity(t),
                JobApplyingStageCode = t.Column<int>(nullable: false),
                FileName = t.Column<string>(nullable: true)
            },
            constraints: t => t.PrimaryKey("PK_Rec_JobApplyingStageFiles", x => x.JobApplyingStageFileCode));
    }

    /// <summary>
    /// Reverses Up. Tables are dropped first, so no dropped column is still needed by a new table.
    /// </summary>
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Runs in reverse creation order. JobApplyingStageEvaluation is dropped before
        // JobApplyingStageDetail, which its foreign key references.
        foreach (var table in new[] { "Rec_JobApplyingStageFiles", "JobApplyingStageEvaluation", "JobApplyingStageDetail", "ForeignerJobStages", "EmailTemplate", "ConfigParameter" })
            migrationBuilder.DropTable(table);
        // Drops each column from the Columns array. It does not drop the name columns, which the
        // next loop handles.
        foreach (var (column, table) in Columns)
            migrationBuilder.DropColumn(column, table);
        // Removes the name columns last, which mirrors Up, where they were added first.
        foreach (var table in NamedTables)
        {
            migrationBuilder.DropColumn("Name", table);
            migrationBuilder.DropColumn("Arabic_Name", table);
        }
    }
}
