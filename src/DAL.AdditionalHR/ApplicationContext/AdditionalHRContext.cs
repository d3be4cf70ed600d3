/*
 * Entity Framework context for the AdditionalHR SQLite database, plus a static holder for its
 * connection string and current language. The context registers a fixed list of survey,
 * orientation, employee, notification, template, security and menu entities, and restricts
 * cascading deletes on two survey relationships. Program.cs assigns `BranchConnectionString` from
 * configuration and passes it to each new context.
 */
using DAL.AdditionalHR.Entities;
using DAL.AdditionalHR.Entities.Orientations;
using DAL.AdditionalHR.Entities.Survey;
using Microsoft.EntityFrameworkCore;
using SharedKernel.Global;
using SharedKernel.Global.Entities;

namespace DAL.AdditionalHR.ApplicationContext
{
    /// <summary>
    /// Process-wide static settings, read wherever the context is constructed.
    /// </summary>
    public static class AppConfiguration
    {
        public static string BranchConnectionString { get; set; }
        public static Languages CurrentLanguage { get; set; }
    }

    /// <summary>
    /// The connection string comes in through the primary constructor and is applied in
    /// `OnConfiguring`.
    /// </summary>
    public class AdditionalHRContext(string connectionString) : DbContext
    {
        /// <summary>
        /// Registering through this array puts each listed type in the model, even one no
        /// navigation reaches.
        /// </summary>
        private static readonly Type[] EntityTypes =
        {
            typeof(SurveyType), typeof(SurveyTypeCategory), typeof(SurveyCategory), typeof(Survey), typeof(SurveyQuestion),
            typeof(EmployeeSurvey), typeof(EmployeeSurveyQuestionAnswer), typeof(Orientation), typeof(OrientationFile),
            typeof(OrientationsFilesSubtitle), typeof(EmployeeOrientation), typeof(OrientationsQuestion), typeof(OrientationQuestionAnswer),
            typeof(QuestionTemplate), typeof(ClosedAnswer), typeof(NumRangeAnswer), typeof(DateRangeAnswer), typeof(MultiChoiceAnswer),
            typeof(RatingAnswer), typeof(DAL.Recruitment.Entities.RankingAnswer), typeof(Employee), typeof(EmployeeRuleFilter), typeof(Notification),
            typeof(NotificationUser), typeof(EmailTemplate), typeof(SecurityUser), typeof(SystemMenu)
        };

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder) => optionsBuilder.UseSqlite(connectionString);

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            foreach (var type in EntityTypes)
                modelBuilder.Entity(type);
            // Deleting a survey type that surveys still reference is refused rather than cascaded.
            modelBuilder.Entity<Survey>().HasOne(p => p.SurveyType).WithMany().OnDelete(DeleteBehavior.Restrict);
            // The relationship has no navigation on either side. `SurveyCategoryCode` is the
            // foreign key, and deleting a referenced category is refused.
            modelBuilder.Entity<SurveyTypeCategory>().HasOne<SurveyCategory>().WithMany().HasForeignKey(p => p.SurveyCategoryCode).OnDelete(DeleteBehavior.Restrict);
        }
    }
}
