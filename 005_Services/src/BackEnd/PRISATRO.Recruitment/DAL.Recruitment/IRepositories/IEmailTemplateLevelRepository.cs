namespace DAL.Recruitment.IRepositories
{
    public interface IEmailTemplateLevelRepository<T>
    {
    }
}
