// Stand-in for DALTATO.Exceptions (the maker's framework): the exception for a user's mistake.
namespace DALTATO.Exceptions
{
    public class CustomException : Exception
    {
        public CustomException(string message) : base(message)
        {
        }
    }
}
