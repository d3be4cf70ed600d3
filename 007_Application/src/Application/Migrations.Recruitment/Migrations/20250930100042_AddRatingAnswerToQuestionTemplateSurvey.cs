namespace Migrations.Recruitment.Migrations;

using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using DAL.Recruitment.ApplicationContext;

[DbContext(typeof(RecruitmentContext))]
[Migration("20250930100042_AddRatingAnswerToQuestionTemplateSurvey")]
public partial class AddRatingAnswerToQuestionTemplateSurvey : Migration
{
}
