namespace DAL.Recruitment.IRepositories
{
    public interface ICandidateApplyingStagesRepository
    {
    }
}
