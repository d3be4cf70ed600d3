/*
 * Creates a RatingAnswer table tied to QuestionTemplate by a foreign key; EF Core runs Up when
 * applying the migration and Down when reverting it.
 */
namespace Migrations.Recruitment.Migrations;

using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using DAL.Recruitment.ApplicationContext;

[DbContext(typeof(RecruitmentContext))]
[Migration("20250930100042_AddRatingAnswerToQuestionTemplateSurvey")]
public partial class AddRatingAnswerToQuestionTemplateSurvey : Migration
{
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // The key column is built by the Identity helper of another migration class.
        migrationBuilder.CreateTable("RatingAnswer",
            t => new
            {
                RatingAnswerCode = AddRecruitJobAndRelatedTables.Identity(t),
                QuestionTemplateCode = t.Column<int>(nullable: false),
                RatingNumber = t.Column<int>(nullable: false),
                RatingSymbolIcon = t.Column<string>(nullable: true)
            },
            constraints: t =>
            {
                t.PrimaryKey("PK_RatingAnswer", x => x.RatingAnswerCode);
                // Cascade delete removes a template's RatingAnswer rows along with it.
                t.ForeignKey("FK_RatingAnswer_QuestionTemplate", x => x.QuestionTemplateCode, "QuestionTemplate", "QuestionTemplateCode", onDelete: ReferentialAction.Cascade);
            });
    }

    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Dropping the table also removes its foreign key and all stored rating answers.
        migrationBuilder.DropTable("RatingAnswer");
    }
}
