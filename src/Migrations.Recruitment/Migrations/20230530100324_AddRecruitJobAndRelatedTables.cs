/*
 * Builds the recruitment schema in three steps. First come tables that hold only an identity key,
 * then two tables that also carry English and Arabic names, then tables linked by foreign keys,
 * each created after every table it references. Down drops the linked tables child-first and then
 * the key-only tables in reverse order, so no table is dropped while a foreign key still points at
 * it. The Identity helper is internal so that the later detail migration can build its keys the
 * same way.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Migrations.Recruitment.Migrations
{
    public partial class AddRecruitJobAndRelatedTables
    {
        /// <summary>
        /// Tables created with only an int identity primary key, named by the second item of each
        /// pair. Up creates them in this order and Down drops them in reverse. The detail migration
        /// later adds Name and Arabic_Name to some of them, for example Position and Country.
        /// </summary>
        private static readonly (string Table, string Key)[] KeyOnlyTables =
        {
            ("CompanySize", "CompanySizeCode"), ("CompanyDomain", "CompanyDomainCode"), ("ReasonsRejectHiring", "ReasonsRejectHiringCode"),
            ("RecruitRequiredFiles", "RecruitRequiredFileCode"), ("JobCategory", "JobCategoryCode"), ("VisaStatus", "VisaStatusCode"),
            ("JobRole", "JobRoleCode"), ("JobType", "JobTypeCode"), ("Position", "PositionCode"), ("DocumentsTypes", "DocumentsTypeCode"),
            ("TermAndCondition", "TermAndConditionCode"), ("Country", "CountryCode"), ("PersonalInterviewStages", "PersonalInterviewStageCode"),
            ("InterviewSchedule", "InterviewScheduleCode"), ("EvaluationParameter", "EvaluationParameterCode"),
            ("EvaluationParameterChoice", "EvaluationParameterChoiceCode"), ("EvaluationInterviewStage", "EvaluationInterviewStageCode"),
            ("ParameterType", "ParameterTypeCode"), ("HirinigDetails", "HirinigDetailCode"), ("RecEndorsement", "EndorsementCode"),
            ("RecruitJobQuestion", "RecruitJobQuestionCode"), ("RecruitJobAnswer", "RecruitJobAnswerCode"),
            ("RecruitJobOnlineColumn", "RecruitJobOnlineColumnCode"),
            ("QuestionTemplate", "QuestionTemplateCode"), ("EmailTemplateLevel", "EmailTemplateLevelCode"), ("JobOfferParameter", "JobOfferParameterCode"),
            ("JobOfferParameterGroup", "JobOfferParameterGroupCode"), ("RecruitEmployeeExperiance", "RecruitEmployeeExperianceCode"),
            ("ForeignerUser", "ForeignerUserCode"), ("Notification", "NotificationCode")
        };

        /// <summary>
        /// Builds a non-nullable int column that carries identity annotations for both SQL Server
        /// (seed 1, step 1) and SQLite autoincrement; each provider reads only its own annotation.
        /// When the name is null, EF takes the column name from the anonymous-type property.
        /// </summary>
        internal static OperationBuilder<AddColumnOperation> Identity(ColumnsBuilder table, string name = null) =>
            table.Column<int>(name: name, nullable: false).Annotation("SqlServer:Identity", "1, 1").Annotation("Sqlite:Autoincrement", true);

        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The anonymous property is called Key for every table, so the explicit name from the
            // pair sets the real column name, for example CountryCode for Country. Each primary
            // key is named PK_ followed by the table name.
            foreach (var (name, key) in KeyOnlyTables)
                migrationBuilder.CreateTable(name, t => new { Key = Identity(t, key) }, constraints: t => t.PrimaryKey("PK_" + name, x => x.Key));
            // SecurityUser and SystemMenu each get a key named after the table plus Code, and two
            // nullable text columns for English and Arabic names.
            foreach (var name in new[] { "SecurityUser", "SystemMenu" })
                migrationBuilder.CreateTable(name,
                    t => new
                    {
                        Key = Identity(t, name + "Code"),
                        Name = t.Column<string>(nullable: true),
                        Arabic_Name = t.Column<string>(nullable: true)
                    },
                    constraints: t => t.PrimaryKey("PK_" + name, x => x.Key));
            // WorkSite is created after Country so that its foreign key can reference it. Here the
            // key column takes its name, WorkSiteCode, from the property.
            migrationBuilder.CreateTable("WorkSite",
                t => new
                {
                    WorkSiteCode = Identity(t),
                    CountryCode = t.Column<int>(nullable: true)
                },
                constraints: t =>
                {
                    t.PrimaryKey("PK_WorkSite", x => x.WorkSiteCode);
                    // No onDelete is given, so the default NoAction applies. The database then
                    // refuses to delete a country that a work site still uses.
                    t.ForeignKey("FK_WorkSite_Country", x => x.CountryCode, "Country", "CountryCode");
                });
            // GeneralTypeCode is a nullable byte. WorkSiteCode is optional, while PositionCode is
            // required.
            migrationBuilder.CreateTable("RecruitJob",
                t => new
                {
                    RecruitJobCode = Identity(t),
                    GeneralTypeCode = t.Column<byte>(nullable: true),
                    WorkSiteCode = t.Column<int>(nullable: true),
                    PositionCode = t.Column<int>(nullable: false)
                },
                constraints: t =>
                {
                    t.PrimaryKey("PK_RecruitJob", x => x.RecruitJobCode);
                    t.ForeignKey("FK_RecruitJob_WorkSite", x => x.WorkSiteCode, "WorkSite", "WorkSiteCode");
                    t.ForeignKey("FK_RecruitJob_Position", x => x.PositionCode, "Position", "PositionCode");
                });
            migrationBuilder.CreateTable("RecruitJobDocumentType",
                t => new
                {
                    RecruitJobDocumentTypeCode = Identity(t),
                    RecruitJobCode = t.Column<int>(nullable: false),
                    DocumentsTypeCode = t.Column<int>(nullable: false)
                },
                constraints: t =>
                {
                    t.PrimaryKey("PK_RecruitJobDocumentType", x => x.RecruitJobDocumentTypeCode);
                    // Only DocumentsTypeCode is constrained here; RecruitJobCode has no foreign
                    // key on this table.
                    t.ForeignKey("FK_RecruitJobDocumentType_DocumentsTypes", x => x.DocumentsTypeCode, "DocumentsTypes", "DocumentsTypeCode");
                });
            migrationBuilder.CreateTable("RecruitJobStages",
                t => new
                {
                    RecruitJobStageCode = Identity(t),
                    RecruitJobCode = t.Column<int>(nullable: false),
                    PersonalInterviewStageCode = t.Column<int>(nullable: false)
                },
                constraints: t =>
                {
                    t.PrimaryKey("PK_RecruitJobStages", x => x.RecruitJobStageCode);
                    // Deleting a recruit job removes its stage rows. Deleting an interview stage
                    // that a job still uses is refused under the default action.
                    t.ForeignKey("FK_RecruitJobStages_RecruitJob", x => x.RecruitJobCode, "RecruitJob", "RecruitJobCode", onDelete: ReferentialAction.Cascade);
                    t.ForeignKey("FK_RecruitJobStages_PersonalInterviewStages", x => x.PersonalInterviewStageCode, "PersonalInterviewStages", "PersonalInterviewStageCode");
                });
            migrationBuilder.CreateTable("RecruitEmployee",
                t => new
                {
                    RecruitEmployeeCode = Identity(t),
                    ForeignerUserCode = t.Column<int>(nullable: false)
                },
                constraints: t =>
                {
                    t.PrimaryKey("PK_RecruitEmployee", x => x.RecruitEmployeeCode);
                    t.ForeignKey("FK_RecruitEmployee_ForeignerUser", x => x.ForeignerUserCode, "ForeignerUser", "ForeignerUserCode", onDelete: ReferentialAction.Cascade);
                });
            // This table holds job and user codes but no foreign keys, so its rows stay when a job
            // or user is deleted.
            migrationBuilder.CreateTable("Rec_ApplyForJob",
                t => new
                {
                    ApplyForJobCode = Identity(t),
                    RecruitJobCode = t.Column<int>(nullable: false),
                    ForeignerUserCode = t.Column<int>(nullable: false)
                },
                constraints: t => t.PrimaryKey("PK_Rec_ApplyForJob", x => x.ApplyForJobCode));
            migrationBuilder.CreateTable("JobApplyingStages",
                t => new
                {
                    JobApplyingStageCode = Identity(t),
                    RecruitJobCode = t.Column<int>(nullable: false),
                    ForeignerUserCode = t.Column<int>(nullable: false),
                    PersonalInterviewStageCode = t.Column<int>(nullable: false),
                    InterviewScheduleCode = t.Column<int>(nullable: true)
                },
                constraints: t =>
                {
                    t.PrimaryKey("PK_JobApplyingStages", x => x.JobApplyingStageCode);
                    // Deleting the job, the user or the interview stage also deletes these rows.
                    // The interview schedule is optional, and its key uses the default action.
                    t.ForeignKey("FK_JobApplyingStages_RecruitJob", x => x.RecruitJobCode, "RecruitJob", "RecruitJobCode", onDelete: ReferentialAction.Cascade);
                    t.ForeignKey("FK_JobApplyingStages_ForeignerUser", x => x.ForeignerUserCode, "ForeignerUser", "ForeignerUserCode", onDelete: ReferentialAction.Cascade);
                    t.ForeignKey("FK_JobApplyingStages_PersonalInterviewStages", x => x.PersonalInterviewStageCode, "PersonalInterviewStages", "PersonalInterviewStageCode", onDelete: ReferentialAction.Cascade);
                    t.ForeignKey("FK_JobApplyingStages_InterviewSchedule", x => x.InterviewScheduleCode, "InterviewSchedule", "InterviewScheduleCode");
                });
            // Only ForeignerUserCode is constrained on JobOffer; RecruitJobCode has no foreign
            // key. SerialNumber and OfferStatus are nullable.
            migrationBuilder.CreateTable("JobOffer",
                t => new
                {
                    JobOfferCode = Identity(t),
                    RecruitJobCode = t.Column<int>(nullable: false),
                    ForeignerUserCode = t.Column<int>(nullable: false),
                    SerialNumber = t.Column<int>(nullable: true),
                    OfferStatus = t.Column<byte>(nullable: true)
                },
                constraints: t =>
                {
                    t.PrimaryKey("PK_JobOffer", x => x.JobOfferCode);
                    t.ForeignKey("FK_JobOffer_ForeignerUser", x => x.ForeignerUserCode, "ForeignerUser", "ForeignerUserCode", onDelete: ReferentialAction.Cascade);
                });
            migrationBuilder.CreateTable("JobOfferDetail",
                t => new
                {
                    JobOfferDetailCode = Identity(t),
                    JobOfferCode = t.Column<int>(nullable: false)
                },
                constraints: t =>
                {
                    t.PrimaryKey("PK_JobOfferDetail", x => x.JobOfferDetailCode);
                    // Deleting an offer deletes its detail rows. Deleting a foreign user reaches
                    // them too, through the cascade on JobOffer.
                    t.ForeignKey("FK_JobOfferDetail_JobOffer", x => x.JobOfferCode, "JobOffer", "JobOfferCode", onDelete: ReferentialAction.Cascade);
                });
            migrationBuilder.CreateTable("RecruitJobOfferParameter",
                t => new
                {
                    RecruitJobOfferParameterCode = Identity(t),
                    RecruitJobCode = t.Column<int>(nullable: false),
                    JobOfferParameterCode = t.Column<int>(nullable: false)
                },
                constraints: t =>
                {
                    t.PrimaryKey("PK_RecruitJobOfferParameter", x => x.RecruitJobOfferParameterCode);
                    // Only the offer parameter side is constrained, and it cascades;
                    // RecruitJobCode has no foreign key.
                    t.ForeignKey("FK_RecruitJobOfferParameter_JobOfferParameter", x => x.JobOfferParameterCode, "JobOfferParameter", "JobOfferParameterCode", onDelete: ReferentialAction.Cascade);
                });
            migrationBuilder.CreateTable("NotificationUser",
                t => new
                {
                    NotificationUserCode = Identity(t),
                    NotificationCode = t.Column<int>(nullable: false),
                    UserCode = t.Column<int>(nullable: false)
                },
                constraints: t =>
                {
                    t.PrimaryKey("PK_NotificationUser", x => x.NotificationUserCode);
                    // Only NotificationCode cascades; UserCode has no foreign key.
                    t.ForeignKey("FK_NotificationUser_Notification", x => x.NotificationCode, "Notification", "NotificationCode", onDelete: ReferentialAction.Cascade);
                });
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Linked tables are dropped first, children before parents, for example JobOfferDetail
            // before JobOffer and RecruitJob before WorkSite. This way no drop hits a table that a
            // foreign key still references.
            foreach (var name in new[] { "NotificationUser", "RecruitJobOfferParameter", "JobOfferDetail", "JobOffer", "JobApplyingStages", "Rec_ApplyForJob",
                "RecruitEmployee", "RecruitJobStages", "RecruitJobDocumentType", "RecruitJob", "WorkSite", "SystemMenu", "SecurityUser" })
                migrationBuilder.DropTable(name);
            // The key-only tables are dropped last, in reverse creation order, once nothing
            // references them.
            foreach (var (name, _) in KeyOnlyTables.Reverse())
                migrationBuilder.DropTable(name);
        }
    }
}
