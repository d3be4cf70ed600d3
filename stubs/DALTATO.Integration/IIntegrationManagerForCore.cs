// Stand-in for DALTATO.Integration (the maker's integration manager): the API registers it; nothing calls its members.
namespace DALTATO.Integration
{
    public interface IIntegrationManagerForCore
    {
    }

    public class IntegrationManagerForCore : IIntegrationManagerForCore
    {
    }
}
