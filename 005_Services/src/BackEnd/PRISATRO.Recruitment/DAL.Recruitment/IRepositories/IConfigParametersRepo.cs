namespace DAL.Recruitment.IRepositories
{
    public interface IConfigParametersRepo
    {
    }
}
