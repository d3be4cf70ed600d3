// Stand-in for DALTATO.ExtensionMethods (the maker's framework): query and string helpers.
using System.Linq.Expressions;
using System.Net.Mail;

namespace DALTATO.ExtensionMethods
{
    public static class ExtensionMethods
    {
        public static IQueryable<T> WhereIf<T>(this IQueryable<T> query, bool condition, Expression<Func<T, bool>> predicate)
        {
            return condition ? query.Where(predicate) : query;
        }

        public static IEnumerable<T> WhereIf<T>(this IEnumerable<T> source, bool condition, Func<T, bool> predicate)
        {
            return condition ? source.Where(predicate) : source;
        }

        public static bool IsValidEmailAddress(this string email)
        {
            if (string.IsNullOrWhiteSpace(email))
                return false;
            return MailAddress.TryCreate(email, out var address) && address.Address == email.Trim() && address.Host.Contains('.');
        }
    }
}
