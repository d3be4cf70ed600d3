/*
 * Language choices stored by fixed number: Arabic 1, English 2.
 */
namespace SharedKernel.Global
{
    public enum Languages
    {
        Arabic = 1,
        English = 2
    }
}
