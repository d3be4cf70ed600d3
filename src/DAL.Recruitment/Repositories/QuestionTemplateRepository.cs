/*
 * Stores the recruitment context given to the constructor and declares no query methods of its
 * own.
 */
using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.Entities;
using DAL.Recruitment.IRepositories;

namespace DAL.Recruitment.Repositories
{
    public class QuestionTemplateRepository : IQuestionTemplateRepository<QuestionTemplate>
    {
        private RecruitmentContext _context;
        public QuestionTemplateRepository(RecruitmentContext context)
        {
            _context = context;
        }
    }
}
